/*
 * Defines the plugin contract the host works with: a base class whose doInit comes before doShow
 * or doExec, a subclass that can supply a panel, the gadget control, and the parameter bag passed
 * in. Util.doLoadPlugin loads a DLL from a path, picks a public concrete type derived from
 * mmPluginBase and creates it. Callers then call doInit and doShow in that order, as the
 * target-table form does.
 */
using System;
using System.Windows.Forms;

namespace mm50simple
{
    /// <summary>
    /// Multimarker のプラグインの基底クラス
    /// </summary>
    public abstract class mmPluginBase
    {
        /// <summary>doShow / doExec の前の初期化</summary>
        public abstract void doInit();

        /// <summary>プラグインの画面を開く</summary>
        public abstract void doShow(mmPluginParameter pa);

        /// <summary>種別ごとの処理を実行する</summary>
        public virtual void doExec(mmPluginParameter pa, int nType) { }
    }

    /// <summary>
    /// ガジェット（パネル）を持つプラグイン
    /// </summary>
    public abstract class mmPluginWithPanel : mmPluginBase
    {
        /// <summary>
        /// Subclasses override this to supply a panel. The default null means the plugin has no
        /// gadget.
        /// </summary>
        protected virtual mmGadgetFromPlugin xGetGadget()
        {
            return null;
        }

        /// <summary>ホスト（Program）がガジェットを載せるとき</summary>
        internal mmGadgetFromPlugin mmGetGadget()
        {
            return xGetGadget();
        }
    }

    /// <summary>
    /// プラグインが提供するガジェット
    /// </summary>
    public class mmGadgetFromPlugin : UserControl
    {
        public virtual void doInit() { }

        public virtual void doShow(mm団体 dn, int 対象年度) { }
    }

    /// <summary>
    /// プラグインに渡すパラメータ
    /// </summary>
    public class mmPluginParameter
    {
        public mm団体 団体 { get; set; }
        public DateTime 健診年度 { get; set; }
        public Form 親フォーム { get; set; }
        public string[] args { get; set; }
        public object obj { get; set; }
    }
}

namespace Norrevo.Multimarker.mm50Plugins
{
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using mm50simple;

    public static class Util
    {
        /// <summary>
        /// プラグインDLLを読み込み、そのプラグインクラスのインスタンスを返す
        /// </summary>
        public static mmPluginBase doLoadPlugin(string dllFullPath)
        {
            if (!File.Exists(dllFullPath))
            {
                throw new ApplicationException($"プラグインが見つかりません。（{dllFullPath}）");
            }
            // The load runs only after the existence check, so a missing file gives the message
            // above instead of a loader exception.
            Assembly asm = Assembly.LoadFrom(dllFullPath);
            // A type named exactly mmPlugin sorts first. OrderBy is stable, so the other types
            // keep their GetTypes order, and the first of them wins when no type has that name.
            var types = asm.GetTypes()
                .Where(t => t.IsPublic && !t.IsAbstract && typeof(mmPluginBase).IsAssignableFrom(t))
                .OrderBy(t => t.Name == "mmPlugin" ? 0 : 1)
                .ToList();
            if (types.Count == 0)
            {
                throw new ApplicationException($"プラグインクラスがありません。（{dllFullPath}）");
            }
            // Activator needs a public parameterless constructor on the chosen type.
            return (mmPluginBase)Activator.CreateInstance(types[0]);
        }
    }
}
