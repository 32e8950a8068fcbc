/*
 * Gives the multimarker database access used by the import engines: each call builds the
 * connection string again and opens and closes its own connection, unless a caller takes
 * zzzSqlConnection to manage one itself. The connection string enlists in an ambient
 * TransactionScope, so connections opened inside a scope join it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace mm50simple
{
    /// <summary>
    /// multimarker データベースへのアクセス。呼び出しごとに接続を開いて閉じる。
    /// </summary>
    public static class mm40Database
    {
        public const string DatabaseName = "multimarker";

        /// <summary>ログインの設定（mm50simple.exe.config の appSettings）。どのプログラムから使っても同じファイル</summary>
        static readonly KeyValueConfigurationCollection 接続設定 =
            ConfigurationManager.OpenExeConfiguration(typeof(mm40Database).Assembly.Location).AppSettings.Settings;

        /// <summary>
        /// Built anew on every get. A DatabaseUser or DatabasePassword key absent from appSettings
        /// makes the indexer return null, so reading Value throws.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                var b = new SqlConnectionStringBuilder
                {
                    DataSource = mm50remote.ServerName,
                    InitialCatalog = DatabaseName,
                    UserID = 接続設定["DatabaseUser"].Value,
                    Password = 接続設定["DatabasePassword"].Value,
                    Enlist = true,
                };
                return b.ConnectionString;
            }
        }

        /// <summary>新しい、まだ開いていない接続</summary>
        public static SqlConnection zzzSqlConnection()
        {
            return new SqlConnection(ConnectionString);
        }

        /// <summary>SQL を実行して最初の結果セットを返す</summary>
        public static DataTable doSqlQuery(string sql)
        {
            // Fill opens the closed connection itself and closes it again. CommandTimeout 0 lets
            // the query run without a time limit.
            var dt = new DataTable();
            using (var cn = zzzSqlConnection())
            using (var cmd = new SqlCommand(sql, cn) { CommandTimeout = 0 })
            using (var da = new SqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>SQL を実行して影響を受けた行数を返す</summary>
        public static int doSqlExec(string sql)
        {
            using (var cn = zzzSqlConnection())
            using (var cmd = new SqlCommand(sql, cn) { CommandTimeout = 0 })
            {
                cn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>テーブルまたはビューがあるか（名前は括弧もスキーマも付けない）</summary>
        public static bool ExistTable(string name)
        {
            using (var cn = zzzSqlConnection())
            using (var cmd = new SqlCommand("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME = @name", cn))
            {
                cmd.Parameters.Add("@name", SqlDbType.NVarChar, 256).Value = name;
                cn.Open();
                // count(*) of matching rows in INFORMATION_SCHEMA.TABLES. Any match, in any
                // schema, gives true.
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// null, DBNull and blank or whitespace strings give 0; anything else goes through
        /// Convert.ToInt32, e.g. "42" gives 42, and a non-numeric text throws.
        /// </summary>
        public static int sqlCInt(object v)
        {
            if (v == null || v is DBNull) return 0;
            if (v is string s && s.Trim().Length == 0) return 0;
            return Convert.ToInt32(v);
        }

        /// <summary>
        /// Extension method that gives "" for null and DBNull, else ToString().
        /// </summary>
        public static string sqlCString(this object v)
        {
            if (v == null || v is DBNull) return "";
            return v.ToString();
        }
    }
}
