/*
 * Finds report plugins by scanning the folder of this assembly for files that match
 * mm50PlgRpt*.dll. Each file is loaded in file-name order, and only results that are
 * mmPlugin帳票Base are kept. A second collection maps each plugin's 帳票名称 to the plugin, and it is
 * filled only when the paid-licence check returns 0. Both collections are built on first access
 * and cached in static fields, so files added afterwards are not picked up in the same process.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using mm50ReportBase;
using mm50simple;

namespace mm50Report
{
    /// <summary>
    /// インストールフォルダにある帳票プラグイン（mm50PlgRpt*.dll）の一覧
    /// </summary>
    internal class cls帳票管理
    {
        private static List<mmPlugin帳票Base> p_帳票一覧;
        private static Dictionary<string, mmPlugin帳票Base> p_x帳票一覧;

        /// <summary>インストールされている帳票</summary>
        public static IEnumerable<mmPlugin帳票Base> mm帳票一覧
        {
            get
            {
                if (p_帳票一覧 == null)
                {
                    string folder = Path.GetDirectoryName(typeof(cls帳票管理).Assembly.Location);
                    // Sorting by path keeps the plugin order stable between runs, and OfType drops
                    // any load result that is not a report plugin, including null.
                    p_帳票一覧 = Directory.GetFiles(folder, "mm50PlgRpt*.dll").OrderBy(f => f)
                        .Select(f => Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(f))
                        .OfType<mmPlugin帳票Base>().ToList();
                }
                return p_帳票一覧;
            }
        }

        /// <summary>使える（サポートライセンスのある）帳票、帳票名称から</summary>
        public static Dictionary<string, mmPlugin帳票Base> mmx帳票一覧
        {
            get
            {
                if (p_x帳票一覧 == null)
                {
                    p_x帳票一覧 = new Dictionary<string, mmPlugin帳票Base>();
                    int n = 0;
                    // If the check fails, the dictionary stays empty but is still cached, so later
                    // calls do not check the licence again; the value written to n is not used.
                    if (mmHaspKey.checkPayLicence(ref n) == 0)
                    {
                        foreach (mmPlugin帳票Base plg in mm帳票一覧)
                        {
                            // If two plugins share a 帳票名称, the one from the later file overwrites
                            // the earlier one.
                            p_x帳票一覧[plg.帳票名称] = plg;
                        }
                    }
                }
                return p_x帳票一覧;
            }
        }
    }
}
