/*
 * Extends the plugin base for the list screen. Such plugins must supply a button caption, detail
 * text and icon, and they receive the checked rows as a DataView in their parameter.
 */
using System.Data;
using System.Drawing;
using mm50simple;

namespace Norrevo.Multimarker.mmPlugins
{
    /// <summary>
    /// 一覧表示（mm50SimpleList）の画面にボタンを出すプラグイン
    /// </summary>
    public abstract class mmPluginForSimpleList : mmPluginBase
    {
        public abstract string ボタン名称 { get; }
        public abstract string ボタン詳細 { get; }
        public abstract Image ボタンアイコン { get; }
    }

    /// <summary>
    /// 一覧表示から渡すパラメータ：チェックした行（SYS_MM_ID を持つ）
    /// </summary>
    public class mmPluginForSimpleListParameter : mmPluginParameter
    {
        public DataView dataView { get; set; }
    }
}
