/*
 * Holds the active plugin state along with lookup tables and query settings, and turns SQL
 * templates into executed statements. Callers fill mmTableList with group-to-table names and
 * SQLWhereList with conditions. doAnalysis_SQLWhereList joins those conditions into one where
 * clause, which the select, delete and insert methods put in place of their {where} placeholder.
 * Reads go through mm40Database.doSqlQuery, while deletes and inserts go through
 * kdb保険者一覧.doSqlExec on Singleton_SqlConn. BuilderExceptionMessage formats exceptions for the
 * form's error handlers.
 */
namespace kdbCsv {
    using kdbsimple;
    using mm50simple;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    class kdbEngStatistics {
        internal mmPlugin mmActivePlugin;

        internal int mmStatus;

        private mm団体 mmActive団体;

        private DateTime mm健診年度;
        
        /// <summary>
        /// Passed to every delete and insert. Nothing in this class assigns it, so a caller has to
        /// set it before those methods run.
        /// </summary>
        internal SqlConnection Singleton_SqlConn;
        private bool Finish_doInit;

        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;

        /// <summary>
        /// Looked up with the indexer, so a group name that is not a key throws
        /// KeyNotFoundException.
        /// </summary>
        internal Dictionary<string, string> kdbTableList = new Dictionary<string, string>();
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();

        /// <summary>
        /// Each entry is one condition without a leading keyword. They are joined in list order.
        /// </summary>
        internal List<string> SQLWhereList = new List<string>();

        internal string Prefix = string.Empty;
        internal string TargetDataBase = string.Empty;
        internal string TargetSchema = string.Empty;
        internal string TargetTablePrefix = string.Empty;

        internal List<string> MsgProcList = new List<string>();
        internal List<string> MsgSpeErrList = new List<string>();
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();

        // テーブル名（動的に生成）
        internal static string CREATE_TABLE_HOGE =
   @"
        ";
        // インデクス（動的に生成）
        internal static string CREATE_NONCLUSTERED_INDEX_HOGE =
    @"
        ";
        internal kdbEngStatistics() {
        }
        /// <summary>
        /// Requires mmActivePlugin to be set first. It copies the same five plugin values
        /// FormMain_Load reads and sets Prefix.
        /// </summary>
        internal void doInit() {
            this.mmStatus = this.mmActivePlugin.Status;
            this.mmActive団体 = this.mmActivePlugin.xActive団体;
            this.mm健診年度 = this.mmActivePlugin.x健診年度;
            this.kdbActive保険者番号 =  this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;

            this.Prefix = "KDB分析ソフト";
        }
        internal void doExec() {
            return;
        }
        /// <summary>
        /// Joins the conditions with "where" and then "and". Each piece is prefixed with a space,
        /// so ["a=1", "b=2"] gives " where a=1 and b=2". An empty list gives an empty string.
        /// </summary>
        private string doAnalysis_SQLWhereList() {
            string sql_where = string.Empty;
            if ( this.SQLWhereList.Count > 0 ) {
                string op = string.Empty;
                for ( int i = 0; i < this.SQLWhereList.Count; i++ ) {
                    op = string.Empty;
                    if ( i == 0 ) {
                        op = string.Format("where {0}",
                                        this.SQLWhereList[i]);
                    }
                    else {
                        op = string.Format("and {0}",
                                        this.SQLWhereList[i]);
                    }
                    sql_where = string.Format("{0} {1}",
                        sql_where, op);
                }
            }
            return sql_where;
        }
        internal DataTable doSelectFreeGroup_() {
            string tn = string.Empty;
            string sql = string.Empty;
            string sql_where = string.Empty;

            tn = this.mmTableList[""];
            sql =
   @"
            ";
            sql = sql.Replace("{table}", tn);
            sql_where = this.doAnalysis_SQLWhereList();

            return mm50simple.mm40Database.doSqlQuery(sql.Replace("{where}", sql_where));
        }
        /// <summary>
        /// Runs its query only when gn is the empty string, and returns null for any other value.
        /// The result is re-sorted by group_id through its DefaultView and copied into a new table.
        /// </summary>
        internal DataTable doSelectWhereGroup(string gn) {
            string tn = string.Empty;
            string sql = string.Empty;

            DataTable dtret = null;
            tn = this.mmTableList[""];
            if ( gn == "" ) {
                sql =
   @"
                ";
                sql = sql.Replace("{table}", tn);
                dtret = mm50simple.mm40Database.doSqlQuery(sql);
                dtret.DefaultView.Sort = "group_id";
                dtret = dtret.DefaultView.ToTable();
            }
            return dtret;
        }
        /// <summary>
        /// With no entries in SQLWhereList the where clause is empty, so the statement deletes
        /// every row in the mapped table.
        /// </summary>
        internal void doDeleteWhereGroup(string gn) {
            string tn = string.Empty;
            string sql = string.Empty;
            string sql_where = string.Empty;

            tn = this.mmTableList[gn];
            sql =
   @"
            delete from {table}
            {where}
            ";
            sql = sql.Replace("{table}", tn);
            sql_where = this.doAnalysis_SQLWhereList();

            kdb保険者一覧.doSqlExec(sql.Replace("{where}", sql_where), this.Singleton_SqlConn);
        }
        /// <summary>
        /// Both group names must be keys in mmTableList. {table_dst} and {table_src} are replaced
        /// before the shared where clause is put in.
        /// </summary>
        internal void doInsertWhereGroup(string gn_src, string gn_dst) {
            string tn_dst = string.Empty;
            string tn_src = string.Empty;
            string sql = string.Empty;
            string sql_where = string.Empty;

            tn_src = this.mmTableList[gn_src];
            tn_dst = this.mmTableList[gn_dst];

            sql =
   @"
            ";
            sql = sql.Replace("{table_dst}", tn_dst).Replace("{table_src}", tn_src);
            sql_where = this.doAnalysis_SQLWhereList();

            kdb保険者一覧.doSqlExec(sql.Replace("{where}", sql_where), this.Singleton_SqlConn);
        }

        /// <summary>
        /// Returns five tagged lines, [Type], [Message], [Source], [StackTrace] and [HelpLink],
        /// each ending with a newline. Null parts become empty text.
        /// </summary>
        internal string BuilderExceptionMessage(System.Exception ex) {
            string str = string.Empty;
            str = str + "[Type]" + ex.GetType().Name + Environment.NewLine;
            str = str + "[Message]" + ex.Message + Environment.NewLine;
            str = str + "[Source]" + ex.Source + Environment.NewLine;
            str = str + "[StackTrace]" + ex.StackTrace + Environment.NewLine;
            str = str + "[HelpLink]" + ex.HelpLink + Environment.NewLine;
            return str;
        }

    }
}
