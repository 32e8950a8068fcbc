using System;
using GrapeCity.ActiveReports.SectionReportModel;

namespace ZenviTra
{
    public partial class FundusExamReport
    {
        private PageHeader pageHeader;
        private Detail detail;
        private Label lblタイトル;

        // 判定値の色（見本）
        private Label lblColor4;
        private Label lblColor5;
        private Label lblColor6;
        private Label lblColor7;
        private Label lblColor8;
        private Label lblColor9;

        // 個人
        private TextBox Field_CU_Name;
        private TextBox Field_CU_Kana;
        private TextBox Field_CU_PersonalId;
        private TextBox Field_CU_BirthDate;
        private TextBox Fld_性別;
        private TextBox Fld_年齢;
        private TextBox Fld_健診日;
        private TextBox Fld_特定健康診査受診券番号;
        private TextBox Fld_特定健康診査受診券番号２;
        private TextBox Fld_被保険者証等番号;
        private TextBox Fld_電話番号;
        private TextBox Fld_郵便番号;
        private TextBox Fld_住所;

        // 基準値
        private Label kijyun_BMI;
        private Label kijyun_BMI1;
        private Label kijyun_腹囲_男性;
        private Label kijyun_腹囲_男性1;
        private Label kijyun_腹囲_女性;
        private Label kijyun_腹囲_女性1;
        private Label kijyun_最高血圧;
        private Label kijyun_最高血圧1;
        private Label kijyun_最低血圧;
        private Label kijyun_最低血圧1;
        private Label kijyun_中性脂肪;
        private Label kijyun_中性脂肪1;
        private Label kijyun_HDL;
        private Label kijyun_HDL1;
        private Label kijyun_LDL;
        private Label kijyun_LDL1;
        private Label kijyun_総;
        private Label kijyun_総1;
        private Label kijyun_GOT;
        private Label kijyun_GOT1;
        private Label kijyun_GPT;
        private Label kijyun_GPT1;
        private Label kijyun_GTP;
        private Label kijyun_GTP1;
        private Label kijyun_血糖_空腹時;
        private Label kijyun_血糖_空腹時1;
        private Label kijyun_血糖_随時;
        private Label kijyun_血糖_随時1;
        private Label kijyun_HbA1c;
        private Label kijyun_HbA1c1;
        private Label kijyun_尿糖;
        private Label kijyun_尿蛋白;
        private Label kijyun_尿潜血;
        private Label kijyun_尿酸;
        private Label kijyun_尿酸1;
        private Label kijyun_クレアチニン_男性;
        private Label kijyun_クレアチニン_男性1;
        private Label kijyun_クレアチニン_女性;
        private Label kijyun_クレアチニン_女性1;
        private Label kijyun_アルブミン_上限;
        private Label kijyun_アルブミン_下限;
        private Label kijyun_ヘマトクリット_男性;
        private Label kijyun_ヘマトクリット_男性1;
        private Label kijyun_ヘマトクリット_女性;
        private Label kijyun_ヘマトクリット_女性1;
        private Label kijyun_血色素_男性;
        private Label kijyun_血色素_男性1;
        private Label kijyun_血色素_女性;
        private Label kijyun_血色素_女性1;
        private Label kijyun_赤血球数_男性;
        private Label kijyun_赤血球数_男性1;
        private Label kijyun_赤血球数_女性;
        private Label kijyun_赤血球数_女性1;
        private Label labelHbA1c;
        private Label labelHbA1cパーセント;
        private Label labelHbA1cNGSP注記;
        private Label labelHbA1cNGSP;

        // 通知
        private TextBox Fld_既往歴;
        private TextBox Fld_血圧_薬剤;
        private TextBox Fld_血糖_薬剤;
        private TextBox Fld_脂質_薬剤;
        private TextBox Fld_自覚症状;
        private TextBox Fld_他覚症状;
        private TextBox Fld_医師の判断;
        private TextBox Fld_医師の氏名;
        private TextBox Fld_コメント;
        private TextBox txt連絡欄;

