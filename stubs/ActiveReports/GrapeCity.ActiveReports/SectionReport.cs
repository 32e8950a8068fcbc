// Stand-in for GrapeCity.ActiveReports.SectionReport (ActiveReports, a report renderer that can't be had here).
// A plain engine: Run() raises the report's events (ReportStart, FetchData once per record, each section's
// Format) so that the report's own code computes every field, and lays the sections out on A4 portrait pages
// whose content is the text of the visible controls.
using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
    public class SectionReport : Component
    {
        // A4 portrait, 0.5 inch margins (inches)
        private const float PageHeight = 11.69f;
        private const float Margin = 0.5f;

        private readonly SectionDocument document = new SectionDocument();
        private readonly SectionCollection sections = new SectionCollection();
        private Page page;
        private float y;

        public class FetchEventArgs : EventArgs
        {
            /// <summary>True when there is no further record (the default: a handler sets false for each record it gives).</summary>
            public bool EOF { get; set; } = true;
        }

        public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);

        public event EventHandler ReportStart;
        public event FetchEventHandler FetchData;

        public SectionDocument Document { get { return document; } }

        public SectionCollection Sections { get { return sections; } }

        public void Run()
        {
            Run(false);
        }

        /// <summary>Runs the report into Document (here always to its end, whether or not a viewer follows it).</summary>
        public void Run(bool syncDocument)
        {
            document.doClear();
            page = null;
            ReportStart?.Invoke(this, EventArgs.Empty);
            Section detail = sections.Find<Detail>();
            bool first = true;
            while (true)
            {
                if (FetchData != null)
                {
                    var e = new FetchEventArgs();
                    FetchData(this, e);
                    if (e.EOF) break;
                }
                else if (!first)
                {
                    break;
                }
                first = false;
                if (detail != null) print(detail);
            }
            if (page == null) newPage();
            endPage();
            document.doComplete();
        }

        private void newPage()
        {
            page = new Page();
            document.doAddPage(page);
            y = Margin;
            Section header = sections.Find<PageHeader>();
            if (header != null) print(header);
        }

        private void endPage()
        {
            Section footer = sections.Find<PageFooter>();
            if (footer == null) return;
            y = PageHeight - Margin - footer.Height;
            place(footer);
        }

        private void print(Section section)
        {
            if (page == null && !(section is PageHeader)) newPage();
            section.doFormat();
            if (!section.Visible) return;
            Section footer = sections.Find<PageFooter>();
            float bottom = PageHeight - Margin - (footer == null ? 0 : footer.Height);
            if (!(section is PageHeader) && y + section.Height > bottom && page.hasBody)
            {
                endPage();
                newPage();
            }
            place(section);
            if (!(section is PageHeader)) page.hasBody = true;
        }

        private void place(Section section)
        {
            foreach (ARControl c in section.Controls)
            {
                string text = c.printText;
                if (c.Visible && !string.IsNullOrEmpty(text))
                {
                    page.doAdd(Margin + c.Left, y + c.Top, text);
                }
            }
            y += section.Height;
        }
    }
}
