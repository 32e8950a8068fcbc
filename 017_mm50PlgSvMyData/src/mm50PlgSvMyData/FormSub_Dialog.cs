/*
 * Adds, edits or deletes one user-defined item (a column) for the category in マイ管, taking its mode
 * from the text of the Button stored in Tag: "追加", "変更" or "削除". The caller sets mmActivePlugin,
 * マイ管, Tag and, for edit or delete, マイ管詳 before the form loads. Load builds the type table, fills
 * the combo and copies the stored item into the controls. The execute button validates the input,
 * runs DDL on the category's MM table and keeps the matching definition row in the shared detail
 * table in step. Every statement is built as text and sent through mm40Database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using mm50simple;

namespace mm50PlgSvMyData
{
    public partial class FormSub_Dialog : Form
    {
        /// <summary>
        /// Set by the caller before Load, which reads the active 団体 from it; that 団体's Tables.sql共通
        /// text yields the detail table name.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        private mm団体 mmActive団体 = null;
        /// <summary>
        /// The category being edited. It supplies the MM table name, the 略称 prefix for column
        /// names, the 番号 key and every message box caption, so it must be non-null before Load.
        /// </summary>
        internal clsマイデータ管理 マイ管 = null;
        /// <summary>
        /// The stored definition of the item being changed or deleted. Load leaves the controls
        /// empty when it is null, but the modify and delete paths dereference it.
        /// </summary>
        internal clsマイデータ管理詳細 マイ管詳 = null;

        /// <summary>
        /// Type choices keyed by insertion order, which is also the combo index because the combo
        /// is filled ordered by key. Each list holds [0] the SQL type, [1] the label shown in the
        /// combo and [2] the size or precision text, empty when the type takes none.
        /// </summary>
        private Dictionary<int, List<string>> TypeDefList = new Dictionary<int, List<string>>();

        public FormSub_Dialog()
        {
            InitializeComponent();
        }

        private void FormSub_Dialog_Load(object sender, EventArgs e)
        {
            {
                List<string> s = null;

                s = new List<string>();
                s.Add("nvarchar");
                s.Add("テキスト(10文字)");
                s.Add("10");
                // Each key is the current Count, so keys run 0 to 11 in the order the entries are
                // listed.
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("nvarchar");
                s.Add("テキスト(20文字)");
                s.Add("20");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("nvarchar");
                s.Add("テキスト(40文字)");
                s.Add("40");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("nvarchar");
                s.Add("テキスト(100文字)");
                s.Add("100");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("nvarchar");
                s.Add("テキスト(200文字)");
                s.Add("200");
                TypeDefList.Add(TypeDefList.Count, s);

                // An empty size means the ALTER statement gets no parenthesised part, giving just
                // [datetime].
                s = new List<string>();
                s.Add("datetime");
                s.Add("日付");
                s.Add(string.Empty);
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("int");
                s.Add("整数値(10桁まで)");
                s.Add(string.Empty);
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("bigint");
                s.Add("整数値(10桁より大きい)");
                s.Add(string.Empty);
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("decimal");
                s.Add("数値(999.9)");
                // The size text is put in parentheses as it stands, so "4,1" becomes decimal(4,1):
                // four digits with one after the point.
                s.Add("4,1");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("decimal");
                s.Add("数値(999.99)");
                s.Add("5,2");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("decimal");
                s.Add("数値(999.999)");
                s.Add("6,3");
                TypeDefList.Add(TypeDefList.Count, s);

                s = new List<string>();
                s.Add("decimal");
                s.Add("数値(9999.9)");
                s.Add("5,1");
                TypeDefList.Add(TypeDefList.Count, s);
            }

            mmActive団体 = mmActivePlugin.xActive団体;

            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            // The title reads "<category>の項目を<mode>します". btn実行_Click later turns "します" into "しました"
            // for its success message, so this wording also drives that message.
            this.Text = string.Format("{0}の項目を{1}します", マイ管.マイ管_カテゴリ名, ((Button)this.Tag).Text);

            rtxt項目名.ImeMode = ImeMode.Hiragana;
            // This matches the "(20文字)" hint label; the memo gets 40 below, matching its hint.
            rtxt項目名.MaxLength = 20;
            rtxt項目名.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

            cbo型.Items.Clear();
            // Only the labels ([1]) go into the combo, so SelectedIndex is the only link back to
            // the SQL type and size in TypeDefList.
            cbo型.Items.AddRange(TypeDefList.OrderBy(i => i.Key).Select(i => i.Value[1]).ToArray());
            cbo型.MaxDropDownItems = TypeDefList.Count;
            // DropDownList allows no typed text, so cbo型.Text is either an item label or empty. A
            // non-empty Text therefore implies a valid SelectedIndex.
            cbo型.DropDownStyle = ComboBoxStyle.DropDownList;

            rtxtメモ.ImeMode = ImeMode.Hiragana;
            rtxtメモ.MaxLength = 40;
            rtxtメモ.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

            btn実行.Text = ((Button)this.Tag).Text;

            // The controls are cleared first and then refilled from マイ管詳 for edit and delete; in
            // add mode they stay empty.
            FormSub_Dialog_ClearComponents();
            FormSub_Dialog_RebirthComponents();

            rtxt項目名.TabIndex = 0;
            rtxt項目名.Focus();
        }

        private void FormSub_Dialog_ClearComponents()
        {
            Array.Clear(rtxt項目名.Lines, 0, rtxt項目名.Lines.Length);
            rtxt項目名.Text = string.Empty;

            cbo型.SelectedIndex = -1;
            cbo型.Text = string.Empty;

            Array.Clear(rtxtメモ.Lines, 0, rtxtメモ.Lines.Length);
            rtxtメモ.Text = string.Empty;

            // In delete mode the inputs are locked. RebirthComponents still fills them, so the
            // required-field checks pass and the delete targets the stored name.
            if (btn実行.Text == "削除")
            {
                rtxt項目名.Enabled = false;
                cbo型.Enabled = false;
                rtxtメモ.Enabled = false;
            }
        }

        private void FormSub_Dialog_RebirthComponents()
        {
            // Every mode except add loads the stored values. When マイ管詳 is null, nothing is loaded.
            if (btn実行.Text != "追加")
            {
                if (マイ管詳 != null)
                {
                    rtxt項目名.Text = マイ管詳.マイ管詳_項目名;
                    // FindString returns the first item whose label starts with the stored text.
                    // With no match it returns -1, nothing is selected, and the type check in
                    // btn実行_Click then stops the action.
                    cbo型.SelectedIndex = cbo型.FindString(マイ管詳.マイ管詳_型_文字列);
                    rtxtメモ.Text = マイ管詳.マイ管詳_メモ;
                }
            }
        }

        private void cbo型_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btn実行_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;

            try
            {
                // Both checks run in every mode, including delete, and use trimmed text. The
                // message comes from the control name: "rtxt項目名" minus "rtxt" gives "項目名を入力して下さい".
                if (rtxt項目名.Text.Trim() == string.Empty)
                {
                    msg = string.Format("{0}を{1}して下さい", rtxt項目名.Name.Replace("rtxt", string.Empty), "入力");
                    MessageBox.Show(this, msg, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    rtxt項目名.Focus();
                    return;
                }

                if (cbo型.Text.Trim() == string.Empty)
                {
                    msg = string.Format("{0}を{1}して下さい", cbo型.Name.Replace("cbo", string.Empty), "選択");
                    MessageBox.Show(this, msg, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    cbo型.Focus();
                    return;
                }

                // Dispatches on the button caption that Load copied from Tag. A caption matching
                // none of the three skips straight to the success message.
                if (btn実行.Text == "追加")
                {
                    FormSub_Dialog_RegisterComponents();
                }
                else if (btn実行.Text == "変更")
                {
                    FormSub_Dialog_ModifyComponents();
                }
                else if (btn実行.Text == "削除")
                {
                    msg = "項目を削除すると、これまで項目に登録していたデータもすべて消えます。";
                    msg += Environment.NewLine;
                    msg += "本当に削除してよろしいでしょうか？";
                    DialogResult r = MessageBox.Show(this, msg, マイ管.マイ管_カテゴリ名, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    // Any answer other than Yes returns, leaving the form open and nothing
                    // changed.
                    if (r != DialogResult.Yes) { return; }

                    FormSub_Dialog_DeleteComponents();
                }

                // Reached only when the chosen operation returned without throwing.
                msg = this.Text.Replace("します", "しました");
                MessageBox.Show(this, msg, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Close and then Dispose end this form instance, so callers must not reuse it.
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                // Statements sent before the failure stay applied. This block only reports the
                // operation name and the exception message, and keeps the form open.
                msg = string.Format("{0}エラーが発生しました（{1}）", btn実行.Text, ex.Message);
                MessageBox.Show(this, msg, マイ管.マイ管_カテゴリ名, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.ActiveControl.Focus();
            }
            finally
            {
            }
        }

        private void btnキャンセル_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Reads the column list of the table named in partssql[0] from Sys.Columns and appends two
        /// entries: at [1], a dictionary mapping every column name to an empty string; at [2], the
        /// names of columns whose user_type_id is one of the four listed values. Callers pass a
        /// list holding only the table name, so the entries land at indices 1 and 2.
        /// </summary>
        private void RowGetDefinition(List<object> partssql)
        {
            StringBuilder sb = new StringBuilder();
            DataTable dt = null;
            Dictionary<string, string> current = new Dictionary<string, string>();
            List<string> ngsq = new List<string>();

            sb.Length = 0;
            sb.Append("SELECT ");
            sb.Append(" * ");
            sb.Append("FROM ");
            sb.Append(" Sys.Columns ");
            sb.Append("WHERE ");
            sb.Append(" " + string.Format("object_id = object_id('{0}')", (string)partssql[0]) + " ");
            dt = mm40Database.doSqlQuery(sb.ToString());
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow re in dt.Rows)
                {
                    foreach (DataColumn co in dt.Columns)
                    {
                        if (co.ColumnName == "name")
                        {
                            current.Add(re[co.ColumnName].ToString(), string.Empty);
                        }

                        if (co.ColumnName == "user_type_id")
                        {
                            // RowInsert writes the values of columns in ngsq without quotes.
                            if (re[co.ColumnName].ToString() == "56") { ngsq.Add(re["name"].ToString()); }
                            if (re[co.ColumnName].ToString() == "62") { ngsq.Add(re["name"].ToString()); }
                            if (re[co.ColumnName].ToString() == "106") { ngsq.Add(re["name"].ToString()); }
                            if (re[co.ColumnName].ToString() == "127") { ngsq.Add(re["name"].ToString()); }
                        }
                    }
                }
            }

            // When no columns come back, both collections are still added empty, which keeps the
            // indices that callers rely on.
            partssql.Add(current);
            partssql.Add(ngsq);
        }

        /// <summary>
        /// Builds and runs one INSERT into the table named in partssql[0] from the dictionary at
        /// [1], and returns the result of mm40Database.doSqlExec. The caller here ignores that
        /// result.
        /// </summary>
        private int RowInsert(List<object> partssql)
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> current = (Dictionary<string, string>)partssql[1];
            // Entries with an empty value are dropped from both the column list and the VALUES
            // list. Example: {番号:"3", 連番:"", 表示順:"9999"} gives "(マイ管詳_番号,マイ管詳_表示順) VALUES
            // ('3','9999')", with 9999 unquoted if that column is in ngsq.
            current = current.Where(i => i.Value != string.Empty)
                .ToDictionary(i => i.Key, i => i.Value);
            List<string> ngsq = (List<string>)partssql[2];

            sb.Length = 0;
            sb.Append(string.Format("INSERT INTO {0} ", (string)partssql[0]));
            sb.Append("(");
            // Keys and values are enumerated from the same filtered dictionary, so each value
            // stays paired with its column.
            sb.Append(string.Join(",", current.Keys.ToArray()));
            sb.Append(")");
            sb.Append(" VALUES ");
            sb.Append("(");
            var s1 = current.Select(i =>
            {
                if (ngsq.Contains(i.Key))
                {
                    return string.Format("{0}", i.Value);
                }
                else
                {
                    return string.Format("'{0}'", SqlText(i.Value));
                }
            });
            sb.Append(string.Join(",", s1.ToArray()));
            sb.Append(")");

            return mm40Database.doSqlExec(sb.ToString());
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, so "it's" becomes "it''s".
        /// Null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for use inside a bracketed identifier, so "a]b" becomes "a]]b"
        /// and the name cannot end the [ ] early.
        /// </summary>
        private static string SqlName(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Adds the column first and then records its definition. SelectedIndex is valid here
        /// because btn実行_Click rejected an empty type.
        /// </summary>
        private void FormSub_Dialog_RegisterComponents()
        {
            // 【手順】
            // ① マイ管のＭＭテーブル名で、ＡＬＴＥＲ文を実行する
            // ② マイ管詳（共通）の定義取得文を実行する
            // ③ ②の１列目にマイ管の番号、連番、項目名、型、サイズをセットする
            // ④ ③の情報で、INSERT文を実行する

            string sql = string.Empty;
            StringBuilder sb = new StringBuilder();
            List<object> partssql = new List<object>();
            Dictionary<string, string> current = null;
            string buf = string.Empty;

            // ①
            sql = string.Empty;
            partssql.Clear();

            sql = "ALTER TABLE [{マイ管_ＭＭテーブル名}] ADD [{項目名}] [{型}]{サイズ}";

            buf = マイ管.マイ管_ＭＭテーブル名;
            sql = sql.Replace("{マイ管_ＭＭテーブル名}", buf);

            buf = rtxt項目名.Text.Trim();
            // The physical column name is the category 略称, an underscore and the entered name: 略称
            // "AB" with "身長" gives AB_身長.
            buf = string.Format("{0}_{1}", マイ管.マイ管_略称, buf);
            sql = sql.Replace("{項目名}", SqlName(buf));

            List<string> defs = null;
            defs = TypeDefList[cbo型.SelectedIndex];

            buf = defs[0];
            sql = sql.Replace("{型}", buf);

            // Example: index 8 gives "ALTER TABLE [T] ADD [AB_身長] [decimal](4,1)", while index 5
            // (datetime, empty size) ends in "[datetime]".
            if (defs[2] != string.Empty)
            {
                buf = string.Format("({0})", defs[2]);
                sql = sql.Replace("{サイズ}", buf);
            }
            else
            {
                buf = string.Empty;
                sql = sql.Replace("{サイズ}", buf);
            }
            mm40Database.doSqlExec(sql);

            // ②
            sql = string.Empty;
            partssql.Clear();

            // テーブル名だけ分かればいい
            buf = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            // Derives the detail table name from the 団体's common SQL text by replacing "_共通_v"
            // with "_" plus ＭＭテーブル名_Base and "mm40_" with "mm60_". Modify and delete derive it the
            // same way.
            buf = mmActive団体.Tables.sql共通
                .Replace("_共通_v", buf)
                .Replace("mm40_", "mm60_");

            partssql.Add(buf);
            RowGetDefinition(partssql);

            // Every column of the detail table starts out mapped to empty. Only the keys set below
            // get values, and RowInsert leaves out the rest.
            current = (Dictionary<string, string>)partssql[1];

            // ③
            buf = マイ管.マイ管_番号;
            current["マイ管詳_番号"] = buf;

            // RowInsert drops empty values, so 連番, 並替印 and an empty サイズ are not written by the
            // INSERT.
            buf = string.Empty;
            current["マイ管詳_連番"] = buf;

            buf = string.Format("{0}_{1}", マイ管.マイ管_略称, rtxt項目名.Text.Trim());
            // The stored item name carries the same 略称 prefix as the physical column.
            current["マイ管詳_項目名"] = buf;

            buf = defs[0];
            current["マイ管詳_型"] = buf;

            buf = defs[1];
            current["マイ管詳_型_文字列"] = buf;

            buf = defs[2];
            current["マイ管詳_サイズ"] = buf;

            buf = string.Format("{0}", rtxtメモ.Text.Trim());
            current["マイ管詳_メモ"] = buf;

            // New items get display order 9999.
            buf = "9999";
            current["マイ管詳_表示順"] = buf;

            buf = string.Empty;
            current["マイ管詳_並替印"] = buf;

            // ④
            RowInsert(partssql);
        }

        /// <summary>
        /// Applies up to three independent changes, each only when the entered value differs from
        /// マイ管詳: a column rename, a type change and a memo change.
        /// </summary>
        private void FormSub_Dialog_ModifyComponents()
        {
            string sql = string.Empty;
            StringBuilder sb = new StringBuilder();
            string buf = string.Empty;

            // sp_rename （変えるのは項目名のみで再度ＡＬＴＥＲを掛けることはしない）
            sql = string.Empty;
            // The old column name is the stored item name with the 略称 prefix; the new one is the
            // trimmed entry with the same prefix. sp_rename receives 'table.column' and the new
            // name as quoted strings with quotes doubled.
            if (マイ管詳.マイ管詳_項目名 != rtxt項目名.Text.Trim())
            {
                string pre = string.Format("{0}_{1}", マイ管.マイ管_略称, マイ管詳.マイ管詳_項目名);
                string pst = string.Format("{0}_{1}", マイ管.マイ管_略称, rtxt項目名.Text.Trim());

                sb.Length = 0;
                sb.Append("exec sp_rename");
                sb.Append(" ");
                buf = マイ管.マイ管_ＭＭテーブル名;
                sb.Append(string.Format("'{0}.{1}'", buf, SqlText(pre)));
                sb.Append(",");
                sb.Append(" ");
                sb.Append(string.Format("'{0}'", SqlText(pst)));
                sb.Append(",");
                sb.Append(" ");
                sb.Append(string.Format("'{0}'", "COLUMN"));
                mm40Database.doSqlExec(sb.ToString());

                // Keeps the definition row's item name in step with the renamed column. The row is
                // found by 番号 and 連番, which are inserted unquoted.
                sql = @"
                    UPDATE
	                    {table}
                    SET
	                    [マイ管詳_項目名] = {マイ管詳_項目名}
                    WHERE
	                    [マイ管詳_番号] = {マイ管詳_番号}
                    AND
	                    [マイ管詳_連番] = {マイ管詳_連番}
                ";

                // テーブル名だけ分かればいい
                buf = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
                buf = mmActive団体.Tables.sql共通
                    .Replace("_共通_v", buf)
                    .Replace("mm40_", "mm60_");
                sql = sql.Replace("{table}", buf);

                buf = pst;
                buf = string.Format("'{0}'", SqlText(buf));
                sql = sql.Replace("{マイ管詳_項目名}", buf);

                buf = マイ管.マイ管_番号;
                sql = sql.Replace("{マイ管詳_番号}", buf);

                buf = マイ管詳.マイ管詳_連番;
                sql = sql.Replace("{マイ管詳_連番}", buf);

                mm40Database.doSqlExec(sql);
            }

            // ALTER TABLE ALTER COLUMN（変えるのは型のみで、マイ管詳の型等も変える）
            sql = string.Empty;
            // A type change is detected by comparing the combo label with the stored label. This
            // runs after the rename, so ALTER COLUMN targets the column under its new name.
            if (マイ管詳.マイ管詳_型_文字列 != cbo型.Text)
            {
                sql = "ALTER TABLE [{マイ管_ＭＭテーブル名}] ALTER COLUMN [{項目名}] [{型}]{サイズ}";

                buf = マイ管.マイ管_ＭＭテーブル名;
                sql = sql.Replace("{マイ管_ＭＭテーブル名}", buf);

                buf = rtxt項目名.Text.Trim();
                buf = string.Format("{0}_{1}", マイ管.マイ管_略称, buf);
                sql = sql.Replace("{項目名}", SqlName(buf));

                List<string> defs = null;
                defs = TypeDefList[cbo型.SelectedIndex];

                buf = defs[0];
                sql = sql.Replace("{型}", buf);

                if (defs[2] != string.Empty)
                {
                    buf = string.Format("({0})", defs[2]);
                    sql = sql.Replace("{サイズ}", buf);
                }
                else
                {
                    buf = string.Empty;
                    sql = sql.Replace("{サイズ}", buf);
                }
                mm40Database.doSqlExec(sql);

                // Besides the type, label and size, this update also writes the current memo.
                sql = @"
                    UPDATE
	                    {table}
                    SET
	                    [マイ管詳_型] = {マイ管詳_型},
	                    [マイ管詳_型_文字列] = {マイ管詳_型_文字列},
	                    [マイ管詳_サイズ] = {マイ管詳_サイズ},
	                    [マイ管詳_メモ] = {マイ管詳_メモ}
                    WHERE
	                    [マイ管詳_番号] = {マイ管詳_番号}
                    AND
	                    [マイ管詳_連番] = {マイ管詳_連番}
                ";

                buf = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
                buf = mmActive団体.Tables.sql共通
                    .Replace("_共通_v", buf)
                    .Replace("mm40_", "mm60_");
                sql = sql.Replace("{table}", buf);

                buf = defs[0];
                buf = string.Format("'{0}'", buf);
                sql = sql.Replace("{マイ管詳_型}", buf);

                buf = defs[1];
                buf = string.Format("'{0}'", buf);
                sql = sql.Replace("{マイ管詳_型_文字列}", buf);

                // The size is stored as quoted text, such as '4,1' for decimal.
                buf = defs[2];
                buf = string.Format("'{0}'", buf);
                sql = sql.Replace("{マイ管詳_サイズ}", buf);

                buf = rtxtメモ.Text.Trim();
                buf = string.Format("'{0}'", SqlText(buf));
                sql = sql.Replace("{マイ管詳_メモ}", buf);

                buf = マイ管.マイ管_番号;
                sql = sql.Replace("{マイ管詳_番号}", buf);

                buf = マイ管詳.マイ管詳_連番;
                sql = sql.Replace("{マイ管詳_連番}", buf);

                mm40Database.doSqlExec(sql);
            }

            // メモ
            sql = string.Empty;
            // Compared against the value loaded into マイ管詳, which the earlier steps do not change.
            // A changed memo is therefore written here even if the type update already wrote it.
            if (マイ管詳.マイ管詳_メモ != rtxtメモ.Text.Trim())
            {
                string pst = string.Format("{0}", rtxtメモ.Text.Trim());
                sql = @"
                    UPDATE
	                    {table}
                    SET
	                    [マイ管詳_メモ] = {マイ管詳_メモ}
                    WHERE
	                    [マイ管詳_番号] = {マイ管詳_番号}
                    AND
	                    [マイ管詳_連番] = {マイ管詳_連番}
                ";

                // テーブル名だけ分かればいい
                buf = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
                buf = mmActive団体.Tables.sql共通
                    .Replace("_共通_v", buf)
                    .Replace("mm40_", "mm60_");
                sql = sql.Replace("{table}", buf);

                buf = pst;
                buf = string.Format("'{0}'", SqlText(buf));
                sql = sql.Replace("{マイ管詳_メモ}", buf);

                buf = マイ管.マイ管_番号;
                sql = sql.Replace("{マイ管詳_番号}", buf);

                buf = マイ管詳.マイ管詳_連番;
                sql = sql.Replace("{マイ管詳_連番}", buf);

                mm40Database.doSqlExec(sql);
            }
        }

        /// <summary>
        /// Drops the column first and then the definition row. If the DROP throws, the row is kept
        /// and the exception reaches btn実行_Click.
        /// </summary>
        private void FormSub_Dialog_DeleteComponents()
        {
            string sql = string.Empty;
            StringBuilder sb = new StringBuilder();
            string buf = string.Empty;

            // ① ＭＭテーブルの列（項目）を削除
            sql = string.Empty;

            sql = "ALTER TABLE [{マイ管_ＭＭテーブル名}] DROP COLUMN [{項目名}]";

            buf = マイ管.マイ管_ＭＭテーブル名;
            sql = sql.Replace("{マイ管_ＭＭテーブル名}", buf);

            // In delete mode this textbox is disabled and holds the stored name loaded by
            // RebirthComponents, here prefixed with 略称.
            buf = rtxt項目名.Text.Trim();
            buf = string.Format("{0}_{1}", マイ管.マイ管_略称, buf);
            sql = sql.Replace("{項目名}", SqlName(buf));

            mm40Database.doSqlExec(sql);

            // ② マイ管詳の定義行を削除
            sql = string.Empty;

            // Removes the definition row identified by the category 番号 and the item's 連番.
            sql = @"
                DELETE
                FROM
	                {table}
                WHERE
	                [マイ管詳_番号] = {マイ管詳_番号}
                AND
	                [マイ管詳_連番] = {マイ管詳_連番}
            ";

            // テーブル名だけ分かればいい
            buf = string.Format("_{0}", clsマイデータ管理詳細.ＭＭテーブル名_Base);
            buf = mmActive団体.Tables.sql共通
                .Replace("_共通_v", buf)
                .Replace("mm40_", "mm60_");
            sql = sql.Replace("{table}", buf);

            buf = マイ管.マイ管_番号;
            sql = sql.Replace("{マイ管詳_番号}", buf);

            buf = マイ管詳.マイ管詳_連番;
            sql = sql.Replace("{マイ管詳_連番}", buf);

            mm40Database.doSqlExec(sql);
        }
    }
}
