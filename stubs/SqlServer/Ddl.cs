// Stand-in for Microsoft SQL Server (a server that can't be had here): DDL and the catalog.
// CREATE/ALTER/DROP of tables, views and indexes in their T-SQL forms, sp_rename, TRUNCATE, the
// catalog views (INFORMATION_SCHEMA.*, sys.*, sysobjects/syscolumns/systypes) over sqlite_master, and
// the triggers that keep date columns in one text form ('yyyy-MM-dd HH:mm:ss.fff').
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class ColDef { public string Name, Type = "", Default; public bool NotNull, Identity, Pk, Unique; }

    sealed class TableDef
    {
        public string Name, PkName;
        public bool Temp;
        public List<ColDef> Cols = new List<ColDef>();
        public List<string> Pk = new List<string>();
        public List<List<string>> Uniques = new List<List<string>>();
        public List<string> Indexes = new List<string>();
    }

    public sealed partial class Session
    {
        const string CanonGlob = "[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] [0-9][0-9]:[0-9][0-9]:[0-9][0-9].[0-9][0-9][0-9]";
        long colsVersion = -1;
        static readonly string[] CatalogCols = { "INFORMATION_SCHEMA.COLUMNS", "sys.columns", "syscolumns", "sys.key_constraints", "sys.index_columns", "sys.indexes" };

        /// <summary>
        /// The catalog views answer from SQLite metadata. INFORMATION_SCHEMA.ROUTINES always
        /// returns no rows, even for functions kept by CREATE FUNCTION, unlike SQL Server, which
        /// lists them. Objects with no recorded dates report a fixed create_date and modify_date,
        /// and is_descending_key is always 0 even for an index made with DESC.
        /// </summary>
        const string CatalogSql = @"
CREATE TEMP TABLE IF NOT EXISTS __mm_cols (tname nvarchar(128), cname nvarchar(128), cid int, type nvarchar(128), ""notnull"" int, dflt nvarchar(4000), pk int);
CREATE TEMP TABLE IF NOT EXISTS __mm_idx (tname nvarchar(128), iname nvarchar(128), index_id int, is_unique int, is_pk int, is_uq int, cname nvarchar(128), key_ordinal int, column_id int);
CREATE TEMP TABLE IF NOT EXISTS __mm_types (name nvarchar(128), id int);
INSERT INTO __mm_types VALUES ('image',34),('text',35),('uniqueidentifier',36),('date',40),('time',41),('datetime2',42),('tinyint',48),('smallint',52),
 ('int',56),('smalldatetime',58),('real',59),('money',60),('datetime',61),('float',62),('ntext',99),('bit',104),('decimal',106),('numeric',108),
 ('bigint',127),('varbinary',165),('varchar',167),('binary',173),('char',175),('nvarchar',231),('nchar',239),('xml',241);
CREATE TEMP VIEW [sys.objects] AS
 SELECT m.name AS name, mm_objid(m.name) AS object_id, NULL AS principal_id, 1 AS schema_id, 0 AS parent_object_id,
  CASE m.type WHEN 'view' THEN 'V' ELSE 'U' END AS type, CASE m.type WHEN 'view' THEN 'VIEW' ELSE 'USER_TABLE' END AS type_desc,
  ifnull(o.create_date, '2000-01-01 00:00:00.000') AS create_date, ifnull(o.modify_date, '2000-01-01 00:00:00.000') AS modify_date, 0 AS is_ms_shipped
 FROM main.sqlite_master m LEFT JOIN main.__mm_objinfo o ON o.name = m.name
 WHERE m.type IN ('table','view') AND mm_userobj(m.name) = 1
 UNION ALL
 SELECT name, mm_objid(name), NULL, 1, 0, 'U', 'USER_TABLE', '2000-01-01 00:00:00.000', '2000-01-01 00:00:00.000', 0
 FROM temp.sqlite_master WHERE type = 'table' AND mm_userobj(name) = 1;
CREATE TEMP VIEW [sys.tables] AS SELECT * FROM [sys.objects] WHERE type = 'U' AND substr(name, 1, 1) <> '#';
CREATE TEMP VIEW [sys.views] AS SELECT * FROM [sys.objects] WHERE type = 'V';
CREATE TEMP VIEW [sys.schemas] AS SELECT 'dbo' AS name, 1 AS schema_id, 1 AS principal_id;
CREATE TEMP VIEW [INFORMATION_SCHEMA.TABLES] AS
 SELECT 'multimarker' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
 FROM main.sqlite_master WHERE type IN ('table','view') AND mm_userobj(name) = 1 AND substr(name, 1, 1) <> '#';
CREATE TEMP VIEW [INFORMATION_SCHEMA.VIEWS] AS
 SELECT 'multimarker' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, sql AS VIEW_DEFINITION, 'NONE' AS CHECK_OPTION, 'NO' AS IS_UPDATABLE
 FROM main.sqlite_master WHERE type = 'view' AND mm_userobj(name) = 1;
CREATE TEMP VIEW [INFORMATION_SCHEMA.ROUTINES] AS SELECT 'multimarker' AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, '' AS ROUTINE_NAME, '' AS ROUTINE_TYPE WHERE 0;
CREATE TEMP VIEW [INFORMATION_SCHEMA.COLUMNS] AS
 SELECT 'multimarker' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, tname AS TABLE_NAME, cname AS COLUMN_NAME, cid + 1 AS ORDINAL_POSITION,
  dflt AS COLUMN_DEFAULT, CASE WHEN ""notnull"" = 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, mm_typeinfo(type,'DATA_TYPE') AS DATA_TYPE,
  mm_typeinfo(type,'LEN') AS CHARACTER_MAXIMUM_LENGTH, mm_typeinfo(type,'OCTET') AS CHARACTER_OCTET_LENGTH,
  mm_typeinfo(type,'PREC') AS NUMERIC_PRECISION, mm_typeinfo(type,'RADIX') AS NUMERIC_PRECISION_RADIX, mm_typeinfo(type,'SCALE') AS NUMERIC_SCALE,
  mm_typeinfo(type,'DTPREC') AS DATETIME_PRECISION, NULL AS CHARACTER_SET_NAME, mm_typeinfo(type,'COLL') AS COLLATION_NAME
 FROM temp.__mm_cols;
CREATE TEMP VIEW [sys.columns] AS
 SELECT mm_objid(tname) AS object_id, cname AS name, cid + 1 AS column_id, mm_typeinfo(type,'ID') AS system_type_id, mm_typeinfo(type,'ID') AS user_type_id,
  mm_typeinfo(type,'MAXLEN') AS max_length, ifnull(mm_typeinfo(type,'PREC'), 0) AS precision, ifnull(mm_typeinfo(type,'SCALE'), 0) AS scale,
  mm_typeinfo(type,'COLL') AS collation_name, 1 - ""notnull"" AS is_nullable, CASE WHEN pk = 1 AND type = 'INTEGER' THEN 1 ELSE 0 END AS is_identity, 0 AS is_computed
 FROM temp.__mm_cols;
CREATE TEMP VIEW syscolumns AS
 SELECT object_id AS id, name, column_id AS colid, column_id AS colorder, system_type_id AS xtype, user_type_id AS xusertype, max_length AS length, precision AS prec, scale, is_nullable AS isnullable
 FROM [sys.columns];
CREATE TEMP VIEW sysobjects AS SELECT name, object_id AS id, type AS xtype, type, 1 AS uid, create_date AS crdate FROM [sys.objects] WHERE substr(name, 1, 1) <> '#';
CREATE TEMP VIEW [sys.types] AS SELECT name, id AS system_type_id, id AS user_type_id FROM temp.__mm_types;
CREATE TEMP VIEW systypes AS SELECT name, id AS xtype, id AS xusertype FROM temp.__mm_types;
CREATE TEMP VIEW [sys.indexes] AS
 SELECT DISTINCT mm_objid(tname) AS object_id, iname AS name, index_id, CASE WHEN index_id = 1 THEN 1 ELSE 2 END AS type, is_unique, is_pk AS is_primary_key, is_uq AS is_unique_constraint
 FROM temp.__mm_idx;
CREATE TEMP VIEW [sys.index_columns] AS
 SELECT mm_objid(tname) AS object_id, index_id, key_ordinal AS index_column_id, column_id, key_ordinal, 0 AS is_descending_key, 0 AS is_included_column
 FROM temp.__mm_idx;
CREATE TEMP VIEW [sys.key_constraints] AS
 SELECT DISTINCT iname AS name, mm_objid(iname) AS object_id, mm_objid(tname) AS parent_object_id, CASE WHEN is_pk = 1 THEN 'PK' ELSE 'UQ' END AS type,
  index_id AS unique_index_id, 1 AS schema_id
 FROM temp.__mm_idx WHERE is_pk = 1 OR is_uq = 1;
";

        static string Lit(string s) { return "'" + (s ?? "").Replace("'", "''") + "'"; }

        // ---------------- schema lookups for the rewriter ----------------

        public bool IsTable(string name)
        {
            if (names == null)
            {
                names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (object[] r in Raw("SELECT name FROM main.sqlite_master WHERE type IN ('table','view') UNION ALL SELECT name FROM temp.sqlite_master WHERE type IN ('table','view')"))
                    names.Add((string)r[0]);
            }
            return names.Contains(name);
        }

        /// <summary>Columns of a table: name, declared type, "1" when it is the identity.</summary>
        List<string[]> TableCols(string table)
        {
            List<string[]> r;
            if (colCache.TryGetValue(table, out r)) return r;
            r = new List<string[]>();
            try
            {
                foreach (object[] c in Raw("PRAGMA table_info(" + Tok.Q(table) + ")"))
                    r.Add(new[] { Fn.Str(c[1]), Fn.Str(c[2]) ?? "", Fn.Str(c[2]) == "INTEGER" && Fn.Str(c[5]) == "1" ? "1" : "0" });
            }
            catch (SqliteException) { }
            colCache[table] = r;
            return r;
        }

        public string ColType(string table, string column)
        {
            foreach (string[] c in TableCols(table)) if (string.Equals(c[0], column, StringComparison.OrdinalIgnoreCase)) return c[1];
            return null;
        }

        void Forget() { names = null; colCache.Clear(); udfs = null; schemaSeen = null; viewHints.Clear(); }

        string schemaSeen;

        /// <summary>Keeps the name and column caches while neither this session nor another one changed the schema.</summary>
        void CheckSchema()
        {
            string v = Fn.Str(Raw("PRAGMA main.schema_version")[0][0]) + "/" + Fn.Str(Raw("PRAGMA temp.schema_version")[0][0]);
            if (v != schemaSeen) { Forget(); schemaSeen = v; }
        }

        void Changed(string name, bool created)
        {
            Forget();
            if (name.StartsWith("#") || name.StartsWith("@")) return;
            string now = Lit(Fn.Canon(DateTime.Now));
            Run(cn, "INSERT INTO main.__mm_objinfo (name, create_date, modify_date) VALUES (" + Lit(name) + ", " + now + ", " + now + ") "
                + "ON CONFLICT(name) DO UPDATE SET modify_date = excluded.modify_date" + (created ? ", create_date = excluded.create_date" : ""));
        }

        Dictionary<string, Dictionary<string, string>> viewHints = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Types of the CAST/CONVERT columns of a view, kept when it was created.</summary>
        Dictionary<string, string> ViewHints(string view)
        {
            Dictionary<string, string> r;
            if (viewHints.TryGetValue(view, out r)) return r;
            r = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (object[] h in Raw("SELECT col, type FROM main.__mm_viewtypes WHERE view = " + Lit(view))) r[Fn.Str(h[0])] = Fn.Str(h[1]);
            return viewHints[view] = r;
        }

        void Dropped(string name)
        {
            Forget();
            Run(cn, "DELETE FROM main.__mm_viewtypes WHERE view = " + Lit(name));
            globalTemps.RemoveAll(g => g.Equals(name, StringComparison.OrdinalIgnoreCase));
            Run(cn, "DELETE FROM main.__mm_objinfo WHERE name = " + Lit(name));
        }

        bool IsTemp(string name)
        {
            return Raw("SELECT 1 FROM temp.sqlite_master WHERE type IN ('table','view') AND name = " + Lit(name)).Count > 0;
        }

        // ---------------- catalog ----------------

        void RefreshCatalog(List<Tok> t)
        {
            if (!t.Any(x => x.IsName && CatalogCols.Any(c => c.Equals(x.V, StringComparison.OrdinalIgnoreCase)))) return;
            long ver = (long)Raw("PRAGMA main.schema_version")[0][0];
            if (ver == colsVersion) return;
            var cols = new List<object[]>();
            var idx = new List<object[]>();
            foreach (object[] o in Raw("SELECT name, type FROM main.sqlite_master WHERE type IN ('table','view') AND mm_userobj(name) = 1"))
            {
                string name = (string)o[0];
                List<object[]> info;
                try { info = Raw("PRAGMA main.table_info(" + Tok.Q(name) + ")"); }
                catch (SqliteException) { continue; }
                // a view's computed column has no declared type: the type kept when the view was created (CAST, CASE of texts)
                string hint;
                foreach (object[] c in info) cols.Add(new[] { name, c[1], c[0], (string)o[1] == "view" && Fn.Str(c[2]) == "" && ViewHints(name).TryGetValue(Fn.Str(c[1]), out hint) ? hint : c[2], c[3], c[4], c[5] });
                if ((string)o[1] != "table") continue;
                foreach (object[] c in info.Where(c => Convert.ToInt64(c[5]) > 0))
                    idx.Add(new object[] { name, "PK_" + name, 1L, 1L, 1L, 1L, c[1], c[5], Convert.ToInt64(c[0]) + 1 });
                foreach (object[] il in Raw("PRAGMA main.index_list(" + Tok.Q(name) + ")"))
                {
                    if (Fn.Str(il[3]) == "pk") continue;
                    string iname = Fn.Str(il[1]);
                    foreach (object[] ii in Raw("PRAGMA main.index_info(" + Tok.Q(iname) + ")"))
                        idx.Add(new object[] { name, iname, Convert.ToInt64(il[0]) + 2, il[2], 0L, Fn.Str(il[3]) == "u" ? 1L : 0L, ii[2], Convert.ToInt64(ii[0]) + 1, Convert.ToInt64(ii[1]) + 1 });
                }
            }
            Run(cn, "SAVEPOINT __mm_cat");
            try
            {
                Run(cn, "DELETE FROM temp.__mm_cols");
                Run(cn, "DELETE FROM temp.__mm_idx");
                InsertRows("temp.__mm_cols", cols, 7);
                InsertRows("temp.__mm_idx", idx, 9);
                Run(cn, "RELEASE __mm_cat");
            }
            catch (Exception) { Run(cn, "ROLLBACK TO __mm_cat"); Run(cn, "RELEASE __mm_cat"); throw; }
            colsVersion = ver;
        }

        void InsertRows(string table, List<object[]> rows, int n)
        {
            using (var cmd = new SqliteCommand("INSERT INTO " + table + " VALUES (" + string.Join(",", Enumerable.Range(0, n).Select(i => "@c" + i)) + ")", cn))
            {
                var ps = Enumerable.Range(0, n).Select(i => { var p = new SqliteParameter("@c" + i); cmd.Parameters.Add(p); return p; }).ToList();
                foreach (object[] r in rows)
                {
                    for (int i = 0; i < n; i++) ps[i].Value = r[i] ?? DBNull.Value;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        // ---------------- date triggers ----------------

        void RefreshTriggers(string table, bool temp)
        {
            string schema = temp ? "temp" : "main";
            foreach (object[] r in Raw("SELECT name FROM " + schema + ".sqlite_master WHERE type = 'trigger' AND tbl_name = " + Lit(table) + " AND name LIKE '\\_\\_mm\\_d%' ESCAPE '\\'"))
                Run(cn, "DROP TRIGGER " + schema + "." + Tok.Q((string)r[0]));
            var dates = Raw("PRAGMA " + schema + ".table_info(" + Tok.Q(table) + ")").Where(c => Rw.IsDateType(Fn.Str(c[2]))).ToList();
            if (dates.Count == 0) return;
            string cond = string.Join(" OR ", dates.Select(c => "(NEW." + Tok.Q(Fn.Str(c[1])) + " IS NOT NULL AND NOT (NEW." + Tok.Q(Fn.Str(c[1])) + " GLOB '" + CanonGlob + "'))"));
            string set = string.Join(", ", dates.Select(c => Tok.Q(Fn.Str(c[1])) + " = mm_normdate(" + Tok.Q(Fn.Str(c[1])) + ", " + (Fn.Str(c[2]).Trim('[', ']').StartsWith("date(") || Fn.Str(c[2]).Trim('[', ']').Equals("date", StringComparison.OrdinalIgnoreCase) ? 1 : 0) + ")"));
            string body = " BEGIN UPDATE " + Tok.Q(table) + " SET " + set + " WHERE rowid = NEW.rowid; END";
            string tag = DateTime.Now.Ticks.ToString("x");
            string kw = "CREATE " + (temp ? "TEMP " : "") + "TRIGGER ";
            // Date columns are stored as text and rewritten by these triggers after each insert or
            // update, unlike SQL Server, which stores typed date values and rejects text it can't
            // convert.
            Run(cn, kw + Tok.Q("__mm_di_" + table + "_" + tag) + " AFTER INSERT ON " + Tok.Q(table) + " WHEN " + cond + body);
            Run(cn, kw + Tok.Q("__mm_du_" + table + "_" + tag) + " AFTER UPDATE OF " + string.Join(", ", dates.Select(c => Tok.Q(Fn.Str(c[1])))) + " ON " + Tok.Q(table) + " WHEN " + cond + body);
        }

        // ---------------- CREATE ----------------

        void Create(List<Tok> t)
        {
            int k = 1;
            bool orAlter = false;
            if (t[k].W("OR") && k + 1 < t.Count && t[k + 1].W("ALTER")) { orAlter = true; k += 2; }
            string what = t[k].V.ToUpperInvariant();
            switch (what)
            {
                case "TABLE":
                    {
                        string name = t[k + 1].V;
                        // A ## global temporary table is made as an ordinary table in main and
                        // only noted in globalTemps, unlike SQL Server, which creates it in
                        // tempdb.
                        bool temp = name.StartsWith("#") && !name.StartsWith("##");
                        var def = ParseTable(name, t, k + 2, temp);
                        Exec(Emit(def, name));
                        if (name.StartsWith("##")) globalTemps.Add(name);
                        foreach (string ix in def.Indexes) Exec(ix);
                        RefreshTriggers(name, temp);
                        Changed(name, true);
                        return;
                    }
                case "VIEW": CreateView(t, k, orAlter); return;
                case "FUNCTION": CreateFunction(t, k); return;
                case "UNIQUE": case "CLUSTERED": case "NONCLUSTERED": case "INDEX": CreateIndex(t, k); return;
                // These CREATE kinds do nothing and raise no error here. In SQL Server they create
                // a schema, database, statistics, user, login, role or synonym.
                case "SCHEMA": case "DATABASE": case "STATISTICS": case "USER": case "LOGIN": case "ROLE": case "SYNONYM": return;
            }
            // CREATE PROCEDURE, TRIGGER, TYPE and any other kind not listed above fail with error
            // 50000, unlike SQL Server, which accepts them.
            throw new SqlErr(50000, "CREATE " + what + " is not supported by the SQL Server stand-in (SQLite has no T-SQL routines).");
        }

        TableDef ParseTable(string name, List<Tok> t, int open, bool temp)
        {
            if (open >= t.Count || !t[open].O("(")) throw new SqlErr(102, "Incorrect syntax near CREATE TABLE " + name + ": the column list is missing.");
            int close = Rw.Match(t, open);
            var d = new TableDef { Name = name, Temp = temp };
            foreach (var item in Rw.Split(t, open + 1, close)) Item(d, item, 0);
            return d;
        }

        static bool Skip(List<Tok> it, ref int k, params string[] ws) { bool any = false; while (k < it.Count && it[k].W(ws)) { k++; any = true; } return any; }

        /// <summary>A PRIMARY KEY / UNIQUE at it[k] (after CONSTRAINT name) that has a column list: a table constraint.</summary>
        static bool TableLevel(List<Tok> it, int k)
        {
            if (it[k].W("CONSTRAINT")) k += 2;
            if (k >= it.Count) return false;
            if (it[k].W("FOREIGN", "CHECK", "INDEX")) return true;
            if (it[k].W("PRIMARY")) k += 2; else if (it[k].W("UNIQUE")) k++; else return false;
            Skip(it, ref k, "CLUSTERED", "NONCLUSTERED");
            return k < it.Count && it[k].O("(");
        }

        void Item(TableDef d, List<Tok> it, int k)
        {
            if (it.Count == 0) return;
            if (TableLevel(it, k) || it[k].W("PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "CONSTRAINT", "INDEX") && TableLevel(it, k)) { Constraint(d, it, k); return; }
            var c = new ColDef { Name = it[k].V };
            k++;
            // A computed column (name AS expr) is kept as a plain column with no type and no
            // expression, so it is never computed, unlike SQL Server, which evaluates the
            // expression on read or stores its result.
            if (k < it.Count && it[k].W("AS")) { d.Cols.Add(c); return; }
            if (k < it.Count && it[k].IsName && !it[k].W("NOT", "NULL", "IDENTITY", "PRIMARY", "UNIQUE", "DEFAULT", "CONSTRAINT", "COLLATE", "CHECK", "REFERENCES"))
            {
                string tn = it[k].V.ToLowerInvariant();
                k++;
                if (k < it.Count && it[k].IsName && tn == "double" && it[k].W("PRECISION")) k++;
                if (k < it.Count && it[k].O("("))
                {
                    int m = Rw.Match(it, k);
                    tn += "(" + string.Join(",", Rw.Split(it, k + 1, m).Select(g => Rw.Render(g).Trim().ToLowerInvariant()).Select(a => a == "max" ? "-1" : a)) + ")";
                    k = m + 1;
                }
                c.Type = tn;
            }
            // Column-level CHECK, REFERENCES, ON DELETE/UPDATE, COLLATE and WITH options are
            // skipped and never enforced, unlike SQL Server. Character columns get NOCASE instead
            // of the declared collation.
            while (k < it.Count)
            {
                Tok x = it[k];
                if (x.W("NOT") && k + 1 < it.Count && it[k + 1].W("NULL")) { c.NotNull = true; k += 2; }
                else if (x.W("NULL")) k++;
                else if (x.W("IDENTITY")) { c.Identity = true; k++; if (k < it.Count && it[k].O("(")) k = Rw.Match(it, k) + 1; }
                else if ((x.W("CONSTRAINT") || x.W("PRIMARY", "UNIQUE", "FOREIGN")) && TableLevel(it, k)) { d.Cols.Add(c); Constraint(d, it, k); return; }
                else if (x.W("CONSTRAINT")) k += 2;
                else if (x.W("PRIMARY")) { c.Pk = true; k += 2; Tail(it, ref k); }
                else if (x.W("UNIQUE")) { c.Unique = true; k++; Tail(it, ref k); }
                else if (x.W("DEFAULT"))
                {
                    k++;
                    int s = k;
                    if (k < it.Count && (it[k].O("-") || it[k].O("+"))) k++;
                    if (k < it.Count && it[k].O("(")) k = Rw.Match(it, k) + 1;
                    else if (k + 1 < it.Count && it[k].K == K.Word && it[k + 1].O("(")) k = Rw.Match(it, k + 1) + 1;
                    else k++;
                    c.Default = Rw.Render(Expr(it.GetRange(s, k - s))).Trim();
                }
                else if (x.W("COLLATE")) k += 2;
                else if (x.W("CHECK")) { k++; if (k < it.Count && it[k].O("(")) k = Rw.Match(it, k) + 1; }
                else if (x.W("REFERENCES")) { k += 2; if (k < it.Count && it[k].O("(")) k = Rw.Match(it, k) + 1; }
                else if (x.W("ON") && k + 1 < it.Count && it[k + 1].W("DELETE", "UPDATE")) { k += 2; if (k < it.Count && it[k].W("NO", "SET")) k++; k++; }
                else if (x.W("WITH") && k + 1 < it.Count && it[k + 1].O("(")) k = Rw.Match(it, k + 1) + 1;
                else k++;
            }
            d.Cols.Add(c);
        }

        /// <summary>Skips CLUSTERED, WITH (…), ON [filegroup] after PRIMARY KEY / UNIQUE.</summary>
        static void Tail(List<Tok> it, ref int k)
        {
            while (k < it.Count)
            {
                if (it[k].W("CLUSTERED", "NONCLUSTERED", "ASC", "DESC")) k++;
                else if (it[k].W("WITH") && k + 1 < it.Count && it[k + 1].O("(")) k = Rw.Match(it, k + 1) + 1;
                else if (it[k].W("ON") && k + 1 < it.Count && it[k + 1].IsName && !it[k + 1].W("DELETE", "UPDATE")) k += 2;
                else break;
            }
        }

        static List<string> ColList(List<Tok> it, int open)
        {
            int m = Rw.Match(it, open);
            return Rw.Split(it, open + 1, m).Where(g => g.Count > 0).Select(g => g[0].V).ToList();
        }

        static void Constraint(TableDef d, List<Tok> it, int k)
        {
            string cname = null;
            if (it[k].W("CONSTRAINT")) { cname = it[k + 1].V; k += 2; }
            if (k >= it.Count) return;
            if (it[k].W("PRIMARY"))
            {
                k += 2; Skip(it, ref k, "CLUSTERED", "NONCLUSTERED");
                if (k < it.Count && it[k].O("(")) { d.Pk = ColList(it, k); d.PkName = cname; }
            }
            else if (it[k].W("UNIQUE"))
            {
                k++; Skip(it, ref k, "CLUSTERED", "NONCLUSTERED");
                if (k < it.Count && it[k].O("(")) d.Uniques.Add(ColList(it, k));
            }
            else if (it[k].W("INDEX") && k + 1 < it.Count)
            {
                string iname = it[k + 1].V;
                int p = k + 2;
                bool unique = Skip(it, ref p, "UNIQUE");
                Skip(it, ref p, "CLUSTERED", "NONCLUSTERED");
                if (p < it.Count && it[p].O("("))
                    d.Indexes.Add("CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + Tok.Q(iname + "__" + d.Name) + " ON " + Tok.Q(d.Name)
                        + " (" + string.Join(", ", ColList(it, p).Select(Tok.Q)) + ")");
            }
        }

        static string ColSql(ColDef c, bool identity)
        {
            string s = Tok.Q(c.Name);
            // IDENTITY(seed, increment) arguments are skipped in Item, so numbering comes from
            // SQLite AUTOINCREMENT, which starts at 1 and steps by 1, unlike SQL Server, which
            // honours the seed and increment.
            if (identity) s += " INTEGER PRIMARY KEY AUTOINCREMENT";
            else
            {
                if (c.Type.Length > 0) s += " " + c.Type;
                if (Rw.IsCharType(c.Type)) s += " COLLATE NOCASE";          // SQL Server's CI collation, for ASCII letters
                if (c.NotNull) s += " NOT NULL";
            }
            if (c.Default != null) s += " DEFAULT (" + c.Default + ")";
            if (c.Unique && !identity) s += " UNIQUE";
            return s;
        }

        static string Emit(TableDef d, string asName)
        {
            ColDef ident = d.Cols.FirstOrDefault(c => c.Identity);
            var pk = new List<string>(d.Pk);
            if (pk.Count == 0) pk = d.Cols.Where(c => c.Pk).Select(c => c.Name).ToList();
            var uniques = d.Uniques.Select(u => u.ToList()).ToList();
            if (ident != null)
            {
                // SQLite allows only one primary key, and the identity column takes it. A declared
                // primary key on other columns therefore becomes a UNIQUE constraint, unlike SQL
                // Server, which keeps that key as the primary key next to the identity column.
                if (pk.Count > 0 && !(pk.Count == 1 && pk[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase))) uniques.Add(pk);
                pk = new List<string>();
            }
            var parts = d.Cols.Select(c => ColSql(c, c == ident)).ToList();
            if (pk.Count > 0) parts.Add((d.PkName != null ? "CONSTRAINT " + Tok.Q(d.PkName) + " " : "") + "PRIMARY KEY (" + string.Join(", ", pk.Select(Tok.Q)) + ")");
            foreach (var u in uniques) parts.Add("UNIQUE (" + string.Join(", ", u.Select(Tok.Q)) + ")");
            return "CREATE " + (d.Temp ? "TEMP " : "") + "TABLE " + Tok.Q(asName) + " (" + string.Join(", ", parts) + ")";
        }

        void CreateView(List<Tok> t, int k, bool replace)
        {
            string name = t[k + 1].V;
            int p = k + 2;
            string cols = "";
            if (p < t.Count && t[p].O("(")) { cols = " (" + string.Join(", ", ColList(t, p).Select(Tok.Q)) + ")"; p = Rw.Match(t, p) + 1; }
            while (p < t.Count && !t[p].W("AS")) p++;
            if (p >= t.Count) throw new SqlErr(102, "Incorrect syntax near CREATE VIEW " + name + ": AS is missing.");
            var body = t.GetRange(p + 1, t.Count - p - 1);
            int n = body.Count;
            // WITH CHECK OPTION is dropped, so inserts and updates through the view are not
            // checked against its WHERE, unlike SQL Server.
            if (n >= 3 && body[n - 3].W("WITH") && body[n - 2].W("CHECK") && body[n - 1].W("OPTION")) body.RemoveRange(n - 3, 3);
            if (replace) Run(cn, "DROP VIEW IF EXISTS " + Tok.Q(name));
            Exec("CREATE VIEW " + Tok.Q(name) + cols + " AS " + Rw.Render(Expr(body)));
            Run(cn, "DELETE FROM main.__mm_viewtypes WHERE view = " + Lit(name));
            foreach (var h in Rw.Hints(body))
                Run(cn, "INSERT INTO main.__mm_viewtypes VALUES (" + Lit(name) + ", " + Lit(h.Key) + ", " + Lit(h.Value) + ")");
            Changed(name, true);
        }

        void CreateIndex(List<Tok> t, int k)
        {
            bool unique = false;
            // CLUSTERED, NONCLUSTERED and COLUMNSTORE are only skipped. The index is always a
            // plain SQLite index, and the table's row order is not changed as a SQL Server
            // clustered index would change it.
            while (t[k].W("UNIQUE", "CLUSTERED", "NONCLUSTERED", "COLUMNSTORE")) { if (t[k].W("UNIQUE")) unique = true; k++; }
            if (!t[k].W("INDEX") || k + 3 >= t.Count || !t[k + 2].W("ON")) throw new SqlErr(102, "Incorrect syntax near CREATE INDEX.");
            string name = t[k + 1].V, table = t[k + 3].V;
            int p = k + 4;
            if (p >= t.Count || !t[p].O("(")) throw new SqlErr(102, "Incorrect syntax near CREATE INDEX " + name + ": the column list is missing.");
            int m = Rw.Match(t, p);
            string cols = string.Join(", ", Rw.Split(t, p + 1, m).Select(g => Tok.Q(g[0].V) + (g.Count > 1 && g[1].W("DESC") ? " DESC" : "")));
            string where = "";
            bool dropExisting = false;
            for (int q = m + 1; q < t.Count; q++)
            {
                // INCLUDE columns are skipped, and of the WITH options only DROP_EXISTING = ON has
                // an effect.
                if (t[q].W("INCLUDE") && q + 1 < t.Count && t[q + 1].O("(")) q = Rw.Match(t, q + 1);
                else if (t[q].W("WITH") && q + 1 < t.Count && t[q + 1].O("("))
                {
                    int e = Rw.Match(t, q + 1);
                    for (int j = q + 2; j + 2 < e; j++) if (t[j].W("DROP_EXISTING") && t[j + 2].W("ON")) dropExisting = true;
                    q = e;
                }
                else if (t[q].W("WHERE"))
                {
                    int e = q + 1;
                    while (e < t.Count && !t[e].W("WITH") && !(t[e].W("ON") && e + 1 < t.Count && t[e + 1].IsName && e + 2 >= t.Count)) e++;
                    where = " WHERE " + Rw.Render(Expr(t.GetRange(q + 1, e - q - 1)));
                    q = e - 1;
                }
            }
            string iname = name;
            var owner = Raw("SELECT tbl_name FROM main.sqlite_master WHERE type = 'index' AND name = " + Lit(name) + " UNION ALL SELECT tbl_name FROM temp.sqlite_master WHERE type = 'index' AND name = " + Lit(name));
            // SQL Server names indexes per table, but SQLite names them per schema. When the name
            // already belongs to an index on another table, this one is stored as name__table, so
            // two tables can each have an IX_a.
            if (owner.Count > 0 && !Fn.Str(owner[0][0]).Equals(table, StringComparison.OrdinalIgnoreCase)) iname = name + "__" + table;
            if (dropExisting) Run(cn, "DROP INDEX IF EXISTS " + Tok.Q(iname));
            Exec("CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + Tok.Q(iname) + " ON " + Tok.Q(table) + " (" + cols + ")" + where);
            Forget();
        }

        // ---------------- ALTER ----------------

        void Alter(List<Tok> t)
        {
            if (t.Count < 3) throw new SqlErr(102, "Incorrect syntax near ALTER.");
            if (t[1].W("VIEW")) { CreateView(t, 1, true); return; }
            // ALTER INDEX, DATABASE, AUTHORIZATION, SCHEMA, USER, LOGIN and ROLE do nothing here.
            // SQL Server would rebuild, disable or change the object.
            if (t[1].W("INDEX", "DATABASE", "AUTHORIZATION", "SCHEMA", "USER", "LOGIN", "ROLE")) return;
            if (!t[1].W("TABLE")) throw new SqlErr(50000, "ALTER " + t[1].V + " is not supported by the SQL Server stand-in.");
            string table = t[2].V;
            int k = 3;
            if (k + 1 < t.Count && t[k].W("WITH") && t[k + 1].W("CHECK", "NOCHECK")) k += 2;
            if (k >= t.Count) return;
            if (t[k].W("ADD"))
            {
                k++;
                if (t[k].W("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "DEFAULT")) { AddConstraint(table, t, k); return; }
                if (t[k].W("COLUMN")) k++;
                var add = new TableDef { Name = table };
                foreach (var item in Rw.Split(t, k, t.Count)) Item(add, item, 0);
                var def = LoadDef(table);
                bool simple = add.Pk.Count == 0 && add.Uniques.Count == 0 && add.Cols.All(c => !c.Identity && !c.Pk && !c.Unique && (!c.NotNull || c.Default != null));
                if (simple) foreach (ColDef c in add.Cols) Exec("ALTER TABLE " + Tok.Q(table) + " ADD COLUMN " + ColSql(c, false));
                else
                {
                    var copy = def.Cols.Select(c => c.Name).ToList();
                    def.Cols.AddRange(add.Cols);
                    if (add.Pk.Count > 0) { def.Pk = add.Pk; def.PkName = add.PkName; }
                    def.Uniques.AddRange(add.Uniques);
                    Rebuild(def, copy);
                }
                RefreshTriggers(table, def.Temp);
                Changed(table, false);
                return;
            }
            if (t[k].W("ALTER") && k + 2 < t.Count && t[k + 1].W("COLUMN"))
            {
                var nd = new TableDef { Name = table };
                Item(nd, t.GetRange(k + 2, t.Count - k - 2), 0);
                ColDef nc = nd.Cols[0];
                var def = LoadDef(table);
                ColDef old = def.Cols.FirstOrDefault(c => c.Name.Equals(nc.Name, StringComparison.OrdinalIgnoreCase));
                if (old == null) throw new SqlErr(4924, "ALTER TABLE ALTER COLUMN failed because column '" + nc.Name + "' does not exist in table '" + table + "'.");
                bool wasDate = Rw.IsDateType(old.Type);
                old.Type = nc.Type;
                old.NotNull = nc.NotNull;
                if (old.Identity && !nc.Type.EndsWith("int")) old.Identity = false;
                Rebuild(def, def.Cols.Select(c => c.Name).ToList());
                if (Rw.IsDateType(nc.Type) && !wasDate)
                    Exec("UPDATE " + Tok.Q(table) + " SET " + Tok.Q(old.Name) + " = mm_normdate(" + Tok.Q(old.Name) + ", " + (nc.Type == "date" ? 1 : 0) + ")");
                Changed(table, false);
                return;
            }
            if (t[k].W("DROP"))
            {
                k++;
                bool column = t[k].W("COLUMN");
                if (t[k].W("COLUMN", "CONSTRAINT")) k++;
                if (k + 1 < t.Count && t[k].W("IF") && t[k + 1].W("EXISTS")) k += 2;
                var items = Rw.Split(t, k, t.Count).Where(g => g.Count > 0).Select(g => g[0].V).ToList();
                var def = LoadDef(table);
                if (column)
                {
                    foreach (string c in items)
                        if (def.Cols.RemoveAll(x => x.Name.Equals(c, StringComparison.OrdinalIgnoreCase)) == 0)
                            throw new SqlErr(4924, "ALTER TABLE DROP COLUMN failed because column '" + c + "' does not exist in table '" + table + "'.");
                    // Dropping a column that is part of the primary key removes the whole key, and
                    // dropping one in a UNIQUE constraint removes that constraint. SQL Server
                    // instead refuses the DROP COLUMN while a constraint depends on the column.
                    if (def.Pk.Any(p => items.Contains(p, StringComparer.OrdinalIgnoreCase))) def.Pk.Clear();
                    def.Uniques.RemoveAll(u => u.Any(p => items.Contains(p, StringComparer.OrdinalIgnoreCase)));
                    Rebuild(def, def.Cols.Select(c => c.Name).ToList());
                }
                else
                {
                    foreach (string c in items)
                    {
                        if (def.Pk.Count > 0 && (c.Equals(def.PkName ?? "", StringComparison.OrdinalIgnoreCase) || c.StartsWith("PK", StringComparison.OrdinalIgnoreCase)))
                        { def.Pk.Clear(); def.PkName = null; Rebuild(def, def.Cols.Select(x => x.Name).ToList()); }
                        else { Run(cn, "DROP INDEX IF EXISTS " + Tok.Q(c)); Run(cn, "DROP INDEX IF EXISTS " + Tok.Q(c + "__" + table)); }
                    }
                }
                Changed(table, false);
                return;
            }
            // CHECK / NOCHECK CONSTRAINT, ENABLE / DISABLE TRIGGER, SET (…), REBUILD, SWITCH: nothing to do here
        }

        void AddConstraint(string table, List<Tok> t, int k)
        {
            string cname = null;
            if (t[k].W("CONSTRAINT")) { cname = t[k + 1].V; k += 2; }
            if (t[k].W("PRIMARY"))
            {
                int p = k + 2; Skip(t, ref p, "CLUSTERED", "NONCLUSTERED");
                var def = LoadDef(table);
                def.Pk = ColList(t, p);
                def.PkName = cname;
                Rebuild(def, def.Cols.Select(c => c.Name).ToList());
            }
            else if (t[k].W("UNIQUE"))
            {
                int p = k + 1; Skip(t, ref p, "CLUSTERED", "NONCLUSTERED");
                Exec("CREATE UNIQUE INDEX " + Tok.Q((cname ?? "UQ_" + table + "_" + DateTime.Now.Ticks.ToString("x"))) + " ON " + Tok.Q(table)
                    + " (" + string.Join(", ", ColList(t, p).Select(Tok.Q)) + ")");
            }
            else if (t[k].W("DEFAULT"))
            {
                int f = Rw.Find(t, k + 1, t.Count, "FOR");
                // ADD DEFAULT with no FOR, or FOR a column the table lacks, returns without error,
                // unlike SQL Server, which raises an error.
                if (f < 0) return;
                var def = LoadDef(table);
                ColDef c = def.Cols.FirstOrDefault(x => x.Name.Equals(t[f + 1].V, StringComparison.OrdinalIgnoreCase));
                if (c == null) return;
                c.Default = Rw.Render(Expr(t.GetRange(k + 1, f - k - 1))).Trim();
                Rebuild(def, def.Cols.Select(x => x.Name).ToList());
            }
            // FOREIGN KEY and CHECK constraints are not kept
            Changed(table, false);
        }

        TableDef LoadDef(string table)
        {
            bool temp = IsTemp(table);
            string schema = temp ? "temp" : "main";
            var row = Raw("SELECT name, sql FROM " + schema + ".sqlite_master WHERE type = 'table' AND name = " + Lit(table));
            if (row.Count == 0) throw new SqlErr(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            string sql = Fn.Str(row[0][1]) ?? "";
            var d = new TableDef { Name = Fn.Str(row[0][0]), Temp = temp };
            bool autoinc = sql.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) >= 0;
            var info = Raw("PRAGMA " + schema + ".table_info(" + Tok.Q(table) + ")");
            foreach (object[] c in info)
                d.Cols.Add(new ColDef
                {
                    Name = Fn.Str(c[1]), Type = Fn.Str(c[2]) ?? "", NotNull = Convert.ToInt64(c[3]) == 1, Default = Fn.Str(c[4]),
                    Identity = autoinc && Fn.Str(c[2]) == "INTEGER" && Convert.ToInt64(c[5]) == 1
                });
            d.Pk = info.Where(c => Convert.ToInt64(c[5]) > 0).OrderBy(c => Convert.ToInt64(c[5])).Select(c => Fn.Str(c[1]))
                .Where(n => !d.Cols.Any(x => x.Identity && x.Name == n)).ToList();
            var m = Regex.Match(sql, @"CONSTRAINT\s+(\[[^\]]+\]|""[^""]+""|\S+)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
            if (m.Success) d.PkName = m.Groups[1].Value.Trim('[', ']', '"');
            foreach (object[] il in Raw("PRAGMA " + schema + ".index_list(" + Tok.Q(table) + ")"))
                if (Fn.Str(il[3]) == "u")
                    d.Uniques.Add(Raw("PRAGMA " + schema + ".index_info(" + Tok.Q(Fn.Str(il[1])) + ")").OrderBy(r => Convert.ToInt64(r[0])).Select(r => Fn.Str(r[2])).ToList());
            foreach (object[] ix in Raw("SELECT sql FROM " + schema + ".sqlite_master WHERE type = 'index' AND tbl_name = " + Lit(table) + " AND sql IS NOT NULL"))
                d.Indexes.Add(Fn.Str(ix[0]));
            return d;
        }

        /// <summary>Makes the table anew (SQLite can't change a column or a key in place), copying the named columns.</summary>
        void Rebuild(TableDef d, List<string> copy)
        {
            string schema = d.Temp ? "temp" : "main";
            string tmp = "__mm_rb_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var keep = copy.Where(c => d.Cols.Any(x => x.Name.Equals(c, StringComparison.OrdinalIgnoreCase))).Select(Tok.Q).ToList();
            Run(cn, "SAVEPOINT __mm_rb");
            Run(cn, "PRAGMA legacy_alter_table=ON");
            try
            {
                Exec(Emit(d, tmp));
                if (keep.Count > 0) Exec("INSERT INTO " + schema + "." + Tok.Q(tmp) + " (" + string.Join(", ", keep) + ") SELECT " + string.Join(", ", keep) + " FROM " + schema + "." + Tok.Q(d.Name));
                Exec("DROP TABLE " + schema + "." + Tok.Q(d.Name));
                Exec("ALTER TABLE " + schema + "." + Tok.Q(tmp) + " RENAME TO " + Tok.Q(d.Name));
                foreach (string ix in d.Indexes) { try { Run(cn, ix); } catch (SqliteException) { } }
                RefreshTriggers(d.Name, d.Temp);
                Run(cn, "RELEASE __mm_rb");
            }
            catch (Exception)
            {
                Run(cn, "ROLLBACK TO __mm_rb");
                Run(cn, "RELEASE __mm_rb");
                throw;
            }
            finally { Run(cn, "PRAGMA legacy_alter_table=OFF"); }
            Forget();
        }

        // ---------------- DROP / TRUNCATE / sp_rename ----------------

        void Drop(List<Tok> t)
        {
            string kind = t[1].V.ToUpperInvariant();
            int k = 2;
            bool ifExists = k + 1 < t.Count && t[k].W("IF") && t[k + 1].W("EXISTS");
            if (ifExists) k += 2;
            var items = Rw.Split(t, k, t.Count).Where(g => g.Count > 0).ToList();
            switch (kind)
            {
                case "TABLE":
                case "VIEW":
                    foreach (var g in items)
                    {
                        string name = g[0].V;
                        if (!IsTable(name))
                        {
                            if (ifExists) continue;
                            throw new SqlErr(3701, "Cannot drop the " + kind.ToLowerInvariant() + " '" + name + "', because it does not exist or you do not have permission.");
                        }
                        Exec("DROP " + kind + " " + Tok.Q(name));
                        Dropped(name);
                    }
                    return;
                case "INDEX":
                    foreach (var g in items)
                    {
                        string ix, table = null;
                        if (g.Count >= 3 && g[1].W("ON")) { ix = g[0].V; table = g[2].V; }
                        else if (g.Count >= 3 && g[1].O(".")) { table = g[0].V; ix = g[2].V; }
                        else ix = g[0].V;
                        Run(cn, "DROP INDEX IF EXISTS " + Tok.Q(ix));
                        if (table != null) Run(cn, "DROP INDEX IF EXISTS " + Tok.Q(ix + "__" + table));
                    }
                    Forget();
                    return;
                case "FUNCTION":
                    foreach (var g in items)
                    {
                        string name = Fn.ObjName(g[g.Count - 1].V);
                        List<string> p; string e;
                        if (!Udf(name, out p, out e)) { if (ifExists) continue; throw new SqlErr(3701, "Cannot drop the function '" + name + "', because it does not exist or you do not have permission."); }
                        Run(cn, "DELETE FROM main.__mm_udf WHERE name = " + Lit(name));
                        udfs = null;
                    }
                    return;
            }
            // PROCEDURE, TRIGGER, STATISTICS, SCHEMA, TYPE, SYNONYM: none exist here
        }

        Dictionary<string, string[]> udfs;

        public bool Udf(string name, out List<string> prms, out string expr)
        {
            if (udfs == null)
            {
                udfs = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                foreach (object[] r in Raw("SELECT name, params, expr FROM main.__mm_udf")) udfs[(string)r[0]] = new[] { Fn.Str(r[1]) ?? "", Fn.Str(r[2]) };
            }
            string[] f;
            prms = null; expr = null;
            if (!udfs.TryGetValue(name, out f)) return false;
            prms = f[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            expr = f[1];
            return true;
        }

        /// <summary>CREATE FUNCTION of a scalar function whose body is DECLARE / SET / RETURN: kept as one expression of its parameters.</summary>
        void CreateFunction(List<Tok> t, int k)
        {
            string name = Fn.ObjName(t[k + 1].V);
            int p = k + 2;
            if (p >= t.Count || !t[p].O("(")) throw new SqlErr(102, "Incorrect syntax near CREATE FUNCTION " + name + ".");
            int m = Rw.Match(t, p);
            var prms = Rw.Split(t, p + 1, m).Where(g => g.Count > 0).Select(g => g[0].V).ToList();
            int b = Rw.Find(t, m + 1, t.Count, "BEGIN");
            // Only a scalar function whose BEGIN … END body uses DECLARE, SET and RETURN is kept,
            // inlined as one expression. Table-valued functions and other statements raise error
            // 50000, unlike SQL Server.
            if (b < 0 || !t[t.Count - 1].W("END") || t.Skip(m + 1).Take(3).Any(x => x.W("TABLE")))
                throw new SqlErr(50000, "CREATE FUNCTION " + name + ": the SQL Server stand-in keeps only scalar functions with a BEGIN … END body of DECLARE, SET and RETURN.");
            var env = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase);
            Func<IEnumerable<Tok>, List<Tok>> subst = src =>
            {
                var r = new List<Tok>();
                foreach (Tok x in src)
                {
                    List<Tok> v;
                    if (x.K == K.Var && env.TryGetValue(x.V, out v)) { r.Add(new Tok(K.Op, "(", x.Lead)); r.AddRange(v.Select(y => y.Copy())); r.Add(new Tok(K.Op, ")", "")); }
                    else r.Add(x.Copy());
                }
                return r;
            };
            List<Tok> result = null;
            foreach (Node n in new Parser(t.GetRange(b + 1, t.Count - b - 2), null).ParseAll())
            {
                var s = n as Stmt;
                if (s == null || !(s.T[0].W("DECLARE", "SET", "RETURN")))
                    throw new SqlErr(50000, "CREATE FUNCTION " + name + ": the SQL Server stand-in keeps only DECLARE, SET and RETURN in a function body.");
                if (s.T[0].W("DECLARE"))
                    foreach (var item in Rw.Split(s.T, 1, s.T.Count))
                    {
                        int eq = item.FindIndex(x => x.O("="));
                        env[item[0].V] = eq > 0 ? subst(item.Skip(eq + 1)) : new List<Tok> { Rw.W("NULL") };
                    }
                else if (s.T[0].W("SET"))
                {
                    var e = subst(s.T.Skip(3));
                    if (s.T[2].V != "=") e = Cat(subst(new[] { s.T[1] }), new[] { new Tok(K.Op, s.T[2].V.Substring(0, 1)), new Tok(K.Op, "(") }, e, new[] { new Tok(K.Op, ")") });
                    env[s.T[1].V] = e;
                }
                else { result = subst(s.T.Skip(1)); break; }
            }
            if (result == null) throw new SqlErr(455, "The last statement included within a function must be a return statement.");
            Run(cn, "INSERT OR REPLACE INTO main.__mm_udf (name, params, expr) VALUES (" + Lit(name) + ", " + Lit(string.Join(",", prms)) + ", " + Lit(Rw.Render(result)) + ")");
            udfs = null;
        }

        void Truncate(List<Tok> t)
        {
            if (t.Count < 3) throw new SqlErr(102, "Incorrect syntax near TRUNCATE.");
            string name = t[2].V;
            Exec("DELETE FROM " + Tok.Q(name));
            if (Raw("SELECT 1 FROM main.sqlite_master WHERE name = 'sqlite_sequence'").Count > 0)
                Run(cn, "DELETE FROM main.sqlite_sequence WHERE name = " + Lit(name));
        }

        void RunAlter(string sql)
        {
            try { Exec(sql); }
            catch (SqliteException e) when (e.Message.Contains("error in view") || e.Message.Contains("error in trigger"))
            {
                Run(cn, "PRAGMA legacy_alter_table=ON");
                try { Exec(sql); } finally { Run(cn, "PRAGMA legacy_alter_table=OFF"); }
            }
        }

        void Rename(string obj, string newName, string type)
        {
            if (obj == null || newName == null) throw new SqlErr(15248, "sp_rename needs @objname and @newname.");
            newName = newName.Trim().Trim('[', ']');
            if ((type ?? "").Trim().Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
            {
                int dot = obj.LastIndexOf('.');
                if (dot < 0) throw new SqlErr(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (COLUMN) is wrong.");
                string table = Fn.ObjName(obj.Substring(0, dot)), col = obj.Substring(dot + 1).Trim().Trim('[', ']');
                RunAlter("ALTER TABLE " + Tok.Q(table) + " RENAME COLUMN " + Tok.Q(col) + " TO " + Tok.Q(newName));
                Changed(table, false);
                return;
            }
            // sp_rename with @objtype INDEX does nothing here, unlike SQL Server, which renames
            // the index.
            if ((type ?? "").Trim().Equals("INDEX", StringComparison.OrdinalIgnoreCase)) return;
            string name = Fn.ObjName(obj);
            var view = Raw("SELECT sql FROM main.sqlite_master WHERE type = 'view' AND name = " + Lit(name));
            if (view.Count > 0)
            {
                string sql = Regex.Replace(Fn.Str(view[0][0]), @"^\s*CREATE\s+VIEW\s+(\[[^\]]*\]|""[^""]*""|\S+)", "CREATE VIEW " + Tok.Q(newName), RegexOptions.IgnoreCase);
                Exec("DROP VIEW " + Tok.Q(name));
                Exec(sql);
                Run(cn, "UPDATE main.__mm_viewtypes SET view = " + Lit(newName) + " WHERE view = " + Lit(name));
            }
            else
            {
                bool temp = IsTemp(name);
                RunAlter("ALTER TABLE " + Tok.Q(name) + " RENAME TO " + Tok.Q(newName));
                RefreshTriggers(newName, temp);
            }
            Dropped(name);
            Changed(newName, true);
        }
    }
}
