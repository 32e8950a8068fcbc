/*
 * Extension methods derive guidance table names from mm団体's table set. doUpdate昨年度実施 copies each
 * checkup's previous-year guidance stage code into the current judgement results by joining the
 * previous-year view to the guidance link table.
 */
namespace mm50PlgHgFKAC165
{
    using mm50simple;

    static class mmHgUtil
    {
        internal static string sql保健指導一覧(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導;
            // Keeps the first ten characters of the guidance table name and appends a fixed
            // suffix.
            return sql.Substring(0, 10) + "保健指導一覧_v";
        }

        internal static string sql保健指導目標(this mm団体.mmTables保健指導 tbl)
        {
            string sql = tbl.sql保健指導明細;
            return sql.Replace("明細", "目標");
        }

        internal static string sql実施者(this mm団体.mmTables保健指導 tbl)
        {
            return "mm40_optHg_実施者";
        }

        #region 昨年度実施

        /// <summary>
        /// 昨年度実施を更新
        /// </summary>
        /// <param name="dn"></param>
        internal static void doUpdate昨年度実施(mm団体 dn)
        {

            // Because of the left outer join, a checkup whose previous-year record has no guidance
            // row gets NULL as its previous-year code.
            string sql = @"
with 
mm昨年度実施一覧 as 
(
    select
        yy.[今年度_健診データ番号] as [健診データ番号],
        rn.[保健指導_実施時点コード]
    from 
        {table_前年度} yy
    left outer join
        {table_連携} [rn]
    on
        yy.[昨年度_健診データ番号] = rn.[保健指導_健診データ番号]
)
UPDATE
    {table_判定} 
SET
    [昨年度_保健指導_実施時点コード] = py.[保健指導_実施時点コード] 
from 
    [mm昨年度実施一覧] py 
where 
    [判定結果_健診データ番号] = py.[健診データ番号] 
";
            // The view name embeds the group id padded to three digits, so id 7 gives
            // mm50_d007_前年度_v.
            string table前年度 = "mm50_d" + string.Format("{0:000}", dn.id) + "_前年度_v";

            sql = sql.Replace("{table_判定}", dn.Tables.sql判定結果)
                .Replace("{table_連携}", dn.Tables.sql保健指導連携データ)
                .Replace("{table_前年度}", table前年度);

            mm40Database.doSqlQuery(sql);
        }
        #endregion 昨年度実施
    }
}
