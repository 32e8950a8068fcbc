/*
 * Holds one HTML path and an initially empty list of image paths.
 */
using Norrevo.Multimarker;

using System.Collections.Generic;

namespace mm70Plg個人経年表
{
    public class mmHtmlPath
    {
        public string mmHtmlPt;
        public List<string> mmImagePath = new List<string>();
    }
}
