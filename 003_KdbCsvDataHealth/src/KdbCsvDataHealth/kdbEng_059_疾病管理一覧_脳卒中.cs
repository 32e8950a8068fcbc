/*
 * Imports KDB 帳票 059 CSV files into a per-insurer SQL Server table and then merges and marks the
 * loaded rows. doInit sets the table names, folders and Shift_JIS encoding. doExec runs in two
 * passes under one connection and one new TransactionScope. The first pass parses each file's
 * common part and detail part, and writes the detail rows to a tab-separated load file plus any
 * error files. The second pass has Insert_SelfData load each file into a temp table, combine
 * duplicate rows, move them into the main table and set 国保有資格者 from the 被保険者管理台帳. Parsing state
 * such as 共通部, 明細部, HeaderLine, CreatedDate and fld is kept in fields shared across these methods,
 * so it is only valid for the file or row currently being handled.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Security.AccessControl;
using System.Linq;
using System.Text;
using System.Transactions;
using kdbsimple;
using mm50simple;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Report-specific engine. The dictionaries, error lists, SQL templates such as temp_bulkinsert
    /// and helpers such as Survey_SelfColumn are used here without being declared in this class;
    /// this class supplies the 059 names, columns and value conversions.
    /// </summary>
    class kdbEng_059_疾病管理一覧_脳卒中 : kdbEng_000_Base
    {
        FormDataHelth FormDH = null;


        /// <summary>
        /// Raw fields of the CSV row last read in doTFAnalysis_明細部. Convert_FinalValue and
        /// Link_CsvAndCmdParameters pass it to Survey_SelfColumn, so they are only correct while it
        /// still holds the row being converted.
        /// </summary>
        string[] fld = null;


        internal kdbEng_059_疾病管理一覧_脳卒中()
            : base()
        {
            // {table} is the placeholder for the table name. 059_サロゲートキー is an identity column,
            // which is why NotBldParamList keeps it out of the load lines and the parameters.
            // Columns marked as not in the CSV get their values from Convert_FinalValue or from
            // the SQL run in Insert_SelfData.
            CreateTable = @"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [059_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [059_作成年度] [int] NOT NULL,
	            [059_作成年月] [int] NOT NULL,
	            [059_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [059_診療年度] [int] NOT NULL,
	            [059_診療年月] [int] NOT NULL,
            --NULL
	            [059_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [059_地区名] [nvarchar](60) NULL,

	            [059_番号] [bigint] NULL,
            --NOT NULL
	            [059_被保険者証記号] [nvarchar](40) NOT NULL,
	            [059_被保険者証番号] [nvarchar](40) NOT NULL,
	            [059_介護保険被保険者番号] [nvarchar](10) NULL,
	            [059_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [059_氏名カナ] [nvarchar](80) NOT NULL,
	            [059_性別] [int] NOT NULL,
	            [059_年齢] [int] NULL,
	            [059_生年月日] [datetime] NOT NULL,
	            [059_住所] [nvarchar](100) NULL,

	            [059_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [059_年度_数値] [int] NULL,

	            [059_脳卒中投薬治療] [nvarchar](2) NULL,
	            [059_高血圧症投薬治療] [nvarchar](2) NULL,
	            [059_脂質異常症投薬治療] [nvarchar](2) NULL,

	            [059_高血圧症] [nvarchar](2) NULL,
	            [059_脂質異常症] [nvarchar](2) NULL,
	            [059_高尿酸血症] [nvarchar](2) NULL,
	            [059_糖尿病] [nvarchar](2) NULL,
	            [059_脂肪肝] [nvarchar](2) NULL,
	            [059_心筋梗塞] [nvarchar](2) NULL,
	            [059_狭心症] [nvarchar](2) NULL,
	            [059_動脈硬化症] [nvarchar](2) NULL,
	            [059_網膜症] [nvarchar](2) NULL,
	            [059_腎症] [nvarchar](2) NULL,
	            [059_神経障害] [nvarchar](2) NULL,
	            [059_１型糖尿病] [nvarchar](2) NULL,
	            [059_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [059_作成日時] [datetime] NULL,
	            [059_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [059_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
            --レセ表記_脳血管疾患(レセ表記_脳疾患)と同じ内容
	            [059_脳卒中] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [059_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [059_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [059_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [059_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";

        }


        /// <summary>
        /// Light setup that only needs an insurer number; it does not touch the plugin, the form or
        /// the folders. mmTableList gets three-part bracketed names for SQL text, while
        /// PrefixTableName keeps the bare name kdb_{保険者番号}_059_疾病管理一覧（脳卒中）_A, since
        /// INFORMATION_SCHEMA lookups compare names without brackets.
        /// </summary>
        internal override void doInit(string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;
            Prefix = "疾病管理一覧（脳卒中）";
            帳票No = "059";
            GenerationTableSymbol = "A";
            string tableName = string.Empty;
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");
            tableName = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            tableName = tableName.Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = tableName;
        }


        /// <summary>
        /// Full setup from the active plugin. It must run before doExec, which depends on FormDH,
        /// the names in mmTableList, LogDirectory, ExDirectory and TargetEncoding set here.
        /// </summary>
        internal override void doInit()
        {
            //arg
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            Prefix = "疾病管理一覧（脳卒中）";
            帳票No = "059";

            HeaderLine = string.Empty;
            // These are not read in this file. SelfColumn also names the column 059_脳卒中, which
            // Convert_FinalValue and Link_CsvAndCmdParameters mark with ○.
            明細部_健診列_IdxBegin = 12;
            明細部_健診列_IdxEnd = 30;
            SelfColumn = "脳卒中";

            //logic
            FormDH = (FormDataHelth)OuterObjectList["doMessage"];

            GenerationTableSymbol = "A";
            string tableName = string.Empty;
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");
            tableName = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            tableName = tableName.Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = tableName;
            // Per-insurer ledger table, read by the 国保有資格者 step in Insert_SelfData.
            mmTableList["被保険者管理台帳"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, "被保険者管理台帳");

            // The organisation's common view name is turned into the sibling 健診データ table by
            // swapping the _共通_v suffix. A name without that text is left unchanged.
            tableName = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
            tableName = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tableName);
            mmTableList["健診データ"] = tableName;

            tableName = mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導連携データ").Replace("mm40_", "mm40_");
            tableName = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tableName);
            mmTableList["保健指導連携データ"] = tableName;

            // Log and load files go to {出力先フォルダ}\KDB分析ソフト\{form title}\ and error files to its エラー
            // subfolder. Both paths end in a backslash because file names are appended to them
            // directly.
            LogDirectory = string.Format(@"{0}\{1}\{2}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text);
            LogFile_Full = string.Format("{0}.log", "作業履歴");
            LogFile_Full = string.Format("{0}{1}", LogDirectory, LogFile_Full);

            ExDirectory = string.Format(@"{0}\{1}\{2}\{3}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text, "エラー");
            ExFile_Full = string.Empty;

            // Used to read the CSV and to write the load file and the error files.
            TargetEncoding = Encoding.GetEncoding("Shift_JIS");
        }


        /// <summary>
        /// Imports every file of one folder. Each file is parsed before any file is loaded, and all
        /// work shares one connection inside one new transaction, so an exception from any file
        /// leaves the scope uncompleted and rolls back the work of all of them.
        /// </summary>
        internal override void doExec(string dir)
        {
            string msg = string.Empty;

            TargetDirectory = dir;
            List<string> ExecFileList = new List<string>();
            // The list handed in here is the one that both loops below walk through, in the same
            // order.
            CheckPointLogicException(TargetDirectory, ExecFileList);

            using (SqlConnection conn = mm40Database.zzzSqlConnection())
            {
                // RequiresNew starts a separate transaction even when one is already ambient, and
                // TimeSpan.Zero gives the scope no timeout of its own. The connection is opened
                // inside the scope so that, with Enlist=true in the connection string, its
                // commands join this transaction.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                {
                    conn.Open();

                    foreach (string TargetFileFull in ExecFileList)
                    {
                        msg = string.Format("【{0}】ファイルの取り込みを開始します。", Path.GetFileName(TargetFileFull));
                        FormDH.doMessage(msg, true);

                        // Fills 共通部 from the file's common part. A 保険者番号 that differs from the
                        // selected insurer rejects the file, and the thrown exception ends the
                        // whole run without a commit.
                        doTFAnalysis_共通部(TargetFileFull);

                        if (kdbActive保険者番号 != 共通部["保険者番号"])
                        {
                            msg = string.Format("【{0}】CSVファイルの保険者番号を確認して下さい。", Path.GetFileName(TargetFileFull));
                            msg += string.Format("マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。", kdbActive保険者番号);
                            ContinueException ex = new ContinueException(msg);
                            ex.Screen = true;
                            ex.Write = true;
                            ex.MsgBoxIcon = MessageBoxIcon.Error;
                            throw ex;
                        }

                        msg = string.Format("[{0}]解析が完了しました。", "共通部");
                        FormDH.doMessage(msg, true);

                        // A non-blank insurer name read from a file replaces the current one, so
                        // with several files the last non-blank name is the one kept.
                        if (共通部["保険者名"].Trim() != string.Empty)
                        {
                            kdbActive保険者名 = 共通部["保険者名"].Trim();
                        }

                        // Writes this file's detail rows to the load file and writes any error
                        // files; Insert_SelfData reads that load file in the second pass.
                        doTFAnalysis_明細部(TargetFileFull, conn);

                        msg = string.Format("[{0}]解析が完了しました。", "明細部");
                        FormDH.doMessage(msg, true);

                        msg = string.Format("【{0}】CSVファイルの取り込みが完了しました。", Path.GetFileName(TargetFileFull));
                        FormDH.doMessage(msg, true);
                    }

                    //医療（レセプト）の集約・重複した人の集約・国保有資格者の判定
                    msg = string.Format(
                            "【{0}】{1}を開始します。"
                            , Prefix
                            , string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定")
                            );
                    FormDH.doMessage(msg, true);

                    // Second pass: each file's load file is moved into the database, only after
                    // every file has been parsed.
                    foreach (string insertFileFull in ExecFileList)
                    {
                        Insert_SelfData(insertFileFull, conn);
                    }

                    msg = string.Format(
                            "【{0}】{1}が完了しました。"
                            , Prefix
                            , string.Format("{0}・{1}・{2}", "医療（レセプト）の集約", "重複した人の集約", "国保有資格者の判定")
                            );
                    FormDH.doMessage(msg, true);

                    // Reached only when every file passed both loops; if the scope is disposed
                    // without this call, everything is rolled back.
                    ts.Complete();
                }
            }

            // Runs after the scope has committed and outside the transaction.
            kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);

            return;
        }


        /// <summary>
        /// Moves one parsed file into the report table in seven steps, each advancing the progress
        /// bar by one up to its maximum of 7: bulk load into the temp table, merge flags of
        /// duplicate rows, delete duplicates, run 本table_temp_delete, insert from temp into the
        /// main table, and two 国保有資格者 updates. Every failure is rethrown as a ContinueException,
        /// which leaves doExec's scope uncompleted.
        /// </summary>
        protected override void Insert_SelfData(string file_full, SqlConnection conn)
        {
            string msg = string.Empty;

            try
            {
                /****************************/
                //初期設定
                string tableName = mmTableList[Prefix];
                string tableNameTemp = mmTableList[Prefix + "_Temp"];
                string TableName被保険者管理台帳 = mmTableList["被保険者管理台帳"];
                string TableName健診データ = mmTableList["健診データ"];
                string TableName保健指導連携データ = mmTableList["保健指導連携データ"];

                string sql = string.Empty;

                string sqlAction = string.Empty;
                string 重複_CTE = string.Empty;
                string UPDATE = string.Empty;
                int idate = -1;

                SqlCommand cmd = new SqlCommand();
                cmd.CommandTimeout = 0;
                cmd.Connection = conn;

                ProgressBar pbTFParser = (ProgressBar)OuterObjectList["pbTFParser"];
                pbTFParser.Minimum = 0;
                pbTFParser.Maximum = 7;
                pbTFParser.Value = pbTFParser.Minimum;

                //csvファイルの出力・転送
                string file_csv = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));

                //テンポラリテーブルの作成
                sql = temp_bulkinsert;
                // temp_bulkinsert creates and fills the temp table from the load file. The finally
                // below deletes the file whether or not the statement succeeded, so a failed load
                // cannot be retried from the same file.
                sql = sql.Replace("{table_temp}", tableNameTemp).Replace("{insertfile}", file_csv);
                cmd.CommandText = sql;
                try
                {
                    cmd.ExecuteNonQuery();
                    pbTFParser.Value = pbTFParser.Value + 1;
                }
                finally
                {
                    //csvファイルの削除
                    if (File.Exists(file_csv))
                    {
                        File.Delete(file_csv);
                    }
                }

                /****************************/
                //重複のupdate
                string col採用_サロゲートキー = @"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace("{帳票No}", 帳票No);

                // An OR across the rows of a duplicate group: a flag becomes ○ when at least one
                // row has ○, otherwise NULL. For example, three rows with 高血圧症 ○, NULL and NULL
                // give 採用_高血圧症 = ○.
                string col採用_columns = @"
		        case when (sum(case when [{帳票No}_脳卒中投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳卒中投薬治療],
		        case when (sum(case when [{帳票No}_高血圧症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症投薬治療],
		        case when (sum(case when [{帳票No}_脂質異常症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症投薬治療],

		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症],
		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症],
		        case when (sum(case when [{帳票No}_高尿酸血症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高尿酸血症],
		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病],
		        case when (sum(case when [{帳票No}_脂肪肝] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂肪肝],
		        case when (sum(case when [{帳票No}_心筋梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_心筋梗塞],
		        case when (sum(case when [{帳票No}_狭心症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_狭心症],
		        case when (sum(case when [{帳票No}_動脈硬化症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_動脈硬化症],
		        case when (sum(case when [{帳票No}_網膜症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_網膜症],
		        case when (sum(case when [{帳票No}_腎症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_腎症],
		        case when (sum(case when [{帳票No}_神経障害] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_神経障害],
		        case when (sum(case when [{帳票No}_１型糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_１型糖尿病],
		        case when (sum(case when [{帳票No}_歯肉炎・歯周病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_歯肉炎・歯周病],

		        case when (sum(case when [{帳票No}_脳卒中] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳卒中]
                ".Replace("{帳票No}", 帳票No);

                // The 17 flag names for the per-column updates below. Each name needs a matching
                // 採用_ alias in the aggregate list above, because the update refers to it through
                // {column}.
                List<string> 採用_columns = new List<string>();
                採用_columns.Add("脳卒中投薬治療");
                採用_columns.Add("高血圧症投薬治療");
                採用_columns.Add("脂質異常症投薬治療");
                採用_columns.Add("高血圧症");
                採用_columns.Add("脂質異常症");
                採用_columns.Add("高尿酸血症");
                採用_columns.Add("糖尿病");
                採用_columns.Add("脂肪肝");
                採用_columns.Add("心筋梗塞");
                採用_columns.Add("狭心症");
                採用_columns.Add("動脈硬化症");
                採用_columns.Add("網膜症");
                採用_columns.Add("腎症");
                採用_columns.Add("神経障害");
                採用_columns.Add("１型糖尿病");
                採用_columns.Add("歯肉炎・歯周病");
                採用_columns.Add("脳卒中");

                重複_CTE = group_重複_CTE;
                // First use of the shared CTE: it fills only the aggregated flag columns and
                // leaves the surrogate-key slot empty.
                重複_CTE = 重複_CTE.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", string.Empty).Replace("{採用columns}", col採用_columns).Replace("{table_temp}", tableNameTemp);
                // One UPDATE per flag column, each with the whole CTE embedded in its own
                // statement.
                foreach (var item in 採用_columns)
                {
                    sqlAction = group_重複_update;
                    sqlAction = sqlAction.Replace("{group_重複}", 重複_CTE).Replace("{帳票No}", 帳票No).Replace("{column}", item).Replace("{table_temp}", tableNameTemp);
                    cmd.CommandText = sqlAction;
                    cmd.ExecuteNonQuery();
                }
                pbTFParser.Value = pbTFParser.Value + 1;

                msg = string.Format("[{0}]完了しました。", "医療（レセプト）の集約");
                FormDH.doMessage(msg, true);

                //重複を除外する
                重複_CTE = group_重複_CTE;
                // Second use of the CTE: no flags, only the smallest 059_サロゲートキー of each group,
                // exposed as 採用_サロゲートキー for group_重複_delete. This runs after the merge, so the
                // rows that remain already carry the combined flags.
                重複_CTE = 重複_CTE.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", col採用_サロゲートキー).Replace("{採用columns}", string.Empty).Replace("{table_temp}", tableNameTemp);

                sqlAction = group_重複_delete;
                sqlAction = sqlAction.Replace("{group_重複}", 重複_CTE).Replace("{帳票No}", 帳票No).Replace("{table_temp}", tableNameTemp);
                cmd.CommandText = sqlAction;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                sqlAction = 本table_temp_delete;
                // {帳票No_temp} becomes 059_temp; this template refers to both the main table and
                // the temp table.
                sqlAction = sqlAction.Replace("{帳票No}", 帳票No).Replace("{帳票No_temp}", 帳票No + "_temp").Replace("{table}", tableName).Replace("{table_temp}", tableNameTemp);
                cmd.CommandText = sqlAction;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                //テンポラリテーブルから本tableへinsert（既存の被保険者証番号削除）
                col採用_columns = @"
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
	            [{帳票No}_脳卒中投薬治療],
	            [{帳票No}_高血圧症投薬治療],
	            [{帳票No}_脂質異常症投薬治療],
	            [{帳票No}_高血圧症],
	            [{帳票No}_脂質異常症],
	            [{帳票No}_高尿酸血症],
	            [{帳票No}_糖尿病],
	            [{帳票No}_脂肪肝],
	            [{帳票No}_心筋梗塞],
	            [{帳票No}_狭心症],
	            [{帳票No}_動脈硬化症],
	            [{帳票No}_網膜症],
	            [{帳票No}_腎症],
	            [{帳票No}_神経障害],
	            [{帳票No}_１型糖尿病],
	            [{帳票No}_歯肉炎・歯周病],
	            [{帳票No}_作成日時],
	            [{帳票No}_更新日時],
	            [{帳票No}_年度一意識別キー],
	            [{帳票No}_脳卒中],
	            [{帳票No}_国保有資格者]
                ".Replace("{帳票No}", 帳票No);

                sqlAction = 本table_temp_insert;
                sqlAction = sqlAction.Replace("{table}", tableName).Replace("{insertcolumns}", col採用_columns).Replace("{selectcolumns}", col採用_columns).Replace("{table_temp}", tableNameTemp).Replace("{帳票No}", 帳票No);
                cmd.CommandText = sqlAction;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                msg = string.Format("[{0}]完了しました。", "重複した人の集約");
                FormDH.doMessage(msg, true);

                /****************************/
                //国保有資格者の判定
                //CSV入力（checkbox確認）
                sqlAction = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;
                sqlAction = sqlAction.Replace("{帳票No}", 帳票No).Replace("{table}", tableName);
                cmd.CommandText = sqlAction;
                cmd.ExecuteNonQuery();

                //被保険者管理台帳の最新年度の選定
                sql = @"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ".Replace("{table}", TableName被保険者管理台帳);
                // max(年度) of the ledger. sqlCInt turns the NULL of an empty ledger into 0, and the
                // next update then runs with 0. The query uses conn, so it reads inside the open
                // transaction.
                idate = mm40Database.sqlCInt(kdb保険者一覧.doSqlQuery(sql, conn).Rows[0]["被保台帳_最新年度"]);

                //被保険者管理台帳での判定
                sqlAction = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;
                sqlAction = sqlAction.Replace("{帳票No}", 帳票No).Replace("{table}", tableName).Replace("{被保台帳_table}", TableName被保険者管理台帳).Replace("{被保台帳_最新年度}", idate.ToString());
                cmd.CommandText = sqlAction;
                cmd.ExecuteNonQuery();
                pbTFParser.Value = pbTFParser.Value + 1;

                msg = string.Format("[{0}]完了しました。", "国保有資格者の判定");
                FormDH.doMessage(msg, true);

                // Seventh increment, which brings the bar to its maximum of 7.
                pbTFParser.Value = pbTFParser.Value + 1;
            }
            catch (SqlException ex)
            {
                // Newlines are stripped so the message fits on one line. The server's severity
                // class, error number and statement line number are then appended.
                msg = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
                msg += string.Format("[{0}]{1}", "Class", ex.Class);
                msg += string.Format("[{0}]{1}", "Number", ex.Number);
                msg += string.Format("[{0}]{1}", "LineNumber", ex.LineNumber);

                ContinueException _ex = new ContinueException(msg);
                _ex.Screen = true;
                _ex.Write = true;
                _ex.MsgBoxIcon = MessageBoxIcon.Error;
                throw _ex;
            }
            catch (Exception ex)
            {
                msg = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);

                ContinueException _ex = new ContinueException(msg);
                _ex.Screen = true;
                _ex.Write = true;
                _ex.MsgBoxIcon = MessageBoxIcon.Error;
                throw _ex;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Reads one CSV and keeps only the 明細部 rows that have their required fields. Each kept row
        /// is reordered into the main table's column order, converted and collected as a
        /// tab-separated line. Afterwards it writes those lines to the load file and writes any
        /// rejected rows and parse errors to error files.
        /// </summary>
        protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {
            string msg = string.Empty;

            using (TextFieldParser tfp = new TextFieldParser(file_full, TargetEncoding))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(",");
                // Fields keep their surrounding spaces; each check below trims for itself.
                tfp.TrimWhiteSpace = false;

                //カラム取得_テンポラリテーブル用
                List<string> col = kdbsimple.Affect.Get_INFORMATION_SCHEMA_COLUMNS(PrefixTableName, conn).AsEnumerable().Select(i => i.Field<string>(0)).ToList();

                //生成日時と更新日時
                CreatedDate = DateTime.Now;
                NotBldParamList.Clear();
                // Keeps the identity column out of the load lines and out of parameter building.
                NotBldParamList.Add(string.Format("{0}_{1}", 帳票No, "サロゲートキー"));

                //bcp_insert用の取り込みファイル項目格納と、tempテーブルへのbcp_insert
                List<string> insertCSV = new List<string>();
                ProgressBar pbTFParser = (ProgressBar)OuterObjectList["pbTFParser"];
                pbTFParser.Minimum = 0;
                // Counts physical lines, used only to size the progress bar.
                pbTFParser.Maximum = File.ReadAllLines(file_full).Length;
                pbTFParser.Value = pbTFParser.Minimum;
                // idx also counts rejected detail rows, so the numbers written to load lines skip
                // them. For example, if the second detail row lacks 性別, the loaded rows get 1 and
                // 3.
                int idx = 0;
                HeaderLine = string.Empty;
                ExList_DataLine.Clear();
                ExList_NotThrow.Clear();

                while (!tfp.EndOfData)
                {
                    try
                    {
                        fld = tfp.ReadFields();
                    }
                    catch (MalformedLineException ex)
                    {
                        // A line the parser cannot split goes into both error lists with its line
                        // number, and reading continues with the next line.
                        ExList_NotThrow.Add(string.Format("[{0}]{1}", "ErrorLineNumber", tfp.ErrorLineNumber));
                        msg = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
                        msg += string.Format("[{0}]{1}", "ErrorLineNumber", tfp.ErrorLineNumber);
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, tfp.ErrorLine));
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    //ヘッダ項目の取得
                    if (fld[0] == "レコード種別")
                    {
                        if (fld[1] == "番号")
                        {
                            HeaderLine = string.Join(",", fld);
                        }

                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    // Rows other than 明細部 rows are skipped.
                    if (fld[0].Trim() != "明細部")
                    {
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    //文字列検査
                    if (fld[3].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。", "被保険者証番号");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    if (fld[7].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。", "性別");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    if (fld[9].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。", "生年月日");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    // A row with a blank field 11 is dropped without an error entry.
                    if (fld[11].Trim() == string.Empty)
                    {
                        idx++;
                        pbTFParser.Value = pbTFParser.Value + 1;
                        continue;
                    }

                    //ヘッダ項目の付与
                    kdbsimple.Affect.Link_HeaderAndValue(HeaderLine.Split(new char[] { ',' }), fld,
                            明細部, true);

                    //共通部明細部辞書への取り込み
                    共通部明細部.Clear();
                    // Common and detail values are combined under keys prefixed with 059_, e.g.
                    // header 氏名 becomes 059_氏名, matching the table's column names.
                    kdbsimple.Affect.Link_HeaderAndValue(
                            共通部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 共通部.Values.ToList(),
                            共通部明細部, false);
                    kdbsimple.Affect.Link_HeaderAndValue(
                            明細部.Keys.Select(i => string.Format("{0}_{1}", 帳票No, i)).ToList(), 明細部.Values.ToList(),
                            共通部明細部, false);
                    // 明細部 is reused as an ordered buffer. Every table column except the identity
                    // key gets its value, or an empty string, so columns absent from the CSV, such
                    // as 059_作成日時, still hold their position.
                    明細部.Clear();
                    foreach (var iscol in col)
                    {
                        if (NotBldParamList.Any(i => i == iscol))
                        {
                            continue;
                        }

                        if (共通部明細部.Keys.Any(i => i == iscol))
                        {
                            明細部.Add(iscol, 共通部明細部[iscol]);
                            continue;
                        }

                        明細部.Add(iscol, string.Empty);
                    }
                    共通部明細部 = null;
                    // A fresh copy becomes the row dictionary that Convert_FinalValue rewrites in
                    // place.
                    共通部明細部 = new Dictionary<string, string>(明細部);

                    Convert_FinalValue(共通部明細部);

                    idx++;
                    pbTFParser.Value = pbTFParser.Value + 1;
                    // Line format: the row counter, a tab, then the values in table column order
                    // joined by tabs.
                    insertCSV.Add(string.Format("{0}\t", idx.ToString()) + string.Join("\t", 共通部明細部.Select(i => i.Value).ToArray()));
                    // Lets the form process pending messages during a long loop, so the progress
                    // bar repaints.
                    Application.DoEvents();
                }

                /****************************/

                string inputFile = string.Empty;

                try
                {
                    // The same path that Insert_SelfData later rebuilds, loads and deletes.
                    inputFile = string.Format("{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));

                    if (Directory.Exists(Path.GetDirectoryName(inputFile)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(inputFile));
                    }

                    File.WriteAllLines(inputFile, insertCSV.ToArray(), TargetEncoding);
                    // On Windows NT platforms the load file also gets a read rule for Everyone.
                    FileSecurity fs = new FileSecurity();
                    FileSystemAccessRule fsar = new FileSystemAccessRule("Everyone", FileSystemRights.Read, AccessControlType.Allow);
                    fs.AddAccessRule(fsar);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(inputFile, fs);
                }
                catch (Exception ex)
                {
                    msg = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);

                    msg += string.Format("[{0}]解析が失敗しました。", "明細部");

                    ContinueException _ex = new ContinueException(msg);
                    _ex.Screen = true;
                    _ex.Write = true;
                    _ex.MsgBoxIcon = MessageBoxIcon.Error;
                    throw _ex;
                }
                finally
                {
                    // Runs even when writing the load file fails, so error files are written in
                    // both cases.
                    if (Directory.Exists(ExDirectory) == false)
                    {
                        Directory.CreateDirectory(ExDirectory);
                    }

                    if (ExList_DataLine.Count > 0)
                    {
                        // An error CSV from an earlier run with the same name is replaced. If this
                        // run has no errors, an earlier file is left in place.
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーCSV", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }
                        // Header row of the error CSV: the column エラー followed by the CSV's own
                        // header.
                        ExList_DataLine.Insert(0, string.Format("{0},{1}", "エラー", HeaderLine));

                        List<string> exdtl = new List<string>();
                        foreach (var item in ExList_DataLine)
                        {
                            msg = BuildErrorCsvLine(item);
                            exdtl.Add(msg);
                        }

                        File.WriteAllLines(ExFile_Full, exdtl.ToArray(), TargetEncoding);
                    }

                    if (ExList_NotThrow.Count > 0)
                    {
                        // Parse errors go to a separate file, again replacing any earlier file
                        // with the same name.
                        ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーException", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full))
                        {
                            File.Delete(ExFile_Full);
                        }

                        List<string> exdtl = new List<string>();
                        foreach (var item in ExList_NotThrow)
                        {
                            exdtl.Add(item);
                        }

                        File.WriteAllLines(ExFile_Full, exdtl.ToArray(), TargetEncoding);
                    }
                }
            }
        }


        /// <summary>
        /// Rewrites every value of one row in place: each value is trimmed and selected keys are
        /// converted. The loop runs over a copy because assigning into hvlist while enumerating it
        /// would throw.
        /// </summary>
        protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
        {
            string code = string.Empty;
            string value = string.Empty;
            Dictionary<string, string> hvlistTemp = new Dictionary<string, string>(hvlist);

            foreach (var item in hvlistTemp)
            {
                code = hvlistTemp[item.Key].Trim();
                value = code;

                if (item.Key == string.Format("{0}_{1}", 帳票No, "性別"))
                {
                    // 男 becomes 1 and 女 becomes 2; any other text becomes 9.
                    if (code == "男")
                    {
                        value = "1";
                    }
                    else if (code == "女")
                    {
                        value = "2";
                    }
                    else
                    {
                        value = "9";
                    }
                }

                if (item.Key == string.Format("{0}_{1}", 帳票No, "生年月日"))
                {
                    DateTime dt = new DateTime();
                    // Dots become slashes before parsing, e.g. 1950.04.01 becomes 1950/04/01. If
                    // parsing fails, the trimmed original stays.
                    code = code.Replace(".", "/");
                    if (DateTime.TryParse(code, out dt))
                    {
                        value = dt.ToString("yyyy/MM/dd");
                    }
                }

                if (item.Key == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    DateTime dt = new DateTime();
                    // The first three characters of 059_年度 plus /01/01 are parsed with the current
                    // culture, and on success only the four-digit year is kept. A 年度 shorter than
                    // three characters makes Substring throw, and a failed parse keeps the trimmed
                    // value.
                    code = hvlist[string.Format("{0}_{1}", 帳票No, "年度")];
                    string yy = code.Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    code = string.Format("{0}/{1}/{2}", yy, mm, dd);
                    if (DateTime.TryParse(code, out dt))
                    {
                        value = dt.ToString("yyyy");
                    }
                }

                if (item.Key == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    value = CreatedDate.ToString("yyyy/MM/dd");
                }

                if (item.Key == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    // Reads hvlist, so it gets the converted year only if 059_年度_数値 was rewritten
                    // earlier in this loop; otherwise it gets the unconverted value.
                    value = hvlist[string.Format("{0}_{1}", 帳票No, "年度_数値")];
                }

                if (item.Key == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // The row gets ○ when Survey_SelfColumn accepts the raw fields in fld;
                    // otherwise the value read from the row stays.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        value = "○";
                    }
                }

                hvlist[item.Key] = value;
            }

            return;
        }


        /// <summary>
        /// Fills the parameters built for table from one row dictionary. Every parameter starts as
        /// DBNull and takes the row's value only when that value is non-empty; the special cases
        /// below then override it.
        /// </summary>
        protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {
            kdbsimple.Affect.Build_CmdParameters(table, cmd, NotBldParamList);

            string link = string.Empty;

            foreach (SqlParameter cp in cmd.Parameters)
            {
                cp.Value = DBNull.Value;
                link = cp.ParameterName.Replace("@", string.Empty);

                if (hvlist.Keys.Any(i => i == link))
                {
                    if (hvlist[link] != string.Empty)
                    {
                        cp.Value = hvlist[link];
                    }
                }

                if (link == string.Format("{0}_{1}", 帳票No, "被保険者証記号"))
                {
                    // These two are NOT NULL columns, so an empty value is sent as an empty string
                    // instead of DBNull.
                    if (cp.Value == DBNull.Value)
                    {
                        cp.Value = string.Empty;
                    }
                }

                if (link == string.Format("{0}_{1}", 帳票No, "氏名カナ"))
                {
                    if (cp.Value == DBNull.Value)
                    {
                        cp.Value = string.Empty;
                    }
                }

                if (link == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    // A full timestamp, whereas Convert_FinalValue stores only the date.
                    cp.Value = CreatedDate;
                }

                if (link == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    // Copies @059_年度_数値 as it stands at this point, so it holds the computed year
                    // only if that parameter comes earlier in the collection.
                    cp.Value = cmd.Parameters[string.Format("{0}{1}_{2}", "@", 帳票No, "年度_数値")].Value;
                }

                if (link == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    string yydd = string.Empty;
                    DateTime dt = new DateTime();
                    string yy = hvlist[string.Format("{0}_{1}", 帳票No, "年度")].Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    yydd = string.Format("{0}/{1}/{2}", yy, mm, dd);
                    // If the parse fails, dt stays at 0001-01-01, so the parameter becomes 1. A 年度
                    // shorter than three characters throws in Substring.
                    DateTime.TryParse(yydd, out dt);
                    cp.Value = int.Parse(dt.ToString("yyyy"));
                }

                if (link == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    // Same rule as in Convert_FinalValue: ○ when Survey_SelfColumn accepts the
                    // current fld.
                    if (Survey_SelfColumn(fld.ToList()))
                    {
                        cp.Value = "○";
                    }
                }
            }
        }
    }
}
