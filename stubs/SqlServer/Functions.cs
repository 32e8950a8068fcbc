// Stand-in for Microsoft SQL Server (a server that can't be had here): T-SQL built-in functions
// that SQLite lacks, registered through Mono.Data.Sqlite's SqliteFunction. Dates are kept as text
// 'yyyy-MM-dd HH:mm:ss.fff'; every function answers NULL for NULL or for a value it can't read.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Fn
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] Formats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d",
            "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "yyyyMMdd", "yyyyMMdd H:m:s", "yyyyMMdd H:m",
            "yyyy.M.d", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-ddTHH:mm:ssK", "MMM d yyyy h:mmtt", "MMM d yyyy  h:mmtt", "MMM  d yyyy  h:mmtt",
            "M/d/yyyy H:m:s", "M/d/yyyy", "H:m:s", "H:m"
        };

        public static void Register()
        {
            foreach (Type t in typeof(Fn).Assembly.GetTypes())
                if (t.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(t);
        }

        public static string Canon(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv); }

        public static bool ParseDate(object v, out DateTime d)
        {
            d = default(DateTime);
            if (v == null || v is DBNull) return false;
            if (v is DateTime) { d = (DateTime)v; return true; }
            if (v is long || v is int)
            {
                long n = Convert.ToInt64(v);
                // An integer from 10000101 to 99991231 is read as yyyyMMdd digits in this stub.
                // SQL Server converts an int to datetime only as a day count from 1900-01-01, so
                // values in this range would overflow there instead of naming a date.
                if (n >= 10000101 && n <= 99991231 && DateTime.TryParseExact(n.ToString(Inv), "yyyyMMdd", Inv, DateTimeStyles.None, out d)) return true;
                if (Math.Abs(n) < 3000000) { d = new DateTime(1900, 1, 1).AddDays(n); return true; }
                return false;
            }
            if (v is double) { double x = (double)v; if (Math.Abs(x) < 3000000) { d = new DateTime(1900, 1, 1).AddDays(x); return true; } return false; }
            string s = v.ToString().Trim();
            if (s.Length == 0) { d = new DateTime(1900, 1, 1); return true; }
            if (Quick(s, out d)) return true;
            if (DateTime.TryParseExact(s, Formats, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d))
            {
                if (d.Year == 1 && d.Month == 1 && d.Day == 1) d = new DateTime(1900, 1, 1).Add(d.TimeOfDay);
                return true;
            }
            return DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d) || DateTime.TryParse(s, new CultureInfo("ja-JP"), DateTimeStyles.AllowWhiteSpaces, out d);
        }

        /// <summary>yyyy-M-d / yyyy/M/d / yyyyMMdd, then [ T]H:m[:s[.f…]]: the usual forms, without trying every format.</summary>
        static bool Quick(string s, out DateTime d)
        {
            d = default(DateTime);
            int i = 0, n = s.Length;
            Func<int, int, int> num = (min, max) =>
            {
                int v = 0, k = 0;
                while (i < n && k < max && s[i] >= '0' && s[i] <= '9') { v = v * 10 + (s[i++] - '0'); k++; }
                return k >= min ? v : -1;
            };
            int y, mo, dd;
            if (n >= 8 && s[4] >= '0' && s[4] <= '9')
            {
                y = num(4, 4); mo = num(2, 2); dd = num(2, 2);
            }
            else
            {
                y = num(4, 4);
                if (y < 0 || i >= n || (s[i] != '-' && s[i] != '/' && s[i] != '.')) return false;
                char sep = s[i++];
                mo = num(1, 2);
                if (mo < 0 || i >= n || s[i++] != sep) return false;
                dd = num(1, 2);
            }
            if (y < 1 || mo < 1 || mo > 12 || dd < 1 || dd > DateTime.DaysInMonth(y, mo)) return false;
            int h = 0, mi = 0, se = 0; long frac = 0;
            if (i < n)
            {
                if (s[i] != ' ' && s[i] != 'T') return false;
                while (i < n && (s[i] == ' ' || s[i] == 'T')) i++;
                h = num(1, 2);
                if (h < 0 || h > 23 || i >= n || s[i++] != ':') return false;
                mi = num(1, 2);
                if (mi < 0 || mi > 59) return false;
                if (i < n && s[i] == ':')
                {
                    i++; se = num(1, 2);
                    if (se < 0 || se > 59) return false;
                    if (i < n && s[i] == '.')
                    {
                        i++;
                        int k = 0;
                        while (i < n && s[i] >= '0' && s[i] <= '9') { if (k < 7) { frac = frac * 10 + (s[i] - '0'); k++; } i++; }
                        for (; k < 7; k++) frac *= 10;
                    }
                }
                if (i != n) return false;
            }
            d = new DateTime(y, mo, dd, h, mi, se).AddTicks(frac);
            return true;
        }

        public static bool IsCanon(string s)
        {
            if (s == null || s.Length != 23) return false;
            for (int i = 0; i < 23; i++)
            {
                char c = s[i];
                bool ok = i == 4 || i == 7 ? c == '-' : i == 10 ? c == ' ' : i == 13 || i == 16 ? c == ':' : i == 19 ? c == '.' : c >= '0' && c <= '9';
                if (!ok) return false;
            }
            return true;
        }

        public static string NumStr(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e15) return ((long)d).ToString(Inv);
            return d.ToString("0.###############", Inv);
        }

        public static string Str(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is double) return NumStr((double)v);
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            if (v is DateTime) return Canon((DateTime)v);
            return Convert.ToString(v, Inv);
        }

        public static bool Num(object v, out double d)
        {
            d = 0;
            if (v == null || v is DBNull) return false;
            if (v is long || v is double || v is int || v is decimal) { d = Convert.ToDouble(v, Inv); return true; }
            return double.TryParse(Str(v), NumberStyles.Float, Inv, out d);
        }

        public static object Null(object v) { return v == null || v is DBNull ? null : v; }

        /// <summary>CONVERT(varchar, date, style).</summary>
        public static string DateStyle(DateTime d, int style)
        {
            string[] mon = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            string hm = d.ToString("h:mm", Inv) + (d.Hour < 12 ? "AM" : "PM");
            switch (style)
            {
                case 0: case 100: return mon[d.Month - 1] + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.Year + " " + hm.PadLeft(7);
                case 1: return d.ToString("MM/dd/yy", Inv);
                case 101: return d.ToString("MM/dd/yyyy", Inv);
                case 2: return d.ToString("yy.MM.dd", Inv);
                case 102: return d.ToString("yyyy.MM.dd", Inv);
                case 3: return d.ToString("dd/MM/yy", Inv);
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 4: return d.ToString("dd.MM.yy", Inv);
                case 104: return d.ToString("dd.MM.yyyy", Inv);
                case 5: return d.ToString("dd-MM-yy", Inv);
                case 105: return d.ToString("dd-MM-yyyy", Inv);
                case 8: case 108: case 24: return d.ToString("HH:mm:ss", Inv);
                case 10: return d.ToString("MM-dd-yy", Inv);
                case 110: return d.ToString("MM-dd-yyyy", Inv);
                case 11: return d.ToString("yy/MM/dd", Inv);
                case 111: return d.ToString("yyyy/MM/dd", Inv);
                case 12: return d.ToString("yyMMdd", Inv);
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 14: case 114: return d.ToString("HH:mm:ss:fff", Inv);
                case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: case 25: case 121: return Canon(d);
                case 23: return d.ToString("yyyy-MM-dd", Inv);
                case 126: case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
            }
            // A style number missing from the switch falls back to the 'yyyy-MM-dd HH:mm:ss.fff'
            // form in this stub. SQL Server rejects a style it does not support for date-to-string
            // conversion with an error.
            return Canon(d);
        }

        public static int Part(string p)
        {
            switch ((p ?? "").Trim().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return 1;
                case "quarter": case "qq": case "q": return 2;
                case "month": case "mm": case "m": return 3;
                case "dayofyear": case "dy": case "y": return 4;
                case "day": case "dd": case "d": return 5;
                case "week": case "wk": case "ww": return 6;
                case "weekday": case "dw": case "w": return 7;
                case "hour": case "hh": return 8;
                case "minute": case "mi": case "n": return 9;
                case "second": case "ss": case "s": return 10;
                case "millisecond": case "ms": return 11;
            }
            return 0;
        }

        public static object TypeInfo(string type, string what)
        {
            string b; int n1, n2;
            Rw.TypeName(type, out b, out n1, out n2);
            if (b == "integer") b = "int";
            if (b == "") b = "sql_variant";
            bool chr = b == "char" || b == "varchar" || b == "nchar" || b == "nvarchar" || b == "text" || b == "ntext";
            bool uni = b == "nchar" || b == "nvarchar" || b == "ntext";
            int len = n1 == -1 ? -1 : n1 >= 0 ? n1 : b == "text" ? 2147483647 : b == "ntext" ? 1073741823 : b == "varchar" || b == "nvarchar" || b == "char" || b == "nchar" ? 1 : 0;
            switch (what)
            {
                case "DATA_TYPE": return b;
                case "LEN": return chr || b == "varbinary" || b == "binary" ? (object)(long)(n1 == -2 && (b == "varbinary" || b == "binary") ? 1 : len) : null;
                case "OCTET": return chr ? (object)(long)(len < 0 ? -1 : uni && len < 1073741823 ? len * 2 : len) : null;
                case "PREC":
                    switch (b)
                    {
                        case "tinyint": return 3L; case "smallint": return 5L; case "int": return 10L; case "bigint": return 19L;
                        case "decimal": case "numeric": return (long)(n1 > 0 ? n1 : 18);
                        case "float": return 53L; case "real": return 24L; case "money": return 19L; case "smallmoney": return 10L;
                    }
                    return null;
                case "RADIX": return b == "float" || b == "real" ? (object)2L : b.EndsWith("int") || b == "decimal" || b == "numeric" || b.EndsWith("money") ? (object)10L : null;
                case "SCALE":
                    switch (b)
                    {
                        case "tinyint": case "smallint": case "int": case "bigint": return 0L;
                        case "decimal": case "numeric": return (long)(n2 >= 0 ? n2 : 0);
                        case "money": case "smallmoney": return 4L;
                    }
                    return null;
                case "DTPREC": return b == "datetime" ? 3L : b == "date" || b == "smalldatetime" ? 0L : b == "datetime2" ? (object)7L : null;
                // Every character type reports the same fixed collation here. SQL Server reports
                // the collation actually set on the column or the database.
                case "COLL": return chr ? "Japanese_CI_AS" : null;
                case "ID": return (long)TypeId(b);
                case "MAXLEN":
                    switch (b)
                    {
                        case "tinyint": case "bit": return 1L; case "smallint": return 2L; case "int": case "real": case "smalldatetime": case "smallmoney": return 4L;
                        case "bigint": case "float": case "money": case "datetime": case "datetime2": return 8L;
                        case "date": return 3L; case "uniqueidentifier": return 16L; case "text": case "ntext": case "image": return 16L;
                        case "decimal": case "numeric": { int p = n1 > 0 ? n1 : 18; return p <= 9 ? 5L : p <= 19 ? 9L : p <= 28 ? 13L : 17L; }
                        case "nvarchar": case "nchar": return len < 0 ? -1L : (long)len * 2;
                        case "varchar": case "char": case "varbinary": case "binary": return len < 0 ? -1L : (long)Math.Max(len, 1);
                    }
                    return 8016L;
            }
            return null;
        }

        public static int TypeId(string b)
        {
            switch (b)
            {
                case "image": return 34; case "text": return 35; case "uniqueidentifier": return 36; case "date": return 40; case "time": return 41;
                case "datetime2": return 42; case "datetimeoffset": return 43; case "tinyint": return 48; case "smallint": return 52; case "int": return 56;
                case "smalldatetime": return 58; case "real": return 59; case "money": return 60; case "datetime": return 61; case "float": return 62;
                case "ntext": return 99; case "bit": return 104; case "decimal": return 106; case "numeric": return 108; case "smallmoney": return 122;
                case "bigint": return 127; case "varbinary": return 165; case "varchar": return 167; case "binary": return 173; case "char": return 175;
                case "nvarchar": return 231; case "nchar": return 239; case "xml": return 241; case "sysname": return 231;
            }
            return 98;
        }

        /// <summary>
        /// Any non-null name gets a number here, derived from a hash of its lowercase text, so an
        /// object that does not exist still has an id. SQL Server's OBJECT_ID looks the name up in
        /// its catalog and gives NULL for an object that does not exist.
        /// </summary>
        public static long ObjId(string name)
        {
            uint h = 2166136261;
            foreach (char c in (name ?? "").ToLowerInvariant()) { h ^= c; h *= 16777619; }
            return 1000 + (h & 0x3FFFFFFF);
        }

        public static string ObjName(string s)
        {
            if (s == null) return null;
            s = s.Trim();
            if (s.StartsWith("tempdb..", StringComparison.OrdinalIgnoreCase)) s = s.Substring(8);
            var parts = s.Split('.').Select(p => p.Trim().Trim('[', ']', '"')).ToList();
            return parts[parts.Count - 1];
        }
    }

    // ---------------- registered functions ----------------

    abstract class F : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            for (int i = 0; i < a.Length; i++) if (a[i] is DBNull) a[i] = null;
            // Any exception thrown inside a function gives NULL in this stub. SQL Server instead
            // raises an error, for example when CONVERT or CAST cannot read a date or number, so
            // queries here go on with NULLs where the server would stop.
            try { return Call(a) ?? (object)DBNull.Value; }
            catch (Exception) { return DBNull.Value; }
        }
        protected abstract object Call(object[] a);
        protected static int I(object v) { double d; return Fn.Num(v, out d) ? (int)d : 0; }
        protected static DateTime? D(object v) { DateTime d; return Fn.ParseDate(v, out d) ? d : (DateTime?)null; }
    }

    [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FLen : F { protected override object Call(object[] a) { string s = Fn.Str(a[0]); return s == null ? null : (object)(long)s.TrimEnd(' ').Length; } }

    /// <summary>
    /// A negative length gives NULL in this stub. SQL Server's RIGHT raises an invalid length error
    /// instead.
    /// </summary>
    [SqliteFunction(Name = "mm_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class FRight : F { protected override object Call(object[] a) { string s = Fn.Str(a[0]); int n = I(a[1]); return s == null || n < 0 ? null : s.Substring(s.Length - Math.Min(n, s.Length)); } }

    [SqliteFunction(Name = "REPLICATE", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class FReplicate : F { protected override object Call(object[] a) { string s = Fn.Str(a[0]); int n = I(a[1]); return s == null || n < 0 ? null : string.Concat(Enumerable.Repeat(s, n)); } }

    [SqliteFunction(Name = "mm_bit", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FBit : F
    {
        protected override object Call(object[] a)
        {
            if (a[0] == null) return null;
            string s = Fn.Str(a[0]).Trim();
            if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) return 1L;
            if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) return 0L;
            double d; return Fn.Num(a[0], out d) ? (d != 0 ? 1L : 0L) : (object)null;
        }
    }

    /// <summary>mm_str(x, length, style): CAST/CONVERT to a character type.</summary>
    [SqliteFunction(Name = "mm_str", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class FToStr : F
    {
        protected override object Call(object[] a)
        {
            if (a[0] == null) return null;
            string s = null;
            if (a.Length > 2 && a[2] != null)
            {
                DateTime d;
                if (!(a[0] is double) && Fn.ParseDate(a[0] is long ? Fn.Str(a[0]) : a[0], out d) && (a[0] is string)) s = Fn.DateStyle(d, I(a[2]));
            }
            if (s == null) s = Fn.Str(a[0]);
            int len = a.Length > 1 ? I(a[1]) : 30;
            return len > 0 && s.Length > len ? s.Substring(0, len) : s;
        }
    }

    /// <summary>mm_date(x, style, dateOnly): CAST/CONVERT to a date type → 'yyyy-MM-dd HH:mm:ss.fff'.</summary>
    [SqliteFunction(Name = "mm_date", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class FToDate : F
    {
        protected override object Call(object[] a)
        {
            if (a[0] == null) return null;
            DateTime d;
            if (a.Length > 1 && a[1] != null && a[0] is string)
            {
                int st = I(a[1]);
                string f = st == 103 ? "dd/MM/yyyy" : st == 101 ? "MM/dd/yyyy" : st == 104 ? "dd.MM.yyyy" : st == 105 ? "dd-MM-yyyy" : null;
                if (f != null && DateTime.TryParseExact(((string)a[0]).Trim(), f, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    return Fn.Canon(d);
            }
            if (!Fn.ParseDate(a[0], out d)) return null;
            if (a.Length > 2 && I(a[2]) != 0) d = d.Date;
            return Fn.Canon(d);
        }
    }

    /// <summary>Keeps date columns in one text form (called by the date triggers); leaves what it can't read.</summary>
    [SqliteFunction(Name = "mm_normdate", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class FNormDate : F
    {
        protected override object Call(object[] a)
        {
            if (a[0] == null) return null;
            if (a[0] is string && ((string)a[0]).Trim().Length == 0) return null;
            DateTime d;
            if (!Fn.ParseDate(a[0], out d)) return a[0];
            if (I(a[1]) != 0) d = d.Date;
            return Fn.Canon(d);
        }
    }

    [SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FYear : F { protected override object Call(object[] a) { var d = D(a[0]); return d == null ? null : (object)(long)d.Value.Year; } }

    [SqliteFunction(Name = "DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
    sealed class FDateAdd : F
    {
        protected override object Call(object[] a)
        {
            var d0 = D(a[2]); double n; if (d0 == null || !Fn.Num(a[1], out n)) return null;
            DateTime d = d0.Value; int i = (int)n;
            switch (Fn.Part(Fn.Str(a[0])))
            {
                case 1: d = d.AddYears(i); break;
                case 2: d = d.AddMonths(3 * i); break;
                case 3: d = d.AddMonths(i); break;
                case 4: case 5: case 7: d = d.AddDays(i); break;
                case 6: d = d.AddDays(7 * i); break;
                case 8: d = d.AddHours(i); break;
                case 9: d = d.AddMinutes(i); break;
                case 10: d = d.AddSeconds(i); break;
                case 11: d = d.AddMilliseconds(i); break;
                // An unrecognised datepart gives NULL here. SQL Server rejects an unknown datepart
                // in DATEADD with an error when the statement is compiled.
                default: return null;
            }
            return Fn.Canon(d);
        }
    }

    [SqliteFunction(Name = "mm_objid", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FObjId : F { protected override object Call(object[] a) { return a[0] == null ? null : (object)Fn.ObjId(Fn.Str(a[0])); } }

    [SqliteFunction(Name = "mm_objname", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FObjName : F { protected override object Call(object[] a) { return Fn.ObjName(Fn.Str(a[0])); } }

    [SqliteFunction(Name = "mm_userobj", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FUserObj : F
    {
        protected override object Call(object[] a)
        {
            string s = Fn.Str(a[0]) ?? "";
            return s.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase) || s.StartsWith("__mm", StringComparison.Ordinal) ? 0L : 1L;
        }
    }

    [SqliteFunction(Name = "mm_typeinfo", Arguments = 2, FuncType = FunctionType.Scalar)]
    sealed class FTypeInfo : F { protected override object Call(object[] a) { return Fn.TypeInfo(Fn.Str(a[0]), Fn.Str(a[1])); } }
}
