using System.Collections.Generic;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 正常値（基準値）の管理。特定健診の保健指導判定値を項目の列名ごとに持ち、自然語で返す
    /// </summary>
    public class sk正常値管理
    {
        private Dictionary<string, string> x正常値 = new Dictionary<string, string>()
        {
            { "腹囲", "男 85未満　女 90未満" },
            { "ＢＭＩ", "25未満" },
            { "収縮期血圧", "130未満" },
            { "拡張期血圧", "85未満" },
            { "中性脂肪", "150未満" },
            { "ＨＤＬコレステロール", "40以上" },
            { "ＬＤＬコレステロール", "120未満" },
            { "ｎｏｎ－ＨＤＬコレステロール", "150未満" },
            { "空腹時血糖", "100未満" },
            { "随時血糖", "100未満" },
            { "ＨｂＡ１ｃ_ＮＧＳＰ", "5.6未満" },
            { "ＨｂＡ１ｃ", "5.6未満" },
            { "ＡＳＴ", "31未満" },
            { "ＡＬＴ", "31未満" },
            { "γ－ＧＴ", "51未満" },
            { "ｅＧＦＲ", "60以上" },
        };

        /// <summary>
        /// 列の正常値を自然語で（正常値のない項目は空）
        /// </summary>
        public string Get自然語条件式(string colName, int 団体id)
        {
            string s;
            if (colName != null && x正常値.TryGetValue(colName, out s))
            {
                return s;
            }
            return "";
        }
    }
}
