/*
 * Loads the horizontal data table from the database, corrects numeric values in place using
 * per-item rules, then saves the changes and writes a CSV log of every change. The constructor
 * reads four rule sets from the item code table: decimal-fix patterns and maximum values, each for
 * the 健診データ rows and the 問診 rows, keyed by item name. doRun fills the table through an adapter and
 * runs every row through convert once per rule set. It calls Update and writes the log only when
 * at least one change was logged. ConvertLog is the state shared between conversion and output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace mm60PlgSv連合会取り込み
{
	class clsAutoDataCorrection
	{
		private const string MSG_OVER_MAX_VALUE = "最大値を超えました｡";
		private const string MSG_TYPE_CAST_ERROR = "型式間違いのデータです。";
		//列名（DB項目）
		private const string COL_NAME_MAX_VALUE = "最大値";
		private const string COL_NAME_ROUND_RULE = "小数点修正パターン";
		//テーブル名
		private const string VALUE_IN_COL_KENSHIN = "健診データ";
		private const string VALUE_IN_COL_MONSHIN = "問診";
		//ルール格納KEY
		private const string RULE_COL_NAME = "列名";
		private const string RULE_VALUE = "値";
		//テーブル名
		private const string TBL_YOKONARABI = "tbl_yoko";
		//ヘッダー
		private const string CONVERT_LOG_HEADER = "No,行番号,項目名,変換理由,変換前,変換後";
		//SQL文
		private const string SQL_KENSA_KOMOKU = @"
            select
                case when [列名] like '質問%' then [列名] else [ＸＭＬ表示名] end as 項目名,
                [列名],
                [{target_col}]
            from
                [{tbl_kensa}]
            where
                [テーブル名] = '{tbl_name}'
            AND [列名] <> ''
            AND [{target_col}] IS NOT NULL
        ";

		private class DataType
		{
			public const int Kenshin = 0;
			public const int Monshin = 1;
		}
		private class RuleType
		{
			public const string Round = "1";
			public const string Rate100 = "2";
			public const string Rate1000 = "3";
		}
		//ルール格納DICTIONARY
		private Dictionary<string, Dictionary<string, string>>[] ConvertRule_MaxValue = new Dictionary<string, Dictionary<string, string>>[2];
		/// <summary>
		/// Both arrays are indexed by DataType.Kenshin (0) or DataType.Monshin (1). Each entry maps
		/// an item name to a small dictionary holding the 列名 under RULE_COL_NAME and the rule value
		/// under RULE_VALUE.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>>[] ConvertRule_Round = new Dictionary<string, Dictionary<string, string>>[2];

		//変換ログ
		private List<string> ConvertLog = new List<string>();
		//エラーログ
		private List<string> ErrorLog = new List<string>();
		//変換ログファイル名
		private string ConvertLogFileName = "";
		//--------------------------------------------------
		//コンストラクタ
		//--------------------------------------------------
		public clsAutoDataCorrection(string convertLogFileName)
		{
			ConvertLogFileName = convertLogFileName;
			//値を置換えたSQL文を生成
			string sql = SQL_KENSA_KOMOKU.Replace("{tbl_kensa}", "mm70_m検査項目コード対応");

			// Each of the four queries fills {target_col} with the rule column and {tbl_name} with
			// the table value, so an item gets an entry only when its rule of that kind is not
			// null and its 列名 is not empty.
			string sql3 = "";
			//最大値の変換ルールを健診データと問診データ別に作成
			sql3 = sql;
			sql3 = sql3.Replace("{target_col}", COL_NAME_MAX_VALUE);
			sql3 = sql3.Replace("{tbl_name}", VALUE_IN_COL_KENSHIN);
			this.ConvertRule_MaxValue[DataType.Kenshin] = createConvertRule(sql3);

			sql3 = sql;
			sql3 = sql3.Replace("{target_col}", COL_NAME_MAX_VALUE);
			sql3 = sql3.Replace("{tbl_name}", VALUE_IN_COL_MONSHIN);
			this.ConvertRule_MaxValue[DataType.Monshin] = createConvertRule(sql3);

			//小数点修正の変換ルールを健診データと問診データ別に作成
			sql3 = sql;
			sql3 = sql3.Replace("{target_col}", COL_NAME_ROUND_RULE);
			sql3 = sql3.Replace("{tbl_name}", VALUE_IN_COL_KENSHIN);
			this.ConvertRule_Round[DataType.Kenshin] = createConvertRule(sql3);

			sql3 = sql;
			sql3 = sql3.Replace("{target_col}", COL_NAME_ROUND_RULE);
			sql3 = sql3.Replace("{tbl_name}", VALUE_IN_COL_MONSHIN);
			this.ConvertRule_Round[DataType.Monshin] = createConvertRule(sql3);
		}
		//--------------------------------------------------
		//実行処理
		//--------------------------------------------------
		public void doRun()
		{
			//横並びデータの取得
			SqlDataAdapter adapter = getAdapter();
			DataSet ds = getDataSet(adapter);
			DataTable dt = ds.Tables[TBL_YOKONARABI];
			//自動変換処理
			doCorrectionInDataTable(dt);
			// When convert logged nothing, the database is not updated and no log file is created
			// or overwritten.
			if (this.isConvertLog())
			{
				adapter.Update(ds, clsAutoDataCorrection.TBL_YOKONARABI);
				//ログ出力
				outputConvertLog();
			}
		}
		//--------------------------------------------------
		//SQLAdapter取得処理
		//--------------------------------------------------
		private SqlDataAdapter getAdapter()
		{
			//横並びデータ取得
			string sql = clsFunc.getSqlYokonarabi_data();
			sql = sql.Replace("{table}", "mm70_登録_横並び");
			SqlCommand cmd = clsDataBase.getInstance().createCommand(sql);
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.SelectCommand = cmd;
			// The command builder attaches itself to the adapter so that Update can generate write
			// commands from the select. The local variable is not used again.
			SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
			return adapter;
		}
		//--------------------------------------------------
		//DATASET取得処理
		//--------------------------------------------------
		private DataSet getDataSet(SqlDataAdapter da)
		{
			//横並びデータ
			DataSet ds = new DataSet();
			da.Fill(ds, TBL_YOKONARABI);
			return ds;
		}
		//--------------------------------------------------
		//変換ルール取得処理
		//--------------------------------------------------
		private Dictionary<string, Dictionary<string, string>> createConvertRule(string sql)
		{
			Dictionary<string, Dictionary<string, string>> ruleByItemName = new Dictionary<string, Dictionary<string, string>>();
			DataTable dt = clsDataBase.getInstance().doSqlQuery(sql);
			foreach (DataRow dr in dt.Rows)
			{
				// The key is the 項目名 column, which holds the 列名 for items starting with 質問 and the
				// XML display name otherwise. It must equal a DataTable column caption for the
				// rule to apply. When several rows share a key, only the first is kept.
				string key = dr[0].ToString();
				if (ruleByItemName.ContainsKey(key) == false)
				{
					Dictionary<string, string> oldNewPair = new Dictionary<string, string>();
					// dr[1], the 列名, is what the log later shows as the item name, not the lookup
					// key.
					oldNewPair.Add(RULE_COL_NAME, dr[1].ToString());
					oldNewPair.Add(RULE_VALUE, dr[2].ToString());
					ruleByItemName.Add(key, oldNewPair);
				}
			}
			return ruleByItemName;
		}
		//--------------------------------------------------
		//データテーブル修正処理
		//--------------------------------------------------
		private void doCorrectionInDataTable(DataTable dt)
		{
			// Each row gets the 健診 rules and then the 問診 rules, so the second pass sees any value
			// the first pass already wrote into the row.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				//データ列処理
				doCorrectionInDataRow(dt.Rows[i], i, DataType.Kenshin);

				//問診データ列処理
				doCorrectionInDataRow(dt.Rows[i], i, DataType.Monshin);
			}
		}
		private void doCorrectionInDataRow(DataRow row, int rowPos, int type)
		{
			string colName = "";
			string oldValue = "";
			foreach (DataColumn col in row.Table.Columns)
			{
				colName = col.Caption;
				if (row[colName] == null)
				{
					continue;
				}
				// DBNull turns into an empty string, so database nulls are skipped here together
				// with empty strings.
				if (string.IsNullOrEmpty(row[colName].ToString()))
				{
					continue;
				}
				// convert returns the value whether or not it changed, and any non-empty result is
				// written back to the cell.
				oldValue = convert(row[colName].ToString(), rowPos, colName, type);
				if (string.IsNullOrEmpty(oldValue))
				{
					continue;
				}
				row[colName] = oldValue;
			}
		}
		//--------------------------------------------------
		//データ変換処理
		//--------------------------------------------------
		private string convert(string value, int rowPos, string colName, int type)
		{
			string roundRule = "";
			string viewColName = "";
			string oldValue = value;
			//小数点修正ルール取得
			double doubleValue = 0;
			// The decimal fix applies only to values that parse as a double and have a fractional
			// part. Whole numbers and text pass through untouched.
			if (tryGetRoundRule(colName, type, out roundRule, out viewColName))
			{
				if (double.TryParse(value, out doubleValue))
				{
					if (isDesimal(doubleValue))
					{
						switch (roundRule)
						{
							// Pattern 1 rounds half away from zero, e.g. 2.5 becomes 3 and -2.5
							// becomes -3. Patterns 2 and 3 scale by 100 and 1000, e.g. 0.25
							// becomes 25 or 250.
							case RuleType.Round:
								value = Math.Round(doubleValue, 0, MidpointRounding.AwayFromZero).ToString();
								break;
							case RuleType.Rate100:
								value = (doubleValue * 100).ToString();
								break;
							case RuleType.Rate1000:
								value = (doubleValue * 1000).ToString();
								break;
						}
						//該当指摘コメントを追加
						this.addConvertLog(rowPos, viewColName, clsAutoDataCorrection.MSG_TYPE_CAST_ERROR, oldValue, value);
					}
				}
			}
			//設定最大値取得
			double maxValue = 0;
			// The maximum check runs on the value after the decimal fix, so one cell can log
			// twice. For example, 0.25 with pattern 2 and maximum 20 becomes 25 and then 20.
			if (tryGetMaxValue(colName, type, out maxValue, out viewColName))
			{
				//値が設定最大値を超えている場合、最大値を設定
				if (double.TryParse(value, out doubleValue))
				{
					if (doubleValue > maxValue)
					{
						// oldValue is reset here so the second log entry shows the intermediate
						// value rather than the original input.
						oldValue = value;
						value = maxValue.ToString();
						//該当指摘コメントを追加
						this.addConvertLog(rowPos, viewColName, clsAutoDataCorrection.MSG_OVER_MAX_VALUE, oldValue, value);
					}
				}
			}
			return value;
		} 
		//--------------------------------------------------
		//小数点設定取得処理
		//--------------------------------------------------
		private bool tryGetRoundRule(string colName, int type, out string roundRoule, out string viewColName)
		{
			roundRoule = "";
			viewColName = "";
			//小数点の修正が設定されていない場合は処理抜け
			if(this.ConvertRule_Round[type].ContainsKey(colName) == false)
			{
				//変換なし
				return false;
			}
			//小数点修正のルールを取得
			roundRoule = this.getConvertRuleValue(this.ConvertRule_Round[type][colName]);
			viewColName = this.getConvertRuleColName(this.ConvertRule_Round[type][colName]);
			//変換あり
			return true;
		}
		//--------------------------------------------------
		//最大値取得処理
		//--------------------------------------------------
		private bool tryGetMaxValue(string colName, int type, out double maxValue, out string viewColName)
		{
			maxValue = 0;
			viewColName = "";
			//設定最大値の設定がされていない場合は処理抜け
			if(this.ConvertRule_MaxValue[type].ContainsKey(colName) == false)
			{
				return false;
			}
			//設定最大値の値を取得
			if (false == double.TryParse(this.getConvertRuleValue(this.ConvertRule_MaxValue[type][colName]), out maxValue))
			{
				return false;
			}
			viewColName = this.getConvertRuleColName(this.ConvertRule_MaxValue[type][colName]);
			//変換あり
			return true;
		}
		//--------------------------------------------------
		//変換ルール列名取得
		//--------------------------------------------------
		private string getConvertRuleColName(Dictionary<string, string> ruleVal)
		{
			return this.getConvertRuleData(ruleVal, RULE_COL_NAME);
		}
		//--------------------------------------------------
		//変換ルール値取得
		//--------------------------------------------------
		private string getConvertRuleValue(Dictionary<string, string> ruleVal)
		{
			return this.getConvertRuleData(ruleVal, RULE_VALUE);
		}
		//--------------------------------------------------
		//変換ルール取得処理
		//--------------------------------------------------
		private string getConvertRuleData(Dictionary<string, string> ruleVal, string fdName)
		{
			return ruleVal[fdName];
		}
		//--------------------------------------------------
		//小数点判定処理
		//--------------------------------------------------
		private bool isDesimal(double dValue)
		{
			//小数か判定
			return ((dValue - Math.Floor(dValue)) != 0);
		}
		//--------------------------------------------------
		//変換ログ追加処理
		//--------------------------------------------------
		private void addConvertLog(int rowPos, string colName, string errMsg, string oldValue, string newValue)
		{
			// Row numbers are stored 1-based. The leading No column is added later by outputCsv.
			string[] logData = { (rowPos + 1).ToString(), colName, errMsg, oldValue, newValue };
			this.ConvertLog.Add(string.Join(",", logData));
		}
		//--------------------------------------------------
		//データ変換有無取得処理
		//--------------------------------------------------
		public bool isConvertLog()
		{
			return this.ConvertLog.Count > 0;
		}
		//--------------------------------------------------
		//変換ログ出力処理
		//--------------------------------------------------
		private void outputConvertLog()
		{
			this.outputCsv(this.ConvertLogFileName, CONVERT_LOG_HEADER, this.ConvertLog);
		}
		//--------------------------------------------------
		//CSVファイル出力処理
		//--------------------------------------------------
		private void outputCsv(string csvFile, string header, List<string> data)
		{
			// The file is overwritten, not appended. Each line gets a 1-based sequence number
			// before the logged fields, matching CONVERT_LOG_HEADER.
			using (StreamWriter sw = new StreamWriter(csvFile, false, Encoding.GetEncoding("UTF-8")))
			{
				sw.WriteLine(header);
				for(int i = 0; i < data.Count; i++)
				{
					sw.WriteLine(((i + 1).ToString() + "," + data[i]));
				}
			}
		}
	}
}
