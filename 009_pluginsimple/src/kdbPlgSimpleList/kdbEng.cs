/*
 * Builds and runs the SQL for a KDB insured-person list. One of the two doInit overloads fills
 * mmTableList with table and view names derived from the insurer number, and the other methods
 * look names up there by key before putting them into SQL text run through mm40Database.
 * doSQLViewCreate and doSQLViewDrop manage a view that left-joins the insured ledger table to the
 * ReportsAggregated table. doSelectFreeGroup_dgvExtractor reads that view, attaches each person's
 * first health-check record for the search year, and applies the caller's where and order-by text.
 * Query methods need a doInit call first, because a missing key in mmTableList throws.
 */
using System;
using System.Data;
using System.Collections.Generic;
using mm50simple;

namespace kdbPlgSimpleList
{
    /// <summary>
    /// 疾病統計出力のエンジン。取りあえず必要なものだけ
    /// </summary>
    internal class kdbEngStatistics
    {
        #region SQLVIEW文字列
        /// <summary>
        /// View template; doSQLViewCreate replaces {view}, {table_被保台帳} and {table_RA} with names
        /// from mmTableList. The left outer join keeps every ledger row, which gets null RA columns
        /// when nothing matches, and several matching RA rows repeat the ledger row. Insured
        /// numbers are trimmed, null becomes empty, then the value is left-padded with full-width
        /// zeros and cut to its last 20 characters, so a null and an empty number both become
        /// twenty full-width zeros and compare equal. Birth date and sex must be equal, so a null
        /// never matches, and kana is compared after trimming both ends.
        /// </summary>
        private string CreateView_kdb_帳票No_被保険者管理台帳_疾病_v = @"
        create view {view}
        as
        select
        --被保険者管理台帳
            [057].[年度] as [SYS_台帳年度],
            [057].[地区名] as [地区名],

            [057].[番号] as [番号],

            [057].[被保険者証記号] as [被保険者証記号],
            [057].[被保険者証番号] as [被保険者証番号],
            [057].[介護保険被保険者番号] as [介護保険被保険者番号],
            [057].[氏名] as [氏名],
            [057].[氏名カナ] as [氏名カナ],
            [057].[性別] as [性別],
            case [057].[性別]
                when 1 then '男'
                when 2 then '女'
                else null
            end [性別_テキスト],
            [057].[年齢] as [年齢],
            [057].[生年月日] as [生年月日],
            convert(nvarchar, [057].[生年月日], 111) as [生年月日_テキスト],
            [057].[住所] as [住所],

            [当該年（健診）] as [健診 当該年],
            [１年前（健診）] as [健診 １年前],
            [２年前（健診）] as [健診 ２年前],
            [３年前（健診）] as [健診 ３年前],
            [４年前（健診）] as [健診 ４年前],
            [当該年（医療受診）] as [医療受診 当該年],
            [１年前（医療受診）] as [医療受診 １年前],
            [２年前（医療受診）] as [医療受診 ２年前],
            [３年前（医療受診）] as [医療受診 ３年前],
            [４年前（医療受診）] as [医療受診 ４年前],
            [当該年（歯科受診）] as [歯科受診 当該年],
            [１年前（歯科受診）] as [歯科受診 １年前],
            [２年前（歯科受診）] as [歯科受診 ２年前],
            [３年前（歯科受診）] as [歯科受診 ３年前],
            [４年前（歯科受診）] as [歯科受診 ４年前],
            [当該年（介護認定）] as [介護認定 当該年],
            [１年前（介護認定）] as [介護認定 １年前],
            [２年前（介護認定）] as [介護認定 ２年前],
            [３年前（介護認定）] as [介護認定 ３年前],
            [４年前（介護認定）] as [介護認定 ４年前],

            [国保取得年月日] as [国保取得年月日],
            convert(nvarchar, [国保取得年月日], 111) as [国保取得年月日_テキスト],
            [国保喪失年月日] as [国保喪失年月日],
            convert(nvarchar, [国保喪失年月日], 111) as [国保喪失年月日_テキスト],
            [後期取得年月日] as [後期取得年月日],
            convert(nvarchar, [後期取得年月日], 111) as [後期取得年月日_テキスト],
            [後期喪失年月日] as [後期喪失年月日],
            convert(nvarchar, [後期喪失年月日], 111) as [後期喪失年月日_テキスト],
            [介護資格取得年月日] as [介護資格取得年月日],
            convert(nvarchar, [介護資格取得年月日], 111) as [介護資格取得年月日_テキスト],
            [介護資格喪失年月日] as [介護資格喪失年月日],
            convert(nvarchar, [介護資格喪失年月日], 111) as [介護資格喪失年月日_テキスト],

