using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using mm50simple;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 正常値（基準値）の管理。団体の判定の基準値（危険因子判定_基準値）の保健指導判定値を項目の列名ごとに自然語で返す
    /// </summary>
    public class sk正常値管理
    {
        /// <summary>列名 → 基準値のルール名（男女で分かれるものは 男、女 の順）</summary>
        private Dictionary<string, string[]> xルール名 = new Dictionary<string, string[]>()
        {
            { "腹囲", new[] { "腹囲_男性", "腹囲_女性" } },
            { "ＢＭＩ", new[] { "ＢＭＩ" } },
            { "収縮期血圧", new[] { "収縮期血圧" } },
            { "拡張期血圧", new[] { "拡張期血圧" } },
            { "中性脂肪", new[] { "中性脂肪" } },
            { "ＨＤＬコレステロール", new[] { "ＨＤＬコレステロール" } },
            { "ＬＤＬコレステロール", new[] { "ＬＤＬコレステロール" } },
            { "ｎｏｎ－ＨＤＬコレステロール", new[] { "ｎｏｎ－ＨＤＬコレステロール" } },
            { "空腹時血糖", new[] { "血糖_空腹時" } },
            { "随時血糖", new[] { "血糖_随時" } },
            { "ＨｂＡ１ｃ_ＮＧＳＰ", new[] { "ＨｂＡ１ｃ" } },
            { "ＨｂＡ１ｃ", new[] { "ＨｂＡ１ｃ" } },
            { "ＡＳＴ", new[] { "ＡＳＴ" } },
            { "ＡＬＴ", new[] { "ＡＬＴ" } },
            { "γ－ＧＴ", new[] { "γ－ＧＴ" } },
            { "ｅＧＦＲ", new[] { "ｅＧＦＲ" } },
        };

        /// <summary>低いほど悪い項目（正常は基準値以上）</summary>
        private string[] x以上 = { "ＨＤＬコレステロール", "ｅＧＦＲ" };

        /// <summary>
        /// 列の正常値を自然語で（正常値のない項目は空）
        /// </summary>
        public string Get自然語条件式(string colName, int 団体id)
        {
            string[] ルール名;
            // A null or unknown column name gives an empty string before any query runs.
            if (colName == null || !xルール名.TryGetValue(colName, out ルール名))
            {
                return "";
            }
            DataTable dt = mm40Database.doSqlQuery(string.Format("select [ルール名], [基準値] from [mm40_d{0:000}_危険因子判定_基準値] where [順] = 1", 団体id));
            // Duplicate rule names among these rows make ToDictionary throw.
            Dictionary<string, string> 基準値 = dt.Rows.Cast<DataRow>().ToDictionary(r => r["ルール名"].ToString(), r => r["基準値"].ToString());
            string 側 = x以上.Contains(colName) ? "以上" : "未満";
            List<string> s = new List<string>();
            for (int i = 0; i < ルール名.Length; i++)
            {
                string v;
                // A missing rule is skipped, and if every rule is missing the result is empty.
                if (!基準値.TryGetValue(ルール名[i], out v))
                {
                    continue;
                }
                // Both HbA1c columns map to this rule, and its value gets 0.4 added, so a stored
                // 5.2 becomes "5.6". The stored text must parse as an invariant-culture number, or
                // this throws.
                if (ルール名[i] == "ＨｂＡ１ｃ")
                {
                    // 基準値は JDS 値
                    v = (double.Parse(v, CultureInfo.InvariantCulture) + 0.4).ToString("0.0", CultureInfo.InvariantCulture);
                }
                // The sex label comes from the array index. A two-rule column with only the second
                // rule present still reads 女, and one-rule columns get no label.
                s.Add((ルール名.Length > 1 ? (i == 0 ? "男 " : "女 ") : "") + v + 側);
            }
            // The parts are joined with a full-width space.
            return string.Join("　", s.ToArray());
        }
    }
}
