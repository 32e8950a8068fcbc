/*
 * Saves imported checkup rows from the view mm70_登録_横並び_登録用_v into the table named by TblKenshin,
 * then runs the judgement plugin. doRun first reads the column lists and picks the insert or
 * update path from DuplicateKbn. It then opens a transaction, fetches the view rows whose [新規重複]
 * equals that value, runs one prebuilt SQL batch per row, and commits; any exception rolls back.
 * The batch text is built once from getDeclare plus the insert fragments (with the yearly count
 * step) or the update fragment. doInsert and doUpdate then supply per-row values whose placeholder
 * numbering must match that text, so TblKenshin, DuplicateKbn and DuplicateDic must be set before
 * doRun.
 */
using mm50simple;
using mm50toolbox;
using mm70Plg判定;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    class clsDBSaveThread : clsAbstractThread
    {
        /// <summary>
        /// Compared with DuplicateKbn and also written into the view filter, so it must equal the
        /// text stored in the view's [新規重複] column; any other DuplicateKbn value takes the update
        /// path.
        /// </summary>
        public const string DUP_INSERT = "新規";
        public const string DUP_UPDATE = "重複";
        /// <summary>
        /// The #,0 format adds thousands separators, so for example 1234 of 5000 shows as "1,234 /
        /// 5,000".
        /// </summary>
        const string PROC_STATUS_MESSAGE = "{0:#,0} / {1:#,0} 件目処理中・・・";
        /// <summary>インサート文内置き換え対象（健診）</summary>
        const string REPLACE_KENSHIN_VALUE_NAME = "kenshin_ins_column_{0:D2}";
        /// <summary>更新文内置き換え対象（健診）</summary>
        const string REPLACE_KEY_KENSHIN_VALUE_NAME = "kenshin_key_column_{0:D2}";


        /// <summary>処理対象テーブル名</summary>
        public string TblKenshin = "";

        /// <summary>重複データの登録区分(重複or新規)</summary>
        public string DuplicateKbn = "";

        /// <summary>重複判定の為のキー情報</summary>
        public Dictionary<string, string> DuplicateDic = null;

        /// <summary>
        /// 処理対象データ種別
        /// </summary>
        private class DataType
        {
            /// <summary>健診</summary>
            public const int Kenshin = 0;
            /// <summary>問診</summary>
            public const int Monshin = 1;
        }

        /// <summary>
        /// Shared signature of doInsert and doUpdate, so the row loop in doRun doesn't need to
        /// branch on every row.
        /// </summary>
        private delegate void dataSaveDelegate(SqlCommand sql, DataRow row, string sysdate);


        /// <summary>
        /// Passed unchanged to the judgement plugin as its 団体 parameter.
        /// </summary>
        internal mm団体 mmActive団体 = null;
        internal Form 親Form = null;

        /// <summary>健診・問診テーブルの列情報</summary>
        private Dictionary<string, string>[] columnInfo =
            new Dictionary<string, string>[]
            {
                new Dictionary<string, string>(),
                new Dictionary<string, string>()
            };
        /// <summary>
        /// Runs the whole save. Progress events go through evt, and OnProcessEnd is reached whether
        /// the save succeeded or failed.
        /// </summary>
        public override void doRun()
        {
            var evt = new clsProgressEvent();

            try
            {
                //--------------------------
                // 初期処理
                //--------------------------
                doInit();
                // The save method and the command text below both branch on isInsert(), so
                // DuplicateKbn must not change during the run.
                dataSaveDelegate saveProc = getDelegateSaveProc();

                // 更新ｺﾐｯﾄの取消にそなえ、トランザクション開始
                clsDataBase.getInstance().BeginTran();
                //--------------------------
                // データ登録
                //--------------------------
                var targetData = getYokonarabiData(DuplicateKbn);

                evt.TotalCount = targetData.Rows.Count;

                OnProcessStart(evt);

                //健診共通データをテーブルに登録
                var cmd = (isInsert() ? createInsertCommand() : createUpdateCommand());
                // Taken once, so every row saved in this run gets the same timestamp.
                var sysdate = DateTime.Now.ToString();
                foreach (DataRow row in targetData.Rows)
                {
                    evt.Count++;

                    // Status is raised on rows 1, 11, 21 and so on, which limits event traffic on
                    // large imports.
                    if (evt.Count % 10 == 1)
                    {
                        evt.Message = string.Format(PROC_STATUS_MESSAGE, evt.Count, evt.TotalCount);
                        OnProcessStatus(evt);
                    }

                    // Throwing here sends control to the catch block, which rolls back every row
                    // saved so far.
                    if (CancelFlg) throw new Exception("中断しました");

                    saveProc(cmd, row, sysdate);
                }
                // Committed before judgement runs, so a judgement failure never undoes the saved
                // rows.
                clsDataBase.getInstance().Commit();

                //--------------------------
                // 完了メッセージ
                //--------------------------
                if (evt.Count > 0)
                {
                    evt.Message = "判定処理を行っています。しばらくお待ちください";
                    OnProcessStatus(evt);

                    //登録完了後、判定処理も行う
                    string strJudgementErrMsg = do判定処理();
                    // do判定処理 reports failure only as message text, which is passed back to the
                    // listener under the key 判定エラー instead of marking evt as an exception.
                    if (!string.IsNullOrEmpty(strJudgementErrMsg))
                    {
                        var prms = new Dictionary<string, object>();
                        prms.Add("判定エラー", strJudgementErrMsg);
                        evt.paramDic = prms;
                    }
                    evt.Message = string.Format("{0}（{1}秒かかりました）",
                                                        string.Format("{0}が完了しました", "登録処理"),
                                                        evt.TotalSeconds());
                }
                else
                {
                    evt.Message = "登録対象データがありません。";
                }
            }
            catch (Exception exp)
            {
                evt.Message = exp.Message;
                evt.IsException = true;

                // Undoes every row written since BeginTran.
                clsDataBase.getInstance().Rollback();
            }

            OnProcessEnd(evt);
        }

        #region 初期処理
        /// <summary>
        /// 初期処理<br />
        /// </summary>
        private void doInit()
        {
            // Keeps only the columns present in both the view and the target table, each with its
            // data type taken from the target table. Key order follows the view, and that order
            // sets every placeholder number used later. Only the Kenshin slot of columnInfo is
            // filled here, because data has one entry.
            var tmpdata = getColumnNameDic("mm70_登録_横並び_登録用_v");

            var data = new Dictionary<string, string>[]
            {
                getColumnNameDic(TblKenshin)
            };

            // Cleared first because Add throws on a duplicate key if doRun runs again on the same
            // instance.
            columnInfo[DataType.Kenshin].Clear();

            foreach (var tmpItem in tmpdata)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    if (!data[i].ContainsKey(tmpItem.Key)) continue;

                    columnInfo[i].Add(tmpItem.Key, data[i][tmpItem.Key]);
                }
            }
        }
        /// <summary>
        /// テーブルの列情報取得
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns>列名、型の辞書</returns>
        private Dictionary<string, string> getColumnNameDic(string tableName)
        {
            // Maps each column name to its DATA_TYPE text. Add throws if two names end up equal
            // after the bracket renaming below.
            var ret = new Dictionary<string, string>();

            var dt = clsDataAccess.getColumnInfo(tableName);

            string columnName = "";
            foreach (System.Data.DataRow row in dt.Rows)
            {
                //権限エラーが発生するので、「採血時間（食後）」を「採血時間(食後)」に置き換える。
                columnName = row["COLUMN_NAME"].ToString();
                if (columnName.Equals("採血時間（食後）"))
                {
                    columnName = "採血時間(食後)";
                }
                ret.Add(columnName, row["DATA_TYPE"].ToString());
            }

            return ret;
        }

        /// <summary>
        /// 新規登録か
        /// </summary>
        /// <returns>新規登録ならtrue、そうでなければfalse</returns>
        public bool isInsert()
        {
            // Throws if DuplicateKbn is null.
            return DuplicateKbn.Equals(clsDBSaveThread.DUP_INSERT);
        }

        /// <summary>
        /// 新規or更新のデリゲートメソッドを返す
        /// </summary>
        /// <returns></returns>
        private dataSaveDelegate getDelegateSaveProc()
        {
            dataSaveDelegate ret;
            if(isInsert())
            {
                ret = new dataSaveDelegate(doInsert);
            }
            else
            {
                ret = new dataSaveDelegate(doUpdate);
            }
            return ret;
        }

        /// <summary>
        /// 横並びVデータ取得
        /// </summary>
        /// <returns>横並びVレコード</returns>
        private DataTable getYokonarabiData(string dupKbn)
        {
            //SQL取得
            string targetSql = clsFunc.getSqlYokonarabiV_data(true);
            // The {where} placeholder is filled with a literal whose single quotes are doubled, so
            // a value containing a quote stays a single string literal.
            targetSql = targetSql.Replace("{table}", "mm70_登録_横並び_登録用_v");
            targetSql = targetSql.Replace("{where}", String.Format("[新規重複] = '{0}'", dupKbn.Replace("'", "''")));

            return clsDataBase.getInstance().doSqlQuery(targetSql);
        }
        #endregion

        /// <summary>
        /// For a new row the batch declares variables, inserts the row, and then sets its 年度 and
        /// 健診回数.
        /// </summary>
        private SqlCommand createInsertCommand()
        {
            string sql = "";
            sql += getDeclare();

            sql += getKenshinInsertSql();
            sql += getKenshinCountUpdSql();

            return clsDataBase.getInstance().createCommand(sql);
        }

        /// <summary>
        /// The update batch has no 年度 or 健診回数 step; it only rewrites the columns of an existing
        /// row.
        /// </summary>
        private SqlCommand createUpdateCommand()
        {
            string sql = "";
            sql += getDeclare();

            sql += getKenshinUpdateSql();

            return clsDataBase.getInstance().createCommand(sql);
        }

        /// <summary>
        /// Each column gets placeholder kenshin_ins_column_NN numbered in columnInfo order; for
        /// example, the third column becomes kenshin_ins_column_02. Each pair holds the column's
        /// SQL type name and the cell as text, and a DBNull cell becomes an empty string. Because
        /// getKenshinInsertSql enumerates the same unchanged dictionary, index NN points to the
        /// same column in both.
        /// </summary>
        private void doInsert(System.Data.SqlClient.SqlCommand sql, DataRow row, String sysdate)
        {
            // 置き換え対象項目名と置き換え値
            Dictionary<string, KeyValuePair<string, string>> paramDic = new Dictionary<string, KeyValuePair<string, string>>();

            List<string> columnName = new List<string>(columnInfo[DataType.Kenshin].Keys);
            int idx = 0;  //置き換え対象項目名のindex
            //可変項目
            idx = 0;
            foreach (var item in columnInfo[DataType.Kenshin])
            {
                paramDic.Add(string.Format(clsDBSaveThread.REPLACE_KENSHIN_VALUE_NAME, idx), new KeyValuePair<string, string>(item.Value, row[item.Key].ToString()));
                idx++;
            }

            // 共通項目
            paramDic.Add("sysdate", new KeyValuePair<string, string>("varchar", sysdate));

            // 文字を置き換える
            clsDataBase.getInstance().doExecuteQuery(sql, paramDic);
        }

        /// <summary>
        /// Fills kenshin_key_column_NN from the DuplicateDic columns, jisshiDate from 実施年月日, and
        /// kenshin_ins_column_NN for every column, matching the text from getKenshinUpdateSql.
        /// </summary>
        private void doUpdate(System.Data.SqlClient.SqlCommand sql, DataRow row, String sysdate)
        {
            // 置き換え対象項目名と置き換え値
            Dictionary<string, KeyValuePair<string, string>> paramDic = new Dictionary<string, KeyValuePair<string, string>>();

            List<string> columnName = new List<string>(columnInfo[DataType.Kenshin].Keys);
            int idx = 0;  //置き換え対象項目名のindex

            string colName = "";
            idx = 0;
            foreach (var item in DuplicateDic)
            {
                // DuplicateDic values carry brackets, such as [列], while columnInfo and the row
                // use bare names. Each key column must exist in both, or the lookups below throw.
                colName = item.Value.Replace("[", "").Replace("]", "");
                paramDic.Add(string.Format(clsDBSaveThread.REPLACE_KEY_KENSHIN_VALUE_NAME, idx), new KeyValuePair<string, string>(columnInfo[DataType.Kenshin][colName], row[colName].ToString()));
                idx++;
            }

            // Passed as the row's raw text, without the slash conversion applied to datetime
            // columns below.
            paramDic.Add("jisshiDate", new KeyValuePair<string, string>("datetime", row["実施年月日"].ToString()));

            //可変項目
            idx = 0;
            foreach (var item in columnInfo[DataType.Kenshin])
            {
                string repValue = "";
                if(item.Value.Equals("datetime"))
                {
                    if (!string.IsNullOrEmpty(row[item.Key].ToString()))
                    {
                        //取込実施年月日：マッチング・重複チェックのため、yyyy/mm/ddに変換
                        DateTime dummyDatetime;
                        // Text that already parses as a date is sent unchanged.
                        if (DateTime.TryParse(row[item.Key].ToString(), out dummyDatetime))
                        {
                            repValue = row[item.Key].ToString();
                        }
                        else
                        {
                            // Otherwise every run of eight digits gets slashes inserted, turning
                            // yyyyMMdd into yyyy/MM/dd; text without such a run passes through
                            // unchanged.
                            repValue = System.Text.RegularExpressions.Regex.Replace(row[item.Key].ToString(), "(\\d{4})(\\d{2})(\\d{2})", "$1/$2/$3");                            
                        }                        
                    }
                    else
                    {
                        repValue = row[item.Key].ToString();
                    }
                }
                else
                {
                    repValue = row[item.Key].ToString();
                }
                paramDic.Add(string.Format(clsDBSaveThread.REPLACE_KENSHIN_VALUE_NAME, idx), new KeyValuePair<string, string>(item.Value, repValue));
                
                idx++;
            }

            // 共通項目
            paramDic.Add("sysdate", new KeyValuePair<string, string>("varchar", sysdate));

            // 文字を置き換える
            clsDataBase.getInstance().doExecuteQuery(sql, paramDic);
        }


        private string getDeclare()
        {
            string decl = "";

            if (isInsert())
            {
                decl = @"
                    DECLARE @MyTableVar table(
                        New健診データ番号 int
                    );
                    DECLARE @健診データ番号 int;
                    DECLARE @作成日時 datetime;
                    DECLARE @健診回数 int;
                    DECLARE @Upd健診データ番号 int;

                    SET @作成日時 = @sysdate;
                    SET @Upd健診データ番号 = NULL;
                ";
            }
            else
            {
                decl = @"
                    DECLARE @MyTableVar table(
                        健診データ番号 int
                    );
                    DECLARE @Upd健診データ番号 int;
                    DECLARE @健診データ番号 int;
                    DECLARE @更新日時 datetime;
                    DECLARE @作成日時 datetime;

                    SET @更新日時 = @sysdate;
                    SET @作成日時 = @更新日時;
                ";
            }

            return decl;
        }

        private string getKenshinInsertSql()
        {
            // OUTPUT captures the key number the server assigns to the new row. It is copied into
            // @健診データ番号 for the count step, and the table variable is then cleared.
            string sql = @"
                INSERT INTO {tbl_kenshin}
                    ([健診_作成日時],[健診_更新日時], {colNames})
                    OUTPUT INSERTED.健診_健診データ番号
                        INTO @MyTableVar
                VALUES
                    (@作成日時,@作成日時, {values});

                SET @健診データ番号 = (
                    SELECT  New健診データ番号
                    FROM    @MyTableVar
                );
                DELETE FROM @MyTableVar;
            ";

            // Produces [a],[b],… separated by line breaks, in the same order as the
            // @kenshin_ins_column_NN list built next.
            string cols = "[" + string.Join("],\r\n[", columnInfo[DataType.Kenshin].Keys.ToArray()) + "]";
            List<string> vals = new List<string>();
            for (int i = 0; i < columnInfo[DataType.Kenshin].Count; i++)
            {
                vals.Add("@" + string.Format(clsDBSaveThread.REPLACE_KENSHIN_VALUE_NAME, i));
            }

            sql = sql.Replace("{tbl_kenshin}", TblKenshin);
            sql = sql.Replace("{colNames}", cols);
            sql = sql.Replace("{values}", string.Join(",", vals.ToArray()));

            return sql;
        }

        /// <summary>
        /// 健診の健診回数Updateの取得<br />
        /// </summary>
        /// <returns>UPDATE文</returns>
        private string getKenshinCountUpdSql()
        {
            // 年度 is the April-based year: subtracting three months moves January to March into the
            // previous year. 健診回数 becomes one more than the largest count the same person has in
            // that 年度 on a different 実施年月日, or 1 if there is none. For example, a person with
            // counts 1 and 2 on other dates gets 3. Rows on the same date, including the new row
            // itself, are not counted.
            string sql = @"
                UPDATE  {tbl_kenshin}
                SET     [年度]=YEAR(DATEADD(month, -3, [実施年月日]))
                WHERE   [健診_健診データ番号]=@健診データ番号;

                SET @健診回数 = (
                    SELECT  ISNULL(MAX(T2.[健診回数]), 0) + 1
                    FROM    {tbl_kenshin} AS T1
                        ,   {tbl_kenshin} AS T2
                    WHERE   T1.[健診_健診データ番号] = @健診データ番号
                    {kojin_info}
                        AND T2.[年度] = T1.[年度]
                        AND T2.[実施年月日] <> T1.[実施年月日]
                );

                UPDATE  {tbl_kenshin}
                SET     [健診回数] = @健診回数
                WHERE   [健診_健診データ番号] = @健診データ番号;
            ";

            string kojinInf = "";
            foreach (var item in DuplicateDic)
            {
                // DuplicateDic values go into the SQL as written, so they must be usable column
                // names, for example [列] in brackets.
                kojinInf += "                        AND T2." + item.Value + " = T1." + item.Value + "\r\n";
            }

            sql = sql.Replace("{kojin_info}", kojinInf);
            sql = sql.Replace("{tbl_kenshin}", TblKenshin);

            return sql;
        }

        /// <summary>
        /// 健診のUpdateの取得<br />
        /// </summary>
        /// <returns>UPDATE文</returns>
        private string getKenshinUpdateSql()
        {
            // Targets the newest row, by highest 健診_健診データ番号, with the same 実施年月日 and key columns.
            // If none matches, @健診データ番号 is NULL and the UPDATE changes no row. DuplicateDic needs
            // at least one entry because the date condition already ends with AND.
            string sql = @"
                SET @健診データ番号 = (
                    SELECT max(健診_健診データ番号) FROM {tbl_kenshin}
                    WHERE  [実施年月日] = @jisshiDate AND 
                           {kojin_info}
                );

                UPDATE  {tbl_kenshin}
                SET     [健診_更新日時]=@更新日時,{values}
                WHERE   [健診_健診データ番号] = @健診データ番号;
            ";

            string cols = "[" + string.Join("],\r\n[", columnInfo[DataType.Kenshin].Keys.ToArray()) + "]";

            int idx = 0;

            List<string> kojin = new List<string>();
            idx = 0;
            foreach (var item in DuplicateDic)
            {
                // Key placeholders are numbered in DuplicateDic enumeration order, the same order
                // doUpdate uses to fill them.
                kojin.Add(string.Format("{0} = @{1}\r\n",item.Value,string.Format(REPLACE_KEY_KENSHIN_VALUE_NAME,idx)));
                idx++;
            }

            //更新項目
            idx = 0;
            List<string> cols2 = new List<string>();
            foreach (var item in columnInfo[DataType.Kenshin])
            {
                // Each column is set from its kenshin_ins_column_NN placeholder, so the SET list
                // covers every shared column, including the key columns.
                string addLine = "[" + item.Key + "] = @" + string.Format(REPLACE_KENSHIN_VALUE_NAME, idx) + "\r\n";
                cols2.Add(addLine);
                idx++;
            }

            sql = sql.Replace("{tbl_kenshin}", TblKenshin);
            sql = sql.Replace("{kojin_info}", string.Join(" AND ", kojin.ToArray()));
            sql = sql.Replace("{values}", string.Join(",", cols2.ToArray()));

            return sql;
        }

        /// <summary>
        /// Returns the exception message if the plugin throws, and an empty string otherwise.
        /// </summary>
        private string do判定処理()
        {
            try
            {
                mmPluginBase plgBase = new mm70Plg判定.mmPlugin();

                var prm = new mmPluginParameter()
                {
                    団体 = this.mmActive団体,
                    健診年度 = new DateTime(), //これらは判定処理には利用しない
                    親フォーム = 親Form
                };

                plgBase.doInit();
                // Called only after doInit on the same plugin instance.
                plgBase.doExec(prm, 1);
            }
            catch (Exception exp)
            {
                return exp.Message;
            }

            return "";
        }
    }
}
