/*
 * Builds a one-line caption for one checkup record. It looks up the name (kanji, else kana), sex,
 * age at fiscal-year end and birth date by record number, then formats them with the Japanese era
 * calendar.
 */
using Norrevo.Multimarker.mm50Plugins;
using Norrevo.Multimarker.mm50Colums;
using mm50toolbox;

using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;

using mm50PlgExcelWriter;

namespace mm50SimpleList
{
    class utils
    {
        internal static string get氏名欄テキスト(mm50simple.mm団体 dn, int mm健診ID)
        {
            string sql = @"
                select
                isnull(mm.個人_名前漢字, mm.個人_名前カナ) as [名前],
                case mm.個人_性別 when 1 then '男' when 2 then '女' end as [性別],
                個人_年度末年齢, 
                [個人_生年月日] 
                from 
                 {table健診} mm 
                where  [健診_健診データ番号] = {ID}
            ";

            sql = sql.Replace("{table健診}", dn.Tables.sql健診データ)
                        .Replace("{table保健指導}", dn.Tables保健指導.sql保健指導)
                        .Replace("{ID}", mm健診ID.ToString());

            var dt =
                mm50simple.mm40Database.doSqlQuery(sql);

            if (dt.Rows.Count == 0)
            {
                // No matching record yields an empty caption rather than an error.
                return "";
            }

            DataRow dr = dt.Rows[0];

            // 和暦を出力させるようにしている
            System.Globalization.CultureInfo ci =
                System.Globalization.CultureInfo.CreateSpecificCulture("ja-JP");
            // With JapaneseCalendar set, "g" prints the era name and "yy" the year within that
            // era, e.g. "名前（男）45歳 <era>yy/MM/dd生".
            ci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

            string str = string.Format(ci, "{0}（{1}）{2}歳 {3:gyy/MM/dd}生",
                       dr["名前"], dr["性別"], dr["個人_年度末年齢"], dr["個人_生年月日"]);

            return str;
        }





    }


}
