/*
 * Builds a SQL query that returns the person-identifying columns of everyone who meets every given
 * condition. Each non-trivial per-year condition, and the optional condition over the y0–y1
 * window, becomes its own SELECT over first-visit rows (健診回数 = 1). These SELECTs are joined with
 * INTERSECT. With no conditions, a plain distinct list over the year range is returned instead.
 */
using System;
using System.Collections.Generic;

using mm50simple;

namespace mm70Plg糖尿病管理台帳 {
    internal static class mm40Sql個人経年一覧 {
        internal static string sql個人一覧(mm団体 dn, Dictionary<int, string> di経年条件, string sql過去条件, int y0, int y1) {
            string base_sql = "select %個人識別_列% from %table_全データ% where [健診回数] = 1 and (%sql_絞り込み%)";
            base_sql = base_sql.Replace("%table_全データ%", dn.Tables.sql共通);
            base_sql = base_sql.Replace("%個人識別_列%", mm個人識別.sql列名(dn, ""));

            String Sql;
            var lstSqls = new List<string>();

            if (di経年条件 != null) {
                foreach (var pair in di経年条件) {
                    int key = pair.Key;
                    string value = pair.Value;
                    // A condition of 1=1 or empty would match everyone, so it is skipped rather
                    // than intersected.
                    if (value == "1=1" || value == "") continue;

                    String sql = base_sql;
                    sql = sql.Replace("%sql_絞り込み%",
                        "[年度] = " + key.ToString() + " and (" + value + ")");
                    lstSqls.Add(sql);
                }
            }

            if (sql過去条件 != "1=1" && sql過去条件 != "") {
                // 過去検索条件を追加 年度間を指定して、期間内のどれかで条件を満たすものを抽出する
                String sql = base_sql;
                sql = sql.Replace("%sql_絞り込み%",
                    string.Format("([年度] between {0} and {1}) and ({2})", y0, y1, sql過去条件));
                // The past condition can match in several years, so distinct leaves one row per
                // person.
                sql = sql.Replace("select ", "select distinct ");
                lstSqls.Add(sql);
            }

            if (lstSqls.Count > 0) {
                // Example: {2022: "A"} with past condition "B" gives two SELECTs, one for year
                // 2022 with A and one for y0–y1 with B, and only people found by both remain.
                Sql = string.Join(" intersect ", lstSqls.ToArray());
            } else {
                Sql = sql個人一覧_条件指定無し(dn, y0, y1);
            }
            return Sql;
        }

        private static string sql個人一覧_条件指定無し(mm団体 dn, int y0, int y1) {
            string Sql = @"
                select
                    distinct %個人識別_列%
                from
                    %table_全データ%
                where
                    %条件句%
            ";
            Sql = Sql.Replace("%table_全データ%", dn.Tables.sql共通);
            Sql = Sql.Replace("%個人識別_列%", mm個人識別.sql列名(dn, ""));

            String cond = "1=1";
            // When y1 is not above y0, e.g. both 0, no year limit is applied.
            if (y1 > y0) cond = string.Format("[年度] between {0} and {1}", y0, y1);

            Sql = Sql.Replace("%条件句%", cond);
            return Sql;
        }
    }
}
