/*
 * Loads the KDB hypertension disease-management CSV (report 066) for the active insurer into the
 * multimarker database. doInit() must run first: it reads plugin state, builds the table names and
 * sets the log and error folders and the encoding. doExec then works in two passes inside one
 * transaction. The first pass checks each file's header block and writes its detail rows to a
 * tab-separated work file; the second pass bulk-loads each work file into a Temp table, merges
 * duplicate people, moves the rows into the main table and marks national-health-insurance
 * eligibility. The fld field carries the current CSV row between the parse loop and the value
 * conversion.
 */
using kdbsimple;
using mm50simple;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
#pragma warning disable CS0108,0114,0618

namespace KdbCsvDataHealth
{
    #region 疾病管理一覧（高血圧症）CSV取込クラス
    /// <summary>
    /// Holds the report-066 settings (prefix, report number, self column, detail-column index
    /// range) on top of the shared import engine. It replaces the detail parsing, value conversion,
    /// parameter binding and post-load SQL steps with versions for this report's columns.
    /// </summary>
    internal class kdbEng_066_疾病管理一覧_高血圧症 : kdbEng_000_Base
    {
        /// <summary>
        /// The form that receives progress and status messages. It is taken from
        /// OuterObjectList["doMessage"] in doInit(), so any message call made before doInit() would
        /// hit null.
        /// </summary>
        private FormDataHelth FormDH = null;
        /// <summary>
        /// Fields of the CSV row being parsed. Convert_FinalValue and Link_CsvAndCmdParameters read
        /// it for the self-column test, so they see whichever row ReadFields returned last.
        /// </summary>
        private string[] fld = null;

