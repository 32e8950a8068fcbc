using System;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;

namespace mm50PlgRpt10年経年表
{
    public partial class rpt10年経年表
    {
        private PageHeader pageHeader;
        private Detail detail;
        private PageFooter pageFooter;
        private Label lblタイトル;
        private TextBox Fld_氏名;
        private TextBox Fld_カナ;
        private TextBox Fld_性別;
        private TextBox Fld_生年月日;
        private TextBox Fld_コメント;

        /// <summary>経年の表の行：部品名（後ろに列番号0～9）、見出し、帳票のデータの列</summary>
        private static readonly string[,] 経年表の行 = {
            { "Fld_健診日_", "健診日", "実施年月日" },
            { "Fld_年齢_", "年齢", "" },
            { "Fld_体重_", "体重", "体重" },
            { "Fld_BMI_", "ＢＭＩ", "ＢＭＩ" },
            { "Fld_腹囲_", "腹囲", "腹囲" },
            { "Fld_収縮期血圧_", "収縮期血圧", "収縮期血圧" },
            { "Fld_拡張期血圧_", "拡張期血圧", "拡張期血圧" },
            { "Fld_中性脂肪_", "中性脂肪", "中性脂肪" },
            { "Fld_HDL_", "ＨＤＬ", "ＨＤＬコレステロール" },
            { "Fld_LDL_", "ＬＤＬ", "ＬＤＬコレステロール" },
            { "Fld_血糖_", "空腹時血糖", "空腹時血糖" },
            { "Fld_HbA1c_", "ＨｂＡ１ｃ", "" },
            { "Fld_尿糖_", "尿糖", "尿糖_テキスト" },
            { "Fld_尿蛋白_", "尿蛋白", "尿蛋白_テキスト" },
        };

        private const int 年数 = 10;
        private const int 追加印字行数 = 3;
        private const float 行の高さ = 0.25f;
        private const float 表の上端 = 0.7f;

        private Label xLabel(Section s, string name, string text, float left, float top, float width)
        {
            var c = new Label { Name = name, Text = text, Left = left, Top = top, Width = width, Height = 行の高さ };
            s.Controls.Add(c);
            return c;
        }

        private TextBox xTextBox(Section s, string name, float left, float top, float width)
        {
            var c = new TextBox { Name = name, Left = left, Top = top, Width = width, Height = 行の高さ };
            s.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.pageHeader = new PageHeader { Name = "pageHeader", Height = 0.4f };
            this.detail = new Detail { Name = "detail", Height = 6.5f };
            this.pageFooter = new PageFooter { Name = "pageFooter", Height = 0.5f };
            this.lblタイトル = xLabel(this.pageHeader, "lblタイトル", "健診結果１０年経年表", 2.5f, 0f, 2.5f);

            this.Fld_氏名 = xTextBox(this.detail, "Fld_氏名", 0f, 0f, 2f);
            this.Fld_カナ = xTextBox(this.detail, "Fld_カナ", 2f, 0f, 2f);
            this.Fld_性別 = xTextBox(this.detail, "Fld_性別", 4f, 0f, 0.5f);
            this.Fld_生年月日 = xTextBox(this.detail, "Fld_生年月日", 4.5f, 0f, 2f);

            int 行数 = 経年表の行.GetLength(0);
            for (int i = 0; i < 行数 + 追加印字行数; i++)
            {
                float top = 表の上端 + 行の高さ * i;
                string 部品名 = i < 行数 ? 経年表の行[i, 0] : "Fld_追加" + (i - 行数 + 1) + "_";
                xLabel(this.detail, "lbl見出し_" + 部品名, i < 行数 ? 経年表の行[i, 1] : "", 0f, top, 1.2f);
                for (int n = 0; n < 年数; n++)
                {
                    xTextBox(this.detail, 部品名 + n, 1.2f + 0.6f * n, top, 0.6f);
                }
            }

            xLabel(this.pageFooter, "lblコメント", "コメント", 0f, 0f, 0.8f);
            this.Fld_コメント = xTextBox(this.pageFooter, "Fld_コメント", 0.8f, 0f, 6f);

            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.Sections.Add(this.pageFooter);
            this.ReportStart += new EventHandler(this.rpt10年経年表_ReportStart);
            this.FetchData += new SectionReport.FetchEventHandler(this.rpt10年経年表_FetchData);
            this.detail.Format += new EventHandler(this.detail_Format);
            this.pageFooter.Format += new EventHandler(this.pageFooter_Format);
        }
    }
}
