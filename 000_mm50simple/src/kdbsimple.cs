/*
 * KDB support: the insurer table kdb_保険者 and the per-insurer ledger tables kdb_{番号}_{台帳名}. Most
 * statements can run either on a caller's connection or, when that is null, through mm40Database's
 * own connection per call. Affect adds import helpers: reading a table's columns in order, pairing
 * CSV headers with values, adding one command parameter per column, and building WHERE text.
 * ContinueException marks a file-level problem that does not stop the import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using mm50simple;

namespace kdbsimple
{
    /// <summary>
    /// KDB の保険者
    /// </summary>
    public class kdb保険者
    {
        public string 保険者番号 { get; set; }
        public string 保険者名 { get; set; }
    }

    /// <summary>
    /// KDB の保険者一覧（kdb_保険者）と保険者ごとの台帳
    /// </summary>
    public static class kdb保険者一覧
    {
        public static void sqlCreatekdb_保険者()
        {
            // Creates the table only when INFORMATION_SCHEMA has no kdb_保険者, so repeated calls do
            // nothing.
            mm40Database.doSqlExec(@"
if not exists (select * from INFORMATION_SCHEMA.TABLES where TABLE_NAME = N'kdb_保険者')
create table [dbo].[kdb_保険者] (
    [保険者番号] nvarchar(8) not null primary key,
    [保険者名] nvarchar(100) null
)");
        }

        /// <summary>保険者名を返す。登録がなければ空の名前で登録する（保険者一覧がなければ作る）。</summary>
        public static DataTable get保険者(string 保険者番号, SqlConnection conn)
        {
            // Only the path with its own connection makes sure the table exists; a caller passing
            // a connection must have created it.
            if (conn == null) sqlCreatekdb_保険者();
            string no = 保険者番号.sqlCString().Replace("'", "''");
            string sql = "select [保険者番号], [保険者名] from [kdb_保険者] where [保険者番号] = N'" + no + "'";
            DataTable dt = conn == null ? mm40Database.doSqlQuery(sql) : doSqlQuery(sql, conn);
            // An unknown number is registered with an empty name. The same row is added to the
            // returned table, so callers always find Rows[0].
            if (dt.Rows.Count == 0)
            {
                string ins = "insert into [kdb_保険者] ([保険者番号], [保険者名]) values (N'" + no + "', N'')";
                if (conn == null) mm40Database.doSqlExec(ins); else doSqlExec(ins, conn);
                // The added row holds the number as passed, without quote doubling.
                dt.Rows.Add(保険者番号, "");
            }
            return dt;
        }

        /// <summary>取り込んだ KDB の CSV にある保険者名を保存する</summary>
        public static void Update保険者(string 保険者番号, string 保険者名, SqlConnection conn = null)
        {
            // Upsert: an existing number gets its name updated, otherwise a new row is inserted;
            // quotes in both values are doubled.
            string sql = @"
if exists (select * from [kdb_保険者] where [保険者番号] = N'{no}')
    update [kdb_保険者] set [保険者名] = N'{name}' where [保険者番号] = N'{no}'
else
    insert into [kdb_保険者] ([保険者番号], [保険者名]) values (N'{no}', N'{name}')"
                .Replace("{no}", 保険者番号.sqlCString().Replace("'", "''"))
                .Replace("{name}", 保険者名.sqlCString().Replace("'", "''"));
            if (conn == null) mm40Database.doSqlExec(sql); else doSqlExec(sql, conn);
        }

        /// <summary>kdb_{保険者番号}_{台帳名} がなければ作る</summary>
        public static void sqlCreate保険者Tables(string 保険者番号, string 台帳名)
        {
            // The name is plain concatenation: number 01234567 with ledger 被保険者管理台帳 gives
            // kdb_01234567_被保険者管理台帳.
            string table = string.Format("kdb_{0}_{1}", 保険者番号, 台帳名);
            if (mm40Database.ExistTable(table)) return;
            // The table goes into database multimarker explicitly. The key allows one row per year
            // per person, identified by card number, birth date, sex and kana name.
            mm40Database.doSqlExec(@"
create table [multimarker].[dbo].[{table}] (
    [年度] int not null,
    [地区名] nvarchar(60) null,
    [番号] bigint null,
    [被保険者証記号] nvarchar(40) not null,
    [被保険者証番号] nvarchar(40) not null,
    [介護保険被保険者番号] nvarchar(10) null,
    [氏名] nvarchar(80) null,
    [氏名カナ] nvarchar(80) not null,
    [性別] nvarchar(2) not null,
    [年齢] int null,
    [生年月日] datetime not null,
    [住所] nvarchar(100) null,
    [当該年（健診）] nvarchar(10) null, [１年前（健診）] nvarchar(10) null, [２年前（健診）] nvarchar(10) null, [３年前（健診）] nvarchar(10) null, [４年前（健診）] nvarchar(10) null,
    [当該年（医療受診）] nvarchar(12) null, [１年前（医療受診）] nvarchar(12) null, [２年前（医療受診）] nvarchar(12) null, [３年前（医療受診）] nvarchar(12) null, [４年前（医療受診）] nvarchar(12) null,
    [当該年（介護認定）] nvarchar(10) null, [１年前（介護認定）] nvarchar(10) null, [２年前（介護認定）] nvarchar(10) null, [３年前（介護認定）] nvarchar(10) null, [４年前（介護認定）] nvarchar(10) null,
    [国保取得年月日] datetime null, [国保喪失年月日] datetime null, [後期取得年月日] datetime null, [後期喪失年月日] datetime null,
    [介護資格取得年月日] datetime null, [介護資格喪失年月日] datetime null,
    [当該年（歯科受診）] nvarchar(12) null, [１年前（歯科受診）] nvarchar(12) null, [２年前（歯科受診）] nvarchar(12) null, [３年前（歯科受診）] nvarchar(12) null, [４年前（歯科受診）] nvarchar(12) null,
    constraint [PK_{table}] primary key clustered ([年度], [被保険者証番号], [生年月日], [性別], [氏名カナ])
)".Replace("{table}", table));
        }

        /// <summary>介護保険被保険者番号 を nvarchar(10) NULL にそろえる</summary>
        public static void 被保険者管理台帳_介護保険被保険者番号_SQLAlterColumn(string 保険者番号, string 台帳名)
        {
            string table = string.Format("kdb_{0}_{1}", 保険者番号, 台帳名);
            // Brings a column of another type, length or nullability to nvarchar(10) NULL, or adds
            // it if missing. An already matching column is left untouched, so the call can be
            // repeated.
            mm40Database.doSqlExec(@"
if exists (select * from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = N'{table}' and COLUMN_NAME = N'介護保険被保険者番号'
           and not (DATA_TYPE = 'nvarchar' and CHARACTER_MAXIMUM_LENGTH = 10 and IS_NULLABLE = 'YES'))
    alter table [{table}] alter column [介護保険被保険者番号] nvarchar(10) null
else if not exists (select * from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = N'{table}' and COLUMN_NAME = N'介護保険被保険者番号')
    alter table [{table}] add [介護保険被保険者番号] nvarchar(10) null".Replace("{table}", table));
        }

        /// <summary>呼び出し側のトランザクションに参加している接続で実行する</summary>
        public static DataTable doSqlQuery(string sql, SqlConnection conn)
        {
            var dt = new DataTable();
            // CommandTimeout 0 lets long statements run without a time limit.
            using (var cmd = new SqlCommand(sql, conn) { CommandTimeout = 0 })
            using (var da = new SqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        public static int doSqlExec(string sql, SqlConnection conn)
        {
            // A null connection falls back to a statement on mm40Database's own connection;
            // otherwise the given connection must already be open for ExecuteNonQuery.
            if (conn == null) return mm40Database.doSqlExec(sql);
            using (var cmd = new SqlCommand(sql, conn) { CommandTimeout = 0 })
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// 取り込みの共通処理
    /// </summary>
    public static class Affect
    {
        /// <summary>列名を ORDINAL_POSITION 順に返す（0 列目が COLUMN_NAME）</summary>
        public static DataTable Get_INFORMATION_SCHEMA_COLUMNS(string tableName, SqlConnection conn)
        {
            // Runs on the caller's connection, so the schema read shares its session. The
            // quote-doubled name matches TABLE_NAME in any schema.
            return kdb保険者一覧.doSqlQuery(
                "select COLUMN_NAME, DATA_TYPE from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = N'" + tableName.Replace("'", "''") + "' order by ORDINAL_POSITION",
                conn);
        }

        public static void Link_HeaderAndValue(IList<string> keys, IList<string> values, Dictionary<string, string> target, bool clear)
        {
            if (clear) target.Clear();
            // Keys and values pair by index; values needs at least keys.Count entries, and a
            // repeated key keeps its last value.
            for (int i = 0; i < keys.Count; i++)
            {
                target[keys[i]] = values[i];
            }
        }

        /// <summary>
        /// Adds one parameter per table column, named "@" plus the column name and set to DBNull,
        /// in column order. Excluded columns are skipped, and the command's connection is used for
        /// the schema read.
        /// </summary>
        public static void Build_CmdParameters(string tableName, SqlCommand cmd, List<string> exclude)
        {
            foreach (DataRow dr in Get_INFORMATION_SCHEMA_COLUMNS(tableName, cmd.Connection).Rows)
            {
                string col = dr[0].ToString();
                if (exclude != null && exclude.Contains(col)) continue;
                cmd.Parameters.Add(new SqlParameter("@" + col, DBNull.Value));
            }
        }

        public static string Build_SQLWhereClause(List<string> conditions, string keyword)
        {
            // Returns "" for null or empty; { "a = 1", "b = 2" } with "where" gives " where a = 1
            // and b = 2".
            if (conditions == null || conditions.Count == 0) return "";
            return " " + keyword + " " + string.Join(" and ", conditions);
        }

        public static void UPDATE_STATISTICS(string tableName, SqlConnection conn = null, bool flag = false)
        {
            // Runs on the given connection, or on mm40Database's own one when conn is null.
            kdb保険者一覧.doSqlExec("UPDATE STATISTICS " + tableName, conn);
        }
    }

    /// <summary>
    /// ファイル単位の取り込みの問題。取り込みは続ける。
    /// </summary>
    public class ContinueException : Exception
    {
        /// <summary>
        /// Screen, Write and MsgBoxIcon are plain settable properties; they start as false, false
        /// and the enum's zero value.
        /// </summary>
        public ContinueException(string message) : base(message) { }

        public bool Screen { get; set; }
        public bool Write { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
    }
}
