/*
 * Holds SQL Server statement templates and per-report settings for building a table that merges
 * six per-report tables into one row per person and year key. The templates contain {…}
 * placeholders, such as {table}, {rno} and {column_RA}, that the caller replaces before running
 * them. doInit fills a dictionary for each report number with its table names, the flag columns to
 * copy and the disease whose history is tracked. All the row-matching SQL joins on the same
 * five-column key: Insert adds missing people, the update templates copy values from the report
 * row with that key, and UpdatePastOnceColumns reads rows with smaller year keys. mmActivePlugin
 * and GenerationTableSymbol have to be set before doInit runs, because it reads them once.
 */
using System.Collections.Generic;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Has no constructor logic, so every dictionary and list stays empty until doInit is called
    /// once.
    /// </summary>
    internal class kdbEng_xxx_ReportsAggregatedObjects
    {
        /// <summary>
        /// The {table} placeholder receives the full table name; every CSV-derived column carries
        /// the xxx_ prefix, which the Insert and update templates add back in front of each column
        /// name they are given. The six 疾病_…_昨年度 columns have no prefix, and UpdatePastOnceColumns
        /// writes them under exactly that unprefixed name, so renaming in one place needs the same
        /// change in the other. The five NOT NULL key columns are the ones the primary key
        /// templates use, and SQL Server requires primary key columns to be NOT NULL.
        /// </summary>
        internal string CreateTable = @"
        --TableName
        --kdb_保険者番号_帳票No_帳票名

        --ColumnName
        --帳票No_CSVファイル項目名

        CREATE TABLE {table}(
        --CommonColumns
	        [xxx_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	        [xxx_地区名] [nvarchar](60) NULL,

        --個人一意識別キー
        --NOT NULL
	        [xxx_被保険者証記号] [nvarchar](40) NOT NULL,
	        [xxx_被保険者証番号] [nvarchar](40) NOT NULL,
	        [xxx_介護保険被保険者番号] [nvarchar](10) NULL,
	        [xxx_氏名] [nvarchar](80) NULL,
        --NOT NULL
	        [xxx_氏名カナ] [nvarchar](80) NOT NULL,
	        [xxx_性別] [int] NOT NULL,
	        [xxx_年齢] [int] NULL,
	        [xxx_生年月日] [datetime] NOT NULL,

        --健診(MMデータを採用する(KDBデータは保持しない))
	        [xxx_Multimarker_健診データ] [nvarchar](2) NULL,

        --保健指導(MMデータを採用する(KDBデータは保持しない))
	        [xxx_Multimarker_保健指導] [nvarchar](2) NULL,

        --健診(MMデータを採用する(健診回数 = 1の健診_健診データ番号))
	        [xxx_Multimarker_健診データ番号] [int] NULL,

        --レセプト
        --疾病管理一覧
	        [xxx_高血圧症] [nvarchar](2) NULL,
	        [xxx_脂質異常症] [nvarchar](2) NULL,
	        [xxx_高尿酸血症] [nvarchar](2) NULL,
	        [xxx_糖尿病] [nvarchar](2) NULL,
	        [xxx_脂肪肝] [nvarchar](2) NULL,
	        [xxx_心筋梗塞] [nvarchar](2) NULL,
	        [xxx_狭心症] [nvarchar](2) NULL,
	        [xxx_脳出血] [nvarchar](2) NULL,
	        [xxx_脳梗塞] [nvarchar](2) NULL,
	        [xxx_動脈硬化症] [nvarchar](2) NULL,
	        [xxx_網膜症] [nvarchar](2) NULL,
	        [xxx_腎症] [nvarchar](2) NULL,
	        [xxx_神経障害] [nvarchar](2) NULL,
	        [xxx_地域包括診療料等] [nvarchar](2) NULL,
	        [xxx_１型糖尿病] [nvarchar](2) NULL,
	        [xxx_慢性腎臓病] [nvarchar](2) NULL,
	        [xxx_歯肉炎・歯周病] [nvarchar](2) NULL,

        --Self
        --レセ表記_脳血管疾患(レセ表記_脳疾患)と同じ内容
	        [xxx_脳卒中] [nvarchar](2) NULL,
	        [xxx_虚血性心疾患] [nvarchar](2) NULL,

        --要介護（支援）者突合状況
	        [xxx_受診年月（腎不全）] [nvarchar](2) NULL,
	        [xxx_受診年月（筋・骨格疾患）] [nvarchar](2) NULL,
	        [xxx_受診年月（認知症）] [nvarchar](2) NULL,

        --様式１－１
        --疾病管理一覧に属している列を採用するので、不採用
	        --[xxx_虚血性心疾患] [nvarchar](2) NULL,
	        [xxx_（再）バイパス・ステント手術] [nvarchar](2) NULL,
	        [xxx_大動脈疾患] [nvarchar](2) NULL,
        --疾病管理一覧に属している列を採用するので、不採用
	        --[xxx_脳血管疾患] [nvarchar](2) NULL,
	        [xxx_動脈閉塞性疾患] [nvarchar](2) NULL,

        --様式２－２
	        [xxx_人工透析] [nvarchar](2) NULL,
	        [xxx_インスリン療法] [nvarchar](2) NULL,

        --薬剤
        --疾病管理一覧
	        [xxx_αＧＩ] [nvarchar](2) NULL,
	        [xxx_ＳＵ剤] [nvarchar](2) NULL,
	        [xxx_グリニド] [nvarchar](2) NULL,
	        [xxx_ビグアナイド] [nvarchar](2) NULL,
	        [xxx_インスリン抵抗] [nvarchar](2) NULL,
	        [xxx_ＤＰＰ４阻害剤] [nvarchar](2) NULL,
	        [xxx_インスリン注射] [nvarchar](2) NULL,
	        [xxx_HｂA１ｃ検査] [nvarchar](2) NULL,
	        [xxx_生活習慣病管理料] [nvarchar](2) NULL,
	        [xxx_栄養指導料] [nvarchar](2) NULL,
	        [xxx_脳卒中投薬治療] [nvarchar](2) NULL,
	        [xxx_高血圧症投薬治療] [nvarchar](2) NULL,
	        [xxx_脂質異常症投薬治療] [nvarchar](2) NULL,
	        [xxx_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	        [xxx_糖尿病投薬治療] [nvarchar](2) NULL,

        --被保険者管理台帳
	        [xxx_KDB_健診] [nvarchar](10) NULL,
	        [xxx_KDB_医療受診] [nvarchar](12) NULL,
	        [xxx_KDB_介護認定] [nvarchar](10) NULL,
	        [xxx_KDB_歯科受診] [nvarchar](12) NULL,

        --CSVに存在しない項目
	        [xxx_作成日時] [datetime] NULL,
	        [xxx_更新日時] [datetime] NULL,

        --CSVに存在しない項目
        --kdbTablesとの架け橋
	        [xxx_年度一意識別キー] [int] NOT NULL,

        --CSVに存在しない項目
	        [xxx_国保有資格者] [nvarchar](2) NULL,

        --CSVに存在しない項目
        --昨年度と命名しているが、過去に1度でも当該疾病レセプトが存在すれば『○』を格納する
        --※[xxx_年度一意識別キー]の年度がカレントレコード未満の集合を対象に
	        --[xxx_疾病_糖尿病_昨年度] [nvarchar](2) NULL,--[xxx_糖尿病]
	        --[xxx_疾病_脳卒中_昨年度] [nvarchar](2) NULL,--[xxx_脳卒中]
	        --[xxx_疾病_虚血性心疾患_昨年度] [nvarchar](2) NULL,--[xxx_虚血性心疾患]
	        --[xxx_疾病_高血圧症_昨年度] [nvarchar](2) NULL,--[xxx_高血圧症]
	        --[xxx_疾病_脂質異常症_昨年度] [nvarchar](2) NULL,--[xxx_脂質異常症]
	        --[xxx_疾病_慢性腎臓病_昨年度] [nvarchar](2) NULL--[xxx_慢性腎臓病]
	        [疾病_糖尿病_昨年度] [nvarchar](2) NULL,--[xxx_糖尿病]
	        [疾病_脳卒中_昨年度] [nvarchar](2) NULL,--[xxx_脳卒中]
	        [疾病_虚血性心疾患_昨年度] [nvarchar](2) NULL,--[xxx_虚血性心疾患]
	        [疾病_高血圧症_昨年度] [nvarchar](2) NULL,--[xxx_高血圧症]
	        [疾病_脂質異常症_昨年度] [nvarchar](2) NULL,--[xxx_脂質異常症]
	        [疾病_慢性腎臓病_昨年度] [nvarchar](2) NULL--[xxx_慢性腎臓病]
        ) ON [PRIMARY]
        ";
        /// <summary>
        /// Builds the primary key over the same five columns every join here uses, so the table
        /// holds at most one row per person and year key. With IGNORE_DUP_KEY = OFF, an insert that
        /// repeats a key fails as a whole instead of skipping the row. A table takes only one
        /// primary key, so only one of this template and PK_NonClus_kdb can be applied, unless the
        /// other constraint is dropped first.
        /// </summary>
        internal string PK_Clus_kdb = @"
        ALTER TABLE {table} ADD CONSTRAINT [{pkname}] PRIMARY KEY CLUSTERED
        (
	        [xxx_被保険者証番号] ASC,
	        [xxx_生年月日] ASC,
	        [xxx_性別] ASC,
	        [xxx_氏名カナ] ASC,
	        [xxx_年度一意識別キー] ASC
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
        /// Same key and options as PK_Clus_kdb, but the index is nonclustered, so the table's row
        /// storage is not ordered by the key.
        /// </summary>
        internal string PK_NonClus_kdb = @"
        ALTER TABLE {table} ADD CONSTRAINT [{pkname}] PRIMARY KEY NONCLUSTERED
        (
	        [xxx_被保険者証番号] ASC,
	        [xxx_生年月日] ASC,
	        [xxx_性別] ASC,
	        [xxx_氏名カナ] ASC,
	        [xxx_年度一意識別キー] ASC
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
        /// REBUILD recreates every index on the table from scratch; it is heavier than REORGANIZE
        /// but also refreshes the index statistics.
        /// </summary>
        internal string Index_AllRebuild = @"
        ALTER INDEX ALL ON {table}
        REBUILD
        ";
        /// <summary>
        /// REORGANIZE defragments the leaf level of each index in place, as a lighter alternative
        /// to Index_AllRebuild.
        /// </summary>
        internal string Index_AllReorganize = @"
        ALTER INDEX ALL ON {table}
        REORGANIZE
        ";
        /// <summary>
        /// {where} is inserted as raw text and has to include the WHERE keyword; replaced with an
        /// empty string, the statement removes every row.
        /// </summary>
        internal string DeleteTable = @"
        DELETE FROM {table}
        {where}
        ";
        /// <summary>
        /// Unlike DeleteTable, this always empties the whole table, and in SQL Server it also
        /// resets the IDENTITY seed of xxx_サロゲートキー back to 1.
        /// </summary>
        internal string TruncateTable = @"
        TRUNCATE TABLE {table}
        ";
        internal string DropTable = @"
        DROP TABLE {table}
        ";
        /// <summary>
        /// Adds a row to the merged table ({table_RA}) for each report row ({table_Rpt}) whose
        /// five-part key is not yet present. The left join together with the "サロゲートキー is null"
        /// filter keeps only unmatched report rows, because that column is NOT NULL in every real
        /// row. Running it for each report in turn builds the union: a person found in both 058 and
        /// 059 gets one row. Only the key, creation time, symbol and district are filled; all flag
        /// columns start NULL, and the update templates fill them.
        /// </summary>
        internal string Insert = @"
        insert into {table_RA}
        (
	        [xxx].[xxx_被保険者証番号],
	        [xxx].[xxx_生年月日],
	        [xxx].[xxx_性別],
	        [xxx].[xxx_氏名カナ],
	        [xxx].[xxx_年度一意識別キー],
	        [xxx].[xxx_作成日時],

	        [xxx].[xxx_被保険者証記号],
	        [xxx].[xxx_地区名]	
        )
        select
	        [{rno}].[{rno}_被保険者証番号],
	        [{rno}].[{rno}_生年月日],
	        [{rno}].[{rno}_性別],
	        [{rno}].[{rno}_氏名カナ],
	        [{rno}].[{rno}_年度一意識別キー],
	        {createddate},

	        case
		        when [xxx].[xxx_被保険者証記号] is null then [{rno}].[{rno}_被保険者証記号]
		        when [xxx].[xxx_被保険者証記号] is not null then [xxx].[xxx_被保険者証記号]
	        end as [採用_被保険者証記号],

	        case
		        when [xxx].[xxx_地区名] is null then [{rno}].[{rno}_地区名]
		        when [xxx].[xxx_地区名] is not null then [xxx].[xxx_地区名]
	        end as [採用_地区名]
        from
	        {table_Rpt} as [{rno}]
        left outer join
	        {table_RA} as [xxx]
        on
        (
	        [{rno}].[{rno}_被保険者証番号] = [xxx].[xxx_被保険者証番号]
	        and
	        [{rno}].[{rno}_生年月日] = [xxx].[xxx_生年月日]
	        and
	        [{rno}].[{rno}_性別] = [xxx].[xxx_性別]
	        and
	        [{rno}].[{rno}_氏名カナ] = [xxx].[xxx_氏名カナ]
	        and
	        [{rno}].[{rno}_年度一意識別キー] = [xxx].[xxx_年度一意識別キー]
        )
        where
	        [xxx].[xxx_サロゲートキー] is null
        ";
        /// <summary>
        /// Copies one report column into one merged column for rows matched on the five-part key.
        /// Only report values equal to '○' are copied, so a report with an empty flag never clears
        /// a '○' already written by an earlier report. Flags therefore add up across the six
        /// reports whatever order they run in. {column_RA} and {column_Rpt} get only the bare
        /// names; the template adds the xxx_ and {rno}_ prefixes.
        /// </summary>
        internal string UpdateColumns = @"
        update
            [xxx]
        set
            [xxx].[xxx_{column_RA}] = [{rno}].[{rno}_{column_Rpt}]
        from
            {table_RA} as [xxx]
        inner join
            {table_Rpt} as [{rno}]
        on
        (
            [xxx].[xxx_被保険者証番号] = [{rno}].[{rno}_被保険者証番号]
            and
            [xxx].[xxx_生年月日] = [{rno}].[{rno}_生年月日]
            and
            [xxx].[xxx_性別] = [{rno}].[{rno}_性別]
            and
            [xxx].[xxx_氏名カナ] = [{rno}].[{rno}_氏名カナ]
            and
            [xxx].[xxx_年度一意識別キー] = [{rno}].[{rno}_年度一意識別キー]
        )
        where
	        [{rno}].[{rno}_{column_Rpt}] = '○'
        ";
        /// <summary>
        /// Same join as UpdateColumns, but it copies any non-null value, since
        /// xxx_Multimarker_健診データ番号 is an int column in CreateTable and holds a number, not a '○'
        /// flag. Where several reports hold a value for the same key, the report processed last
        /// wins.
        /// </summary>
        internal string UpdateColumns_Multimarker_健診データ番号 = @"
        update
            [xxx]
        set
            [xxx].[xxx_{column_RA}] = [{rno}].[{rno}_{column_Rpt}]
        from
            {table_RA} as [xxx]
        inner join
            {table_Rpt} as [{rno}]
        on
        (
            [xxx].[xxx_被保険者証番号] = [{rno}].[{rno}_被保険者証番号]
            and
            [xxx].[xxx_生年月日] = [{rno}].[{rno}_生年月日]
            and
            [xxx].[xxx_性別] = [{rno}].[{rno}_性別]
            and
            [xxx].[xxx_氏名カナ] = [{rno}].[{rno}_氏名カナ]
            and
            [xxx].[xxx_年度一意識別キー] = [{rno}].[{rno}_年度一意識別キー]
        )
        where
	        [{rno}].[{rno}_{column_Rpt}] is not null
        ";
        /// <summary>
        /// Sets 疾病_{column_PO}_昨年度 on every row to the MAX of xxx_{column_RA} over that person's
        /// rows whose year key is smaller than the current row's. MAX ignores NULLs, so one earlier
        /// '○' is enough. Example: a person has rows with year keys 3, 4 and 5, and only the row
        /// with key 3 has '○'; rows 4 and 5 get '○', and row 3 gets NULL because the subquery finds
        /// no rows. The statement reads flags that the UpdateColumns runs have written, so its
        /// result only reflects those updates already applied.
        /// </summary>
        internal string UpdatePastOnceColumns = @"
        update
            [xxx]
        set
            [xxx].[疾病_{column_PO}_昨年度] = 
	        (
		        select
			        max([PastOnce].[xxx_{column_RA}])
		        from
			        {table_RA} as [PastOnce]
		        where
			        [PastOnce].[xxx_被保険者証番号] = [xxx].[xxx_被保険者証番号]
		        and
			        [PastOnce].[xxx_生年月日] = [xxx].[xxx_生年月日]
		        and
			        [PastOnce].[xxx_性別] = [xxx].[xxx_性別]
		        and
			        [PastOnce].[xxx_氏名カナ] = [xxx].[xxx_氏名カナ]
		        and
			        --カレントレコード未満の集合を対象に
			        [PastOnce].[xxx_年度一意識別キー] < [xxx].[xxx_年度一意識別キー]
	        )
        from
            {table_RA} as [xxx]
        ";

        /// <summary>
        /// Source of the active group and insurer values; doInit reads it directly, so leaving it
        /// null makes doInit throw a NullReferenceException on its first line.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        private mm50simple.mm団体 mmActive団体 = null;

        /// <summary>
        /// Copied from the plugin by doInit and built into each Table_Full name.
        /// </summary>
        internal string kdbActive保険者番号 = string.Empty;
        internal string kdbActive保険者名 = string.Empty;

        /// <summary>
        /// Report numbers in the order doInit adds them (058, 059, 060, 066, 067, 068); callers can
        /// walk this list and look each one up in RptxxxObjList.
        /// </summary>
        internal List<string> RptNoList = new List<string>();
        /// <summary>
        /// Maps a report number to its settings dictionary. Inner keys are a setting name followed
        /// by the report number, such as "Table_Full058". Values are typed object: the Table_Only,
        /// Table_Full and UpdatePastOnceColumns entries are strings, and UpdateColumns is a
        /// List&lt;string&gt;, so readers have to cast.
        /// </summary>
        internal Dictionary<string, Dictionary<string, object>> RptxxxObjList = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// One settings dictionary per report; the same instances are stored in RptxxxObjList, so
        /// changes through either reference show up in both.
        /// </summary>
        private Dictionary<string, object> Rpt058 = new Dictionary<string, object>();
        private Dictionary<string, object> Rpt059 = new Dictionary<string, object>();
        private Dictionary<string, object> Rpt060 = new Dictionary<string, object>();
        private Dictionary<string, object> Rpt066 = new Dictionary<string, object>();
        private Dictionary<string, object> Rpt067 = new Dictionary<string, object>();
        private Dictionary<string, object> Rpt068 = new Dictionary<string, object>();

        /// <summary>
        /// Column lists stored as UpdateColumns entries. The same list objects are referenced from
        /// the report dictionaries, not copied.
        /// </summary>
        private List<string> UpdCols058 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr058 = new Dictionary<string, string>();
        private List<string> UpdCols059 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr059 = new Dictionary<string, string>();
        private List<string> UpdCols060 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr060 = new Dictionary<string, string>();
        private List<string> UpdCols066 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr066 = new Dictionary<string, string>();
        private List<string> UpdCols067 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr067 = new Dictionary<string, string>();
        private List<string> UpdCols068 = new List<string>();
        private Dictionary<string, string> UpdSelfAttr068 = new Dictionary<string, string>();

        /// <summary>
        /// Appended as the last part of each Table_Full name; doInit reads it when it runs, so it
        /// has to be set beforehand. Left empty, names end with a trailing underscore.
        /// </summary>
        internal string GenerationTableSymbol = string.Empty;
        internal string PrefixTableName_Full = string.Empty;
        internal string PrefixTableName_Only = string.Empty;

        private bool Finish_doInit = false;

        internal kdbEng_xxx_ReportsAggregatedObjects() { }

        /// <summary>
        /// Fills the six report dictionaries and RptNoList from fixed values plus the plugin's
        /// insurer number. Every call uses Dictionary.Add, so a second call throws
        /// ArgumentException on the first duplicate key. By then it has already appended another
        /// "058" to RptNoList.
        /// </summary>
        internal void doInit()
        {
            // Copies the plugin's values once; later changes on the plugin are not picked up
            // unless these fields are set again.
            this.mmActive団体 = this.mmActivePlugin.xActive団体;

            this.kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;

            string rno = string.Empty;
            string key = string.Empty;
            string value = string.Empty;

            rno = "058";
            this.RptNoList.Add(rno);

            // Key becomes "Table_Only058"; every setting key here is the setting name followed by
            // the report number.
            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（糖尿病）");
            this.Rpt058.Add(key, value);

            // Example: with insurer number N and GenerationTableSymbol G, the value is
            // [multimarker].[dbo].[kdb_N_058_疾病管理一覧（糖尿病）_G].
            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（糖尿病）", this.GenerationTableSymbol
                );
            this.Rpt058.Add(key, value);

            // Each name must match the bare part of an xxx_ column in CreateTable for
            // UpdateColumns to resolve. The report's own disease comes near the end of the list,
            // followed by 国保有資格者 and the three Multimarker columns.
            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols058.Add("αＧＩ");
            this.UpdCols058.Add("ＳＵ剤");
            this.UpdCols058.Add("グリニド");
            this.UpdCols058.Add("ビグアナイド");
            this.UpdCols058.Add("インスリン抵抗");
            this.UpdCols058.Add("ＤＰＰ４阻害剤");
            this.UpdCols058.Add("インスリン注射");
            this.UpdCols058.Add("HｂA１ｃ検査");
            this.UpdCols058.Add("生活習慣病管理料");
            this.UpdCols058.Add("栄養指導料");
            this.UpdCols058.Add("高血圧症");
            this.UpdCols058.Add("脂質異常症");
            this.UpdCols058.Add("高尿酸血症");
            this.UpdCols058.Add("脂肪肝");
            this.UpdCols058.Add("心筋梗塞");
            this.UpdCols058.Add("狭心症");
            this.UpdCols058.Add("脳出血");
            this.UpdCols058.Add("脳梗塞");
            this.UpdCols058.Add("動脈硬化症");
            this.UpdCols058.Add("網膜症");
            this.UpdCols058.Add("腎症");
            this.UpdCols058.Add("神経障害");
            this.UpdCols058.Add("地域包括診療料等");
            this.UpdCols058.Add("１型糖尿病");
            this.UpdCols058.Add("歯肉炎・歯周病");
            this.UpdCols058.Add("糖尿病");
            this.UpdCols058.Add("国保有資格者");
            // Multimarker_健診データ番号 is an int column, so the caller has to run it through
            // UpdateColumns_Multimarker_健診データ番号 rather than the '○' filter used for the others.
            this.UpdCols058.Add("Multimarker_健診データ");
            this.UpdCols058.Add("Multimarker_保健指導");
            this.UpdCols058.Add("Multimarker_健診データ番号");
            this.Rpt058.Add(key, this.UpdCols058);

            // Value is two names joined by '$'; both parts are 糖尿病 here, so the template resolves
            // to 疾病_糖尿病_昨年度 and xxx_糖尿病, whichever part fills which placeholder.
            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt058.Add(key, string.Format("{0}${1}", "糖尿病", "糖尿病"));

            // Registers this report's settings under its number; the key order matches RptNoList.
            this.RptxxxObjList.Add(rno, this.Rpt058);


            // Same pattern as 058: table names, the columns to copy, then the disease tracked by
            // UpdatePastOnceColumns.
            rno = "059";
            this.RptNoList.Add(rno);

            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（脳卒中）");
            this.Rpt059.Add(key, value);

            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（脳卒中）", this.GenerationTableSymbol
                );
            this.Rpt059.Add(key, value);

            // Uses the 投薬治療 columns 脳卒中, 高血圧症 and 脂質異常症, and the report's own disease 脳卒中, which
            // CreateTable keeps as its own column.
            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols059.Add("脳卒中投薬治療");
            this.UpdCols059.Add("高血圧症投薬治療");
            this.UpdCols059.Add("脂質異常症投薬治療");
            this.UpdCols059.Add("高血圧症");
            this.UpdCols059.Add("脂質異常症");
            this.UpdCols059.Add("高尿酸血症");
            this.UpdCols059.Add("糖尿病");
            this.UpdCols059.Add("脂肪肝");
            this.UpdCols059.Add("心筋梗塞");
            this.UpdCols059.Add("狭心症");
            this.UpdCols059.Add("動脈硬化症");
            this.UpdCols059.Add("網膜症");
            this.UpdCols059.Add("腎症");
            this.UpdCols059.Add("神経障害");
            this.UpdCols059.Add("１型糖尿病");
            this.UpdCols059.Add("歯肉炎・歯周病");
            this.UpdCols059.Add("脳卒中");
            this.UpdCols059.Add("国保有資格者");
            this.UpdCols059.Add("Multimarker_健診データ");
            this.UpdCols059.Add("Multimarker_保健指導");
            this.UpdCols059.Add("Multimarker_健診データ番号");
            this.Rpt059.Add(key, this.UpdCols059);

            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt059.Add(key, string.Format("{0}${1}", "脳卒中", "脳卒中"));

            this.RptxxxObjList.Add(rno, this.Rpt059);


            rno = "060";
            this.RptNoList.Add(rno);

            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（虚血性心疾患）");
            this.Rpt060.Add(key, value);

            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（虚血性心疾患）", this.GenerationTableSymbol
                );
            this.Rpt060.Add(key, value);

            // Adds 虚血性心疾患投薬治療 and ends with the report's own disease, 虚血性心疾患, another column
            // CreateTable keeps separately.
            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols060.Add("高血圧症投薬治療");
            this.UpdCols060.Add("脂質異常症投薬治療");
            this.UpdCols060.Add("虚血性心疾患投薬治療");
            this.UpdCols060.Add("高血圧症");
            this.UpdCols060.Add("脂質異常症");
            this.UpdCols060.Add("高尿酸血症");
            this.UpdCols060.Add("糖尿病");
            this.UpdCols060.Add("脂肪肝");
            this.UpdCols060.Add("脳出血");
            this.UpdCols060.Add("脳梗塞");
            this.UpdCols060.Add("動脈硬化症");
            this.UpdCols060.Add("網膜症");
            this.UpdCols060.Add("腎症");
            this.UpdCols060.Add("神経障害");
            this.UpdCols060.Add("１型糖尿病");
            this.UpdCols060.Add("歯肉炎・歯周病");
            this.UpdCols060.Add("虚血性心疾患");
            this.UpdCols060.Add("国保有資格者");
            this.UpdCols060.Add("Multimarker_健診データ");
            this.UpdCols060.Add("Multimarker_保健指導");
            this.UpdCols060.Add("Multimarker_健診データ番号");
            this.Rpt060.Add(key, this.UpdCols060);

            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt060.Add(key, string.Format("{0}${1}", "虚血性心疾患", "虚血性心疾患"));

            this.RptxxxObjList.Add(rno, this.Rpt060);


            // Reports 066, 067 and 068 share the same five 投薬治療 columns and add 慢性腎臓病 to the
            // disease flags.
            rno = "066";
            this.RptNoList.Add(rno);

            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（高血圧症）");
            this.Rpt066.Add(key, value);

            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（高血圧症）", this.GenerationTableSymbol
                );
            this.Rpt066.Add(key, value);

            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols066.Add("糖尿病投薬治療");
            this.UpdCols066.Add("脳卒中投薬治療");
            this.UpdCols066.Add("虚血性心疾患投薬治療");
            // An entry with '$' holds two names; only the part after '$', 高血圧症投薬治療, exists as an
            // xxx_ column in CreateTable. The caller has to split it before filling the update
            // placeholders.
            this.UpdCols066.Add("高血圧投薬治療$高血圧症投薬治療");
            this.UpdCols066.Add("脂質異常症投薬治療");
            this.UpdCols066.Add("糖尿病");
            this.UpdCols066.Add("脂質異常症");
            this.UpdCols066.Add("高尿酸血症");
            this.UpdCols066.Add("脂肪肝");
            this.UpdCols066.Add("動脈硬化症");
            this.UpdCols066.Add("脳出血");
            this.UpdCols066.Add("脳梗塞");
            this.UpdCols066.Add("狭心症");
            this.UpdCols066.Add("心筋梗塞");
            this.UpdCols066.Add("慢性腎臓病");
            this.UpdCols066.Add("網膜症");
            this.UpdCols066.Add("腎症");
            this.UpdCols066.Add("神経障害");
            this.UpdCols066.Add("１型糖尿病");
            this.UpdCols066.Add("歯肉炎・歯周病");
            this.UpdCols066.Add("高血圧症");
            this.UpdCols066.Add("国保有資格者");
            this.UpdCols066.Add("Multimarker_健診データ");
            this.UpdCols066.Add("Multimarker_保健指導");
            this.UpdCols066.Add("Multimarker_健診データ番号");
            this.Rpt066.Add(key, this.UpdCols066);

            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt066.Add(key, string.Format("{0}${1}", "高血圧症", "高血圧症"));

            this.RptxxxObjList.Add(rno, this.Rpt066);


            rno = "067";
            this.RptNoList.Add(rno);

            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（脂質異常症）");
            this.Rpt067.Add(key, value);

            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（脂質異常症）", this.GenerationTableSymbol
                );
            this.Rpt067.Add(key, value);

            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols067.Add("糖尿病投薬治療");
            this.UpdCols067.Add("脳卒中投薬治療");
            this.UpdCols067.Add("虚血性心疾患投薬治療");
            // Same two-part entry as report 066; without the split, the name before '$' matches no
            // merged column.
            this.UpdCols067.Add("高血圧投薬治療$高血圧症投薬治療");
            this.UpdCols067.Add("脂質異常症投薬治療");
            this.UpdCols067.Add("糖尿病");
            this.UpdCols067.Add("高血圧症");
            this.UpdCols067.Add("高尿酸血症");
            this.UpdCols067.Add("脂肪肝");
            this.UpdCols067.Add("動脈硬化症");
            this.UpdCols067.Add("脳出血");
            this.UpdCols067.Add("脳梗塞");
            this.UpdCols067.Add("狭心症");
            this.UpdCols067.Add("心筋梗塞");
            this.UpdCols067.Add("慢性腎臓病");
            this.UpdCols067.Add("網膜症");
            this.UpdCols067.Add("腎症");
            this.UpdCols067.Add("神経障害");
            this.UpdCols067.Add("１型糖尿病");
            this.UpdCols067.Add("歯肉炎・歯周病");
            this.UpdCols067.Add("脂質異常症");
            this.UpdCols067.Add("国保有資格者");
            this.UpdCols067.Add("Multimarker_健診データ");
            this.UpdCols067.Add("Multimarker_保健指導");
            this.UpdCols067.Add("Multimarker_健診データ番号");
            this.Rpt067.Add(key, this.UpdCols067);

            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt067.Add(key, string.Format("{0}${1}", "脂質異常症", "脂質異常症"));

            this.RptxxxObjList.Add(rno, this.Rpt067);


            // The last report registered; after this, RptNoList holds six numbers and
            // RptxxxObjList holds six dictionaries.
            rno = "068";
            this.RptNoList.Add(rno);

            key = string.Format("{0}{1}", "Table_Only", rno);
            value = string.Format("{0}", "疾病管理一覧（慢性腎臓病）");
            this.Rpt068.Add(key, value);

            key = string.Format("{0}{1}", "Table_Full", rno);
            value = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, rno, "疾病管理一覧（慢性腎臓病）", this.GenerationTableSymbol
                );
            this.Rpt068.Add(key, value);

            key = string.Format("{0}{1}", "UpdateColumns", rno);
            this.UpdCols068.Add("糖尿病投薬治療");
            this.UpdCols068.Add("脳卒中投薬治療");
            this.UpdCols068.Add("虚血性心疾患投薬治療");
            // Same '$' entry as reports 066 and 067, and it has to be split the same way before
            // filling the update placeholders.
            this.UpdCols068.Add("高血圧投薬治療$高血圧症投薬治療");
            this.UpdCols068.Add("脂質異常症投薬治療");
            this.UpdCols068.Add("糖尿病");
            this.UpdCols068.Add("高血圧症");
            this.UpdCols068.Add("脂質異常症");
            this.UpdCols068.Add("高尿酸血症");
            this.UpdCols068.Add("脂肪肝");
            this.UpdCols068.Add("動脈硬化症");
            this.UpdCols068.Add("脳出血");
            this.UpdCols068.Add("脳梗塞");
            this.UpdCols068.Add("狭心症");
            this.UpdCols068.Add("心筋梗塞");
            this.UpdCols068.Add("網膜症");
            this.UpdCols068.Add("腎症");
            this.UpdCols068.Add("神経障害");
            this.UpdCols068.Add("１型糖尿病");
            this.UpdCols068.Add("歯肉炎・歯周病");
            this.UpdCols068.Add("慢性腎臓病");
            this.UpdCols068.Add("国保有資格者");
            this.UpdCols068.Add("Multimarker_健診データ");
            this.UpdCols068.Add("Multimarker_保健指導");
            this.UpdCols068.Add("Multimarker_健診データ番号");
            this.Rpt068.Add(key, this.UpdCols068);

            // Tracks 慢性腎臓病, so UpdatePastOnceColumns fills 疾病_慢性腎臓病_昨年度 from earlier xxx_慢性腎臓病
            // flags.
            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
            this.Rpt068.Add(key, string.Format("{0}${1}", "慢性腎臓病", "慢性腎臓病"));

            this.RptxxxObjList.Add(rno, this.Rpt068);
        }
    }
}
