/*
 * Shows a modal dialog where the user picks a past-value condition and, when enabled, a district
 * value, then passes the choices back through internal fields. The caller must set mm地区表示 and
 * mm地区表示選択 before the form loads, and also mmActive団体 when district selection is on, because Load
 * uses them to label and fill the district list. The search button writes the chosen SQL, both
 * indexes, the district text and a 5- or 10-year window into the fields and returns OK. Cancel
 * leaves those fields as they were.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace mm70Plg糖尿病管理台帳
{
    public partial class Form絞り込み : Form
    {
        //　参照渡しのもの
        internal mm50simple.mm団体 mmActive団体 = null;
        internal int mm健診年度 = 0;
        internal Dictionary<int, string> mm経年条件 = null;
        internal FormMain mmParent = null;
        //　参照渡され値を書き換えるもの
        internal string mmSql振り返り条件 = "1=1";
        /// <summary>
        /// Set by the search button: 10 when a 10-year entry is chosen, otherwise 5, including for
        /// the no-condition entry.
        /// </summary>
        internal int nYears = 0;
        internal int mm抽出条件 = 0;
        internal int mm地区表示選択 = 0;
        /// <summary>
        /// Read on Load to restore the previous choice, so it must be a valid index in the list
        /// built by set地区表示選択.
        /// </summary>
        internal int mm地区抽出条件idx = 0;

        internal string mm地区表示 = "";
        /// <summary>
        /// Text of the chosen district; it stays as given when district selection is off.
        /// </summary>
        internal string mm地区抽出条件 = "";

        private class mm過去条件
        {
            public string Title { get; set; }
            public string Sql { get; set; }
        }

        // 過去検索で足りない場合は増やしてください idx は変更しないように
        List<mm過去条件> lst過去条件 = new List<mm過去条件>() {
                new mm過去条件() { Title = "（指定なし）",                             Sql = "1=1" },
                new mm過去条件() { Title = "過去5年間でＨｂＡ１ｃ_ＮＧＳＰが6.5以上",  Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5" },
                new mm過去条件() { Title = "過去5年間でＨｂＡ１ｃ_ＮＧＳＰが7.0以上",  Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 7.0" },
                new mm過去条件() { Title = "過去5年間でＨｂＡ１ｃ_ＮＧＳＰが8.0以上",  Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 8.0" },
                new mm過去条件() { Title = "過去10年間でＨｂＡ１ｃ_ＮＧＳＰが6.5以上", Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5" },
                new mm過去条件() { Title = "過去10年間でＨｂＡ１ｃ_ＮＧＳＰが7.0以上", Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 7.0" },
                new mm過去条件() { Title = "過去10年間でＨｂＡ１ｃ_ＮＧＳＰが8.0以上", Sql = "[ＨｂＡ１ｃ_ＮＧＳＰ] >= 8.0" },
        };

        public Form絞り込み()
        {
            InitializeComponent();

            comboBox1.DisplayMember = "Title";
            comboBox1.ValueMember = "Sql";

            comboBox1.DataSource = lst過去条件;
            // Index 0 is the 1=1 entry, so searching without a change applies no past-value
            // condition.
            comboBox1.SelectedIndex = 0;
        }

        private void Form絞り込み_Load(object sender, EventArgs e)
        {
            BackColor = mm50simple.実行環境.色設定.rz20テーマ色(1);
            panel年度.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(2);

            label地区表示名.Text = mm地区表示;

            if (mm地区表示選択 != 0)
            {         
                comboBox2.Enabled = true;
                // The list must be bound before the saved index is applied; index 0 is the （すべて）
                // row.
                set地区表示選択();
                comboBox2.SelectedIndex = mm地区抽出条件idx;
            }
            else
            {
                comboBox2.SelectedValue = "";
                comboBox2.Enabled = false;

            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            mmSql振り返り条件 = comboBox1.SelectedValue.ToString();
            mm抽出条件 = comboBox1.SelectedIndex;

                if (mm地区表示選択 != 0)
                    { 
                        mm地区抽出条件idx = comboBox2.SelectedIndex;
                        // SelectedValue is the district text itself or （すべて）, which mmEng糖尿病管理台帳
                        // treats as no district filter.
                        mm地区抽出条件 = comboBox2.SelectedValue.ToString();
                    }

                // Entries 1–3 and 4–6 carry identical SQL, so only the index tells the windows
                // apart: index 5 gives 10 years and index 2 gives 5.
                nYears = (mm抽出条件 > 3) ? 10 : 5;
                DialogResult = DialogResult.OK;
                // The form is hidden, not disposed, so the caller can still read the fields after
                // the dialog returns.
                Hide();
        }
        private void btShowRz_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        private void set地区表示選択()
        {
            DataTable dtComboSource = new DataTable();
            dtComboSource.Columns.Add("地区表示項目", typeof(string));

            // A fixed first row stands for all districts and comes before the database values.
            dtComboSource.Rows.Add("（すべて）");

            string sql = @"
                SELECT
                    {sql_地区表示項目} AS [地区表示項目]
                FROM
                    {table_健診}
                WHERE
                    ISNULL({sql_地区表示項目}, '') <> ''
                GROUP BY {sql_地区表示項目}
            ";

            // The column is 個人_ followed by the display name, e.g. 分類２ becomes 個人_分類２; blank and
            // NULL values are dropped, and GROUP BY leaves one row per distinct value.
            sql = sql.Replace("{table_健診}", mmActive団体.Tables.sql健診データ).Replace("{sql_地区表示項目}", "個人_" + mm地区表示);


            DataTable dt = mm50simple.mm40Database.doSqlQuery(sql);
            foreach (DataRow row in dt.Rows)
                {
                dtComboSource.Rows.Add(row["地区表示項目"].ToString());
                }

            comboBox2.DisplayMember = "Key";
            comboBox2.ValueMember = "地区表示項目";
            comboBox2.DataSource = dtComboSource;
            // DisplayMember is set again after binding so that the list shows the 地区表示項目 text.
            comboBox2.DisplayMember = "地区表示項目";

        }

    }
}
