/*
 * Prints a list with one checkup per line. ReportStart fills the headings of the three extra
 * columns from the group's configured items and loads the print rows. FetchData hands one row at a
 * time to detail_Format, which walks the 一覧の列 table and writes each column from that row, choosing
 * the age and HbA1c columns from the plugin settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50ReportBase;
using cls追加健診項目 = mm50ReportBase.mmPlugin帳票Base.cls追加健診項目;

namespace ZenviTra
{
    /// <summary>
    /// 健診結果一覧表：1回の健診を1行に
    /// </summary>
    public partial class rpt09N : GrapeCity.ActiveReports.SectionReport
    {
        /// <summary>
        /// Must be assigned before the report runs, because detail_Format and pageFooter_Format
        /// read its settings.
        /// </summary>
        internal mmPlugin帳票 mmActivePlugin;

        private string p_団体ID = "";
        private string p_印刷対象 = "";
        private string p_検索条件 = "";
        private string p_検索結果並び順 = "";
        private string p_検索対象 = "";
        private string p_出力開始行 = "";
        private string p_出力終了行 = "";

        private DataTable p_印刷データ;
        private int p_行;
        private DataRow p_本人;
        private List<cls追加健診項目> p_追加印字項目;

        public rpt09N()
        {
            InitializeComponent();
        }

        public string 印刷対象 { set { p_印刷対象 = value; } }
        public string 検索条件 { set { p_検索条件 = value; } }
        public string 検索結果並び順 { set { p_検索結果並び順 = value; } }
        public string 検索対象 { set { p_検索対象 = value; } }
        public string 団体ID { get { return p_団体ID; } set { p_団体ID = value; } }
        public string 出力開始行 { set { p_出力開始行 = value; } }
        public string 出力終了行 { set { p_出力終了行 = value; } }
        public string 帳票名称 { get { return "健診結果一覧表"; } }

        private void rpt09N_ReportStart(object sender, EventArgs e)
        {
            // The first three configured items name Fld_追加1 to Fld_追加3. With fewer items, the
            // remaining headings are blank, and any items past three are not shown.
            p_追加印字項目 = cls経年データ.get追加印字項目(p_団体ID);
            for (int k = 1; k <= 3; k++)
            {
                ((Label)pageHeader.Controls["lbl見出し_Fld_追加" + k]).Text = k <= p_追加印字項目.Count ? p_追加印字項目[k - 1].データ項目 : "";
            }
            p_印刷データ = mmReportLib.get印刷対象データ(p_検索対象, p_検索条件, p_検索結果並び順, p_印刷対象, p_出力開始行, p_出力終了行);
            p_行 = 0;
        }

        private void rpt09N_FetchData(object sender, SectionReport.FetchEventArgs eArgs)
        {
            // An empty table sets EOF on the first call, so no line is printed.
            if (p_行 >= p_印刷データ.Rows.Count)
            {
                eArgs.EOF = true;
                return;
            }
            p_本人 = p_印刷データ.Rows[p_行];
            p_行++;
            eArgs.EOF = false;
        }

        private void detail_Format(object sender, EventArgs e)
        {
            for (int i = 0; i < 一覧の列.GetLength(0); i++)
            {
                string 部品名 = (string)一覧の列[i, 0];
                string 列名 = (string)一覧の列[i, 2];
                if (部品名 == "Fld_年齢")
                {
                    // The table leaves the age column empty, so the plugin setting picks the
                    // checkup-day age or the fiscal year-end age.
                    列名 = mmActivePlugin.年齢印字形式 == mmPlugin帳票Base.年齢印字形式_e.健診日年齢 ? "個人_健診日年齢" : "個人_年度末年齢";
                }
                else if (部品名 == "Fld_HbA1c")
                {
                    列名 = mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ ? "ＨｂＡ１ｃ_ＮＧＳＰ" : "ＨｂＡ１ｃ";
                }
                else if (部品名.StartsWith("Fld_追加"))
                {
                    // The number after Fld_追加 selects the item: Fld_追加2 gives k=1, the second
                    // configured item. With fewer items the column name is empty.
                    int k = int.Parse(部品名.Substring("Fld_追加".Length)) - 1;
                    列名 = k < p_追加印字項目.Count ? p_追加印字項目[k].データ項目 : "";
                }
                TextBox fld = (TextBox)detail.Controls[部品名];
                // An empty column name prints blank instead of indexing the row.
                fld.Text = 列名 == "" ? "" : mmReportLib.sqlCstr(p_本人[列名]);
                if (部品名 == "Fld_健診日")
                {
                    // The date is turned into the Japanese era form. Sex code "1" becomes 男 and
                    // "2" becomes 女, with anything else blank.
                    fld.Text = mmReportLib.get和暦h(fld.Text, "gyy.M.d");
                }
                else if (部品名 == "Fld_性別")
                {
                    fld.Text = fld.Text == "1" ? "男" : fld.Text == "2" ? "女" : "";
                }
                // Every column gets this call with the row's own checkup date, not only the HbA1c
                // column.
                mmActivePlugin.HbA1c対策マーク付け(fld, 部品名, mmReportLib.sqlCstr(p_本人["実施年月日"]));
            }
        }

        private void pageFooter_Format(object sender, EventArgs e)
        {
            Fld_コメント.Text = mmActivePlugin.mmコメント;
        }
    }
}
