/*
 * Loads one or more Shift_JIS CSV files of guidance records into a scratch table, links each
 * record to a checkup record, and then rewrites the guidance table from it. The header width
 * decides between a 125-column layout (mode 1) and a 103-column layout (mode 2). That mode is kept
 * in a field and picks which column list builds the table, the inserts and the final update. Calls
 * must go doInit, then doRead, then doUpdate: doInit fills the column lists, doRead creates and
 * fills the scratch table and sets its checkup numbers, and doUpdate copies the linked rows into
 * the guidance table.
 */
namespace mm50PlgHgFKAC165
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using mm50simple;
    using Microsoft.VisualBasic.FileIO;
    using System.Text;

    class mmEngFKAC165
    {
        /// <summary>
        /// Scratch table shared by create165temp, doRead and doUpdate; it is dropped and rebuilt
        /// when doRead handles the first file's header, so it only holds rows from the latest call.
        /// </summary>
        private const string TABLE_FKAC165 = "mm70_temp_FKAC165";

        // CSVファイルの列数

        private const int MAX_COL_FKAC165 = 125;

        /// <summary>
        /// Column count of the mode 2 layout; a header or data row whose width is neither this nor
        /// MAX_COL_FKAC165 stops the load.
        /// </summary>
        private const int MAX_COL_FKAC165_2 = 103;

        // CSVファイルのフォーマットが161型か161-3型のどちらであるかを格納する変数（1 → 161型、2 → 161-3型）

        private int fkac165mode = 1;

        /*
         * CSVファイルのカラム情報を格納するクラス
         */
        class ColInfo
        {
            /// <summary>
            /// Value columns are quoted as text, Num columns are written bare when they parse as a
            /// number, and Date columns are rebuilt from year-month-day text (see sqlValueSet).
            /// </summary>
            public enum ValueType { Value, Num, Date };
            internal ValueType valueType;
            internal int colNum = 0;
            internal int colCsvNum = 0;
            internal string colName = "";
            internal string dataType = "";
            /// <summary>
            /// When false, an empty CSV value is not turned into NULL but goes through the type
            /// conversion, so an empty 年度 is written as '' rather than NULL.
            /// </summary>
            internal bool NullOk = true;
            internal ColInfo(int _colCsvNum, string _colName, string _dataType, bool _nullOk = true)
            {
                colCsvNum = _colCsvNum;
                colName = _colName;
                dataType = _dataType;
                NullOk = _nullOk;
                // The CSV numbers columns from 1 while the fields array starts at 0, so CSV column
                // 74 is read from fields[73].
                colNum = colCsvNum - 1;
                // The kind is chosen from the SQL type text: exactly "datetime" gives Date,
                // anything containing "varchar" (so nvarchar too) gives Value, and everything
                // else, such as int or decimal(4,1), gives Num.
                if (dataType == "datetime")
                {
                    valueType = ColInfo.ValueType.Date;
                }
                else if (dataType.Contains("varchar"))
                {
                    valueType = ColInfo.ValueType.Value;
                }
                else
                {
                    valueType = ColInfo.ValueType.Num;
                }
            }
        }

        // CSVファイルのカラム情報のリスト
        private List<ColInfo> colInfoList = new List<ColInfo>();
        /// <summary>
        /// Column list for mode 2; it matches colInfoList except that column 15 is 支援レベル instead of
        /// 保健指導区分 and columns 106 and 124 are absent, which a 103-field row could not supply.
        /// </summary>
        private List<ColInfo> colInfoList2 = new List<ColInfo>();

        // 「評価時の収縮期血圧」とあるべき文字列が「評価時の収縮期結圧」とされていたことへの対応
        // CSVの見出しの照合時に、置き換え後の文字列も正しい見出しとして扱う
        // （キー）置き換え対象文字列(CSVのカラム名の文字列としてあるべき文字), （値）置き換え文字列(実際に出力された文字列)
        private Dictionary<string, string> chgTitle = new Dictionary<string, string>(){ { "評価時の収縮期血圧", "評価時の収縮期結圧" } };
        /*
         * CSVファイルのカラム情報を初期化するメソッド
         */
        internal void doInit()
        {

            //
            // ColInfoのコンストラクタ第一パラメータの小さい順に格納すること
            //
            colInfoList.Add(new ColInfo(1 , "保険者番号", "varchar(8)", false));
            // Must run before doRead: with empty lists the scratch table would get only its two
            // fixed columns and each insert would write only the dummy column.
            colInfoList.Add(new ColInfo(9 , "年度", "int", false));
            colInfoList.Add(new ColInfo(10, "階層化ステップ４", "int", true));
            colInfoList.Add(new ColInfo(11, "利用券整理番号", "varchar(11)", false));
            colInfoList.Add(new ColInfo(15, "保健指導区分", "int", true));
            colInfoList.Add(new ColInfo(16, "行動変容ステージ", "int", true));
            colInfoList.Add(new ColInfo(17, "保健指導コース名", "nvarchar(32)", true));
            colInfoList.Add(new ColInfo(18, "初回面接の実施日付", "datetime", true));
            colInfoList.Add(new ColInfo(21, "初回面接の実施者", "int", true));
            colInfoList.Add(new ColInfo(23, "目標腹囲", "decimal(4,1)", true));
            colInfoList.Add(new ColInfo(24, "目標体重", "decimal(4,1)", true));
            colInfoList.Add(new ColInfo(25, "目標収縮期血圧", "int", true));
            colInfoList.Add(new ColInfo(26, "目標拡張期血圧", "int", true));
            colInfoList.Add(new ColInfo(68, "評価の実施日付", "datetime", true));
            colInfoList.Add(new ColInfo(70, "評価の実施者", "int", true));
            colInfoList.Add(new ColInfo(71, "評価ができない確認回数", "int", true));
            colInfoList.Add(new ColInfo(72, "評価時の腹囲", "decimal(4,1)", true));
            colInfoList.Add(new ColInfo(73, "評価時の体重", "decimal(4,1)", true));
            colInfoList.Add(new ColInfo(74, "評価時の収縮期血圧", "int", true));
            colInfoList.Add(new ColInfo(75, "評価時の拡張期血圧", "int", true));
            colInfoList.Add(new ColInfo(76, "評価時の栄養・食生活", "int", true));
            colInfoList.Add(new ColInfo(77, "評価時の身体活動", "int", true));
            colInfoList.Add(new ColInfo(78, "評価時の喫煙", "int", true));
            colInfoList.Add(new ColInfo(99, "脱落年月日", "datetime", true));
            colInfoList.Add(new ColInfo(106, "初回面接情報", "nvarchar(256)", true));
            colInfoList.Add(new ColInfo(124, "実績評価情報", "nvarchar(256)", true));

            colInfoList2.Add(new ColInfo(1, "保険者番号", "varchar(8)", false));
            colInfoList2.Add(new ColInfo(9, "年度", "int", false));
            colInfoList2.Add(new ColInfo(10, "階層化ステップ４", "int", true));
            colInfoList2.Add(new ColInfo(11, "利用券整理番号", "varchar(11)", false));
            colInfoList2.Add(new ColInfo(15, "支援レベル", "int", true));
            colInfoList2.Add(new ColInfo(16, "行動変容ステージ", "int", true));
            colInfoList2.Add(new ColInfo(17, "保健指導コース名", "nvarchar(32)", true));
            colInfoList2.Add(new ColInfo(18, "初回面接の実施日付", "datetime", true));
            colInfoList2.Add(new ColInfo(21, "初回面接の実施者", "int", true));
            colInfoList2.Add(new ColInfo(23, "目標腹囲", "decimal(4,1)", true));
            colInfoList2.Add(new ColInfo(24, "目標体重", "decimal(4,1)", true));
            colInfoList2.Add(new ColInfo(25, "目標収縮期血圧", "int", true));
            colInfoList2.Add(new ColInfo(26, "目標拡張期血圧", "int", true));
            colInfoList2.Add(new ColInfo(68, "評価の実施日付", "datetime", true));
            colInfoList2.Add(new ColInfo(70, "評価の実施者", "int", true));
            colInfoList2.Add(new ColInfo(71, "評価ができない確認回数", "int", true));
            colInfoList2.Add(new ColInfo(72, "評価時の腹囲", "decimal(4,1)", true));
            colInfoList2.Add(new ColInfo(73, "評価時の体重", "decimal(4,1)", true));
            colInfoList2.Add(new ColInfo(74, "評価時の収縮期血圧", "int", true));
            colInfoList2.Add(new ColInfo(75, "評価時の拡張期血圧", "int", true));
            colInfoList2.Add(new ColInfo(76, "評価時の栄養・食生活", "int", true));
            colInfoList2.Add(new ColInfo(77, "評価時の身体活動", "int", true));
            colInfoList2.Add(new ColInfo(78, "評価時の喫煙", "int", true));
            colInfoList2.Add(new ColInfo(99, "脱落年月日", "datetime", true));
        }

        /*
         * 161及び161-3の対象項目を格納する一時テーブルを作成するメソッド
         */
        internal void create165temp()
        {
            // The table is dropped first so that its columns follow the fkac165mode that doRead
            // set just before calling this method.
            string tabl165 = TABLE_FKAC165;

            // FKAC165テーブルが存在していた場合は、削除する
            if (mm40Database.ExistTable(tabl165))
            {
                mm40Database.doSqlExec("drop table " + tabl165);
            }

            // FKAC165テーブルが存在していない場合は、新規に作成する
            if (!mm40Database.ExistTable(tabl165))
            {
                IEnumerable<string> lst;
                // Each definition carries its own trailing comma, such as "[年度] int,", and the
                // template closes with the fixed TEMP_健診データ番号 and dummy columns, so no comma has
                // to be trimmed from the last listed column.
                if (fkac165mode == 1) { lst = colInfoList.Select(c => "[" + c.colName + "] " + c.dataType + ","); }
                else { lst = colInfoList2.Select(c => "[" + c.colName + "] " + c.dataType + ","); }

                string ddl = @"
                    create table %table% (
                        {colTitleList}
                        [TEMP_健診データ番号] int,
                        [dummy] int
                    );
                ";

                ddl = ddl.Replace("%table%", tabl165);
                // TEMP_健診データ番号 starts empty here and is only filled by the linking update at the
                // end of doRead.
                ddl = ddl.Replace("{colTitleList}", string.Join("\r\n", lst));

                mm40Database.doSqlExec(ddl);
            }
        }

        /*
         * パラメータで与えられたCSVファイルを読み込むメソッド
         */
        internal void doRead(mm団体 dn, string[] paths, out int readCount, out int canUpdateCount)
        {
            // readCount totals data rows over all files in paths, not per file; canUpdateCount is
            // set only after every file is loaded, from the value doSqlExec returns for the
            // linking update.
            readCount = 0;
            int fileCount = 0;

            foreach (string path in paths)
            {
                fileCount++;
                TextFieldParser parser = new TextFieldParser(path, Encoding.GetEncoding("Shift_JIS"));
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");

                //
                // handle header
                //
                string headerNamesLine;
                if (!parser.EndOfData)
                {
                    // The first line is discarded whatever it holds; a CSV with only this line
                    // gets no header check and adds no rows.
                    headerNamesLine = parser.ReadLine();  // 1行目（読み飛ばす）
                }

                if (!parser.EndOfData) // 2行目のカラム名行の処理
                {
                    string[] fields = parser.ReadFields();
                    // The header must have one of the two known widths before its names are
                    // checked.
                    if (fields.Length != MAX_COL_FKAC165 && fields.Length != MAX_COL_FKAC165_2)  // CSVファイルのフィールド数が定義数と異なっていた場合はエラーを返す
                    {
                        throw new ApplicationException(string.Format("ファイル名:{0}\r\n{1}行目のデータが{2}列しかありません（正しくは{3}列または{4}列です）。", path, parser.LineNumber - 1, fields.Length, MAX_COL_FKAC165_2, MAX_COL_FKAC165));
                    }

                    // The layout is fixed by the first file only, and every later file is checked
                    // against the column list chosen here.
                    if (fileCount == 1)  // 初回時の処理
                    {
                        // 何型か判定する
                        if (fields.Length == MAX_COL_FKAC165_2)
                        {
                            fkac165mode = 2;
                        }
                        // The scratch table is created here because its columns depend on the mode
                        // just decided, and only for the first file so that rows from later files
                        // build up in the same table.
                        create165temp();  // 一時テーブルを作成する
                    }

                    if (fkac165mode == 1)  // 161型だった場合の処理
                    {
                        foreach (ColInfo ci in colInfoList)
                        {
                            // A header passes when it equals the expected name or, failing that,
                            // the chgTitle replacement for that name, so only 評価時の収縮期血圧 accepts
                            // two spellings; columns not in the list are not checked at all.
                            if (fields[ci.colNum] != ci.colName)  // 指定のカラム名から異なっていた場合
                            {
                                // 「評価時の収縮期血圧」とあるべき文字列が「評価時の収縮期結圧」とされていたことへの対応
                                var colname1 = chgTitle.ContainsKey(ci.colName) ? chgTitle[ci.colName] : ci.colName;
                                if (fields[ci.colNum] != colname1)  // 指定のカラム名から異なっていた場合
                                {
                                    throw new ApplicationException(string.Format("ファイル名:{0}\r\n{1}列目のタイトルが違います。「{2}」のはずが「{3}」となっています。", path, ci.colCsvNum, colname1, fields[ci.colNum]));
                                }
                            }
                        }
                    }
                    else if (fkac165mode == 2)  // 161-3型だった場合の処理
                    {
                        foreach (ColInfo ci in colInfoList2)
                        {
                            // Same check as in mode 1, against colInfoList2.
                            if (fields[ci.colNum] != ci.colName)  // 指定のカラム名から異なっていた場合
                            {
                                // 「評価時の収縮期血圧」とあるべき文字列が「評価時の収縮期結圧」とされていたことへの対応
                                var colname1 = chgTitle.ContainsKey(ci.colName) ? chgTitle[ci.colName] : ci.colName;
                                if (fields[ci.colNum] != colname1)  // 指定のカラム名から異なっていた場合
                                {
                                    throw new ApplicationException(string.Format("ファイル名:{0}\r\n{1}列目のタイトルが違います。「{2}」のはずが「{3}」となっています。", path, ci.colCsvNum, colname1, fields[ci.colNum]));
                                }
                            }
                        }
                    }
                }

                // カラムのリストを取得する
                IEnumerable<string> colTitleList;
                // Built once per file in list order, each name ending in a comma so the insert
                // template can close with the dummy column.
                if (fkac165mode == 1) { colTitleList = colInfoList.Select(c => "[" + c.colName + "],"); }
                else { colTitleList = colInfoList2.Select(c => "[" + c.colName + "],"); }

                // Reading stops at the end of input or at a row with a single field; that row is
                // neither counted nor inserted, and any lines after it are skipped.
                while (!parser.EndOfData)  // データ行
                {
                    // データの取り込み
                    string[] fields = parser.ReadFields();
                    // ① フィールドの数が１の場合
                    // ② 行番号が－１の時
                    if (fields.Length == 1 || parser.LineNumber == -1) { break; }
                    // Data rows are checked only against the two allowed widths, not against the
                    // header's width; a failing row stops the load with the file name and its line
                    // number in the message.
                    if (fields.Length != MAX_COL_FKAC165 && fields.Length != MAX_COL_FKAC165_2) { throw new ApplicationException(string.Format("ファイル名:{0}\r\n{1}行目のデータが{2}列しかありません（正しくは{3}列または{4}列です）。", path, parser.LineNumber - 1, fields.Length, MAX_COL_FKAC165_2, MAX_COL_FKAC165)); }
                    // ③ 上記以外はカウントアップ
                    readCount++;
                    IEnumerable<string> valueList;
                    // Values follow the same list order as colTitleList, so the nth value lands in
                    // the nth named column, and the closing NULL fills dummy.
                    if (fkac165mode == 1) { valueList = colInfoList.Select(ci => sqlValueSet(fields[ci.colNum], ci) + ","); }
                    else { valueList = colInfoList2.Select(ci => sqlValueSet(fields[ci.colNum], ci) + ","); }

                    // One INSERT is built and run per data row, so rows already inserted stay in
                    // the table if a later row throws.
                    string ins = @"insert into %table% 
                    (
                        {colTitleList}
                        dummy
                    )
                    values(
                        {colValueList}
                        NULL
                    );
                    ";

                    ins = ins.Replace("%table%", TABLE_FKAC165);
                    ins = ins.Replace("{colTitleList}", string.Join("\r\n", colTitleList));
                    ins = ins.Replace("{colValueList}", string.Join("\r\n", valueList));

                    // INSERT文を実行する
                    mm40Database.doSqlExec(ins);
                }
                parser.Close();

            }

            // 161_temp(mm70_temp_FKAC165)の個人キーから健診データ番号を取得
            string fkac165Update = @"
                update
                    %table_FKAC165%
                set
                    [TEMP_健診データ番号] = mm.[健診_健診データ番号]
                from
                    %table_健診データ% mm
                where
                    %table_FKAC165%.[年度] = mm.[年度] and
                    RIGHT('00000000000' + CAST(%table_FKAC165%.[利用券整理番号] AS NVARCHAR), 11) = 
                    RIGHT('00000000000' + CAST(mm.[個人_利用券整理番号]  AS NVARCHAR), 11) and 
                    RIGHT('00000000' + CAST(%table_FKAC165%.[保険者番号] AS NVARCHAR), 8) = 
                    RIGHT('00000000' + CAST(mm.[個人_保険者番号] AS NVARCHAR), 8) and
                    mm.[健診回数] = 1
                ";

            // Links rows by year, voucher number and insurer number, comparing numbers after
            // left-padding with zeros: a 利用券整理番号 of 123 becomes 00000000123 on both sides, so
            // values with or without leading zeros match. Only checkups with 健診回数 = 1 are used,
            // and rows that match none keep TEMP_健診データ番号 as NULL.
            fkac165Update = fkac165Update.Replace("%table_健診データ%", dn.Tables.sql健診データ);
            fkac165Update = fkac165Update.Replace("%table_FKAC165%", TABLE_FKAC165);
            canUpdateCount = mm40Database.doSqlExec(fkac165Update);
        }

        /*
         * パラメータで与えられた団体情報を使用し、指定されているテーブルを初期化して読み込んだデータを格納するメソッド
         */
        internal int doUpdate(mm団体 dn)
        {
            // データの取り込み開始前に保健指導テーブルから
            // 取り込み対象になる個人の保健指導データを削除する
            string delHgData = @"
            delete from
                %table_保健指導%
            where
                保健指導_健診データ番号 in (select TEMP_健診データ番号 from %table_FKAC165%)
                ;
                ";

            // The three steps depend on their order: the delete removes every guidance row for a
            // checkup number in the scratch table, the insert then adds exactly one empty row per
            // distinct number, and the update fills those rows from the scratch table.
            delHgData = delHgData.Replace("%table_保健指導%", dn.Tables.sql保健指導連携データ);
            delHgData = delHgData.Replace("%table_FKAC165%", TABLE_FKAC165);
            mm40Database.doSqlExec(delHgData);


            // 保健指導データテーブルに健診データ番号を元に新規格納していく
            string insertHgData = @"
            insert into
                %table_保健指導%
                (保健指導_健診データ番号)
            select
                distinct TEMP_健診データ番号
            from
                %table_FKAC165%
            where
                TEMP_健診データ番号 is not NULL
                ;
            ";

            insertHgData = insertHgData.Replace("%table_保健指導%", dn.Tables.sql保健指導連携データ);
            insertHgData = insertHgData.Replace("%table_FKAC165%", TABLE_FKAC165);
            // Rows whose checkup number stayed NULL are left out here, so unlinked CSV rows change
            // nothing in the guidance table.
            mm40Database.doSqlExec(insertHgData);


            // 保健指導データテーブルへCSVファイル（161）の情報を追加する
            string upHgData = @"
            UPDATE
                %table_保健指導%
            SET 
                保健指導_支援レベル = t165.階層化ステップ４, 
                保健指導_指導区分 = %field_指導区分%,
                保健指導_行動変容ステージ = t165.行動変容ステージ,
                保健指導_コース名 = t165.保健指導コース名,
                保健指導_実施時点コード = 
                case
                when 脱落年月日 is not NULL then 3
                when 評価の実施日付 is not NULL then 2
                when 初回面接の実施日付 is not NULL then 1
                else 4
                end,
                保健指導_対象者 = 1,
                保健指導_初回_実施日 = t165.初回面接の実施日付,
                保健指導_初回_実施者 = t165.初回面接の実施者,
                保健指導_初回_実施者氏名 =
                case t165.初回面接の実施者 
                when 1 then '医師' 
                when 2 then '保健師' 
                when 3 then '管理栄養士' 
                when 4 then 'その他'
                end, 
                保健指導_目標_腹囲 = t165.目標腹囲,
                保健指導_目標_体重 = t165.目標体重,
                保健指導_目標_収縮期血圧 = t165.目標収縮期血圧,
                保健指導_目標_拡張期血圧 = t165.目標拡張期血圧,
                保健指導_評価_実施日 = t165.評価の実施日付,
                保健指導_評価_実施者 = t165.評価の実施者,
                保健指導_評価_実施者氏名 =
                case t165.評価の実施者 
                when 1 then '医師' 
                when 2 then '保健師' 
                when 3 then '管理栄養士' 
                when 4 then 'その他'
                end, 
                保健指導_評価_腹囲 = t165.評価時の腹囲,
                保健指導_評価_体重 = t165.評価時の体重,
                保健指導_評価_収縮期血圧 = t165.評価時の収縮期血圧,
                保健指導_評価_拡張期血圧 = t165.評価時の拡張期血圧,
                保健指導_評価_生活改善_食事 = t165.評価時の栄養・食生活,
                保健指導_評価_生活改善_運動 = t165.評価時の身体活動,
                保健指導_評価_生活改善_喫煙 = t165.評価時の喫煙,
                保健指導_評価_確認回数 = t165.評価ができない確認回数,
                保健指導_中断日 = t165.脱落年月日
                %field_comment%
            FROM
                %table_FKAC165% AS t165 
            where
                t165.TEMP_健診データ番号 = %table_保健指導%.保健指導_健診データ番号
            ";

            // In the update, 実施時点コード follows precedence: a dropout date gives 3 even when
            // evaluation and initial dates exist, else an evaluation date gives 2, else an initial
            // date gives 1, and no date gives 4. Staff codes 1 to 4 map to a job title, and any
            // other code gives NULL.
            string field_指導区分 = "";
            string field_comment = "";

            // Mode 2 takes 指導区分 from 支援レベル and leaves both comment columns untouched, because its
            // layout has no 初回面接情報 or 実績評価情報. In mode 1 each added assignment starts with its own
            // comma so it can follow 保健指導_中断日.
            if (fkac165mode == 1)
            {
                field_指導区分 = "t165.保健指導区分";
                field_comment = ",保健指導_初回_コメント = t165.初回面接情報";
                field_comment += ",保健指導_評価_コメント = t165.実績評価情報";
            }
            else
            {
                field_指導区分 = "t165.支援レベル";
            }


            string sql = upHgData
                .Replace("%table_保健指導%", dn.Tables.sql保健指導連携データ)
                .Replace("%table_FKAC165%", TABLE_FKAC165)
                .Replace("%field_指導区分%", field_指導区分)
                .Replace("%field_comment%", field_comment);

            // The returned count is what doSqlExec reports for this UPDATE alone, not for the
            // delete or the insert.
            int count = mm40Database.doSqlExec(sql);

            return count;
        }


        /*
         * CSVの値をカラムの型に応じたSQLの値表現に変換するメソッド
         */
        private string sqlValueSet(string val, ColInfo ci)
        {
            // Only nullable columns turn an empty or null value into NULL; for required ones an
            // empty value goes on to the type-specific branch.
            if (ci.NullOk && string.IsNullOrEmpty(val)) return "NULL";

            string ret = "";
            switch (ci.valueType)
            {
                case ColInfo.ValueType.Date:
                    // The first eight characters are read as year, month and day, so an
                    // eight-digit yyyyMMdd value becomes 'yyyy/MM/dd'. Anything after the eighth
                    // character is dropped, and a shorter value makes Substring throw.
                    ret = "'" + (val.Substring(0, 4) + "/" + val.Substring(4, 2) + "/" + val.Substring(6, 2)).Replace("'", "''") + "'";
                    break;

                case ColInfo.ValueType.Num:
                    decimal num;
                    // A value that parses as an invariant-culture number is written unquoted
                    // exactly as it appears in the CSV, so 85.5 stays 85.5. Anything else, such as
                    // 85kg or an empty required value, is quoted as text and left for the database
                    // to convert or reject.
                    if (decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out num))
                    {
                        ret = val;
                    }
                    else
                    {
                        ret = "'" + (val ?? "").Replace("'", "''") + "'";
                    }
                    break;

                default:
                    // Text is wrapped in single quotes with embedded quotes doubled, so a'b
                    // becomes 'a''b'.
                    ret = "'" + (val ?? "").Replace("'", "''") + "'";
                    break;
            }

            return ret;
        }
    }
}
