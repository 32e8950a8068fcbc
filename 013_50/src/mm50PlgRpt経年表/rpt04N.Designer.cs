using System;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;

namespace mm50PlgRpt経年表
{
    public partial class rpt04N
    {
        private PageHeader pageHeader;
        private Detail detail;
        private PageFooter pageFooter;
        private Label lblタイトル;
        private TextBox Fld_氏名;
        private TextBox Fld_カナ;
        private TextBox Fld_性別;
        private TextBox Fld_生年月日;
        private TextBox Fld_個人番号;
        private TextBox Fld_コメント;

        /// <summary>経年の表の行：部品名（後ろに列番号0～4）、見出し、帳票のデータの列</summary>
        private static readonly string[,] 経年表の行 = {
            { "Fld_CU_CheckUpDate_", "健診日", "実施年月日" },
            { "Fld_CU_Age_", "年齢", "" },
            { "Fld_CU_Height_", "身長", "身長" },
            { "Fld_CU_Weight_", "体重", "体重" },
            { "Fld_CU_BMI_", "ＢＭＩ", "ＢＭＩ" },
            { "Fld_CU_Waist_", "腹囲", "腹囲" },
            { "Fld_CU_SysBP_", "収縮期血圧", "収縮期血圧" },
            { "Fld_CU_DiaBP_", "拡張期血圧", "拡張期血圧" },
            { "Fld_CU_TG_", "中性脂肪", "中性脂肪" },
            { "Fld_CU_HDL_", "ＨＤＬコレステロール", "ＨＤＬコレステロール" },
            { "Fld_CU_LDL_", "ＬＤＬコレステロール", "ＬＤＬコレステロール" },
            { "Fld_CU_GOT_", "ＡＳＴ（ＧＯＴ）", "ＡＳＴ" },
            { "Fld_CU_GPT_", "ＡＬＴ（ＧＰＴ）", "ＡＬＴ" },
            { "Fld_CU_GTP_", "γ－ＧＴ", "γ－ＧＴ" },
            { "Fld_CU_BldSugar_", "空腹時血糖", "空腹時血糖" },
            { "Fld_CU_HbA1c_", "ＨｂＡ１ｃ", "" },
            { "Fld_CU_UrinSugar_", "尿糖", "尿糖_テキスト" },
            { "Fld_CU_UrinProt_", "尿蛋白", "尿蛋白_テキスト" },
            { "Fld_CU_尿潜血_", "尿潜血", "尿潜血_テキスト" },
        };

        /// <summary>項目設定表示で追加した項目を印字する行</summary>
        private const int 追加印字行数 = 5;
        private const float 行の高さ = 0.25f;
        private const float 表の上端 = 0.9f;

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
            this.detail = new Detail { Name = "detail", Height = 8.0f };
            this.pageFooter = new PageFooter { Name = "pageFooter", Height = 0.5f };
            this.lblタイトル = xLabel(this.pageHeader, "lblタイトル", "健診結果経年表", 2.5f, 0f, 2.5f);

            xLabel(this.detail, "lbl氏名", "氏名", 0f, 0f, 0.6f);
            this.Fld_氏名 = xTextBox(this.detail, "Fld_氏名", 0.6f, 0f, 2f);
            this.Fld_カナ = xTextBox(this.detail, "Fld_カナ", 2.6f, 0f, 2f);
            this.Fld_性別 = xTextBox(this.detail, "Fld_性別", 4.6f, 0f, 0.5f);
            xLabel(this.detail, "lbl生年月日", "生年月日", 0f, 0.3f, 0.6f);
            this.Fld_生年月日 = xTextBox(this.detail, "Fld_生年月日", 0.6f, 0.3f, 2f);
            xLabel(this.detail, "lbl個人番号", "個人番号", 2.6f, 0.3f, 0.8f);
            this.Fld_個人番号 = xTextBox(this.detail, "Fld_個人番号", 3.4f, 0.3f, 1.5f);

            int 行数 = 経年表の行.GetLength(0);
            for (int i = 0; i < 行数 + 追加印字行数; i++)
            {
                float top = 表の上端 + 行の高さ * i;
                string 部品名 = i < 行数 ? 経年表の行[i, 0] : "Fld_追加" + (i - 行数 + 1) + "_";
                xLabel(this.detail, "lbl見出し_" + 部品名, i < 行数 ? 経年表の行[i, 1] : "", 0f, top, 1.7f);
                for (int n = 0; n <= 4; n++)
                {
                    xTextBox(this.detail, 部品名 + n, 1.7f + 1.1f * n, top, 1.1f);
                }
            }

            xLabel(this.pageFooter, "lblコメント", "コメント", 0f, 0f, 0.8f);
            this.Fld_コメント = xTextBox(this.pageFooter, "Fld_コメント", 0.8f, 0f, 6f);

            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.Sections.Add(this.pageFooter);
            this.ReportStart += new EventHandler(this.rpt04N_ReportStart);
            this.FetchData += new SectionReport.FetchEventHandler(this.rpt04N_FetchData);
            this.detail.Format += new EventHandler(this.detail_Format);
            this.pageFooter.Format += new EventHandler(this.pageFooter_Format);
        }
    }
}
