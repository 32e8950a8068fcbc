using System;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;

namespace ZenviTra
{
    public partial class rpt09N
    {
        private PageHeader pageHeader;
        private Detail detail;
        private PageFooter pageFooter;
        private Label lblタイトル;
        private TextBox Fld_コメント;

        /// <summary>一覧の列：部品名、見出し、帳票のデータの列、幅</summary>
        private static readonly object[,] 一覧の列 = {
            { "Fld_健診日", "健診日", "実施年月日", 0.8f },
            { "Fld_氏名", "氏名", "個人_名前漢字", 1.2f },
            { "Fld_性別", "性別", "個人_性別", 0.35f },
            { "Fld_年齢", "年齢", "", 0.35f },
            { "Fld_BMI", "ＢＭＩ", "ＢＭＩ", 0.45f },
            { "Fld_収縮期血圧", "最高血圧", "収縮期血圧", 0.5f },
            { "Fld_拡張期血圧", "最低血圧", "拡張期血圧", 0.5f },
            { "Fld_LDL", "ＬＤＬ", "ＬＤＬコレステロール", 0.45f },
            { "Fld_HbA1c", "ＨｂＡ１ｃ", "", 0.6f },
            { "Fld_追加1", "", "", 0.6f },
            { "Fld_追加2", "", "", 0.6f },
            { "Fld_追加3", "", "", 0.6f },
        };

        private void InitializeComponent()
        {
            this.pageHeader = new PageHeader { Name = "pageHeader", Height = 0.6f };
            this.detail = new Detail { Name = "detail", Height = 0.25f };
            this.pageFooter = new PageFooter { Name = "pageFooter", Height = 0.3f };
            this.lblタイトル = new Label { Name = "lblタイトル", Text = "健診結果一覧表", Left = 2.5f, Top = 0f, Width = 2.5f, Height = 0.3f };
            this.pageHeader.Controls.Add(this.lblタイトル);
            float left = 0f;
            for (int i = 0; i < 一覧の列.GetLength(0); i++)
            {
                string 部品名 = (string)一覧の列[i, 0];
                float width = (float)一覧の列[i, 3];
                this.pageHeader.Controls.Add(new Label { Name = "lbl見出し_" + 部品名, Text = (string)一覧の列[i, 1], Left = left, Top = 0.35f, Width = width, Height = 0.25f });
                this.detail.Controls.Add(new TextBox { Name = 部品名, Left = left, Top = 0f, Width = width, Height = 0.25f });
                left += width;
            }
            this.Fld_コメント = new TextBox { Name = "Fld_コメント", Left = 0f, Top = 0f, Width = 7f, Height = 0.25f };
            this.pageFooter.Controls.Add(this.Fld_コメント);

            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.Sections.Add(this.pageFooter);
            this.ReportStart += new EventHandler(this.rpt09N_ReportStart);
            this.FetchData += new SectionReport.FetchEventHandler(this.rpt09N_FetchData);
            this.detail.Format += new EventHandler(this.detail_Format);
            this.pageFooter.Format += new EventHandler(this.pageFooter_Format);
        }
    }
}
