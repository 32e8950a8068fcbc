using System;
using System.Collections.Generic;
using System.Linq;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 標準条件：名前の付いた、団体のデータ（共通ビュー）の行を選ぶ条件
    /// </summary>
    public class mmEng標準条件
    {
        public enum mm標準条件_e
        {
            階層化_積極的支援と動機づけ支援,
            階層化_積極的支援,
            階層化_動機づけ支援,
            階層化_情報提供,
            階層化_判定不能,
            階層化_動機付け支援相当候補,
            階層化_受診勧奨あり,
            階層化_受診勧奨あり_血糖,
            階層化_受診勧奨あり_血圧,
            階層化_受診勧奨あり_脂質,
            階層化_受診勧奨あり_肝機能,
            階層化_受診勧奨あり_貧血,
            階層化_情報提供かつ受診勧奨あり,
            階層化_情報提供かつ受診勧奨あり_血糖,
            階層化_情報提供かつ受診勧奨あり_血圧,
            階層化_情報提供かつ受診勧奨あり_脂質,
            階層化_情報提供かつ受診勧奨あり_肝機能,
            階層化_情報提供かつ受診勧奨あり_貧血,
            階層化_健診結果分類_治療中の人,
            階層化_健診結果分類_受診勧奨判定値以上の人,
            階層化_健診結果分類_保健指導判定値以上の人,
            階層化_健診結果分類_基準値以内の人,

            昨年度_積極的支援,
            昨年度_積極的支援_今年度_積極的支援,
            昨年度_積極的支援_今年度_積極的支援_昨年度_保健指導実施,
            昨年度_保健指導実施,
            昨年度_保健指未導実,

            メタボリック_該当者,
            メタボリック_該当者_血糖_血圧_脂質,
            メタボリック_該当者_血糖_血圧,
            メタボリック_該当者_血糖_脂質,
            メタボリック_該当者_血圧_脂質,
            メタボリック_予備群,
            メタボリック_予備群_血糖,
            メタボリック_予備群_血圧,
            メタボリック_予備群_脂質,
            メタボリック_腹囲のみ,
            メタボリック_非該当,
            メタボリック_判定不能,

            腎機能_ｅＧＦＲが６０未満,
            腎機能_ｅＧＦＲが４５未満,
            腎機能_腎臓専門医の紹介が必要な人,
            腎機能_ｅＧＦＲが昨年度から１０以上低下,
            腎機能_ｅＧＦＲが昨年度から２０以上低下,

            血圧_Ⅲ度高血圧,
            血圧_Ⅱ度高血圧,
            血圧_Ⅰ度高血圧,

            脳心血管_高リスク,
            脳心血管_中等リスク,
            脳心血管_低リスク,
            脳心血管_付加リスクなし,

            その他_全員,
            その他_今年度_健診_初受診,
            その他_翌年度_健診_未受診,
        }

        /// <summary>同じ人の昨年度（p）の健診と結んで、今年度（t）の健診を選ぶ式</summary>
        static string x昨年度(string where)
        {
            return "[健診_健診データ番号] in (select t.[健診_健診データ番号] from %table_共通% t inner join %table_共通% p on %on_個人識別(t,p)% and p.[年度] = t.[年度] - 1 where " + where + ")";
        }

        static readonly Dictionary<mm標準条件_e, string> di条件 = new Dictionary<mm標準条件_e, string>
        {
            // TODO(schema): fill in from the 団体 schema
        };

        /// <summary>すべての標準条件に式があるかを確かめる</summary>
        public static void doCheck()
        {
            var lst = Enum.GetValues(typeof(mm標準条件_e)).Cast<mm標準条件_e>().Where(e => !di条件.ContainsKey(e)).ToList();
            if (lst.Count > 0)
            {
                throw new ApplicationException("標準条件の式がありません：" + string.Join("、", lst));
            }
        }

        /// <summary>標準条件の式</summary>
        public static string sql条件(mm標準条件_e 名前)
        {
            string sql;
            if (!di条件.TryGetValue(名前, out sql))
            {
                throw new ApplicationException("標準条件の式がありません：" + 名前);
            }
            return sql;
        }
    }
}
