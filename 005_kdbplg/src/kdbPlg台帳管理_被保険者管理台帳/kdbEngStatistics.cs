/*
 * Builds the table names for the KDB insured-person ledger and the checkup-target ledger, counts
 * ledger rows per year, and deletes or copies rows that match SQLWhereList. doInit must run first:
 * it reads the group and insurer number from mmActivePlugin and fills mmTableList, which every
 * query looks up by key. The count runs through mm40Database.doSqlQuery. Deletes and inserts run
 * through kdb保険者一覧.doSqlExec on Singleton_SqlConn, so the caller sets that connection and the
 * condition list before calling them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using kdbsimple;
using mm50simple;

namespace kdbPlg台帳管理_被保険者管理台帳
{
    //----------------------------------------------------------
    //ロジック部分
    //----------------------------------------------------------
    internal class kdbEngStatistics
    {
        #region 変数
        //mmインターフェース
        internal mmPlugin mmActivePlugin = null;
        //mmインターフェースを通じて渡された情報
        private mm団体 mmActive団体 = null;
        /// <summary>
        /// Copied from the plugin in doInit; it becomes part of the KDB ledger's table name.
        /// </summary>
        private string kdbActive保険者番号 = string.Empty;
        //プラグイン内部情報
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        /// <summary>
        /// Joined by Affect.Build_SQLWhereClause into the where clause of both the delete and the
        /// insert; in the insert the source table carries the alias src, so conditions may use it.
        /// </summary>
        internal List<string> SQLWhereList = new List<string>();
        internal string Prefix = string.Empty;
        //呼び出し側のトランザクションに参加している接続
        internal SqlConnection Singleton_SqlConn = null;
        #endregion

        #region 定数（テーブルの列挙）
        /// <summary>
        /// 台帳_kdb and 台帳_mm are the keys of mmTableList that callers pass as gn, gnSrc and gnDst;
        /// both stay empty until doInit runs.
        /// </summary>
        internal string 台帳_kdb = string.Empty;
        internal string 台帳_mm = string.Empty;
        #endregion

        //台帳の列（健診対象者台帳は同じ列に 台帳_年度 を足したもの）
        private const string 台帳の列 = @"
                [年度], [地区名], [番号], [被保険者証記号], [被保険者証番号], [介護保険被保険者番号],
                [氏名], [氏名カナ], [性別], [年齢], [生年月日], [住所],
                [当該年（健診）], [１年前（健診）], [２年前（健診）], [３年前（健診）], [４年前（健診）],
                [当該年（医療受診）], [１年前（医療受診）], [２年前（医療受診）], [３年前（医療受診）], [４年前（医療受診）],
                [当該年（介護認定）], [１年前（介護認定）], [２年前（介護認定）], [３年前（介護認定）], [４年前（介護認定）],
                [当該年（歯科受診）], [１年前（歯科受診）], [２年前（歯科受診）], [３年前（歯科受診）], [４年前（歯科受診）],
                [国保取得年月日], [国保喪失年月日], [後期取得年月日], [後期喪失年月日], [介護資格取得年月日], [介護資格喪失年月日]";

        //初期化ルーチン
        internal void doInit()
        {
            //mmインターフェースを通じて情報を貰う
            mmActive団体 = this.mmActivePlugin.xActive団体;                //団体
            kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;    //保険者番号

            #region テーブルパスの構築
            Prefix = "台帳管理";
            台帳_kdb = "被保険者管理台帳";
            台帳_mm = "健診対象者台帳";

            string s_SQL = string.Empty;

            // For example, insurer number 12345678 gives
            // [multimarker].[dbo].[kdb_12345678_被保険者管理台帳].
            mmTableList[台帳_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 台帳_kdb);

            // Derives the checkup-target ledger's name from the group's common view name by
            // replacing every _共通_v with _健診対象者台帳 and every mm40_ with mm50_, so mm40_X_共通_v
            // becomes mm50_X_健診対象者台帳.
            s_SQL = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診対象者台帳").Replace("mm40_", "mm50_");
            s_SQL = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", s_SQL);
            mmTableList[台帳_mm] = s_SQL;
            #endregion
        }

        #region データ取得・削除・コピー
        /// <summary>
        /// ＫＤＢの被保険者管理台帳の年度ごとの件数
        /// </summary>
        internal DataTable doSelectFreeGroup_dgv被保険者管理台帳()
        {
            // Returns one row per year with its row count, newest year first; an empty ledger
            // gives an empty table.
            string s_SQL = @"
            select
                [年度] as [年度],
                count(*) as [件数]
            from
                {table}
            group by
                [年度]
            order by
                [年度] desc
            ";
            // The dictionary indexer throws KeyNotFoundException if doInit has not filled
            // mmTableList.
            s_SQL = s_SQL.Replace("{table}", mmTableList[台帳_kdb]);

            return mm40Database.doSqlQuery(s_SQL);
        }

        /// <summary>
        /// 条件（SQLWhereList）に合う行を消す。呼び出し側のトランザクションの接続で実行する。
        /// </summary>
        /// <returns>消した件数</returns>
        internal int doDeleteWhereGroup(string gn)
        {
            string s_SQL = @"
            delete from {table}
            {where}
            ";
            // gn must be one of the mmTableList keys, 台帳_kdb or 台帳_mm.
            s_SQL = s_SQL.Replace("{table}", mmTableList[gn]);
            // The where clause comes only from SQLWhereList, so the list must hold the intended
            // conditions before this call.
            s_SQL = s_SQL.Replace("{where}", Affect.Build_SQLWhereClause(SQLWhereList, "where"));

            return kdb保険者一覧.doSqlExec(s_SQL, this.Singleton_SqlConn);
        }

        /// <summary>
        /// 条件（SQLWhereList、別名 src）に合うＫＤＢの台帳の行を、健診対象者台帳へ台帳_年度を付けて写す。
        /// 呼び出し側のトランザクションの接続で実行する。
        /// </summary>
        /// <returns>写した件数</returns>
        internal int doInsertWhereGroup(string gnSrc, string gnDst, int 年度)
        {
            // The destination list is 台帳_年度 followed by 台帳の列, and the select lists 年度 followed by
            // the same columns, so the two stay aligned position by position.
            string s_SQL = @"
            insert into {table_dst}
            (
                [台帳_年度], {columns}
            )
            select
                {年度}, {src_columns}
            from
                {table_src} src
            {where}
            ";
            s_SQL = s_SQL.Replace("{table_dst}", mmTableList[gnDst]);
            s_SQL = s_SQL.Replace("{table_src}", mmTableList[gnSrc]);
            s_SQL = s_SQL.Replace("{columns}", 台帳の列);
            // Puts the src alias in front of each column, so [年度] becomes src.[年度] and the select
            // reads from the aliased source table.
            s_SQL = s_SQL.Replace("{src_columns}", 台帳の列.Replace("[", "src.["));
            // 年度 is written in as an integer literal, so every copied row gets the same 台帳_年度
            // value.
            s_SQL = s_SQL.Replace("{年度}", 年度.ToString());
            s_SQL = s_SQL.Replace("{where}", Affect.Build_SQLWhereClause(SQLWhereList, "where"));

            return kdb保険者一覧.doSqlExec(s_SQL, this.Singleton_SqlConn);
        }
        #endregion

        /// <summary>
        /// Hands formatting to StaticException, so messages here match those of the shared helper.
        /// </summary>
        internal string BuilderExceptionMessage(System.Exception ex)
        {
            return StaticException.BuilderExceptionMessage(ex);
        }
    }
}
