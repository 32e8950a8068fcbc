/*
 * Builds and runs the SQL for a report of medical-visit and health-check status over one insurer's
 * ledger table. doInit copies the group, year and insurer number from the owning mmPlugin. It
 * derives bracketed table names from that number and fills two lists of condition fragments. The
 * query methods take those table names and put a year label or year number, plus the shared
 * SQLWhereList conditions, into template text. They return the result as a DataTable, so doInit
 * must run before any of them. doAnalysis_SQLWhereList also leaves the joined conditions, without
 * the keyword, in SQLWhereUnify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace kdbPlg受診状況
{
    //----------------------------------------------------------
    //ロジック部分
    //----------------------------------------------------------
    internal class kdbEngStatistics
    {
        #region プラグインの基本情報

        #region 変数
        //mmインターフェース
        internal mmPlugin mmActivePlugin = null;
        //mmインターフェースを通じて渡された情報
        internal int mmStatus = 0;
        /// <summary>
        /// These fields, down to the insurer name, are copied from mmActivePlugin in doInit and
        /// keep their defaults until then.
        /// </summary>
        private mm50simple.mm団体 mmActive団体 = null;
        private DateTime mm健診年度 = new DateTime();
        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;
        //プラグイン内部情報
        internal Dictionary<string, string> kdbTableList = new Dictionary<string, string>();
        /// <summary>
        /// Maps a table key (a ledger name, "ReportsAggregated" or "健診データ") to a full
        /// [database].[schema].[table] name. Every query method reads from it, so a key that doInit
        /// did not add throws KeyNotFoundException.
        /// </summary>
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        /// <summary>
        /// Each entry is ANDed into the where clause of both doSelectFreeGroup queries. In the
        /// first query only the ledger, aliased d, is in scope.
        /// </summary>
        internal List<string> SQLWhereList = new List<string>();
        /// <summary>
        /// Set by doAnalysis_SQLWhereList to the same conditions joined with "and", but with no
        /// leading where.
        /// </summary>
        internal string SQLWhereUnify = string.Empty;
        //
        internal string Prefix = string.Empty;                      //SQLヘルパーで利用するテーブル名プレフィクス
        internal string TargetDataBase = string.Empty;              //SQLヘルパーが構築して実行するSQL文で利用するデータベースの名前
        internal string TargetSchema = string.Empty;                //SQLヘルパーが構築して実行するSQL文で利用するスキーマの名前
        internal string TargetTablePrefix = string.Empty;           //SQLヘルパーが構築して実行するSQL文で利用するテーブルの名前プレフィクス
        internal System.Data.SqlClient.SqlConnection Singleton_SqlConn = null;
        //集計プロセスの状態
        internal List<string> MsgProcList = new List<string>();     //メッセージリスト
        internal List<string> MsgSpeErrList = new List<string>();   //エラーメッセージリスト
        //外部情報
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();
        #endregion

        #region tableEnum（テーブル列挙型）
        #region 定数（テーブルの列挙）
        /// <summary>
        /// Set in doInit; each value is both the last part of a ledger table name and its key in
        /// mmTableList.
        /// </summary>
        internal string 台帳_kdb = string.Empty;
        internal string 台帳_mm = string.Empty;
        #endregion
        #endregion
        #endregion

        #region 受診状況の条件クラス
        /// <summary>
        /// Condition sets for the medical-visit (y) and health-check (x) axes. doInit builds their
        /// mm条件一覧 lists, and getSql医療受診状況 and getSql健診受診状況 read them by index.
        /// </summary>
        internal Norrevo.Multimarker.Utils.mm50filter.mm分類条件 dgvy医療受診状況 = new Norrevo.Multimarker.Utils.mm50filter.mm分類条件();
        internal Norrevo.Multimarker.Utils.mm50filter.mm分類条件 dgvx健診受診状況 = new Norrevo.Multimarker.Utils.mm50filter.mm分類条件();
        #endregion

        #region 初期化（doInit）
        #region 初期化済か判定変数
        private bool Finish_doInit = false;
        #endregion

        #region 「年度」⇒「文字」辞書（動的SQLのプラグインでのみ使用）
        /// <summary>
        /// Turns a year offset into the prefix of the per-year ledger columns, e.g. -2 becomes
        /// "２年前", so a column reads d.[２年前（健診）]. Only offsets 0 to -4 exist; any other index throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> di年度名称 = new Dictionary<int, string>
        {
            {0, "当該年"},      //単年度集計の場合は"当該年"で固定
            {-1, "１年前"},
            {-2, "２年前"},
            {-3, "３年前"},
            {-4, "４年前"},
        };
        #endregion

        //初期化ルーチン
        internal void doInit()
        {
            //mmインターフェースを通じて情報を貰う、
            mmStatus = this.mmActivePlugin.Status;
            // These values are the ones mmPlugin.doShow stored, so mmActivePlugin must be set and
            // doShow must have run first; otherwise they are still null or empty.
            mmActive団体 = this.mmActivePlugin.xActive団体;                //団体
            mm健診年度 = this.mmActivePlugin.x健診年度;                   //健診年度
            kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;    //保険者番号
            kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;        //保険者名

            //プラグイン独自の初期化ルーチン
            #region テーブルパスの構築
            Prefix = "健診と医療の受診状況";
            台帳_kdb = "被保険者管理台帳";
            台帳_mm = "健診対象者台帳";

            string s_Where = string.Empty;
            string s_SQL = string.Empty;
            System.Data.DataTable dt = null;

            // Example: insurer number 123456 gives [kdb].[dbo].[kdb_123456_被保険者管理台帳].
            kdbTableList[台帳_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "kdb", "dbo", "kdb", this.kdbActive保険者番号, 台帳_kdb);
            // The same table name in the multimarker database. The query methods use this entry,
            // not the kdbTableList one, as the ledger.
            mmTableList[台帳_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 台帳_kdb);

            // Derives the target ledger name from the group's shared view name by swapping _共通_v
            // for _健診対象者台帳 and the mm40_ prefix for mm50_.
            s_SQL = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診対象者台帳").Replace("mm40_", "mm50_");
            s_SQL = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", s_SQL);
            mmTableList[台帳_mm] = s_SQL;

            //XXX集計データの結びつけ
            string vBMIstr = "A";   //動的SQLのプラグイン用に引数を設定
            string xxx = "xxx";
            string tablexxx = "ReportsAggregated";
            // Yields [multimarker].[dbo].[kdb_<insurer number>_xxx_ReportsAggregated_A].
            // doSelectFreeGroup_dgvExtractor reads it under the key "ReportsAggregated".
            mmTableList[tablexxx] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, xxx, tablexxx, vBMIstr);

            //MM共通_v
            s_SQL = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
            s_SQL = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", s_SQL);
            // This is the source of the [mm共通_v] CTE in doSelectFreeGroup_dgvExtractor.
            mmTableList["健診データ"] = s_SQL;
            #endregion

            //コンボボックス用のリストの初期化
            #region 初期化
            #region 医療受診状況
            this.dgvy医療受診状況.Title = "dgvy医療受診状況";
            // Order matters, because getSql医療受診状況 picks an entry by index: 0 is any non-null
            // value, 1 is '●', 2 is '○' and 3 is null or empty.
            this.dgvy医療受診状況.mm条件一覧 = new List<Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件>();
            this.dgvy医療受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "d.[当該年（医療受診）] is not null") });
            this.dgvy医療受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "d.[当該年（医療受診）] = '●'") });
            this.dgvy医療受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "d.[当該年（医療受診）] = '○'") });
            this.dgvy医療受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "((d.[当該年（医療受診）] is null) or (d.[当該年（医療受診）] = ''))") });
            #endregion

            #region 健診受診状況
            this.dgvx健診受診状況.Title = "dgvx健診受診状況";
            // Index 0 matches '○' or '●' and index 1 matches null or empty; any other stored value
            // falls in neither.
            this.dgvx健診受診状況.mm条件一覧 = new List<Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件>();
            this.dgvx健診受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "((d.[当該年（健診）] = '○') or (d.[当該年（健診）] = '●'))") });
            this.dgvx健診受診状況.mm条件一覧.Add(new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 { Sql = string.Format("{0}", "((d.[当該年（健診）] is null) or (d.[当該年（健診）] = ''))") });
            #endregion
            #endregion
        }

        #region sql条件取得（８つ）
        /// <summary>
        /// Returns condition n of the medical-visit list with its year prefix replaced, e.g. n = 1
        /// and yyIndex = -2 give d.[２年前（医療受診）] = '●'. n must be 0 to 3, yyIndex 0 to -4, and doInit
        /// must have filled the list.
        /// </summary>
        internal string getSql医療受診状況(int n, int yyIndex)
        {
            // The dynamic cast resolves the Sql property at run time.
            string s_Where = ((dynamic)this.dgvy医療受診状況.mm条件一覧[n]).Sql.Replace("当該年", di年度名称[yyIndex]);
            return s_Where;
        }

        /// <summary>
        /// Works like the medical-visit version over the two health-check conditions, so n must be
        /// 0 or 1. For example, n = 0 and yyIndex = -1 give ((d.[１年前（健診）] = '○') or (d.[１年前（健診）] =
        /// '●')).
        /// </summary>
        internal string getSql健診受診状況(int n, int yyIndex)
        {
            string s_Where = ((dynamic)this.dgvx健診受診状況.mm条件一覧[n]).Sql.Replace("当該年", di年度名称[yyIndex]);
            return s_Where;
        }
        #endregion
        #endregion

        //本システムの機能を実行
        internal void doExec()
        {
        }

        #region where文を結合してリストに入れる作業
        /// <summary>2nd.File転送後の仮設データベース利用時の条件分析</summary>
        private string doAnalysis_SQLWhereList()
        {
            string s_Where = string.Empty;

            // With no conditions both results stay empty and the queries run unfiltered.
            if (SQLWhereList.Count > 0)
            {
                string temp = string.Empty;
                for (int i = 0; i < SQLWhereList.Count; i++)
                {
                    temp = string.Empty;
                    // The first condition opens the clause and the rest are chained with and, e.g.
                    // ["a = 1", "b = 2"] becomes " where a = 1 and b = 2".
                    if (i == 0)
                    {
                        temp = string.Format("where {0}", SQLWhereList[i]);
                    }
                    else
                    {
                        temp = string.Format("and {0}", SQLWhereList[i]);
                    }

                    // Each piece is appended after a space, which is why the result starts with
                    // one.
                    s_Where = string.Format("{0} {1}", s_Where, temp);
                }
            }

            SQLWhereUnify = s_Where;
            // Removing the keyword and trimming turns the example into "a = 1 and b = 2".
            SQLWhereUnify = SQLWhereUnify.Replace("where", string.Empty);
            SQLWhereUnify = SQLWhereUnify.Trim();

            // Callers get the version with the keyword, ready to replace a {where} placeholder.
            return s_Where;
        }
        #endregion

        #region データ取得（groupクエリー、whereクエリー）
        /// <summary>
        /// 自由集計で利用する概要データ（医療受診状況 x 健診受診状況）を取得
        /// </summary>
        /// <param name="yyIndex"></param>
        /// <returns></returns>
        internal DataTable doSelectFreeGroup_dgvy医療受診状況x健診受診状況(int yyIndex)
        {
            string s_Where = string.Empty;
            string s_SQL = string.Empty;
            DataTable dt = null;

            string t_KDB台帳 = string.Empty;

            // The result is a fixed four-row table: groups 1 (medical visit), 2 and 3 (the '●' and
            // '○' split of those visits) and 9 (no visit). Each row holds counts of people with
            // and without a health check in the chosen year.
            t_KDB台帳 = mmTableList[台帳_kdb];

            //SQL（医療受診状況）
            s_SQL = ""
            + "\r\n"
            + "            with\r\n"
            + "            group_category as\r\n"
            + "            (\r\n"
            + "\t            select 1 as [group_id], '医療受診' as [group_name]\r\n"
            + "\t            union all\r\n"
            + "\t            select 2 as [group_id], '　　(内訳)生活習慣病' as [group_name]\r\n"
            + "\t            union all\r\n"
            + "\t            select 3 as [group_id], '　　(内訳)その他' as [group_name]\r\n"
            + "\t            union all\r\n"
            + "\t            select 9 as [group_id], '医療未受診' as [group_name]\r\n"
            + "            ),\r\n"
            + "            --医療機関受診未受診_全体\r\n"
            + "            group_data as\r\n"
            + "            (\r\n"
            + "\t            select\r\n"
            + "\t\t            case \r\n"
            + "\t\t\t            when ((d.[{YearName}（医療受診）] is null) or (d.[{YearName}（医療受診）] = '')) then 9\r\n"
            + "\t\t\t            else 1\r\n"
            + "\t\t            end as [group_id],\r\n"
            + "\t\t            count(case when ((d.[{YearName}（健診）] = '○') or (d.[{YearName}（健診）] = '●')) then 1 else null end) as [健診受診],\r\n"
            + "\t\t            count(case when ((d.[{YearName}（健診）] is null) or (d.[{YearName}（健診）] = '')) then 1 else null end) as [健診未受診]\r\n"
            + "\t            from\r\n"
            + "\t\t            {table} d\r\n"
            + "\t            {where}\r\n"
            + "\t            group by\r\n"
            + "\t\t            case \r\n"
            + "\t\t\t            when ((d.[{YearName}（医療受診）] is null) or (d.[{YearName}（医療受診）] = '')) then 9\r\n"
            + "\t\t\t            else 1\r\n"
            + "\t\t            end\r\n"
            + "            ),\r\n"
            + "            --医療機関受診未受診_内訳\r\n"
            + "            group_data_breakdown as\r\n"
            + "            (\r\n"
            + "\t            select\r\n"
            + "\t\t            case\r\n"
            + "\t\t\t            when d.[{YearName}（医療受診）] = '●' then 2\r\n"
            + "\t\t\t            when d.[{YearName}（医療受診）] = '○' then 3\r\n"
            + "\t\t\t            else 9\r\n"
            + "\t\t            end as [group_id],\r\n"
            + "\t\t            count(case when ((d.[{YearName}（健診）] = '○') or (d.[{YearName}（健診）] = '●')) then 1 else null end) as [健診受診],\r\n"
            + "\t\t            count(case when ((d.[{YearName}（健診）] is null) or (d.[{YearName}（健診）] = '')) then 1 else null end) as [健診未受診]\r\n"
            + "\t            from\r\n"
            + "\t\t            {table} d\r\n"
            + "\t            {where}\r\n"
            + "\t            group by\r\n"
            + "\t\t            case\r\n"
            + "\t\t\t            when d.[{YearName}（医療受診）] = '●' then 2\r\n"
            + "\t\t\t            when d.[{YearName}（医療受診）] = '○' then 3\r\n"
            + "\t\t\t            else 9\r\n"
            + "\t\t            end\r\n"
            + "\t            having\r\n"
            + "\t\t            count(case when ((d.[{YearName}（医療受診）] = '○') or (d.[{YearName}（医療受診）] = '●')) then 1 else null end) > 0\r\n"
            + "            )\r\n"
            + "\r\n"
            + "            select\r\n"
            + "\t            gc.[group_id] as [SYS_G0],\r\n"
            + "\t            gc.[group_name] as [group_name],\r\n"
            + "\t            nullif(gd.[健診受診],0) as [健診受診],\r\n"
            + "\t            nullif(gd.[健診未受診],0) as [健診未受診]\r\n"
            + "            from\r\n"
            + "\t            group_category gc\r\n"
            + "            left join\r\n"
            + "\t            (\r\n"
            + "\t\t            select * from group_data\r\n"
            + "\t\t            union all\r\n"
            + "\t\t            select * from group_data_breakdown\r\n"
            + "\t            ) gd\r\n"
            + "            on\r\n"
            + "\t            gc.group_id = gd.group_id\r\n"
            + "            order by\r\n"
            + "\t            gc.group_id\r\n"
            + "            ";
            // group_data puts each row in group 1 or 9, and group_data_breakdown puts it in 2, 3
            // or 9. Its having clause drops that 9 group, so each group_id appears once. The left
            // join keeps all four category rows, and nullif shows a zero count as null. Example:
            // yyIndex 0 reads the 当該年 columns.
            s_SQL = s_SQL.Replace("{table}", t_KDB台帳).Replace("{YearName}", di年度名称[yyIndex]);

            //SQL抽出条件
            s_Where = this.doAnalysis_SQLWhereList();
            // Both CTEs contain {where}, so the same conditions filter the overall and the
            // breakdown counts; the call also refreshes SQLWhereUnify.
            s_SQL = s_SQL.Replace("{where}", s_Where);

            //最終的な結果はこれ
            dt = mm50simple.mm40Database.doSqlQuery(s_SQL);

            return dt;
        }

        /// <summary>
        /// 自由集計で利用するＸＺＹデータの取得
        /// </summary>
        /// <returns></returns>
        internal DataTable doSelectFreeGroup_dgvExtractor()
        {
            string s_Where = string.Empty;
            string s_SQL = string.Empty;
            DataTable dt = null;

            string t_KDB台帳 = string.Empty;

            // Lists ledger rows with their per-year status columns, plus the health-check data
            // number and KDB data number found for the chosen year.
            t_KDB台帳 = mmTableList[台帳_kdb];

            //クエリー（出力カラムの絞りこみ、データ相乗、参照列挙の拡張）
            s_SQL = ""
            + "\r\n"
            + "            with\r\n"
            + "            [mm共通_v] as\r\n"
            + "            (\r\n"
            + "\t            select\r\n"
            + "\t\t            [mm共通_v].[個人_被保険者証等番号],\r\n"
            + "\t\t            [mm共通_v].[個人_生年月日],\r\n"
            + "\t\t            [mm共通_v].[個人_性別],\r\n"
            + "\t\t            [mm共通_v].[個人_名前カナ],\r\n"
            + "\r\n"
            + "\t\t            max([mm共通_v].[年度]) as [ＭＭ年度],\r\n"
            + "\r\n"
            + "\t\t            --case when (sum(case when [mm共通_v].[健診_健診データ番号] is not null then 1 else 0 end) > 0) then '○' else null end as [採用_健診データ],\r\n"
            + "\t\t            min(case when [mm共通_v].[健診回数] = 1 then [mm共通_v].[健診_健診データ番号] else null end) as [採用_健診データ番号]\r\n"
            + "\t            from\r\n"
            + "\t\t            {table_健診データ} as [mm共通_v]\r\n"
            + "\t            where\r\n"
            + "\t\t            [mm共通_v].[年度] = {年度}\r\n"
            + "\t            group by\r\n"
            + "\t\t            [mm共通_v].[個人_被保険者証等番号],\r\n"
            + "\t\t            [mm共通_v].[個人_生年月日],\r\n"
            + "\t\t            [mm共通_v].[個人_性別],\r\n"
            + "\t\t            [mm共通_v].[個人_名前カナ]\r\n"
            + "            ),\r\n"
            + "\r\n"
            + "            [xxx] as\r\n"
            + "            (\r\n"
            + "\t            select\r\n"
            + "\t\t            [xxx].[xxx_被保険者証番号],\r\n"
            + "\t\t            [xxx].[xxx_生年月日],\r\n"
            + "\t\t            [xxx].[xxx_性別],\r\n"
            + "\t\t            [xxx].[xxx_氏名カナ],\r\n"
            + "\r\n"
            + "\t\t            [xxx_年度一意識別キー] as [ＫＤＢ年度],\r\n"
            + "\r\n"
            + "\t\t            [xxx_サロゲートキー] as [採用_ＫＤＢデータ番号]\r\n"
            + "\t            from\r\n"
            + "\t\t            {table_RA} as [xxx]\r\n"
            + "\t            where\r\n"
            + "\t\t            [xxx].[xxx_年度一意識別キー] = {年度}\r\n"
            + "            )\r\n"
            + "\r\n"
            + "            select\r\n"
            + "\t            d.[年度],\r\n"
            + "\t            d.[地区名],\r\n"
            + "\t            d.[番号],\r\n"
            + "\t            d.[被保険者証記号],\r\n"
            + "\t            d.[被保険者証番号],\r\n"
            + "\t            d.[介護保険被保険者番号],\r\n"
            + "\t            d.[氏名],\r\n"
            + "\t            d.[氏名カナ],\r\n"
            + "\t            case\r\n"
            + "\t\t            when d.[性別] = 1 then '男'\r\n"
            + "\t\t            when d.[性別] = 2 then '女'\r\n"
            + "\t\t            else '他'\r\n"
            + "\t            end as [性別],\r\n"
            + "\t            d.[年齢],\r\n"
            + "\t            convert(nvarchar, d.[生年月日], 111) as [生年月日],\r\n"
            + "\t            d.[住所],\r\n"
            + "\r\n"
            + "\t            [mm共通_v].[ＭＭ年度] as [SYS_ＭＭ年度],\r\n"
            + "\t            [xxx].[ＫＤＢ年度] as [SYS_ＫＤＢ年度],\r\n"
            + "\r\n"
            + "\t            --[mm共通_v].[採用_健診データ] as [マルチ健診],\r\n"
            + "\t            [mm共通_v].[採用_健診データ番号] as [SYS_健診データ番号],\r\n"
            + "\t            [xxx].[採用_ＫＤＢデータ番号] as [SYS_ＫＤＢデータ番号],\r\n"
            + "\r\n"
            + "\t            d.[４年前（健診）] as [健診 ４年前],\r\n"
            + "\t            d.[３年前（健診）] as [健診 ３年前],\r\n"
            + "\t            d.[２年前（健診）] as [健診 ２年前],\r\n"
            + "\t            d.[１年前（健診）] as [健診 １年前],\r\n"
            + "\t            d.[当該年（健診）] as [健診 当該年],\r\n"
            + "\t            d.[４年前（医療受診）] as [医療受診 ４年前],\r\n"
            + "\t            d.[３年前（医療受診）] as [医療受診 ３年前],\r\n"
            + "\t            d.[２年前（医療受診）] as [医療受診 ２年前],\r\n"
            + "\t            d.[１年前（医療受診）] as [医療受診 １年前],\r\n"
            + "\t            d.[当該年（医療受診）] as [医療受診 当該年],\r\n"
            + "\t            d.[４年前（歯科受診）] as [歯科受診 ４年前],\r\n"
            + "\t            d.[３年前（歯科受診）] as [歯科受診 ３年前],\r\n"
            + "\t            d.[２年前（歯科受診）] as [歯科受診 ２年前],\r\n"
            + "\t            d.[１年前（歯科受診）] as [歯科受診 １年前],\r\n"
            + "\t            d.[当該年（歯科受診）] as [歯科受診 当該年],\r\n"
            + "\t            d.[４年前（介護認定）] as [介護認定 ４年前],\r\n"
            + "\t            d.[３年前（介護認定）] as [介護認定 ３年前],\r\n"
            + "\t            d.[２年前（介護認定）] as [介護認定 ２年前],\r\n"
            + "\t            d.[１年前（介護認定）] as [介護認定 １年前],\r\n"
            + "\t            d.[当該年（介護認定）] as [介護認定 当該年],\r\n"
            + "\t            d.[国保取得年月日],\r\n"
            + "\t            d.[国保喪失年月日],\r\n"
            + "\t            d.[後期取得年月日],\r\n"
            + "\t            d.[後期喪失年月日],\r\n"
            + "\t            d.[介護資格取得年月日],\r\n"
            + "\t            d.[介護資格喪失年月日]\r\n"
            + "            from\r\n"
            + "\t            {table} d\r\n"
            + "            left outer join\r\n"
            + "\t            [mm共通_v]\r\n"
            + "            on\r\n"
            + "            (\r\n"
            + "\t            right('００００００００００００００００００００' + rtrim(ltrim(isnull(d.[被保険者証番号],''))), 20) = \r\n"
            + "\t            right('００００００００００００００００００００' + rtrim(ltrim(isnull([mm共通_v].[個人_被保険者証等番号],''))), 20)\r\n"
            + "\t            and\r\n"
            + "\t            d.[生年月日] = [mm共通_v].[個人_生年月日]\r\n"
            + "\t            and\r\n"
            + "\t            d.[性別] = [mm共通_v].[個人_性別]\r\n"
            + "\t            and\r\n"
            + "\t            replace(replace(d.[氏名カナ],'　',''),' ','') = replace(replace([mm共通_v].[個人_名前カナ],'　',''),' ','')\r\n"
            + "            )\r\n"
            + "            left outer join\r\n"
            + "\t            [xxx]\r\n"
            + "            on\r\n"
            + "            (\r\n"
            + "\t            d.[被保険者証番号] = [xxx].[xxx_被保険者証番号]\r\n"
            + "\t            and\r\n"
            + "\t            d.[生年月日] = [xxx].[xxx_生年月日]\r\n"
            + "\t            and\r\n"
            + "\t            d.[性別] = [xxx].[xxx_性別]\r\n"
            + "\t            and\r\n"
            + "\t            d.[氏名カナ] = [xxx].[xxx_氏名カナ]\r\n"
            + "            )\r\n"
            + "            {where}\r\n"
            + "            order by\r\n"
            + "\t            d.[被保険者証番号]\r\n"
            + "            ";

            // [mm共通_v] groups that year's 健診データ rows per person and keeps the smallest 健診_健診データ番号
            // among rows whose 健診回数 is 1. [xxx] takes that year's ReportsAggregated rows.
            s_SQL = s_SQL.Replace("{table_健診データ}", mmTableList["健診データ"]);
            s_SQL = s_SQL.Replace("{table_RA}", mmTableList["ReportsAggregated"]);

            // OuterObjectList must contain the key "年度". Empty text becomes 0, and text that
            // int.TryParse rejects also leaves 0, e.g. "2023" gives 2023 but "abc" gives 0.
            if (this.OuterObjectList["年度"].ToString() == string.Empty)
            {
                s_SQL = s_SQL.Replace("{年度}", 0.ToString());
            }
            else
            {
                int i年度 = 0;
                int.TryParse(this.OuterObjectList["年度"].ToString(), out i年度);
                s_SQL = s_SQL.Replace("{年度}", i年度.ToString());
            }

            // The mm共通_v join pads card numbers with full-width zeros and keeps the right 20
            // characters, and it strips spaces from kana names, so values with different padding
            // or spacing still match. The xxx join compares the columns as stored.
            s_SQL = s_SQL.Replace("{table}", t_KDB台帳);

            //SQL抽出条件
            s_Where = this.doAnalysis_SQLWhereList();
            // Only the final select gets the where clause, so conditions can use alias d or the
            // CTE names [mm共通_v] and [xxx].
            s_SQL = s_SQL.Replace("{where}", s_Where);

            //最終的な結果はこれ
            dt = mm50simple.mm40Database.doSqlQuery(s_SQL);

            return dt;
        }

        /// <summary>
        /// 縦軸等の条件取得
        /// </summary>
        /// <param name="gn"></param>
        /// <returns></returns>
        internal DataTable doSelectWhereGroup(string gn)
        {
            string s_Where = string.Empty;
            string s_SQL = string.Empty;
            DataTable dt = null;

            string t_KDB台帳 = string.Empty;

            // Returns the group_id and group_name pairs for one axis choice. For any gn other than
            // the four handled here, the result is null.
            t_KDB台帳 = mmTableList[台帳_kdb];

            // 年度 and 地区別 read distinct values from the ledger, while 性別 and 年代別 are fixed lists.
            if (gn == "年度")
            {
                s_SQL = ""
                + "\r\n"
                + "                select\r\n"
                + "                    [年度] as [group_id],\r\n"
                + "                    [年度] as [group_name]\r\n"
                + "                from\r\n"
                + "                    {table}\r\n"
                + "                group by\r\n"
                + "                    [年度]\r\n"
                + "                ";
                s_SQL = s_SQL.Replace("{table}", t_KDB台帳);
                dt = mm50simple.mm40Database.doSqlQuery(s_SQL);
                // Sorting DefaultView and copying it with ToTable gives a new table in that order,
                // here with the newest year first.
                dt.DefaultView.Sort = "group_id desc";
                dt = dt.DefaultView.ToTable();
            }
            else if (gn == "性別")
            {
                s_SQL = ""
                + "\r\n"
                + "                select 1 as [group_id], '男' as [group_name]\r\n"
                + "                union all\r\n"
                + "                select 2 as [group_id], '女' as [group_name]\r\n"
                + "                ";
                s_SQL = s_SQL.Replace("{table}", t_KDB台帳);
                dt = mm50simple.mm40Database.doSqlQuery(s_SQL);
                dt.DefaultView.Sort = "group_id";
                dt = dt.DefaultView.ToTable();
            }
            else if (gn == "年代別")
            {
                s_SQL = ""
                + "\r\n"
                + "                select 1 as [group_id], '40代' as [group_name]\r\n"
                + "                union all\r\n"
                + "                select 2 as [group_id], '50代' as [group_name]\r\n"
                + "                union all\r\n"
                + "                select 3 as [group_id], '60代' as [group_name]\r\n"
                + "                union all\r\n"
                + "                select 4 as [group_id], '70代' as [group_name]\r\n"
                + "                ";
                s_SQL = s_SQL.Replace("{table}", t_KDB台帳);
                dt = mm50simple.mm40Database.doSqlQuery(s_SQL);
                dt.DefaultView.Sort = "group_id";
                dt = dt.DefaultView.ToTable();
            }
            else if (gn == "地区別")
            {
                s_SQL = ""
                + "\r\n"
                + "                select\r\n"
                + "                    [地区名] as [group_id],\r\n"
                + "                    [地区名] as [group_name]\r\n"
                + "                from\r\n"
                + "                    {table}\r\n"
                + "                group by\r\n"
                + "                    [地区名]\r\n"
                + "                ";
                s_SQL = s_SQL.Replace("{table}", t_KDB台帳);
                dt = mm50simple.mm40Database.doSqlQuery(s_SQL);
                // group_id holds the district name itself, so the rows come in name order.
                dt.DefaultView.Sort = "group_id";
                dt = dt.DefaultView.ToTable();
            }

            return dt;
        }
        #endregion

        /// <summary>
        /// Formats type, message, source, stack trace and help link one per line. A null property
        /// adds only its label, and a null ex throws NullReferenceException.
        /// </summary>
        internal string BuilderExceptionMessage(System.Exception ex)
        {
            string message = string.Empty;
            message += "[Type]" + ex.GetType().Name + System.Environment.NewLine;
            message += "[Message]" + ex.Message + System.Environment.NewLine;
            message += "[Source]" + ex.Source + System.Environment.NewLine;
            message += "[StackTrace]" + ex.StackTrace + System.Environment.NewLine;
            message += "[HelpLink]" + ex.HelpLink + System.Environment.NewLine;
            return message;
        }

        #region SQL文（構造に関する定義系エリア）

        internal static string CREATE_TABLE_HOGE = ""
        + "\r\n"
        + "        ";

        //非クラスター化インデックス
        internal static string CREATE_NONCLUSTERED_INDEX_HOGE = ""
        + "\r\n"
        + "        ";
        #endregion

    }
}
