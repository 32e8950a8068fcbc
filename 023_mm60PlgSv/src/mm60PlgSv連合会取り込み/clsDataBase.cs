/*
 * Wraps one shared SQL Server connection and transaction behind a singleton used by the import.
 * BeginTran opens the connection and starts a transaction. The command helpers then run on that
 * connection inside the transaction, and Commit or Rollback ends it and closes the connection.
 * doSqlQuery reads through the transaction while one is active and otherwise hands off to
 * mm40Database, while doSqlExec always hands off without passing this class's transaction.
 * doExecuteQuery2 writes row values into the INSERT text as literals instead of parameters.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// テーブルの読み書き処理のラッパーをまとめたクラスです
    /// </summary>
    class clsDataBase
    {
        /// <summary>
        /// A CommandTimeout of 0 lets commands run without a time limit.
        /// </summary>
        private const int TIME_OUT = 0;
        private static string CON_STRING { get { return mm40Database.ConnectionString; } }

        /// <summary>
        /// Created once when the class loads. con and trans are shared by every caller of
        /// getInstance.
        /// </summary>
        private static clsDataBase instance = new clsDataBase();
        private SqlConnection con = null;
        private SqlTransaction trans = null;

        /// <summary>
        /// DBにアクセスするためのオジェクトを返却する
        /// </summary>
        /// <returns></returns>
        public static clsDataBase getInstance()
        {
            return instance;
        }

        /// <summary>
        /// プライベート・コンストラクタでインスタンスへの外部からのアクセスを不可にする。
        /// </summary>
        private clsDataBase() { }

        /// <summary>
        /// コネクションの作成
        /// </summary>
        private void CreateConnection()
        {
            // Reuses an open connection and creates a new one only when none exists or the old one
            // is closed.
            if (con == null || con.State == ConnectionState.Closed)
            {
                con = new SqlConnection(CON_STRING);
                con.Open();
            }
        }

        /// <summary>
        /// コネクションのクローズ
        /// </summary>
        private void CloseConnection()
        {
            if (con != null)
            {
                con.Close();
                con = null;
            }

        }

        /// <summary>
        /// トランザクションを開始します
        /// </summary>
        public void BeginTran()
        {
            CreateConnection();
            // trans must be set here before Commit, Rollback or the command helpers are used.
            trans = con.BeginTransaction();
        }

        /// <summary>
        /// トランザクション中のSQLを確定させます
        /// </summary>
        public void Commit()
        {
            // SqlTransaction.Connection becomes null once the transaction has been committed or
            // rolled back, so a second Commit or Rollback does nothing. trans must not be null, so
            // BeginTran must come first.
            if (trans.Connection != null)
            {
                trans.Commit();
                CloseConnection();
            }
        }

        /// <summary>
        /// トランザクション中のSQLをキャンセルさせます
        /// </summary>
        public void Rollback()
        {
            if (trans.Connection != null)
            {
                trans.Rollback();
                CloseConnection();
            }
        }

        /// <summary>
        /// INSERT/UPDTAEを実行します
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int doExecuteQuery(string sql)
        {
            // Runs on the shared connection, which must already be open through BeginTran.
            SqlCommand command = new SqlCommand(sql, con, trans);
            command.CommandTimeout = TIME_OUT;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 指定したSQLに対応するパラメータ付きのコマンドオプンブエクトを作成して返却する
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public SqlCommand createCommand(string sql)
        {
            SqlCommand command = new SqlCommand(sql, con, trans);
            command.CommandTimeout = TIME_OUT;
            return command;
        }

        /// <summary>
        /// 指定したコマンドオプジェクトに対してパラメータを代入させて実行します
        /// </summary>
        /// <param name="command"></param>
        /// <param name="bindParams"></param>
        /// <returns></returns>
        public int doExecuteQuery(SqlCommand command, Dictionary<string, string> bindParams)
        {
            string key = "";
            foreach (KeyValuePair<string, string> kv in bindParams)
            {
                key = "@" + kv.Key;
                // The parameter is added as NVarChar only on first use. Later calls with the same
                // command just overwrite its value.
                if (!command.Parameters.Contains(key))
                {
                    command.Parameters.Add(key, SqlDbType.NVarChar);
                }
                // An empty string is sent as SQL NULL. The value must not be null, since Length is
                // read.
                if (kv.Value.Length == 0)
                {
                    command.Parameters[key].Value = SqlString.Null;
                }
                else
                {
                    command.Parameters[key].Value = kv.Value;
                }
            }
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// 指定したコマンドオプジェクトに対してパラメータを代入させて実行します
        /// </summary>
        /// <param name="command"></param>
        /// <param name="bindParams"></param>
        /// <returns></returns>
        public int doExecuteQuery(SqlCommand command, Dictionary<string, KeyValuePair<string, string>> bindParams)
        {
            string key = "";
            foreach (KeyValuePair<string, KeyValuePair<string, string>> kv in bindParams)
            {
                key = "@" + kv.Key;
                if (!command.Parameters.Contains(key))
                {
                    // The SQL type is fixed by the tag seen when the parameter is first added, and
                    // any unknown tag becomes NVarChar.
                    switch (kv.Value.Key)
                    {
                        case "int":
                            command.Parameters.Add(key, SqlDbType.Int);
                            break;
                        case "bigint":
                            command.Parameters.Add(key, SqlDbType.BigInt);
                            break;
                        case "datetime":
                            command.Parameters.Add(key, SqlDbType.DateTime);
                            break;
                        default:
                            command.Parameters.Add(key, SqlDbType.NVarChar);
                            break;
                    }
                    
                }
                if (kv.Value.Value.Length == 0)
                {
                    command.Parameters[key].Value = SqlString.Null;
                }
                else
                {
                    switch (kv.Value.Key)
                    {
                        case "int":
                            // The value is parsed as a double and truncated, so "12.7" becomes 12.
                            double d = double.Parse(kv.Value.Value);
                            command.Parameters[key].Value = (int)d;
                            break;
                        case "bigint":
                            // The parsed double is assigned to the BigInt parameter.
                            command.Parameters[key].Value = double.Parse(kv.Value.Value);
                            break;
                        case "datetime":
                            // DateTime.Parse uses the current culture's date formats.
                            command.Parameters[key].Value = DateTime.Parse(kv.Value.Value);
                            break;
                        default:
                            command.Parameters[key].Value = kv.Value.Value;
                            break;
                    }
                }
            }
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// INSERT/UPDATEを実行します
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="bindParams"></param>
        /// <returns></returns>
        public int doExecuteQuery(string sql, Dictionary<string, string> bindParams)
        {
            SqlCommand command = new SqlCommand(sql, con, trans);
            command.CommandTimeout = TIME_OUT;
            foreach (KeyValuePair<string, string> kv in bindParams)
            {
                if (kv.Value.Length == 0)
                {
                    // Every call builds a fresh command. An empty value becomes NULL through
                    // AddWithValue.
                    command.Parameters.AddWithValue("@" + kv.Key, SqlString.Null);
                }
                else
                {
                    command.Parameters.AddWithValue("@" + kv.Key, kv.Value);
                }
            }
            return command.ExecuteNonQuery();

        }

        /// <summary>
        /// 指定されたフィールドリストにある文字の項目はquoteつけ、無い項目はそのまま入れてINSERTを実行します
        /// </summary>
        /// <param name="stringField"></param>
        /// <param name="strSQL"></param>
        /// <param name="data"></param>
        public int doExecuteQuery2(List<string> stringField, string strSQL, Dictionary<string, string> data)
        {
            int iFIELD_MAX = 0;
            double number;
            strSQL += "(";
            // Values go out in the dictionary's enumeration order and are trimmed. With 氏名 as a
            // string field, {氏名:" a'b ", 年齢:"42", 区分:"A"} gives ('a''b',42,'A').
            foreach (KeyValuePair<string, string> kv in data)
            {
                if (stringField.Contains(kv.Key))
                {
                    if (kv.Value.Trim().Length == 0)
                        strSQL += "NULL,";
                    else
                        strSQL += "'" + kv.Value.Trim().Replace("'", "''") + "'" + ",";
                }
                else
                {
                    if (kv.Value.Trim().Length == 0)
                        strSQL += "NULL,";
                    else if (double.TryParse(kv.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        strSQL += kv.Value.Trim() + ",";
                    else
                        strSQL += "'" + kv.Value.Trim().Replace("'", "''") + "'" + ",";
                }
                iFIELD_MAX += 1;
            }
            // Drops the trailing comma and closes the value list.
            strSQL = strSQL.Substring(0, strSQL.Length - 1) + ")";

            // Runs inside the active transaction when there is one, and otherwise through
            // mm40Database.
            return (trans != null && trans.Connection != null) ? doExecuteQuery(strSQL) : doSqlExec(strSQL);
        }


        /// <summary>
        /// SELECTで件数を取得します
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int doSqlQueryCount(string sql)
        {
            DataTable tbl = doSqlQuery(sql);
            // Reads the first cell of the first row, so the query must return at least one row.
            return mm40Database.sqlCInt(tbl.Rows[0][0]);
        }

        /// <summary>
        /// SELECTを実行します
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable doSqlQuery(string sql)
        {
            if (trans != null && trans.Connection != null)
            {
                // トランザクション中はその接続で読む（書いたばかりの設定ファイルの行を読み直すため）
                DataTable tbl = new DataTable();
                new SqlDataAdapter(createCommand(sql)).Fill(tbl);
                return tbl;
            }
            // Outside a transaction, reading is handed off to mm40Database.
            return mm40Database.doSqlQuery(sql);
        }

        /// <summary>
        /// INSERT/UPDTAEを実行します
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int doSqlExec(string sql)
        {
            // Always handed off, even while a transaction is open here.
            return mm40Database.doSqlExec(sql);
        }

    }
}
