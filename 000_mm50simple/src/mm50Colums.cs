/*
 * Reads the columns of a group's common view (dn.Tables.sql共通) from INFORMATION_SCHEMA. For each
 * column it records the type and, if present, the matching 危険因子_〇〇判定 column. mmColumnsUtils builds
 * a new list on each call, so every lookup is a fresh query. mmmColumsUtilsMM6andMM7 checks a
 * column name against the currently opened group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using mm50simple;

namespace Norrevo.Multimarker.mm50Colums
{
    /// <summary>
    /// 共通ビューの列の情報
    /// </summary>
    public class mm50列情報
    {
        public string 列名 { get; internal set; }

        /// <summary>INFORMATION_SCHEMA.COLUMNS の DATA_TYPE</summary>
        public string 型 { get; internal set; }

        /// <summary>この項目の判定値の列（危険因子_〇〇判定）。なければ null</summary>
        public string 列名_判定値 { get; internal set; }

        /// <summary>
        /// True only when a matching judgement column was found in the view.
        /// </summary>
        public bool is判定値付き { get { return !string.IsNullOrEmpty(列名_判定値); } }

        public bool isText()
        {
            switch (型)
            {
                // Compares with lowercase names; the constructor lowercases DATA_TYPE, so
                // "NVarChar" also counts as text.
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext":
                    return true;
                default:
                    return false;
            }
        }

        public bool isDate()
        {
            switch (型)
            {
                case "date": case "datetime": case "datetime2": case "smalldatetime":
                    return true;
                default:
                    return false;
            }
        }

        public override string ToString()
        {
            return 列名;
        }
    }

    /// <summary>
    /// 団体の共通ビューの列の一覧
    /// </summary>
    public class mm50列情報管理_共通ビュー
    {
        /// <summary>判定の列の名前が項目の名前と違うもの（項目 → 危険因子_〇〇判定 の〇〇）</summary>
        private static readonly Dictionary<string, string> di判定名 = new Dictionary<string, string>
        {
            { "ＨｂＡ１ｃ_ＮＧＳＰ", "ＨｂＡ１ｃ" },
            { "空腹時血糖", "血糖" },
            { "随時血糖", "血糖" },
            { "血清クレアチニン", "クレアチニン" },
            { "血清尿酸", "尿酸" },
            { "腎機能_ｅＧＦＲ", "ｅＧＦＲ" },
            { "尿糖_テキスト", "尿糖" },
            { "尿蛋白_テキスト", "尿蛋白" },
            { "尿潜血_テキスト", "尿潜血" },
            { "血色素量", "血色素" },
            { "ヘマトクリット値", "ヘマトクリット" },
            { "血圧_分類", "血圧分類" },
            { "メタボ_判定結果", "メタボリック" },
            { "階層化_結果", "階層化" },
            { "脳心血管_リスク判定", "脳心血管リスク" },
            { "眼底検査_キースワグナー分類", "眼底ＫＷ分類" },
            { "眼底検査_キースワグナー分類_テキスト", "眼底ＫＷ分類" },
            { "眼底検査_シェイエ分類Ｈ", "眼底Ｈ" },
            { "眼底検査_シェイエ分類Ｈ_テキスト", "眼底Ｈ" },
            { "眼底検査_シェイエ分類Ｓ", "眼底Ｓ" },
            { "眼底検査_シェイエ分類Ｓ_テキスト", "眼底Ｓ" },
        };

        /// <summary>
        /// Keyed by column name. A duplicate name in the schema result keeps the last row.
        /// </summary>
        public Dictionary<string, mm50列情報> di列情報 { get; private set; }

        public mm50列情報管理_共通ビュー(mm団体 dn)
        {
            DataTable dt = mm40Database.doSqlQuery(string.Format(
                "select [COLUMN_NAME], [DATA_TYPE] from INFORMATION_SCHEMA.COLUMNS where [TABLE_NAME] = N'{0}' order by [ORDINAL_POSITION]",
                dn.Tables.sql共通.Replace("'", "''")));
            var 列 = dt.Rows.Cast<DataRow>().Select(r => r["COLUMN_NAME"].sqlCString()).ToList();
            // A set of all column names lets a column find a judgement column that comes later in
            // the view.
            var 全列 = new HashSet<string>(列);

            di列情報 = new Dictionary<string, mm50列情報>();
            foreach (DataRow r in dt.Rows)
            {
                string name = r["COLUMN_NAME"].sqlCString();
                string 判定名;
                // Mapped names use the shorter stem: 空腹時血糖 → 危険因子_血糖判定. Unmapped names use
                // themselves: 尿酸 → 危険因子_尿酸判定.
                if (!di判定名.TryGetValue(name, out 判定名)) 判定名 = name;
                string 判定列 = "危険因子_" + 判定名 + "判定";
                // 列名_判定値 stays null unless that column exists in the view and differs from the
                // column itself.
                di列情報[name] = new mm50列情報
                {
                    列名 = name,
                    型 = r["DATA_TYPE"].sqlCString().ToLowerInvariant(),
                    列名_判定値 = (全列.Contains(判定列) && 判定列 != name) ? 判定列 : null,
                };
            }
        }

        public mm50列情報 mmGet列情報(string 列名)
        {
            mm50列情報 ci;
            // A null or unknown name gives null instead of throwing.
            return (列名 != null && di列情報.TryGetValue(列名, out ci)) ? ci : null;
        }
    }

    /// <summary>
    /// 列の情報の取得
    /// </summary>
    public static class mmColumnsUtils
    {
        /// <summary>共通ビューの列の情報。ない列は null</summary>
        public static mm50列情報 mmGet列情報(mm団体 dn, string 列名)
        {
            // Each call queries the database again for the whole column list.
            return new mm50列情報管理_共通ビュー(dn).mmGet列情報(列名);
        }

        /// <summary>共通ビューの列の情報。ない列は null</summary>
        public static mm50列情報 mmTryGet列情報(mm団体 dn, string 列名)
        {
            return mmGet列情報(dn, 列名);
        }
    }

    /// <summary>
    /// MM6 と MM7 の列の違い
    /// </summary>
    public static class mmmColumsUtilsMM6andMM7
    {
        /// <summary>MM6 の列のうち、開いている団体の共通ビューにもうない列か</summary>
        public static bool mm70IsDeletedColumn(string 列名)
        {
            // With no group opened nothing counts as deleted. Otherwise a column is deleted when
            // the open group's common view lacks it.
            mm団体 dn = mm50団体管理.mmOpen団体;
            if (dn == null) return false;
            return mmColumnsUtils.mmGet列情報(dn, 列名) == null;
        }
    }
}
