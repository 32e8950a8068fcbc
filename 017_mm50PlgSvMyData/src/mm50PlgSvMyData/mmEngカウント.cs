/*
 * Maintains a per-group classification ledger table in SQL Server and uses it to fill
 * classification columns in the group's screening data. doCreateTable rebuilds the ledger with one
 * sample row. doUpdate保険者番号台帳 replaces the ledger's contents with the first sheet of an Excel
 * file. doUpdate健診テーブル copies ledger columns onto screening rows with a matching key. getData
 * reads the ledger back sorted by key, and sql絞込み条件 turns a sex label into a WHERE fragment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using mm50simple;

namespace mm50PlgSvMyData
{
    class mmEngカウント
    {        
        /// <summary>
        /// 団体ごとの、分類台帳
        /// </summary>
        /// <param name="dn"></param>
        /// <returns></returns>
        private static string tableName(mm団体 dn)
        {
            // The id is padded to three digits, so id 7 gives mm50_d007_分類台帳. Every method here
            // uses this name.
            return $"mm50_d{(dn.id):000}_分類台帳";
        }

        internal static void doCreateTable(mm団体 dn, int yy)
        {
            var tbl = tableName(dn);
            string sql = "";
            // Any existing ledger is dropped first, so the create below runs and the earlier rows
            // are lost, leaving only the sample row.
            if (mm40Database.ExistTable(tbl))
            {
                mm40Database.doSqlQuery("drop table " + tbl);
            }
            if (!mm40Database.ExistTable(tbl))
            {
                sql = @"
create table {table}
(
 [キー項目] nvarchar(50) not NULL primary key,
 [分類１] nvarchar(40),
 [分類２] nvarchar(40),
 [分類３] nvarchar(40)
);
insert into {table} values('490001', 'サンプル町', null, null);
";
                sql = sql.Replace(@"{table}", tbl);
                mm40Database.doSqlExec(sql);
            }
        }

        /// <summary>
        /// レコードの取得
        /// </summary>
        /// <param name="dn"></param>
        /// <param name="yy"></param>
        /// <returns></returns>
        internal static DataTable getData(mm団体 dn, int yy)
        {
            string sql = @"
select
 *
from 
 {table}
order by
 [キー項目]
";
            sql = sql.Replace(@"{table}", tableName(dn));
            var dt = mm40Database.doSqlQuery(sql);
            return dt;
        }

        /// <summary>
        /// グラフ用の絞込みsql文言取得
        /// </summary>
        /// <param name="s">性別</param>
        /// <returns></returns>
        internal static string sql絞込み条件(string s)
        {
            // Any label other than 男性 or 女性 falls through to 1=1, so the returned fragment can go
            // into a WHERE clause and then matches every row.
            string 絞込み = "1=1";
            switch (s)
            {
                case "男性":
                    絞込み = "[個人_性別] = 1";
                    break;
                case "女性":
                    絞込み = "[個人_性別] = 2";
                    break;
            }
            return 絞込み;
        }

        static List<string> lst台帳キー項目 = null;

        /// <summary>
        /// EXCELから書き込む
        /// </summary>
        /// <param name="dn"></param>
        /// <param name="path">EXCEL ファイルパス</param>
        internal static void doUpdate保険者番号台帳(
            mm団体 dn, string path)
        {
            if (lst台帳キー項目 == null)
            {
                lst台帳キー項目 = new List<string>();
                lst台帳キー項目.Add("個人_郵便番号");
                lst台帳キー項目.Add("個人_保険者番号");
                lst台帳キー項目.Add("個人_分類１");
                lst台帳キー項目.Add("個人_分類２");
                lst台帳キー項目.Add("個人_分類３");
            }
            mm50Excel excel = new mm50Excel();
            // The sheet is read before anything is deleted. A blank key or a failed open therefore
            // throws while the existing ledger is still untouched.
            DataTable dtbl = excel.getSheetData(path, 1, lst台帳キー項目);

            string t = tableName(dn);
          
            // All existing rows are removed so that, after the insert, the table holds the sheet's
            // rows. A key that appears twice in the sheet violates the primary key during the
            // insert.
            var sqlE = @"delete from " + t;
            mm40Database.doSqlExec(sqlE);

            System.Data.SqlClient.SqlConnection conn = mm40Database.zzzSqlConnection();
            System.Data.SqlClient.SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format(@"insert into {0} values(@ho, @p1, @p2, @p3)", t);
            // Each parameter takes its value from the DataTable column in the same position,
            // matching the ledger's column order: キー項目, 分類１, 分類２, 分類３.
            cmd.Parameters.Add(new SqlParameter()
            {
                ParameterName = "@ho",
                SourceColumn = dtbl.Columns[0].ColumnName
            });
            cmd.Parameters.Add(new SqlParameter()
            {
                ParameterName = "@p1",
                SourceColumn = dtbl.Columns[1].ColumnName
            });
            cmd.Parameters.Add(new SqlParameter()
            {
                ParameterName = "@p2",
                SourceColumn = dtbl.Columns[2].ColumnName
            });
            cmd.Parameters.Add(new SqlParameter()
            {
                ParameterName = "@p3",
                SourceColumn = dtbl.Columns[3].ColumnName
            });

            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            adp.InsertCommand = cmd;

            conn.Open();
            // Rows added with Rows.Add are in the Added state, so Update runs the insert command
            // once for each sheet row.
            adp.Update(dtbl);
            conn.Close();
        }

        /// <summary>
        /// 分類台帳の情報を健診テーブルに追加更新
        /// 
        /// 分類台帳にキー情報が無かった時などは、'＠' が入ります
        /// </summary>
        /// <param name="dn">団体</param>
        /// <param name="lstColumn">フィールドタイトル名称</param>
        /// <param name="key項目">キー項目のフィールド名称</param>
        internal static void doUpdate健診テーブル(
            mm団体 dn, List<string> lstColumn,
            string key項目)
        {
            // テーブルの更新処理
            string sql = @"
update
 {table_健診}
set
 {sqlColumns}
from
 {table_健診} as [mm]
left outer join
 {table_保険者番号台帳} as [hm]
on
 mm.[{keyColumn}] = hm.[キー項目]
;";
            // Each name has ] doubled so it stays inside its bracketed identifier. For the names
            // 分類１ and 分類２ this gives [個人_分類１] = isnull(hm.[分類１], '＠'), [個人_分類２] = isnull(hm.[分類２],
            // '＠').
            var sqlColumns = string.Join(@", ",
                lstColumn.Select(s => (s ?? "").Replace("]", "]]")).Select(s => $"[個人_{s}] = isnull(hm.[{s}], '＠')"));


            // Because of the left outer join, a screening row with no matching キー項目 in the ledger
            // also gets '＠', as does a match whose ledger value is null. A null key項目 becomes an
            // empty column name.
            sql = sql
                .Replace(@"{table_健診}", dn.Tables.sql健診データ)
                .Replace(@"{table_保険者番号台帳}", tableName(dn))
                .Replace(@"{keyColumn}", (key項目 ?? "").Replace("]", "]]"))
                .Replace("{sqlColumns}", sqlColumns)
                ;

            mm40Database.doSqlExec(sql);
        }
    }
}
