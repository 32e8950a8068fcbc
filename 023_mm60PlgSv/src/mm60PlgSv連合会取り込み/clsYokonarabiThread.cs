/*
 * Builds the side-by-side table mm70_登録_横並び from imported union data inside one database
 * transaction, then recreates its registration and display views and reports counts. doRun
 * extracts examinees from FKAC171 or FKAC163, enriches them from FKAC131 and TKAB051/061, and
 * classifies each row as 新規, 不明 or 重複. It then spreads each examination item into its own column,
 * fills the doctor name, runs automatic correction and marks the settings table; doConfig repeats
 * only the classification and view steps. All SQL is built by text replacement of brace
 * placeholders, so a fragment must be inserted before the table placeholders it contains are
 * replaced. Progress and cancellation flow through OnProcess, which updates one clsProgressEvent
 * shared across the run.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    ///  横並び展開処理用スレッド
    /// </summary>
    class clsYokonarabiThread : clsAbstractThread
    {
        #region 定数

        /// <summary>
        /// プロセスモード
        /// </summary>
        private enum ProcessMode
        {
            /// <summary>
            /// Start raises OnProcessStart, Status checks the cancel flag before raising
            /// OnProcessStatus, and End raises OnProcessEnd; only Status can abort the run.
            /// </summary>
            Start,
            Status,
            End,
        }

        /// <summary>
        /// Placeholders replaced in the SQL templates: {kenshin} and {kyotsu_v} by the table names
        /// held in TblKenshin or TblKyotsu_v, and {table} by whichever target table the method
        /// names.
        /// </summary>
        private const string CHG_TBL_KENSHIN = "{kenshin}";
        private const string CHG_TBL_YOKONARABI = "{table}";
        private const string CHG_TBL_KYOTSU_V = "{kyotsu_v}";

        /// <summary>
        /// Per-key fragments where {0} is a DuplicateDic key in the side-by-side table and {1} its
        /// value in the compared table. The equality form compares both sides as varchar, the
        /// replace form first strips full-width and half-width spaces, and the IS NULL form feeds
        /// the 不明 test. Their {table} and {kenshin} markers are resolved only when the enclosing
        /// SQL is finished.
        /// </summary>
        private const string ITEM_DUP_WHERE_FORMAT = @"convert(varchar,{table}.{0}) = convert(varchar,{kenshin}.{1})";
        private const string ITEM_DUP_REP_WHERE_FORMAT = @"replace(replace({table}.{0}, '　', ''), ' ', '') = replace(replace({kenshin}.{1}, '　', ''), ' ', '')";
        private const string ITEM_NEW_WHERE_FORMAT = @"{table}.{0} IS NULL";

        #endregion

        #region プロパティ/変数

        /// <summary>
        /// 名寄せ条件
        /// </summary>
        public Dictionary<string, string> DuplicateDic = null;

        /// <summary>
        /// 団体ID
        ///  <para>0の場合は共通</para>
        /// </summary>
        public int 団体id = 0;

        /// <summary>
        /// 健診データテーブル名
        /// </summary>
        public string TblKenshin = "";

        /// <summary>
        /// 共通データdb系テーブル名
        /// </summary>
        public string TblKyotsu_v = "";

        /// <summary>
        /// Error message
        /// </summary>
        public string ErrorMessage = "";

        /// <summary>
        /// 出力先フォルダ
        /// </summary>
        public string OutputFolder = "";

        /// <summary>
        /// 保険者番号
        /// </summary>
        private string HokenjaNo = "";

        /// <summary>
        /// 置換ログファイル名
        /// </summary>
        private string ConvertLogFileName = "";

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsYokonarabiThread()
        {
        }

        /// <summary>
        /// 実行
        /// </summary>
        public override void doRun()
        {
            // The same item rows drive both the progress total and the per-item column updates in
            // updateKenshinData.
            DataTable itemTable = clsDataAccess.getYokonarabiItem();

            // プログレスイベント生成
            //  全体数： 決まった登録時イベント数 + 横持ち項目数
            clsProgressEvent e = new clsProgressEvent();
            // The 16 covers the fixed steps: Start adds 2 and seven status calls add 2 each (2 +
            // 7×2 = 16), while updateKenshinData adds 1 per item row. With 40 item rows the total
            // is 56, and the last status call reaches exactly 56.
            e.TotalCount = 16 + itemTable.Rows.Count;
            OnProcess(e, "初期処理を行います", ProcessMode.Start, 2);

            // 初期処理
            if (!init())
            {
                // init failures leave ErrorMessage set and end the run before any transaction is
                // opened, so nothing needs rolling back.
                e.Message = this.ErrorMessage;
                OnProcessEnd(e);
                return;
            }

            // Every step from extraction to marking the settings table shares one transaction; a
            // cancel raised by OnProcess or any database error lands in the catch and rolls it
            // back. View creation and counting follow the commit, so they run outside that
            // transaction.
            try
            {
                // トランザクション開始
                clsDataBase.getInstance().BeginTran();

                // 対象データの抽出
                OnProcess(e, "受診者を抽出しています");
                // A false result means the insert reported no rows, which ends the run with a
                // rollback instead of building views over an empty table.
                if (!insertMainData())
                {
                    // 受診者なし
                    clsDataBase.getInstance().Rollback();
                    e.Message = "受診者が存在しない為、終了しました";
                    OnProcessEnd(e);
                    return;
                }

                // 対象データから補足情報を更新
                OnProcess(e, "受診者のデータを展開しています");
                // The order matters: rows must exist before FKAC131 and address data enrich them,
                // and updateNewKbn must mark 不明 before updateDuplicateKbn, which skips 不明 rows.
                this.updateFKAC131();

                // 郵便番号から住所を取得
                OnProcess(e, "住所を登録しています");
                this.updateTAKB051_061();

                // 同担当者の新規/不明
                OnProcess(e, "健診結果の新規分/不明分を選り分けしています");
                this.updateNewKbn();

                // 同担当者の重複
                OnProcess(e, "健診結果の重複分を選り分けしています");
                this.updateDuplicateKbn();

                // 健診情報の更新
                this.updateKenshinData(itemTable, e);

                // 最後の健診担当者の更新
                OnProcess(e, "健康診断を実施した医師の氏名を読み込んでいます");
                this.updateIshi();

                // データの自動補正
                OnProcess(e, "データの自動補正を行っています");
                // The returned flag says whether a conversion log was written; it is carried past
                // the commit to createDuplicateCount, which only then publishes the log path.
                var logFlg = this.autoDataCorrection();

                // 設定ファイルの更新
                this.updateSetting();

                // コミット
                clsDataBase.getInstance().Commit();

                // 登録用横並びView登録処理
                clsYokonarabiView view = new clsYokonarabiView("mm70_登録_横並び_登録用_v",
                    TblKenshin, DuplicateDic);
                // The registration view is built with DuplicateDic while the display view below
                // gets null, so only the former receives the matching keys.
                view.団体id = 団体id;
                view.doCreate();

                // 表示用横並びView登録処理
                view = new clsYokonarabiView("mm70_登録_横並び_表示用_v",
                    TblKenshin, null);
                view.団体id = 団体id;
                view.doCreate();

                // 新規/重複集計
                createDuplicateCount(e, logFlg);

                // 終了
                OnProcess(e, "", ProcessMode.End, e.TotalCount);
            }
            catch(Exception ex)
            {
                // 異常
                clsDataBase.getInstance().Rollback();
                // The exception text becomes the user message, and IsException marks the event as
                // a failure rather than a normal end.
                e.Message = ex.Message;
                e.IsException = true;
                OnProcessEnd(e);
            }
        }

        /// <summary>
        /// 設定画面からの実行
        /// </summary>
        public void doConfig()
        {
            // プログレスイベント生成
            clsProgressEvent e = new clsProgressEvent();
            // Start adds 1 and the first status call adds 1, reaching 2; the second status call
            // would make 3, which exceeds the total, so Count stays at 2.
            e.TotalCount = 2;
            OnProcess(e, "初期処理を行います", ProcessMode.Start, 1);

            // 初期処理
            if (!init(false))
            {
                // init(false) skips table creation, so the rows already in mm70_登録_横並び are
                // reclassified rather than rebuilt.
                e.Message = this.ErrorMessage;
                OnProcessEnd(e);
                return;
            }

            // Only the two classification updates are in the transaction here; extraction,
            // enrichment and correction from doRun are not repeated, so false is passed as the log
            // flag.
            try
            {
                // トランザクション開始
                clsDataBase.getInstance().BeginTran();

                // 同担当者の新規/不明
                OnProcess(e, "健診結果の新規分/不明分を選り分けしています", ProcessMode.Status, 1);
                this.updateNewKbn();

                // 同担当者の重複
                OnProcess(e, "健診結果の重複分を選り分けしています", ProcessMode.Status, 1);
                this.updateDuplicateKbn();

                // コミット
                clsDataBase.getInstance().Commit();

                // 登録用横並びView登録処理
                clsYokonarabiView view = new clsYokonarabiView("mm70_登録_横並び_登録用_v",
                    TblKenshin, DuplicateDic);
                view.団体id = 団体id;
                view.doCreate();

                // 表示用横並びView登録処理
                view = new clsYokonarabiView("mm70_登録_横並び_表示用_v",
                    TblKenshin, null);
                view.団体id = 団体id;
                view.doCreate();

                // 新規/重複集計
                createDuplicateCount(e, false);

                // 終了
                OnProcess(e, "", ProcessMode.End, e.TotalCount);
            }
            catch (Exception ex)
            {
                // 異常
                clsDataBase.getInstance().Rollback();
                e.IsException = true;
                e.Message = ex.Message;
                OnProcessEnd(e);
            }
        }

        #region 初期処理

        /// <summary>
        /// 初期処理
        /// </summary>
        private bool init(bool isTableCreate = true)
        {
            // 横並びテーブル作成有無
            //  試験設定時、作る方は初回だけ
            if(isTableCreate)
            {
                // テーブル作成
                if (!this.createTable()) return false;
            }

            // 保険者番号
            HokenjaNo = clsDataAccess.getHokenjaNo();
            // An empty insurer number stops initialisation with a message instead of continuing.
            if (HokenjaNo.Length <= 0)
            {
                ErrorMessage = "保険者番号の取得に失敗しました";
                return false;
            }

            // Directory
            System.IO.Directory.CreateDirectory(OutputFolder);

            // 置換ログファイル
            this.ConvertLogFileName = OutputFolder + "\\" +
                string.Format("{0:yyyyMMddHHmmss}_convlog.csv", DateTime.Now);

            // Reaching here means the table exists when requested, HokenjaNo is non-empty,
            // OutputFolder exists and ConvertLogFileName points into it, named from the current
            // time to the second.
            return true;
        }

        /// <summary>
        /// エラー検知
        /// </summary>
        /// <returns></returns>
        public bool isError() { return ErrorMessage.Length > 0; }

        /// <summary>
        /// テーブル作成
        /// </summary>
        /// <returns></returns>
        private bool createTable()
        {
            bool isSucc = true;

            // Any exception from table creation is swallowed and replaced by a fixed message, so
            // callers see only the false return and ErrorMessage, not the original error.
            try
            {
                clsDataAccess.doCreateYokonarabiTable();
            }
            catch (Exception)
            {
                ErrorMessage = "横並びテーブルの作成に失敗しました";
                isSucc = false;
            }

            return isSucc;
        }

        #endregion

        #region 進捗

        /// <summary>
        /// プロセスイベント送信
        /// </summary>
        private void OnProcess(clsProgressEvent e, string msg, ProcessMode mode = ProcessMode.Status, int step = 2)
        {
            // 全体数を超えない範囲のイベントにする
            if (e.TotalCount >= (e.Count + step)){
                // Count advances only when the whole step fits inside TotalCount; an overshooting
                // step is dropped rather than clamped. With Count 55 of 56, a step of 2 leaves
                // Count at 55.
                e.Count += step;
            }

            // 指定時メッセージ設定
            if (msg.Length > 0) { e.Message = msg; }

            // An empty msg keeps the previous message, which is how the End call keeps the text
            // set by createDuplicateCount.
            switch (mode)
            {
                case ProcessMode.Start:
                    // 開始
                    OnProcessStart(e);
                    break;
                // Cancellation is checked only on Status events, as an exception that the caller's
                // catch turns into a rollback; Start and End never abort.
                case ProcessMode.Status:
                    // キャンセル時は中断
                    if(CancelFlg) { throw new Exception("中断しました"); }
                    OnProcessStatus(e);
                    break;
                case ProcessMode.End:
                    OnProcessEnd(e);
                    break;
            }
        }

        #endregion

        #region 対象データ抽出

        /// <summary>
        /// 健診結果マスタ挿入
        /// </summary>
        /// <returns></returns>
        private bool insertMainData()
        {
            bool isHit = false;

            // 受診情報（FKAC171は「受診情報」のCSVから得た情報しか入らないので、
            //  そこがない場合はFKAC163を受診情報として捉える。
            if (clsFunc.isReadDataType("FKAC171"))
            {
                // Both branches insert into the same table and return whether doExecuteQuery
                // reported more than zero, which doRun uses to stop when nobody was found.
                isHit = this.insertFKAC171();
            }
            else
            {
                isHit = this.insertFKAC163();
            }

            return isHit;
        }

        /// <summary>
        /// FKAC171から挿入
        /// </summary>
        /// <returns></returns>
        private bool insertFKAC171()
        {
            // Each row maps a side-by-side column (項目名) to a source column in FKAC171 (ＣＳＶ表示名);
            // these pairs are appended to the fixed column lists of the insert.
            DataTable dt = clsDataAccess.getInsertItemFKAC171();
            // Each column-list placeholder expands to nothing or to a list ending in a comma, so
            // [終端] and the literal 997 always close the two lists, and each item adds one entry to
            // both, keeping them the same length.
            string sql = @"
                insert into [{table}] (
                    [データ管理番号１],
                    [健診実施年月日],
                    [健診機関番号],
                    [保険者番号],
                    [被保険者証記号],
                    [被保険者証番号],
                    [個人番号],
                    [受診券整理番号],
                    [利用券整理番号],
                    [氏名カナ],
                    [被保険者名漢字],
                    [性別],
                    [生年月日],
                    [郵便番号],
                    [電話番号],
                    [電話番号２],
                    [電話番号３],
                    [住所],
                    {yoko_columns}
                    {yoko_columnsDup}
                    [終端]
                )
                select distinct
                    [データ管理番号１],
                    cast(健診実施年月日 as datetime),
                    [健診機関コード],
                    [保険者番号],
                    [被保険者証記号],
                    [被保険者証番号],
                    [個人番号],
                    case when len([受診券整理番号２]) > 0 then dbo.mmゼロ埋め([受診券整理番号２], 11) end,
                    case when len([利用券整理番号２]) > 0 then dbo.mmゼロ埋め([利用券整理番号２], 11) end,
                    substring([氏名カナ], 1, {kanaLen}),
                    substring([氏名漢字], 1, {kanjiLen}),
                    [性別],
                    [生年月日],
                    [郵便番号],
                    [電話番号１],
                    [電話番号２],
                    [電話番号３],
                    case when [住所] is null then null 
                         else [住所] + ' ' + ISNULL([番地],'') + ' ' + ISNULL([方書], '') end,
                    {fkac171_columns}
                    {fkac171_columnsDup}
                    997
                from
                    [{tbl_fkac171}]
            ";

            // 列名用リスト
            List<string> yokonarabiColumnList = new List<string>();
            List<string> fkac171ColumnList = new List<string>();

            // 重複ある分は整理
            var itemNameWithDup = dt.AsEnumerable().GroupBy(c => c["項目名"].ToString())
                .Select(c => new { col = c.Key, cnt = c.Count() }).Where(c => c.cnt > 1).Select(c => c.col);
            var dupDt = new Dictionary<string, List<string>>();
            foreach (var col in itemNameWithDup)
            {
                var wDt = dt.AsEnumerable().Where(row => row["項目名"].ToString() == col)
                    .Select(row => row["ＣＳＶ表示名"].ToString()).ToList();
                dupDt.Add(col, wDt);
            }

            // 重複しないもの
            foreach (DataRow row in dt.Rows)
            {
                string name = row["項目名"].ToString();

                // 重複ある時は外す
                if (dupDt.ContainsKey(name)) continue;

                // Single-source items map one to one, keeping both lists in step so the N-th
                // target column receives the N-th source column.
                yokonarabiColumnList.Add(row["項目名"].ToString());
                fkac171ColumnList.Add(row["ＣＳＶ表示名"].ToString());
            }

            // 重複ありのもの
            string yokonarabiColumns = "";
            string fkac171Columns = "";
            if (dupDt.Count > 0)
            {
                var yokonarabiColumnDup = new List<string>();
                var fkac171ColumnDup = new List<string>();
                foreach (var kv in dupDt)
                {
                    yokonarabiColumnDup.Add(kv.Key);
                    // Each duplicated item becomes one CASE that takes the first non-null source
                    // column in dt order. For an item with CSV names A and B the expression is
                    // case when [A] is not null then [A] when [B] is not null then [B] else null
                    // end.
                    var whenList = kv.Value.Select(c => string.Format("when [{0}] is not null then [{0}] \r\n", c)).ToList();
                    fkac171ColumnDup.Add("case " + string.Join(" ", whenList.ToArray()) + " else null end");
                }
                // Both duplicated lists end with a comma like the single lists and stay empty
                // strings when no item is duplicated.
                yokonarabiColumns = "[" + string.Join("],[", yokonarabiColumnDup.ToArray()) + "],";
                fkac171Columns = string.Join(",\r\n", fkac171ColumnDup.ToArray()) + ",";
            }


            string yokonarabiColumnList_ = string.Empty;
            string fkac171ColumnList_ = string.Empty;
            // An empty list stays an empty string; joining it would otherwise produce "[]," and
            // name a column with no name.
            if (yokonarabiColumnList.Count > 0) yokonarabiColumnList_ = "[" + string.Join("],[", yokonarabiColumnList.ToArray()) + "],";
            if (fkac171ColumnList.Count > 0) fkac171ColumnList_ = "[" + string.Join("],[", fkac171ColumnList.ToArray()) + "],";

            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{yoko_columns}", yokonarabiColumnList_);
            sql = sql.Replace("{fkac171_columns}", fkac171ColumnList_);
            sql = sql.Replace("{yoko_columnsDup}", yokonarabiColumns);
            sql = sql.Replace("{fkac171_columnsDup}", fkac171Columns);
            sql = sql.Replace("{tbl_fkac171}", "mm70_登録_FKAC171");
            sql = sql.Replace("{hokenja_no}", HokenjaNo);
            // substring keeps at most the first 100 kana and 50 kanji characters of each name.
            sql = sql.Replace("{kanaLen}", "100");
            sql = sql.Replace("{kanjiLen}", "50"); // 長い名前は25文字前後で途切れるが、制限している型として全角50文字分
            // select distinct collapses identical source rows into one side-by-side row; true is
            // returned only for a positive result.
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        /// <summary>
        /// FKAC163から挿入
        /// </summary>
        /// <returns></returns>
        private bool insertFKAC163()
        {
            // A reduced insert with only identity and voucher columns; names, sex, birth date and
            // other details are left for updateFKAC131 to fill where FKAC131 has a matching row.
            // Voucher numbers go through dbo.mmゼロ埋め with 11 only when non-empty; an empty or null
            // value yields null because the CASE has no else.
            string sql = @"
                insert into [{table}] (
                    [データ管理番号１],
                    [健診実施年月日],
                    [保険者番号],
                    [被保険者証記号],
                    [被保険者証番号],
                    [個人番号],
                    [受診券整理番号],
                    [利用券整理番号]
                )
                select distinct
                    [データ管理番号１],
                    cast([健診実施年月日] as datetime),
                    [保険者番号],
                    [被保険者証記号],
                    [被保険者証番号],
                    個人番号,
                    case when len([受診券整理番号２]) > 0 then dbo.mmゼロ埋め([受診券整理番号２], 11) end,
                    case when len([利用券整理番号２]) > 0 then dbo.mmゼロ埋め([利用券整理番号２], 11) end
                from
                    [{tbl_fkac163}]
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{hokenja_no}", HokenjaNo);
            sql = sql.Replace("{tbl_fkac163}", "mm70_登録_FKAC163");
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        /// <summary>
        /// 情報整理様式(FKAC131)から補足情報を挿入
        /// </summary>
        /// <returns></returns>
        private bool updateFKAC131()
        {
            // Overwrites descriptive columns of rows matching FKAC131 on データ管理番号１ and on the
            // examination date converted by dbo.mm和暦変換 from era and date; unmatched rows keep what
            // the insert wrote. Matched rows also get 終端 = 999, and doRun ignores the returned
            // flag.
            string sql = @"
                update [{table}]
                set
                    [保険者名] = tp.[保険者名],
                    [氏名カナ] = substring(tp.[氏名カナ], 1, {kanaLen}),
                    [被保険者名漢字] = substring(tp.[被保険者名漢字], 1, {kanjiLen}),
                    [性別] = tp.[性別],
                    [生年月日] = dbo.mm和暦変換(tp.生年月日元号, tp.生年月日),
                    [年齢] = tp.[年齢],
                    [行政区名称] = tp.[行政区名称],
                    [地区名称] = tp.[地区名称],
                    [郵便番号] = tp.[郵便番号],
                    [電話番号] = tp.[電話番号],
                    [判定結果Ａ] = tp.[判定結果Ａ],
                    [判定結果Ｂ] = tp.[判定結果Ｂ],
                    [支援相当該当区分] = tp.[支援相当該当区分],
                    [健診機関番号] = tp.[健診機関番号],
                    終端 = 999
                    from
                        [{tbl_fkac131}] tp
                    where
                        [{table}].データ管理番号１ = tp.データ管理番号１ and
                        [{table}].健診実施年月日 = dbo.mm和暦変換(tp.受診日元号, tp.受診日)
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{hokenja_no}", HokenjaNo);
            sql = sql.Replace("{tbl_fkac131}", "mm70_登録_FKAC131");
            sql = sql.Replace("{kanaLen}", "100");
            sql = sql.Replace("{kanjiLen}", "50"); // 長い名前は25文字前後で途切れるが、制限している型として全角50文字分
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        /// <summary>
        /// 郵便番号から住所を取得する
        /// </summary>
        /// <returns></returns>
        private bool updateTAKB051_061()
        {
            // Both address sources are projected to the same four columns so union all can combine
            // them; the issue date is converted by dbo.mm和暦変換 from its code and date.
            string subSql = @"select データ管理番号１,dbo.mm和暦変換([交付年月日コード], [交付年月日]) as [交付年月日西暦],住所１,住所２ from [{0}]";
            // Rows match on データ管理番号１ and on the year of each date moved back three months, so
            // April through the following March count as one year. A February checkup of year N
            // shifts to November of N-1 and an issue in May of N-1 shifts to February of N-1, so
            // they match. The address joins 住所１ and 住所２ with a space, treating null parts as
            // empty.
            string sql = @"
                update [{table}]
                set
                    [住所] = ISNULL(t1.[住所１], '') + ' ' + ISNULL(t1.[住所２], '')
                from (
                        {table_TKAB051}
                        union all
                        {table_TKAB061}
                    ) t1
                where
                    [{table}].データ管理番号１ = t1.データ管理番号１ and
                    year(dateadd(month, -3, [{table}].健診実施年月日))
                      = year(dateadd(month, -3, t1.[交付年月日西暦]))
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{table_TKAB051}", string.Format(subSql, "mm70_登録_TKAB051"));
            sql = sql.Replace("{table_TKAB061}", string.Format(subSql, "mm70_登録_TKAB061"));
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        #endregion

        #region 新規/不明/重複

        /// <summary>
        /// 最初の受診分とそれ以外の受診分で横並び登録用(VIEW)を分ける検査項目更新
        /// </summary>
        /// <returns></returns>
        private bool updateNewKbn()
        {
            // Marks every row, since the update has no filter: 不明 when any key column or 生年月日 is
            // null, otherwise 新規. This also clears earlier 重複 marks, so doConfig can reclassify
            // existing rows before updateDuplicateKbn runs again.
            string where = getNewWhere();
            string sql = @"
                update {table}
                set [新規重複] = case
                    when {where} then '不明' else '新規' end
            ";
            // {where} must be inserted before {table} is replaced, because the fragments from
            // getNewWhere still contain {table}.
            sql = sql.Replace("{where}", where);
            sql = sql.Replace(CHG_TBL_KENSHIN, TblKenshin);
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        /// <summary>
        /// 新規区分判定用抽出条件
        /// </summary>
        /// <returns></returns>
        private string getNewWhere()
        {
            List<string> itemWhere = new List<string>();
            foreach (KeyValuePair<string, string> kv in DuplicateDic)
            {
                // Each DuplicateDic key becomes {table}.key IS NULL; keys carry their brackets, as
                // the [生年月日] check shows. A null DuplicateDic throws in the foreach, which doRun's
                // catch turns into a rollback.
                itemWhere.Add(ITEM_NEW_WHERE_FORMAT.Replace("{0}", kv.Key));
            }

            // 生年月日 is tested even when it is not a key, and only once when it is. With the single
            // key [氏名カナ] the result is {table}.[氏名カナ] IS NULL OR {table}.[生年月日] IS NULL.
            if (DuplicateDic.ContainsKey("[生年月日]") == false)
            {
                itemWhere.Add(ITEM_NEW_WHERE_FORMAT.Replace("{0}", "[生年月日]"));
            }

            return string.Join(" OR ", itemWhere.ToArray());
        }

        /// <summary>
        /// 最後の受診分とそれ以外の受診分で横並び登録用(VIEW)を分ける検査項目更新
        /// </summary>
        /// <returns></returns>
        private bool updateDuplicateKbn()
        {
            // Sets 重複 on non-不明 rows for which TblKyotsu_v has a row equal on every key and whose
            // 実施年月日 equals 健診実施年月日; rows without such a match keep 新規.
            string where = this.getDuplicateWhere();
            string sql = @"
                update {table}
                set [新規重複] = '重複'
                from
                    {kyotsu_v}
                where
                    {where}
                and [健診実施年月日] = {kyotsu_v}.[実施年月日]
                and [新規重複] <> '不明' 
            ";
            sql = sql.Replace("{where}", where);
            // Both {kenshin} in the key fragments and {kyotsu_v} resolve to TblKyotsu_v, so keys
            // are compared against that table here, not TblKenshin; {where} again goes in first so
            // its markers get replaced.
            sql = sql.Replace(CHG_TBL_KENSHIN, TblKyotsu_v);
            sql = sql.Replace(CHG_TBL_KYOTSU_V, TblKyotsu_v);
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        /// <summary>
        /// 重複判定用抽出条件
        /// </summary>
        /// <returns></returns>
        private string getDuplicateWhere()
        {
            List<string> itemWhere = new List<string>();
            var isSqlReplace = false;
            foreach (KeyValuePair<string, string> kv in DuplicateDic)
            {
                // Only the two name keys, matched exactly including brackets, use the
                // space-stripping comparison; the flag is recomputed for each key.
                isSqlReplace = kv.Key.Equals("[氏名カナ]") || kv.Key.Equals("[被保険者名漢字]");
                itemWhere.Add(getDuplicateWhereItem(kv.Key, kv.Value, isSqlReplace));
            }
            return string.Join(" AND ", itemWhere.ToArray());
        }

        /// <summary>
        /// 重複判定用抽出項目条件を取得する
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="kenshinItem"></param>
        /// <returns></returns>
        private string getDuplicateWhereItem(string itemName, string kenshinItem, bool isSqlReplace = false)
        {
            // Replace is used rather than string.Format because the formats also contain {table}
            // and {kenshin}, which string.Format would reject as invalid format items.
            string format = isSqlReplace ? ITEM_DUP_REP_WHERE_FORMAT : ITEM_DUP_WHERE_FORMAT;
            return format.Replace("{0}", itemName).Replace("{1}", kenshinItem);
        }

        /// <summary>
        /// MM標準の連合会結果テーブルの項目名を取得する
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        private string getKenshinItem(string itemName)
        {
            // Returns the mapped name from clsConst.ITEM_CHANGE_DIC when the key exists, otherwise
            // the name unchanged.
            string result = itemName;
            if (clsConst.ITEM_CHANGE_DIC.ContainsKey(itemName))
            {
                // 置き換えがあれば置き換え
                result = clsConst.ITEM_CHANGE_DIC[itemName];
            }
            return result;
        }

        #endregion

        #region 健診結果

        /// <summary>
        /// 健診情報の横展開
        /// </summary>
        /// <param name="itemTable"></param>
        /// <returns></returns>
        private bool updateKenshinData(DataTable itemTable, clsProgressEvent e)
        {
            string sql = "";
            // Per item, column 項目名 receives v from the results view rows with that 検査項目コード,
            // matched on データ管理番号１ and the view's dt column; rows without a result keep their
            // existing value.
            string innerSql = @"
                update {table}
                set [{komoku_name}] = t0.v
                from (
                    {subSql}
                ) t0
                where
                    {table}.データ管理番号１ = t0.データ管理番号１
                and {table}.健診実施年月日 = t0.dt
            ";
            string subSql = @"select * from [{view_kenshin_kk}] where 検査項目コード = '{komoku_id}'";
            // The view name is fixed once; only {komoku_name} and {komoku_id} vary, so each
            // iteration restarts from innerSql.
            subSql = subSql.Replace("{view_kenshin_kk}", "mm70_登録_健診結果_v");

            int rc = 0;
            // Each item advances progress by 1, matching the per-item part of TotalCount, and each
            // is a point where cancellation can abort the run.
            foreach (DataRow row in itemTable.Rows)
            {
                // 進捗
                OnProcess(e, string.Format("健診データを横並びに展開しています({0})", row["検査項目コード"].ToString()), ProcessMode.Status, 1);

                // 内部更新
                sql = innerSql;
                sql = sql.Replace("{subSql}", subSql);
                sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
                sql = sql.Replace("{komoku_name}", row["項目名"].ToString());
                sql = sql.Replace("{komoku_id}", row["検査項目コード"].ToString());
                // rc sums the values returned by doExecuteQuery across items and 心電図判定 updates;
                // the method reports true when the sum is positive, which doRun does not check.
                rc += clsDataBase.getInstance().doExecuteQuery(sql);

                // 心電図の場合、心電図判定も一緒に更新
                if ("9A110160700000011".Equals(row["検査項目コード"].ToString()))
                {
                    // Only this one item code also fills 心電図判定, after its own column has been
                    // written.
                    rc += this.updateShindenHantei(row);
                }
            }

            return rc > 0;
        }

        /// <summary>
        /// 心電図判定欄の更新
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private int updateShindenHantei(DataRow row)
        {
            // v of 1 becomes 所見あり and 2 becomes 所見なし; any other value gives null because the CASE
            // has no else. Only rows matched on データ管理番号１ and date change.
            string sql = @"
                update {table}
                set [心電図判定] = case t0.v when 1 then '所見あり' when 2 then '所見なし' end
                from (
                    select * from [{view_kenshin_kk}] where 検査項目コード = '{komoku_id}'
                ) t0
                where
                    {table}.データ管理番号１ = t0.データ管理番号１
                and {table}.健診実施年月日 = t0.dt
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{view_kenshin_kk}", "mm70_登録_健診結果_v");
            sql = sql.Replace("{komoku_id}", row["検査項目コード"].ToString());
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero;
        }

        /// <summary>
        /// 最終の健診結果情報から医師名を取得する(個人)
        /// </summary>
        /// <returns></returns>
        private bool updateIshi()
        {
            // Copies 判断医師氏名 from FKAC163 rows with the fixed item code and a non-null name into
            // rows matched on データ管理番号１ and date, setting 終端 to 998 on those rows only; the date is
            // cast to datetime to compare with 健診実施年月日.
            string sql = @"
                update {table}
                set [健康診断を実施した医師の氏名] = t0.[判断医師氏名],
                    終端 = 998
                from (
                    select
                        [データ管理番号１],
                        cast(健診実施年月日 as datetime) dt,
                        [判断医師氏名]
                    from [{tbl_fkac163}]
                    where 検査項目コード = '9N511000000000049' and [判断医師氏名] is not NULL
                ) t0
                where 
                    {table}.データ管理番号１ = t0.データ管理番号１
                and {table}.健診実施年月日 = t0.dt
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            sql = sql.Replace("{tbl_fkac163}", "mm70_登録_FKAC163");
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        #endregion

        #region データ補正

        /// <summary>
        /// 自動補正実行
        /// </summary>
        /// <returns></returns>
        private bool autoDataCorrection()
        {
            // Called before the commit in doRun; the isConvertLog result decides whether
            // createDuplicateCount reports the log path.
            clsAutoDataCorrection dataCorrect = new clsAutoDataCorrection(this.ConvertLogFileName);
            dataCorrect.doRun();
            return dataCorrect.isConvertLog();
        }

        /// <summary>
        /// 設定ファイルの状態を更新する
        /// </summary>
        /// <returns></returns>
        private bool updateSetting()
        {
            // With no where clause, every row of mm70_登録_設定ファイル gets the ImportEnd value as an
            // integer; it runs before the commit and is undone with the rest on failure.
            string sql = @"
                update {table}
                set [状態] = {status}
            ";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_設定ファイル");
            sql = sql.Replace("{status}", ((int)clsAbstractThread.ImportStatus.ImportEnd).ToString());
            var successZero = clsDataBase.getInstance().doExecuteQuery(sql);
            return successZero > 0;
        }

        #endregion

        #region 終了

        /// <summary>
        /// 新規/不明/重複件数を取得し、パラメータにセットする
        /// </summary>
        /// <param name="e"></param>
        private void createDuplicateCount(clsProgressEvent e, bool logCreated = false)
        {
            string sql = @"select 新規重複 g, count(*) c from {table} group by 新規重複";
            sql = sql.Replace(CHG_TBL_YOKONARABI, "mm70_登録_横並び");
            var dt = clsDataBase.getInstance().doSqlQuery(sql);

            var total = 0;
            // The three classes start at 0 so a class with no rows is still reported; query
            // results overwrite them, and any other group value is added under its own key.
            var dList = new Dictionary<string, object>() {
                {"新規",0},
                {"重複",0},
                {"不明",0},
            };
            // convertLog is added only when a log was written, so doConfig never reports one.
            if (logCreated)
            {
                dList["convertLog"] = this.ConvertLogFileName;
            }
            foreach (DataRow row in dt.Rows)
            {
                dList[row["g"].ToString()] = mm40Database.sqlCInt(row["c"]);
                total += mm40Database.sqlCInt(row["c"]);
            }
            // total counts every row, including groups outside the three classes; message and
            // paramDic are delivered by the End event that follows, which keeps this message
            // because it passes an empty msg.
            e.Message = string.Format("{0}秒かかりました。{1}件のデータになりました",
                e.TotalSeconds(), total);
            e.paramDic = dList;
        }

        #endregion
    }
}
