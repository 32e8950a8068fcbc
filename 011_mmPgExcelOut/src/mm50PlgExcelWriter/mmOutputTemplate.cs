/*
 * Represents Excel output templates and builds the query that fetches the checked rows for export.
 * mmEngOutputTemplate makes one template per .xlsx file in the settings folder, plus a fixed entry
 * for the list screen. getSql turns the view's checked IDs into a SELECT that keeps their row
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mm50simple;
using Norrevo.Multimarker.mmPlugins;
using System.Data;
using Norrevo.Multimarker.mm50Colums;
using System.IO;

namespace mm50PlgExcelWriter
{
    class mmOutputTemplate
    {
        public string name { get; set; }
        string filePath;

        protected mmOutputTemplate() { }
        internal mmOutputTemplate(string path)
        {
            filePath = path;
            // The display name is the file name without folder or extension, so a path ending in
            // 集計.xlsx gives 集計.
            name = Path.GetFileNameWithoutExtension(path);
        }


        internal string getSql(mm団体 dn, DataView dv)
        {

            string sql = "";
            sql += "select 0 [no], 0 [id]";
            if (dv!=null && dv.Count > 0)
            {
                var drs = dv.ToTable().Rows.Cast<DataRow>().Select(ro => mm40Database.sqlCString(ro["SYS_MM_ID"]));
                int nCnt = 0;
                sql = string.Join("\nunion\n", drs.Select(id => { return string.Format("select {0} [no], {1} [id]", nCnt++, id); }).ToArray());
            }

            string cols = "[個人_名前漢字], [腹囲], [危険因子_腹囲判定] as [SYS_腹囲]";

            List<string> lstCols = new List<string>() { "個人_名前漢字", "腹囲", "間違い列" };
            List<string> SEL = new List<string>();

            var L = new mm50列情報管理_共通ビュー(dn);
            foreach (var s in lstCols)
            {
                // A column missing from the common view's column info becomes a literal 'XXX'
                // column under the same name, so the result still has one column for each
                // requested name.
                if (!L.di列情報.ContainsKey(s))
                {
                    SEL.Add($"'XXX' as [{s}]");
                    continue;
                }
                SEL.Add($"[{s}]");
                mm50列情報 a = L.mmGet列情報(s);
                // A column that has a judgement value also brings that value, aliased as SYS_ plus
                // the column name, for example [SYS_腹囲].
                if (a.is判定値付き)
                {
                    SEL.Add($"[{a.列名_判定値}] as [SYS_{s}]");
                }
            }


            cols = string.Join(",", SEL.ToArray());

            // The right outer join keeps every checked row even when no record matches, and
            // ordering by [no] keeps the view's row order.
            string sql2 = @"
with mmChecked
as
(
{sqlChecked}
)
select {cols}
from [{table_共通}] mm
right outer join mmChecked [ck] on mm.[健診_健診データ番号] = ck.[id]
order by ck.[no]
";
            sql2 = sql2.Replace("{table_共通}", dn.Tables.sql共通).Replace("{cols}", cols).Replace("{sqlChecked}", sql);

            return sql2;
        }
    }

    class mmOutputTemplate表示画面: mmOutputTemplate
    {
        internal mmOutputTemplate表示画面() { name = "（一覧表示画面と同じ）"; }
    }

    class mmEngOutputTemplate
    {
        internal mmEngOutputTemplate()
        {
            mmMyTemplates = getTemplates(実行環境.フォルダ.設定フォルダ + @"\エクセル出力");
            mmSystemTemplates = new List<mmOutputTemplate>();
            mmSystemTemplates.Insert(0, new mmOutputTemplate表示画面());
        }

        private List<mmOutputTemplate> getTemplates(string path)
        {
            // Directory.GetFiles throws if the folder does not exist, so the constructor fails
            // instead of returning an empty list.
            string[] files = System.IO.Directory.GetFiles(path, "*.xlsx");
            List<mmOutputTemplate> ret = new List<mmOutputTemplate>();
            foreach (string file in files)
            {
                var a = new mmOutputTemplate(file);
                ret.Add(a);
            }

            return ret;
        }

        internal List<mmOutputTemplate> mmMyTemplates { get; private set; }
        internal List<mmOutputTemplate> mmSystemTemplates { get; private set; }

    }

}
