/*
 * Imports a set of KDB report CSV files for one insurer into a SQL Server table and then
 * consolidates the rows there. doInit() fills the shared table-name map, log folder, error folder
 * and encoding from the active plugin, and must run before doExec. doExec parses every file first,
 * writing each file's detail rows to a tab-separated load file under the log folder. It then runs
 * Insert_SelfData once per file, which bulk-loads that file into a temp table, merges duplicate
 * people's ○ flags, moves rows to the main table and recomputes the 国保有資格者 flag. All of this runs
 * on one connection inside one transaction scope, so a failure in any file rolls back the whole
 * run. The fld field always holds the record last read by the parser, and Convert_FinalValue and
 * Link_CsvAndCmdParameters pass it to Survey_SelfColumn.
 */
using kdbsimple;
using Microsoft.VisualBasic.FileIO;
using mm50simple;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Windows.Forms;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// 糖尿病
    /// </summary>
    class kdbEng_058_疾病管理一覧_糖尿病 : kdbEng_000_Base
    {
        /// <summary>
        /// メイン画面
        /// </summary>
        private FormDataHelth FormDH = null;

        /// <summary>
        /// TextFieldParserで解析した1行を保持
        /// (記入のし易さのためフィールドに定義しているのでオーバーロードしないで)
        /// </summary>
        private string[] fld = null;

        #region コンストラクタ
        /// <summary>
        /// Holds the CREATE TABLE template; {table} is filled in elsewhere. The column order here
        /// matters for the load: the column loop in doTFAnalysis_明細部 skips the identity surrogate
        /// key and writes the row number in its place, so the other columns line up by position.
        /// </summary>
        internal kdbEng_058_疾病管理一覧_糖尿病() : base()
        {
            //-----------------------------------------------------
            CreateTable = @"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [058_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [058_作成年度] [int] NOT NULL,
	            [058_作成年月] [int] NOT NULL,
	            [058_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [058_診療年度] [int] NOT NULL,
	            [058_診療年月] [int] NOT NULL,
            --NULL
	            [058_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [058_地区名] [nvarchar](60) NULL,

	            [058_番号] [bigint] NULL,
            --NOT NULL
	            [058_被保険者証記号] [nvarchar](40) NOT NULL,
	            [058_被保険者証番号] [nvarchar](40) NOT NULL,
	            [058_介護保険被保険者番号] [nvarchar](10) NULL,
	            [058_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [058_氏名カナ] [nvarchar](80) NOT NULL,
	            [058_性別] [int] NOT NULL,
	            [058_年齢] [int] NULL,
	            [058_生年月日] [datetime] NOT NULL,
	            [058_住所] [nvarchar](100) NULL,

	            [058_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [058_年度_数値] [int] NULL,

	            [058_αＧＩ] [nvarchar](2) NULL,
	            [058_ＳＵ剤] [nvarchar](2) NULL,
	            [058_グリニド] [nvarchar](2) NULL,
	            [058_ビグアナイド] [nvarchar](2) NULL,
	            [058_インスリン抵抗] [nvarchar](2) NULL,
	            [058_ＤＰＰ４阻害剤] [nvarchar](2) NULL,
	            [058_インスリン注射] [nvarchar](2) NULL,
	            [058_HｂA１ｃ検査] [nvarchar](2) NULL,
	            [058_生活習慣病管理料] [nvarchar](2) NULL,
	            [058_栄養指導料] [nvarchar](2) NULL,

	            [058_高血圧症] [nvarchar](2) NULL,
	            [058_脂質異常症] [nvarchar](2) NULL,
	            [058_高尿酸血症] [nvarchar](2) NULL,
	            [058_脂肪肝] [nvarchar](2) NULL,
	            [058_心筋梗塞] [nvarchar](2) NULL,
	            [058_狭心症] [nvarchar](2) NULL,
	            [058_脳出血] [nvarchar](2) NULL,
	            [058_脳梗塞] [nvarchar](2) NULL,
	            [058_動脈硬化症] [nvarchar](2) NULL,
	            [058_網膜症] [nvarchar](2) NULL,
	            [058_腎症] [nvarchar](2) NULL,
	            [058_神経障害] [nvarchar](2) NULL,
	            [058_地域包括診療料等] [nvarchar](2) NULL,
	            [058_１型糖尿病] [nvarchar](2) NULL,
	            [058_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [058_作成日時] [datetime] NULL,
	            [058_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [058_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
	            [058_糖尿病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [058_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [058_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [058_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [058_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";
            
        }

        /// <summary>
        /// コンストラクタから呼び出される
        /// </summary>
        /// <param name="kdbActive保険者番号"></param>
        internal override void doInit(string kdbActive保険者番号)
        {
            // Lighter initialiser that takes the insurer number directly. It sets only naming
            // fields and the two report table names, not the log folders, form reference or the
            // 被保険者管理台帳 / 健診データ / 保健指導連携データ entries that Insert_SelfData looks up.
            this.kdbActive保険者番号 = kdbActive保険者番号;
            Prefix = @"疾病管理一覧（糖尿病）";
            帳票No = @"058";
            GenerationTableSymbol = @"A";

            string work = string.Empty;

            //kdbEng_000_Base.mmTableListに格納
            mmTableList[Prefix] = string.Format(@"[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", @"multimarker", @"dbo", @"kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            // Names are built as [multimarker].[dbo].[kdb_<insurer>_058_<Prefix>_A]; for insurer
            // 390001 the temp table becomes
            // [multimarker].[dbo].[kdb_390001_058_疾病管理一覧（糖尿病）_A_Temp].
            mmTableList[Prefix + "_Temp"] = string.Format(@"[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", @"multimarker", @"dbo", @"kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, @"Temp");

            //パターン=開発者用テーブル名
            work = string.Format(@"[{0}_{1}_{2}_{3}_{4}]", @"kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            // The brackets are stripped because PrefixTableName is a bare table name, which
            // doTFAnalysis_明細部 passes to the INFORMATION_SCHEMA column lookup.
            work = work.Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = work;
        }

        /// <summary>
        /// doInit
        /// </summary>
        internal override void doInit()
        {
            //FormMainで保持している情報を取得する
            mmStatus = mmActivePlugin.Status;
            // These values are read before any table name is built, because every name below
            // embeds kdbActive保険者番号.
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            Prefix = @"疾病管理一覧（糖尿病）";
            帳票No = @"058";
            HeaderLine = string.Empty;

            // The row field range stored for the base class. Nothing in the code shown here reads
            // these two bounds directly.
            明細部_健診列_IdxBegin = 12;
            明細部_健診列_IdxEnd = 30;

            // Names the column that Convert_FinalValue and Link_CsvAndCmdParameters set to ○ when
            // Survey_SelfColumn reports a match for the current record.
            SelfColumn = @"糖尿病";

            // The caller must have put the main form under the key "doMessage" before this runs.
            // If that object is not a FormDataHelth, the cast throws InvalidCastException.
            FormDH = (FormDataHelth)OuterObjectList[@"doMessage"];
            GenerationTableSymbol = @"A";

            string work = string.Empty;

            //kdbEng_000_Base.mmTableListに格納
            mmTableList[Prefix] = string.Format(@"[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", @"multimarker", @"dbo", @"kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            // The ledger table name has no report number or generation symbol, only the insurer
            // number. For example, it becomes [multimarker].[dbo].[kdb_390001_被保険者管理台帳].
            mmTableList[Prefix + "_Temp"] = string.Format(@"[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", @"multimarker", @"dbo", @"kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, @"Temp");
            mmTableList[@"被保険者管理台帳"] = string.Format(@"[{0}].[{1}].[{2}_{3}_{4}]", @"multimarker", @"dbo", @"kdb", kdbActive保険者番号, @"被保険者管理台帳");

            //パターン=開発者用テーブル名
            work = string.Format(@"[{0}_{1}_{2}_{3}_{4}]", @"kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            work = work.Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = work;

            // Derives sibling table names from the group's common view name by swapping the
            // "_共通_v" suffix. For example, a name ending "…_共通_v" becomes "…_健診データ" here and
            // "…_保健指導連携データ" below.
            work = mmActive団体.Tables.sql共通.Replace(@"_共通_v", @"_健診データ").Replace(@"mm40_", @"mm40_");
            work = string.Format(@"[{0}].[{1}].[{2}]", @"multimarker", @"dbo", work);
            mmTableList[@"健診データ"] = work;

            work = mmActive団体.Tables.sql共通.Replace(@"_共通_v", @"_保健指導連携データ").Replace(@"mm40_", @"mm40_");
            work = string.Format(@"[{0}].[{1}].[{2}]", @"multimarker", @"dbo", work);
            mmTableList[@"保健指導連携データ"] = work;

            //Log
            LogDirectory = string.Format(@"{0}\{1}\{2}\", mmActive団体.出力先フォルダ, @"KDB分析ソフト", FormDH.Text);
            LogFile_Full = string.Format(@"{0}.log", @"作業履歴");
            LogFile_Full = string.Format(@"{0}{1}", LogDirectory, LogFile_Full);

            //Ex
            ExDirectory = string.Format(@"{0}\{1}\{2}\{3}\", mmActive団体.出力先フォルダ, @"KDB分析ソフト", FormDH.Text, @"エラー");
            // Stays empty until doTFAnalysis_明細部 writes an error file. After that it holds the
            // path of the last error file written.
            ExFile_Full = string.Empty;
            // This one encoding is used for reading the CSV and for writing the load file and both
            // error files.
            TargetEncoding = Encoding.GetEncoding(@"Shift_JIS");



        }

        /// <summary>
        /// doExec
        /// </summary>
        internal override void doExec(string dir)
        {

            // Runs in two passes over the same file list. The first pass parses every file; the
            // second pass loads and consolidates them. Files are therefore all checked and written
            // out before any database change starts.
            string msg = string.Empty;
            TargetDirectory = dir;

            /// <example>
            /// TargetDirectory以下から帳票No = @"058"に該当するCSVファイルを漏れなく収集する
            /// その際、滞留ファイルがないことを確認する(ないこと＝ファイルとしての整合性が保持されている)
            /// </example>
            List<string> listFile = new List<string>();
            // Fills listFile. If it stays empty, both loops do nothing, the scope completes with
            // no changes, and the insurer list update at the end still runs.
            this.CheckPointLogicException(TargetDirectory, listFile);


            // The connection is opened inside the scope, so it enlists in the ambient transaction.
            // Every command issued on it in both passes belongs to that single transaction.
            using (SqlConnection conn = mm40Database.zzzSqlConnection())
            {
                // RequiresNew gives this run its own transaction, independent of any caller's.
                // Nothing is committed unless scope.Complete() is reached. Any exception before
                // that, such as the insurer-number mismatch below or a ContinueException from
                // Insert_SelfData, rolls back every earlier file on dispose.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                {
                    //Connection通しっぱなしにしないといけない。取り込んだ後の検索にTransactionで紐付けたい
                    conn.Open();

                    // For each file, the 共通部 call fills the 共通部 dictionary that the check below
                    // reads. The 明細部 call then writes the load file that the second loop consumes.
                    foreach (string file_full in listFile)
                    {
                        msg = string.Format(@"【{0}】ファイルの取り込みを開始します。", Path.GetFileName(file_full));
                        FormDH.doMessage(msg, true);

                        //Func
                        this.doTFAnalysis_共通部(file_full);
                        // A file whose insurer number differs from the selected group stops the
                        // whole run, not just this file. Because the exception is thrown inside
                        // the scope, work already done for earlier files is discarded.
                        if (kdbActive保険者番号 != 共通部[@"保険者番号"])
                        {
                            msg = string.Format(@"【{0}】CSVファイルの保険者番号を確認して下さい。", Path.GetFileName(file_full));
                            msg += string.Format(@"マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。", kdbActive保険者番号);
                            ContinueException ce = new ContinueException(msg);
                            ce.Screen = true;
                            ce.Write = true;
                            ce.MsgBoxIcon = MessageBoxIcon.Error;
                            throw ce;
                        }
                        msg = string.Format(@"[{0}]解析が完了しました。", @"共通部");
                        FormDH.doMessage(msg, true);

                        // A blank insurer name in the file leaves the current name unchanged. A
                        // non-blank one replaces it, and the last file processed wins.
                        if (共通部[@"保険者名"].Trim() != string.Empty)
                        {
                            kdbActive保険者名 = 共通部[@"保険者名"].Trim();
                        }

                        //Func
                        this.doTFAnalysis_明細部(file_full, conn);
                        msg = string.Format(@"[{0}]解析が完了しました。", @"明細部");
                        FormDH.doMessage(msg, true);

                        msg = string.Format(@"【{0}】CSVファイルの取り込みが完了しました。", Path.GetFileName(file_full));
                        FormDH.doMessage(msg, true);
                    }

                    //Update(決められた順番に従ってDBのデータを１本化、そのままだと多くのデータベースを参照できないのでテーブルを作成して不整合を解消する)
                    msg = string.Format(@"【{0}】{1}を開始します。", Prefix, string.Format(@"{0}・{1}・{2}", @"医療（レセプト）の集約", @"重複した人の集約", @"国保有資格者の判定"));
                    FormDH.doMessage(msg, true);
                    // Second pass. Insert_SelfData rebuilds each load-file path from the file
                    // name, so it finds the file the first pass wrote for the same input.
                    foreach (string file_full in listFile)
                    {
                        this.Insert_SelfData(file_full, conn);
                    }
                    msg = string.Format(@"【{0}】{1}が完了しました。", Prefix, string.Format(@"{0}・{1}・{2}", @"医療（レセプト）の集約", @"重複した人の集約", @"国保有資格者の判定"));
                    FormDH.doMessage(msg, true);

                    // The commit point for every file of the run. Reaching it requires both loops
                    // to finish without an exception.
                    scope.Complete();
                }
            }

            // Runs after the transaction scope is disposed, so this insurer-list update is not
            // part of the rolled-back work if the import fails.
            kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);
        }

        protected override void Insert_SelfData(string file_full, SqlConnection conn)
        {
            // Consolidation for one file, run as a fixed sequence of SQL templates from the base
            // class on the caller's transactional connection. The steps are: bulk load into the
            // temp table, merge ○ flags across duplicates, delete duplicates, replace main-table
            // rows from the temp table, insert, then clear and recompute 国保有資格者. Any failure is
            // rethrown as a ContinueException.
            string work = string.Empty;
            try
            {
                string table = mmTableList[Prefix];
                string table_temp = mmTableList[Prefix + "_Temp"];
                string table_被保険者 = mmTableList[@"被保険者管理台帳"];
                string table_健診データ = mmTableList[@"健診データ"];
                string table_保健指導連携 = mmTableList[@"保健指導連携データ"];

                string sql = string.Empty;
                string cols = string.Empty;
                string group_重複 = string.Empty;
                int 最新_年度数値 = -1;

                SqlCommand cmd = new SqlCommand();
                // In ADO.NET a CommandTimeout of 0 means no time limit. The per-flag updates and
                // inserts therefore never time out on large tables.
                cmd.CommandTimeout = 0;
                cmd.Connection = conn;

                ProgressBar pbTFParser = (ProgressBar)OuterObjectList[@"pbTFParser"];
                pbTFParser.Minimum = 0;
                // The maximum of 7 matches the seven increments below: load, flag merge, duplicate
                // delete, main-table delete, insert, eligibility update, and a final step.
                pbTFParser.Maximum = 7;
                pbTFParser.Value = pbTFParser.Minimum;

                //BulkInsert用のファイル格納作業フォルダ
                string insert_file = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));

                //op_temp_bulkinsert
                sql = temp_bulkinsert;
                // The load file path matches the one doTFAnalysis_明細部 wrote:
                // "<LogDirectory>a_insertfile.csv" for input "a.csv". The SQL statement reads that
                // file by path.
                sql = sql.Replace(@"{table_temp}", table_temp).Replace(@"{insertfile}", insert_file);
                cmd.CommandText = sql;
                // The finally block deletes the load file whether the bulk load succeeds or
                // throws, so a failed run leaves no file behind for this input.
                try
                {
                    cmd.ExecuteNonQuery();
                    pbTFParser.Value = pbTFParser.Value + 1;
                }
                finally
                {
                    //BulkInsert用のファイル格納作業フォルダとの紐付けが完了したらファイルは不要
                    if (File.Exists(insert_file))
                    {
                        File.Delete(insert_file);
                    }
                }

                //frm_作成済(医療以外)

                //group_重複サロゲートキー
                string cols_サロゲートキー = @"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace(@"{帳票No}", 帳票No);

                //group_重複
                cols = @"
		        case when (sum(case when [{帳票No}_αＧＩ] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_αＧＩ],
		        case when (sum(case when [{帳票No}_ＳＵ剤] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_ＳＵ剤],
		        case when (sum(case when [{帳票No}_グリニド] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_グリニド],
		        case when (sum(case when [{帳票No}_ビグアナイド] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_ビグアナイド],
		        case when (sum(case when [{帳票No}_インスリン抵抗] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_インスリン抵抗],
		        case when (sum(case when [{帳票No}_ＤＰＰ４阻害剤] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_ＤＰＰ４阻害剤],
		        case when (sum(case when [{帳票No}_インスリン注射] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_インスリン注射],
		        case when (sum(case when [{帳票No}_HｂA１ｃ検査] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_HｂA１ｃ検査],
		        case when (sum(case when [{帳票No}_生活習慣病管理料] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_生活習慣病管理料],
		        case when (sum(case when [{帳票No}_栄養指導料] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_栄養指導料],

		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症],
		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症],
		        case when (sum(case when [{帳票No}_高尿酸血症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高尿酸血症],
		        case when (sum(case when [{帳票No}_脂肪肝] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂肪肝],
		        case when (sum(case when [{帳票No}_心筋梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_心筋梗塞],
		        case when (sum(case when [{帳票No}_狭心症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_狭心症],
		        case when (sum(case when [{帳票No}_脳出血] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳出血],
		        case when (sum(case when [{帳票No}_脳梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳梗塞],
		        case when (sum(case when [{帳票No}_動脈硬化症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_動脈硬化症],
		        case when (sum(case when [{帳票No}_網膜症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_網膜症],
		        case when (sum(case when [{帳票No}_腎症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_腎症],
		        case when (sum(case when [{帳票No}_神経障害] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_神経障害],
		        case when (sum(case when [{帳票No}_地域包括診療料等] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_地域包括診療料等],
		        case when (sum(case when [{帳票No}_１型糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_１型糖尿病],
		        case when (sum(case when [{帳票No}_歯肉炎・歯周病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_歯肉炎・歯周病],

		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病]
                ".Replace(@"{帳票No}", 帳票No);

                // These 26 names must match the 26 採用_ aliases in cols and the 058_ columns of the
                // table, because each one is substituted as {column} into its own update. Adding a
                // flag column means adding it in all three places.
                List<string> cols_医療 = new List<string>();
                cols_医療.Add(@"αＧＩ");
                cols_医療.Add(@"ＳＵ剤");
                cols_医療.Add(@"グリニド");
                cols_医療.Add(@"ビグアナイド");
                cols_医療.Add(@"インスリン抵抗");
                cols_医療.Add(@"ＤＰＰ４阻害剤");
                cols_医療.Add(@"インスリン注射");
                cols_医療.Add(@"HｂA１ｃ検査");
                cols_医療.Add(@"生活習慣病管理料");
                cols_医療.Add(@"栄養指導料");

                cols_医療.Add(@"高血圧症");
                cols_医療.Add(@"脂質異常症");
                cols_医療.Add(@"高尿酸血症");
                cols_医療.Add(@"脂肪肝");
                cols_医療.Add(@"心筋梗塞");
                cols_医療.Add(@"狭心症");
                cols_医療.Add(@"脳出血");
                cols_医療.Add(@"脳梗塞");
                cols_医療.Add(@"動脈硬化症");
                cols_医療.Add(@"網膜症");
                cols_医療.Add(@"腎症");
                cols_医療.Add(@"神経障害");
                cols_医療.Add(@"地域包括診療料等");
                cols_医療.Add(@"１型糖尿病");
                cols_医療.Add(@"歯肉炎・歯周病");

                cols_医療.Add(@"糖尿病");

                //op_group_医療
                group_重複 = group_重複_CTE;
                // The aggregate list sets a person's flag to ○ if any of their rows has ○, and
                // NULL otherwise. For example, rows holding ○, NULL and an empty string give sum 1
                // > 0, so ○. The surrogate-key slot is left empty in this variant.
                group_重複 = group_重複.Replace(@"{帳票No}", 帳票No).Replace(@"{採用サロゲートキー}", string.Empty).Replace(@"{採用columns}", cols).Replace(@"{table_temp}", table_temp);
                foreach (string 医療 in cols_医療)
                {
                    // The same grouped CTE is reused and only {column} changes, so this issues 26
                    // separate updates on the temp table.
                    sql = group_重複_update;
                    sql = sql.Replace(@"{group_重複}", group_重複).Replace(@"{帳票No}", 帳票No).Replace(@"{column}", 医療).Replace(@"{table_temp}", table_temp);

                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                pbTFParser.Value = pbTFParser.Value + 1;
                work = string.Format(@"[{0}]完了しました。", @"医療（レセプト）の集約");
                FormDH.doMessage(work, true);

                //op_delete_temp repeat
                group_重複 = group_重複_CTE;
                // Rebuilt with only min(058_サロゲートキー) as 採用_サロゲートキー and no flag aggregates. It runs
                // only after all 26 flag updates, so merged flags are already in place before any
                // duplicate row is removed.
                group_重複 = group_重複.Replace(@"{帳票No}", 帳票No).Replace(@"{採用サロゲートキー}", cols_サロゲートキー).Replace(@"{採用columns}", string.Empty).Replace(@"{table_temp}", table_temp);

                // group_重複_delete receives the CTE through {group_重複}. This is the step reported
                // as part of 重複した人の集約.
                sql = group_重複_delete;
                sql = sql.Replace(@"{group_重複}", group_重複).Replace(@"{帳票No}", 帳票No).Replace(@"{table_temp}", table_temp);

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                //op_delete_temp repeat
                sql = 本table_temp_delete;
                // Receives both the main and the temp table, plus "058_temp" for {帳票No_temp}. It
                // runs before the insert below.
                sql = sql.Replace(@"{帳票No}", 帳票No).Replace(@"{帳票No_temp}", 帳票No + @"_temp").Replace(@"{table}", table).Replace(@"{table_temp}", table_temp);

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                //op_insert_temp repeat
                cols = @"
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
	            [{帳票No}_αＧＩ],
	            [{帳票No}_ＳＵ剤],
	            [{帳票No}_グリニド],
	            [{帳票No}_ビグアナイド],
	            [{帳票No}_インスリン抵抗],
	            [{帳票No}_ＤＰＰ４阻害剤],
	            [{帳票No}_インスリン注射],
	            [{帳票No}_HｂA１ｃ検査],
	            [{帳票No}_生活習慣病管理料],
	            [{帳票No}_栄養指導料],
	            [{帳票No}_高血圧症],
	            [{帳票No}_脂質異常症],
	            [{帳票No}_高尿酸血症],
	            [{帳票No}_脂肪肝],
	            [{帳票No}_心筋梗塞],
	            [{帳票No}_狭心症],
	            [{帳票No}_脳出血],
	            [{帳票No}_脳梗塞],
	            [{帳票No}_動脈硬化症],
	            [{帳票No}_網膜症],
	            [{帳票No}_腎症],
	            [{帳票No}_神経障害],
	            [{帳票No}_地域包括診療料等],
	            [{帳票No}_１型糖尿病],
	            [{帳票No}_歯肉炎・歯周病],
	            [{帳票No}_作成日時],
	            [{帳票No}_更新日時],
	            [{帳票No}_年度一意識別キー],
	            [{帳票No}_糖尿病],
	            [{帳票No}_国保有資格者]
                ".Replace(@"{帳票No}", 帳票No);

                //繰り返し対象SQL
                sql = 本table_temp_insert;
                // The same list serves as both the insert and the select columns, so the temp and
                // main tables must use identical column names. The list leaves out the identity
                // surrogate key and the three Multimarker columns.
                sql = sql.Replace(@"{table}", table).Replace(@"{insertcolumns}", cols).Replace(@"{selectcolumns}", cols).Replace(@"{table_temp}", table_temp).Replace(@"{帳票No}", 帳票No);

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;
                work = string.Format(@"[{0}]完了しました。", @"重複した人の集約");
                FormDH.doMessage(work, true);

                //国保有資格者の判定 クリア
                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;
                // Clears 国保有資格者 on the main table first, so the update below starts from NULL
                // rather than from values left by an earlier run.
                sql = sql.Replace(@"{帳票No}", 帳票No).Replace(@"{table}", table);

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                //被保険者管理台帳から違う保険者のNFGを健診データの国保有資格者に付加させる
                sql = @"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ".Replace("{table}", table_被保険者);
                // An aggregate with no GROUP BY always returns exactly one row, so Rows[0] exists
                // even when the ledger table is empty. In that case max() returns NULL.
                DataRow wdr = kdbsimple.kdb保険者一覧.doSqlQuery(sql, conn).Rows[0];
                // The latest ledger year is substituted into the eligibility update as a literal
                // number through {被保台帳_最新年度}.
                最新_年度数値 = mm40Database.sqlCInt(wdr[0]);

                //国保有資格者の判定 update
                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;
                // Same template family as the clearing step, now given the ledger table and its
                // latest year.
                sql = sql.Replace(@"{帳票No}", 帳票No).Replace(@"{table}", table).Replace(@"{被保台帳_table}", table_被保険者).Replace(@"{被保台帳_最新年度}", 最新_年度数値.ToString());

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;
                work = string.Format(@"[{0}]完了しました。", @"国保有資格者の判定");
                FormDH.doMessage(work, true);

                // The seventh and last increment, which brings the bar to its maximum of 7.
                pbTFParser.Value = pbTFParser.Value + 1;
            }
            catch (SqlException exsql)
            {
                /// <summary>
                /// 詳細なSQLエラー内容をCSV_ERRORに詰める
                /// 続行を求むメッセージを出す。
                /// </summary>
                work = BuilderExceptionMessage(exsql).Replace(Environment.NewLine, string.Empty);
                work += string.Format(@"[{0}]{1}", @"Class", exsql.Class);
                work += string.Format(@"[{0}]{1}", @"Number", exsql.Number);
                work += string.Format(@"[{0}]{1}", @"LineNumber", exsql.LineNumber);

                // The SQL error class, number and line are appended to the one-line message before
                // rethrowing. Because doExec does not catch this, the transaction scope there is
                // disposed without Complete.
                ContinueException ce = new ContinueException(work);
                ce.Screen = true;
                ce.Write = true;
                ce.MsgBoxIcon = MessageBoxIcon.Error;
                throw ce;
            }
            catch (Exception ex)
            {
                //Exceptionはすべて大元のmmExhaustにキャッチさせる
                //この場合Eventは処理を継続しない
                work = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);

                // Every other failure, including the ProgressBar cast and file deletion, is
                // wrapped the same way and aborts the run.
                ContinueException ce = new ContinueException(work);
                ce.Screen = true;
                ce.Write = true;
                ce.MsgBoxIcon = MessageBoxIcon.Error;
                throw ce;
            }
            finally
            {

            }
        }

        protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {
            // Reads every record of one file and writes each accepted detail row as a
            // tab-separated line to the load file. Rejected rows go to an error CSV, and
            // unparseable lines go to an exception list file. It needs 共通部 already filled by
            // doTFAnalysis_共通部 for the same file.
            string work = string.Empty;
            using (TextFieldParser tfp = new TextFieldParser(file_full, TargetEncoding))
            {
                // Fields are not trimmed by the parser. Checks below trim individually, and
                // Convert_FinalValue trims every value.
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(@",");
                tfp.TrimWhiteSpace = false;

                //List型 INFORMATION_SCHEMA.COLUMNSから項目Name
                List<string> wlistISCName = kdbsimple.Affect.Get_INFORMATION_SCHEMA_COLUMNS(PrefixTableName, conn).AsEnumerable().Select(i => (string)i.Field<string>(0)).ToList();

                //mm40_kdbに使う日時項目
                CreatedDate = DateTime.Now;

                //List型 bldNameにしたくない項目の設定
                NotBldParamList.Clear();
                // The identity column is excluded from the values, and the row number fills its
                // position instead. CreatedDate, set just above, is one timestamp shared by every
                // row of this file.
                NotBldParamList.Add(string.Format("{0}_{1}", 帳票No, @"サロゲートキー"));
                List<string> outputlist_body = new List<string>();

                ProgressBar pbTFParser = (ProgressBar)OuterObjectList[@"pbTFParser"];
                pbTFParser.Minimum = 0;
                // Counts physical lines by reading the file a second time. The bar advances once
                // per parsed record, including skipped ones.
                pbTFParser.Maximum = File.ReadAllLines(file_full).Length;
                pbTFParser.Value = pbTFParser.Minimum;

                // Counts every detail row that passes the type check, including rejected ones. For
                // example, if row 2 of three lacks 性別, lines numbered 1 and 3 are written and the
                // numbers have a gap.
                int idx = 0;

                HeaderLine = string.Empty;
                ExList_DataLine.Clear();
                ExList_NotThrow.Clear();

                while (!tfp.EndOfData)
                {
                    try
                    {
                        // A malformed line is logged and skipped rather than aborting the file.
                        // Its line number goes to the exception list and its message plus raw text
                        // go to the error CSV list.
                        fld = tfp.ReadFields();
                    }
                    catch (MalformedLineException mlfe)
                    {
                        work = string.Format(@"[{0}]{1}", @"ErrorLineNumber", tfp.ErrorLineNumber);
                        ExList_NotThrow.Add(work);

                        work = BuilderExceptionMessage(mlfe).Replace(Environment.NewLine, string.Empty);

                        work += string.Format(@"[{0}]{1}", @"ErrorLineNumber", tfp.ErrorLineNumber);
                        ExList_DataLine.Add(string.Format(@"{0},{1}", work, tfp.ErrorLine));

                        pbTFParser.Value = pbTFParser.Value + 1;

                        continue;
                    }
                    // Header records start with "レコード種別". Only the one whose second field is "番号"
                    // is kept as HeaderLine, and it must appear before the detail rows, because
                    // each detail row is keyed by it.
                    if (fld[0] == "レコード種別")
                    {
                        if (fld[1] == "番号")
                        {
                            HeaderLine = String.Join(",", fld);
                        }
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    //対象は明細部のみ
                    if (fld[0].Trim() != @"明細部")
                    {
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    //第２回_被保険者証番号
                    if (fld[3].Trim() == string.Empty)
                    {
                        work = string.Format(@"[{0}]設定されていません。", @"被保険者証番号");
                        ExList_DataLine.Add(string.Format(@"{0},{1}", work, String.Join(",", fld)));
                        // Rows missing field 3, 7 or 9 are written to the error CSV with the
                        // reason first and are not loaded.
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }
                    //性別
                    if (fld[7].Trim() == string.Empty)
                    {
                        work = string.Format(@"[{0}]設定されていません。", @"性別");
                        ExList_DataLine.Add(string.Format(@"{0},{1}", work, String.Join(",", fld)));
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }
                    //生年月日
                    if (fld[9].Trim() == string.Empty)
                    {
                        work = string.Format(@"[{0}]設定されていません。", @"生年月日");
                        ExList_DataLine.Add(string.Format(@"{0},{1}", work, String.Join(",", fld)));
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    // A blank field 11 skips the row silently, with no error entry, though idx
                    // still advances.
                    if (fld[11].Trim() == string.Empty)
                    {
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }


                    //DateTable にも使いたいので"共通部明細部"
                    //ヘッダーと値両方からDictionaryを作成
                    kdbsimple.Affect.Link_HeaderAndValue(HeaderLine.Split(','), fld, 明細部, true);
                    //※共通部はkdbEng_000_Base基底クラスで出力された物を使用する

                    共通部明細部.Clear();
                    // Keys are prefixed with the report number so they match column names; for
                    // example "性別" becomes "058_性別". Common values go in first and detail values
                    // second, all into the same dictionary.
                    kdbsimple.Affect.Link_HeaderAndValue(共通部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 共通部.Values.ToList(), 共通部明細部, false);
                    kdbsimple.Affect.Link_HeaderAndValue(明細部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 明細部.Values.ToList(), 共通部明細部, false);
                    // 明細部 is emptied here and refilled below in table-column order, so by the end
                    // of each row it holds exactly one entry per non-excluded column.
                    明細部.Clear();

                    // A column present in the combined data takes its value. Any other column gets
                    // an empty string so the line still has one value per column.
                    foreach (string iscol in wlistISCName)
                    {
                        if (NotBldParamList.Any(i => i == iscol))
                        {
                            continue;
                        }

                        //重要：共通部明細部にあるのにKeyがない
                        if (共通部明細部.Keys.Any(i => i == iscol))
                        {
                            明細部.Add(iscol, 共通部明細部[iscol]);
                        }
                        else
                        {
                            //bulk用:足りない列に対してBlankを追加する
                            明細部.Add(iscol, string.Empty);
                            //Multimarker独自の項目やINFORMATION_SCHEMAとの不整合も考えられるが、データベース設計時に必要な列を定義済み
                        }
                    }

                    //不要Clearより、データを上書きする方が早い
                    共通部明細部 = null;
                    // A new dictionary built from 明細部 replaces the old reference.
                    // Convert_FinalValue then rewrites its values in place.
                    共通部明細部 = new Dictionary<string,string>(明細部);

                    // Converts values using both this dictionary and fld, which still holds the
                    // current record for the 糖尿病 check.
                    Convert_FinalValue(共通部明細部);

                    idx++;
                    pbTFParser.Value = pbTFParser.Value + 1;

                    // Each line is the row number followed by the converted values, tab-joined in
                    // the dictionary's enumeration order.
                    outputlist_body.Add(idx.ToString() + "\t" + String.Join("\t", 共通部明細部.Select(i => i.Value).ToArray()));

                    //フォームが固まるのを防ぐ
                    Application.DoEvents();
                }


                work = string.Empty;
                try
                {
                    // This is the same path Insert_SelfData rebuilds and later deletes. A load
                    // file for the same input name from an earlier run is overwritten.
                    work = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));
                    //Logの格納フォルダがない場合は作成する
                    if (Directory.Exists(Path.GetDirectoryName(work)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(work));
                    }

                    //Body
                    File.WriteAllLines(work, outputlist_body.ToArray(), TargetEncoding);
                    // On Windows NT platforms the load file's ACL is replaced by one granting
                    // Everyone read access.
                    System.Security.AccessControl.FileSecurity fs = new System.Security.AccessControl.FileSecurity();
                    System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule("Everyone", System.Security.AccessControl.FileSystemRights.Read, System.Security.AccessControl.AccessControlType.Allow);
                    fs.AddAccessRule(rule);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(work, fs);
                }
                catch (Exception ex)
                {
                    work = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
                    work += string.Format(@"[{0}]解析が失敗しました。", @"明細部");

                    ContinueException ce = new ContinueException(work);
                    ce.Screen = true;
                    ce.Write = true;
                    ce.MsgBoxIcon = MessageBoxIcon.Error;
                    throw ce;
                }
                finally
                {
                    //エラーファイルの格納フォルダがない場合は作成する
                    if (Directory.Exists(ExDirectory) == false)
                    {
                        Directory.CreateDirectory(ExDirectory);
                    }

                    // This finally block belongs only to the write step. It is reached after the
                    // record loop ends, even if writing the load file fails, but not if the loop
                    // itself throws.
                    if (ExList_DataLine.Count > 0)
                    {
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーCSV", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }

                        // Row 0 of the error CSV is "エラー," followed by the kept header, so each
                        // error row lines up with the original columns after its reason field.
                        ExList_DataLine.Insert(0, string.Format(@"{0},{1}", @"エラー", HeaderLine));

                        List<string> outputlist_ex_body = new List<string>();
                        foreach (String err in ExList_DataLine)
                        {
                            // Each stored entry is reformatted by BuildErrorCsvLine before being
                            // written. Any existing error file for this input is replaced.
                            work = BuildErrorCsvLine(err);
                            outputlist_ex_body.Add(work);
                        }
                        File.WriteAllLines(ExFile_Full, outputlist_ex_body.ToArray(), TargetEncoding);
                    }
                    // The exception file lists only "[ErrorLineNumber]n" entries, one per
                    // malformed line, written as stored.
                    if (ExList_NotThrow.Count > 0)
                    {
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーException", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }

                        List<string> outputlist_ex_body = new List<string>();
                        foreach (String err in ExList_NotThrow)
                        {
                            outputlist_ex_body.Add(err);
                        }
                        File.WriteAllLines(ExFile_Full, outputlist_ex_body.ToArray(), TargetEncoding);
                    }
                }
            }
        }

        /// <summary>
        /// 取り込む値を登録用の値に変換
        /// </summary>
        /// <param name="hvlist"></param>
        protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
        {
            // Rewrites every entry of the dictionary, so at minimum each value comes back trimmed.
            // Some keys get a computed value instead.
            string work = string.Empty;
            string convert_value = string.Empty;

            // Iterates a copy because assigning to hvlist while enumerating it would throw. Reads
            // of other keys go to hvlist, so they see values already rewritten earlier in the
            // loop.
            Dictionary<string, string> wildDic = new System.Collections.Generic.Dictionary<string, string>(hvlist);
            foreach (var Fc in wildDic)
            {
                //コレクションが変更されたため、反復処理を実行できないはハマる
                //Dictionaryを再生成してforeach内で処理
                work = wildDic[Fc.Key].Trim();
                // By default the trimmed value is kept. Each branch below may replace it.
                convert_value = work;

                //マルチの性別は文字列
                //Affect.credoDatabaseで登録する際に数値変換
                if (Fc.Key == string.Format("{0}_{1}", 帳票No, @"性別"))
                {
                    // Maps 男 to 1, 女 to 2, and anything else to 9, including unexpected text.
                    if (work == "男")
                    {
                        convert_value = @"1";
                    }
                    else if (work == "女")
                    {
                        convert_value = @"2";
                    }
                    else
                    {
                        convert_value = @"9";
                    }
                }

                if (Fc.Key == string.Format("{0}_{1}", 帳票No, @"生年月日"))
                {
                    DateTime dt = new DateTime();
                    /*
                     * KDBシステム～保健事業支援・評価システム（ヘルスサポートツール）～標準データフォーマット・更新（取り込み）ツール利用マニュアル厚労省3.0-1.pdf
                     * Ｐ221
                     * 西暦は、“yyyy／mm／dd”の形式となる。
                     */
                    work = work.Replace(@".", "/");
                    // Dots become slashes before parsing; for example "1950.04.01" becomes
                    // "1950/04/01". If parsing fails, the trimmed original text is kept.
                    if (DateTime.TryParse(work, out dt))
                    {
                        convert_value = dt.ToString(@"yyyy/MM/dd");
                    }
                }
                if (Fc.Key == string.Format("{0}_{1}", 帳票No, @"年度_数値"))
                {
                    /*
                     * 【文字列として取り込んだ値を日付型で表記したい】
                     */
                    DateTime dt = new DateTime();
                    /*
                     * KDBシステム～保健事業支援・評価システム（ヘルスサポートツール）～標準データフォーマット・更新（取り込み）ツール利用マニュアル厚労省3.0-1.pdf
                     * Ｐ67
                     * 元年“5月”分のデータなのにナゼ同年度の期間である平成31年4月を取る？
                     * 例に合わせて西暦は、“yyyy／mm／dd”の形式として算出する
                     */
                    work = hvlist[string.Format("{0}_{1}", 帳票No, @"年度")];
                    // Takes the first three characters of the 年度 text. A value shorter than three
                    // characters makes Substring throw ArgumentOutOfRangeException, which this
                    // method does not catch.
                    string year = work.Substring(0, 3);//先頭３文字(年)を指定
                    string month = @"01";
                    string day = @"01";
                    work = string.Format(@"{0}/{1}/{2}", year, month, day);
                    // On success only the four-digit year is stored. On failure the column keeps
                    // its own trimmed value, which is empty when the CSV has no such column.
                    if (DateTime.TryParse(work, out dt))
                    {
                        //前提：西暦(元年、平成29年、平成30年 読み込みの場合も西暦に変換する)
                        convert_value = dt.ToString(@"yyyy");
                    }
                }

                if (Fc.Key == string.Format("{0}_{1}", 帳票No, @"作成日時"))
                {
                    // Stored as a date-only string. The time part of CreatedDate is dropped here.
                    convert_value = this.CreatedDate.ToString("yyyy/MM/dd");
                }
                if (Fc.Key == string.Format("{0}_{1}", 帳票No, @"年度一意識別キー"))
                {
                    // Reads hvlist, so it gets the converted year only when 年度_数値 has been visited
                    // earlier, as the table definition orders these columns.
                    convert_value = hvlist[string.Format("{0}_{1}", 帳票No, @"年度_数値")];
                }

                if (Fc.Key == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // Sets ○ when Survey_SelfColumn matches the current record. Otherwise the CSV
                    // value, usually empty, is kept.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        convert_value = @"○";
                    }
                }

                hvlist[Fc.Key] = convert_value;
            }
        }

        /// <summary>
        /// CSV値セットをSQLパラメータに変換
        /// </summary>
        /// <param name="hvlist"></param>
        /// <param name="cmd"></param>
        protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {
            // Builds one parameter per column of the table, skipping those in NotBldParamList,
            // which here contains the surrogate key.
            kdbsimple.Affect.Build_CmdParameters(table, cmd, NotBldParamList);

            string link = string.Empty;
            foreach (SqlParameter sqlPrm in cmd.Parameters)
            {
                //各種プロパティの初期化
                sqlPrm.Value = DBNull.Value;

                // Every parameter starts as DBNull. It takes the dictionary value only when the
                // names match after removing "@" and the value is non-empty, so empty strings
                // become NULL.
                link = sqlPrm.ParameterName.Replace("@", string.Empty);
                if (hvlist.Keys.Any(i => i == link))
                {
                    if (hvlist[link] != string.Empty)
                    {
                        sqlPrm.Value = hvlist[link];
                    }
                }

                // These two columns are NOT NULL in the table, so a missing value becomes an empty
                // string instead of DBNull.
                if (link == string.Format("{0}_{1}", 帳票No, @"被保険者証記号"))
                {
                    if (sqlPrm.Value == DBNull.Value)
                    {
                        sqlPrm.Value = string.Empty;
                    }
                }
                if (link == string.Format("{0}_{1}", 帳票No, @"氏名カナ"))
                {
                    if (sqlPrm.Value == DBNull.Value)
                    {
                        sqlPrm.Value = string.Empty;
                    }
                }
                // Uses the full DateTime here, unlike the date-only string that Convert_FinalValue
                // stores.
                if (link == string.Format("{0}_{1}", 帳票No, @"作成日時"))
                {
                    sqlPrm.Value = CreatedDate;
                }
                if (link == string.Format("{0}_{1}", 帳票No, @"年度一意識別キー"))
                {
                    // Copies whatever the 年度_数値 parameter holds when this parameter is reached, so
                    // the result depends on the order of the parameters.
                    sqlPrm.Value = cmd.Parameters[string.Format("{0}{1}_{2}", "@", 帳票No, @"年度_数値")].Value;
                }
                if (link == string.Format("{0}_{1}", 帳票No, @"年度_数値"))
                {
                    /*
                     * 【文字列として取り込んだ値を日付型で表記したい】
                     */
                    string work = string.Empty;
                    DateTime dt = new DateTime();
                    /*
                     * KDBシステム～保健事業支援・評価システム（ヘルスサポートツール）～標準データフォーマット・更新（取り込み）ツール利用マニュアル厚労省3.0-1.pdf
                     * Ｐ67
                     * 元年“5月”分のデータなのにナゼ同年度の期間である平成31年4月を取る？
                     * 例に合わせて西暦は、“yyyy／mm／dd”の形式として算出する
                     */

                    work = hvlist[string.Format("{0}_{1}", 帳票No, @"年度")].Substring(0, 3);//先頭３文字(年)を指定
                    string year = work;
                    string month = @"01";
                    string day = @"01";
                    work = string.Format(@"{0}/{1}/{2}", year, month, day);
                    // The parse result is not checked. On failure dt is default(DateTime), so the
                    // parameter below becomes 1.
                    DateTime.TryParse(work, out dt);

                    // Stored as an int year, unlike the string value that Convert_FinalValue
                    // produces.
                    sqlPrm.Value = int.Parse(dt.ToString("yyyy"));
                }
                if (link == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // Same rule as in Convert_FinalValue. fld must still hold the record these
                    // values came from.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        sqlPrm.Value = @"○";
                    }
                }
            }
        }
        #endregion
    }
}
