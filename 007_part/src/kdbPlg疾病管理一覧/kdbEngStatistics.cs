/*
 * Builds and queries per-person SQL Server views that combine KDB aggregated records with
 * Multimarker checkup data for one individual, and returns a year-by-year history table for that
 * person. doInit reads the active plugin's context and fills mmTableList with the table and view
 * names that the query and view methods look up, so it must run first. doRebuildView_RA then drops
 * and recreates two views narrowed to the person picked by the plugin's surrogate key, using a
 * matching rule chosen by whether the host is Multimarker or KDB. doSelect_dgvElapsedTbl_C reads
 * both views and builds its year axis from them, and doSelect_lbl個人情報 fetches the person's name,
 * sex, age and birth date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;           //動的DLLファイル読込みのために必要な宣言
using mm50simple;

namespace kdbPlg疾病管理一覧
{
    /// <summary>
    /// State is shared across calls: mmTableList and PrefixTableName are filled by doInit, and
    /// every SQL method takes the person from mmActivePlugin.xSurrogateKey at the time it runs.
    /// </summary>
    class kdbEngStatistics
    {
        //主要なクラスの実体を参照
        internal mmPlugin mmActivePlugin = null;

        #region プロパティ
        //アクティプ共通
        internal int mmStatus = 0;
        /// <summary>
        /// Used to derive the 共通_v and 健診データ names and the 団体番号 in the identity-key lookup, so it
        /// must be non-null by the time doInit dereferences it.
        /// </summary>
        private mm団体 mmActive団体 = null;
        private DateTime mm健診年度 = new DateTime();

        //帳票仕様
        internal string kdbActive保険者番号 = string.Empty;
        internal string kdbActive保険者名 = string.Empty;
        internal string Prefix = string.Empty;
        internal string 帳票No = string.Empty;
        internal string 帳票名 = string.Empty;

        //エラーメッセージ(処理中)
        internal List<string> MsgProcessList = new List<string>();
        //エラーメッセージ(戻りエラー:戻り値がSystem.Windows.Forms.DialogResultの時に使われる)
        //とりあえず返す系
        internal List<string> MsgErrorList = new List<string>();
        //戻り値を自由に設計する系(こちらの方が柔軟性が高い)
        internal List<string> MsgFreedomList = new List<string>();


        //帳票仕様
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();

        //窓口に情報の受け皿を準備する
        internal SqlConnection Singleton_SqlConn = null;
        #endregion

        /// <summary>
        /// Keys after doInit: "ReportsAggregated", "ReportsAggregated_kdb_v",
        /// "ReportsAggregated_mm_v", their "_TNOnly" variants, "共通_v" and "健診データ". Plain keys hold
        /// bracketed, schema-qualified names; "_TNOnly" keys hold the bare object name without
        /// brackets or schema.
        /// </summary>
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();

        //ViewやFunctionのようなSQLObjectは世代が利かない仕組みを採用する為、利用変数を用意
        private string GenerationTableSymbol = string.Empty;

        //接頭語なし、接尾語なし、(世代はあり)のテーブル名
        private string PrefixTableName = string.Empty;

        //配送WHERE文条件
        internal List<string> SQLWhereList = new List<string>();

        //初期化終了フラグ
        private bool Finish_doInit = false;

        internal kdbEngStatistics()
        {
        }

        #region 動作条件

        #region 初期化
        /// <summary>
        /// Must run before any other member that reads mmTableList, or the dictionary lookups throw
        /// KeyNotFoundException; calling it again overwrites the same keys.
        /// </summary>
        internal void doInit()
        {
            #region "アクティブ情報"
            // mmActivePlugin must already be assigned. These values are read once here, so later
            // changes in the plugin are only picked up by calling doInit again.
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;


            //KDB保険者番号/KDB保険者名
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;
            #endregion

            #region 名称仕様
            //接頭語
            Prefix = "ＫＤＢ疾病管理一覧";

            //初期化
            帳票No = string.Empty;
            // 帳票No and 帳票名 are reused as scratch values in each section below, so after doInit
            // they are left holding "xxx" and "ReportsAggregated_mm_v".
            帳票名 = string.Empty;

            //付与記号
            GenerationTableSymbol = "A";

            string sTableStgPrefix = string.Empty;

            #region "ReportsAggregated"
            帳票No = "xxx";
            帳票名 = "ReportsAggregated";
            // Only the base table carries the generation symbol. For an insurer number of 123456
            // this yields [multimarker].[dbo].[kdb_123456_xxx_ReportsAggregated_A].
            mmTableList[帳票名] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, 帳票名, GenerationTableSymbol
                );

            //接頭語なし、接尾語なし、世代はあり
            sTableStgPrefix = string.Format("[{0}_{1}_{2}_{3}_{4}]"
                , "kdb", kdbActive保険者番号, 帳票No, 帳票名, GenerationTableSymbol
                ).Replace("[", string.Empty).Replace("]", string.Empty);
            // For the same example, PrefixTableName becomes kdb_123456_xxx_ReportsAggregated_A,
            // which is the name doSQLObjectExist checks.
            this.PrefixTableName = sTableStgPrefix;
            #endregion

            #region "ReportsAggregated_kdb_v"
            帳票No = "xxx";
            帳票名 = "ReportsAggregated_kdb_v";
            // The views get no generation symbol and only a schema prefix, e.g.
            // [dbo].[kdb_123456_xxx_ReportsAggregated_kdb_v], so every generation shares one view
            // name.
            mmTableList[帳票名] = string.Format("[{0}].[{1}_{2}_{3}_{4}]"
                , "dbo", "kdb", kdbActive保険者番号, 帳票No, 帳票名
                );

            //接頭語なし、接尾語なし、世代はなし
            sTableStgPrefix = string.Format("[{0}_{1}_{2}_{3}]"
                , "kdb", kdbActive保険者番号, 帳票No, 帳票名
                ).Replace("[", string.Empty).Replace("]", string.Empty);
            // Stores the bare name, e.g. kdb_123456_xxx_ReportsAggregated_kdb_v, for the
            // drop/create statements and for the year-axis query, which adds its own brackets.
            this.mmTableList[string.Format("{0}_{1}", 帳票名, "TNOnly")] = sTableStgPrefix;
            #endregion

            #region "ReportsAggregated_mm_v"
            帳票No = "xxx";
            帳票名 = "ReportsAggregated_mm_v";
            mmTableList[帳票名] = string.Format("[{0}].[{1}_{2}_{3}_{4}]"
                , "dbo", "kdb", kdbActive保険者番号, 帳票No, 帳票名
                );

            //接頭語なし、接尾語なし、世代はなし
            sTableStgPrefix = string.Format("[{0}_{1}_{2}_{3}]"
                , "kdb", kdbActive保険者番号, 帳票No, 帳票名
                ).Replace("[", string.Empty).Replace("]", string.Empty);
            this.mmTableList[string.Format("{0}_{1}", 帳票名, "TNOnly")] = sTableStgPrefix;
            #endregion

            #region "共通_v"
            //[mm40_optMn団体_共通_v_{団体名}]
            sTableStgPrefix = mmActive団体.Tables.sql共通;

            //[multimarker].[dbo].[mm40_optMn団体_共通_v_{団体名}]
            sTableStgPrefix = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sTableStgPrefix);

            // The group's common view name is wrapped into a three-part name so the queries can
            // reach it through the multimarker database.
            this.mmTableList["共通_v"] = sTableStgPrefix;
            #endregion


            #region "健診データ"
            //[mm40_optMn団体_健診データ_{団体名}]
            sTableStgPrefix = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");

            //[multimarker].[dbo].[mm40_optMn団体_健診データ_{団体名}]
            sTableStgPrefix = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sTableStgPrefix);

            // The checkup-data table name is derived by text replacement on the common view name;
            // if that name does not contain "_共通_v", the result equals the 共通_v name.
            this.mmTableList["健診データ"] = sTableStgPrefix;
            #endregion
            #endregion
        }
        #endregion

        #endregion

        #region 実行
        internal void doExec()
        {
        }
        #endregion
        
        #region 情報取得
        /// <summary>
        /// Returns one row of display fields for the current person. Sex 1 becomes 男, sex 2 becomes
        /// 女, and any other value gives NULL. A missing kanji name falls back to the kana name.
        /// </summary>
        internal DataTable doSelect_lbl個人情報()
        {
            string sSQL = string.Empty;
            DataTable dt = null;


            // The comparison is exact and case-sensitive; for any other xSoftware value sSQL stays
            // empty when it is passed to doSqlQuery.
            if (mmActivePlugin.xSoftware == "Multimarker")
            {
                #region ＳＱＬ
                sSQL = @"
                select
	                isnull([mm健診].[個人_名前漢字], [mm健診].[個人_名前カナ]) as [氏名],
	                case [mm健診].[個人_性別]
		                when 1 then '男'
		                when 2 then '女'
	                end as [性別],
	                [mm健診].[個人_年度末年齢] as [年齢],
	                [mm健診].[個人_生年月日] as [生年月日]
                from
	                {table_mm健診データ} as [mm健診]
                where
	                [mm健診].[健診_健診データ番号] = {mm健診_健診データ番号}
                ";
                // Under Multimarker the surrogate key is treated as a 健診データ番号, so the person is
                // looked up in the group's checkup table.
                sSQL = sSQL.Replace("{table_mm健診データ}", mmTableList["健診データ"]);
                sSQL = sSQL.Replace("{mm健診_健診データ番号}", doFormat_SurrogateKey());
                #endregion
            }
            else if (mmActivePlugin.xSoftware == "KDB")
            {
                #region ＳＱＬ
                //対象者情報取得
                sSQL = @"
                select
	                isnull([kdbxxx].[xxx_氏名], [kdbxxx].[xxx_氏名カナ]) as [氏名],
	                case [kdbxxx].[xxx_性別]
		                when 1 then '男'
		                when 2 then '女'
	                end as [性別],
	                [kdbxxx].[xxx_年齢] as [年齢],
	                [kdbxxx].[xxx_生年月日] as [生年月日]
                from
	                {ReportsAggregated} as [kdbxxx]
                where
	                [kdbxxx].[xxx_サロゲートキー] = {ReportsAggregated.xxx_サロゲートキー}
                ";
                // Under KDB the same key is matched against xxx_サロゲートキー in the base aggregated
                // table instead.
                sSQL = sSQL.Replace("{ReportsAggregated}", mmTableList["ReportsAggregated"]);
                sSQL = sSQL.Replace("{ReportsAggregated.xxx_サロゲートキー}", doFormat_SurrogateKey());
                #endregion
            }

            // The result has no rows when the key matches no record.
            dt = mm40Database.doSqlQuery(sSQL);
            return dt;
        }
        #endregion

        #region ビュー操作
        /// <summary>
        /// Both views are dropped first because CREATE VIEW fails when the name is already taken.
        /// If xSoftware is neither value, the views are only dropped and nothing recreates them.
        /// </summary>
        internal void doRebuildView_RA()
        {
            //ビュー再構築(整合性を保ちつつ差し替える)
            doDropView_RA(mmTableList["ReportsAggregated_kdb_v_TNOnly"]
                , mmTableList["ReportsAggregated_mm_v_TNOnly"]);

            if (mmActivePlugin.xSoftware == "Multimarker")
            {
                //MultiMarkerが起動する場合はこの仕様にする：健診データ番号(BigIntキー)から始まる今回レコードからKDB情報の絞り込み
                doCreateView_RA(mmTableList["ReportsAggregated"]
                    , mmTableList["ReportsAggregated_kdb_v_TNOnly"]
                    , mmTableList["ReportsAggregated_mm_v_TNOnly"]
                    , mmTableList["健診データ"]
                    , mmTableList["共通_v"]);
            }
            else if (mmActivePlugin.xSoftware == "KDB")
            {
                //KDBが起動する場合(健診データを持っていない可能性があるので)はこの仕様にする：ReportsAggregated.xxx_サロゲートキーから始まる今回レコードからKDB・Multimarker情報の絞り込み
                doCreateView_RA_KDB(mmTableList["ReportsAggregated"]
                    , mmTableList["ReportsAggregated_kdb_v_TNOnly"]
                    , mmTableList["ReportsAggregated_mm_v_TNOnly"]
                    , mmTableList["健診データ"]
                    , mmTableList["共通_v"]);
            }
        }

        /// <summary>
        /// Each name is checked with ExistTable before its drop, so a missing view is skipped
        /// rather than raising an error. The names are concatenated into the statement exactly as
        /// passed in.
        /// </summary>
        private void doDropView_RA(string tkdb_v, string tmm_v)
        {
            #region Delete処理
            if (mm40Database.ExistTable(tkdb_v))
            {
                //削除
                mm40Database.doSqlExec("drop view " + tkdb_v);
            }

            if (mm40Database.ExistTable(tmm_v))
            {
                //削除
                mm40Database.doSqlExec("drop view " + tmm_v);
            }
            #endregion
        }

        /// <summary>
        /// KDB-host variant: the person is first found in the aggregated KDB table by surrogate
        /// key, and that row's insured number, birth date, sex and kana name then select the
        /// person's KDB rows and Multimarker rows. t健診 is not read here.
        /// </summary>
        private void doCreateView_RA_KDB(string tra, string tkdb_v, string tmm_v, string t健診, string t共通_v)
        {
            string sSQL = string.Empty;

            #region 対象となる【KDB】を厳選するビュー
            // The insured-number match pads with full-width zeros and keeps the last 20
            // characters, so the values only need to agree after trimming; for example ' 123' and
            // '123' both become seventeen ０ followed by 123. Two NULL numbers both become twenty ０
            // and therefore match each other.
            sSQL = @"
            create view {ReportsAggregated_kdb_v}
            as
                ---■□■今回対象となる個人の【KDB】情報■□■---
                with
                --ReportsAggregated.xxx_サロゲートキーを突合Keyとして個人一意識別キーを取得する
                group_unique as
                (
                    select
                        [kdbxxx].[xxx_被保険者証番号],
                        [kdbxxx].[xxx_生年月日],
                        [kdbxxx].[xxx_性別],
                        [kdbxxx].[xxx_氏名カナ],
                        [kdbxxx].[xxx_年度一意識別キー]
                    from
                        {ReportsAggregated} as [kdbxxx]
                    where
                        [kdbxxx].[xxx_サロゲートキー] = {ReportsAggregated.xxx_サロゲートキー}
                )

                --個人一意識別キーに該当する個人の全【KDB】情報を取得する
                select
                    [kdbxxx].*
                from
                    {ReportsAggregated} as [kdbxxx]
                inner join
                    [group_unique]
                on
                (
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([kdbxxx].[xxx_被保険者証番号],''))), 20) = 
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([group_unique].[xxx_被保険者証番号],''))), 20)
                    and
                    [kdbxxx].[xxx_生年月日] = [group_unique].[xxx_生年月日]
                    and
                    [kdbxxx].[xxx_性別] = [group_unique].[xxx_性別]
                    and
		            rtrim(ltrim(isnull([kdbxxx].[xxx_氏名カナ],''))) = 
		            rtrim(ltrim(isnull([group_unique].[xxx_氏名カナ],'')))
                )
            ";
            sSQL = sSQL.Replace("{ReportsAggregated_kdb_v}", tkdb_v);
            sSQL = sSQL.Replace("{ReportsAggregated}", tra);
            // Both views substitute the same numeric key, so the KDB and MM views narrow to the
            // same person.
            sSQL = sSQL.Replace("{ReportsAggregated.xxx_サロゲートキー}", doFormat_SurrogateKey());

            #region 作成処理
            mm40Database.doSqlExec(sSQL);
            #endregion
            #endregion

            #region 対象となる【MM】を厳選するビュー
            sSQL = @"
            create view {ReportsAggregated_mm_v}
            as
                ---■□■今回対象となる個人の【MM】情報■□■---
                with
                --ReportsAggregated.xxx_サロゲートキーを突合Keyとして個人一意識別キーを取得する
                group_unique as
                (
                    select
                        [kdbxxx].[xxx_被保険者証番号],
                        [kdbxxx].[xxx_生年月日],
                        [kdbxxx].[xxx_性別],
                        [kdbxxx].[xxx_氏名カナ],
                        [kdbxxx].[xxx_年度一意識別キー]
                    from
                        {ReportsAggregated} as [kdbxxx]
                    where
                        [kdbxxx].[xxx_サロゲートキー] = {ReportsAggregated.xxx_サロゲートキー}
                )

                --個人一意識別キーに該当する個人の全【MM】情報を取得する
                select 
                    [mm共通_v].*
                from
                    {共通_v} as [mm共通_v]
                inner join
                    [group_unique]
                on
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([mm共通_v].[個人_被保険者証等番号],''))), 20) = 
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([group_unique].[xxx_被保険者証番号],''))), 20)
                and
                    [mm共通_v].[個人_生年月日] = [group_unique].[xxx_生年月日]
                and
                    [mm共通_v].[個人_性別] = [group_unique].[xxx_性別]
                and
                    replace(replace(isnull([mm共通_v].[個人_名前カナ],''),'　',''),' ','') = 
		            replace(replace(isnull([group_unique].[xxx_氏名カナ],''),'　',''),' ','')
                where
                    [mm共通_v].[健診回数] = 1
            ";

            sSQL = sSQL.Replace("{ReportsAggregated_mm_v}", tmm_v);
            sSQL = sSQL.Replace("{ReportsAggregated}", tra);
            sSQL = sSQL.Replace("{ReportsAggregated.xxx_サロゲートキー}", doFormat_SurrogateKey());
            sSQL = sSQL.Replace("{共通_v}", t共通_v);


            #region 作成処理
            mm40Database.doSqlExec(sSQL);
            #endregion
            #endregion
        }

        /// <summary>
        /// Multimarker-host variant: the person is found in the group's checkup table by 健診データ番号.
        /// The KDB view matches on insured number, birth date, sex and kana name, while the MM view
        /// matches on the group's configured identity columns.
        /// </summary>
        private void doCreateView_RA(string tra, string tkdb_v, string tmm_v, string t健診, string t共通_v)
        {
            string sSQL = string.Empty;

            #region 対象となる【KDB】を厳選するビュー
            // The padding and trimming rules are the same as in the KDB-host variant, but here the
            // 健診データ columns supply the comparison values.
            sSQL = @"
            create view {ReportsAggregated_kdb_v}
            as
                ---■□■今回対象となる個人の【KDB】情報■□■---
                with
                --健診データ.健診_健診データ番号を突合Keyとして個人一意識別キーを取得する
                group_unique as
                (
                    select
                        [mm健診].[個人_被保険者証等番号],
                        [mm健診].[個人_生年月日],
                        [mm健診].[個人_性別],
                        [mm健診].[個人_名前カナ]
                    from
                        {健診データ} as [mm健診]
                    where
                        [mm健診].[健診_健診データ番号] = {健診データ.健診_健診データ番号}
                )

                --個人一意識別キーに該当する個人の全【KDB】情報を取得する
                select
                    [kdbxxx].*
                from
                    {ReportsAggregated} as [kdbxxx]
                inner join
                    [group_unique] as [mm健診]
                on
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([kdbxxx].[xxx_被保険者証番号],''))), 20) = 
                    right('００００００００００００００００００００' + rtrim(ltrim(isnull([mm健診].[個人_被保険者証等番号],''))), 20)
                and
                    [kdbxxx].[xxx_生年月日] = [mm健診].[個人_生年月日]
                and
                    [kdbxxx].[xxx_性別] = [mm健診].[個人_性別]
                and
		            rtrim(ltrim(isnull([kdbxxx].[xxx_氏名カナ],''))) = 
		            rtrim(ltrim(isnull([mm健診].[個人_名前カナ],'')))
            ";
            sSQL = sSQL.Replace("{ReportsAggregated_kdb_v}", tkdb_v);
            sSQL = sSQL.Replace("{健診データ}", t健診);
            sSQL = sSQL.Replace("{健診データ.健診_健診データ番号}", doFormat_SurrogateKey());
            sSQL = sSQL.Replace("{ReportsAggregated}", tra);

            #region 作成処理
            mm40Database.doSqlExec(sSQL);
            #endregion
            #endregion

            #region 対象となる【MM】を厳選するビュー
            // {個人識別項目} is replaced further down by the group-specific equality conditions, because
            // the identity columns differ per group.
            sSQL = @"
            create view {ReportsAggregated_mm_v}
            as
	            ---■□■今回対象となる個人の【MM】情報■□■---
	            with
	            --健診データ.健診_健診データ番号を突合Keyとして個人一意識別キーを取得する
	            group_unique as
	            (
		            select
			            [mm健診].*
		            from
			            {健診データ} as [mm健診]
		            where
			            [mm健診].[健診_健診データ番号] = {健診データ.健診_健診データ番号}
	            )

	            --MM個人識別項目に該当する個人の全【MM】情報を取得する
	            select 
		            [mm共通_v].*
	            from
		            {共通_v} as [mm共通_v]
	            inner join
		            [group_unique] as [mm健診]
	            on
	            (
		            {個人識別項目}
	            )
	            where
	            --	--今年度を含む過去3年間限定(今年度・1年前・2年前)
	            --	[mm共通_v].[年度] between ([mm健診].[年度] - 2) and ([mm健診].[年度] - 0)
	            --and
		            [mm共通_v].[健診回数] = 1

            --with check option;
            ";

            sSQL = sSQL.Replace("{ReportsAggregated_mm_v}", tmm_v);
            sSQL = sSQL.Replace("{健診データ}", t健診);
            sSQL = sSQL.Replace("{健診データ.健診_健診データ番号}", doFormat_SurrogateKey());
            sSQL = sSQL.Replace("{共通_v}", t共通_v);

            List<string> AND_条件 = new List<string>();
            DataTable dt = null;
            string sSQL団体 = string.Empty;

            #region SQL
            // The group's identity columns are stored as one '+'-separated string in mm40_団体.
            sSQL団体 = @"
            select
	            [団体_個人識別キー]
            from
	            [mm40_団体]
            where
	            [団体番号] = {団体番号}
            ";
            sSQL団体 = sSQL団体.Replace("{団体番号}", mmActive団体.id.ToString());
            #endregion

            // At least one row with a non-null value is required: an empty result makes Rows[0]
            // throw, and a NULL value makes Split throw.
            dt = mm40Database.doSqlQuery(sSQL団体);
            // Each piece is used verbatim as a column name on both sides. For example,
            // "個人_被保険者証等番号+個人_生年月日" produces two equality conditions. Spaces around a '+' stay
            // part of the name.
            foreach (string 列名 in dt.Rows[0].Field<string>(0).Split('+').ToList())
            {
                #region AND条件
                AND_条件.Add(string.Format("[mm共通_v].[{0}] = [mm健診].[{0}]", 列名));
                #endregion
            }

            #region AND抜きの条件
            // Several conditions are joined with " and "; a single condition is inserted as it is.
            if (AND_条件.Count > 1)
            {
                sSQL = sSQL.Replace("{個人識別項目}", string.Join(" and ", AND_条件.ToArray()));
            }
            else
            {
                sSQL = sSQL.Replace("{個人識別項目}", AND_条件[0]);
            }
            #endregion

            #region 作成処理
            mm40Database.doSqlExec(sSQL);
            #endregion
            #endregion
        }
        #endregion

        #region ＳＱＬ構築
        /// <summary>
        /// Returns SQL text that lists the person's years as literal rows, taken from both views.
        /// The union removes years that appear in both views, so each year appears once.
        /// </summary>
        private string doGenerate_sql年度軸()
        {
            string sSQL = string.Empty;
            DataTable dt = null;

            sSQL = @"
            --個人毎可変版
            with
            group_年度軸kdb as
            (
	            select
		            [kdbxxx].[xxx_年度一意識別キー] as [年度]
	            from
		            [{ReportsAggregated_kdb_v}] as [kdbxxx]
            ),
            group_年度軸mm as
            (
	            select
		            [mm共通_v].[年度] as [年度]
	            from
		            [{ReportsAggregated_mm_v}] as [mm共通_v]
            )

            select [年度] from [group_年度軸kdb]
            union
            select [年度] from [group_年度軸mm]

            --全データ固定版
            ";

            // The bare TNOnly names are used here because the template already wraps the
            // placeholders in brackets.
            sSQL = sSQL.Replace("{ReportsAggregated_kdb_v}", mmTableList["ReportsAggregated_kdb_v_TNOnly"]);
            sSQL = sSQL.Replace("{ReportsAggregated_mm_v}", mmTableList["ReportsAggregated_mm_v_TNOnly"]);
            dt = mm40Database.doSqlQuery(sSQL);

            sSQL = string.Empty;
            // No rows leave sSQL empty, so the caller gets an empty string.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    #region 年度軸
                    // The separator is added only before the second and later rows, so the text
                    // never starts or ends with "union all".
                    if (sSQL != string.Empty)
                    {
                        sSQL += Environment.NewLine;
                        sSQL += string.Format("{0}", "union all");
                        sSQL += Environment.NewLine;
                    }
                    // For years 2019 and 2021 the result is "select … as [年度]", a line "union
                    // all", then a second select, with each value written through sqlCString.
                    sSQL += string.Format(@"select {0} as [年度]", dr[0].sqlCString());
                    #endregion
                }
            }

            return sSQL;
        }
        #endregion

        #region 情報抽出
        /// <summary>
        /// Returns one row per year for the current person, joining MM checkup values (each paired
        /// with a SYS_Color_ judgement column) and KDB receipt, medication and test flags onto a
        /// year axis. The views must already exist.
        /// </summary>
        internal DataTable doSelect_dgvElapsedTbl_C()
        {
            string sSQL = string.Empty;
            DataTable dt = null;

            // CKD grade: 腎機能_ステージ 1–6 maps to G1, G2, G3a, G3b, G4, G5, and 尿蛋白 maps to A1 (1–2),
            // A2 (3) or A3 (4+); stage 3 with protein 3 gives 'G3aA2', and a NULL in either part
            // makes the whole value NULL. Nephropathy stage requires a diabetes criterion (fasting
            // ≥126, casual ≥200, HbA1c ≥6.5 or medication) and then takes the first match of
            // eGFR<30 (第4期), protein ≥3 (第3期) or protein 1–2 (第1～2期); for example, HbA1c 7.0 with
            // eGFR 25 gives 第4期 whatever the protein.
            sSQL = @"
            with
            --健診データ.年度・ReportsAggregated.xxx_個人年度結合キーの中でのminimum～maximum
            group_年度軸 as
            (
	            {doGenerate_sql年度軸}
            ),

            ---■□■今回対象となる個人の【MM】【KDB】情報■□■---
            --▼ここで、列定義をおこなう▼

            --健診【MM】
            group_健診 as
            (
	            select
		            convert(nvarchar(10), '健診') as [SYS_Category_健診],

		            [年度] as [SYS_年度健診],

		            [身長] as [身長],
		            [体重] as [体重],
		            [ＢＭＩ] as [BMI],
		            [危険因子_ＢＭＩ判定] as [SYS_Color_BMI],
		            [腹囲] as [腹囲],
		            [危険因子_腹囲判定] as [SYS_Color_腹囲],

		            [中性脂肪] as [中性脂肪],
		            [危険因子_中性脂肪判定] as [SYS_Color_中性脂肪],
		            [ＨＤＬコレステロール] as [HDLｺﾚｽﾃﾛｰﾙ],
		            [危険因子_ＨＤＬコレステロール判定] as [SYS_Color_HDLｺﾚｽﾃﾛｰﾙ],
		            [ＡＳＴ] as [AST(GOT)],
		            [危険因子_ＡＳＴ判定] as [SYS_Color_AST(GOT)],
		            [ＡＬＴ] as [ALT(GPT)],
		            [危険因子_ＡＬＴ判定] as [SYS_Color_ALT(GPT)],
		            [γ－ＧＴ] as [γ-GT(γ-GTP)],
		            [危険因子_γ－ＧＴ判定] as [SYS_Color_γ-GT(γ-GTP)],

		            [収縮期血圧] as [収縮期血圧],
		            [危険因子_収縮期血圧判定] as [SYS_Color_収縮期血圧],
		            [拡張期血圧] as [拡張期血圧],
		            [危険因子_拡張期血圧判定] as [SYS_Color_拡張期血圧],
		            [血清尿酸] as [尿酸],
		            [危険因子_尿酸判定] as [SYS_Color_尿酸],

		            [空腹時血糖] as [空腹時血糖],
		            [危険因子_血糖判定] as [SYS_Color_空腹時血糖],
		            [随時血糖] as [随時血糖],
		            [危険因子_血糖判定] as [SYS_Color_随時血糖],
		            [ＨｂＡ１ｃ_ＮＧＳＰ] as [HbA1c(NGSP)],
		            [危険因子_ＨｂＡ１ｃ判定] as [SYS_Color_HbA1c(NGSP)],
		            [尿糖_テキスト] as [尿糖],
		            [危険因子_尿糖判定] as [SYS_Color_尿糖],

		            [血清クレアチニン] as [血清ｸﾚｱﾁﾆﾝ],
		            [危険因子_クレアチニン判定] as [SYS_Color_血清ｸﾚｱﾁﾆﾝ],
		            [腎機能_ｅＧＦＲ] as [eGFR(糸球体ろ過量)],
		            [危険因子_ｅＧＦＲ判定] as [SYS_Color_eGFR(糸球体ろ過量)],
		            [尿蛋白_テキスト] as [尿蛋白],
		            [危険因子_尿蛋白判定] as [SYS_Color_尿蛋白],
		            [尿潜血_テキスト] as [尿潜血],
		            [危険因子_尿潜血判定] as [SYS_Color_尿潜血],

		            [ＬＤＬコレステロール] as [LDLｺﾚｽﾃﾛｰﾙ],
		            [危険因子_ＬＤＬコレステロール判定] as [SYS_Color_LDLｺﾚｽﾃﾛｰﾙ],

		            rtrim(ltrim(isnull([心電図所見１], ''))) + ' ' + 
		            rtrim(ltrim(isnull([心電図所見２], ''))) + ' ' + 
		            rtrim(ltrim(isnull([心電図所見３], ''))) as [心電図],
		            case
			            when [眼底検査_キースワグナー分類] is not null then 'KW' + [眼底検査_キースワグナー分類_テキスト]
			            when [眼底検査_シェイエ分類Ｈ] is not null then 'H' + [眼底検査_シェイエ分類Ｈ_テキスト] + 'S' + [眼底検査_シェイエ分類Ｓ_テキスト] 
		            end as [眼底検査],
		            case
			            when [危険因子_眼底ＫＷ分類判定] > [危険因子_眼底Ｈ判定] and [危険因子_眼底ＫＷ分類判定] > [危険因子_眼底Ｓ判定] then [危険因子_眼底ＫＷ分類判定]
			            when [危険因子_眼底Ｈ判定] > [危険因子_眼底Ｓ判定] then [危険因子_眼底Ｈ判定]
			            else [危険因子_眼底Ｓ判定]
		            end as [SYS_Color_眼底検査],

		            [ヘマトクリット値] as [ﾍﾏﾄｸﾘｯﾄ],
		            [危険因子_ヘマトクリット判定] as [SYS_Color_ﾍﾏﾄｸﾘｯﾄ],
		            [血色素量] as [血色素(ﾍﾓｸﾞﾛﾋﾞﾝ)],
		            [危険因子_血色素判定] as [SYS_Color_血色素(ﾍﾓｸﾞﾛﾋﾞﾝ)],

		            (
			            case
				            when [腎機能_ステージ] = 1 then 'G1'
				            when [腎機能_ステージ] = 2 then 'G2'
				            when [腎機能_ステージ] = 3 then 'G3a'
				            when [腎機能_ステージ] = 4 then 'G3b'
				            when [腎機能_ステージ] = 5 then 'G4'
				            when [腎機能_ステージ] = 6 then 'G5'
			            end
		            ) +
		            (
			            case
				            when [尿蛋白] in (1, 2) then 'A1'
				            when [尿蛋白] = 3 then 'A2'
				            when [尿蛋白] >= 4 then 'A3'
			            end
		            ) as [CKD重症度分類],

		            case
			            --第1～2期
			            when
			            (
				            case
					            when
						            ([空腹時血糖] >= 126 or [随時血糖] >= 200 or [ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5 or [服薬２_血糖] = 1)
						            and
						            case
							            when [腎機能_ｅＧＦＲ] < 30 then 4
							            when [尿蛋白] >= 3 then 3
							            when [尿蛋白] in (1, 2) then 1
						            end = 1
					            then 1
				            end
			            ) = 1 then convert(nvarchar(5), '第1～2期')
			            --第3期
			            when
			            (
				            case
					            when
						            ([空腹時血糖] >= 126 or [随時血糖] >= 200 or [ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5 or [服薬２_血糖] = 1)
						            and
						            case
							            when [腎機能_ｅＧＦＲ] < 30 then 4
							            when [尿蛋白] >= 3 then 3
							            when [尿蛋白] in (1, 2) then 1
						            end = 3
					            then 1
				            end
			            ) = 1 then convert(nvarchar(5), '第3期')
			            --第4期
			            when
			            (
				            case
					            when
						            ([空腹時血糖] >= 126 or [随時血糖] >= 200 or [ＨｂＡ１ｃ_ＮＧＳＰ] >= 6.5 or [服薬２_血糖] = 1)
						            and
						            case
							            when [腎機能_ｅＧＦＲ] < 30 then 4
							            when [尿蛋白] >= 3 then 3
							            when [尿蛋白] in (1, 2) then 1
						            end = 4
					            then 1
				            end
			            ) = 1 then convert(nvarchar(5), '第4期')
		            end as [糖尿病性腎症重症化予防],

		            [メタボ_判定結果] as [ﾒﾀﾎﾞﾘｯｸｼﾝﾄﾞﾛｰﾑ判定],
		            [危険因子_メタボリック判定] as [SYS_Color_ﾒﾀﾎﾞﾘｯｸｼﾝﾄﾞﾛｰﾑ判定],

		            [m4].[title] as [保健指導ﾚﾍﾞﾙ],
		            [危険因子_階層化判定] as [SYS_Color_保健指導ﾚﾍﾞﾙ]

		            --[保健指導レベル_テキスト] as [保健指導ﾚﾍﾞﾙ]
		            --[階層化_結果] as [保健指導ﾚﾍﾞﾙ]
	            from
		            {ReportsAggregated_mm_v} as [mm共通_v]
	            left outer join
		            [multimarker].[dbo].[mm40_optHg_m保健指導レベルD] as [m4]
	            on
		            (
			            case
				            when [階層化_ステップ４] in (1,2,4) then [階層化_ステップ４]
				            when [階層化_ステップ４_治療中] = 1 and [階層化_受診勧奨] >= 1 then 10
				            when [階層化_ステップ４_治療中] = 1 and [階層化_受診勧奨] = 0 then 11
				            when [階層化_ステップ４_治療中] = 0 and [階層化_受診勧奨] >= 1 then 12
				            when [階層化_ステップ４_治療中] = 0 and [階層化_受診勧奨] = 0 then 13
				            else [階層化_ステップ４]
			            end
		            ) = [m4].[id]
            ),

            --レセプト【KDB】
            group_レセプト as
            (
	            select
		            convert(nvarchar(10), 'レセプト') as [SYS_Category_レセプト],

	            --【KDB間】架け橋
		            [xxx_年度一意識別キー] as [SYS_年度レセプト],

	            -------レセプト-------
		            [xxx_高血圧症] as [高血圧症],
		            [xxx_脂質異常症] as [脂質異常症],
		            [xxx_糖尿病] as [糖尿病],
		            [xxx_１型糖尿病] as [糖尿病(1型)],
		            [xxx_網膜症] as [糖尿病性網膜症],
		            [xxx_腎症] as [糖尿病性腎症],
		            [xxx_神経障害] as [糖尿病性神経症],
		            [xxx_地域包括診療料等] as [地域包括診療料],

		            [xxx_動脈硬化症] as [動脈硬化症],

		            [xxx_脳卒中] as [脳卒中],
		            [xxx_脳出血] as [脳出血],
		            [xxx_脳梗塞] as [脳梗塞],

		            [xxx_虚血性心疾患] as [虚血性心疾患],
		            [xxx_心筋梗塞] as [心筋梗塞],
		            [xxx_狭心症] as [狭心症],

		            [xxx_慢性腎臓病] as [慢性腎臓病],

		            [xxx_脂肪肝] as [脂肪肝],
		            [xxx_高尿酸血症] as [高尿酸血症],
		            [xxx_歯肉炎・歯周病] as [歯肉炎/歯周病]
	            from
		            {ReportsAggregated_kdb_v} as [kdbxxx]
            ),

            --投薬(糖尿病)【KDB】
            [group_投薬(糖尿病)] as
            (
	            select
		            convert(nvarchar(10), '投薬(糖尿病)') as [SYS_Category_投薬(糖尿病)],

	            --【KDB間】架け橋
		            [xxx_年度一意識別キー] as [SYS_投薬(糖尿病)年度],

	            -------投薬(糖尿病)-------
		            [xxx_糖尿病投薬治療] as [糖尿病投薬],
		            [xxx_αＧＩ] as [αGI],
		            [xxx_ＳＵ剤] as [SU剤],
		            [xxx_グリニド] as [ｸﾞﾘﾆﾄﾞ],
		            [xxx_ビグアナイド] as [ﾋﾞｸﾞｱﾅｲﾄﾞ],
		            [xxx_インスリン抵抗] as [ｲﾝｽﾘﾝ抵抗],
		            [xxx_インスリン注射] as [ｲﾝｽﾘﾝ注射],
		            [xxx_ＤＰＰ４阻害剤] as [DPP4阻害剤]
	            from
		            {ReportsAggregated_kdb_v} as [kdbxxx]
            ),

            --投薬【KDB】
            group_投薬 as
            (
	            select
		            convert(nvarchar(10), '投薬') as [SYS_Category_投薬],

	            --【KDB間】架け橋
		            [xxx_年度一意識別キー] as [SYS_投薬年度],

	            -------投薬-------
		            [xxx_高血圧症投薬治療] as [高血圧症投薬],
		            [xxx_脂質異常症投薬治療] as [脂質異常症投薬],
		            [xxx_脳卒中投薬治療] as [脳卒中投薬],
		            [xxx_虚血性心疾患投薬治療] as [虚血性心疾患投薬]
	            from
		            {ReportsAggregated_kdb_v} as [kdbxxx]
            ),

            --検査・指導【KDB】
            [group_検査・指導] as
            (
	            select
		            convert(nvarchar(10), '検査・指導') as [SYS_Category_検査・指導],

	            --【KDB間】架け橋
		            [xxx_年度一意識別キー] as [SYS_検査・指導年度],

	            -------検査・指導-------
		            [xxx_HｂA１ｃ検査] as [HbA1c検査],
		            [xxx_生活習慣病管理料] as [生活習慣病管理料],
		            [xxx_栄養指導料] as [栄養指導料]
	            from
		            {ReportsAggregated_kdb_v} as [kdbxxx]
            )



            select
	            [年度軸].[年度],
	            [健診].*,
	            [レセプト].*,
	            [糖尿病].*,
	            [投薬].*,
	            [検査・指導].*
            from
	            [group_年度軸] as [年度軸]
            left outer join
	            [group_健診] as [健診]
            on
	            [年度軸].[年度] = [健診].[SYS_年度健診]
            left outer join
	            [group_レセプト] as [レセプト]
            on
	            [年度軸].[年度] = [レセプト].[SYS_年度レセプト]
            left outer join
	            [group_投薬(糖尿病)] as [糖尿病]
            on
	            [年度軸].[年度] = [糖尿病].[SYS_投薬(糖尿病)年度]
            left outer join
	            [group_投薬] as [投薬]
            on
	            [年度軸].[年度] = [投薬].[SYS_投薬年度]
            left outer join
	            [group_検査・指導] as [検査・指導]
            on
	            [年度軸].[年度] = [検査・指導].[SYS_検査・指導年度]
            order by
	            [年度軸].[年度] asc
            ";

            // The year axis is built from both views, so a year that has only KDB rows or only
            // checkup rows still produces an output row. The left joins leave the other groups
            // NULL for that year.
            sSQL = sSQL.Replace("{doGenerate_sql年度軸}", doGenerate_sql年度軸());
            sSQL = sSQL.Replace("{団体番号}", string.Format("{0:000}", mmActive団体.id));
            // This query uses the schema-qualified view names rather than the TNOnly ones.
            sSQL = sSQL.Replace("{ReportsAggregated_mm_v}", mmTableList["ReportsAggregated_mm_v"]);
            sSQL = sSQL.Replace("{ReportsAggregated_kdb_v}", mmTableList["ReportsAggregated_kdb_v"]);

            // Rows come back in ascending year order. A view that holds two rows for the same year
            // yields two output rows for that year.
            dt = mm40Database.doSqlQuery(sSQL);
            return dt;
        }
        #endregion

        #region "汎用"
        #region SQLObjectが存在するかどうか
        #region 今回の世代のうち、メインオブジェクトは存在するか
        /// <summary>
        /// SQLObjectが存在するかどうか(今回の全世代対象)
        /// </summary>
        internal bool doSQLObjectExist()
        {
            // Checks only the generation-A base table whose name doInit stores, not the views;
            // before doInit, PrefixTableName is empty.
            return mm40Database.ExistTable(PrefixTableName);
        }
        #endregion

        #region サロゲートキーの数値リテラル化
        /// <summary>
        /// Turns the plugin's surrogate key into a plain integer literal for SQL substitution; for
        /// example, " 0042 " becomes "42".
        /// </summary>
        private string doFormat_SurrogateKey()
        {
            // NumberStyles.Integer allows surrounding whitespace and a leading sign. Non-numeric
            // text throws FormatException, a value outside the long range throws
            // OverflowException, and null throws ArgumentNullException, so no query is built in
            // those cases.
            return long.Parse(mmActivePlugin.xSurrogateKey, NumberStyles.Integer, CultureInfo.InvariantCulture)
                .ToString(CultureInfo.InvariantCulture);
        }
        #endregion
        #endregion
        #endregion
    }
}
