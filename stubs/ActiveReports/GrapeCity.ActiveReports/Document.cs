// Stand-in for ActiveReports' section document (GrapeCity.ActiveReports.Document): the pages a run produced,
// each holding the text of the controls printed on it with its place on the page (inches from the top left).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Document
{
    public class SectionDocument
    {
        private readonly PagesCollection pages = new PagesCollection();

        public PagesCollection Pages { get { return pages; } }

        /// <summary>Raised when a page is added and when the run has ended (for a viewer that follows the document).</summary>
        internal event EventHandler Changed;

        internal bool isComplete { get; private set; }

        internal void doClear()
        {
            pages.list.Clear();
            isComplete = false;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void doAddPage(Page page)
        {
            pages.list.Add(page);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void doComplete()
        {
            isComplete = true;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace GrapeCity.ActiveReports.Document.Section
{
    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Justify = 3,
    }

    public class Page
    {
        internal class Item
        {
            public float Left;
            public float Top;
            public string Text;
        }

        internal readonly List<Item> items = new List<Item>();
        internal bool hasBody;

        internal void doAdd(float left, float top, string text)
        {
            items.Add(new Item { Left = left, Top = top, Text = text });
        }

        /// <summary>The page's text: one line per printed row (controls at the same height, left to right).</summary>
        public string Text
        {
            get
            {
                var lines = new List<string>();
                foreach (var row in items.SelectMany(i => i.Text.Replace("\r\n", "\n").Split('\n')
                                                          .Select((t, n) => new Item { Left = i.Left, Top = i.Top + n * 0.2f, Text = t }))
                                         .GroupBy(i => Math.Round(i.Top, 2)).OrderBy(g => g.Key))
                {
                    lines.Add(string.Join("  ", row.OrderBy(i => i.Left).Select(i => i.Text)));
                }
                return string.Join(Environment.NewLine, lines);
            }
        }
    }

    public class PagesCollection : IEnumerable
    {
        internal readonly List<Page> list = new List<Page>();

        public int Count { get { return list.Count; } }

        public Page this[int index] { get { return list[index]; } }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
