/*
 * Builds bracketed SQL Server table names for one active group and insurer, then reads yearly row
 * counts, deletes rows and copies disease flags between those tables. doInit must run first, after
 * mmActivePlugin is set, because every other method looks names up in mmTableList and would throw
 * KeyNotFoundException on an empty dictionary. The count queries go through
 * mm40Database.doSqlQuery, while the delete and insert run on Singleton_SqlConn, which the caller
 * supplies and must open. SQLWhereList is filled by the caller and narrows only the delete.
 * BuilderExceptionMessage turns an exception into multi-line text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlClient;

using mm50toolbox;
using mm50simple;


namespace kdbPlg疾病管理
{
    internal class kdbEngStatistics
    {
        /// <summary>
        /// Host plugin that supplies the active group and the insurer number; it must be assigned
        /// before doInit.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;

        private mm団体 mmActive団体 = null;
        private string mm団体番号 = string.Empty;
        /// <summary>
        /// Last three digits of the group id, left-padded with zeros; filled by doInit.
        /// </summary>
        private string ゼロ埋めmm団体番号 = string.Empty;
        private string kdbActive保険者番号 = string.Empty;

        /// <summary>
        /// Condition fragments without leading keywords; doAnalysis_SQLWhereList joins them into
        /// the WHERE clause of doDeleteWhereGroup.
        /// </summary>
        internal List<string> SQLWhereList = new List<string>();
        /// <summary>
        /// Maps the four logical keys 集約_kdb, 突合_kdb, 疾病_mm and 健診_mm to bracketed three-part names
        /// in the multimarker database. The gn arguments of the delete and insert methods are keys
        /// into it.
        /// </summary>
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();

        internal string Prefix = string.Empty;
        /// <summary>
        /// Connection for the delete and insert commands; this class never opens or closes it.
        /// </summary>
        internal SqlConnection Singleton_SqlConn = null;

        /// <summary>
        /// Logical keys for mmTableList, set by doInit. The 集約 value is also the last part of its
        /// physical table name.
        /// </summary>
        internal string 集約_kdb = string.Empty;
        internal string 突合_kdb = string.Empty;
        internal string 疾病_mm = string.Empty;
        internal string 健診_mm = string.Empty;

        internal void doInit()
        {
            mmActive団体 = (mm団体)mmActivePlugin.mmActive団体;
            mm団体番号 = mmActive団体.id.ToString();

            // Padding and then taking the last three characters gives a fixed width. Id 7 becomes
            // "0007" and then "007", while id 1234 becomes "0001234" and then "234", so only the
            // last three digits are kept for ids above 999.
            ゼロ埋めmm団体番号 = "000" + mm団体番号;
            ゼロ埋めmm団体番号 = ゼロ埋めmm団体番号.Substring(ゼロ埋めmm団体番号.Length - 3, 3);
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            Prefix = "疾病管理";

            集約_kdb = "xxx_ReportsAggregated_A";
            突合_kdb = "突合結果";
            疾病_mm = "疾病管理連携";
            健診_mm = "健診データ";

            string sql = string.Empty;
            string tableName = string.Empty;

            //----------集約テーブル----------
            mmTableList[集約_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 集約_kdb);
            // With insurer number P and padded id "007" this yields
            // [multimarker].[dbo].[kdb_P_d007_突合結果], a table per group, while the aggregated table
            // above depends only on the insurer.
            mmTableList[突合_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, "d" + ゼロ埋めmm団体番号, 突合_kdb);

            //----------MMデータベース・疾病管理連携テーブル名構築----------
            sql = string.Empty;
            tableName = string.Empty;
            //テーブル名の文字列を生成
            sql = mmActive団体.Tables.sql共通.Replace("_共通_v", "_疾病管理Ａ").Replace("mm40_", "mm70_");
            tableName = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sql);
            //名称リスト化
            mmTableList[疾病_mm] = tableName;

            //----------MMデータベース・健診データテーブル名構築----------
            sql = string.Empty;
            tableName = string.Empty;
            //テーブル名の文字列を生成
            sql = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ");
            tableName = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sql);
            //名称リスト化
            mmTableList[健診_mm] = tableName;
        }

        /// <summary>
        /// Joins SQLWhereList into one clause. ["a=1", "b=2"] gives " where a=1 and b=2" with a
        /// leading space, and an empty list gives an empty string. Entries are inserted verbatim,
        /// so each must be valid SQL.
        /// </summary>
        private string doAnalysis_SQLWhereList()
        {
            string SQLWhere = string.Empty;
            if (SQLWhereList.Count > 0)
            {
                string line = string.Empty;
                for (int i = 0; i < SQLWhereList.Count; i++)
                {
                    line = string.Empty;
                    if (i == 0)
                    {
                        line = string.Format("where {0}", SQLWhereList[i]);
                    }
                    else
                    {
                        line = string.Format("and {0}", SQLWhereList[i]);
                    }
                    SQLWhere = string.Format("{0} {1}", SQLWhere, line);
                }
            }
            return SQLWhere;
        }

        /// <summary>
        /// Returns one row per fiscal-year key with its row count from the aggregated KDB table,
        /// newest year first; no filter is applied.
        /// </summary>
        internal DataTable doSelectFreeGroup_dgv疾病管理KDBクリア()
        {
            string sql = string.Empty;
            string tableName = string.Empty;

            DataTable dt = null;

            tableName = mmTableList[集約_kdb];
            sql = @"
            select
	            [xxx_年度一意識別キー] as [年度],
                count([xxx_サロゲートキー]) as [件数]
            from
                {table_shuyaku}
            group by
                [xxx_年度一意識別キー]
            order by
                [xxx_年度一意識別キー] desc
            ";
            sql = sql.Replace("{table_shuyaku}", tableName);

            dt = mm40Database.doSqlQuery(sql);

            return dt;
        }

        /// <summary>
        /// Counts per year only the disease rows whose checkup number matches a checkup record,
        /// because the inner join drops unmatched rows. The year comes from the checkup table.
        /// </summary>
        internal DataTable doSelectFreeGroup_dgv疾病管理MMクリア()
        {
            string sql = string.Empty;
            string tableName = string.Empty;
            string tableName_健診 = string.Empty;

            DataTable dt = null;

            tableName = mmTableList[疾病_mm];
            tableName_健診 = mmTableList[健診_mm];

            sql = @"
            select
	            kenshin.[年度] as [年度],
                count(kenshin.[健診_健診データ番号]) as [件数]
            from
                {table_shippei} as shippei
            inner join {table_kenshin} as kenshin
                on shippei.[疾病_健診データ番号] = kenshin.[健診_健診データ番号]
            group by
                kenshin.[年度]
            order by
                kenshin.[年度] desc
            ";
            sql = sql.Replace("{table_shippei}", tableName);
            sql = sql.Replace("{table_kenshin}", tableName_健診);

            dt = mm40Database.doSqlQuery(sql);

            return dt;
        }

        /// <summary>
        /// Takes a physical table name rather than an mmTableList key and returns a single-row
        /// table with the total row count; SQLWhereList is not applied.
        /// </summary>
        internal DataTable doCheckDataKensuWhereGroup(string table)
        {
            string sql = string.Empty;
            DataTable dt = null;

            sql = @"
            select
	            count(*) as [件数]
            from
                {table}
            ";
            sql = sql.Replace("{table}", table);

            dt = mm40Database.doSqlQuery(sql);
            return dt;
        }

        /// <summary>
        /// gn is an mmTableList key. With an empty SQLWhereList no WHERE is added, and every row of
        /// the table is deleted.
        /// </summary>
        internal void doDeleteWhereGroup(string gn)
        {
            string sql = string.Empty;
            string sqlwhere = string.Empty;
            string tableName = string.Empty;

            tableName = mmTableList[gn];

            sql = @"
            delete from {table}
            {where}
            ";
            sql = sql.Replace("{table}", tableName);
            sqlwhere = doAnalysis_SQLWhereList();
            sql = sql.Replace("{where}", sqlwhere);
            // Runs on Singleton_SqlConn with no transaction set here; SqlCommand throws if the
            // connection is not open.
            SqlCommand sc = new SqlCommand(sql, Singleton_SqlConn);
            sc.ExecuteNonQuery();
        }

        /// <summary>
        /// Copies KDB flags from the gn_src table into the gn_dst table. It joins to the 突合 table
        /// on the surrogate key, so only rows matched to a checkup number (MM_健診データ番号 not null) are
        /// inserted. SQLWhereList is not used, so every matched row is copied.
        /// </summary>
        internal void doInsertWhereGroup(string gn_src, string gn_dst)
        {
            string sql = string.Empty;
            string sqlwhere = string.Empty;
            string tableName_src = string.Empty;
            string tableName_dst = string.Empty;
            string tableName_総合 = string.Empty;

            tableName_src = mmTableList[gn_src];
            tableName_dst = mmTableList[gn_dst];
            tableName_総合 = mmTableList[突合_kdb];

            //データを追加
            sql = @"
            insert into {table_dst}
            (
                [疾病_健診データ番号],
	            [疾病_糖尿病],
	            [疾病_高血圧症],
	            [疾病_脂質異常症],
	            [疾病_高尿酸血症],
	            [疾病_脂肪肝],
	            [疾病_動脈硬化症],
	            [疾病_脳卒中],
	            [疾病_脳出血],
	            [疾病_脳梗塞],
	            [疾病_虚血性心疾患],
	            [疾病_狭心症],
	            [疾病_心筋梗塞],
	            [疾病_慢性腎臓病],
	            [疾病_腎症],
	            [疾病_網膜症],
	            [疾病_神経障害],
	            [疾病_要介護状態区分],
	            [疾病_１型糖尿病],
	            [疾病_歯肉炎・歯周病],
	            [疾病_糖尿病投薬治療],
	            [疾病_高血圧投薬治療],
	            [疾病_脂質異常症投薬治療],
	            [疾病_脳卒中投薬治療],
	            [疾病_虚血性心疾患投薬治療],
	            [疾病_αＧＩ],
	            [疾病_ＳＵ剤],
	            [疾病_グリニド],
	            [疾病_ビグアナイド],
	            [疾病_インスリン抵抗],
	            [疾病_ＤＰＰ４阻害剤],
	            [疾病_インスリン注射],
	            [疾病_ＨｂＡ１ｃ検査],
	            [疾病_生活習慣病管理料],
	            [疾病_栄養指導料],
	            [疾病_地域包括診療料等],
	            [SYS_疾病_Dummy]
            )
            select
	            [MM_健診データ番号],
	            (case when [xxx_糖尿病]               = '○' then 1 else null end),
	            (case when [xxx_高血圧症]             = '○' then 1 else null end),
	            (case when [xxx_脂質異常症]           = '○' then 1 else null end),
	            (case when [xxx_高尿酸血症]           = '○' then 1 else null end),
	            (case when [xxx_脂肪肝]               = '○' then 1 else null end),
	            (case when [xxx_動脈硬化症]           = '○' then 1 else null end),
	            (case when [xxx_脳卒中]               = '○' then 1 else null end),
	            (case when [xxx_脳出血]               = '○' then 1 else null end),
	            (case when [xxx_脳梗塞]               = '○' then 1 else null end),
	            (case when [xxx_虚血性心疾患]         = '○' then 1 else null end),
	            (case when [xxx_狭心症]               = '○' then 1 else null end),
	            (case when [xxx_心筋梗塞]             = '○' then 1 else null end),
	            (case when [xxx_慢性腎臓病]           = '○' then 1 else null end),
	            (case when [xxx_腎症]                 = '○' then 1 else null end),
	            (case when [xxx_網膜症]               = '○' then 1 else null end),
	            (case when [xxx_神経障害]             = '○' then 1 else null end),
	            null,
	            (case when [xxx_１型糖尿病]           = '○' then 1 else null end),
	            (case when [xxx_歯肉炎・歯周病]       = '○' then 1 else null end),
	            (case when [xxx_糖尿病投薬治療]       = '○' then 1 else null end),
	            (case when [xxx_高血圧症投薬治療]     = '○' then 1 else null end),
	            (case when [xxx_脂質異常症投薬治療]   = '○' then 1 else null end),
	            (case when [xxx_脳卒中投薬治療]       = '○' then 1 else null end),
	            (case when [xxx_虚血性心疾患投薬治療] = '○' then 1 else null end),
	            (case when [xxx_αＧＩ]               = '○' then 1 else null end),
	            (case when [xxx_ＳＵ剤]               = '○' then 1 else null end),
	            (case when [xxx_グリニド]             = '○' then 1 else null end),
	            (case when [xxx_ビグアナイド]         = '○' then 1 else null end),
	            (case when [xxx_インスリン抵抗]       = '○' then 1 else null end),
	            (case when [xxx_ＤＰＰ４阻害剤]       = '○' then 1 else null end),
	            (case when [xxx_インスリン注射]       = '○' then 1 else null end),
	            (case when [xxx_HｂA１ｃ検査]       = '○' then 1 else null end),
	            (case when [xxx_生活習慣病管理料]     = '○' then 1 else null end),
	            (case when [xxx_栄養指導料]           = '○' then 1 else null end),
	            (case when [xxx_地域包括診療料等]     = '○' then 1 else null end),
	            null
            from
                {table_src}
            inner join {table_totsugo}
                on [KDB_サロゲートキー] = [xxx_サロゲートキー]
                and [MM_健診データ番号] is not null
            ";
            sql = sql.Replace("{table_dst}", tableName_dst);
            sql = sql.Replace("{table_src}", tableName_src);
            sql = sql.Replace("{table_totsugo}", tableName_総合);
            SqlCommand sc = new SqlCommand(sql, Singleton_SqlConn);
            sc.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds five labelled lines holding the type, message, source, stack trace and help link.
        /// Null properties are appended as empty text, because string concatenation treats null as
        /// empty.
        /// </summary>
        internal string BuilderExceptionMessage(System.Exception ex)
        {
            string s = string.Empty;
            s += "[Type]" + ex.GetType().Name + System.Environment.NewLine;
            s += "[Message]" + ex.Message + System.Environment.NewLine;
            s += "[Source]" + ex.Source + System.Environment.NewLine;
            s += "[StackTrace]" + ex.StackTrace + System.Environment.NewLine;
            s += "[HelpLink]" + ex.HelpLink + System.Environment.NewLine;
            return s;
        }
    }
}
