/*
 * Fills a one-page-per-person table of checkup history with five columns. ReportStart loads the
 * print rows and splits the group's key. FetchData moves to the next row and builds that person's
 * cls経年データ. detail_Format writes the person's header fields, then each table row from that
 * history, placing dates from the right. The same detail controls serve every page, so each cell
 * is cleared before it is refilled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50ReportBase;
using mm50simple;

namespace mm50PlgRpt経年表
{
    public partial class rpt04N
    {
        /// <summary>
        /// Supplies the sort, age, HbA1c and comment settings and the HbA1c marking. It must be
        /// assigned before the report runs, because FetchData and both Format handlers read it.
        /// </summary>
        internal mmPlugin帳票 mmActivePlugin;

        private string p_団体ID = "";
        private string p_印刷対象 = "";
        private string p_検索条件 = "";
        private string p_検索結果並び順 = "";
        private string p_検索対象 = "";
        private string p_出力開始行 = "";
        private string p_出力終了行 = "";

        /// <summary>印刷する健診（1行が1ページ）</summary>
        private DataTable p_印刷データ;
        /// <summary>
        /// Index of the next print row. ReportStart resets it and FetchData advances it.
        /// </summary>
        private int p_行;
        /// <summary>
        /// Row of the person being printed. FetchData sets it and detail_Format reads it.
        /// </summary>
        private DataRow p_本人;
        private string[] p_個人識別キー;
        /// <summary>印刷中の人の、さかのぼって5回分の健診</summary>
        private cls経年データ 経年データ;

        public rpt04N()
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
        public string 帳票名称 { get { return "健診結果経年表"; } }

        private void rpt04N_ReportStart(object sender, EventArgs e)
        {
            // 団体ID must hold an integer string before the report starts, because Convert.ToInt32
            // throws on other text. The key is split on '+', so "A+B" yields two parts, and these
            // are passed to every cls経年データ.
            p_個人識別キー = 団体一覧.get団体(Convert.ToInt32(p_団体ID)).個人識別キー.Split('+');
            p_印刷データ = mmReportLib.get印刷対象データ(p_検索対象, p_検索条件, p_検索結果並び順, p_印刷対象, p_出力開始行, p_出力終了行);
            p_行 = 0;
        }

        private void rpt04N_FetchData(object sender, SectionReport.FetchEventArgs eArgs)
        {
            // Once every row is used, EOF ends the report. An empty table ends it on the first
            // call with no page printed.
            if (p_行 >= p_印刷データ.Rows.Count)
            {
                eArgs.EOF = true;
                return;
            }
            p_本人 = p_印刷データ.Rows[p_行];
            p_行++;
            // Built anew for each person, so detail_Format sees only this person's checkups. The
            // count 5 matches cell suffixes 0 to 4.
            経年データ = new cls経年データ(p_団体ID, p_検索対象, p_本人, 5, mmActivePlugin.並び順形式, p_個人識別キー);
            eArgs.EOF = false;
        }

        private void detail_Format(object sender, EventArgs e)
        {
            Fld_氏名.Text = mmReportLib.sqlCstr(p_本人["個人_名前漢字"]);
            Fld_カナ.Text = mmReportLib.sqlCstr(p_本人["個人_名前カナ"]);
            string sex = mmReportLib.sqlCstr(p_本人["個人_性別"]);
            // Codes other than "1" and "2", empty included, print blank.
            Fld_性別.Text = sex == "1" ? "男" : sex == "2" ? "女" : "";
            Fld_生年月日.Text = mmReportLib.chg和暦(mmReportLib.sqlCstr(p_本人["個人_生年月日"]));
            Fld_個人番号.Text = mmReportLib.sqlCstr(p_本人["個人番号"]);

            // 経年の表：右端（列4）から、経年データの健診日の順に
            for (int i = 0; i < 経年表の行.GetLength(0); i++)
            {
                // Index 0 is the control prefix and index 2 the data column. The heading at index
                // 1 is already set by the layout.
                string 部品名 = 経年表の行[i, 0];
                string 列名 = 経年表の行[i, 2];
                // Age and HbA1c have an empty data column in the table, so the plugin settings
                // choose the column here.
                if (部品名 == "Fld_CU_Age_")
                {
                    列名 = mmActivePlugin.年齢印字形式 == mmPlugin帳票Base.年齢印字形式_e.健診日年齢 ? "個人_健診日年齢" : "個人_年度末年齢";
                }
                else if (部品名 == "Fld_CU_HbA1c_")
                {
                    列名 = mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ ? "ＨｂＡ１ｃ_ＮＧＳＰ" : "ＨｂＡ１ｃ";
                }
                // All five cells are cleared first, so a person with fewer checkups doesn't show
                // the previous person's values or styling in the unused cells.
                for (int n = 0; n <= 4; n++)
                {
                    x消す((TextBox)detail.Controls[部品名 + n]);
                }
                for (int k = 0; k < 経年データ.mc_健診日.Count; k++)
                {
                    string 健診日 = 経年データ.mc_健診日[k];
                    Hashtable oneYear = 経年データ.mdic_判定値取得[健診日];
                    // Cells fill from the right: k=0 goes to suffix 4 and k=1 to suffix 3. With
                    // three dates, cells 2 to 4 are filled and 0 and 1 stay blank.
                    TextBox fld = (TextBox)detail.Controls[部品名 + (4 - k)];
                    string text = oneYear[列名].ToString();
                    if (部品名 == "Fld_CU_CheckUpDate_")
                    {
                        // The date is turned into the Japanese era form. An age gets 歳 only when
                        // it is non-empty, so a missing age stays blank.
                        text = mmReportLib.get和暦h(text, "gyy.M.d");
                    }
                    else if (部品名 == "Fld_CU_Age_" && text != "")
                    {
                        text += "歳";
                    }
                    fld.Text = text;
                    生理中設定(oneYear, 部品名, fld);
                    mmActivePlugin.HbA1c対策マーク付け(fld, 部品名, 健診日);
                }
            }

            // 項目設定表示で追加した項目
            int 行数 = 経年表の行.GetLength(0);
            // The extra rows Fld_追加1_ to Fld_追加5_ each clear their heading and cells. A row past
            // the number of configured items stays blank.
            for (int j = 0; j < 追加印字行数; j++)
            {
                string 部品名 = "Fld_追加" + (j + 1) + "_";
                Label 見出し = (Label)detail.Controls["lbl見出し_" + 部品名];
                見出し.Text = "";
                for (int n = 0; n <= 4; n++)
                {
                    x消す((TextBox)detail.Controls[部品名 + n]);
                }
                if (j >= 経年データ.追加印字項目.Count)
                {
                    continue;
                }
                // The item's データ項目 is both the heading text and the key into each checkup's
                // values.
                string 列名 = 経年データ.追加印字項目[j].データ項目;
                見出し.Text = 列名;
                for (int k = 0; k < 経年データ.mc_健診日.Count; k++)
                {
                    string 健診日 = 経年データ.mc_健診日[k];
                    TextBox fld = (TextBox)detail.Controls[部品名 + (4 - k)];
                    fld.Text = 経年データ.mdic_判定値取得[健診日][列名].ToString();
                    追加印字項目生理中設定(健診日, 列名, fld);
                }
            }
        }

        private void pageFooter_Format(object sender, EventArgs e)
        {
            Fld_コメント.Text = mmActivePlugin.mmコメント;
        }

        /// <summary>
        /// Returns a cell to empty text, left alignment and no control font, undoing whatever a
        /// previous page applied.
        /// </summary>
        private void x消す(TextBox fld)
        {
            fld.Text = "";
            fld.Alignment = GrapeCity.ActiveReports.Document.Section.TextAlignment.Left;
            fld.Font = null;
        }
    }
}
