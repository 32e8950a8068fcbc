/*
 * Runs SQL over connections from mm40Database.zzzSqlConnection. ExecuteSqlTransaction sends a list
 * of statements in one transaction, and ExecuteReader returns an open reader that owns its
 * connection. Both rethrow a SqlException as a plain Exception carrying only its message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using mm50simple;

namespace ZenviTra;

internal class SqlHelper
{
	public static string ホスト
	{
		set
		{
			throw new Exception("このメソッドは未実装です。");
		}
	}

	/// <summary>
	/// クエリを実行します。
	/// </summary>
	/// <param name="cmdTextList">SQLのArrayList</param>
	public static void ExecuteSqlTransaction(ArrayList cmdTextList)
	{
		using SqlConnection sqlConnection = mm40Database.zzzSqlConnection();
		sqlConnection.Open();
		SqlCommand sqlCommand = new SqlCommand();
		sqlCommand.Connection = sqlConnection;
		using (SqlTransaction sqlTransaction = sqlConnection.BeginTransaction())
		{
			sqlCommand.Transaction = sqlTransaction;
			try
			{
				for (int i = 0; i < cmdTextList.Count; i++)
				{
					string cmdText = cmdTextList[i].ToString();
					// Entries shorter than two characters after trimming, such as ";" or blanks,
					// are skipped rather than sent.
					if (cmdText.Trim().Length > 1)
					{
						sqlCommand.CommandText = cmdText;
						sqlCommand.ExecuteNonQuery();
					}
				}
				// This is reached only when every statement succeeded; a SqlException at any one
				// rolls back all earlier ones.
				sqlTransaction.Commit();
				sqlConnection.Close();
			}
			catch (SqlException ex)
			{
				sqlTransaction.Rollback();
				sqlConnection.Close();
				throw new Exception(ex.Message);
			}
		}
	}

	/// <summary>
	/// SqlDataReaderを取得します。
	/// </summary>
	/// <param name="cmdText">データを取得するためのSQL。</param>
	/// <returns>SqlDataReaderオブジェクト。</returns>
	public static SqlDataReader ExecuteReader(string cmdText)
	{
		SqlConnection sqlConnection = mm40Database.zzzSqlConnection();
		SqlCommand sqlCommand = new SqlCommand(cmdText, sqlConnection);
		try
		{
			sqlConnection.Open();
			// CloseConnection closes the connection when the reader closes, so the caller must
			// close or dispose the reader.
			return sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}
		catch (SqlException ex)
		{
			sqlConnection.Close();
			throw new Exception(ex.Message);
		}
	}
}
