/*
 * Draws one line-chart PNG for each graph item marked for display, using the rows of a per-person
 * DataTable, and writes an HTML table that lays the images out three per row with each item's
 * title and reference values. SetChart loads the graph settings if the list is empty, deletes this
 * record's earlier images, and builds the x-axis labels once from the rows. It then hands those
 * labels to xDraw for each item. xDraw turns each column of the item into a series of nullable
 * numbers through xNumber, scales the y axis from all the values and saves the bitmap. The img
 * tags use bare file names, the same names saved into folder.
 */
using mm50simple;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 経年グラフ：設定で選んだグラフ項目ごとに折れ線グラフの画像を作り、HTML に並べる
    /// （画像は {出力フォルダ}\{健診データ番号}_グラフNN.png）
    /// </summary>
    public class ucChart
    {
        /// <summary>
        /// Pixel size of each bitmap; the same numbers are written as the img width and height.
        /// </summary>
        private const int xWidth = 360;
        private const int xHeight = 240;
        /// <summary>
        /// Number of charts in each HTML table row.
        /// </summary>
        private const int xPerRow = 3;

        /// <summary>
        /// Series take colours by index, cycling, so a seventh series reuses the first colour.
        /// </summary>
        private static readonly Color[] xColors = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkViolet, Color.Goldenrod, Color.Teal };

        public void SetChart(mm団体 dn, sk正常値管理 正常値, sk個人経過表条件 skjk, mmp70HtmlFile outputf, string folder, DataTable di, int recordID)
        {
            if (skjk.個人経過表設定.経年グラフList.Count == 0)
            {
                skjk.個人経過表設定.doLoad(dn, 実行環境.フォルダ.設定フォルダ + @"\opt集計\Setting\個人経過表.ini");
            }
            // Old images are deleted before drawing, so that fewer items than last time leave no
            // leftover higher-numbered files behind.
            foreach (string old in Directory.GetFiles(folder, recordID + "_グラフ*.png"))
            {
                File.Delete(old);
            }

            // Only items with grfdspflg set are drawn. If there are none, nothing is written, but
            // the old images have already been removed.
            List<mm健診経年グラフ項目> items = skjk.個人経過表設定.経年グラフList.Values.Where(g => g.grfdspflg).ToList();
            if (items.Count == 0)
            {
                return;
            }

            List<string> xLabels = new List<string>();
            foreach (DataRow dr in di.Rows)
            {
                DateTime d;
                // One label per row, so row order is x-axis order. The label is the year and month
                // of 実施年月日 when it parses as a date; otherwise it is the 年度 text.
                xLabels.Add(DateTime.TryParse(mm40Database.sqlCString(dr["実施年月日"]), out d) ? d.ToString("yyyy/MM") : mm40Database.sqlCString(dr["年度"]));
            }

            outputf.WriteLine("<table class=\"chart\">");
            for (int i = 0; i < items.Count; i++)
            {
                mm健診経年グラフ項目 g = items[i];
                // For example, recordID 123 and the third item give "123_グラフ03.png".
                string file = string.Format("{0}_グラフ{1:00}.png", recordID, i + 1);
                xDraw(g, di, xLabels, Path.Combine(folder, file));

                // Reference-value texts of the item's columns, with empty texts dropped and
                // duplicates removed; they are joined with "・" in the caption.
                List<string> 基準 = g.Items.Select(c => 正常値.Get自然語条件式(c, dn.id)).Where(s => s.Length > 0).Distinct().ToList();
                // A tr opens at items 0, 3, 6 and so on and closes after every third item or after
                // the last one. Four items give rows [1,2,3] and [4].
                if (i % xPerRow == 0) outputf.WriteLine("<tr>");
                outputf.WriteLine("<td>" + mmp70HtmlFile.Encode(g.title)
                    + (基準.Count > 0 ? "（基準値 " + mmp70HtmlFile.Encode(string.Join("・", 基準.ToArray())) + "）" : "")
                    + "<br><img src=\"" + file + "\" width=\"" + xWidth + "\" height=\"" + xHeight + "\"></td>");
                if (i % xPerRow == xPerRow - 1 || i == items.Count - 1) outputf.WriteLine("</tr>");
            }
            outputf.WriteLine("</table>");
        }

        /// <summary>
        /// 1 つのグラフ：項目の列ごとに 1 本の折れ線（数値でない値は点を打たない）
        /// </summary>
        private void xDraw(mm健診経年グラフ項目 g, DataTable di, List<string> xLabels, string path)
        {
            List<double?[]> series = new List<double?[]>();
            foreach (string col in g.Items)
            {
                // One slot per DataTable row. A column missing from the table leaves every slot
                // null, so no line is drawn, but its legend entry is still drawn.
                double?[] v = new double?[di.Rows.Count];
                if (di.Columns.Contains(col))
                {
                    for (int r = 0; r < di.Rows.Count; r++) v[r] = xNumber(di.Rows[r][col]);
                }
                series.Add(v);
            }
            List<double> all = series.SelectMany(s => s).Where(x => x.HasValue).Select(x => x.Value).ToList();
            // The top is g.xMax when positive; otherwise it is 10% above the largest value, or 1
            // when there are no values. Values 50 to 80 give 88.
            double max = g.xMax > 0 ? g.xMax : (all.Count > 0 ? all.Max() * 1.1 : 1);
            // The bottom is the floor of the smaller of 90% of the lowest value and 90% of the
            // top. Values 50 to 80 give min(45, 79.2) = 45; no values give 0.
            double min = all.Count > 0 ? Math.Floor(Math.Min(all.Min() * 0.9, max * 0.9)) : 0;
            // Keeps the range positive. If every value is 0, both bounds come out 0 and the top
            // becomes 1.
            if (max <= min) max = min + 1;

            using (Bitmap bmp = new Bitmap(xWidth, xHeight))
            using (Graphics gr = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                gr.SmoothingMode = SmoothingMode.AntiAlias;
                gr.Clear(Color.White);
                // Margins: 44 px on the left for tick labels, 24 px at the top for the legend, 40
                // px at the bottom for x labels.
                Rectangle area = new Rectangle(44, 24, xWidth - 80, xHeight - 64);

                // 目盛り（5 等分）
                for (int t = 0; t <= 5; t++)
                {
                    // Six tick lines at min, min + 1/5 of the range, and so on up to max.
                    double y = min + (max - min) * t / 5;
                    int py = area.Bottom - (int)(area.Height * t / 5.0);
                    gr.DrawLine(Pens.Gainsboro, area.Left, py, area.Right, py);
                    gr.DrawString(y.ToString("0.#"), font, Brushes.Black, 2, py - 6);
                }
                gr.DrawRectangle(Pens.Gray, area);

                int n = xLabels.Count;
                // Points are spread evenly from the left edge to the right edge; a single row is
                // placed in the centre.
                Func<int, float> px = r => area.Left + (n <= 1 ? area.Width / 2f : area.Width * r / (float)(n - 1));
                for (int r = 0; r < n; r++)
                {
                    gr.DrawString(xLabels[r], font, Brushes.Black, px(r) - 22, area.Bottom + 4);
                }

                for (int s = 0; s < series.Count; s++)
                {
                    Color c = xColors[s % xColors.Length];
                    using (Pen pen = new Pen(c, 2f))
                    using (Brush brush = new SolidBrush(c))
                    {
                        PointF? last = null;
                        for (int r = 0; r < n; r++)
                        {
                            // A missing or non-numeric value breaks the line, so the next point
                            // starts a new segment.
                            if (!series[s][r].HasValue) { last = null; continue; }
                            // Values above the top are drawn at the top edge, which matters when
                            // xMax is fixed; values below the bottom are not limited.
                            double v = Math.Min(max, series[s][r].Value);
                            PointF p = new PointF(px(r), area.Bottom - (float)(area.Height * (v - min) / (max - min)));
                            if (last.HasValue) gr.DrawLine(pen, last.Value, p);
                            gr.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                            last = p;
                        }
                        // 凡例
                        gr.FillRectangle(brush, area.Left + s * 100, 6, 10, 10);
                        gr.DrawString(g.Items[s], font, Brushes.Black, area.Left + s * 100 + 12, 4);
                    }
                }
                using (FileStream fs = File.Create(path))
                {
                    bmp.Save(fs, ImageFormat.Png);
                }
            }
        }

        /// <summary>値の数値（「薬 」などの前置きを除く）。数値でなければ null</summary>
        private static double? xNumber(object o)
        {
            // Takes the first signed decimal number in the text, so "薬 120.5" gives 120.5 and text
            // with no digits gives null.
            Match m = Regex.Match(mm40Database.sqlCString(o), @"-?\d+(\.\d+)?");
            double d;
            // Invariant culture, so "." is always read as the decimal point.
            if (m.Success && double.TryParse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return null;
        }
    }
}