        ----kdb_xxx_ReportsAggregated_A
            [xxx_サロゲートキー] as [KDB_RAサロゲートキー],

            [xxx_Multimarker_健診データ] as [Multimarker_健診データ],
            [xxx_Multimarker_保健指導] as [Multimarker_保健指導],
            [xxx_Multimarker_健診データ番号] as [Multimarker_健診データ番号],

            [xxx_高血圧症] as [高血圧症],
            [xxx_脂質異常症] as [脂質異常症],
            [xxx_高尿酸血症] as [高尿酸血症],
            [xxx_糖尿病] as [糖尿病],
            [xxx_脂肪肝] as [脂肪肝],
            [xxx_心筋梗塞] as [心筋梗塞],
            [xxx_狭心症] as [狭心症],
            [xxx_脳出血] as [脳出血],
            [xxx_脳梗塞] as [脳梗塞],
            [xxx_動脈硬化症] as [動脈硬化症],
            [xxx_網膜症] as [網膜症],
            [xxx_腎症] as [腎症],
            [xxx_神経障害] as [神経障害],
            [xxx_地域包括診療料等] as [地域包括診療料等],
            [xxx_１型糖尿病] as [１型糖尿病],
            [xxx_慢性腎臓病] as [慢性腎臓病],
            [xxx_歯肉炎・歯周病] as [歯肉炎・歯周病],

            [xxx_脳卒中] as [脳卒中],
            [xxx_虚血性心疾患] as [虚血性心疾患],

            [xxx_αＧＩ] as [αＧＩ],
            [xxx_ＳＵ剤] as [ＳＵ剤],
            [xxx_グリニド] as [グリニド],
            [xxx_ビグアナイド] as [ビグアナイド],
            [xxx_インスリン抵抗] as [インスリン抵抗],
            [xxx_ＤＰＰ４阻害剤] as [ＤＰＰ４阻害剤],
            [xxx_インスリン注射] as [インスリン注射],
            [xxx_HｂA１ｃ検査] as [HｂA１ｃ検査],
            [xxx_生活習慣病管理料] as [生活習慣病管理料],
            [xxx_栄養指導料] as [栄養指導料],
            [xxx_脳卒中投薬治療] as [脳卒中投薬治療],
            [xxx_高血圧症投薬治療] as [高血圧症投薬治療],
            [xxx_脂質異常症投薬治療] as [脂質異常症投薬治療],
            [xxx_虚血性心疾患投薬治療] as [虚血性心疾患投薬治療],
            [xxx_糖尿病投薬治療] as [糖尿病投薬治療],

            [xxx_年度一意識別キー] as [年度],

            [xxx_国保有資格者] as [国保有資格者],

            --[xxx_疾病_糖尿病_昨年度] as [疾病_糖尿病_昨年度],
            --[xxx_疾病_脳卒中_昨年度] as [疾病_脳卒中_昨年度],
            --[xxx_疾病_虚血性心疾患_昨年度] as [疾病_虚血性心疾患_昨年度],
            --[xxx_疾病_高血圧症_昨年度] as [疾病_高血圧症_昨年度],
            --[xxx_疾病_脂質異常症_昨年度] as [疾病_脂質異常症_昨年度],
            --[xxx_疾病_慢性腎臓病_昨年度] as [疾病_慢性腎臓病_昨年度]
            [疾病_糖尿病_昨年度] as [疾病_糖尿病_昨年度],
            [疾病_脳卒中_昨年度] as [疾病_脳卒中_昨年度],
            [疾病_虚血性心疾患_昨年度] as [疾病_虚血性心疾患_昨年度],
            [疾病_高血圧症_昨年度] as [疾病_高血圧症_昨年度],
            [疾病_脂質異常症_昨年度] as [疾病_脂質異常症_昨年度],
            [疾病_慢性腎臓病_昨年度] as [疾病_慢性腎臓病_昨年度]
        from
            {table_被保台帳} as [057]
        left outer join
            {table_RA} as [xxx]
        on
        (
	        right('００００００００００００００００００００' + rtrim(ltrim(isnull([057].[被保険者証番号],''))), 20) = 
	        right('００００００００００００００００００００' + rtrim(ltrim(isnull([xxx].[xxx_被保険者証番号],''))), 20)
            and
            [057].[生年月日] = [xxx].[xxx_生年月日]
            and
            [057].[性別] = [xxx].[xxx_性別]
            and
	        rtrim(ltrim(isnull([057].[氏名カナ],''))) = 
	        rtrim(ltrim(isnull([xxx].[xxx_氏名カナ],'')))
        )
        ";
        #endregion

