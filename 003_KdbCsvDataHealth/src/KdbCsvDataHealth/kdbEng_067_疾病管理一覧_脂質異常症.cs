/*
 * Imports one KDB CSV report (number 067, the dyslipidemia disease-management list) into SQL
 * Server for the active insurer. The no-argument doInit must run before doExec, because it fills
 * the table-name map, the message form, the log and error folders, the encoding and the
 * checkup-column range. doExec opens one connection inside one transaction scope and makes two
 * passes over the file list. The first pass checks each file's common part, then turns its detail
 * rows into a tab-separated staging file. The second pass calls Insert_SelfData, which bulk-loads
 * that file into a temp table, merges duplicates, moves rows to the main table and marks insurance
 * qualification. The field fld holds the row being parsed and is shared with Convert_FinalValue
 * and Link_CsvAndCmdParameters.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Transactions;
using System.Windows.Forms;

using kdbsimple;
using mm50simple;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Importer for report 067, built on kdbEng_000_Base, which supplies the shared dictionaries,
    /// SQL templates and exception helpers used here.
    /// </summary>
    class kdbEng_067_疾病管理一覧_脂質異常症 : kdbEng_000_Base
    {
        /// <summary>
        /// Form that shows progress messages. It is taken from OuterObjectList["doMessage"] in the
        /// no-argument doInit and stays null until then, so doExec needs that doInit first.
        /// </summary>
        FormDataHelth FormDH = null;
        /// <summary>
        /// Fields of the CSV row most recently read by doTFAnalysis_明細部. Convert_FinalValue and
        /// Link_CsvAndCmdParameters pass it to Survey_SelfColumn, so they see whichever row was
        /// read last.
        /// </summary>
        string[] fld = null;
        /// <summary>
        /// Stores the DDL for the report table. Its {table} placeholder makes it a template that
        /// needs a table name before it can run. Every column carries the 067_ prefix that the
        /// parsing code builds with 帳票No.
        /// </summary>
        internal kdbEng_067_疾病管理一覧_脂質異常症()
        {
            this.CreateTable =
            @"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [067_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [067_作成年度] [int] NOT NULL,
	            [067_作成年月] [int] NOT NULL,
	            [067_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [067_診療年度] [int] NOT NULL,
	            [067_診療年月] [int] NOT NULL,
            --NULL
	            [067_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [067_地区名] [nvarchar](60) NULL,

	            [067_番号] [bigint] NULL,
            --NOT NULL
	            [067_被保険者証記号] [nvarchar](40) NOT NULL,
	            [067_被保険者証番号] [nvarchar](40) NOT NULL,
	            [067_介護保険被保険者番号] [nvarchar](10) NULL,
	            [067_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [067_氏名カナ] [nvarchar](80) NOT NULL,
	            [067_性別] [int] NOT NULL,
	            [067_年齢] [int] NULL,
	            [067_生年月日] [datetime] NOT NULL,
	            [067_住所] [nvarchar](100) NULL,

	            [067_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [067_年度_数値] [int] NULL,

	            [067_糖尿病投薬治療] [nvarchar](2) NULL,
	            [067_脳卒中投薬治療] [nvarchar](2) NULL,
	            [067_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	            [067_高血圧投薬治療] [nvarchar](2) NULL,
	            [067_脂質異常症投薬治療] [nvarchar](2) NULL,

	            [067_糖尿病] [nvarchar](2) NULL,
	            [067_高血圧症] [nvarchar](2) NULL,
	            [067_高尿酸血症] [nvarchar](2) NULL,
	            [067_脂肪肝] [nvarchar](2) NULL,
	            [067_動脈硬化症] [nvarchar](2) NULL,
	            [067_脳出血] [nvarchar](2) NULL,
	            [067_脳梗塞] [nvarchar](2) NULL,
	            [067_狭心症] [nvarchar](2) NULL,
	            [067_心筋梗塞] [nvarchar](2) NULL,
	            [067_慢性腎臓病] [nvarchar](2) NULL,
	            [067_網膜症] [nvarchar](2) NULL,
	            [067_腎症] [nvarchar](2) NULL,
	            [067_神経障害] [nvarchar](2) NULL,
	            [067_１型糖尿病] [nvarchar](2) NULL,
	            [067_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [067_作成日時] [datetime] NULL,
	            [067_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [067_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
	            [067_脂質異常症] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [067_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [067_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [067_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [067_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";
        }
        /// <summary>
        /// Light initialization that sets only the insurer number and the three naming parts, then
        /// derives the table names. It leaves the plugin state, the form, the logs and the encoding
        /// unset. For insurer 123456, mmTableList[Prefix] becomes
        /// [multimarker].[dbo].[kdb_123456_067_疾病管理一覧（脂質異常症）_A].
        /// </summary>
        internal override void doInit(string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;
            this.Prefix = "疾病管理一覧（脂質異常症）";
            this.帳票No = "067";
            this.GenerationTableSymbol = "A";

            string tblsym = string.Empty;
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            // The temp table is the main table name with a trailing _Temp. Insert_SelfData
            // bulk-loads into it and then moves its rows into the main table.
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");
            // The brackets are stripped so PrefixTableName is a bare name. doTFAnalysis_明細部 passes
            // it to the INFORMATION_SCHEMA column lookup, e.g. kdb_123456_067_疾病管理一覧（脂質異常症）_A.
            tblsym = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);
            this.PrefixTableName = tblsym;
        }
        /// <summary>
        /// Full initialization from the active plugin: insurer, group, checkup year, table names,
        /// log and error paths, and the Shift_JIS encoding. doExec and Insert_SelfData read all of
        /// these.
        /// </summary>
        internal override void doInit()
        {
            this.mmStatus = mmActivePlugin.Status;
            this.mmActive団体 = mmActivePlugin.xActive団体;
            this.mm健診年度 = mmActivePlugin.x健診年度;
            this.kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            this.Prefix = "疾病管理一覧（脂質異常症）";
            this.帳票No = "067";
            this.HeaderLine = string.Empty;
            // Field index range, 12 to 30, of the detail columns treated as checkup data. Together
            // with SelfColumn it sets the field that gets ○ through Survey_SelfColumn.
            this.明細部_健診列_IdxBegin = 12;
            this.明細部_健診列_IdxEnd   = 30;
            this.SelfColumn = "脂質異常症";

            // A cast, not a lookup by type: the entry stored under "doMessage" must be a
            // FormDataHelth, or this line throws.
            this.FormDH = (FormDataHelth)OuterObjectList["doMessage"];

            this.GenerationTableSymbol = "A";

            string tblsym = string.Empty;
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            mmTableList[Prefix + "_Temp"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}_{7}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol, "Temp");

            tblsym = string.Format("[{0}_{1}_{2}_{3}_{4}]", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol).Replace("[", string.Empty).Replace("]", string.Empty);
            this.PrefixTableName = tblsym;

            // The ledger table is per insurer. Its latest 年度 drives the qualification update in
            // Insert_SelfData.
            mmTableList["被保険者管理台帳"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", "multimarker", "dbo", "kdb", kdbActive保険者番号, "被保険者管理台帳");
            // The checkup and guidance table names are derived from the group's common view name
            // by replacing its _共通_v suffix. They are stored in the map, but the SQL built in this
            // class only substitutes the ledger table.
            tblsym = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
            tblsym = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tblsym);
            mmTableList["健診データ"] = tblsym;
            tblsym = mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導連携データ").Replace("mm40_", "mm40_");
            tblsym = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", tblsym);
            mmTableList["保健指導連携データ"] = tblsym;

            // The paths end in a backslash because file names are appended to them directly, e.g.
            // {出力先フォルダ}\KDB分析ソフト\{form caption}\作業履歴.log.
            this.LogDirectory = string.Format(@"{0}\{1}\{2}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text);
            this.LogFile_Full = string.Format("{0}.log", "作業履歴");
            this.LogFile_Full = string.Format("{0}{1}", LogDirectory, LogFile_Full);
            // Error CSVs and exception lists for each input file go into this エラー subfolder under
            // the log folder.
            this.ExDirectory = string.Format(@"{0}\{1}\{2}\{3}\", mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text, "エラー");
            this.ExFile_Full = string.Empty;
            // Shift_JIS is used to read the CSV and to write both the staging file and the error
            // files.
            this.TargetEncoding = Encoding.GetEncoding("Shift_JIS");
        }
        /// <summary>
        /// Imports every file listed for the directory under a single transaction. If any file
        /// throws, txsc.Complete is never reached and the work already done for earlier files is
        /// rolled back as well.
        /// </summary>
        internal override void doExec(string dir)
        {
            string msg = string.Empty;
            this.TargetDirectory = dir;
            List<string> ret = new List<string>();

            // ret is filled here and then used as the list of file paths for both passes below.
            base.CheckPointLogicException(TargetDirectory, ret);
            using (SqlConnection conn = mm40Database.zzzSqlConnection())
            {
                // RequiresNew gives an independent transaction. A zero timeout means the scope
                // itself sets no limit, apart from the machine-wide maximum.
                using (TransactionScope txsc = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                {
                    // The connection is opened inside the scope so that it enlists in the
                    // transaction. Every command in both passes then runs in that one transaction.
                    conn.Open();
                    foreach (string s in ret)
                    {
                        msg = string.Format("【{0}】ファイルの取り込みを開始します。",
                            Path.GetFileName(s));
                        FormDH.doMessage(msg, true);

                        // Fills 共通部 from the file. The insurer number and name checked next, and
                        // the common values merged into each detail row later, all come from it.
                        base.doTFAnalysis_共通部(s);
                        // A file from another insurer stops the whole import with a
                        // ContinueException, which also rolls back files that were already
                        // processed.
                        if (kdbActive保険者番号 != 共通部["保険者番号"])
                        {
                            msg = string.Format("【{0}】CSVファイルの保険者番号を確認して下さい。",
                                Path.GetFileName(s));
                            msg += string.Format("マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。",
                                kdbActive保険者番号);

                            ContinueException co = new ContinueException(msg);
                            co.Screen = true;
                            co.Write = true;
                            co.MsgBoxIcon = MessageBoxIcon.Error;
                            throw co;
                        }

                        msg = string.Format("[{0}]解析が完了しました。",
                            "共通部");
                        FormDH.doMessage(msg, true);

                        // A blank insurer name in the CSV keeps the name taken from the plugin.
                        if (共通部["保険者名"].Trim() != string.Empty)
                        {
                            kdbActive保険者名 = 共通部["保険者名"].Trim();
                        }

                        // Writes the staging file only. Nothing reaches the database until the
                        // second loop below.
                        this.doTFAnalysis_明細部(s, conn);
                        msg = string.Format("[{0}]解析が完了しました。",
                            "明細部");
                        FormDH.doMessage(msg, true);
                        msg = string.Format("【{0}】CSVファイルの取り込みが完了しました。",
                            Path.GetFileName(s));
                        FormDH.doMessage(msg, true);
                    }

                    msg = string.Format("【{0}】" + "{1}を開始します。",
                        Prefix,
                        string.Format("{0}・{1}・{2}",
                        "医療（レセプト）の集約",
                        "重複した人の集約",
                        "国保有資格者の判定"));
                    FormDH.doMessage(msg, true);

                    // Second pass, run only after every file has parsed without throwing. Each
                    // call reads, and then deletes, the staging file that the first pass wrote for
                    // the same path.
                    foreach (string s in ret)
                    {
                        this.Insert_SelfData(s, conn);
                    }

                    msg = string.Format("【{0}】" + "{1}が完了しました。",
                        Prefix,
                        string.Format("{0}・{1}・{2}",
                        "医療（レセプト）の集約",
                        "重複した人の集約",
                        "国保有資格者の判定"));
                    FormDH.doMessage(msg, true);

                    txsc.Complete();
                }
            }
            // Runs after the scope is disposed, so it happens only when every file succeeded, and
            // it runs outside the import transaction.
            kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名);
        }
        /// <summary>
        /// Loads one staging file and finishes it in seven steps, one progress tick each: bulk
        /// insert, per-column merge of flags, deletion of duplicates, clearing rows from the main
        /// table through the delete template, insert into the main table, clearing the
        /// qualification flag, and the qualification update.
        /// </summary>
        protected override void Insert_SelfData(string file_full, SqlConnection conn)
        {
            string msg = string.Empty;

            try
            {
                string tbl = mmTableList[Prefix];
                string tbl_temp = mmTableList[Prefix + "_Temp"];
                string tbl被台 = mmTableList["被保険者管理台帳"];
                string tbl健診 = mmTableList["健診データ"];
                string tbl保指 = mmTableList["保健指導連携データ"];
                string sql = string.Empty;
                string sql_group_重複_CTE = string.Empty;
                string sql_group_重複_update = string.Empty;
                string sql_本insert = string.Empty;
                int last体の年度 = -1;
                SqlCommand cmd = new SqlCommand();

                // Zero removes the command timeout, so long bulk loads and updates are not cut
                // off.
                cmd.CommandTimeout = 0;
                cmd.Connection = conn;

                ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
                pb.Minimum = 0;
                pb.Maximum = 7;
                pb.Value = pb.Minimum;

                // This must build the same path that doTFAnalysis_明細部 wrote: log folder + input
                // name + _insertfile + input extension, e.g. …\data_insertfile.csv.
                string insertFilename = string.Format(@"{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));
                sql = this.temp_bulkinsert;                                               // 一時tableにBULK INSERTを行います。
                sql = sql.Replace("{table_temp}", tbl_temp).Replace("{insertfile}", insertFilename);
                cmd.CommandText = sql;
                try
                {
                    cmd.ExecuteNonQuery();
                    pb.Value = pb.Value + 1;
                }
                finally
                {
                    // The staging file is deleted whether the bulk insert succeeded or threw.
                    if (File.Exists(insertFilename)) File.Delete(insertFilename);
                }

                // とりあえず一番若いサロゲートキーを採用する
                string sql_採用サロゲートキー
                    = @"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace("{帳票No}", 帳票No);
                // 投薬は1つでも存在していればok（投薬フラグは○）
                string sql_採用columns
                    = @"
		        case when (sum(case when [{帳票No}_糖尿病投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病投薬治療],
		        case when (sum(case when [{帳票No}_脳卒中投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳卒中投薬治療],
		        case when (sum(case when [{帳票No}_虚血性心疾患投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_虚血性心疾患投薬治療],
		        case when (sum(case when [{帳票No}_高血圧投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧投薬治療],
		        case when (sum(case when [{帳票No}_脂質異常症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症投薬治療],

		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病],
		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症],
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

		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症]
                ".Replace("{帳票No}", 帳票No);
                // 重複した人の場合、全部のデータの中で、どれか1つでもOKならOK（診療年度が最新で無くても、どれか1つでもOKならOK）
                List<string> lstColumns = new List<string>();
                // These 21 names match the 採用_ aliases computed in sql_採用columns. One UPDATE runs
                // per name, so a flag added here needs its aggregate there too.
                lstColumns.Add("糖尿病投薬治療");
                lstColumns.Add("脳卒中投薬治療");
                lstColumns.Add("虚血性心疾患投薬治療");
                lstColumns.Add("高血圧投薬治療");
                lstColumns.Add("脂質異常症投薬治療");

                lstColumns.Add("糖尿病");
                lstColumns.Add("高血圧症");
                lstColumns.Add("高尿酸血症");
                lstColumns.Add("脂肪肝");
                lstColumns.Add("動脈硬化症");
                lstColumns.Add("脳出血");
                lstColumns.Add("脳梗塞");
                lstColumns.Add("狭心症");
                lstColumns.Add("心筋梗塞");
                lstColumns.Add("慢性腎臓病");
                lstColumns.Add("網膜症");
                lstColumns.Add("腎症");
                lstColumns.Add("神経障害");
                lstColumns.Add("１型糖尿病");
                lstColumns.Add("歯肉炎・歯周病");

                lstColumns.Add("脂質異常症");

                // First CTE: the flag aggregates, with the surrogate-key expression blanked out.
                // Example: a person with three rows, only one holding 糖尿病 = ○, sums to 1, which is
                // greater than 0, so 採用_糖尿病 becomes ○.
                sql_group_重複_CTE = this.group_重複_CTE;
                sql_group_重複_CTE = sql_group_重複_CTE.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", string.Empty).Replace("{採用columns}", sql_採用columns);
                sql_group_重複_CTE = sql_group_重複_CTE.Replace("{table_temp}", tbl_temp);

                // Runs 21 separate statements, each filling in one column from the shared CTE
                // text.
                foreach (string column in lstColumns)
                {
                    sql = this.group_重複_update;
                    sql = sql.Replace("{group_重複}", sql_group_重複_CTE).Replace("{帳票No}", 帳票No).Replace("{column}", column).Replace("{table_temp}", tbl_temp);
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                pb.Value = pb.Value + 1;
                msg = string.Format("[{0}]完了しました。",
                    "医療（レセプト）の集約");
                FormDH.doMessage(msg, true);

                // Second CTE: only the smallest surrogate key per group, with the flag columns
                // blanked out. For keys 5, 9 and 12 the chosen key is 5. It is fed to the delete
                // template.
                sql_group_重複_CTE = this.group_重複_CTE;
                sql_group_重複_CTE = sql_group_重複_CTE.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", sql_採用サロゲートキー).Replace("{採用columns}", string.Empty);
                sql_group_重複_CTE = sql_group_重複_CTE.Replace("{table_temp}", tbl_temp);
                sql = this.group_重複_delete;
                sql = sql.Replace("{group_重複}", sql_group_重複_CTE).Replace("{帳票No}", 帳票No).Replace("{table_temp}", tbl_temp);
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pb.Value = pb.Value + 1;

                // {帳票No_temp} becomes 067_temp. It and {帳票No} are substituted along with the main
                // and temp table names.
                sql = this.本table_temp_delete;                                 // 本table_tempを削除します。
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{帳票No_temp}", 帳票No + "_temp").Replace("{table}", tbl).Replace("{table_temp}", tbl_temp);
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pb.Value = pb.Value + 1;
                sql_本insert
                    = @"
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
	            [{帳票No}_脂質異常症],
	            [{帳票No}_国保有資格者]
                ".Replace("{帳票No}", 帳票No);
                // 分割したので、すでにunique
                sql = this.本table_temp_insert;
                // The same column list fills both the insert and the select lists, so the temp and
                // main tables must use identical column names. The surrogate key is left out,
                // since it is an identity column.
                sql = sql.Replace("{table}", tbl).Replace("{insertcolumns}", sql_本insert).Replace("{selectcolumns}", sql_本insert).Replace("{table_temp}", tbl_temp).Replace("{帳票No}", 帳票No);
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pb.Value = pb.Value + 1;

                msg = string.Format("[{0}]完了しました。",
                    "重複した人の集約");
                FormDH.doMessage(msg, true);


                // Clears 国保有資格者 in the main table first, so that the update below starts from a
                // clean column.
                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;         // [{帳票No}_国保有資格者]をnullにする
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{table}", tbl);
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                sql = @"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ".Replace("{table}", tbl被台);
                // Latest 年度 in the insured-persons ledger, read from the first cell of the max
                // query and then substituted into the qualification update.
                last体の年度 = mm40Database.sqlCInt(kdb保険者一覧.doSqlQuery(sql, conn).Rows[0][0]);

                sql = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;             // 最新年度の被保険者証を探してきます。
                sql = sql.Replace("{帳票No}", 帳票No).Replace("{table}", tbl).Replace("{被保台帳_table}", tbl被台).Replace("{被保台帳_最新年度}", last体の年度.ToString());
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                pb.Value = pb.Value + 1;
                msg = string.Format("[{0}]完了しました。",
                    "国保有資格者の判定");
                FormDH.doMessage(msg, true);
                // The seventh tick. The ticks at the bulk insert, the merge, the delete, the
                // clear, the insert, the qualification update and here add up to Maximum = 7.
                pb.Value = pb.Value + 1;
            }
            catch (SqlException se)
            {
                // Newlines are removed so the message stays on one line. The SQL Server severity,
                // error number and line are appended as [Class], [Number] and [LineNumber].
                msg = BuilderExceptionMessage(se).Replace(Environment.NewLine, string.Empty);
                msg += string.Format("[{0}]{1}",
                    "Class", se.Class);
                msg += string.Format("[{0}]{1}",
                    "Number", se.Number);
                msg += string.Format("[{0}]{1}",
                    "LineNumber", se.LineNumber);

                // Wrapped as a ContinueException with screen and log flags. Nothing in doExec
                // catches it, so it ends the transaction scope without Complete.
                ContinueException co = new ContinueException(msg);
                co.Screen = true;
                co.Write = true;
                co.MsgBoxIcon = MessageBoxIcon.Error;
                throw co;
            }
            catch (Exception e)
            {
                msg = BuilderExceptionMessage(e).Replace(Environment.NewLine, string.Empty);

                ContinueException co = new ContinueException(msg);
                co.Screen = true;
                co.Write = true;
                co.MsgBoxIcon = MessageBoxIcon.Error;
                throw co;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Parses one CSV and writes its valid detail rows to a tab-separated staging file ordered
        /// like the target table's columns. Rejected rows go to an error CSV, and unparseable lines
        /// to an exception list.
        /// </summary>
        protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
        {
            string msg = string.Empty;

            using (TextFieldParser parser = new TextFieldParser(file_full, TargetEncoding))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.TrimWhiteSpace = false;

                // Column names of the target table. They fix which keys, and in what order, each
                // staging line carries.
                List<string> sl = kdbsimple.Affect.Get_INFORMATION_SCHEMA_COLUMNS(PrefixTableName, conn).AsEnumerable().Select(i => i.Field<string>(0)).ToList<string>();
                // Set once per file, so every row of the file shares the same 作成日時.
                CreatedDate = DateTime.Now;
                NotBldParamList.Clear();
                // The identity column is excluded because SQL Server generates it.
                NotBldParamList.Add(string.Format("{0}_{1}", 帳票No, "サロゲートキー"));

                List<string> lstCSV帳票 = new List<string>();
                ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
                pb.Minimum = 0;
                // The progress maximum counts physical lines. The bar advances once per record
                // that is read.
                pb.Maximum = File.ReadAllLines(file_full).Length;
                pb.Value = pb.Minimum;
                // Row number written first on each staging line. It also counts rejected and
                // skipped detail rows, so numbers can have gaps: with row 2 missing 性別, rows 1 and
                // 3 are numbered 1 and 3.
                int i_df = 0;
                HeaderLine = string.Empty;

                // エラー行の格納先
                this.ExList_DataLine.Clear();
                this.ExList_NotThrow.Clear();
                while (!parser.EndOfData)
                {
                    try
                    {
                        // fld keeps this row after the loop body, for Convert_FinalValue's
                        // Survey_SelfColumn check.
                        fld = parser.ReadFields();
                    }
                    catch (MalformedLineException mle)
                    {
                        // A malformed line is recorded in both lists, with its line number in each
                        // and the raw text only in ExList_DataLine, and parsing goes on.
                        ExList_NotThrow.Add(string.Format("[{0}]{1}", "ErrorLineNumber", parser.ErrorLineNumber));
                        msg = BuilderExceptionMessage(mle).Replace(Environment.NewLine, string.Empty);
                        msg += string.Format("[{0}]{1}", "ErrorLineNumber", parser.ErrorLineNumber);
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, parser.ErrorLine));
                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    // Only the header row whose second field is 番号 becomes HeaderLine. It has to
                    // come before the detail rows, which are split against it.
                    if (fld[0] == "レコード種別")
                    {
                        if (fld[1] == "番号")
                        {
                            HeaderLine = string.Join(",", fld);
                        }
                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    // Any record type other than 明細部 is skipped without being recorded.
                    if (fld[0].Trim() != "明細部")
                    {
                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    // Fields 3, 7 and 9 are required and feed NOT NULL columns, per the messages:
                    // insured-person number, sex and birth date. Rows without them go to the error
                    // CSV.
                    if (fld[3].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。",
                            "被保険者証番号");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        i_df += 1;
                        pb.Value = pb.Value + 1;
                        continue;
                    }
                    if (fld[7].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。",
                            "性別");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        i_df += 1;
                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    if (fld[9].Trim() == string.Empty)
                    {
                        msg = string.Format("[{0}]設定されていません。",
                            "生年月日");
                        ExList_DataLine.Add(string.Format("{0},{1}", msg, string.Join(",", fld)));
                        i_df += 1;
                        pb.Value = pb.Value + 1;
                        continue;
                    }

                    // A blank field 11 skips the row silently, with no error line.
                    if (fld[11].Trim() == string.Empty)
                    {
                        i_df += 1;
                        pb.Value = pb.Value + 1;
                        continue;
                    }
                    // Pairs the header names with this row's values into 明細部.
                    Affect.Link_HeaderAndValue(HeaderLine.Split(','), fld, 明細部, true);

                    // 明細部の健診列は、共通部明細部に連結してから、整合をとる
                    共通部明細部.Clear();
                    // Common and detail values are merged under 067_-prefixed keys, so they can be
                    // matched against the table's column names.
                    Affect.Link_HeaderAndValue(this.共通部.Keys.Select(i => string.Format("{0}_{1}", this.帳票No, i)).ToList<string>(),
                        this.共通部.Values.ToList<string>(),
                        this.共通部明細部, false);               // 共通部明細部の初期化
                    Affect.Link_HeaderAndValue(this.明細部.Keys.Select(i => string.Format("{0}_{1}", this.帳票No, i)).ToList<string>(),
                        this.明細部.Values.ToList<string>(),
                        this.共通部明細部, false);   // 明細部も連結する
                    明細部.Clear();
                    // Rebuilds 明細部 in table-column order. Columns absent from the CSV, such as
                    // 年度_数値 or 作成日時, start as empty strings for Convert_FinalValue to fill.
                    foreach (string iscol in sl)
                    {
                        if (NotBldParamList.Any(i => i == iscol)) continue;

                        if (共通部明細部.Keys.Any(i => i == iscol))
                        {
                            明細部.Add(iscol, 共通部明細部[iscol]);
                            continue;
                        }
                        明細部.Add(iscol, string.Empty);
                    }

                    // 明細部の値を抜き出して、短絡させる。
                    共通部明細部 = null;
                    // A fresh copy of the rebuilt row, which Convert_FinalValue then rewrites in
                    // place.
                    共通部明細部 = new Dictionary<string, string>(明細部);

                    Convert_FinalValue(共通部明細部);                                      // クラス内限定の値に書き換える

                    i_df += 1;
                    pb.Value = pb.Value + 1;
                    // Row number, then the values tab-separated in the order they were added from
                    // sl.
                    lstCSV帳票.Add(string.Format("{0}\t", i_df.ToString()) + string.Join("\t", 共通部明細部.Select(i => i.Value).ToArray<string>()));
                    // Pumps the message queue so the form and progress bar repaint during long
                    // files.
                    Application.DoEvents();
                }
                string lstOut = string.Empty;
                try
                {
                    // The same path that Insert_SelfData reads and deletes. The folder is created
                    // if it is missing.
                    lstOut = string.Format(@"{0}{1}{2}{3}", LogDirectory, Path.GetFileNameWithoutExtension(file_full), "_insertfile", Path.GetExtension(file_full));
                    if (!Directory.Exists(Path.GetDirectoryName(lstOut))) Directory.CreateDirectory(Path.GetDirectoryName(lstOut));
                    File.WriteAllLines(lstOut, lstCSV帳票.ToArray<string>(), TargetEncoding);
                    // Adds an Everyone read rule to the staging file, applied only when the
                    // platform is Windows NT.
                    FileSecurity s = new FileSecurity();
                    var at = new FileSystemAccessRule("Everyone", FileSystemRights.Read, AccessControlType.Allow);
                    s.AddAccessRule(at);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(lstOut, s);

                }
                catch (Exception e)
                {
                    msg = BuilderExceptionMessage(e).Replace(Environment.NewLine, string.Empty);
                    msg += string.Format("[{0}]解析が失敗しました。",
                        "明細部");

                    ContinueException co = new ContinueException(msg);
                    co.Screen = true;
                    co.Write = true;
                    co.MsgBoxIcon = MessageBoxIcon.Error;
                    throw co;
                }
                finally
                {
                    // Runs even when writing the staging file failed, so the error files for this
                    // input are still produced.
                    if (!Directory.Exists(ExDirectory)) Directory.CreateDirectory(ExDirectory);
                    if (ExList_DataLine.Count > 0)
                    {
                        // The error CSV starts with エラー plus the header. Each recorded line is
                        // rebuilt through BuildErrorCsvLine, and any older file of the same name
                        // is replaced.
                        this.ExFile_Full = string.Format(@"{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーCSV", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full)) File.Delete(ExFile_Full);
                        this.ExList_DataLine.Insert(0, string.Format("{0},{1}", "エラー", this.HeaderLine));
                        List<string> lstErr = new List<string>();
                        foreach (string s in ExList_DataLine)
                        {
                            msg = BuildErrorCsvLine(s);
                            lstErr.Add(msg);
                        }
                        File.WriteAllLines(this.ExFile_Full, lstErr.ToArray<string>(), TargetEncoding);
                    }

                    if (ExList_NotThrow.Count > 0)
                    {
                        // Malformed-line reports are written as is to a separate _エラーException
                        // file.
                        this.ExFile_Full = string.Format(@"{0}{1}{2}{3}", ExDirectory, Path.GetFileNameWithoutExtension(file_full), "_エラーException", Path.GetExtension(file_full));
                        if (File.Exists(ExFile_Full)) File.Delete(ExFile_Full);
                        List<string> lstErr = new List<string>();
                        foreach (string s in ExList_NotThrow)
                        {
                            lstErr.Add(s);
                        }
                        File.WriteAllLines(this.ExFile_Full, lstErr.ToArray<string>(), TargetEncoding);
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites one row's values into the forms stored in the table. It loops over a copy, hl,
        /// because assigning hvlist[key] while enumerating hvlist itself would throw.
        /// </summary>
        protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
        {
            string val = string.Empty;
            string valfinal = string.Empty;
            Dictionary<string, string> hl = new Dictionary<string, string>(hvlist);

            foreach (KeyValuePair<string, string> skv in hl)
            {
                val = hl[skv.Key].Trim();
                valfinal = val;
                // 男 becomes 1 and 女 becomes 2. Anything else, blank included, becomes 9.
                if (skv.Key == string.Format("{0}_{1}", 帳票No, "性別"))
                {
                    if (val == "男")
                    {
                        valfinal = "1";
                    }
                    else if (val == "女")
                    {
                        valfinal = "2";
                    }
                    else
                    {
                        valfinal = "9";
                    }
                }
                // Dots become slashes before parsing: "1980.05.03" is stored as "1980/05/03". An
                // unparseable value is left as trimmed.
                if (skv.Key == string.Format("{0}_{1}", 帳票No, "生年月日"))
                {
                    DateTime dttmfinal = new DateTime();
                    val = val.Replace(".", "/");
                    if (DateTime.TryParse(val, out dttmfinal))
                    {
                        valfinal = dttmfinal.ToString("yyyy/MM/dd");
                    }
                }
                // Built from the first three characters of 年度 plus /01/01 and formatted as the
                // parsed year. If parsing fails the value stays empty, and a 年度 shorter than three
                // characters makes Substring throw.
                if (skv.Key == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    DateTime dttmfinal = new DateTime();
                    val = hvlist[string.Format("{0}_{1}", 帳票No, "年度")];
                    string gy = val.Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    val = string.Format("{0}/{1}/{2}", gy, mm, dd);
                    if (DateTime.TryParse(val, out dttmfinal))
                    {
                        valfinal = dttmfinal.ToString("yyyy");
                    }
                }
                if (skv.Key == string.Format("{0}_{1}", 帳票No, "作成日時"))
                {
                    valfinal = CreatedDate.ToString("yyyy/MM/dd");
                }
                // Reads hvlist rather than hl, so it gets the converted year only if 年度_数値 was
                // already processed earlier in this loop.
                if (skv.Key == string.Format("{0}_{1}", 帳票No, "年度一意識別キー"))
                {
                    valfinal = hvlist[string.Format("{0}_{1}", 帳票No, "年度_数値")];
                }

                // Set to ○ when Survey_SelfColumn finds data for the current fld. Otherwise the
                // value read from the CSV stays.
                if (skv.Key == string.Format("{0}_{1}", 帳票No, SelfColumn))
                {
                    if (base.Survey_SelfColumn(fld.ToList<string>()))
                    {
                        valfinal = "○";
                    }
                }
                hvlist[skv.Key] = valfinal;
            }
        }
        /// <summary>
        /// Builds one parameter per table column, except the excluded ones, and fills it from the
        /// row values. Empty strings become DBNull, except in the two NOT NULL text columns.
        /// </summary>
        protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
        {
            kdbsimple.Affect.Build_CmdParameters(table, cmd, NotBldParamList);
            string ss = string.Empty;
            foreach (SqlParameter sp in cmd.Parameters)
            {
                sp.Value = DBNull.Value;
                ss = sp.ParameterName.Replace("@", string.Empty);
                if (hvlist.Keys.Any(i => i == ss))
                {
                    if (hvlist[ss] != string.Empty)
                    {
                        sp.Value = hvlist[ss];
                    }
                }
                // 被保険者証記号 and 氏名カナ are NOT NULL in the table, so a missing value is sent as an
                // empty string instead of DBNull.
                if (ss == string.Format("{0}_{1}", 帳票No, "被保険者証記号"))
                {
                    if (sp.Value == DBNull.Value)
                    {
                        sp.Value = string.Empty;
                    }
                }
                if (ss == string.Format("{0}_{1}", 帳票No, "氏名カナ"))
                {
                    if (sp.Value == DBNull.Value)
                    {
                        sp.Value = string.Empty;
                    }
                }
                // 作成日時 is sent as the DateTime captured for the file, not as the formatted string.
                if (ss.Equals(string.Format("{0}_{1}", 帳票No, "作成日時")))
                {
                    sp.Value = this.CreatedDate;
                }

                // Copies whatever @067_年度_数値 holds at this point in the loop. That is the computed
                // int only if that parameter came earlier in the collection.
                if (ss.Equals(string.Format("{0}_{1}", 帳票No, "年度一意識別キー")))
                {
                    sp.Value = cmd.Parameters[string.Format("{0}{1}_{2}", "@", 帳票No, "年度_数値")].Value;
                }
                // Same derivation as in Convert_FinalValue, but as an int. When parsing fails dt
                // keeps its default, so the year "0001" is stored as 1.
                if (ss == string.Format("{0}_{1}", 帳票No, "年度_数値"))
                {
                    string val = string.Empty;
                    DateTime dt = new DateTime();
                    string gy = hvlist[string.Format("{0}_{1}", 帳票No, "年度")].Substring(0, 3);
                    string mm = "01";
                    string dd = "01";
                    val = string.Format("{0}/{1}/{2}", gy, mm, dd);
                    DateTime.TryParse(val, out dt);
                    sp.Value = int.Parse(dt.ToString("yyyy"));
                }

                // Same ○ rule as in Convert_FinalValue, again using the last row read into fld.
                if (ss == string.Format("{0}_{1}", 帳票No, this.SelfColumn))
                {
                    if (base.Survey_SelfColumn(fld.ToList<string>()))
                    {
                        sp.Value = "○";
                    }
                }



            }
        }
    }
}
