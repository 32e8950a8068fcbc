using System.Text.RegularExpressions;
using mm50simple;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 検索条件の SQL の道具
    /// </summary>
    public static class mm検索条件Utils
    {
        /// <summary>
        /// 検索条件の式の団体ごとの部分を、団体の名前に置き換える
        /// %table_共通%, %table_健診%, %table_判定結果%: テーブル・ビュー
        /// %on_個人識別(a,b)%: 別名 a と b の行が同じ人である条件
        /// </summary>
        public static string sqlReplace(string sql, mm団体 dn)
        {
            sql = sql.Replace("%table_共通%", "[" + dn.Tables.sql共通 + "]")
                .Replace("%table_健診%", "[" + dn.Tables.sql健診データ + "]")
                .Replace("%table_判定結果%", "[" + dn.Tables.sql判定結果 + "]");
            return Regex.Replace(sql, @"%on_個人識別\((\w+),(\w+)\)%",
                m => "(" + mm個人識別.sqlOn個人識別キー(dn, m.Groups[1].Value, m.Groups[2].Value) + ")");
        }
    }
}
