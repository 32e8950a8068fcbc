// Stand-in for GrapeCity.ActiveReports.Viewer.Win.Viewer (ActiveReports' preview control).
// Shows the text of the document's pages, one page after another, as the run adds them.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Document;

namespace GrapeCity.ActiveReports.Viewer.Win
{
    public class Viewer : UserControl
    {
        private readonly System.Windows.Forms.TextBox text = new System.Windows.Forms.TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            Dock = DockStyle.Fill,
            BackColor = Color.White,
            Font = new Font(FontFamily.GenericMonospace, 10f),
        };
        private SectionDocument document;

        /// <summary>Raised when the document's run has ended and all its pages are shown.</summary>
        public event EventHandler LoadCompleted;

        public Viewer()
        {
            Controls.Add(text);
        }

        public SectionDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.Changed -= document_Changed;
                document = value;
                if (document != null) document.Changed += document_Changed;
                xShow();
            }
        }

        private void document_Changed(object sender, EventArgs e)
        {
            xShow();
            if (document.isComplete) LoadCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// This stub shows each page as plain text under a numbered separator line, whereas the
        /// ActiveReports viewer draws the page layout.
        /// </summary>
        private void xShow()
        {
            var s = new StringBuilder();
            if (document != null)
            {
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    s.AppendLine(string.Format("――― {0} / {1} ―――", i + 1, document.Pages.Count));
                    s.AppendLine(document.Pages[i].Text);
                }
            }
            text.Text = s.ToString();
        }

        /// <summary>The text shown.</summary>
        public override string Text
        {
            get { return text.Text; }
            // Assigning Text is ignored in this stub, whereas a WinForms control's Text setter
            // stores the text.
            set { }
        }
    }
}