        /// <summary>経年の表の行：部品名（後ろに列番号0～4）、見出し</summary>
        private static readonly string[,] 経年表の行 = {
            { "Fld_CU_CheckUpDate_", "健診日" },
            { "Fld_CU_Age_", "年齢" },
            { "Fld_CU_BMI_", "ＢＭＩ" },
            { "Fld_CU_Waist_", "腹囲" },
            { "Fld_CU_SysBP_", "収縮期血圧" },
            { "Fld_CU_DiaBP_", "拡張期血圧" },
            { "Fld_CU_TG_", "中性脂肪" },
            { "Fld_CU_HDL_", "ＨＤＬコレステロール" },
            { "Fld_CU_LDL_", "ＬＤＬコレステロール" },
            { "Fld_CU_GOT_", "ＡＳＴ（ＧＯＴ）" },
            { "Fld_CU_GPT_", "ＡＬＴ（ＧＰＴ）" },
            { "Fld_CU_GTP_", "γ－ＧＴ" },
            { "lbl_採血時間_", "採血時間" },
            { "Fld_CU_BldSugar_", "血糖" },
            { "Fld_CU_HbA1c_", "ＨｂＡ１ｃ" },
            { "Fld_CU_UrinSugar_", "尿糖" },
            { "Fld_CU_UrinProt_", "尿蛋白" },
            { "Fld_CU_尿潜血_", "尿潜血" },
            { "Fld_CU_UrinAcid_", "尿酸" },
            { "Fld_CU_Crenia_", "クレアチニン" },
            { "Fld_CU_EyeJudge_", "眼底（シェイエ）" },
            { "Fld_CU_眼底検査_", "眼底検査" },
            { "Fld_CU_血圧服薬_", "服薬（血圧）" },
            { "Fld_CU_血糖服薬_", "服薬（血糖）" },
            { "Fld_CU_脂質服薬_", "服薬（脂質）" },
            { "Fld_CU_喫煙歴_", "喫煙" },
            { "Fld_CU_メタボ_", "メタボ判定" },
            { "Fld_CU_階層化_", "保健指導レベル" },
            { "Fld_CU_追加1_", "" },
            { "Fld_CU_追加2_", "" },
            { "Fld_CU_追加3_", "" },
        };

        private const float 行の高さ = 0.2f;
        private const float 表の上端 = 1.4f;

        private float 行の位置(string 部品名)
        {
            for (int i = 0; i < 経年表の行.GetLength(0); i++)
            {
                if (経年表の行[i, 0] == 部品名) return 表の上端 + 行の高さ * i;
            }
            throw new ArgumentException(部品名);
        }

        private Label xLabel(string name, string text, float left, float top, float width)
        {
            var c = new Label { Name = name, Text = text, Left = left, Top = top, Width = width, Height = 行の高さ };
            this.detail.Controls.Add(c);
            return c;
        }

        private TextBox xTextBox(string name, float left, float top, float width)
        {
            var c = new TextBox { Name = name, Left = left, Top = top, Width = width, Height = 行の高さ };
            this.detail.Controls.Add(c);
            return c;
        }

        /// <summary>基準値の欄（下限・上限の2つ）</summary>
        private void x基準値(out Label 下, out Label 上, string name, string 行)
        {
            float top = 行の位置(行);
            下 = xLabel(name, "", 1.6f, top, 0.45f);
            上 = xLabel(name + "1", "", 2.05f, top, 0.45f);
        }

