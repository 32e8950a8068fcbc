/*
 * Creates and deletes groups and keeps the opened one. Creating adds a mm40_団体 row with the next
 * number, then runs each statement of the embedded 団体.sql script with the number put in. Deleting
 * drops every table and view named mm<n>_dNNN_ for the group, views first, then removes the master
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace mm50simple
{
    /// <summary>
    /// 団体の作成・削除と、開いている団体
    /// </summary>
    public static class mm50団体管理
    {
        /// <summary>開いている団体</summary>
        public static mm団体 mmOpen団体 { get; private set; }

        /// <summary>団体を開く</summary>
        public static void doOpen(mm団体 dn)
        {
            mmOpen団体 = dn;
        }

        /// <summary>団体を作り（団体マスタの行と団体ごとのテーブル・ビュー）、その団体番号を返す</summary>
        public static int doCreate団体(mm団体 dn)
        {
            // The next number is one above the largest in use, or 1 when the table is empty.
            int id = mm40Database.sqlCInt(mm40Database.doSqlQuery("select isnull(max([団体番号]), 0) + 1 from [mm40_団体]").Rows[0][0]);
            mm40Database.doSqlExec(string.Format(
                "insert into [mm40_団体] ([団体番号], [団体_名称], [団体_説明], [団体_保険者番号], [団体_出力先フォルダ], [団体_個人識別キー]) values ({0}, N'{1}', N'{2}', N'{3}', N'{4}', N'{5}')",
                id, sqlText(dn.名称), sqlText(dn.説明), sqlText(dn.保険者番号), sqlText(dn.出力先フォルダ), sqlText(dn.個人識別キー)));
            // Only string values are quote-doubled; the id itself goes in as a number.
            foreach (string sql in getSchema("団体.sql"))
            {
                // Group 7 turns {NNN} into "007" and {ID} into "7" in each script statement.
                mm40Database.doSqlExec(sql.Replace("{NNN}", id.ToString("000")).Replace("{ID}", id.ToString()));
            }
            return id;
        }

        /// <summary>団体とそのテーブル・ビューを削除する</summary>
        public static void doDelete団体(mm団体 dn)
        {
            DataTable dt = mm40Database.doSqlQuery("select TABLE_NAME, TABLE_TYPE from INFORMATION_SCHEMA.TABLES");
            // For group 7 the pattern matches names such as mm40_d007_帳票_v, and never those of
            // group 70 (d070).
            var 団体の = new Regex(string.Format(@"^mm\d+_d{0:000}_", dn.id));
            foreach (DataRow dr in dt.Rows.Cast<DataRow>().Where(r => 団体の.IsMatch(r["TABLE_NAME"].ToString()))
                .OrderBy(r => r["TABLE_TYPE"].ToString() == "VIEW" ? 0 : 1))
            {
                mm40Database.doSqlExec(string.Format("drop {0} [{1}]", dr["TABLE_TYPE"].ToString() == "VIEW" ? "view" : "table", dr["TABLE_NAME"]));
            }
            // The master row goes last, after its tables and views are gone.
            mm40Database.doSqlExec("delete from [mm40_団体] where [団体番号] = " + dn.id);
        }

        private static string sqlText(string s)
        {
            return s.sqlCString().Replace("'", "''");
        }

        /// <summary>スキーマ（schema フォルダの .sql、GO の行で区切った文）</summary>
        internal static IEnumerable<string> getSchema(string name)
        {
            using (Stream s = typeof(mm50団体管理).Assembly.GetManifestResourceStream("mm50simple.schema." + name))
            using (var r = new StreamReader(s))
            {
                // Splits on lines holding only GO, in any case, and drops blank pieces. ToList
                // runs the split before the stream is disposed.
                return Regex.Split(r.ReadToEnd(), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                    .Where(x => x.Trim().Length > 0).ToList();
            }
        }
    }
}
