/*
 * First page of the import. It builds a grid of CSV files, one clsCsvFileReader per row, from the
 * files the user picks plus every file already recorded in the settings table. It then imports the
 * files not yet imported on a worker thread through ucPage.doRunThread. Setting mmActive団体 lists
 * the previous selection; the folder and file buttons replace that selection and save it. Read,
 * clear and error-list work on the database, and the first two rebuild the list afterwards, so
 * rows and xReaders stay index-aligned.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// 1ページ目：連合会のCSVファイルを選んで、取り込む
    /// </summary>
    public partial class ucRead : ucPage
    {
        #region private変数

        /// <summary>一覧のファイル（一覧の行と同じ順）</summary>
        private List<clsCsvFileReader> xReaders = new List<clsCsvFileReader>();

        #endregion

        public ucRead()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 団体（セットされたら、前回選んだファイルと取り込み済みのファイルを一覧にする）
        /// </summary>
        public mm団体 mmActive団体
        {
            set
            {
                xActive団体 = value;
                // A null result becomes an empty array, so doList still lists the files known to
                // the database.
                doList(clsFunc.getFileInfoList(clsFunc.getSelectFiles()) ?? new FileInfo[0]);
            }
        }

        /// <summary>
        /// 指定した状態のファイルを選択する
        /// </summary>
        public void selectErrorRow(int status)
        {
            // Selection is cleared first so only matching rows stay selected; row i is taken to be
            // xReaders[i].
            dgvFiles.ClearSelection();
            for (int i = 0; i < xReaders.Count; i++)
            {
                if (xReaders[i].Status == status)
                {
                    dgvFiles.Rows[i].Selected = true;
                }
            }
        }

        /// <summary>
        /// フォルダ選択
        /// </summary>
        private void cmdFolder_Click(object sender, EventArgs e)
        {
            string folder = clsFunc.showFolderDialog(this.ParentForm.Handle, txtFolder.Text);
            // An empty string means the dialog was cancelled.
            if (folder.Length == 0)
            {
                return;
            }
            // Takes the top-level files of the folder only, with no subfolders.
            doSelect(new DirectoryInfo(folder).GetFiles());
        }

        /// <summary>
        /// ファイル選択
        /// </summary>
        private void cmdFile_Click(object sender, EventArgs e)
        {
            FileInfo[] files = clsFunc.showFileDialog(this.ParentForm.Handle, txtFolder.Text);
            if (files.Length == 0)
            {
                return;
            }
            doSelect(files);
        }

        /// <summary>
        /// 取り込む（未取り込みのファイルだけ。形式の違うファイルはエラーとして登録する）
        /// </summary>
        private void cmdRead_Click(object sender, EventArgs e)
        {
            try
            {
                // Status 0 is makeDataStatus.NO_DATABASE; files missing from disk are skipped even
                // when they have not been imported.
                List<clsCsvFileReader> targets = xReaders.Where(r => File.Exists(r.FullName) && r.Status == 0).ToList();
                if (targets.Count == 0)
                {
                    MessageBox.Show(clsConst.ERR_MSG_FILE_SELECT, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Checks every listed file, not only the targets, and ignores numbers that give 0.
                // Example: 12345678, 12345678 and an unreadable file give one distinct value and
                // proceed; a second, different number stops the import.
                if (xReaders.Select(r => clsFunc.getHokenjaNo(r.Hokenja)).Where(n => n != 0).Distinct().Count() > 1)
                {
                    MessageBox.Show(clsConst.MSG_MULTI_HOKENJA, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // 形式の違うファイル：エラーとして設定ファイルとログに残す
                foreach (clsCsvFileReader reader in targets.Where(r => r.isError()))
                {
                    try
                    {
                        // Each format-error file gets its own transaction. A failure rolls back
                        // that file and rethrows to the outer catch, which skips the import but
                        // still refreshes the list.
                        clsDataBase.getInstance().BeginTran();
                        // Status 5 keeps the file out of later runs, because targets need status
                        // 0, and shows it as エラー.
                        reader.saveSetting(makeDataStatus.PARTIAL_PROCESS);
                        clsFunc.saveLogErrorMessage(reader);
                        clsDataBase.getInstance().Commit();
                    }
                    catch (Exception)
                    {
                        clsDataBase.getInstance().Rollback();
                        throw;
                    }
                }

                // 種別ごとに取り込む
                var dataDic = new Dictionary<string, List<clsCsvFileReader>>();
                // Every data type gets an entry, even an empty list. Example: 3 targets, 1 with a
                // format error, give lists holding 2 files and a TotalFileCount of 2.
                foreach (string type in clsFunc.getDataTypes())
                {
                    dataDic.Add(type, targets.Where(r => !r.isError() && clsFunc.getDataType(r.FileType) == type).ToList());
                }
                var th = new clsCsvSaveThread();
                th.SaveDataDic = dataDic;
                th.TotalFileCount = dataDic.Values.Sum(l => l.Count);
                th.Folder = txtFolder.Text;
                // When every target had a format error, no thread is started.
                if (th.TotalFileCount > 0)
                {
                    doRunThread(th, th.doRun);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // Runs after success or failure, rebuilding readers so the new statuses are read back;
            // files missing on disk stay listed here.
            doList(xReaders.Select(r => new FileInfo(r.FullName)).ToArray());
        }

        /// <summary>
        /// 選んだ行の種別のデータをクリアする
        /// </summary>
        private void cmdClear_Click(object sender, EventArgs e)
        {
            if (dgvFiles.CurrentRow == null)
            {
                return;
            }
            // CurrentRow.Index indexes xReaders directly, which relies on the rows being in reader
            // order.
            string type = clsFunc.getDataType(xReaders[dgvFiles.CurrentRow.Index].FileType);
            if (MessageBox.Show(string.Format(clsConst.MSG_DATA_TYPE_CLEAR, type), this.ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                if (type == clsConst.TYPE_FKAC171)
                {
                    // 列がファイルで変わるので作り直す
                    clsDataAccess.dropTable(clsConst.TABLE_FKAC171);
                    // Its settings table is emptied along with it.
                    clsDataAccess.truncateTable(clsConst.TABLE_FKAC171_SETTING);
                }
                else
                {
                    clsDataAccess.truncateTable(clsFunc.getDataTypeTable(type));
                }
                // Builds a quoted IN list of every file type that maps to the chosen type.
                // Example: two such types X and Y give 'X','Y'.
                string types = "'" + string.Join("','", clsFunc.getAllDataTypes().Where(t => clsFunc.getDataType(t) == type)) + "'";
                // Log rows are deleted first because they find their fileKeys through the settings
                // table; deleting settings first would leave these log rows behind.
                clsDataBase.getInstance().doSqlExec(string.Format("delete from [{0}] where [fileKey] in (select [fileKey] from [{1}] where [データ種別] in ({2}))",
                    clsConst.TABLE_LOG, clsConst.TABLE_SETTING, types));
                clsDataBase.getInstance().doSqlExec(string.Format("delete from [{0}] where [データ種別] in ({1})", clsConst.TABLE_SETTING, types));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // Only files still on disk are passed; doList adds back any file names still in the
            // database.
            doList(xReaders.Where(r => File.Exists(r.FullName)).Select(r => new FileInfo(r.FullName)).ToArray());
        }

        /// <summary>
        /// 取り込みのエラーの一覧をCSVに出力する
        /// </summary>
        private void cmdErrorList_Click(object sender, EventArgs e)
        {
            try
            {
                // The inner join drops log rows without a settings row. Rows are ordered by file,
                // then by log id, so each file's errors keep their logged order.
                DataTable tbl = clsDataBase.getInstance().doSqlQuery(string.Format(@"
                    select s.[ファイル名], l.[行番号], l.[列番号], l.[列名], l.[ログ], l.[補足]
                    from [{0}] l inner join [{1}] s on s.[fileKey] = l.[fileKey]
                    order by s.[fileKey], l.[id]", clsConst.TABLE_LOG, clsConst.TABLE_SETTING));
                string folder = getOutputFolder();
                // Does nothing if the folder already exists.
                Directory.CreateDirectory(folder);
                // The timestamp goes down to seconds, so exports only share a name within the same
                // second.
                string file = string.Format(clsConst.ERROR_LIST_FILE_NAME, folder, DateTime.Now.ToString("yyyyMMddHHmmss"));
                clsFunc.outputCsv(file, tbl, true);
                MessageBox.Show(string.Format(clsConst.MSG_CSV_FILE_SAVE, file), this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// 選んだファイルを覚えて一覧にする
        /// </summary>
        private void doSelect(FileInfo[] files)
        {
            FileInfo[] targets = clsFunc.getFileInfos(files);
            var list = new System.Collections.Specialized.StringCollection();
            list.AddRange(targets.Select(f => f.FullName).ToArray());
            // The selection is saved to the user settings at once, replacing the previous list.
            Properties.Settings.Default.SelectFiles = list;
            Properties.Settings.Default.Save();
            doList(targets);
        }

        /// <summary>
        /// ファイルと取り込み済みのファイルの一覧を作る
        /// </summary>
        private void doList(FileInfo[] files)
        {
            // File names from the database are appended after the given files unless already
            // present as an exact string match.
            List<string> names = files.Select(f => f.FullName).ToList();
            foreach (DataRow row in clsDataAccess.getDataSettingAndErrorCount().Rows)
            {
                if (!names.Contains(row["ファイル名"].ToString()))
                {
                    names.Add(row["ファイル名"].ToString());
                }
            }
            foreach (clsCsvFileReader reader in xReaders)
            {
                // Old readers are closed before the list is replaced.
                reader.close();
            }
            xReaders = names.Select(n => new clsCsvFileReader(n)).ToList();
            // With no files given, the folder box keeps its previous text.
            if (files.Length > 0)
            {
                txtFolder.Text = files[0].DirectoryName;
            }

            DataTable errCnt = clsDataAccess.getDataSettingAndErrorCount();
            dgvFiles.Rows.Clear();
            foreach (clsCsvFileReader reader in xReaders)
            {
                // Single quotes are doubled for the DataTable filter syntax; a file with no row
                // shows 0 errors.
                DataRow[] rows = errCnt.Select(string.Format("fileKey = '{0}'", reader.FileKey.Replace("'", "''")));
                dgvFiles.Rows.Add(
                    getStatusText(reader),
                    reader.FileType,
                    reader.Name,
                    reader.Hokenja,
                    reader.Header.CreateDate == default(DateTime) ? "" : reader.Header.CreateDate.ToString("yyyy/MM/dd HH:mm"),
                    reader.Footer.LineSize,
                    rows.Length == 0 ? 0 : mm40Database.sqlCInt(rows[0]["errCnt"]),
                    reader.ErrorMessage);
            }
        }

        /// <summary>
        /// 状態の表示
        /// </summary>
        private static string getStatusText(clsCsvFileReader reader)
        {
            // Order decides overlaps: status 5 is tested before any bit, so it reads エラー whatever
            // bits it holds, and a file missing on disk reads ファイル削除 even if it was imported.
            if (reader.Status == makeDataStatus.PARTIAL_PROCESS) return "エラー";
            if (!File.Exists(reader.FullName) || clsFunc.isStatus(reader.Status, StatusBit.Error)) return "ファイル削除";
            if (clsFunc.isStatus(reader.Status, StatusBit.Yokonarabi)) return "横並び済み";
            if (clsFunc.isStatus(reader.Status, StatusBit.FileLoad)) return "取り込み済み";
            return reader.isError() ? "形式エラー" : "未取り込み";
        }
    }
}
