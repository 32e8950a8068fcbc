/*
 * Validates one imported record, a map from field name to string value, against the column
 * metadata of the table behind its data type, and collects errors with 1-based column positions. A
 * single factory instance builds one validator per data type when it is created. It gives the
 * FKAC163 and FKAC164 validators the set of item codes from the item code table. FKAC171 gets a
 * new validator without a code set on every request. Each validator reuses its ErrorList and
 * clears it at the start of every hasValidate call, so errors must be read before the next call on
 * the same validator.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace mm60PlgSv連合会取り込み
{
	/// <summary>
	/// バリデーション取得
	/// </summary>
	class clsDataTypeValidatorFactory
	{

		private Dictionary<string, clsDataTypeValidator> dic = new Dictionary<string, clsDataTypeValidator>();
		private static clsDataTypeValidatorFactory factory = new clsDataTypeValidatorFactory();

		private clsDataTypeValidatorFactory()
		{
			HashSet<string> jlac10Set = createJLAC10Set();
			foreach (string type in clsFunc.getDataTypes())
			{
				if ("FKAC163".Equals(type) || "FKAC164".Equals(type))
				{
					dic.Add(type, new clsDataTypeValidator(type, jlac10Set));
				}
				else
				{

					dic.Add(type, new clsDataTypeValidator(type));
				}
			}

		}

		/// <summary>
		/// インスタンスを返します。
		/// </summary>
		public static clsDataTypeValidatorFactory getInstance()
		{
			return factory;
		}

		/// <summary>
		/// データ形式に対しバリデーターを取得します。
		/// </summary>
		public clsDataTypeValidator getDataTypeValidator(string dataType)
		{
			if (dataType.Equals("FKAC171"))
			{
				return new clsDataTypeValidator(dataType, null);
			}
			else
			{
				// Other types are mapped through clsFunc.getDataType to a shared validator. A
				// mapped type the constructor did not build throws KeyNotFoundException.
				return dic[clsFunc.getDataType(dataType)];
			}
		}

		private HashSet<string> createJLAC10Set()
		{
			HashSet<string> retValue = new HashSet<string>();
			string sql = @"select [項目コード] from {table} order by [順番号]";
			sql = sql.Replace("{table}", "mm70_m検査項目コード対応");
			DataTable dt = clsDataBase.getInstance().doSqlQuery(sql);

			foreach (DataRow dr in dt.Rows)
			{
				retValue.Add(dr["項目コード"].ToString());
			}

			return retValue;
		}
	}

	/// <summary>
	/// ローカルDB情報から必要な情報を保持するクラスです
	/// </summary>
	class clsDataTypeValidator
	{

		private DataTable table = null;
		private HashSet<string> jlac10Set = null;

		public List<clsValidationError> ErrorList = new List<clsValidationError>();


		public clsDataTypeValidator(string dataType, HashSet<string> jlac10Set = null)
		{
			this.jlac10Set = jlac10Set;
			// The table holds one row per column, with COLUMN_NAME, IS_NULLABLE, DATA_TYPE and
			// length fields, which every check below reads.
			table = clsDataAccess.getColumnInfo(clsFunc.getDataTypeTable(dataType));
		}

		/// <summary>
		/// データが有効か判定します。
		/// </summary>
		public bool hasValidate(clsCsvFileReader.HeaderData header, Dictionary<string, string> data)
		{
			// The factory hands the same validator to every caller of a type, and the lock
			// serializes the clear-and-fill of its shared ErrorList.
			lock (ErrorList)
			{
				ErrorList.Clear();
				// keyList keeps the record's key order so that each error can report its field's
				// position.
				List<string> keyList = new List<string>(data.Keys);
				// ヘッダーチェック
				allHeaderCheck(header, data);
				// フィールドチェック
				foreach (var pair in data)
				{
					allCheck(header, pair, keyList);
				}
				if (jlac10Set != null)
				{
					checkJLAC10(data, keyList);
				}
			}

			return 0 >= ErrorList.Count;
		}
		
		/// <summary>
		/// 全ヘッダーチェックを実行します。
		/// </summary>
		private bool allHeaderCheck(clsCsvFileReader.HeaderData header, Dictionary<string, string> data)
		{
			bool retValue = true;
			return retValue;
		}
		/// <summary>
		/// 全チェックを実行します。
		/// </summary>
		private bool allCheck(clsCsvFileReader.HeaderData header, KeyValuePair<string, string> pair, List<string> keyList)
		{
			string field = pair.Key;
			// Single quotes are doubled so that a field name containing one still forms a valid
			// DataTable.Select filter. A name with no metadata row is reported as unknown and gets
			// no other check.
			DataRow[] rows = table.Select("COLUMN_NAME = '" + field.Replace("'", "''") + "'");
			DataRow row = rows.Length > 0 ? rows[0] : null;
			int rowsCount = rows.Length;
			if (0 >= rowsCount)
			{
				ErrorList.Add(new clsValidationError(pair, "存在しない項目が設定されています", keyList.IndexOf(field)));
			}
			else
			{
				// All three checks run independently, so one field can add up to three errors.
				if (!checkNull(pair, row))
				{
					ErrorList.Add(new clsValidationError(pair, "必須項目が設定されてません", keyList.IndexOf(field)));
				}
				if (!checkType(pair, row))
				{
					ErrorList.Add(new clsValidationError(pair, "型が一致しません", keyList.IndexOf(field)));
				}
				if (!checkLength(pair, row))
				{
					ErrorList.Add(new clsValidationError(pair, "桁数がオーバーしています", keyList.IndexOf(field)));
				}
			}
			return 0 >= ErrorList.Count;
		}

		/// <summary>
		/// Nullチェックを行います。
		/// </summary>
		private bool checkNull(KeyValuePair<string, string> pair, DataRow row)
		{
			bool retValue = true;
			if (row["IS_NULLABLE"].ToString().ToLower().Equals("yes"))
			{
				return retValue;
			}
			else
			{
				// For a non-nullable column, a null or empty value fails.
				retValue = pair.Value != null && 0 < pair.Value.Length;
			}
			return retValue;
		}

		/// <summary>
		/// 型のチェックを行います。
		/// </summary>
		private bool checkType(KeyValuePair<string, string> pair, DataRow row)
		{
			bool retValue = true;
			// Empty values pass here and in checkLength, because emptiness is judged only by
			// checkNull.
			if (pair.Value == null || 0 == pair.Value.Length)
			{
				return retValue;
			}
			switch (row["DATA_TYPE"].ToString().ToLower())
			{
				case "int":
				case "bint":
				case "numeric":
					double dblRes;
					// Numeric types accept anything double.TryParse accepts, so "1.5" passes for
					// an int column.
					retValue = double.TryParse(pair.Value, out dblRes);
					break;
				default:
					break;
			}

			return retValue;
		}

		/// <summary>
		/// 桁数のチェックを行います。
		/// </summary>
		private bool checkLength(KeyValuePair<string, string> pair, DataRow row)
		{
			bool retValue = true;
			if (pair.Value == null || 0 == pair.Value.Length)
			{
				return retValue;
			}
			switch (row["DATA_TYPE"].ToString().ToLower())
			{
				case "nvarchar":
				case "varchar":
					retValue = pair.Value.Length <= int.Parse(row["CHARACTER_MAXIMUM_LENGTH"].ToString());
					break;
				case "int":
				case "bint":
					// For integers the whole string, including any sign, is counted against
					// NUMERIC_PRECISION.
					retValue = pair.Value.Length <= int.Parse(row["NUMERIC_PRECISION"].ToString());
					break;
				case "numeric":
					int preci = int.Parse(row["NUMERIC_PRECISION"].ToString());
					int scale = int.Parse(row["NUMERIC_SCALE"].ToString());
					// numeric(5,2) allows 3 integer digits and 2 fraction digits, so "123.45"
					// passes and "1234" fails.
					preci = preci - scale;
					int index = pair.Value.IndexOf(".");
					if (0 > index)
					{
						retValue = pair.Value.Length <= preci;
					}
					else if (0 < index)
					{
						string[] ary = pair.Value.Split(new char[] { '.' });
						retValue = (ary[0].Length <= preci) && ary[1].Length <= scale;
					}
					break;
				default:
					break;
			}

			return retValue;
		}

		/// <summary>
		/// JLAC10の存在チェックを実行します。
		/// </summary>
		private bool checkJLAC10(Dictionary<string, string> data, List<string> keyList)
		{
			bool retValue = true;
			string key = "検査項目コード";
			// The record must contain 検査項目コード, or the indexer throws KeyNotFoundException. The
			// method returns true either way, and a code not in the set is reported through
			// ErrorList.
			KeyValuePair<string, string> pair = new KeyValuePair<string, string>(key, data[key]);

			if (!jlac10Set.Contains(pair.Value))
			{
				ErrorList.Add(new clsValidationError(pair, "存在しない項目が設定されています", keyList.IndexOf(pair.Key)));

			}

			return retValue;
		}
	}

	/// <summary>
	/// 取り込み時のバリデーション結果を取得します。
	/// </summary>
	class clsValidationError
	{
		public String FieldName = "";
		public String Message = "";
		public int Size = 0;
		public int ColumnIdx = 0;
		public String Value = "";

		public clsValidationError(KeyValuePair<string, string> pair, string msg, int idx)
		{
			FieldName = pair.Key;
			Value = pair.Value;
			Message = msg;
			Size = pair.Value.Length;
			// ColumnIdx is 1-based, so a field missing from keyList (IndexOf returns -1) yields 0.
			ColumnIdx = idx + 1;
		}

		public clsValidationError(string msg)
		{
			Message = msg;
		}
	}

}
