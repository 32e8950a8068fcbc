/*
 * Builds SQL that lists each checked row together with the same person's records from the same
 * year and up to four earlier years, by filling placeholders in a fixed WITH template.
 */
using System;
using System.Linq;
using mm50simple;
using Norrevo.Multimarker.mmPlugins;
using System.Data;

namespace mm50PlgExcelWriter
{
    class mmEngSql
    {


        internal static string getSqlWith過去分(mm団体 dn, string sqlList, string sqlWith, DataView dv)
        {

            string sql = "";
            sql += "select 0 [no], 0 [id]";
            if (dv != null && dv.Count > 0)
            {
                var drs = dv.ToTable().Rows.Cast<DataRow>().Select(ro => mm40Database.sqlCString(ro["SYS_MM_ID"]));
                int nCnt = 0;
                // Each checked row becomes one select that carries its position as [no], so rows A
                // and B give "select 0 [no], A [id]" union "select 1 [no], B [id]". A null or
                // empty view keeps the single 0/0 row.
                sql = string.Join("\nunion\n", drs.Select(id => { return string.Format("select {0} [no], {1} [id]", nCnt++, id); }).ToArray());
            }

            string cols = "[個人_名前漢字], [腹囲], [危険因子_腹囲判定] as [SYS_腹囲]";

            // The year filter also drops outer-join rows with no match, because a null difference
            // is never between 0 and 4. A checked 年度 of 10 keeps 6 through 10.
            string sql2 = @"
with
{sqlWithBody},
mmChecked
as
(
{sqlChecked}
),
mm個人一覧 as
(
select ck.[no] as [SYS_個人識別番号],
    mm2.[健診_健診データ番号] as [SYS_健診データ番号],
    mm2.[年度] as [SYS_年度]
from
    [mmChecked] as ck
left outer join [{table_共通}] mm on mm.[健診_健診データ番号] = ck.[id]
left outer join [{table_共通}] mm2 on {sqlOn個人識別}
where (mm.[年度] - mm2.[年度]) between 0 and 4
)
{sqlSelectBody}
join [mm個人一覧] ps on ps.[SYS_健診データ番号] = mm.[健診_健診データ番号]
order by ps.[SYS_個人識別番号], ps.[SYS_年度] desc
";
            sql2 = sql2.Replace("{table_共通}", dn.Tables.sql共通)
                .Replace("{sqlOn個人識別}", mm個人識別.sqlOn個人識別キー(dn, "mm", "mm2"))
                .Replace("{cols}", cols).Replace("{sqlChecked}", sql).Replace("{sqlSelectBody}", sqlList)
                .Replace("{sqlWithBody}", sqlWith);

            return sql2;
        }

    }
}
