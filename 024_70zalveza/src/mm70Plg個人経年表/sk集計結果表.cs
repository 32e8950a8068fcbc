/*
 * Collects a sparse grid of cell strings, one section label per row and extra CSS classes per
 * cell, then writes it all as one HTML table. SetData and SetRowSection raise the recorded highest
 * row and column. OutputHTML walks every index from 0 up to those maxima, so any gap comes out as
 * an empty cell. Row 0 is written with th cells and every other row with td cells.
 */
using System.Collections.Generic;
using System.Linq;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 集計結果の表（行 0 が見出し、列 0 が基準値。各行の左に行の見出し）
    /// </summary>
    public class sk集計結果表
    {
        public string styleSheetClass = "";
        public Dictionary<int, string> cssColClass = new Dictionary<int, string>();
        public string title = "";
        public string subTitle = "";

        private Dictionary<int, Dictionary<int, string>> xData = new Dictionary<int, Dictionary<int, string>>();
        private Dictionary<int, string> xRowSection = new Dictionary<int, string>();
        private Dictionary<string, string> xCellProfile = new Dictionary<string, string>();
        /// <summary>
        /// Both maxima start at -1, so a table with nothing set writes only the opening and closing
        /// table tags.
        /// </summary>
        private int xMaxRow = -1;
        private int xMaxCol = -1;

        public void SetData(int row, int col, string value)
        {
            if (!xData.ContainsKey(row)) xData.Add(row, new Dictionary<int, string>());
            xData[row][col] = value;
            if (row > xMaxRow) xMaxRow = row;
            if (col > xMaxCol) xMaxCol = col;
        }

        public void SetRowSection(int row, string value)
        {
            // A section label adds to the row count but not to the column count.
            xRowSection[row] = value;
            if (row > xMaxRow) xMaxRow = row;
        }

        public void SetCellProfile(int row, int col, string cssClass)
        {
            // Profiles are keyed by the text "row,col", for example row 2, column 3 gives "2,3".
            // They do not move the maxima, so a profile outside the data range is never written.
            xCellProfile[row + "," + col] = cssClass;
        }

        public string GetData(int row, int col)
        {
            string s = null;
            // A missing row or column leaves s null, and that is returned as "", so callers never
            // receive null.
            if (xData.ContainsKey(row)) xData[row].TryGetValue(col, out s);
            return s ?? "";
        }

        public string GetCellProfile(int row, int col)
        {
            string s;
            return xCellProfile.TryGetValue(row + "," + col, out s) ? s : "";
        }

        /// <summary>
        /// 表を HTML で書く
        /// </summary>
        public void OutputHTML(mmp70HtmlFile f)
        {
            f.WriteLine("<table class=\"" + styleSheetClass + "\">");
            for (int r = 0; r <= xMaxRow; r++)
            {
                string tag = (r == 0) ? "th" : "td";
                string section;
                xRowSection.TryGetValue(r, out section);
                f.WriteLine("<tr>");
                // Every row, the heading row too, starts with a section th cell; a row without a
                // label gets an empty one because xEncode turns null into "".
                f.WriteLine("<th class=\"section\">" + xEncode(section) + "</th>");
                for (int c = 0; c <= xMaxCol; c++)
                {
                    string css;
                    cssColClass.TryGetValue(c, out css);
                    // The column class and the cell profile are joined with a space and empty ones
                    // are skipped. "num" plus "alert" gives "num alert"; with neither, no class
                    // attribute is written.
                    string cls = string.Join(" ", new[] { css, GetCellProfile(r, c) }.Where(s => !string.IsNullOrEmpty(s)).ToArray());
                    f.WriteLine("<" + tag + (cls.Length > 0 ? " class=\"" + cls + "\"" : "") + ">" + xEncode(GetData(r, c)) + "</" + tag + ">");
                }
                f.WriteLine("</tr>");
            }
            f.WriteLine("</table>");
        }

        private static string xEncode(string s)
        {
            // Trailing whitespace is trimmed first. CRLF is replaced after encoding, so the
            // inserted <br> tags are not themselves escaped.
            return mmp70HtmlFile.Encode((s ?? "").TrimEnd()).Replace("\r\n", "<br>");
        }
    }
}
