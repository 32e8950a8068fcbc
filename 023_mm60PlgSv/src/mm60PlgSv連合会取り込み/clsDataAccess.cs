/*
 * Collects the import's SQL as static helpers over the clsDataBase singleton. Most methods fill a
 * template by replacing fixed table names, double the single quotes of several caller-supplied
 * values, and run the result through doSqlQuery or doSqlExec. The schema builders take column
 * lists from the code-mapping and settings tables. doCreateFKAC171Table adds the variable CSV
 * columns only when its table is absent, while doCreateYokonarabiTable always drops and recreates
 * its table. The settings-table queries attach per-file error counts from the load log, and
 * doWariateSet is the only method here that opens its own transaction.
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
    /// このアプリのデータアクセスを一元管理するクラス
    /// </summary>
    class clsDataAccess
    {
        /// <summary>
        /// 個人識別キーの一連の項目を取得します
        /// </summary>
        /// <param name="dantaiId"></param>
        /// <returns></returns>
        public static string[] getKojinShikibetsuKey(int dantaiId)
        {
            // dantaiId is an int, so it is inserted unquoted.
            string strSql = @"Select 団体_個人識別キー From mm40_団体 where 団体番号 = %id%";
            strSql = strSql.Replace("%id%", dantaiId.ToString());
            DataTable tbl = clsDataBase.getInstance().doSqlQuery(strSql);
            // Rows[0] requires a matching group row. Otherwise indexing throws.
            string kojinShikibetsuKey = mm50simple.mm40Database.sqlCString(tbl.Rows[0][0]).Trim();
            // "A+B+C" yields ["A","B","C"]. Trim only affects the ends of the whole string, not
            // the space around each part.
            string[] current = kojinShikibetsuKey.Split('+');
            return current;
        }

        /// <summary>
        /// 設定割当テーブルをno順に並び替えて、リストにして返却する
        /// </summary>
        /// <returns></returns>
        public static DataTable getSettingMapData()
        {
            // Returns every column of the assignment table, ordered by [no].
            string sql = @"select * from [{table}] order by [no]";
            sql = sql.Replace("{table}", "mm70_登録_設定割当");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 設定割当テーブルをno順に並び替えて、csv取り込み用にリストにして返却する
        /// </summary>
        /// <returns></returns>
        public static DataTable getCsvSettingMapData()
        {
            // The aliases rename 列名 and 割当列 to the two headings used for CSV import.
            string sql = @"select 
                    [列名] as [データ管理システム],
                    [割当列] as [マルチマーカー]
                from 
                    [{table}] 
                order by [no]";
            sql = sql.Replace("{table}", "mm70_登録_設定割当");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 検査項目コードデータを返却
        /// </summary>
        /// <returns></returns>
        public static DataTable getKensaKomokuData()
        {
            string sql = @"select [項目コード] from [{table}]";
            sql = sql.Replace("{table}", "mm70_m検査項目コード対応");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// FKAC171の元となるテーブルを作成する
        /// </summary>
        /// <returns></returns>
        public static void doCreateFKAC171Table(HashSet<string> colList)
        {
            // 文字列関連かどうかを判定するためにテーブルを取得
            DataTable dt = getYokonarabiItemFKAC171(false);

            string strTemp = "";
            // A DataTable.Select filter that matches a settings row by CSV display name with XML
            // type 'ST'.
            string strCsvName2Dt = "ＣＳＶ表示名 = '{0}' AND XMLデータ型 = 'ST'";

            // CSVの各項目をCreateTable可能な文字列に整形する
            HashSet<string> colHs = new HashSet<string>();
            foreach (string col in colList)
            {
                // The verbatim string includes the line break, so each fragment ends with a comma
                // and a newline.
                strTemp = @"[{0}]  varchar(256),
";
                // 設定上の文字列項目の場合
                if (dt.Select(string.Format(strCsvName2Dt, col.Replace("'", "''"))).Length != 0)
                {
                    strTemp = @"[{0}] nvarchar(256),
";
                }
                // ']' is doubled for the bracketed identifier. The HashSet drops identical
                // fragments.
                colHs.Add(string.Format(strTemp, col.Replace("]", "]]")));
            }
            // CreateTableの雛形
            string strSql = clsCreateTable.getFKAC171TableSql();
            // CreateTableの雛形文字列の可変部分を整形したSQLの文字列で置換え
            string strCol = string.Join("", colHs.ToArray());
            // The template's placeholder comment is replaced by the joined column definitions.
            strSql = strSql.Replace("/* {variable_item} */", strCol);

            // テーブルが無い場合のみ作成
            doCreateTable("mm70_登録_FKAC171", strSql, false);
        }

        /// <summary>
        /// 横並びの元となるテーブルを作成する
        /// </summary>
        /// <returns></returns>
        public static void doCreateYokonarabiTable()
        {
            DataTable dt = null;
            List<string> specificItems = new List<string>()
            {
                "胸部Ｘ線検査(一般:直接撮影)(所見)",
                "胸部Ｘ線検査(直接撮影)(撮影年月日)",
                "胸部Ｘ線検査(一般:間接撮影)(所見)",
                "胸部Ｘ線検査(間接撮影)(撮影年月日)"
            };
            // Uses the FKAC171 settings when that data type was read. Otherwise the item list
            // comes from the FKAC163 and FKAC164 tables.
            if (clsFunc.isReadDataType("FKAC171"))
            {
                dt = getYokonarabiItemFKAC171(true);
            }
            else
            {
                dt = getYokonarabiItem();
            }

            // Checks whether the item list already contains the doctor-name column.
            bool hasDossa = dt.Select("[項目名] = '健康診断を実施した医師の氏名'").Count() > 0;
            string strDossa = string.Format(@"[{0}] nvarchar(256),
", "健康診断を実施した医師の氏名");

            // DBの各項目をCreateTable可能な文字列に整形する
            HashSet<string> colHs = new HashSet<string>();
            foreach (DataRow row in dt.Rows)
            {
                // Rows with a null XML type, from the left join, become "" here and get varchar.
                if ("ST".Equals(row["XMLデータ型"].ToString()))
                {
                    colHs.Add(string.Format(@"[{0}] nvarchar(256),
", row["項目名"].ToString()));
                }
                else
                {
                    colHs.Add(string.Format(@"[{0}]  varchar(256),
", row["項目名"].ToString()));
                }
                // FKAC163(検査結果-総合所見)には、
                // 「健康診断を実施した医師」の項目が無いため、
                // 設定から取った項目に追加
                if (!hasDossa)
                {
                    // Without a doctor item in the list, the doctor column is added on reaching
                    // this code's row.
                    if ("9N511000000000049".Equals(row["検査項目コード"].ToString()))
                    {
                        colHs.Add(strDossa);
                    }
                }
                // 心電図の判定の項目を追加
                if ("9A110160700000011".Equals(row["検査項目コード"].ToString()))
                {
                    colHs.Add(string.Format(@"[{0}] nvarchar(256),
", "心電図判定"));
                }
            }
            // これだけは設定以外からも追加
            if (!colHs.Contains(strDossa))
            {
                colHs.Add(strDossa);
            }

            // CreateTableの雛形
            string strSql = clsCreateTable.getYokonarabiTableSql();
            // CreateTableの雛形文字列の可変部分を整形したSQLの文字列で置換え
            string strCol = string.Join("", colHs.ToArray());
            string other = "";
            foreach (string sp in specificItems)
            {
                // IndexOf searches the whole joined text, so a name that appears inside a longer
                // column name also counts as present.
                if (strCol.IndexOf(sp) == -1)
                {
                    // These fragments end with ", " and are appended after all the other columns.
                    other += "[" + sp + "] nvarchar(256), ";
                }
            }
            strSql = strSql.Replace("/* {variable_item} */", strCol + other);

            // テーブルを作り直す
            doCreateTable("mm70_登録_横並び", strSql, true);
        }

        /// <summary>
        /// 横並びのテーブルに格納する最終テーブルの情報を取得します
        /// </summary>
        /// <returns></returns>
        public static DataTable getYokonarabiItem()
        {
            // UNION yields each code once even when it occurs in both FKAC163 and FKAC164. A row's
            // name is 列名 when it starts with 質問, and ＸＭＬ表示名 otherwise. The left join leaves
            // XMLデータ型 null for codes missing from the code master.
            string sql = @"select
                                [検査項目コード], 
                                case when c.[列名] like '質問%' then [列名] else c.[ＸＭＬ表示名] end as 項目名,
                                c.[順番号],
                                d.[XMLデータ型]
                            from (
                                select [検査項目コード] from [{tbl_fkac163}] group by [検査項目コード]
                                union
                                select [検査項目コード] from [{tbl_fkac164}] group by [検査項目コード]
                            ) t0
                            inner join
                                [{tbl_kensa_komoku}] c
                            on
                                t0.[検査項目コード] = c.[項目コード]
                            left outer join
                                [{tbl_kensa}] d
                            on
                                c.[項目コード] = d.[項目コード]
                            order by c.[順番号]";
            sql = sql.Replace("{tbl_fkac163}", "mm70_登録_FKAC163");
            sql = sql.Replace("{tbl_fkac164}", "mm70_登録_FKAC164");
            sql = sql.Replace("{tbl_kensa_komoku}", "mm70_m検査項目コード対応");
            sql = sql.Replace("{tbl_kensa}", "mm70_m検査項目コード");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// FKAC171読み込み時の最終テーブルの情報を取得します
        /// </summary>
        /// <returns></returns>
        public static DataTable getYokonarabiItemFKAC171(bool fkac171Join = true)
        {
            // Joins each settings row to the code mapping by code, keeping only mappings with a
            // non-empty 列名, and names items the same way as getYokonarabiItem.
            string sql = @"
                select
                    m.[検査項目コード],
                    m.[項目名],
                    m.[順番号],
                    d.[XMLデータ型],
                    m.[ＣＳＶ表示名]
                from
                (
                    select 
                        t2.[項目コード] as 検査項目コード,
                        case when t2.[列名] like '質問%' then t2.[列名] else t2.[ＸＭＬ表示名] end as 項目名,
                        t2.[順番号],
                        t1.[ＣＳＶ表示名]
                    from
                        [{tbl_fkac171_setting}] t1
                        inner join [{tbl_kensa_komoku}] t2
                        on t1.[項目コード] = t2.[項目コード]
                        and t2.[列名] IS NOT NULL
                        and t2.[列名] != ''
                        {fkac171Join}
                    where
                        t1.[ＣＳＶ表示名] IS NOT NULL
                ) m
                left outer join
                    [{tbl_kensa}] d
                on
                    m.[検査項目コード] = d.[項目コード]
                order by m.[順番号]";
            // Keeps only settings whose CSV display name is an actual column of mm70_登録_FKAC171.
            string fkac171joinSql = @"
                        inner join (
                            SELECT 
                                COLUMN_NAME
                            FROM 
                              INFORMATION_SCHEMA.COLUMNS
                            where
                                TABLE_NAME = '{tbl_fkac171}'
                        ) sub1
                        on t1.[ＣＳＶ表示名] = sub1.COLUMN_NAME
            ";
            if (fkac171Join)
            {
                sql = sql.Replace("{fkac171Join}", fkac171joinSql);
            }
            else
            {
                // Without the join, the {tbl_fkac171} replacement below has nothing to replace.
                sql = sql.Replace("{fkac171Join}", "");
            }
            sql = sql.Replace("{tbl_fkac171}", "mm70_登録_FKAC171");
            sql = sql.Replace("{tbl_fkac171_setting}", "mm70_登録_FKAC171_設定");
            sql = sql.Replace("{tbl_kensa_komoku}", "mm70_m検査項目コード対応");
            sql = sql.Replace("{tbl_kensa}", "mm70_m検査項目コード");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// FKAC171基準で、FKAC171存在/FKAC171_設定に項目コードがある/XMLで名称が存在する、項目全ての取得
        /// </summary>
        /// <returns></returns>
        public static DataTable getInsertItemFKAC171()
        {
            // Same filter as getYokonarabiItemFKAC171 with the join, but without the XML type and
            // with 項目名 plus ＣＳＶ表示名 for mapping inserts.
            string sql = @"
                select 
                    t2.[項目コード] as 検査項目コード,
                    case when t2.[列名] like '質問%' then t2.[列名] else t2.[ＸＭＬ表示名] end as 項目名,
                    t1.[ＣＳＶ表示名]
                from
                    [{tbl_fkac171_setting}] t1
                    inner join [{tbl_kensa_komoku}] t2
                    on t1.[項目コード] = t2.[項目コード]
                    and t2.[列名] IS NOT NULL
                    and t2.[列名] != ''
                    inner join (
                        SELECT 
                            COLUMN_NAME
                        FROM 
                          INFORMATION_SCHEMA.COLUMNS
                        where
                            TABLE_NAME = '{tbl_fkac171}'
                    ) sub1
                    on t1.[ＣＳＶ表示名] = sub1.COLUMN_NAME
                where
                    t1.[ＣＳＶ表示名] IS NOT NULL
                order by [順番号]
            ";
            sql = sql.Replace("{tbl_fkac171}", "mm70_登録_FKAC171");
            sql = sql.Replace("{tbl_fkac171_setting}", "mm70_登録_FKAC171_設定");
            sql = sql.Replace("{tbl_kensa_komoku}", "mm70_m検査項目コード対応");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// テーブルが存在するかをチェックしながらドロップ、作成を行います
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="sql"></param>
        /// <param name="replace"></param>
        public static void doCreateTable(string tableName, string sql, bool replace = false)
        {
            // An existing table is kept unless replace is true, in which case it is dropped first.
            if (existsTable(tableName))
            {
                if (!replace)
                    return;
                string strDrop = string.Format("drop table {0}", tableName);
                clsDataBase.getInstance().doSqlExec(strDrop);
            }
            clsDataBase.getInstance().doSqlExec(sql);

        }

        /// <summary>
        /// テーブルが存在する場合はドロップを行います
        /// </summary>
        /// <param name="tableName"></param>
        public static void dropTable(string tableName)
        {
            if (existsTable(tableName))
            {
                string strDrop = string.Format("drop table {0}", tableName);
                clsDataBase.getInstance().doSqlExec(strDrop);
            }
        }

        /// <summary>
        /// ビューが存在する場合はドロップを行います
        /// </summary>
        /// <param name="viewName"></param>
        public static void dropView(string viewName)
        {
            // existsTable searches sysobjects by name without a type filter, so it also finds
            // views.
            if (existsTable(viewName))
            {
                string strDrop = string.Format("drop view {0}", viewName);
                clsDataBase.getInstance().doSqlExec(strDrop);
            }
        }

        /// <summary>
        /// 指定したテーブルが存在するかどうかをboolで返却する
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns></returns>
        public static bool existsTable(string tableName)
        {
            // Matches any object type with that name. Null becomes an empty name, and quotes are
            // doubled.
            string strCount = "Select count(*) From sysobjects Where name =" + "'" + (tableName ?? "").Replace("'", "''") + "'";
            int n = clsDataBase.getInstance().doSqlQueryCount(strCount);
            return (n > 0);
        }

        /// <summary>
        /// 指定したストアド・プロシージャーが存在するかどうかをboolで返却する
        /// </summary>
        /// <param name="name">ストアド・プロシージャー名</param>
        /// <returns></returns>
        public static bool existsProcedure(string name)
        {
            // sp_stored_procedures returns one row per matching procedure, so an empty result
            // means none.
            string strSQL = @"sp_stored_procedures @sp_name = '{name}'";
            strSQL = strSQL.Replace("{name}", (name ?? "").Replace("'", "''"));
            DataTable tbl = clsDataBase.getInstance().doSqlQuery(strSQL);
            return (tbl.Rows.Count > 0);
        }

        /// <summary>
        /// 指定したストアド・プロシージャーが存在する場合は、ドロップする
        /// </summary>
        /// <param name="name">ストアド・プロシージャー名</param>
        public static void dropProcedure(string name)
        {
            if (existsProcedure(name))
            {
                // Issues "drop function" with the name as given.
                string strDrop = string.Format("drop function {0}", name);
                clsDataBase.getInstance().doSqlExec(strDrop);
            }
        }

        /// <summary>
        /// 指定したストアド・プロシージャーが存在する場合は、ドロップしてから引数にした値でストアド・プロシージャーを作成する
        /// </summary>
        /// <param name="name">ストアド・プロシージャー名</param>
        /// <param name="sql">SQL</param>
        public static void replaceProcedure(string name, string sql)
        {
            // The caller's sql must be the full CREATE statement.
            dropProcedure(name);
            clsDataBase.getInstance().doSqlExec(sql);
        }

        /// <summary>
        /// 指定したテーブルをTruncateします
        /// </summary>
        /// <param name="tableName"></param>
        public static void truncateTable(string tableName)
        {
            string strSQL = @"truncate table [{table}]";
            // The name is placed in brackets but not otherwise escaped.
            strSQL = strSQL.Replace("{table}", tableName);
            int n = clsDataBase.getInstance().doSqlExec(strSQL);
        }

        #region - 設定ファイルテーブル関連 -

        /// <summary>
        /// データ設定テーブルを取得します。
        /// </summary>
        /// <returns></returns>
        public static DataTable getDataSettingAndErrorCount()
        {
            // Each settings row gets the number of log rows with the same filekey, or 0 when there
            // are none. Because of the isnull, the log group with a null filekey joins to settings
            // rows whose filekey is ''.
            string sql = @"select main.*, isnull(sub.errCnt, 0) errCnt from {tbl_setting} main
                left join
                (select filekey, count(*) errCnt from {tbl_log} group by filekey) sub
                on  main.filekey = isnull(sub.filekey, '')";

            sql = sql.Replace("{tbl_setting}", "mm70_登録_設定ファイル");
            sql = sql.Replace("{tbl_log}", "mm70_登録_ログ読み込み");

            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// データ設定テーブルを取得します。
        /// </summary>
        /// <returns></returns>
        public static DataTable getSettingData(string fileKey)
        {
            string sql = @"select main.*, isnull(sub.errCnt, 0) errCnt from {tbl_setting} main
                left join
                (select filekey, count(*) errCnt from {tbl_log} group by filekey) sub
                on  main.filekey = isnull(sub.filekey, '')
                where main.fileKey = '{fileKey}'";

            sql = sql.Replace("{tbl_setting}", "mm70_登録_設定ファイル");
            sql = sql.Replace("{tbl_log}", "mm70_登録_ログ読み込み");
            // Single quotes in fileKey are doubled, and null becomes ''.
            sql = sql.Replace("{fileKey}", (fileKey ?? "").Replace("'", "''"));

            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 検査項目コードテーブルを取得します。
        /// </summary>
        /// <returns></returns>
        public static DataTable getKensakomokuCodeTaio()
        {
            string sql;
            sql = @"select [ＸＭＬ表示名],[列名] from [{tbl_kensa_komoku}] where ([列名] is not null and [列名] <> '') order by [順番号]";
            sql = sql.Replace("{tbl_kensa_komoku}", "mm70_m検査項目コード対応");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 設定ファイルテーブルの保険者番号の最大値を取得します。
        /// </summary>
        /// <returns></returns>
        public static string getHokenjaNo()
        {
            string sql;
            // MAX always yields one row, and on an empty table its DBNull value turns into ""
            // through ToString.
            sql = @"select max([保険者番号]) from [{tbl_setting}]";
            sql = sql.Replace("{tbl_setting}", "mm70_登録_設定ファイル");
            DataTable tbl = clsDataBase.getInstance().doSqlQuery(sql);
            if (tbl.Rows.Count <= 0)
                return "";
            return tbl.Rows[0][0].ToString();
        }

        /// <summary>
        /// 指定されたテーブルの項目情報を取得します。
        /// </summary>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public static DataTable getColumnInfo(string tblName)
        {
            string sql;
            sql = @"SELECT 
                    COLUMN_NAME,
                    IS_NULLABLE,
                    DATA_TYPE,
                    CHARACTER_MAXIMUM_LENGTH,
                    NUMERIC_PRECISION,
                    NUMERIC_SCALE
                FROM 
                  INFORMATION_SCHEMA.COLUMNS
                where
                    TABLE_NAME = '{table}'";
            sql = sql.Replace("{table}", (tblName ?? "").Replace("'", "''"));
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 設定テーブルのリセットを行います。
        /// </summary>
        /// <returns></returns>
        public static int doWariateReset()
        {
            // Resets every row, not only changed ones, and returns the number of rows affected.
            string sql = @"update {table} set 割当列 = 推奨列";
            sql = sql.Replace("{table}", "mm70_登録_設定割当");
            return clsDataBase.getInstance().doSqlExec(sql);
        }

        /// <summary>
        /// 割り当てを更新する
        /// </summary>
        /// <param name="wariateData"></param>
        /// <returns></returns>
        public static int doWariateSet(Dictionary<string, string> wariateData)
        {
            int n = 0;
            try
            {
                //トランザクション処理開始部分
                clsDataBase.getInstance().BeginTran();

                // A single statement and command is reused for every entry, with only the @key and
                // @val values changing.
                string sql = @"update {table} set 割当列 = @val where 列名 = @key";
                sql = sql.Replace("{table}", "mm70_登録_設定割当");

                // Created after BeginTran, so the command is bound to the open transaction.
                SqlCommand cmd = clsDataBase.getInstance().createCommand(sql);
                foreach (KeyValuePair<string, string> item in wariateData)
                {
                    Dictionary<string, string> paras = new Dictionary<string, string>()
                    {
                        {"key", item.Key },
                        {"val", item.Value }
                    };
                    // The parameters are added on the first entry and only reassigned afterwards.
                    // An empty value is stored as NULL. n sums the rows updated.
                    n += clsDataBase.getInstance().doExecuteQuery(cmd, paras);
                }

                //登録完了なのでコミット
                clsDataBase.getInstance().Commit();

            }
            catch (Exception ex)
            {
                // Undoes every update made so far and passes the error on to the caller.
                clsDataBase.getInstance().Rollback();
                throw ex;
            }
            return n;
        }

        /// <summary>
        /// 設定テーブルの登録の進捗状況を取得する
        /// </summary>
        /// <returns></returns>
        public static DataTable getDataTypeCount()
        {
            // Counts the files per data type whose 状態 is not 0, 4 or 5. States 1, 5 and 2 give cnt
            // 2.
            string sql = @"
                select
                    sum(case when [状態] in(0, 4, 5)  then 0 else 1 end)  cnt,
                    [データ種別]
                from
                    [{tbl_setting}]
                group by
                    [データ種別]";
            sql = sql.Replace("{tbl_setting}", "mm70_登録_設定ファイル");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }

        /// <summary>
        /// 種別毎に最初のCSVを取得します
        /// </summary>
        /// <returns></returns>
        public static DataTable getCsvFileNameFromSettingTbl()
        {
            // For each データ種別, picks the row with the smallest fileKey by string comparison.
            string sql = @"
                select 
                    main.*
                from
                    [{table}] main
                    inner join (
                        select
                            min([fileKey]) as [fileKey]
                        from 
                            [{table}]
                        group by
                            [データ種別]
                    ) as sub
                    on main.fileKey = sub.fileKey
                order by
                    main.fileKey
            ";
            sql = sql.Replace("{table}", "mm70_登録_設定ファイル");
            return clsDataBase.getInstance().doSqlQuery(sql);
        }
        #endregion
    }
}
