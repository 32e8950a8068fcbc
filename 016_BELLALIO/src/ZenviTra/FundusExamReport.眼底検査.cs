/*
 * Fills the fundus-exam cells of a section report, one cell per checkup date, and sets the
 * reference-value label above them. For each date the printed values of the first two fundus items
 * are joined into one text box, shrunk and clipped when long, and coloured by the higher of their
 * two judgement levels. Judgement levels come from a per-date hashtable, keyed by the column name
 * that 危険因子判定項目 returns for a normalised item code. Separate helpers prefix a menstruation mark to
 * urine occult blood cells.
 */
using GrapeCity.ActiveReports.Document.Section;
using System;
using System.Collections;
using System.Drawing;
using Microsoft.VisualBasic;
using cls追加健診項目 = mm50ReportBase.mmPlugin帳票Base.cls追加健診項目;

namespace ZenviTra
{
    /// <summary>
    /// FundusExamReport のコード ビハインド。
    /// </summary>
    public partial class FundusExamReport : GrapeCity.ActiveReports.SectionReport
    {
        #region 独自メソッド定義部品
        /// <summary>
        /// 眼底検査データ表示
        /// </summary>
        private void 眼底検査データ表示()
        {
            //判定値
            GrapeCity.ActiveReports.SectionReportModel.TextBox fld = null;
            //生成印字部品名
            string 項目名 = "";
            string 健診日 = "";
            string code対象項目 = "";

            // idx walks the checkup dates, and k becomes the numeric suffix of the text box that
            // the date fills.
            int idx = 0;
            int k = 0;

            //印字中
            System.Collections.ArrayList al眼底検査の印字 = null;

            //指定値取得
            setJudgeValue();

            //継続判定対象項目数繰り返し
            for (idx = 0; idx <= 経年データ.mc_健診日.Count - 1; idx++)
            {
                健診日 = 経年データ.mc_健診日[idx].ToString();
                // k counts down from 4, so the first date fills the control ending in 4 and the
                // fourth date fills the one ending in 1.
                k = 4 - idx;
                //印字中の生成
                al眼底検査の印字 = (System.Collections.ArrayList)(経年データ.mdic_眼底検査項目値[健診日]);

                // Only items 0 and 1 are read, and both land in one box whose name comes from item
                // 0's part name.
                int i = 0;
                cls追加健診項目 tmp_print = (cls追加健診項目)経年データ.眼底検査項目[i];

                code対象項目 = tmp_print.データ項目;

                項目名 = 眼底検査印字部品名[i].ToString() + k;


                //検査名
                fld = ((GrapeCity.ActiveReports.SectionReportModel.TextBox)((GrapeCity.ActiveReports.SectionReportModel.Section)detail).Controls[項目名]);

                // The value for item 0 and then the value for item 1 are appended in order, so a
                // cell can read like "H2S1".
                string str_next1 = getCodeValue(tmp_print, al眼底検査の印字[i].ToString());
                fld.Text = str_next1;

                //該当なしがあるならば眼底検査到達項目一行だけになるので
                tmp_print = (cls追加健診項目)経年データ.眼底検査項目[i + 1];
                fld.Text += getCodeValue(tmp_print, al眼底検査の印字[i + 1].ToString());

                //結果
                if (fld.Text.Length > 4)
                {
                    // Text longer than 4 characters switches to a smaller, centred 9pt style
                    // before any clipping is applied.
                    fld.Style = "text-align: center; font-size: 9pt; font-family: MS UI Gothic; vertical-align: middle;";
                }
                // A 14-character join is cut to its first 12 characters, and anything up to 12 is
                // left as it is.
                if (fld.Text.Length > 12)
                {
                    fld.Text = fld.Text.Substring(0, 12);
                }


                //結果判定を判定レベルによって色変更
                string strJudge_Next1 = getJudgeVale(健診日, code対象項目);

                i = 1;
                tmp_print = (cls追加健診項目)経年データ.眼底検査項目[i];

                string strJudge_Next2 = getJudgeVale(健診日, tmp_print.データ項目);


                // Picks the colour level: with "2" and "3" the higher "3" wins, with one level
                // empty the other is used, and with both empty "0" is used. Both levels must parse
                // as integers when present.
                if (string.IsNullOrEmpty(strJudge_Next1))
                {
                    if (string.IsNullOrEmpty(strJudge_Next2))
                    {
                        判定値色設定(fld, "0");
                    }
                    else
                    {
                        判定値色設定(fld, strJudge_Next2);
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(strJudge_Next2))
                    {
                        判定値色設定(fld, strJudge_Next1);
                    }
                    else
                    {
                        if (Convert.ToInt32(strJudge_Next1) < Convert.ToInt32(strJudge_Next2))
                        {
                            判定値色設定(fld, strJudge_Next2);
                        }
                        else
                        {
                            判定値色設定(fld, strJudge_Next1);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Returns the judgement level for one item on one checkup date, or an empty string when
        /// the item has no judgement column or the date's table lacks that column.
        /// </summary>
        private string getJudgeVale(string pCheckupdate, string itemName)
        {
            string returnJudgeValue = "";
            string getJudgeKey = "";
            string code = "";
            System.Collections.Hashtable ht判定値テスト = null;
            code = itemName;

            // A code that contains one of these base names is reduced to that name, so suffixed
            // variants share one judgement column. The checks run in order, so the first match
            // wins.
            if (code.Contains("眼底検査_キースワグナー分類"))
            {
                code = "眼底検査_キースワグナー分類";
            }
            else if (code.Contains("眼底検査_シェイエ分類Ｈ"))
            {
                code = "眼底検査_シェイエ分類Ｈ";
            }
            else if (code.Contains("眼底検査_シェイエ分類Ｓ"))
            {
                code = "眼底検査_シェイエ分類Ｓ";
            }


            //コードと列名が格納もしくは取得できる
            if (危険因子判定項目.危険因子項目判定(code))
            {
                getJudgeKey = 危険因子判定項目.危険因子判定列名(code);
            }

            ht判定値テスト = (Hashtable)経年データ.mdic_判定値取得[pCheckupdate];

            //項目名をもとに
            if (!string.IsNullOrEmpty(getJudgeKey) && ht判定値テスト.ContainsKey(getJudgeKey))
            {
                returnJudgeValue = ht判定値テスト[getJudgeKey].ToString();
            }

            return returnJudgeValue;



        }



        /// <summary>
        /// CodeValueに設定されているものを
        /// 取得するか
        /// </summary>
        /// <param name="tmp_print"></param>
        /// <param name="itemValue"></param>
        /// <returns></returns>
        private string getCodeValue(cls追加健診項目 tmp_print, string itemValue)
        {
            // Formats a raw item value for printing according to which eye item it belongs to.
            // Values of items that match none of the names pass through unchanged.
            string returnItemValue = itemValue;
            string item_name = tmp_print.データ項目;

            if (item_name.Equals(EYEITEM1_NAME))
            {
                if (!string.IsNullOrEmpty(itemValue))
                {
                    // StrConv with Narrow turns full-width characters into half-width ones, so "２"
                    // prints as "H2". An empty value stays empty and gets no prefix.
                    returnItemValue = "H" + Strings.StrConv(itemValue, VbStrConv.Narrow, 0);

                }
            }
            else if (item_name.Equals(EYEITEM2_NAME))
            {

                if (!string.IsNullOrEmpty(itemValue))
                {
                    returnItemValue = "S" + Strings.StrConv(itemValue, VbStrConv.Narrow, 0);
                }
            }
            else if (item_name.Equals(EYEITEM3_NAME))
            {
                // The third item gets no prefix and is converted even when its value is empty.
                returnItemValue = Strings.StrConv(itemValue, VbStrConv.Narrow, 0);

            }
            return returnItemValue;
        }

        /// <summary>
        /// 基準値設定
        /// </summary>
        private void setJudgeValue()
        {
            cls追加健診項目 tmp_print = null;
            string str_kijyun_next1 = "";

            // Needs at least two fundus items. The label shows item 0's reference text directly
            // followed by item 1's.
            tmp_print = (cls追加健診項目)経年データ.眼底検査項目[0];
            str_kijyun_next1 = tmp_print.基準値テキスト;

            tmp_print = (cls追加健診項目)経年データ.眼底検査項目[1];

            ((GrapeCity.ActiveReports.SectionReportModel.Label)((GrapeCity.ActiveReports.SectionReportModel.Section)detail).Controls["kijyun_眼底検査"]).Text = str_kijyun_next1 + tmp_print.基準値テキスト;



        }


        /// <summary>
        /// 眼底検査用色付け
        /// </summary>
        /// <param name="pFiled"></param>
        /// <param name="fld"></param>
        private void 眼底検査項目色付け設定(string pCheckupdate, string pFiled, GrapeCity.ActiveReports.SectionReportModel.TextBox fld)
        {

            // Does the same lookup as getJudgeVale but applies the colour itself, passing an empty
            // level when no judgement is found.
            System.Collections.Hashtable ht判定値取得_周囲膜下値 = null;
            string code = pFiled;

            string getJudgeKey = "";
            string judgeValue = "";

            if (code.Contains("眼底検査_キースワグナー分類"))
            {
                code = "眼底検査_キースワグナー分類";
            }
            else if (code.Contains("眼底検査_シェイエ分類Ｈ"))
            {
                code = "眼底検査_シェイエ分類Ｈ";
            }
            else if (code.Contains("眼底検査_シェイエ分類Ｓ"))
            {
                code = "眼底検査_シェイエ分類Ｓ";
            }

            //コードと列名が格納もしくは取得できる
            if (危険因子判定項目.危険因子項目判定(code))
            {
                getJudgeKey = 危険因子判定項目.危険因子判定列名(code);
            }


            ht判定値取得_周囲膜下値 = (Hashtable)経年データ.mdic_判定値取得[pCheckupdate];

            //項目名をもとに
            if (!string.IsNullOrEmpty(getJudgeKey) && ht判定値取得_周囲膜下値.ContainsKey(getJudgeKey))
            {
                judgeValue = ht判定値取得_周囲膜下値[getJudgeKey].ToString();
            }

            判定値色設定(fld, judgeValue);

        }


        private void 生理中設定(System.Collections.Hashtable pOneYear, string pField, GrapeCity.ActiveReports.SectionReportModel.TextBox fld)
        {
            //検査中データ判定
            string fieldtmp = pField;

            // The urine occult blood field name is mapped to the column name that 生理中判定 checks.
            if (pField.Equals("Fld_CU_尿潜血_"))
            {
                fieldtmp = "尿潜血";
            }

            if (生理中判定(pOneYear, fieldtmp))
            {
                // For example, "+" becomes "生 +" and is right-aligned. Only text longer than 4
                // characters after prefixing gets the 9pt font.
                fld.Text = "生 " + fld.Text;
                fld.Alignment = TextAlignment.Right;
                if (fld.Text.Length > 4)
                {
                    fld.Font = new Font("MS UI Gothic", 9);
                }

            }
        }

        private bool 生理中判定(System.Collections.Hashtable pOneYear, string 列名)
        {
            bool blnRetVal = false;

            // The && means the "生理中" entry is read only for 尿潜血. It is cast to string and must
            // equal "1" for the mark to be added.
            if (列名 == "尿潜血" && ((string)pOneYear["生理中"]).Equals("1"))
            {
                blnRetVal = true;
            }


            return blnRetVal;


        }





        #endregion

        protected override void Dispose(bool disposing)
        {
            // Adds nothing to the base disposal.
            base.Dispose(disposing);
        }
    }
}
