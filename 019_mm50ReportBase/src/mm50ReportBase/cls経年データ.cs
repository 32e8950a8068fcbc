/*
 * Gathers one person's checkups for a multi-year table. The constructor selects the rows whose
 * person-identifying columns match the target checkup and walks them newest first. It skips rows
 * with no date or with a date after the target, keeps only the first row for each date, and stops
 * once 年数 dates are held. Each kept row is stored as column name to string, together with its
 * fundus item values, and both dictionaries use the same date strings found in mc_健診日. That list
 * runs newest first unless the order is 年齢に対して降順, in which case it is reversed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using mm50simple;
using cls追加健診項目 = mm50ReportBase.mmPlugin帳票Base.cls追加健診項目;

namespace mm50ReportBase {
    /// <summary>
    /// 経年表に印字する一人分の健診データ：印字する健診の健診日から、年数回分をさかのぼる。
    /// </summary>
    public class cls経年データ {
        /// <summary>印字する健診の健診日（yyyy/MM/dd）。左の列から並べたとき右端に来るものが先頭。</summary>
        public List<string> mc_健診日 = new List<string>();

        /// <summary>健診日ごとの、その健診の帳票データ（列名→値の文字列）</summary>
        public Dictionary<string, Hashtable> mdic_判定値取得 = new Dictionary<string, Hashtable>();

        /// <summary>健診日ごとの、眼底検査項目の値（眼底検査項目の順）</summary>
        public Dictionary<string, ArrayList> mdic_眼底検査項目値 = new Dictionary<string, ArrayList>();

        /// <summary>眼底検査の欄に印字する項目（シェイエ分類Ｈ・Ｓ）</summary>
        public List<cls追加健診項目> 眼底検査項目 = new List<cls追加健診項目> {
            new cls追加健診項目("眼底検査_シェイエ分類Ｈ_テキスト", "H0"),
            new cls追加健診項目("眼底検査_シェイエ分類Ｓ_テキスト", "S0"),
        };

        /// <summary>メタボ判定・階層化の欄に印字する項目</summary>
        public List<cls追加健診項目> メタボ階層化項目 = new List<cls追加健診項目> {
            new cls追加健診項目("メタボ_判定結果", ""),
            new cls追加健診項目("階層化_結果", ""),
        };

        /// <summary>団体ごとの印字項目の設定（項目設定表示）で追加した項目</summary>
        public List<cls追加健診項目> 追加印字項目 = new List<cls追加健診項目>();

        /// <param name="団体ID">団体番号</param>
        /// <param name="検索対象">帳票のデータ（ビュー名）</param>
        /// <param name="本人">印字する健診の行</param>
        /// <param name="年数">さかのぼる健診の回数</param>
        /// <param name="並び順形式">年齢に対して昇順なら右端が最新</param>
        /// <param name="個人識別キー">同じ人とみなす列（mm40_団体.団体_個人識別キー）</param>
        public cls経年データ(string 団体ID, string 検索対象, DataRow 本人, int 年数, mmPlugin帳票Base.並び順形式_e 並び順形式, IEnumerable<string> 個人識別キー) {
            // The group's configured items replace the empty list set by the field initializer.
            追加印字項目 = get追加印字項目(団体ID);

            int 健診データ番号 = Convert.ToInt32(本人["健診_健診データ番号"]);
            DateTime 健診日 = Convert.ToDateTime(本人["実施年月日"]);
            // 同じ人の健診：個人識別キーの列が、印字する健診と同じ値の行
            string where = string.Join(" and ", 個人識別キー.Select(s => s.Trim()).Where(s => s.Length > 0).Select(s => string.Format(
                "[{0}] = (select mmk.[{0}] from [{1}] mmk where mmk.[健診_健診データ番号] = {2})", s, 検索対象, 健診データ番号)));
            // If there are no usable keys, only the target checkup itself is selected, so the
            // table has at most one column.
            if (where == "") {
                where = "[健診_健診データ番号] = " + 健診データ番号;
            }
            // Within a single date, the row with the higher checkup number comes first and is
            // kept; rows that follow with the same date are skipped below.
            DataTable dt = mm40Database.doSqlQuery(
                "select * from [" + 検索対象 + "] where " + where + " order by [実施年月日] desc, [健診_健診データ番号] desc");
            foreach (DataRow dr in dt.Rows) {
                // This stops once 年数 distinct dates are held; for example, with 年数 5 and eight
                // eligible rows, only the newest five are used.
                if (mc_健診日.Count >= 年数) {
                    break;
                }
                // Rows dated after the target are left out, so printing an older checkup does not
                // show results that came later.
                if (dr["実施年月日"] is DBNull || Convert.ToDateTime(dr["実施年月日"]) > 健診日) {
                    continue;
                }
                Hashtable oneYear = new Hashtable();
                foreach (DataColumn col in dt.Columns) {
                    oneYear[col.ColumnName] = x文字列(dr[col]);
                }
                // The key is the yyyy/MM/dd text made by x文字列, so two checkups on the same day
                // count as duplicates.
                string key = oneYear["実施年月日"].ToString();
                if (mdic_判定値取得.ContainsKey(key)) {
                    continue;
                }
                mc_健診日.Add(key);
                mdic_判定値取得.Add(key, oneYear);
                ArrayList 眼底 = new ArrayList();
                foreach (cls追加健診項目 item in 眼底検査項目) {
                    // A column missing from the view gives "", so each list has exactly one entry
                    // per 眼底検査項目, in the same order.
                    眼底.Add(oneYear.ContainsKey(item.データ項目) ? oneYear[item.データ項目] : "");
                }
                mdic_眼底検査項目値.Add(key, 眼底);
            }
            // Reversing puts the oldest date first.
            if (並び順形式 == mmPlugin帳票Base.並び順形式_e.年齢に対して降順) {
                mc_健診日.Reverse();
            }
        }

        /// <summary>団体の印字項目の設定で追加した項目（mm40_帳票追加印字項目）</summary>
        public static List<cls追加健診項目> get追加印字項目(string 団体ID) {
            List<cls追加健診項目> r = new List<cls追加健診項目>();
            DataTable dt = mm40Database.doSqlQuery(
                "select [データ項目], [基準値テキスト] from [mm40_帳票追加印字項目] where [団体番号] = " + Convert.ToInt32(団体ID) + " order by [順番]");
            foreach (DataRow dr in dt.Rows) {
                r.Add(new cls追加健診項目(dr["データ項目"].sqlCString(), dr["基準値テキスト"].sqlCString()));
            }
            return r;
        }

        /// <summary>
        /// DateTime values become yyyy/MM/dd, which is the form the date keys and mc_健診日 use; all
        /// other values go through mmReportLib.sqlCstr.
        /// </summary>
        private static string x文字列(object v) {
            if (v is DateTime) {
                return ((DateTime)v).ToString("yyyy/MM/dd");
            }
            return mmReportLib.sqlCstr(v);
        }
    }
}
