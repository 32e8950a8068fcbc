/*
 * Imports ischemic-heart-disease management CSV files into SQL Server and consolidates the rows.
 * doInit sets the report number, table names, log and error folders and Shift_JIS encoding. doExec
 * then works inside one transaction: for each file it parses the common part, checks the insurer
 * number, and turns the detail rows into a tab-separated insert file. After all files are parsed,
 * Insert_SelfData loads each insert file into the _Temp table, merges duplicates and copies the
 * rows to the main table. Instance state such as fld, 共通部, 明細部, CreatedDate and the error lists
 * carries data between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Transactions;
using System.Data;
using System.Data.SqlClient;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;

using System.Security.AccessControl;

using System.Windows.Forms;

using kdbsimple;

namespace KdbCsvDataHealth
{
	/// <summary>
	/// Engine for report 060. SQL templates, shared dictionaries and helpers such as
	/// Survey_SelfColumn and BuildErrorCsvLine come from kdbEng_000_Base; the placeholders in those
	/// templates are filled here.
	/// </summary>
	class kdbEng_060_疾病管理一覧_虚血性心疾患 :kdbEng_000_Base
	{
		// FormDataHelthを使う
		private FormDataHelth FormDH = null;

		// 明細部の配列
		private string[] fld = null;

		// Initなんとかで使えるコンストラクタ
		internal kdbEng_060_疾病管理一覧_虚血性心疾患()
		{
			// Schema with a {table} placeholder. Every column carries the 060_ prefix that the
			// import code builds as $"{帳票No}_{name}". The insert file holds a leading counter
			// followed by the values of these columns in table order, without the surrogate key,
			// so adding or reordering columns changes that file's layout.
			CreateTable = @"
            --TableName
            --kdb_保険者番号_帳票No_帳票名

            --ColumnName
            --帳票No_CSVファイル項目名

            CREATE TABLE {table}(
            --CommonColumns
	            [060_サロゲートキー] [int] IDENTITY(1,1) NOT NULL,

	            [060_作成年度] [int] NOT NULL,
	            [060_作成年月] [int] NOT NULL,
	            [060_作成年月_ＫＤＢ和暦] [nvarchar](28) NOT NULL,
	            [060_診療年度] [int] NOT NULL,
	            [060_診療年月] [int] NOT NULL,
            --NULL
	            [060_診療年月_ＫＤＢ和暦] [nvarchar](28) NULL,

	            [060_地区名] [nvarchar](60) NULL,

	            [060_番号] [bigint] NULL,
            --NOT NULL
	            [060_被保険者証記号] [nvarchar](40) NOT NULL,
	            [060_被保険者証番号] [nvarchar](40) NOT NULL,
	            [060_介護保険被保険者番号] [nvarchar](10) NULL,
	            [060_氏名] [nvarchar](80) NULL,
            --NOT NULL
	            [060_氏名カナ] [nvarchar](80) NOT NULL,
	            [060_性別] [int] NOT NULL,
	            [060_年齢] [int] NULL,
	            [060_生年月日] [datetime] NOT NULL,
	            [060_住所] [nvarchar](100) NULL,

	            [060_年度] [nvarchar](10) NULL,
            --CSVに存在しない項目
	            [060_年度_数値] [int] NULL,

	            [060_虚血性心疾患投薬治療] [nvarchar](2) NULL,
	            [060_高血圧症投薬治療] [nvarchar](2) NULL,
	            [060_脂質異常症投薬治療] [nvarchar](2) NULL,

	            [060_高血圧症] [nvarchar](2) NULL,
	            [060_脂質異常症] [nvarchar](2) NULL,
	            [060_高尿酸血症] [nvarchar](2) NULL,
	            [060_糖尿病] [nvarchar](2) NULL,
	            [060_脂肪肝] [nvarchar](2) NULL,
	            [060_脳出血] [nvarchar](2) NULL,
	            [060_脳梗塞] [nvarchar](2) NULL,
	            [060_動脈硬化症] [nvarchar](2) NULL,
	            [060_網膜症] [nvarchar](2) NULL,
	            [060_腎症] [nvarchar](2) NULL,
	            [060_神経障害] [nvarchar](2) NULL,
	            [060_１型糖尿病] [nvarchar](2) NULL,
	            [060_歯肉炎・歯周病] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [060_作成日時] [datetime] NULL,
	            [060_更新日時] [datetime] NULL,

            --CSVに存在しない項目
            --ReportsAggregatedTableとの架け橋
	            [060_年度一意識別キー] [int] NOT NULL,

            --CSVに存在しない項目
            --Self(健診データの範囲に値が出力されていれば○)
	            [060_虚血性心疾患] [nvarchar](2) NULL,

            --CSVに存在しない項目
	            [060_国保有資格者] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば○
	            [060_Multimarker_健診データ] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに保健指導が存在していれば○
	            [060_Multimarker_保健指導] [nvarchar](2) NULL,

            --CSVに存在しない項目
            --Multimarkerに健診データが存在していれば、健診回数 = 1の健診_健診データ番号
	            [060_Multimarker_健診データ番号] [int] NULL
            ) ON [PRIMARY]
            ";
		}
		/// <summary>
		/// Lighter overload that sets only the insurer number and table names, with no UI, paths or
		/// encoding. For insurer 123456 the main table becomes
		/// [multimarker].[dbo].[kdb_123456_060_疾病管理一覧（虚血性心疾患）_A], and the _Temp table gets the same
		/// name with _Temp appended.
		/// </summary>
		internal override void doInit(string kdbActive保険者番号)
		{
			this.kdbActive保険者番号 = kdbActive保険者番号;
			Prefix = "疾病管理一覧（虚血性心疾患）";
			帳票No = "060";
			GenerationTableSymbol = "A";

			var generation = string.Empty;

			mmTableList[Prefix] = $@"[multimarker].[dbo].[kdb_{this.kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}]";
			mmTableList[Prefix + "_Temp"] = $@"[multimarker].[dbo].[kdb_{this.kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}_Temp]";

			generation = $"[kdb_{this.kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}]";
			// PrefixTableName has no brackets because doTFAnalysis_明細部 passes it to the
			// INFORMATION_SCHEMA column lookup, which matches on the bare table name.
			generation = generation.Replace("[", string.Empty).Replace("]", string.Empty);
			PrefixTableName = generation;
		}
		/// <summary>
		/// Full setup from the active multimarker plugin. It must run before doExec, because it
		/// sets the form, the table map, the paths and the encoding that doExec uses.
		/// </summary>
		internal override void doInit()
		{
			// マルチマーカーLibrary_アクティブ
			mmStatus = mmActivePlugin.Status;
			mmActive団体 = mmActivePlugin.xActive団体;
			mm健診年度 = mmActivePlugin.x健診年度;
			kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
			kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

			Prefix = "疾病管理一覧（虚血性心疾患）";
			帳票No = "060";
			HeaderLine = string.Empty;
			// The index bounds and SelfColumn are stored for the base class. This file itself
			// reads only SelfColumn, to build the 060_虚血性心疾患 key.
			明細部_健診列_IdxBegin = 12;
			明細部_健診列_IdxEnd = 30;
			SelfColumn = "虚血性心疾患";

			// OuterObjectList must already hold the form under "doMessage". FormDH.Text is used in
			// the log and error paths below, so this assignment has to come first.
			FormDH = (FormDataHelth)OuterObjectList["doMessage"];
			GenerationTableSymbol = "A";

			var generation = string.Empty;

			mmTableList[Prefix] = $@"[multimarker].[dbo].[kdb_{kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}]";
			mmTableList[Prefix + "_Temp"] = $@"[multimarker].[dbo].[kdb_{kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}_Temp]";

			generation = $"[kdb_{kdbActive保険者番号}_{帳票No}_{Prefix}_{GenerationTableSymbol}]";
			generation = generation.Replace("[", string.Empty).Replace("]", string.Empty);
			PrefixTableName = generation;

			mmTableList["被保険者管理台帳"] = $@"[multimarker].[dbo].[kdb_{kdbActive保険者番号}_被保険者管理台帳]";

			// Takes the checkup-data table name from the shared view name by replacing "_共通_v".
			// For example, "mm40_X_共通_v" becomes "mm40_X_健診データ".
			generation = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ")
				.Replace("mm40_", "mm40_");
			generation = $@"[multimarker].[dbo].[{generation}]";

			mmTableList["健診データ"] = generation;

			generation = mmActive団体.Tables.sql共通.Replace("_共通_v", "_保健指導連携データ")
				.Replace("mm40_", "mm40_");
			generation = $@"[multimarker].[dbo].[{generation}]";

			mmTableList["保健指導連携データ"] = generation;

			// The path ends with a backslash so that file names can be appended directly. The
			// insert files are also written to this folder.
			LogDirectory = $@"{mmActive団体.出力先フォルダ}\KDB分析ソフト\{FormDH.Text}\";
			LogFile_Full = "作業履歴" + ".log";
			LogFile_Full = $@"{LogDirectory}{LogFile_Full}";

			// Error CSVs go to an エラー subfolder. ExFile_Full is set for each file when errors are
			// written.
			ExDirectory = $@"{mmActive団体.出力先フォルダ}\KDB分析ソフト\{FormDH.Text}\エラー\";
			ExFile_Full = string.Empty;

			// The same encoding is used to read the CSVs and to write the insert and error files.
			TargetEncoding = Encoding.GetEncoding("Shift_JIS");
		}
		/// <summary>
		/// Runs the full import for a folder. It parses every file first and only then loads and
		/// consolidates each one, all in one transaction.
		/// </summary>
		internal override void doExec(string dir)
		{
			var message = string.Empty;

			TargetDirectory = dir;
			List<string> listfile_full = new List<string>();

			// The list starts empty and is filled only by this base call, so both loops below
			// process whatever files it adds.
			base.CheckPointLogicException(TargetDirectory, listfile_full);

			// RequiresNew starts a separate transaction. A zero timeout is treated by
			// System.Transactions as no limit, up to the machine maximum. Any exception that
			// leaves this block disposes the scope without Complete, which rolls back every file's
			// work.
			using (SqlConnection conn = mm50simple.mm40Database.zzzSqlConnection())
			using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew, System.TimeSpan.Zero))
			{
				// The connection is opened after the scope is created, so it enlists in that
				// transaction.
				conn.Open();

				foreach (var file_full in listfile_full)
				{
					message = $@"【{Path.GetFileName(file_full)}】ファイルの取り込みを開始します。";
					FormDH.doMessage(message, true);

					// Fills 共通部 from the file's common part. The insurer check and the name
					// override below read it, and it is merged into each detail row later.
					doTFAnalysis_共通部(file_full);

					// 保険者番号の整合性 同じでなければ、return
					if (kdbActive保険者番号 != 共通部["保険者番号"])
					{
						// A mismatch aborts the whole run, including files already imported in
						// this transaction, because the exception skips Complete.
						message = $@"【{Path.GetFileName(file_full)}】CSVファイルの保険者番号を確認して下さい。";
						message += $"マルチマーカーで選択されている団体の保険者番号:{kdbActive保険者番号}と一致しません。";
						throw new ContinueException(message)
						{
							Screen = true,
							Write = true,
							MsgBoxIcon = MessageBoxIcon.Error
						};
					}

					message = $@"[共通部]解析が完了しました。";
					FormDH.doMessage(message, true);

					// 共通部の団体名を優先
					if (共通部["保険者名"].Trim() != string.Empty)
					{
						// A non-blank insurer name from the CSV replaces the active one. With
						// several files, the last non-blank name is the one saved by Update保険者.
						kdbActive保険者名 = 共通部["保険者名"].Trim();
					}

					// Writes the file's rows to <LogDirectory><name>_insertfile<ext>.
					// Insert_SelfData later reads that file, so the two places must build the path
					// the same way.
					doTFAnalysis_明細部(file_full, conn);

					message = $@"[明細部]解析が完了しました。";
					FormDH.doMessage(message, true);

					message = $@"【{Path.GetFileName(file_full)}】CSVファイルの取り込みが完了しました。";
					FormDH.doMessage(message, true);
				}

				message = $@"【{Prefix}】" + $"{"医療（レセプト）の集約"}・{"重複した人の集約"}・{"国保有資格者の判定"}を開始します。";
				FormDH.doMessage(message, true);

				// This loop runs only after every file has been parsed, so each insert file
				// already exists when its load starts.
				foreach (var file_full in listfile_full)
				{
					Insert_SelfData(file_full, conn);
				}

				message = $@"【{Prefix}】" + $"{"医療（レセプト）の集約"}・{"重複した人の集約"}・{"国保有資格者の判定"}が完了しました。";
				FormDH.doMessage(message, true);

				// This is reached only when no file threw an exception.
				transaction.Complete();
			}
			// Runs after the scope is disposed, outside the transaction, and only when the import
			// succeeded.
			kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);
		}

		/// <summary>
		/// Consolidates one file in seven progress steps: bulk load into _Temp (1), merge flags
		/// across duplicates (2), delete duplicates (3), run the main/temp delete template (4),
		/// copy into the main table (5), mark national-insurance eligibility (6), then set the bar
		/// to its maximum (7).
		/// </summary>
		protected override void Insert_SelfData(string file_full, SqlConnection conn)
		{
			var message = string.Empty;

			// Both catch blocks turn failures into a ContinueException. That exception propagates
			// to doExec and ends the transaction without commit.
			try//SqlExceptionを拾ってカスタム
			{
				var table = mmTableList[Prefix];
				var table_temp = mmTableList[Prefix + "_Temp"];

				var table_ActiveTable被保険者管理台帳 = mmTableList["被保険者管理台帳"];

				var table_ActiveTable健診データ = mmTableList["健診データ"];
				var table_ActiveTable保健指導連携 = mmTableList["保健指導連携データ"];

				var select_max_kenshin_no = string.Empty;
				var update_target_csv = string.Empty;
				var group_重複_cte = string.Empty;
				var logic_台帳最新年度 = -1;

				SqlCommand cmd = new SqlCommand();
				// A timeout of 0 means ADO.NET waits without limit, which allows long bulk and
				// update statements.
				cmd.CommandTimeout = 0;
				cmd.Connection = conn;

				//プログレスバーを進める
				ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
				pb.Minimum = 0;
				pb.Maximum = 7;
				pb.Value = pb.Minimum;

				// Must equal the path written by doTFAnalysis_明細部. For example, "a.csv" becomes
				// "<LogDirectory>a_insertfile.csv".
				string bulkinsertfile_full = $"{LogDirectory}{Path.GetFileNameWithoutExtension(file_full)}_insertfile{Path.GetExtension(file_full)}";

				//_temp
				select_max_kenshin_no = temp_bulkinsert;
				select_max_kenshin_no = select_max_kenshin_no.Replace("{table_temp}", table_temp).Replace("{insertfile}", bulkinsertfile_full);

				cmd.CommandText = select_max_kenshin_no;
				try
				{
					// The insert file is deleted whether or not the load succeeds. After a
					// failure, the CSV has to be parsed again to recreate it.
					cmd.ExecuteNonQuery();
					pb.Value += 1;
				}
				finally
				{
					//bulkinsertに使ったテキストファイルを削除する
					if (File.Exists(bulkinsertfile_full))
					{
						File.Delete(bulkinsertfile_full);
					}
				}

				// Within each duplicate group, the row with the lowest surrogate key is the one
				// that the delete step keeps.
				var update_採用サロゲートキー = @"
                min([{帳票No}_サロゲートキー]) as [採用_サロゲートキー]
                ".Replace("{帳票No}", 帳票No);

				// Each flag becomes ○ if any row in the group has ○, otherwise NULL. For example,
				// if two rows for one person have 糖尿病 values ○ and NULL, 採用_糖尿病 is ○.
				var update_採用column = @"
		        case when (sum(case when [{帳票No}_虚血性心疾患投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_虚血性心疾患投薬治療],
		        case when (sum(case when [{帳票No}_高血圧症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症投薬治療],
		        case when (sum(case when [{帳票No}_脂質異常症投薬治療] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症投薬治療],

		        case when (sum(case when [{帳票No}_高血圧症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高血圧症],
		        case when (sum(case when [{帳票No}_脂質異常症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂質異常症],
		        case when (sum(case when [{帳票No}_高尿酸血症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_高尿酸血症],
		        case when (sum(case when [{帳票No}_糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_糖尿病],
		        case when (sum(case when [{帳票No}_脂肪肝] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脂肪肝],
		        case when (sum(case when [{帳票No}_脳出血] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳出血],
		        case when (sum(case when [{帳票No}_脳梗塞] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_脳梗塞],
		        case when (sum(case when [{帳票No}_動脈硬化症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_動脈硬化症],
		        case when (sum(case when [{帳票No}_網膜症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_網膜症],
		        case when (sum(case when [{帳票No}_腎症] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_腎症],
		        case when (sum(case when [{帳票No}_神経障害] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_神経障害],
		        case when (sum(case when [{帳票No}_１型糖尿病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_１型糖尿病],
		        case when (sum(case when [{帳票No}_歯肉炎・歯周病] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_歯肉炎・歯周病],

		        case when (sum(case when [{帳票No}_虚血性心疾患] = '○' then 1 else 0 end) > 0) then '○' else NULL end as [採用_虚血性心疾患]
                ".Replace("{帳票No}", 帳票No);

				// These 17 names must match the 採用_ aliases above. Each name is substituted as
				// {column} in one UPDATE that copies its merged value back to the temp rows.
				List<string> _checkcolumns = new List<string>();

				_checkcolumns.Add("虚血性心疾患投薬治療");
				_checkcolumns.Add("高血圧症投薬治療");
				_checkcolumns.Add("脂質異常症投薬治療");
				_checkcolumns.Add("高血圧症");
				_checkcolumns.Add("脂質異常症");
				_checkcolumns.Add("高尿酸血症");
				_checkcolumns.Add("糖尿病");
				_checkcolumns.Add("脂肪肝");
				_checkcolumns.Add("脳出血");
				_checkcolumns.Add("脳梗塞");
				_checkcolumns.Add("動脈硬化症");
				_checkcolumns.Add("網膜症");
				_checkcolumns.Add("腎症");
				_checkcolumns.Add("神経障害");
				_checkcolumns.Add("１型糖尿病");
				_checkcolumns.Add("歯肉炎・歯周病");

				_checkcolumns.Add("虚血性心疾患");

				// The merge version of the CTE: the surrogate-key slot is empty and the flag
				// columns are filled.
				group_重複_cte = group_重複_CTE;
				group_重複_cte = group_重複_cte.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", string.Empty).Replace("{採用columns}", update_採用column).Replace("{table_temp}", table_temp);

				// Runs 17 UPDATEs, one per flag column, and each carries its own copy of the CTE.
				foreach (var column in _checkcolumns)
				{
					update_target_csv = group_重複_update;
					update_target_csv = update_target_csv.Replace("{group_重複}", group_重複_cte).Replace("{帳票No}", 帳票No).Replace("{column}", column).Replace("{table_temp}", table_temp);

					cmd.CommandText = update_target_csv;
					cmd.ExecuteNonQuery();
				}

				pb.Value += 1;
				message = $@"[{"医療（レセプト）の集約"}]" + $"完了しました。";
				FormDH.doMessage(message, true);

				// The delete version of the CTE: only the retained surrogate key is selected. It
				// runs after the merge, so the kept row already carries the merged flags.
				group_重複_cte = group_重複_CTE;
				group_重複_cte = group_重複_cte.Replace("{帳票No}", 帳票No).Replace("{採用サロゲートキー}", update_採用サロゲートキー).Replace("{採用columns}", string.Empty).Replace("{table_temp}", table_temp);

				update_target_csv = group_重複_delete;
				update_target_csv = update_target_csv.Replace("{group_重複}", group_重複_cte).Replace("{帳票No}", 帳票No).Replace("{table_temp}", table_temp);

				cmd.CommandText = update_target_csv;
				cmd.ExecuteNonQuery();
				pb.Value += 1;

				// The template receives the main table, the temp table and the suffix "060_temp".
				// It runs after deduplication and before the copy into the main table.
				update_target_csv = 本table_temp_delete;
				update_target_csv = update_target_csv.Replace("{帳票No}", 帳票No).Replace("{帳票No_temp}", 帳票No + "_temp").Replace("{table}", table).Replace("{table_temp}", table_temp);

				cmd.CommandText = update_target_csv;
				cmd.ExecuteNonQuery();
				pb.Value += 1;

				var insertcolumns = string.Empty;
				var selectcolumns = string.Empty;

				// Lists every column except the surrogate key and the three Multimarker columns.
				// The same text is used for both the insert and the select lists, so the temp
				// table must have these same column names.
				insertcolumns = @"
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
	            [{帳票No}_虚血性心疾患投薬治療],
	            [{帳票No}_高血圧症投薬治療],
	            [{帳票No}_脂質異常症投薬治療],
	            [{帳票No}_高血圧症],
	            [{帳票No}_脂質異常症],
	            [{帳票No}_高尿酸血症],
	            [{帳票No}_糖尿病],
	            [{帳票No}_脂肪肝],
	            [{帳票No}_脳出血],
	            [{帳票No}_脳梗塞],
	            [{帳票No}_動脈硬化症],
	            [{帳票No}_網膜症],
	            [{帳票No}_腎症],
	            [{帳票No}_神経障害],
	            [{帳票No}_１型糖尿病],
	            [{帳票No}_歯肉炎・歯周病],
	            [{帳票No}_作成日時],
	            [{帳票No}_更新日時],
	            [{帳票No}_年度一意識別キー],
	            [{帳票No}_虚血性心疾患],
	            [{帳票No}_国保有資格者]
                ".Replace("{帳票No}", 帳票No);

				update_target_csv = 本table_temp_insert;
				update_target_csv = update_target_csv.Replace("{table}", table).Replace("{insertcolumns}", insertcolumns).Replace("{selectcolumns}", insertcolumns).Replace("{table_temp}", table_temp).Replace("{帳票No}", 帳票No);

				cmd.CommandText = update_target_csv;
				cmd.ExecuteNonQuery();
				pb.Value += 1;

				message = $@"[{"重複した人の集約"}]" + $"完了しました。";
				FormDH.doMessage(message, true);

				// 国保有資格者 is cleared first, so the update below starts from a blank column on every
				// row of the main table.
				update_target_csv = kdb_057_被保険者管理台帳から国保有資格者を選定する_update_NULL;
				update_target_csv = update_target_csv.Replace("{帳票No}", 帳票No).Replace("{table}", table);

				cmd.CommandText = update_target_csv;
				cmd.ExecuteNonQuery();

				// The latest 年度 in the insured-person ledger is substituted as a literal into the
				// eligibility update.
				update_target_csv = @"
                select
	                max(年度) as [被保台帳_最新年度]
                from
	                {table}
                ".Replace("{table}", table_ActiveTable被保険者管理台帳);

				// Reads the single value from the first row and first column of the query result.
				logic_台帳最新年度 = mm50simple.mm40Database.sqlCInt(kdbsimple.kdb保険者一覧.doSqlQuery(update_target_csv, conn).Rows[0][0]);

				update_target_csv = kdb_057_被保険者管理台帳から国保有資格者を選定する_update;
				update_target_csv = update_target_csv.Replace("{帳票No}", 帳票No).Replace("{table}", table).Replace("{被保台帳_table}", table_ActiveTable被保険者管理台帳).Replace("{被保台帳_最新年度}", logic_台帳最新年度.ToString());

				cmd.CommandText = update_target_csv;
				cmd.ExecuteNonQuery();
				pb.Value += 1;

				message = $@"[{"国保有資格者の判定"}]" + $"完了しました。";
				FormDH.doMessage(message, true);

				//全部完了でMAX
				pb.Value += 1;
			}
			catch (SqlException ex)
			{
				// SqlException details (Class, Number, LineNumber) are added to the message on one
				// line.
				message = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
				message += $"[{"Class"}]{ex.Class}";
				message += $"[{"Number"}]{ex.Number}";
				message += $"[{"LineNumber"}]{ex.LineNumber}";

				throw new ContinueException(message)
				{
					Screen = true,
					Write = true,
					MsgBoxIcon = MessageBoxIcon.Error
				};
			}
			catch (Exception ex)
			{
				// Any other failure is wrapped the same way, without SQL details.
				message = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);

				throw new ContinueException(message)
				{
					Screen = true,
					Write = true,
					MsgBoxIcon = MessageBoxIcon.Error
				};
			}
			finally
			{
			}
		}

		/// <summary>
		/// Reads one CSV and turns each valid detail row into a tab-separated line. Rows that are
		/// skipped or unreadable are collected into error CSVs.
		/// </summary>
		protected override void doTFAnalysis_明細部(string file_full, SqlConnection conn)
		{
			var message = string.Empty;

			using (TextFieldParser tfp = new TextFieldParser(file_full, TargetEncoding))
			{
				tfp.TextFieldType = FieldType.Delimited;
				// Comma-delimited input. TextFieldParser still honors quoted fields by default.
				tfp.SetDelimiters(",");

				//CSVを文字分割をせず、そのまま取得するようにする
				tfp.TrimWhiteSpace = false;

				// The target table's column names, in the order returned, decide the field order
				// of every output line.
				List<string> icol = Affect.Get_INFORMATION_SCHEMA_COLUMNS(PrefixTableName, conn).AsEnumerable().Select(i => i.Field<string>(0)).ToList();

				// Taken once per file, so every row in the file gets the same 作成日時.
				CreatedDate = DateTime.Now;

				//除外パラメータを構築する
				NotBldParamList.Clear();
				// The surrogate key is an IDENTITY column and is never given a value.
				NotBldParamList.Add($@"{帳票No}_{"サロゲートキー"}");

				//出力用
				List<string> arrDataLine = new List<string>();

				//プログレスバーを進める
				ProgressBar pb = (ProgressBar)OuterObjectList["pbTFParser"];
				pb.Minimum = 0;
				// One step per physical line. Every branch below advances the bar once per record.
				pb.Maximum = File.ReadAllLines(file_full).Length;
				pb.Value = pb.Minimum;

				int counter = 0;

				HeaderLine = string.Empty;

				ExList_DataLine.Clear();
				ExList_NotThrow.Clear();

				while (!tfp.EndOfData)
				{
					try
					{
						fld = tfp.ReadFields();
					}
					catch (MalformedLineException malformedLineException)
					{
						// A malformed line is logged to both lists, its line number to the
						// exception file and the message with the raw text to the error CSV, and
						// parsing continues.
						ExList_NotThrow.Add($"[{"ErrorLineNumber"}]{tfp.ErrorLineNumber}");

						message = BuilderExceptionMessage(malformedLineException).Replace(Environment.NewLine, string.Empty);
						message += $"[{"ErrorLineNumber"}]{tfp.ErrorLineNumber}";

						ExList_DataLine.Add($"{message},{tfp.ErrorLine}");

						pb.Value += 1;
						continue;
					}

					// Only a header row whose second field is "番号" becomes HeaderLine. Its names
					// are the keys used to read the detail rows.
					if (fld[0] == "レコード種別")
					{
						//idに番号と項目が入っているか
						if (fld[1] == "番号")
						{
							HeaderLine = string.Join(",", fld);
						}
						pb.Value += 1;
						continue;
					}
					else if (fld[0].Trim() != "明細部")
					{
						pb.Value += 1;
						continue;
					}
					else if (fld[3].Trim() == string.Empty)// 明細部_被保険者証番号
					{
						// Required fields are checked in order: 被保険者証番号 (index 3), 性別 (7), then
						// 生年月日 (9), and only the first missing one is reported. Rejected rows
						// still advance counter, so for rows valid, missing, valid the written
						// counters are 1 and 3.
						message = $"[{"被保険者証番号"}]" + $"設定されていません。";
						ExList_DataLine.Add($"{message},{string.Join(",", fld)}");

						counter += 1;
						pb.Value += 1;
						continue;
					}
					else if (fld[7].Trim() == string.Empty)// 明細部_性別
					{
						message = $"[{"性別"}]" + $"設定されていません。";
						ExList_DataLine.Add($"{message},{string.Join(",", fld)}");

						counter += 1;
						pb.Value += 1;
						continue;
					}
					else if (fld[9].Trim() == string.Empty)// 明細部_生年月日
					{
						message = $"[{"生年月日"}]" + $"設定されていません。";
						ExList_DataLine.Add($"{message},{string.Join(",", fld)}");

						counter += 1;
						pb.Value += 1;
						continue;
					}
					else if (fld[11].Trim() == string.Empty)// 明細部_住所
					{
						// A row with a blank 住所 is dropped without an error CSV entry.
						counter += 1;
						pb.Value += 1;
						continue;
					}

					//各見出しをDictionaryに入れる
					Affect.Link_HeaderAndValue(HeaderLine.Split(','), fld, 明細部, true);

					/*
					 * まずColumnListを基準としたDictionaryを構築する
					 * 特定できない方が、NullやInt型での登録でエラーが発生するのは仕様
					 * ColumnListと一致しない場合は、入力パラメータ構築時にvalueを除外すれば良い
					 * これで最終的にqueryパラメータでのvalueが古いものになることはない
					 */
					共通部明細部.Clear();
					// Puts the common and detail values under prefixed keys, so 氏名 becomes 060_氏名,
					// ready to match the table's column names.
					Affect.Link_HeaderAndValue(共通部.Keys.Select(i => $@"{帳票No}_{i}").ToList(), 共通部.Values.ToList(), 共通部明細部, false);
					Affect.Link_HeaderAndValue(明細部.Keys.Select(i => $@"{帳票No}_{i}").ToList(), 明細部.Values.ToList(), 共通部明細部, false);

					//共通部明細部で重複するキーが(異保険者搭載である限り)出現することが無いと仮定している
					明細部.Clear();
					// Rebuilds 明細部 in table-column order. Columns that are not in the CSV get an
					// empty string, so every line has the same fields in the same positions.
					foreach (var iscol in icol)
					{
						if (NotBldParamList.Any(i => i == iscol))
						{
							//パラメータに存在させない
						}
						else if (共通部明細部.Keys.Any(i => i == iscol))
						{
							明細部.Add(iscol, 共通部明細部[iscol]);
						}
						else
						{
							明細部.Add(iscol, string.Empty);
						}
					}

					共通部明細部 = null;
					// Copies the ordered dictionary because Convert_FinalValue overwrites values
					// in place.
					共通部明細部 = new Dictionary<string, string>(明細部);

					Convert_FinalValue(共通部明細部);

					counter += 1;
					pb.Value += 1;
					// The counter goes first, then the converted values joined by tabs.
					arrDataLine.Add($"{counter.ToString()}\t" + string.Join("\t", 共通部明細部.Select(i => i.Value).ToArray()));

					// Keeps the window responsive during long files.
					System.Windows.Forms.Application.DoEvents();
				}

				string arrFile_Full = string.Empty;

				try
				{
					//明細部(ヘッダ行を出力できないのも含む)
					arrFile_Full = $"{LogDirectory}{Path.GetFileNameWithoutExtension(file_full)}_insertfile{Path.GetExtension(file_full)}";

					if (!Directory.Exists(Path.GetDirectoryName(arrFile_Full)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(arrFile_Full));
					}

					File.WriteAllLines(arrFile_Full, arrDataLine.ToArray(), TargetEncoding);

					FileSecurity fs = new FileSecurity();
					// Grants a read rule for Everyone on the insert file. It is applied only when
					// the platform is Win32NT.
					FileSystemAccessRule fsar = new FileSystemAccessRule("Everyone", FileSystemRights.Read, AccessControlType.Allow);

					fs.AddAccessRule(fsar);

					if (Environment.OSVersion.Platform == PlatformID.Win32NT) File.SetAccessControl(arrFile_Full, fs);
				}
				catch (Exception ex)
				{
					message = BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty);
					message += $"[{"明細部"}]解析が失敗しました。";

					throw new ContinueException(message)
					{
						Screen = true,
						Write = true,
						MsgBoxIcon = MessageBoxIcon.Error
					};
				}
				finally
				{
					// Runs even when writing the insert file failed, so rejected rows are still
					// saved.
					if (!Directory.Exists(ExDirectory))
					{
						Directory.CreateDirectory(ExDirectory);
					}

					if (ExList_DataLine.Count > 0)
					{
						// Any earlier error CSV for the same file is replaced.
						ExFile_Full = $"{ExDirectory}{Path.GetFileNameWithoutExtension(file_full)}_エラーCSV{Path.GetExtension(file_full)}";

						if (File.Exists(ExFile_Full))
						{
							File.Delete(ExFile_Full);
						}

						//出力用csvにヘッダの行を追加する
						ExList_DataLine.Insert(0, $"{"エラー"},{HeaderLine}");

						var lst = new List<string>();
						foreach (var item in ExList_DataLine)
						{
							// Each entry is reformatted by the base helper. The first entry is the
							// header line, prefixed with エラー.
							message = BuildErrorCsvLine(item);
							lst.Add(message);
						}

						//出力
						File.WriteAllLines(ExFile_Full, lst.ToArray(), TargetEncoding);
					}

					if (ExList_NotThrow.Count > 0)
					{
						// This file holds only the line numbers that TextFieldParser could not
						// parse.
						ExFile_Full = $"{ExDirectory}{Path.GetFileNameWithoutExtension(file_full)}_エラーException{Path.GetExtension(file_full)}";

						if (File.Exists(ExFile_Full))
						{
							File.Delete(ExFile_Full);
						}

						var lst = new List<string>();
						foreach (var item in ExList_NotThrow)
						{
							lst.Add(item);
						}

						//出力
						File.WriteAllLines(ExFile_Full, lst.ToArray(), TargetEncoding);
					}
				}
			}
		}

		/// <summary>
		/// Converts values in place. It loops over a copy because changing hvlist while enumerating
		/// it would throw.
		/// </summary>
		protected override void Convert_FinalValue(Dictionary<string, string> hvlist)
		{
			var arrValue = String.Empty;
			var strValue = String.Empty;

			Dictionary<string, string> tdic = new Dictionary<string, string>(hvlist);

			foreach (var kvp in tdic)
			{
				// Every value is trimmed, even when it is not converted.
				arrValue = tdic[kvp.Key].Trim();

				//変換過程で初期値変換していた場合、生成コードも再生成する必要がある
				strValue = arrValue;

				//0:項目が対象①は、性別バインディング
				if (kvp.Key == $"{帳票No}_性別")
				{
					// 男 becomes 1, 女 becomes 2, and any other text becomes 9.
					if (arrValue == "男")
					{
						strValue = "1";
					}
					else if (arrValue == "女")
					{
						strValue = "2";
					}
					else
					{
						//構造変更に由り、不要な文字列になる可能性が高い
						strValue = "9";
					}
				}
				else if (kvp.Key == $"{帳票No}_生年月日")//0:項目が対象③は、yyyy.mm.ddをyyyy/mm/ddに変換
				{
					// For example, "1980.04.01" becomes "1980/04/01". An unparseable date is kept
					// as the trimmed original.
					DateTime dttmp = new DateTime(0);

					//CSVに入っている生年月日には、ドットも...
					arrValue = arrValue.Replace(".", "/");

					if (DateTime.TryParse(arrValue, out dttmp))
					{
						strValue = dttmp.ToString("yyyy/MM/dd");
					}
				}
				else if (kvp.Key == $"{帳票No}_年度_数値")//0:項目が対象④は、年度を数値で扱う
				{
					DateTime dttmp = new DateTime(0);

					//和暦から西暦へ変換は、西暦で開始年で行う
					//この判定よう
					arrValue = hvlist[$"{帳票No}_年度"];
					// Builds "<first three characters of 年度>/01/01" and keeps only the parsed
					// year. A 年度 shorter than three characters throws, and a failed parse leaves
					// the column's previous value.
					string wareki = arrValue.Substring(0, 3);//和暦begin_西暦begin

					arrValue = $"{wareki}/{"01"}/{"01"}";

					if (DateTime.TryParse(arrValue, out dttmp))
					{
						strValue = dttmp.ToString("yyyy");
					}
				}
				else if (kvp.Key == $"{帳票No}_作成日時")//0:項目が対象⑤は、常に作成日時を取り込む
				{
					// Written as a date only, without the time.
					strValue = CreatedDate.ToString("yyyy/MM/dd");
				}
				else if (kvp.Key == $"{帳票No}_年度一意識別キー")//0:項目が対象⑥は、年度をキーに傷害の判定を行い、国保有無は共通のsqlで行う
				{
					// Reads hvlist, not tdic, so it gets the year already converted earlier in
					// this loop. 年度_数値 precedes this key in the table's column order.
					strValue = hvlist[$"{帳票No}_年度_数値"];
				}
				else if (kvp.Key == $"{帳票No}_{SelfColumn}")
				{
					// Reads fld, so it must run while fld still holds the row being converted.
					if (Survey_SelfColumn(fld.ToList()))
					{
						strValue = "○";
					}
				}

				// Unchanged keys are written back trimmed.
				hvlist[kvp.Key] = strValue;
			}
		}

		/// <summary>
		/// Builds command parameters for the table, excluding NotBldParamList. It starts each one
		/// as DBNull and fills it from hvlist when the value is non-blank.
		/// </summary>
		protected override void Link_CsvAndCmdParameters(string table, Dictionary<string, string> hvlist, SqlCommand cmd)
		{
			Affect.Build_CmdParameters(table, cmd, NotBldParamList);

			var csvToCommandKey = string.Empty;

			foreach (SqlParameter sqlpara in cmd.Parameters)
			{
				// A blank value stays DBNull unless one of the special cases below replaces it.
				sqlpara.Value = DBNull.Value;

				csvToCommandKey = sqlpara.ParameterName.Replace("@", string.Empty);

				if (hvlist.Keys.Any(i => i == csvToCommandKey))
				{
					if (hvlist[csvToCommandKey] != string.Empty)
					{
						sqlpara.Value = hvlist[csvToCommandKey];
					}
				}

				if (csvToCommandKey == $"{帳票No}_被保険者証記号")
				{
					// These two columns are NOT NULL, so a missing value becomes an empty string.
					if (sqlpara.Value == DBNull.Value)
					{
						//notnull
						sqlpara.Value = string.Empty;
					}
				}
				else if (csvToCommandKey == $"{帳票No}_氏名カナ")
				{
					if (sqlpara.Value == DBNull.Value)
					{
						//notnull
						sqlpara.Value = string.Empty;
					}
				}
				else if (csvToCommandKey == $"{帳票No}_作成日時")//0:項目が対象は、常に日時を取り込む
				{
					// Here the full DateTime is kept, unlike the date-only string in
					// Convert_FinalValue.
					sqlpara.Value = CreatedDate;
				}
				else if (csvToCommandKey == $"{帳票No}_年度一意識別キー")//0:項目が対象⑥は、年度をキーに傷害の判定を行い、国保有無は共通のsqlで行う
				{
					// Copies whatever the 年度_数値 parameter holds at this point, so it depends on
					// that parameter having been handled earlier.
					sqlpara.Value = cmd.Parameters[$"{"@"}{帳票No}_{"年度_数値"}"].Value;
				}
				else if (csvToCommandKey == $"{帳票No}_年度_数値")//0:項目が対象④は、年度を数値で扱う
				{
					string arrValue = String.Empty;
					DateTime dttmp = new DateTime(0);

					//和暦から西暦へ変換は、西暦で開始年で行う
					//この判定よう
					string wareki = hvlist[$"{帳票No}_年度"].Substring(0, 3);//和暦begin_西暦begin

					arrValue = $"{wareki}/{"01"}/{"01"}";

					// The parse result is ignored. On failure dttmp is DateTime.MinValue, so the
					// stored year is 1.
					DateTime.TryParse(arrValue, out dttmp);

					sqlpara.Value = int.Parse(dttmp.ToString("yyyy"));
				}
				else if (csvToCommandKey == $"{帳票No}_{SelfColumn}")
				{
					// Uses the current fld, just as Convert_FinalValue does.
					if (Survey_SelfColumn(fld.ToList()))
					{
						sqlpara.Value = "○";
					}
				}
			}
		}
	}
}
