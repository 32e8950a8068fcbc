// Stand-in for Microsoft.Office.Interop.Excel: Application, Workbooks, Workbook, Sheets, Window, Names.
// Excel is a host program that can't be had here: this one keeps workbooks, sheets and cell values in
// memory. Showing it (Visible = true) writes every open workbook, Save/SaveAs write one, each sheet as
// <workbook>_<sheet>.tsv (see ExcelFiles.cs), and the paths are printed on the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        internal readonly List<Workbook> books = new List<Workbook>();
        internal Snapshot clipboard;                    // what Range.Copy() put aside in this instance
        private bool visible;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public object ActiveSheet => ActiveWorkbook?.activeSheet;
        public object Selection => ActiveWorkbook?.activeSheet?.CurrentSelection;
        public Window ActiveWindow => ActiveWorkbook?.activeSheet == null ? null : new Window(ActiveWorkbook.activeSheet);
        public bool DisplayAlerts { get; set; } = true;
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.COMAddIns();

        /// <summary>Showing Excel writes what every open workbook holds into the output folder.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value)
                {
                    foreach (var book in books.ToList())
                    {
                        ExcelFiles.Write(book, Path.Combine(ExcelFiles.OutputFolder, Path.GetFileNameWithoutExtension(book.Name)));
                    }
                }
            }
        }

        public void Quit()
        {
            foreach (var book in books.ToList())
            {
                book.Close(false);
            }
            visible = false;
        }
    }

    public class Workbooks : IEnumerable
    {
        private static int bookNumber;                   // Book1, Book2, … (one count per process, so outputs don't clash)
        private readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public int Count => app.books.Count;

        public Workbook this[object Index] => Xl.Pick(app.books, Index, b => b.Name, "Workbooks");

        /// <summary>A new workbook with one sheet; a template path given loads that file's sheets.</summary>
        public Workbook Add(object Template = null)
        {
            var path = Template as string;
            Workbook book;
            if (!string.IsNullOrEmpty(path))
            {
                book = Open(path);
                book.path = null;
                book.Name = Path.GetFileNameWithoutExtension(path) + (++bookNumber);
            }
            else
            {
                book = new Workbook(app, "Book" + (++bookNumber));
                book.AddSheet(null, 0);
            }
            return book;
        }

        /// <summary>
        /// Opens an .xlsx/.xlsm workbook (its sheets and cell values), tab- or comma-separated text and simple
        /// .html tables. An old binary Excel file (.xls) can't be read here: it opens as an empty workbook
        /// named after the file.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            string full = Path.GetFullPath(Filename);
            if (!File.Exists(full))
            {
                throw Xl.Error($"'{Filename}' が見つかりません。");
            }
            var book = new Workbook(app, Path.GetFileName(full))
            {
                path = full,
                readOnly = Xl.Given(ReadOnly) && Convert.ToBoolean(ReadOnly),
            };
            if (ExcelFiles.LoadWorkbook(book, full))
            {
                book.sheets[0].Activate();
                return book;
            }
            string sheetName = Path.GetFileNameWithoutExtension(full);      // Excel names the sheet after the file, 31 characters at most
            ExcelFiles.Load(book.AddSheet(sheetName.Substring(0, Math.Min(31, sheetName.Length)), 0), full);
            book.activeSheet.Activate();
            return book;
        }

        public void Close()
        {
            foreach (var book in app.books.ToList())
            {
                book.Close(false);
            }
        }

        public IEnumerator GetEnumerator() => app.books.ToList().GetEnumerator();
    }

    public interface _Workbook
    {
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
        Sheets Worksheets { get; }
    }

    public class Workbook : _Workbook
    {
        internal readonly Application app;
        internal readonly List<Worksheet> sheets = new List<Worksheet>();
        internal Worksheet activeSheet;
        internal string path;                            // where it was opened from or saved to
        internal bool readOnly;
        private int sheetNumber;                         // Sheet1, Sheet2, … per workbook, as Excel counts

        internal Workbook(Application app, string name)
        {
            this.app = app;
            Name = name;
            Worksheets = new Sheets(this);
            app.books.Add(this);
            app.ActiveWorkbook = this;
        }

        public string Name { get; internal set; }
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public Names Names { get; } = new Names();
        public object ActiveSheet => activeSheet;

        public void Activate()
        {
            app.ActiveWorkbook = this;
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (Xl.Given(SaveChanges) && Convert.ToBoolean(SaveChanges))
            {
                if (Xl.Given(Filename)) SaveAs(Filename); else Save();
            }
            app.books.Remove(this);
            if (app.ActiveWorkbook == this)
            {
                app.ActiveWorkbook = app.books.LastOrDefault();
            }
        }

        /// <summary>Writes the sheets next to the workbook's file, or into the output folder when it has none.</summary>
        public void Save()
        {
            if (readOnly)
            {
                throw Xl.Error($"'{Name}' は読み取り専用で開かれています。");
            }
            string prefix = path == null
                ? Path.Combine(ExcelFiles.OutputFolder, Path.GetFileNameWithoutExtension(Name))
                : Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
            ExcelFiles.Write(this, prefix);
        }

        public void SaveAs(object Filename)
        {
            path = Path.GetFullPath((string)Filename);
            Name = Path.GetFileName(path);
            readOnly = false;
            Save();
        }

        internal Worksheet AddSheet(string name, int index)
        {
            if (name == null)
            {
                do { name = "Sheet" + (++sheetNumber); } while (Find(name) != null);
            }
            var sheet = new Worksheet(this, name);
            sheets.Insert(index, sheet);
            activeSheet = sheet;
            return sheet;
        }

        internal Worksheet Find(string name) => sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count => book.sheets.Count;

        /// <summary>A sheet by its 1-based number or its name.</summary>
        public dynamic this[object Index] => Xl.Pick(book.sheets, Index, s => s.Name, "Sheets");

        /// <summary>Adds Count new sheets before Before, after After, or else before the active sheet; returns the last one added.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int index = Xl.Given(Before) ? book.sheets.IndexOf((Worksheet)Before)
                      : Xl.Given(After) ? book.sheets.IndexOf((Worksheet)After) + 1
                      : Math.Max(0, book.sheets.IndexOf(book.activeSheet));
            int n = Xl.Given(Count) ? Convert.ToInt32(Count) : 1;
            Worksheet sheet = null;
            for (int i = 0; i < n; i++)
            {
                sheet = book.AddSheet(null, index + i);
            }
            return sheet;
        }

        public IEnumerator GetEnumerator() => book.sheets.ToList().GetEnumerator();
    }

    /// <summary>The workbook's defined names. This stand-in reads none from files and none are added, so it stays empty.</summary>
    public class Names : IEnumerable
    {
        private readonly List<Name> names = new List<Name>();

        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }

    public interface Name
    {
        string Name { get; }
    }

    public class Window
    {
        private readonly Worksheet sheet;

        internal Window(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public bool DisplayGridlines
        {
            get { return sheet.displayGridlines; }
            set { sheet.displayGridlines = value; }
        }
    }

    internal static class Xl
    {
        /// <summary>An optional COM argument counts as given unless it is null or Type.Missing.</summary>
        internal static bool Given(object o) => o != null && !(o is System.Reflection.Missing);

        internal static COMException Error(string message) => new COMException(message, unchecked((int)0x800A03EC));

        internal static T Pick<T>(List<T> items, object index, Func<T, string> name, string what)
        {
            T found = default(T);
            if (index is string s)
            {
                found = items.FirstOrDefault(x => string.Equals(name(x), s, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                int i = Convert.ToInt32(index);
                if (i >= 1 && i <= items.Count) found = items[i - 1];
            }
            if (found == null)
            {
                throw new COMException($"{what}: インデックスが有効範囲にありません。({index})", unchecked((int)0x8002000B));
            }
            return found;
        }
    }
}
