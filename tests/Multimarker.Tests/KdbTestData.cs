using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using kdbsimple;
using mm50simple;

namespace Multimarker.Tests
{
    /// <summary>
    /// A 団体 with its KDB insurer, the insurer's KDB tables (被保険者管理台帳, ReportsAggregated_A) and the people of
    /// data/kdb/persons.sql: what 021 (団体管理) and 003 (the KDB CSV import) leave for the KDB plug-ins.
    /// </summary>
    internal static class KdbTestData
    {
        /// <summary>
        /// Order matters: doInit comes first, and the insurer's tables must exist before
        /// persons.sql and the extra files run, because those scripts insert into them.
        /// </summary>
        internal static mm団体 Create(string 保険者番号, params string[] moreData)
        {
            mm50simple.Program.doInit();
            int id = mm50団体管理.doCreate団体(new mm団体
            {
                名称 = "KDBテスト" + 保険者番号,
                保険者番号 = 保険者番号,
                出力先フォルダ = Path.Combine(Path.GetTempPath(), "mmtest", 保険者番号),
                個人識別キー = "個人_被保険者証等番号+個人_生年月日",
            });
            kdb保険者一覧.sqlCreatekdb_保険者();
            kdb保険者一覧.Update保険者(保険者番号, "テスト町");
            kdb保険者一覧.sqlCreate保険者Tables(保険者番号, "被保険者管理台帳");
            KdbCsvDataHealth.kdbEng_Factory.doSQLTableCreate_KDBReport(保険者番号, "xxx");
            // persons.sql always runs first, then the extra files in the order given, so they can
            // add to or rely on its rows.
            foreach (string file in new[] { "persons.sql" }.Concat(moreData))
            {
                Run(file, 保険者番号, id);
            }
            return 団体一覧.get団体(id);
        }

        /// <summary>The insurer as 002 (and 010) pass it to the KDB plug-ins in mmPluginParameter.obj</summary>
        internal static kdb保険者 保険者(mm団体 dn)
        {
            return new kdb保険者 { 保険者番号 = dn.保険者番号, 保険者名 = "テスト町" };
        }

        internal static void Run(string file, string 保険者番号, int id)
        {
            string text = File.ReadAllText(Path.Combine(Application.StartupPath, "data", "kdb", file));
            // Batches are split on lines holding only an uppercase GO. Blank pieces are skipped,
            // so a trailing GO sends no empty batch.
            foreach (string sql in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline).Where(s => s.Trim().Length > 0))
            {
                // {no} becomes the 保険者番号 and {NNN} the 団体 id padded to three digits (id 7 gives
                // "007").
                mm40Database.doSqlExec(sql.Replace("{no}", 保険者番号).Replace("{NNN}", id.ToString("000")));
            }
        }

        internal static int Count(string sql)
        {
            // Reads the first column of the first row. A query returning no rows throws here
            // instead of giving 0.
            return mm40Database.sqlCInt(mm40Database.doSqlQuery(sql).Rows[0][0]);
        }

        /// <summary>The newest window of the type (the plug-ins open theirs modeless)</summary>
        internal static T Window<T>() where T : Form
        {
            // Last() throws if no window of the type is open.
            return Application.OpenForms.OfType<T>().Last();
        }
    }
}
