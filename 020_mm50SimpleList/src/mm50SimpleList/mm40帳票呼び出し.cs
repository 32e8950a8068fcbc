/*
 * Records the requested print order of exam data numbers and opens the report plugin restricted to
 * them in that order. A persistent ledger table hands out a new number on each call, and that
 * number names a global temporary table holding the chosen numbers in list order. The plugin gets
 * a filter and an ordering subquery that both read this temporary table, so the connection that
 * created it is kept open in a field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using mm50simple;
using mm50Report;

namespace mm50SimpleList
{
    class mm40帳票呼び出し
    {
        
        internal string sql絞り込み条件 = "";
        internal string sql並び順 = "";
        internal int mm健診年度 = 0;
        private SqlConnection mmActiveConnection = null;
        internal void doShow(mm団体 dn, List<int> lst健診番号)
        {
            Int32 n = 0;
            string s;
            string sql;
            // The ledger table is created on first use.
            string sql印刷順テーブル名 = "mm50_帳票_印刷順番_台帳";
            if(!mm40Database.ExistTable(sql印刷順テーブル名))
            {
                sql = @"create table %table% (
                    [id] int identity,
                    [更新日時] datetime 
                    );
                    ";
                sql = sql.Replace("%table%", sql印刷順テーブル名);
                mm40Database.doSqlExec(sql);
            }
            // Running the insert and scope_identity() in one batch returns the id of this insert;
            // for example an id of 3 leads to the table ##mm50_帳票_印刷順番_3.
            sql = "insert into {table} ([更新日時]) values(getdate()); SELECT CAST(scope_identity() AS int)";
            sql = sql.Replace("{table}", sql印刷順テーブル名);
            var dt = mm40Database.doSqlQuery(sql);
            n = mm40Database.sqlCInt(dt.Rows[0][0]);

            // The ## prefix makes this a global temporary table, so other connections can read it
            // by name.
            s = string.Format("##mm50_帳票_印刷順番_{0}", n);
            // The connection is opened once and reused; SQL Server drops a global temporary table
            // after its creating session ends.
            if(mmActiveConnection==null)
            {
                mmActiveConnection = mm40Database.zzzSqlConnection();
                mmActiveConnection.Open();
            }

            // RPT_NO is an identity, so insertion order becomes print position: the list [105, 42]
            // stores 105 as 1 and 42 as 2.
            sql = @"create table %table% (
                    RPT_NO int identity,
                    RPT_健診データ番号 int
                );
                ";
            sql = sql.Replace("%table%", s);
            var aa = new SqlCommand(sql, mmActiveConnection);
            var nn = aa.ExecuteNonQuery();
            foreach (var  idx in lst健診番号)
            {
                sql = string.Format("insert into {0} (RPT_健診データ番号) values(@健診ID)",s);
                aa = new SqlCommand(sql, mmActiveConnection);
                aa.Parameters.Add("@健診ID", System.Data.SqlDbType.Int);
                aa.Parameters["@健診ID"].Value = idx;
                nn = aa.ExecuteNonQuery();
            }
            
            // Correlated subquery that gives each outer row's RPT_NO, used as the sort key.
            var sq順序 = string.Format("(select [{0}].[RPT_NO] from [{0}] where [{0}].[RPT_健診データ番号] = [健診_健診データ番号])", s);

            var pl = new mm50Report.mmPlugin();
            var Prm = new mmPluginParameter();
            Prm.団体 = dn;
            // args[0] restricts the report to the listed numbers and args[1] supplies the ordering
            // expression.
            Prm.args = new string[] { string.Format("健診_健診データ番号 in (select RPT_健診データ番号 from {0})", s), sq順序 };
            Prm.obj = lst健診番号;
            Prm.親フォーム = null;
            pl.doInit();
            pl.doShow(Prm);
        }
    }
}
