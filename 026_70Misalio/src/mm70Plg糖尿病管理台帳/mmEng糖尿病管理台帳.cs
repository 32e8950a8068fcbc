/*
 * Builds the SQL for a ledger with one row per person who has first-visit check-ups in a window of
 * years ending at a given year. Personal fields come from the newest year that has them, and each
 * year gets its own columns for medication, HbA1c, weight, BMI, blood pressure, eGFR, urine
 * protein and their risk judgements. The caller sets mmActive団体 and the condition and district
 * fields, then calls mmGetSql. mmGetSql stores the window length in nYears, which the private
 * column helpers read while the template's placeholders are replaced.
 */
using mm50toolbox;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace mm70Plg糖尿病管理台帳 {
    internal class mmEng糖尿病管理台帳 {
        internal mm50simple.mm団体 mmActive団体;
        /// <summary>
        /// Extra WHERE condition on the extracted rows; empty means none.
        /// </summary>
        internal string mmSql過去条件 = "";
        /// <summary>
        /// Name of the 個人_ column used as district, or なし to leave out both the district column and
        /// the district filter.
        /// </summary>
        internal string mmSql地区表示名 = "";
        /// <summary>
        /// District value to keep; （すべて） keeps all.
        /// </summary>
        internal string mmSql地区抽出条件 = "";

        /// <summary>
        /// Window length shared with the helpers; mmGetSql overwrites it on each call, so the
        /// helpers build matching columns only within that call.
        /// </summary>
        private int nYears = 3;

        /// <summary>
        /// yy is the last year of the window and yyCount its length, e.g. yy 2023 and yyCount 3
        /// cover 2021–2023.
        /// </summary>
        internal string mmGetSql(int yy, int yyCount, Dictionary<int, string> di経年条件) {

            nYears = yyCount;

            // The first CTE collects first-visit rows in the window together with their judgement
            // and risk results. Its key puts a four-digit year before an 11-digit zero-padded data
            // number, so the string maximum is the newest record, e.g. 2021 and 345 give
            // 202100000000345. The second CTE makes one row per person. t00 keeps people meeting
            // the past condition, with the first year they appear. t99 gives the newest key and an
            // age projected to yy, e.g. 60 in 2021 with yy 2023 gives 62. t01 onward spread values
            // into per-year columns.
            string sql = @"
                WITH 対象者抽出 AS ( 
                  SELECT
                    [kn].[個人番号] AS [個人番号]
                    , [kn].[健診_健診データ番号] AS [健診_健診データ番号]
                	, RIGHT('0000' + CONVERT(VARCHAR,[kn].[年度]) ,4) 
                		+ RIGHT('00000000000' + CONVERT(VARCHAR, [kn].[健診_健診データ番号]), 11) AS [直近健診データ番号key]
                    , [kn].[年度] AS [年度]
                    {sql_地区項目} 
                    , [kn].[個人_生年月日] AS [個人_生年月日]
                    , [kn].[個人_保険者番号] AS [個人_保険者番号]
                    , [kn].[個人_被保険者証等記号] AS [個人_被保険者証等記号]
                    , [kn].[個人_被保険者証等番号] AS [個人_被保険者証等番号]
                    , [kn].[個人_名前漢字] AS [個人_名前漢字]
                    , [kn].[個人_名前カナ] AS [個人_名前カナ]
                    , [kn].[個人_家族コード] AS [個人_家族コード]
                    , [kn].[個人_分類１] AS [個人_分類１]
                    , [kn].[個人_分類２] AS [個人_分類２]
                    , [kn].[個人_分類３] AS [個人_分類３]
                    , [kn].[個人_整理用番号１] AS [個人_整理用番号１]
                    , [kn].[個人_整理用番号２] AS [個人_整理用番号２]
                	, [kn].[個人_性別] AS [個人_性別]
                    , CASE [kn].[個人_性別] 
                      WHEN 1 THEN '男' 
                      WHEN 2 THEN '女' 
                      ELSE NULL 
                      END [個人_性別_テキスト]
                    , [kn].[個人_年度末年齢] AS [個人_年度末年齢]
                    , [kn].[健診回数] AS [健診回数]
                    , CASE 
                      WHEN [kn].[服薬２_血糖] = 1 
                      THEN '○'
                      ELSE '' 
                      END AS [服薬]
                    , [hn].[ＨｂＡ１ｃ_ＮＧＳＰ] AS [ＨｂＡ１ｃ_ＮＧＳＰ]
                    , [kn].[体重] AS [体重]
                    , [kn].[ＢＭＩ] AS [ＢＭＩ]
                    , CONVERT(varchar,[kn].[収縮期血圧]) + '/' + CONVERT(varchar,[kn].[拡張期血圧]) AS [血圧]
                    , [kn].[ｅＧＦＲ] AS [腎機能_ｅＧＦＲ]
                    , CASE [kn].[尿蛋白] 
                      WHEN 1 THEN '－' 
                      WHEN 2 THEN '±' 
                      WHEN 3 THEN '＋' 
                      WHEN 4 THEN '＋＋' 
                      WHEN 5 THEN '＋＋＋' 
                      WHEN 6 THEN '＋＋＋＋' 
                      WHEN 7 THEN '＋＋＋＋＋' 
                      WHEN 8 THEN '＋＋＋＋＋＋' 
                      END AS [尿蛋白_テキスト]
                    , [risk].[危険因子_ＨｂＡ１ｃ判定] AS [SYS_ＨｂＡ１ｃ]
                    , [risk].[危険因子_ＢＭＩ判定] AS [SYS_ＢＭＩ]
                    , CASE 
                      WHEN [risk].[危険因子_収縮期血圧判定] >= [risk].[危険因子_拡張期血圧判定]
                      THEN [risk].[危険因子_収縮期血圧判定] 
                      ELSE [risk].[危険因子_拡張期血圧判定] 
                      END AS [SYS_血圧]
                    , [risk].[危険因子_ｅＧＦＲ判定] AS [SYS_ｅＧＦＲ]
                    , [risk].[危険因子_尿蛋白判定] AS [SYS_尿蛋白] 
                  FROM
                    {table_健診} AS [kn] 
                    LEFT JOIN {table_判定結果} AS [hn] 
                      ON [kn].[健診_健診データ番号] = [hn].[判定結果_健診データ番号] 
                    LEFT OUTER JOIN {table_危険因子判定結果} AS [risk] 
                      ON [kn].[健診_健診データ番号] = [risk].[危険因子_健診データ番号] 
                  WHERE
                    [kn].[健診回数] = 1
                    AND ([kn].[年度] {sql期間})
                )
                , 個人情報抽出 AS
                (
                    SELECT 
                        {sql_個人番号},
                        {sql_地区}
                        t00.[追加年度] AS [追加年度],
                        t99.[SYS_直近健診データ番号key],
                        {sql_生年月日},
                        {sql_保険証記号},
                        {sql_保険証番号},
                        {sql_名前},
                        {sql_性別},
                        t99.[年度末年齢] AS [年度末年齢],
                        {sql_服薬},
                        {sql_HbA1c_NSGP},
                        {sql_体重},
                        {sql_ＢＭＩ},
                        {sql_血圧},
                        {sql_eGFR},
                        {sql_尿蛋白},
                        {sql_SYS_ＨｂＡ１ｃ},
                        {sql_SYS_ＢＭＩ},
                        {sql_SYS_血圧},
                        {sql_SYS_ｅＧＦＲ},
                        {sql_SYS_尿蛋白}
                    FROM
                    ( 
                      SELECT
                        {sql個人識別項目}
                        , MIN([年度]) AS [追加年度]
                      FROM
                        対象者抽出
                      WHERE
                        {sql過去条件}
                      GROUP BY
                        {sql個人識別項目}
                    ) t00
                    LEFT OUTER JOIN 
                    ( 
                        SELECT
                            {sql個人識別項目}
                            , MAX([直近健診データ番号key]) AS [SYS_直近健診データ番号key]
                            , MIN([個人_年度末年齢]) + ({yyyy} - MIN([年度])) AS [年度末年齢] 
                        FROM
                            対象者抽出 
                        GROUP BY
                            {sql個人識別項目}
                    ) t99 
                    ON {sql個人識別on}
                    {sqlLeftJoins}
                )
                SELECT * FROM 個人情報抽出
                WHERE {sql地区抽出条件}
                order by [追加年度] ASC, [生年月日] DESC";

            // nYearsの回数だけleft outer joinを生成
            string sqlLeftJoins = "";
            List<string> leftouterJoins = new List<string>();
            // Table tNN is joined to year yy - (nYears - NN), so the highest number is yy: with yy
            // 2023 and nYears 3, t01 is 2021, t02 is 2022 and t03 is 2023.
            for (int y = 1; y <= nYears; y++) {
                string t = string.Format("t{0:00}", y);
                // %table_全データ% is left in place here and replaced by the CTE name at the end of
                // mmGetSql.
                string sqlLeftJoin = "left outer join %table_全データ% {t} " +
                                     "on {個人識別} and {t}.年度 = {y}";
                sqlLeftJoin = sqlLeftJoin
                    .Replace("{dyy}", y.ToString())
                    .Replace("{y}", (yy - (nYears - y)).ToString())
                    .Replace("{t}", t)
                    .Replace("{個人識別}", mm50simple.mm個人識別.sqlOn個人識別キー(mmActive団体, "t00", t));
                leftouterJoins.Add(sqlLeftJoin);
            }
            sqlLeftJoins = string.Join(Environment.NewLine, leftouterJoins.ToArray());

            //// 年度の区間
            string sql期間 = string.Format("BETWEEN {0} AND {1} ", (yy - nYears + 1).ToString(), yy.ToString());

            //// 過去検査値による絞り込み条件
            string sql過去条件 = "";
            // Wrapped in parentheses so that an OR inside stays one term of the WHERE.
            if (mmSql過去条件 != "") sql過去条件 = string.Format("({0})", mmSql過去条件);

            //// 地区による絞り込み条件
            string sql地区抽出条件 = "";
            // A filter is added only when a district column exists and a specific value was
            // chosen; single quotes are doubled so the value stays one SQL string literal.
            if (!"なし".Equals(mmSql地区表示名) && !"（すべて）".Equals(mmSql地区抽出条件))
                sql地区抽出条件 = string.Format("([地区] = '{0}')", (mmSql地区抽出条件 ?? "").Replace("'", "''"));
            else sql地区抽出条件 = "(1 = 1)";

            // {sqlLeftJoins} is substituted before %table_全データ%, so the join text also gets the
            // 対象者抽出 CTE name; the risk view name carries the organisation id padded to three
            // digits, e.g. id 7 gives mm70_d007_危険因子判定結果_v.
            sql = sql.Replace("{table_健診}", mmActive団体.Tables.sql健診データ)
            .Replace("{table_判定結果}", mmActive団体.Tables.sql判定結果)
            .Replace("{table_危険因子判定結果}", string.Format("mm70_d{0:000}_危険因子判定結果_v", mmActive団体.id))
            .Replace("{sql_個人番号}", sql個人情報("個人番号", "個人番号"))
            .Replace("{sql_地区}", sql地区設定())
            .Replace("{sql_生年月日}", sql個人情報("個人_生年月日", "生年月日"))
            .Replace("{sql_保険証記号}", sql個人情報("個人_被保険者証等記号", "被保険者証等記号"))
            .Replace("{sql_保険証番号}", sql個人情報("個人_被保険者証等番号", "被保険者証等番号"))
            .Replace("{sql_名前}", sql個人情報("個人_名前漢字", "氏名"))
            .Replace("{sql_性別}", sql個人情報("個人_性別_テキスト", "性別"))
            .Replace("{sql_HbA1c_NSGP}", sql判定情報("ＨｂＡ１ｃ_ＮＧＳＰ", "ＨｂＡ１ｃ_ＮＧＳＰ"))
            .Replace("{sql_服薬}", sql判定情報("服薬", "服薬"))
            .Replace("{sql_体重}", sql判定情報("体重", "体重"))
            .Replace("{sql_ＢＭＩ}", sql判定情報("ＢＭＩ", "ＢＭＩ"))
            .Replace("{sql_血圧}", sql判定情報("血圧", "血圧"))
            .Replace("{sql_eGFR}", sql判定情報("腎機能_ｅＧＦＲ", "ｅＧＦＲ"))
            .Replace("{sql_尿蛋白}", sql判定情報("尿蛋白_テキスト", "尿蛋白"))

            .Replace("{sql_SYS_ＨｂＡ１ｃ}", sql判定情報("SYS_ＨｂＡ１ｃ", "SYS_ＨｂＡ１ｃ_ＮＧＳＰ"))
            .Replace("{sql_SYS_ＢＭＩ}", sql判定情報("SYS_ＢＭＩ", "SYS_ＢＭＩ"))
            .Replace("{sql_SYS_血圧}", sql判定情報("SYS_血圧", "SYS_血圧"))
            .Replace("{sql_SYS_ｅＧＦＲ}", sql判定情報("SYS_ｅＧＦＲ", "SYS_ｅＧＦＲ"))
            .Replace("{sql_SYS_尿蛋白}", sql判定情報("SYS_尿蛋白", "SYS_尿蛋白"))
            .Replace("{sql個人識別項目}", mm50simple.mm個人識別.sql列名(mmActive団体, ""))
            .Replace("{sql個人識別on}", mm50simple.mm個人識別.sqlOn個人識別キー(mmActive団体, "t00", "t99"))
            .Replace("{sql_地区項目}", sql地区項目設定())
            .Replace("{yyyy}", yy.ToString())
            .Replace("{sql期間}", sql期間)
            .Replace("{sql過去条件}", sql過去条件)
            .Replace("{sql地区抽出条件}", sql地区抽出条件)
            .Replace("{sqlLeftJoins}", sqlLeftJoins)
            .Replace("%table_全データ%", "対象者抽出")
            ;
            return sql;
        }
        private List<int> lstYears() {
            // Year numbers 1 to nYears, matching the join aliases t01 onward.
            return Enumerable.Range(1, nYears).ToList();
        }
        private string sql個人情報(string col, string title, bool is年齢 = false) {
            string sql = "COALESCE({cols}) [{title}]";
            // Newest year first, so COALESCE picks the latest non-null value: with nYears 3 and
            // col 個人_名前漢字 it gives COALESCE(t03.個人_名前漢字, t02.個人_名前漢字, t01.個人_名前漢字) [氏名].
            IEnumerable<string> expr = lstYears().OrderByDescending(n => n)
                .Select(y => {
                    string col_ = string.Format("t{0:00}.{1}", y, col);
                    // With is年齢, older years add their distance to the last year, e.g. t01 + 2
                    // when nYears is 3, so that an age is projected to the last year.
                    if (is年齢 && y < nYears) col_ += string.Format(" + {0}", nYears - y);
                    return col_;
                });
            string cols = string.Join(", ", expr.ToArray());
            return sql.Replace("{cols}", cols).Replace("{title}", title);
        }
        private string sql判定情報(string col, string title, bool is年齢 = false) {
            IEnumerable<string> expr = lstYears().OrderByDescending(n => n).Select(y => {
                // One column per year, newest first, with the unpadded year number as suffix, e.g.
                // t03.腎機能_ｅＧＦＲ AS ｅＧＦＲ_3, then _2 and _1.
                string col_ = string.Format("t{0:00}.{1} AS {2}_{0}", y, col, title);
                if (is年齢 && y < nYears) col_ += string.Format(" + {0}", nYears - y);
                return col_;
            });
            string cols = string.Join(", ", expr.ToArray());
            return cols;
        }

        // 地区表示年度検索用の一時テーブルの列名を取得
        private string sql地区項目設定() {
            string sql = "";
            // Adds the district column to the first CTE as [地区], which sql地区設定 and the final
            // filter then read.
            if (!"なし".Equals(mmSql地区表示名))
                sql = ", [kn].[個人_" + mmSql地区表示名 + "] AS [地区]";
            return sql;
        }
        // 地区表示年度検索用の一時テーブルの列名を取得
        private string sql地区設定() {
            string sql = "";
            // The trailing comma fits the template, where this text sits before t00.[追加年度]; when
            // empty, the select list still reads correctly.
            if (!"なし".Equals(mmSql地区表示名)) sql = sql個人情報("地区", "地区") + ",";
            return sql;
        }

    }
}
