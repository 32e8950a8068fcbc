/*
 * Prints one page per person with up to ten checkups across ten columns. ReportStart splits the
 * group's key and loads the print rows. FetchData moves to the next person and builds a history of
 * 年数 checkups. detail_Format writes name, sex and birth date. It then runs one loop over the fixed
 * table rows followed by the extra rows, clearing each row's cells and filling them from the
 * right.
 */
using System;
using System.Collections;
using System.Data;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50ReportBase;
using mm50simple;

namespace mm50PlgRpt10年経年表
{
    /// <summary>
    /// 健診結果１０年経年表：1人1ページ、さかのぼって10回分の健診
    /// </summary>
    public partial class rpt10年経年表 : GrapeCity.ActiveReports.SectionReport
    {
        /// <summary>
        /// Must be assigned before the report runs, because FetchData and the Format handlers read
        /// its settings.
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
        private string[] p_個人識別キー;
        /// <summary>
        /// Replaced on every fetch, so detail_Format always reads the current person's checkups.
        /// </summary>
        private cls経年データ 経年データ;

        public rpt10年経年表()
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
        public string 帳票名称 { get { return "健診結果１０年経年表"; } }

        private void rpt10年経年表_ReportStart(object sender, EventArgs e)
        {
            // 団体ID must be an integer string when the report starts, because Convert.ToInt32
            // throws otherwise.
            p_個人識別キー = 団体一覧.get団体(Convert.ToInt32(p_団体ID)).個人識別キー.Split('+');
            p_印刷データ = mmReportLib.get印刷対象データ(p_検索対象, p_検索条件, p_検索結果並び順, p_印刷対象, p_出力開始行, p_出力終了行);
            p_行 = 0;
        }

        private void rpt10年経年表_FetchData(object sender, SectionReport.FetchEventArgs eArgs)
        {
            // With no rows left, EOF ends the report. An empty table gives no page.
            if (p_行 >= p_印刷データ.Rows.Count)
            {
                eArgs.EOF = true;
                return;
            }
            p_本人 = p_印刷データ.Rows[p_行];
            p_行++;
            // 年数 sets both how many checkups are gathered and how many cell columns exist.
            経年データ = new cls経年データ(p_団体ID, p_検索対象, p_本人, 年数, mmActivePlugin.並び順形式, p_個人識別キー);
            eArgs.EOF = false;
        }

        private void detail_Format(object sender, EventArgs e)
        {
            Fld_氏名.Text = mmReportLib.sqlCstr(p_本人["個人_名前漢字"]);
            Fld_カナ.Text = mmReportLib.sqlCstr(p_本人["個人_名前カナ"]);
            string sex = mmReportLib.sqlCstr(p_本人["個人_性別"]);
            Fld_性別.Text = sex == "1" ? "男" : sex == "2" ? "女" : "";
            Fld_生年月日.Text = mmReportLib.chg和暦(mmReportLib.sqlCstr(p_本人["個人_生年月日"]));

            int 行数 = 経年表の行.GetLength(0);
            for (int i = 0; i < 行数 + 追加印字行数; i++)
            {
                string 部品名;
                string 列名;
                // Indices below 行数 are the fixed rows. Above that come the extra rows, whose
                // heading is written here.
                if (i < 行数)
                {
                    部品名 = 経年表の行[i, 0];
                    列名 = 経年表の行[i, 2];
                }
                else
                {
                    // 項目設定表示で追加した項目
                    部品名 = "Fld_追加" + (i - 行数 + 1) + "_";
                    // i - 行数 selects the configured item, so i = 行数 gives the first one. Without
                    // an item, the column name and heading are empty.
                    列名 = i - 行数 < 経年データ.追加印字項目.Count ? 経年データ.追加印字項目[i - 行数].データ項目 : "";
                    ((Label)detail.Controls["lbl見出し_" + 部品名]).Text = 列名;
                }
                // Age and HbA1c have no column in the table and are chosen from plugin settings.
                if (部品名 == "Fld_年齢_")
                {
                    列名 = mmActivePlugin.年齢印字形式 == mmPlugin帳票Base.年齢印字形式_e.健診日年齢 ? "個人_健診日年齢" : "個人_年度末年齢";
                }
                else if (部品名 == "Fld_HbA1c_")
                {
                    列名 = mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ ? "ＨｂＡ１ｃ_ＮＧＳＰ" : "ＨｂＡ１ｃ";
                }
                // Cells are cleared before the empty-column check, so an unused extra row still
                // loses the previous person's text.
                for (int n = 0; n < 年数; n++)
                {
                    ((TextBox)detail.Controls[部品名 + n]).Text = "";
                }
                if (列名 == "")
                {
                    continue;
                }
                for (int k = 0; k < 経年データ.mc_健診日.Count; k++)
                {
                    string 健診日 = 経年データ.mc_健診日[k];
                    // Placement from the right: k=0 goes to cell 9 and k=1 to cell 8. With four
                    // dates, cells 6 to 9 are filled.
                    TextBox fld = (TextBox)detail.Controls[部品名 + (年数 - 1 - k)];
                    string text = 経年データ.mdic_判定値取得[健診日][列名].ToString();
                    if (部品名 == "Fld_健診日_")
                    {
                        // Only the date row is turned into the Japanese era form. Other values
                        // print as stored.
                        text = mmReportLib.get和暦h(text, "gyy.M.d");
                    }
                    fld.Text = text;
                    // 部品名が HbA1c を含む行だけ (J) がつく
                    mmActivePlugin.HbA1c対策マーク付け(fld, 部品名, 健診日);
                }
            }
        }

        private void pageFooter_Format(object sender, EventArgs e)
        {
            Fld_コメント.Text = mmActivePlugin.mmコメント;
        }
    }
}
