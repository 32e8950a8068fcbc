/*
 * Exports one category of rows from the view mm70_登録_横並び_登録用_v to a CSV file, with a second CSV
 * that holds the setting map. The three export buttons share btnCsvOut_Click, and each button's
 * Tag supplies the category. Load fills YokonarabiItemDic with the view's column names, so Load
 * must run before any export. A click asks for a folder and builds both file names from the
 * settings table. If a file already exists, the user is asked whether to overwrite it. The code
 * then selects the dictionary's columns filtered on [新規重複] and writes both tables.
 */
using mm50simple;
using mm50toolbox;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// CSV出力ダイアログ
    /// </summary>
    public partial class DialogCsvOutput : Form
    {

        /// <summary> 横並びに定義されている項目 </summary>
        private Dictionary<string, int> YokonarabiItemDic = new Dictionary<string, int>();
        /// <summary> 出力フォルダ </summary>
        private string OutputFolder = "";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="outputFolder">出力フォルダ</param>
        public DialogCsvOutput(string outputFolder)
        {
            // Creating the folder here means the folder dialog can open on OutputFolder later;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(outputFolder);
            OutputFolder = outputFolder;
            InitializeComponent();
        }


        /// <summary>
        /// 画面ロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogCsvOutput_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;
            // Once the icon and colour are set, the next line builds the column dictionary. Every
            // export reads that dictionary, so exporting depends on this handler having run.
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);

            //横並びに定義されている項目を取得
            YokonarabiItemDic = createYokonarabiItemDic();
        }


        /// <summary>
        /// CSV出力ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCsvOut_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts at OutputFolder. An empty result ends the click without
                // writing anything.
                string vFolder = clsFunc.showFolderDialog(this.Handle, OutputFolder);
                if (!(vFolder.Length > 0))
                {
                    return;
                }
                // The Tag holds 新規, 重複 or 不明. That text becomes both the value compared with
                // [新規重複] in the query and the suffix of both file names.
                string vDupKbn = ((Button)sender).Tag.ToString();

                outputCsv(vFolder, vDupKbn);
            }
            catch (Exception ex)
            {
                // Errors from the folder dialog, the query or the file writing are shown here
                // instead of being rethrown, so the dialog stays open.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 画面クローズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 横並びに定義されている項目一覧を作成する
        /// </summary>
        /// <returns>横並びに定義されている項目一覧</returns>
        private Dictionary<string, int> createYokonarabiItemDic()
        {
            // Maps each column name of the registration view to the value that
            // clsFunc.createKenshinMonshinDic gives for it, or to 0 when that dictionary lacks the
            // name. The export reads only the keys.
            Dictionary<string, int> vRtn = new Dictionary<string, int>();
            //項目名と月の対応辞書（問診票の項目のために作成した辞書を流用）
            Dictionary<string, int> vTaioDic = clsFunc.createKenshinMonshinDic();
            //横並びに定義されている項目を取得
            DataTable tblYokonarabi =clsDataAccess.getColumnInfo("mm70_登録_横並び_登録用_v");

            List<string> vList = new List<string>();

            //横並びに定義されている項目を取得
            string vColName = "";
            foreach (DataRow dr in tblYokonarabi.Rows)
            {
                vColName = dr["COLUMN_NAME"].ToString();

                //対応辞書の文意の項目ならすべての月に反映
                if (vTaioDic.ContainsKey(vColName))
                {
                    vRtn.Add(vColName, vTaioDic[vColName]);
                }
                else
                {
                    //対応辞書の文意以外の項目
                    vRtn.Add(vColName, 0);
                }
            }
            return vRtn;

        }

        /// <summary>
        /// CSVの出力を実行。
        /// </summary>
        /// <param name="folder">出力フォルダ</param>
        /// <param name="dupKbn">出力ボタンのタグであり、新規、重複、不明の区分</param>
        private void outputCsv(string folder,string dupKbn)
        {
            // After the check, index 0 holds the data CSV path and the last index holds the 割り当て
            // CSV path.
            List<string> vFile = null;

            //すでにファイルが存在している場合は、警告を表示
            if (showMessageExistsFile(folder, dupKbn,out vFile)) return;

            //横並びの全項目を項目リストで持ってくる
            List<string> vItemList = null;

            DataTable tbl = null;

            //項目一覧作成
            vItemList = createYokoItemList(this.YokonarabiItemDic);
            // The column list and the category together produce the rows that are written to
            // vFile[0].
            tbl = getCsvDataTable(dupKbn, vItemList);
            //出力結果をCSV化
            clsFunc.outputCsv(vFile[0], tbl, true);



            //設定マップ（割り当てをCSV化）
            tbl = clsDataAccess.getCsvSettingMapData();
            //出力結果をCSV化
            clsFunc.outputCsv(vFile[vFile.Count - 1], tbl, true);



            //処理結果メッセージ
            MessageBox.Show(string.Format("保存しました。\r\n\r\n{0}", string.Join("\r\n", vFile.ToArray())), "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// ファイルが存在している場合には、ダイアログを表示する
        /// </summary>
        /// <param name="folder">CSVの保存先</param>
        /// <param name="dupKbn">新規、重複、不明の区分</param>
        /// <returns></returns>
        private bool showMessageExistsFile(string folder, string dupKbn, out List<string> fileList)
        {
            // For example, insurer number 1234 and the stored creation time give "00001234_"
            // followed by the 14-digit time text.
            string vBasePath = getCsvFileNameTemplate();
            fileList = new List<string>();
            // Both paths take the form folder\base_kbn.csv and folder\base_kbn_割り当て.csv, so each
            // category gets its own pair of files.
            fileList.Add(string.Format("{0}\\{1}_{2}.csv", folder, vBasePath, dupKbn));
            fileList.Add(string.Format("{0}\\{1}_{2}_割り当て.csv", folder, vBasePath, dupKbn));
            
            string vExistFileSTR = "";
            DialogResult ret;

            foreach (string item in fileList)
            {
                if (File.Exists(item))
                {
                    //ファイルが存在している場合
                    vExistFileSTR += (vExistFileSTR.Length > 0 ? "\r\n" : "") + item;
                }
            }
            // When neither file exists, the method returns false and the export goes ahead with no
            // prompt.
            if (vExistFileSTR.Length == 0) return false;

            //どちらかのファイルが存在していればメッセージを表示して処理を抜ける

            ret = MessageBox.Show(string.Format("{0}\r\n\r\nは既に存在します。上書きしますか？", vExistFileSTR), "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // A true result tells outputCsv to stop, so any answer except Yes cancels the whole
            // export.
            return (ret != DialogResult.Yes);

        }
        /// <summary>
        /// ファイル名の予測をするためのテンプレート（２つ合致する場合は手作業）
        /// </summary>
        private string getCsvFileNameTemplate()
        {
            //  {0} は登録セットアップの登録先の保険者コード
            //{1}は取り込みセットアップから取った作成日時
            string ret = "{0:D8}_{1:yyyyMMddhhmmss}";
            // Only row 0 is read, so the settings table needs at least one row. 作成日時 must also
            // hold a DateTime for the cast to succeed.
            DataTable tbl = clsDataAccess.getCsvFileNameFromSettingTbl();
            // sqlCInt turns the insurer number into an int, and D8 pads it to eight digits, so
            // 1234 becomes 00001234.
            return string.Format(ret, mm40Database.sqlCInt(tbl.Rows[0]["保険者番号"]), (DateTime)tbl.Rows[0]["作成日時"]);
        }
        /// <summary>
        /// 横並びに定義されている項目名
        /// </summary>
        /// <param name="yokoDic">コードに変換する項目を持つ辞書</param>
        private List<string> createYokoItemList(Dictionary<string, int> yokoDic)
        {
            // Each key is wrapped in brackets, so 年齢 becomes [年齢]. The dictionary's enumeration
            // order sets the CSV column order.
            List<string> vItem = new List<string>();
            string x = "[{0}]";

            foreach (KeyValuePair<string, int> kvp in yokoDic)
            {
                vItem.Add(string.Format(x, kvp.Key));

            }
            return vItem;
        }
        /// <summary>
        /// CSVに変換するためのデータテーブルを作成
        /// </summary>
        /// <param name="dupKbn"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private DataTable getCsvDataTable(string dupKbn, List<string> item)
        {

            // The placeholders {item}, {table} and {kbn} are filled by plain text replacement
            // below.
            string vSql = "select {item} from {table} where [新規重複] = '{kbn}' order by [個人_整理用番号２], [実施年月日]";
            //並び順
            //   [個人_整理用番号２] 受診者番号が早い人順
            //   [実施年月日] 早い健診日順（古い健診の方を優先）
            vSql = vSql.Replace("{item}", string.Join(",", item.ToArray()));
            // The same view name is used when the column list is read, so the selected columns
            // match the view.
            vSql = vSql.Replace("{table}", "mm70_登録_横並び_登録用_v");
            vSql = vSql.Replace("{kbn}", dupKbn);
            // The result has one row per view row with the given category, sorted by person number
            // and then by the oldest exam date first.
            return clsDataBase.getInstance().doSqlQuery(vSql);


        }


    }
}
