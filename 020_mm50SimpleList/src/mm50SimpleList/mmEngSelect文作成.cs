/*
 * Builds the SQL SELECT for the checkup list from fixed column lists, chosen according to display
 * settings loaded from application settings. getSql creates the receipt-matching helper and the
 * checkup-item helper on its first call. It then assembles a flag-column section and a data-column
 * section, and puts them into a template that joins bookmarks, guidance targets and, when switched
 * on, guidance details and the disease table. A WITH block of guidance CTEs goes before it. The
 * pieces are stored in mmSqlSelect, whose getSql joins them into the returned statement, which has
 * no ORDER BY.
 */
using Norrevo.Multimarker.mm50Plugins;
using Norrevo.Multimarker.mm50Colums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace mm50SimpleList
{
    class mmEngSelect文作成
    {
        /// <summary>
        /// Filled from Properties.Settings.Default in the constructor; getSql reads it and may
        /// clear mmVisibleKdb疾病一覧 when the disease tables are missing, and that change stays for
        /// later calls.
        /// </summary>
        internal mm表示項目設定 mm表示項目 { get; private set; }

        /// <summary>
        /// Each entry is a select-list expression with its alias, inserted verbatim; in standard
        /// mode the order of these arrays is the column order of the list.
        /// </summary>
        string[] sqlColumnTitle個人情報 = new string[]
        {
            "個人_被保険者証等記号 保険証記号", "個人_被保険者証等番号 保険証番号", "個人番号",
            "個人_名前漢字 [名前漢字]", "個人_名前カナ [名前カナ]", "個人_性別_テキスト [性別]", "[個人_生年月日] 生年月日", "[個人_年度末年齢] 年度末年齢",
            "[個人_受診券整理番号] as [受診券整理番号]", "[個人_利用券整理番号] as [利用券整理番号]"
        };

        string[] sqlColumnTitle住所 = new string[]
        {
            "[個人_郵便番号] 郵便番号", "[個人_住所] 住所", "[個人_電話] 電話"
        };


        /// <summary>
        /// Plain names listed in eng健診項目.di項目一覧 are swapped for its sql表示式; other entries, such as
        /// the case expressions, pass through unchanged, and those map 1 to '○', 2 to '―' and
        /// anything else to NULL.
        /// </summary>
        string[] sqlColumnTitle健診 = new string[]
        {
            "実施年月日",
            "身長",
            "体重",
            "ＢＭＩ",
            "腹囲",
            "収縮期血圧",
            "拡張期血圧",
            "case [服薬１_血圧] when 1 then '○' when 2 then '―' end 服薬_血圧",
            
            "[血糖食後空腹区分] as [採血時間]",
            "空腹時血糖",
            "随時血糖",
            "ＨｂＡ１ｃ(ＮＧＳＰ)",
            "case [服薬２_血糖] when 1 then '○' when 2 then '―' end 服薬_血糖",

            "中性脂肪",
            "ＨＤＬコレステロール",
            "ＬＤＬコレステロール",
            "case [服薬３_脂質] when 1 then '○' when 2 then '―' end 服薬_脂質",

            "ＡＳＴ",
            "ＡＬＴ",
            "γ－ＧＴ",
            "血清尿酸",
            "血清クレアチニン",
            "ｅＧＦＲ",

            "尿糖",
            "尿蛋白",
            "尿潜血",

            "LTRIM(isnull(心電図所見１, '') + ' ' + isnull(心電図所見２, '') + ' ' + isnull(心電図所見３, '')) as [心電図所見]",
            "眼底検査",

            "case 喫煙 when 1 then '○' when 2 then '―' end [喫煙]",

            "メタボ判定",
            "階層化判定",
            "脳心血管リスク判定",
        };

        /// <summary>
        /// Added only when mmVisible保健指導 is set; the same flag uncomments the join to the mm保健指導
        /// CTE (alias hov), which provides these columns.
        /// </summary>
        string[] sqlColumnTitle保健指導 = new string[]
        {
            "[初回実施日]",
            "初回実施者",
            "初回腹囲",
            "初回体重",
            "最終実施日",
            "最終支援形態",
            "最終腹囲",
            "最終体重",
            "生活改善_食事",
            "生活改善_運動",
            "生活改善_喫煙",
            "中断日",
            "中断事由",
        };

        /// <summary>
        /// Each name becomes a flag column, e.g. "重症化_血圧" turns into "case when 重症化_血圧 is not null
        /// then '●' end [重症化_血圧]".
        /// </summary>
        string[] sqlColumnTitle重症化予防 = new string[] { 
                "重症化_メタボ", "重症化_血圧", "重症化_血糖", "重症化_脂質",
                "重症化_心電図", "重症化_腎臓"  
        };

        /// <summary>
        /// These columns read from the disease table aliased sp, which is joined only when
        /// mmVisibleKdb疾病一覧 is still true after the table check in getSql.
        /// </summary>
        string[] sqlColumnTitleKDB疾病一覧 = new string[]
        {
            "[xxx_高血圧症] as [疾病_高血圧症]",
            "[xxx_脂質異常症] as [疾病_脂質異常症]",
            "[xxx_糖尿病] as [疾病_糖尿病]",
            "[xxx_１型糖尿病] as [疾病_１型糖尿病]",
            "[xxx_網膜症] as [疾病_糖尿病性_網膜症]",
            "[xxx_腎症] as  [疾病_糖尿病性_腎症]",
            "[xxx_神経障害] as [疾病_糖尿病性_神経障害]",
            "[xxx_地域包括診療料等] as [疾病_地域包括診療料等]",
            "[xxx_動脈硬化症] as [疾病_動脈硬化症]",
            "[xxx_脳卒中] as [疾病_脳卒中]",
            "[xxx_脳出血] as [疾病_脳出血]",
            "[xxx_脳梗塞] as [疾病_脳梗塞]",
            "[xxx_虚血性心疾患] as [疾病_虚血性心疾患]",
            "[xxx_心筋梗塞] as [疾病_心筋梗塞]",
            "[xxx_狭心症] as [疾病_狭心症]",
            "[xxx_慢性腎臓病] as [疾病_慢性腎臓病]",
            "[xxx_脂肪肝] as [疾病_脂肪肝]",
            "[xxx_高尿酸血症] as [疾病_高尿酸血症]",
            "[xxx_歯肉炎・歯周病] as [疾病_歯肉炎・歯周病]",
            "[xxx_糖尿病投薬治療] as [疾病_糖尿病投薬治療]",
            "[xxx_αＧＩ] as [疾病_αＧＩ]",
            "[xxx_ＳＵ剤] as [疾病_ＳＵ剤]",
            "[xxx_グリニド] as [疾病_グリニド]",
            "[xxx_ビグアナイド] as [疾病_ビグアナイド]",
            "[xxx_インスリン抵抗] as [疾病_インスリン抵抗]",
            "[xxx_インスリン注射] as [疾病_インスリン注射]",
            "[xxx_ＤＰＰ４阻害剤] as [疾病_ＤＰＰ４阻害剤]",
            "[xxx_高血圧症投薬治療] as [疾病_高血圧症投薬治療]",
            "[xxx_脂質異常症投薬治療] as [疾病_脂質異常症投薬治療]",
            "[xxx_脳卒中投薬治療] as [疾病_脳卒中投薬治療]",
            "[xxx_虚血性心疾患投薬治療] as [疾病_虚血性心疾患投薬治療]",
            "[xxx_HｂA１ｃ検査] as [疾病_HｂA１ｃ検査]",
            "[xxx_生活習慣病管理料] as [疾病_生活習慣病管理料]",
            "[xxx_栄養指導料] as [疾病_栄養指導料]",
        };


        /// <summary>
        /// Created on the first getSql call with that call's dn and kept; later calls reuse the
        /// same instance.
        /// </summary>
        mm50レセプト突合 xEngRz = null;
        mm40データ表示項目一覧 eng健診項目 = null;

        /// <summary>
        /// Holds the pieces of the statement most recently built by getSql.
        /// </summary>
        internal mmSqlSelect文 mmSqlSelect = new mmSqlSelect文();

        public class mmSqlSelect文
        {
            /// <summary>
            /// optBlockを含まない
            /// </summary>
            public string WithBlock { get; set; }
            public string SelectBody { get; set; }
            public string WhereBlock { get; set; }

            /// <summary>
            /// order byを含まない
            /// </summary>
            public string getSql()
            {
                // An empty WithBlock or WhereBlock drops its keyword; a null one throws, because
                // Equals is called on it. Example: WithBlock "a as (...)", WhereBlock "1=1" gives
                // "with a as (...) select ... where 1=1".
                string sqlRet = (WithBlock.Equals("") ? "" : "with " + WithBlock + " ") +
                                SelectBody + (WhereBlock.Equals("") ? "" : " where " + WhereBlock);

                return sqlRet;
            }
        }

        internal mmEngSelect文作成()
        {
            // Loading here means the first getSql already sees the stored settings.
            mm表示項目 = new mm表示項目設定();
            mm表示項目.doGet();
        }

        internal class mm表示項目設定
        {
            internal bool mmフラグ列_保健指導 { get; set; }
            internal bool mmフラグ列_レセプト { get; set; }
            internal bool mmフラグ列_重症化予防 { get; set; }

            internal bool mmVisible保健指導 { get; set; }
            internal bool mmVisible住所 { get; set; }
            internal bool mmVisibleKdb疾病一覧 { get; set; }

            internal string mm表示項目並び名 { get; set; }
            internal bool mm標準項目 { get; set; }

            internal void doSet()
            {
                // Only assigns the in-memory settings values; doGet reads the same keys back.
                Properties.Settings.Default.flagレセプト = mmフラグ列_レセプト;
                Properties.Settings.Default.flag保健指導 = mmフラグ列_保健指導;
                Properties.Settings.Default.flag重症化予防A = mmフラグ列_重症化予防;

                Properties.Settings.Default.category保健指導 = mmVisible保健指導;
                Properties.Settings.Default.category住所 = mmVisible住所;
                Properties.Settings.Default.category疾病一覧 = mmVisibleKdb疾病一覧;

                Properties.Settings.Default.列順名 = mm表示項目並び名;
                Properties.Settings.Default.列順標準 = mm標準項目;
            }


            internal void doGet()
            {
                mmフラグ列_保健指導 = Properties.Settings.Default.flag保健指導;
                mmフラグ列_レセプト = Properties.Settings.Default.flagレセプト;
                mmフラグ列_重症化予防 = Properties.Settings.Default.flag重症化予防A;

                mmVisible保健指導 = Properties.Settings.Default.category保健指導;
                mmVisible住所 = Properties.Settings.Default.category住所;
                mmVisibleKdb疾病一覧 = Properties.Settings.Default.category疾病一覧;

                mm表示項目並び名 = Properties.Settings.Default.列順名;
                mm標準項目 = Properties.Settings.Default.列順標準;
            }
        }

        /// <summary>
        /// 該当保険者の疾病一覧テーブルに関する処理
        /// </summary>
        internal class mm疾病一覧表示
        {
            /// <summary>
            /// Table name built from the insurer number, e.g. 保険者番号 "123456" gives
            /// "kdb_123456_xxx_ReportsAggregated_A".
            /// </summary>
            internal static string table_疾病一覧(mm50simple.mm団体 dn)
            {
                return string.Format("kdb_{0}_xxx_ReportsAggregated_A", dn.保険者番号);
            }
            internal static string table_被保険者管理台帳_疾病_v(mm50simple.mm団体 dn)
            {
                return string.Format("kdb_{0}_被保険者管理台帳_疾病_v", dn.保険者番号);
            }

            internal static bool EnableVisible疾病一覧(mm50simple.mm団体 dn)
            {
                // Returns true only when both the ledger view and the aggregated disease table
                // exist; the view is checked first and a miss returns at once.
                string sqlTargetTable = table_被保険者管理台帳_疾病_v(dn);
                // まず被保険者管理台帳を確認（国あての流し込みと同じ）
                if (!mm50simple.mm40Database.ExistTable(sqlTargetTable))
                {
                    return false;
                }
                else
                {
                    // 次、流し込み後の疾病一覧テーブルの存在を確認
                    sqlTargetTable = mm疾病一覧表示.table_疾病一覧(dn);
                    if (!mm50simple.mm40Database.ExistTable(sqlTargetTable))
                    {
                        return false;
                    }
                }

                return true;
            }

            internal static string sql突合項目()
            {
                // Conditions use the aliases mm and sp from the getSql template: birth date, sex,
                // and kana name with spaces removed. The insured number is left-padded with
                // full-width zeros and cut to its rightmost 20 characters on both sides, and a
                // null number becomes the padding alone.
                string[] condition_list = {
                    // リネーム項目！注意！
                    "sp.[xxx_生年月日] = mm.[個人_生年月日]",
                    "mm.[個人_性別] = sp.[xxx_性別]",
                    "replace(mm.[個人_名前カナ], ' ', '') = " + "replace(sp.[xxx_氏名カナ], ' ', '')",
                    "right('００００００００００００００００００００' + isnull([sp].[xxx_被保険者証番号],''), 20) = "
                                            + "right('００００００００００００００００００００' + isnull([mm].[個人_被保険者証等番号],''), 20)"
                };

                // Joined into one AND fragment that is placed after the disease join's year
                // condition.
                string strRet = string.Join(" and ", condition_list);
                return strRet;
            }
        }

        // ここからデータベースアクセス依存部分

        internal string getSql(mm50simple.mm団体 dn, int yy, string sql絞り込み)
        {
            // Built once, because its sqlColumnレセプトID is needed for the receipt flag column and
            // the template.
            if (xEngRz == null)
            {
                xEngRz = new mm50レセプト突合();
                xEngRz.mmActive団体 = dn;
                xEngRz.doInit();
            }

            if (mm表示項目.mmVisibleKdb疾病一覧)
            {
                // Turning the setting off here keeps both the disease columns and the disease join
                // out of the SQL, so they are never referenced when the tables are missing.
                if (!mmEngSelect文作成.mm疾病一覧表示.EnableVisible疾病一覧(dn))
                {
                    mm表示項目.mmVisibleKdb疾病一覧 = false;
                }
            }

            if (eng健診項目 == null)
            {
                eng健診項目 = new mm40データ表示項目一覧();
                eng健診項目.doInit();
            }

            // "1=1" keeps the WHERE clause valid with no year and lets the filter be appended with
            // " and "; e.g. yy 0 with filter "a=1" gives "1=1 and (a=1)".
            string sqlYearCondition = "1=1";
            if (yy > 0)
            {
                sqlYearCondition = "mm.[年度] = " + yy.ToString();
            }

            if (sql絞り込み != "")
            {
                // The parentheses keep an OR inside the filter from escaping the AND with the
                // year.
                sqlYearCondition += " and (" + sql絞り込み + ")";
            }


            // ここから、表示用項目の生成

            #region 自動計算フラグ項目
            string sqlフラグ項目, sql要素タイトル, sql列順タイトル;
            // Flag columns come in this order: guidance, severity, receipt, then the closing
            // column that is always added.
            List<string> listフラグ項目 = new List<string>();

            if (mm表示項目.mmフラグ列_保健指導)
            {
                // 保健指導変更システム対応
                string strTmp = "case when ho.ID is not NULL then  isnull((select [頭文字] from [mm40_optHg_m保健指導区分_v] where id = ho.[保健指導区分]), '保') end [保健指導]";

                listフラグ項目.Add(strTmp);
            }
            if (mm表示項目.mmフラグ列_重症化予防)
            {
                // The factor count comes first, then one '●' column per entry of
                // sqlColumnTitle重症化予防.
                listフラグ項目.Add("[重症化_因子数]");
                listフラグ項目.AddRange(sqlColumnTitle重症化予防.Select(
                                                    s => string.Format("case when {0} is not null then '●' end [{0}]", s))
                                                 .Select(s => s.Contains("心臓") ? s.Replace("_心臓]", "_心電図]") : s)
                                                 .ToList());
            }
            if (mm表示項目.mmフラグ列_レセプト)
            {
                string strTmp ="";
                strTmp =  "case when {sqlColumnレセプト} then 'レ' end  [レセプト]";
                // The row gets 'レ' when the receipt condition from xEngRz holds, and NULL
                // otherwise.
                strTmp = strTmp.Replace("{sqlColumnレセプト}", xEngRz.sqlColumnレセプトID());
                listフラグ項目.Add(strTmp);
            }

            // Added unconditionally, so sqlフラグ項目 is never empty even with all three flags off,
            // which keeps the comma after {sqlフラグ列} in the template valid.
            listフラグ項目.Add("null [SYS_フラグ列_END]");
            sqlフラグ項目 = string.Join(",\n", listフラグ項目.ToArray());
            #endregion

            #region 列順用タイトル項目
            List<string> list要素タイトル = new List<string>();
            // A null result (no ordering under that name) falls back to the standard column set
            // below.
            mmToolboxList列順.mm70表示項目並び 表示項目並び = mmToolboxList列順.mm70Eng表示項目並び.mmGet表示項目並び(mm表示項目.mm表示項目並び名);

            if (表示項目並び == null || mm表示項目.mm標準項目)
            {
                // 標準出荷モード（又は指定エラー）
                list要素タイトル.AddRange(sqlColumnTitle個人情報.ToList());

                if (mm表示項目.mmVisible住所)
                {
                    list要素タイトル.AddRange(sqlColumnTitle住所);
                }

                // e.g. "身長" is replaced by its display expression when di項目一覧 has it as a key;
                // "実施年月日" or a case expression passes through unchanged if it is not a key.
                list要素タイトル.AddRange(sqlColumnTitle健診.Select(s => eng健診項目.di項目一覧.ContainsKey(s) ? eng健診項目.sql表示式(s) : s));

                if (mm表示項目.mmVisible保健指導)
                {
                    list要素タイトル.AddRange(sqlColumnTitle保健指導);
                }

                if (mm表示項目.mmVisibleKdb疾病一覧)
                {
                    list要素タイトル.AddRange(sqlColumnTitleKDB疾病一覧);
                }
            }
            else
            {
                // 項目指定モード
                foreach (KeyValuePair<string, string> kvp表示項目 in 表示項目並び.di表示項目)
                {
                    var strName = kvp表示項目.Value;
                    var columnDefine = mmColumnsUtils.mmTryGet列情報(dn, strName);

                    if (columnDefine != null)
                    {
                        var strConnectName = @"[" + strName + "]";

                        if (columnDefine.is判定値付き)
                        {
                            strConnectName += ", " + string.Format("[{0}] as [SYS_{1}]",
                                                        columnDefine.列名_判定値, columnDefine.列名);
                        }

                        list要素タイトル.Add(strConnectName);
                    }
                }
            }

            sql要素タイトル = string.Join(",\n", list要素タイトル.ToArray());
            #endregion


            #region テーブル結合部
            string sql保健指導 = dn.Tables保健指導.sql保健指導;
            // When the guidance table is missing, a one-row subquery with NULL ID, 健診ID and 保健指導区分
            // is used as the source, so the CTEs still run and the join on 健診ID matches nothing.
            if (!mm50simple.mm40Database.ExistTable(sql保健指導))
            {
                    // テーブルを見つけて無い時用の回避処理
                sql保健指導 = "(select NULL [ID], NULL [健診ID], NULL [保健指導区分]) ";
            }

            // Body of the WITH block, without the keyword. mm保健指導 takes the first session from
            // type-1 detail rows with a date, and the final session from the detail row with the
            // smallest id among type 4 or 5 rows with a date.
            var sqlbody保健指導対象者 =
            @"
mm保健指導対象者 as
(
    select [ID], [健診ID], [保健指導区分] from {table_保健指導} ho
),
mm保健指導 as
(
select
   [健診ID],
    ms初回.[実施日] as [初回実施日],
    hp.[氏名] [初回実施者],
    ms初回.[腹囲] [初回腹囲],
    ms初回.[体重] [初回体重],
    ms最終.[実施日] as [最終実施日],
    (select max([title]) from mm40_optHg_m支援形態 where [id] = ms最終.[支援形態]) as [最終支援形態],
    ms最終.[腹囲] [最終腹囲],
    ms最終.[体重] [最終体重],
    case ms最終.[生活改善_食事]
        when 0 then '変化なし'
        when 1 then '改善'
        when 2 then '悪化'
    end [生活改善_食事]    ,
    case ms最終.[生活改善_運動]
        when 0 then '変化なし'
        when 1 then '改善'
        when 2 then '悪化'
    end [生活改善_運動],
    case ms最終.[生活改善_喫煙]
        when 1 then '禁煙継続'
        when 2 then '非継続'
        when 3 then '非喫煙'
        when 4 then '禁煙の意思なし'
    end [生活改善_喫煙],
    br.中断日,
    mbr.[title] [中断事由]
from {table_保健指導} ho
left outer join {table_保健指導明細} ms初回 on ho.[ID] = ms初回.[保健指導ID] and ms初回.[種別] = 1 and ms初回.[実施日] is not NULL
left outer join {table_保健指導明細} ms最終 on ms最終.[ID] = (select min([id]) from {table_保健指導明細} where ho.[ID] = [保健指導ID] and [種別] in (4,5) and [実施日] is not NULL)
left outer join {table_保健指導途中終了} br on ho.[ID] = br.[保健指導ID]
left outer join mm40_optHg_m中断事由 mbr on br.[中断事由] = mbr.[id]
left outer join mm40_optHg_実施者 hp on hp.[id] = ms初回.[実施者]
)
";

            // The "--{isVisible...}" lines are SQL comments unless their marker is later replaced
            // by an empty string, which turns them into active joins.
            string sqlbodyCommon =
            @"
select 0 [GUI_CHECK], 
    bm.栞_フラグ as [SYS_BM], 
    cast(null as varbinary) as [GUI_BM_IMG],
    [危険因子_危険因子個数] as [危険因子個数],
    [危険因子_危険因子個数] as [SYS_危険因子個数],  -- 色付けのために必要
    {sqlフラグ列},
    %columns%,
    [健診_健診データ番号] SYS_MM_ID,
    ho.[ID] [SYS_保健指導ID]
from %table% mm
left outer join {table_しおり} bm ON mm.健診_健診データ番号 = bm.栞_健診データ番号
left outer join mm保健指導対象者 ho ON mm.健診_健診データ番号 = ho.[健診ID]
--{isVisible保健指導} left outer join mm保健指導 hov ON mm.健診_健診データ番号 = hov.[健診ID]
-- --{isVisible重症化予防} left outer join {table_重症化} js on mm.健診_健診データ番号 = js.[重症化_健診データ番号]
--{isVisibleKdb疾病一覧} left outer join {table_疾病} sp on mm.[年度] = sp.[xxx_年度一意識別キー] and {sql疾病一覧突合項目} 
";
            // Fills table names from dn and the column sections built above into the template.
            sqlbodyCommon = sqlbodyCommon
                                    .Replace("%table%", dn.Tables.sql共通)
                                    .Replace("{table_しおり}", dn.Tables.sql栞)
                                    .Replace("%columns%", sql要素タイトル)
                                    .Replace("{sqlフラグ列}", sqlフラグ項目)
                                    .Replace("{table_疾病}", mm疾病一覧表示.table_疾病一覧(dn))
                                    .Replace("{sql疾病一覧突合項目}", mm疾病一覧表示.sql突合項目())
                                    .Replace("{sqlColumnレセプト}", xEngRz.sqlColumnレセプトID());


            // ビューモードによって合わせたタイトル項目作成
            sqlbodyCommon = sqlbodyCommon.Replace("--{isVisible保健指導}", mm表示項目.mmVisible保健指導?"":"--").
                                            Replace("--{isVisible重症化予防}", mm表示項目.mmフラグ列_重症化予防 ? "" : "--").
                                            Replace("--{isVisibleKdb疾病一覧}", mm表示項目.mmVisibleKdb疾病一覧 ? "" : "--");

            // The missing-table check above applies only to the main guidance table; the detail
            // and interruption table names are used as given.
            sqlbody保健指導対象者 = sqlbody保健指導対象者.Replace("{table_保健指導}", sql保健指導)
                                                .Replace("{table_保健指導明細}", dn.Tables保健指導.sql保健指導明細)
                                                .Replace("{table_保健指導途中終了}", dn.Tables保健指導.sql保健指導途中終了);

            // getSql on mmSqlSelect combines these three pieces into the returned statement.
            mmSqlSelect.WithBlock = sqlbody保健指導対象者;
            mmSqlSelect.SelectBody = sqlbodyCommon;
            mmSqlSelect.WhereBlock = sqlYearCondition;

            string sql = sqlbody保健指導対象者 + " " + sqlbodyCommon + " where " + sqlYearCondition;

            // 内容をビルダパターンから組み直し
            sql = mmSqlSelect.getSql();
            #endregion

            return sql;
        }

    }
}
