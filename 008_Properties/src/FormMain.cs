/*
 * Shows a count table from the mmEng対象者表 engine for one KDB insurer and year. Load copies the
 * group, insurer and status from the host plugin, doInit fills the year list from the insurer's
 * ledger, and xShow pushes the checkbox conditions into the engine before showing its table query
 * in the grid and its five counts in link labels. Clicking a count cell or a count link asks the
 * engine for a list query, then opens either the KDB list or the mm50SimpleList plugin with it.
 * Finish_doInit blocks the change handlers until loading ends.
 */
namespace kdbPlg対象者表
{
    using mm50simple;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 糖尿病性腎症重症化予防プログラムの対象者表（CKD 病期 × 治療状況）と人数、セル・人数から一覧への絞り込み
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// The host sets this before the form is shown, since Load dereferences it.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;

        private mm団体 mmActive団体 = null;
        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;
        /// <summary>
        /// Holds the year now shown. The click handlers use it for titles and for the list
        /// parameter, so it must match the grid.
        /// </summary>
        private int mm年度 = 0;

        private mmEng対象者表 mmEng = null;
        /// <summary>
        /// Setting cb年度.SelectedIndex in doInit raises SelectedIndexChanged. This flag keeps that
        /// event, and any checkbox events, from calling xShow before Load makes its own single
        /// call.
        /// </summary>
        private bool Finish_doInit = false;

