// Stand-in for Microsoft.Office.Interop.Excel: Range (cells, values, number formats, copy and paste)
// and the Xl… enums the callers name. Values are stored as Excel stores them: numbers as double, a
// numeric string as a number unless the cell is formatted as text ("@"), dates as DateTime; Value2
// gives dates back as serial numbers and a block as a 1-based object[,].
// Only values and number formats reach the written text: fonts, fills, borders, merges, column widths
// and print settings are accepted and kept on the object they were set on, and are not drawn anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlCellType { xlCellTypeLastCell = 11 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105 }
    public enum XlPasteType { xlPasteColumnWidths = 8 }
    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }

    internal enum RangeKind { Cells, Rows, Columns }

    /// <summary>Worksheet.Range: Excel's indexed property, here an object with indexers.</summary>
    public class RangeIndexer
    {
        private readonly Worksheet sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1] => Range.Parse(sheet, Cell1);

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                var a = Range.Parse(sheet, Cell1);
                if (!Xl.Given(Cell2)) return a;
                var b = Range.Parse(sheet, Cell2);
                return new Range(sheet, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2));
            }
        }
    }

    public class Font
    {
        public object Bold { get; set; } = false;
    }

    public class Interior
    {
        public object ColorIndex { get; set; } = -4142;  // xlColorIndexNone
    }

    public class Range
    {
        internal readonly Worksheet sheet;
        internal readonly int r1, c1, r2, c2;
        private readonly RangeKind kind;
        private object mergeCells = false;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, RangeKind kind = RangeKind.Cells)
        {
            this.sheet = sheet;
            this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
            this.kind = kind;
        }

        private int RowCount => r2 - r1 + 1;
        private int ColumnCount => c2 - c1 + 1;
        private bool WholeColumns => r1 == 1 && r2 == Worksheet.MaxRows;

        public int Row => r1;
        public int Column => c1;
        public Range Rows => new Range(sheet, r1, c1, r2, c2, RangeKind.Rows);
        public Range Columns => new Range(sheet, r1, c1, r2, c2, RangeKind.Columns);
        public Range EntireColumn => new Range(sheet, 1, c1, Worksheet.MaxRows, c2, RangeKind.Columns);

        /// <summary>Rows in a Rows range, columns in a Columns range, else cells.</summary>
        public int Count => kind == RangeKind.Rows ? RowCount : kind == RangeKind.Columns ? ColumnCount : (int)Math.Min(int.MaxValue, (long)RowCount * ColumnCount);

        /// <summary>The n-th row, column or cell (cells run along the rows), counted from 1.</summary>
        public dynamic this[object RowIndex]
        {
            get
            {
                int n = Convert.ToInt32(RowIndex);
                if (kind == RangeKind.Rows) return new Range(sheet, r1 + n - 1, c1, r1 + n - 1, c2);
                if (kind == RangeKind.Columns) return new Range(sheet, r1, c1 + n - 1, r2, c1 + n - 1);
                int r = r1 + (n - 1) / ColumnCount, c = c1 + (n - 1) % ColumnCount;
                return new Range(sheet, r, c, r, c);
            }
        }

        /// <summary>The cell at row and column (a number or column letters) counted from this range's top left.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = r1 + Convert.ToInt32(RowIndex) - 1;
                int c = c1 + (ColumnIndex is string s ? ColumnNumber(s) : Convert.ToInt32(ColumnIndex)) - 1;
                if (r < 1 || c < 1 || r > Worksheet.MaxRows || c > Worksheet.MaxColumns)
                {
                    throw Xl.Error($"セル ({r}, {c}) はシートの外です。");
                }
                return new Range(sheet, r, c, r, c);
            }
        }

        public object Value
        {
            get { return Read(false); }
            set { Write(value); }
        }

        public object Value2
        {
            get { return Read(true); }
            set { Write(value); }
        }

        public object NumberFormat
        {
            get { return sheet.FormatOf(r1, c1); }
            set { SetFormat(value); }
        }

        public object NumberFormatLocal
        {
            get { return sheet.FormatOf(r1, c1); }
            set { SetFormat(value); }
        }

        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();

        /// <summary>Merging keeps the top left value and clears the others, as Excel does.</summary>
        public object MergeCells
        {
            get { return mergeCells; }
            set
            {
                mergeCells = value;
                if (Convert.ToBoolean(value))
                {
                    foreach (var k in KeysInside().ToList())
                    {
                        if (k != Worksheet.Key(r1, c1)) sheet.cells[k].Value = null;
                    }
                }
            }
        }

        public void Select()
        {
            sheet.selection = this;
            sheet.Activate();
        }

        /// <summary>Copies to Destination, or puts the cells aside for Worksheet.Paste / PasteSpecial.</summary>
        public void Copy(object Destination = null)
        {
            var snapshot = new Snapshot(this);
            if (Xl.Given(Destination)) snapshot.PasteTo((Range)Destination);
            else sheet.book.app.clipboard = snapshot;
        }

        public void PasteSpecial(XlPasteType Paste, XlPasteSpecialOperation Operation, object SkipBlanks, object Transpose)
        {
            if (sheet.book.app.clipboard == null)
            {
                throw Xl.Error("Range クラスの PasteSpecial メソッドが失敗しました (コピーされたセルがありません)。");
            }
            // xlPasteColumnWidths: column widths are not kept by this stand-in, so no cell changes.
        }

        /// <summary>Deletes the cells: whole columns and tall ranges shift left, the rest shifts up.</summary>
        public void Delete(object Shift = null)
        {
            bool left = Xl.Given(Shift) ? Convert.ToInt32(Shift) == -4159 /* xlShiftToLeft */ : WholeColumns || RowCount > ColumnCount;
            foreach (var k in KeysInside().ToList()) sheet.cells.Remove(k);
            if (left)
            {
                Move(k => Worksheet.Col(k) > c2 && (WholeColumns || (Worksheet.Row(k) >= r1 && Worksheet.Row(k) <= r2)), 0, -ColumnCount);
                if (WholeColumns)
                {
                    var formats = sheet.columnFormats.ToList();
                    sheet.columnFormats.Clear();
                    foreach (var kv in formats.Where(kv => kv.Key < c1 || kv.Key > c2))
                    {
                        sheet.columnFormats[kv.Key > c2 ? kv.Key - ColumnCount : kv.Key] = kv.Value;
                    }
                }
            }
            else
            {
                Move(k => Worksheet.Row(k) > r2 && Worksheet.Col(k) >= c1 && Worksheet.Col(k) <= c2, -RowCount, 0);
            }
        }

        /// <summary>Borders are not kept by this stand-in.</summary>
        public void BorderAround(object LineStyle = null, XlBorderWeight Weight = XlBorderWeight.xlThin, XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null)
        {
        }

        /// <summary>Column widths are not kept by this stand-in.</summary>
        public void AutoFit()
        {
        }

        /// <summary>xlCellTypeLastCell: the cell at the last row and last column that hold a value.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            var used = sheet.UsedRange;
            return new Range(sheet, used.r2, used.c2, used.r2, used.c2);
        }

        internal IEnumerable<long> KeysInside()
        {
            return sheet.cells.Keys.Where(k => Inside(Worksheet.Row(k), Worksheet.Col(k)));
        }

        internal bool Inside(int row, int col) => row >= r1 && row <= r2 && col >= c1 && col <= c2;

        private void Move(Func<long, bool> which, int rows, int cols)
        {
            var moving = sheet.cells.Where(kv => which(kv.Key)).ToList();
            foreach (var kv in moving) sheet.cells.Remove(kv.Key);
            foreach (var kv in moving) sheet.cells[Worksheet.Key(Worksheet.Row(kv.Key) + rows, Worksheet.Col(kv.Key) + cols)] = kv.Value;
        }

        private object Read(bool serialDates)
        {
            Func<int, int, object> at = (r, c) =>
            {
                var v = sheet.Get(r, c)?.Value;
                return serialDates && v is DateTime d ? d.ToOADate() : v;
            };
            if (RowCount == 1 && ColumnCount == 1) return at(r1, c1);
            var block = (object[,])Array.CreateInstance(typeof(object), new[] { RowCount, ColumnCount }, new[] { 1, 1 });
            for (int r = 1; r <= RowCount; r++)
                for (int c = 1; c <= ColumnCount; c++)
                    block[r, c] = at(r1 + r - 1, c1 + c - 1);
            return block;
        }

        /// <summary>
        /// A scalar fills every cell; a 2-D array (or a 1-D array as one row) fills the block from its
        /// top left; a single row or column is repeated, and cells past a longer array get #N/A, as in Excel.
        /// </summary>
        private void Write(object value)
        {
            var array = value as Array;
            if (array == null || array.Rank > 2)
            {
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++)
                        Store(r, c, value);
                return;
            }
            bool flat = array.Rank == 1;
            int rows = flat ? 1 : array.GetLength(0), cols = array.GetLength(flat ? 0 : 1);
            int lr = flat ? 0 : array.GetLowerBound(0), lc = array.GetLowerBound(flat ? 0 : 1);
            for (int i = 0; i < RowCount; i++)
            {
                for (int j = 0; j < ColumnCount; j++)
                {
                    int si = rows == 1 ? 0 : i, sj = cols == 1 ? 0 : j;
                    object v = si >= rows || sj >= cols ? "#N/A"
                             : flat ? array.GetValue(lc + sj) : array.GetValue(lr + si, lc + sj);
                    Store(r1 + i, c1 + j, v);
                }
            }
        }

        private void Store(int row, int col, object value)
        {
            value = Normalize(value, sheet.FormatOf(row, col) == "@");
            if (value != null) sheet.GetOrAdd(row, col).Value = value;
            else if (sheet.Get(row, col) != null) sheet.Get(row, col).Value = null;
        }

        /// <summary>What Excel keeps of a value: numbers as double, a numeric string as a number unless the cell is text.</summary>
        internal static object Normalize(object value, bool asText)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                case string empty when empty.Length == 0:
                    return null;
                case string s when !asText && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)
                                   && !double.IsNaN(d) && !double.IsInfinity(d):
                    return d;
                case string _:
                case DateTime _:
                case bool _:
                case double _:
                    return value;
                default:
                    var code = Type.GetTypeCode(value.GetType());
                    return code >= TypeCode.SByte && code <= TypeCode.Decimal ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : (object)value.ToString();
            }
        }

        /// <summary>A string sets one format for the range (whole columns keep it per column); an array sets one per cell.</summary>
        private void SetFormat(object format)
        {
            if (format is Array array && array.Rank == 2)
            {
                int lr = array.GetLowerBound(0), lc = array.GetLowerBound(1);
                for (int i = 0; i < Math.Min(RowCount, array.GetLength(0)); i++)
                    for (int j = 0; j < Math.Min(ColumnCount, array.GetLength(1)); j++)
                        sheet.GetOrAdd(r1 + i, c1 + j).Format = (string)array.GetValue(lr + i, lc + j);
                return;
            }
            var f = (string)format;
            if (WholeColumns)
            {
                for (int c = c1; c <= c2; c++) sheet.columnFormats[c] = f;
                foreach (var k in KeysInside()) sheet.cells[k].Format = null;
                return;
            }
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                    sheet.GetOrAdd(r, c).Format = f;
        }

        /// <summary>"A1", "$B$2", "A1:C3", "C:C", "2:2", or a Range.</summary>
        internal static Range Parse(Worksheet sheet, object address)
        {
            if (address is Range given) return given;
            var parts = ((string)address).Replace("$", "").ToUpperInvariant().Split(':');
            var a = Corner(parts[0], true);
            var b = Corner(parts.Length > 1 ? parts[1] : parts[0], false);
            return new Range(sheet, a[0], a[1], b[0], b[1]);
        }

        private static int[] Corner(string s, bool first)
        {
            var m = Regex.Match(s.Trim(), @"^([A-Z]*)(\d*)$");
            if (!m.Success || (m.Groups[1].Length == 0 && m.Groups[2].Length == 0))
            {
                throw Xl.Error($"'{s}' はセル参照ではありません。");
            }
            int row = m.Groups[2].Length > 0 ? int.Parse(m.Groups[2].Value) : first ? 1 : Worksheet.MaxRows;
            int col = m.Groups[1].Length > 0 ? ColumnNumber(m.Groups[1].Value) : first ? 1 : Worksheet.MaxColumns;
            return new[] { row, col };
        }

        internal static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }
    }

    /// <summary>Cells (and pictures) put aside by Range.Copy, pasted from their top left.</summary>
    internal class Snapshot
    {
        private readonly int rows, cols;
        private readonly List<KeyValuePair<long, Cell>> cells = new List<KeyValuePair<long, Cell>>();   // key relative to the top left
        private readonly Dictionary<int, string> columnFormats = new Dictionary<int, string>();
        private readonly List<Shape> shapes = new List<Shape>();
        private readonly Worksheet from;
        private readonly int r1, c1;

        internal Snapshot(Range source)
        {
            from = source.sheet;
            r1 = source.r1; c1 = source.c1;
            rows = source.r2 - source.r1 + 1;
            cols = source.c2 - source.c1 + 1;
            foreach (var k in source.KeysInside())
            {
                cells.Add(new KeyValuePair<long, Cell>(Worksheet.Key(Worksheet.Row(k) - r1, Worksheet.Col(k) - c1), from.cells[k].Clone()));
            }
            if (rows == Worksheet.MaxRows)
            {
                foreach (var kv in from.columnFormats.Where(kv => kv.Key >= source.c1 && kv.Key <= source.c2)) columnFormats[kv.Key - c1] = kv.Value;
            }
            foreach (var s in from.shapes)
            {
                var at = s.TopLeftCell;
                if (source.Inside(at.r1, at.c1)) shapes.Add(s);
            }
        }

        internal void PasteTo(Range at)
        {
            var sheet = at.sheet;
            int r2 = Math.Min(Worksheet.MaxRows, at.r1 + rows - 1), c2 = Math.Min(Worksheet.MaxColumns, at.c1 + cols - 1);
            var area = new Range(sheet, at.r1, at.c1, r2, c2);
            foreach (var k in area.KeysInside().ToList()) sheet.cells.Remove(k);
            foreach (var kv in cells)
            {
                int r = at.r1 + Worksheet.Row(kv.Key), c = at.c1 + Worksheet.Col(kv.Key);
                if (area.Inside(r, c)) sheet.cells[Worksheet.Key(r, c)] = kv.Value.Clone();
            }
            foreach (var kv in columnFormats)
            {
                if (at.c1 + kv.Key <= c2) sheet.columnFormats[at.c1 + kv.Key] = kv.Value;
            }
            foreach (var s in shapes) sheet.shapes.Add(s.CloneTo(sheet, at.r1 - r1, at.c1 - c1));
            sheet.selection = area;
        }
    }
}
