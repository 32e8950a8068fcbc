/*
 * Static helpers for importing CSV data files into registration tables. Picker dialogs or saved
 * settings supply paths that become FileInfo arrays, and getFileInfos narrows them by the
 * data-type codes found in file names. getDataType collapses paired codes to one canonical code,
 * which getDataTypeTable maps to a registration table. Validation and reader errors go into one
 * log table through the clsDataBase singleton, and status checks query a settings-file table.
 * Other helpers build a column-type map, write a DataTable to CSV, and normalize insurer numbers;
 * StatusBit holds combinable status flags and DataGridViewNullImageCell draws nothing for empty
 * image cells.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using mm50simple;
using mm60dbConvert;
using mm70Plg判定;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// Holds only stateless static helpers; database access goes through the shared clsDataBase and
    /// clsDataAccess entry points.
    /// </summary>
    class clsFunc
    {
        public static string getFileContent(string ppath)
        {
            // Reads the whole file at once and decodes it as Shift_JIS, so files in other
            // encodings come back garbled rather than failing.
            return File.ReadAllText(ppath, Encoding.GetEncoding("Shift_JIS"));
        }

        // フォルダ選択ダイアログ（API Code Pack）
        public static string showFolderDialog(IntPtr parent, string prePath)
        {
            // The using block disposes the dialog after the path is copied out, whether or not the
            // user confirmed.
            using (CommonOpenFileDialog dlg = new CommonOpenFileDialog("連合会データが格納されているフォルダを選択してください"))
            {
                // Stays empty when the dialog is cancelled, so callers must treat "" as no
                // selection.
                string ret = "";
                dlg.IsFolderPicker = true;
                dlg.AllowNonFileSystemItems = false;
                dlg.AddToMostRecentlyUsedList = true;
                dlg.InitialDirectory = prePath;
                dlg.ShowPlacesList = true;
                // ダイアログを表示し、OKが押された場合はファイル名を返す
                if (dlg.ShowDialog(parent) == CommonFileDialogResult.Ok)
                {
                    // In folder-picker mode FileName holds the chosen folder path, not a file.
                    ret = dlg.FileName;
                }
                return ret;
            }
        }

        // ファイル選択ダイアログ（API Code Pack）
        public static FileInfo[] showFileDialog(IntPtr parent, string prePath)
        {
            using (CommonOpenFileDialog dlg = new CommonOpenFileDialog("連合会データのCSVファイルを選択してください"))
            {
                // Returned as an empty array on cancel, never null, so callers can iterate without
                // a null check.
                List<FileInfo> ret = new List<FileInfo>();
                dlg.IsFolderPicker = false;
                dlg.AllowNonFileSystemItems = false;
                dlg.AddToMostRecentlyUsedList = true;
                dlg.InitialDirectory = prePath;
                dlg.ShowPlacesList = true;
                // Multiple CSV files can be picked in one pass; each chosen path becomes one
                // FileInfo in selection order.
                dlg.Multiselect = true;
                dlg.Filters.Add(new CommonFileDialogFilter("ＣＳＶファイル", "*.csv"));

                // ダイアログを表示し、OKが押された場合はファイル名を返す
                if (dlg.ShowDialog(parent) == CommonFileDialogResult.Ok)
                {
                    foreach(string f in dlg.FileNames)
                    {
                        ret.Add(new FileInfo(f));
                    }
                }
                return ret.ToArray();
            }
        }

        public static FileInfo[] getFileInfoList(string[] fileList)
        {
            // A null list yields null through the null-conditional operator; otherwise each path
            // becomes one FileInfo, and no check is made that the files exist.
            return fileList?.Select(e => new FileInfo(e)).ToArray();
        }

        public static string getDataType(string dataType)
        {
            string result = dataType;
            // Paired codes collapse to one canonical code: TKAB052 becomes TKAB051 and TKAB062
            // becomes TKAB061, and any other value passes through unchanged. dataType must not be
            // null, since Equals is called on it.
            if (dataType.Equals("TKAB051") || dataType.Equals("TKAB052"))
            {
                result = "TKAB051";
            }
            else if (dataType.Equals("TKAB061") || dataType.Equals("TKAB062"))
            {
                result = "TKAB061";
            }
            return result;
        }

        public static string getDataTypeTable(string dataType)
        {
            string ret = "";

            // Switches on the normalized code, so "TKAB062" becomes "TKAB061" and maps to
            // mm70_登録_TKAB061. Any code not listed yields an empty string.
            switch (getDataType(dataType))
            {
                case "FKAC131":
                    ret = "mm70_登録_FKAC131";
                    break;
                case "FKAC163":
                    ret = "mm70_登録_FKAC163";
                    break;
                case "FKAC164":
                    ret = "mm70_登録_FKAC164";
                    break;
                case "FKAC171":
                    ret = "mm70_登録_FKAC171";
                    break;
                case "TKAB051":
                case "TKAB052":
                    ret = "mm70_登録_TKAB051";
                    break;
                case "TKAB061":
                case "TKAB062":
                    ret = "mm70_登録_TKAB061";
                    break;
            }
            return ret;
        }

        // データ種別の取得
        public static List<string> getDataTypes()
        {
            // Lists the six canonical codes only, without the 052/062 variants that getDataType
            // folds away.
            return new List<string> { "FKAC131", "FKAC163", "FKAC164", "FKAC171", "TKAB051", "TKAB061" };
        }

        public static List<string> getAllDataTypes()
        {
            // Lists all eight codes as they can appear in file names, including both variants of
            // each pair.
            return new List<string> { "FKAC131", "FKAC163", "FKAC164", "FKAC171", "TKAB051", "TKAB052", "TKAB061", "TKAB062" };
        }

        public static FileInfo[] getFileInfos(FileInfo[] files)
        {
            List<string> selectList = new List<string>();

            // If any input file name contains FKAC171, whatever its extension, only FKAC171 and
            // FKAC131 files are kept. Otherwise the seven other codes are kept. For A_FKAC171.csv,
            // B_FKAC163.csv and C_FKAC131.csv the result is A and C.
            if (files.Any(l => l.Name.Contains("FKAC171")))
            {
                selectList.Add("FKAC171");
                selectList.Add("FKAC131");
            }
            else
            {
                selectList = getAllDataTypes().Where(s => s != "FKAC171").ToList();
            }

            // The extension check ignores case, and a name passes when it contains any selected
            // code as a substring. Input order is preserved.
            var query = files.Where(f => f.Extension.ToLower() == ".csv").Where(f => selectList.Any(t => f.Name.Contains(t)));

            return query.ToArray();
        }

        public static string TrimCrLf(string target)
        {
            // Strips only a trailing run of CR/LF characters; line breaks inside the text stay.
            // For example "abc\r\n" becomes "abc".
            return Regex.Replace(target, @"[\r\n]+$", "");
        }

        public static Duplicate getDuplicateProperty()
        {
            Duplicate ret = Duplicate.Default;
            // Setting 1 selects KojinNo, 2 selects KojinInfo, and any other value, including 0,
            // falls back to Default.
            switch (Properties.Settings.Default.SettingMode)
            {
                case 1:
                    ret = Duplicate.KojinNo;
                    break;
                case 2:
                    ret = Duplicate.KojinInfo;
                    break;
                default:
                    ret = Duplicate.Default;
                    break;
            }
            return ret;
        }

        public static string getSqlYokonarabiV_data(bool where = false)
        {
            string sql = "select * from {table} {where} ORDER BY [個人_整理用番号２], [実施年月日]";
            // The {table} placeholder is left for the caller. With where=true the text becomes
            // "... from {table} where {where} ORDER BY ...", so the caller must also replace the
            // second {where}. With false the placeholder is removed.
            return sql.Replace("{where}", where ? "where {where}" : "");
        }

        public static string getSqlYokonarabi_data()
        {
            // Returns a template whose {table} placeholder the caller must replace before running
            // it.
            string sql = "select * from {table} ORDER BY [データ管理番号１], [健診実施年月日]";
            return sql;
        }

        // ログテーブルにエラーメッセージを保存
        public static void saveLogErrorMessage(string fileKey, int line, List<clsValidationError> list)
        {
            string sql = @"insert into [{table}] (
                    [fileKey],
                    [連番],
                    [行番号],
                    [列番号],
                    [列名],
                    [サイズ],
                    [ログ],
                    [補足])
                values (
                    @fileKey,
                    @連番,
                    @行番号,
                    @列番号,
                    @列名,
                    @サイズ,
                    @ログ,
                    @補足)";
            // Only the fixed table name is substituted into the text; all values go in as named
            // parameters.
            sql = sql.Replace("{table}", "mm70_登録_ログ読み込み");
            // Inserts one log row per validation error. 連番 runs from 1 to n in list order and all
            // rows share the same line number. An empty list inserts nothing, and each insert runs
            // as a separate call.
            for (int i = 0; i < list.Count; i++)
            {
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                parameter.Add("fileKey", fileKey);
                parameter.Add("連番", (i + 1).ToString());
                parameter.Add("行番号", line.ToString());
                parameter.Add("列番号", list[i].ColumnIdx.ToString());
                parameter.Add("列名", list[i].FieldName);
                parameter.Add("サイズ", list[i].Size.ToString());
                parameter.Add("ログ", list[i].Message);
                parameter.Add("補足", list[i].Value);
                clsDataBase.getInstance().doExecuteQuery(sql, parameter);
            }
        }
        public static void saveLogErrorMessage(clsCsvFileReader reader)
        {
            string sql = @"insert into [{table}] (
                    [fileKey],
                    [連番],
                    [行番号],
                    [列番号],
                    [列名],
                    [サイズ],
                    [ログ],
                    [補足])
                values (
                    @fileKey,
                    @連番,
                    @行番号,
                    @列番号,
                    @列名,
                    @サイズ,
                    @ログ,
                    @補足)";
            sql = sql.Replace("{table}", "mm70_登録_ログ読み込み");

            Dictionary<string, string> parameter = new Dictionary<string, string>();
            parameter.Add("fileKey", reader.FileKey);
            parameter.Add("連番", "1");
            parameter.Add("行番号", "0");
            parameter.Add("列番号", reader.ErrorColNum);
            parameter.Add("列名", reader.ErrorField);
            // サイズ is the length of ErrorValue, so ErrorValue must not be null when this overload
            // is called.
            parameter.Add("サイズ", reader.ErrorValue.Length.ToString());
            parameter.Add("ログ", reader.ErrorMessage);
            parameter.Add("補足", reader.ErrorValue);

            clsDataBase.getInstance().doExecuteQuery(sql, parameter);
        }
        /// <summary>
        /// Logs a message-only entry. The column number, column name, size and supplement are
        /// stored as empty strings.
        /// </summary>
        public static void saveLogErrorMessage(string fileKey, int line, string errMsg)
        {
            string sql = @"insert into [{table}] (
                    [fileKey],
                    [連番],
                    [行番号],
                    [列番号],
                    [列名],
                    [サイズ],
                    [ログ],
                    [補足])
                values (
                    @fileKey,
                    @連番,
                    @行番号,
                    @列番号,
                    @列名,
                    @サイズ,
                    @ログ,
                    @補足)";
            sql = sql.Replace("{table}", "mm70_登録_ログ読み込み");

            Dictionary<string, string> parameter = new Dictionary<string, string>();
            parameter.Add("fileKey", fileKey);
            parameter.Add("連番", "1");
            parameter.Add("行番号", line.ToString());
            parameter.Add("列番号", "");
            parameter.Add("列名", "");
            parameter.Add("サイズ", "");
            parameter.Add("ログ", errMsg);
            parameter.Add("補足", "");

            clsDataBase.getInstance().doExecuteQuery(sql, parameter);
        }

        public static bool isStatus(int status, int bit)
        {
            // Tests one flag of a StatusBit combination. For status 5 (FileLoad|Error), bit 4
            // gives true and bit 2 gives false. Bit 0 (Start) always gives false.
            return (status & bit) != 0;
        }

        public static bool existsError(int status)
        {
            // Compares 状態 for exact equality, not by bit, so a row holding 5 does not match status
            // 4. Returns true if at least one row matches.
            string sql = "select count([FileKey]) from [{table}] where [状態] = {status}";
            sql = sql.Replace("{table}", "mm70_登録_設定ファイル");
            sql = sql.Replace("{status}", status.ToString());
            return clsDataBase.getInstance().doSqlQueryCount(sql) > 0;
        }

        public static bool isAllStatus(int status)
        {
            // True when no row has a different 状態, which includes the case of an empty
            // settings-file table.
            string sql = "select count([FileKey]) from [{table}] where [状態] <> {status}";
            sql = sql.Replace("{table}", "mm70_登録_設定ファイル");
            sql = sql.Replace("{status}", status.ToString());
            return clsDataBase.getInstance().doSqlQueryCount(sql) == 0;
        }

        /// <summary>
        /// Builds a map from column name to type, where 1 or 2 comes from each item's category. The
        /// query rows come first, followed by fixed extra names.
        /// </summary>
        public static Dictionary<string, int> createKenshinMonshinDic()
        {
            Dictionary<string, int> ret = new Dictionary<string, int>();

            // The left join keeps items that have no matching row, and the CASE falls back to
            // ＸＭＬ表示名 when 列名 is empty or null. When neither table supplies a name, the value is
            // null and becomes "" through ToString.
            string sql = @"
                select
                    t0.項目コード,
                    t0.区分名称,
                    case 
                        when c.列名 = '' then c.ＸＭＬ表示名
                        when c.列名 is null then c.ＸＭＬ表示名
                        else c.列名
                    end  as 列名
                from
                    {tbl_kensa} t0
                left outer join
                    {tbl_kensa_komoku} c
                on
                    t0.項目コード = c.項目コード
                order by 
                    c.順番号";
            sql = sql.Replace("{tbl_kensa}", "mm70_m検査項目コード");
            sql = sql.Replace("{tbl_kensa_komoku}", "mm70_m検査項目コード対応");

            DataTable tbl = clsDataBase.getInstance().doSqlQuery(sql);
            string code = "";
            string name = "";
            int colType = 0;

            foreach (DataRow row in tbl.Rows)
            {
                code = row["項目コード"].ToString();

                // Rows without an item code are skipped.
                if (string.IsNullOrEmpty(code))
                {
                    continue;
                }
                name = row["列名"].ToString();
                // When a name repeats, the first row in 順番号 order wins and later rows are ignored.
                if (ret.ContainsKey(name))
                {
                    continue;
                }

                // 診察 items are type 1 except 家族歴_その他, which is 2. The two questionnaire categories
                // are 2, and every other category is 1.
                switch (row["区分名称"].ToString())
                {
                    case "診察":
                        colType = "家族歴_その他".Equals(name) ? 2 : 1;
                        break;
                    case "質問票":
                    case "生活機能基本チェックリスト":
                        colType = 2;
                        break;
                    default:
                        colType = 1;
                        break;
                }
                ret.Add(name, colType);
            }

            // 不足分を追加
            string[] ar = new string[] {
                "個人_保険者番号",
                "保険者名",
                "個人_年度末年齢",
                "個人_郵便番号",
                "個人_電話",
                "個人_住所",
                "個人_受診券整理番号",
                "個人_受診券有効期限",
                "個人_利用券整理番号",
                "個人_利用券有効期限",
                "健診機関番号",
                "心電図判定",
                "健診_備考１",
                "健診_備考２",
                "健診_備考３",
                "健診_備考４",
                "健診_備考５",
                "健診_備考６",
                "健診_備考７",
                "健診_備考８",
                "健診_備考９",
                "健診_備考１０",
                "健診_備考１１",
                "健診_備考１２",
                "健診_備考１３",
                "健診_備考１４",
                "健診_備考１５",
                "健診_備考１６",
                "健診_備考１７",
                "健診_備考１８",
                "健診_備考１９",
                "健診_備考２０"};
            // These names must not already come from the query, because Dictionary.Add throws on a
            // duplicate key.
            foreach (string c in ar)
            {
                ret.Add(c, 1);
            }
            string[] arr = new string[] {
                "既往歴_糖尿病",
                "既往歴_高血圧症",
                "既往歴_脂質異常症",
                "既往歴_脳卒中",
                "既往歴_心臓病",
                "既往歴_腎臓病",
                "既往歴_急性腎不全",
                "既往歴_閉塞性動脈硬化",
                "既往歴_腎・尿路結石",
                "既往歴_痛風関節炎",
                "既往歴_痛風",
                "既往歴_高尿酸血症",
                "既往歴_肝臓病",
                "既往歴_高中性脂肪血症",
                "既往歴_低ＨＤＬコレステロール血症",
                "既往歴_高ＬＤＬコレステロール血症",
                "既往歴_高コレステロール血症",
                "既往歴_脳梗塞",
                "既往歴_脳出血",
                "既往歴_無症候性脳血管疾患",
                "既往歴_一過性脳虚血発作",
                "既往歴_心筋梗塞・狭心症",
                "既往歴_心不全",
                "既往歴_大動脈解離",
                "既往歴_貧血",
                "既往歴_認知機能障害",
                "既往歴_精神疾患",
                "既往歴_その他",
                "喫煙数"};
            // The medical-history names and 喫煙数 are added as type 2 under the same rule: a name
            // already present makes Add throw.
            foreach (string c in arr)
            {
                ret.Add(c, 2);
            }
            return ret;
        }

        // csvファイルに出力
        public static void outputCsv(string csvFile, DataTable table, bool doubleQuot = false)
        {
            // Overwrites any existing file rather than appending.
            using (StreamWriter writer = new StreamWriter(csvFile, false, Encoding.GetEncoding("UTF-8")))
            {
                // csvのヘッダー作成
                List<string> list = new List<string>();
                string format = doubleQuot ? "\"{0}\"" : "{0}";
                foreach (DataColumn column in table.Columns)
                {
                    // Header captions go only through the format string, not through toCsvValue,
                    // so they are wrapped in quotes when doubleQuot is set but not escaped.
                    list.Add(string.Format(format, column.Caption));
                }
                writer.WriteLine(string.Join(",", list.ToArray()));

                // csvの行データ作成
                foreach (DataRow row in table.Rows)
                {
                    list.Clear();
                    foreach (DataColumn c in table.Columns)
                    {
                        // DateTime cells are written as yyyy/MM/dd, dropping the time. DBNull
                        // cells become empty fields through ToString.
                        if (row[c] != null && row[c] is System.DateTime)
                        {
                            list.Add(toCsvValue(((System.DateTime)row[c]).ToString("yyyy/MM/dd"), doubleQuot));
                        }
                        else
                        {
                            list.Add(toCsvValue(row[c].ToString(), doubleQuot));
                        }
                    }
                    writer.WriteLine(string.Join(",", list.ToArray()));
                }
            }
        }
        private static string toCsvValue(string value, bool doubleQuot)
        {
            // Quotes a value when quoting is forced or when the value contains a comma, quote, CR
            // or LF, and doubles any inner quotes. For example ab"c becomes "ab""c".
            bool quote = doubleQuot || value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0;
            return quote ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        public static bool isReadFKAC163()
        {
            // Fetches the per-type counts again on every call; nothing is cached.
            DataTable tblCount = clsDataAccess.getDataTypeCount();
            return getDataTypeCount("FKAC163", tblCount) > 0;
        }

        public static bool isReadDataType(string dataType)
        {
            DataTable tblCount = clsDataAccess.getDataTypeCount();
            // Normalizes first, so asking about TKAB052 checks the TKAB051 count.
            return getDataTypeCount(getDataType(dataType), tblCount) > 0;
        }

        public static int getDataTypeCount(string dataType, DataTable tbl)
        {
            string sql = "データ種別 = '{0}'";
            // dataType is formatted into a DataTable.Select filter on データ種別. Only the first
            // match's cnt is used, and no match gives 0.
            DataRow[] rows = tbl.Select(string.Format(sql, dataType));
            return (rows.Length == 0) ? 0 : mm40Database.sqlCInt(rows[0]["cnt"]);
        }

        public static int getHokenjaNo(string hokenjaNo)
        {
            // For example "０１２３４５" becomes "012345" and then "12345", which gives 12345. An empty
            // or non-numeric result leaves num at 0, because TryParse sets it to 0 on failure.
            string tmp = getHankakuZeroTrim(hokenjaNo);
            int num = 0;
            int.TryParse(tmp, out num);
            return num;
        }

        public static string getHankakuZeroTrim(string buff)
        {
            // StrConv with Narrow converts full-width characters to half-width before leading
            // zeros are removed. An all-zero input such as "000" becomes "".
            return VB.Strings.StrConv(buff, VB.VbStrConv.Narrow, 0).TrimStart(new char[1] { '0' });
        }

        public static bool isDataBaseExpansion()
        {
            return mm60dbConvert.mmUtils.mmGetDb変更レベル() >= 620;
        }

        public static string[] getSelectFiles()
        {
            System.Collections.Specialized.StringCollection list = Properties.Settings.Default.SelectFiles;
            // Returns null when the setting has never been saved; otherwise returns the stored
            // paths as a new array.
            return list == null ? null : list.Cast<string>().ToArray();
        }

    }

    /// <summary>
    /// Flags are meant to be OR-ed together, so FileLoad|Yokonarabi is 3. Start is zero and means
    /// no flag is set.
    /// </summary>
    public class StatusBit
    {
        public const int Start = 0x00000;
        public const int FileLoad = 0x00001;
        public const int Yokonarabi = 0x00002;
        public const int Error = 0x00004;
    }

    public class DataGridViewNullImageCell : DataGridViewImageCell
    {
        /// <summary>
        /// Returning null as the formatted value means a cell without an image draws nothing
        /// instead of the default placeholder image.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return null;
        }

        /// <summary>
        /// New rows start with no image rather than the default placeholder.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return null;
            }
        }
    }
}
