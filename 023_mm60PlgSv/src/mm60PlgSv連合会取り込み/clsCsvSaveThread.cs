/*
 * Imports CSV readers, grouped by data type, into SQL Server tables on a worker thread. doRun
 * loads the settings table and the validator factory, then calls doSave. doSave first builds the
 * FKAC171 settings rows and the variable-column table, but only when that table does not exist
 * yet, and then walks every type's reader list. Each file not yet processed is inserted row by row
 * inside one clsDataBase transaction. Validation failures and row exceptions are logged and set
 * the file's Status to 5 instead of stopping the file. CancelFlg is checked for each row and each
 * file, and a cancel inside a file rolls back that file's transaction.
 */
using mm60dbConvert;
using mm70Plg判定;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// CSVファイルをデータベースに保存のクラスです
    /// </summary>
    class clsCsvSaveThread : clsAbstractThread
    {
        /// <summary>
        /// 保存対象のフォルダ
        /// </summary>
        public string Folder = "";

        /// <summary>
        /// ファイル全体の件数
        /// </summary>
        public int TotalFileCount = 0;

        /// <summary>
        /// 種別ごとのCSVファイル
        /// </summary>
        private Dictionary<string, List<clsCsvFileReader>> dataDic = null;

        /// <summary>
        /// 登録用の設定ファイルテーブル
        /// </summary>
        private DataTable tblSetting = null;

        /// <summary>
        /// バリデーションのファクトリ
        /// </summary>
        private clsDataTypeValidatorFactory validatFactory = null;

        /// <summary>
        /// データ処理のソート済みのCSVファイル
        /// </summary>
        public Dictionary<string, List<clsCsvFileReader>> SaveDataDic
        {
            // Write-only, and the only way dataDic gets a value, so it must be set before doRun.
            set { this.dataDic = value; }
        }

        /// <summary>
        /// データ処理の通りに取り込みます
        /// </summary>
        public override void doRun()
        {
            // One event object carries both the start and the end notification of the whole run,
            // with TotalCount fixed at 1.
            clsProgressEvent evtP = new clsProgressEvent();
            try
            {
                // 読み込み済みの時の検査結果件数含む、登録用の設定ファイルテーブルを取得
                this.tblSetting = clsDataAccess.getDataSettingAndErrorCount();
                this.validatFactory = clsDataTypeValidatorFactory.getInstance();
                evtP.TotalCount = 1;
                this.OnProcessStart(evtP);
                this.doSave();
                if (!this.CancelFlg)
                {
                    // Produces text such as "取り込み処理が完了しました（N秒かかりました）".
                    evtP.Message = string.Format("{0}（{1}秒かかりました）", string.Format("{0}が完了しました", "取り込み処理"), evtP.TotalSeconds());
                }
                else
                    evtP.Message = "中断しました";
            }
            catch (Exception ex)
            {
                // The exception is shown and not rethrown, so evtP.Message stays unset on this
                // path.
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after success, after a cancel, and after a caught exception alike.
            this.OnProcessEnd(evtP);
        }
        /// <summary>
        /// CSVファイルをデータベースに保存します。
        /// </summary>
        public void doSave()
        {
            // The settings rows must exist first: createFKAC171Table reaches doCreateFKAC171Table,
            // which reads that settings table to choose nvarchar or varchar for each column.
            this.insertFKAC171SettingTable();
            this.createFKAC171Table();

            foreach (string key in dataDic.Keys)
            {
                saveType2DataBase(key, dataDic[key]);
                // Stops before the next data type once a cancel was seen inside saveType2DataBase.
                if (this.CancelFlg)
                    return;
            }
        }
        /// <summary>
        /// 指定した種別のファイルをバッチ処理でDBに登録します。
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="readerList"></param>
        private void saveType2DataBase(string dataType, List<clsCsvFileReader> readerList)
        {
            for (int i = 0; i < readerList.Count; i++)
            {
                // Files with a positive Status were handled earlier and are skipped.
                if (existsFile2Table(readerList[i]))
                {
                    continue;
                }
                saveFile2Table(readerList[i], i);
                if (this.CancelFlg)
                    return;
            }
        }

        /// <summary>
        /// 指定したCSVファイルが登録済みかどうかをtrue/falseで返却します
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private bool existsFile2Table(clsCsvFileReader reader)
        {
            // Any positive Status counts, including the 1 set when saveFile2Table starts a file
            // and the 5 set on errors.
            return (reader.Status > 0);
        }

        /// <summary>
        /// 指定したCSVファイルの1行単位でDBに登録を行います
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="dataTypeIdx"></param>
        /// <returns></returns>
        private bool saveFile2Table(clsCsvFileReader reader, int dataTypeIdx)
        {
            // Must run before Header or Footer is read below.
            reader.readHeader();
            //Progressの処理＆ストップボタンの処理
            clsProgressEvent evtP = new clsProgressEvent();
            // The footer's line count is the expected number of data rows and sizes the progress
            // bar.
            evtP.TotalCount = reader.Footer.LineSize;
            evtP.Count = 0;
            this.OnProcessStart(evtP);

            try
            {
                //トランザクション処理開始部分
                clsDataBase.getInstance().BeginTran();

                // Marks the file as started and persists that state before any row is inserted.
                reader.Status = 1;
                saveSetting(reader);
                //INSERT文の雛形取得
                String insertsql = this.getDataType2Sql(reader);
                SqlCommand cmd = clsDataBase.getInstance().createCommand(insertsql);
                // Runs while the transaction is open, so doSqlQuery reads through the
                // transaction's connection.
                List<String> strField = this.getStringField(reader);

                //ここからCSVファイルの各行のバッチ処理
                Dictionary<string, string> data = null;
                long n = 0;
                clsDataTypeValidator validat = this.validatFactory.getDataTypeValidator(reader.Header.DataType);
                while (true)
                {
                    // n is incremented before the row is read, so it equals rows read + 1 when
                    // nextData returns null. With a footer of 3 and three rows, the loop ends at n
                    // = 4, and the check after the loop sees 4 − 1 = 3.
                    n++;
                    if (this.CancelFlg)
                    {
                        // Cancelling discards every row of this file inserted so far.
                        clsDataBase.getInstance().Rollback();
                        return false;
                    }
                    try
                    {
                        //1行処理
                        data = reader.nextData();

                        //次のデータがなければbreak
                        if (data == null)
                            break;
                        // A row beyond the footer count stops the loop. Resetting n to 0 makes the
                        // check after the loop see −1 and flag the file. With a footer of 3 and
                        // four rows, n reaches 4 on the fourth row, and 4 > 3.
                        if (n > reader.Footer.LineSize)
                        {
                            n = 0;
                            break;
                        }

                        //CSVデータに対してバリデーションチェックを行う
                        if (!validat.hasValidate(reader.Header, data))
                        {
                            // Invalid rows are logged with line number n and not inserted, and the
                            // loop goes on to the next row.
                            clsFunc.saveLogErrorMessage(reader.FileKey, (int)n, validat.ErrorList);
                            reader.Status = 5;
                            saveSetting(reader);
                        }
                        else
                        {
                            clsDataBase.getInstance().doExecuteQuery2(strField, insertsql, data);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged with n + 2 as the line. continue skips the progress update for
                        // this row.
                        clsFunc.saveLogErrorMessage(reader.FileKey, (int)n + 2, ex.Message);
                        reader.Status = 5;
                        saveSetting(reader);
                        continue;
                    }

                    //プログレスバーのメッセージ処理
                    if (n % 500 == 1)
                    {
                        evtP.Message = this.createMessage(reader, n);
                        evtP.FileKey = "";
                        this.OnProcessStatus(evtP);
                    }
                    evtP.Count = (int)n;
                }

                // Also true after the overflow break, where n was reset to 0.
                if (n - 1 != reader.Footer.LineSize)
                {
                    clsFunc.saveLogErrorMessage(reader.FileKey, 0, "実データ件数とフッタのデータ件数が一致しないか、または、エラーで読み込めない行がありました");
                    reader.Status = 5;
                    saveSetting(reader);
                }

                //登録完了なのでコミット
                clsDataBase.getInstance().Commit();
                // FileKey is cleared on the periodic updates and filled only on this final one for
                // the file.
                evtP.FileKey = reader.FileKey;

                this.OnProcessStatus(evtP);
            }
            catch (Exception) //exceptionは無視しておく（ログテーブルに登録済み）
            {
                // Discards all rows of this file. The method still returns true after this.
                clsDataBase.getInstance().Rollback();
                reader.close();
            }

            reader.close();
            return true;
        }
        /// <summary>
        /// Ｆ1～にインデックスを付けてプレイスホールダーに代入します
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Dictionary<string, string> changeData(Dictionary<string, string> data)
        {
            // Renames keys by enumeration order. {A:"x", B:"y"} becomes {field0:"x", field1:"y"}.
            Dictionary<string, string> result = new Dictionary<string, string>();
            int n = 0;
            foreach (KeyValuePair<string, string> kv in data)
            {
                result.Add("field" + n, kv.Value);
                n++;
            }
            return result;
        }

        /// <summary>
        /// 取り込み状況を保存します
        /// </summary>
        /// <param name="reader"></param>
        private void saveSetting(clsCsvFileReader reader)
        {
            reader.saveSetting(reader.Status);
        }

        /// <summary>
        /// 指定したDataTypeから対応するテーブル名でINSERTの雛形文字列を返却します
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private string getDataType2Sql(clsCsvFileReader reader)
        {
            // Only the column part is built here. doExecuteQuery2 appends the value list.
            string strSQL = "insert into [{table}] ({fields}) values ";
            strSQL = strSQL.Replace("{table}", clsFunc.getDataTypeTable(reader.Header.DataType));
            // Brackets each header title and doubles any ']'. Titles ["a]b","c"] give
            // ([a]]b],[c]). The order of these titles must match the order in which the row
            // dictionary enumerates its values.
            strSQL = strSQL.Replace("{fields}", "[" + string.Join("],[", reader.Header.Titles.Select(t => t.Replace("]", "]]"))) + "]");
            return strSQL;
        }

        /// <summary>
        /// CSVのFKAC171データの元となるテーブルを作成します
        /// </summary>
        private void createFKAC171Table()
        {
            // 作成対象のCSVファイルのオブジェクトを取得
            List<clsCsvFileReader> listReader = dataDic["FKAC171"];

            // 作成対象のCSVファイルが無い場合は処理を抜ける
            if (listReader.Count() <= 0)
                return;

            // マスターテーブルが存在する場合は処理を抜ける
            if (clsDataAccess.existsTable("mm70_登録_FKAC171"))
                return;

            // 変動の項目名を集めて、HashSetにUnionする
            HashSet<string> colList = new HashSet<string>();
            // The HashSet removes titles that repeat across files.
            foreach (clsCsvFileReader item in listReader)
            {
                colList.UnionWith(item.Header.Titles);
            }
            // 固定の項目名はSetから削除
            foreach (string removeCol in clsConst.FKAC171_FIX_COL)
            {
                // The columns that remain are the variable ones that doCreateFKAC171Table adds to
                // its template.
                colList.Remove(removeCol);
            }
            // 残りの項目（変動の項目）でFKAC171テーブルを作成する
            clsDataAccess.doCreateFKAC171Table(colList);
        }

        /// <summary>
        /// CSVのFKAC171データの元となる設定テーブルを作成します
        /// </summary>
        private void insertFKAC171SettingTable()
        {
            // 作成対象のCSVファイルのオブジェクトを取得
            List<clsCsvFileReader> listReader = dataDic["FKAC171"];
            Dictionary<string, string> jracCodeTitles = new Dictionary<string, string>();

            // 作成対象のCSVファイルが無い場合
            if (listReader.Count() <= 0)
                return;

            // マスターテーブルが存在する場合は処理を抜ける
            if (clsDataAccess.existsTable("mm70_登録_FKAC171"))
                return;

            // Emptied before refilling, so only the codes from the current FKAC171 files remain.
            clsDataAccess.truncateTable("mm70_登録_FKAC171_設定");

            // JRACCODE項目名称をマージする
            foreach (clsCsvFileReader reader in listReader)
            {
                // When a code appears more than once, the earliest title wins. {X:"a"} merged with
                // {X:"b", Y:"c"} gives {X:"a", Y:"c"}.
                jracCodeTitles = jracCodeTitles.Union(reader.Header.JRACCode_Title).GroupBy(e => e.Key)
                           .ToDictionary(g => g.Key, g => g.First().Value);
            }
            // SQLの雛形
            string sqlTemp = "INSERT INTO [{0}] ([項目コード], [ＣＳＶ表示名]) VALUES ('{1}', '{2}');";
            // SQLを集める
            var colList = jracCodeTitles.Select(c => string.Format(sqlTemp,
                                                               "mm70_登録_FKAC171_設定",
                                                               c.Key.Replace("'", "''"),
                                                               (c.Value ?? "").Replace("'", "''")));
            // INSERTのSQLを発行
            clsDataBase.getInstance().doSqlExec(string.Join("\r\n", colList));
        }

        /// <summary>
        /// 整形したメッセージを返却します
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private string createMessage(clsCsvFileReader reader, long count)
        {
            int index = 0;
            if (reader == null)
            {
                // With no reader, the file position is shown as 0.
                return string.Format("{0:#,0}/{1:#,0}　{2:#,0}件目処理中", index, this.TotalFileCount, count);
            }
            foreach (string key in dataDic.Keys)
            {
                foreach (clsCsvFileReader rd in dataDic[key])
                {
                    index++;
                    if (rd.FullName.Equals(reader.FullName))
                    {
                        return string.Format("{0:#,0}/{1:#,0}　{2:#,0}件目処理中", index, this.TotalFileCount, count);
                    }
                }
            }
            // A reader not found in dataDic yields an empty message.
            return "";
        }


        /// <summary>
        /// テーブルのフィールド名を全て取得し、stringの型であるフィールド名を入れたリストを返却する
        /// </summary>
        /// <returns></returns>
        private List<String> getStringField(clsCsvFileReader reader)
        {
            List<String> strField = new List<string>();

            string strSQL = "";
            // Uses the system catalog to list the varchar and nvarchar columns of the type's
            // table, in column order.
            strSQL = @"select sc.name as 列名, st.name as データ型
                    from sysobjects so
                    join syscolumns sc on so.id= sc.id
                    join systypes st on sc.xtype= st.xtype
                    where so.type= 'U'
                    and so.name= {tablename}
                    and (st.name='nvarchar' or st.name='varchar')
                    order by so.name, sc.colorder";
            strSQL = strSQL.Replace("{tablename}", "'" + clsFunc.getDataTypeTable(reader.Header.DataType) + "'");
            DataTable tbl = clsDataBase.getInstance().doSqlQuery(strSQL);

            foreach (DataRow row in tbl.Rows)
            {
                string col = row["列名"].ToString();
                string tp = row["データ型"].ToString();
                // Only column names are kept. doExecuteQuery2 always quotes these columns.
                strField.Add(col);
            }

            return strField;
        }
    }
}
