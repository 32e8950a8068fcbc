/*
 * Formatting helpers: chg和暦 converts a date string to a Japanese-era date, and cvtHbA1cJDSToNGSP
 * converts a JDS HbA1c value to NGSP. Each returns its input unchanged when it cannot be parsed.
 */
using System;

namespace mm50ReportBase {
    public static partial class mmReportLib {
        // 西暦を和暦に変換する。
        public static string chg和暦(string pDate) {
            System.Globalization.CultureInfo culture_jc = new System.Globalization.CultureInfo("ja-JP");
            // 和暦(年号－年)
            System.Globalization.JapaneseCalendar cal = new System.Globalization.JapaneseCalendar();
            // With JapaneseCalendar set, "gg" prints the era name and "yy" the year within that
            // era.
            culture_jc.DateTimeFormat.Calendar = cal;

            DateTime dt;
            string wk = pDate;
            // 日付として認識できる文字列だったら変換する
            if (DateTime.TryParse(pDate, out dt)) {
                // 和暦(ggyy年MM月dd日)フォーマット
                wk = dt.ToString("ggyy年MM月dd日", culture_jc);
            }
            return wk;
        }

        /// <summary>
        /// ＪＤＳ値をＮＧＳＰ値に置き換える
        /// (+0.4)した値を小数１桁に丸める
        /// </summary>
        /// <param name="s">ＪＤＳ値</param>
        /// <returns>ＮＧＳＰ値</returns>
        public static string cvtHbA1cJDSToNGSP(string s) {
            Double ngsp;
            if (Double.TryParse(s, out ngsp)) {
                // For example, "5.8" becomes 6.2, printed as "6.2".
                s = (ngsp + 0.4).ToString("0.0");
            }
            return s;
        }
    }
}
