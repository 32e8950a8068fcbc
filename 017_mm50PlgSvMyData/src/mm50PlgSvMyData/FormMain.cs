/*
 * Edits the item list of one data category (category name 'マイデータ') for the active group. On load
 * it makes sure the management, detail and data tables exist and hold default rows, loads the
 * management row into マイ管, and shows that row's detail items in a grid. Every table name is built
 * from the group's sql共通 template by replacing '_共通_v' with a table-specific suffix and 'mm40_'
 * with 'mm60_'. Add, modify and delete open FormSub_Dialog and then reread the grid, and the arrow
 * buttons swap 表示順 values directly in the database. ReNumbering_AllRow keeps the visible items
 * numbered 1..n, which the arrow buttons and the row reselection rely on.
 */
using System.Windows.Forms;
namespace mm50PlgSvMyData
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Must be assigned by the caller before the form loads; FormMain_Load reads the status,
        /// group, year, title and description from it without a null check.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;
        /// <summary>
        /// Active group; supplies the sql共通 and sql健診データ table-name templates and the name shown in
        /// label団体.
        /// </summary>
        private mm50simple.mm団体 mmActive団体 = null;
        private System.DateTime mm健診年度 = default(System.DateTime);
        /// <summary>
        /// Management row for the 'マイデータ' category, loaded by マイデータ管理_DBToClass; it stays null if
        /// that query does not return exactly one row, yet the later setup steps, the display code
        /// and every error message dereference it.
        /// </summary>
        internal clsマイデータ管理 マイ管 = null;
        public FormMain()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The plugin fields are copied first because the labels and the table-name code use them.
        /// The grid bindings are set before doInit and xShow assign a DataSource. Any exception
        /// from doInit leaves this handler, because it is not caught here.
        /// </summary>
        private void FormMain_Load(object sender, System.EventArgs e)
        {
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            ucHelp1.mmTitle = "団体管理_マイデータ";
            this.Icon = mm50simple.実行環境.AppIcon;
            this.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            this.labelTitle.Text = mmActivePlugin.タイトル;
            this.labelDesc.Text = mmActivePlugin.説明;
            this.label団体.Text = mmActive団体.名称;
            this.panelLeft.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(2);
            ucVersion1.doShow();
            // DataGridViewの初期設定
            this.dgvマイデータ管理詳細.AutoGenerateColumns = false;
            // Columns and rows size to their content. The grid is read-only and single-select (set
            // in the designer), so full-row selection makes CurrentRow the item that the buttons
            // act on.
            this.dgvマイデータ管理詳細.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvマイデータ管理詳細.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvマイデータ管理詳細.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvマイデータ管理詳細.RowHeadersVisible = false;
            // マイデータ管理詳細
            this.dgvcマイ管詳_項目名.DataPropertyName = "マイ管詳_項目名";
            // AutoGenerateColumns is off and binding is by name, so each DataPropertyName must
            // match a column returned by SELECT * on the detail table.
            this.dgvcマイ管詳_型_文字列.DataPropertyName = "マイ管詳_型_文字列";
            this.dgvcマイ管詳_メモ.DataPropertyName = "マイ管詳_メモ";
            this.dgvcマイ管詳_表示順.DataPropertyName = "マイ管詳_表示順";
            // The order column stays bound but hidden: the arrow buttons read 表示順 from
            // CurrentRow.Cells by this column's name.
            this.dgvcマイ管詳_表示順.Visible = false;
            doInit();
            xShow();
            // Focus starts on the add button rather than on the grid, whose selection xShow has
            // just cleared.
            this.ActiveControl = this.btnAdd;
        }
        private void マイデータ管理_DBToClass()
        {
            string strSQL = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataTable dt = null;
            string aggstr = string.Empty;
            string tmpWhere = string.Empty;
            aggstr = string.Format("_{0}", clsマイデータ管理.ＭＭテーブル名_Base);
            // Derives the table name from the group template. With a hypothetical template
            // 'mm40_A_共通_v' and base name 'B', '_共通_v' becomes '_B' and 'mm40_' becomes 'mm60_',
            // giving 'mm60_A_B'. The other methods repeat the same derivation.
            aggstr = mmActive団体.Tables.sql共通.Replace("_共通_v", aggstr).Replace("mm40_", "mm60_");
            strSQL = @"
                SELECT
                    *
                FROM
                    {table}
                WHERE
                    [マイ管_カテゴリ名] = {マイ管_カテゴリ名}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            tmpWhere = "マイデータ";
            tmpWhere = string.Format("'{0}'", tmpWhere);
            strSQL = strSQL.Replace("{マイ管_カテゴリ名}", tmpWhere);
            dt = mm50simple.mm40Database.doSqlQuery(strSQL);
            // Zero matching rows, or more than one, leave マイ管 unchanged, which on first load means
            // null.
            if (dt.Rows.Count == 1)
            {
                マイ管 = new clsマイデータ管理(dt.Rows[0]);
            }
        }
        /// <summary>
        /// Creates the management table if it is missing. Only when the table has no rows at all
        /// does it add the 'マイデータ' row and then write that row's data-table name into it. It must
        /// run before マイデータ管理_DBToClass so that the row being loaded already exists.
        /// </summary>
        private void マイデータ管理_規定値INSERTチェック()
        {
            string strSQL = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataTable dt = null;
            string aggstr = string.Empty;
            string tmpWhere = string.Empty;
            aggstr = string.Format("_{0}", clsマイデータ管理.ＭＭテーブル名_Base);
            aggstr = mmActive団体.Tables.sql共通.Replace("_共通_v", aggstr).Replace("mm40_", "mm60_");
            if (!(mm50simple.mm40Database.ExistTable(aggstr)))
            {
                // CREATETABLE is a template whose {table} placeholder receives the derived name.
                tmpWhere = clsマイデータ管理.CREATETABLE.Replace("{table}", aggstr);
                mm50simple.mm40Database.doSqlExec(tmpWhere);
            }
            strSQL = @"
                SELECT
                    *
                FROM
                    {table}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            dt = mm50simple.mm40Database.doSqlQuery(strSQL);
            // The default row is added only to an empty table; a table that holds other categories
            // but no 'マイデータ' row gets no insert here.
            if (dt.Rows.Count <= 0)
            {
                sb.Length = 0;
                sb.Append(string.Format("INSERT INTO {0}", aggstr));
                sb.Append(" ");
                sb.Append("(マイ管_カテゴリ名,マイ管_略称,マイ管_説明)");
                sb.Append(" ");
                sb.Append("VALUES");
                sb.Append(" ");
                // These are the category, abbreviation and description of the new row. マイ管_番号 is
                // not supplied here and is read back by the query that follows.
                sb.Append("('マイデータ','マイ','マイデータの説明')");
                mm50simple.mm40Database.doSqlExec(sb.ToString());
                strSQL = @"
                    SELECT
                        *
                    FROM
                        {table}
                    WHERE
                        [マイ管_カテゴリ名] = {マイ管_カテゴリ名}
                ";
                strSQL = strSQL.Replace("{table}", aggstr);
                tmpWhere = "マイデータ";
                tmpWhere = string.Format("'{0}'", tmpWhere);
                strSQL = strSQL.Replace("{マイ管_カテゴリ名}", tmpWhere);
                dt = mm50simple.mm40Database.doSqlQuery(strSQL);
                // The row number is known only after the insert, so the row is read again before
                // its data-table name can be written.
                if (dt.Rows.Count == 1)
                {
                    strSQL = @"
                        UPDATE
	                        {table}
                        SET
	                        [マイ管_ＭＭテーブル名] = {マイ管_ＭＭテーブル名}
                        WHERE
	                        [マイ管_カテゴリ名] = {マイ管_カテゴリ名}
                    ";
                    strSQL = strSQL.Replace("{table}", aggstr);
                    int mynumber = mm50simple.mm40Database.sqlCInt(dt.Rows[0]["マイ管_番号"]);
                    // Formats the row number with three digits, so number 7 gives '_<base>_007'.
                    // This string then goes through the same template substitution as the other
                    // table names.
                    tmpWhere = string.Format("_{0}_{1:000}", clsマイデータ_Base.ＭＭテーブル名_Base, mynumber);
                    tmpWhere = mmActive団体.Tables.sql共通.Replace("_共通_v", tmpWhere).Replace("mm40_", "mm60_");
                    tmpWhere = string.Format("'{0}'", tmpWhere);
                    strSQL = strSQL.Replace("{マイ管_ＭＭテーブル名}", tmpWhere);
                    tmpWhere = "マイデータ";
                    tmpWhere = string.Format("'{0}'", tmpWhere);
                    strSQL = strSQL.Replace("{マイ管_カテゴリ名}", tmpWhere);
                    mm50simple.mm40Database.doSqlExec(strSQL);
                }
            }
        }
        /// <summary>
        /// Creates the detail table if it is missing. When no detail row exists for マイ管's number,
        /// it inserts three items with the abbreviation prefix: '&lt;略称&gt;_健診データ番号' of type int,
        /// and '&lt;略称&gt;_作成日時' and '&lt;略称&gt;_更新日時' of type datetime. マイ管 must already be
        /// loaded.
        /// </summary>
        private void マイデータ管理詳細_規定値INSERTチェック()
        {
            string strSQL = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.DataTable dt = null;
            string aggstr = string.Empty;
            string tmpWhere = string.Empty;
            aggstr = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            aggstr = mmActive団体.Tables.sql共通.Replace("_共通_v", aggstr).Replace("mm40_", "mm60_");
            if (!(mm50simple.mm40Database.ExistTable(aggstr)))
            {
                tmpWhere = clsマイデータ管理詳細.CREATETABLE.Replace("{table}", aggstr);
                mm50simple.mm40Database.doSqlExec(tmpWhere);
            }
            strSQL = @"
                SELECT
                    *
                FROM
                    {table}
                WHERE
                    [マイ管詳_番号] = {マイ管詳_番号}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            // マイ管_番号 is a string and goes into the SQL without quotes.
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            dt = mm50simple.mm40Database.doSqlQuery(strSQL);
            if (dt.Rows.Count <= 0)
            {
                sb.Length = 0;
                sb.Append(string.Format("INSERT INTO {0}", aggstr));
                sb.Append(" ");
                sb.Append("(マイ管詳_番号,マイ管詳_項目名,マイ管詳_型,マイ管詳_表示順)");
                sb.Append(" ");
                sb.Append("VALUES");
                sb.Append(" ");
                // 表示順 -1 marks these three items. ReNumbering_AllRow skips rows with -1, so they
                // never take part in the 1..n numbering.
                sb.Append(string.Format("({0},'{1}_{2}','{3}',{4})", 
                    マイ管.マイ管_番号, 
                    マイ管.マイ管_略称, 
                    "健診データ番号", 
                    "int",
                    "-1"));
                mm50simple.mm40Database.doSqlExec(sb.ToString());
                sb.Length = 0;
                sb.Append(string.Format("INSERT INTO {0}", aggstr));
                sb.Append(" ");
                sb.Append("(マイ管詳_番号,マイ管詳_項目名,マイ管詳_型,マイ管詳_表示順)");
                sb.Append(" ");
                sb.Append("VALUES");
                sb.Append(" ");
                sb.Append(string.Format("({0},'{1}_{2}','{3}',{4})", 
                    マイ管.マイ管_番号, 
                    マイ管.マイ管_略称, 
                    "作成日時", 
                    "datetime",
                    "-1"));
                mm50simple.mm40Database.doSqlExec(sb.ToString());
                sb.Length = 0;
                sb.Append(string.Format("INSERT INTO {0}", aggstr));
                sb.Append(" ");
                sb.Append("(マイ管詳_番号,マイ管詳_項目名,マイ管詳_型,マイ管詳_表示順)");
                sb.Append(" ");
                sb.Append("VALUES");
                sb.Append(" ");
                sb.Append(string.Format("({0},'{1}_{2}','{3}',{4})", 
                    マイ管.マイ管_番号, 
                    マイ管.マイ管_略称, 
                    "更新日時", 
                    "datetime",
                    "-1"));
                mm50simple.mm40Database.doSqlExec(sb.ToString());
            }
        }
        /// <summary>
        /// When the table named by マイ管_ＭＭテーブル名 does not exist, runs the create statement, then a
        /// foreign-key statement, then a check-constraint statement. Each has {table}, {prefix} and
        /// {健診データ} filled in from マイ管 and the group. Nothing runs when the table already exists.
        /// </summary>
        private void マイデータ_Base_規定値INSERTチェック()
        {
            string strSQL = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string aggstr = string.Empty;
            string tmpWhere = string.Empty;
            aggstr = マイ管.マイ管_ＭＭテーブル名;
            if (!(mm50simple.mm40Database.ExistTable(aggstr)))
            {
                tmpWhere = clsマイデータ_Base.CREATETABLE.Replace("{table}", aggstr);
                tmpWhere = tmpWhere.Replace("{prefix}", マイ管.マイ管_略称);
                tmpWhere = tmpWhere.Replace("{健診データ}", mmActive団体.Tables.sql健診データ);
                mm50simple.mm40Database.doSqlExec(tmpWhere);
                tmpWhere = clsマイデータ_Base.ALTERTABLE_FOREIGNKEY_REFERENCES.Replace("{table}", aggstr);
                tmpWhere = tmpWhere.Replace("{prefix}", マイ管.マイ管_略称);
                tmpWhere = tmpWhere.Replace("{健診データ}", mmActive団体.Tables.sql健診データ);
                mm50simple.mm40Database.doSqlExec(tmpWhere);
                tmpWhere = clsマイデータ_Base.ALTERTABLE_CHECK_CONSTRAINT.Replace("{table}", aggstr);
                tmpWhere = tmpWhere.Replace("{prefix}", マイ管.マイ管_略称);
                tmpWhere = tmpWhere.Replace("{健診データ}", mmActive団体.Tables.sql健診データ);
                mm50simple.mm40Database.doSqlExec(tmpWhere);
            }
        }
        /// <summary>
        /// Runs the setup steps in dependency order. The management row must exist before it is
        /// loaded, and the detail and data-table steps dereference マイ管 and its table name. A
        /// failure is rethrown as a new exception whose message names the step group and holds the
        /// original message; the original exception is not attached as its inner exception.
        /// </summary>
        private void doInit()
        {
            string strErr = string.Empty;
            try
            {
                // 規定値INSERTチェック
                マイデータ管理_規定値INSERTチェック();
                マイデータ管理_DBToClass();
                マイデータ管理詳細_規定値INSERTチェック();
                マイデータ_Base_規定値INSERTチェック();
            }
            catch (System.Exception e)
            {
                strErr = string.Format("{0}エラーが発生しました（{1}）", "各種Table規定値INSERTチェック", e.Message);
                throw new System.Exception(strErr);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Refreshes the whole screen: clears the inputs, shows the category fields from マイ管,
        /// renumbers the items so their order is contiguous, and rebinds the grid.
        /// </summary>
        private void xShow()
        {
            FormMain_ClearComponents();
            txtCategory.Text = マイ管.マイ管_カテゴリ名;
            txtPrefix.Text = マイ管.マイ管_略称;
            txtExplanation.Text = マイ管.マイ管_説明;
            ReNumbering_AllRow();
            DataGridView_Rebirth();
        }
        /// <summary>
        /// If the box was checked, unchecking chkDelete also raises its CheckStateChanged handler;
        /// btnDelete is disabled here directly in either case.
        /// </summary>
        private void FormMain_ClearComponents()
        {
            txtCategory.Text = string.Empty;
            txtPrefix.Text = string.Empty;
            txtExplanation.Text = string.Empty;
            btnDelete.Enabled = false;
            chkDelete.Checked = false;
        }
        /// <summary>
        /// Rebuilds the grid from マイ管's detail rows, ordered by 表示順. Rows are copied into a clone
        /// of the result with the '&lt;略称&gt;_' prefix removed from 項目名. Rows whose stripped name
        /// is listed in clsマイデータ_Base.FixColumns are left out.
        /// </summary>
        private void DataGridView_Rebirth()
        {
            string strSQL = string.Empty;
            System.Data.DataTable dt1 = null;
            System.Data.DataTable dt2 = null;
            string tmpWhere = string.Empty;
            strSQL = @"
                SELECT
                    *
                FROM
                    {table}
                WHERE
                    [マイ管詳_番号] = {マイ管詳_番号}
                ORDER BY
                    [{マイ管詳_表示順}]
            ";
            tmpWhere = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            tmpWhere = mmActive団体.Tables.sql共通.Replace("_共通_v", tmpWhere).Replace("mm40_", "mm60_");
            strSQL = strSQL.Replace("{table}", tmpWhere);
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            tmpWhere = "マイ管詳_表示順";
            strSQL = strSQL.Replace("{マイ管詳_表示順}", tmpWhere);
            dt1 = mm50simple.mm40Database.doSqlQuery(strSQL);
            // Clone copies only the schema, so dt2 starts empty and receives only the rows
            // imported below.
            dt2 = dt1.Clone();
            if (dt1.Rows.Count > 0)
            {
                string tmpcolumnname = string.Empty;
                foreach (System.Data.DataRow row in dt1.Rows)
                {
                    // Replace removes every occurrence of '<略称>_', not just a leading one; with 略称
                    // 'マイ', 'マイ_作成日時' becomes '作成日時'.
                    tmpcolumnname = row["マイ管詳_項目名"].ToString().Replace(string.Format("{0}_", マイ管.マイ管_略称), string.Empty);
                    if (clsマイデータ_Base.FixColumns.Contains(tmpcolumnname))
                    {
                        continue;
                    }
                    // The stripped name is written into the row before ImportRow so that dt2
                    // receives it. The grid therefore shows names without the prefix, and
                    // FormSub_Dialog gets rows in this form.
                    row["マイ管詳_項目名"] = tmpcolumnname;
                    dt2.ImportRow(row);
                }
            }
            dgvマイデータ管理詳細.DataSource = dt2;
            // Clearing the current cell leaves CurrentRow null until the user clicks a row, which
            // the null checks in the button handlers detect.
            dgvマイデータ管理詳細.CurrentCell = null;
            dgvマイデータ管理詳細.ClearSelection();
        }
        /// <summary>
        /// Opens FormSub_Dialog with a null detail and the clicked button in Tag. After the dialog
        /// closes, it renumbers and rebuilds the grid whatever the dialog's result.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                // The limit counts grid rows, which exclude the items filtered out by FixColumns.
                if (dgvマイデータ管理詳細.Rows.Count >= 30)
                {
                    wstr = "追加出来る項目は、３０個までです。";
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                FormSub_Dialog ofrm = new FormSub_Dialog();
                ofrm.mmActivePlugin = mmActivePlugin;
                ofrm.マイ管 = マイ管;
                ofrm.マイ管詳 = null;
                ofrm.Tag = sender;
                ofrm.StartPosition = FormStartPosition.CenterScreen;
                ofrm.ShowDialog(this);
                ReNumbering_AllRow();
                DataGridView_Rebirth();
            }
            catch (System.Exception ex)
            {
                // Errors are shown to the user, not rethrown; the box's caption is the category
                // name, so the box itself needs マイ管.
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Passes the selected row, rebuilt from the grid's DataRowView, to the dialog. Unlike add
        /// and delete, it only rebuilds the grid and does not renumber.
        /// </summary>
        private void btnModify_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                if (dgvマイデータ管理詳細.CurrentRow == null)
                {
                    wstr = string.Format("{0}する項目を選択して下さい", ((Button)sender).Text);
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                FormSub_Dialog ofrm = new FormSub_Dialog();
                ofrm.mmActivePlugin = mmActivePlugin;
                ofrm.マイ管 = マイ管;
                // The row comes from dt2, so its 項目名 has already lost the prefix.
                ofrm.マイ管詳 = new clsマイデータ管理詳細(((System.Data.DataRowView)dgvマイデータ管理詳細.CurrentRow.DataBoundItem).Row);
                ofrm.Tag = sender;
                ofrm.StartPosition = FormStartPosition.CenterScreen;
                ofrm.ShowDialog(this);
                DataGridView_Rebirth();
            }
            catch (System.Exception ex)
            {
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// btnDelete is disabled unless chkDelete is checked. After the dialog, the remaining items
        /// are renumbered to close the gap.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                if (dgvマイデータ管理詳細.CurrentRow == null)
                {
                    wstr = string.Format("{0}する項目を選択して下さい", ((Button)sender).Text);
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                FormSub_Dialog ofrm = new FormSub_Dialog();
                ofrm.mmActivePlugin = mmActivePlugin;
                ofrm.マイ管 = マイ管;
                ofrm.マイ管詳 = new clsマイデータ管理詳細(((System.Data.DataRowView)dgvマイデータ管理詳細.CurrentRow.DataBoundItem).Row);
                ofrm.Tag = sender;
                ofrm.StartPosition = FormStartPosition.CenterScreen;
                ofrm.ShowDialog(this);
                ReNumbering_AllRow();
                DataGridView_Rebirth();
            }
            catch (System.Exception ex)
            {
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // This runs on every path, including the early return when nothing is selected.
                // Unchecking disables the delete button again, and the grid is rebuilt even though
                // the try block already did so on success.
                chkDelete.Checked = false;
                DataGridView_Rebirth();
            }
        }
        private void chkDelete_CheckStateChanged(object sender, System.EventArgs e)
        {
            // The delete button is enabled only while the box is checked; any other state disables
            // it.
            if ((((CheckBox)sender).CheckState == CheckState.Checked))
            {
                btnDelete.Enabled = true;
            }
            else { btnDelete.Enabled = false; }
        }
        /// <summary>
        /// Swaps the selected item with its neighbour by 表示順 in three updates. Moving up from 3:
        /// afrow is 2; the row at 3 is marked '○'; the row at 2 is set to 3; then the marked row is
        /// set to 2 and its mark is cleared to NULL. The mark is needed because after the second
        /// update two rows share 3, and only the mark tells them apart. The callers check the
        /// selection and the range first.
        /// </summary>
        private void Change_ArrowRow(Button btn)
        {
            string strSQL = string.Empty;
            string aggstr = string.Empty;
            int bfrow = -1;
            int afrow = -1;
            string tmpWhere = string.Empty;
            aggstr = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            aggstr = mmActive団体.Tables.sql共通.Replace("_共通_v", aggstr).Replace("mm40_", "mm60_");
            bfrow = System.Convert.ToInt32(dgvマイデータ管理詳細.CurrentRow.Cells[dgvcマイ管詳_表示順.Name].Value);
            // The direction is chosen by comparing the button's text with the up button's text
            // '▲'; any other button moves the item down.
            if ((btn.Text == btn上矢印.Text))
            {
                afrow = System.Convert.ToInt32(dgvマイデータ管理詳細.CurrentRow.Cells[dgvcマイ管詳_表示順.Name].Value) - 1;
            }
            else
            {
                afrow = System.Convert.ToInt32(dgvマイデータ管理詳細.CurrentRow.Cells[dgvcマイ管詳_表示順.Name].Value) + 1;
            }
            strSQL = @"
                UPDATE
	                {table}
                SET
	                [マイ管詳_並替印] = {マイ管詳_並替印}
                WHERE
	                [マイ管詳_番号] = {マイ管詳_番号}
                AND
	                [マイ管詳_表示順] = {マイ管詳_表示順_bf}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            tmpWhere = "○";
            tmpWhere = string.Format("'{0}'", tmpWhere);
            strSQL = strSQL.Replace("{マイ管詳_並替印}", tmpWhere);
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            tmpWhere = bfrow.ToString();
            strSQL = strSQL.Replace("{マイ管詳_表示順_bf}", tmpWhere);
            mm50simple.mm40Database.doSqlExec(strSQL);
            strSQL = @"
                UPDATE
	                {table}
                SET
	                [マイ管詳_表示順] = {マイ管詳_表示順_bf}
                WHERE
	                [マイ管詳_番号] = {マイ管詳_番号}
                AND
	                [マイ管詳_表示順] = {マイ管詳_表示順_af}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            tmpWhere = bfrow.ToString();
            strSQL = strSQL.Replace("{マイ管詳_表示順_bf}", tmpWhere);
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            tmpWhere = afrow.ToString();
            strSQL = strSQL.Replace("{マイ管詳_表示順_af}", tmpWhere);
            mm50simple.mm40Database.doSqlExec(strSQL);
            strSQL = @"
                UPDATE
	                {table}
                SET
	                [マイ管詳_表示順] = {マイ管詳_表示順_af},
	                [マイ管詳_並替印] = {マイ管詳_並替印_NULL}
                WHERE
	                [マイ管詳_番号] = {マイ管詳_番号}
                AND
	                [マイ管詳_並替印] = {マイ管詳_並替印}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            tmpWhere = afrow.ToString();
            strSQL = strSQL.Replace("{マイ管詳_表示順_af}", tmpWhere);
            tmpWhere = "NULL";
            strSQL = strSQL.Replace("{マイ管詳_並替印_NULL}", tmpWhere);
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            tmpWhere = "○";
            tmpWhere = string.Format("'{0}'", tmpWhere);
            strSQL = strSQL.Replace("{マイ管詳_並替印}", tmpWhere);
            mm50simple.mm40Database.doSqlExec(strSQL);
            // Renumbering and rebuilding clear the selection, so the moved row is selected again
            // at grid index afrow - 1. This holds only while the visible items are numbered 1..n
            // in grid order.
            ReNumbering_AllRow();
            DataGridView_Rebirth();
            dgvマイデータ管理詳細.CurrentCell = this.dgvマイデータ管理詳細[0, (afrow - 1)];
        }
        /// <summary>
        /// Renumbers every detail row of マイ管 except those with -1 to 1..n in current 表示順 order.
        /// ROW_NUMBER works out each row's new value in one query, and each row is then updated by
        /// its マイ管詳_連番. For example, orders 2, 5 and 9 become 1, 2 and 3. Rows with equal 表示順 get
        /// distinct numbers in an order that SQL does not define.
        /// </summary>
        private void ReNumbering_AllRow()
        {
            string strSQL = string.Empty;
            string aggstr = string.Empty;
            System.Data.DataTable dt = null;
            string tmpWhere = string.Empty;
            aggstr = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            aggstr = mmActive団体.Tables.sql共通.Replace("_共通_v", aggstr).Replace("mm40_", "mm60_");
            strSQL = @"
                SELECT
	                *,
	                ROW_NUMBER() OVER (ORDER BY [マイ管詳_表示順]) AS マイ管詳_表示順_af
                FROM
	                {table}
                WHERE
	                [マイ管詳_番号] = {マイ管詳_番号}
                AND
	                [マイ管詳_表示順] <> {マイ管詳_表示順}
            ";
            strSQL = strSQL.Replace("{table}", aggstr);
            tmpWhere = マイ管.マイ管_番号;
            strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
            tmpWhere = "-1";
            strSQL = strSQL.Replace("{マイ管詳_表示順}", tmpWhere);
            dt = mm50simple.mm40Database.doSqlQuery(strSQL);
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    strSQL = @"
                        UPDATE
	                        {table}
                        SET
	                        [マイ管詳_表示順] = {マイ管詳_表示順_af}
                        WHERE
	                        [マイ管詳_番号] = {マイ管詳_番号}
                        AND
	                        [マイ管詳_連番] = {マイ管詳_連番}
                    ";
                    strSQL = strSQL.Replace("{table}", aggstr);
                    tmpWhere = row["マイ管詳_表示順_af"].ToString();
                    strSQL = strSQL.Replace("{マイ管詳_表示順_af}", tmpWhere);
                    tmpWhere = マイ管.マイ管_番号;
                    strSQL = strSQL.Replace("{マイ管詳_番号}", tmpWhere);
                    tmpWhere = row["マイ管詳_連番"].ToString();
                    strSQL = strSQL.Replace("{マイ管詳_連番}", tmpWhere);
                    // One UPDATE runs per row; when the query returns no rows, nothing runs.
                    mm50simple.mm40Database.doSqlExec(strSQL);
                }
            }
        }
        /// <summary>
        /// Rejects a missing selection and the first item (表示順 1), then hands the swap to
        /// Change_ArrowRow.
        /// </summary>
        private void btn上矢印_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                if (dgvマイデータ管理詳細.CurrentRow == null)
                {
                    wstr = string.Format("{0}する項目を選択して下さい", ((Button)sender).Text);
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int rw = System.Convert.ToInt32(dgvマイデータ管理詳細.CurrentRow.Cells[dgvcマイ管詳_表示順.Name].Value);
                if (rw == 1)
                {
                    wstr = string.Format("{0}", "先頭行です");
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Change_ArrowRow((Button)sender);
            }
            catch (System.Exception ex)
            {
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void btn下矢印_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                if (dgvマイデータ管理詳細.CurrentRow == null)
                {
                    wstr = string.Format("{0}する項目を選択して下さい", ((Button)sender).Text);
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int rw = System.Convert.ToInt32(dgvマイデータ管理詳細.CurrentRow.Cells[dgvcマイ管詳_表示順.Name].Value);
                // The last item is found by comparing 表示順 with the grid's row count, which assumes
                // the visible items are numbered 1..n.
                if (rw == dgvマイデータ管理詳細.Rows.Count)
                {
                    wstr = string.Format("{0}", "最後尾行です");
                    MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Change_ArrowRow((Button)sender);
            }
            catch (System.Exception ex)
            {
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Exports a copy of the grid table, so renaming its columns does not touch the bound grid.
        /// Each 'マイ管詳_' prefix is removed. 項目名 and メモ are kept as they are, and 型_文字列 is renamed to
        /// 型. Every other column name, including the original 型 column renamed to 型_, goes into the
        /// list passed with the table to doCreateWorkbook.
        /// </summary>
        private void btnエクセル出力_Click(object sender, System.EventArgs e)
        {
            string wstr = string.Empty;
            try
            {
                // The cast assumes DataSource is the DataTable that DataGridView_Rebirth assigned.
                System.Data.DataTable dt = ((System.Data.DataTable)dgvマイデータ管理詳細.DataSource).Copy();
                System.Collections.Generic.List<string> exceptionlist =
                    new System.Collections.Generic.List<string>();
                foreach (System.Data.DataColumn col in dt.Columns)
                {
                    col.ColumnName = col.ColumnName.Replace("マイ管詳_", string.Empty);
                    // DataTable column names must be unique, so 型 is renamed to 型_ to free its
                    // name for the 型_文字列 column renamed below.
                    if (("型" == col.ColumnName))
                    {
                        col.ColumnName = string.Format("{0}_", col.ColumnName);
                    }
                    if (("項目名" == col.ColumnName)) { continue; }
                    if (("型_文字列" == col.ColumnName))
                    {
                        col.ColumnName = col.ColumnName.Replace("_文字列", string.Empty);
                    }
                    else if (("メモ" == col.ColumnName)) { continue; }
                    else
                    {
                        exceptionlist.Add(col.ColumnName);
                    }
                }
                mm50simple.mmExcel.mmEngエクセル出力.doCreateWorkbook(dt, exceptionlist);
            }
            catch (System.Exception ex)
            {
                wstr = string.Format("{0}エラーが発生しました（{1}）", ((Button)sender).Text, ex.Message);
                MessageBox.Show(this, wstr, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
