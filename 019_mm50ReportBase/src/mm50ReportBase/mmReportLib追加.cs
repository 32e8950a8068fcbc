/*
 * Helpers for report plugins: numeric checks and rounding, fundus code mapping, Japanese-era
 * dates, and loading the view rows to print, optionally cut to a 1-based row range.
 */
using System;
using System.Data;
using System.Globalization;
using mm50simple;

namespace mm50ReportBase {
    public static partial class mmReportLib {
        public static bool IsNumeric(string s) {
            double d;
            // Invariant float parsing: sign, decimal point and exponent pass, so "1e3" is numeric,
            // but "1,000" is not.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// 眼底検査（シェイエ分類）のコードを印字する値に変換する。コード1～5が0～4。
        /// </summary>
        public static string 眼底変換(string code) {
            // Matches the trimmed code; other values such as "6" come back untrimmed, and a null
            // code throws.
            switch (code.Trim()) {
                case "1": return "0";
                case "2": return "1";
                case "3": return "2";
                case "4": return "3";
                case "5": return "4";
                default: return code;
            }
        }

        /// <summary>
        /// 数値を小数 桁 桁に四捨五入する。数値でなければそのまま。
        /// </summary>
        public static string 変換45(string 値, int 桁) {
            decimal d;
            if (!decimal.TryParse(値, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
                return 値;
            }
            // Rounds half away from zero, then pads: "2.345" with 2 gives "2.35" and "2.5" gives
            // "2.50"; a digit count outside 0 to 28 makes Math.Round throw.
            return Math.Round(d, 桁, MidpointRounding.AwayFromZero).ToString("F" + 桁, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// データベースの値を文字列に（NULLは空文字）
        /// </summary>
        public static string sqlCstr(object v) {
            return mm40Database.sqlCString(v);
        }

        /// <summary>
        /// 西暦を指定した書式の和暦に変換する。（例 "gyy.M.d"）
        /// </summary>
        public static string get和暦h(string pDate, string format) {
            CultureInfo culture_jc = new CultureInfo("ja-JP");
            // The new culture is writable, so the era calendar can be set on it; parsing below
            // still uses the machine's current culture.
            culture_jc.DateTimeFormat.Calendar = new JapaneseCalendar();
            DateTime dt;
            if (DateTime.TryParse(pDate, out dt)) {
                return dt.ToString(format, culture_jc);
            }
            return pDate;
        }

        /// <summary>
        /// 帳票に印刷する健診データ（1行が1回の健診）。
        /// 印刷対象 1:出力開始行の1行だけ、2:出力開始行から出力終了行まで、それ以外:すべて（行は1から数える）
        /// </summary>
        public static DataTable get印刷対象データ(string 検索対象, string 検索条件, string 検索結果並び順, string 印刷対象, string 出力開始行, string 出力終了行) {
            string sql = "select * from [" + 検索対象 + "]";
            if (!string.IsNullOrEmpty(検索条件)) {
                sql += " where " + 検索条件;
            }
            sql += " order by " + (string.IsNullOrEmpty(検索結果並び順) ? "[健診_健診データ番号]" : 検索結果並び順);
            DataTable dt = mm40Database.doSqlQuery(sql);

            int 開始 = 1;
            int 終了 = dt.Rows.Count;
            if (印刷対象 == "1") {
                開始 = mm40Database.sqlCInt(出力開始行);
                終了 = 開始;
            } else if (印刷対象 == "2") {
                開始 = mm40Database.sqlCInt(出力開始行);
                終了 = mm40Database.sqlCInt(出力終了行);
            }
            DataTable r = dt.Clone();
            // Clamps to the rows found: 印刷対象 "2" with rows 3 to 9 over 5 rows copies rows 3 to 5,
            // and a start after the end copies nothing.
            for (int i = Math.Max(開始, 1); i <= Math.Min(終了, dt.Rows.Count); i++) {
                r.ImportRow(dt.Rows[i - 1]);
            }
            return r;
        }
    }
}
