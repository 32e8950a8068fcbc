/*
 * Writes one judgment row for each checkup record of a group. do判定 reads all checkup rows and the
 * group's threshold table, then in one transaction adds an empty result row for every checkup
 * number that has none and updates each result row with the column-to-value map from get判定. get判定
 * first derives values such as age, BMI, NGSP HbA1c, eGFR and non-HDL, then grades each risk
 * factor with 高い or 低い against the thresholds for its rule name. Later sections, including blood
 * pressure class, metabolic syndrome, stratification and cerebro-cardiovascular risk, read the
 * grades already stored in the same dictionary.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace mm70Plg判定
{
    /// <summary>
    /// 判定の本体：健診データの 1 件ごとに判定結果の 1 行を作る（なければ追加、あれば書き直す）。
    /// 判定値は 1：基準内、4：保健指導判定値以上、7：受診勧奨判定値以上（値がなければ NULL）。
    /// 判定値は団体の 危険因子判定_基準値 のルール名ごとの値（団体を作るとき「標準的な健診・保健指導プログラム」の値、
    /// それのない項目は人間ドック学会の判定区分の値で作る）。
    /// </summary>
    public static class mmEng判定
    {
        /// <summary>
        /// The codes rise with severity, and get判定's 以上 relies on that order (基準内 &lt; 保健指導 &lt;
        /// 受診勧奨).
        /// </summary>
        internal const int 基準内 = 1;
        internal const int 保健指導 = 4;
        internal const int 受診勧奨 = 7;

        /// <summary>
        /// Result columns listed here are bound as NVarChar and those in 小数列 as Float; every other
        /// result column is bound as Int, so a new text or fractional column has to be added to
        /// these lists.
        /// </summary>
        private static readonly string[] 文字列列 = { "血圧_分類", "メタボ_判定結果", "階層化_結果", "脳心血管_リスク判定", "脳心血管_降圧目標" };
        private static readonly string[] 小数列 = { "ＨｂＡ１ｃ_ＮＧＳＰ", "腎機能_ｅＧＦＲ" };

        /// <summary>団体の健診データをすべて判定し、判定した件数を返す</summary>
        public static int do判定(mm団体 dn)
        {
            string tbl健診 = dn.Tables.sql健診データ;
            string tbl判定 = dn.Tables.sql判定結果;

            DataTable dt = mm40Database.doSqlQuery(string.Format("select * from [{0}]", tbl健診));
            Dictionary<string, double[]> 基準値 = get基準値(dn);

            using (SqlConnection cn = mm40Database.zzzSqlConnection())
            {
                cn.Open();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    // Inserting the missing rows first lets each later update find its row; rows
                    // that already exist keep their place and are overwritten.
                    new SqlCommand(string.Format(
                        "insert into [{1}] ([判定結果_健診データ番号]) select k.[健診_健診データ番号] from [{0}] k " +
                        "where not exists (select * from [{1}] h where h.[判定結果_健診データ番号] = k.[健診_健診データ番号])",
                        tbl健診, tbl判定), cn, tr).ExecuteNonQuery();

                    SqlCommand cmd = null;
                    foreach (DataRow dr in dt.Rows)
                    {
                        Dictionary<string, object> r = get判定(dr, 基準値);
                        // The update command and its parameters are built once from the first
                        // record's keys. Every record gets the same keys added in the same
                        // sequence, because get判定 assigns them all unconditionally, so @pN keeps
                        // matching the Nth value.
                        if (cmd == null)
                        {
                            cmd = new SqlCommand(string.Format("update [{0}] set {1} where [判定結果_健診データ番号] = @id", tbl判定,
                                string.Join(", ", r.Keys.Select((k, i) => string.Format("[{0}] = @p{1}", k, i)))), cn, tr);
                            cmd.Parameters.Add("@id", SqlDbType.Int);
                            int i = 0;
                            foreach (string k in r.Keys)
                            {
                                cmd.Parameters.Add("@p" + i++, 文字列列.Contains(k) ? SqlDbType.NVarChar : 小数列.Contains(k) ? SqlDbType.Float : SqlDbType.Int);
                            }
                        }
                        cmd.Parameters["@id"].Value = Convert.ToInt32(dr["健診_健診データ番号"]);
                        int n = 0;
                        // A null result becomes DBNull, so the column is set to SQL NULL.
                        foreach (object v in r.Values) cmd.Parameters["@p" + n++].Value = v ?? DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
            }
            // The count of checkup rows read, which is also the number of result rows updated.
            return dt.Rows.Count;
        }

        /// <summary>団体の判定の基準値（ルール名 → 順 1 保健指導判定値、順 2 受診勧奨判定値）。ＨｂＡ１ｃ は JDS 値を NGSP 値にする</summary>
        internal static Dictionary<string, double[]> get基準値(mm団体 dn)
        {
            DataTable dt = mm40Database.doSqlQuery(string.Format("select [ルール名], [基準値] from [{0}] order by [順]", dn.Tables.sql危険因子判定_基準値));
            // Rows are ordered by 順, so index 0 is the 保健指導 value and index 1 is the 受診勧奨 value.
            // HbA1c thresholds are shifted by +0.4 and rounded to one place, so a threshold of 6.1
            // becomes 6.5.
            return dt.Rows.Cast<DataRow>().GroupBy(x => x["ルール名"].ToString()).ToDictionary(g => g.Key, g => g
                .Select(x => double.Parse(x["基準値"].ToString(), System.Globalization.CultureInfo.InvariantCulture))
                .Select(v => g.Key == "ＨｂＡ１ｃ" ? Math.Round(v + 0.4, 1) : v).ToArray());
        }

        /// <summary>健診データ 1 件の判定結果（列名 → 値）</summary>
        internal static Dictionary<string, object> get判定(DataRow dr, Dictionary<string, double[]> 基準値)
        {
            // A rule missing from the table gives null, and 高い or 低い then return null for that
            // factor.
            double[] 判定値(string ルール名) { double[] a; return 基準値.TryGetValue(ルール名, out a) ? a : null; }
            var r = new Dictionary<string, object>();
            // Sex code 1 is male and 2 is female; any other value or a missing value leaves both
            // false, so the sex-specific judgments give null.
            bool 男 = 値(dr, "個人_性別") == 1;
            bool 女 = 値(dr, "個人_性別") == 2;
            DateTime? 実施日 = 日付(dr, "実施年月日");
            DateTime? 生年月日 = 日付(dr, "個人_生年月日");
            int? 年齢 = (実施日.HasValue && 生年月日.HasValue) ? 満年齢(生年月日.Value, 実施日.Value) : (int?)null;
            // The stored fiscal-year-end age is used if present. Otherwise age is taken on 31
            // March ending the April–March year: AddMonths(-3) moves January–March back a year, so
            // a June checkup uses 31 March of the next year and a February checkup uses 31 March
            // of the same year.
            int? 年度末年齢 = 値(dr, "個人_年度末年齢").HasValue ? (int?)(int)値(dr, "個人_年度末年齢").Value
                : (実施日.HasValue && 生年月日.HasValue) ? 満年齢(生年月日.Value, new DateTime(実施日.Value.AddMonths(-3).Year + 1, 3, 31)) : (int?)null;

            // 判定が求める値
            double? bmi = 値(dr, "ＢＭＩ");
            // BMI is computed from height in cm and weight in kg when it is not given: 170 cm and
            // 65 kg give 65 / 1.7² = 22.49, which becomes 22.5.
            if (!bmi.HasValue && 値(dr, "身長") > 0 && 値(dr, "体重").HasValue)
            {
                bmi = Math.Round(値(dr, "体重").Value / Math.Pow(値(dr, "身長").Value / 100, 2), 1);
            }
            // The NGSP value is used when present, otherwise the JDS value + 0.4; if neither is
            // present, the lifted addition leaves the result null.
            double? hba1c = 値(dr, "ＨｂＡ１ｃ") ?? 値(dr, "ＨｂＡ１ｃ_ＪＤＳ") + 0.4;
            double? egfr = 値(dr, "ｅＧＦＲ");
            double? cr = 値(dr, "血清クレアチニン");
            // eGFR is estimated from creatinine and age when it is not given. For a male with
            // creatinine 1.0 at age 50: 194 × 50^-0.287 ≈ 63.1; a female gets ×0.739, which is
            // about 46.6.
            if (!egfr.HasValue && cr > 0 && 年齢.HasValue && (男 || 女))
            {
                egfr = Math.Round(194 * Math.Pow(cr.Value, -1.094) * Math.Pow(年齢.Value, -0.287) * (女 ? 0.739 : 1), 1);
            }
            // non-HDL falls back to total cholesterol minus HDL, and is null if either of those is
            // missing.
            double? nonHdl = 値(dr, "ｎｏｎ－ＨＤＬコレステロール") ?? 値(dr, "総コレステロール") - 値(dr, "ＨＤＬコレステロール");
            double? 血糖 = 値(dr, "空腹時血糖") ?? 値(dr, "随時血糖");
            double? 収縮期 = 値(dr, "収縮期血圧");
            double? 拡張期 = 値(dr, "拡張期血圧");

            r["個人_健診日年齢"] = 年齢;
            r["ＨｂＡ１ｃ_ＮＧＳＰ"] = hba1c.HasValue ? (object)Math.Round(hba1c.Value, 1) : null;
            r["腎機能_ｅＧＦＲ"] = egfr;
            // Stages by eGFR: 63.1 gives 2 and 46.6 gives 3; any value below 15 gives 6.
            r["腎機能_ステージ"] = !egfr.HasValue ? (int?)null : egfr >= 90 ? 1 : egfr >= 60 ? 2 : egfr >= 45 ? 3 : egfr >= 30 ? 4 : egfr >= 15 ? 5 : 6;

            // 危険因子ごとの判定
            r["危険因子_ＢＭＩ判定"] = 高い(bmi, 判定値("ＢＭＩ"));
            r["危険因子_腹囲判定"] = 男 ? 高い(値(dr, "腹囲"), 判定値("腹囲_男性")) : 女 ? 高い(値(dr, "腹囲"), 判定値("腹囲_女性")) : null;
            r["危険因子_中性脂肪判定"] = 高い(値(dr, "中性脂肪"), 判定値("中性脂肪"));
            r["危険因子_ＨＤＬコレステロール判定"] = 低い(値(dr, "ＨＤＬコレステロール"), 判定値("ＨＤＬコレステロール"));
            r["危険因子_ＬＤＬコレステロール判定"] = 高い(値(dr, "ＬＤＬコレステロール"), 判定値("ＬＤＬコレステロール"));
            r["危険因子_ｎｏｎ－ＨＤＬコレステロール判定"] = 高い(nonHdl, 判定値("ｎｏｎ－ＨＤＬコレステロール"));
            r["危険因子_ＡＳＴ判定"] = 高い(値(dr, "ＡＳＴ"), 判定値("ＡＳＴ"));
            r["危険因子_ＡＬＴ判定"] = 高い(値(dr, "ＡＬＴ"), 判定値("ＡＬＴ"));
            r["危険因子_γ－ＧＴ判定"] = 高い(値(dr, "γ－ＧＴ"), 判定値("γ－ＧＴ"));
            r["危険因子_収縮期血圧判定"] = 高い(収縮期, 判定値("収縮期血圧"));
            r["危険因子_拡張期血圧判定"] = 高い(拡張期, 判定値("拡張期血圧"));
            r["危険因子_尿酸判定"] = 高い(値(dr, "血清尿酸"), 判定値("尿酸"));
            // The fasting rule is used whenever a fasting value exists, and 血糖 picks the fasting
            // value first as well, so the value and the threshold always match.
            r["危険因子_血糖判定"] = 高い(血糖, 判定値(値(dr, "空腹時血糖").HasValue ? "血糖_空腹時" : "血糖_随時"));
            r["危険因子_ＨｂＡ１ｃ判定"] = 高い(hba1c, 判定値("ＨｂＡ１ｃ"));
            r["危険因子_尿糖判定"] = 高い(値(dr, "尿糖"), 判定値("尿糖"));          // 1：－、2：±、3：＋以上
            r["危険因子_尿蛋白判定"] = 高い(値(dr, "尿蛋白"), 判定値("尿蛋白"));
            r["危険因子_尿潜血判定"] = 高い(値(dr, "尿潜血"), 判定値("尿潜血"));
            r["危険因子_クレアチニン判定"] = 男 ? 高い(cr, 判定値("クレアチニン_男性")) : 女 ? 高い(cr, 判定値("クレアチニン_女性")) : null;
            r["危険因子_ｅＧＦＲ判定"] = 低い(egfr, 判定値("ｅＧＦＲ"));
            r["危険因子_血色素判定"] = 男 ? 低い(値(dr, "血色素量"), 判定値("血色素_男性")) : 女 ? 低い(値(dr, "血色素量"), 判定値("血色素_女性")) : null;
            r["危険因子_眼底ＫＷ分類判定"] = 高い(値(dr, "眼底検査_キースワグナー分類"), 判定値("眼底ＫＷ"));   // 1：0、2：Ⅰ、3：Ⅱa 以上
            // The H and S grades become 0 instead of null when the value or the rule is missing;
            // the KW grade stays null.
            r["危険因子_眼底Ｈ判定"] = 高い(値(dr, "眼底検査_シェイエ分類Ｈ"), 判定値("眼底Ｈ")) ?? 0;          // 1：0、2：1、3：2 以上
            r["危険因子_眼底Ｓ判定"] = 高い(値(dr, "眼底検査_シェイエ分類Ｓ"), 判定値("眼底Ｓ")) ?? 0;   // 眼底検査がなければ 0（016 が数として読む）

            // 血圧分類（高血圧治療ガイドライン 2019）
            int? 血圧分類 = get血圧分類(収縮期, 拡張期);
            r["血圧_分類コード"] = 血圧分類;
            // Codes 1–6 from get血圧分類 index this array after subtracting 1.
            r["血圧_分類"] = 血圧分類.HasValue ? new[] { "正常血圧", "正常高値血圧", "高値血圧", "Ⅰ度高血圧", "Ⅱ度高血圧", "Ⅲ度高血圧" }[血圧分類.Value - 1] : null;
            r["危険因子_血圧分類判定"] = !血圧分類.HasValue ? (int?)null : 血圧分類 >= 4 ? 受診勧奨 : 血圧分類 == 3 ? 保健指導 : 基準内;

            // メタボリックシンドローム判定（腹囲＋血糖・脂質・血圧）
            bool 服薬血圧 = 値(dr, "服薬１_血圧") == 1, 服薬血糖 = 値(dr, "服薬２_血糖") == 1, 服薬脂質 = 値(dr, "服薬３_脂質") == 1;
            // The waist limit is 85 for males and 90 for females. A missing waist or sex gives
            // null, and the result is then "判定不能".
            bool? 腹囲該当 = !値(dr, "腹囲").HasValue || !(男 || 女) ? (bool?)null : 値(dr, "腹囲") >= (男 ? 85 : 90);
            // Comparisons on a null value are false, so missing values never count as factors.
            // HbA1c counts only when there is no fasting glucose.
            int メタボ因子 = new[]
            {
                服薬血糖 || 値(dr, "空腹時血糖") >= 110 || (!値(dr, "空腹時血糖").HasValue && hba1c >= 6.0),
                服薬脂質 || 値(dr, "中性脂肪") >= 150 || 値(dr, "ＨＤＬコレステロール") < 40,
                服薬血圧 || 収縮期 >= 130 || 拡張期 >= 85,
            }.Count(b => b);
            // With waist over the limit and 2 factors the result is 基準該当 (graded 受診勧奨); with 1
            // factor it is 予備群該当. Waist under the limit gives 非該当 however many factors there are.
            string メタボ = !腹囲該当.HasValue ? "判定不能" : 腹囲該当.Value && メタボ因子 >= 2 ? "基準該当" : 腹囲該当.Value && メタボ因子 == 1 ? "予備群該当" : "非該当";
            r["メタボ_判定結果"] = メタボ;
            r["危険因子_メタボリック判定"] = メタボ == "基準該当" ? 受診勧奨 : メタボ == "予備群該当" ? 保健指導 : メタボ == "非該当" ? 基準内 : (int?)null;
            r["危険因子_危険因子個数"] = メタボ因子;

            // 階層化（特定保健指導の対象者の選定）
            int 追加リスク = new[]
            {
                血糖 >= 100 || hba1c >= 5.6,
                値(dr, "中性脂肪") >= 150 || 値(dr, "ＨＤＬコレステロール") < 40,
                収縮期 >= 130 || 拡張期 >= 85,
            }.Count(b => b);
            // Smoking adds a risk only when at least one other risk is present.
            if (追加リスク > 0 && 値(dr, "喫煙") == 1) 追加リスク++;
            bool 治療中 = 服薬血圧 || 服薬血糖 || 服薬脂質;
            int ステップ４;
            // Step 4 codes: 1 積極的支援, 2 動機付け支援, 3 情報提供, 4 判定不能. A high waist needs 2 risks for 1,
            // while BMI ≥ 25 with a normal or missing waist needs 3. A normal waist with BMI
            // missing falls to 3.
            if (!腹囲該当.HasValue && !bmi.HasValue) ステップ４ = 4;                              // 判定不能
            else if (腹囲該当 == true) ステップ４ = 追加リスク >= 2 ? 1 : 追加リスク == 1 ? 2 : 3;
            else if (bmi >= 25) ステップ４ = 追加リスク >= 3 ? 1 : 追加リスク >= 1 ? 2 : 3;
            else ステップ４ = 3;
            if (治療中 && ステップ４ <= 2) ステップ４ = 3;                                        // 服薬中は特定保健指導の対象外
            // A null fiscal-year-end age compares false, so level 1 is kept.
            if (ステップ４ == 1 && 年度末年齢 >= 65) ステップ４ = 2;                              // 65 歳以上は積極的支援を動機付け支援に
            r["階層化_ステップ４"] = ステップ４;
            r["階層化_結果"] = new[] { "積極的支援", "動機付け支援", "情報提供", "判定不能" }[ステップ４ - 1];
            r["階層化_ステップ４_治療中"] = 治療中 ? 1 : 0;
            // Counts how many of these grades are 受診勧奨; it must come after all of them are set in
            // r.
            r["階層化_受診勧奨"] = new[] { "危険因子_収縮期血圧判定", "危険因子_拡張期血圧判定", "危険因子_中性脂肪判定", "危険因子_ＨＤＬコレステロール判定",
                "危険因子_ＬＤＬコレステロール判定", "危険因子_血糖判定", "危険因子_ＨｂＡ１ｃ判定", "危険因子_ＡＳＴ判定", "危険因子_ＡＬＴ判定", "危険因子_γ－ＧＴ判定",
                "危険因子_尿蛋白判定", "危険因子_ｅＧＦＲ判定" }.Count(c => (r[c] as int?) == 受診勧奨);
            r["危険因子_階層化判定"] = ステップ４ == 1 ? 受診勧奨 : ステップ４ == 2 ? 保健指導 : 基準内;

            // 脳心血管リスク層別化（高血圧治療ガイドライン 2014）・値のない因子は 0・判定値は上の危険因子の判定から
            Func<string, int, bool> 以上 = (c, 判定) => (r[c] as int?) >= 判定;
            int? 判定年齢 = 年齢 ?? 年度末年齢;
            bool 蛋白尿 = 以上("危険因子_尿蛋白判定", 受診勧奨);
            var 因子 = new Dictionary<string, bool>
            {
                { "年齢", 判定年齢 >= 65 },
                { "喫煙", 値(dr, "喫煙") == 1 },
                { "脂質異常症", 服薬脂質 || 以上("危険因子_中性脂肪判定", 保健指導) || 以上("危険因子_ＨＤＬコレステロール判定", 保健指導) || 以上("危険因子_ＬＤＬコレステロール判定", 受診勧奨) },
                { "肥満", 以上("危険因子_ＢＭＩ判定", 保健指導) },
                { "若年心血管病家族歴", false },
                { "メタボ", メタボ == "基準該当" },
                { "糖尿病", 服薬血糖 || (値(dr, "空腹時血糖").HasValue && 以上("危険因子_血糖判定", 受診勧奨)) || 値(dr, "随時血糖") >= 200 || 以上("危険因子_ＨｂＡ１ｃ判定", 受診勧奨) },
                { "臓器障害_脳", false },
                { "臓器障害_心臓", new[] { "心電図所見１", "心電図所見２", "心電図所見３", "心電図判定" }.Any(c => dr.Table.Columns.Contains(c) && dr[c].ToString().Contains("左室肥大")) },
                { "臓器障害_腎臓", 蛋白尿 || 以上("危険因子_ｅＧＦＲ判定", 保健指導) },
                { "臓器障害_血管", false },
                { "臓器障害_眼底", new[] { "危険因子_眼底ＫＷ分類判定", "危険因子_眼底Ｈ判定", "危険因子_眼底Ｓ判定" }.Any(c => 以上(c, 受診勧奨)) },
            };
            // Each factor is stored as a 0/1 column named 脳心血管_ plus its key.
            foreach (var f in 因子) r["脳心血管_" + f.Key] = f.Value ? 1 : 0;
            // Only these six general factors are counted; 糖尿病 and any organ damage place the
            // person directly in layer 3.
            int 因子数 = new[] { "年齢", "喫煙", "脂質異常症", "肥満", "若年心血管病家族歴", "メタボ" }.Count(k => 因子[k]);
            int 層 = 因子["糖尿病"] || 因子.Any(f => f.Key.StartsWith("臓器障害") && f.Value) || 因子数 >= 3 || (メタボ == "基準該当" && メタボ因子 == 3) ? 3 : 因子数 >= 1 ? 2 : 1;
            // Ⅰ度は層の順に 低・中等・高、Ⅱ度は 中等・高・高、Ⅲ度は高、高値血圧までは付加リスクなし
            string リスク = !血圧分類.HasValue ? null : 血圧分類 <= 3 ? "付加リスクなし" : new[] { "低リスク", "中等リスク", "高リスク" }[Math.Min(血圧分類.Value - 4 + 層 - 1, 2)];
            r["脳心血管_リスク層コード"] = 層;
            r["脳心血管_リスク判定"] = リスク;
            r["危険因子_脳心血管リスク判定"] = リスク == null ? (int?)null : リスク == "高リスク" ? 受診勧奨 : リスク == "中等リスク" ? 保健指導 : 基準内;
            // 降圧目標：糖尿病と蛋白尿のある人 130/80、75 歳以上 150/90、ほか 140/90
            int[] 目標 = 因子["糖尿病"] || 蛋白尿 ? new[] { 130, 80 } : 判定年齢 >= 75 ? new[] { 150, 90 } : new[] { 140, 90 };
            r["脳心血管_降圧目標"] = string.Format("{0}/{1}mmHg未満", 目標[0], 目標[1]);
            // The target is exceeded when either reading is at or above its limit; the result is
            // null if either reading is missing.
            r["脳心血管_降圧目標値オーバー"] = !収縮期.HasValue || !拡張期.HasValue ? (int?)null : 収縮期 >= 目標[0] || 拡張期 >= 目標[1] ? 1 : 0;
            return r;
        }

        /// <summary>値が高いほど悪い項目（判定値は 保健指導判定値、受診勧奨判定値・判定値がなければ判定しない）</summary>
        internal static int? 高い(double? v, double[] 判定値)
        {
            if (!v.HasValue || 判定値 == null) return null;
            // With a single threshold there is no 受診勧奨 level (MaxValue). With thresholds [130,
            // 140], a value of 130 gives 保健指導 and 140 gives 受診勧奨.
            double 保健指導判定値 = 判定値[0], 受診勧奨判定値 = 判定値.Length > 1 ? 判定値[1] : double.MaxValue;
            return v >= 受診勧奨判定値 ? 受診勧奨 : v >= 保健指導判定値 ? 保健指導 : 基準内;
        }

        /// <summary>値が低いほど悪い項目（判定値未満で該当）</summary>
        internal static int? 低い(double? v, double[] 判定値)
        {
            if (!v.HasValue || 判定値 == null) return null;
            // With a single threshold, MinValue is never undercut, so with [40] a value of 38
            // gives 保健指導 and 40 gives 基準内.
            double 保健指導判定値 = 判定値[0], 受診勧奨判定値 = 判定値.Length > 1 ? 判定値[1] : double.MinValue;
            return v < 受診勧奨判定値 ? 受診勧奨 : v < 保健指導判定値 ? 保健指導 : 基準内;
        }

        /// <summary>1：正常血圧、2：正常高値血圧、3：高値血圧、4：Ⅰ度、5：Ⅱ度、6：Ⅲ度高血圧</summary>
        internal static int? get血圧分類(double? 収縮期, double? 拡張期)
        {
            if (!収縮期.HasValue || !拡張期.HasValue) return null;
            // Checked from the highest class down, so either reading alone lifts the class: 150/95
            // gives 4. Diastolic alone never gives 2, so 115/82 gives 3.
            if (収縮期 >= 180 || 拡張期 >= 110) return 6;
            if (収縮期 >= 160 || 拡張期 >= 100) return 5;
            if (収縮期 >= 140 || 拡張期 >= 90) return 4;
            if (収縮期 >= 130 || 拡張期 >= 80) return 3;
            if (収縮期 >= 120) return 2;
            return 1;
        }

        private static int 満年齢(DateTime 生年月日, DateTime 日)
        {
            int y = 日.Year - 生年月日.Year;
            // One year is taken off while this year's birthday hasn't come yet.
            if (日.Month < 生年月日.Month || (日.Month == 生年月日.Month && 日.Day < 生年月日.Day)) y--;
            return y;
        }

        private static double? 値(DataRow dr, string col)
        {
            // A missing column, DBNull, or text that is not a number gives null, so that item is
            // left unjudged.
            if (!dr.Table.Columns.Contains(col) || dr[col] is DBNull) return null;
            double d;
            return double.TryParse(Convert.ToString(dr[col], System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out d) ? d : (double?)null;
        }

        private static DateTime? 日付(DataRow dr, string col)
        {
            if (!dr.Table.Columns.Contains(col) || dr[col] is DBNull) return null;
            if (dr[col] is DateTime) return (DateTime)dr[col];
            DateTime d;
            // Text dates are parsed with the current culture.
            return DateTime.TryParse(dr[col].ToString(), out d) ? d : (DateTime?)null;
        }
    }
}