        private void InitializeComponent()
        {
            this.pageHeader = new PageHeader { Name = "pageHeader", Height = 0.4f };
            this.detail = new Detail { Name = "detail", Height = 10.2f };
            this.lblタイトル = new Label { Name = "lblタイトル", Text = "健診結果・眼底検査のお知らせ", Left = 2.2f, Top = 0f, Width = 3f, Height = 0.3f };
            this.pageHeader.Controls.Add(this.lblタイトル);

            // 個人
            xLabel("lbl氏名", "氏名", 0f, 0f, 0.6f);
            this.Field_CU_Name = xTextBox("Field_CU_Name", 0.6f, 0f, 1.8f);
            this.Field_CU_Kana = xTextBox("Field_CU_Kana", 2.4f, 0f, 1.8f);
            xLabel("lbl個人番号", "個人番号", 4.4f, 0f, 0.8f);
            this.Field_CU_PersonalId = xTextBox("Field_CU_PersonalId", 5.2f, 0f, 1.2f);
            xLabel("lbl生年月日", "生年月日", 0f, 0.25f, 0.6f);
            this.Field_CU_BirthDate = xTextBox("Field_CU_BirthDate", 0.6f, 0.25f, 1.6f);
            this.Fld_性別 = xTextBox("Fld_性別", 2.4f, 0.25f, 0.4f);
            this.Fld_年齢 = xTextBox("Fld_年齢", 2.9f, 0.25f, 0.6f);
            xLabel("lbl健診日", "健診日", 4.4f, 0.25f, 0.8f);
            this.Fld_健診日 = xTextBox("Fld_健診日", 5.2f, 0.25f, 1.6f);
            xLabel("lbl受診券番号", "受診券番号", 0f, 0.5f, 0.8f);
            this.Fld_特定健康診査受診券番号 = xTextBox("Fld_特定健康診査受診券番号", 0.8f, 0.5f, 1.2f);
            xLabel("lbl被保険者証番号", "被保険者証番号", 2.2f, 0.5f, 1.1f);
            this.Fld_被保険者証等番号 = xTextBox("Fld_被保険者証等番号", 3.3f, 0.5f, 1.1f);
            xLabel("lbl電話番号", "電話", 4.4f, 0.5f, 0.8f);
            this.Fld_電話番号 = xTextBox("Fld_電話番号", 5.2f, 0.5f, 1.6f);
            this.Fld_郵便番号 = xTextBox("Fld_郵便番号", 0f, 0.75f, 1f);
            this.Fld_住所 = xTextBox("Fld_住所", 1f, 0.75f, 5f);
            xLabel("lbl受診券番号２", "受診券番号（控）", 4.4f, 1.0f, 1.2f);
            this.Fld_特定健康診査受診券番号２ = xTextBox("Fld_特定健康診査受診券番号２", 5.6f, 1.0f, 1.2f);

            // 経年の表：見出し、基準値、5回分の列
            xLabel("lbl項目", "項目", 0f, 1.2f, 1.6f);
            xLabel("lbl基準値", "基準値", 1.6f, 1.2f, 0.9f);
            for (int i = 0; i < 経年表の行.GetLength(0); i++)
            {
                float top = 表の上端 + 行の高さ * i;
                string 部品名 = 経年表の行[i, 0];
                xLabel("lbl見出し_" + 部品名, 経年表の行[i, 1], 0f, top, 1.6f);
                for (int n = 0; n <= 4; n++)
                {
                    if (部品名.StartsWith("lbl"))
                    {
                        xLabel(部品名 + n, "", 2.6f + 0.9f * n, top, 0.9f);
                    }
                    else
                    {
                        xTextBox(部品名 + n, 2.6f + 0.9f * n, top, 0.9f);
                    }
                }
            }
            x基準値(out this.kijyun_BMI, out this.kijyun_BMI1, "kijyun_BMI", "Fld_CU_BMI_");
            x基準値(out this.kijyun_腹囲_男性, out this.kijyun_腹囲_男性1, "kijyun_腹囲_男性", "Fld_CU_Waist_");
            x基準値(out this.kijyun_最高血圧, out this.kijyun_最高血圧1, "kijyun_最高血圧", "Fld_CU_SysBP_");
            x基準値(out this.kijyun_最低血圧, out this.kijyun_最低血圧1, "kijyun_最低血圧", "Fld_CU_DiaBP_");
            x基準値(out this.kijyun_中性脂肪, out this.kijyun_中性脂肪1, "kijyun_中性脂肪", "Fld_CU_TG_");
            x基準値(out this.kijyun_HDL, out this.kijyun_HDL1, "kijyun_HDL", "Fld_CU_HDL_");
            x基準値(out this.kijyun_LDL, out this.kijyun_LDL1, "kijyun_LDL", "Fld_CU_LDL_");
            x基準値(out this.kijyun_GOT, out this.kijyun_GOT1, "kijyun_GOT", "Fld_CU_GOT_");
            x基準値(out this.kijyun_GPT, out this.kijyun_GPT1, "kijyun_GPT", "Fld_CU_GPT_");
            x基準値(out this.kijyun_GTP, out this.kijyun_GTP1, "kijyun_GTP", "Fld_CU_GTP_");
            x基準値(out this.kijyun_血糖_空腹時, out this.kijyun_血糖_空腹時1, "kijyun_血糖_空腹時", "Fld_CU_BldSugar_");
            x基準値(out this.kijyun_HbA1c, out this.kijyun_HbA1c1, "kijyun_HbA1c", "Fld_CU_HbA1c_");
            x基準値(out this.kijyun_尿酸, out this.kijyun_尿酸1, "kijyun_尿酸", "Fld_CU_UrinAcid_");
            x基準値(out this.kijyun_クレアチニン_男性, out this.kijyun_クレアチニン_男性1, "kijyun_クレアチニン_男性", "Fld_CU_Crenia_");
            this.kijyun_尿糖 = xLabel("kijyun_尿糖", "", 1.6f, 行の位置("Fld_CU_UrinSugar_"), 0.9f);
            this.kijyun_尿蛋白 = xLabel("kijyun_尿蛋白", "", 1.6f, 行の位置("Fld_CU_UrinProt_"), 0.9f);
            this.kijyun_尿潜血 = xLabel("kijyun_尿潜血", "", 1.6f, 行の位置("Fld_CU_尿潜血_"), 0.9f);
            xLabel("kijyun_眼底検査", "", 1.6f, 行の位置("Fld_CU_眼底検査_"), 0.9f);

            // 基準値（表にない項目・女性・随時）：表の下に並べる
            float y = 表の上端 + 行の高さ * 経年表の行.GetLength(0) + 0.1f;
            xLabel("lbl基準値その他", "その他の基準値", 0f, y, 1.6f);
            x基準値2(out this.kijyun_腹囲_女性, out this.kijyun_腹囲_女性1, "kijyun_腹囲_女性", "腹囲（女性）", 0, y);
            x基準値2(out this.kijyun_クレアチニン_女性, out this.kijyun_クレアチニン_女性1, "kijyun_クレアチニン_女性", "クレアチニン（女性）", 1, y);
            x基準値2(out this.kijyun_血糖_随時, out this.kijyun_血糖_随時1, "kijyun_血糖_随時", "随時血糖", 2, y);
            x基準値2(out this.kijyun_総, out this.kijyun_総1, "kijyun_総", "non-HDL", 3, y);
            y += 行の高さ;
            x基準値2(out this.kijyun_ヘマトクリット_男性, out this.kijyun_ヘマトクリット_男性1, "kijyun_ヘマトクリット_男性", "Ht（男性）", 0, y);
            x基準値2(out this.kijyun_ヘマトクリット_女性, out this.kijyun_ヘマトクリット_女性1, "kijyun_ヘマトクリット_女性", "Ht（女性）", 1, y);
            x基準値2(out this.kijyun_血色素_男性, out this.kijyun_血色素_男性1, "kijyun_血色素_男性", "Hb（男性）", 2, y);
            x基準値2(out this.kijyun_血色素_女性, out this.kijyun_血色素_女性1, "kijyun_血色素_女性", "Hb（女性）", 3, y);
            y += 行の高さ;
            x基準値2(out this.kijyun_赤血球数_男性, out this.kijyun_赤血球数_男性1, "kijyun_赤血球数_男性", "赤血球（男性）", 0, y);
            x基準値2(out this.kijyun_赤血球数_女性, out this.kijyun_赤血球数_女性1, "kijyun_赤血球数_女性", "赤血球（女性）", 1, y);
            x基準値2(out this.kijyun_アルブミン_上限, out this.kijyun_アルブミン_下限, "kijyun_アルブミン_上限", "尿アルブミン", 2, y);
            y += 行の高さ;
            this.labelHbA1c = xLabel("labelHbA1c", "JDS", 0f, y, 0.6f);
            this.labelHbA1cパーセント = xLabel("labelHbA1cパーセント", "%", 0.6f, y, 0.3f);
            this.labelHbA1cNGSP = xLabel("labelHbA1cNGSP", "NGSP", 1f, y, 0.6f);
            this.labelHbA1cNGSP注記 = xLabel("labelHbA1cNGSP注記", "※ＨｂＡ１ｃは、2012年度以前の値もＮＧＳＰ値で印字しています。", 1.6f, y, 5f);
            y += 行の高さ;
            this.lblColor4 = xLabel("lblColor4", "判定4", 0f, y, 0.6f);
            this.lblColor5 = xLabel("lblColor5", "判定5", 0.6f, y, 0.6f);
            this.lblColor6 = xLabel("lblColor6", "判定6", 1.2f, y, 0.6f);
            this.lblColor7 = xLabel("lblColor7", "判定7", 1.8f, y, 0.6f);
            this.lblColor8 = xLabel("lblColor8", "判定8", 2.4f, y, 0.6f);
            this.lblColor9 = xLabel("lblColor9", "判定9", 3.0f, y, 0.6f);

            // 通知
            y += 0.3f;
            this.Fld_既往歴 = x通知("Fld_既往歴", "既往歴", ref y);
            this.Fld_血圧_薬剤 = x通知("Fld_血圧_薬剤", "血圧の薬", ref y);
            this.Fld_血糖_薬剤 = x通知("Fld_血糖_薬剤", "血糖の薬", ref y);
            this.Fld_脂質_薬剤 = x通知("Fld_脂質_薬剤", "脂質の薬", ref y);
            this.Fld_自覚症状 = x通知("Fld_自覚症状", "自覚症状", ref y);
            this.Fld_他覚症状 = x通知("Fld_他覚症状", "他覚症状", ref y);
            this.Fld_医師の判断 = x通知("Fld_医師の判断", "医師の判断", ref y);
            y += 行の高さ * 3;
            this.Fld_医師の氏名 = x通知("Fld_医師の氏名", "医師", ref y);
            this.Fld_コメント = x通知("Fld_コメント", "コメント", ref y);
            this.txt連絡欄 = x通知("txt連絡欄", "連絡欄", ref y);

            this.Sections.Add(this.pageHeader);
            this.Sections.Add(this.detail);
            this.ReportStart += new EventHandler(this.FundusExamReport_ReportStart);
            this.FetchData += new FetchEventHandler(this.FundusExamReport_FetchData);
            this.detail.Format += new EventHandler(this.detail_Format);
        }

        private void x基準値2(out Label 下, out Label 上, string name, string 見出し, int 列, float top)
        {
            xLabel("lbl" + name, 見出し, 1.6f * 列 + 0.2f, top, 0.8f);
            下 = xLabel(name, "", 1.6f * 列 + 1.0f, top, 0.4f);
            上 = xLabel(name == "kijyun_アルブミン_上限" ? "kijyun_アルブミン_下限" : name + "1", "", 1.6f * 列 + 1.4f, top, 0.4f);
        }

        private TextBox x通知(string name, string 見出し, ref float y)
        {
            xLabel("lbl" + name, 見出し, 0f, y, 1.0f);
            TextBox t = xTextBox(name, 1.0f, y, 5.8f);
            y += 行の高さ;
            return t;
        }
    }
}
