/*
 * Holds the fixed texts and values shared by the import: user messages and error messages, several
 * of them string.Format templates with numbered placeholders, plus database table, view and
 * stored-procedure names, CSV file-name and header definitions, item-name mapping dictionaries,
 * and a few UI and progress numbers. Everything is const or static readonly. The one computed
 * value, SETTING_MAP_DATA, is filled once during static initialization by GetSettingMapData. Old
 * and new header layouts are kept as separate comma-joined strings.
 */
using System.Collections.Generic;
using System.Drawing;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public static class clsConst
    {
        #region メッセージ

        /// <summary>
        /// This text and MSG_FILE_DIALOG have no placeholders, so they can be shown as they are,
        /// without string.Format.
        /// </summary>
        public const string MSG_FOLDER_DIALOG = "連合会データが格納されているフォルダを選択してください";
        public const string MSG_FILE_DIALOG = "連合会データのCSVファイルを選択してください";
        /// <summary>
        /// Its only placeholder is {0}. string.Format given no value for it throws a
        /// FormatException, so one argument must always be passed.
        /// </summary>
        public const string MSG_APP_CLOSE = "{0}を終了してもよろしいですか？";
        /// <summary>
        /// The embedded \r\n splits the question into two lines when it is shown. It has no
        /// placeholders.
        /// </summary>
        public const string MSG_ALL_CANCEL = "全ての処理を終了して、初期状態に戻しますか？\r\n初期に戻した場合は、画面も閉じられます";
        /// <summary>
        /// Each of the three placeholders uses the custom format #,0, which groups thousands and
        /// prints at least one digit. For example, string.Format(MSG_PROGRESS_READ, 1500, 3000,
        /// 1500) gives 1,500/3,000, then a full-width space, then 1,500 and the trailing text. Zero
        /// prints as 0. Grouping applies only to numeric arguments; a string argument is printed
        /// unchanged.
        /// </summary>
        public const string MSG_PROGRESS_READ = "{0:#,0}/{1:#,0}　{2:#,0}件目処理中";
        /// <summary>
        /// This is fixed text with no placeholders, so it needs no formatting call.
        /// </summary>
        public const string MSG_PROGRESS_CANCEL = "中断しました";
        /// <summary>
        /// It takes one value in {0}, placed ahead of the completion wording.
        /// </summary>
        public const string MSG_PROGRESS_END = "{0}が完了しました";
        /// <summary>
        /// It takes one value in {0}, placed at the start of the question.
        /// </summary>
        public const string MSG_DATA_TYPE_CLEAR = "{0}のデータをクリアしますか？";
        /// <summary>
        /// {0} sits alone between two \r\n breaks. A value that itself holds \r\n-joined lines
        /// therefore shows as a block between the two fixed sentences.
        /// </summary>
        public const string MSG_CHANGE_FOLDER = "取り込みフォルダが変更されたか、ファイルが削除されました。\r\n{0}\r\nのデータをクリアします、宜しいですか？";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string MSG_FOLDER_CHANGE = "正しいフォルダを選択するか、再読み込みを押してください";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string MSG_MULTI_HOKENJA = "保険者番号が複数存在しています、取り込みファイルを見直してください";
        /// <summary>
        /// Two \r\n pairs put a blank line between the value in {0} and the overwrite question that
        /// follows.
        /// </summary>
        public const string MSG_CSV_FILE_EXISTS = "{0}\r\n\r\nは既に存在します。上書きしますか？";
        /// <summary>
        /// Here the blank line comes before {0}, so the value is shown under the fixed confirmation
        /// text.
        /// </summary>
        public const string MSG_CSV_FILE_SAVE = "保存しました。\r\n\r\n{0}";
        /// <summary>
        /// The \r\n separates the warning from the question. Like the next four messages, it has no
        /// placeholders.
        /// </summary>
        public const string MSG_STOP = "中断を行うと、処理中のデータを全て元に戻します。\r\n中断しますか？";
        public const string MSG_RELOAD = "データをクリアします、宜しいですか？";
        /// <summary>
        /// This is fixed text. A literal brace in any of these messages would make string.Format
        /// throw, so texts meant for formatting must not contain one.
        /// </summary>
        public const string MSG_HANTEI = "判定処理を行っています。しばらくお待ちください";
        public const string MSG_DATA_ZERO = "登録対象データがありません。";
        public const string MSG_UPDATE_END = "データの登録が完了しました。";

        #endregion メッセージ

        #region エラーメッセージ

        /// <summary>
        /// This is the only CSV error text here with a placeholder. {0} takes the name of the item
        /// that failed to match.
        /// </summary>
        public const string ERR_MSG_CSV_UNMATCH_DATA = "{0}が一致しません";
        /// <summary>
        /// No placeholders, like the other CSV error texts from here through
        /// ERR_MSG_CSV_NO_JRACCODE.
        /// </summary>
        public const string ERR_MSG_CSV_HEADER = "ファイルの形式が連合会と一致しません";
        public const string ERR_MSG_CSV_FILE_FORMAT = "ファイルの形式が連合会と一致しません";
        public const string ERR_MSG_CSV_DATA = "ヘッダとデータが一致していません。";
        /// <summary>
        /// This one text covers two different conditions, a row-count mismatch and unreadable rows,
        /// so it alone does not tell which one happened.
        /// </summary>
        public const string ERR_MSG_CSV_DATA_COUNT = "実データ件数とフッタのデータ件数が一致しないか、または、エラーで読み込めない行がありました";
        public const string ERR_MSG_CSV_NO_FIELD = "存在しない項目が設定されています";
        public const string ERR_MSG_CSV_REQUIRED = "必須項目が設定されてません";
        public const string ERR_MSG_CSV_FIELD_TYPE = "型が一致しません";
        public const string ERR_MSG_CSV_LENGTH_OVER = "桁数がオーバーしています";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string ERR_MSG_CSV_HOKENJA = "保険者番号が一致しません";
        public const string ERR_MSG_CSV_DELETE = "ファイルが削除されています";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string ERR_MSG_CSV_JRACCODE = "マスタに無いJRACコードが指定されています。";
        public const string ERR_MSG_CSV_NO_JRACCODE = "JRACコードが指定された行が存在しません。";
        /// <summary>
        /// {0} is shown inside square brackets. The \r\n puts the instruction on its own second
        /// line.
        /// </summary>
        public const string ERR_MSG_NEXT_PROCESS = "エラーがある為[{0}]処理は行えません\r\n先にエラーを解決してください";
        /// <summary>
        /// This uses the same layout as the message above: one value in brackets, then a second
        /// line with the instruction. It needs one argument.
        /// </summary>
        public const string ERR_MSG_NO_TORIKOMI = "未取り込みのデータが存在する為、[{0}]処理が行えません\r\n先に[取り込み]を行ってください。";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string ERR_MSG_FILE_SELECT = "取り込み対象のファイルを指定してください。";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string ERR_MSG_YOKO_CREATE_TABLE = "横並びテーブルの作成に失敗しました";
        public const string ERR_MSG_YOKO_HOKENJANO = "保険者番号の取得に失敗しました";
        /// <summary>
        /// It is built from four literals joined with +. Because every piece is a constant, the
        /// result is still a compile-time const. Each \r\n starts a new line, so the message shows
        /// as four lines and needs no formatting.
        /// </summary>
        public const string ERR_MSG_DATE_TYPE_READ = "FKAC171 または " +
                                                     "\r\nFKAC131 または FKAC163 が未取り込みの為、" +
                                                     "\r\n[次へ]の処理は行えません" +
                                                     "\r\n先に取り込みを行ってください。";
        /// <summary>
        /// This text and the selection messages down to ERR_MSG_DUPLICATE have no placeholders.
        /// </summary>
        public const string ERR_MSG_SELECT_DUPLICATE = "個人識別項目 を選択している場合は、システムのデータ項目を選択してください";
        /// <summary>
        /// The \r\n puts the request to select at least one item on a second line.
        /// </summary>
        public const string ERR_MSG_NO_SELECT_DUPLICATE = "システムのデータ項目が１つも選択されていません。\r\n１つ以上選択してください";
        /// <summary>
        /// The \r\n puts the sentence saying the same item cannot be chosen on a second line.
        /// </summary>
        public const string ERR_MSG_KOJIN_DUPLICATE = "システムのデータ項目に同じ項目が選択されています。\r\n同じ項目は、選択できません。";
        /// <summary>
        /// This uses the same two-line layout as the message above.
        /// </summary>
        public const string ERR_MSG_WARIATE_DUPLICATE = "マルチマーカーに同じ項目が選択されています。\r\n同じ項目は、選択できません。";
        public const string ERR_MSG_WARIATE_NO_SET = "選択されていない項目があります。";
        /// <summary>
        /// Two bracketed item names on the first line are followed by the rule on a second line.
        /// </summary>
        public const string ERR_MSG_DUPLICATE = "[新規と重複]と[割り当て]で同じ項目が選択されています\r\n同じ項目は、選択できません。";
        /// <summary>
        /// This is fixed text with no placeholders.
        /// </summary>
        public const string ERR_MSG_DATA_SAVE = "データ内にエラーがあります。CSV出力機能を使用してください。";
        /// <summary>
        /// The \r\n puts the parenthesised note on its own line. It has no placeholders.
        /// </summary>
        public const string ERR_MSG_HANTEI = "判定処理が終了していませんので、再度判定を行ってください。\r\n（種類選択画面で「判定する」ボタン押下）";

        #endregion エラーメッセージ

        #region テーブル名

        /// <summary>FKAC131</summary>
        public const string TABLE_FKAC131 = "mm70_登録_FKAC131";
        /// <summary>FKAC163</summary>
        public const string TABLE_FKAC163 = "mm70_登録_FKAC163";
        /// <summary>FKAC164</summary>
        public const string TABLE_FKAC164 = "mm70_登録_FKAC164";
        /// <summary>TKAB051</summary>
        public const string TABLE_TKAB051 = "mm70_登録_TKAB051";
        /// <summary>TKAB061</summary>
        public const string TABLE_TKAB061 = "mm70_登録_TKAB061";
        /// <summary>FKAC171</summary>
        public const string TABLE_FKAC171 = "mm70_登録_FKAC171";
        /// <summary>FKAC171</summary>
        public const string TABLE_FKAC171_SETTING = "mm70_登録_FKAC171_設定";
        /// <summary>log</summary>
        public const string TABLE_LOG = "mm70_登録_ログ読み込み";
        /// <summary>設定</summary>
        public const string TABLE_SETTING = "mm70_登録_設定ファイル";
        /// <summary>設定割当</summary>
        public const string TABLE_SETTING_MAP = "mm70_登録_設定割当";
        /// <summary>横並び</summary>
        public const string TABLE_YOKONARABI = "mm70_登録_横並び";
        /// <summary>横並び</summary>
        public const string TABLE_YOKONARABI_SAVE_V = "mm70_登録_横並び_登録用_v";
        /// <summary>横並び_表示用</summary>
        public const string TABLE_YOKONARABI_VIEW_V = "mm70_登録_横並び_表示用_v";
        /// <summary>健診結果_v</summary>
        public const string TABLE_KENSHIN_KK_V = "mm70_登録_健診結果_v";
        /// <summary>検査項目コード対応</summary>
        public const string TABLE_KENSA_KOMOKU = "mm70_m検査項目コード対応";
        /// <summary>検査項目コード</summary>
        public const string TABLE_KENSA = "mm70_m検査項目コード";

        #endregion テーブル名

        #region ストアド名

        /// <summary>日付変換 西暦→和暦</summary>
        public const string SP_WAREKI_CHANGE = "mm和暦変換";
        /// <summary>0埋め</summary>
        public const string SP_ZERO_PADDING = "mmゼロ埋め";

        #endregion ストアド名

        #region csvファイルタイプ

        /// <summary>CSVファイル拡張子</summary>
        public const string CSV_FILE_TYPE = "*{0}*.csv";
        /// <summary>CSVファイル区切り文字列</summary>
        public static readonly string[] CSV_DELIMITERS = { "," };
        /// <summary>FKAC131ファイル名判定文字列</summary>
        public const string TYPE_FKAC131 = "FKAC131";
        /// <summary>FKAC163ファイル名判定文字列</summary>
        public const string TYPE_FKAC163 = "FKAC163";
        /// <summary>FKAC164ファイル名判定文字列</summary>
        public const string TYPE_FKAC164 = "FKAC164";
        /// <summary>FKAC171ファイル名判定文字列</summary>
        public const string TYPE_FKAC171 = "FKAC171";
        /// <summary>TKAB051ファイル名判定文字列</summary>
        public const string CSV_TYPE_TKAB051 = "TKAB051";
        /// <summary>TKAB052ファイル名判定文字列</summary>
        public const string CSV_TYPE_TKAB052 = "TKAB052";
        /// <summary>TKAB061ファイル名判定文字列</summary>
        public const string CSV_TYPE_TKAB061 = "TKAB061";
        /// <summary>TKAB062ファイル名判定文字列</summary>
        public const string CSV_TYPE_TKAB062 = "TKAB062";
        /// <summary>CSVファイル名の制御文字列を除いたサイズ</summary>
        public const int CSV_FILE_NAME_FIELD_SIZE = 4;
        /// <summary>CSVファイル名の制御文字列を除いたサイズ</summary>
        public const int CSV_FILE_NAME_FIELD_SIZE_FKCA171 = 5;
        /// <summary>CSVヘッダーの制御文字列を除いたサイズ</summary>
        public const int CSV_HEADER_FIELD_SIZE = 4;
        /// <summary>横並びプログレスステップ数</summary>
        public const int YOKO_PROG_STEP = 2;
        /// <summary>横並びプログレスカウント数</summary>
        public const int YOKO_PROG_COUNT = 8;
        /// <summary>横並びプログレス全体回数</summary>
        public const int YOKO_TOTAL_COUNT = 16;
        /// <summary>文字列から連合会フォーマットに変換</summary>
        public static readonly Dictionary<string, string> ITEM_CHANGE_DIC = new Dictionary<string, string>()
        {
            {"[個人番号]","[個人番号]"},
            {"[保険者番号]","[個人_保険者番号]"},
            {"[被保険者証記号]","[個人_被保険者証等記号]"},
            {"[被保険者証番号]","[個人_被保険者証等番号]"},
            {"[データ管理番号１]","[個人_整理用番号２]"},
            {"[氏名カナ]","[個人_名前カナ]"},
            {"[被保険者名漢字]","[個人_名前漢字]"},
            {"[性別]","[個人_性別]"},
            {"[生年月日]","[個人_生年月日]"},
            {"[年齢]","[個人_年度末年齢]"},
            {"[郵便番号]","[個人_郵便番号]"},
            {"[電話番号]","[個人_電話]"},
            {"[住所]","[個人_住所]"},
            {"[健診実施年月日]","[実施年月日]"},
            {"[受診券整理番号]","[個人_受診券整理番号]"},
            {"[利用券整理番号]","[個人_利用券整理番号]"},
        };
        /// <summary>マルチマーカーチェック項目</summary>
        public static readonly string[] MULTI_MARKER_KEY = { "個人番号", "個人_名前漢字", "個人_名前カナ", "個人_性別",                          "個人_生年月日", "個人_保険者番号", "個人_被保険者証等記号", "個人_被保険者証等番号", "個人_家族コード", "個人_分類１", "個人_分類２", "個人_分類３", "個人_整理用番号１", "個人_整理用番号２" };
        /// <summary>FKAC171固定項目</summary>
        public static readonly string[] FKAC171_FIX_COL = {"保険者番号","広域連合番号","被保険者証記号","被保険者証番号","氏名カナ","氏名漢字","通称名使用フラグ","通称名カナ","通称名漢字","生年月日元号","生年月日","性別","個人番号","郵便番号","住所","番地","方書","電話番号１","電話番号２","電話番号３","行政区コード","地区統計用コード","（発送用）郵便番号","（発送用）住所","（発送用）番地","（発送用）方書","（発送用）電話番号","データ管理番号１","受診券整理番号","健診実施年月日","健診機関コード","健診実施保険者","受診券整理番号２","利用券発行保険者","利用券整理番号２"};
        /// <summary>FKAC131ヘッダー(旧形式)</summary>
        public const string FKAC131_1_HEADER = "保険者番号,ファイル通番,レコード通番,保険者名,実施年月日自元号,実施年月日自,実施年月日至元号,実施年月日至,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,氏名カナ,被保険者名漢字,通称名使用フラグ,通称名カナ,通称名漢字,性別,性別名称,生年月日元号,生年月日,年齢,行政区コード,行政区名称,地区統計用コード,地区名称,郵便番号,電話番号,詳細健診有無区分,詳細健診実施区分,受診勧奨判定区分,受診勧奨対象者,判定結果Ａ,判定結果Ｂ,服薬１,服薬２,服薬３,服薬有無,受診日元号,受診日,健診機関番号,広域連合番号";
        /// <summary>FKAC131ヘッダー(新形式)</summary>
        public const string FKAC131_2_HEADER = "保険者番号,ファイル通番,レコード通番,保険者名,実施年月日自元号,実施年月日自,実施年月日至元号,実施年月日至,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,氏名カナ,被保険者名漢字,通称名使用フラグ,通称名カナ,通称名漢字,性別,性別名称,生年月日元号,生年月日,年齢,行政区コード,行政区名称,地区統計用コード,地区名称,郵便番号,電話番号,詳細健診有無区分,詳細健診実施区分,受診勧奨判定区分,受診勧奨対象者,判定結果Ａ,判定結果Ｂ,服薬１,服薬２,服薬３,服薬有無,受診日元号,受診日,健診機関番号,広域連合番号,受診券整理番号,支援相当該当区分";
        /// <summary>FKAC163ヘッダー(旧形式)</summary>
        public const string FKAC163_1_HEADER = "保険者番号,広域連合番号,被保険者証記号,被保険者証番号,生年月日元号,生年月日,性別,個人番号,データ管理番号１,受診券整理番号,健診実施年月日,健診機関コード,ＣＤＡセクションコード,検査項目コード,実施未実施区分コード,測定不可能区分コード,一連検査グループコード,結果情報タイプ,検査結果コード,実施理由・所見,測定値,検査法コード,基準下限値,基準上限値,結果解釈コード,食後経過時間,判断医師氏名,受診券発行保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        /// <summary>FKAC163ヘッダー(新形式)</summary>
        public const string FKAC163_2_HEADER = "保険者番号,広域連合番号,被保険者証記号,被保険者証番号,生年月日元号,生年月日,性別,個人番号,データ管理番号１,受診券整理番号,健診実施年月日,健診機関コード,ＣＤＡセクションコード,検査項目コード,実施未実施区分コード,測定不可能区分コード,一連検査グループコード,結果情報タイプ,検査結果コード,実施理由・所見,測定値,検査法コード,基準下限値,基準上限値,結果解釈コード,食後経過時間,判断医師氏名,健診実施保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        /// <summary>FKAC164ヘッダー(旧形式)</summary>
        public const string FKAC164_1_HEADER = "保険者番号,広域連合番号,被保険者証記号,被保険者証番号,生年月日元号,生年月日,性別,個人番号,データ管理番号１,受診券整理番号,健診実施年月日,健診機関コード,ＣＤＡセクションコード,検査項目コード,実施未実施区分コード,測定不可能区分コード,一連検査グループコード,結果情報タイプ,検査結果コード,実施理由・所見,測定値,検査法コード,基準下限値,基準上限値,結果解釈コード,食後経過時間,判断医師氏名,受診券発行保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        /// <summary>FKAC164ヘッダー(新形式)</summary>
        public const string FKAC164_2_HEADER = "保険者番号,広域連合番号,被保険者証記号,被保険者証番号,生年月日元号,生年月日,性別,個人番号,データ管理番号１,受診券整理番号,健診実施年月日,健診機関コード,ＣＤＡセクションコード,検査項目コード,実施未実施区分コード,測定不可能区分コード,一連検査グループコード,結果情報タイプ,検査結果コード,実施理由・所見,測定値,検査法コード,基準下限値,基準上限値,結果解釈コード,食後経過時間,判断医師氏名,健診実施保険者,受診券整理番号,利用券発行保険者,利用券整理番号";
        /// <summary>TKAB0XXヘッダー(旧形式)</summary>
        public const string TKAB0XX_1_HEADER = "保険者番号,ファイル通番,レコード通番,郵便番号,住所外字フラグ,住所１,住所２,受診者氏名カナ,被保険者名漢字,被保険者名漢字外字フラグ,通称名使用フラグ,通称名カナ,通称名漢字,通称名漢字外字フラグ,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,備考１,備考２,交付西暦年,交付年月日コード,交付年月日元号,交付年月日,受診券整理番号,性別,性別名称,生年月日西暦年,生年月日コード,生年月日元号,生年月日,年齢,有効期限西暦年,有効期限コード,有効期限元号,有効期限,基本項目個別負担区分,基本項目個別負担額,基本項目個別同時実施額,基本項目個別負担率,基本項目集団負担区分,基本項目集団負担額,基本項目集団同時実施額,基本項目集団負担率,貧血個別負担区分,貧血個別負担額,貧血個別同時実施額,貧血個別負担率,貧血集団負担区分,貧血集団負担額,貧血集団同時実施額,貧血集団負担率,心電図個別負担区分,心電図個別負担額,心電図個別同時実施額,心電図個別負担率,心電図集団負担区分,心電図集団負担額,心電図集団同時実施額,心電図集団負担率,眼底個別負担区分,眼底個別負担額,眼底個別負担率,眼底集団負担区分,眼底集団負担額,眼底集団負担率,生活機能チェック個別負担区分,生活機能チェック個別負担額,生活機能チェック個別負担率,生活機能チェック集団負担区分,生活機能チェック集団負担額,生活機能チェック集団負担率,生活機能検査個別負担区分,生活機能検査個別負担額,生活機能検査個別負担率,生活機能検査集団負担区分,生活機能検査集団負担額,生活機能検査集団負担率,追加項目個別負担区分,追加項目個別負担額,追加項目個別負担率,追加項目集団負担区分,追加項目集団負担額,追加項目集団負担率,人間ドック個別負担区分,人間ドック個別負担額,人間ドック個別負担率,人間ドック個別上限額,人間ドック集団負担区分,人間ドック集団負担額,人間ドック集団負担率,人間ドック集団上限額,公印区分,保険者所在地,住所漢字外字フラグ,保険者電話番号,保険者名称,保険者名漢字外字フラグ,契約とりまとめ機関名,支払代行機関番号,支払代行機関名,裁量区分,広域連合番号,市町村名,再発行事由,国保組合区分,集合契約参加都道府県";
        /// <summary>TKAB0XXヘッダー(新形式)</summary>
        public const string TKAB0XX_2_HEADER = "保険者番号,ファイル通番,レコード通番,郵便番号,住所外字フラグ,住所１,住所２,受診者氏名カナ,被保険者名漢字,被保険者名漢字外字フラグ,通称名使用フラグ,通称名カナ,通称名漢字,通称名漢字外字フラグ,被保険者証記号,被保険者証番号,個人番号,データ管理番号１,備考１,備考２,交付西暦年,交付年月日コード,交付年月日元号,交付年月日,受診券整理番号,性別,性別名称,生年月日西暦年,生年月日コード,生年月日元号,生年月日,年齢,有効期限西暦年,有効期限コード,有効期限元号,有効期限,基本項目個別負担区分,基本項目個別負担額,基本項目個別同時実施額,基本項目個別負担率,基本項目集団負担区分,基本項目集団負担額,基本項目集団同時実施額,基本項目集団負担率,貧血個別負担区分,貧血個別負担額,貧血個別同時実施額,貧血個別負担率,貧血集団負担区分,貧血集団負担額,貧血集団同時実施額,貧血集団負担率,心電図個別負担区分,心電図個別負担額,心電図個別同時実施額,心電図個別負担率,心電図集団負担区分,心電図集団負担額,心電図集団同時実施額,心電図集団負担率,眼底個別負担区分,眼底個別負担額,眼底個別負担率,眼底集団負担区分,眼底集団負担額,眼底集団負担率,生活機能チェック個別負担区分,生活機能チェック個別負担額,生活機能チェック個別負担率,生活機能チェック集団負担区分,生活機能チェック集団負担額,生活機能チェック集団負担率,生活機能検査個別負担区分,生活機能検査個別負担額,生活機能検査個別負担率,生活機能検査集団負担区分,生活機能検査集団負担額,生活機能検査集団負担率,追加項目個別負担区分,追加項目個別負担額,追加項目個別負担率,追加項目集団負担区分,追加項目集団負担額,追加項目集団負担率,人間ドック個別負担区分,人間ドック個別負担額,人間ドック個別負担率,人間ドック個別上限額,人間ドック集団負担区分,人間ドック集団負担額,人間ドック集団負担率,人間ドック集団上限額,公印区分,保険者所在地,住所漢字外字フラグ,保険者電話番号,保険者名称,保険者名漢字外字フラグ,契約とりまとめ機関名,支払代行機関番号,支払代行機関名,裁量区分,広域連合番号,市町村名,再発行事由,国保組合区分,集合契約参加都道府県,血清クレアチニン個別負担区分,血清クレアチニン個別負担額,血清クレアチニン個別負担率,血清クレアチニン集団負担区分,血清クレアチニン集団負担額,血清クレアチニン集団負担率";
        /// <summary>FKAC171ヘッダー変更項目</summary>
        public static readonly Dictionary<string, string> HEADER_CHANGE = new Dictionary<string, string>()
            { 
                {"受診券整理番号２","受診券整理番号"},
                {"利用券整理番号２","利用券整理番号"},
            };
        /// <summary>設定ファイル割当先固定項目</summary>
        public static readonly string[] SETTING_MAP_DATA = GetSettingMapData();

        /// <summary>
        /// 心電図有無JLAC10
        /// </summary>
        public const string JLAC10_SHINDENZU_UMU = "9A110160700000011";
        /// <summary>
        /// 医師の診断JLAC10
        /// </summary>
        public const string JLAC10_ISHI_SHINDAN = "9N511000000000049";
        /// <summary>
        /// HbA1C_NGSP JLAC10
        /// </summary>
        public const string JLAC10_HBA1C_NGSP = "3D046000001999902";
        /// <summary>
        /// HbA1C_JDS JLAC10
        /// </summary>
        public const string JLAC10_HBA1C_JDS = "3D045000001999902";

        #endregion csvファイルタイプ

        #region エラーファイル

        /// <summary>
        /// エラーファイル作成
        /// </summary>
        public const string ERROR_LIST_FILE_NAME = "{0}\\error_{1}.csv";

        #endregion エラーファイル

        /// <summary>
        /// ページパネル表示位置
        /// </summary>
        public static readonly Point PAGE_PANEL_LOCATION = new Point(88, 112);

        /// <summary>
        /// ページ数表示プログレス数
        /// </summary>
        public const int PROGRESS_SHOW_COUNT = 500;

        /// <summary>
        /// エラーファイル出力エンコード
        /// </summary>
        public const string ERR_CSV_ENCODING = "UTF-8";

        /// <summary>
        /// XMLの型指定の定数（文字列）
        /// </summary>
        public const string XML_DATA_TYPE_STRING = "ST";

        /// <summary>
        /// テーブル作成文定数(項目定義)
        /// </summary>
        public const string SQL_CREATE_ITEM_TEMP = "[{0}]  varchar(256),\r\n";

        /// <summary>
        /// テーブル作成文定数(項目定義)
        /// </summary>
        public const string SQL_CREATE_ITEM_TEMP_ST = "[{0}] nvarchar(256),\r\n";

        /// <summary>
        /// 設定ファイル割当追加項目取得
        /// </summary>
        private static string[] GetSettingMapData()
        {
            // Names are added in a fixed order, the twenty note items first and then the three
            // category items, giving 23 entries.
            var ret = new List<string>();
            // The bounds are inclusive, so i runs from 1 through 20.
            for (int i = 1; i <= 20; i++)
            {
                // StrConv with VbStrConv.Wide turns the digits of i into full-width digits. So i =
                // 1 gives 健診_備考１, and i = 20 gives 健診_備考２０, made of two full-width digits. This
                // matches the full-width digits used in item names elsewhere in this class.
                ret.Add(string.Format("健診_備考{0}", Microsoft.VisualBasic.Strings.StrConv(i.ToString(), Microsoft.VisualBasic.VbStrConv.Wide)));
            }
            // This runs from 1 through 3, appended after the notes. The names it produces, such as
            // 個人_分類３ for i = 3, are the same strings listed in MULTI_MARKER_KEY.
            for (int i = 1; i <= 3; i++)
            {
                ret.Add(string.Format("個人_分類{0}", Microsoft.VisualBasic.Strings.StrConv(i.ToString(), Microsoft.VisualBasic.VbStrConv.Wide)));
            }
            // The array is made once, when the static field initializer for SETTING_MAP_DATA runs,
            // and every later read shares that same instance.
            return ret.ToArray();
        }
    }
}
