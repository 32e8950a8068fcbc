/*
 * Builds SQL fragments from a group's 団体_個人識別キー, a +-separated list of column names: a column
 * list, a join condition, and a filter that matches one record's values.
 */
using System.Linq;

namespace mm50simple
{
    /// <summary>
    /// 個人識別（同じ人とみなす列：mm40_団体.団体_個人識別キー を + で区切ったもの）
    /// </summary>
    public static class mm個人識別
    {
        /// <summary>
        /// Reads the key and splits it on +, so "A + B" gives ["A", "B"]. Blank parts are dropped,
        /// so an empty key gives no columns and every fragment below becomes an empty string. A
        /// group with no master row makes Rows[0] throw.
        /// </summary>
        private static string[] x列(mm団体 dn)
        {
            string key = mm40Database.doSqlQuery("select [団体_個人識別キー] from [mm40_団体] where [団体番号] = " + dn.id).Rows[0][0].sqlCString();
            return key.Split('+').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        private static string x別名(string alias)
        {
            return string.IsNullOrEmpty(alias) ? "" : alias + ".";
        }

        /// <summary>個人識別の列をカンマ区切りで</summary>
        public static string sql列名(mm団体 dn, string alias)
        {
            // With alias "a" and columns A and B this returns "a.[A], a.[B]". An empty alias
            // leaves the columns unqualified.
            return string.Join(", ", x列(dn).Select(c => x別名(alias) + "[" + c + "]"));
        }

        /// <summary>alias1 と alias2 を個人識別の列で結ぶ条件</summary>
        public static string sqlOn個人識別キー(mm団体 dn, string alias1, string alias2)
        {
            return string.Join(" and ", x列(dn).Select(c => string.Format("{0}[{2}] = {1}[{2}]", x別名(alias1), x別名(alias2), c)));
        }

        /// <summary>健診データ番号の人と同じ人の行をすべて選ぶ条件（共通ビューの列）</summary>
        public static string sqlWhere個人識別(mm団体 dn, int 健診データ番号)
        {
            // Each column is compared with the same column of the common-view row whose 健診_健診データ番号
            // matches.
            return string.Join(" and ", x列(dn).Select(c => string.Format(
                "[{0}] = (select mmk.[{0}] from [{1}] mmk where mmk.[健診_健診データ番号] = {2})", c, dn.Tables.sql共通, 健診データ番号)));
        }
    }
}
