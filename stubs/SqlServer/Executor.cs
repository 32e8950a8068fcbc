// Stand-in for Microsoft SQL Server (a server that can't be had here): one client session.
// Runs the statements of a batch or of sp_executesql on the SQLite file through Mono.Data.Sqlite:
// control flow, variables, SELECT / INSERT / UPDATE / DELETE (with their T-SQL forms), transactions,
// BULK INSERT, and the column types of the result sets. DDL and the catalog views are in Ddl.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class StopBatch : Exception { }
    sealed class ReturnEx : Exception { }
    sealed class BreakEx : Exception { }
    sealed class ContinueEx : Exception { }
    sealed class CaughtError : Exception { public CaughtError(string m) : base(m) { } }

    public sealed partial class Session : ISchema
    {
        public static string DbPath;
        public static readonly Encoding ShiftJis = GetShiftJis();
        static long nextTranId;
        /// <summary>The session whose connection holds a write transaction (BEGIN IMMEDIATE).</summary>
        static volatile Session tranHolder;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public TdsOut Out;
        public bool NoCount;
        readonly int spid;
        SqliteConnection cn;
        int tranCount, inTry;
        long tranId, lastCount;
        bool fmtOnly;
        string lastSql;
        Dictionary<string, Param> vars = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> tableVars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> globalTemps = new List<string>();
        HashSet<string> names;
        readonly Dictionary<string, List<string[]>> colCache = new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);

        static Encoding GetShiftJis() { try { return Encoding.GetEncoding(932); } catch (Exception) { return Encoding.UTF8; } }

        public static void Init(string path)
        {
            DbPath = path;
            Fn.Register();
            using (var c = Open())
            {
                Run(c, "PRAGMA journal_mode=WAL");
                Run(c, "CREATE TABLE IF NOT EXISTS __mm_objinfo (name TEXT PRIMARY KEY COLLATE NOCASE, create_date TEXT, modify_date TEXT)");
                Run(c, "CREATE TABLE IF NOT EXISTS __mm_udf (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, expr TEXT)");
                Run(c, "CREATE TABLE IF NOT EXISTS __mm_viewtypes (view TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, type TEXT)");
                var old = new List<string>();
                using (var cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name LIKE '##%'", c))
                using (var r = cmd.ExecuteReader()) while (r.Read()) old.Add(r.GetString(0));
                foreach (string n in old) Run(c, "DROP TABLE " + Tok.Q(n));
            }
        }

        static SqliteConnection Open()
        {
            var c = new SqliteConnection("Data Source=" + DbPath + ";Version=3;Default Timeout=600;");
            c.Open();
            Run(c, "PRAGMA busy_timeout=600000");
            Run(c, "PRAGMA synchronous=NORMAL");
            Run(c, "PRAGMA temp_store=MEMORY");
            return c;
        }

        static void Run(SqliteConnection c, string sql)
        {
            using (var cmd = new SqliteCommand(sql, c)) { cmd.CommandTimeout = 600; cmd.ExecuteNonQuery(); }
        }

        public Session(int spid)
        {
            this.spid = spid;
            cn = Open();
            Run(cn, CatalogSql);
        }

        public void Close()
        {
            if (tranCount > 0) { try { Run(cn, "ROLLBACK"); } catch (Exception) { } tranCount = 0; }
            if (tranHolder == this) tranHolder = null;
            foreach (string g in globalTemps) { try { Run(cn, "DROP TABLE IF EXISTS main." + Tok.Q(g)); } catch (Exception) { } }
            cn.Close();
        }

        /// <summary>sp_reset_connection (a pooled connection taken again).</summary>
        public void Reset(bool keepTran)
        {
            if (!keepTran && tranCount > 0) { try { Run(cn, "ROLLBACK"); } catch (Exception) { } tranCount = 0; tranId = 0; savepoints.Clear(); if (tranHolder == this) tranHolder = null; }
            var temps = new List<string>();
            using (var cmd = new SqliteCommand("SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name NOT LIKE '\\_\\_mm%' ESCAPE '\\'", cn))
            using (var r = cmd.ExecuteReader()) while (r.Read()) temps.Add(r.GetString(0));
            foreach (string n in temps) Run(cn, "DROP TABLE temp." + Tok.Q(n));
            NoCount = false; fmtOnly = false;
        }

        // ---------------- entry points ----------------

        public void ExecuteBatch(string sql, List<Param> prms, TdsOut o)
        {
            Out = o;
            vars = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
            if (prms != null) foreach (Param p in prms) if (!string.IsNullOrEmpty(p.Name)) vars[p.Name.StartsWith("@") ? p.Name : "@" + p.Name] = p;
            CheckSchema();
            try { RunText(sql); }
            finally
            {
                foreach (string tv in tableVars) { try { Run(cn, "DROP TABLE IF EXISTS temp." + Tok.Q(tv)); } catch (Exception) { } }
                tableVars.Clear();
            }
        }

        void RunText(string sql)
        {
            List<Node> nodes;
            try { nodes = new Parser(Lexer.Lex(sql), sql).ParseAll(); }
            catch (SqlErr e) { Fail(e.Number, e.Message + "\r\nBatch: " + Short(sql)); return; }
            try { foreach (Node n in nodes) Exec(n); }
            catch (StopBatch) { }
            catch (ReturnEx) { }
            catch (CaughtError e) { Fail(50000, e.Message); }
        }

        public void ExecuteRpc(string proc, List<Param> prms, TdsOut o)
        {
            string p = Fn.ObjName(proc).ToLowerInvariant();
            if (p == "sp_executesql")
            {
                string text = prms.Count > 0 ? Fn.Str(prms[0].Value) : null;
                if (text == null) { o.Error(8144, 16, "sp_executesql needs a statement."); return; }
                // The declarations in @params are neither checked nor applied here, and a
                // parameter not named there is still bound, whereas SQL Server rejects such a
                // parameter and converts each value to its declared type.
                var values = prms.Skip(1).Where(x => !string.IsNullOrEmpty(x.Name) && !x.Name.Equals("@params", StringComparison.OrdinalIgnoreCase)).ToList();
                ExecuteBatch(text, values, o);
                return;
            }
            Out = o;
            vars = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
            CheckSchema();
            try { Procedure(p, prms.Select(x => new KeyValuePair<string, object>(x.Name, x.Value)).ToList()); }
            catch (SqlErr e) { Fail(e.Number, e.Message); }
            catch (SqliteException e) { Fail(50000, SqliteMessage(e)); }
            catch (StopBatch) { }
        }

        void Fail(int number, string msg)
        {
            Console.WriteLine("{0:HH:mm:ss} spid {1} error {2}: {3}", DateTime.Now, spid, number, msg.Replace("\r\n", " | "));
            // Only 2627 and 2601 get severity 14 and every other number goes out at 16, whereas
            // SQL Server reports syntax error 102 and undeclared variable 137, for example, at
            // level 15.
            Out.Error(number, (byte)(number == 2627 || number == 2601 ? 14 : 16), msg);
        }

        // ---------------- control flow ----------------

        void Exec(Node n)
        {
            if (n is Stmt) { var s = (Stmt)n; Guard(s.Source, () => Dispatch(s.T)); return; }
            if (n is IfNode)
            {
                var f = (IfNode)n;
                bool c = false;
                Guard("IF " + Rw.Render(f.Cond), () => c = Cond(f.Cond));
                if (c) Exec(f.Then); else if (f.Else != null) Exec(f.Else);
                return;
            }
            if (n is BlockNode) { foreach (Node x in ((BlockNode)n).Body) Exec(x); return; }
            if (n is WhileNode)
            {
                var w = (WhileNode)n;
                // After 10,000,000 iterations the loop ends without an error, unlike SQL Server,
                // where WHILE has no iteration limit.
                for (int guard = 0; guard < 10000000; guard++)
                {
                    bool c = false;
                    Guard("WHILE " + Rw.Render(w.Cond), () => c = Cond(w.Cond));
                    if (!c) break;
                    try { Exec(w.Body); }
                    catch (BreakEx) { break; }
                    catch (ContinueEx) { }
                }
                return;
            }
            if (n is TryNode)
            {
                var tn = (TryNode)n;
                inTry++;
                bool failed = false;
                try { Exec(tn.Try); }
                catch (CaughtError) { failed = true; }
                finally { inTry--; }
                if (failed) Exec(tn.Catch);
            }
        }

        void Guard(string source, Action a)
        {
            try { a(); }
            catch (Exception e) when (e is SqliteException || e is SqlErr || e is FormatException || e is InvalidCastException || e is OverflowException || e is IOException || e is UnauthorizedAccessException)
            {
                int number = 50000;
                string msg;
                if (e is SqlErr) { number = ((SqlErr)e).Number; msg = e.Message; }
                else if (e is SqliteException) { msg = SqliteMessage((SqliteException)e); number = SqliteNumber(msg); }
                else msg = e.Message;
                msg += "\r\nStatement: " + Short(source);
                if (lastSql != null && e is SqliteException) msg += "\r\nSQLite SQL: " + Short(lastSql);
                if (inTry > 0) throw new CaughtError(msg);
                Fail(number, msg);
                throw new StopBatch();
            }
        }

        static string SqliteMessage(SqliteException e)
        {
            string m = e.Message.Replace("\r", "");
            string[] lines = m.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return "SQLite: " + (lines.Length > 1 ? string.Join(": ", lines.Skip(1)) : m);
        }

        static int SqliteNumber(string m)
        {
            // Every unique violation becomes 2627 here, while SQL Server uses 2627 for PRIMARY KEY
            // or UNIQUE constraints and 2601 for a unique index.
            if (m.Contains("UNIQUE constraint failed")) return 2627;
            if (m.Contains("NOT NULL constraint failed")) return 515;
            if (m.Contains("no such table")) return 208;
            if (m.Contains("no such column")) return 207;
            if (m.Contains("syntax error")) return 102;
            if (m.Contains("already exists")) return 2714;
            return 50000;
        }

        static string Short(string s)
        {
            s = (s ?? "").Trim();
            return s.Length > 3000 ? s.Substring(0, 3000) + " …" : s;
        }

        bool Cond(List<Tok> raw)
        {
            var t = Rw.Names(raw, this);
            RefreshCatalog(t);
            object v = Scalar("SELECT CASE WHEN " + Rw.Render(Expr(t)) + " THEN 1 ELSE 0 END");
            return v is long && (long)v == 1;
        }

        List<Tok> Expr(List<Tok> t)
        {
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].K != K.Var || !t[k].V.StartsWith("@@")) continue;
                string v = t[k].V.ToUpperInvariant();
                long n = v == "@@ROWCOUNT" ? lastCount : v == "@@TRANCOUNT" ? tranCount : v == "@@SPID" ? spid : -1;
                if (n >= 0) t[k] = new Tok(K.Num, n.ToString(Inv), t[k].Lead);
            }
            return Rw.Expr(t, new Ctx(this, t));
        }

        // ---------------- statements ----------------

        void Dispatch(List<Tok> raw)
        {
            var t = Rw.Names(raw, this);
            RefreshCatalog(t);
            string w = t[0].K == K.Word ? t[0].V.ToUpperInvariant() : "";
            switch (w)
            {
                case "SELECT": Select(new List<Tok>(), t); return;
                case "WITH":
                    {
                        int b = CteEnd(t);
                        Dml(t.GetRange(0, b), t.GetRange(b, t.Count - b));
                        return;
                    }
                case "INSERT": case "DELETE": Dml(new List<Tok>(), t); return;
                case "UPDATE":
                    // UPDATE STATISTICS is accepted and does nothing, whereas SQL Server
                    // recomputes the statistics.
                    if (t.Count > 1 && t[1].W("STATISTICS")) return;
                    Dml(new List<Tok>(), t); return;
                case "CREATE": Create(t); return;
                case "ALTER": Alter(t); return;
                case "DROP": Drop(t); return;
                case "TRUNCATE": Truncate(t); return;
                case "SET": SetStmt(t); return;
                case "DECLARE": Declare(t); return;
                case "EXEC": case "EXECUTE": ExecStmt(t, 1); return;
                case "BEGIN": BeginTran(); return;
                case "COMMIT": CommitTran(false); return;
                case "ROLLBACK": RollbackTran(t.Count > 2 && t[2].IsName ? t[2].V : t.Count == 2 && t[1].IsName && !t[1].W("TRAN", "TRANSACTION", "WORK") ? t[1].V : null); return;
                case "BULK": BulkInsert(t); return;
                case "RETURN": throw new ReturnEx();
                case "BREAK": throw new BreakEx();
                case "CONTINUE": throw new ContinueEx();
                case "GO": return;
            }
            if (w.StartsWith("SP_")) { ExecStmt(t, 0); return; }
            Exec(Rw.Render(Expr(t)));
        }

        static int CteEnd(List<Tok> t)
        {
            int k = 1;
            while (k < t.Count)
            {
                k++;                                          // name
                if (k < t.Count && t[k].O("(")) k = Rw.Match(t, k) + 1;
                if (k < t.Count && t[k].W("AS")) k++;
                if (k < t.Count && t[k].O("(")) k = Rw.Match(t, k) + 1;
                if (k < t.Count && t[k].O(",")) { k++; continue; }
                return k;
            }
            throw new SqlErr(102, "Incorrect syntax near WITH: the statement after the common table expressions is missing.");
        }

        void Dml(List<Tok> pre, List<Tok> t)
        {
            if (t.Count == 0) throw new SqlErr(102, "Incorrect syntax near WITH.");
            if (t[0].W("SELECT")) Select(pre, t);
            else if (t[0].W("INSERT")) Insert(pre, t);
            else if (t[0].W("UPDATE")) Update(pre, t);
            else if (t[0].W("DELETE")) Delete(pre, t);
            else throw new SqlErr(102, "Incorrect syntax near '" + t[0].V + "'.");
        }

        static List<Tok> Cat(params IEnumerable<Tok>[] parts) { var r = new List<Tok>(); foreach (var p in parts) r.AddRange(p); return r; }

        void Select(List<Tok> pre, List<Tok> t)
        {
            if (t.Count > 2 && t[1].K == K.Var && t[2].O("=")) { AssignSelect(pre, t); return; }
            int into = Rw.Find(t, 1, t.Count, "INTO"), from = Rw.Find(t, 1, t.Count, "FROM");
            if (into > 0 && (from < 0 || into < from) && into + 1 < t.Count) { SelectInto(pre, t, into); return; }
            var all = Cat(pre, t);
            var hints = Rw.Hints(t);
            foreach (string v in new Ctx(this, all).Tables)
                foreach (var h in ViewHints(v)) if (!hints.ContainsKey(h.Key)) hints[h.Key] = h.Value;
            ResultSet rs = Query(Rw.Render(Expr(all)), hints);
            var unnamed = Rw.Unnamed(t);
            if (unnamed != null)
                foreach (int i in unnamed) if (i < rs.Cols.Count) rs.Cols[i].Name = "";
            if (fmtOnly) rs.Rows.Clear();
            Out.Rows(rs);
            lastCount = rs.Rows.Count;
        }

        void AssignSelect(List<Tok> pre, List<Tok> t)
        {
            int end = Rw.Find(t, 1, t.Count, "FROM", "WHERE", "GROUP", "ORDER", "UNION");
            if (end < 0) end = t.Count;
            var targets = new List<string>();
            var sel = new List<Tok> { Rw.W("SELECT") };
            foreach (var item in Rw.Split(t, 1, end))
            {
                if (item.Count < 3 || item[0].K != K.Var || !item[1].O("=")) throw new SqlErr(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                targets.Add(item[0].V);
                if (sel.Count > 1) sel.Add(new Tok(K.Op, ",", ""));
                sel.AddRange(item.Skip(2));
            }
            sel.AddRange(t.Skip(end));
            ResultSet rs = Query(Rw.Render(Expr(Cat(pre, sel))), null);
            if (rs.Rows.Count > 0)
            {
                object[] last = rs.Rows[rs.Rows.Count - 1];
                for (int i = 0; i < targets.Count; i++) SetVar(targets[i], last[i]);
            }
            lastCount = rs.Rows.Count;
        }

        void SelectInto(List<Tok> pre, List<Tok> t, int into)
        {
            string name = t[into + 1].V;
            var body = Cat(t.Take(into), t.Skip(into + 2));
            string sel = Rw.Render(Expr(Cat(pre, body)));
            var hints = Rw.Hints(body);
            var cols = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            lastSql = sel;
            using (var cmd = Cmd("SELECT * FROM (" + sel + ") LIMIT 0"))
            using (var r = cmd.ExecuteReader())
            {
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string n = r.GetName(i), d = r.GetDataTypeName(i), h;
                    if (string.IsNullOrEmpty(d) && hints.TryGetValue(n, out h)) d = h;
                    string u = n; int k = 1;
                    while (!seen.Add(u)) u = n + "_" + (++k);
                    cols.Add(Tok.Q(u) + (string.IsNullOrEmpty(d) ? "" : " " + d) + (Rw.IsCharType(d) ? " COLLATE NOCASE" : ""));
                }
            }
            bool temp = name.StartsWith("#") && !name.StartsWith("##");
            Exec("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Tok.Q(name) + " (" + string.Join(", ", cols) + ")");
            if (name.StartsWith("##")) globalTemps.Add(name);
            Changed(name, true);
            int n2 = Exec("INSERT INTO " + Tok.Q(name) + " SELECT * FROM (" + sel + ")");
            Out.Count(n2, TdsOut.CmdInsert);
            lastCount = n2;
        }

        void Insert(List<Tok> pre, List<Tok> t)
        {
            t = new List<Tok>(t);
            int k = 1;
            if (t[k].W("TOP")) t.RemoveRange(k, t[k + 1].O("(") ? Rw.Match(t, k + 1) - k + 1 : 2);
            if (!t[k].W("INTO")) t.Insert(k, Rw.W("INTO"));
            int p = k + 2;
            if (p < t.Count && t[p].O("("))
            {
                int m = Rw.Match(t, p);
                for (int j = m - 2; j > p; j--)                       // [alias].[column] → [column]
                    if (t[j].O(".") && t[j - 1].IsName && t[j + 1].IsName) { t[j + 1].Lead = t[j - 1].Lead; t.RemoveRange(j - 1, 2); j--; }
                p = Rw.Match(t, p) + 1;
            }
            List<Tok> output = null;
            string outInto = null;
            if (p < t.Count && t[p].W("OUTPUT"))
            {
                int e = p + 1, d = 0;
                for (; e < t.Count; e++)
                {
                    if (t[e].O("(")) d++; else if (t[e].O(")")) d--;
                    else if (d == 0 && t[e].W("INTO", "VALUES", "SELECT", "DEFAULT", "EXEC", "EXECUTE", "WITH")) break;
                }
                output = new List<Tok>();
                foreach (var item in Rw.Split(t, p + 1, e))
                {
                    if (output.Count > 0) output.Add(new Tok(K.Op, ",", ""));
                    var it = new List<Tok>(item);
                    if (it.Count >= 3 && it[0].W("INSERTED") && it[1].O(".")) { it[2].Lead = it[0].Lead; it.RemoveRange(0, 2); }
                    output.AddRange(it);
                }
                int e2 = e;
                if (e < t.Count && t[e].W("INTO"))
                {
                    outInto = t[e + 1].V;
                    e2 = e + 2;
                    if (e2 < t.Count && t[e2].O("(")) e2 = Rw.Match(t, e2) + 1;
                }
                t.RemoveRange(p, e2 - p);
            }
            if (fmtOnly) return;
            string sql = Rw.Render(Expr(Cat(pre, t)));
            if (output == null)
            {
                int n = Exec(sql);
                Out.Count(n, TdsOut.CmdInsert);
                lastCount = n;
                return;
            }
            var tbl = t[k + 1];
            ResultSet rs = Query(sql + " RETURNING " + Rw.Render(Expr(Cat(new[] { tbl }, output)).Skip(1).ToList()), null);
            if (outInto != null)
            {
                foreach (object[] row in rs.Rows)
                {
                    var names2 = Enumerable.Range(0, row.Length).Select(i => "@__o" + i).ToList();
                    using (var cmd = new SqliteCommand("INSERT INTO " + Tok.Q(outInto) + " VALUES (" + string.Join(", ", names2) + ")", cn))
                    {
                        for (int i = 0; i < row.Length; i++) cmd.Parameters.Add(new SqliteParameter(names2[i], ToDb(row[i])));
                        cmd.ExecuteNonQuery();
                    }
                }
                Out.Count(rs.Rows.Count, TdsOut.CmdInsert);
            }
            else Out.Rows(rs);
            lastCount = rs.Rows.Count;
        }

        /// <summary>Tables of a FROM clause: (table, alias).</summary>
        static List<KeyValuePair<string, string>> FromRefs(List<Tok> f)
        {
            var r = new List<KeyValuePair<string, string>>();
            int d = 0;
            for (int k = 0; k < f.Count; k++)
            {
                if (f[k].O("(") && !(k == 0 || f[k - 1].W("JOIN") || f[k - 1].O(","))) { d++; continue; }
                if (f[k].O(")")) { d--; continue; }
                if (d != 0) continue;
                bool start = k == 0 || f[k - 1].W("JOIN", "APPLY") || f[k - 1].O(",");
                if (!start) continue;
                string table = null;
                int a = k + 1;
                if (f[k].O("(")) { a = Rw.Match(f, k) + 1; }
                else if (f[k].IsName) table = f[k].V;
                else continue;
                if (a < f.Count && f[a].W("AS")) a++;
                string alias = a < f.Count && f[a].IsName && !(f[a].K == K.Word && Rw.Keywords.Contains(f[a].V)) ? f[a].V : null;
                r.Add(new KeyValuePair<string, string>(table, alias));
            }
            return r;
        }

        static bool Target(List<KeyValuePair<string, string>> refs, string target, out string real, out string refName)
        {
            real = refName = null;
            foreach (var r in refs)
                if (r.Value != null && string.Equals(r.Value, target, StringComparison.OrdinalIgnoreCase) && r.Key != null) { real = r.Key; refName = r.Value; return true; }
            foreach (var r in refs)
                if (r.Key != null && string.Equals(r.Key, target, StringComparison.OrdinalIgnoreCase)) { real = r.Key; refName = r.Value ?? r.Key; return true; }
            return false;
        }

        void Update(List<Tok> pre, List<Tok> t)
        {
            t = new List<Tok>(t);
            int k = 1;
            if (t[k].W("TOP")) t.RemoveRange(k, t[k + 1].O("(") ? Rw.Match(t, k + 1) - k + 1 : 2);
            Tok target = t[k];
            int p = k + 1;
            if (p < t.Count && t[p].W("WITH") && p + 1 < t.Count && t[p + 1].O("(")) p = Rw.Match(t, p + 1) + 1;
            if (p >= t.Count || !t[p].W("SET")) throw new SqlErr(102, "Incorrect syntax near UPDATE: SET is missing.");
            int from = Rw.Find(t, p + 1, t.Count, "FROM"), where = Rw.Find(t, p + 1, t.Count, "WHERE");
            if (where >= 0 && from > where) from = -1;
            int setEnd = from >= 0 ? from : where >= 0 ? where : t.Count;
            var cols = new List<Tok>();
            var rhs = new List<List<Tok>>();
            foreach (var a in Rw.Split(t, p + 1, setEnd))
            {
                int e = a.FindIndex(x => x.K == K.Op && (x.V == "=" || x.V == "+=" || x.V == "-=" || x.V == "*=" || x.V == "/=" || x.V == "%="));
                if (e < 1) throw new SqlErr(102, "Incorrect syntax in the SET list of UPDATE.");
                // SQL Server allows a variable as the target in the SET list of UPDATE; this stub
                // rejects it.
                if (a[0].K == K.Var) throw new SqlErr(50000, "UPDATE … SET @variable = … is not supported by the SQL Server stand-in.");
                Tok col = a[e - 1].Copy();
                col.Lead = " ";
                var v = a.Skip(e + 1).ToList();
                if (a[e].V != "=")
                {
                    var c2 = col.Copy();
                    v = Cat(new[] { c2, new Tok(K.Op, a[e].V.Substring(0, 1)), new Tok(K.Op, "(") }, v, new[] { new Tok(K.Op, ")") });
                }
                cols.Add(col);
                rhs.Add(v);
            }
            var whereClause = where >= 0 ? t.GetRange(where + 1, t.Count - where - 1) : null;
            var q = new List<Tok>();
            if (from < 0)
            {
                q.Add(Rw.W("UPDATE")); q.Add(target); q.Add(Rw.W("SET"));
                for (int i = 0; i < cols.Count; i++)
                {
                    if (i > 0) q.Add(new Tok(K.Op, ",", ""));
                    q.Add(cols[i]); q.Add(Rw.Op("=")); q.AddRange(rhs[i]);
                }
                if (whereClause != null) { q.Add(Rw.W("WHERE")); q.AddRange(whereClause); }
            }
            else
            {
                var fromClause = t.GetRange(from + 1, (where >= 0 ? where : t.Count) - from - 1);
                string real, refName;
                if (Target(FromRefs(fromClause), target.V, out real, out refName))
                {
                    q.AddRange(Rw.Lex("UPDATE")); q.Add(Rw.Name(real)); q.AddRange(Rw.Lex("AS [__u] SET"));
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (i > 0) q.Add(new Tok(K.Op, ",", ""));
                        q.Add(cols[i]); q.AddRange(Rw.Lex("= [__f].[__v" + i + "]"));
                    }
                    q.AddRange(Rw.Lex("FROM (SELECT")); q.Add(Rw.Name(refName)); q.AddRange(Rw.Lex(".rowid AS [__rid]"));
                    for (int i = 0; i < cols.Count; i++)
                    {
                        q.Add(new Tok(K.Op, ",", "")); q.Add(Rw.Op("(")); q.AddRange(rhs[i]); q.AddRange(Rw.Lex(") AS [__v" + i + "]"));
                    }
                    q.Add(Rw.W("FROM")); q.AddRange(fromClause);
                    if (whereClause != null) { q.Add(Rw.W("WHERE")); q.AddRange(whereClause); }
                    q.AddRange(Rw.Lex(") AS [__f] WHERE [__u].rowid = [__f].[__rid]"));
                }
                else
                {
                    q.Add(Rw.W("UPDATE")); q.Add(target); q.Add(Rw.W("SET"));
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (i > 0) q.Add(new Tok(K.Op, ",", ""));
                        q.Add(cols[i]); q.Add(Rw.Op("=")); q.AddRange(rhs[i]);
                    }
                    q.Add(Rw.W("FROM")); q.AddRange(fromClause);
                    if (whereClause != null) { q.Add(Rw.W("WHERE")); q.AddRange(whereClause); }
                }
            }
            if (fmtOnly) return;
            int n = Exec(Rw.Render(Expr(Cat(pre, q))));
            Out.Count(n, TdsOut.CmdUpdate);
            lastCount = n;
        }

        void Delete(List<Tok> pre, List<Tok> t)
        {
            t = new List<Tok>(t);
            int k = 1;
            if (t[k].W("TOP")) t.RemoveRange(k, t[k + 1].O("(") ? Rw.Match(t, k + 1) - k + 1 : 2);
            if (t[k].W("FROM")) k++;
            Tok target = t[k];
            int p = k + 1;
            if (p < t.Count && t[p].W("WITH") && p + 1 < t.Count && t[p + 1].O("(")) p = Rw.Match(t, p + 1) + 1;
            int from = p < t.Count && t[p].W("FROM") ? p : -1;
            int where = Rw.Find(t, p, t.Count, "WHERE");
            var q = Rw.Lex("DELETE FROM");
            if (from < 0)
            {
                q.Add(target);
                if (where >= 0) q.AddRange(t.Skip(where));
            }
            else
            {
                var fromClause = t.GetRange(from + 1, (where >= 0 ? where : t.Count) - from - 1);
                string real, refName;
                bool found = Target(FromRefs(fromClause), target.V, out real, out refName);
                q.Add(Rw.Name(found ? real : target.V));
                q.AddRange(Rw.Lex("WHERE rowid IN (SELECT"));
                q.Add(Rw.Name(found ? refName : target.V)); q.AddRange(Rw.Lex(".rowid FROM"));
                if (!found) { q.Add(Rw.Name(target.V)); q.Add(new Tok(K.Op, ",", "")); }
                q.AddRange(fromClause);
                if (where >= 0) q.AddRange(t.Skip(where));
                q.Add(Rw.Op(")"));
            }
            if (fmtOnly) return;
            int n = Exec(Rw.Render(Expr(Cat(pre, q))));
            Out.Count(n, TdsOut.CmdDelete);
            lastCount = n;
        }

        // ---------------- variables ----------------

        void SetStmt(List<Tok> t)
        {
            if (t.Count < 2) return;
            if (t[1].K == K.Var)
            {
                if (t.Count < 4) throw new SqlErr(102, "Incorrect syntax near SET.");
                var e = t.Skip(3).ToList();
                if (t[2].V != "=") e = Cat(new[] { t[1].Copy(), new Tok(K.Op, t[2].V.Substring(0, 1)), new Tok(K.Op, "(") }, e, new[] { new Tok(K.Op, ")") });
                SetVar(t[1].V, Scalar("SELECT " + Rw.Render(Expr(e))));
                return;
            }
            if (t[1].W("NOCOUNT")) { NoCount = t.Count > 2 && t[2].W("ON"); Out.NoCount = NoCount; return; }
            if (t[1].W("FMTONLY")) { fmtOnly = t.Count > 2 && t[2].W("ON"); return; }
            // ANSI_*, QUOTED_IDENTIFIER, ARITHABORT, XACT_ABORT, DATEFORMAT, LANGUAGE, TRANSACTION ISOLATION LEVEL,
            // IDENTITY_INSERT, ROWCOUNT, LOCK_TIMEOUT, NO_BROWSETABLE, …: nothing to do here
        }

        void SetVar(string name, object value)
        {
            Param p;
            if (!vars.TryGetValue(name, out p)) throw new SqlErr(137, "Must declare the scalar variable \"" + name + "\".");
            p.Value = Typed(value, p.Type);
        }

        static object Typed(object v, string type)
        {
            v = Fn.Null(v);
            if (v == null || type == null) return v;
            string b; int n1, n2;
            Rw.TypeName(type, out b, out n1, out n2);
            double d;
            if (Rw.IsDateType(type)) { DateTime dt; return Fn.ParseDate(v, out dt) ? (object)Fn.Canon(b == "date" ? dt.Date : dt) : v; }
            if (b.EndsWith("int")) return Fn.Num(v, out d) ? (object)(long)d : v;
            if (b == "bit") return Fn.Num(v, out d) ? (object)(d != 0 ? 1L : 0L) : v;
            if (b == "float" || b == "real" || b == "decimal" || b == "numeric" || b.EndsWith("money")) return Fn.Num(v, out d) ? (object)d : v;
            if (Rw.IsCharType(type)) { string s = Fn.Str(v); return n1 > 0 && s.Length > n1 ? s.Substring(0, n1) : s; }
            return v;
        }

        void Declare(List<Tok> t)
        {
            foreach (var item in Rw.Split(t, 1, t.Count))
            {
                if (item.Count < 2 || item[0].K != K.Var) throw new SqlErr(102, "Incorrect syntax near DECLARE.");
                string name = item[0].V;
                int k = 1;
                if (item[k].W("AS")) k++;
                if (item[k].W("TABLE"))
                {
                    var def = ParseTable(name, item, k + 1, true);
                    Run(cn, "DROP TABLE IF EXISTS temp." + Tok.Q(name));
                    Exec(Emit(def, name));
                    tableVars.Add(name);
                    names = null;
                    continue;
                }
                int e = k + 1;
                if (e < item.Count && item[e].O("(")) e = Rw.Match(item, e) + 1;
                string type = Rw.Render(item.GetRange(k, e - k)).Trim();
                var p = new Param { Name = name, Type = type };
                vars[name] = p;
                if (e < item.Count && item[e].O("=")) p.Value = Typed(Scalar("SELECT " + Rw.Render(Expr(item.Skip(e + 1).ToList()))), type);
            }
        }

        public bool VarIsString(string name)
        {
            Param p;
            if (!vars.TryGetValue(name, out p)) return false;
            if (p.Type != null) return Rw.IsCharType(p.Type);
            return p.Value is string;
        }

        public bool IsTableVar(string name) { return tableVars.Contains(name); }

        // ---------------- procedures ----------------

        void ExecStmt(List<Tok> t, int k)
        {
            if (k + 1 < t.Count && t[k].K == K.Var && t[k + 1].O("=")) k += 2;
            if (k < t.Count && t[k].O("("))
            {
                int m = Rw.Match(t, k);
                string text = Fn.Str(Scalar("SELECT " + Rw.Render(Expr(t.GetRange(k + 1, m - k - 1)))));
                var saved = vars;
                vars = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                try { Nested(text); } finally { vars = saved; }
                return;
            }
            string name = Fn.ObjName(t[k].V).ToLowerInvariant();
            var args = new List<KeyValuePair<string, object>>();
            foreach (var a in Rw.Split(t, k + 1, t.Count))
            {
                var x = a.Where(y => !y.W("OUTPUT", "OUT")).ToList();
                string pname = null;
                if (x.Count > 2 && x[0].K == K.Var && x[1].O("=")) { pname = x[0].V; x = x.Skip(2).ToList(); }
                object v = x.Count == 1 && x[0].K == K.Str ? x[0].V : x.Count == 1 && x[0].K == K.Word ? x[0].V : Scalar("SELECT " + Rw.Render(Expr(x)));
                args.Add(new KeyValuePair<string, object>(pname, v));
            }
            Procedure(name, args);
        }

        void Nested(string text)
        {
            List<Node> nodes = new Parser(Lexer.Lex(text), text).ParseAll();
            foreach (Node n in nodes) Exec(n);
        }

        void Procedure(string name, List<KeyValuePair<string, object>> args)
        {
            Func<string, int, object> arg = (pn, pos) =>
            {
                foreach (var a in args) if (a.Key != null && a.Key.Equals(pn, StringComparison.OrdinalIgnoreCase)) return a.Value;
                return pos < args.Count && (args[pos].Key == null || args[pos].Key == "") ? args[pos].Value : null;
            };
            switch (name)
            {
                case "sp_executesql":
                    {
                        string text = Fn.Str(arg("@stmt", 0));
                        var saved = vars;
                        vars = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                        // As in the RPC path, values are bound by name with no type, and nothing
                        // is matched against @params.
                        foreach (var a in args.Skip(1)) if (a.Key != null && !a.Key.Equals("@params", StringComparison.OrdinalIgnoreCase)) vars[a.Key] = new Param { Name = a.Key, Value = a.Value };
                        try { Nested(text); } finally { vars = saved; }
                        return;
                    }
                case "sp_rename":
                    Rename(Fn.Str(arg("@objname", 0)), Fn.Str(arg("@newname", 1)), Fn.Str(arg("@objtype", 2)));
                    return;
                case "sp_stored_procedures":
                    {
                        var rs = new ResultSet();
                        foreach (string c in new[] { "PROCEDURE_QUALIFIER", "PROCEDURE_OWNER", "PROCEDURE_NAME", "REMARKS" }) rs.Cols.Add(new Col { Name = c, Kind = 's', Len = 128 });
                        foreach (string c in new[] { "NUM_INPUT_PARAMS", "NUM_OUTPUT_PARAMS", "NUM_RESULT_SETS", "PROCEDURE_TYPE" }) rs.Cols.Add(new Col { Name = c, Kind = 'i' });
                        string like = Fn.Str(arg("@sp_name", 0));
                        foreach (object[] f in Raw("SELECT name, params FROM main.__mm_udf" + (like != null ? " WHERE name LIKE " + Lit(like) : "")))
                            rs.Rows.Add(new object[] { "multimarker", "dbo", f[0] + ";0", null, (Fn.Str(f[1]) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length, 0, 0, 2 });
                        Out.Rows(rs);
                        return;
                    }
                case "sp_reset_connection":
                    Reset(false);
                    return;
            }
            // Only these four procedures exist here, so any other SQL Server system procedure or
            // user procedure ends in error 2812.
            throw new SqlErr(2812, "Could not find stored procedure '" + name + "'. (The SQL Server stand-in knows sp_executesql, sp_rename and sp_stored_procedures.)");
        }

        // ---------------- transactions ----------------

        public void BeginTran()
        {
            if (tranCount == 0)
            {
                Run(cn, "BEGIN IMMEDIATE");
                tranHolder = this;
                tranId = Interlocked.Increment(ref nextTranId);
                Out.TranEnv(8, tranId, 0);
            }
            tranCount++;
        }

        public void CommitTran(bool all)
        {
            if (tranCount == 0) throw new SqlErr(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (all) tranCount = 1;
            if (--tranCount > 0) return;
            savepoints.Clear();
            long id = tranId;
            tranId = 0;
            lock (cn) Run(cn, "COMMIT");
            if (tranHolder == this) tranHolder = null;
            Out.TranEnv(9, 0, id);
        }

        public void RollbackTran(string savepoint)
        {
            // A name that matches no savepoint rolls back the whole transaction. SQL Server does
            // that only for the name of the outermost transaction and otherwise raises error 6401,
            // leaving the transaction open.
            if (savepoint != null && savepoints.Contains(savepoint)) { Run(cn, "ROLLBACK TO " + Tok.Q(savepoint)); return; }
            if (tranCount == 0) throw new SqlErr(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            tranCount = 0;
            savepoints.Clear();
            long id = tranId;
            tranId = 0;
            try { lock (cn) Run(cn, "ROLLBACK"); } catch (SqliteException) { }
            if (tranHolder == this) tranHolder = null;
            Forget();
            Out.TranEnv(10, 0, id);
        }

        public void SaveTran(string name)
        {
            if (tranCount == 0) throw new SqlErr(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            Run(cn, "SAVEPOINT " + Tok.Q(name));
            savepoints.Add(name);
        }

        // ---------------- BULK INSERT ----------------

        void BulkInsert(List<Tok> t)
        {
            if (t.Count < 5 || !t[1].W("INSERT") || !t[3].W("FROM") || t[4].K != K.Str) throw new SqlErr(102, "Incorrect syntax near BULK INSERT: BULK INSERT table FROM 'file' [WITH (…)].");
            string table = t[2].V;
            string path = t[4].V;
            var opt = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (t.Count > 6 && t[5].W("WITH") && t[6].O("("))
            {
                foreach (var o in Rw.Split(t, 7, Rw.Match(t, 6)))
                    if (o.Count > 0) opt[o[0].V] = o.Count > 2 ? o[2].V : "";
            }
            string ft = Term(opt.ContainsKey("FIELDTERMINATOR") ? opt["FIELDTERMINATOR"] : "\\t");
            string rt = Term(opt.ContainsKey("ROWTERMINATOR") ? opt["ROWTERMINATOR"] : "\\n");
            int first = opt.ContainsKey("FIRSTROW") ? int.Parse(opt["FIRSTROW"], Inv) : 1;
            int last = opt.ContainsKey("LASTROW") ? int.Parse(opt["LASTROW"], Inv) : 0;
            bool keepId = opt.ContainsKey("KEEPIDENTITY");
            bool csv = opt.ContainsKey("FORMAT") && opt["FORMAT"].Equals("CSV", StringComparison.OrdinalIgnoreCase);
            string quote = opt.ContainsKey("FIELDQUOTE") ? opt["FIELDQUOTE"] : "\"";

            string file = path;
            if (!File.Exists(file) && File.Exists(path.Replace('\\', '/'))) file = path.Replace('\\', '/');
            if (!File.Exists(file)) throw new SqlErr(4860, "Cannot bulk load. The file \"" + path + "\" does not exist or you don't have file access rights.");
            byte[] raw = File.ReadAllBytes(file);
            string text = Decode(raw, opt);

            var rows = new List<string>();
            if (rt == "\n") rows.AddRange(text.Split('\n').Select(r => r.EndsWith("\r") ? r.Substring(0, r.Length - 1) : r));
            else rows.AddRange(text.Split(new[] { rt }, StringSplitOptions.None));
            if (rows.Count > 0 && rows[rows.Count - 1].Length == 0) rows.RemoveAt(rows.Count - 1);

            var cols = TableCols(table);
            if (cols.Count == 0) throw new SqlErr(4701, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            string insert = "INSERT INTO " + Tok.Q(table) + " (" + string.Join(", ", cols.Select(c => Tok.Q(c[0]))) + ") VALUES ";
            int n = 0;
            Run(cn, "SAVEPOINT __mm_bulk");
            try
            {
                var sb = new StringBuilder();
                int inBatch = 0;
                char[] kinds = cols.Select(c => BulkKind(c[1])).ToArray();
                for (int r = Math.Max(1, first) - 1; r < rows.Count && (last <= 0 || r < last); r++)
                {
                    string[] f = csv ? CsvFields(rows[r], ft, quote) : rows[r].Split(new[] { ft }, StringSplitOptions.None);
                    sb.Append(inBatch == 0 ? insert : ", ").Append('(');
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (i > 0) sb.Append(", ");
                        string v = i < f.Length ? f[i] : null;
                        bool identity = cols[i][2] == "1";
                        sb.Append(Literal(identity && !keepId ? null : BulkValue(v, kinds[i], r + 1, i + 1, cols[i][0])));
                    }
                    sb.Append(')');
                    n++;
                    if (++inBatch == 500) { Run(cn, sb.ToString()); sb.Clear(); inBatch = 0; }
                }
                if (inBatch > 0) Run(cn, sb.ToString());
                Run(cn, "RELEASE __mm_bulk");
            }
            catch (Exception)
            {
                // The first bad row undoes every row of the file. SQL Server by default skips up
                // to 10 bad rows (MAXERRORS) before it stops. Options other than those read above,
                // such as MAXERRORS, BATCHSIZE, CHECK_CONSTRAINTS and FIRE_TRIGGERS, are ignored.
                Run(cn, "ROLLBACK TO __mm_bulk"); Run(cn, "RELEASE __mm_bulk");
                throw;
            }
            Out.Count(n, TdsOut.CmdInsert);
            lastCount = n;
        }

        static string Literal(object v)
        {
            if (v == null || v is DBNull) return "NULL";
            if (v is long) return ((long)v).ToString(Inv);
            if (v is double) return ((double)v).ToString("R", Inv);
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        static string Term(string s)
        {
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                var sb = new StringBuilder();
                for (int i = 2; i + 1 < s.Length; i += 2) sb.Append((char)System.Convert.ToInt32(s.Substring(i, 2), 16));
                return sb.ToString();
            }
            return s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\0", "\0");
        }

        static string Decode(byte[] raw, Dictionary<string, string> opt)
        {
            if (raw.Length >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF) return Encoding.UTF8.GetString(raw, 3, raw.Length - 3);
            if (raw.Length >= 2 && raw[0] == 0xFF && raw[1] == 0xFE) return Encoding.Unicode.GetString(raw, 2, raw.Length - 2);
            string dft;
            if (opt.TryGetValue("DATAFILETYPE", out dft) && dft.StartsWith("widechar", StringComparison.OrdinalIgnoreCase)) return Encoding.Unicode.GetString(raw);
            string cp;
            if (opt.TryGetValue("CODEPAGE", out cp))
            {
                if (cp == "65001" || cp.Equals("UTF-8", StringComparison.OrdinalIgnoreCase)) return Encoding.UTF8.GetString(raw);
                int n;
                // SQL Server reads CODEPAGE ACP and OEM as the system code pages and RAW as no
                // conversion. Here any value that is not a number Encoding knows is decoded as
                // ShiftJis, or as UTF-8 where code page 932 is unavailable.
                if (int.TryParse(cp, out n)) { try { return Encoding.GetEncoding(n).GetString(raw); } catch (Exception) { } }
                return ShiftJis.GetString(raw);
            }
            try { return new UTF8Encoding(false, true).GetString(raw); }
            catch (DecoderFallbackException) { return ShiftJis.GetString(raw); }
        }

        static string[] CsvFields(string line, string sep, string quote)
        {
            var r = new List<string>();
            var sb = new StringBuilder();
            bool q = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (q)
                {
                    if (line.Substring(i).StartsWith(quote + quote)) { sb.Append(quote); i += quote.Length * 2 - 1; }
                    else if (line.Substring(i).StartsWith(quote)) { q = false; i += quote.Length - 1; }
                    else sb.Append(line[i]);
                }
                else if (sb.Length == 0 && line.Substring(i).StartsWith(quote)) { q = true; i += quote.Length - 1; }
                else if (string.CompareOrdinal(line, i, sep, 0, sep.Length) == 0) { r.Add(sb.ToString()); sb.Clear(); i += sep.Length - 1; }
                else sb.Append(line[i]);
            }
            r.Add(sb.ToString());
            return r.ToArray();
        }

        static char BulkKind(string type)
        {
            string b; int n1, n2;
            Rw.TypeName(type, out b, out n1, out n2);
            if (Rw.IsDateType(type)) return b == "date" ? 'D' : 'd';
            if (b.EndsWith("int") || b == "integer") return 'i';
            if (b == "bit") return 'b';
            if (b == "float" || b == "real" || b == "decimal" || b == "numeric" || b.EndsWith("money")) return 'f';
            return 's';
        }

        static object BulkValue(string v, char kind, int row, int col, string name)
        {
            // An empty field always becomes NULL, as if KEEPNULLS were given, whereas SQL Server
            // without KEEPNULLS stores the column's default there.
            if (v == null || v.Length == 0) return null;
            double d;
            Func<Exception> bad = () => new SqlErr(4864, "Bulk load data conversion error (type mismatch or invalid character for the specified codepage) for row " + row + ", column " + col + " (" + name + ").");
            switch (kind)
            {
                case 'd': case 'D': { DateTime dt; if (!Fn.ParseDate(v, out dt)) throw bad(); return Fn.Canon(kind == 'D' ? dt.Date : dt); }
                case 'i': { long l; if (!long.TryParse(v.Trim(), NumberStyles.Integer, Inv, out l)) throw bad(); return l; }
                case 'b': { string s = v.Trim(); if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L; if (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L; throw bad(); }
                case 'f': if (!double.TryParse(v.Trim(), NumberStyles.Float, Inv, out d)) throw bad(); return d;
            }
            return v;
        }

        // ---------------- SQLite access ----------------

        SqliteCommand Cmd(string sql)
        {
            var cmd = new SqliteCommand(sql, cn) { CommandTimeout = 600 };
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Tok t in Lexer.Lex(sql))
            {
                if (t.K != K.Var || t.V.StartsWith("@@") || !seen.Add(t.V)) continue;
                Param p;
                if (!vars.TryGetValue(t.V, out p)) throw new SqlErr(137, "Must declare the scalar variable \"" + t.V + "\".");
                cmd.Parameters.Add(new SqliteParameter(t.V, ToDb(p.Value)));
            }
            return cmd;
        }

        static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return Fn.Canon((DateTime)v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            if (v is int) return (long)(int)v;
            if (v is Guid) return v.ToString();
            return v;
        }

        int Exec(string sql)
        {
            lastSql = sql;
            // SQL Server locks rows, SQLite the whole file: an INSERT / UPDATE / DELETE of a session without a transaction,
            // while another session holds one, runs on that session's connection (inside its transaction) instead of waiting
            Session h = tranHolder;
            // Such a write joins the other session's transaction, so it commits or rolls back with
            // that session, whereas in SQL Server an autocommit statement commits on its own once
            // it gets its locks.
            if (tranCount == 0 && h != null && h != this && IsPlainDml(sql))
            {
                lock (h.cn)
                using (var cmd = Cmd(sql))
                {
                    cmd.Connection = h.cn;
                    return cmd.ExecuteNonQuery();
                }
            }
            using (var cmd = Cmd(sql)) return cmd.ExecuteNonQuery();
        }

        /// <summary>INSERT / UPDATE / DELETE on tables of the database file (not temp tables or table variables).</summary>
        bool IsPlainDml(string sql)
        {
            var t = Lexer.Lex(sql);
            if (t.Count == 0 || !t[0].W("INSERT", "UPDATE", "DELETE")) return false;
            return !t.Any(x => x.IsName && (x.V.StartsWith("#") || IsTableVar(x.V) || x.Is("temp")));
        }

        object Scalar(string sql)
        {
            lastSql = sql;
            using (var cmd = Cmd(sql))
            using (var r = cmd.ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? Get(r, 0) : null;
        }

        List<object[]> Raw(string sql)
        {
            var rows = new List<object[]>();
            using (var cmd = new SqliteCommand(sql, cn))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = Get(r, i);
                    rows.Add(row);
                }
            return rows;
        }

        static object Get(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return null;
            try { return r.GetValue(i); }
            catch (Exception) { try { return r.GetString(i); } catch (Exception) { return null; } }
        }

        ResultSet Query(string sql, Dictionary<string, string> hints)
        {
            lastSql = sql;
            using (var cmd = Cmd(sql))
            using (var r = cmd.ExecuteReader())
            {
                int n = r.FieldCount;
                var nm = new string[n];
                var decl = new string[n];
                for (int i = 0; i < n; i++) { nm[i] = r.GetName(i); decl[i] = r.GetDataTypeName(i); }
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[n];
                    for (int i = 0; i < n; i++) row[i] = Get(r, i);
                    rows.Add(row);
                }
                return Types.Build(nm, decl, rows, hints);
            }
        }
    }

    /// <summary>Column types of a result set: from the declared type, else from a CAST hint, else from the values.</summary>
    static class Types
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static Col FromDecl(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            string b; int n1, n2;
            Rw.TypeName(decl, out b, out n1, out n2);
            switch (b)
            {
                case "int": case "integer": case "smallint": case "tinyint": case "mediumint": return new Col { Kind = 'i' };
                case "bigint": return new Col { Kind = 'l' };
                case "bit": case "bool": case "boolean": return new Col { Kind = 'b' };
                case "float": case "real": case "double": return new Col { Kind = 'f' };
                case "decimal": case "numeric": return new Col { Kind = 'm', Prec = (byte)(n1 > 0 ? n1 : 18), Scale = (byte)(n2 >= 0 ? n2 : 0) };
                case "money": return new Col { Kind = 'm', Prec = 19, Scale = 4 };
                case "smallmoney": return new Col { Kind = 'm', Prec = 10, Scale = 4 };
                case "datetime": case "date": case "datetime2": case "smalldatetime": case "datetimeoffset": return new Col { Kind = 'd' };
                case "nvarchar": case "varchar": case "nchar": case "char": case "text": case "ntext": case "xml": case "sysname":
                case "uniqueidentifier": case "time": case "string": case "clob":
                    // time goes out as a string column, whereas SQL Server sends time values with
                    // their own time type.
                    return new Col { Kind = 's', Len = n1 >= 0 ? n1 : b == "uniqueidentifier" ? 36 : b == "sysname" ? 128 : -1 };
                case "varbinary": case "binary": case "image": case "blob": case "rowversion": case "timestamp":
                    return new Col { Kind = 'x', Len = n1 >= 0 ? n1 : -1 };
            }
            return null;
        }

        static Col Infer(List<object[]> rows, int i)
        {
            bool l = false, f = false, s = false, x = false, dt = false, bo = false, canon = true, any = false, big = false;
            foreach (object[] r in rows)
            {
                object v = r[i];
                if (v == null) continue;
                any = true;
                if (v is long) { l = true; long n = (long)v; if (n > int.MaxValue || n < int.MinValue) big = true; }
                else if (v is int || v is short || v is byte) l = true;
                else if (v is double || v is float || v is decimal) f = true;
                else if (v is string) { s = true; if (canon && !Fn.IsCanon((string)v)) canon = false; }
                else if (v is byte[]) x = true;
                else if (v is DateTime) dt = true;
                else if (v is bool) bo = true;
                else s = true;
            }
            if (!any) return new Col { Kind = 's', Len = 4000 };
            // A column with no declared type or hint whose text values all have the canonical date
            // form goes out as datetime, while SQL Server keeps a character expression as a string
            // type.
            if (s && !l && !f && !x && !bo && canon) return new Col { Kind = 'd' };
            if (s || x && (l || f)) return new Col { Kind = 's', Len = -1 };
            if (x) return new Col { Kind = 'x', Len = -1 };
            if (dt && !l && !f && !bo) return new Col { Kind = 'd' };
            if (bo && !l && !f) return new Col { Kind = 'b' };
            if (f) return new Col { Kind = 'f' };
            return new Col { Kind = big ? 'l' : 'i' };
        }

        public static ResultSet Build(string[] names, string[] decl, List<object[]> rows, Dictionary<string, string> hints)
        {
            var rs = new ResultSet { Rows = rows };
            for (int i = 0; i < names.Length; i++)
            {
                string h = null;
                Col c = FromDecl(decl[i]);
                if (c == null && hints != null && hints.TryGetValue(names[i], out h)) c = FromDecl(h);
                if (c == null) c = Infer(rows, i);
                c.Name = names[i];
                if (!ConvertAll(rows, i, c))
                {
                    c = new Col { Name = names[i], Kind = 's', Len = -1 };
                    ConvertAll(rows, i, c);
                }
                rs.Cols.Add(c);
            }
            return rs;
        }

        static bool ConvertAll(List<object[]> rows, int i, Col c)
        {
            if (c.Kind == 'i' && rows.Any(r => r[i] is long && ((long)r[i] > int.MaxValue || (long)r[i] < int.MinValue))) c.Kind = 'l';
            var conv = new object[rows.Count];
            int maxLen = 0, maxInt = 0;
            for (int k = 0; k < rows.Count; k++)
            {
                object v = rows[k][i], o;
                if (v == null) continue;
                if (!To(v, c.Kind, out o)) return false;
                conv[k] = o;
                if (c.Kind == 's') maxLen = Math.Max(maxLen, ((string)o).Length);
                if (c.Kind == 'm')
                {
                    decimal a = decimal.Truncate(Math.Abs((decimal)o));
                    int digits = a == 0 ? 1 : a.ToString(Inv).Length;
                    maxInt = Math.Max(maxInt, digits);
                }
            }
            for (int k = 0; k < rows.Count; k++) rows[k][i] = conv[k];
            // A declared length is widened to fit longer values, and past 4000 characters it
            // becomes unlimited (-1). SQL Server would have refused to store a value longer than
            // the declared length.
            if (c.Kind == 's' && c.Len >= 0 && maxLen > c.Len) c.Len = maxLen > 4000 ? -1 : maxLen;
            if (c.Kind == 's' && c.Len == 0) c.Len = 1;
            // Precision also widens to fit the values. For example, decimal(5,2) holding 12345.67
            // gives maxInt 5, and 5 + 2 exceeds 5, so Prec becomes 7. SQL Server would have raised
            // an overflow instead of storing that value.
            if (c.Kind == 'm' && maxInt + c.Scale > c.Prec) c.Prec = (byte)Math.Min(38, maxInt + c.Scale);
            return true;
        }

        static bool To(object v, char kind, out object o)
        {
            o = null;
            double d;
            switch (kind)
            {
                case 'i':
                    if (v is string) { long n; if (!long.TryParse(((string)v).Trim(), NumberStyles.Integer, Inv, out n) || n > int.MaxValue || n < int.MinValue) return false; o = (int)n; return true; }
                    if (v is bool) { o = (bool)v ? 1 : 0; return true; }
                    if (!Fn.Num(v, out d) || d > int.MaxValue || d < int.MinValue) return false;
                    o = (int)Math.Truncate(d); return true;
                case 'l':
                    if (v is long) { o = v; return true; }
                    if (v is string) { long n; if (!long.TryParse(((string)v).Trim(), NumberStyles.Integer, Inv, out n)) return false; o = n; return true; }
                    if (v is bool) { o = (bool)v ? 1L : 0L; return true; }
                    if (!Fn.Num(v, out d)) return false;
                    o = (long)Math.Truncate(d); return true;
                case 'b':
                    if (v is bool) { o = v; return true; }
                    if (v is string)
                    {
                        string s = ((string)v).Trim();
                        if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) { o = true; return true; }
                        if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) { o = false; return true; }
                    }
                    if (!Fn.Num(v, out d)) return false;
                    o = d != 0; return true;
                case 'f':
                    if (!Fn.Num(v, out d)) return false;
                    o = d; return true;
                case 'm':
                    if (v is decimal) { o = v; return true; }
                    if (v is long) { o = (decimal)(long)v; return true; }
                    if (v is string) { decimal m; if (!decimal.TryParse(((string)v).Trim(), NumberStyles.Float, Inv, out m)) return false; o = m; return true; }
                    if (!Fn.Num(v, out d) || double.IsNaN(d) || Math.Abs(d) > 7.9e27) return false;
                    o = (decimal)d; return true;
                case 'd':
                    { DateTime t; if (v is double || !Fn.ParseDate(v, out t)) return false; o = t; return true; }
                case 'x':
                    if (v is byte[]) { o = v; return true; }
                    return false;
                default:
                    if (v is bool) { o = (bool)v ? "1" : "0"; return true; }
                    if (v is decimal) { o = ((decimal)v).ToString(Inv); return true; }
                    o = Fn.Str(v); return true;
            }
        }
    }
}