        /********************************************************************
         * APIセット
         ********************************************************************/
        internal mmPlugin mmActivePlugin = null;
        /// <summary>
        /// Copied from mmActivePlugin.Status by the parameterless doInit; the number-only overload
        /// leaves it at 0.
        /// </summary>
        internal int mmStatus = 0;
        /// <summary>
        /// Set only by the parameterless doInit; mmActive団体 supplies the sql共通 name used for the
        /// 共通_v and 健診データ entries.
        /// </summary>
        private mm団体 mmActive団体 = null;
        private DateTime mm健診年度;
        /// <summary>
        /// Part of every generated table name, so it must be set before names are built; the
        /// number-only doInit takes it as an argument, the other reads it from the plugin.
        /// </summary>
        internal string kdbActive保険者番号 = String.Empty;
        internal string kdbActive保険者名 = String.Empty;
        /********************************************************************
         * 固定
         ********************************************************************/
        internal string Prefix = String.Empty;
        /// <summary>
        /// Scratch values reused while names are built; after either doInit they hold the view
        /// step's values (empty 帳票No, 帳票名 = 被保険者管理台帳_疾病_v), which doSelectFreeGroup_dgvExtractor
        /// relies on to find the TNOnly key.
        /// </summary>
        internal string 帳票No = String.Empty;
        internal string 帳票名 = String.Empty;
        /********************************************************************
         * CTOR
         ********************************************************************/
        internal System.Data.SqlClient.SqlConnection Singleton_SqlConn = null;
        /********************************************************************
         * 計算
         ********************************************************************/
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        /// <summary>
        /// Suffix appended to the ReportsAggregated table name; both doInit overloads set it to A.
        /// </summary>
        private string GenerationTableSymbol = String.Empty;

        // SQLWhere句の束
        internal List<string> SQLWhereList = new List<string>();
        // SQLWhere句
        internal string SQLWhereUnify = String.Empty;
        // order句
        internal string SQLOrderBy = String.Empty;

        private bool Finish_doInit = false;

        internal kdbEngStatistics()
        {
            // 生成されるだけ。
        }

