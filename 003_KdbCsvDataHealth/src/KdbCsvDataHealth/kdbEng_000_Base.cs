/*
 * Reads CSV exports into SQL Server tables, and holds the SQL templates and shared state that
 * derived engines fill in and run. Templates are plain strings with brace placeholders that
 * callers fill by string Replace; {group_重複} and {exist_mm} take the full text of the matching CTE
 * template. A run checks the folder, picks the CSV files whose names match Prefix, and reads each
 * file's 共通部 row into a dictionary. It then creates the main table and its _Temp twin, both keyed
 * on the same five person-and-year columns. The merge templates bulk load rows into the temp table
 * and collapse duplicate keys there. They then delete matching main-table rows before inserting
 * from the temp table.
 */
using mm50simple;
using System;
using System.IO;
using System.Text;
using System.Linq;
using kdbsimple;
using Microsoft.VisualBasic.FileIO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Every field starts empty or at -1, so a derived engine must set CreateTable, Prefix, 帳票No,
    /// PrefixTableName, mmTableList and TargetEncoding before the table and parsing methods here
    /// can run.
    /// </summary>
    internal class kdbEng_000_Base
    {
        /// <summary>
        /// Left empty here; doSQLTableCreate and doSQLTableCreate_Temp only replace {table} in it,
        /// so a derived engine must supply the full CREATE statement.
        /// </summary>
        protected string CreateTable = string.Empty;

        /// <summary>
        /// Each key column name is built from 帳票No, so 帳票No "X" yields [X_生年月日] and so on. Because
        /// all five columns form the primary key, two rows that share all five values cannot both
        /// exist in the main table.
        /// </summary>
        protected string PK_Clus_kdb =
            @"
        ALTER TABLE {table} ADD CONSTRAINT [{pkname}] PRIMARY KEY CLUSTERED
        (
	        [{帳票No}_被保険者証番号] ASC,
	        [{帳票No}_生年月日] ASC,
	        [{帳票No}_性別] ASC,
	        [{帳票No}_氏名カナ] ASC,
	        [{帳票No}_年度一意識別キー] ASC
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
        /// A clustered index that is not unique, on the same five columns as the main key, so the
        /// temp table can hold duplicate keys until the group_重複 templates resolve them.
        /// </summary>
        protected string Idx_Clus_kdb_個人識別_年度一意識別キー =
            @"
        CREATE CLUSTERED INDEX [{idxname}] ON {table}
        (
	        [{帳票No}_被保険者証番号] ASC,
	        [{帳票No}_生年月日] ASC,
	        [{帳票No}_性別] ASC,
	        [{帳票No}_氏名カナ] ASC,
	        [{帳票No}_年度一意識別キー] ASC
        )WITH
        (
	        PAD_INDEX = OFF,
	        STATISTICS_NORECOMPUTE = OFF,
	        SORT_IN_TEMPDB = OFF,
	        IGNORE_DUP_KEY = OFF,
	        DROP_EXISTING = OFF,
	        ONLINE = OFF,
	        ALLOW_ROW_LOCKS = ON,
	        ALLOW_PAGE_LOCKS = ON
        ) ON [PRIMARY]
        ";

        /// <summary>
        /// The template carries no WHERE keyword, so whatever replaces {where} must be the whole
        /// clause, or nothing to delete every row.
        /// </summary>
        protected string DeleteTable = 
            @"
        DELETE FROM {table}
        {where}
        ";

        protected string TruncateTable =
            @"
        TRUNCATE TABLE {table}
        ";

        protected string DropTable =
            @"
        DROP TABLE {table}
        ";

        /// <summary>
        /// FIRSTROW = 1 loads from the first line, so the file must hold no header row.
        /// KEEPIDENTITY keeps identity values from the file rather than generating new ones. The
        /// path in {insertfile} is opened by the database server, not by this process.
        /// </summary>
        protected string temp_bulkinsert =
            @"
        BULK INSERT {table_temp}
        FROM '{insertfile}'
        WITH
        (
	        FIELDTERMINATOR = '\t',
	        ROWTERMINATOR = '\n',
	        FIRSTROW = 1,
	        KEEPIDENTITY
        )
        ";

        /// <summary>
        /// Lists only the five-column keys that occur more than once in the temp table. The
        /// {採用サロゲートキー} and {採用columns} fragments must be aggregate expressions, since the query is
        /// grouped, and they must carry their own separating commas. They must also be aliased
        /// 採用_サロゲートキー and 採用_{column}, because the update and delete templates read those names.
        /// </summary>
        protected string group_重複_CTE =
            @"
        with
        [group_重複] as
        (
	        select
		        [{帳票No}_被保険者証番号],
		        [{帳票No}_生年月日],
		        [{帳票No}_性別],
		        [{帳票No}_氏名カナ],
		        [{帳票No}_年度一意識別キー],
		        {採用サロゲートキー}
		        {採用columns}
	        from
		        {table_temp}
	        group by
		        [{帳票No}_被保険者証番号],
		        [{帳票No}_生年月日],
		        [{帳票No}_性別],
		        [{帳票No}_氏名カナ],
		        [{帳票No}_年度一意識別キー]
	        having
		        count(*) > 1
        )
        ";

        /// <summary>
        /// For every row in a duplicate group, copies the group's 採用_{column} value into {column},
        /// but only when that value is '○'. It has to run before group_重複_delete: once the extra
        /// rows are gone, no group counts more than one row and this update matches nothing.
        /// </summary>
        protected string group_重複_update =
            @"
        {group_重複}

        update
	        [{帳票No}]
        set
	        [{帳票No}].[{帳票No}_{column}] = [group_重複].[採用_{column}]
        from
	        {table_temp} as [{帳票No}]
        inner join
	        [group_重複]
        on
        (
	        [{帳票No}].[{帳票No}_被保険者証番号] = [group_重複].[{帳票No}_被保険者証番号]
	        and
	        [{帳票No}].[{帳票No}_生年月日] = [group_重複].[{帳票No}_生年月日]
	        and
	        [{帳票No}].[{帳票No}_性別] = [group_重複].[{帳票No}_性別]
	        and
	        [{帳票No}].[{帳票No}_氏名カナ] = [group_重複].[{帳票No}_氏名カナ]
	        and
	        [{帳票No}].[{帳票No}_年度一意識別キー] = [group_重複].[{帳票No}_年度一意識別キー]
        )
        where
	        '○' = [group_重複].[採用_{column}]
        ";

        /// <summary>
        /// Keeps, from each duplicate group, only the row whose surrogate key equals 採用_サロゲートキー.
        /// This leaves one row per key, which the main table's primary key requires.
        /// </summary>
        protected string group_重複_delete =
            @"
        {group_重複}

        delete
	        [{帳票No}]
        from
	        {table_temp} as [{帳票No}]
        inner join
	        [group_重複]
        on
        (
	        [{帳票No}].[{帳票No}_被保険者証番号] = [group_重複].[{帳票No}_被保険者証番号]
	        and
	        [{帳票No}].[{帳票No}_生年月日] = [group_重複].[{帳票No}_生年月日]
	        and
	        [{帳票No}].[{帳票No}_性別] = [group_重複].[{帳票No}_性別]
	        and
	        [{帳票No}].[{帳票No}_氏名カナ] = [group_重複].[{帳票No}_氏名カナ]
	        and
	        [{帳票No}].[{帳票No}_年度一意識別キー] = [group_重複].[{帳票No}_年度一意識別キー]
        )
        where
	        [{帳票No}].[{帳票No}_サロゲートキー] <> [group_重複].[採用_サロゲートキー]
        ";

        /// <summary>
        /// Removes every main-table row whose five-column key also appears in the temp table. The
        /// insert that follows then replaces those rows instead of breaking the primary key.
        /// </summary>
        protected string 本table_temp_delete =
            @"
        delete
	        [{帳票No}]
        from
	        {table} as [{帳票No}]
        inner join
	        {table_temp} as [{帳票No_temp}]
        on
        (
	        [{帳票No}].[{帳票No}_被保険者証番号] = [{帳票No_temp}].[{帳票No}_被保険者証番号]
	        and
	        [{帳票No}].[{帳票No}_生年月日] = [{帳票No_temp}].[{帳票No}_生年月日]
	        and
	        [{帳票No}].[{帳票No}_性別] = [{帳票No_temp}].[{帳票No}_性別]
	        and
	        [{帳票No}].[{帳票No}_氏名カナ] = [{帳票No_temp}].[{帳票No}_氏名カナ]
	        and
	        [{帳票No}].[{帳票No}_年度一意識別キー] = [{帳票No_temp}].[{帳票No}_年度一意識別キー]
        )
        ";

        /// <summary>
        /// {insertcolumns} and {selectcolumns} must list matching columns in the same order. Rows
        /// go in ordered by the temp surrogate key.
        /// </summary>
        protected string 本table_temp_insert =
            @"
        insert into
	        {table}
        (
	        {insertcolumns}
        )
        select
	        {selectcolumns}
        from
	        {table_temp}
        order by
	        [{帳票No}_サロゲートキー]
        ";

        /// <summary>
        /// Clears the flag on every row, so rows that no longer match in the update below lose
        /// their old '○'.
        /// </summary>
        protected string kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL =
            @"
        update
	        [{帳票No}]
        set
	        [{帳票No}].[{帳票No}_国保有資格者] = NULL
        from
	        {table} as [{帳票No}]
        ";

        /// <summary>
        /// Marks a row '○' when a ledger row exists for the year given by {被保台帳_最新年度} with a
        /// non-null 国保取得年月日. The WHERE test on a joined column makes the left join behave like an
        /// inner join. The match uses the four person columns plus that year, not 年度一意識別キー.
        /// </summary>
        protected string kdb_057_被保険者管理台帳から国保有資格者を選定する_update =
            @"
        update
	        [{帳票No}]
        set
	        [{帳票No}].[{帳票No}_国保有資格者] = '○'
        from
	        {table} as [{帳票No}]
        left outer join
	        {被保台帳_table} as [057]
        on
        (
	        {被保台帳_最新年度} = [057].[年度]
	        and
	        [{帳票No}].[{帳票No}_被保険者証番号] = [057].[被保険者証番号]
	        and
	        [{帳票No}].[{帳票No}_生年月日] = [057].[生年月日]
	        and
	        [{帳票No}].[{帳票No}_性別] = [057].[性別]
	        and
	        [{帳票No}].[{帳票No}_氏名カナ] = [057].[氏名カナ]
        )
        where
	        [057].[国保取得年月日] is not null
        --and
        --	[057].[国保喪失年月日] is null
        ";

        /// <summary>
        /// Groups checkup rows by person and year. 採用_健診データ is '○' when any row in the group has a
        /// 健診データ番号. 採用_保健指導 is '○' when any joined guidance row has both its number and its
        /// 実施時点コード. 採用_健診データ番号 is the smallest number among rows with 健診回数 = 1; for rows numbered A
        /// at round 1 and B at round 2, it is A, and it is null if no round-1 row exists. Extra
        /// rows from the join do not change these results, since each test only asks whether a
        /// count is above zero.
        /// </summary>
        protected string exist_mm_CTE =
            @"
        with
        [exist_mm] as
        (
	        select
		        [mm共通_v].[個人_被保険者証等番号],
		        [mm共通_v].[個人_生年月日],
		        [mm共通_v].[個人_性別],
		        [mm共通_v].[個人_名前カナ],
		        [mm共通_v].[年度],

		        case when (sum(case when [mm共通_v].[健診_健診データ番号] is not null then 1 else 0 end) > 0) then '○' else null end as [採用_健診データ],
		        case 
			        when 
			        (
				        sum(
					        case 
						        when 
						        (
							        ([保健指導].[保健指導_健診データ番号] is not null) 
							        and 
							        ([保健指導].[保健指導_実施時点コード] is not null)
						        ) then 1 
						        else 0 
					        end
					        ) > 0
			        ) then '○' 
			        else null 
		        end as [採用_保健指導],

		        min(case when [mm共通_v].[健診回数] = 1 then [mm共通_v].[健診_健診データ番号] else null end) as [採用_健診データ番号]--健診回数 = 1
	        from
		        {健診データ} as [mm共通_v]
	        left outer join
		        {保健指導連携データ} as [保健指導]
	        on
		        [mm共通_v].[健診_健診データ番号] = [保健指導].[保健指導_健診データ番号]
	        group by
		        [mm共通_v].[個人_被保険者証等番号],
		        [mm共通_v].[個人_生年月日],
		        [mm共通_v].[個人_性別],
		        [mm共通_v].[個人_名前カナ],
		        [mm共通_v].[年度]
        )
        ";

        /// <summary>
        /// Only rows that match a group with 採用_健診データ set are updated. Rows with no checkup data
        /// keep whatever the three Multimarker columns held before.
        /// </summary>
        protected string exist_mm_update =
            @"
        {exist_mm}

        update
	        [{帳票No}]
        set
	        [{帳票No}].[{帳票No}_Multimarker_健診データ] = [exist_mm].[採用_健診データ],
	        [{帳票No}].[{帳票No}_Multimarker_保健指導] = [exist_mm].[採用_保健指導],
	        [{帳票No}].[{帳票No}_Multimarker_健診データ番号] = [exist_mm].[採用_健診データ番号]
        from
	        {table} as [{帳票No}]
        left outer join
	        [exist_mm]
        on
        (
	        [{帳票No}].[{帳票No}_被保険者証番号] = [exist_mm].[個人_被保険者証等番号]
	        and
	        [{帳票No}].[{帳票No}_生年月日] = [exist_mm].[個人_生年月日]
	        and
	        [{帳票No}].[{帳票No}_性別] = [exist_mm].[個人_性別]
	        and
	        [{帳票No}].[{帳票No}_氏名カナ] = [exist_mm].[個人_名前カナ]
	        and
	        [{帳票No}].[{帳票No}_年度一意識別キー] = [exist_mm].[年度]
        )
        where
	        [exist_mm].[採用_健診データ] is not null
        ";

        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;
        protected mm団体 mmActive団体 = null;
        protected DateTime mm健診年度 = default(DateTime);
        internal string kdbActive保険者番号 = string.Empty;
        internal string kdbActive保険者名 = string.Empty;
        /// <summary>
        /// Used both as a regular expression against file names and as the key into mmTableList;
        /// the temp table's key is Prefix + "_Temp".
        /// </summary>
        internal string Prefix = string.Empty;
        /// <summary>
        /// Substituted for {帳票No} in every template, so it forms the prefix of each column name and
        /// each table alias.
        /// </summary>
        internal string 帳票No = string.Empty;
        protected string HeaderLine = string.Empty;
        /// <summary>
        /// Filled by doTFAnalysis_共通部, which clears it first. Keys derived from the date are
        /// missing when the date text fails to parse.
        /// </summary>
        protected Dictionary<string, string> 共通部 = new Dictionary<string, string>();
        protected Dictionary<string, string> 明細部 = new Dictionary<string, string>();
        protected Dictionary<string, string> 共通部明細部 = new Dictionary<string, string>();
        /// <summary>
        /// This value and 明細部_健診列_IdxEnd form an inclusive range of field indexes read by
        /// Survey_SelfColumn; a derived engine sets both.
        /// </summary>
        protected int 明細部_健診列_IdxBegin = -1;
        protected int 明細部_健診列_IdxEnd = -1;
        /// <summary>
        /// Holds the fragments for the {採用サロゲートキー} and {採用columns} placeholders of group_重複_CTE.
        /// </summary>
        protected string group_重複_CTE_採用サロゲートキー = string.Empty;
        protected List<string> group_重複_CTE_採用Columns = new List<string>();
        protected string SelfColumn = string.Empty;
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();
        internal SqlConnection Singleton_SqlConn = null;
        /// <summary>
        /// Maps Prefix and Prefix + "_Temp" to the table names written into SQL, which may be
        /// bracketed; doSQLTableDrop_OldGeneration ignores "]" when it tests the end of the name.
        /// </summary>
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        /// <summary>
        /// Text removed from the current table name to get the name of the previous table
        /// generation.
        /// </summary>
        protected string GenerationTableSymbol = string.Empty;
        /// <summary>
        /// The name passed to ExistTable; the statements themselves use the mmTableList entry.
        /// </summary>
        internal string PrefixTableName = string.Empty;
        protected DateTime CreatedDate = new DateTime(0);
        protected DateTime ModifiedDate = new DateTime(0);
        protected List<string> NotBldParamList = new List<string>();
        internal string TargetDirectory = string.Empty;
        internal string TargetFile_Full = string.Empty;
        internal string LogDirectory = string.Empty;
        internal string LogFile_Full = string.Empty;
        internal string ExDirectory = string.Empty;
        internal string ExFile_Full = string.Empty;
        protected Encoding TargetEncoding = null;
        internal List<string> NotThrowExList = new List<string>();
        internal List<string> LineList_Ex = new List<string>();
        internal List<string> ExList_DataLine = new List<string>();
        internal List<string> ExList_NotThrow = new List<string>();
        protected bool Finish_doInit = false;
        /// <summary>
        /// Empty hooks for derived engines, one of them taking the active 保険者番号.
        /// </summary>
        internal virtual void doInit(string kdbActive保険者番号) { }
        internal virtual void doInit() { }

        /// <summary>
        /// Throws ApplicationException if the folder is missing or holds no .csv file at its top
        /// level; subfolders are not searched.
        /// </summary>
        internal static void CheckPointLogicException(string dir)
        {
            string message = string.Empty;

            if (!Directory.Exists(dir))
            {
                message = $"{string.Empty}【選択したフォルダ】見つかりませんでした。";
                throw new ApplicationException(message);
            }
            var screening = Directory.GetFiles(dir, @"*.csv", System.IO.SearchOption.TopDirectoryOnly).ToList();
            if (screening.Count <= 0)
            {
                message = $"{string.Empty}【CSVファイル】見つかりませんでした。";
                throw new ApplicationException(message);
            }
        }
        /// <summary>
        /// Appends each top-level CSV whose name without extension matches Prefix to the caller's
        /// list. The regex is not anchored, so Prefix "AB" also matches "xABy". Entries already in
        /// the list count toward the emptiness check. When nothing is found, it throws
        /// ContinueException with Screen false, Write true and an Asterisk icon.
        /// </summary>
        internal virtual void CheckPointLogicException(string dir, List<string> screening)
        {
            string message = string.Empty;
            var csvFiles = Directory.GetFiles(dir, @"*.csv", System.IO.SearchOption.TopDirectoryOnly).ToList();

            string chFile = string.Empty;
            foreach (string targetFile in csvFiles)
            {
                chFile = Path.GetFileNameWithoutExtension(targetFile);
                if (Regex.IsMatch(chFile, Prefix))
                {
                    screening.Add(targetFile);
                }
            }
            if (screening.Count <= 0)
            {
                message = $"【{Prefix}】CSVファイルが見つかりませんでした。";

                var ex = new ContinueException(message);
                ex.Screen = false;
                ex.Write = true;
                ex.MsgBoxIcon = MessageBoxIcon.Asterisk;
                throw ex;
            }
        }

        /// <summary>
        /// Empty hook for a derived engine's main run over a folder.
        /// </summary>
        internal virtual void doExec(string dir) { }

        /// <summary>
        /// Reads the file only as far as the first row whose leading field is "共通部", and maps its
        /// fields into 共通部. Parse failures become ContinueException with Screen and Write set and a
        /// Hand icon.
        /// </summary>
        protected virtual void doTFAnalysis_共通部(string file_full)
        {
            string message = string.Empty;
            using (TextFieldParser tfp = new TextFieldParser(file_full, this.TargetEncoding))
            {
                // フィールドの形式
                tfp.TextFieldType = FieldType.Delimited;
                // 区切り文字
                tfp.SetDelimiters(",");
                // フィールドの前後の空白文字を削除しない
                tfp.TrimWhiteSpace = false;

                try
                {
                    this.共通部.Clear();

                    bool break_off = false;
                    string[] flds = null;
                    while (!tfp.EndOfData)
                    {
                        // break_off is set after the first 共通部 row is handled, so the loop stops
                        // before reading another line.
                        if(break_off)
                        {
                            break;
                        }

                        flds = tfp.ReadFields();
                        if (flds[(int)enumCsvCol.行頭] != "共通部")
                        {
                            continue;
                        }

                        共通部["保険者番号"] = flds[(int)enumCsvCol.共通部_保険者番号];
                        // Pads short numbers to eight digits, so "1234" becomes "00001234". Text
                        // that is not a number throws here and reaches the general catch below.
                        if (共通部["保険者番号"].Length < 8)
                        {
                            共通部["保険者番号"] = String.Format("{0:D8}", Convert.ToInt32(共通部["保険者番号"]));
                        }
                        共通部["保険者名"] = flds[(int)enumCsvCol.共通部_保険者名];
                        共通部["地区名"] = flds[(int)enumCsvCol.共通部_地区名];
                        共通部["作成年月_ＫＤＢ和暦"] = flds[(int)enumCsvCol.共通部_作成年月];

                        string chYMD = string.Empty;
                        DateTime wkDate = new DateTime(0);

                        // The first three characters become the year text. Characters at index 4
                        // and 5 become the month only when the text contains 月; otherwise the
                        // month is 01.
                        string yyyy = 共通部["作成年月_ＫＤＢ和暦"].Substring(0, 3);
                        string mm = string.Empty;
                        if (共通部["作成年月_ＫＤＢ和暦"].Contains("月"))
                        {
                            mm = 共通部["作成年月_ＫＤＢ和暦"].Substring(4, 2);
                        }
                        else
                        {
                            mm = "01";
                        }
                        string dd = "01";

                        chYMD = $"{yyyy}/{mm}/{dd}";
                        // TryParse uses the current culture. On failure none of the derived keys
                        // (作成年度, 診療年度, 作成年月, 診療年月) are added.
                        if(DateTime.TryParse(chYMD, out wkDate))
                        {
                            共通部["作成年度"] = wkDate.ToString("yyyy");
                            if (共通部["作成年月_ＫＤＢ和暦"].Contains("月"))
                            {
                                // The date moves back two months, then runs April to December keep
                                // that year and January to March take the year before. For
                                // example, 2020-05 becomes 2020-03 and gives 2019, while 2020-07
                                // becomes 2020-05 and gives 2020.
                                wkDate = wkDate.AddMonths(-2);
                                switch (Convert.ToInt32(wkDate.ToString("MM")))
                                {
                                    case 4:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 5:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 6:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 7:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 8:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 9:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 10:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 11:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 12:
                                        共通部["診療年度"] = wkDate.ToString("yyyy");
                                        break;
                                    case 1:
                                        共通部["診療年度"] = wkDate.AddYears(-1).ToString("yyyy");
                                        break;
                                    case 2:
                                        共通部["診療年度"] = wkDate.AddYears(-1).ToString("yyyy");
                                        break;
                                    case 3:
                                        共通部["診療年度"] = wkDate.AddYears(-1).ToString("yyyy");
                                        break;
                                }
                            }
                            else
                            {
                                共通部["診療年度"] = 共通部["作成年度"];
                            }

                            // Parsed again because wkDate was shifted two months above.
                            chYMD = $"{yyyy}/{mm}/{dd}";
                            DateTime.TryParse(chYMD, out wkDate);
                            if (共通部["作成年月_ＫＤＢ和暦"].Contains("月"))
                            {
                                共通部["作成年月"] = wkDate.ToString("yyyyMM");
                                共通部["診療年月"] = wkDate.AddMonths(-2).ToString("yyyyMM");
                            }
                            else
                            {
                                // Without a month, "00" stands in for the month, so 作成年度 "2020"
                                // gives "202000".
                                共通部["作成年月"] = 共通部["作成年度"] + "00";
                                共通部["診療年月"] = 共通部["診療年度"] + "00";
                            }

                            共通部["診療年月_ＫＤＢ和暦"] = string.Empty;
                        }

                        break_off = true;
                    }
                }
                catch (MalformedLineException mex)
                {
                    // The message is flattened to one line and the parser's error line number is
                    // added.
                    message = BuilderExceptionMessage(mex).Replace(Environment.NewLine, string.Empty);
                    message += $"[{nameof(TextFieldParser.ErrorLineNumber)}]{tfp.ErrorLineNumber}";

                    var ex = new ContinueException(message);
                    ex.Screen = true;
                    ex.Write = true;
                    ex.MsgBoxIcon = MessageBoxIcon.Hand;
                    throw ex;
                }
                catch (Exception ex2)
                {
                    // Covers any other failure, such as a non-numeric 保険者番号 or a row with too few
                    // fields, and adds a hint naming the file.
                    message = BuilderExceptionMessage(ex2).Replace(Environment.NewLine, string.Empty);
                    message += $"[共通部]解析が失敗しました。（{$"【{Path.GetFileName(file_full)}】CSVファイルの保険者番号を確認して下さい。"}）";

                    var ex = new ContinueException(message);
                    ex.Screen = true;
                    ex.Write = true;
                    ex.MsgBoxIcon = MessageBoxIcon.Hand;
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Empty hooks for derived engines: detail-row parsing, final value conversion, binding CSV
        /// values to command parameters, and inserting rows.
        /// </summary>
        protected virtual void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {

        }

        protected virtual void Convert_FinalValue(Dictionary<string, string> hvlist)
        {

        }

        protected virtual void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {

        }

        /// <summary>
        /// Returns true on the first non-empty field in the inclusive range. For begin 5 and end 7
        /// with fields "", "", "x", it returns true at index 7. Whitespace counts as non-empty.
        /// </summary>
        protected virtual bool Survey_SelfColumn(List<string> fld)
        {
            for (int i = 明細部_健診列_IdxBegin; i <= 明細部_健診列_IdxEnd; i++)
            {
                if (fld[i] != string.Empty)
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual void Insert_SelfData(string file_full, SqlConnection conn)
        {

        }

        /// <summary>
        /// Creates the main table and its primary key named "PK_Clus_" + PrefixTableName only when
        /// the table is missing. An existing table is left unchanged. If Prefix is not a key in
        /// mmTableList, the lookup throws KeyNotFoundException.
        /// </summary>
        internal virtual void doSQLTableCreate()
        {
            string sql = string.Empty;

            if (mm40Database.ExistTable(this.PrefixTableName))
            {

            }
            else
            {
                sql = CreateTable.Replace("{table}", this.mmTableList[this.Prefix]);
                mm40Database.doSqlExec(sql);

                sql = PK_Clus_kdb.Replace("{table}", this.mmTableList[this.Prefix]).Replace("{pkname}", "PK_Clus_" + this.PrefixTableName).Replace("{帳票No}", 帳票No);
                mm40Database.doSqlExec(sql);
            }
        }

        /// <summary>
        /// Creates the temp table the same way, but with the non-unique clustered index instead of
        /// a primary key, so duplicate keys can load.
        /// </summary>
        internal virtual void doSQLTableCreate_Temp()
        {
            string sql = string.Empty;

            if (mm40Database.ExistTable(this.PrefixTableName + "_Temp"))
            {
                
            }
            else
            {
                sql = CreateTable.Replace("{table}", this.mmTableList[this.Prefix + "_Temp"]);
                mm40Database.doSqlExec(sql);

                sql = Idx_Clus_kdb_個人識別_年度一意識別キー.Replace("{table}", this.mmTableList[this.Prefix + "_Temp"]).Replace("{idxname}", "Idx_Clus_" + this.PrefixTableName + "_Temp" + "_個人識別_年度一意識別キー").Replace("{帳票No}", 帳票No);
                mm40Database.doSqlExec(sql);
            }
        }

        /// <summary>
        /// Drops the main table only if it exists, so calling it twice is harmless.
        /// </summary>
        internal virtual void doSQLTableDrop()
        {

            string sql = string.Empty;

            if (mm40Database.ExistTable(this.PrefixTableName))
            {
                sql = DropTable.Replace("{table}", this.mmTableList[this.Prefix]);
                mm40Database.doSqlExec(sql);
            }
            else
            {

            }
        }

        /// <summary>
        /// Drops the temp table only if it exists.
        /// </summary>
        internal virtual void doSQLTableDrop_Temp()
        {
            string sql = string.Empty;

            if (mm40Database.ExistTable(this.PrefixTableName + "_Temp"))
            {
                sql = DropTable.Replace("{table}", this.mmTableList[this.Prefix + "_Temp"]);
                mm40Database.doSqlExec(sql);
            }
            else
            {

            }
        }

        /// <summary>
        /// Derives the previous generation's name by removing GenerationTableSymbol. If that leaves
        /// a trailing "_", it removes "_" plus the symbol instead. For example, "T_G" with symbol
        /// "G" first gives "T_", then "T". Replace removes every occurrence, not just the last.
        /// </summary>
        internal virtual void doSQLTableDrop_OldGeneration()
        {
            string sql = string.Empty;

            string chTable = string.Empty;

            chTable = PrefixTableName.Replace(GenerationTableSymbol, string.Empty);
            if (chTable.EndsWith("_"))
            {
                chTable = PrefixTableName.Replace("_" + GenerationTableSymbol, string.Empty);
            }
            if (mm40Database.ExistTable(chTable))
            {
                // Repeats the same derivation on the SQL-form name, ignoring "]" for the trailing
                // test, so "[T_G]" becomes "[T]".
                chTable = mmTableList[this.Prefix].Replace(GenerationTableSymbol, string.Empty);
                if (chTable.Replace("]",string.Empty).EndsWith("_"))
                {
                    chTable = mmTableList[this.Prefix].Replace("_" + GenerationTableSymbol, string.Empty);
                }

                sql = DropTable.Replace("{table}", chTable);
                mm40Database.doSqlExec(sql);
            }
        }

        /// <summary>
        /// 取り込みエラー（エラー,元の行）からエラーCSVの行を作る：エラー・番号・被保険者証記号・被保険者証番号・氏名カナ・性別・生年月日・年度。
        /// 短い行（解析できない行、見出しのないファイル）の足りない列は空
        /// </summary>
        internal static string BuildErrorCsvLine(string entry)
        {
            // The split ignores CSV quoting, so a field containing a comma shifts every later
            // index.
            string[] parts = entry.Split(',');
            if (parts.Length < 13)
            {
                // Padding adds null entries, which string.Format writes as empty text.
                Array.Resize(ref parts, 13);
            }
            // Picks indexes 0, 2, 3, 4, 7, 8, 10 and 12, so "E,1,2,3,4,5,6,7,8,9,10,11,12" becomes
            // "E,2,3,4,7,8,10,12". Fields past index 12 are dropped.
            return string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", parts[0], parts[2], parts[3], parts[4], parts[7], parts[8], parts[10], parts[12]);
        }

        /// <summary>
        /// Builds a three-line message from the exception type and message; callers strip the line
        /// breaks to get a single line.
        /// </summary>
        internal static string BuilderExceptionMessage(Exception ex)
        {
            string result = string.Empty;

            result += "【想定外エラー】" + Environment.NewLine;
            result += "[エラーの種類]" + ex.GetType().Name + Environment.NewLine;
            result += "[エラーのメッセージ]" + ex.Message + Environment.NewLine;

            return result;
        }
    }
}
