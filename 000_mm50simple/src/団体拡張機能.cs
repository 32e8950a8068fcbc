/*
 * Adds an extension method on mm団体 that reports whether the group's results table holds any rows.
 */
using System.Data;

namespace mm50simple.拡張
{
    /// <summary>
    /// 団体についての問い合わせ
    /// </summary>
    public static class 団体拡張機能
    {
        /// <summary>団体の健診データの判定（危険因子判定）が行われているか：判定結果があるか</summary>
        public static bool is判定済み(this mm団体 dn)
        {
            // A missing results table counts as not judged, so the count query never runs against
            // a table that does not exist.
            if (!mm40Database.ExistTable(dn.Tables.sql判定結果))
            {
                return false;
            }
            DataTable dt = mm40Database.doSqlQuery("select count(*) from [" + dn.Tables.sql判定結果 + "]");
            return mm40Database.sqlCInt(dt.Rows[0][0]) > 0;
        }
    }
}
