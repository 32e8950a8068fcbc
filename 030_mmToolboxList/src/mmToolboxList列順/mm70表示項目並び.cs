/*
 * Base entry type: Name identifies the entry, タイトル shows Name unless overridden, di表示項目 holds
 * column names, and isEdit stays false unless a subclass overrides it.
 */
namespace mmToolboxList列順
{
    /// <summary>
    /// 表示項目並びの各要素の基本機能
    /// </summary>
    public class mm70表示項目並び
    {
        public string Name { get; set; } =null;
        public virtual string タイトル { get => Name; }

        public System.Collections.Generic.Dictionary<string,string> di表示項目 { get; set; }

        internal virtual bool isEdit { get => false; }
    }
}
