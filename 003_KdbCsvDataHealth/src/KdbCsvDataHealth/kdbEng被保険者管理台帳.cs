/*
 * Imports insured-person register CSV exports from a chosen folder into one SQL Server table per
 * insurer number. doInit must run first: it copies the active group and insurer from
 * mmActivePlugin and builds the table names, the log and error paths and the encoding. doExec then
 * picks the CSV files whose names match the prefix and handles each in turn. For each file,
 * doTFAnalysis reads the 共通部 header row into the shared 共通部 dictionary, the insurer number is
 * checked against the active one, and doTFRegister clears or rebuilds the table and inserts each
 * 明細部 row after converting it with Change_Src項目値. All database work for one doExec call runs
 * inside a single transaction.
 */
using Microsoft.VisualBasic.FileIO;
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Windows.Forms;

namespace KdbCsvDataHealth
{
    internal class kdbEng被保険者管理台帳
    {
        /// <summary>
        /// Template with {table} (bracketed full name) and {table_only} (bare name, used in the
        /// constraint name). The insert in doTFRegister maps CSV fields to columns by position, so
        /// the column order here matters. 被保険者証記号 is deliberately outside the primary key;
        /// doSQLTableDrop uses that to tell whether an existing table still has an older key
        /// layout.
        /// </summary>
        private string CreateTable = @"
        CREATE TABLE {table}(
	        [年度] [int] NOT NULL,
	        [地区名] [nvarchar](60) NULL,

	        [番号] [bigint] NULL,
        --NOT NULL
	        [被保険者証記号] [nvarchar](40) NOT NULL,
	        [被保険者証番号] [nvarchar](40) NOT NULL,
	        [介護保険被保険者番号] [nvarchar](10) NULL,
	        [氏名] [nvarchar](80) NULL,
        --NOT NULL
	        [氏名カナ] [nvarchar](80) NOT NULL,
	        [性別] [nvarchar](2) NOT NULL,
	        [年齢] [int] NULL,
	        [生年月日] [datetime] NOT NULL,
	        [住所] [nvarchar](100) NULL,

	        [当該年（健診）] [nvarchar](10) NULL,
	        [１年前（健診）] [nvarchar](10) NULL,
	        [２年前（健診）] [nvarchar](10) NULL,
	        [３年前（健診）] [nvarchar](10) NULL,
	        [４年前（健診）] [nvarchar](10) NULL,
	        [当該年（医療受診）] [nvarchar](12) NULL,
	        [１年前（医療受診）] [nvarchar](12) NULL,
	        [２年前（医療受診）] [nvarchar](12) NULL,
	        [３年前（医療受診）] [nvarchar](12) NULL,
	        [４年前（医療受診）] [nvarchar](12) NULL,
	        [当該年（介護認定）] [nvarchar](10) NULL,
	        [１年前（介護認定）] [nvarchar](10) NULL,
	        [２年前（介護認定）] [nvarchar](10) NULL,
	        [３年前（介護認定）] [nvarchar](10) NULL,
	        [４年前（介護認定）] [nvarchar](10) NULL,

	        [国保取得年月日] [datetime] NULL,
	        [国保喪失年月日] [datetime] NULL,
	        [後期取得年月日] [datetime] NULL,
	        [後期喪失年月日] [datetime] NULL,
	        [介護資格取得年月日] [datetime] NULL,
	        [介護資格喪失年月日] [datetime] NULL,

	        [当該年（歯科受診）] [nvarchar](12) NULL,
	        [１年前（歯科受診）] [nvarchar](12) NULL,
	        [２年前（歯科受診）] [nvarchar](12) NULL,
	        [３年前（歯科受診）] [nvarchar](12) NULL,
	        [４年前（歯科受診）] [nvarchar](12) NULL
         CONSTRAINT [PK_Clus_{table_only}] PRIMARY KEY CLUSTERED
        (
	        [年度] ASC,
	        [被保険者証番号] ASC,
	        [生年月日] ASC,
	        [性別] ASC,
	        [氏名カナ] ASC
        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
        ) ON [PRIMARY]
        ";
        /// <summary>
        /// {作成年月} is pasted unquoted as the integer year. {地区名} is replaced by the whole
        /// comparison, either "is null" or "= 'name'", because SQL equality never matches NULL.
        /// </summary>
        private string DeleteTable = @"
        delete from {table}
        where
	        [年度] = {作成年月}
        and
	        [地区名] {地区名}
        ";
        /// <summary>
        /// Removes every row whose year differs from the file's year, so the table only ever holds
        /// one 年度.
        /// </summary>
        private string DeleteTable_DifferentYear = @"
        delete from {table}
        where
	        [年度] <> {作成年月}
        ";
        private string DropTable = @"
        DROP TABLE {table}
        ";
        /// <summary>
        /// Lists the primary key columns of the table named by {table_only}, which must be the bare
        /// name without brackets or schema. Column index 3 of the result is col_name, which
        /// doSQLTableDrop reads.
        /// </summary>
        private string 主キーの一覧を取得するクエリ_Only = @"
        SELECT
	        tbls.name AS table_name,
	        key_const.name AS constraint_name,
	        idx_cols.key_ordinal AS key_ordinal,
	        cols.name AS col_name
        FROM
	        sys.tables AS tbls
        INNER JOIN
	        sys.key_constraints AS key_const
        ON
	        tbls.object_id = key_const.parent_object_id
        AND
	        key_const.type = 'PK'
        AND
	        tbls.name = '{table_only}'
        INNER JOIN
	        sys.index_columns AS idx_cols
        ON
	        key_const.parent_object_id = idx_cols.object_id
        AND
	        key_const.unique_index_id  = idx_cols.index_id
        INNER JOIN
	        sys.columns AS cols
        ON
	        idx_cols.object_id = cols.object_id
        AND
	        idx_cols.column_id = cols.column_id
        ";

        /// <summary>
        /// Must be assigned before doInit, which reads the active group, year and insurer from it.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;
        private mm団体 mmActive団体 = null;
        private DateTime mm健診年度 = new DateTime();
        internal string kdbActive保険者番号 = string.Empty;
        internal string kdbActive保険者名 = string.Empty;
        internal Dictionary<string, string> kdbTableList = new Dictionary<string, string>();
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        internal string PrefixTableName = string.Empty;
        internal List<string> SQLWhereList = new List<string>();
        internal string Prefix = string.Empty;
        internal string TargetDataBase = string.Empty;
        internal string TargetSchema = string.Empty;
        internal string TargetTablePrefix = string.Empty;
        internal SqlConnection Singleton_SqlConn = null;
        internal List<string> MsgProcList = new List<string>();
        internal List<string> MsgSpeErrList = new List<string>();
        /// <summary>
        /// Must hold a FormDataHelth under "doMessage" and a ProgressBar under "pbTFParser"; both
        /// are cast on lookup, so a missing key or a wrong type throws.
        /// </summary>
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();
        internal string 台帳_kdb = string.Empty;
        internal string 台帳_mm = string.Empty;
        internal string TargetDirectory = string.Empty;
        private List<string> TargetFileList = new List<string>();
        /// <summary>
        /// Filled by doTFAnalysis with the keys 保険者番号, 保険者名, 地区名 and 作成年月, then read by doExec,
        /// doSQLTableDrop and doTFRegister for the same file. It is cleared and refilled for every
        /// file.
        /// </summary>
        private Dictionary<string, string> 共通部 = new Dictionary<string, string>();
        private FormDataHelth FormDH = null;
        internal string LogDirectory = string.Empty;
        internal string LogFile_Full = string.Empty;
        internal string ExDirectory = string.Empty;
        internal string ExFile_Full = string.Empty;
        private Encoding TargetEncoding = null;
        private bool Finish_doInit = false;

        internal kdbEng被保険者管理台帳()
        {
        }
        /// <summary>
        /// Copies the plugin state, then derives the names and paths that doExec and doTFRegister
        /// use. FormDH is taken from OuterObjectList here, so that list must already be filled.
        /// </summary>
        internal void doInit()
        {
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            Prefix = "被保険者管理台帳";
            台帳_kdb = "被保険者管理台帳";
            台帳_mm = "健診対象者台帳";
            FormDH = (FormDataHelth)OuterObjectList["doMessage"];

            string wk = string.Empty;
            // For insurer number 01234567 this gives [multimarker].[dbo].[kdb_01234567_被保険者管理台帳].
            mmTableList[台帳_kdb] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]", new object[]{ "multimarker", "dbo",
                                                                                            "kdb", this.kdbActive保険者番号, 台帳_kdb});

