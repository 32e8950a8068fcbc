/*
 * Shows one person's details and a table with one row per year for that person. On Load it styles
 * the form from mmActivePlugin, creates kdbEngStatistics, checks that the KDB objects exist, fills
 * the person labels, rebuilds the person's view and binds the year table. Any failure shows one
 * error box and closes the form after Load returns. The grid hides SYS_ columns and colors a cell
 * when its paired SYS_Color_ column holds 4 or more.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using mm50simple;
using kdbsimple;

namespace kdbPlg疾病管理一覧
{
    /// <summary>
    /// ＫＤＢ疾病管理一覧：一人の健診結果（危険因子の色つき）とＫＤＢのレセプト・投薬・検査を年度ごとに並べる
    /// </summary>
    public partial class FormMain : Form
    {
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;

        private kdbEngStatistics kdbEngStats = null;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            mmStatus = mmActivePlugin.Status;

            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            lblTitle.Text = mmActivePlugin.タイトル;
            lblplVersion.Text = mmActivePlugin.Version;
            pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);
            lbl保険者番号.Text = mmActivePlugin.xkdbActive保険者番号;
            lbl保険者名.Text = mmActivePlugin.xkdbActive保険者名;

            try
            {
                Cursor = Cursors.WaitCursor;

                kdbEngStats = new kdbEngStatistics();
                kdbEngStats.mmActivePlugin = mmActivePlugin;
                kdbEngStats.doInit();

                // Stops before any query about the person when the KDB objects are missing; as an
                // ApplicationException, its text is shown as it stands.
                if (kdbEngStats.doSQLObjectExist() == false)
                {
                    throw new ApplicationException("ＫＤＢのデータが取り込まれていません。");
                }

                // Runs before the view rebuild, so a missing person ends loading before any
                // rebuild work is done.
                xShow_lbl個人情報();

                //この人のビューを作り直して経年表を出す
                kdbEngStats.doRebuildView_RA();
                xShow_dgvElapsedTbl();
            }
            catch (Exception ex)
            {
                // ApplicationException messages are the user-facing texts raised in this form, so
                // they are shown verbatim; any other exception is formatted by StaticException.
                string mmMethodName = ex is ApplicationException ? ex.Message : StaticException.BuilderExceptionMessage(ex);
                // If the failure comes before kdbEngStats is created, the form's caption is used
                // as the prefix.
                mmMethodName = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats == null ? this.Text : kdbEngStats.Prefix, mmMethodName);
                MessageBox.Show(this, mmMethodName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close is posted with BeginInvoke, so it runs after the Load handler has finished
                // rather than inside it.
                this.BeginInvoke(new Action(this.Close));
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        //個人情報
        private void xShow_lbl個人情報()
        {
            DataTable dt = kdbEngStats.doSelect_lbl個人情報();
            if (dt.Rows.Count == 0)
            {
                throw new ApplicationException("対象者が見つかりません。");
            }
            // Only the first row is used; any further rows are ignored.
            DataRow dr = dt.Rows[0];
            lbl氏名.Text = dr["氏名"].sqlCString();
            lbl性別.Text = dr["性別"].sqlCString();
            lbl年齢.Text = dr["年齢"].sqlCString();
            // A DateTime is shown as yyyy/MM/dd; any other value is shown in its text form.
            lbl生年月日.Text = dr["生年月日"] is DateTime ? ((DateTime)dr["生年月日"]).ToString("yyyy/MM/dd") : dr["生年月日"].sqlCString();
        }

        //経年表
        private void xShow_dgvElapsedTbl()
        {
            DataTable dt = kdbEngStats.doSelect_dgvElapsedTbl_C();

            dgvElapsedTbl.AutoGenerateColumns = true;
            dgvElapsedTbl.DataSource = dt;
            foreach (DataGridViewColumn c in dgvElapsedTbl.Columns)
            {
                // Keeping every column unsortable keeps grid row indexes equal to DataTable row
                // indexes, which the CellFormatting handler relies on.
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                //SYS_ で始まる列（色・分類・年度の架け橋）は見せない
                if (c.Name.StartsWith("SYS_"))
                {
                    c.Visible = false;
                }
            }
            // Expects the result to have a 年度 column. Freezing it also freezes every column to its
            // left, so the year stays visible while scrolling right.
            dgvElapsedTbl.Columns["年度"].Frozen = true;
            dgvElapsedTbl.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dgvElapsedTbl.ClearSelection();
        }

        //危険因子の判定値（SYS_Color_列名）が 4 以上のセルに色を付ける
        private void dgvElapsedTbl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells come in with row index -1 and have no data row.
            if (e.RowIndex < 0)
                return;

            DataTable dt = (DataTable)dgvElapsedTbl.DataSource;
            // Pairs each displayed column with its hidden partner; for a column X it looks for
            // SYS_Color_X, and a column with no partner keeps its default style.
            string colorColumn = "SYS_Color_" + dgvElapsedTbl.Columns[e.ColumnIndex].Name;
            if (dt.Columns.Contains(colorColumn) == false)
                return;

            // The value is read from the DataTable by grid row index, which is valid only because
            // sorting is disabled.
            int 判定値 = mm40Database.sqlCInt(dt.Rows[e.RowIndex][colorColumn]);
            // For example, 判定値 3 keeps the default color, while 5 gets the color returned by
            // mm40判定値色(5).
            if (判定値 >= 4)
            {
                e.CellStyle.BackColor = 実行環境.色設定.mm40判定値色(判定値);
            }
        }
    }
}