        internal const string Prefix = "糖尿病性腎症重症化予防プログラム";

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            Finish_doInit = false;

            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            ucHelp1.mmTitle = "ＫＤＢ_糖尿病性腎症重症化予防プログラム";
            lbl保険者番号.Text = kdbActive保険者番号;
            lbl保険者名.Text = kdbActive保険者名;

            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            lblTitle.Text = mmActivePlugin.タイトル;
            lblDesc.Text = mmActivePlugin.説明;
            lblplVersion.Text = mmActivePlugin.Version;
            pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);

            // doInit must come first because it creates mmEng and selects the year that xShow
            // reads.
            doInit();
            xShow();

            this.ActiveControl = dgv対象者表;
            Finish_doInit = true;
        }

        private void doInit()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // A new engine is made on each load, and it must receive the group before its
                // doInit.
                mmEng = new mmEng対象者表();
                mmEng.mmActive団体 = mmActive団体;
                mmEng.doInit();

                //年度（被保険者管理台帳の年度、新しい順）
                DataTable dt = mm40Database.doSqlQuery(string.Format(
                    "select [年度] from [{0}] group by [年度] order by [年度] desc", zzzUtils.table被保険者管理台帳(kdbActive保険者番号)));
                // The query returns the insurer ledger's years newest first, so index 0 is the
                // latest year.
                cb年度.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // Years are stored as int so that xShow can unbox them with (int).
                    cb年度.Items.Add(mm40Database.sqlCInt(dr["年度"]));
                }
                if (cb年度.Items.Count > 0)
                {
                    cb年度.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The exception is rethrown after the message, so a failed init aborts the Load
                // handler instead of leaving a half-filled form.
                throw;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void xShow()
        {
            // With no years there is nothing to show, and the grid stays empty.
            if (cb年度.SelectedItem == null)
            {
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;

                mm年度 = (int)cb年度.SelectedItem;
                // Every checkbox is copied on each refresh, so the engine always builds its SQL
                // from the current conditions.
                mmEng.mmⅠ型糖尿病を除く = chkⅠ型糖尿病を除く.Checked;
                mmEng.mm糖尿病レベル_空腹時血糖 = chk空腹時血糖.Checked;
                mmEng.mm糖尿病レベル_随時血糖 = chk随時血糖.Checked;
                mmEng.mm糖尿病レベル_HbA1c_65 = chkHbA1c_65.Checked;
                mmEng.mm糖尿病レベル_HbA1c_70 = chkHbA1c_70.Checked;
                mmEng.mm糖尿病レベル_服薬中 = chk服薬中.Checked;

                //対象者表
                DataTable dt = mm40Database.doSqlQuery(mmEng.mmGetSql(mm年度));
                xShow_dgv対象者表(dt);

                //人数
                mmEng対象者表.mmCount ct = mmEng.mmGetCount();
                // The counts come from the engine after the table query has run with the
                // conditions set above.
                xShow_人数(lnk検査Ⅰ期, "検査Ⅰ期", ct.m検査Ⅰ期);
                xShow_人数(lnk検査Ⅱ期, "検査Ⅱ期", ct.m検査Ⅱ期);
                xShow_人数(lnk治療中, "治療中", ct.治療中);
                xShow_人数(lnk中断者, "中断者", ct.中断者);
                xShow_人数(lnk未治療, "未治療", ct.未治療);
            }
            catch (Exception ex)
            {
                // Errors here are shown but not rethrown, so the form stays open with its previous
                // contents.
                MessageBox.Show(this, string.Format("{0}エラーが発生しました（{1}）", Prefix, ex.Message), Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void xShow_dgv対象者表(DataTable dt)
        {
            // Columns are rebuilt on every refresh from whatever columns the query returned.
            this.SuspendLayout();

            dgv対象者表.Columns.Clear();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataColumn column = dt.Columns[i];
                DataGridViewColumn c;
                // Columns from index 2 on become right-aligned link cells that show 0 for DBNull.
                // The first two stay plain text, and the click handler skips them the same way.
                if (i >= 2)
                {
                    c = new DataGridViewLinkColumn();
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    c.DefaultCellStyle.NullValue = "0";
                }
                else
                {
                    c = new DataGridViewTextBoxColumn();
                }
                c.Name = column.ColumnName;
                // Columns bind by name. AutoGenerateColumns is turned off before DataSource is
                // set, so only these columns appear.
                c.DataPropertyName = column.ColumnName;
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv対象者表.Columns.Add(c);
            }

            dgv対象者表.RowHeadersVisible = false;
            dgv対象者表.AllowUserToAddRows = false;
            dgv対象者表.AllowUserToDeleteRows = false;
            dgv対象者表.ReadOnly = true;
            dgv対象者表.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgv対象者表.MultiSelect = false;
            dgv対象者表.AutoGenerateColumns = false;
            dgv対象者表.DataSource = dt;

            // The query must return columns named SYS_ID, title and c. Otherwise the indexer gives
            // null and this line throws.
            dgv対象者表.Columns["SYS_ID"].Visible = false;
            dgv対象者表.Columns["title"].HeaderText = string.Empty;
            dgv対象者表.Columns["c"].HeaderText = "合計";
            dgv対象者表.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

            this.ResumeLayout();

            // Clearing the current cell stops the first cell from looking selected after a
            // refresh.
            dgv対象者表.CurrentCell = null;
            dgv対象者表.ClearSelection();
        }

        private void xShow_人数(LinkLabel lnk, string title, mmEng対象者表.mmCountInfo ci)
        {
            // The title is stored on the count object kept in Tag, so the link handler can read it
            // back without knowing which label fired.
            ci.title = title;
            lnk.Text = string.Format("{0}：{1}人", title, ci.count);
            lnk.Tag = ci;
        }

        //セルの人数 → 一覧
        private void dgv対象者表_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The header row (-1) and the two text columns do not hold counts.
            if (e.RowIndex < 0 || e.ColumnIndex < 2)
            {
                return;
            }
            DataGridView dgv = (DataGridView)sender;
            // For example, year 2023, row title X and column header Y give "2023年度 X・Y".
            string title = string.Format("{0}年度 {1}・{2}", mm年度, dgv.Rows[e.RowIndex].Cells["title"].Value, dgv.Columns[e.ColumnIndex].HeaderText);
            // The engine maps the grid position to SQL, so the grid's row and column order must
            // match the engine's query.
            doShow一覧(mmEng.mmGetSqlAtCell(e.RowIndex, e.ColumnIndex), title);
        }

        //人数 → 一覧
        private void lnk人数_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mmEng対象者表.mmCountInfo ci = (mmEng対象者表.mmCountInfo)((LinkLabel)sender).Tag;
            doShow一覧(mmEng.mmGetSqlForCount(ci), string.Format("{0}年度 {1}", mm年度, ci.title));
        }

        /// <summary>
        /// KDB の条件は一覧表示（ＫＤＢ）、マルチマーカーの条件は一覧表示（健診データ）で開く
        /// </summary>
        private void doShow一覧(mmEng対象者表.mmListSql ls, string title)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                mmPluginBase p;
                mmPluginParameter pa = new mmPluginParameter();
                pa.団体 = mmActive団体;
                // The list plugins receive the year as its April 1, so 2023 gives 2023-04-01.
                pa.健診年度 = new DateTime(mm年度, 4, 1);
                pa.親フォーム = this;
                pa.obj = mmActivePlugin.xkdbActive保険者;
                // A non-empty KDB query wins. Only when it is empty is the mmSql query used.
                if (ls.kdbSql != "")
                {
                    p = new kdbPlgSimpleList.mmPlugin();
                    // The KDB list gets five arguments: the query, an empty slot, the title, the
                    // year and another empty slot.
                    pa.args = new string[] { ls.kdbSql, "", title, mm年度.ToString(), "" };
                }
                else
                {
                    // The DLL is loaded from the install folder by file name. A missing DLL throws
                    // and lands in the message box below.
                    p = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(mm50simple.拡張.dllPath.FolderPath() + "\\mm50SimpleList.dll");
                    pa.args = new string[] { ls.mmSql, "", title };
                }
                // doInit runs before doShow, as the base class requires.
                p.doInit();
                p.doShow(pa);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Prefix, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void cb年度_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The refresh is skipped while Load is still filling the controls.
            if (Finish_doInit == false)
            {
                return;
            }
            xShow();
        }

        private void chk条件_CheckedChanged(object sender, EventArgs e)
        {
            if (Finish_doInit == false)
            {
                return;
            }
            xShow();
        }
    }
}