            // The same name without brackets, for example kdb_01234567_被保険者管理台帳, which the
            // templates use for {table_only}.
            wk = string.Format("[{0}_{1}_{2}]", "kdb", this.kdbActive保険者番号, 台帳_kdb).Replace("[", string.Empty).Replace("]", string.Empty);
            this.PrefixTableName = wk;

            // Derived from the group's common view name by swapping the suffix and the mm40_
            // prefix for mm50_.
            wk = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診対象者台帳").Replace("mm40_", "mm50_");
            wk = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", wk);
            mmTableList[台帳_mm] = wk;

            // Logs and error CSVs go under the group's output folder, in a subfolder named after
            // the form's caption; the error files go one level deeper, in エラー.
            LogDirectory = string.Format("{0}\\{1}\\{2}\\", mmActive団体.出力先フォルダ, "KDB分析ソフト", this.FormDH.Text);
            LogFile_Full = string.Format("{0}.log", "作業履歴");
            LogFile_Full = string.Format("{0}{1}", LogDirectory, LogFile_Full);

            ExDirectory = string.Format("{0}\\{1}\\{2}\\{3}\\", new object[] { mmActive団体.出力先フォルダ, "KDB分析ソフト", this.FormDH.Text, "エラー" });
            ExFile_Full = string.Empty;

