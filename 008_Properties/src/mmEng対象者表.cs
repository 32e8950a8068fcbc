/*
 * Builds and runs the SQL behind a diabetic nephropathy target table for one insurer and checkup
 * year. mmGetSql must come first: it records the year, recreates a per-year view that links KDB
 * disease records to checkup results and classifies each person, and returns a summary query
 * grouped by treatment status. mmGetSqlAtCell, mmGetSqlForCount and mmGetCount then reuse that
 * view through the stored year to produce drill-down conditions or headline counts. The boolean
 * properties, set beforehand, decide which checkup values count as diabetes level and whether type
 * 1 cases are excluded.
 */
namespace kdbPlg対象者表
{
    using mm50simple;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    internal class mmEng対象者表
    {
        internal mm団体 mmActive団体;
        private int mmYear;
        /// <summary>
        /// Rows come from the disease view for the year, or with no year. A checkup row joins only
        /// when birth date, sex, kana name without half-width spaces, and card number right-aligned
        /// on 20 full-width zeros all match, for the same year and first checkup only. 健診_分類 is 0
        /// without a checkup and 10 when the diabetes-level test fails. Otherwise it is 4 for eGFR
        /// under 30, then 3, 2 or 1 by urine protein, and 9 if none apply. 疾病_有無 is 1 for current
        /// diabetes, 2 for last year only, else 0.
        /// </summary>
        private string sqlViewA = "\r\ncreate view\r\n[{view_糖尿病性腎症重症化予防プログラム}]\r\nas\r\nselect\r\n\t kdbdd.[番号],\r\n\t kdbDD.[年度] [疾病_年度],\r\n\t kdbDD.[糖尿病],\r\n\t kdbDD.[１型糖尿病],\r\n\t [kdbDD].[被保険者証番号],\r\n\t [kdbDD].[生年月日],\r\n\t [kdbDD].[性別],\r\n\t [kdbDD].[氏名カナ],\r\n    --\r\n\tcase when [健診_健診データ番号] is not null then 1 else 0 end [健診_有無],\r\n    [mm].[健診_健診データ番号],\r\n    mm.[年度] as [健診_年度],\r\n--    [mm].[空腹時血糖],\r\n--    [mm].[随時血糖],\r\n--    [mm].[ＨｂＡ１ｃ_ＮＧＳＰ],\r\n--    [mm].[服薬２_血糖],\t\r\n--    mm.[尿蛋白],\r\n--\tmm.[腎機能_ｅＧＦＲ],\r\n    --\r\n    case\r\n\t\twhen [健診_健診データ番号] is null then 0\r\n\t\twhen {sql糖尿病レベル} then\r\n\t\t\tcase\r\n\t\t        when [腎機能_ｅＧＦＲ] < 30 then 4\r\n\t\t\t\twhen [尿蛋白] >= 3 then 3\r\n\t\t\t\twhen [尿蛋白] = 2 then 2\r\n\t\t\t\twhen [尿蛋白] = 1 then 1\r\n\t\t\t\telse 9\r\n\t\t\tend\t\t\t\t\r\n\t\telse 10  -- 糖尿病レベル非該当\r\n    end [健診_分類],\r\n    --\r\n\tcase\r\n\t\twhen [糖尿病] is not null then 1  -- 通院\r\n    --    when [糖尿病] is null and (select max([糖尿病]) from [{table_被保険者管理台帳_疾病_v}]  where [番号] = kdbDD.[番号] and [年度] < kdbDD.[年度]) is not null then 2 -- 中断\r\n\t    when [疾病_糖尿病_昨年度] is not null then 2 \r\n\t    else 0 -- 未受診\r\n    end [疾病_有無],\r\n\t999  [SYS_dummy]\r\nfrom [{table_被保険者管理台帳_疾病_v}] kdbDD\r\nleft join {table_共通} [mm] \r\non\r\n\t[kdbDD].[生年月日] = [mm].[個人_生年月日]\r\n\tand\r\n\t[kdbDD].[性別] = [mm].[個人_性別]\r\n\tand\r\n\treplace([kdbDD].[氏名カナ], ' ', '') = replace([mm].[個人_名前カナ], ' ', '')\r\n\tand\r\n\tright('００００００００００００００００００００' + isnull([kdbDD].[被保険者証番号],''), 20) = right('００００００００００００００００００００' + isnull([mm].[個人_被保険者証等番号],''), 20) \r\n\tand\r\n\t[mm].[年度] = {yy}\r\n\tand\r\n\t[mm].[健診回数] = 1\r\nwhere\r\n    (kdbDD.[年度] = {yy} or kdbDD.[年度] is null)\r\n";
        /// <summary>
        /// The title CTE keeps three rows even when a status has no people, with null counts from
        /// the left join. The ordering puts ids 1 and 2 first and 0 last, which is the row order
        /// mmGetSqlAtCell expects.
        /// </summary>
        private string sql対象者表A = "\r\nwith\r\nmmタイトル列 as\r\n(\r\n    select 1 [id], '通院中' [title]\r\n    union\r\n    select 2 [id], '中断' [title]\r\n    union\r\n    select 0 [id], '治療歴なし' [title]\r\n),\r\nmm健診一覧_分類付き as \r\n(\r\n    select\r\n        [健診_分類],\r\n        [疾病_有無],\r\n\t    999 [SYS_dummy]\r\n    from \r\n        [{view_糖尿病性腎症重症化予防プログラム}]\r\n    where\r\n        {sql絞込み}\r\n),\r\nmm集計表 as\r\n(\r\nSELECT \r\n\t[疾病_有無] [SYS_ID],\r\n\tcount(*) [c],\r\n\tcount(case when [健診_分類] = 1 then 1 end) [Ⅰ期],\r\n\tcount(case when [健診_分類] = 2 then 1 end) [Ⅱ期],\r\n\tcount(case when [健診_分類] = 3 then 1 end) [Ⅲ期],\r\n\tcount(case when [健診_分類] = 4 then 1 end) [Ⅳ期],\r\n\tcount(case when [健診_分類] = 9 then 1 end) [判定不能],\r\n\tcount(case when [健診_分類] = 10 then 1 end) [糖尿病レベル非該当],\r\n\tcount(case when [健診_分類] = 0 then 1 end) [健診未受診]\r\n  FROM \r\n    mm健診一覧_分類付き\r\n  group by\r\n   [疾病_有無]\r\n)  \r\nselect\r\n    t0.[title],\r\n    t1.*\r\nfrom [mmタイトル列] t0\r\nleft join [mm集計表] t1 on t0.[id] = t1.[SYS_ID]\r\norder by \r\n\tcase t0.[id]\r\n\t\twhen 0 then 99\r\n\t\telse id\r\n\tend\r\n";
        /// <summary>
        /// Entry order sets the column order of the count query in mmGetCount, which reads each
        /// column back by its title.
        /// </summary>
        private Dictionary<mmCount_e, mmCountInfo> diCountInfo = new Dictionary<mmCount_e, mmCountInfo>()
        {
            { mmCount_e.mm検査Ⅰ期, new mmCountInfo() { ty = mmCount_e.mm検査Ⅰ期, title = "検査Ⅰ期", sql = "[健診_分類] = 1" } },
            { mmCount_e.mm検査Ⅱ期, new mmCountInfo() { ty = mmCount_e.mm検査Ⅱ期, title = "検査Ⅱ期", sql = "[健診_分類] = 2" } },
            { mmCount_e.mm治療中, new mmCountInfo() { ty = mmCount_e.mm未治療, title = "治療中", sql = "[疾病_有無] = 1 and [健診_分類] between 1 and 10" } },
            { mmCount_e.mm中断者, new mmCountInfo() { ty = mmCount_e.mm中断者, title = "中断者", sql = "[疾病_有無] = 2 and [健診_分類] between 1 and 10" } },
            { mmCount_e.mm未治療, new mmCountInfo() { ty = mmCount_e.mm未治療, title = "未治療", sql = "[疾病_有無] = 0 and [健診_分類] between 1 and 9" } }
        };

        /// <summary>
        /// Becomes a "[１型糖尿病] is null" filter applied to the summary, the drill-downs and the
        /// counts.
        /// </summary>
        internal bool mmⅠ型糖尿病を除く { get; set; }

        /// <summary>
        /// Each of these flags adds one threshold to the diabetes-level test. They are read only
        /// when mmGetSql builds the view, so changing them has no effect until mmGetSql runs again.
        /// </summary>
        internal bool mm糖尿病レベル_空腹時血糖 { get; set; }

        internal bool mm糖尿病レベル_随時血糖 { get; set; }

        internal bool mm糖尿病レベル_服薬中 { get; set; }

        internal bool mm糖尿病レベル_HbA1c_65 { get; set; }

        internal bool mm糖尿病レベル_HbA1c_70 { get; set; }

        internal mmEng対象者表()
        {
        }

        /// <summary>
        /// Must run after mmActive団体 is set. It throws when the insurer's disease view table is
        /// absent, so later SQL never targets a missing source.
        /// </summary>
        internal void doInit()
        {
            string tbl = zzzUtils.table被保険者管理台帳_疾病_v(this.mmActive団体.保険者番号);
            if (!mm40Database.ExistTable(tbl))
            {
                throw new ApplicationException(string.Format("疾病一覧データのテーブル「{0}」が見つかりません。", tbl));
            }
        }

        internal string mmGetSql(int mm健診年度)
        {
            // Stored so that mmGetSqls and mmGetCount address the same per-year view.
            this.mmYear = mm健診年度;
            string v = table_重症化予防プログラム対象者_v(mmActive団体.保険者番号, this.mmYear);
            // The view name is fixed per insurer and year, so an existing view is dropped and then
            // recreated with the current flags.
            if (mm40Database.ExistTable(v))
            {
                mm40Database.doSqlExec("drop view " + v);
            }
            List<string> list = new List<string>();
            string t1 = "";
            string t2 = "";
            // With no flag set the test stays "1=0", so everyone with a checkup falls into 健診_分類
            // 10. With fasting glucose and HbA1c 6.5 set, it becomes "([空腹時血糖] >= 126 or
            // [ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5)".
            string sql_糖尿病レベル = "1=0";
            if (this.mm糖尿病レベル_空腹時血糖)
            {
                list.Add("[空腹時血糖] >= 126");
            }
            if (this.mm糖尿病レベル_随時血糖)
            {
                list.Add("[随時血糖] >= 200");
            }
            if (this.mm糖尿病レベル_HbA1c_65)
            {
                list.Add("[ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5");
            }
            if (this.mm糖尿病レベル_HbA1c_70)
            {
                list.Add("[ＨｂＡ１ｃ_ＮＧＳＰ] >= 7.0");
            }
            if (this.mm糖尿病レベル_服薬中)
            {
                list.Add("[服薬２_血糖] = 1");
            }
            if (list.Count > 0)
            {
                sql_糖尿病レベル = "(" + string.Join(" or ", list.ToArray()) + ")";
            }
            // The view is created here as a side effect; the caller only receives the summary text
            // t2.
            t1 = this.sqlViewA.Replace("{table_共通}", this.mmActive団体.Tables.sql共通)
                               .Replace("{table_被保険者管理台帳}", zzzUtils.table被保険者管理台帳(mmActive団体.保険者番号))
                               .Replace("{table_疾病管理一覧}", zzzUtils.table疾病管理一覧(mmActive団体.保険者番号))
                               .Replace("{table_被保険者管理台帳_疾病_v}", zzzUtils.table被保険者管理台帳_疾病_v(mmActive団体.保険者番号))
                               .Replace("{yy}", mm健診年度.ToString())
                               .Replace("{sql糖尿病レベル}", sql_糖尿病レベル)
                               .Replace("{view_糖尿病性腎症重症化予防プログラム}", v);
            mm40Database.doSqlExec(t1);
            t2 = this.sql対象者表A.Replace("{table_共通}", this.mmActive団体.Tables.sql共通)
                                  .Replace("{保険者番号}", this.mmActive団体.保険者番号)
                                  .Replace("{健診年度}", mm健診年度.ToString())
                                  .Replace("{sql絞込み}", getSql絞り込み())
                                  .Replace("{sql健診分類}", getSql健診分類())
                                  .Replace("{view_糖尿病性腎症重症化予防プログラム}", v);
            return t2;
        }

        /// <summary>
        /// row follows the summary order: 0 treated, 1 interrupted, 2 no history. Columns 3 to 8
        /// filter on checkup class and are returned as the checkup-side condition, keyed by checkup
        /// record number. All other columns are returned as the KDB-side condition, keyed by person
        /// number; this includes column 9 for people with no checkup, who have no checkup record.
        /// For example, row 1 and column 5 give the checkup condition "[疾病_有無] = 2 and [健診_分類] =
        /// 3".
        /// </summary>
        internal mmListSql mmGetSqlAtCell(int row, int column)
        {
            string[] tsql = new string[] { "[疾病_有無] = 1", "[疾病_有無] = 2", "[疾病_有無] = 0" };
            string[] ssql = new string[] { "1=1", "1=1", "1=1", "[健診_分類] = 1", "[健診_分類] = 2", "[健診_分類] = 3", "[健診_分類] = 4", "[健診_分類] = 9", "[健診_分類] = 10", "[健診_分類] = 0" };
            string v1, v2;
            if ((column >= 3) && (column < 9))
            {
                v2 = string.Format("{0} and {1}", tsql[row], ssql[column]);
                v1 = "";
            }
            else
            {
                v2 = "";
                v1 = string.Format("{0} and {1}", tsql[row], ssql[column]);
            }
            return this.mmGetSqls(v1, v2);
        }

        /// <summary>
        /// Returns "1=1" when no filter applies, so callers can always join it with "and".
        /// </summary>
        private string getSql絞り込み()
        {
            string sql = "1=1";
            List<string> list = new List<string>();
            if (this.mmⅠ型糖尿病を除く)
            {
                list.Add("[１型糖尿病] is null");
            }
            if (list.Count > 0)
            {
                sql = string.Join(" and ", list.ToArray());
            }
            return sql;
        }

        /// <summary>
        /// Returns the column reference unchanged, so the replacements in callers currently leave
        /// the condition text as it is.
        /// </summary>
        private string getSql健診分類()
        {
            string t2 = "[健診_分類]";
            return t2;
        }

        /// <summary>
        /// Count conditions refer to checkup class, so they are returned only as the checkup-side
        /// condition.
        /// </summary>
        internal mmListSql mmGetSqlForCount(mmCountInfo ct)
        {
            return this.mmGetSqls("", ct.sql);
        }

        /// <summary>
        /// Either argument may be empty, and then the matching output field stays "". Each
        /// non-empty condition becomes an "in" subquery on the view for the stored year, with the
        /// type 1 filter prepended, so this relies on mmGetSql having built that view.
        /// </summary>
        internal mmListSql mmGetSqls(string kdbSqlWhere, string mmSqlWhere)
        {
            string t1 = table_重症化予防プログラム対象者_v(mmActive団体.保険者番号, this.mmYear);
            string sqlKDB条件 = "";
            string sqlMM条件 = "";
            if (mmSqlWhere != "")
            {
                sqlMM条件 = string.Format("[健診_健診データ番号] in ( select [健診_健診データ番号] from [{0}] as v where {1})", t1, this.getSqlCount条件(mmSqlWhere));
            }
            if (kdbSqlWhere != "")
            {
                sqlKDB条件 = string.Format("[番号] in ( select [番号] from [{0}] as v where {1})", t1, this.getSqlCount条件(kdbSqlWhere));
            }
            return new mmListSql() { mmSql = sqlMM条件, kdbSql = sqlKDB条件 };
        }

        private string getSqlCount条件(string sqlWhere)
        {
            string sql条件 = string.Format("{0} and {1}", getSql絞り込み(), sqlWhere.Replace("[健診_分類]", getSql健診分類()));
            return sql条件;
        }

        /// <summary>
        /// The query aggregates without group by, so the result has exactly one row even when the
        /// view is empty. Each dictionary entry adds a column such as "count(case when [健診_分類] = 1
        /// then 1 end) [検査Ⅰ期]". The counts are paired with the same conditions for later drill-down
        /// through mmGetSqlForCount.
        /// </summary>
        internal mmCount mmGetCount()
        {
            string v = table_重症化予防プログラム対象者_v(mmActive団体.保険者番号, this.mmYear);
            string sql = @"
select
    {sqlCount},
    0 
from [{table}] as v
where {sql絞り込み}";
            string sqlCount = string.Join(",", (from ci in this.diCountInfo.Values
                                                select string.Format("count(case when {0} then 1 end) [{1}]", ci.sql, ci.title)).ToArray());
            sql = sql.Replace("{table}", v).Replace("{sql絞り込み}", this.getSql絞り込み()).Replace("{sqlCount}", sqlCount).Replace("[健診_分類]", getSql健診分類());
            DataTable dt = mm40Database.doSqlQuery(sql);
            mmCount m = new mmCount()
            {
                m検査Ⅰ期 = new mmCountInfo() { count = mm40Database.sqlCInt(dt.Rows[0]["検査Ⅰ期"]), sql = this.diCountInfo[mmCount_e.mm検査Ⅰ期].sql },
                m検査Ⅱ期 = new mmCountInfo() { count = mm40Database.sqlCInt(dt.Rows[0]["検査Ⅱ期"]), sql = this.diCountInfo[mmCount_e.mm検査Ⅱ期].sql },
                中断者 = new mmCountInfo() { count = mm40Database.sqlCInt(dt.Rows[0]["中断者"]), sql = this.diCountInfo[mmCount_e.mm中断者].sql },
                未治療 = new mmCountInfo() { count = mm40Database.sqlCInt(dt.Rows[0]["未治療"]), sql = this.diCountInfo[mmCount_e.mm未治療].sql },
                治療中 = new mmCountInfo() { count = mm40Database.sqlCInt(dt.Rows[0]["治療中"]), sql = this.diCountInfo[mmCount_e.mm治療中].sql }
            };
            return m;
        }

        /// <summary>
        /// There is one view per insurer and year, so builds for different years do not overwrite
        /// each other.
        /// </summary>
        private string table_重症化予防プログラム対象者_v(string mm保険者番号, int yy)
        {
            string t = string.Format("kdb_{0}_糖尿病性腎症重症化予防プログラム_{1}_v", mm保険者番号, yy);
            return t;
        }

        internal enum mmCount_e
        {
            mm中断者,
            mm検査Ⅰ期,
            mm検査Ⅱ期,
            mm治療中,
            mm未治療
        }

        internal class mmCount
        {
            internal mmCountInfo m検査Ⅰ期;
            internal mmCountInfo m検査Ⅱ期;
            internal mmCountInfo 中断者;
            internal mmCountInfo 未治療;
            internal mmCountInfo 治療中;
        }

        /// <summary>
        /// count holds a result only in objects made by mmGetCount; the dictionary entries leave it
        /// 0.
        /// </summary>
        internal class mmCountInfo
        {
            internal mmCount_e ty;
            internal string title;
            internal int count;
            internal string sql;
        }

        /// <summary>
        /// Either field may be "" when no condition applies to that side.
        /// </summary>
        internal class mmListSql
        {
            internal string kdbSql;
            internal string mmSql;
        }
    }
}
