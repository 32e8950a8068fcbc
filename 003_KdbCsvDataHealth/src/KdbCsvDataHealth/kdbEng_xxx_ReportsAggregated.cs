/*
 * Builds a per-insurer aggregation table that collects rows and columns from several report tables
 * into one place, then fills in a past-treatment-history column for each report. One of the two
 * doInit overloads must run first: it fills mmTableList with full and bare table names and creates
 * ThisObjs, whose SQL templates and per-report settings drive every later call. The table
 * lifecycle methods (doSQLTableCreate, doSQLTableDrop, doSQLTableDrop_OldGeneration) and
 * Index_AllRebuildReorganize substitute the aggregation table name into those templates. doExec
 * works report number by report number, giving each one its own transaction. It logs progress to
 * the log form and drives a shared progress bar.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Transactions;

namespace KdbCsvDataHealth
{
    /// <summary>
    /// Shared state flows in one direction: doInit sets names and settings, and the remaining
    /// methods only read them. Re-running doInit rebuilds the names and replaces ThisObjs.
    /// </summary>
    internal class kdbEng_xxx_ReportsAggregated
    {
        #region 表題

        #endregion
        #region  引継項目

        /// <summary>
        /// Must be assigned before the parameterless doInit, which copies status, group, year and
        /// insurer data from it and also hands it on to ThisObjs.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        internal int mmStatus = 0;
        //アクティブ団体
        private mm団体 mmActive団体 = null;
        //健診年度
        private DateTime mm健診年度 = default(DateTime);
        //保険者番号
        internal string kdbActive保険者番号 = string.Empty;
        //保険者名
        internal string kdbActive保険者名 = string.Empty;

        #endregion

        #region プロパティ

        //ファイル名接頭語
        internal string Prefix = string.Empty;
        //帳票No
        internal string 帳票No = string.Empty;
        //テーブルオブジェクト一時格納
        internal kdbEng_xxx_ReportsAggregatedObjects ThisObjs = null;
        //他所の重要オブジェクト置き場
        internal Dictionary<string, object> OuterObjectList = new Dictionary<string, object>();
        //ログフォーム
        private FormDataHelth FormDH = null;

        #endregion

        #region Base

        //SQLServer内部アクセス
        internal SqlConnection Singleton_SqlConn = null;
        //SQLServer内部テーブル一覧
        internal Dictionary<string, string> mmTableList = new Dictionary<string, string>();
        //接尾語
        private string GenerationTableSymbol = string.Empty;
        //テーブル名
        internal string PrefixTableName = string.Empty;
        //SQLServer内部テーブル追加履歴
        private DateTime CreatedDate = new DateTime(0);
        /// <summary>
        /// Set to the same instant as CreatedDate at the start of doExec.
        /// </summary>
        private DateTime ModifiedDate = new DateTime(0);
        //出力ファイル
        internal string TargetDirectory = string.Empty;
        internal string TargetFile_Full = string.Empty;
        //作業ログファイル
        internal string LogDirectory = string.Empty;
        internal string LogFile_Full = string.Empty;
        //エラー出力ファイル
        internal string ExDirectory = string.Empty;
        internal string ExFile_Full = string.Empty;
        //出力ファイルエンコード
        private Encoding TargetEncoding = null;
        //エラーフォーマットのデータ行
        internal List<string> ExList_DataLine = new List<string>();
        //読み取り失敗行
        internal List<string> ExList_NotThrow = new List<string>();

        #endregion

        private bool Finish_doInit = false;


        /// <summary>
        /// Does nothing itself; all setup happens in one of the doInit overloads.
        /// </summary>
        internal kdbEng_xxx_ReportsAggregated() { }


        #region 通常起動

        /// <summary>
        /// Lighter setup that takes the insurer number directly. It sets only table names and a
        /// fresh ThisObjs. It leaves FormDH, the output paths and the encoding unset, and it does
        /// not call ThisObjs.doInit.
        /// </summary>
        internal void doInit(string kdbActive保険者番号)
        {
            this.kdbActive保険者番号 = kdbActive保険者番号;

            Prefix = "ReportsAggregated";
            帳票No = "xxx";
            string sql = string.Empty;
            // Generation suffix appended to the table name. doSQLTableDrop_OldGeneration strips it
            // again to find the previous unsuffixed table.
            GenerationTableSymbol = "A";
            //詳細ワークテーブル名
            sql = string.Empty;
            // With insurer number 123456 this gives
            // [multimarker].[dbo].[kdb_123456_xxx_ReportsAggregated_A], the key used by every SQL
            // template below.
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]",
                "multimarker", "dbo", "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            // Same name without database, schema or brackets: kdb_123456_xxx_ReportsAggregated_A.
            // ExistTable checks and the primary-key name use this form.
            sql = string.Format("[{0}_{1}_{2}_{3}_{4}]",
                "kdb", this.kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol)
                .Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = sql;
            // The _Full entry is schema-qualified for use in SQL text; the _Only entry is the bare
            // name.
            mmTableList["被保険者管理台帳_疾病_v_View_Full"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]"
                , "multimarker", "dbo", "kdb", this.kdbActive保険者番号, "被保険者管理台帳_疾病_v");
            mmTableList["被保険者管理台帳_疾病_v_View_Only"] = string.Format("{0}_{1}_{2}"
                , "kdb", this.kdbActive保険者番号, "被保険者管理台帳_疾病_v");

            ThisObjs = new kdbEng_xxx_ReportsAggregatedObjects();
        }

        #endregion

        #region 引継起動

        /// <summary>
        /// テーブル名が固定の部分等を定義します。
        /// </summary>
        internal void doInit()
        {
            // Before this line runs, OuterObjectList must hold a FormDataHelth under "doMessage",
            // or the lookup at the cast below throws.
            mmStatus = mmActivePlugin.Status;
            mmActive団体 = mmActivePlugin.xActive団体;
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;

            Prefix = "ReportsAggregated";
            帳票No = "xxx";
            string sql = string.Empty;
            FormDH = (FormDataHelth)OuterObjectList["doMessage"];

            GenerationTableSymbol = "A";

            //集約テーブル名
            sql = string.Empty;
            // Identical naming to the other overload, so both produce the same aggregation table
            // name for the same insurer.
            mmTableList[Prefix] = string.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]",
                "multimarker", "dbo", "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol);
            sql = string.Format("[{0}_{1}_{2}_{3}_{4}]",
                "kdb", kdbActive保険者番号, 帳票No, Prefix, GenerationTableSymbol)
                .Replace("[", string.Empty).Replace("]", string.Empty);
            PrefixTableName = sql;
            mmTableList["被保険者管理台帳_Table_Full"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]"
                , "multimarker", "dbo", "kdb", kdbActive保険者番号, "被保険者管理台帳");
            mmTableList["被保険者管理台帳_Table_Only"] = string.Format("{0}_{1}_{2}"
                , "kdb", kdbActive保険者番号, "被保険者管理台帳");
            mmTableList["被保険者管理台帳_疾病_v_View_Full"] = string.Format("[{0}].[{1}].[{2}_{3}_{4}]"
                , "multimarker", "dbo", "kdb", kdbActive保険者番号, "被保険者管理台帳_疾病_v");
            mmTableList["被保険者管理台帳_疾病_v_View_Only"] = string.Format("{0}_{1}_{2}"
                , "kdb", kdbActive保険者番号, "被保険者管理台帳_疾病_v");
            // Derives the health-check data table name from the group's common view name by
            // replacing its "_共通_v" part with "_健診データ", then qualifies it with database and
            // schema.
            sql = mmActive団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
            sql = string.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sql);
            mmTableList["健診データ"] = sql;

            //出力フォルダ
            LogDirectory = string.Format("{0}\\{1}\\{2}\\",
                mmActive団体.出力先フォルダ, "KDB分析ソフト", FormDH.Text);
            LogFile_Full = string.Format("{0}.log", "作業履歴");
            LogFile_Full = string.Format("{0}{1}", LogDirectory, LogFile_Full);
            // Error output folder is an エラー subfolder of the log folder. ExFile_Full is left empty
            // here.
            ExDirectory = string.Format("{0}\\{1}\\{2}\\{3}\\",
                mmActive団体.出力先フォルダ,
                "KDB分析ソフト", FormDH.Text, "エラー");
            ExFile_Full = string.Empty;

            TargetEncoding = Encoding.GetEncoding("Shift_JIS");
            ThisObjs = new kdbEng_xxx_ReportsAggregatedObjects();
            // These values are set before ThisObjs.doInit is called, so they are already in place
            // when it runs.
            ThisObjs.mmActivePlugin = mmActivePlugin;
            ThisObjs.GenerationTableSymbol = GenerationTableSymbol;
            ThisObjs.PrefixTableName_Full = mmTableList[Prefix];
            ThisObjs.PrefixTableName_Only = PrefixTableName;
            ThisObjs.doInit();
        }

        #endregion

        #region 元請メソッド

        /// <summary>
        /// Runs two phases on one connection. First, for every report number, it inserts rows and
        /// copies columns into the aggregation table. Then, for every report number, it runs one
        /// past-treatment update. A failure in one report number rolls back only that number's work
        /// and is logged; the loop then carries on with the next one.
        /// </summary>
        internal void doExec()
        {
            string doMessage = string.Empty;

            // Opens its own connection rather than using Singleton_SqlConn, and keeps it open
            // across both phases.
            using (SqlConnection sqlConn = mm40Database.zzzSqlConnection())
            {
                sqlConn.Open();
                string key = string.Empty;
                Dictionary<string, object> ObjList = null;
                List<String> UpdateColumns = null;
                SqlCommand cmd = new SqlCommand();
                // A zero CommandTimeout lets each statement run without a time limit; the single
                // command object is reused for every statement.
                cmd.CommandTimeout = 0;
                cmd.Connection = sqlConn;
                string sqlcmd = string.Empty;
                string UpdateColumn = string.Empty;
                string temp_RA_Column = string.Empty;
                string temp_Rpt_Column = string.Empty;

                // Taken once, so every row inserted during this run is stamped with the same
                // creation time.
                CreatedDate = DateTime.Now;
                ModifiedDate = CreatedDate;

                bool RollbackTransactionFlag = false;

                //プログレスバー    
                ProgressBar pro = (ProgressBar)OuterObjectList["pbTFParser"];

                doMessage = string.Format("【{0}】集約を開始します。", "全集約データ");
                FormDH.doMessage(doMessage, true);

                //テーブル横に入力
                foreach (string rno in ThisObjs.RptNoList)
                {
                    // Each report's settings dictionary is keyed by name plus report number, for
                    // example UpdateColumns{rno}, Table_Full{rno}, Table_Only{rno} and
                    // UpdatePastOnceColumns{rno}.
                    ObjList = ThisObjs.RptxxxObjList[rno];
                    key = string.Format("{0}{1}", "UpdateColumns", rno);
                    UpdateColumns = (List<string>)(ObjList[key]);

                    pro.Minimum = 0;
                    // One step for the insert plus one per column update. For example, 3 columns
                    // give a maximum of 4.
                    pro.Maximum = UpdateColumns.Count + 1;
                    pro.Value = pro.Minimum;

                    RollbackTransactionFlag = false;

                    // RequiresNew gives each report number its own transaction. With
                    // System.Transactions, a zero timeout means the scope itself sets no time
                    // limit.
                    using (TransactionScope txscope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                    {
                        try
                        {
                            // The connection was opened outside this scope, so it is not enlisted
                            // automatically and must be enlisted explicitly in each new scope.
                            sqlConn.EnlistTransaction(Transaction.Current);
                            //行の追加
                            key = string.Format("{0}{1}", "Table_Full", rno);
                            // Fills the insert template with the aggregation table, the report
                            // number, the report's full table name, and the creation time as a
                            // quoted literal such as '2000-01-31 13:05:09.123'.
                            sqlcmd = ThisObjs.Insert;
                            sqlcmd = sqlcmd
                                .Replace("{table_RA}", mmTableList[Prefix])
                                .Replace("{rno}", rno)
                                .Replace("{table_Rpt}", (string)ObjList[key])
                                .Replace("{createddate}", string.Format("'{0}'", CreatedDate.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                            cmd.CommandText = sqlcmd;
                            cmd.ExecuteNonQuery();
                            pro.Value = pro.Value + 1;
                            // Lets the form repaint the bar and log between statements, since the
                            // work runs on the calling thread.
                            System.Windows.Forms.Application.DoEvents();

                            foreach (string item in UpdateColumns)
                            {
                                temp_RA_Column = item;
                                temp_Rpt_Column = item;
                                // An entry such as "X$Y" copies report column X into aggregation
                                // column Y. An entry without "$" uses the same column name on both
                                // sides.
                                if (item.Contains("$"))
                                {
                                    temp_RA_Column = item.Split('$')[1];
                                    temp_Rpt_Column = item.Split('$')[0];
                                }

                                key = string.Format("{0}{1}", "Table_Full", rno);
                                // Any entry containing Multimarker_健診データ番号 is handled with a
                                // separate update template; every other entry uses the general
                                // one.
                                if (item.Contains("Multimarker_健診データ番号"))
                                {
                                    UpdateColumn = ThisObjs.UpdateColumns_Multimarker_健診データ番号;
                                }
                                else
                                {
                                    UpdateColumn = ThisObjs.UpdateColumns;
                                }
                                UpdateColumn = UpdateColumn
                                    .Replace("{table_RA}", mmTableList[Prefix])
                                    .Replace("{rno}", rno)
                                    .Replace("{column_RA}", temp_RA_Column)
                                    .Replace("{column_Rpt}", temp_Rpt_Column)
                                    .Replace("{table_Rpt}", (string)ObjList[key]);
                                cmd.CommandText = UpdateColumn;
                                cmd.ExecuteNonQuery();

                                pro.Value = pro.Value + 1;
                                System.Windows.Forms.Application.DoEvents();
                            }
                            // Commits only if the insert and every column update succeeded.
                            // Leaving the scope without Complete after an exception rolls back
                            // this report number's insert and updates together.
                            txscope.Complete();
                        }
                        catch (TransactionAbortedException TrEx)
                        {
                            // Exception text is flattened to one line before logging. The flag set
                            // here chooses the failure message below.
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(TrEx).Replace(Environment.NewLine, string.Empty);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                        catch (SqlException SQLEx)
                        {
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(SQLEx).Replace(Environment.NewLine, string.Empty);
                            // For SQL errors, the severity class, error number and line number
                            // within the batch are appended to the message.
                            doMessage = doMessage + string.Format("[{0}]{1}", "Class", SQLEx.Class);
                            doMessage = doMessage + string.Format("[{0}]{1}", "Number", SQLEx.Number);
                            doMessage = doMessage + string.Format("[{0}]{1}", "LineNumber", SQLEx.LineNumber);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                        catch (Exception Ex)
                        {
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(Ex).Replace(Environment.NewLine, string.Empty);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                    }

                    // Messages name the report by its bare table name taken from the settings.
                    key = string.Format("{0}{1}", "Table_Only", rno);
                    if (RollbackTransactionFlag == false)
                    {
                        doMessage = string.Format("【{0}】集約（レセプト・投薬・検査・指導）が完了しました。",
                            (string)ObjList[key]);
                    }
                    else
                    {
                        doMessage = string.Format("【{0}】集約（レセプト・投薬・検査・指導）に失敗しました。",
                            (string)ObjList[key]);
                    }
                    FormDH.doMessage(doMessage, true);
                    // The bar is forced to full even after a failure, so the next report number
                    // starts from an empty bar.
                    pro.Value = pro.Maximum;
                }


                //過去受療歴の入力
                pro.Minimum = 0;
                // In the second phase the bar advances one step per report number rather than per
                // column.
                pro.Maximum = ThisObjs.RptNoList.Count;
                pro.Value = pro.Minimum;

                foreach (string rno in ThisObjs.RptNoList)
                {
                    ObjList = ThisObjs.RptxxxObjList[rno];

                    RollbackTransactionFlag = false;

                    // Each past-treatment update runs in its own new transaction, separate from
                    // the first phase's work for the same report number.
                    using (TransactionScope txscope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                    {
                        try
                        {
                            sqlConn.EnlistTransaction(Transaction.Current);
                            key = string.Format("{0}{1}", "UpdatePastOnceColumns", rno);
                            // The entry must contain "$": the left part becomes {column_PO} and
                            // the right part {column_RA}. Without "$", indexing [1] throws, and
                            // the generic catch logs it as that report's failure.
                            temp_RA_Column = ((string)ObjList[key]).Split('$')[1];
                            temp_Rpt_Column = ((string)ObjList[key]).Split('$')[0];
                            UpdateColumn = ThisObjs.UpdatePastOnceColumns;

                            // Only the aggregation table and the two column names are substituted
                            // into this template; the report number and report table are not used.
                            UpdateColumn = UpdateColumn
                                .Replace("{table_RA}", mmTableList[Prefix])
                                .Replace("{column_RA}", temp_RA_Column)
                                .Replace("{column_PO}", temp_Rpt_Column);
                            cmd.CommandText = UpdateColumn;
                            cmd.ExecuteNonQuery();

                            txscope.Complete();
                        }
                        catch (TransactionAbortedException TrEx)
                        {
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(TrEx).Replace(Environment.NewLine, string.Empty);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                        catch (SqlException SQLEx)
                        {
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(SQLEx).Replace(Environment.NewLine, string.Empty);
                            doMessage = doMessage + string.Format("[{0}]{1}", "Class", SQLEx.Class);
                            doMessage = doMessage + string.Format("[{0}]{1}", "Number", SQLEx.Number);
                            doMessage = doMessage + string.Format("[{0}]{1}", "LineNumber", SQLEx.LineNumber);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                        catch (Exception Ex)
                        {
                            doMessage = kdbEng_000_Base.BuilderExceptionMessage(Ex).Replace(Environment.NewLine, string.Empty);
                            FormDH.doMessage(doMessage, true);
                            RollbackTransactionFlag = true;
                        }
                    }

                    //終了処理
                    key = string.Format("{0}{1}", "Table_Only", rno);
                    if (RollbackTransactionFlag == false)
                    {
                        doMessage = string.Format("【{0}】集約（過去受療歴）が完了しました。",
                            (string)ObjList[key]);
                    }
                    else
                    {
                        doMessage = string.Format("【{0}】集約（過去受療歴）に失敗しました。",
                            (string)ObjList[key]);
                    }
                    FormDH.doMessage(doMessage, true);
                    pro.Value = pro.Value + 1;
                    System.Windows.Forms.Application.DoEvents();
                }

                //終了処理
                doMessage = string.Format("【{0}】集約が完了しました。", "全集約データ");
                FormDH.doMessage(doMessage, true);
            }
        }

        /// <summary>
        /// 生成したテーブルのインデックスを再構築orReorganizeします。
        /// </summary>
        internal void Index_AllRebuildReorganize()
        {
            string doMessage = string.Empty;
            string sql = string.Empty;

            doMessage = string.Format("【{0}】インデックスの再構築を開始します。", "全集約データ");
            FormDH.doMessage(doMessage, true);

            sql = ThisObjs.Index_AllRebuild.Replace("{table}", mmTableList[Prefix]);
            mm40Database.doSqlExec(sql);
            sql = ThisObjs.Index_AllReorganize.Replace("{table}", mmTableList[Prefix]);
            mm40Database.doSqlExec(sql);

            doMessage = string.Format("【{0}】インデックスの再構築が完了しました。", "全集約データ");
            FormDH.doMessage(doMessage, true);
        }

        #endregion

        #region 共通処理

        /// <summary>
        /// Creates the table and its clustered primary key only if the bare name is not found. The
        /// key is named PK_Clus_kdb_ plus the bare name, for example
        /// PK_Clus_kdb_kdb_123456_xxx_ReportsAggregated_A.
        /// </summary>
        internal virtual void doSQLTableCreate()
        {
            string sql = string.Empty;

            if (mm40Database.ExistTable(PrefixTableName) == false)
            {
                sql = ThisObjs.CreateTable.Replace("{table}", mmTableList[Prefix]);
                mm40Database.doSqlExec(sql);
                sql = ThisObjs.PK_Clus_kdb
                    .Replace("{table}", mmTableList[Prefix])
                    .Replace("{pkname}", "PK_Clus_kdb_" + PrefixTableName);
                mm40Database.doSqlExec(sql);
            }
        }
        /// <summary>
        /// Empty virtual hook that does nothing here; a subclass may override it.
        /// </summary>
        internal virtual void doSQLTableCreate_Temp()
        {
        }
        /// <summary>
        /// Drops the current-generation table only if it exists, so calling it with no table
        /// present does nothing.
        /// </summary>
        internal virtual void doSQLTableDrop()
        {
            string sql = string.Empty;

            if (mm40Database.ExistTable(PrefixTableName) == true)
            {
                sql = ThisObjs.DropTable.Replace("{table}", mmTableList[Prefix]);
                mm40Database.doSqlExec(sql);
            }
        }
        /// <summary>
        /// Empty virtual hook that does nothing here; a subclass may override it.
        /// </summary>
        internal virtual void doSQLTableDrop_Temp()
        {
        }
        /// <summary>
        /// Looks for the same table name without the generation suffix and drops it if it exists.
        /// The current-generation table is left alone.
        /// </summary>
        internal virtual void doSQLTableDrop_OldGeneration()
        {
            string sql = string.Empty;

            string tempPrefixTableName = string.Empty;
            string tempSymbol = string.Empty;
            tempPrefixTableName = PrefixTableName;
            // Removing every "A" also strips the one in Aggregated, giving
            // kdb_123456_xxx_Reportsggregated_. Because that result ends in "_", the next step
            // instead removes only "_A" from the original name, giving
            // kdb_123456_xxx_ReportsAggregated.
            tempPrefixTableName = tempPrefixTableName.Replace(GenerationTableSymbol, tempSymbol);
            if (tempPrefixTableName.EndsWith("_") == true)
            {
                tempPrefixTableName = PrefixTableName.Replace("_" + GenerationTableSymbol, tempSymbol);
            }
            if (mm40Database.ExistTable(tempPrefixTableName) == true)
            {
                tempPrefixTableName = mmTableList[Prefix];
                // The "]" characters are removed so the trailing "_" becomes visible to EndsWith.
                // The fallback then yields [multimarker].[dbo].[kdb_123456_xxx_ReportsAggregated]
                // with brackets intact for the DROP statement.
                tempPrefixTableName = tempPrefixTableName.Replace(GenerationTableSymbol, tempSymbol).Replace("]", string.Empty);
                if (tempPrefixTableName.EndsWith("_") == true)
                {
                    tempPrefixTableName = mmTableList[Prefix].Replace("_" + GenerationTableSymbol, tempSymbol);
                }
                sql = ThisObjs.DropTable.Replace("{table}", tempPrefixTableName);
                mm40Database.doSqlExec(sql);
            }
        }

        #endregion

    }
}
