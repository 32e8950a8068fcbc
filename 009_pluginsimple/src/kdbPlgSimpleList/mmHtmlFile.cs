/*
 * Exports a DataGridView to an HTML table file: a fixed head with colour classes and the title,
 * one col element per shown column carrying width and alignment, a header row, then one row per
 * grid row. Columns whose name contains SYS_ are skipped unless it also contains SYS_Color_, and
 * the three loops must apply this same rule so the col, th and td counts line up. All lines are
 * collected in a list and written at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using mm50simple;

namespace kdbPlgSimpleList
{
    internal static class mmHtmlFile
    {
        /// <summary>
        /// DataGridViewの内容をHTMLファイルに保存する
        /// </summary>
        /// <param name="path">
        /// ファイルパス
        /// </param>
        /// <param name="dgv">
        /// 保存対象DataGridView
        /// </param>
        internal static void doSave(
                string path,
                DataGridView dgv,
                string title)
        {
            List<string> ary = new List<String>();

            // The %title% marker is replaced just below, and the title is also written as the h1
            // heading.
            string str = @"<html>
<head>
<meta http-equiv='Content-Type' content='text/html; charset=utf-8'>
<META HTTP-EQUIV='MSThemeCompatible' CONTENT='Yes'>
<!-- <link rel='stylesheet' type='text/css' href='mm.css'> -->
<style>
td.mark4	{ background-color:#ccff66; }
td.mark5	{ background-color:#ffff00; }
td.mark6	{ background-color:#ffcc00; }
td.mark7	{ background-color:#ff9900; }
td.mark8	{ background-color:#ff6600; }
td.mark9	{ background-color:#ff0000; }
h1	{ font-size:110%; }
</style>
<title>%title%</title>
</head>";
            str = str.Replace("%title%",title);
            ary.Add(str);

            ary.Add("<body>");
            ary.Add("<h1>" + title + "</h1>");
            ary.Add("<table border='1' >");

            // 列幅の作成
            string colText = String.Empty;
            // Width is the grid column's pixel Width, so the file follows the on-screen layout.
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (col.Name.Contains("SYS_") && !col.Name.Contains("SYS_Color_"))
                {
                    // 非表示
                    continue;
                }

                colText = String.Format("<col width=\"{0}\"", col.Width);

                // MiddleLeft columns also get an mso-number-format text style. Columns with any
                // other unlisted alignment get align and valign only when the grid's own default
                // alignment is MiddleCenter, and none otherwise.
                if (col.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
                {
                    colText += " ";
                    colText += String.Format("align=\"{0}\"", "left");
                    colText += " ";
                    colText += String.Format("valign=\"{0}\"", "middle");
                    colText += " ";
                    colText += String.Format("style=\"{0}\"", @"mso-number-format:\@'");
                }
                else if (col.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
                {
                    colText += " ";
                    colText += String.Format("align=\"{0}\"", "center");
                    colText += " ";
                    colText += String.Format("valign=\"{0}\"", "middle");
                }
                else if (col.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                {
                    colText += " ";
                    colText += String.Format("align=\"{0}\"", "right");
                    colText += " ";
                    colText += String.Format("valign=\"{0}\"", "middle");
                }
                else
                {
                    if(dgv.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
                    {
                        colText += " ";
                        colText += String.Format("align=\"{0}\"", "center");
                        colText += " ";
                        colText += String.Format("valign=\"{0}\"", "middle");
                    }
                }

                colText += ">";

                ary.Add(colText);
            }

            // タイトル行
            ary.Add("<tr>");
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if(col.Name.Contains("SYS_") && !col.Name.Contains("SYS_Color_"))
                {
                    continue;
                }
                ary.Add(String.Format("<th>{0}</th>", col.HeaderText)); 
            }
            ary.Add("</tr>");


            foreach (DataGridViewRow row in dgv.Rows)
            {
                // HTML行の開始
                ary.Add("<tr>");
                // 行の作成
                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    // Same rule as the two loops above, written as nested checks: a SYS_ column is
                    // written only if its name also contains SYS_Color_.
                    if(col.Name.Contains("SYS_") == true)
                    {
                        // 強制表示以外非表示
                        if (col.Name.Contains("SYS_Color_") == true)
                        {
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Each cell is read by column and row index and turned into text by
                    // mm40Database.sqlCString before it goes into the td.
                    ary.Add(String.Format("<td>{0}</td>", mm40Database.sqlCString(dgv[col.Index, row.Index].Value)));
                }
                
                // HTML行の終了
                ary.Add("</tr>");
            }
            ary.Add("</table>");
            ary.Add("</body>");
            ary.Add("</html>");

            // File.CreateText overwrites any existing file and writes UTF-8, matching the charset
            // in the meta tag.
            StreamWriter sw = File.CreateText(path);
            foreach (string line in ary)
            {
                sw.WriteLine(line);
            }
            sw.Close();
        }
    }
}
