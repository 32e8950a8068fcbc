// Stand-in for Microsoft SQL Server (a server that can't be had here): the T-SQL side.
// Splits a batch into statements (IF/ELSE, BEGIN…END, TRY/CATCH, WHILE, statements without ';')
// and rewrites T-SQL expressions into SQLite SQL: names, TOP, ISNULL, CAST/CONVERT, string '+',
// date functions and date literals compared with date columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns a T-SQL batch into a tree of statements and rewrites token lists into SQL for SQLite.
    /// Lexer.Lex cuts the text into Tok values that keep their leading whitespace and their offsets
    /// in the source. Parser groups those tokens into IF, WHILE, BEGIN…END and TRY/CATCH nodes
    /// whose leaves are Stmt token runs, and Lexer.Render joins tokens back into text. Rw.Names
    /// copies the tokens and strips database and dbo prefixes. Rw.Expr then applies the alias, TOP,
    /// function, string '+' and date-literal rewrites in that fixed order, reading column and
    /// variable types through a Ctx built over an ISchema. Hints and Unnamed read the first SELECT
    /// list to describe the result columns.
    /// </summary>
    public enum K { Word, Quoted, Str, Num, Var, Op }

    public sealed class Tok
    {
        public K K;
        public string V;
        public string Lead = " ";
        public string Pre = "", Post = "";   // parentheses added around an operand
        public int Pos = -1, End = -1;       // place in the batch text

        public Tok(K k, string v, string lead = " ") { K = k; V = v; Lead = lead; }
        public Tok Copy() { return new Tok(K, V, Lead) { Pos = Pos, End = End }; }
        public bool W(string s) { return K == K.Word && string.Equals(V, s, StringComparison.OrdinalIgnoreCase); }
        public bool W(params string[] s) { if (K != K.Word) return false; foreach (string x in s) if (string.Equals(V, x, StringComparison.OrdinalIgnoreCase)) return true; return false; }
        public bool O(string s) { return K == K.Op && V == s; }
        public bool IsName { get { return K == K.Word || K == K.Quoted; } }
        public bool Is(string name) { return IsName && string.Equals(V, name, StringComparison.OrdinalIgnoreCase); }

        public string Text
        {
            get
            {
                switch (K)
                {
                    case K.Quoted: return Q(V);
                    case K.Word: return V.StartsWith("#") ? Q(V) : V;
                    case K.Str: return "'" + V.Replace("'", "''") + "'";
                    default: return V;
                }
            }
        }

        public static string Q(string name) { return name.IndexOf(']') < 0 ? "[" + name + "]" : "\"" + name.Replace("\"", "\"\"") + "\""; }
        public override string ToString() { return Text; }
    }

    /// <summary>An error to send back as a TDS ERROR token.</summary>
    public sealed class SqlErr : Exception
    {
        public int Number;
        public SqlErr(int number, string msg) : base(msg) { Number = number; }
    }

    public static class Lexer
    {
        static bool IdStart(char c) { return char.IsLetter(c) || c == '_' || (c >= 0x80 && !char.IsWhiteSpace(c)); }
        static bool IdPart(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$' || (c >= 0x80 && !char.IsWhiteSpace(c)); }

        public static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            var lead = new StringBuilder();
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { lead.Append(c); i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; lead.Append(' '); continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                        else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    lead.Append(' ');
                    continue;
                }
                string ld = lead.ToString(); lead.Clear();
                int start = i;
                Tok t;
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlErr(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t = new Tok(c == '\'' ? K.Str : K.Quoted, sb.ToString(), ld);
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                    else
                    {
                        while (i < n && char.IsDigit(s[i])) i++;
                        if (i < n && s[i] == '.') { i++; while (i < n && char.IsDigit(s[i])) i++; }
                        if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2]))))
                        { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    }
                    t = new Tok(K.Num, s.Substring(start, i - start), ld);
                }
                else if (c == '@')
                {
                    i++;
                    while (i < n && IdPart(s[i])) i++;
                    t = new Tok(K.Var, s.Substring(start, i - start), ld);
                }
                else if (IdStart(c) || c == '#')
                {
                    i++;
                    while (i < n && IdPart(s[i])) i++;
                    t = new Tok(K.Word, s.Substring(start, i - start), ld);
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>" || two == "||"
                        || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "%=" || two == "::")
                    { t = new Tok(K.Op, two, ld); i += 2; }
                    else { t = new Tok(K.Op, c.ToString(), ld); i++; }
                }
                t.Pos = start; t.End = i;
                r.Add(t);
            }
            return r;
        }

        public static string Render(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            bool first = true;
            foreach (Tok t in toks)
            {
                if (!first) sb.Append(t.Lead.Length > 0 ? t.Lead : "");
                else first = false;
                sb.Append(t.Pre).Append(t.Text).Append(t.Post);
            }
            return sb.ToString();
        }
    }

    // ---------------- statements ----------------

    public abstract class Node { }
    public sealed class Stmt : Node { public List<Tok> T; public string Source; }
    public sealed class IfNode : Node { public List<Tok> Cond; public Node Then, Else; }
    public sealed class BlockNode : Node { public List<Node> Body = new List<Node>(); }
    public sealed class WhileNode : Node { public List<Tok> Cond; public Node Body; }
    public sealed class TryNode : Node { public BlockNode Try, Catch; }

    public sealed class Parser
    {
        readonly List<Tok> t;
        readonly string src;
        int i;

        public Parser(List<Tok> toks, string source) { t = toks; src = source; }

        Tok At(int k) { return k < t.Count ? t[k] : null; }
        bool AtW(int k, params string[] w) { Tok x = At(k); return x != null && x.W(w); }

        public List<Node> ParseAll()
        {
            var r = new List<Node>();
            while (true)
            {
                SkipSemis();
                if (i >= t.Count) break;
                if (t[i].W("END", "ELSE")) throw new SqlErr(156, "Incorrect syntax near the keyword '" + t[i].V + "'.");
                r.Add(Statement());
            }
            return r;
        }

        /// <summary>
        /// In this stub GO is skipped like a semicolon wherever it stands as a word. SQL Server
        /// itself does not know GO, which is a batch separator of client tools, and reports a
        /// syntax error when GO reaches the server.
        /// </summary>
        void SkipSemis() { while (i < t.Count && (t[i].O(";") || t[i].W("GO"))) i++; }

        Node Statement()
        {
            SkipSemis();
            if (i >= t.Count) throw new SqlErr(102, "Incorrect syntax near the end of the batch: a statement is missing.");
            Tok x = t[i];
            if (x.W("IF"))
            {
                i++;
                var cond = ReadUntilStatement();
                var node = new IfNode { Cond = cond, Then = Statement() };
                int save = i;
                SkipSemis();
                if (AtW(i, "ELSE")) { i++; node.Else = Statement(); } else i = save;
                return node;
            }
            if (x.W("WHILE"))
            {
                i++;
                var cond = ReadUntilStatement();
                return new WhileNode { Cond = cond, Body = Statement() };
            }
            if (x.W("BEGIN") && AtW(i + 1, "TRY"))
            {
                i += 2;
                var tn = new TryNode { Try = Block("TRY") };
                SkipSemis();
                if (!(AtW(i, "BEGIN") && AtW(i + 1, "CATCH"))) throw new SqlErr(102, "BEGIN TRY needs a BEGIN CATCH block.");
                i += 2;
                tn.Catch = Block("CATCH");
                return tn;
            }
            if (x.W("BEGIN") && !AtW(i + 1, "TRAN", "TRANSACTION", "DISTRIBUTED"))
            {
                i++;
                return Block(null);
            }
            return Simple();
        }

        BlockNode Block(string endWord)
        {
            var b = new BlockNode();
            while (true)
            {
                SkipSemis();
                if (i >= t.Count) throw new SqlErr(102, "Incorrect syntax: BEGIN without END.");
                if (t[i].W("END")) { i++; if (endWord != null && AtW(i, endWord)) i++; return b; }
                b.Body.Add(Statement());
            }
        }

        List<Tok> ReadUntilStatement()
        {
            int start = i, depth = 0, cs = 0;
            var st = new ScanState();
            for (; i < t.Count; i++)
            {
                Tok x = t[i];
                if (x.O("(")) depth++;
                else if (x.O(")")) depth--;
                else if (x.W("CASE")) cs++;
                else if (x.W("END") && cs > 0) cs--;
                else if (depth == 0 && cs == 0 && i > start && IsStart(i, st)) break;
            }
            return t.GetRange(start, i - start);
        }

        sealed class ScanState { public string Kind = ""; public bool DmlSeen, SetSeen, ValuesSeen; }

        Stmt Simple()
        {
            int start = i, depth = 0, cs = 0;
            var st = new ScanState { Kind = t[i].K == K.Word ? t[i].V.ToUpperInvariant() : "" };
            int w = AtW(i + 1, "OR") && AtW(i + 2, "ALTER") ? i + 3 : i + 1;
            // Here a CREATE or ALTER of a view, function, procedure or trigger is accepted at any
            // place in the batch. SQL Server refuses such a statement unless it is the first
            // statement of its batch.
            bool all = t[i].W("CREATE", "ALTER") && AtW(w, "VIEW", "FUNCTION", "PROC", "PROCEDURE", "TRIGGER");
            bool body = all && !AtW(w, "VIEW");       // a routine body runs to the end of the batch (or GO)
            int end = t.Count;
            for (int j = i + 1; j < t.Count; j++)
            {
                Tok x = t[j];
                if (x.O("(")) depth++;
                else if (x.O(")")) depth--;
                else if (x.W("CASE")) cs++;
                else if (x.W("END") && cs > 0) cs--;
                else if (depth == 0 && cs == 0)
                {
                    if (x.O(";") && !body || x.W("GO")) { end = j; break; }
                    if (all) continue;
                    if (x.W("END", "ELSE")) { end = j; break; }
                    if (IsStart(j, st)) { end = j; break; }
                }
            }
            i = end;
            var toks = t.GetRange(start, end - start);
            Tok last = toks[toks.Count - 1];
            string source = src != null && toks[0].Pos >= 0 ? src.Substring(toks[0].Pos, last.End - toks[0].Pos) : Lexer.Render(toks);
            return new Stmt { T = toks, Source = source };
        }

        bool IsStart(int j, ScanState st)
        {
            Tok x = t[j], prev = t[j - 1];
            if (x.K != K.Word || prev.O(".")) return false;
            string w = x.V.ToUpperInvariant();
            switch (w)
            {
                case "SELECT":
                    if (prev.W("UNION", "ALL", "EXCEPT", "INTERSECT") || prev.O("(")) return false;
                    if (st.Kind == "WITH" && !st.DmlSeen) { st.DmlSeen = true; st.Kind = "SELECT"; return false; }
                    if (st.Kind == "INSERT" && !st.ValuesSeen) return false;
                    return true;
                case "INSERT":
                case "UPDATE":
                case "DELETE":
                    if (prev.W("ON", "FOR", "INSTEAD", "AFTER", "OF", "BULK") || prev.O(",")) return false;
                    if (w == "UPDATE" && AtW(j + 1, "STATISTICS") == false && At(j + 1) != null && At(j + 1).O("(")) return false;
                    if (st.Kind == "WITH" && !st.DmlSeen) { st.DmlSeen = true; st.Kind = w; return false; }
                    return true;
                case "SET":
                    if (prev.W("UPDATE", "DELETE")) return false;
                    if (st.Kind == "UPDATE" && !st.SetSeen) { st.SetSeen = true; return false; }
                    return true;
                case "VALUES":
                    if (st.Kind == "INSERT") st.ValuesSeen = true;
                    return false;
                case "ALTER":
                case "DROP":
                    if (AtW(j + 1, "COLUMN", "CONSTRAINT")) return false;
                    if (st.Kind == "ALTER" && !AtW(j + 1, "TABLE", "VIEW", "INDEX", "FUNCTION", "PROCEDURE", "PROC", "TRIGGER", "DATABASE", "SCHEMA", "STATISTICS")) return false;
                    return true;
                case "WITH":
                    {
                        Tok a = At(j + 1), b = At(j + 2);
                        if (a == null || !a.IsName || b == null) return false;
                        if (b.W("AS") && At(j + 3) != null && At(j + 3).O("(")) return true;
                        if (b.O("("))
                        {
                            int d = 0, k = j + 2;
                            for (; k < t.Count; k++) { if (t[k].O("(")) d++; else if (t[k].O(")") && --d == 0) break; }
                            return AtW(k + 1, "AS") && At(k + 2) != null && At(k + 2).O("(");
                        }
                        return false;
                    }
                case "EXEC":
                case "EXECUTE":
                    return !(st.Kind == "INSERT" && !st.ValuesSeen);
                case "IF":
                    return !prev.W("TABLE", "VIEW", "INDEX", "PROCEDURE", "PROC", "FUNCTION", "TRIGGER", "COLUMN", "CONSTRAINT", "SCHEMA", "TYPE", "DATABASE", "SEQUENCE", "STATISTICS", "SYNONYM");
                case "CREATE":
                case "DECLARE":
                case "BULK":
                case "RETURN":
                case "WHILE":
                case "BEGIN":
                case "COMMIT":
                case "ROLLBACK":
                case "TRUNCATE":
                case "BREAK":
                case "CONTINUE":
                    return true;
            }
            return false;
        }
    }

    // ---------------- rewriting ----------------

    /// <summary>What the rewriter needs from the database: names and declared types of columns.</summary>
    public interface ISchema
    {
        bool IsTable(string name);
        string ColType(string table, string column);   // declared type or null
        bool VarIsString(string name);
        bool IsTableVar(string name);
        bool Udf(string name, out List<string> prms, out string expr);   // a scalar function kept as one expression
    }

    public sealed class Ctx
    {
        public readonly ISchema S;
        public readonly Dictionary<string, string> Alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Tables = new List<string>();

        public Ctx(ISchema s, List<Tok> t)
        {
            S = s;
            for (int k = 0; k < t.Count; k++)
            {
                Tok x = t[k];
                if (!x.IsName || (k > 0 && t[k - 1].O(".")) || (k + 1 < t.Count && (t[k + 1].O("(") || t[k + 1].O(".")))) continue;
                if (x.K == K.Word && Rw.Keywords.Contains(x.V)) continue;
                if (!s.IsTable(x.V)) continue;
                if (!Tables.Contains(x.V, StringComparer.OrdinalIgnoreCase)) Tables.Add(x.V);
                int a = k + 1;
                if (a < t.Count && t[a].W("AS")) a++;
                if (a < t.Count && t[a].IsName && !(t[a].K == K.Word && Rw.Keywords.Contains(t[a].V)) && !(a + 1 < t.Count && t[a + 1].O("(")))
                    Alias[t[a].V] = x.V;
            }
        }

        public string ColType(string qual, string col)
        {
            if (qual != null)
            {
                string tb;
                if (!Alias.TryGetValue(qual, out tb)) tb = S.IsTable(qual) ? qual : null;
                return tb == null ? null : S.ColType(tb, col);
            }
            foreach (string tb in Tables)
            {
                string ty = S.ColType(tb, col);
                if (ty != null) return ty;
            }
            return null;
        }
    }

    public static class Rw
    {
        public static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","FROM","WHERE","AND","OR","NOT","ON","WHEN","THEN","ELSE","END","CASE","AS","IS","IN","LIKE","BETWEEN",
            "GROUP","ORDER","BY","HAVING","UNION","ALL","JOIN","INNER","LEFT","RIGHT","OUTER","FULL","CROSS","SET","VALUES",
            "INTO","RETURNING","LIMIT","OFFSET","DESC","ASC","DISTINCT","EXISTS","INSERT","UPDATE","DELETE","WITH","OVER",
            "PARTITION","ESCAPE","COLLATE","TOP","NULL","EXCEPT","INTERSECT","USING","NATURAL","OUTPUT","OPTION","APPLY",
            "PIVOT","UNPIVOT","CREATE","TABLE","VIEW","DROP","ALTER","ADD","PRIMARY","KEY","UNIQUE","DEFAULT","CONSTRAINT",
            "FOREIGN","REFERENCES","CHECK","INDEX","IF","BEGIN","WHILE","EXEC","EXECUTE","DECLARE","PRINT","RETURN","GO","ROWS","ROW",
            "FETCH","NEXT","ONLY","FOR","WINDOW","FILTER","FIRST","PRECEDING","FOLLOWING","UNBOUNDED","CURRENT","RANGE"
        };

        static readonly HashSet<string> StrFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "mm_str","mm_right","ltrim","rtrim","trim","substring","substr","replace","upper","lower","REPLICATE","char","printf","hex"
        };
        static readonly HashSet<string> PassFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ifnull", "coalesce", "nullif", "iif", "max", "min" };
        static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DATEADD" };
        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        public static Tok W(string v) { return new Tok(K.Word, v); }
        public static Tok Op(string v) { return new Tok(K.Op, v); }
        public static Tok Name(string v) { return new Tok(K.Quoted, v); }
        public static List<Tok> Lex(string s) { var r = Lexer.Lex(s); if (r.Count > 0) r[0].Lead = " "; return r; }

        public static int Match(List<Tok> t, int open)
        {
            int d = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].O("(")) d++;
                else if (t[k].O(")") && --d == 0) return k;
            }
            throw new SqlErr(102, "Incorrect syntax: a parenthesis is not closed.");
        }

        public static int MatchEnd(List<Tok> t, int caseTok)
        {
            int d = 0;
            for (int k = caseTok; k < t.Count; k++)
            {
                if (t[k].W("CASE")) d++;
                else if (t[k].W("END") && --d == 0) return k;
            }
            throw new SqlErr(102, "Incorrect syntax: CASE without END.");
        }

        /// <summary>Splits t[a..b) at commas of depth 0.</summary>
        public static List<List<Tok>> Split(List<Tok> t, int a, int b)
        {
            var r = new List<List<Tok>>();
            int d = 0, s = a;
            for (int k = a; k < b; k++)
            {
                if (t[k].O("(")) d++;
                else if (t[k].O(")")) d--;
                else if (d == 0 && t[k].O(",")) { r.Add(t.GetRange(s, k - s)); s = k + 1; }
            }
            if (b > s) r.Add(t.GetRange(s, b - s));
            return r;
        }

        /// <summary>Index of the first depth-0 word among ws in t[a..b), or -1.</summary>
        public static int Find(List<Tok> t, int a, int b, params string[] ws)
        {
            int d = 0;
            for (int k = a; k < b && k < t.Count; k++)
            {
                if (t[k].O("(")) d++;
                else if (t[k].O(")")) d--;
                else if (d == 0 && t[k].W(ws)) return k;
            }
            return -1;
        }

        /// <summary>Drops [db].[dbo]. prefixes, names the catalog views, replaces table variables.</summary>
        public static List<Tok> Names(List<Tok> src, ISchema s)
        {
            var t = src.Select(x => x.Copy()).ToList();
            for (int k = 0; k < t.Count; k++)
            {
                Tok x = t[k];
                if (x.K == K.Var && s != null && s.IsTableVar(x.V)) { t[k] = new Tok(K.Quoted, x.V, x.Lead); continue; }
                if (!x.IsName || (k > 0 && t[k - 1].O("."))) continue;
                if (k + 1 >= t.Count || !t[k + 1].O(".")) continue;
                // db.dbo.x / db..x
                if (k + 3 < t.Count && t[k + 2].Is("dbo") && t[k + 3].O(".") || k + 2 < t.Count && t[k + 2].O("."))
                {
                    // db.dbo.x and db..x both collapse to x, so a table in another database is
                    // looked up by its bare name in the current one. SQL Server resolves the name
                    // in the named database.
                    int n = t[k + 2].O(".") ? 3 : 4;
                    if (k + n < t.Count && (t[k + n].IsName))
                    {
                        string lead = x.Lead;
                        t.RemoveRange(k, n);
                        t[k].Lead = lead;
                        k--;
                        continue;
                    }
                }
                if (x.Is("dbo") && k + 2 < t.Count && t[k + 2].IsName) { string lead = x.Lead; t.RemoveRange(k, 2); t[k].Lead = lead; k--; continue; }
                if ((x.Is("INFORMATION_SCHEMA") || x.Is("sys")) && k + 2 < t.Count && t[k + 2].IsName)
                {
                    string nm = x.Is("sys") ? "sys." + t[k + 2].V.ToLowerInvariant() : "INFORMATION_SCHEMA." + t[k + 2].V.ToUpperInvariant();
                    t[k] = new Tok(K.Quoted, nm, x.Lead);
                    t.RemoveRange(k + 1, 2);
                }
            }
            return t;
        }

        /// <summary>Every expression rewrite, in order.</summary>
        public static List<Tok> Expr(List<Tok> src, Ctx c)
        {
            var t = new List<Tok>(src);
            AliasEquals(t);
            Top(t);
            t = Funcs(t, 0, t.Count, c == null ? null : c.S);
            Plus(t, 0, t.Count, c);
            DateLiterals(t, c);
            return t;
        }

        /// <summary>TOP n / TOP (n) [PERCENT] [WITH TIES] → LIMIT n at the end of that SELECT; OFFSET … FETCH → LIMIT … OFFSET.</summary>
        static void Top(List<Tok> t)
        {
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].W("SELECT"))
                {
                    int p = k + 1;
                    if (p < t.Count && t[p].W("DISTINCT", "ALL")) p++;
                    if (p >= t.Count || !t[p].W("TOP")) continue;
                    List<Tok> n;
                    int after;
                    if (p + 1 < t.Count && t[p + 1].O("(")) { int m = Match(t, p + 1); n = t.GetRange(p + 2, m - p - 2); after = m + 1; }
                    else { n = new List<Tok> { t[p + 1] }; after = p + 2; }
                    bool percent = after < t.Count && t[after].W("PERCENT");
                    if (percent) after++;
                    // WITH TIES is dropped, so exactly n rows come back. SQL Server also returns
                    // the further rows that tie with the last one on the ORDER BY keys.
                    if (after + 1 < t.Count && t[after].W("WITH") && t[after + 1].W("TIES")) after += 2;
                    t.RemoveRange(p, after - p);
                    // With PERCENT the TOP clause is only removed and no LIMIT is added, so every
                    // row is returned. SQL Server returns that percentage of the rows.
                    if (percent) continue;
                    int end = ScopeEnd(t, k);
                    var lim = new List<Tok> { W("LIMIT") };
                    lim.AddRange(n.Select(x => x.Copy()));
                    lim[1].Lead = " ";
                    t.InsertRange(end, lim);
                }
                else if (t[k].W("OFFSET") && k + 2 < t.Count && t[k + 2].W("ROWS", "ROW"))
                {
                    // This stub rewrites OFFSET … ROWS whether or not the query has an ORDER BY.
                    // SQL Server rejects OFFSET … FETCH without an ORDER BY clause.
                    Tok off = t[k + 1];
                    int e = k + 3;
                    Tok fetch = null;
                    if (e + 4 < t.Count && t[e].W("FETCH") && t[e + 1].W("NEXT", "FIRST")) { fetch = t[e + 2]; e += 5; }
                    t.RemoveRange(k, e - k);
                    t.InsertRange(k, new[] { W("LIMIT"), fetch != null ? fetch.Copy() : new Tok(K.Num, "-1"), W("OFFSET"), off.Copy() });
                    t[k + 1].Lead = " "; t[k + 3].Lead = " ";
                }
            }
        }

        /// <summary>SELECT [name] = expr → SELECT expr AS [name], in every SELECT list.</summary>
        static void AliasEquals(List<Tok> t)
        {
            for (int k = t.Count - 1; k >= 0; k--)
            {
                if (!t[k].W("SELECT")) continue;
                int p = k + 1, d = 0;
                if (p < t.Count && t[p].W("DISTINCT", "ALL")) p++;
                if (p < t.Count && t[p].W("TOP")) p += p + 1 < t.Count && t[p + 1].O("(") ? Match(t, p + 1) - p + 1 : 2;
                int end = p;
                for (; end < t.Count; end++)
                {
                    if (t[end].O("(")) d++;
                    else if (t[end].O(")")) { if (d == 0) break; d--; }
                    else if (d == 0 && t[end].W("FROM", "INTO", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT", "LIMIT")) break;
                }
                var items = new List<int[]>();
                int s = p; d = 0;
                for (int j = p; j <= end; j++)
                {
                    if (j < end && t[j].O("(")) d++;
                    else if (j < end && t[j].O(")")) d--;
                    else if (j == end || d == 0 && t[j].O(",")) { items.Add(new[] { s, j }); s = j + 1; }
                }
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    int a = items[i][0], b = items[i][1];
                    if (b - a < 3 || !(t[a].K == K.Quoted || t[a].K == K.Word && !Keywords.Contains(t[a].V)) || !t[a + 1].O("=")) continue;
                    Tok name = t[a];
                    var expr = t.GetRange(a + 2, b - a - 2);
                    expr[0].Lead = name.Lead;
                    t.RemoveRange(a, b - a);
                    expr.Add(W("AS"));
                    var n = name.Copy(); n.Lead = " ";
                    expr.Add(n);
                    t.InsertRange(a, expr);
                }
            }
        }

        /// <summary>Where the SELECT at t[k] ends: a closing parenthesis, UNION/EXCEPT/INTERSECT, or the end.</summary>
        static int ScopeEnd(List<Tok> t, int k)
        {
            int d = 0;
            for (int j = k + 1; j < t.Count; j++)
            {
                if (t[j].O("(")) d++;
                else if (t[j].O(")")) { if (d == 0) return j; d--; }
                else if (d == 0 && (t[j].W("UNION", "EXCEPT", "INTERSECT") || t[j].O(";"))) return j;
            }
            return t.Count;
        }

        /// <summary>Function calls: renames and argument rewrites, recursively.</summary>
        static List<Tok> Funcs(List<Tok> t, int a, int b, ISchema s)
        {
            var r = new List<Tok>();
            for (int k = a; k < b; k++)
            {
                Tok x = t[k];
                bool call = x.K == K.Word && k + 1 < b && t[k + 1].O("(") && !(k > a && t[k - 1].O("."));
                if (!call) { r.Add(x); continue; }
                int close = Match(t, k + 1);
                string name = x.V.ToUpperInvariant();
                List<List<Tok>> raw = Split(t, k + 2, close);
                List<string> uprms; string uexpr;
                // A scalar function known to the schema is inlined here even when it is called
                // without a schema prefix, and its parameters are replaced by the argument tokens.
                // SQL Server requires a schema-qualified name such as dbo.f for user scalar
                // functions.
                if (s != null && !Keywords.Contains(x.V) && s.Udf(x.V, out uprms, out uexpr))
                {
                    // This stub raises 313 for any mismatch in the argument count, too many
                    // arguments included. SQL Server uses 313 only when too few arguments are
                    // given and reports too many as error 8144.
                    if (uprms.Count != raw.Count) throw new SqlErr(313, "An insufficient number of arguments were supplied for the function " + x.V + ".");
                    var body = new List<Tok> { new Tok(K.Op, "(", x.Lead) };
                    foreach (Tok u in Lexer.Lex(uexpr))
                    {
                        int pi = u.K == K.Var ? uprms.FindIndex(n => n.Equals(u.V, StringComparison.OrdinalIgnoreCase)) : -1;
                        if (pi < 0) { body.Add(u); continue; }
                        body.Add(new Tok(K.Op, "(", u.Lead)); body.AddRange(raw[pi].Select(y => y.Copy())); body.Add(new Tok(K.Op, ")", ""));
                    }
                    body.Add(new Tok(K.Op, ")", ""));
                    r.AddRange(Funcs(body, 0, body.Count, s));
                    k = close;
                    continue;
                }
                List<List<Tok>> args = raw.Select(g => Funcs(g, 0, g.Count, s)).ToList();
                List<Tok> rep = null;
                switch (name)
                {
                    // SQLite's ifnull keeps the type of whichever value it returns. SQL Server's
                    // ISNULL converts the replacement to the type of the first argument, so
                    // ISNULL(c, 'abcdef') on a varchar(2) column c gives 'ab' in SQL Server but
                    // 'abcdef' here.
                    case "ISNULL": rep = Call("ifnull", args); break;
                    case "RIGHT": rep = Call("mm_right", args); break;
                    case "GETDATE": rep = Lex(Now); break;
                    // SQLite's last_insert_rowid() reports the last row inserted on the
                    // connection, even one from an earlier batch, and gives 0 when none was
                    // inserted. SQL Server's SCOPE_IDENTITY gives NULL when the current scope
                    // inserted no identity row.
                    case "SCOPE_IDENTITY": rep = Lex("last_insert_rowid()"); break;
                    case "LEN": rep = Call("LEN", args); break;
                    case "CAST":
                        {
                            var all = t.GetRange(k + 2, close - k - 2);
                            int asAt = -1, d = 0;
                            for (int j = 0; j < all.Count; j++)
                            {
                                if (all[j].O("(")) d++; else if (all[j].O(")")) d--;
                                else if (d == 0 && all[j].W("AS")) asAt = j;
                            }
                            if (asAt < 0) throw new SqlErr(102, "Incorrect syntax near CAST: AS is missing.");
                            var e = Funcs(all, 0, asAt, s);
                            rep = Convert(Render(all.GetRange(asAt + 1, all.Count - asAt - 1)), e, null);
                            break;
                        }
                    case "CONVERT":
                        if (args.Count >= 2) rep = Convert(Render(t.GetRange(k + 2, IndexOfComma(t, k + 2, close) - k - 2)), args[1], args.Count > 2 ? args[2] : null);
                        break;
                    case "OBJECT_ID":
                        rep = Lex("(SELECT object_id FROM [sys.objects] WHERE name = mm_objname(" + Render(args[0]) + ")"
                            + (args.Count > 1 ? " AND type = trim(" + Render(args[1]) + ")" : "") + ")");
                        break;
                    default:
                        if (DateParts.Contains(name) && args.Count > 0 && args[0].Count == 1 && args[0][0].K == K.Word)
                            args[0] = new List<Tok> { new Tok(K.Str, args[0][0].V.ToLowerInvariant()) };
                        rep = Call(x.V, args);
                        break;
                }
                if (rep == null) rep = Call(x.V, args);
                rep[0].Lead = x.Lead;
                r.AddRange(rep);
                k = close;
            }
            return r;
        }

        static int IndexOfComma(List<Tok> t, int a, int b)
        {
            int d = 0;
            for (int k = a; k < b; k++) { if (t[k].O("(")) d++; else if (t[k].O(")")) d--; else if (d == 0 && t[k].O(",")) return k; }
            return b;
        }

        public static string Render(List<Tok> t) { return Lexer.Render(t); }

        static List<Tok> Call(string name, List<List<Tok>> args)
        {
            var r = new List<Tok> { W(name), new Tok(K.Op, "(", "") };
            for (int i = 0; i < args.Count; i++)
            {
                if (i > 0) r.Add(new Tok(K.Op, ",", ""));
                r.AddRange(args[i]);
            }
            r.Add(new Tok(K.Op, ")", ""));
            return r;
        }

        /// <summary>CAST / CONVERT to a T-SQL type.</summary>
        static List<Tok> Convert(string type, List<Tok> e, List<Tok> style)
        {
            string b; int n1, n2;
            TypeName(type, out b, out n1, out n2);
            string ex = Render(e), st = style == null ? "NULL" : Render(style);
            switch (b)
            {
                case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                    // SQLite turns text without a leading number into 0, so CAST('abc' AS int)
                    // gives 0 here. SQL Server raises a conversion error for the same cast.
                    return Lex("CAST(" + ex + " AS INTEGER)");
                case "float": case "real": case "double":
                    return Lex("CAST(" + ex + " AS REAL)");
                case "decimal": case "numeric":
                    // decimal and numeric become a rounded REAL, which is a binary floating-point
                    // value, so results can differ from SQL Server's exact decimals in the last
                    // digits. Here a value too large for the declared precision raises no error,
                    // while SQL Server raises an arithmetic overflow error.
                    return Lex("round(CAST(" + ex + " AS REAL), " + Math.Max(0, n2) + ")");
                case "money": case "smallmoney":
                    return Lex("round(CAST(" + ex + " AS REAL), 4)");
                case "bit":
                    return Lex("mm_bit(" + ex + ")");
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname": case "uniqueidentifier": case "xml":
                    return Lex("mm_str(" + ex + ", " + (b.EndsWith("text") || b == "xml" ? -1 : n1 == -2 ? 30 : n1) + ", " + st + ")");
                case "date":
                    return Lex("mm_date(" + ex + ", " + st + ", 1)");
                case "datetime": case "datetime2": case "smalldatetime": case "datetimeoffset":
                    return Lex("mm_date(" + ex + ", " + st + ", 0)");
                case "time":
                    return Lex("mm_str(mm_date(" + ex + ", " + st + ", 0), 8, 108)");
            }
            // Any other type, such as binary or varbinary, leaves the value as it is inside
            // parentheses. SQL Server converts the value to the named type.
            var r = new List<Tok> { Op("(") };
            r.AddRange(e);
            r.Add(new Tok(K.Op, ")", ""));
            return r;
        }

        /// <summary>"[nvarchar](10)" → base "nvarchar", n1 = 10 (-1 max, -2 none), n2 = scale (-2 none).</summary>
        public static void TypeName(string type, out string b, out int n1, out int n2)
        {
            string s = (type ?? "").Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();
            n1 = -2; n2 = -2;
            int p = s.IndexOf('(');
            if (p >= 0)
            {
                string[] args = s.Substring(p + 1).TrimEnd(')', ' ').Split(',');
                b = s.Substring(0, p).Trim();
                int v;
                if (args[0].Trim() == "max") n1 = -1; else if (int.TryParse(args[0].Trim(), out v)) n1 = v;
                if (args.Length > 1 && int.TryParse(args[1].Trim(), out v)) n2 = v;
            }
            else b = s;
            int sp = b.IndexOf(' ');
            if (sp > 0 && b != "double precision") b = b.Substring(0, sp);
        }

        // ---- string '+' → '||' ----

        static bool IsOperator(Tok x) { return x.K == K.Op && (x.V == "+" || x.V == "-" || x.V == "*" || x.V == "/" || x.V == "%" || x.V == "||" || x.V == "&" || x.V == "|" || x.V == "^"); }

        /// <summary>Unit starting at k (a literal, a name, a.b.c, a call, a parenthesis, CASE…END); returns the index after it.</summary>
        static int Unit(List<Tok> t, int k, int b)
        {
            Tok x = t[k];
            if (x.O("(")) return Match(t, k) + 1;
            if (x.W("CASE")) return MatchEnd(t, k) + 1;
            if (x.K == K.Word && Keywords.Contains(x.V) && !x.W("NULL")) return -1;
            if (x.K == K.Op && !x.O("*")) return -1;
            int j = k + 1;
            if (x.IsName)
            {
                if (j < b && t[j].O("(")) return Match(t, j) + 1;
                while (j + 1 < b && t[j].O(".") && (t[j + 1].IsName || t[j + 1].O("*"))) j += 2;
            }
            return j;
        }

        static void Plus(List<Tok> t, int a, int b, Ctx c)
        {
            // recurse into parentheses and CASE…END first
            for (int k = a; k < b; k++)
            {
                if (t[k].O("(")) { int m = Match(t, k); Plus(t, k + 1, m, c); k = m; }
                else if (t[k].W("CASE")) { int m = MatchEnd(t, k); Plus(t, k + 1, m, c); k = m; }
            }
            // segments: unit (op unit)*
            int s = a;
            while (s < b)
            {
                var operands = new List<int[]>();   // [start, end) per operand, split at '+'
                var ops = new List<int>();
                int opStart = s, k = s;
                bool any = false;
                while (k < b)
                {
                    int e = Unit(t, k, b);
                    if (e < 0) break;
                    k = e;
                    any = true;
                    if (k < b && IsOperator(t[k]))
                    {
                        if (t[k].O("+")) { operands.Add(new[] { opStart, k }); ops.Add(k); opStart = k + 1; }
                        k++;
                        if (k < b && (t[k].O("-") || t[k].O("+"))) k++;   // unary sign
                        continue;
                    }
                    break;
                }
                if (!any) { s = k + 1; continue; }
                operands.Add(new[] { opStart, k });
                if (ops.Count > 0 && operands.All(o => o[1] > o[0]) && operands.Any(o => IsStr(t, o[0], o[1], c)))
                {
                    // Once any operand of a + chain counts as a string, every + in that chain
                    // becomes concatenation, so '1' + 1 yields '11' here. SQL Server converts the
                    // string to int by type precedence and gives 2.
                    foreach (int o in ops) t[o].V = "||";
                    foreach (int[] o in operands)
                        if (Unit(t, o[0], o[1]) != o[1]) { t[o[0]].Pre = "(" + t[o[0]].Pre; t[o[1] - 1].Post += ")"; }
                }
                s = k;
            }
        }

        static bool IsStr(List<Tok> t, int a, int b, Ctx c)
        {
            if (a >= b) return false;
            Tok x = t[a];
            int e = Unit(t, a, b);
            if (e != b)
            {
                // several units: a string if it already concatenates
                for (int k = a; k < b; k++) if (t[k].O("||")) return true;
                return false;
            }
            if (x.K == K.Str) return true;
            if (x.K == K.Var) return c != null && c.S.VarIsString(x.V);
            if (x.O("("))
            {
                int m = Match(t, a);
                return IsStrExpr(t, a + 1, m, c);
            }
            if (x.W("CASE"))
            {
                int m = MatchEnd(t, a), d = 0;
                for (int k = a + 1; k < m; k++)
                {
                    if (t[k].O("(")) d++; else if (t[k].O(")")) d--;
                    else if (t[k].W("CASE")) { k = MatchEnd(t, k); }
                    else if (d == 0 && t[k].W("THEN", "ELSE"))
                    {
                        int j = k + 1, dd = 0;
                        for (; j < m; j++)
                        {
                            if (t[j].O("(")) dd++; else if (t[j].O(")")) dd--;
                            else if (t[j].W("CASE")) j = MatchEnd(t, j);
                            else if (dd == 0 && t[j].W("WHEN", "ELSE", "THEN")) break;
                        }
                        if (IsStrExpr(t, k + 1, j, c)) return true;
                        k = j - 1;
                    }
                }
                return false;
            }
            if (x.IsName && a + 1 < b && t[a + 1].O("("))
            {
                if (StrFuncs.Contains(x.V)) return true;
                if (PassFuncs.Contains(x.V))
                {
                    int m = Match(t, a + 1);
                    foreach (var g in SplitIdx(t, a + 2, m)) if (IsStrExpr(t, g[0], g[1], c)) return true;
                }
                return false;
            }
            if (x.IsName && c != null)
            {
                string qual = null, col = x.V;
                if (b - a >= 3) { qual = t[b - 3].V; col = t[b - 1].V; }
                return IsCharType(c.ColType(qual, col));
            }
            return false;
        }

        static List<int[]> SplitIdx(List<Tok> t, int a, int b)
        {
            var r = new List<int[]>();
            int d = 0, s = a;
            for (int k = a; k < b; k++)
            {
                if (t[k].O("(")) d++; else if (t[k].O(")")) d--;
                else if (d == 0 && t[k].O(",")) { r.Add(new[] { s, k }); s = k + 1; }
            }
            r.Add(new[] { s, b });
            return r;
        }

        static bool IsStrExpr(List<Tok> t, int a, int b, Ctx c)
        {
            int d = 0;
            for (int k = a; k < b; k++)
            {
                if (t[k].O("(")) d++; else if (t[k].O(")")) d--;
                else if (d == 0 && t[k].O("||")) return true;
            }
            int s = a;
            d = 0;
            for (int k = a; k <= b; k++)
            {
                if (k < b && t[k].O("(")) d++;
                else if (k < b && t[k].O(")")) d--;
                else if (k == b || (d == 0 && t[k].O("+")))
                {
                    if (IsStr(t, s, k, c)) return true;
                    s = k + 1;
                }
            }
            return false;
        }

        public static bool IsCharType(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return false;
            string u = decl.ToUpperInvariant();
            return u.Contains("CHAR") || u.Contains("TEXT") || u.Contains("CLOB") || u.Contains("STRING");
        }

        public static bool IsDateType(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return false;
            string b; int n1, n2;
            TypeName(decl, out b, out n1, out n2);
            return b == "datetime" || b == "date" || b == "datetime2" || b == "smalldatetime" || b == "datetimeoffset";
        }

        // ---- 'yyyy/MM/dd' compared with a date column → canonical text ----

        static bool IsCmp(Tok x) { return x.K == K.Op && (x.V == "=" || x.V == "<" || x.V == ">" || x.V == "<=" || x.V == ">=" || x.V == "<>" || x.V == "!="); }

        static string ColBefore(List<Tok> t, int k, Ctx c)
        {
            if (k < 0 || !t[k].IsName) return null;
            string qual = k >= 2 && t[k - 1].O(".") && t[k - 2].IsName ? t[k - 2].V : null;
            return c.ColType(qual, t[k].V);
        }

        static string ColAfter(List<Tok> t, int k, Ctx c)
        {
            if (k >= t.Count || !t[k].IsName) return null;
            if (k + 2 < t.Count && t[k + 1].O(".") && t[k + 2].IsName) return c.ColType(t[k].V, t[k + 2].V);
            if (k + 1 < t.Count && t[k + 1].O("(")) return null;
            return c.ColType(null, t[k].V);
        }

        static void DateLiterals(List<Tok> t, Ctx c)
        {
            if (c == null) return;
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].K != K.Str) continue;
                string ty = null;
                if (k >= 2 && IsCmp(t[k - 1])) ty = ColBefore(t, k - 2, c);
                if (ty == null && k + 2 < t.Count && IsCmp(t[k + 1])) ty = ColAfter(t, k + 2, c);
                if (ty == null && k >= 2 && t[k - 1].W("BETWEEN")) ty = ColBefore(t, k - 2, c);
                if (ty == null && k >= 4 && t[k - 1].W("AND") && t[k - 2].K == K.Str && t[k - 3].W("BETWEEN")) ty = ColBefore(t, k - 4, c);
                if (!IsDateType(ty)) continue;
                DateTime d;
                if (Fn.ParseDate(t[k].V, out d)) t[k].V = Fn.Canon(d);
            }
        }

        /// <summary>Positions of SELECT-list items that are expressions without a name (SQL Server sends no name), or null when a * makes it unknown.</summary>
        public static HashSet<int> Unnamed(List<Tok> t)
        {
            int sel = Find(t, 0, t.Count, "SELECT");
            if (sel < 0) return null;
            int p = sel + 1;
            if (p < t.Count && t[p].W("DISTINCT", "ALL")) p++;
            int end = Find(t, p, t.Count, "FROM", "INTO", "WHERE", "GROUP", "ORDER", "UNION", "EXCEPT", "INTERSECT", "HAVING");
            if (end < 0) end = t.Count;
            var r = new HashSet<int>();
            var items = Split(t, p, end);
            for (int i = 0; i < items.Count; i++)
            {
                var it = items[i];
                if (it.Count == 0 || it.Any(x => x.O("*") ) && it[it.Count - 1].O("*")) return null;
                Tok last = it[it.Count - 1];
                bool name = last.K == K.Quoted || last.K == K.Word && !Keywords.Contains(last.V);
                bool column = it.Count == 1 && name || it.Count == 3 && it[1].O(".") && name || it.Count == 5 && it[1].O(".") && it[3].O(".") && name;
                bool alias = it.Count >= 2 && (name || last.K == K.Str) && (it[it.Count - 2].W("AS") || !IsOperator(it[it.Count - 2]) && !it[it.Count - 2].O("."))
                    || it.Count >= 3 && it[0].IsName && it[1].O("=");
                if (!column && !alias) r.Add(i);
            }
            return r;
        }

        /// <summary>Type hints of a SELECT list: alias → T-SQL type of a top-level CAST/CONVERT.</summary>
        /// <summary>The type of a CASE whose results are all string literals: nvarchar of the longest; else null.</summary>
        static string CaseText(List<Tok> item, int s, out int end)
        {
            end = -1;
            int d = 0, len = 0;
            for (int j = s; j < item.Count && end < 0; j++)
            {
                if (item[j].W("CASE")) d++;
                else if (item[j].W("END")) { if (--d == 0) end = j; }
                else if (d == 1 && item[j].W("THEN", "ELSE"))
                {
                    if (j + 2 >= item.Count || item[j + 1].K != K.Str || !item[j + 2].W("WHEN", "ELSE", "END")) return null;
                    len = Math.Max(len, item[j + 1].V.Length);
                }
            }
            return end < 0 || len == 0 ? null : "nvarchar(" + len + ")";
        }

        public static Dictionary<string, string> Hints(List<Tok> t)
        {
            var r = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int sel = Find(t, 0, t.Count, "SELECT");
            if (sel < 0) return r;
            int p = sel + 1;
            if (p < t.Count && t[p].W("DISTINCT", "ALL")) p++;
            int end = Find(t, p, t.Count, "FROM", "INTO", "WHERE", "GROUP", "ORDER", "UNION", "EXCEPT", "INTERSECT", "HAVING");
            if (end < 0) end = t.Count;
            foreach (var item in Split(t, p, end))
            {
                if (item.Count < 4) continue;
                int s = 0;
                string alias = null;
                if (item[0].IsName && item[1].O("=")) { alias = item[0].V; s = 2; }
                if (item[s].W("CASE"))
                {
                    int e;
                    string ct = CaseText(item, s, out e);
                    if (ct == null) continue;
                    int a = e + 1;
                    if (a < item.Count && item[a].W("AS")) a++;
                    if (a < item.Count && (item[a].IsName || item[a].K == K.Str)) alias = item[a].V;
                    if (alias != null) r[alias] = ct;
                    continue;
                }
                if (!(item[s].W("CAST", "CONVERT") && item[s + 1].O("("))) continue;
                int m = Match(item, s + 1);
                string type;
                if (item[s].W("CAST"))
                {
                    int asAt = -1, d = 0;
                    for (int j = s + 2; j < m; j++) { if (item[j].O("(")) d++; else if (item[j].O(")")) d--; else if (d == 0 && item[j].W("AS")) asAt = j; }
                    if (asAt < 0) continue;
                    type = Render(item.GetRange(asAt + 1, m - asAt - 1));
                }
                else type = Render(item.GetRange(s + 2, IndexOfComma(item, s + 2, m) - s - 2));
                int q = m + 1;
                if (q < item.Count && item[q].W("AS")) q++;
                if (q < item.Count && (item[q].IsName || item[q].K == K.Str)) alias = item[q].V;
                if (alias != null) r[alias] = type.Trim();
            }
            return r;
        }
    }
}
