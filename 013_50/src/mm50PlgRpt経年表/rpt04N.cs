/*
 * Marks urine occult blood cells on a SectionReport when the 生理中 flag is set. 生理中設定 and
 * 追加印字項目生理中設定 both map a field name to the key "尿潜血" and ask 生理中判定. When it returns true, the cell
 * text gets the prefix "生 ", is right-aligned and, if longer than four characters, drops to a
 * 9-point font. The first method is handed the year's Hashtable; the second looks it up by checkup
 * date in 経年データ.mdic_判定値取得.
 */
using System;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using System.Collections;
using mm60report列名選択;

namespace mm50PlgRpt経年表
{
    /// <summary>
    /// rpt04N の概要の説明です。
    /// </summary>
    public partial class rpt04N : GrapeCity.ActiveReports.SectionReport
    {
        #region 生理中設定
        /// <summary>
        /// 生理中設定
        /// </summary>
        /// <param name="pOneYear">個人年度の判定値</param>
        /// <param name="pField">列名</param>(ReportBaseで定義した列名)
        /// <param name="fld">TextBox型</param>印字するTextBox
        void 生理中設定(Hashtable pOneYear, string pField, TextBox fld)
        {
            string r_keyNm = pField;
            // Only the exact name "Fld_CU_尿潜血_" is mapped here; any other field name is passed on
            // unchanged and never matches.
            if (pField.Equals("Fld_CU_尿潜血_"))
            {
                r_keyNm = "尿潜血";
            }
            if (生理中判定(pOneYear, r_keyNm))
            {
                fld.Text = "生 " + fld.Text;
                fld.Alignment = GrapeCity.ActiveReports.Document.Section.TextAlignment.Right;
                // For example, "生 " plus "2+" gives "生 2+", which is four characters and keeps its
                // font; "生 (+)" is five and gets 9 point.
                if (fld.Text.Length > 4)
                    fld.Font = new System.Drawing.Font("MS UI Gothic", 9);
            }
        }
        bool 生理中判定(System.Collections.Hashtable pOneYear, string 列名)
        {
            bool r_exist = false;

            // Because of the short-circuit, "生理中" is read only for 尿潜血, and it must then be
            // present as a string.
            if ((列名 == "尿潜血") 
                && ((string)pOneYear["生理中"]).Equals("1"))
            {
                r_exist = true;
            }
            return r_exist;
        }
        void 追加印字項目生理中設定(string pCheckupdate, string pFiled, TextBox fld)
        {
             Hashtable r_判定値 = null;
            string r_filed = pFiled;
            // Contains maps any field name holding 尿潜血 onto the key.
            if (r_filed.Contains("尿潜血")) { r_filed = "尿潜血"; }
            // pCheckupdate must be a key whose value is a Hashtable.
            r_判定値 = (Hashtable)(経年データ.mdic_判定値取得[pCheckupdate]);
            if (生理中判定(r_判定値, r_filed))
            {
                fld.Text = "生 " + fld.Text;
                fld.Alignment = GrapeCity.ActiveReports.Document.Section.TextAlignment.Right;
                if (fld.Text.Length > 4)
                    fld.Font = new System.Drawing.Font("MS UI Gothic", 9);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
