/*
 * Builds a SQL view named ViewName over the table mm70_登録_横並び by picking one select expression for
 * each of the table's columns. A column can come from a setting-map assignment, which is cast to
 * the health table's string type. It can also be renamed through SettinColNameDic, which
 * DuplicateDic entries can override, or mapped through the inspection-item code table. The chest
 * X-ray and waist columns are merged into computed columns, and any other column passes through as
 * it is. doCreate is the only public entry point; it first calls init, which loads the schemas and
 * the setting map, drops the old view and merges DuplicateDic. The helpers rely on the state that
 * init loads, and the flags hasCheckXray and createFukui keep each merged column from being
 * emitted twice. 団体id should be set before doCreate because it selects the personal identification
 * keys.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// In SettinColNameDic, all three waist keys map to the marker "*腹囲". getSettinColField turns
    /// that marker into a single CASE column named [腹囲].
    /// </summary>
    class clsYokonarabiView
    {
        /// <summary> 横並びの定義 </summary>
        private DataTable ColumnYokonarabi=null;
        /// <summary> 健診の定義 </summary>
        private DataTable ColumnKenshin=null;
        /// <summary> 設定マップ </summary>
        private DataTable TblSettingMap=null;
        /// <summary> ビュー名 </summary>
        private string ViewName = "";
        /// <summary> 腹囲を生成しているか </summary>
        private bool createFukui = false;
        /// <summary> 団体id </summary>
        public int 団体id = 0;
        /// <summary> 健診テーブル名 </summary>
        private string KenshinTableName = "";
        /// <summary> 設定欄とSQLアリアスの紐づけ（詳細にすると、割当て画面の定義） </summary>
        private Dictionary<string, string> SettinColNameDic = new Dictionary<string, string>
        {
            {"保険者番号","個人_保険者番号"},
            {"被保険者証記号","個人_被保険者証等記号"},
            {"被保険者証番号","個人_被保険者証等番号"},
            {"氏名カナ","個人_名前カナ"},
            {"被保険者名漢字","個人_名前漢字"},
            {"性別","個人_性別"},
            {"生年月日","個人_生年月日"},
            {"年齢","個人_年度末年齢"},
            {"郵便番号","個人_郵便番号"},
            {"電話番号","個人_電話"},
            {"電話番号２","個人_電話２"},
            {"電話番号３","個人_電話３"},
            {"住所","個人_住所"},
            {"健診実施年月日","実施年月日"},
            {"データ管理番号１","個人_整理用番号２"},
            {"受診券整理番号","個人_受診券整理番号"},
            {"利用券整理番号","個人_利用券整理番号"},
            {"腹囲(実測）","*腹囲"},
            {"腹囲(自己判定）","*腹囲"},
            {"腹囲(自己申告）","*腹囲"},
        };

        /// <summary> 検査項目のcd対応辞書。ＸＭＬ表示名をキー </summary>
        private Dictionary<string, string> KensakomokuTaioDic = null;
        /// <summary> 重複データ保持 </summary>
        private Dictionary<string, string> DuplicateDic = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewName">作成する横並びViewName</param>
        /// <param name="kenshinTblName">健診テーブル名</param>
        public clsYokonarabiView(string viewName, string kenshinTblName, Dictionary<string, string> duplicateDic = null)
        {
            ViewName = viewName;
            KenshinTableName = kenshinTblName;
            // A null argument becomes an empty dictionary, so init and doCreate can iterate and
            // call ContainsKey without null checks.
            DuplicateDic = duplicateDic == null ? new Dictionary<string, string>() : duplicateDic;
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void init()
        {
            //横並びのスキーマを取得
            ColumnYokonarabi = clsDataAccess.getColumnInfo("mm70_登録_横並び");
            //健診のスキーマを取得
            ColumnKenshin = clsDataAccess.getColumnInfo(KenshinTableName);
            //設定マップを取得
            TblSettingMap = clsDataAccess.getSettingMapData();
            //検査項目のコード対応を獲得
            KensakomokuTaioDic = createKensakomokuTioDic();

            //存在すればビューを削除
            clsDataAccess.dropView(ViewName);

            string vKey = "";
            string vVal = "";
            foreach (KeyValuePair<string, string> item in DuplicateDic)
            {
                // Brackets are removed from both key and value. An entry "[A]" → "[B]" is
                // therefore handled as A → B.
                vVal = item.Value.Replace("[", "").Replace("]", "");
                vKey = item.Key.Replace("[", "").Replace("]", "");
                // If B is already a value in SettinColNameDic, its existing key is reused, so that
                // mapping is overwritten with the same value. Otherwise A is used as the key and A
                // → B is added or replaced. Entries added earlier can affect how later entries
                // resolve.
                vKey = getSettingKey(vKey, vVal);

                if (SettinColNameDic.ContainsKey(vKey))
                {
                    SettinColNameDic[vKey] = vVal;
                }
                else
                {
                    SettinColNameDic.Add(vKey,vVal);
                }
            }

        }
        /// <summary>
        /// 設定欄画面で設定された横並び項目名を取得
        /// </summary>
        /// <param name="key">設定欄の項目名</param>
        /// <param name="value">横並び側の項目名</param>
        /// <returns>キー</returns>
        private string getSettingKey(string key,string value)
        {

            // This returns the setting key that already maps to value. When no key maps to it, the
            // caller's key is returned instead.
            string vRtn = existsSettinValue(value);
            if(string.IsNullOrEmpty( vRtn))
            {
                vRtn = key;
            }
            return vRtn;

        }
        /// <summary>
        /// 項目が設定欄にあるかどうか
        /// </summary>
        /// <param name="value">チェックする項目</param>
        /// <returns>キー　設定欄にあればその項目</returns>
        private string existsSettinValue(string value)
        {
            KeyValuePair<string, string> vKVP;
            string vRtn = "";
            try
            {
                // First throws when no entry has this value, and the catch turns that into "".
                // When several keys share a value, such as the three waist keys sharing "*腹囲", the
                // first one enumerated is returned.
                vKVP = SettinColNameDic.First(x => x.Value == value);
                vRtn = vKVP.Key;
            }
            catch (Exception)
            {
                vRtn = "";
                
            }
            return vRtn;
        }
        /// <summary>
        /// 項目名を横並び登録用で使用するコードに変換するために辞書作成
        /// </summary>
        /// <returns>横並び登録用で使用するコード</returns>
        private Dictionary<string, string> createKensakomokuTioDic()
        {
            Dictionary<string, string> vRtn = new Dictionary<string, string>();

            // Maps each ＸＭＬ表示名 to its 列名. When a display name repeats, only the first row's
            // mapping is kept.
            DataTable tbl = clsDataAccess.getKensakomokuCodeTaio();
            //回転させる項目名を取得
            foreach (DataRow dr in tbl.Rows)
            {
                //同じ名前がないことを確認するINDEXを作る
                if (vRtn.ContainsKey(dr["ＸＭＬ表示名"].ToString()))
                {
                    //同じ名前がすでに存在している場合は、最初の対応を残す
                }
                else vRtn.Add(dr["ＸＭＬ表示名"].ToString(), dr["列名"].ToString());
            }
            
            return vRtn;
        }
        /// <summary>
        /// 横並びViewを作成
        /// </summary>
        public void doCreate()
        {
            // init has to run before the loop, because it loads every table and dictionary that
            // the branches below read.
            init();
            //ViewのSQLを作成
            List<string> vColumnNames = new List<string>();

            //胸Ｘ線所見関係設定をしているか
            bool hasCheckXray = false;
            string vSQL;    

            //列名を作成
            foreach (DataRow row in ColumnYokonarabi.Rows)
            {
                string vColName = row["COLUMN_NAME"].ToString();
                string vSelectString = "";

                // These two columns are skipped here and appended at the very end of the list, so
                // they are always the last two columns of the view.
                if ("新規重複".Equals(vColName) || "終端".Equals(vColName))
                {
                    //不要な列が存在しているのでそれは処理しない
                    continue;
                }
                else if(new string[]{
                            "胸部Ｘ線検査(直接撮影)(撮影年月日)",
                            "胸部Ｘ線検査(一般:直接撮影)(所見)",
                            "胸部Ｘ線検査(間接撮影)(撮影年月日)",
                            "胸部Ｘ線検査(一般:間接撮影)(所見)"
                        }.Contains(vColName))
                {
                    //胸Ｘ線所見関係は対象外
                    if (hasCheckXray)
                    {
                        //設定済みであれば、設定不要
                        continue;
                    }
                    else
                    {
                        //未設定なら、XMLにない列設定
                        //胸Ｘ線所見
                        string vField_06 =
@"
case 
    when 
        [胸部Ｘ線検査(直接撮影)(撮影年月日)] is not NULL 
    then [胸部Ｘ線検査(一般:直接撮影)(所見)]
    when
        [胸部Ｘ線検査(間接撮影)(撮影年月日)] is not NULL 
    then [胸部Ｘ線検査(一般:間接撮影)(所見)] 
    end [胸部Ｘ線検査所見]";
                        //胸Ｘ線撮影年月日
                        string vField_07 =
@"
case 
    when 
        [胸部Ｘ線検査(直接撮影)(撮影年月日)] is not NULL 
    then 
        SubString([胸部Ｘ線検査(直接撮影)(撮影年月日)],1,4) + '/' 
        + SubString([胸部Ｘ線検査(直接撮影)(撮影年月日)],5,2)+ '/' 
        + SubString([胸部Ｘ線検査(直接撮影)(撮影年月日)],7,2)
    when
        [胸部Ｘ線検査(間接撮影)(撮影年月日)] is not NULL 
    then
        SubString([胸部Ｘ線検査(間接撮影)(撮影年月日)],1,4) + '/' 
        + SubString([胸部Ｘ線検査(間接撮影)(撮影年月日)],5,2)+ '/' 
        + SubString([胸部Ｘ線検査(間接撮影)(撮影年月日)],7,2)
    end [胸部Ｘ線検査撮影年月日]";
                        //胸Ｘ線方法
                        string vField_08 =
@"
case 
    when 
        [胸部Ｘ線検査(直接撮影)(撮影年月日)] is not NULL then '1'
    when
        [胸部Ｘ線検査(間接撮影)(撮影年月日)] is not NULL then '2' 
    end [胸部Ｘ線検査方法]";
                        // Whichever of the four X-ray columns comes first emits all three merged
                        // columns. Direct imaging wins over indirect, and the date text is split
                        // into digits 1–4, 5–6 and 7–8 joined with slashes. The method is '1' for
                        // direct, '2' for indirect, and NULL when neither date exists.
                        vColumnNames.Add(vField_06);
                        vColumnNames.Add(vField_07);
                        vColumnNames.Add(vField_08);
                        hasCheckXray = true;
                    }
                }
                //設定欄の情報と判定
                else if (null != hasSettingMap(vColName) && !DuplicateDic.ContainsKey("[" + vColName + "]"))
                {
                    //マルチの取り込みセットアップの設定画面から個人特定キーを検索
                    string[] vKeys = clsDataAccess.getKojinShikibetsuKey(this.団体id);

                    // This branch runs only when the setting map has a row for the column and
                    // DuplicateDic has no "[name]" key. getCastField returns a cast only when the
                    // assigned column exists in the health table as varchar or nvarchar.
                    vSelectString = getCastField(vColName, hasSettingMap(vColName)["割当列"].ToString());

                    // The check is a substring match, so an identification key that appears
                    // anywhere inside the expression triggers the error.
                    foreach (string vKey in vKeys)
                    {
                        //カラム割当設定にて個人識別キーを対象とすることを行わないための判定
                        if (vSelectString.IndexOf(vKey) >= 0)
                        {
                            //ここに到達する原因は、登録セットアップ側のパラメータミスが考えられる。
                            string msg = "登録先の割り当て画面にて設定したマルチマーカーの項目名が個人識別項目と重複しています。" +
                            "\r\n" +
                            "個人識別項目以外の項目名を設定してください";

                            // By this point init has already dropped the old view, so the
                            // exception leaves no view at all.
                            throw new FormatException(msg);
                        }

                    }


                    // When no cast is produced, the column is simply renamed to its assigned name.
                    if (vSelectString == "")
                    {
                        //指定した列がなかったらそのままのフィールド名を持ってくる
                        vSelectString = string.Format("[{0}] as [{1}]", vColName, hasSettingMap(vColName)["割当列"].ToString());
                    }
                    if (vSelectString.Length > 0) vColumnNames.Add(vSelectString);
                }
                else if(SettinColNameDic.ContainsKey(vColName))
                {
                    // For the waist keys, this returns "" after the first [腹囲] is built, so only
                    // one waist column is added.
                    vSelectString = getSettinColField(vColName, SettinColNameDic[vColName]);
                    if (vSelectString.Length > 0) vColumnNames.Add(vSelectString);
                }
                else if (existsSettinValue(vColName).Length > 0)
                {
                    //横並び側の画面で設定さされている場合で、設定画面にない場合は保留
                    continue;
                }
                else if (KensakomokuTaioDic.ContainsKey(vColName))
                {
                    //検査項目のコード対応がある場合は、対応する列名で値を入れる。
                    vSelectString = getKensakomokuField(vColName, KensakomokuTaioDic[vColName]);
                    // A column that matches an inspection-item display name is output under its
                    // code column name.
                    if (vSelectString.Length > 0) vColumnNames.Add(vSelectString);
                }
                else if (vColName.IndexOf("dummy") >= 0)
                {
                    // Any column whose name contains "dummy" is left out of the view.
                    continue;
                }
                else if("既往歴_その他".Equals(vColName))
                {
                    // SQL substring is 1-based, so this keeps at most the first 40 characters
                    // under the same name.
                    vSelectString = string.Format("substring([{0}], 1, 40) as  [{0}]",vColName);
                    vColumnNames.Add(vSelectString);
                }
                else
                {
                    // Columns that match no rule are passed through unchanged.
                    vColumnNames.Add("[" + vColName + "]");
                }
            }


            //喫煙のみ数値比較済みのみなので、
            if (vColumnNames.Any(c => c.Contains("[喫煙]"))) vColumnNames.Add("case when [喫煙] = 1 then 1 end as [喫煙数]");

            //保存年月日追加
            vColumnNames.Add(string.Format("'{0}' as [保存年月日]", getHozonYmd()));




            //終端と新規重複を追加
            vColumnNames.Add("[新規重複]");
            // [新規重複] and [終端] come after the computed [保存年月日] column, matching the two columns
            // skipped at the top of the loop.
            vColumnNames.Add("[終端]");


            //SQL作成
            vSQL = "create view {view} as select ";
            // Each expression goes on its own line, separated by a comma and a line break.
            vSQL += string.Join(",\r\n", vColumnNames.ToArray());
            vSQL += " from {table}";

            vSQL = vSQL.Replace("{view}", ViewName);
            vSQL = vSQL.Replace("{table}", "mm70_登録_横並び");

            // The statement is run as it is, and the previous view of the same name was dropped in
            // init.
            clsDataBase.getInstance().doSqlExec(vSQL);
        }

        /// <summary>
        /// データテーブルからデータを取得
        /// </summary>
        /// <param name="colName">列名</param>
        /// <returns></returns>
        private DataRow hasSettingMap(string colName)
        {
            // Returns the first setting-map row whose 列名 equals colName, or null. doCreate calls
            // this up to three times for the same column.
            DataRow[] vRows = TblSettingMap.Select("列名 = '" + colName + "'");
            if (vRows.Count() > 0)
            {
                //設定が存在するときは、最初のレコードを返却
                return vRows[0];
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 割当が設定されているかどうか
        /// </summary>
        /// <param name="colName">対象の列名</param>
        /// <returns></returns>
        private bool hasWariate(string colName)
        {

            // Reports whether any setting-map row has colName as its 割当列.
            DataRow[] vRows = TblSettingMap.Select("割当列 = '" + colName + "'");
            return vRows.Count() > 0;

        }

        /// <summary>
        /// 変換の必要がある列を返却
        /// </summary>
        /// <param name="fromColName">データテーブルで設定されているの列名</param>
        /// <param name="toColName">割当て画面などで最終的な横並びに設定したい出力用の列名</param>
        /// <returns>変換の必要がある場合は変換した列名。不要なら空文字</returns>
        private string getCastField(string fromColName, string toColName)
        {

            // Looks up the target column in the health table's schema. For example, nvarchar with
            // length 20 gives "cast([A] as nvarchar(20)) as [B]". Other data types, or a missing
            // column, give "".
            DataRow[] vRows = ColumnKenshin.Select("COLUMN_NAME = '" + toColName + "'");
            if (vRows.Count() > 0)
            {

                //CASTが必要な列名の判定
                string vRtn = "";
                switch (vRows[0]["DATA_TYPE"].ToString())
                {
                    case "varchar":
                    case "nvarchar":
                        vRtn = string.Format("cast([{0}] as {1}({2})) as [{3}]", fromColName, vRows[0]["DATA_TYPE"].ToString(), vRows[0]["CHARACTER_MAXIMUM_LENGTH"].ToString(), toColName);
                        break;
                    default:
                        break;
                }
                return vRtn;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 設定画面にて設定効果があるりたならば
        /// </summary>
        /// <param name="fromColName"></param>
        /// <param name="toColName"></param>
        /// <returns></returns>
        private string getSettinColField(string fromColName, string toColName)
        {
            string vRtn = "";

            if ("*腹囲".Equals(toColName))
            {
                if (createFukui) return vRtn;

                // The column names use an ASCII opening parenthesis and a full-width closing one,
                // matching the keys in SettinColNameDic and the table's columns.
                string vField_7 = @"when [腹囲({0}）] is not NULL then [腹囲({0}）]" + "\r\n";
                vRtn = "case\r\n";
                foreach (string item in new string[] { "実測", "自己判定", "自己申告" })
                {
                    // Only waist columns that exist in the table get a WHEN clause. The order 実測,
                    // 自己判定, 自己申告 sets which non-null value the CASE returns.
                    if (ColumnYokonarabi.Select(string.Format(@"COLUMN_NAME = '腹囲({0}）'", item)).Length == 0)
                    {
                        continue;
                    }
                    vRtn += string.Format(vField_7, item);
                }
                // When no waist column exists, "" is returned and createFukui stays false.
                if (vRtn.Equals("case\r\n")) return "";

                vRtn += "end as [腹囲]\r\n";
                // Once one [腹囲] expression is built, later waist keys return "" at the early exit
                // above.
                createFukui = true;
            }
            else
            {
                // Any mapping other than the waist marker is a plain rename from the table column
                // to its setting name.
                vRtn = string.Format("[{0}] as [{1}]", fromColName, toColName);
            }
            return vRtn;
        }

        private string getKensakomokuField(string fromColName, string toColName)
        {
            string vRtn = "";

            if("その他(家族歴等)".Equals(fromColName))
            {

                // That column is cut to its first 40 characters under its mapped code name.
                vRtn = string.Format("substring([{0}], 1, 40) as  [{1}]", fromColName, toColName);
            }
            else
            {
                vRtn = string.Format("[{0}] as [{1}]", fromColName, toColName);
            }
            return vRtn;

        }

        private string getHozonYmd()
        {
            // Takes the latest 作成日時 among settings-file rows whose fileKey starts with the chosen
            // prefix.
            string vSQL = "select max([作成日時]) from [{table}] where fileKey like '{fileKey}%'";
            vSQL = vSQL.Replace("{table}", "mm70_登録_設定ファイル");
            // clsFunc.isReadDataType decides which of the two prefixes is used.
            string vFaileKeyST = clsFunc.isReadDataType("FKAC171") ? "FKAC171" : "FKAC131";
            vSQL = vSQL.Replace("{fileKey}", vFaileKeyST);


            DataTable tbl = clsDataBase.getInstance().doSqlQuery(vSQL);

            // When no row matches, max yields NULL and this cast throws. Otherwise the date is
            // formatted as yyyyMMdd and written into the view as a literal.
            return ((DateTime)tbl.Rows[0][0]).ToString("yyyyMMdd");
        }





    }
}
