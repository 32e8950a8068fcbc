/*
 * Reads a Shift_JIS comma-delimited file whose first row carries the insurer number, data type and
 * creation timestamp, the second row the column titles, an optional code row for FKAC171, then
 * data rows and a last line holding a record count. It also tracks the file's registration row in
 * mm70_登録_設定ファイル. Construction runs doInit: it parses the file name, looks up the database row,
 * validates the header rows through readHeader, closes the reader and reads the footer count. Any
 * failure only fills ErrorMessage and the other Error fields, which isError reports. A caller must
 * call readHeader again before nextData, because doInit leaves the reader closed. saveSetting or
 * saveSetting2 then inserts or updates the registration row.
 */
using mm50simple;
using mm50toolbox;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// CSVファイルリーダー
    /// </summary>
    class clsCsvFileReader
    {
        // ヘッダの列名
        private const String HEADER_TITLE_CSV_FKAC131 = "保険者番号,ファイル通番,レコード通番,保険者名,実施年月日自元号,実施年月日自,実施年月日至元号,実施年月日至,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,氏名カナ,被保険者名漢字,通称名使用フラグ,通称名カナ,通称名漢字,性別,性別名称,生年月日元号,生年月日,年齢,行政区コード,行政区名称,地区統計用コード,地区名称,郵便番号,電話番号,詳細健診有無区分,詳細健診実施区分,受診勧奨判定区分,受診勧奨対象者,判定結果Ａ,判定結果Ｂ,服薬１,服薬２,服薬３,服薬有無,受診日元号,受診日,健診機関番号,広域連合番号";
        /// <summary>
        /// The longer FKAC131 layout is the base layout with two extra trailing columns; setHeader
        /// accepts either one.
        /// </summary>
        private const String HEADER_TITLE_CSV_FKAC131_20240916 = HEADER_TITLE_CSV_FKAC131 + ",受診券整理番号,支援相当該当区分";
        /// <summary>
        /// Shared prefix of the FKAC163/164 layouts; it ends with a comma so the suffix constants
        /// below join onto it without a separator of their own.
        /// </summary>
        private const String HEADER_TITLE_CSV_FKAC16X = "保険者番号,広域連合番号,被保険者証記号,被保険者証番号,生年月日元号,生年月日,性別,個人番号,データ管理番号１,受診券整理番号,健診実施年月日,健診機関コード,ＣＤＡセクションコード,検査項目コード,実施未実施区分コード,測定不可能区分コード,一連検査グループコード,結果情報タイプ,検査結果コード,実施理由・所見,測定値,検査法コード,基準下限値,基準上限値,結果解釈コード,食後経過時間,判断医師氏名,";
        /// <summary>
        /// The FKAC163 and FKAC164 layouts differ only in the first suffix column; getTitle renames
        /// 受診券発行保険者 to 健診実施保険者, so both layouts give the same dictionary keys.
        /// </summary>
        private const String HEADER_TITLE_CSV_FKAC163 = HEADER_TITLE_CSV_FKAC16X + "受診券発行保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        private const String HEADER_TITLE_CSV_FKAC163_20240916 = HEADER_TITLE_CSV_FKAC16X + "健診実施保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        private const String HEADER_TITLE_CSV_FKAC164 = HEADER_TITLE_CSV_FKAC163;
        private const String HEADER_TITLE_CSV_FKAC164_20240916 = HEADER_TITLE_CSV_FKAC163_20240916;
        private const String HEADER_TITLE_CSV_TKAB051 = "保険者番号,ファイル通番,レコード通番,郵便番号,住所外字フラグ,住所１,住所２,受診者氏名カナ,被保険者名漢字,被保険者名漢字外字フラグ,通称名使用フラグ,通称名カナ,通称名漢字,通称名漢字外字フラグ,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,備考１,備考２,交付西暦年,交付年月日コード,交付年月日元号,交付年月日,受診券整理番号,性別,性別名称,生年月日西暦年,生年月日コード,生年月日元号,生年月日,年齢,有効期限西暦年,有効期限コード,有効期限元号,有効期限,基本項目個別負担区分,基本項目個別負担額,基本項目個別同時実施額,基本項目個別負担率,基本項目集団負担区分,基本項目集団負担額,基本項目集団同時実施額,基本項目集団負担率,貧血個別負担区分,貧血個別負担額,貧血個別同時実施額,貧血個別負担率,貧血集団負担区分,貧血集団負担額,貧血集団同時実施額,貧血集団負担率,心電図個別負担区分,心電図個別負担額,心電図個別同時実施額,心電図個別負担率,心電図集団負担区分,心電図集団負担額,心電図集団同時実施額,心電図集団負担率,眼底個別負担区分,眼底個別負担額,眼底個別負担率,眼底集団負担区分,眼底集団負担額,眼底集団負担率,生活機能チェック個別負担区分,生活機能チェック個別負担額,生活機能チェック個別負担率,生活機能チェック集団負担区分,生活機能チェック集団負担額,生活機能チェック集団負担率,生活機能検査個別負担区分,生活機能検査個別負担額,生活機能検査個別負担率,生活機能検査集団負担区分,生活機能検査集団負担額,生活機能検査集団負担率,追加項目個別負担区分,追加項目個別負担額,追加項目個別負担率,追加項目集団負担区分,追加項目集団負担額,追加項目集団負担率,人間ドック個別負担区分,人間ドック個別負担額,人間ドック個別負担率,人間ドック個別上限額,人間ドック集団負担区分,人間ドック集団負担額,人間ドック集団負担率,人間ドック集団上限額,公印区分,保険者所在地,住所漢字外字フラグ,保険者電話番号,保険者名称,保険者名漢字外字フラグ,契約とりまとめ機関名,支払代行機関番号,支払代行機関名,裁量区分,広域連合番号,市町村名,再発行事由,国保組合区分,集合契約参加都道府県";
        /// <summary>
        /// The TKAB layout is the base TKAB051 title row with six serum creatinine columns
        /// appended; setHeader accepts either one for all four TKAB types.
        /// </summary>
        private const String HEADER_TITLE_CSV_TKAB051_CSVI_20190201 = HEADER_TITLE_CSV_TKAB051 + ",血清クレアチニン個別負担区分,血清クレアチニン個別負担額,血清クレアチニン個別負担率,血清クレアチニン集団負担区分,血清クレアチニン集団負担額,血清クレアチニン集団負担率";

        //ファイル情報
        public String FullName = "";
        /// <summary>
        /// File name without directory; setProperties splits it on underscores to get Hokenja and
        /// FileType.
        /// </summary>
        public String Name = "";
        public String FileType = "";
        /// <summary>
        /// Insurer number taken from the first underscore-separated part of the file name, or from
        /// the database when the file is missing.
        /// </summary>
        public String Hokenja = "";
        /// <summary>
        /// A non-empty value marks the reader as failed (see isError); the first failing check sets
        /// it and later steps return early.
        /// </summary>
        public String ErrorMessage = "";
        public HeaderData Header = new HeaderData();
        public FooterData Footer = new FooterData();
        /// <summary>
        /// Key of the registration row, built by createFileKey as data type, underscore and a
        /// sequence number.
        /// </summary>
        public String FileKey = "";
        /// <summary>
        /// Bit flags of the registration state; flag 4 is set when the file no longer exists, and
        /// saveSetting uses it to stamp the current time as the creation date.
        /// </summary>
        public int Status = 0;
        // データベース
        public Boolean ExistsDb = false;
        // ファイル
        public Boolean ExistsFile = false;
        public DateTime ReadDate = DateTime.Now;

        /// <summary>
        /// ファイルの管理情報
        /// </summary>
        public DateTime CreateDate = DateTime.Now;
        /// <summary>
        /// Record count stored in the database, loaded only by readDb(true) for a missing file.
        /// </summary>
        public int LineSize = 0;

        /// <summary>
        /// Where the error was found: a field name, its column position in the header row ("0" when
        /// not a single column) and the offending value.
        /// </summary>
        public String ErrorField = "";
        public String ErrorColNum = "";
        public String ErrorValue = "";

        // ファイルリーダー
        private Microsoft.VisualBasic.FileIO.TextFieldParser reader = null;

        /// <summary>
        /// ファイルの全体を取得する
        /// ⇒フッダ情報とか
        /// </summary>
        /// <param name="fullName"></param>
        public clsCsvFileReader(String fullName)
        {
            // An existing path gets the full validation; a missing path can only be described from
            // its database row.
            if (System.IO.File.Exists(fullName))
            {
                this.doInit(new System.IO.FileInfo(fullName));
            }
            else
            {
                this.FullName = fullName;
                this.ExistsFile = false;
                // Setting ErrorMessage makes isError true, so callers treat the object as failed
                // even though the database details are loaded.
                this.ErrorMessage = "ファイルが削除されています";

                // データベースが存在するか？ファイルが存在するか チェック
                readDb(true);
                // 登録済みの状態に応じて作成日時と件数を保持する
                if ((clsFunc.isStatus(this.Status, 1) || clsFunc.isStatus(this.Status, 2))) 
                {
                    // When clsFunc.isStatus holds for the stored status with 1 or 2, the
                    // registered creation date and count are copied into Header and Footer, so a
                    // later saveSetting writes them back instead of an unset date and a zero
                    // count.
                    Header.CreateDate = CreateDate;
                    Footer.LineSize = LineSize;
                }
                //保存はしないので削除したことにしておく
                this.Status |= 4;
            }
        }

        /// <summary>
        /// ファイルの全体を取得する
        /// ⇒フッダ情報とか
        /// </summary>
        /// <param name="file"></param>
        public clsCsvFileReader(System.IO.FileInfo file)
        {
            this.doInit(file);
        }

        /// <summary>
        /// デストラクタ
        /// クローズする
        /// </summary>
        ~clsCsvFileReader()
        {
            // close checks isOpen and nulls the reader, so running it here after an explicit close
            // does nothing.
            this.close();
        }


        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="file"></param>
        private void doInit(System.IO.FileInfo file)
        {

            // The catch below also covers exceptions thrown inside readHeader and Footer.doInit,
            // such as a malformed timestamp, a code row longer than the title row or a last line
            // that is not a number.
            try
            {
                // When the file name is malformed, the method returns before readDb, so FileKey
                // stays empty and Status stays 0.
                this.setProperties(file);
                // ファイルに問題がある場合はは２行目以降は取得しない
                // 情報保持のためクラスだけ作成しておく
                if (this.isError())
                {
                    return;
                }

                // データベースが存在するか？ファイルが存在するか チェック
                readDb();

                // ファイルが削除されている場合はエラーテーブルに登録する
                if (!file.Exists)
                {
                    // FileInfo can describe a file that was already deleted, which this branch
                    // catches; Status gets flag 4 in the same way as in the string constructor.
                    this.ExistsFile = false;
                    this.ErrorMessage = "ファイルが削除されています";
                    this.ErrorField = "ファイル";
                    this.ErrorColNum = "0";
                    this.Status |= 4;
                    return;
                }

                // ファイルのヘッダーを取得する
                this.readHeader();
                // 閉じてからフッダを取得する
                this.close();
                // The footer opens its own FileStream, so the parser is closed first; the reader
                // is therefore closed once construction ends.
                this.Footer.doInit(file);

            }
            catch (System.Exception e)
            {
                // 想定外の例外
                this.ErrorMessage = "ファイルの形式が連合会と一致しません";
                // The exception text is kept in ErrorValue, since the message itself is generic.
                this.ErrorField = "ヘッダ 、フッダ";
                this.ErrorColNum = "0";
                this.ErrorValue = e.Message;
            }
        }

        /// <summary>
        /// 各種プロパティの設定
        /// </summary>
        /// <param name="file"></param>
        private void setProperties(System.IO.FileInfo file)
        {
            // FullName is also the lookup key that readDb uses in the database.
            this.FullName = file.FullName;
            this.Name = file.Name;

            // FKAC171のファイル名は区切りが一つ多い
            int wCount = Name.Contains(clsConst.TYPE_FKAC171) ? 5 : 4;

            // Example: a name of four underscore-separated parts gives Hokenja from part one and
            // FileType from part two; FKAC171 names must have exactly five parts.
            String[] w = Name.Split('_');
            if (w.Count() != wCount)
            {
                // On a name mismatch, FileType is still guessed as the first known type contained
                // anywhere in the name, or left empty, so the error can be filed under a type.
                this.FileType = clsFunc.getAllDataTypes().FirstOrDefault(t => this.Name.Contains(t))  ?? "";
                this.ErrorMessage = "ファイルの形式が連合会と一致しません";
                this.ErrorField = "ファイル名";
                this.ErrorColNum = "0";
                return;
            }

            this.Hokenja = w[0];
            this.FileType = w[1];
        }


        /// <summary>
        /// ヘッダの取得
        /// </summary>
        /// <returns></returns>
        private bool setHeader()
        {
            // Returns false on any format problem, with the Error fields set; readHeader then
            // skips checkHeader.
            bool ret = true;
            // 保険者と作成日付を設定
            string titleCheckWK;
            IEnumerable<string> titleCheck;

            try
            {
                // The first row is consumed here and the second one below; the reader must be at
                // the start of the file, which readHeader ensures.
                this.Header.setHeaderInfo(reader.ReadFields());

                // 列名を取得
                string[] titles = reader.ReadFields();
                // The titles are rejoined with commas so that layouts can be compared as whole
                // strings; one extra, missing or reordered column fails the exact checks below.
                titleCheckWK = String.Join(",", titles);
                // Built lazily and used only for FKAC171: each fixed column is passed through
                // HEADER_CHANGE when it has a replacement name there.
                titleCheck = clsConst.FKAC171_FIX_COL.Select(col => clsConst.HEADER_CHANGE.ContainsKey(col) ? clsConst.HEADER_CHANGE[col] : col);
                // Each known type accepts its original layout or its longer layout; any other
                // mismatch throws into the catch below.
                if (clsConst.TYPE_FKAC131.Equals(this.FileType))
                {
                    if (!HEADER_TITLE_CSV_FKAC131.Equals(titleCheckWK))
                    {
                        if (!HEADER_TITLE_CSV_FKAC131_20240916.Equals(titleCheckWK))
                        {
                            throw new System.Exception();
                        }
                    }
                }
                if (clsConst.TYPE_FKAC163.Equals(this.FileType))
                {
                    if (!HEADER_TITLE_CSV_FKAC163.Equals(titleCheckWK))
                    {
                        if (!HEADER_TITLE_CSV_FKAC163_20240916.Equals(titleCheckWK))
                        {
                            throw new System.Exception();
                        }
                    }
                }
                if (clsConst.TYPE_FKAC164.Equals(this.FileType))
                {
                    if (!HEADER_TITLE_CSV_FKAC164.Equals(titleCheckWK))
                    {
                        if (!HEADER_TITLE_CSV_FKAC164_20240916.Equals(titleCheckWK))
                        {
                            throw new System.Exception();
                        }
                    }
                }
                // FKAC171 is checked loosely: every mapped fixed column only has to appear
                // somewhere, so other columns and any column order are allowed.
                if (clsConst.TYPE_FKAC171.Equals(this.FileType))
                {
                    if (!titleCheck.All(col => titles.Contains(col)))
                    {
                        throw new System.Exception();
                    }
                }
                // Types not listed in any branch get no title check at all.
                if ("TKAB051".Equals(this.FileType) || "TKAB052".Equals(this.FileType) || "TKAB061".Equals(this.FileType) || "TKAB062".Equals(this.FileType))
                {
                    if (!HEADER_TITLE_CSV_TKAB051.Equals(titleCheckWK) && !HEADER_TITLE_CSV_TKAB051_CSVI_20190201.Equals(titleCheckWK))
                    {
                        throw new System.Exception();
                    }
                }

                // Titles are stored only after validation, in deduplicated and renamed form, and
                // nextData uses them as dictionary keys.
                this.Header.setTitles(titles);

            }
            catch (System.Exception)
            {
                // This also catches a file that ends before the two rows, because ReadFields then
                // returns null and the next step throws.
                this.ErrorMessage = "ファイルの形式が連合会と一致しません";
                this.ErrorField = "ヘッダ";
                this.ErrorColNum = "0";
                ret = false;
            }
            return ret;
        }

        /// <summary>
        ///  ヘッダの情報をチェック
        /// </summary>
        private Boolean checkHeader()
        {
            // Checks only run after setHeader has succeeded, so the Header fields are already
            // filled.
            Boolean ret = false;

            // ファイル種別のチェック
            if (!this.Header.DataType.Equals(FileType))
            {
                this.ErrorMessage = string.Format("{0}が一致しません", (object)"データ種別");
                this.ErrorField = "データ種別";
                // ErrorColNum gives the position in the first header row: the data type is field 2
                // and the insurer number field 1.
                this.ErrorColNum = "2";
                this.ErrorValue = this.Header.DataType;
            }
            else if (!clsFunc.getHokenjaNo(this.Header.Hokenja).Equals(clsFunc.getHokenjaNo(this.Hokenja)))
            {
                this.ErrorMessage = string.Format("{0}が一致しません", (object)"保険者番号");
                this.ErrorField = "保険者番号";
                this.ErrorColNum = "1";
                this.ErrorValue = Header.Hokenja;
            }
            else
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// ヘッダを読む
        /// </summary>
        public void readHeader()
        {
            // Closing and reopening rewinds to the first line, so this can be called again after
            // doInit has closed the reader; on success the reader is left just before the first
            // data row.
            this.close();
            this.open();

            // 列名は列数チェックのためにデータからも作成しておく
            if (!this.setHeader())
            {
                return;
            }

            // 保険者とファイルのタイプをチェックする
            if (!this.checkHeader())
            {
                return;
            }

            // ファイルだけの行の取得
            if (this.FileType == clsConst.TYPE_FKAC171)
            {
                //コード⾏読込
                this.Header.setJRACCode(reader.ReadFields());
                // The bool result is discarded; a failure is seen only through the Error fields
                // and isError.
                this.checkJRACCode();
            }
        }

        /// <summary>
        /// JRACCodeのチェック
        /// </summary>
        /// <returns></returns>
        private bool checkJRACCode()
        {
            bool ret = false;
            // The master table of test items is queried each time; its 項目コード column is the set of
            // valid codes.
            DataTable dtKensaKomoku = clsDataAccess.getKensaKomokuData();
            List<String> errKomoku = new List<String>();

            // JRACCodeがない行が指定されていないかチェックする
            if (this.Header.JRACCode_Title.Count == 0)
            {
                this.ErrorMessage = string.Format("JRACコードが指定された行が存在しません。", new object[0]);
                this.ErrorField = "JRACCode";
                this.ErrorColNum = "0";
            }
            else
            {
                // JRACコードが存在しないものを列挙する
                var noExistKomoku = this.Header.JRACCode_Title.Where(d => !dtKensaKomoku.AsEnumerable().Any(r => r["項目コード"].ToString().Equals(d.Key))).Select(d => d.Key);
                // それぞれのエラーコードごとのを確認する
                foreach (string komoku in noExistKomoku)
                {
                    // Every column holding the unknown code is reported with its title, for
                    // example a code at index 3 becomes the code, "：" and Titles[3]; this relies
                    // on the code row and Titles sharing column positions.
                    errKomoku.AddRange(Header.JRACCodeList.Select((item, index) => new { Item = item, Index = index }).Where(item => item.Item == komoku).Select(i => i.Item + "：" + Header.Titles[i.Index]));
                }
                // The errors are joined into ErrorValue so that all unknown codes are shown at
                // once.
                if (errKomoku.Count() > 0)
                {
                    this.ErrorMessage = string.Format("マスタに無いJRACコードが指定されています。", new object[0]);
                    this.ErrorField = "JRACCode";
                    this.ErrorColNum = "0";
                    this.ErrorValue = string.Join(",", errKomoku);
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 連合会データの取得
        /// np変わったら手を入れる。文字コードとかデータの形式とかそれぞれの連合会ごとに！！
        /// </summary>
        /// <returns></returns>
        public Dictionary<String, String> nextData()
        {
            // 先に1行取得してエラーじゃないか、最終行か確認する。
            if (this.reader.EndOfData)
            {
                // Returns null both at end of input and at the footer row, so callers read until
                // null.
                return null;
            }
            {
                // Requires an open reader placed after the header rows; after construction that
                // means calling readHeader first, or the reader is null.
                String[] w = this.reader.ReadFields();

                // 先頭列だけに値があるフッダ行はデータとしない
                if (!w[0].Equals("") && w.Count(s => !s.Equals("")) == 1)
                {
                    // Example: a row like "125,,," has only its first field filled and is taken as
                    // the count line, which ends reading.
                    return null;
                }

                // ヘッダの列数とデータの列数が違う場合は列ずれするのでエラーとする
                if (w.Length > this.Header.Titles.Length)
                {
                    // Rows with more fields than titles throw here, outside any catch; rows with
                    // fewer fields are accepted and simply lack the keys of their missing columns.
                    throw new System.Exception("ヘッダとデータが一致していません。" + String.Format("({0}列と{1}列)", this.Header.Titles.Length, w.Length));
                }

                Dictionary<string, string> newdata = new Dictionary<string, string>();
                int count = 0;
                int cnt = w.Length;
                String title = "";
                String data = "";


                count = 0;
                while (count < cnt)
                {
                    title = Header.Titles[count];
                    data = w[count];
                    // The 個人番号 column is normalized through clsFunc.getHankakuZeroTrim before
                    // storing; every other value is kept as read.
                    if ("個人番号".Equals(title))
                    {
                        newdata.Add(title, clsFunc.getHankakuZeroTrim(data));

                    }
                    else
                    {
                        newdata.Add(title, data);
                    }
                    count++;
                }

                return this.changeCsvData(newdata);
            }
        }


        /// <summary>
        /// CSVの情報を変更する
        /// </summary>
        /// <returns></returns>
        private Dictionary<String, String> changeCsvData(Dictionary<String, String> data)
        {

            // Types without a case pass through unchanged.
            switch (this.FileType)
            {
                // 保険者番号がファイルの保険者と違う場合は保険者名を空にする
                case clsConst.TYPE_FKAC131:

                   
                    // Leading zeros are removed on both sides before comparison, so "00123" and
                    // "123" count as the same insurer and the name is kept.
                    if (!this.Hokenja.TrimStart('0').Equals(data["保険者番号"].TrimStart('0')))
                    {
                        data["保険者名"] = "";
                    }

                    break;

                case clsConst.TYPE_FKAC163:
                case clsConst.TYPE_FKAC164:
                case clsConst.TYPE_FKAC171:

                    // These keys come from setTitles: the second 受診券整理番号 becomes 受診券整理番号２, and
                    // 利用券整理番号 is always renamed 利用券整理番号２. Reading a key that is absent from a
                    // short row throws KeyNotFoundException.
                    if (!this.Hokenja.TrimStart('0').Equals(data["健診実施保険者"].TrimStart('0')))
                    {
                        data["受診券整理番号２"] = "";
                    }
                    if (!this.Hokenja.TrimStart('0').Equals(data["利用券発行保険者"].TrimStart('0')))
                    {
                        data["利用券整理番号２"] = "";
                    }

                    break;
            }

            return data;
        }

        /// <summary>
        /// エラーかどうか
        /// </summary>
        /// <returns></returns>
        public Boolean isError()
        {
            // Every check in this class reports failure by setting ErrorMessage, so its length
            // alone decides the result.
            return ErrorMessage.Length > 0;
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        public void open()
        {
            // A second open is a no-op and keeps the current read position; readHeader calls close
            // first so that it can rewind.
            if (this.isOpen())
            {
                return;
            }

            // The data is decoded as Shift_JIS, while the footer is read separately as UTF-8.
            reader = new Microsoft.VisualBasic.FileIO.TextFieldParser(FullName, Encoding.GetEncoding("Shift_JIS"));
            // 区切り文字はコンマ
            reader.TextFieldType = FieldType.Delimited;
            reader.Delimiters = clsConst.CSV_DELIMITERS;
        }

        /// <summary>
        /// ファイルを開いているか
        /// </summary>
        /// <returns></returns>
        public Boolean isOpen()
        {
            return reader != null;
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        public void close()
        {
            if (this.isOpen())
            {
                reader.Close();
                reader.Dispose();
            }
            // Nulling the reader lets isOpen report false and makes a repeated close harmless.
            reader = null;
        }

        /// <summary>
        /// データベースを参照する
        /// </summary>
        /// <returns></returns>
        public void readDb(Boolean propertySet = false)
        {



            // The file is identified by its full path, so the same file under another path counts
            // as a separate registration.
            String strSQL = @"
                select 
                    [fileKey],
                    [状態],
                    [保険者番号],
                    [作成日時],
                    [件数],
                    [データ種別],
                    [読み込み日]
                from 
                    {table}
                where
                    [ファイル名] = '{fileName}'
            ";
            strSQL = strSQL.Replace("{table}", "mm70_登録_設定ファイル");
            // Single quotes in the path are doubled to keep the string literal intact.
            strSQL = strSQL.Replace("{fileName}", this.FullName.Replace("'", "''"));

            DataTable dt = clsDataBase.getInstance().doSqlQuery(strSQL);

            if (dt.Rows.Count == 0)
            {
                // 未登録
                this.FileKey = createFileKey(false);
                // For an unregistered file the key is only provisional; insertDb generates it
                // again just before inserting.
                this.ExistsDb = false;
            }
            else
            {
                // 登録済み
                this.FileKey = dt.Rows[0]["fileKey"].ToString();
                this.Status = mm40Database.sqlCInt(dt.Rows[0]["状態"]);
                this.ReadDate = (DateTime)dt.Rows[0]["読み込み日"];
                // A registered row overrides the data type parsed from the file name.
                this.FileType = dt.Rows[0]["データ種別"].ToString();
                this.ExistsDb = true;

                // propertySet is used for a missing file, where the header and name parsing never
                // ran; the casts to DateTime require non-null columns.
                if (propertySet)
                {
                    this.Hokenja = dt.Rows[0]["保険者番号"].ToString();
                    this.LineSize = mm40Database.sqlCInt(dt.Rows[0]["件数"]);
                    this.CreateDate = (DateTime)dt.Rows[0]["作成日時"];
                    System.IO.FileInfo fi = new System.IO.FileInfo(this.FullName);
                    this.Name = fi.Name;
                }

            }

        }

        /// <summary>
        /// 保存
        /// </summary>
        public int saveSetting(int status)
        {
            // The database is read again first, so ExistsDb and FileKey reflect the current row
            // and the call chooses between update and insert correctly.
            Dictionary<String, String> data = new Dictionary<String, String>();
            this.readDb();

            DateTime dtCreateDate = this.Header.CreateDate;
            // When status carries flag 4, the current time is written as the creation date in
            // place of the header timestamp.
            if (clsFunc.isStatus(status, 4))
            {
                dtCreateDate = DateTime.Now;
            }
            data.Add("ファイル名", this.FullName);
            data.Add("状態", status.ToString());
            data.Add("保険者番号", this.Hokenja);
            data.Add("作成日時", dtCreateDate.ToString("yyyy/MM/dd HH:mm:ss"));
            data.Add("件数", this.Footer.LineSize.ToString());
            data.Add("データ種別", this.FileType);
            data.Add("fileKey", this.FileKey);
            this.Status = status;

            return this.ExistsDb ? this.updateDb(data) : this.insertDb(data);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public int saveSetting2(int status)
        {
            // Same as saveSetting except that it skips readDb and relies on ExistsDb and FileKey
            // from construction.
            Dictionary<String, String> data = new Dictionary<String, String>();

            DateTime dtCreateDate = this.Header.CreateDate;
            if (clsFunc.isStatus(status, 4))
            {
                dtCreateDate = DateTime.Now;
            }
            data.Add("ファイル名", this.FullName);
            data.Add("状態", status.ToString());
            data.Add("保険者番号", this.Hokenja);
            data.Add("作成日時", dtCreateDate.ToString("yyyy/MM/dd HH:mm:ss"));
            data.Add("件数", this.Footer.LineSize.ToString());
            data.Add("データ種別", this.FileType);
            data.Add("fileKey", this.FileKey);
            this.Status = status;

            return this.ExistsDb ? this.updateDb(data) : this.insertDb(data);
        }

        /// <summary>
        /// インサートする
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int insertDb(Dictionary<String, String> data)
        {
            String strSQL = @"insert into [{table}] (
                   [fileKey],
                   [ファイル名],
                   [状態],
                   [保険者番号],
                   [作成日時],
                   [件数],
                   [データ種別],
                   [読み込み日] )
               values (
                   @fileKey,
                   @ファイル名,
                   @状態,
                   @保険者番号,
                   @作成日時,
                   @件数,
                   @データ種別,
                   GETDATE() )";

            strSQL = strSQL.Replace("{table}", "mm70_登録_設定ファイル");

            // The key is recomputed using the count of rows with this data type, replacing the
            // provisional key from readDb.
            this.FileKey = this.createFileKey(true);
            data["fileKey"] = this.FileKey;

            return clsDataBase.getInstance().doExecuteQuery(strSQL, data);
        }

        /// <summary>
        /// 登録データを更新
        /// </summary>
        /// <param name="data"></param>
        private int updateDb(Dictionary<String, String> data)
        {
            // Only the state, count, creation date and read date change; the file name, insurer
            // and data type keep their inserted values.
            String strSQL = @"
                update [{table}] 
                set
                   [状態]       = @状態,
                   [件数]       = @件数,
                   [作成日時]   = @作成日時,
                   [読み込み日] = GETDATE()
                where
                   [fileKey]    = @fileKey";

            strSQL = strSQL.Replace("{table}", "mm70_登録_設定ファイル");
            return clsDataBase.getInstance().doExecuteQuery(strSQL, data);
        }

        /// <summary>
        /// ファイルに割り当てるキーを作成する
        /// </summary>
        /// <returns></returns>
        private String createFileKey(Boolean connectFlg = false)
        {
            // Example: with three rows already of type T, the count is 3 and the key becomes
            // "T_4".
            String strSQL = @"
                select 
                    count([データ種別])
                from 
                    {table}
                where
                    [データ種別] = '{dataType}'
            ";

            strSQL = strSQL.Replace("{table}", "mm70_登録_設定ファイル");
            strSQL = strSQL.Replace("{dataType}", FileType.Replace("'", "''"));

            int cnt = 0;
            // connectFlg selects whether the count is read through clsDataBase.createCommand or
            // through doSqlQueryCount; both add 1.
            if (connectFlg)
            {
                // 他の処理が同時に走った場合にインデックスの衝突を防ぐためトランザクションに入れる
                using (SqlDataReader result = clsDataBase.getInstance().createCommand(strSQL).ExecuteReader())
                {
                    while (result.Read())
                    {
                        cnt = result.GetInt32(0) + 1;
                    }
                    result.Close();
                }
            }
            else
            {
                cnt = clsDataBase.getInstance().doSqlQueryCount(strSQL) + 1;
            }

            return String.Format("{0}_{1}", FileType, cnt);
        }

        /// <summary>
        /// ヘッダ情報クラス
        /// </summary>
        internal class HeaderData
        {
            public String Hokenja = "";
            public String DataType = "";

            public DateTime CreateDate;

            public String[] Titles = new String[] { };

            public String[] JRACCodeList = new String[] { };
            public Dictionary<String, String> JRACCode_Title = new Dictionary<String, String>();


            /// <summary>
            /// ヘッダの情報をセットする
            /// </summary>
            /// <param name="data"></param>
            internal void setHeaderInfo(String[] data)
            {
                // ヘッダ項目
                // 保険者番号、ファイル種別、作成日、
                this.Hokenja = data[0];
                this.DataType = data[1];
                // 作成日付は年月日までは取得しようがないので時分も含める
                // 分を作成日付に反映しないと重複が発生する
                this.CreateDate = DateTime.ParseExact(data[2] + data[3], "yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }

            /// <summary>
            /// タイトルの設定
            /// </summary>
            /// <param name="data"></param>
            internal void setTitles(String[] data)
            {
                // タイトルを重複しないように変更する
                HashSet<String> titles = new HashSet<String>();
                string title = "";
                foreach (string str in data)
                {
                    // Empty titles come back empty from getTitle and are skipped, so Titles can
                    // hold fewer entries than the row.
                    title = this.getTitle(titles, str, 1);
                    if (title.Length == 0)
                    {
                        continue;
                    }
                    titles.Add(title);
                }
                this.Titles = titles.ToArray();
            }

            /// <summary>
            /// タイトルの取得
            /// </summary>
            /// <param name="titles"></param>
            /// <param name="title"></param>
            /// <returns></returns>
            private String getTitle(HashSet<String> titles, String title, int idx = 1)
            {
                // These renames bypass the duplicate check, so a repeated occurrence returns a
                // name already in the set and HashSet.Add leaves it out.
                if (title.Equals("受診券発行保険者"))
                {
                    // 受診券発行保険者は健診実施保険者に読み替える
                    return "健診実施保険者";
                }

                if (title.Equals("利用券整理番号"))
                {
                    // 利用券整理番号は利用券整理番号２に読み替える
                    return title + "２";
                }

                // 同じカラムのチェック
                string ret = title;
                if (idx > 1)
                {
                    // Repeated titles get a full-width counter: the second 受診券整理番号 becomes
                    // 受診券整理番号２, and the recursion keeps counting until it finds an unused name.
                    ret = title + Microsoft.VisualBasic.Strings.StrConv(idx.ToString(), Microsoft.VisualBasic.VbStrConv.Wide);
                }
                if (titles.Contains(ret))
                {
                    ret = this.getTitle(titles, title, ++idx);
                }

                return ret;
            }

            /// <summary>
            /// 数検査データのコードを保存する
            /// </summary>
            /// <param name="data"></param>
            internal void setJRACCode(String[] data)
            {
                // Each non-empty code maps to the title in the same column, and only the first
                // column with a given code is kept; a code row longer than Titles throws here.
                Dictionary<String, String> JRACCode_Title = new Dictionary<String, String>();
                // コード行が既に設定されている場合はエラーとしたいのであとで検出できるようにする
                for (int i = 0; i < data.Length; i++)
                {
                    if (!String.IsNullOrEmpty(data[i]))
                    {
                        if (!JRACCode_Title.ContainsKey(data[i])) JRACCode_Title.Add(data[i], this.Titles[i]);
                    }
                }

                this.JRACCode_Title = JRACCode_Title;
                // The raw row is kept as well, so checkJRACCode can find every column position of
                // a code.
                this.JRACCodeList = data;
            }

        }

        /// <summary>
        /// フッダ情報
        /// </summary>
        internal class FooterData
        {
            public Int32 LineSize = 0;
            internal void doInit(System.IO.FileInfo file)
            {
                // At most the last 1024 bytes are read, which is assumed to contain the whole last
                // line.
                Byte[] buffer = (file.Length >= 1024) ? new Byte[1024] : new Byte[file.Length];

                String strBuffer = "";
                //ファイルオープン
                using (System.IO.FileStream fs = new System.IO.FileStream(file.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    //ファイルの最後尾のバイト数分の場所にカーソルを移動する。
                    fs.Seek(file.Length - buffer.Length, System.IO.SeekOrigin.Begin);
                    fs.Read(buffer, 0, buffer.Length);
                    // Only digits and commas of the last line are used, and those bytes decode the
                    // same as in Shift_JIS.
                    strBuffer = Encoding.UTF8.GetString(buffer);
                    strBuffer = clsFunc.TrimCrLf(strBuffer);
                    fs.Close();
                }

                // 最終行だけ
                String[] w = strBuffer.Split('\n');
                strBuffer = w[w.Length - 1];
                strBuffer = strBuffer.Trim(',');
                // Example: a tail ending in "\n125,,," gives "125" after trimming commas and a
                // count of 125; an empty file or a non-numeric last line throws, and doInit
                // reports that as a format error.
                this.LineSize = int.Parse(strBuffer);
            }
        }
    }
}
