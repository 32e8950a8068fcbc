/*
 * Imports a report-068 CSV into a per-insurer SQL Server table and then consolidates it. The
 * parameterless doInit reads the active plugin state and sets the table names, log and error paths
 * and the Shift_JIS encoding; doExec depends on all of these. For each file, doExec calls
 * doTFAnalysis_共通部, checks the insurer number it found, and then runs doTFAnalysis_明細部. That
 * method turns each valid 明細部 row into a tab-separated line of a temporary file, with values
 * normalised by Convert_FinalValue. Insert_SelfData then bulk-loads that file into the Temp table,
 * merges duplicate rows' flags, moves the rows into the main table and marks 国保有資格者 from the
 * 被保険者管理台帳 table, all inside the single transaction scope opened by doExec.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using kdbsimple;
using mm50simple;
using KdbCsvDataHealth;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Engine for report 068. The shared state it sets is inherited from kdbEng_000_Base, as are
    /// the SQL templates whose {placeholders} are replaced below. That state includes Prefix, 帳票No,
    /// mmTableList, 共通部, 明細部 and the exception lists.
    /// </summary>
    internal class kdbEng_068_疾病管理一覧_慢性腎臓病 : kdbEng_000_Base
    {
        /// <summary>
        /// Message window taken from OuterObjectList["doMessage"] in the parameterless doInit. The
        /// other overload leaves it null, so doExec and the parsers need the parameterless doInit
        /// to have run first.
        /// </summary>
        FormDataHelth FormDH = null;
        /// <summary>
        /// Fields of the CSV row being parsed. Convert_FinalValue and Link_CsvAndCmdParameters pass
        /// it to Survey_SelfColumn, so they only see the right row while doTFAnalysis_明細部 is still
        /// on that row.
        /// </summary>
        string[] fld = null;

        /// <summary>
        /// CreateTable holds the DDL with a {table} placeholder. Every column carries the 068_
        /// prefix that doTFAnalysis_明細部 adds to CSV header names, so CSV fields and columns match
        /// by name. Columns marked as not in the CSV get their values, where this class sets them,
        /// in Convert_FinalValue or the later SQL steps.
        /// </summary>
        internal kdbEng_068_疾病管理一覧_慢性腎臓病() : base()
        {
            //json値
            CreateTable =
@"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [068_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [068_作成年度] [int] NOT NULL,
	            [068_作成年月] [int] NOT NULL,
	            [068_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [068_診療年度] [int] NOT NULL,
	            [068_診療年月] [int] NOT NULL,
            --NULL
	            [068_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [068_地区名] [nvarchar](60) NULL,

	            [068_番号] [bigint] NULL,
            --NOT NULL
	            [068_被保険者証記号] [nvarchar](40) NOT NULL,
	            [068_被保険者証番号] [nvarchar](40) NOT NULL,
	            [068_介護保険被保険者番号] [nvarchar](10) NULL,
	            [068_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [068_氏名カナ] [nvarchar](80) NOT NULL,
	            [068_性別] [int] NOT NULL,
	            [068_年齢] [int] NULL,
	            [068_生年月日] [datetime] NOT NULL,
	            [068_住所] [nvarchar](100) NULL,

	            [068_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [068_年度_数値] [int] NULL,

	            [068_糖尿病投薬治療] [nvarchar](2) NULL,
	            [068_脳卒中投薬治療] [nvarchar](2) NULL,
	            [068_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	            [068_高血圧投薬治療] [nvarchar](2) NULL,
	            [068_脂質異常症投薬治療] [nvarchar](2) NULL,

	            [068_糖尿病] [nvarchar](2) NULL,
	            [068_高血圧症] [nvarchar](2) NULL,
	            [068_脂質異常症] [nvarchar](2) NULL,
	            [068_高尿酸血症] [nvarchar](2) NULL,
	            [068_脂肪肝] [nvarchar](2) NULL,
	            [068_動脈硬化症] [nvarchar](2) NULL,
	            [068_脳出血] [nvarchar](2) NULL,
	            [068_脳梗塞] [nvarchar](2) NULL,
	            [068_狭心症] [nvarchar](2) NULL,
	            [068_心筋梗塞] [nvarchar](2) NULL,
	            [068_網膜症] [nvarchar](2) NULL,
	            [068_腎症] [nvarchar](2) NULL,
	            [068_神経障害] [nvarchar](2) NULL,
	            [068_１型糖尿病] [nvarchar](2) NULL,
	            [068_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [068_作成日時] [datetime] NULL,
	            [068_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [068_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
	            [068_慢性腎臓病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [068_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [068_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [068_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [068_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Light setup from an explicit insurer number that builds only the main and Temp table
        /// names. FormDH, the log paths, the 明細部 column range and the other mmTableList entries
        /// stay unset, so doExec needs the parameterless overload instead.
        /// </summary>
        internal override void doInit(string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;

            //テーブルプレフィックス
            Prefix = "疾病管理一覧（慢性腎臓病）";

            //帳票No
            帳票No = "068";

            //世代区分
            GenerationTableSymbol = "A";

            //kdb_保険者番号_帳票No_帳票名_世代区分テーブルのbuild
            string table_temp = string.Empty;
            // Insert_SelfData reads the Prefix and Prefix + "_Temp" keys back, so both overloads
            // must build these names identically.
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");

            //テーブル名（PRE,BEF）
            table_temp = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);
            // The same name without database, schema or brackets, e.g.
            // kdb_123456_068_疾病管理一覧（慢性腎臓病）_A for insurer 123456. doTFAnalysis_明細部 looks up the
            // table's columns by this name.
            PrefixTableName = table_temp;
        }
        /// <summary>
        /// Full setup. It copies the active group, health-check year and insurer from
        /// mmActivePlugin, then builds every table name, folder and encoding the import uses.
        /// </summary>
        internal override void doInit()
        {
            //mm
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;

            //kdb
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            //テーブルプレフィックス
            Prefix = "疾病管理一覧（慢性腎臓病）";

            //帳票No
            帳票No = "068";

            //ヘッダー行CSV
            HeaderLine = string.Empty;

            //明細部
            明細部_健診列_IdxBegin = 12;
            // Fields 12 to 30 are set as the 明細部_健診列 range. SelfColumn names the column that
            // Convert_FinalValue and Link_CsvAndCmdParameters set to ○ when Survey_SelfColumn
            // returns true for the current row.
            明細部_健診列_IdxEnd = 30;
            SelfColumn = "慢性腎臓病";
            // The cast throws if the registered object is not a FormDataHelth. Its Text also names
            // the log and error folders built below.
            FormDH = (FormDataHelth)OuterObjectList["doMessage"];

            //世代区分
            GenerationTableSymbol = "A";

            //kdb_保険者番号_帳票No_帳票名_世代区分テーブルのbuild
            string table_temp = string.Empty;
            // Rebuilt here with the insurer number just read from mmActivePlugin, in the same form
            // as the other overload.
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");

            //テーブル名（PRE,BEF）
            table_temp = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = table_temp;


            //kdb_保険者番号_被保険者管理台帳テーブルのbuild
            mmTableList["被保険者管理台帳"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, "被保険者管理台帳");

            //mm_団体名_健診データ / mm50_団体名_健診データ_v
            table_temp = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ");
            // The name comes from the group's 共通 view name with the _共通_v part swapped, e.g.
            // X_共通_v becomes X_健診データ. If that part is absent, the name passes through unchanged.
            table_temp = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", table_temp);
            mmTableList["健診データ"] = table_temp;

            //mm_団体名_保健指導連携データ / mm50_団体名_保健指導連携データ_v
            table_temp = mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導連携データ");
            table_temp = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", table_temp);
            mmTableList["保健指導連携データ"] = table_temp;

            //LOG出力先フォルダ
            LogDirectory = string.Format(@"{0}\{1}\{2}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text);

            //LOG出力先ファイル
            LogFile_Full = string.Format("{0}.log", "作業履歴");
            // The log file is 作業履歴.log inside LogDirectory. LogDirectory also receives the
            // temporary _insertfile CSV, and ExDirectory, its エラー subfolder, receives the error
            // files. doTFAnalysis_明細部 writes both.
            LogFile_Full = LogDirectory + LogFile_Full;

            //EXCEPTION出力先フォルダ
            ExDirectory = string.Format(@"{0}\{1}\{2}\{3}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text, "エラー");

            //EXCEPTION出力先ファイル
            ExFile_Full = string.Empty;

            //出力文字コード
            TargetEncoding = Encoding.GetEncoding("Shift_JIS");
        }

        /// <summary>
        /// Imports every file found under dir and then consolidates them, all in one transaction.
        /// Any exception, including an insurer-number mismatch, skips tran.Complete. The scope then
        /// rolls back every file's rows, and the 保険者一覧 update after it is never reached.
        /// </summary>
        internal override void doExec(string dir)
        {
            string messagesingle = string.Empty;

            //対象ディレクトリ内（全階層）のマルチマーカー一般ファイルを取得
            TargetDirectory = dir;
            List<string> target_files = new List<string>();
            // Fills target_files from TargetDirectory. The same list drives both the parse loop
            // and the consolidation loop below.
            CheckPointLogicException(TargetDirectory, target_files);

            // TimeSpan.Zero gives the scope no timeout of its own, and RequiresNew keeps it apart
            // from any surrounding transaction. The connection is opened inside the scope so that
            // it enlists in it.
            using (var sqlConn = mm40Database.zzzSqlConnection())
            using (var tran = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
            {
                sqlConn.Open();

                // 1.ファイル取り込み
                foreach (string file_full in target_files)
                {
                    messagesingle = string.Format("【{0}】ファイルの取り込みを開始します。", Path.GetFileName(file_full));
                    FormDH.doMessage(messagesingle, true);

                    //TFParser_メタデータ_共通カラム部_Parse
                    doTFAnalysis_共通部(file_full);
                    // doTFAnalysis_共通部 filled 共通部 on the line above. A file for another insurer
                    // stops the whole run rather than being skipped, because the exception leaves
                    // both the loop and the scope.
                    if (kdbActive保険者番号 != 共通部["保険者番号"])
                    {
                        messagesingle = string.Format("【{0}】CSVファイルの保険者番号を確認して下さい。", Path.GetFileName(file_full));
                        messagesingle += string.Format("マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。", kdbActive保険者番号);
                        var excContinue = new ContinueException(messagesingle);
                        excContinue.Screen = true;
                        excContinue.Write = true;
                        excContinue.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Hand;
                        throw excContinue;
                    }
                    messagesingle = string.Format("[{0}]解析が完了しました。", "共通部");
                    FormDH.doMessage(messagesingle, true);

                    //ＣＳＶファイルの保険者名で保険者一覧を更新する
                    if (共通部["保険者名"].Trim() != string.Empty)
                    {
                        // A blank name keeps the previous one. With several files, the last
                        // non-blank 保険者名 is the one passed to Update保険者 after the scope.
                        kdbActive保険者名 = 共通部["保険者名"].Trim();
                    }

                    //TFParser_メタデータ_明細部_Parse
                    doTFAnalysis_明細部(file_full, sqlConn);
                    messagesingle = string.Format("[{0}]解析が完了しました。", "明細部");
                    FormDH.doMessage(messagesingle, true);

                    messagesingle = string.Format("【{0}】CSVファイルの取り込みが完了しました。", Path.GetFileName(file_full));
                    FormDH.doMessage(messagesingle, true);
                }

                // 2.医療（レセプト）の集約・重複した人の集約・国保有資格者の判定
                messagesingle = string.Format("【{0}】{1}を開始します。", Prefix, string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定"));
                FormDH.doMessage(messagesingle, true);
                // Each call bulk-loads the _insertfile of its file, which doTFAnalysis_明細部 wrote
                // in the loop above, so this loop must come after that one.
                foreach (string file_full in target_files)
                {
                    Insert_SelfData(file_full, sqlConn);
                }
                messagesingle = string.Format("【{0}】{1}が完了しました。", Prefix, string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定"));
                FormDH.doMessage(messagesingle, true);

                // Commits only after every file has been imported and consolidated. The insurer
                // list update that follows runs after the scope is disposed.
                tran.Complete();
            }

            //ＣＳＶファイルの保険者名で保険者一覧を更新する
            kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);
        }

        /// <summary>
        ///  取り込みファイルをTempへ取り込み、集約して本テーブルへinsertする
        /// </summary>
        /// <param name="file_full"></param>
        /// <param name="conn"></param>
        protected override void Insert_SelfData(string file_full, SqlConnection conn)
        {
            string messagesingle = string.Empty;
            try
            {
                // Only the parameterless doInit sets all five keys; the other overload sets just
                // the first two.
                string table = mmTableList[Prefix];
                string table_temp = mmTableList[Prefix + "_Temp"];
                string table_被保台帳 = mmTableList["被保険者管理台帳"];
                string table_健診 = mmTableList["健診データ"];
                string table_指導 = mmTableList["保健指導連携データ"];
                string sql = string.Empty;
                string sql_group_重複 = string.Empty;
                string sql_group_重複_CTE = string.Empty;
                int 台帳最新年度 = -1;

                SqlCommand command = new SqlCommand();
                // 0 removes the command timeout, since these statements work over whole tables.
                command.CommandTimeout = 0;
                command.Connection = conn;

                ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
                pb.Minimum = 0;
                // Seven ticks: bulk load, flag merge, duplicate delete, main-table delete,
                // main-table insert, eligibility update, and a final tick at the end.
                pb.Maximum = 7;
                pb.Value = pb.Minimum;

                // Must match the path doTFAnalysis_明細部 wrote; for abc.csv it is LogDirectory
                // followed by abc_insertfile.csv.
                string insertfile = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));

                //Prefix_Temp取り込み
                sql = temp_bulkinsert;
                // The temp_bulkinsert template loads that file into the Temp table by its path.
                // The file is then deleted whether the load succeeds or throws.
                sql = sql.Replace("{table_temp}", table_temp).Replace("{insertfile}", insertfile);
                command.CommandText = sql;
                try
                {
                    command.ExecuteNonQuery();
                    pb.Value += 1;
                }
                finally
                {
                    //一時ファイルを削除
                    if (File.Exists(insertfile))
                    {
                        File.Delete(insertfile);
                    }
                }

                // Used only in the duplicate-removal pass, where the lowest surrogate key of each
                // group becomes 採用_サロゲートキー.
                string 採用サロゲートキー =
@"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace("{帳票No}", 帳票No);
                // One expression per flag: a group gets ○ if any of its rows has ○, and NULL
                // otherwise. For three rows with 糖尿病 = ○, NULL, NULL the inner sum is 1, which is
                // greater than 0, so 採用_糖尿病 is ○.
                string 採用columns =
@"
		        case when (sum(case when [{帳票No}_糖尿病投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病投薬治療],
		        case when (sum(case when [{帳票No}_脳卒中投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳卒中投薬治療],
		        case when (sum(case when [{帳票No}_虚血性心疾患投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_虚血性心疾患投薬治療],
		        case when (sum(case when [{帳票No}_高血圧投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧投薬治療],
		        case when (sum(case when [{帳票No}_脂質異常症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症投薬治療],

		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病],
		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症],
		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症],
		        case when (sum(case when [{帳票No}_高尿酸血症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高尿酸血症],
		        case when (sum(case when [{帳票No}_脂肪肝] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂肪肝],
		        case when (sum(case when [{帳票No}_動脈硬化症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_動脈硬化症],
		        case when (sum(case when [{帳票No}_脳出血] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳出血],
		        case when (sum(case when [{帳票No}_脳梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳梗塞],
		        case when (sum(case when [{帳票No}_狭心症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_狭心症],
		        case when (sum(case when [{帳票No}_心筋梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_心筋梗塞],
		        case when (sum(case when [{帳票No}_網膜症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_網膜症],
		        case when (sum(case when [{帳票No}_腎症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_腎症],
		        case when (sum(case when [{帳票No}_神経障害] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_神経障害],
		        case when (sum(case when [{帳票No}_１型糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_１型糖尿病],
		        case when (sum(case when [{帳票No}_歯肉炎・歯周病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_歯肉炎・歯周病],

		        case when (sum(case when [{帳票No}_慢性腎臓病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_慢性腎臓病]
                ".Replace("{帳票No}", 帳票No);

                // Mirrors the 21 flags of 採用columns. Each name becomes {column} in one run of
                // group_重複_update.
                List<string> cols_募集 = new List<string>();
                cols_募集.Add("糖尿病投薬治療");
                cols_募集.Add("脳卒中投薬治療");
                cols_募集.Add("虚血性心疾患投薬治療");
                cols_募集.Add("高血圧投薬治療");
                cols_募集.Add("脂質異常症投薬治療");
                cols_募集.Add("糖尿病");
                cols_募集.Add("高血圧症");
                cols_募集.Add("脂質異常症");
                cols_募集.Add("高尿酸血症");
                cols_募集.Add("脂肪肝");
                cols_募集.Add("動脈硬化症");
                cols_募集.Add("脳出血");
                cols_募集.Add("脳梗塞");
                cols_募集.Add("狭心症");
                cols_募集.Add("心筋梗塞");
                cols_募集.Add("網膜症");
                cols_募集.Add("腎症");
                cols_募集.Add("神経障害");
                cols_募集.Add("１型糖尿病");
                cols_募集.Add("歯肉炎・歯周病");
                cols_募集.Add("慢性腎臓病");

                // 医療（レセプト）の集約    
                sql_group_重複 = group_重複_CTE;
                // First use of group_重複_CTE: it has the merged flags and no surrogate-key column,
                // so no row is chosen yet.
                sql_group_重複 = sql_group_重複.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", string.Empty).Replace("{採用columns}", 採用columns).Replace("{table_temp}", table_temp);

                // One UPDATE per flag, 21 in total. They run before the duplicate delete, so the
                // merged flags are applied while every row of a group is still present.
                foreach (string col in cols_募集)
                {
                    sql = group_重複_update;
                    sql = sql.Replace("{group_重複}", sql_group_重複).Replace("{帳票No}", 帳票No).Replace("{column}", col).Replace("{table_temp}", table_temp);
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
                // One tick covers all 21 updates.
                pb.Value += 1;

                messagesingle = string.Format("[{0}]完了しました。", "医療（レセプト）の集約");
                FormDH.doMessage(messagesingle, true);

                // 重複した人の集約
                sql_group_重複 = group_重複_CTE;
                // Second use of the template: only 採用_サロゲートキー and no flag columns, for
                // group_重複_delete to use when deciding which row of each group remains.
                sql_group_重複 = sql_group_重複.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", 採用サロゲートキー).Replace("{採用columns}", string.Empty).Replace("{table_temp}", table_temp);

                sql = group_重複_delete;
                sql = sql.Replace("{group_重複}", sql_group_重複).Replace("{帳票No}", 帳票No).Replace("{table_temp}", table_temp);
                command.CommandText = sql;
                command.ExecuteNonQuery();
                pb.Value += 1;

                sql = 本table_temp_delete;
                // The template is given the main and Temp table names plus a {帳票No_temp} value. It
                // runs before the insert below, which copies the Temp rows into the main table.
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{帳票No_temp}", 帳票No + "_temp").Replace("{table}", table).Replace("{table_temp}", table_temp);
                command.CommandText = sql;
                command.ExecuteNonQuery();
                pb.Value += 1;

                // The same list serves as both the insert and the select columns. It leaves out
                // the identity サロゲートキー and the three Multimarker_ columns, so those are not copied
                // from Temp. A new table column that must be copied has to be added here.
                string 全列 =
@"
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
	            [{帳票No}_高血圧症],
	            [{帳票No}_脂質異常症],
	            [{帳票No}_高尿酸血症],
	            [{帳票No}_脂肪肝],
	            [{帳票No}_動脈硬化症],
	            [{帳票No}_脳出血],
	            [{帳票No}_脳梗塞],
	            [{帳票No}_狭心症],
	            [{帳票No}_心筋梗塞],
	            [{帳票No}_網膜症],
	            [{帳票No}_腎症],
	            [{帳票No}_神経障害],
	            [{帳票No}_１型糖尿病],
	            [{帳票No}_歯肉炎・歯周病],
	            [{帳票No}_作成日時],
	            [{帳票No}_更新日時],
	            [{帳票No}_年度一意識別キー],
	            [{帳票No}_慢性腎臓病],
	            [{帳票No}_国保有資格者]
                ".Replace("{帳票No}", 帳票No);

                sql = 本table_temp_insert;
                sql = sql.Replace("{table}", table).Replace("{insertcolumns}", 全列).Replace("{selectcolumns}", 全列).Replace("{table_temp}", table_temp).Replace("{帳票No}", 帳票No);
                command.CommandText = sql;
                command.ExecuteNonQuery();
                pb.Value += 1;

                messagesingle = string.Format("[{0}]完了しました。", "重複した人の集約");
                FormDH.doMessage(messagesingle, true);

                // 国保有資格者の判定
                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;
                // The _update_NULL template runs before the update that uses the ledger's latest
                // year.
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{table}", table);
                command.CommandText = sql;
                command.ExecuteNonQuery();

                sql =
@"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ";
                sql = sql.Replace("{table}", table_被保台帳);
                // The latest 年度 in the 被保険者管理台帳 table is read on the same connection, so inside
                // the transaction. It is substituted as {被保台帳_最新年度} below.
                台帳最新年度 = mm40Database.sqlCInt(kdb保険者一覧.doSqlQuery(sql, conn).Rows[0][0]);

                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{table}", table).Replace("{被保台帳_table}", table_被保台帳).Replace("{被保台帳_最新年度}", 台帳最新年度.ToString());
                command.CommandText = sql;
                command.ExecuteNonQuery();
                pb.Value += 1;

                messagesingle = string.Format("[{0}]完了しました。", "国保有資格者の判定");
                FormDH.doMessage(messagesingle, true);

                // The final tick brings Value to the Maximum of 7.
                pb.Value += 1;
            }
            catch (SqlException exc)
            {
                // Newlines are stripped so the message stays on one line. The SqlException's
                // Class, Number and LineNumber are appended to locate the failing statement.
                messagesingle = BuilderExceptionMessage(exc).Replace(Environment.NewLine, string.Empty);
                messagesingle += string.Format("[{0}]{1}", "Class", exc.Class);
                messagesingle += string.Format("[{0}]{1}", "Number", exc.Number);
                messagesingle += string.Format("[{0}]{1}", "LineNumber", exc.LineNumber);

                var excContinue = new ContinueException(messagesingle);
                excContinue.Screen = true;
                excContinue.Write = true;
                excContinue.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Hand;
                throw excContinue;
            }
            catch (Exception exc)
            {
                // Any other failure, such as file I/O, is rethrown as a ContinueException with the
                // same one-line message.
                messagesingle = BuilderExceptionMessage(exc).Replace(Environment.NewLine, string.Empty);
                var excContinue = new ContinueException(messagesingle);
                excContinue.Screen = true;
                excContinue.Write = true;
                excContinue.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Hand;
                throw excContinue;
            }
            finally
            {
            }
        }
        /// <summary>
        /// 共通部・明細部
        /// </summary>
        /// <param name="file_full"></param>
        /// <param name="conn"></param>
        protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {
            // Parses one file's 明細部 rows into outputCsv and writes them to the _insertfile that
            // Insert_SelfData loads. Rows that fail the checks go to the error CSV instead.
            string messagesingle = string.Empty;
            using (TextFieldParser tfp = new TextFieldParser(file_full, TargetEncoding))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(",");
                tfp.TrimWhiteSpace = false;
                // Column names of the main table. Each output row is built in this order, so every
                // line has the same fields in the same positions.
                List<string> cols = Affect.Get_INFORMATION_SCHEMA_COLUMNS(PrefixTableName, conn).AsEnumerable().Select(i => i.Field<string>(0)).ToList();

                // One timestamp per file, shared by every row's 作成日時.
                CreatedDate = DateTime.Now;

                NotBldParamList.Clear();
                // サロゲートキー is an identity column, so it is left out of each row and of the command
                // parameters.
                NotBldParamList.Add(string.Format("{0}_{1}", 帳票No, "サロゲートキー"));
                
                List<string> outputCsv = new List<string>();

                //プログレスバー初期化
                ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
                pb.Minimum = 0;
                // Maximum is the physical line count, and every path through the loop adds 1 per
                // record. A quoted field spanning several lines therefore leaves Value below
                // Maximum, never above it.
                pb.Maximum = File.ReadAllLines(file_full).Length;
                pb.Value = pb.Minimum;
                int HCount = 0;

                // These are fields that still hold the previous file's content, so they are
                // cleared before reading starts.
                HeaderLine = string.Empty;
                ExList_DataLine.Clear();
                ExList_NotThrow.Clear();
                while (!tfp.EndOfData)
                {
                    try
                    {
                        //csvファイルから取得した値を配列に格納
                        fld = tfp.ReadFields();
                    }
                    catch (MalformedLineException exc)
                    {
                        // A malformed line is recorded in both error lists and skipped, so one bad
                        // line does not stop the file.
                        ExList_NotThrow.Add(string.Format("[{0}]{1}", "ErrorLineNumber", tfp.ErrorLineNumber));

                        messagesingle = BuilderExceptionMessage(exc).Replace(Environment.NewLine, string.Empty);
                        messagesingle += string.Format("[{0}]{1}", "ErrorLineNumber", tfp.ErrorLineNumber);

                        ExList_DataLine.Add(string.Format("{0},{1}", messagesingle, tfp.ErrorLine));
                        pb.Value += 1;
                        continue;
                    }
                    // A レコード種別 row with 番号 in its second field is the 明細部 header, whose names are
                    // later paired with each data row. Other header rows and any row whose first
                    // field is not 明細部 are skipped without an error line.
                    if (fld[0] == "レコード種別")
                    {
                        if (fld[1] == "番号")
                        {
                            HeaderLine = string.Join(",", fld);
                        }
                        pb.Value += 1;
                        continue;
                    }
                    if (fld[0].Trim() != "明細部")
                    {
                        pb.Value += 1;
                        continue;
                    }
                    // Fields 3, 7 and 9 must hold 被保険者証番号, 性別 and 生年月日. If one is blank, the row
                    // goes to the error CSV with the reason. HCount still grows for skipped rows,
                    // so it numbers the 明細部 rows seen rather than the rows written.
                    if (fld[3].Trim() == string.Empty)
                    {
                        messagesingle = string.Format("[{0}]設定されていません。", "被保険者証番号");
                        ExList_DataLine.Add(string.Format("{0},{1}", messagesingle, string.Join(",", fld)));
                        HCount++;
                        pb.Value += 1;
                        continue;
                    }
                    if (fld[7].Trim() == string.Empty)
                    {
                        messagesingle = string.Format("[{0}]設定されていません。", "性別");
                        ExList_DataLine.Add(string.Format("{0},{1}", messagesingle, string.Join(",", fld)));
                        HCount++;
                        pb.Value += 1;
                        continue;
                    }
                    if (fld[9].Trim() == string.Empty)
                    {
                        messagesingle = string.Format("[{0}]設定されていません。", "生年月日");
                        ExList_DataLine.Add(string.Format("{0},{1}", messagesingle, string.Join(",", fld)));
                        HCount++;
                        pb.Value += 1;
                        continue;
                    }
                    // A blank field 11 skips the row silently: it is counted in HCount but gets no
                    // error line.
                    if (fld[11].Trim() == string.Empty)
                    {
                        HCount++;
                        pb.Value += 1;
                        continue;
                    }

                    // Pairs the header names with this row's values into 明細部. It then merges 共通部
                    // and 明細部 into 共通部明細部 with the 068_ prefix, so keys match column names; for
                    // example, 性別 becomes 068_性別.
                    Affect.Link_HeaderAndValue(HeaderLine.Split(','), fld, 明細部, true);
                    共通部明細部.Clear();
                    Affect.Link_HeaderAndValue(共通部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 共通部.Values.ToList(), 共通部明細部, false);
                    Affect.Link_HeaderAndValue(明細部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 明細部.Values.ToList(), 共通部明細部, false);

                    //明細部
                    明細部.Clear();
                    // Rebuilds 明細部 in table-column order. Names that match get the CSV value,
                    // every other column gets an empty string, and サロゲートキー is left out.
                    foreach (var iscol in cols)
                    {
                        if (NotBldParamList.Any(i => i == iscol))
                        {
                            continue;
                        }
                        if (共通部明細部.Keys.Any(i => i == iscol))
                        {
                            明細部.Add(iscol, 共通部明細部[iscol]);
                        }
                        else
                        {
                            明細部.Add(iscol, string.Empty);
                        }
                    }

                    //明細部確定値
                    共通部明細部 = null;
                    // Works on a copy so the conversion does not change 明細部. Convert_FinalValue
                    // must run now, while fld still holds this row.
                    共通部明細部 = new Dictionary<string, string>(明細部);
                    Convert_FinalValue(共通部明細部);
                    HCount++;
                    pb.Value += 1;
                    // The line is HCount, a tab, then the converted values in column order. If row
                    // 2 lacks 性別, rows 1 and 3 are written with numbers 1 and 3, so the numbering
                    // can have gaps.
                    outputCsv.Add(HCount.ToString() + "\t" + string.Join("\t", 共通部明細部.Select(i => i.Value).ToArray()));
                    // Lets the window process pending messages so the progress bar and messages
                    // repaint during long files.
                    System.Windows.Forms.Application.DoEvents();
                    continue;
                }

                string insertfile = string.Empty;
                try
                {
                    // Insert_SelfData recomputes this same path and deletes the file after loading
                    // it. The folder is created if it is missing.
                    insertfile = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));

                    if (!Directory.Exists(Path.GetDirectoryName(insertfile)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(insertfile));
                    }
                    File.WriteAllLines(insertfile, outputCsv.ToArray(), TargetEncoding);
                    System.Security.AccessControl.FileSecurity fileSecurity = new System.Security.AccessControl.FileSecurity();
                    // Everyone gets read access on Windows NT platforms, because the
                    // temp_bulkinsert SQL in Insert_SelfData reads the file by path.
                    System.Security.AccessControl.FileSystemAccessRule fileSystemAccessRule = new System.Security.AccessControl.FileSystemAccessRule("Everyone", System.Security.AccessControl.FileSystemRights.Read, System.Security.AccessControl.AccessControlType.Allow);
                    fileSecurity.AddAccessRule(fileSystemAccessRule);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(insertfile, fileSecurity);
                }
                catch (Exception exc)
                {
                    // A write failure becomes a one-line ContinueException naming the 明細部 step.
                    messagesingle = BuilderExceptionMessage(exc).Replace(Environment.NewLine, string.Empty);
                    messagesingle += string.Format("[{0}]解析が失敗しました。", "明細部");
                    var excContinue = new ContinueException(messagesingle);
                    excContinue.Screen = true;
                    excContinue.Write = true;
                    excContinue.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Hand;
                    throw excContinue;
                }
                finally
                {
                    //取り込みエラー出力先Csv
                    if (!Directory.Exists(ExDirectory))
                    {
                        // The finally block writes the error files even when writing the temp file
                        // failed, creating ExDirectory first if needed.
                        Directory.CreateDirectory(ExDirectory);
                    }
                    if (ExList_DataLine.Count > 0)
                    {
                        // The error CSV is named after the input file with _エラーCSV; a file left
                        // from an earlier run is deleted first.
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーCSV", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }
                        // The first line becomes エラー plus the header, matching the reason-plus-row
                        // layout of the other lines. Each line then passes through
                        // BuildErrorCsvLine before writing.
                        ExList_DataLine.Insert(0, string.Format("{0},{1}", "エラー", HeaderLine));
                        List<string> exoutput = new List<string>();
                        foreach ( var line in ExList_DataLine )
                        {
                            messagesingle = BuildErrorCsvLine(line);
                            exoutput.Add(messagesingle);
                        }
                        File.WriteAllLines(ExFile_Full, exoutput.ToArray(), TargetEncoding);
                    }
                    //ExceptionContinue(NotThrow)
                    if (ExList_NotThrow.Count > 0)
                    {
                        // The ErrorLineNumber entries of malformed lines go to a separate
                        // _エラーException file, which is also replaced on each run.
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーException", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }
                        List<string> exoutput = new List<string>();
                        foreach (var line in ExList_NotThrow)
                        {
                            exoutput.Add(line);
                        }
                        File.WriteAllLines(ExFile_Full, exoutput.ToArray(), TargetEncoding);
                    }
                }
            }
        }
        /// <summary>
        /// 明細部確定値
        /// </summary>
        /// <param name="hvlist"></param>
        protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
        {
            string messagesingle = string.Empty;
            string finalval = string.Empty;
            // Iterates a copy so hvlist can be written inside the loop, and every value is at
            // least trimmed. When one key reads another key from hvlist, it sees the converted
            // value only if that other key was visited earlier.
            Dictionary<string, string> temp_hvlist = new Dictionary<string, string>(hvlist);
            
            foreach (var p in temp_hvlist)
            {
                messagesingle = temp_hvlist[p.Key].Trim();
                finalval = messagesingle;

                //性別
                if (p.Key == string.Format("{0}_{1}", 帳票No, "性別"))
                {
                    // 男 becomes 1, 女 becomes 2, and anything else becomes 9.
                    if (messagesingle == "男")
                    {
                        finalval = "1";
                    }
                    else if (messagesingle == "女")
                    {
                        finalval = "2";
                    }
                    else
                    {
                        finalval = "9"; //当たり前だが、正常ではここを通らない
                    }
                }
                //生年月日
                if (p.Key == string.Format("{0}_{1}", 帳票No, "生年月日"))
                {
                    DateTime dt = new DateTime();//0001/1/1 0:00:00
                    // Dots become slashes before parsing, so 1950.04.01 turns into 1950/04/01. A
                    // date that does not parse keeps its trimmed text.
                    messagesingle = messagesingle.Replace(".", "/");
                    if (DateTime.TryParse(messagesingle, out dt))
                    {
                        finalval = dt.ToString("yyyy/MM/dd");
                    }
                }
                if (p.Key == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    DateTime dt = new DateTime();//0001/1/1 0:00:00
                    messagesingle = hvlist[string.Format("{0}_{1}", 帳票No, "年度")];
                    // Takes the first three characters of 年度 and appends /01/01. If that parses,
                    // its four-digit year is kept; otherwise the key keeps its own trimmed value.
                    // A 年度 shorter than three characters throws here.
                    string yyyy = messagesingle.Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    messagesingle = string.Format("{0}/{1}/{2}", yyyy, mm, dd);
                    if (DateTime.TryParse(messagesingle, out dt))
                    {
                        finalval = dt.ToString("yyyy");
                    }
                }
                if (p.Key == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    // Date only, taken from the per-file CreatedDate.
                    finalval = CreatedDate.ToString("yyyy/MM/dd");
                }
                if ( p.Key == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    // Copies whatever hvlist holds for 年度_数値 at this point. It gets the converted
                    // year only when that key came earlier in the dictionary.
                    finalval = hvlist[string.Format("{0}_{1}", 帳票No, "年度_数値")];
                }
                //自分（健診項目・詳細項目）を参照し値があれば値をセット
                if (p.Key == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // Set to ○ when Survey_SelfColumn reports a value in the current fld row.
                    // Otherwise the existing value is kept, which is empty when the CSV has no
                    // such column.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        finalval = "○";
                    }
                }

                hvlist[p.Key] = finalval;
                continue;
            }
        }

        /// <summary>
        /// Fills the command parameters from a converted row. Parameters are built from the table's
        /// columns minus NotBldParamList, reset to DBNull, and then set from hvlist where the value
        /// there is not empty.
        /// </summary>
        protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {
            Affect.Build_CmdParameters(table, cmd, NotBldParamList);

            string link = string.Empty;
            foreach (SqlParameter param in cmd.Parameters)
            {
                param.Value = DBNull.Value;
                link = param.ParameterName.Replace("@", string.Empty);

                //csvファイルから取得した値でSqlParameterすると値がセットされて、セットされていなければNULLでSqlParameterされる。
                if (hvlist.Keys.Any(i => i == link))
                {
                    if (hvlist[link] != string.Empty)
                    {
                        param.Value = hvlist[link];
                    }
                }
                //未設定であれば空文字
                if (link == string.Format("{0}_{1}", 帳票No, "被保険者証記号"))
                {
                    // 被保険者証記号 and 氏名カナ are NOT NULL in the table, so a missing value is sent as an
                    // empty string instead of DBNull.
                    if (param.Value == DBNull.Value)
                    {
                        param.Value = string.Empty;
                    }
                }
                //未設定であれば空文字
                if (link == string.Format("{0}_{1}", 帳票No, "氏名カナ"))
                {
                    if (param.Value == DBNull.Value)
                    {
                        param.Value = string.Empty;
                    }
                }
                //必ずセットする項目
                if (link == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    // 作成日時 is always the per-file CreatedDate, passed as a DateTime rather than
                    // the string that Convert_FinalValue uses.
                    param.Value = CreatedDate;
                }
                if (link == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    // Copies the 年度_数値 parameter's value as it stands when this parameter is
                    // reached. The result therefore depends on 年度_数値 coming earlier in the
                    // parameter collection.
                    param.Value = cmd.Parameters[string.Format("{0}{1}_{2}", "@", 帳票No, "年度_数値")].Value;
                }
                if (link == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    string finalval = string.Empty;
                    DateTime dt = new DateTime();//0001/1/1 0:00:00
                    string yyyy = hvlist[string.Format("{0}_{1}", 帳票No, "年度")].Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    finalval = string.Format("{0}/{1}/{2}", yyyy, mm, dd);
                    DateTime.TryParse(finalval, out dt);
                    // Uses the same three-character rule as Convert_FinalValue, but the result is
                    // always an int. When parsing fails, dt is DateTime.MinValue and the value
                    // becomes 1.
                    param.Value = int.Parse(dt.ToString("yyyy"));
                }
                if (link == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // As in Convert_FinalValue, this reads the shared fld, so it reflects only the
                    // row currently held there.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        param.Value = "○";
                    }
                }
            }
        }
    }
}