            // Both the CSV readers and the error CSV writer use this encoding.
            TargetEncoding = Encoding.GetEncoding("Shift_JIS");
        }
        /// <summary>
        /// Looks for *.csv files in dir, imports them in one transaction, then records the insurer
        /// name. It ends early with a ContinueException when no file matches or when a file belongs
        /// to a different insurer.
        /// </summary>
        internal void doExec(string dir)
        {
            TargetDirectory = dir;

            MsgProcList.Clear();
            MsgSpeErrList.Clear();

            FormDataHelth wFormDH = (FormDataHelth)OuterObjectList["doMessage"];
            string Msg = string.Empty;

            // Only the top folder is searched. Regex.IsMatch looks for the prefix anywhere in the
            // name, so both 被保険者管理台帳_2023 and 2023_被保険者管理台帳 are picked.
            List<string> files = Directory.GetFiles(dir, "*.csv", System.IO.SearchOption.TopDirectoryOnly).ToList();
            TargetFileList.Clear();
            string FN = string.Empty;
            foreach (string file in files)
            {
                FN = Path.GetFileNameWithoutExtension(file);
                if (Regex.IsMatch(FN, Prefix))
                {
                    TargetFileList.Add(file);
                }
            }
            // Thrown before any connection is opened, so nothing in the database changes.
            if (TargetFileList.Count <= 0)
            {
                Msg = string.Format("【{0}】CSVファイルが見つかりませんでした。", Prefix);
                kdbsimple.ContinueException ce = new kdbsimple.ContinueException(Msg);
                ce.Screen = false;
                ce.Write = true;
                ce.MsgBoxIcon = MessageBoxIcon.Asterisk;
                throw ce;
            }


            // The connection is opened inside the scope so it enlists in the transaction. If the
            // loop throws before TC.Complete, every delete, drop and insert made for every file is
            // rolled back together.
            using (SqlConnection conn = mm40Database.zzzSqlConnection())
            {
                using (TransactionScope TC = new TransactionScope(TransactionScopeOption.RequiresNew,
                                                                  new TimeSpan(0, 0, 0)))
                {
                    conn.Open();

                    string FNWE = string.Empty;
                    foreach (string tf in TargetFileList)
                    {
                        FNWE = Path.GetFileName(tf);

                        Msg = string.Format("【{0}】ファイルの取り込みを開始します。", FNWE);
                        FormDH.doMessage(Msg, true);

                        // Fills 共通部 from this file; the checks below rely on it.
                        doTFAnalysis(tf);

                        /* 保険者番号がアクティブな団体と同一かチェック */
                        if (kdbActive保険者番号 != 共通部["保険者番号"])
                        {
                            Msg = string.Format("【{0}】CSVファイルの保険者番号を確認して下さい。", FNWE);
                            Msg += string.Format("マルチマーカーで選択されている団体の保険者番号:{0}と一致しません。", kdbActive保険者番号);
                            kdbsimple.ContinueException ce = new kdbsimple.ContinueException(Msg);
                            ce.Screen = true;
                            ce.Write = true;
                            ce.MsgBoxIcon = MessageBoxIcon.Hand;
                            throw ce;
                        }

                        Msg = string.Format("[{0}]解析が完了しました。", "共通部");
                        FormDH.doMessage(Msg, true);

                        /* 保険者名取得 */
                        if (共通部["保険者名"].Trim() != string.Empty)
                        {
                            kdbActive保険者名 = 共通部["保険者名"].Trim();
                        }

                        // Each file clears its own year and district before inserting. A later
                        // file with a different year therefore removes the rows that earlier files
                        // inserted in this same call.
                        doTFRegister(tf, conn);

                        Msg = string.Format("[{0}]解析が完了しました。", "明細部");
                        FormDH.doMessage(Msg, true);
                        Msg = string.Format("【{0}】CSVファイルの取り込みが完了しました。", FNWE);
                        FormDH.doMessage(Msg, true);
                    }

                    // Committing happens only after every file has been imported.
                    TC.Complete();
                }
            }

            // Runs after the commit, so the insurer list is updated only when all files were
            // imported.
            kdbsimple.kdb保険者一覧.Update保険者(kdbActive保険者番号, kdbActive保険者名, null);

            return;
        }
        /// <summary>
        /// Scans rows until the first one whose first field is 共通部, takes its fields 1–4, and stops
        /// on the next loop pass through the flag x. If no such row exists the dictionary stays
        /// empty, and the key lookup in doExec then throws.
        /// </summary>
        private void doTFAnalysis(string tf)
        {
            TextFieldParser tfp = new TextFieldParser(tf, TargetEncoding);

            tfp.TextFieldType = FieldType.Delimited;
            tfp.SetDelimiters(",");
            tfp.TrimWhiteSpace = false;

            共通部.Clear();
            bool x = false;

            while (tfp.EndOfData == false)
            {
                if (x)
                {
                    break;
                }

                string[] Row = tfp.ReadFields();
                if (Row[0] != "共通部")
                {
                    continue;
                }

                共通部["保険者番号"] = Row[1];
                // Short numbers are zero-padded to eight digits, for example 1234 becomes
                // 00001234. Convert.ToInt32 throws if the field is not numeric.
                if (共通部["保険者番号"].Length < 8)
                {
                    int wk = Convert.ToInt32(共通部["保険者番号"]);
                    共通部["保険者番号"] = string.Format("{0:D8}", wk);
                }
                共通部["保険者名"] = Row[2];
                共通部["地区名"] = Row[3];
                共通部["作成年月"] = Row[4];

                string s = string.Empty;
                DateTime d = new DateTime(0);
                // Takes the first three characters of 作成年月 and appends /01/01. When
                // DateTime.TryParse accepts the result, only the four-digit year is kept;
                // otherwise the constructed string itself is stored and later pasted into the
                // delete SQL.
                s = 共通部["作成年月"].Substring(0, 3) + "/01/01";
                if (DateTime.TryParse(s, out d))
                {
                    s = d.ToString("yyyy");
                }
                共通部["作成年月"] = s;

                x = true;
            }

            tfp.Close();
        }
        /// <summary>
        /// Prepares the table for a new import. If 被保険者証記号 is among the current primary key
        /// columns, the table is dropped and recreated from CreateTable. Otherwise rows of other
        /// years are deleted, followed by rows of this year and district. Both delete paths use
        /// 共通部, so doTFAnalysis must have run first.
        /// </summary>
        private void doSQLTableDrop(SqlConnection conn)
        {
            string sql = string.Empty;
            DataTable sData = null;

            sql = 主キーの一覧を取得するクエリ_Only;
            sql = sql.Replace("{table_only}", this.PrefixTableName);
            sData = kdbsimple.kdb保険者一覧.doSqlQuery(sql, conn);

            bool 被保険者証記号 = false;
            // sw[3] is col_name. The inner loop repeats the same test once per result column, so
            // the outcome equals a single check per row.
            foreach (DataRow sw in sData.Rows)
            {
                foreach (DataColumn dc in sData.Columns)
                {
                    if (sw[3].ToString() == "被保険者証記号")
                    {
                        被保険者証記号 = true;
                    }
                }
            }

            if (被保険者証記号)
            {
                sql = DropTable;
                sql = sql.Replace("{table}", mmTableList[台帳_kdb]);
                kdbsimple.kdb保険者一覧.doSqlExec(sql, conn);

                sql = CreateTable;
                sql = sql.Replace("{table}", mmTableList[台帳_kdb]);
                sql = sql.Replace("{table_only}", this.PrefixTableName);
                kdbsimple.kdb保険者一覧.doSqlExec(sql, conn);
            }
            else
            {
                // Runs before the district delete, so after both statements only rows of the same
                // year but other districts remain.
                sql = DeleteTable_DifferentYear;
                sql = sql.Replace("{table}", mmTableList[台帳_kdb]);
                sql = sql.Replace("{作成年月}", 共通部["作成年月"]);
                kdbsimple.kdb保険者一覧.doSqlExec(sql, conn);

                sql = DeleteTable;
                sql = sql.Replace("{table}", mmTableList[台帳_kdb]);
                sql = sql.Replace("{作成年月}", 共通部["作成年月"]);
                if (共通部["地区名"].Trim() == string.Empty)
                {
                    sql = sql.Replace("{地区名}", "is null");
                }
                else
                {
                    // Single quotes are doubled so the name stays a literal, for example A'B
                    // becomes 'A''B'.
                    sql = sql.Replace("{地区名}", string.Format("{0} '{1}'", "=", 共通部["地区名"].Replace("'", "''")));
                }
                kdbsimple.kdb保険者一覧.doSqlExec(sql, conn);
            }
            
            return;
        }
        /// <summary>
        /// Imports the 明細部 rows of one file into the register table with one reusable parameterised
        /// insert. Rejected rows are collected and written to an error CSV. Rows that hit a
        /// duplicate key are skipped and not reported.
        /// </summary>
        private void doTFRegister(string tf, SqlConnection conn)
        {
            string Table1 = mmTableList[台帳_kdb];
            string sql = string.Empty;
            DataTable wt = null;

            SqlCommand insert_cmd = new SqlCommand();
            insert_cmd.CommandTimeout = 0;
            insert_cmd.Connection = conn;

            string wID = string.Empty;
            string wName = string.Empty;
            string wCount = string.Empty;
            FormDataHelth wFormDH = (FormDataHelth)OuterObjectList["doMessage"];

            // Must come before the schema read below, because a drop and recreate can change the
            // table's columns.
            doSQLTableDrop(conn);

            // Reads one row only to learn the column names, order and .NET types; the row data is
            // not used.
            sql = string.Format("select top 1 * from {0}", Table1);
            wt = new DataTable();
            SqlDataAdapter adp = new SqlDataAdapter(sql, conn);
            adp.Fill(wt);

            var cols = new List<DataColumn>();
            foreach (DataColumn dc in wt.Columns) { cols.Add(dc); }
            // With columns 年度, 地区名, … this yields "[年度],[地区名],…" and "@p0,@p1,…". Parameter names
            // follow column ordinals, so parameter n belongs to column n.
            var sqlCols = string.Join(",", cols.Select(co => string.Format("[{0}]", co.ColumnName)).ToArray());
            var sqlParams = string.Join(",", cols.Select(co => string.Format("@p{0}", co.Ordinal)).ToArray());
            sql = "insert into {table} ({sqlCols}) values({sqlParams});";
            sql = sql.Replace("{table}", Table1);
            sql = sql.Replace("{sqlCols}", sqlCols);
            sql = sql.Replace("{sqlParams}", sqlParams);
            insert_cmd.CommandText = sql;

            foreach (DataColumn dc in cols)
            {
                // Types not listed, strings included, stay NVarChar.
                SqlDbType sdt = SqlDbType.NVarChar;
                if (dc.DataType == typeof(Int32))
                {
                    sdt = SqlDbType.Int;
                }
                else if (dc.DataType == typeof(Int64))
                {
                    sdt = SqlDbType.BigInt;
                }
                else if (dc.DataType == typeof(Decimal))
                {
                    sdt = SqlDbType.Decimal;
                }
                else if (dc.DataType == typeof(DateTime))
                {
                    sdt = SqlDbType.DateTime;
                }
                else if (dc.DataType == typeof(bool))
                {
                    sdt = SqlDbType.Bit;
                }
                insert_cmd.Parameters.Add(string.Format("@p{0}", dc.Ordinal), sdt);

                // Remembers the parameter names of the two NOT NULL text columns so that empty
                // values can be sent as "" instead of NULL.
                if (dc.ColumnName == "被保険者証記号")
                {
                    wID = string.Format("@p{0}", dc.Ordinal);
                }
                if (dc.ColumnName == "氏名カナ")
                {
                    wName = string.Format("@p{0}", dc.Ordinal);
                }
            }

            using (TextFieldParser tfs = new TextFieldParser(tf, TargetEncoding))
            {
                tfs.TextFieldType = FieldType.Delimited;
                tfs.SetDelimiters(",");
                tfs.TrimWhiteSpace = false;

                ProgressBar pbtf = (ProgressBar)OuterObjectList["pbTFParser"];
                pbtf.Minimum = 0;
                // The maximum is the physical line count of the file. Every record path below adds
                // exactly one to Value, whether the record is skipped, fails or is inserted.
                pbtf.Maximum = File.ReadAllLines(tf).Length;
                pbtf.Value = pbtf.Minimum;

                /***** DB登録...ループ前編 S *****/
                int insert_count = 0;
                int err_count_db = 0;
                List<string> err_list_db = new List<string>();
                int err_count_db2 = 0;
                List<string> err_list_db2 = new List<string>();
                int err_count2 = 0;
                string header_now = string.Empty;
                /*** エラーチェック用 ***/
                List<string> AttrList = new List<string>();
                AttrList.Add("性別");
                AttrList.Add("生年月日");
                AttrList.Add("国保取得年月日");
                AttrList.Add("国保喪失年月日");
                AttrList.Add("後期取得年月日");
                AttrList.Add("後期喪失年月日");
                AttrList.Add("介護資格取得年月日");
                AttrList.Add("介護資格喪失年月日");
                /*** エラーチェック用 ***/
                List<string> wsr = null;
                string[] InputQ = null;
                /***** DB登録...ループ前編 E *****/
                while (tfs.EndOfData == false)
                {
                    try
                    {
                        InputQ = tfs.ReadFields();
                    }
                    catch (MalformedLineException df)
                    {
                        // A line the parser cannot split is recorded with its line number and raw
                        // text, and the loop moves on.
                        MsgProcList.Add(string.Format("[{0}]{1}", "ErrorLineNumber", tfs.ErrorLineNumber));
                        wCount = kdbEng_000_Base.BuilderExceptionMessage(df).Replace(Environment.NewLine, string.Empty);
                        wCount += string.Format("[{0}]{1}", "ErrorLineNumber", tfs.ErrorLineNumber);
                        //エラーファイルに書き込む
                        err_list_db.Add(string.Format("{0},{1}", wCount, tfs.ErrorLine));
                        //エラー件数を増やす
                        err_count_db++;
                        err_count_db2++;
                        err_list_db2.Add(tfs.ErrorLine);
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }

                    // Rows starting with レコード種別 are headers and are never inserted. The one whose
                    // second field is 番号 is kept as the header line for the error CSV.
                    if (InputQ[0] == "レコード種別")
                    {
                        if (InputQ[1] == "番号")
                        {
                            header_now = string.Join(",", InputQ);
                            
                        }
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }
                    // Only 明細部 rows are detail data; 共通部 and any other row types are skipped here.
                    if (InputQ[0] != "明細部")
                    {
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }
                    // With CreateTable's column order, InputQ[n] lands in column n+1, so fields 26
                    // and 27 are 国保取得年月日 and 国保喪失年月日. Rows without an acquisition date or with a
                    // loss date are skipped without going to the error CSV.
                    if (InputQ[26].Trim() == string.Empty)
                    {
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }
                    if (InputQ[27].Trim() !=  string.Empty)
                    {
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }

                    // Missing 被保険者証番号 (field 3), 性別 (field 7) and 生年月日 (field 9) are all key
                    // columns, so these rows go to the error CSV instead of being inserted.
                    if (InputQ[3].Trim() == string.Empty)
                    {
                        wCount = string.Format("[{0}]設定されていません。", "被保険者証番号");
                        err_list_db.Add(string.Format("{0},{1}", wCount, string.Join(",", InputQ)));
                        //エラー件数を増やす
                        err_count_db++;
                        //エラーファイルに書き込む
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }
                    if (InputQ[7].Trim() == string.Empty)
                    {
                        wCount = string.Format("[{0}]設定されていません。", "性別");
                        err_list_db.Add(string.Format("{0},{1}", wCount, string.Join(",", InputQ)));
                        //エラー件数を増やす
                        err_count_db++;
                        //エラーファイルに書き込む
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }
                    if (InputQ[9].Trim() == string.Empty)
                    {
                        wCount = string.Format("[{0}]設定されていません。", "生年月日");
                        err_list_db.Add(string.Format("{0},{1}", wCount, string.Join(",", InputQ)));
                        //エラー件数を増やす
                        err_count_db++;
                        //エラーファイルに書き込む
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }

                    wsr = null;
                    // Every field equal to 明細部 is dropped, not only the first. The year and
                    // district are then put in front, so the list runs 年度, 地区名, 番号, … in the same
                    // order as the table columns.
                    wsr = InputQ.Where(n => n != "明細部").ToList();
                    wsr.Insert(0, 共通部["地区名"]);
                    wsr.Insert(0, 共通部["作成年月"]);

                    // Each value is converted according to the column at the same position.
                    // Columns outside AttrList only get trimmed.
                    for (int ki = 0; ki < wsr.Count; ki++)
                    {
                        wsr[ki] = Change_Src項目値(AttrList, cols[ki].ColumnName, wsr[ki]);
                    }
                    //参照の解放
                    foreach (SqlParameter sc in insert_cmd.Parameters)
                    {
                        sc.Value = DBNull.Value;
                    }
                    //sql文使用
                    for (int seq = 0; seq < cols.Count; seq++)
                    {
                        insert_cmd.Parameters[seq].Value = (seq < wsr.Count && wsr[seq] != "") ? (object)wsr[seq] : (object)DBNull.Value;
                    }
                    // These two columns are NOT NULL, so a NULL here becomes an empty string and
                    // the row still inserts.
                    if (insert_cmd.Parameters[wID].Value == DBNull.Value) { insert_cmd.Parameters[wID].Value = string.Empty; }
                    if (insert_cmd.Parameters[wName].Value == DBNull.Value) { insert_cmd.Parameters[wName].Value = string.Empty; }
                    try
                    {
                        insert_cmd.ExecuteNonQuery();

                        err_count2++;
                        insert_count++;
                        pbtf.Value++;
                    }
                    catch (SqlException sqle)
                    {
                        // 2627 is SQL Server's primary-key violation. Such rows are skipped
                        // silently, without an error CSV entry, so the first row with a given key
                        // wins.
                        if (sqle.Number == 2627)
                        { //キーワードが重複しているとき
                            Application.DoEvents();
                            pbtf.Value++;
                            continue;
                        }
                        else
                        {
                            // Any other SQL error, such as a NULL in a NOT NULL date column after
                            // a failed conversion, is written to the error CSV with its class,
                            // number and line.
                            wCount = kdbEng_000_Base.BuilderExceptionMessage(sqle).Replace(Environment.NewLine, string.Empty);
                            wCount += string.Format("[{0}]{1}", "Class", sqle.Class);
                            wCount += string.Format("[{0}]{1}", "Number", sqle.Number);
                            wCount += string.Format("[{0}]{1}", "LineNumber", sqle.LineNumber);
                            err_list_db.Add(string.Format("{0},{1}", wCount, string.Join(",", InputQ)));
                            MsgProcList.Add(string.Format("[{0}]{1}", "Class", sqle.Class));
                            MsgProcList.Add(string.Format("[{0}]{1}", "Number", sqle.Number));
                            MsgProcList.Add(string.Format("[{0}]{1}", "LineNumber", sqle.LineNumber));
                            //エラー件数を増やす
                            err_count_db++;
                            //エラーファイルに書き込む
                            err_count_db2++;
                            err_list_db2.Add(string.Join(",", InputQ));
                            //取込総件数を増やす
                            pbtf.Value++;
                            continue;
                        }
                    }
                    catch (Exception e1)
                    {
                        // Catches any other exception from the insert, such as a value that cannot
                        // be converted to its parameter type.
                        wCount = kdbEng_000_Base.BuilderExceptionMessage(e1).Replace(Environment.NewLine, string.Empty);
                        err_list_db.Add(string.Format("{0},{1}", wCount, string.Join(",", InputQ)));
                        //エラー件数を増やす
                        err_count_db++;
                        //エラーファイルに書き込む
                        err_count_db2++;
                        err_list_db2.Add(string.Join(",", InputQ));
                        //取込総件数を増やす
                        pbtf.Value++;
                        continue;
                    }

                    Application.DoEvents();
                }

                /***** DB登録...ループ後編 S *****/
                /* エラー時にファイル書き出し */
                if (err_list_db.Count > 0)
                {
                    ExFile_Full = string.Format("{0}{1}{2}{3}", ExDirectory,
                                                                Path.GetFileNameWithoutExtension(tf),
                                                                "_エラーCSV",
                                                                Path.GetExtension(tf));
                    if (Directory.Exists(Path.GetDirectoryName(ExFile_Full)) == false)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(ExFile_Full));
                    }
                    if (File.Exists(ExFile_Full))
                    {
                        File.Delete(ExFile_Full);
                    }

                    // The header is the saved 番号 header line with an エラー column in front, so it
                    // lines up with the error rows below it.
                    err_list_db.Insert(0, string.Format("{0},{1}", "エラー", header_now));
                    List<string> wlt = new List<string>(); ;
                    foreach (string wse in err_list_db)
                    {
                        string[] wsp = wse.Split(',');
                        // Every entry is split on commas and padded to 29 fields so the indexes
                        // below always exist; padded fields come out empty. Because the message
                        // sits before the raw row, wsp[k+1] is InputQ[k]. The kept fields are the
                        // message, 番号, 記号, 被保険者証番号, 氏名カナ, 性別, 生年月日, 住所 and the two 国保 dates.
                        if (wsp.Length < 29) { Array.Resize(ref wsp, 29); }
                        wCount = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                                                wsp[0],
                                                wsp[2],
                                                wsp[3],
                                                wsp[4],
                                                wsp[7],
                                                wsp[8],
                                                wsp[10],
                                                wsp[11],
                                                wsp[27], wsp[28]);
                        wlt.Add(wCount);
                    }
                    File.WriteAllLines(ExFile_Full, wlt.ToArray(), TargetEncoding);
                }
                /***** DB登録...ループ後編 E *****/

                return;
            }
        }
        /// <summary>
        /// Trims 値 and, when 名称 is listed in the list argument, converts it to the form the
        /// database column expects. Empty input returns empty, which the caller sends as NULL. A
        /// listed date that cannot be converted also returns empty, never the original text.
        /// </summary>
        private string Change_Src項目値(List<string> list, string 名称, string 値)
        {
            string WO = string.Empty;
            string d = string.Empty;

            /**
             * 変換前項目の整形
             */
            WO = 値.Trim();
            if (WO == string.Empty) { return WO; }

            /***ここまで***/
            if (list == null) { return WO; }
            if (list.Any(i => i == 名称)) 
            {
                d = string.Empty;
                // Any value other than 男 or 女 becomes 9, so this column is never empty after
                // conversion.
                if (名称 == "性別") 
                {
                    if (WO == "男") 
                    { 
                        d = "1"; 
                    } 
                    else if (WO == "女") 
                    {
                        d = "2";
                    } 
                    else 
                    {
                        d = "9";
                    }
                }
                if (名称 == "生年月日") 
                {
                    DateTime tp = new DateTime(0);
                    // 1990.04.01 becomes 1990/04/01 and is written out as 1990/04/01. A value
                    // DateTime.TryParse rejects leaves d empty.
                    WO = WO.Replace(".", "/");
                    if (DateTime.TryParse(WO, out tp)) 
                    {
                        d = tp.ToString("yyyy/MM/dd");
                    }
                }

                if (名称 == "国保取得年月日" || 名称 == "国保喪失年月日")
                {
                    string cc = string.Empty;
                    DateTime wt = new DateTime(0);
                    // Expects seven digits: an era digit, then year, month and day. 4310401
                    // becomes H31/04/01. Digits 1–5 map to M, T, S, H and R, and any other digit
                    // is kept as is. When DateTime.TryParse accepts the result under the current
                    // culture it becomes yyyy/MM/dd; otherwise the era string itself is returned.
                    // 9999999 and any other length return empty.
                    if (WO.Length == 7 && WO !="9999999")
                    {
                        cc = WO.Substring(0, 1);
                        if (cc == "1")
                        {
                            cc = "M";
                        }
                        else if (cc == "2")
                        {
                            cc = "T";
                        }
                        else if (cc == "3")
                        {
                            cc = "S";
                        }
                        else if (cc == "4")
                        {
                            cc = "H";
                        }
                        else if (cc == "5")
                        {
                            cc = "R";
                        }
                        d += cc;
                        d = d + WO.Substring(1, 2) + "/";
                        d = d + WO.Substring(3, 2) + "/";
                        d += WO.Substring(5, 2);
                        if (DateTime.TryParse(d, out wt))
                        {
                            d = wt.ToString("yyyy/MM/dd");
                        }
                    }
                }
                if (名称 == "後期取得年月日" || 名称 == "後期喪失年月日")
                {
                    string cc = string.Empty;
                    DateTime wt = new DateTime(0);
                    // Same seven-digit era layout and fallbacks as the 国保 dates above.
                    if (WO.Length == 7 && WO != "9999999")
                    {
                        cc = WO.Substring(0, 1);
                        if (cc == "1")
                        {
                            cc = "M";
                        }
                        else if (cc == "2")
                        {
                            cc = "T";
                        }
                        else if (cc == "3")
                        {
                            cc = "S";
                        }
                        else if (cc == "4")
                        {
                            cc = "H";
                        }
                        else if (cc == "5")
                        {
                            cc = "R";
                        }
                        d += cc;
                        d = d + WO.Substring(1, 2) + "/";
                        d = d + WO.Substring(3, 2) + "/";
                        d += WO.Substring(5, 2);
                        if (DateTime.TryParse(d, out wt))
                        {
                            d = wt.ToString("yyyy/MM/dd");
                        }
                    }
                }
                if (名称 == "介護資格取得年月日" || 名称 == "介護資格喪失年月日")
                {
                    string cc = string.Empty;
                    DateTime wt = new DateTime(0);
                    // Expects an eight-digit Western date. 20230401 becomes 2023/04/01; any other
                    // length returns empty.
                    if (WO.Length == 8 && WO != "0")
                    {
                        d = d + WO.Substring(0, 4) + "/";
                        d = d + WO.Substring(4, 2) + "/";
                        d += WO.Substring(6, 2);
                        if (DateTime.TryParse(d, out wt))
                        {
                            d = wt.ToString("yyyy/MM/dd");
                        }
                    }
                }
                // For listed names, the converted value d is returned even when empty; only
                // unlisted names get the trimmed original back.
                return d;
            }
            return WO;
        }
    }
}
