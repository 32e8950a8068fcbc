// Stand-in for Microsoft.Office.Interop.Excel: Worksheet, Hyperlinks, Shapes, PageSetup.
// A sheet keeps its cells (value and number format) in memory, sparse, keyed by row and column.
// Pictures are shapes; a pasted or added picture is written beside the sheet's text (ExcelFiles.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps each sheet's cells sparsely in memory, keyed by row and column, along with per-column
    /// number formats, hyperlinks, picture shapes and print settings held as plain data; ranges,
    /// paste and sheet copy read and change these collections directly.
    /// </summary>
    public interface _Worksheet
    {
        void Copy(object Before = null, object After = null);
        string Name { get; set; }
    }

    internal class Cell
    {
        internal object Value;
        internal string Format;                          // null: the column's format, else General

        internal Cell Clone() => (Cell)MemberwiseClone();
    }

    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal const float RowHeight = 18.75f, ColumnWidth = 54f;   // Excel's default row and column size in points

        internal Workbook book;
        internal readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        internal readonly Dictionary<int, string> columnFormats = new Dictionary<int, string>();
        internal readonly List<Hyperlink> links = new List<Hyperlink>();
        internal readonly List<Shape> shapes = new List<Shape>();
        internal Range selection;
        internal bool displayGridlines = true;
        private string name;

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Only a duplicate name is rejected here, while Excel also refuses a name that is
                // empty, longer than 31 characters, or contains characters such as : \ / ? * [ ].
                var other = book.Find(value);
                if (other != null && other != this)
                {
                    throw Xl.Error($"シート名 '{value}' は既に使われています。");
                }
                name = value;
            }
        }

        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns);

        /// <summary>Range["A1"], Range["A1:B2"], Range["A1", "B2"], Range["A1", Cells[r, c]].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        /// <summary>From the first to the last row and column holding a value (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                var keys = cells.Where(kv => kv.Value.Value != null).Select(kv => kv.Key).ToList();
                if (keys.Count == 0) return new Range(this, 1, 1, 1, 1);
                return new Range(this, keys.Min(k => Row(k)), keys.Min(k => Col(k)), keys.Max(k => Row(k)), keys.Max(k => Col(k)));
            }
        }

        public Hyperlinks Hyperlinks => new Hyperlinks(this);
        public Shapes Shapes => new Shapes(this);
        public PageSetup PageSetup { get; } = new PageSetup();

        internal Range CurrentSelection => selection ?? (selection = new Range(this, 1, 1, 1, 1));

        public void Activate()
        {
            book.activeSheet = this;
            book.Activate();
        }

        public void Select(object Replace = null) => Activate();

        public void Delete()
        {
            if (book.sheets.Count == 1)
            {
                throw Xl.Error("ブックには少なくとも 1 枚のシートが必要です。");
            }
            int i = book.sheets.IndexOf(this);
            book.sheets.Remove(this);
            if (book.activeSheet == this)
            {
                book.activeSheet = book.sheets[Math.Min(i, book.sheets.Count - 1)];
            }
        }

        /// <summary>Pastes what Range.Copy() put aside, else a picture on the clipboard, at Destination or the selection.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            var at = Destination as Range ?? CurrentSelection;
            // Cells put aside by Range.Copy are held on the application object and take priority
            // here, while Excel's Range.Copy puts the cells on the Windows clipboard and Paste
            // reads them from there.
            if (book.app.clipboard != null)
            {
                book.app.clipboard.PasteTo(at);
                return;
            }
            Image picture = null;
            try
            {
                if (System.Windows.Forms.Clipboard.ContainsImage()) picture = System.Windows.Forms.Clipboard.GetImage();
            }
            catch (Exception)
            {
                // no clipboard (no display): nothing to paste
            }
            if (picture == null)
            {
                throw Xl.Error("Worksheet クラスの Paste メソッドが失敗しました (クリップボードが空です)。");
            }
            shapes.Add(new Shape(this, MsoShapeType.msoPicture, (at.c1 - 1) * ColumnWidth, (at.r1 - 1) * RowHeight,
                                 picture.Width * 0.75f, picture.Height * 0.75f) { picture = picture });
        }

        /// <summary>A copy of the sheet before Before or after After, or alone in a new workbook when neither is given.</summary>
        public void Copy(object Before = null, object After = null)
        {
            Workbook target;
            int index;
            if (Xl.Given(Before) || Xl.Given(After))
            {
                var near = (Worksheet)(Xl.Given(Before) ? Before : After);
                target = near.book;
                index = target.sheets.IndexOf(near) + (Xl.Given(Before) ? 0 : 1);
            }
            else
            {
                target = book.app.Workbooks.Add();
                target.sheets.Clear();
                index = 0;
            }
            string copyName = name;
            for (int n = 2; target.Find(copyName) != null; n++) copyName = $"{name} ({n})";
            var copy = target.AddSheet(copyName, index);
            foreach (var kv in cells) copy.cells[kv.Key] = kv.Value.Clone();
            foreach (var kv in columnFormats) copy.columnFormats[kv.Key] = kv.Value;
            foreach (var l in links) copy.links.Add(new Hyperlink(new Range(copy, l.Range.r1, l.Range.c1, l.Range.r2, l.Range.c2)));
            foreach (var s in shapes) copy.shapes.Add(s.CloneTo(copy, 0, 0));
            // The copy gets no page setup, gridline setting or selection from this sheet, unlike
            // Excel, which carries the page setup over to a copied sheet.
            copy.Activate();
        }

        internal static long Key(int row, int col) => ((long)row << 16) | (uint)col;
        internal static int Row(long key) => (int)(key >> 16);
        internal static int Col(long key) => (int)(key & 0xFFFF);

        internal Cell Get(int row, int col) => cells.TryGetValue(Key(row, col), out var c) ? c : null;

        internal Cell GetOrAdd(int row, int col)
        {
            long k = Key(row, col);
            if (!cells.TryGetValue(k, out var c)) cells[k] = c = new Cell();
            return c;
        }

        internal string FormatOf(int row, int col)
        {
            var c = Get(row, col);
            if (c?.Format != null) return c.Format;
            return columnFormats.TryGetValue(col, out var f) ? f : "General";
        }
    }

    public class Hyperlinks : IEnumerable
    {
        private readonly Worksheet sheet;

        internal Hyperlinks(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.links.Count;

        public Hyperlink this[object Index] => Xl.Pick(sheet.links, Index, l => null, "Hyperlinks");

        // a copy, so that a link can be deleted while the caller walks through them
        public IEnumerator GetEnumerator() => sheet.links.ToList().GetEnumerator();
    }

    public class Hyperlink
    {
        internal Hyperlink(Range range)
        {
            Range = range;
        }

        public Range Range { get; }

        /// <summary>Removes the link; the cell keeps its text, as in Excel.</summary>
        public void Delete() => Range.sheet.links.Remove(this);
    }

    public class Shapes : IEnumerable
    {
        private readonly Worksheet sheet;

        internal Shapes(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.shapes.Count;

        public Shape Item(object Index) => Xl.Pick(sheet.shapes, Index, s => s.Name, "Shapes");

        /// <summary>Places a picture from a file; Width/Height -1 take the picture's own size.</summary>
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            if (Width < 0 || Height < 0)
            {
                using (var img = Image.FromFile(Filename))
                {
                    if (Width < 0) Width = img.Width * 72f / img.HorizontalResolution;
                    if (Height < 0) Height = img.Height * 72f / img.VerticalResolution;
                }
            }
            var type = LinkToFile == MsoTriState.msoFalse ? MsoShapeType.msoPicture : MsoShapeType.msoLinkedPicture;
            var shape = new Shape(sheet, type, Left, Top, Width, Height) { file = Filename };
            sheet.shapes.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => sheet.shapes.ToList().GetEnumerator();
    }

    public class Shape
    {
        private static int number;
        private readonly Worksheet sheet;
        internal Image picture;                          // a picture pasted from the clipboard
        internal string file;                            // a picture from a file

        internal Shape(Worksheet sheet, MsoShapeType type, float left, float top, float width, float height)
        {
            this.sheet = sheet;
            Type = type;
            Name = "Picture " + (++number);
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public string Name { get; set; }
        public MsoShapeType Type { get; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>The cell under the shape's top left corner, at Excel's default row and column size.</summary>
        public Range TopLeftCell
        {
            get
            {
                // Fixed default sizes are used for every row and column, unlike Excel, which uses
                // the sheet's actual row heights and column widths to find the cell.
                int row = Math.Min(Worksheet.MaxRows, 1 + (int)(Math.Max(0, Top) / Worksheet.RowHeight));
                int col = Math.Min(Worksheet.MaxColumns, 1 + (int)(Math.Max(0, Left) / Worksheet.ColumnWidth));
                return new Range(sheet, row, col, row, col);
            }
        }

        public void Delete() => sheet.shapes.Remove(this);

        internal Shape CloneTo(Worksheet to, int rows, int cols) => new Shape(to, Type, Left + cols * Worksheet.ColumnWidth, Top + rows * Worksheet.RowHeight, Width, Height) { picture = picture, file = file };
    }

    /// <summary>Print settings: kept as set; nothing is printed here.</summary>
    public class PageSetup
    {
        public XlPageOrientation Orientation { get; set; } = XlPageOrientation.xlPortrait;
        public object Zoom { get; set; } = 100;
        public object FitToPagesTall { get; set; } = 1;
        public object FitToPagesWide { get; set; } = 1;
    }
}