        /// <summary>
        /// Fills mmTableList from an insurer number alone, without a plugin, as the factory's view
        /// create and drop need. It does not add the 共通_v or 健診データ entries, so
        /// doSelectFreeGroup_dgvExtractor can't run after only this overload. Entries are assigned
        /// through the indexer, so repeated calls just replace them.
        /// </summary>
        internal void doInit(
                string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;

            Prefix = "一覧表示（ＫＤＢ）";
            帳票No = String.Empty;
            帳票名 = String.Empty;

            GenerationTableSymbol = "A";

            string str = String.Empty;

            #region 被保険者管理台帳
            帳票No = String.Empty;
            // With insurer number 123456 the entry becomes
            // [multimarker].[dbo].[kdb_123456_被保険者管理台帳].
            帳票名 = "被保険者管理台帳";

            // テーブルのラップ
            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}].[{2}_{3}_{4}]",
                        "multimarker",
                        "dbo",
                        "kdb",
                        this.kdbActive保険者番号,
                        帳票名);
            #endregion

            #region ReportsAggregated
            // With insurer number 123456 this gives
            // [multimarker].[dbo].[kdb_123456_xxx_ReportsAggregated_A].
            帳票No = "xxx";
            帳票名 = "ReportsAggregated";

            // テーブルのラップ
            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]",
                        "multimarker",
                        "dbo",
                        "kdb",
                        this.kdbActive保険者番号,
                        帳票No,
                        帳票名,
                        GenerationTableSymbol);
            #endregion

            帳票No = String.Empty;
            // The view name has no database part, e.g. [dbo].[kdb_123456_被保険者管理台帳_疾病_v], so it
            // resolves in the connection's current database.
            帳票名 = "被保険者管理台帳_疾病_v";

            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}_{2}_{3}]",
                        "dbo",
                        "kdb",
                        this.kdbActive保険者番号,
                        帳票名);

            // TNOnlyの作成
            str = String.Format(
                    "[{0}_{1}_{2}]",
                    "kdb",
                    this.kdbActive保険者番号,
                    帳票名).Replace("[", String.Empty).Replace("]", String.Empty);
            // The TNOnly entry is the same name with all brackets stripped
            // (kdb_123456_被保険者管理台帳_疾病_v), because the select wraps it in its own brackets and
            // ExistTable is asked with it.
            mmTableList[String.Format("{0}_{1}", 帳票名, "TNOnly")] = str;
        }

        /// <summary>
        /// Reads the active plugin's state, builds the same entries as the other overload, then
        /// adds 共通_v and 健診データ; mmActivePlugin must be set first or the first line throws.
        /// </summary>
        internal void doInit()
        {
            // プラグインのステータス取得
            mmStatus = mmActivePlugin.Status;
            mm健診年度 = mmActivePlugin.x健診年度;
            mmActive団体 = mmActivePlugin.xActive団体;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            Prefix = "一覧表示（ＫＤＢ）";
            帳票No = String.Empty;
            帳票名 = String.Empty;

            GenerationTableSymbol = "A";

            string str = String.Empty;

            #region 被保険者管理台帳
            帳票No = String.Empty;
            帳票名 = "被保険者管理台帳";

            // テーブルのラップ
            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}].[{2}_{3}_{4}]",
                        "multimarker",
                        "dbo",
                        "kdb",
                        kdbActive保険者番号,
                        帳票名);
            #endregion

            #region ReportsAggregated
            帳票No = "xxx";
            帳票名 = "ReportsAggregated";

            // テーブルのラップ
            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]",
                        "multimarker",
                        "dbo",
                        "kdb",
                        kdbActive保険者番号,
                        帳票No,
                        帳票名,
                        GenerationTableSymbol);
            #endregion

            帳票No = String.Empty;
            帳票名 = "被保険者管理台帳_疾病_v";

            mmTableList[帳票名] =
                    String.Format(
                        "[{0}].[{1}_{2}_{3}]",
                        "dbo",
                        "kdb",
                        kdbActive保険者番号,
                        帳票名);

            // TNOnlyの作成
            str = String.Format(
                    "[{0}_{1}_{2}]",
                    "kdb",
                    kdbActive保険者番号,
                    帳票名).Replace("[", String.Empty).Replace("]", String.Empty);
            mmTableList[String.Format("{0}_{1}", 帳票名, "TNOnly")] = str;

            #region 共通_v（健診データの共通ビュー）
            // 共通_v is the organisation's sql共通 name qualified with multimarker.dbo.
            str = mmActive団体.Tables.sql共通;
            str = String.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", str);
            mmTableList["共通_v"] = str;
            #endregion
            #region 健診データ
            str = mmActive団体.Tables.sql共通;
            
            // The health-check table name comes from the same name with _共通_v replaced by _健診データ;
            // a name without that part is used unchanged.
            str = str.Replace("_共通_v", "_健診データ");

            str = str.Replace(@"mm40_",@"mm40_");

            str = String.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", str);
            mmTableList["健診データ"] = str;
            #endregion
        }

        internal void doExec()
        {
        }

        /// <summary>
        /// Returns each distinct pair of 年度 and 地区名 in the ledger table through group by; either
        /// doInit fills the key it needs.
        /// </summary>
        internal DataTable doSelect_lbl地区_年度()
        {
            // 返却用
            DataTable dt = null;

            string sql = String.Empty;

            sql = @"
            select
	            [057].[年度],
	            [057].[地区名]
            from
	            {table} as [057]
            group by
	            [057].[年度],
	            [057].[地区名]
            ";

            sql = sql.Replace("{table}", mmTableList["被保険者管理台帳"]);

            dt = mm40Database.doSqlQuery(sql);

            return dt;
        }
        /// <summary>
        /// 【kdbEngStatisticsのローカル用関数】
        /// SQL検索条件句の束「SQLWhereList」を解析して条件句を作る
        /// </summary>
        /// <returns>作成された「条件」部分</returns>
        private string doAnalysis_SQLWhereList()
        {
            // Both the returned clause and SQLWhereUnify come from this one call, so they match;
            // SQLWhereUnify is the same text with every lowercase where removed and the ends
            // trimmed.
            string strWhere = kdbsimple.Affect.Build_SQLWhereClause(SQLWhereList, "where");

            SQLWhereUnify = strWhere.Replace("where", String.Empty);
            SQLWhereUnify = SQLWhereUnify.Trim();

            return strWhere;
        }

        /// <summary>
        /// A CTE reduces the health-check data for one year to one row per person, taking the
        /// smallest 健診データ番号 among rows whose 健診回数 is 1 (null if none). The view is left-joined to
        /// it, so every view row stays. Insured numbers are padded as in the view, but kana is
        /// compared after removing full-width and half-width spaces anywhere in it. Needs the
        /// parameterless doInit, a set mmActivePlugin and at least one entry in xSQL検索年度List.
        /// </summary>
        internal System.Data.DataTable doSelectFreeGroup_dgvExtractor()
        {
            // 返却用
            DataTable dt = null;

            string sql = String.Empty;

            sql = @"
            with
            [mm共通_v] as
            (
	            select
		            [mm共通_v].[個人_被保険者証等番号],
		            [mm共通_v].[個人_生年月日],
		            [mm共通_v].[個人_性別],
		            [mm共通_v].[個人_名前カナ],

		            --case when (sum(case when [mm共通_v].[健診_健診データ番号] is not null then 1 else 0 end) > 0) then '○' else null end as [採用_健診データ],
		            min(case when [mm共通_v].[健診回数] = 1 then [mm共通_v].[健診_健診データ番号] else null end) as [採用_健診データ番号]
	            from
		            {table_健診データ} as [mm共通_v]
	            where
		            [mm共通_v].[年度] = {年度}
	            group by
		            [mm共通_v].[個人_被保険者証等番号],
		            [mm共通_v].[個人_生年月日],
		            [mm共通_v].[個人_性別],
		            [mm共通_v].[個人_名前カナ]
            )

            select
            -------個人情報-------
                [被保険者証記号],
                [被保険者証番号],
                --[介護保険被保険者番号],
                [氏名],
                [氏名カナ],
                [性別_テキスト] as [性別],
                [年齢],
                [生年月日_テキスト] as [生年月日],
                [住所],

            -------被保険者管理台帳-------
                --[健診 当該年] as [健診 当該年],
                --[医療受診 当該年] as [医療受診 当該年],
                --[歯科受診 当該年] as [歯科受診 当該年],
                --[介護認定 当該年] as [介護認定 当該年],

            -------Multimarker-------
	            --[mm共通_v].[採用_健診データ] as [マルチ健診],
	            [mm共通_v].[採用_健診データ番号] as [SYS_健診データ番号],

	            --[Multimarker_健診データ] as [マルチ健診],
	            --[Multimarker_保健指導] as [マルチ保健指導],
	            --[Multimarker_健診データ番号] as [SYS_健診データ番号],

            -------KDB-------
	            [KDB_RAサロゲートキー] as [SYS_ＫＤＢデータ番号],

            -------レセプト-------
                [高血圧症] as [高血圧症],
                [脂質異常症] as [脂質異常症],
                [糖尿病] as [糖尿病],
                [１型糖尿病] as [糖尿病１型],
                [網膜症] as [糖尿病性網膜症],
                [腎症] as [糖尿病性腎症],
                [神経障害] as [糖尿病性神経症],
                [地域包括診療料等] as [地域包括診療料],

                [動脈硬化症] as [動脈硬化症],

                [脳卒中] as [脳卒中],
                [脳出血] as [脳出血],
                [脳梗塞] as [脳梗塞],

                [虚血性心疾患] as [虚血性心疾患],
                [心筋梗塞] as [心筋梗塞],
                [狭心症] as [狭心症],

                [慢性腎臓病] as [慢性腎臓病],

                [脂肪肝] as [脂肪肝],
                [高尿酸血症] as [高尿酸血症],
                [歯肉炎・歯周病] as [歯肉炎/歯周病],

            -------投薬(糖尿病)-------
                [糖尿病投薬治療] as [糖尿病投薬],
                [αＧＩ] as [αＧＩ],
                [ＳＵ剤] as [ＳＵ剤],
                [グリニド] as [グリニド],
                [ビグアナイド] as [ビグアナイド],
                [インスリン抵抗] as [インスリン抵抗],
                [インスリン注射] as [インスリン注射],
                [ＤＰＰ４阻害剤] as [ＤＰＰ４阻害剤],

            -------投薬-------
                [高血圧症投薬治療] as [高血圧症投薬],
                [脂質異常症投薬治療] as [脂質異常症投薬],
                [脳卒中投薬治療] as [脳卒中投薬],
                [虚血性心疾患投薬治療] as [虚血性心疾患投薬],

            -------検査・指導-------
                [HｂA１ｃ検査] as [HｂA１ｃ検査],
                [生活習慣病管理料] as [生活習慣病管理料],
                [栄養指導料] as [栄養指導料]
            from
	            [{table}] as [被保疾病_v]
            left outer join
	            [mm共通_v]
            on
            (
	            right('００００００００００００００００００００' + rtrim(ltrim(isnull([被保疾病_v].[被保険者証番号],''))), 20) = 
	            right('００００００００００００００００００００' + rtrim(ltrim(isnull([mm共通_v].[個人_被保険者証等番号],''))), 20)
	            and
	            [被保疾病_v].[生年月日] = [mm共通_v].[個人_生年月日]
	            and
	            [被保疾病_v].[性別] = [mm共通_v].[個人_性別]
	            and
	            replace(replace([被保疾病_v].[氏名カナ],'　',''),' ','') = replace(replace([mm共通_v].[個人_名前カナ],'　',''),' ','')
            )
            {where}
            {order by}
            ";

            sql = sql.Replace("{table_健診データ}", mmTableList["健診データ"]);

            // Only the first search year is used, so with two comma-separated years only the first
            // filters the CTE. An empty entry, or one that does not parse, becomes 0, so the value
            // put into the SQL is always an integer.
            if (mmActivePlugin.xSQL検索年度List[0] == String.Empty)
            {
                sql = sql.Replace("{年度}", (0).ToString());
            }
            else
            {
                // 年度は数値として埋め込む
                int year;
                if (!int.TryParse(mmActivePlugin.xSQL検索年度List[0], out year))
                {
                    year = 0;
                }
                sql = sql.Replace("{年度}", year.ToString());
            }

            // Looked up under the current 帳票名, which doInit left as 被保険者管理台帳_疾病_v; reassigning 帳票名
            // between doInit and this call would pick another key.
            sql = sql.Replace("{table}", mmTableList[String.Format("{0}_{1}", 帳票名, "TNOnly")]);

            // Both are inserted verbatim; the template has no order by keyword of its own, so
            // SQLOrderBy must carry it, and an empty one leaves the rows unordered.
            sql = sql.Replace("{where}", doAnalysis_SQLWhereList());
            sql = sql.Replace("{order by}", SQLOrderBy);

            dt = mm40Database.doSqlQuery(sql);

            return dt;
        }

        /// <summary>
        /// Creates the view only when ExistTable reports the bare TNOnly name absent, so a changed
        /// template takes effect only after doSQLViewDrop; create view itself uses the
        /// schema-qualified name.
        /// </summary>
        internal void doSQLViewCreate()
        {
            string sql = String.Empty;

            if(mm40Database.ExistTable(mmTableList["被保険者管理台帳_疾病_v_TNOnly"]) == false)
            {
                sql = CreateView_kdb_帳票No_被保険者管理台帳_疾病_v;

                sql = sql.Replace("{view}", mmTableList["被保険者管理台帳_疾病_v"]);

                sql = sql.Replace("{table_被保台帳}", mmTableList["被保険者管理台帳"]);
                sql = sql.Replace("{table_RA}", mmTableList["ReportsAggregated"]);

                mm40Database.doSqlExec(sql);
            }
        }
        /// <summary>
        /// Drops the view only when ExistTable finds the TNOnly name, so calling it with no view
        /// present does nothing.
        /// </summary>
        internal void doSQLViewDrop()
        {
            string sql = String.Empty;

            if (mm40Database.ExistTable(mmTableList["被保険者管理台帳_疾病_v_TNOnly"]) == true)
            {
                sql = mmTableList["被保険者管理台帳_疾病_v"];
                mm40Database.doSqlExec("drop view "+ sql);
            }
        }
    }

}
