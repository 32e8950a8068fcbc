// Stand-in for GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport (ActiveReports' PDF export).
// Writes a plain PDF: one A4 page per document page, each holding the text printed on that page at its place,
// in the Japanese standard font HeiseiKakuGo-W5 (not embedded; UniJIS-UCS2-H), with the viewer options asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
    public enum ImageQuality
    {
        Highest = 2,
    }

    public enum PdfVersion
    {
        Pdf13 = 13,
    }

    public class PdfExportOptions
    {
        public bool CenterWindow { get; set; }
        public bool DisplayTitle { get; set; }
        public bool FitWindow { get; set; }
        public bool HideMenubar { get; set; }
        public bool HideToolbar { get; set; }
        public bool HideWindowUI { get; set; }
    }

    public class PdfExport
    {
        /// <summary>
        /// The page is always A4 in this stub, whatever size the report's pages have; ActiveReports
        /// exports each page at its own size.
        /// </summary>
        private const float PageWidth = 595.3f;   // A4 in points
        private const float PageHeight = 841.9f;
        private const float FontSize = 9f;

        public PdfExportOptions Options { get; } = new PdfExportOptions();
        /// <summary>No images are drawn here: kept as given.</summary>
        public ImageQuality ImageQuality { get; set; }
        public int ImageResolution { get; set; }
        public PdfVersion Version { get; set; } = PdfVersion.Pdf13;
        /// <summary>Fonts are never embedded here.</summary>
        public string NeverEmbedFonts { get; set; }
        /// <summary>
        /// Ignored in this stub: no outline is written, while ActiveReports writes the document's
        /// bookmarks into the PDF when this is true.
        /// </summary>
        public bool ExportBookmarks { get; set; }
        /// <summary>
        /// Ignored in this stub, where no metafiles are drawn; ActiveReports converts metafiles to
        /// PNG images when this is true.
        /// </summary>
        public bool ConvertMetaToPng { get; set; }

        public void Export(SectionDocument document, string filePath)
        {
            var objects = new List<string>();
            var pageRefs = new List<string>();
            int pageCount = document.Pages.Count;
            // 1 catalog, 2 pages, 3 font, 4 CID font, 5 descriptor, then page and content pairs
            objects.Add(string.Format("<< /Type /Catalog /Pages 2 0 R /ViewerPreferences << /CenterWindow {0} /DisplayDocTitle {1} /FitWindow {2} /HideMenubar {3} /HideToolbar {4} /HideWindowUI {5} >> >>",
                b(Options.CenterWindow), b(Options.DisplayTitle), b(Options.FitWindow), b(Options.HideMenubar), b(Options.HideToolbar), b(Options.HideWindowUI)));
            for (int i = 0; i < pageCount; i++) pageRefs.Add(string.Format("{0} 0 R", 6 + i * 2));
            objects.Add(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", string.Join(" ", pageRefs), pageCount));
            objects.Add("<< /Type /Font /Subtype /Type0 /BaseFont /HeiseiKakuGo-W5-UniJIS-UCS2-H /Encoding /UniJIS-UCS2-H /DescendantFonts [4 0 R] >>");
            objects.Add("<< /Type /Font /Subtype /CIDFontType0 /BaseFont /HeiseiKakuGo-W5 /CIDSystemInfo << /Registry (Adobe) /Ordering (Japan1) /Supplement 2 >> /FontDescriptor 5 0 R /DW 1000 >>");
            objects.Add("<< /Type /FontDescriptor /FontName /HeiseiKakuGo-W5 /Flags 4 /FontBBox [-92 -250 1010 922] /ItalicAngle 0 /Ascent 752 /Descent -221 /CapHeight 737 /StemV 114 >>");
            for (int i = 0; i < pageCount; i++)
            {
                string content = xContent(document.Pages[i]);
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    PageWidth, PageHeight, 7 + i * 2));
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content));
            }

            var pdf = new StringBuilder();
            pdf.Append("%PDF-1." + ((int)Version % 10) + "\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (int o in offsets) pdf.AppendFormat("{0:0000000000} 00000 n \n", o);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
            // everything above is ASCII (texts go as hex strings), so character offsets are byte offsets
            File.WriteAllBytes(filePath, Encoding.ASCII.GetBytes(pdf.ToString()));
        }

        private static string b(bool v)
        {
            return v ? "true" : "false";
        }

        /// <summary>The page's content stream: each printed text at its place, one line of text after another.</summary>
        private static string xContent(Page page)
        {
            var s = new StringBuilder();
            foreach (Page.Item item in page.items)
            {
                string[] lines = item.Text.Replace("\r\n", "\n").Split('\n');
                for (int n = 0; n < lines.Length; n++)
                {
                    if (lines[n].Length == 0) continue;
                    float x = item.Left * 72f;
                    float y = PageHeight - item.Top * 72f - FontSize * (n + 1);
                    s.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0} Tf {1:0.##} {2:0.##} Td <{3}> Tj ET\n", FontSize, x, y, xHex(lines[n]));
                }
            }
            return s.ToString().TrimEnd('\n');
        }

        private static string xHex(string text)
        {
            var s = new StringBuilder();
            foreach (byte by in Encoding.BigEndianUnicode.GetBytes(text)) s.Append(by.ToString("X2"));
            return s.ToString();
        }
    }
}
