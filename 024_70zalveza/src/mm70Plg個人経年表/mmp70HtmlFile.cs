/*
 * Writes one HTML page in steps: set path and titles, call HtmlStreamOpen, call OutputPageHeader,
 * write body lines with WriteLine, call OutputPageFooter, then call HtmlStreamClose. Calling
 * WriteLine before opening or after closing fails because the writer is null.
 */
using System.IO;
using System.Text;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 個人経年表の HTML ファイル（スタイルシート mm70.css は同じフォルダに写してある）
    /// </summary>
    public class mmp70HtmlFile
    {
        public string path = "";
        public string title = "";
        public string SubTitle = "";
        public bool isOutput色凡例 = false;

        private StreamWriter xWriter = null;

        public void HtmlStreamOpen()
        {
            // Overwrites any existing file and writes UTF-8 without a byte-order mark, matching
            // the charset meta tag.
            xWriter = new StreamWriter(path, false, new UTF8Encoding(false));
        }

        public void WriteLine(string s)
        {
            xWriter.WriteLine(s);
        }

        public void OutputPageHeader()
        {
            WriteLine("<html>");
            WriteLine("<head>");
            WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
            WriteLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"mm70.css\">");
            WriteLine("<title>" + Encode(title) + "</title>");
            WriteLine("</head>");
            WriteLine("<body>");
            WriteLine("<h1>" + Encode(title) + "</h1>");
            if (!string.IsNullOrEmpty(SubTitle))
            {
                WriteLine("<p class=\"subtitle\">" + Encode(SubTitle) + "</p>");
            }
            if (isOutput色凡例)
            {
                WriteLine("<table class=\"legend\"><tr><td class=\"mark4\">判定 4</td><td class=\"mark5\">判定 5</td><td class=\"mark6\">判定 6 以上</td></tr></table>");
            }
        }

        public void OutputPageFooter()
        {
            WriteLine("</body>");
            WriteLine("</html>");
        }

        /// <summary>HTML の特別な文字（&amp; &lt; &gt; "）だけを置き換える</summary>
        internal static string Encode(string s)
        {
            // & is replaced first so that the & in entities made by the later replacements is not
            // escaped again. For example, "a<b" gives "a&lt;b", and null gives "".
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        public void HtmlStreamClose()
        {
            // Calling this again does nothing, because the writer is set to null.
            if (xWriter != null)
            {
                xWriter.Close();
                xWriter = null;
            }
        }
    }
}
