/*
 * Builds and fills a SQL Server table, one per insurer and group, that pairs each row of an
 * aggregated KDB table with at most one first-checkup row from a health-checkup table. Every
 * public method first calls doInit, which writes the table names into shared static fields and a
 * dictionary that later steps read. doSQLDataInsert_突合結果 drops and recreates the result table with
 * its primary key, foreign key and unique index. It then runs a single INSERT ... SELECT inside a
 * new transaction. Matching is decided in SQL: candidates are counted with and without the kana
 * name, and checkup values are copied only when exactly one candidate remains.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace kdbPlg疾病管理
{
    /// <summary>
    /// All members are static, so the names held here are whatever the latest doInit call wrote;
    /// each public method calls doInit itself before reading them.
    /// </summary>
    public class kdb突合結果
    {
        //一時的な文字列変数の入れ物
        static string Prefix = string.Empty;
        /// <summary>
        /// Set by doInit to the aggregated-table suffix; it is also the dictionary key for that
        /// table's full name.
        /// </summary>
        static string 集約_kdb = string.Empty;
        /// <summary>
        /// Set by doInit to the checkup-table suffix; it is also the dictionary key for that
        /// table's full name.
        /// </summary>
        static string 健診_mm = string.Empty;
        /// <summary>
        /// Bare result-table name, without database, schema or brackets; used for the existence
        /// check and as the suffix of the constraint and index names.
        /// </summary>
        static string PrefixTableName = string.Empty;
        /// <summary>
        /// Group number cut or padded by doInit to exactly three characters.
        /// </summary>
        static string ゼロ埋め団体番号 = string.Empty;

        /// <summary>
        /// テーブル名の辞書。
        /// キーはテーブルの種類（突合結果など）
        /// </summary>
        static Dictionary<string, string> mmTableList =
            new Dictionary<string, string>();

        /// <summary>
        /// テーブルの初期化を行う。
        /// </summary>
        /// <param name="保険者番号"></param>
        /// <param name="団体番号">数値の直前に０をつける。数値が３桁になるよう。</param>
        static void doInit(string 保険者番号, string 団体番号)
        {
            // Prefixing three zeros and keeping the last three characters gives a fixed width. "7"
            // becomes "0007" then "007", and "12" becomes "012". "1234" becomes "0001234" then
            // "234", so longer numbers lose their leading digits. A null group number yields
            // "000".
            ゼロ埋め団体番号 = "000" + 団体番号;
            ゼロ埋め団体番号 = ゼロ埋め団体番号.Substring(ゼロ埋め団体番号.Length - 3, 3);
            // Inside a bracketed identifier a closing bracket must be doubled, so these escaped
            // copies are what goes between [ and ] in the three-part names; a null insurer number
            // becomes empty.
            string 保険者番号_sql = (保険者番号 ?? string.Empty).Replace("]", "]]");
            string 団体番号_sql = ゼロ埋め団体番号.Replace("]", "]]");
            // Prefix is both the last part of the result table name and its key in mmTableList.
            Prefix = "突合結果";
            // Gives [multimarker].[dbo].[kdb_<insurer>_d<group>_突合結果], the table the insert writes
            // to.
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}]",
                "multimarker",
                "dbo",
                "kdb",
                保険者番号_sql,
                "d" + 団体番号_sql,
                Prefix
                );
            集約_kdb = "xxx_ReportsAggregated_A";
            // The aggregated table is named per insurer only, with no group number:
            // [multimarker].[dbo].[kdb_<insurer>_xxx_ReportsAggregated_A].
            mmTableList[集約_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]",
                "multimarker",
                "dbo",
                "kdb",
                保険者番号_sql,
                集約_kdb
                );
            健診_mm = "健診データ";
            // The checkup table is named per group only:
            // [multimarker].[dbo].[mm40_d<group>_健診データ].
            mmTableList[健診_mm] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]",
                "multimarker",
                "dbo",
                "mm40",
                "d" + 団体番号_sql,
                健診_mm
                );

            string s = string.Empty;
            // Built from the unescaped numbers and then stripped of every bracket, giving the
            // plain name passed to ExistTable and appended to PK_Clus_, FK_Clus_ and UI_Clus_; for
            // insurer "123" and group "7" it is kdb_123_d007_突合結果.
            s = string.Format("[{0}_{1}_{2}_{3}]",
                "kdb",
                保険者番号,
                "d" + ゼロ埋め団体番号,
                Prefix
                ).Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = s;
        }

        #region データベース（テーブル作成、削除）
        //----------------------------------------------------------------------------------------
        //データベース（テーブル作成、削除）
        //----------------------------------------------------------------------------------------
        protected static string CreateTable =
            @"
            --TableName
            --kdb_保険者番号_d団体番号_突合結果

            CREATE TABLE {table}(
            --KDB側のカラム
	            [KDB_サロゲートキー] [int] NOT NULL,
	            [KDB_年度] [int] NOT NULL,
                [KDB_被保険者証記号] [nvarchar](40) NOT NULL,
                [KDB_被保険者証番号] [nvarchar](40) NOT NULL,
                [KDB_性別] [int] NOT NULL,
                [KDB_生年月日] [datetime] NOT NULL,
                [KDB_氏名カナ] [nvarchar](80) NOT NULL,
            --MM側のカラム
                [MM_健診データ番号] [int] NULL,
                [MM_年度] [int] NULL,
                [MM_被保険者証記号] [varchar](40) NULL,
                [MM_被保険者証番号] [varchar](40) NULL,
                [MM_性別] [int] NULL,
                [MM_生年月日] [datetime] NULL,
                [MM_氏名カナ] [nvarchar](100) NULL,
            --備考
                [備考] [nvarchar](80) NULL
            ) ON [PRIMARY]
            ";

        /// <summary>
        /// {table} is replaced with the full three-part name from mmTableList.
        /// </summary>
        protected static string DropTable =
            @"
            DROP TABLE {table}
            ";

        /// <summary>
        /// Clustered primary key on the surrogate key, so each aggregated row can appear at most
        /// once in the result; {pkname} becomes "PK_Clus_" plus the bare table name.
        /// </summary>
        protected static string PK_Clus_kdb =
            @"
            ALTER TABLE {table} ADD CONSTRAINT [{pkname}] PRIMARY KEY CLUSTERED
            (
	            [KDB_サロゲートキー] ASC
            )WITH
            (
	            PAD_INDEX = OFF,
	            STATISTICS_NORECOMPUTE = OFF,
	            SORT_IN_TEMPDB = OFF,
	            IGNORE_DUP_KEY = OFF,
	            ONLINE = OFF,
	            ALLOW_ROW_LOCKS = ON,
	            ALLOW_PAGE_LOCKS = ON
            ) ON [PRIMARY]
            ";

        /// <summary>
        /// Ties each result row to the aggregated row with the same number, birth date, sex, kana
        /// and year key; the symbol column is not part of this key. SQL Server accepts the
        /// constraint only when those five referenced columns carry a primary key or unique
        /// constraint. ON DELETE CASCADE removes result rows when their aggregated row is deleted.
        /// </summary>
        protected static string FK_Clus_kdb =
            @"
            ALTER TABLE {table_totsugo} ADD CONSTRAINT [{fkname}] FOREIGN KEY
            (
	            [KDB_被保険者証番号],
	            [KDB_生年月日],
	            [KDB_性別],
	            [KDB_氏名カナ],
	            [KDB_年度]
            )REFERENCES {table_shuyaku}
            (
	            [xxx_被保険者証番号],
	            [xxx_生年月日],
	            [xxx_性別],
	            [xxx_氏名カナ],
	            [xxx_年度一意識別キー]
            ) ON DELETE CASCADE
            ";

        /// <summary>
        /// Unique index over the surrogate key and the checkup number; {uiname} becomes "UI_Clus_"
        /// plus the bare table name.
        /// </summary>
        protected static string UI_Clus_kdb =
            @"
            CREATE UNIQUE INDEX [{uiname}]
                ON {table}([KDB_サロゲートキー], [MM_健診データ番号])
            ";

        /// <summary>
        /// SQLのテーブルを生成する
        /// </summary>
        public static void doSQLTableCreate_突合結果(string 保険者番号, string 団体番号)
        {
            // Sets the names that the replacements below read from mmTableList.
            doInit(保険者番号, 団体番号);

            string s = string.Empty;
            // Creation runs only when the table is absent, so an existing table keeps its rows and
            // constraints unchanged.
            if (!mm50simple.mm40Database.ExistTable(PrefixTableName))
            {
                //テーブル生成
                s = CreateTable.Replace("{table}", mmTableList[Prefix]);
                // The table must exist before the constraint and index statements that follow,
                // which is why it is created first.
                mm50simple.mm40Database.doSqlExec(s);

                //主キー制約
                s = PK_Clus_kdb.Replace("{table}", mmTableList[Prefix])
                              .Replace("{pkname}", "PK_Clus_" + PrefixTableName);
                mm50simple.mm40Database.doSqlExec(s);

                //外部キー制約
                s = FK_Clus_kdb.Replace("{table_totsugo}", mmTableList[Prefix])
                              .Replace("{table_shuyaku}", mmTableList[集約_kdb])
                              .Replace("{fkname}", "FK_Clus_" + PrefixTableName);
                // Needs the aggregated table named in mmTableList[集約_kdb] to exist already, with a
                // key on the referenced columns.
                mm50simple.mm40Database.doSqlExec(s);

                //一意インデックス
                s = UI_Clus_kdb.Replace("{table}", mmTableList[Prefix])
                              .Replace("{uiname}", "UI_Clus_" + PrefixTableName);
                mm50simple.mm40Database.doSqlExec(s);
            }
        }

        /// <summary>
        /// SQLのテーブルを削除する
        /// </summary>
        public static void doSQLTableDrop_突合結果(string 保険者番号, string 団体番号)
        {
            doInit(保険者番号, 団体番号);

            string s = string.Empty;
            // Drops only when the table is present, so calling this for a group with no result
            // table does nothing.
            if (mm50simple.mm40Database.ExistTable(PrefixTableName))
            {
                s = DropTable.Replace("{table}", mmTableList[Prefix]);
                mm50simple.mm40Database.doSqlExec(s);
            }
        }
        #endregion

        /// <summary>
        /// 突合結果テーブルにデータを挿入
        /// </summary>
        public static void doSQLDataInsert_突合結果(string 保険者番号, string 団体番号)
        {
            //一旦削除＆テーブル再作成
            doSQLTableDrop_突合結果(保険者番号, 団体番号);
            // Dropping and then creating gives an empty table with fresh constraints before the
            // insert. These two steps run before the transaction below, so a failed insert still
            // leaves the new empty table in place.
            doSQLTableCreate_突合結果(保険者番号, 団体番号);

            //実行
            try
            {
                using (SqlConnection sqlCnn = mm50simple.mm40Database.zzzSqlConnection())
                {
                    // RequiresNew starts a separate transaction even if the caller already has
                    // one; TimeSpan.Zero asks System.Transactions for no timeout.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                    {
                        // Opening the connection inside the scope lets it enlist in the scope's
                        // transaction.
                        sqlCnn.Open();

                        string s = string.Empty;
                        string tb突合結果 = string.Empty;
                        string tb健診 = string.Empty;
                        string tb集約kdb = string.Empty;

                        // These are the full three-part names that doInit set during the drop and
                        // create calls above.
                        tb突合結果 = mmTableList[Prefix];
                        tb健診 = mmTableList[健診_mm];
                        tb集約kdb = mmTableList[集約_kdb];

                        // Reads every aggregated row (shuyaku_main) and left-joins three counts.
                        // shuyaku_sub counts aggregated rows sharing symbol, normalized number,
                        // sex, birth date and year key. kenshin_without_kana counts checkup rows
                        // with 健診回数 = 1 on the same keys, and kenshin_with_kana adds the kana
                        // name. A row takes the name-free match when both it and shuyaku_sub count
                        // exactly 1. Otherwise, if either count exceeds 1 and exactly one checkup
                        // row shares the name, it takes that row. Anything else leaves every MM
                        // column NULL.
                        s = @"
                        insert 
                        into {table_totsugo} ( 
                            [KDB_サロゲートキー]
                            , [KDB_年度]
                            , [KDB_被保険者証記号]
                            , [KDB_被保険者証番号]
                            , [KDB_性別]
                            , [KDB_生年月日]
                            , [KDB_氏名カナ]
                            , [MM_健診データ番号]
                            , [MM_年度]
                            , [MM_被保険者証記号]
                            , [MM_被保険者証番号]
                            , [MM_性別]
                            , [MM_生年月日]
                            , [MM_氏名カナ]
                            , [備考]
                        ) 
                        select
                            shuyaku_main.[xxx_サロゲートキー]
                            , shuyaku_main.[xxx_年度一意識別キー]
                            , shuyaku_main.[xxx_被保険者証記号]
                            , shuyaku_main.[xxx_被保険者証番号]
                            , shuyaku_main.[xxx_性別]
                            , shuyaku_main.[xxx_生年月日]
                            , shuyaku_main.[xxx_氏名カナ]
                            , ( 
                                case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.max_kenshin_no 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.max_kenshin_no 
                                else null 
                                end
                            ) 
                            , ( 
                              case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.[年度] 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.[年度] 
                                else null 
                                end
                            ) 
                            , ( 
                              case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.[個人_被保険者証等記号] 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.[個人_被保険者証等記号] 
                                else null 
                                end
                            ) 
                            , ( 
                              case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.max_hihokensha_no 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.max_hihokensha_no 
                                else null 
                                end
                            ) 
                            , ( 
                                case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.[個人_性別] 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.[個人_性別] 
                                else null 
                                end
                            ) 
                            , ( 
                                case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.[個人_生年月日] 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.[個人_生年月日] 
                                else null 
                                end
                            ) 
                            , ( 
                                case 
                                when kenshin_without_kana.cnt = 1 
                                and shuyaku_sub.cnt = 1
                                then kenshin_without_kana.max_kana 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt = 1 
                                then kenshin_with_kana.[個人_名前カナ] 
                                else null 
                                end
                            ) 
                            , ( 
                                case 
                                when ( 
                                    kenshin_without_kana.cnt > 1 
                                    or shuyaku_sub.cnt > 1
                                ) 
                                and kenshin_with_kana.cnt > 1 
                                then '2人以上該当' 
                                else null 
                                end
                            ) 
                        from
                            {table_shuyaku} as shuyaku_main
                        --被保険者証記号・被保険者証番号・性別・生年月日・年度で、何件紐づくか調べるためのサブクエリ
                        --疾病管理一覧集約テーブル
                        left join ( 
                            select
                                [xxx_被保険者証記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([xxx_被保険者証番号], '')))
                                    , 20
                                ) as hihokensha_no
                                , [xxx_性別]
                                , [xxx_生年月日]
                                , [xxx_年度一意識別キー]
                                , count(*) as cnt 
                            from
                                {table_shuyaku} 
                            group by
                                [xxx_被保険者証記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([xxx_被保険者証番号], '')))
                                    , 20
                                ) 
                                , [xxx_性別]
                                , [xxx_生年月日]
                                , [xxx_年度一意識別キー]
                        ) as shuyaku_sub 
                        on shuyaku_main.[xxx_被保険者証記号] = shuyaku_sub.[xxx_被保険者証記号] 
                            and 
                            right ( 
                                '００００００００００００００００００００' + rtrim(ltrim(isnull(shuyaku_main.[xxx_被保険者証番号], '')))
                                , 20
                            ) = shuyaku_sub.hihokensha_no 
                            and shuyaku_main.[xxx_性別] = shuyaku_sub.[xxx_性別] 
                            and shuyaku_main.[xxx_生年月日] = shuyaku_sub.[xxx_生年月日] 
                            and shuyaku_main.[xxx_年度一意識別キー] = shuyaku_sub.[xxx_年度一意識別キー] 
                        --被保険者証記号・被保険者証番号・性別・生年月日・年度で、何件紐づくか調べるためのサブクエリ
                        --健診データテーブル
                        left join ( 
                            select
                                max([健診_健診データ番号]) as max_kenshin_no
                                , max([個人_名前カナ]) as max_kana
                                , max([個人_被保険者証等番号]) as max_hihokensha_no
                                , [個人_被保険者証等記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([個人_被保険者証等番号], '')))
                                    , 20
                                ) as hihokensha_no
                                , [個人_性別]
                                , [個人_生年月日]
                                , [年度]
                                , count(*) as cnt 
                            from
                                {table_kenshin} 
                            where
                                [健診回数] = 1 
                            group by
                                [個人_被保険者証等記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([個人_被保険者証等番号], '')))
                                    , 20
                                ) 
                                , [個人_性別]
                                , [個人_生年月日]
                                , [年度]
                        ) as kenshin_without_kana 
                        on ( 
                                shuyaku_main.[xxx_被保険者証記号] = kenshin_without_kana.[個人_被保険者証等記号] 
                                or ( 
                                    shuyaku_main.[xxx_被保険者証記号] = ''
                                    and kenshin_without_kana.[個人_被保険者証等記号] is null
                                )
                            ) 
                            and 
                            right ( 
                                '００００００００００００００００００００' + rtrim(ltrim(isnull(shuyaku_main.[xxx_被保険者証番号], '')))
                                , 20
                            ) = kenshin_without_kana.hihokensha_no 
                            and shuyaku_main.[xxx_性別] = kenshin_without_kana.[個人_性別] 
                            and shuyaku_main.[xxx_生年月日] = kenshin_without_kana.[個人_生年月日] 
                            and shuyaku_main.[xxx_年度一意識別キー] = kenshin_without_kana.[年度] 
                        --被保険者証記号・被保険者証番号・性別・生年月日・氏名カナ・年度で、何件紐づくか調べるためのサブクエリ
                        left join ( 
                            select
                                max([健診_健診データ番号]) as max_kenshin_no
                                , max([個人_被保険者証等番号]) as max_hihokensha_no
                                , [個人_被保険者証等記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([個人_被保険者証等番号], '')))
                                    , 20
                                ) as hihokensha_no
                                , [個人_性別]
                                , [個人_生年月日]
                                , [個人_名前カナ]
                                , [年度]
                                , count(*) as cnt 
                            from
                                {table_kenshin}  
                            where
                                [健診回数] = 1 
                            group by
                                [個人_被保険者証等記号]
                                , 
                                right ( 
                                    '００００００００００００００００００００' + rtrim(ltrim(isnull([個人_被保険者証等番号], '')))
                                    , 20
                                ) 
                                , [個人_性別]
                                , [個人_生年月日]
                                , [個人_名前カナ]
                                , [年度]
                        ) as kenshin_with_kana 
                        on ( 
                                shuyaku_main.[xxx_被保険者証記号] = kenshin_with_kana.[個人_被保険者証等記号] 
                                or ( 
                                    shuyaku_main.[xxx_被保険者証記号] = ''
                                    and kenshin_with_kana.[個人_被保険者証等記号] is null
                                )
                            ) 
                            and 
                            right ( 
                                '００００００００００００００００００００' + rtrim(ltrim(isnull(shuyaku_main.[xxx_被保険者証番号], '')))
                                , 20
                            ) = kenshin_with_kana.hihokensha_no 
                            and shuyaku_main.[xxx_性別] = kenshin_with_kana.[個人_性別] 
                            and shuyaku_main.[xxx_生年月日] = kenshin_with_kana.[個人_生年月日] 
                            and shuyaku_main.[xxx_年度一意識別キー] = kenshin_with_kana.[年度] 
                            and ( 
                                shuyaku_main.[xxx_氏名カナ] = kenshin_with_kana.[個人_名前カナ] 
                                or ( 
                                    shuyaku_main.[xxx_氏名カナ] = ''
                                    and kenshin_with_kana.[個人_名前カナ] is null
                                )
                            ) 
                        ";
                        // Every number comparison trims the number (NULL becomes empty), pads it
                        // on the left with twenty full-width zeros and keeps the rightmost 20
                        // characters. ' 123 ' becomes seventeen full-width zeros followed by 123,
                        // and a value longer than 20 keeps only its last 20 characters. An empty
                        // symbol or kana in the aggregated table matches a NULL in the checkup
                        // table.
                        s = s.Replace("{table_totsugo}", tb突合結果);
                        s = s.Replace("{table_shuyaku}", tb集約kdb);
                        // Example: two aggregated rows share symbol, number, sex, birth date and
                        // year, and two first-checkup rows share those keys. shuyaku_sub.cnt and
                        // kenshin_without_kana.cnt are then 2, so each aggregated row takes the
                        // checkup whose kana equals its own if kenshin_with_kana.cnt is 1. If two
                        // checkup rows also share that kana, the MM columns stay NULL and 備考 is
                        // '2人以上該当'. A join with no match gives a NULL count, which never satisfies
                        // these comparisons.
                        s = s.Replace("{table_kenshin}", tb健診);

                        SqlCommand cmd = new SqlCommand(s, sqlCnn);
                        // Runs the whole INSERT ... SELECT as one statement; the primary key
                        // rejects the entire statement if any surrogate key would be inserted
                        // twice.
                        cmd.ExecuteNonQuery();
                        // Marks the transaction for commit, which happens when the scope is
                        // disposed at the end of this block; without this call the insert is
                        // rolled back.
                        scope.Complete();
                    }
                    sqlCnn.Close();   // Mono: 接続はトランザクションの確定の後で閉じる（確定前に閉じると確定後にロールバックを呼んで例外）
                }
            }
            catch (Exception)
            {
                // Rethrows the same exception with its original stack trace, so the caller sees
                // any failure from the drop, create or insert unchanged.
                throw;
            }
        }
    }
}
