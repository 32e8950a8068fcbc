/*
 * Describes one condition on a single column of a shared view and turns it into a SQL where-clause
 * fragment and a readable Japanese description. The abstract base holds the column name, the
 * operator and up to two values as data-contract members, and lists its subclasses as known types
 * so a serialized condition comes back as the right subclass. Each subclass turns the values into
 * SQL literals (numbers, dates, Unicode strings) and passes them, with the bracket-quoted column,
 * to sql比較, which maps the operator to a comparison; the raw-SQL subclass skips all of this.
 * getタイトル builds the description from the same fields, and the date subclass changes only how its
 * values are displayed.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace mm70toolbox項目条件
{
	/// <summary>
	/// データ項目（共通ビューの列）ひとつの条件
	/// </summary>
	[DataContract(Namespace = "multimarker")]
	[KnownType(typeof(mm50項目条件_数値))]
	[KnownType(typeof(mm50項目条件_日付))]
	[KnownType(typeof(mm50項目条件_文字列))]
	[KnownType(typeof(mm50項目条件_SQL))]
	public abstract class mm50項目条件
	{
		/// <summary>
		/// Not every subclass accepts every operator: sql比較 throws for mm含む and mm含まない, so only the
		/// string subclass can use them.
		/// </summary>
		[DataContract(Namespace = "multimarker")]
		public enum mmOp_e
		{
			[EnumMember] mm等しい,
			[EnumMember] mm等しくない,
			[EnumMember] mm含む,
			[EnumMember] mm含まない,
			[EnumMember] mm以上,
			[EnumMember] mm以下,
			[EnumMember] mmより小さい,
			[EnumMember] mm範囲,
			[EnumMember] mm以上未満,
			[EnumMember] 空,
			[EnumMember] 非空,
		}

		[DataMember] public string ColumnName { get; set; }
		[DataMember] public mmOp_e Op { get; set; }
		/// <summary>
		/// v2 is read only by the two-value operators mm範囲 and mm以上未満.
		/// </summary>
		[DataMember] public object v1 { get; set; }
		[DataMember] public object v2 { get; set; }

		/// <summary>共通ビューの行を選ぶ条件（where 句の式）</summary>
		public abstract string getSql();

		/// <summary>条件の説明</summary>
		public virtual string getタイトル()
		{
			// Both values are formatted up front, even for one-value operators; a null value
			// becomes an empty string rather than an exception.
			string a = x表示(v1), b = x表示(v2);
			switch (Op)
			{
				case mmOp_e.mm等しい: return string.Format("{0}が{1}と等しい", ColumnName, a);
				case mmOp_e.mm等しくない: return string.Format("{0}が{1}と等しくない", ColumnName, a);
				case mmOp_e.mm含む: return string.Format("{0}が「{1}」を含む", ColumnName, a);
				case mmOp_e.mm含まない: return string.Format("{0}が「{1}」を含まない", ColumnName, a);
				case mmOp_e.mm以上: return string.Format("{0}が{1}以上", ColumnName, a);
				case mmOp_e.mm以下: return string.Format("{0}が{1}以下", ColumnName, a);
				case mmOp_e.mmより小さい: return string.Format("{0}が{1}未満", ColumnName, a);
				case mmOp_e.mm範囲: return string.Format("{0}が{1}以上{2}以下", ColumnName, a, b);
				case mmOp_e.mm以上未満: return string.Format("{0}が{1}以上{2}未満", ColumnName, a, b);
				case mmOp_e.空: return string.Format("{0}が空白", ColumnName);
				case mmOp_e.非空: return string.Format("{0}が空白でない", ColumnName);
				// Every declared member has its own case, so only a value outside the enum, such
				// as a cast integer, reaches here.
				default: return ColumnName;
			}
		}

		protected virtual string x表示(object v)
		{
			return v == null ? "" : v.ToString();
		}

		protected string sql列()
		{
			// Closing brackets are doubled so the name stays one identifier, e.g. a]b becomes
			// [a]]b].
			return "[" + ColumnName.Replace("]", "]]") + "]";
		}

		/// <summary>値を SQL のリテラルにした a, b と列 c の比較</summary>
		protected string sql比較(string c, string a, string b)
		{
			// a and b must already be SQL literals; for a range the column appears twice, e.g.
			// mm範囲 with 10 and 20 gives [x] >= 10 and [x] <= 20.
			switch (Op)
			{
				case mmOp_e.mm等しい: return string.Format("{0} = {1}", c, a);
				case mmOp_e.mm等しくない: return string.Format("{0} <> {1}", c, a);
				case mmOp_e.mm以上: return string.Format("{0} >= {1}", c, a);
				case mmOp_e.mm以下: return string.Format("{0} <= {1}", c, a);
				case mmOp_e.mmより小さい: return string.Format("{0} < {1}", c, a);
				case mmOp_e.mm範囲: return string.Format("{0} >= {1} and {0} <= {2}", c, a, b);
				case mmOp_e.mm以上未満: return string.Format("{0} >= {1} and {0} < {2}", c, a, b);
				case mmOp_e.空: return string.Format("{0} is null", c);
				case mmOp_e.非空: return string.Format("{0} is not null", c);
				default: throw new ApplicationException("使用できない演算子が指定されました：" + Op.ToString());
			}
		}
	}

	/// <summary>数値の項目の条件（値は数値の文字列）</summary>
	[DataContract(Namespace = "multimarker")]
	public class mm50項目条件_数値 : mm50項目条件
	{
		public mm50項目条件_数値()
		{
		}

		public mm50項目条件_数値(string 列名, mmOp_e op, object v1, object v2)
		{
			ColumnName = 列名;
			Op = op;
			this.v1 = v1;
			this.v2 = v2;
		}

		public override string getSql()
		{
			// Both values are converted whatever the operator, so a non-numeric v2 throws even for
			// a one-value comparison.
			return sql比較(sql列(), x数値(v1), x数値(v2));
		}

		static string x数値(object v)
		{
			if (v == null || v.ToString() == "") return "null";
			decimal d;
			// Invariant culture is tried first, and then the current one, e.g. "1,5" fails the
			// invariant Float style, which allows no thousands separator, but parses as 1.5 in a
			// culture that uses a decimal comma.
			if (!decimal.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
				&& !decimal.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out d))
			{
				throw new ApplicationException("数値を指定してください");
			}
			// Writing with the invariant culture keeps a period as the decimal point in the SQL,
			// e.g. 1e3 becomes 1000.
			return d.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>日付の項目の条件（値は DateTime）</summary>
	[DataContract(Namespace = "multimarker")]
	public class mm50項目条件_日付 : mm50項目条件
	{
		public override string getSql()
		{
			string c = sql列();
			switch (Op)
			{
				case mmOp_e.mm等しい:
					// Equality means the whole day, from midnight of v1 up to but not including
					// the next midnight, so values with a time of day still match.
					return string.Format("{0} >= {1} and {0} < {2}", c, x日付(v1, 0), x日付(v1, 1));
				case mmOp_e.mm以上:
					return string.Format("{0} >= {1}", c, x日付(v1, 0));
				case mmOp_e.mm以下:
					// Less than the next midnight, so the whole last day is included.
					return string.Format("{0} < {1}", c, x日付(v1, 1));
				case mmOp_e.mm範囲:
					return string.Format("{0} >= {1} and {0} < {2}", c, x日付(v1, 0), x日付(v2, 1));
				default:
					// The remaining operators compare against midnight of the given day.
					return sql比較(c, x日付(v1, 0), x日付(v2, 0));
			}
		}

		protected override string x表示(object v)
		{
			// In this custom format, "/" is replaced by the current culture's date separator.
			return v is DateTime ? ((DateTime)v).ToString("yyyy/M/d") : base.x表示(v);
		}

		/// <summary>日付のリテラル（その日の n 日後）</summary>
		static string x日付(object v, int n)
		{
			if (v == null) return "null";
			// A string value is parsed with the invariant culture, and text that does not parse
			// throws.
			DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture);
			return "'" + d.Date.AddDays(n).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
		}
	}

	/// <summary>文字列の項目の条件</summary>
	[DataContract(Namespace = "multimarker")]
	public class mm50項目条件_文字列 : mm50項目条件
	{
		public mm50項目条件_文字列(string 列名, mmOp_e op, string 値)
		{
			ColumnName = 列名;
			Op = op;
			v1 = 値;
		}

		public override string getSql()
		{
			// A null column counts as an empty string, so 空 matches both null and empty values.
			string c = "isnull(" + sql列() + ", N'')";
			string v = (v1 ?? "").ToString().Replace("'", "''");
			// The [ is escaped first so the brackets added for % and _ are not escaped again, e.g.
			// 5%_a becomes 5[%][_]a.
			string like = v.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
			switch (Op)
			{
				case mmOp_e.mm含む: return string.Format("{0} like N'%{1}%'", c, like);
				case mmOp_e.mm含まない: return string.Format("{0} not like N'%{1}%'", c, like);
				case mmOp_e.空: return string.Format("{0} = N''", c);
				case mmOp_e.非空: return string.Format("{0} <> N''", c);
				default: return sql比較(c, "N'" + v + "'", null);
			}
		}
	}

	/// <summary>SQL の式そのままの条件（where 句と、選ぶ列）</summary>
	[DataContract(Namespace = "multimarker")]
	public class mm50項目条件_SQL : mm50項目条件
	{
		[DataMember] public string sqlWhere { get; set; }
		/// <summary>
		/// getSql and getタイトル read only sqlWhere; this value is kept for callers.
		/// </summary>
		[DataMember] public string sql選択列 { get; set; }

		public mm50項目条件_SQL(string where, string cols)
		{
			sqlWhere = where;
			sql選択列 = cols;
		}

		public override string getSql()
		{
			return sqlWhere;
		}

		public override string getタイトル()
		{
			return sqlWhere;
		}
	}
}
