/*
 * Fills one examinee's page of a section report: header details, up to five exam years side by
 * side, reference-value labels and a contact note read from a text file. 初期設定 loads up to two
 * threshold rows per rule from the database into 閾値1/閾値以下1 and 閾値2/閾値以下2, paints the swatch labels
 * lblColor4 to lblColor9, and then fills the reference labels through 基準値設定 and 基準値共通処理. For each
 * detail section, detail_Format calls reset, writes personal data, and then 経年データ表示 walks every
 * exam date and every part name, formatting each cell and colouring it through 表示色設定 and 判定値色設定.
 * Those colour methods copy colours from the swatch labels, so the swatches must be painted before
 * any cell is coloured. Cells are found by name as a part name plus a column suffix, and 部品初期設定
 * resets the suffixes 0 to 4.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GrapeCity.ActiveReports.SectionReportModel;
using mm50ReportBase;
using mm50simple;
using ZenviTra;
using TextBox = GrapeCity.ActiveReports.SectionReportModel.TextBox;
using Label = GrapeCity.ActiveReports.SectionReportModel.Label;
using cls追加健診項目 = mm50ReportBase.mmPlugin帳票Base.cls追加健診項目;
using clsFunc = mm50ReportBase.mmReportLib;

namespace ZenviTra
{
    public partial class FundusExamReport : GrapeCity.ActiveReports.SectionReport
    {
        /// <summary>
        /// Colours one cell from a judgement value by copying the fore and back colours of the
        /// matching swatch label. The cell first gets lblColor4's text colour on a transparent
        /// background, so any value that matches no case below keeps that neutral look.
        /// </summary>
        private void 判定値色設定(TextBox lbl, string pvalue)
        {
            lbl.ForeColor = lblColor4.ForeColor;
            lbl.BackColor = Color.Transparent;
            // Empty or non-numeric values skip the switch and keep the neutral colours set just
            // above.
            if (!(pvalue == "") && clsFunc.IsNumeric(pvalue))
            {
                // The switch compares exact strings, so "4" matches but "04", "4.0" or "11" fall
                // through with the neutral colours.
                switch (pvalue)
                {
                    case "0":
                        lbl.BackColor = Color.Transparent;
                        lbl.ForeColor = lblColor4.ForeColor;
                        break;
                    case "1":
                        lbl.BackColor = Color.Transparent;
                        lbl.ForeColor = lblColor4.ForeColor;
                        break;
                    case "2":
                        lbl.BackColor = Color.Transparent;
                        lbl.ForeColor = lblColor4.ForeColor;
                        break;
                    case "3":
                        lbl.BackColor = Color.Transparent;
                        lbl.ForeColor = lblColor4.ForeColor;
                        break;
                    // Up to "3" the background stays transparent. From "4" upward the cell takes
                    // that swatch's background, so the shading starts at 4.
                    case "4":
                        lbl.BackColor = lblColor4.BackColor;
                        lbl.ForeColor = lblColor4.ForeColor;
                        break;
                    case "5":
                        lbl.BackColor = lblColor5.BackColor;
                        lbl.ForeColor = lblColor5.ForeColor;
                        break;
                    case "6":
                        lbl.BackColor = lblColor6.BackColor;
                        lbl.ForeColor = lblColor6.ForeColor;
                        break;
                    case "7":
                        lbl.BackColor = lblColor7.BackColor;
                        lbl.ForeColor = lblColor7.ForeColor;
                        break;
                    case "8":
                        lbl.ForeColor = lblColor8.ForeColor;
                        lbl.BackColor = lblColor8.BackColor;
                        break;
                    case "9":
                        lbl.ForeColor = lblColor9.ForeColor;
                        lbl.BackColor = lblColor9.BackColor;
                        break;
                    // "10" reuses the lblColor9 swatch, so 9 and 10 look the same.
                    case "10":
                        lbl.ForeColor = lblColor9.ForeColor;
                        lbl.BackColor = lblColor9.BackColor;
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses the raw value that drives a cell's colour and passes it to 判定値色設定. Only the
        /// 危険因子_眼底Ｈ判定 field has a special rule: it is coloured by whichever of its H and S
        /// judgements is higher.
        /// </summary>
        private void 表示色設定(Hashtable pOneYear, string pField, TextBox fld)
        {
            string str = "";
            string pvalue = "";
            if (pField == "危険因子_眼底Ｈ判定")
            {
                str = (string)pOneYear[pField];
                pvalue = (string)pOneYear["危険因子_眼底Ｓ判定"];
                int h;
                int s;
                // S wins when it parses and H is either unparsable or smaller. Example: H "2" and
                // S "5" give "5"; H "" and S "3" give "3"; H "4" and S "1" keep "4". If S does not
                // parse, H is used as it is.
                if (int.TryParse(pvalue, out s) && (!int.TryParse(str, out h) || h < s))
                {
                    str = pvalue;
                }
            }
            else
            {
                str = (string)pOneYear[pField];
            }
            判定値色設定(fld, str);
        }

        /// <summary>
        /// Writes every exam year into its column, one part at a time. Each year's Hashtable comes
        /// from 経年データ.mdic_判定値取得, keyed by the date string in 経年データ.mc_健診日. Each cell's text is
        /// built from that table, given a leading space, written to the control, and for text boxes
        /// also marked and coloured.
        /// </summary>
        private void 経年データ表示()
        {
            TextBox textBox = null;
            Label label = null;
            string text = "";
            int num = 0;
            int num2 = 0;
            Hashtable oneYear = null;
            num = 4;
            for (int i = 0; i < 経年データ.mc_健診日.Count; i++)
            {
                oneYear = (Hashtable)経年データ.mdic_判定値取得[経年データ.mc_健診日[i].ToString()];
                // Columns fill from the right: the first date goes to controls ending in 4, the
                // second to 3, and so on. This matches the suffixes 0 to 4 that 部品初期設定 resets,
                // which leaves room for five dates.
                num2 = num - i;
                for (int j = 0; j < 部品名.Count; j++)
                {
                    string key = 部品名[j].ToString();
                    // A part name is mapped to its data column through 部品名2列名 when a mapping
                    // exists. Otherwise the part name itself is used as the Hashtable key.
                    if (部品名2列名.ContainsKey(key))
                    {
                        key = 部品名2列名[key].ToString();
                    }
                    text = "";
                    // A missing or empty key leaves the text empty, and the special cases below
                    // may still fill it from other columns.
                    if (key != "" && oneYear.ContainsKey(key))
                    {
                        text = oneYear[key].ToString();
                    }
                    string text3 = 部品名[j].ToString();
                    // Shape parts get no text here. The text lookup above still runs for them but
                    // is discarded.
                    if (text3.Contains("Shape"))
                    {
                        continue;
                    }
                    // A part name containing "lbl" is looked up as a Label, and every other part
                    // as a TextBox. The variable not assigned keeps the control from an earlier
                    // iteration.
                    if (text3.Contains("lbl"))
                    {
                        label = ((Label)detail.Controls[text3 + num2.ToString()]);
                    }
                    else
                    {
                        textBox = ((TextBox)detail.Controls[text3 + num2.ToString()]);
                    }
                    // The eye cell is built as "H" plus the converted H grade, followed by "S"
                    // plus the converted S grade, each only when its column is non-empty. When H
                    // is empty, the S part is appended to whatever text the column lookup already
                    // produced.
                    if (text3.Contains("Fld_CU_EyeJudge_"))
                    {
                        if (!string.IsNullOrEmpty(oneYear["眼底検査_シェイエ分類Ｈ"].ToString()))
                        {
                            text = "H" + clsFunc.眼底変換(oneYear["眼底検査_シェイエ分類Ｈ"].ToString());
                        }
                        if (!string.IsNullOrEmpty(oneYear["眼底検査_シェイエ分類Ｓ"].ToString()))
                        {
                            text = text + "S" + clsFunc.眼底変換(oneYear["眼底検査_シェイエ分類Ｓ"].ToString());
                        }
                    }
                    // A non-empty exam date is reformatted by get和暦h with the pattern "gyy.M.d".
                    if (text3.Contains("Fld_CU_CheckUpDate_") && text != "")
                    {
                        text = mmReportLib.get和暦h(text, "gyy.M.d");
                    }
                    // The suffix is added even when the age is empty.
                    if (text3.Contains("Fld_CU_Age_"))
                    {
                        text += "歳";
                    }
                    // The mapped column acts only as a presence test here. When it has a value,
                    // the cell shows 血糖食後空腹区分 instead.
                    if (text3.Contains("lbl_採血時間_") && text != "")
                    {
                        text = oneYear["血糖食後空腹区分"].ToString();
                    }
                    // When the mapped blood-sugar column is empty, the cell falls back to 随時血糖.
                    if (text3.Contains("Fld_CU_BldSugar_") && text == "")
                    {
                        text = oneYear["随時血糖"].ToString();
                    }
                    // The urine cells switch style by text length, measured before the leading
                    // space is added. Up to 4 characters the style is left as it is, 5 to 12
                    // characters are centred vertically, and more than 12 are top-aligned.
                    if (text3.Contains("Fld_CU_UrinSugar_") || text3.Contains("Fld_CU_UrinProt_") || text3.Contains("Fld_CU_尿潜血_"))
                    {
                        if (text.Length > 4)
                        {
                            textBox.Style = "text-align: center; font-size: 9pt; font-family: MS UI Gothic; vertical-align: middle;";
                        }
                        if (text.Length > 12)
                        {
                            textBox.Style = "text-align: center; font-size: 9pt; font-family: MS UI Gothic; vertical-align: top;";
                        }
                    }
                    if (text3.Contains("Fld_CU_UrinAcid_") || text3.Contains("Fld_CU_Crenia_") || text3.Contains("Fld_CU_UrinAlbumin_"))
                    {
                        text = clsFunc.変換45(text, 1);
                    }
                    if (text3.Contains("Fld_CU_血圧服薬_"))
                    {
                        // The medication and smoking cells map code 1 to あり and 2 to なし, and an
                        // empty column to "". Any other integer keeps the column lookup's text. A
                        // non-integer value makes int.Parse throw, and detail_Format rewraps that
                        // exception.
                        if (string.IsNullOrEmpty(oneYear["服薬１_血圧"].ToString()))
                        {
                            text = "";
                        }
                        else
                        {
                            int num3 = int.Parse(oneYear["服薬１_血圧"].ToString());
                            if (num3 == 1)
                            {
                                text = "あり";
                            }
                            else if (num3 == 2)
                            {
                                text = "なし";
                            }
                        }
                    }
                    if (text3.Contains("Fld_CU_血糖服薬_"))
                    {
                        if (string.IsNullOrEmpty(oneYear["服薬２_血糖"].ToString()))
                        {
                            text = "";
                        }
                        else
                        {
                            int num4 = int.Parse(oneYear["服薬２_血糖"].ToString());
                            if (num4 == 1)
                            {
                                text = "あり";
                            }
                            else if (num4 == 2)
                            {
                                text = "なし";
                            }
                        }
                    }
                    if (text3.Contains("Fld_CU_脂質服薬_"))
                    {
                        if (string.IsNullOrEmpty(oneYear["服薬３_脂質"].ToString()))
                        {
                            text = "";
                        }
                        else
                        {
                            int num5 = int.Parse(oneYear["服薬３_脂質"].ToString());
                            if (num5 == 1)
                            {
                                text = "あり";
                            }
                            else if (num5 == 2)
                            {
                                text = "なし";
                            }
                        }
                    }
                    if (text3.Contains("Fld_CU_喫煙歴_"))
                    {
                        if (string.IsNullOrEmpty(oneYear["喫煙"].ToString()))
                        {
                            text = "";
                        }
                        else
                        {
                            int num6 = int.Parse(oneYear["喫煙"].ToString());
                            if (num6 == 1)
                            {
                                text = "あり";
                            }
                            else if (num6 == 2)
                            {
                                text = "なし";
                            }
                        }
                    }
                    // RedJCText remembers which configured item fed a メタボ or 階層化 cell. The colour
                    // step below uses it to decide whether that cell gets judgement colours.
                    cls追加健診項目 RedJCText = null;
                    if (text3.Contains("Fld_CU_メタボ"))
                    {
                        // The first entry of 経年データ.メタボ階層化項目 names the column for メタボ cells and the
                        // second the column for 階層化 cells, replacing any text found earlier.
                        RedJCText = ((cls追加健診項目)(経年データ.メタボ階層化項目[0]));
                        text = oneYear[RedJCText.データ項目].ToString();
                    }
                    if (text3.Contains("Fld_CU_階層化"))
                    {
                        RedJCText = ((cls追加健診項目)(経年データ.メタボ階層化項目[1]));
                        text = oneYear[RedJCText.データ項目].ToString();
                    }
                    // Every cell, empty ones included, starts with one space.
                    text = " " + text;
                    if (text3.Contains("lbl"))
                    {
                        label.Text = text;
                    }
                    else
                    {
                        textBox.Value = text;
                    }
                    // Only text boxes receive the 治療中, colour and 生理中 treatment, and labels keep
                    // their plain colours.
                    if (!text3.Contains("lbl"))
                    {
                        if (設定情報.治療中表示設定 == 1 && 部品名2治療中必須.ContainsKey(text3))
                        {
                            治療中設定(oneYear, text3, textBox);
                        }
                        if (部品名2色表示必須.ContainsKey(text3))
                        {
                            // メタボ and 階層化 cells are coloured only when their configured column
                            // equals METABO_NAME or KAISO_NAME. Any other configured item gets the
                            // neutral colours.
                            if (text3.Contains("Fld_CU_メタボ") && !string.Equals(RedJCText.データ項目, METABO_NAME))
                            {
                                textBox.BackColor = Color.Transparent;
                                textBox.ForeColor = lblColor4.ForeColor;
                            }
                            else if (text3.Contains("Fld_CU_階層化") && !string.Equals(RedJCText.データ項目, KAISO_NAME))
                            {
                                textBox.BackColor = Color.Transparent;
                                textBox.ForeColor = lblColor4.ForeColor;
                            }
                            else
                            {
                                // The colour comes from the raw Hashtable value of the field
                                // listed in 部品名2色表示必須, not from the formatted text shown in the
                                // cell.
                                string field = 部品名2色表示必須[text3].ToString();
                                表示色設定(oneYear, field, textBox);
                            }
                        }
                        // 生理中設定 runs for every text box, whether or not the cell was coloured.
                        生理中設定(oneYear, text3, textBox);
                    }
                    // In the mixed NGSP/JDS mode each cell is passed to the plugin with that
                    // year's 実施年月日, so the plugin can mark it according to the exam date.
                    if (mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPとJDSの混在)
                    {
                        mmActivePlugin.HbA1c対策マーク付け(textBox, text3, oneYear["実施年月日"].ToString());
                    }
                }
            }
            // The eye-exam block is filled after all yearly columns have been written.
            眼底検査データ表示();
        }

        /// <summary>
        /// Turns the stored thresholds for one rule into the text of its reference label (plabel)
        /// and optional second label (plabel1). The rule name is the lookup key, and the two
        /// threshold pairs are parsed as doubles, sorted ascending, and picked by position
        /// depending on the rule.
        /// </summary>
        private void 基準値共通処理(Label plabel, Label plabel1, string pname)
        {
            string text = "";
            string text2 = "";
            text = pname;
            ArrayList arrayList = new ArrayList();
            if (閾値1.ContainsKey(text))
            {
                // An empty first threshold means no rows were found for the rule: both labels are
                // blanked and nothing else is computed.
                if (閾値1[text].ToString() != "")
                {
                    arrayList.Add(double.Parse(閾値1[text].ToString()));
                    arrayList.Add(double.Parse(閾値以下1[text].ToString()));
                }
                else
                {
                    plabel.Text = "";
                    if (plabel1 != null)
                    {
                        plabel1.Text = "";
                    }
                    return;
                }
            }
            if (閾値2.ContainsKey(text))
            {
                // A second threshold row adds two more values, so the list holds either two or
                // four numbers.
                arrayList.Add(double.Parse(閾値2[text].ToString()));
                arrayList.Add(double.Parse(閾値以下2[text].ToString()));
            }
            // Sorting mixes the 基準値 and 以下 values together, so the choice below is by rank, not by
            // which column a value came from.
            arrayList.Sort();
            switch (arrayList.Count)
            {
                // With one row, for example 基準値 130 and 以下 129, the sorted list is [129, 130]. 腹囲,
                // HDL and 微量アルブミン尿 show the larger value, 130, and every other rule shows the
                // smaller, 129. The second label is cleared.
                case 2:
                    if (pname.Contains("腹囲_") || pname.Equals("ＨＤＬコレステロール") || pname.Equals("微量アルブミン尿"))
                    {
                        if (閾値1.ContainsKey(text))
                        {
                            text = arrayList[1].ToString();
                        }
                        else
                        {
                            text = "";
                        }
                    }
                    else if (閾値以下1.ContainsKey(text))
                    {
                        text = arrayList[0].ToString();
                    }
                    else
                    {
                        text = "";
                    }
                    text2 = "";
                    break;
                // With two rows, for example [99, 100, 139, 140] after sorting: 腹囲 shows 140 with
                // 100 in the second label, HDL shows 100 with 139, and every other rule shows 139
                // with 100.
                case 4:
                    if (pname.Contains("腹囲_"))
                    {
                        if (閾値1.ContainsKey(text))
                        {
                            text2 = arrayList[1].ToString();
                            text = arrayList[3].ToString();
                        }
                        else
                        {
                            text = "";
                            text2 = "";
                        }
                    }
                    else if (pname.Equals("ＨＤＬコレステロール"))
                    {
                        if (閾値1.ContainsKey(text))
                        {
                            text = arrayList[1].ToString();
                            text2 = arrayList[2].ToString();
                        }
                        else
                        {
                            text = "";
                            text2 = "";
                        }
                    }
                    else if (閾値以下1.ContainsKey(text))
                    {
                        text2 = arrayList[1].ToString();
                        text = arrayList[2].ToString();
                    }
                    else
                    {
                        text = "";
                        text2 = "";
                    }
                    break;
            }
            // The urine values are stored as codes, and this maps 1 to 8 onto the (－) to (＋＋＋＋＋＋)
            // scale. Any other text, blank included, shows (－).
            if (pname == "尿糖" || pname == "尿潜血" || pname == "尿蛋白")
            {
                switch (text)
                {
                    case "1":
                        text = "(－)";
                        break;
                    case "2":
                        text = "(±)";
                        break;
                    case "3":
                        text = "(＋)";
                        break;
                    case "4":
                        text = "(＋＋)";
                        break;
                    case "5":
                        text = "(＋＋＋)";
                        break;
                    case "6":
                        text = "(＋＋＋＋)";
                        break;
                    case "7":
                        text = "(＋＋＋＋＋)";
                        break;
                    case "8":
                        text = "(＋＋＋＋＋＋)";
                        break;
                    default:
                        text = "(－)";
                        break;
                }
            }
            // The eye grades are stored one higher than shown, so 1 to 5 become 0 to 4. Anything
            // else shows 0.
            if (pname == "眼底Ｈ" || pname == "眼底Ｓ")
            {
                switch (text)
                {
                    case "1":
                        text = "0";
                        break;
                    case "2":
                        text = "1";
                        break;
                    case "3":
                        text = "2";
                        break;
                    case "4":
                        text = "3";
                        break;
                    case "5":
                        text = "4";
                        break;
                    default:
                        text = "0";
                        break;
                }
            }
            // Both HbA1c bounds are converted with cvtHbA1cJDSToNGSP. The mixed mode prints the
            // converted value, a space and the stored value, and every other mode prints only the
            // converted value.
            if (pname == "ＨｂＡ１ｃ")
            {
                string text3 = clsFunc.cvtHbA1cJDSToNGSP(text);
                string text4 = clsFunc.cvtHbA1cJDSToNGSP(text2);
                if (mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPとJDSの混在)
                {
                    text = text3 + " " + text;
                    text2 = text4 + " " + text2;
                }
                else
                {
                    text = text3;
                    text2 = text4;
                }
            }
            plabel.Text = text;
            // The urine rules pass no second label, so their text2 is dropped.
            if (plabel1 != null)
            {
                plabel1.Text = text2;
            }
        }

        /// <summary>
        /// Fills every reference label from the threshold tables. It therefore needs 初期設定 to have
        /// filled 閾値1, 閾値以下1, 閾値2 and 閾値以下2 first.
        /// </summary>
        private void 基準値設定() 
        {
            基準値共通処理(this.kijyun_BMI, this.kijyun_BMI1, "ＢＭＩ");
            基準値共通処理(this.kijyun_腹囲_男性, this.kijyun_腹囲_男性1, "腹囲_男性");
            基準値共通処理(this.kijyun_腹囲_女性, this.kijyun_腹囲_女性1, "腹囲_女性");
            基準値共通処理(this.kijyun_中性脂肪, this.kijyun_中性脂肪1, "中性脂肪");
            基準値共通処理(this.kijyun_HDL, this.kijyun_HDL1, "ＨＤＬコレステロール");
            基準値共通処理(this.kijyun_GOT, this.kijyun_GOT1, "ＡＳＴ");
            基準値共通処理(this.kijyun_GPT, this.kijyun_GPT1, "ＡＬＴ");
            基準値共通処理(this.kijyun_GTP, this.kijyun_GTP1, "γ－ＧＴ");
            基準値共通処理(this.kijyun_尿酸, this.kijyun_尿酸1, "尿酸");
            基準値共通処理(this.kijyun_最高血圧, this.kijyun_最高血圧1, "収縮期血圧");
            基準値共通処理(this.kijyun_最低血圧, this.kijyun_最低血圧1, "拡張期血圧");
            基準値共通処理(this.kijyun_血糖_空腹時, this.kijyun_血糖_空腹時1, "血糖_空腹時");
            基準値共通処理(this.kijyun_血糖_随時, this.kijyun_血糖_随時1, "血糖_随時");
            基準値共通処理(this.kijyun_HbA1c, this.kijyun_HbA1c1, "ＨｂＡ１ｃ");
            基準値共通処理(this.kijyun_総, this.kijyun_総1, "ｎｏｎ－ＨＤＬコレステロール");
            基準値共通処理(this.kijyun_LDL, this.kijyun_LDL1, "ＬＤＬコレステロール");
            基準値共通処理(this.kijyun_ヘマトクリット_男性, this.kijyun_ヘマトクリット_男性1, "ヘマトクリット_男性");
            基準値共通処理(this.kijyun_ヘマトクリット_女性, this.kijyun_ヘマトクリット_女性1, "ヘマトクリット_女性");
            基準値共通処理(this.kijyun_血色素_男性, this.kijyun_血色素_男性1, "血色素_男性");
            基準値共通処理(this.kijyun_血色素_女性, this.kijyun_血色素_女性1, "血色素_女性");
            基準値共通処理(this.kijyun_クレアチニン_男性, this.kijyun_クレアチニン_男性1, "クレアチニン_男性");
            基準値共通処理(this.kijyun_クレアチニン_女性, this.kijyun_クレアチニン_女性1, "クレアチニン_女性");
            基準値共通処理(this.kijyun_尿糖, null, "尿糖");
            基準値共通処理(this.kijyun_尿蛋白, null, "尿蛋白");
            基準値共通処理(this.kijyun_尿潜血, null, "尿潜血");
            基準値共通処理(this.kijyun_赤血球数_男性, this.kijyun_赤血球数_男性1, "赤血球_男性");
            基準値共通処理(this.kijyun_赤血球数_女性, this.kijyun_赤血球数_女性1, "赤血球_女性");
            // For 微量アルブミン尿 the primary label is the 上限 one. With a single threshold row the 下限
            // label is left empty.
            基準値共通処理(this.kijyun_アルブミン_上限, this.kijyun_アルブミン_下限, "微量アルブミン尿");
            // In NGSP-only mode the HbA1c unit labels read "NGSP" and "%", and the NGSP note is
            // shown only in that mode.
            if (mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ)
            {
                this.labelHbA1c.Text = "NGSP";
                this.labelHbA1cパーセント.Text = "%";
            }
            this.labelHbA1cNGSP注記.Visible = mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ;
        }

        /// <summary>
        /// Copies the examinee's header fields from the ds data row into the report's fields.
        /// </summary>
        private void 個人情報設定()
        {
            this.Field_CU_BirthDate.Text = mmReportLib.chg和暦(clsFunc.sqlCstr(this.ds["個人_生年月日"]));
            this.Fld_健診日.Text = mmReportLib.chg和暦(this.ds["実施年月日"].ToString());
            // mAgeSetting chooses the age column: 1 uses 個人_年度末年齢 and 2 uses 個人_健診日年齢. Any other
            // value leaves Fld_年齢 unchanged.
            if (mAgeSetting == 1)
            {
                this.Fld_年齢.Text = clsFunc.sqlCstr(this.ds["個人_年度末年齢"].ToString()) + "歳";
            }
            else if (mAgeSetting == 2)
            {
                this.Fld_年齢.Text = clsFunc.sqlCstr(this.ds["個人_健診日年齢"].ToString()) + "歳";
            }
            this.Fld_性別.Text = this.xSex;
            this.Fld_特定健康診査受診券番号.Text = clsFunc.sqlCstr(this.ds["個人_受診券整理番号"].ToString());
            this.Fld_特定健康診査受診券番号２.Text = clsFunc.sqlCstr(this.ds["個人_受診券整理番号"].ToString());
            this.Fld_被保険者証等番号.Text = clsFunc.sqlCstr(this.ds["個人_被保険者証等番号"].ToString());
            this.Fld_電話番号.Text = clsFunc.sqlCstr(this.ds["個人_電話"].ToString());
            string text = clsFunc.sqlCstr(this.ds["個人_郵便番号"].ToString());
            // The 〒 prefix is added only when a postal code is present.
            if (string.IsNullOrEmpty(text))
            {
                this.Fld_郵便番号.Text = "";
            }
            else
            {
                this.Fld_郵便番号.Text = "〒" + text;
            }
            this.Fld_住所.Text = clsFunc.sqlCstr(this.ds["個人_住所"].ToString());
            this.Field_CU_Kana.Text = clsFunc.sqlCstr(this.ds["個人_名前カナ"].ToString());
            this.Field_CU_Name.Text = clsFunc.sqlCstr(this.ds["個人_名前漢字"].ToString());
            this.Field_CU_PersonalId.Text = clsFunc.sqlCstr(this.ds["個人番号"].ToString());
        }

        /// <summary>
        /// Sets up everything the page needs before formatting: the settings objects for gID, the
        /// threshold tables, the swatch colours, the reference labels and the contact note. The
        /// threshold tables use Hashtable.Add, so calling this a second time on the same instance
        /// would throw on duplicate keys.
        /// </summary>
        private void 初期設定()
        {
            SqlDataReader sqlDataReader = default(SqlDataReader);
            string text = "";
            string text2 = "";
            this.設定情報 = new cls一覧設定HDR(gID);
            this.危険因子判定項目 = new cls危険因子判別(gID);
            // These 30 rule names are the keys used in the threshold tables and by 基準値設定.
            表示データ.Add("収縮期血圧");
            表示データ.Add("拡張期血圧");
            表示データ.Add("ｎｏｎ－ＨＤＬコレステロール");
            表示データ.Add("中性脂肪");
            表示データ.Add("血糖_空腹時");
            表示データ.Add("血糖_随時");
            表示データ.Add("腹囲_男性");
            表示データ.Add("腹囲_女性");
            表示データ.Add("尿酸");
            表示データ.Add("ＡＳＴ");
            表示データ.Add("ＡＬＴ");
            表示データ.Add("γ－ＧＴ");
            表示データ.Add("ＬＤＬコレステロール");
            表示データ.Add("ＨＤＬコレステロール");
            表示データ.Add("ＨｂＡ１ｃ");
            表示データ.Add("ＢＭＩ");
            表示データ.Add("ヘマトクリット_男性");
            表示データ.Add("ヘマトクリット_女性");
            表示データ.Add("血色素_男性");
            表示データ.Add("血色素_女性");
            表示データ.Add("クレアチニン_男性");
            表示データ.Add("クレアチニン_女性");
            表示データ.Add("眼底Ｈ");
            表示データ.Add("眼底Ｓ");
            表示データ.Add("尿蛋白");
            表示データ.Add("尿潜血");
            表示データ.Add("尿糖");
            表示データ.Add("赤血球_男性");
            表示データ.Add("赤血球_女性");
            表示データ.Add("微量アルブミン尿");
            for (int i = 0; i < 表示データ.Count; i++)
            {
                // The view name embeds gID as a three-digit number, so gID "7" reads
                // mm40_d007_危険因子判定_基準値_v. Single quotes in the rule name are doubled before it is
                // placed in the query.
                sqlDataReader = SqlHelper.ExecuteReader("Select 基準値,基準値_以下表記 From mm40_d" + string.Format("{0:000}", Convert.ToInt32(gID)) + "_危険因子判定_基準値_v  WHERE ルール名 = '" + 表示データ[i].ToString().Replace("'", "''") + "'");
                if (sqlDataReader.HasRows)
                {
                    int num = 0;
                    while (sqlDataReader.Read())
                    {
                        text = clsFunc.sqlCstr(sqlDataReader["基準値"]);
                        text2 = clsFunc.sqlCstr(sqlDataReader["基準値_以下表記"]);
                        // The first row goes to 閾値1/閾値以下1 and later rows to 閾値2/閾値以下2. A rule with
                        // three or more rows would make 閾値2.Add throw on the repeated key.
                        if (num == 0)
                        {
                            閾値1.Add(表示データ[i].ToString(), text);
                            閾値以下1.Add(表示データ[i].ToString(), text2);
                            num++;
                        }
                        else
                        {
                            閾値2.Add(表示データ[i].ToString(), text);
                            閾値以下2.Add(表示データ[i].ToString(), text2);
                        }
                    }
                }
                else
                {
                    // Rules without rows still get empty entries, which 基準値共通処理 reads as "blank
                    // the labels".
                    閾値1.Add(表示データ[i].ToString(), "");
                    閾値以下1.Add(表示データ[i].ToString(), "");
                }
                sqlDataReader.Close();
            }
            // The swatch labels are the colour source for 判定値色設定. Backgrounds run from (204,255,0)
            // to (255,0,0), and swatches 8 and 9 use white text.
            this.lblColor4.BackColor = Color.FromArgb(204, 255, 0);
            this.lblColor5.BackColor = Color.FromArgb(255, 255, 0);
            this.lblColor6.BackColor = Color.FromArgb(255, 204, 0);
            this.lblColor7.BackColor = Color.FromArgb(255, 153, 0);
            this.lblColor8.BackColor = Color.FromArgb(255, 102, 0);
            this.lblColor9.BackColor = Color.FromArgb(255, 0, 0);
            this.lblColor8.ForeColor = Color.FromArgb(255, 255, 255);
            this.lblColor9.ForeColor = Color.FromArgb(255, 255, 255);
            // 基準値設定 must follow the threshold loop, because it reads the tables filled there.
            基準値設定();
            連絡欄設定();
            this.labelHbA1cNGSP.Visible = mmActivePlugin.HbA1c経年印字形式 == mmPlugin帳票Base.HbA1c経年印字形式_e.NGSPのみ;
        }

        /// <summary>
        /// Resets every part control in the five columns (suffixes 0 to 4), plus the extra print
        /// parts, to a blank look: empty text, transparent background and black text. Shapes are
        /// hidden and brought to the front, and text controls are sent to the back.
        /// </summary>
        private void 部品初期設定()
        {
            TextBox textBox = null;
            Label label = null;
            for (int i = 0; i <= 4; i++)
            {
                for (int j = 0; j < 部品名.Count; j++)
                {
                    // The name tests run in order, so a name containing "Shape" is treated as a
                    // shape even if it also contains "Fld" or "lbl".
                    if (部品名[j].ToString().Contains("Shape"))
                    {
                        Shape shape = ((Shape)(detail.Controls[部品名[j].ToString() + i.ToString()]));
                        shape.BringToFront();
                        shape.Visible = false;
                    }
                    else if (部品名[j].ToString().Contains("Fld"))
                    {
                        textBox = ((TextBox)(detail.Controls[部品名[j].ToString() + i.ToString()]));
                        textBox.SendToBack();
                        textBox.Text = "";
                        textBox.BackColor = Color.Transparent;
                        textBox.ForeColor = Color.Black;
                        if (!部品名[j].ToString().Contains("Fld_CU_CardioJudge_"))
                        {
                            textBox.Width -= 0f;
                        }
                    }
                    else if (部品名[j].ToString().Contains("lbl"))
                    {
                        label = ((Label)(detail.Controls[部品名[j].ToString() + i.ToString()]));
                        label.SendToBack();
                        label.Text = "";
                        label.BackColor = Color.Transparent;
                        label.ForeColor = Color.Black;
                        if (!部品名[j].ToString().Contains("lbl_CU_Cro_"))
                        {
                            label.Width -= 0f;
                        }
                    }
                }
                // Of the extra print parts, only the Fld text boxes are reset. Other names in
                // 追加印字部品名 are left as they are.
                for (int k = 0; k < 追加印字部品名.Count; k++)
                {
                    if (追加印字部品名[k].ToString().Contains("Fld"))
                    {
                        textBox = ((TextBox)(detail.Controls[追加印字部品名[k].ToString() + i.ToString()]));
                        textBox.SendToBack();
                        textBox.Text = "";
                        textBox.BackColor = Color.Transparent;
                        textBox.ForeColor = Color.Black;
                        if (!追加印字部品名[k].ToString().Contains("Fld_CU_CardioJudge_"))
                        {
                            textBox.Width -= 0f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each detail section and fills the page in a fixed order: reset, header, yearly
        /// columns, extra print data, then the notice fields.
        /// </summary>
        private void detail_Format(object sender, EventArgs e)
        {
            try
            {
                reset();
                個人情報設定();
                経年データ表示();
                追加印字データ表示();
                通知書用追加項目表示();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads the 年齢設定 column for group gID into mAgeSetting, which 個人情報設定 uses to choose the
        /// age column. When no row exists, mAgeSetting keeps its previous value.
        /// </summary>
        private void GetAgeSetting()
        {
            string cmdText = "";
            cmdText = "SELECT [年齢設定] FROM mm40_帳票共通設定 WHERE 団体番号 = ";
            cmdText += Convert.ToInt32(gID).ToString();
            try
            {
                SqlDataReader sqlDataReader = SqlHelper.ExecuteReader(cmdText);
                if (sqlDataReader.HasRows && sqlDataReader.Read())
                {
                    // The cast requires an integer column value, so a NULL here throws and is
                    // rewrapped below.
                    mAgeSetting = ((int)sqlDataReader["年齢設定"]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads the group's 団体_個人識別キー, splits it on '+', and appends each piece to mKeySetting in
        /// order. For example, "A+B" adds "A" and then "B".
        /// </summary>
        private void GetKeySetting()
        {
            string cmdText = "";
            SqlDataReader sqlDataReader;
            cmdText = "SELECT [団体_個人識別キー] FROM mm40_団体 WHERE 団体番号 = ";
            cmdText += Convert.ToInt32(gID).ToString();
            string text = "";
            try
            {
                sqlDataReader = SqlHelper.ExecuteReader(cmdText);
                if (sqlDataReader.HasRows && sqlDataReader.Read())
                {
                    text = clsFunc.sqlCstr(sqlDataReader["団体_個人識別キー"]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            sqlDataReader.Close();
            string[] array = text.Split(new char[] { '+' });
            for (int i = 0; i < array.Length; i++)
            {
                mKeySetting.Add(array[i]);
            }
        }

        /// <summary>
        /// Opens the item-settings dialog for gID modally and disposes it once the dialog closes.
        /// </summary>
        public void 項目設定表示()
        {
            frm項目設定表示 frm項目設定表示 = new frm項目設定表示(gID);
            frm項目設定表示.ShowDialog();
            frm項目設定表示.Dispose();
        }

        /// <summary>
        /// Loads the contact note into txt連絡欄 from 連絡欄.txt in the plugin folder under the settings
        /// folder. The field is cleared first, so any failure leaves it blank and is reported in a
        /// message box rather than thrown.
        /// </summary>
        private void 連絡欄設定()
        {
            this.txt連絡欄.Text = "";
            try
            {
                string text = 実行環境.フォルダ.設定フォルダ + "\\plugin";
                string text2 = mmPlugin帳票Base.getDllFolder() + "\\連絡欄.txt";
                if (!Directory.Exists(text))
                {
                    Directory.CreateDirectory(text);
                }
                string fileName = text + "\\連絡欄.txt";
                // The default file from the DLL folder is copied only when no copy exists yet, so
                // edits to the existing file are kept.
                if (!File.Exists(fileName))
                {
                    File.Copy(text2, fileName, overwrite: true);
                }
                string text3 = null;
                // The file is read as Shift_JIS text in a single read.
                using (StreamReader streamReader = new StreamReader(text + "\\連絡欄.txt", Encoding.GetEncoding("shift_jis")))
                {
                    try
                    {
                        text3 = streamReader.ReadToEnd();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        streamReader?.Close();
                    }
                }
                this.txt連絡欄.Text = text3;
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message, "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fills the notice fields from ds. Up to four optional reasons are combined into
        /// Fld_医師の判断, and the comment field is taken from the active plugin.
        /// </summary>
        private void 通知書用追加項目表示()
        {
            this.Fld_既往歴.Text = clsFunc.sqlCstr(this.ds["具体的な既往歴"].ToString());
            this.Fld_血圧_薬剤.Text = clsFunc.sqlCstr(this.ds["服薬１_血圧_薬剤"].ToString());
            this.Fld_血糖_薬剤.Text = clsFunc.sqlCstr(this.ds["服薬２_血糖_薬剤"].ToString());
            this.Fld_脂質_薬剤.Text = clsFunc.sqlCstr(this.ds["服薬３_脂質_薬剤"].ToString());
            this.Fld_自覚症状.Text = clsFunc.sqlCstr(this.ds["自覚症状所見"].ToString());
            this.Fld_他覚症状.Text = clsFunc.sqlCstr(this.ds["他覚症状所見"].ToString());
            string text = "";
            string str = "";
            // The loop adds the four reasons in a fixed order, each with its ◆ heading, skipping
            // empty ones.
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        str = clsFunc.sqlCstr(this.ds["医師の診断"].ToString());
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = "◆医師の診断：" + str;
                        }
                        break;
                    case 1:
                        str = clsFunc.sqlCstr(this.ds["貧血検査実施理由"].ToString());
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = "◆貧血検査実施理由：" + str;
                        }
                        break;
                    case 2:
                        str = clsFunc.sqlCstr(this.ds["心電図実施理由"].ToString());
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = "◆心電図検査実施理由：" + str;
                        }
                        break;
                    case 3:
                        str = clsFunc.sqlCstr(this.ds["眼底検査_実施理由"].ToString());
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = "◆眼底検査実施理由：" + str;
                        }
                        break;
                }
                // Lines are joined with newlines only between non-empty entries. For example, a
                // diagnosis "X" and an eye-exam reason "Y" give "◆医師の診断：X", a newline, then
                // "◆眼底検査実施理由：Y".
                if (!string.IsNullOrEmpty(str))
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        text += Environment.NewLine;
                    }
                    text += str;
                }
            }
            this.Fld_医師の判断.Text = text;
            this.Fld_医師の氏名.Text = clsFunc.sqlCstr(this.ds["健康診断を実施した医師の氏名"].ToString());
            this.Fld_コメント.Text = mmActivePlugin.mmコメント;
        }
    }
}