        /// <summary>
        /// Only stores the CREATE TABLE template; {table} is filled in elsewhere. Every column
        /// carries the "066_" prefix, which the parser reproduces by prefixing header names with
        /// 帳票No.
        /// </summary>
        internal kdbEng_066_疾病管理一覧_高血圧症() : base()
        {
            // Columns marked as absent from the CSV are computed during import or filled by later
            // SQL. The NOT NULL columns 被保険者証記号 and 氏名カナ are the ones Link_CsvAndCmdParameters
            // turns from DBNull into empty strings.
            CreateTable = @"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [066_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [066_作成年度] [int] NOT NULL,
	            [066_作成年月] [int] NOT NULL,
	            [066_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [066_診療年度] [int] NOT NULL,
	            [066_診療年月] [int] NOT NULL,
            --NULL
	            [066_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [066_地区名] [nvarchar](60) NULL,

	            [066_番号] [bigint] NULL,
            --NOT NULL
	            [066_被保険者証記号] [nvarchar](40) NOT NULL,
	            [066_被保険者証番号] [nvarchar](40) NOT NULL,
	            [066_介護保険被保険者番号] [nvarchar](10) NULL,
	            [066_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [066_氏名カナ] [nvarchar](80) NOT NULL,
	            [066_性別] [int] NOT NULL,
	            [066_年齢] [int] NULL,
	            [066_生年月日] [datetime] NOT NULL,
	            [066_住所] [nvarchar](100) NULL,

	            [066_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [066_年度_数値] [int] NULL,

	            [066_糖尿病投薬治療] [nvarchar](2) NULL,
	            [066_脳卒中投薬治療] [nvarchar](2) NULL,
	            [066_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	            [066_高血圧投薬治療] [nvarchar](2) NULL,
	            [066_脂質異常症投薬治療] [nvarchar](2) NULL,

	            [066_糖尿病] [nvarchar](2) NULL,
	            [066_脂質異常症] [nvarchar](2) NULL,
	            [066_高尿酸血症] [nvarchar](2) NULL,
	            [066_脂肪肝] [nvarchar](2) NULL,
	            [066_動脈硬化症] [nvarchar](2) NULL,
	            [066_脳出血] [nvarchar](2) NULL,
	            [066_脳梗塞] [nvarchar](2) NULL,
	            [066_狭心症] [nvarchar](2) NULL,
	            [066_心筋梗塞] [nvarchar](2) NULL,
	            [066_慢性腎臓病] [nvarchar](2) NULL,
	            [066_網膜症] [nvarchar](2) NULL,
	            [066_腎症] [nvarchar](2) NULL,
	            [066_神経障害] [nvarchar](2) NULL,
	            [066_１型糖尿病] [nvarchar](2) NULL,
	            [066_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [066_作成日時] [datetime] NULL,
	            [066_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [066_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
	            [066_高血圧症] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [066_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [066_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [066_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [066_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";
        }

        /// <summary>
        /// Lighter setup that only fixes the insurer number and the main and Temp table names. It
        /// touches no plugin state, form, log folder or encoding, so it is enough for naming tables
        /// but not for doExec.
        /// </summary>
        internal override void doInit(string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;

            Prefix = "疾病管理一覧（高血圧症）";
            帳票No = "066";

            this.GenerationTableSymbol = "A";

            string tableText = string.Empty;
            // Full three-part name, shaped as
            // [multimarker].[dbo].[kdb_<insurer>_066_疾病管理一覧（高血圧症）_A], with generation symbol "A"
            // as the last part.
            mmTableList[this.Prefix] = string.Format(
                "[{0}].[{1}].[kdb_{2}_{3}_{4}_{5}]"
                , "multimarker"
                , "dbo"
                , this.kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol);

            // The Temp table has the same name plus "_Temp". Insert_SelfData bulk-loads each file
            // into it before moving the rows into the main table.
            mmTableList[this.Prefix + "_Temp"] = string.Format(
                "[{0}].[{1}].[kdb_{2}_{3}_{4}_{5}_{6}]"
                , "multimarker"
                , "dbo"
                , kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol
                , "Temp");

            // Bare table name without brackets or schema, e.g. kdb_<insurer>_066_疾病管理一覧（高血圧症）_A.
            // The parser passes it to the INFORMATION_SCHEMA lookup, which matches on the plain
            // name.
            tableText = string.Format(
                "[kdb_{0}_{1}_{2}_{3}]"
                , this.kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);

            this.PrefixTableName = tableText;
        }

        /// <summary>
        /// Full setup before an import. It copies the active organisation, year and insurer from
        /// the plugin, then builds the same table names as the overload above. It also adds the
        /// three lookup tables, the log and error folders and the Shift_JIS encoding used for
        /// reading and writing files.
        /// </summary>
        internal override void doInit()
        {
            // These values come from the active plugin at this moment; changing the selected
            // organisation later has no effect until doInit() runs again.
            this.mmStatus = this.mmActivePlugin.Status;
            this.mmActive団体 = this.mmActivePlugin.xActive団体;
            this.mm健診年度 = this.mmActivePlugin.x健診年度;

            this.kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;

            Prefix = "疾病管理一覧（高血圧症）";
            帳票No = "066";
            HeaderLine = string.Empty;

            // Inclusive field-index range 12 to 30 of the detail columns counted as health-check
            // data. It is set here for the base engine and is not read directly in this class.
            明細部_健診列_IdxBegin = 12;
            明細部_健診列_IdxEnd = 30;

            // Name of the computed column 066_高血圧症. Convert_FinalValue and
            // Link_CsvAndCmdParameters give it "○" when Survey_SelfColumn accepts the raw row.
            this.SelfColumn = "高血圧症";

            // A cast, so an entry of another type under "doMessage" throws InvalidCastException
            // here, before any import starts.
            FormDH = (FormDataHelth)this.OuterObjectList["doMessage"];

            this.GenerationTableSymbol = "A";

            string tableText = string.Empty;
            mmTableList[this.Prefix] = string.Format(
                "[{0}].[{1}].[kdb_{2}_{3}_{4}_{5}]"
                , "multimarker"
                , "dbo"
                , this.kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol);

            mmTableList[this.Prefix + "_Temp"] = string.Format(
                "[{0}].[{1}].[kdb_{2}_{3}_{4}_{5}_{6}]"
                , "multimarker"
                , "dbo"
                , this.kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol
                , "Temp");

            tableText = string.Format(
                "[kdb_{0}_{1}_{2}_{3}]"
                , this.kdbActive保険者番号
                , this.帳票No
                , this.Prefix
                , this.GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);

            this.PrefixTableName = tableText;

            // Insurer-specific register table, e.g. [multimarker].[dbo].[kdb_<insurer>_被保険者管理台帳].
            // The eligibility step reads its latest 年度 from it.
            mmTableList["被保険者管理台帳"] = string.Format(
                "[{0}].[{1}].[{2}_{3}_{4}]"
                , "multimarker"
                , "dbo"
                , "kdb"
                , this.kdbActive保険者番号
                , "被保険者管理台帳");

            // Derives the health-check table from the organisation's common view name by swapping
            // the "_共通_v" part for "_健診データ". A name ending in "X_共通_v" becomes "X_健診データ".
            tableText = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
            tableText = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tableText);
            mmTableList["健診データ"] = tableText;

            tableText = mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導連携データ").Replace("mm40_", "mm40_");
            tableText = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tableText);
            mmTableList["保健指導連携データ"] = tableText;

            // Work files and the log go under <output folder>\KDB分析ソフト\<form caption>\. The
            // bulk-insert files are written to this folder and deleted again after loading.
            this.LogDirectory = string.Format(@"{0}\{1}\{2}\", mmActive団体.出力先フォルダ, @"KDB分析ソフト", FormDH.Text);
            this.LogFile_Full = string.Format("{0}.log", @"作業履歴");
            this.LogFile_Full = string.Format("{0}{1}", this.LogDirectory, this.LogFile_Full);
            this.ExDirectory = string.Format(@"{0}\{1}\{2}\{3}\", mmActive団体.出力先フォルダ, @"KDB分析ソフト", FormDH.Text, @"エラー");
            this.ExFile_Full = string.Empty;

            // Both the source CSV and the work and error files use Shift_JIS, so fields that
            // cannot be encoded in it would not round-trip.
            TargetEncoding = Encoding.GetEncoding("Shift_JIS");
        }

        /// <summary>
        /// Imports every CSV found in dir. All parsing happens in the first loop and all database
        /// loading in the second. Because both run inside one transaction, a failure in any file
        /// undoes the database changes made for all files.
        /// </summary>
        internal override void doExec(string dir)
        {
            string el_Message = string.Empty;

            this.TargetDirectory = dir;

            List<string> TargetFiles = new List<string>();
            // Fills TargetFiles with the files to import from TargetDirectory.
            CheckPointLogicException(TargetDirectory, TargetFiles);

            using (SqlConnection conn = mm40Database.zzzSqlConnection())
            {
                // RequiresNew keeps this import out of any caller's transaction. A zero timeout is
                // taken by System.Transactions as no timeout, capped by the machine maximum.
                using (TransactionScope tras = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                {
                    // Opened inside the scope so the connection enlists in this transaction and
                    // every command in Insert_SelfData shares it.
                    conn.Open();
                    foreach (string utgt in TargetFiles)
                    {
                        el_Message = string.Format("【{0}】ファイルの取り込みを開始します。", Path.GetFileName(utgt));
                        this.FormDH.doMessage(el_Message, true);

                        doTFAnalysis_共通部(utgt);
                        // Guards against loading another insurer's data into this insurer's
                        // tables. Throwing here leaves the scope without Complete, so nothing from
                        // earlier files is committed either.
                        if (kdbActive保険者番号 != 共通部["保険者番号"])
                        {
                            el_Message = string.Format("【{0}】CSVファイルの保険者番号を確認して下さい。", Path.GetFileName(utgt));
                            el_Message = el_Message + string.Format(@"マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。", this.kdbActive保険者番号);

                            ContinueException ce = new ContinueException(el_Message);
                            ce.Screen = true;
                            ce.Write = true;
                            ce.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Error;

                            throw ce;
                        }

                        el_Message = string.Format("[{0}]解析が完了しました。", "共通部");
                        this.FormDH.doMessage(el_Message, true);

                        // The insurer name is taken over only when the file supplies a non-blank
                        // one; the last non-blank name among the files is the one later saved to
                        // the insurer list.
                        if (共通部["保険者名"].Trim() != string.Empty)
                        {
                            kdbActive保険者名 = 共通部["保険者名"].Trim();
                        }

                        // Writes the file's cleaned rows to a work file in LogDirectory and its
                        // rejected rows to the error folder. Nothing goes to the database in this
                        // step.
                        doTFAnalysis_明細部(utgt, conn);

                        el_Message = string.Format("[{0}]解析が完了しました。", "明細部");
                        this.FormDH.doMessage(el_Message, true);

                        el_Message = string.Format("【{0}】CSVファイルの取り込みが完了しました。", Path.GetFileName(utgt));
                        this.FormDH.doMessage(el_Message, true);
                    }

                    el_Message = string.Format("【{0}】{1}を開始します。", Prefix, string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定"));
                    this.FormDH.doMessage(el_Message, true);
                    // Second pass in the same file order. Each call reads, and then deletes, the
                    // work file that doTFAnalysis_明細部 wrote for that CSV.
                    foreach (string ifile in TargetFiles)
                    {
                        this.Insert_SelfData(ifile, conn);
                    }
                    el_Message = string.Format("【{0}】{1}が完了しました。", Prefix, string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定"));
                    this.FormDH.doMessage(el_Message, true);

                    // Only reached when every file has loaded without an exception; the commit
                    // happens when the scope is disposed.
                    tras.Complete();
                }
            }

            // Runs after the transaction has ended, so it is not rolled back with the import and
            // does not happen at all if the import threw.
            kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);
        }

        #region 各ファイルの取込から、マルチマーカーに挿入するまでの基幹の一連の流れ
        /// <summary>
        /// Loads one file's work file into the database in six SQL stages, advancing the progress
        /// bar after each: bulk load into Temp, merge flags across duplicates, delete duplicates,
        /// clear matching rows from the main table, copy from Temp, and mark NHI eligibility.
        /// SqlException and any other exception are wrapped in ContinueException with an error
        /// icon, shown on screen and written to the log.
        /// </summary>
        protected override void Insert_SelfData(string file_full, SqlConnection conn)
        {
            string el_Message = string.Empty;

            try
            {
                string inTable = mmTableList[this.Prefix];
                string tempTable = mmTableList[this.Prefix + "_Temp"];

                string kariTable被保険者管理台帳 = mmTableList["被保険者管理台帳"];
                string kariTable健診データ = mmTableList["健診データ"];
                string kariTable保健指導連携データ = mmTableList["保健指導連携データ"];

                string tmp_sql = string.Empty;
                string tmp_wheres = string.Empty;
                string tmp_cols = string.Empty;
                int tmp_int = -1;
                
                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 0;
                cmd.Connection = conn;

                // The same progress bar the parser used; its range is reset here to count the
                // stages instead of lines.
                ProgressBar pb = (System.Windows.Forms.ProgressBar)this.OuterObjectList["pbTFParser"];

                pb.Minimum = 0;
                // One step for the bulk load plus six more. The seventh increment at the end of
                // the method brings Value exactly to Maximum.
                pb.Maximum = 1 + 6;
                pb.Value = pb.Minimum;
                
                #region 作業用Tableにからインポートする
                // Must match the path built in doTFAnalysis_明細部: the log folder plus "<csv
                // name>_insertfile<extension>".
                string bulkinsert_file = $@"{LogDirectory}{Path.GetFileNameWithoutExtension(file_full)}_insertfile{Path.GetExtension(file_full)}";

                tmp_sql = temp_bulkinsert;
                tmp_sql = tmp_sql.Replace(@"{table_temp}", tempTable).Replace(@"{insertfile}", bulkinsert_file);
                cmd.CommandText = tmp_sql;
                try
                {
                    // Runs the shared bulk-insert template against the Temp table with the work
                    // file as source.
                    cmd.ExecuteNonQuery();

                    pb.Value = pb.Value + 1;
                }
                finally
                {
                    //BulkInsert用テンポラリファイルを削除する
                    if (File.Exists(bulkinsert_file))
                    {
                        // The work file is removed even when the bulk load fails, so a retry must
                        // parse the CSV again to recreate it.
                        File.Delete(bulkinsert_file);
                    }
                }
                #endregion

                #region 重複テーブルから各種集約項目を必要とする
                // Supplies the lowest surrogate key of each duplicate group as 採用_サロゲートキー. It is
                // only used for the delete stage below; the merge stage gets an empty key part.
                string cte0161token = @"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace(@"{帳票No}", 帳票No);

                // For each flag column, a group gets "○" when at least one of its rows has "○",
                // otherwise NULL. For example, two rows for one person with 脳梗塞 "○" and NULL merge
                // to "○".
                string cte07_8token = @"
		        case when (sum(case when [{帳票No}_糖尿病投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病投薬治療],
		        case when (sum(case when [{帳票No}_脳卒中投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳卒中投薬治療],
		        case when (sum(case when [{帳票No}_虚血性心疾患投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_虚血性心疾患投薬治療],
		        case when (sum(case when [{帳票No}_高血圧投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧投薬治療],
		        case when (sum(case when [{帳票No}_脂質異常症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症投薬治療],

		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病],
		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症],
		        case when (sum(case when [{帳票No}_高尿酸血症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高尿酸血症],
		        case when (sum(case when [{帳票No}_脂肪肝] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂肪肝],
		        case when (sum(case when [{帳票No}_動脈硬化症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_動脈硬化症],
		        case when (sum(case when [{帳票No}_脳出血] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳出血],
		        case when (sum(case when [{帳票No}_脳梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳梗塞],
		        case when (sum(case when [{帳票No}_狭心症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_狭心症],
		        case when (sum(case when [{帳票No}_心筋梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_心筋梗塞],
		        case when (sum(case when [{帳票No}_慢性腎臓病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_慢性腎臓病],
		        case when (sum(case when [{帳票No}_網膜症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_網膜症],
		        case when (sum(case when [{帳票No}_腎症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_腎症],
		        case when (sum(case when [{帳票No}_神経障害] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_神経障害],
		        case when (sum(case when [{帳票No}_１型糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_１型糖尿病],
		        case when (sum(case when [{帳票No}_歯肉炎・歯周病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_歯肉炎・歯周病],

		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症]
                ".Replace(@"{帳票No}", 帳票No);

                // The 21 flag columns rewritten from the merged values, one UPDATE per column. The
                // list must match the 採用_ names above, since each update refers to 採用_{column}.
                List<string> UpdColumn = new List<string>();
                UpdColumn.Add("糖尿病投薬治療");
                UpdColumn.Add("脳卒中投薬治療");
                UpdColumn.Add("虚血性心疾患投薬治療");
                UpdColumn.Add("高血圧投薬治療");
                UpdColumn.Add("脂質異常症投薬治療");
                UpdColumn.Add("糖尿病");
                UpdColumn.Add("脂質異常症");
                UpdColumn.Add("高尿酸血症");
                UpdColumn.Add("脂肪肝");
                UpdColumn.Add("動脈硬化症");
                UpdColumn.Add("脳出血");
                UpdColumn.Add("脳梗塞");
                UpdColumn.Add("狭心症");
                UpdColumn.Add("心筋梗塞");
                UpdColumn.Add("慢性腎臓病");
                UpdColumn.Add("網膜症");
                UpdColumn.Add("腎症");
                UpdColumn.Add("神経障害");
                UpdColumn.Add("１型糖尿病");
                UpdColumn.Add("歯肉炎・歯周病");
                UpdColumn.Add("高血圧症");

                // Grouping CTE with the aggregated flag columns and no key column, reused by every
                // per-column update below.
                tmp_cols = group_重複_CTE;
                tmp_cols = tmp_cols.Replace(@"{帳票No}", 帳票No).Replace(@"{採用サロゲートキー}", string.Empty).Replace(@"{採用columns}", cte07_8token).Replace(@"{table_temp}", tempTable);

                // Runs one statement per column, so a failure part-way leaves earlier columns
                // updated; the surrounding transaction rolls them back.
                foreach (string colname in UpdColumn)
                {
                    tmp_sql = group_重複_update;
                    tmp_sql = tmp_sql.Replace(@"{group_重複}", tmp_cols).Replace(@"{帳票No}", 帳票No).Replace(@"{column}", colname).Replace(@"{table_temp}", tempTable);

                    cmd.CommandText = tmp_sql;
                    cmd.ExecuteNonQuery();
                }

                pb.Value = pb.Value + 1;

                el_Message = string.Format("[{0}]完了しました。", "医療（レセプト）の集約");
                this.FormDH.doMessage(el_Message, true);
                #endregion

                #region 重複を削除する
                // Same CTE rebuilt with only the minimum surrogate key, so the delete template has
                // one kept key per duplicate group.
                tmp_cols = group_重複_CTE;
                tmp_cols = tmp_cols.Replace(@"{帳票No}", 帳票No).Replace(@"{採用サロゲートキー}", cte0161token).Replace(@"{採用columns}", string.Empty).Replace(@"{table_temp}", tempTable);

                tmp_sql = group_重複_delete;
                tmp_sql = tmp_sql.Replace(@"{group_重複}", tmp_cols).Replace(@"{帳票No}", 帳票No).Replace(@"{table_temp}", tempTable);

                cmd.CommandText = tmp_sql;
                cmd.ExecuteNonQuery();

                pb.Value = pb.Value + 1;

                // Clears rows in the main table that match the incoming Temp rows. The template
                // gets both "066" and "066_temp" as column prefixes, so it can tell the two
                // tables' columns apart.
                tmp_sql = 本table_temp_delete;
                tmp_sql = tmp_sql.Replace(@"{帳票No}", 帳票No).Replace(@"{帳票No_temp}", 帳票No + "_temp").Replace(@"{table}", inTable).Replace(@"{table_temp}", tempTable);

                cmd.CommandText = tmp_sql;
                cmd.ExecuteNonQuery();

                pb.Value = pb.Value + 1;

                // The same 44-column list serves as both the insert and the select columns. It
                // leaves out the identity key and the three Multimarker columns, so this copy does
                // not write those.
                cte0161token = @"
	            [{帳票No}_作成年度],
	            [{帳票No}_作成年月],
	            [{帳票No}_作成年月_ＫＤＢ和暦],
	            [{帳票No}_診療年度],
	            [{帳票No}_診療年月],
	            [{帳票No}_診療年月_ＫＤＢ和暦],
	            [{帳票No}_地区名],
	            [{帳票No}_番号],
	            [{帳票No}_被保険者証記号],
	            [{帳票No}_被保険者証番号],
	            [{帳票No}_介護保険被保険者番号],
	            [{帳票No}_氏名],
	            [{帳票No}_氏名カナ],
	            [{帳票No}_性別],
	            [{帳票No}_年齢],
	            [{帳票No}_生年月日],
	            [{帳票No}_住所],
	            [{帳票No}_年度],
	            [{帳票No}_年度_数値],
	            [{帳票No}_糖尿病投薬治療],
	            [{帳票No}_脳卒中投薬治療],
	            [{帳票No}_虚血性心疾患投薬治療],
	            [{帳票No}_高血圧投薬治療],
	            [{帳票No}_脂質異常症投薬治療],
	            [{帳票No}_糖尿病],
	            [{帳票No}_脂質異常症],
	            [{帳票No}_高尿酸血症],
	            [{帳票No}_脂肪肝],
	            [{帳票No}_動脈硬化症],
	            [{帳票No}_脳出血],
	            [{帳票No}_脳梗塞],
	            [{帳票No}_狭心症],
	            [{帳票No}_心筋梗塞],
	            [{帳票No}_慢性腎臓病],
	            [{帳票No}_網膜症],
	            [{帳票No}_腎症],
	            [{帳票No}_神経障害],
	            [{帳票No}_１型糖尿病],
	            [{帳票No}_歯肉炎・歯周病],
	            [{帳票No}_作成日時],
	            [{帳票No}_更新日時],
	            [{帳票No}_年度一意識別キー],
	            [{帳票No}_高血圧症],
	            [{帳票No}_国保有資格者]
                ".Replace(@"{帳票No}", 帳票No);

                // Copies the de-duplicated Temp rows into the main table.
                tmp_sql = 本table_temp_insert;
                tmp_sql = tmp_sql.Replace(@"{table}", inTable).Replace(@"{insertcolumns}", cte0161token).Replace(@"{selectcolumns}", cte0161token).Replace(@"{table_temp}", tempTable).Replace(@"{帳票No}", 帳票No);

                cmd.CommandText = tmp_sql;
                cmd.ExecuteNonQuery();
                
                pb.Value = pb.Value + 1;

                el_Message = string.Format("[{0}]完了しました。", "重複した人の集約");
                this.FormDH.doMessage(el_Message, true);
                #endregion

                #region 被保険者管理台帳から国保資格有を選定する。
                //マルチマーカーにDBとして格納しているKDBの名寄せテーブルではない。
                //KDB分析ソフトの[046_被保険者管理台帳]に存在しているKDBの被保険者の台帳

                //066_国保有資格者にNULLで更新する
                tmp_sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;
                // Clears 066_国保有資格者 before recalculating it, so rows that no longer match the
                // register do not keep an old mark.
                tmp_sql = tmp_sql.Replace(@"{帳票No}", 帳票No).Replace(@"{table}", inTable);

                cmd.CommandText = tmp_sql;
                cmd.ExecuteNonQuery();

                //最新年度を見つける
                tmp_sql = @"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ".Replace(@"{table}", kariTable被保険者管理台帳);

                // Reads the single max(年度) value from the register and converts it with sqlCInt;
                // the next update only considers that year.
                tmp_int = mm40Database.sqlCInt(kdb保険者一覧.doSqlQuery(tmp_sql, conn).Rows[0][0]);

                //国保有資格者を更新する
                tmp_sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;

                // Fills the register table and its latest year into the eligibility update
                // template.
                tmp_sql = tmp_sql.Replace(@"{帳票No}", 帳票No).Replace(@"{table}", inTable).Replace(@"{被保台帳_table}", kariTable被保険者管理台帳).Replace(@"{被保台帳_最新年度}", tmp_int.ToString());

                cmd.CommandText = tmp_sql;
                cmd.ExecuteNonQuery();

                pb.Value = pb.Value + 1;

                el_Message = string.Format("[{0}]完了しました。", "国保有資格者の判定");
                this.FormDH.doMessage(el_Message, true);
                #endregion

                // Final step that takes the bar from 6 to its maximum of 7.
                pb.Value = pb.Value + 1;
            }
            catch (SqlException ex)
            {
                // Adds the SQL severity class, error number and line in the batch to the flattened
                // message, so the failing statement can be traced from the log.
                el_Message = kdbEng_000_Base.BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
                el_Message = el_Message + string.Format("[{0}]{1}", "Class", ex.Class);
                el_Message = el_Message + string.Format("[{0}]{1}", "Number", ex.Number);
                el_Message = el_Message + string.Format("[{0}]{1}", "LineNumber", ex.LineNumber);

                ContinueException ce = new ContinueException(el_Message);
                ce.Screen = true;
                ce.Write = true;
                ce.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Error;

                throw ce;
            }
            catch (Exception ex)
            {
                // Covers file deletion, lookup and cast failures, reported the same way but
                // without SQL details.
                el_Message = kdbEng_000_Base.BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);

                ContinueException ce = new ContinueException(el_Message);
                ce.Screen = true;
                ce.Write = true;
                ce.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Error;

                throw ce;
            }
            finally
            {
            }
        }
        #endregion

        #region 独自コード
        /// <summary>
        /// Parses one CSV's detail rows into tab-separated lines shaped like the destination table
        /// and writes them to the work file. Rows it cannot read or that lack key fields go to
        /// error files in ExDirectory. It also fills HeaderLine, which the error CSV reuses.
        /// </summary>
        protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {
            string el_Message = string.Empty;

            // TrimWhiteSpace is off, so values keep their spaces; the checks below trim them only
            // for the blank test, and Convert_FinalValue trims each value.
            using (TextFieldParser CsvFile = new TextFieldParser(file_full, this.TargetEncoding))
            {
                CsvFile.TextFieldType = FieldType.Delimited;
                CsvFile.SetDelimiters(new string[] { "," });
                CsvFile.TrimWhiteSpace = false;

                // Column names of the main table drive the output layout, so every line has one
                // value per table column whatever columns the CSV itself has.
                List<String> prefixedColumns = kdbsimple.Affect.Get_INFORMATION_SCHEMA_COLUMNS(this.PrefixTableName, conn).AsEnumerable().Select(i => i.Field<string>(0)).ToList();

                // A single timestamp for the whole file, so every row of one import gets the same
                // 作成日時.
                this.CreatedDate = DateTime.Now;
                this.NotBldParamList.Clear();
                // The identity column is excluded from the row layout; the running counter hc is
                // written in front of each line instead.
                this.NotBldParamList.Add(string.Format("{0}_{1}", this.帳票No, "サロゲートキー"));

                List<string> lstOutput = new List<string>();
                ProgressBar pb = (System.Windows.Forms.ProgressBar)this.OuterObjectList["pbTFParser"];

                //プログレスバー、パーセンテージの更新の為
                pb.Minimum = 0;
                // Counts physical lines by reading the file once more. It is used only as the
                // bar's maximum; each record read advances the bar by one.
                pb.Maximum = File.ReadAllLines(file_full).Length;
                pb.Value = pb.Minimum;

                // Counter written as each output line's first value. It also counts rejected and
                // skipped detail rows, so numbers have gaps: detail rows valid, missing sex, valid
                // produce lines numbered 1 and 3.
                int hc = 0;
                HeaderLine = string.Empty;

                this.ExList_DataLine.Clear();
                this.ExList_NotThrow.Clear();
                while (!CsvFile.EndOfData)
                {
                    try
                    {
                        fld = CsvFile.ReadFields();
                    }
                    catch (MalformedLineException e)
                    {
                        // Unreadable lines are logged twice: the line number alone goes to the
                        // exception list, and the message with the raw text goes to the error CSV.
                        // Parsing then goes on with the next record.
                        this.ExList_NotThrow.Add(string.Format("[{0}]{1}", "ErrorLineNumber", CsvFile.ErrorLineNumber));

                        el_Message = kdbEng_000_Base.BuilderExceptionMessage(e).Replace(Environment.NewLine, string.Empty);
                        el_Message = el_Message + string.Format("[{0}]{1}", "ErrorLineNumber", CsvFile.ErrorLineNumber);

                        ExList_DataLine.Add(string.Format("{0},{1}", el_Message, CsvFile.ErrorLine));

                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    // Only the header whose second field is "番号" becomes HeaderLine; other header
                    // rows just advance the bar.
                    if (fld[0] == @"レコード種別")
                    {
                        //明細ヘッダ行
                        if (fld[1] == @"番号")
                        {
                            HeaderLine = string.Join(",", fld);
                        }
                        pb.Value = pb.Value + 1;
                    }
                    else
                    {
                        // Rows of other record types, such as the common block, are skipped
                        // without an error entry.
                        if (fld[0].Trim() != @"明細部")
                        {
                            pb.Value = pb.Value + 1;
                            continue;
                        }

                        // Fields 3, 7 and 9 must be non-blank. Each missing one produces an
                        // error-CSV line naming the field, checked in that order, so a row lacking
                        // both reports only the first.
                        if (fld[3].Trim() == string.Empty)
                        {
                            el_Message = string.Format("[{0}]設定されていません。", "被保険者証番号");
                            ExList_DataLine.Add(string.Format("{0},{1}", el_Message, string.Join(",", fld)));

                            hc++;

                            pb.Value = pb.Value + 1;
                            continue;
                        }

                        if (fld[7].Trim() == string.Empty)
                        {
                            el_Message = string.Format("[{0}]設定されていません。", "性別");
                            ExList_DataLine.Add(string.Format("{0},{1}", el_Message, string.Join(",", fld)));

                            hc++;

                            pb.Value = pb.Value + 1;
                            continue;
                        }

                        if (fld[9].Trim() == string.Empty)
                        {
                            el_Message = string.Format("[{0}]設定されていません。", "生年月日");
                            ExList_DataLine.Add(string.Format("{0},{1}", el_Message, string.Join(",", fld)));

                            hc++;

                            pb.Value = pb.Value + 1;
                            continue;
                        }

                        // A row with a blank field 11 is dropped without an error entry, unlike
                        // the three checks above.
                        if (fld[11].Trim() == string.Empty)
                        {                          
                            hc++;

                            pb.Value = pb.Value + 1;
                            continue;
                        }

                        // Maps header names to this row's values. A detail row seen before the
                        // "番号" header would be mapped against an empty header.
                        kdbsimple.Affect.Link_HeaderAndValue(HeaderLine.Split(',').ToList(), fld.ToList(), 明細部, true);

                        共通部明細部.Clear();
                        // Merges the common block and this row under "066_"-prefixed keys,
                        // matching the table's column names.
                        kdbsimple.Affect.Link_HeaderAndValue(共通部.Keys.Select(i => string.Format("{0}_{1}", this.帳票No, i)).ToList(), 共通部.Values.ToList(), 共通部明細部, false);
                        kdbsimple.Affect.Link_HeaderAndValue(明細部.Keys.Select(i => string.Format("{0}_{1}", this.帳票No, i)).ToList(), 明細部.Values.ToList(), 共通部明細部, false);
                        明細部.Clear();

                        #region 追加列や欠損列で内容が異なっても同一依頼として分析ソフトで扱えるように
                        // Rebuilds the row in table-column order, filling empty strings for
                        // columns the CSV lacks and dropping CSV columns the table does not have.
                        foreach (string iscol in prefixedColumns)
                        {
                            if ((this.NotBldParamList.Any(i => i == iscol)))
                            {
                                continue;
                            }

                            if ((共通部明細部.Keys.Any(i => i == iscol)))
                            {
                                明細部.Add(iscol, 共通部明細部[iscol]);
                            }
                            else
                            {
                                明細部.Add(iscol, string.Empty);
                            }
                        }

                        // The rebuilt row replaces the merged one as a separate copy, while 明細部
                        // keeps the same content until it is cleared for the next row.
                        共通部明細部 = null;
                        共通部明細部 = new Dictionary<string, string>(明細部);
                        #endregion

                        // Normalises values in place; its special cases must run before the values
                        // are joined below.
                        Convert_FinalValue(共通部明細部);
                        
                        hc++;

                        pb.Value = pb.Value + 1;
                        // Tab-joined in the dictionary's enumeration order, i.e. the table-column
                        // order built above, with hc in front.
                        lstOutput.Add(string.Format("{0}\t", hc.ToString()) + string.Join("\t", 共通部明細部.Select(i => i.Value).ToArray()));
                        // Lets the form repaint and update the bar during long files.
                        Application.DoEvents();
                    }
                }

                string bulkinsert_file = string.Empty;
                try
                {
                    // Same path that Insert_SelfData reads and then deletes; the log folder is
                    // created if it is missing.
                    bulkinsert_file = $@"{LogDirectory}{Path.GetFileNameWithoutExtension(file_full)}_insertfile{Path.GetExtension(file_full)}";
                    if (!Directory.Exists(System.IO.Path.GetDirectoryName(bulkinsert_file)))
                    {
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(bulkinsert_file));
                    }
                    File.WriteAllLines(bulkinsert_file, lstOutput.ToArray(), TargetEncoding);
                    
                    // Adds a read-allow rule for Everyone, applied only on Windows NT platforms,
                    // so accounts other than this process can open the file given to the
                    // bulk-insert SQL.
                    System.Security.AccessControl.FileSecurity fileSecurity5 = new System.Security.AccessControl.FileSecurity();
                    System.Security.AccessControl.FileSystemAccessRule rule5 =
                    new System.Security.AccessControl.FileSystemAccessRule(
                    "Everyone",
                    System.Security.AccessControl.FileSystemRights.Read,
                    System.Security.AccessControl.AccessControlType.Allow);

                    fileSecurity5.AddAccessRule(rule5);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(bulkinsert_file, fileSecurity5);
                }
                catch (Exception ex)
                {
                    // Any failure to write the work file stops this CSV with a ContinueException.
                    // The finally block below still writes the error files first.
                    el_Message = kdbEng_000_Base.BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
                    el_Message = el_Message + string.Format("[{0}]解析が失敗しました。", "明細部");

                    ContinueException ce = new ContinueException(el_Message);
                    ce.Screen = true;
                    ce.Write = true;
                    ce.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Error;

                    throw ce;
                }
                finally
                {
                    // Runs whether or not the work file was written, so rejected rows are reported
                    // even when the import stops.
                    if (!Directory.Exists(this.ExDirectory))
                    {
                        Directory.CreateDirectory(this.ExDirectory);
                    }

                    // Error CSV named "<csv name>_エラーCSV<extension>". Any earlier file of that
                    // name is deleted first, and a header line "エラー,<HeaderLine>" is put above the
                    // rejected rows.
                    if (ExList_DataLine.Count > 0)
                    {
                        this.ExFile_Full = string.Format(
                        @"{0}{1}{2}{3}"
                        , ExDirectory
                        , Path.GetFileNameWithoutExtension(file_full)
                        , @"_エラーCSV"
                        , Path.GetExtension(file_full));

                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }

                        ExList_DataLine.Insert(0, string.Format("{0},{1}", "エラー", HeaderLine));

                        List<string> eds = new List<string>();
                        foreach (string d in ExList_DataLine)
                        {
                            // Each entry is a message and the raw row joined by a comma;
                            // BuildErrorCsvLine turns it into the written line.
                            el_Message = BuildErrorCsvLine(d);
                            eds.Add(el_Message);
                        }

                        File.WriteAllLines(ExFile_Full, eds.ToArray(), this.TargetEncoding);
                    }

                    // Separate file "<csv name>_エラーException<extension>" listing only the line
                    // numbers of unreadable records. ExFile_Full ends up pointing at this file
                    // when both lists are non-empty.
                    if (ExList_NotThrow.Count > 0)
                    {
                        ExFile_Full = string.Format(
                        @"{0}{1}{2}{3}"
                        , ExDirectory
                        , Path.GetFileNameWithoutExtension(file_full)
                        , @"_エラーException"
                        , Path.GetExtension(file_full));

                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }

                        List<string> eds = new List<string>();
                        foreach (string d in ExList_NotThrow)
                        {
                            eds.Add(d);
                        }

                        File.WriteAllLines(ExFile_Full, eds.ToArray(), this.TargetEncoding);
                    }
                }
            }
        }

        /// <summary>
        /// Trims every value and rewrites the derived columns of one row in place. It iterates over
        /// a copy so that hvlist can be changed during the loop. Keys not handled below keep their
        /// trimmed value.
        /// </summary>
        protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
        {
            string el_orgvalue = string.Empty;
            string el_resvalue = string.Empty;

            Dictionary<string, string> el_backface = new Dictionary<string, string>(hvlist);
            foreach (KeyValuePair<string, string> pair in el_backface)
            {
                el_orgvalue = el_backface[pair.Key].Trim();
                el_resvalue = el_orgvalue;

                // 男 becomes "1", 女 becomes "2", and anything else, including an empty value,
                // becomes "9".
                if (pair.Key == string.Format("{0}_{1}", this.帳票No, "性別"))
                {
                    if (el_orgvalue == "男")
                    {
                        el_resvalue = "1";
                    }
                    else if (el_orgvalue == "女")
                    {
                        el_resvalue = "2";
                    }
                    else
                    {
                        el_resvalue = "9";
                    }
                }

                if (pair.Key == string.Format("{0}_{1}", this.帳票No, "生年月日"))
                {
                    DateTime dt = new DateTime();
                    // Dots become slashes before parsing, so "1950.4.1" becomes "1950/04/01". A
                    // value that cannot be parsed is kept as it was after trimming.
                    el_orgvalue = el_orgvalue.Replace(".", "/");
                    if (DateTime.TryParse(el_orgvalue, out dt))
                    {
                        el_resvalue = dt.ToString("yyyy/MM/dd");
                    }
                }

                if (pair.Key == string.Format("{0}_{1}", this.帳票No, "年度_数値"))
                {
                    DateTime dt = new DateTime();
                    // Reads 年度 from hvlist, so it is the trimmed value only if that key was
                    // visited earlier in this loop.
                    el_orgvalue = hvlist[string.Format("{0}_{1}", 帳票No, "年度")];
                    // Takes the first three characters and parses them as a year on 1 January. A
                    // 年度 shorter than three characters throws here, and a failed parse leaves the
                    // column as its original (empty) value.
                    string y = el_orgvalue.Substring(0, 3);
                    string m = "01";
                    string d = "01";
                    el_orgvalue = string.Format("{0}/{1}/{2}", y, m, d);
                    if (DateTime.TryParse(el_orgvalue, out dt))
                    {
                        el_resvalue = dt.ToString("yyyy");
                    }
                }

                if (pair.Key == string.Format("{0}_{1}", this.帳票No, "作成日時"))
                {
                    el_resvalue = CreatedDate.ToString("yyyy/MM/dd");
                }

                if (pair.Key == string.Format("{0}_{1}", this.帳票No, "年度一意識別キー"))
                {
                    // Copies the 年度_数値 value hvlist holds at this point. It is the converted year
                    // only if that key came earlier in the iteration; otherwise it is the
                    // unconverted value.
                    el_resvalue = hvlist[string.Format("{0}_{1}", this.帳票No, "年度_数値")];
                }

                if (pair.Key == string.Format("{0}_{1}", this.帳票No, this.SelfColumn))
                {
                    // Tests the raw field array of the current row rather than the mapped
                    // dictionary. A row that fails the test keeps its original value.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        el_resvalue = "○";
                    }
                }

                hvlist[pair.Key] = el_resvalue;
            }
        }

        /// <summary>
        /// Binds one row's values to the insert parameters built for table, leaving out the
        /// NotBldParamList columns. Blank values become DBNull, except for the two NOT NULL text
        /// columns, which get empty strings. The date and year columns are computed here rather
        /// than taken from hvlist.
        /// </summary>
        protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {
            // Builds the parameter set for the table's columns, leaving out those in
            // NotBldParamList.
            kdbsimple.Affect.Build_CmdParameters(table, cmd, this.NotBldParamList);

            string header = string.Empty;

            foreach (SqlParameter SP in cmd.Parameters)
            {
                // Each parameter starts as DBNull, so a column missing from hvlist or holding an
                // empty string is sent as NULL.
                SP.Value = DBNull.Value;

                header = SP.ParameterName.Replace("@", string.Empty);

                if ((hvlist.Keys.Any(i => i == header)))
                {
                    if (hvlist[header] != string.Empty)
                    {
                        SP.Value = hvlist[header];
                    }
                }

                // 被保険者証記号 and 氏名カナ are NOT NULL in the table, so a missing value is sent as an
                // empty string instead.
                if (header == string.Format("{0}_{1}", 帳票No, "被保険者証記号"))
                {
                    if (SP.Value == DBNull.Value)
                    {
                        SP.Value = string.Empty;
                    }
                }

                if (header == string.Format("{0}_{1}", 帳票No, "氏名カナ"))
                {
                    if (SP.Value == DBNull.Value)
                    {
                        SP.Value = string.Empty;
                    }
                }

                // Sends the file's CreatedDate as a DateTime, not the formatted string in hvlist.
                if (header == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    SP.Value = this.CreatedDate;
                }

                if (header == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    // Copies the 年度_数値 parameter as it stands now. If that parameter comes later
                    // in the collection, this is the hvlist value or DBNull, not the computed
                    // year.
                    SP.Value = cmd.Parameters[string.Format("{0}{1}_{2}", "@", 帳票No, "年度_数値")].Value;
                }
                
                //年度_数値
                if (header == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    string ym = string.Empty;
                    DateTime dt = new DateTime();
                    // First three characters of 年度, parsed as a date on 1 January. A shorter 年度
                    // throws, and a missing key throws KeyNotFoundException.
                    string y = hvlist[string.Format("{0}_{1}", 帳票No, "年度")].Substring(0, 3);
                    string m = "01";
                    string d = "01";
                    ym = string.Format("{0}/{1}/{2}", y, m, d);
                    DateTime.TryParse(ym, out dt);

                    // When TryParse fails, dt keeps its default of year 1, so the parameter
                    // becomes 1 instead of NULL.
                    SP.Value = int.Parse(dt.ToString("yyyy"));
                }

                if (header == string.Format("{0}_{1}", 帳票No, this.SelfColumn))
                {
                    // Same self-column test as in Convert_FinalValue, applied to the shared fld
                    // array of the row parsed last.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        SP.Value = "○";
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
