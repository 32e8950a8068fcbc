/*
 * Shows, for the plugin's active insurer, a table of medical-visit status against checkup status,
 * narrowed by year, sex, age band and area. Load copies the plugin's state into fields, doInit
 * builds one kdbEngStatistics object and fills the filter combo boxes from its group queries, and
 * xShow turns the current selections into SQL conditions and binds the resulting table to the
 * grid. Each combo change calls xShow again, but only after Finish_doInit is set. Clicking a link
 * cell adds row- and column-specific conditions and opens FormExtractor on the same statistics
 * object. The Excel button saves the grid as HTML and opens it.
 */
using mm50simple;
using mm50toolbox;
using kdbPlgSimpleList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace kdbPlg受診状況
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Must be assigned before the form is shown, because FormMain_Load reads its properties
        /// and would fail on null.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;             //保健活動プラグインクラスの参照
        internal int mmStatus = 0;

        private mm団体 mmActive団体 = null;                 //保健活動現在の団体
        private DateTime mm健診年度 = default(DateTime);    //活動対象の健診年度
        private string kdbActive保険者番号 = string.Empty;    //保健活動対象の保険者番号
        private string kdbActive保険者名 = string.Empty;      //保健活動対象の保険者名
        /// <summary>
        /// Year read from the first row of the 年度 group query in doInit; stays 0 when that query
        /// returns no rows.
        /// </summary>
        private int mm年度 = 0;

        /// <summary>
        /// Single statistics engine for the form; its SQLWhereList is cleared and rebuilt before
        /// every query, and FormExtractor receives this same instance.
        /// </summary>
        private kdbEngStatistics kdbEngStats = null;

        /// <summary>
        /// Stays false while doInit sets SelectedIndex and DataSource on the combo boxes, so the
        /// SelectedIndexChanged handlers ignore those setup-time events.
        /// </summary>
        private bool Finish_doInit = false;

        /// <summary>
        /// Year offset taken from cb年度's value: 0 for the found year, -1 for the year before, down
        /// to -4.
        /// </summary>
        private int mmYearIndex = 0;

        public FormMain()
        {
            InitializeComponent();
        }

        //フォームロード
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Reset so that any SelectedIndexChanged fired during the setup below returns early.
            Finish_doInit = false;

            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            //画面表示========================================
            ucHelp1.mmTitle = "ＫＤＢ_受診状況_健診と医療";
            lbl保険者番号.Text = kdbActive保険者番号;
            lbl保険者名.Text = kdbActive保険者名;

            this.Icon = 実行環境.AppIcon;

            //背景色
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            lblTitle.Text = mmActivePlugin.タイトル;
            lblDesc.Text = mmActivePlugin.説明;
            lblplVersion.Text = mmActivePlugin.Version;
            pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);

            //==================================================

            doInit();
            // Runs only after doInit has created kdbEngStats and filled the combo boxes, because
            // the where builder reads their selected indexes.
            xShow();

            this.ActiveControl = cb性別;

            // Set last, so from here on each user change to a combo box queries again.
            Finish_doInit = true;
        }

        private void doInit()
        {
            string mmMethodName = string.Empty;

            try
            {
                Cursor = Cursors.WaitCursor;

                kdbEngStats = new kdbEngStatistics();
                kdbEngStats.mmActivePlugin = mmActivePlugin;
                kdbEngStats.doInit();

                string _年度explain = string.Empty;
                string _年代explain = string.Empty;
                string _抽出条件explain = string.Empty;

                DataTable _dt = null;

                //年度の初期化================================
                _dt = kdbEngStats.doSelectWhereGroup("年度");

                mm年度 = 0;
                // If the query returns no rows, mm年度 stays 0 and the year combo box is left
                // without a data source.
                if (_dt.Rows.Count > 0)
                    mm年度 = mm40Database.sqlCInt(_dt.Rows[0]["group_name"]);

                int foundyear = mm年度;

                if (foundyear > 0)
                {
                    // Maps each of five years to a non-positive offset; for a found year of 2023
                    // the entries are 2023→0, 2022→-1, 2021→-2, 2020→-3 and 2019→-4, shown by year
                    // and read back as the offset.
                    Dictionary<int, int> m_yearIndex = new Dictionary<int, int>();
                    for (int i = 0; i < 5; i++)
                        m_yearIndex[foundyear - i] = 0 - i;
                    cb年度.DisplayMember = "key";
                    cb年度.ValueMember = "value";
                    cb年度.DataSource = m_yearIndex.ToList();
                    // mmYearIndex keeps its initial 0 here, which matches this selection.
                    cb年度.SelectedIndex = 0;
                    cb年度.DropDownStyle = ComboBoxStyle.DropDownList;
                }

                //性別の初期化================================
                _dt = kdbEngStats.doSelectWhereGroup("性別");

                cb性別.Items.Clear();
                // Index 0 is always "すべて" (all) and adds no condition; doBuilder_SQLWhereList
                // relies on this position.
                cb性別.Items.Add("すべて");
                if (_dt.Rows.Count > 0)
                    foreach (DataRow dr in _dt.Rows)
                        cb性別.Items.Add(dr["group_name"].ToString().ToString());
                cb性別.SelectedIndex = 0;
                cb性別.DropDownStyle = ComboBoxStyle.DropDownList;

                //年代別の初期化==============================
                _dt = kdbEngStats.doSelectWhereGroup("年代別");

                cb年代別.Items.Clear();
                cb年代別.Items.Add("すべて");
                if (_dt.Rows.Count > 0)
                    foreach (DataRow dr in _dt.Rows)
                        cb年代別.Items.Add(dr["group_name"].ToString().ToString());
                cb年代別.SelectedIndex = 0;
                cb年代別.DropDownStyle = ComboBoxStyle.DropDownList;

                //地区別の初期化==============================
                _dt = kdbEngStats.doSelectWhereGroup("地区別");

                cb地区別.Items.Clear();
                cb地区別.Items.Add("すべて");
                if (_dt.Rows.Count > 0)
                    foreach (DataRow dr in _dt.Rows)
                        cb地区別.Items.Add(dr["group_name"].ToString().ToString());
                cb地区別.SelectedIndex = 0;
                cb地区別.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            catch (Exception ex)
            {
                // The error is shown and rethrown, so a failure here ends FormMain_Load before
                // xShow runs.
                mmMethodName = kdbEngStats.BuilderExceptionMessage(ex);
                mmMethodName = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, mmMethodName);
                MessageBox.Show(this, mmMethodName, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);

                throw;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        // UIからの抽出条件の取得
        private void doBuilder_SQLWhereList()
        {
            // Adds at most one condition each for sex, age band and area to
            // kdbEngStats.SQLWhereList. It only appends, so callers clear the list first.
            string sqlwhere = string.Empty;

            //性別
            sqlwhere = string.Empty;
            // Sex is chosen by list position, not by item text: index 1 maps to 性別 = 1, index 2 to
            // 性別 = 2, index 3 to any other value, and any higher index adds nothing.
            if (cb性別.SelectedIndex == 0)
                sqlwhere = string.Empty;
            else if (cb性別.SelectedIndex == 1)
                sqlwhere = string.Format("{0}", "d.[性別] = 1");
            else if (cb性別.SelectedIndex == 2)
                sqlwhere = string.Format("{0}", "d.[性別] = 2");
            else if (cb性別.SelectedIndex == 3)
                sqlwhere = string.Format("{0}", "(d.[性別] <> 1 and d.[性別] <> 2)");
            if (sqlwhere != string.Empty)
                kdbEngStats.SQLWhereList.Add(sqlwhere);

            //年代
            sqlwhere = string.Empty;
            // Age band is also chosen by position; for example, index 2 gives 年齢 between 50 and
            // 59. Index 4 ends at 74, and indexes above 4 add no condition.
            if (cb年代別.SelectedIndex == 0)
                sqlwhere = string.Empty;
            else if (cb年代別.SelectedIndex == 1)
                sqlwhere = string.Format("{0}", "d.[年齢] between 40 and 49");
            else if (cb年代別.SelectedIndex == 2)
                sqlwhere = string.Format("{0}", "d.[年齢] between 50 and 59");
            else if (cb年代別.SelectedIndex == 3)
                sqlwhere = string.Format("{0}", "d.[年齢] between 60 and 69");
            else if (cb年代別.SelectedIndex == 4)
                sqlwhere = string.Format("{0}", "d.[年齢] between 70 and 74");
            if (sqlwhere != string.Empty)
                kdbEngStats.SQLWhereList.Add(sqlwhere);

            //地区別
            sqlwhere = string.Empty;
            if (cb地区別.SelectedIndex == 0)
                sqlwhere = string.Empty;
            else
            {
                // Area uses the item's own text. A blank name matches null or empty 地区名, and in
                // other names single quotes are doubled before the text is placed in the SQL
                // literal.
                sqlwhere = cb地区別.Items[cb地区別.SelectedIndex].ToString();
                if (sqlwhere.Trim() == string.Empty)
                    sqlwhere = string.Format("{0}", "((d.[地区名] is null) or (d.[地区名] = ''))");
                else
                    sqlwhere = string.Format("d.[地区名] = '{0}'", cb地区別.Items[cb地区別.SelectedIndex].ToString().Replace("'", "''"));
            }
            if (sqlwhere != string.Empty)
                kdbEngStats.SQLWhereList.Add(sqlwhere);
        }

        private void xShow()
        {
            string mmMethodName = string.Empty;

            try
            {
                Cursor = Cursors.WaitCursor;

                // Clearing first keeps conditions from earlier selections out of this query.
                kdbEngStats.SQLWhereList.Clear();
                doBuilder_SQLWhereList();

                //集計表の表示
                xShow_dgvy医療受診状況x健診受診状況();

                return;
            }
            catch (Exception ex)
            {
                mmMethodName = kdbEngStats.BuilderExceptionMessage(ex);
                mmMethodName = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, mmMethodName);
                MessageBox.Show(this, mmMethodName, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Rethrown after the message, so the exception also reaches whichever event
                // handler called xShow.
                throw;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        internal static void DataGridView_DefaultDefinition(DataGridView dgv)
        {
        }

        private void xShow_dgvy医療受診状況x健診受診状況()
        {
            string mmMethodName = string.Empty;
            string sql = string.Empty;

            DataTable dt = null;

            // The table is grouped by the current where list and the year offset; the named
            // columns set further down must be present in it.
            dt = kdbEngStats.doSelectFreeGroup_dgvy医療受診状況x健診受診状況(mmYearIndex);

            this.SuspendLayout();

            dgvy医療受診状況x健診受診状況.Columns.Clear();

            for (int colCounter = 0; colCounter < dt.Columns.Count; colCounter++)
            {
                DataColumn column = dt.Columns[colCounter];

                DataGridViewColumn c;
                // Only the two count columns become link columns, so only their cells raise the
                // drill-down in CellContentClick; NullValue "0" shows 0 where the count is DBNull.
                if (column.ColumnName == "健診受診")
                {
                    c = new DataGridViewLinkColumn();
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    c.DefaultCellStyle.NullValue = "0";
                }
                else if (column.ColumnName == "健診未受診")
                {
                    c = new DataGridViewLinkColumn();
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    c.DefaultCellStyle.NullValue = "0";
                }
                else
                {
                    c = new DataGridViewTextBoxColumn();
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                c.Name = column.ColumnName;
                // DataPropertyName ties each hand-built column to the table column of the same
                // name once DataSource is set.
                c.DataPropertyName = column.ColumnName;
                dgvy医療受診状況x健診受診状況.Columns.Add(c);
            }

            //その他の設定
            dgvy医療受診状況x健診受診状況.RowHeadersVisible = false;
            dgvy医療受診状況x健診受診状況.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dgvy医療受診状況x健診受診状況.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);

            dgvy医療受診状況x健診受診状況.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvy医療受診状況x健診受診状況.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgvy医療受診状況x健診受診状況.AllowUserToAddRows = false;
            dgvy医療受診状況x健診受診状況.AllowUserToDeleteRows = false;
            dgvy医療受診状況x健診受診状況.ReadOnly = true;
            dgvy医療受診状況x健診受診状況.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvy医療受診状況x健診受診状況.MultiSelect = false;
            dgvy医療受診状況x健診受診状況.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;

            // Turned off before binding, so the grid keeps only the columns built above and adds
            // none of its own.
            dgvy医療受診状況x健診受診状況.AutoGenerateColumns = false;
            dgvy医療受診状況x健診受診状況.DataSource = dt;

            // Hidden but kept in the grid, and still counted in column indexes.
            dgvy医療受診状況x健診受診状況.Columns["SYS_G0"].Visible = false;

            dgvy医療受診状況x健診受診状況.Columns["group_name"].HeaderText = string.Empty;
            dgvy医療受診状況x健診受診状況.Columns["group_name"].Width = 170;
            dgvy医療受診状況x健診受診状況.Columns["健診受診"].Width = 110;
            dgvy医療受診状況x健診受診状況.Columns["健診未受診"].Width = 110;

            this.ResumeLayout();

            // Clearing the current cell and selection leaves no cell highlighted after each
            // rebind.
            dgvy医療受診状況x健診受診状況.CurrentCell = null;
            dgvy医療受診状況x健診受診状況.ClearSelection();
        }

        private void dgvy医療受診状況x健診受診状況_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            string mmMethodName = string.Empty;

            try
            {
                Cursor = Cursors.WaitCursor;

                // Header clicks have a row index of -1 and are ignored.
                if (e.RowIndex < 0)
                    return;
                // The first two grid columns are never drill-down targets; columns from index 2 on
                // are counted from 0 for the checkup-status condition.
                if (e.ColumnIndex < 2)
                    return;

                DataGridView sdgv = (DataGridView)sender;
                DataGridViewCell cell = sdgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell is DataGridViewLinkCell)
                {
                    // Rebuilds the filter conditions, then adds one condition for the clicked row
                    // and one for the clicked column. For example, row 1, column 3 gives
                    // getSql医療受診状況(1, offset) and getSql健診受診状況(1, offset).
                    kdbEngStats.SQLWhereList.Clear();
                    doBuilder_SQLWhereList();

                    string mmSql = string.Empty;
                    mmSql = kdbEngStats.getSql医療受診状況(e.RowIndex, mmYearIndex);
                    kdbEngStats.SQLWhereList.Add(mmSql);
                    mmSql = kdbEngStats.getSql健診受診状況(e.ColumnIndex - 2, mmYearIndex);
                    kdbEngStats.SQLWhereList.Add(mmSql);

                    //該当データの帳票出力画面
                    FormExtractor f = new FormExtractor();
                    f.mmActivePlugin = this.mmActivePlugin;

                    // Extra values for the extractor; 地区別 holds the selected item itself, which
                    // may be "すべて".
                    kdbEngStats.OuterObjectList.Clear();
                    kdbEngStats.OuterObjectList["年度"] = mm年度.ToString();
                    kdbEngStats.OuterObjectList["地区別"] = cb地区別.Items[cb地区別.SelectedIndex];

                    // Passes this form's own instance, so a later filter change here clears and
                    // rebuilds the same SQLWhereList that the extractor holds.
                    f.kdbEngStats = kdbEngStats;
                    f.mm年度 = mm年度;
                    f.mmYearIndex = mmYearIndex;

                    f.StartPosition = FormStartPosition.CenterScreen;
                    // Shown modeless with this form as owner, so several extractor windows can be
                    // open at once.
                    f.Show(this);

                    return;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        //イベント郡
        private void cb年度_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Finish_doInit == false)
                return;

            // The selected value is the offset from the year dictionary, not the year itself; it
            // is read before xShow so the query uses the new year.
            mmYearIndex = (int)cb年度.SelectedValue;
            xShow();
            return;
        }

        private void cb性別_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Finish_doInit == false)
                return;

            xShow();
            return;
        }

        private void cb年代別_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Finish_doInit == false)
                return;

            xShow();
            return;
        }

        private void cb地区別_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Finish_doInit == false)
                return;

            xShow();
            return;
        }

        private void btnエクセル出力_Click(object sender, EventArgs e)
        {
            string mmMethodName = string.Empty;

            // Builds the path 出力先フォルダ\KDB分析ソフト\<Prefix>\<Prefix>.html under the active group's
            // output folder.
            string destHtmlFilePath = string.Format("{0}\\{1}\\{2}\\{3}",
                mmActive団体.出力先フォルダ, "KDB分析ソフト", kdbEngStats.Prefix, string.Format("{0}.html", kdbEngStats.Prefix));
            // Creates the parent folder of the HTML file. This runs outside the try, so errors
            // here do not reach the message box below.
            if (Directory.Exists(destHtmlFilePath) == false)
                Directory.CreateDirectory(Path.GetDirectoryName(destHtmlFilePath));

            try
            {
                Cursor = Cursors.WaitCursor;

                // Saves what the grid currently shows, then opens that HTML file through the
                // mm40simple Excel helper.
                mmHtmlFile.doSave(destHtmlFilePath, dgvy医療受診状況x健診受診状況, kdbEngStats.Prefix);
                mm40simple.mmExcel.doOpen(destHtmlFilePath, kdbEngStats.Prefix);
            }
            catch (Exception ex)
            {
                mmMethodName = kdbEngStats.BuilderExceptionMessage(ex);
                mmMethodName = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, mmMethodName);
                MessageBox.Show(this, mmMethodName, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
