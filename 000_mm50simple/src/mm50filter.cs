/*
 * Simple data holders: a titled SQL condition, and a titled category that groups a list of such
 * conditions.
 */
using System.Collections.Generic;

namespace Norrevo.Multimarker.Utils.mm50filter
{
    /// <summary>名前の付いた SQL の条件</summary>
    public class mm名前付き条件
    {
        public string Title { get; set; }
        public string Sql { get; set; }
    }

    /// <summary>条件の分類</summary>
    public class mm分類条件
    {
        public string Title { get; set; }
        public List<mm名前付き条件> mm条件一覧 { get; set; }
    }
}
