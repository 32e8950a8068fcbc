/*
 * Maps display item names to SQL select-list fragments for a query. Each registered item yields a
 * value column aliased to its display name, and items with a judgement also yield a second column
 * aliased as SYS_ plus the display name. doInit must run first to fill the dictionary from the
 * fixed list; after that, sql表示式(key) returns the item's fragment, and any unregistered key falls
 * back to a bracketed column of the same name.
 */
using System;
using System.Collections.Generic;

namespace mm50SimpleList
{
    class mm40データ表示項目一覧
    {
        /// <summary>
        /// Plain item that produces a single aliased column, taken from sql列名 when set and
        /// otherwise from the display name itself.
        /// </summary>
        public class mm40表示項目
        {
            internal string 表示名;
            internal Type mmType;
            internal string sql列名 = "";
            internal virtual string sql表示式()
            {
                // For example, sql列名 "尿糖_テキスト" with 表示名 "尿糖" gives "尿糖_テキスト as [尿糖]", while an
                // empty sql列名 with 表示名 "腹囲" gives "[腹囲] as [腹囲]".
                string r = string.Format("{0} as [{1}]", sql列名, 表示名);
                if (string.IsNullOrEmpty( sql列名))
                {
                    r = string.Format("[{0}] as [{1}]", 表示名, 表示名);
                }
                return r;
            }
        }
        /// <summary>
        /// Item whose value column is followed by a judgement column read from a 危険因子_…判定 column.
        /// </summary>
        public class mm40表示項目判定付き : mm40表示項目
        {
            internal string 判定列名 = "";
            internal override string sql表示式()
            {
                string r = string.Format("{0} as [{1}]", sql列名, 表示名);
                if (string.IsNullOrEmpty(sql列名))
                {
                    r = string.Format("[{0}] as [{1}]", 表示名, 表示名);
                }
                // For 表示名 "空腹時血糖" with 判定列名 "血糖" this appends ",[危険因子_血糖判定] as [SYS_空腹時血糖]".
                r = r + "," + string.Format("[{0}] as [SYS_{1}]", sql判定結果列名(), 表示名);
                return r;
            }
            internal string sql判定結果列名()
            {
                // An empty 判定列名 falls back to the display name, so "ＢＭＩ" reads 危険因子_ＢＭＩ判定; several
                // items can share one judgement column, as 空腹時血糖 and 随時血糖 both do.
                return string.Format("危険因子_{0}判定", (判定列名 != "" ? 判定列名 : 表示名));
            }
        }
        /// <summary>
        /// Here both parts are raw SQL expressions inserted as written; sql列名 and 判定列名 play no part
        /// in the output.
        /// </summary>
        public class mm40表示項目複合項目判定付き : mm40表示項目判定付き
        {
            internal string sql判定式 = "";
            internal string sql列式 = "";
            internal override string sql表示式()
            {
                string r = string.Format("{0} as [{1}]", sql列式, 表示名);
                r = r + "," + string.Format("{0} as [SYS_{1}]", sql判定式, 表示名);
                return r;
            }
        }
        /// <summary>
        /// Items that set no mmType leave it null.
        /// </summary>
        private List<mm40表示項目> mm一覧 = new List<mm40表示項目>
        {
            new mm40表示項目判定付き { 表示名="収縮期血圧", mmType = typeof(int)},
            new mm40表示項目判定付き { 表示名="拡張期血圧", mmType = typeof(int)},
            new mm40表示項目判定付き { 表示名="ＨｂＡ１ｃ(ＮＧＳＰ)", sql列名="ＨｂＡ１ｃ_ＮＧＳＰ",判定列名 = "ＨｂＡ１ｃ", mmType = typeof(float)},
            new mm40表示項目判定付き { 表示名="ＬＤＬコレステロール", mmType = typeof(int)},
            new mm40表示項目判定付き { 表示名="ＨＤＬコレステロール", mmType = typeof(int)},
            new mm40表示項目判定付き { 表示名="中性脂肪", mmType = typeof(int)},
            new mm40表示項目判定付き { 表示名="ＢＭＩ"},
            new mm40表示項目判定付き { 表示名="腹囲"},
            new mm40表示項目判定付き { 表示名="ＡＳＴ"},
            new mm40表示項目判定付き { 表示名="ＡＬＴ"},
            new mm40表示項目判定付き { 表示名="γ－ＧＴ"},
            new mm40表示項目判定付き { 表示名="空腹時血糖", 判定列名 = "血糖"},
            new mm40表示項目判定付き { 表示名="随時血糖", 判定列名 = "血糖"},
            new mm40表示項目判定付き { 表示名="血清クレアチニン", 判定列名 = "クレアチニン"},
            new mm40表示項目判定付き { 表示名="血清尿酸", 判定列名 = "尿酸"},
            new mm40表示項目判定付き { 表示名="ｅＧＦＲ", sql列名="腎機能_ｅＧＦＲ",判定列名 = "ｅＧＦＲ"},
            new mm40表示項目判定付き { 表示名="尿糖", sql列名="尿糖_テキスト" },
            new mm40表示項目判定付き { 表示名="尿蛋白", sql列名="尿蛋白_テキスト" },
            new mm40表示項目判定付き { 表示名="尿潜血", sql列名="尿潜血_テキスト" },
            new mm40表示項目複合項目判定付き { 表示名="眼底検査", sql列式=
                        @"case
                    when 眼底検査_キースワグナー分類 is not null then 'KW ' + [眼底検査_キースワグナー分類_テキスト]
                    when [眼底検査_シェイエ分類Ｈ] is not null then 'Ｈ' + 眼底検査_シェイエ分類Ｈ_テキスト + 'Ｓ' + 眼底検査_シェイエ分類Ｓ_テキスト 
                    end", 
                sql判定式=@"case
                    when 危険因子_眼底ＫＷ分類判定 > 危険因子_眼底Ｈ判定 and 危険因子_眼底ＫＷ分類判定 > 危険因子_眼底Ｓ判定 then 危険因子_眼底ＫＷ分類判定
                    when 危険因子_眼底Ｈ判定 > 危険因子_眼底Ｓ判定 then 危険因子_眼底Ｈ判定
                    else 危険因子_眼底Ｓ判定
                    end"},
            new mm40表示項目判定付き { 表示名="メタボ判定", sql列名="メタボ_判定結果",判定列名="メタボリック" },
            new mm40表示項目判定付き { 表示名="階層化判定", sql列名="階層化_結果",判定列名="階層化" },
            new mm40表示項目判定付き { 表示名="脳心血管リスク判定", sql列名="脳心血管_リスク判定",判定列名="脳心血管リスク" },
        };
        /// <summary>
        /// Keyed by 表示名 and empty until doInit runs.
        /// </summary>
        internal Dictionary<string, mm40表示項目> di項目一覧 = new Dictionary<string, mm40表示項目>();
        internal void doInit()
        {
            foreach (var s in mm一覧)
            {
                // Indexer assignment lets a later item with the same 表示名 replace an earlier one
                // instead of throwing, and makes a repeated doInit harmless.
                di項目一覧[s.表示名] = s;
            }
        }
        internal string sql表示式(string key)
        {
            if (di項目一覧.ContainsKey(key))
            {
                var v = di項目一覧[key];
                return v.sql表示式();
            }
            else
            {
                // Unregistered keys are treated as plain column names with no alias and no
                // judgement column.
                return "[" + key + "]";
            }
        }
    }
}
