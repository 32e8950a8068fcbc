/*
 * Renders a DataGridView as an HTML report and writes it to a file. A first borderless table
 * states the area and the selection criterion. A second bordered table repeats the grid's column
 * widths, draws a two-row header and then emits one HTML row per grid row. Grid rows are read in
 * blocks of seven: positions 0 and 2 are title rows, and the other positions carry per-year
 * judgement values from the hidden SYS_判定結果 column, which colour the year cells. Columns whose
 * names contain SYS_ are never output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using mm50simple;
using mm50toolbox;
using static mm50simple.実行環境;

namespace mm70Plg糖尿病管理台帳
{
    public class mmHtmlFile
    {
        /// <summary>
        /// selmode indexes mySelmodeLst directly, so only 0 to 6 are accepted. nYears is the number
        /// of year columns, which begin at grid column index 13. The grid must contain a SYS_判定結果
        /// column.
        /// </summary>
        internal void doSave(string path, DataGridView gr, int nYears, string head,int selmode, String mm地区表示名, String mm地区抽出条件)
        {
            // Maps a column name to the character at which its header text is split between the
            // two header rows.
            Dictionary<string, string> chAlias = new Dictionary<string, string>()
            {
                {"追加年度","年"},
                {"年度末年齢","末" },
                {"診療開始日1","合"},
                {"転出・死亡等","死" }
            };

            // aタグを無視するカラム名
            List<string> mylstAnchor = new List<string>{
                "番号",
                "地区",
                "追加年度",
                "個人番号",
                "被保険者記号",
                "被保険者番号",
                "氏名",
                "性別",
                "年度末年齢",
                "転出・死亡等",
                "備考"
            };

            List<string> html = new List<string>();
            // Indexed by selmode: 1 to 3 are the five-year criteria, 4 to 6 the ten-year ones, and
            // 0 means no criterion.
            List<string> mySelmodeLst = new List<string>() {
                { "（指定なし）"},
                { "過去5年間の健診結果で、一度でもHbA1c_NGSPが6.5以上に該当した者"},
                { "過去5年間の健診結果で、一度でもHbA1c_NGSPが7.0以上に該当した者"},
                { "過去5年間の健診結果で、一度でもHbA1c_NGSPが8.0以上に該当した者"},
                { "過去10年間の健診結果で、一度でもHbA1c_NGSPが6.5以上に該当した者"},
                { "過去10年間の健診結果で、一度でもHbA1c_NGSPが7.0以上に該当した者"},
                { "過去10年間の健診結果で、一度でもHbA1c_NGSPが8.0以上に該当した者"}
            };
            string title = "";
            string selmodeTitle = "";
            string header = "<html>"
              + "\r\n<head>"
              + "\r\n<meta http-equiv='Content-Type' content='text/html; charset=utf-8'>"
              + "\r\n<META HTTP-EQUIV='MSThemeCompatible' CONTENT='Yes'>"
              + "\r\n<!-- <link rel='stylesheet' type='text/css' href='mm.css'> -->"
              + "\r\n<title>%title%</title>"
              + "\r\n</head>";

            title = string.Format("糖尿病管理台帳", nYears);
            header = header.Replace("%title%", title);
            html.Add(header);

            html.Add("<body>");

            html.Add("<h1>" + title + "</h1>");
            html.Add("<table>");
            setColwidth(gr, html);

            // Five-year and ten-year modes with the same threshold share a label; for example, 2
            // and 5 both give the 7.0 label. Any other value, including 0, falls to the default.
            switch (selmode) {
                case 1:
                case 4:
                    selmodeTitle = "(HbA1c_NSGP6.5以上)";
                    break;
                case 2:
                case 5:
                    selmodeTitle = "(HbA1c_NSGP7.0以上)";
                    break;
                case 3:
                case 6:
                    selmodeTitle = "(HbA1c_NSGP8.0以上)";
                    break;
                default:
                    selmodeTitle = "(指定なし)";
                    break;
            }

            // 参考情報
            string area = "";

            // When the display name is "なし" the line stays "地区:なし". Otherwise "（すべて）" appends すべて,
            // and any other condition is appended after が.
            area = "地区:" + mm地区表示名;
            if (!mm地区表示名.Equals("なし")) {
                area = (mm地区抽出条件.Equals("（すべて）")) ? area + "すべて" : area + "が" + mm地区抽出条件;
            }

            // With five years, colspan is 7, so each info row's third cell spans the year columns
            // plus two, after the fixed spans of 5 and 8.
            int colspan = nYears + 2;
            string tmpstr = "";

            html.Add("<tr>");
            html.Add("<td style = \"border-style: none;\" colspan = \"5\"></td >");
            html.Add("<td style = \"border-style: none;\" colspan = \"8\">【対象者抽出基準】</td >");
            tmpstr = @"<td style = ""border-style: none;"" colspan = """ + colspan + @"""></td >"; ;
            html.Add(tmpstr);
            html.Add("</tr>");

            html.Add("<tr>");
            html.Add("<td style = \"border-style: none;\" colspan = \"5\"></td >");
            html.Add("<td style = \"border-style: none;\" colspan = \"8\">" + area + "</td >");
            tmpstr = @"<td style = ""border-style: none;"" colspan = """ + colspan + @"""" + ">※糖尿病服薬は問診結果による</td >";
            html.Add(tmpstr);
            html.Add("</tr>");

            html.Add("<tr>");
            html.Add("<td style = \"border-style: none;\" colspan = \"5\">" + selmodeTitle + "</td >");
            html.Add("<td style = \"border-style: none;\" colspan = \"8\">" + mySelmodeLst[selmode] + "</td >");
            tmpstr = @"<td style = ""border-style: none;"" colspan = """ + colspan + @"""" + ">※「追加年度」は初めて対象者抽出基準に該当した年度を指す</td >";
            html.Add(tmpstr);
            html.Add("</tr>");

            html.Add("</table>");

            html.Add("<table border='1' >");
            setColwidth(gr, html);

            string th1 = "";
            string td = "";

            //タイトル行は2行のため、システム項目カラムは表示しない、また、タイトル行の判定はタグ作成ループ中にする
            for (int trCnt = 0; trCnt <= 1; trCnt++) {

                // Both header rows are built from the same columns. Row 0 carries the text with
                // its bottom border removed, and row 1 has empty cells with the top border
                // removed, so each header looks like one cell two rows high.
                html.Add("<tr align=\"center\">");
                foreach (DataGridViewColumn col in gr.Columns) {
                    if (col.Name.Contains("SYS_")) continue;
                    // The second column of each pair is skipped because the first one spans both
                    // with colspan 2.
                    if ("診療開始日2".Equals(col.Name) || "項目2".Equals(col.Name)) continue;
                    // ToArgb of an empty colour is 0, which gives "0" and no style. An opaque
                    // colour gives eight hex digits such as FFC0C0C0, and Substring(2) drops the
                    // alpha pair to leave C0C0C0.
                    string bc = col.HeaderCell.Style.BackColor.ToArgb().ToString("X");
                    th1 = @"<th";

                    if (bc != @"0") {
                        th1 += @" style='background:#" + bc.Substring(2) + "'";
                    }

                    // 切石は2行2列結合なので結合対応
                    if ("診療開始日1".Equals(col.Name) || "項目1".Equals(col.Name)) {
                        th1 += @" colspan=""2""";
                    }

                    string lineStr = "";
                    string str1 = "";
                    string str2 = "";
                    string strPoint = "";
                    int pos = 0;

                    // Headers in chAlias are split at the alias character. For 追加年度 with 年,
                    // IndexOf returns 2, so row 0 shows 追加 and row 1 shows 年度. If the character is
                    // absent, the whole text goes in row 0.
                    if (chAlias.ContainsKey(col.Name)) {
                        // 改行したい箇所で改行
                        chAlias.TryGetValue(col.Name, out strPoint);
                        lineStr = mm40Database.sqlCString(col.HeaderText);
                        pos = lineStr.IndexOf(strPoint);
                        if (pos >= 0) {
                            str1 = lineStr.Substring(0, pos);
                            str2 = lineStr.Substring(pos, lineStr.Length - pos);

                            th1 += ((trCnt == 0) ? " style =\"border-bottom-style:none;\">" + str1 : " style =\"border-top-style:none;\">" + str2);
                            th1 += @"</th>";
                        }
                        else {
                            th1 += ((trCnt == 0) ? " style =\"border-bottom-style:none;\">" + lineStr : " style =\"border-top-style:none;\">");
                            th1 += @"</th>";
                        }
                    }
                    else if (col.Index >= 13 && col.Index < (13 + nYears)) // 年度部の列幅は2字分左右余白を空ける
                      {
                        string blank = "&nbsp;&nbsp;";
                        th1 += ((trCnt == 0) ? " style =\"border-bottom-style:none;\">" + blank + mm40Database.sqlCString(col.HeaderText) + blank : " style =\"border-top-style:none;\">");
                        th1 += @"</th>";
                    }
                    else if ("地区".Equals(col.Name) || "備考".Equals(col.Name)) {
                        string blank = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        th1 += ((trCnt == 0) ? " style =\"border-bottom-style:none;\">" + blank + mm40Database.sqlCString(col.HeaderText) + blank : " style =\"border-top-style:none;\">");
                        th1 += @"</th>";
                    }
                    else {
                        th1 += ((trCnt == 0) ? " style =\"border-bottom-style:none;\">" + mm40Database.sqlCString(col.HeaderText) : " style =\"border-top-style:none;\">"); 
                        th1 += @"</th>";
                    }

                    html.Add(th1);
                }
                html.Add("</tr>");
            }



            // データ行の作成
            foreach (DataGridViewRow row in gr.Rows) {

                html.Add("<tr align =\"center\">");

                string checkStr = "";
                string pointStr = "";
                int parcentage = 0;

                //詳細行が丸ごと結合行になるので、事前に詳細判定値先頭行の判定情報から該当結果を拡張する為に検査情報を抽出しておく
                string[] exam = { "", "", "", "", "" };
                // On block positions other than 0 and 2, this row's SYS_判定結果 text is split on
                // commas into exam, one entry per year column. Title positions keep the five empty
                // strings and never read them.
                DataGridViewCell recCell = gr[gr.Columns["SYS_判定結果"].Index, row.Index];
                if (row.Index % 7 != 0 && row.Index % 7 != 2) {
                    pointStr = recCell.Value.ToString();
                    exam = pointStr.Split(',');
                }

                string cellStr = "";
                foreach (DataGridViewColumn col in gr.Columns) {
                    if (col.Name.Contains("SYS_")) continue;
                    DataGridViewCell cell = gr[col.Index, row.Index];

                    // Person-level columns show their value only on the block's first row, with
                    // the bottom border removed. The other six rows get empty cells without a top
                    // border, so the block reads as one tall cell.
                    if (mylstAnchor.Contains(col.Name)) {
                        if (row.Index % 7 == 0) {
                            if ("地区".Equals(col.Name) || "氏名".Equals(col.Name)) {
                                td = "<td align=\"left\" style=\"border-bottom-style:none;\">" + mm40Database.sqlCString(cell.Value) + @"</td>";
                            }
                            else {
                                // 糖対広域高齢者システム要望対応
                                if ("年度末年齢".Equals(col.Name)) {
                                    // Ages above 74 get the grey 808080 background on all seven
                                    // rows of the block, so the whole tall cell is shaded.
                                    if (mm40Database.sqlCInt(cell.Value) > 74) td = "<td bgcolor =\"808080\" style=\"border-bottom-style:none;\">" + mm40Database.sqlCString(cell.Value) + @"</td>";
                                    else td = "<td style=\"border-bottom-style:none;\">" + mm40Database.sqlCString(cell.Value) + @"</td>";
                                }
                                else {
                                    td = "<td style=\"border-bottom-style:none;\">" + mm40Database.sqlCString(cell.Value) + @"</td>";
                                }
                            }
                        }
                        else {
                            // 糖対広域高齢者システム要望対応
                            if ("年度末年齢".Equals(col.Name)) {
                                if (mm40Database.sqlCInt(cell.Value) > 74) td = "<td bgcolor =\"808080\" style=\"border-top-style:none;\" style=\"border-bottom-style:none;\"></td>";
                                else td = "<td style=\"border-top-style:none;\" style=\"border-bottom-style:none;\"></td>";
                            }
                            else {
                                td = "<td style=\"border-top-style:none;\" style=\"border-bottom-style:none;\"></td>";
                            }
                        }
                    }
                    else if ("項目1".Equals(col.Name)) {
                        // 項目1 shows its text only on block positions 0, 2 and 5; every other
                        // position gets an empty cell.
                        cellStr = mm40Database.sqlCString(cell.Value);
                        if (row.Index % 7 == 0 || row.Index % 7 == 5) {
                            td = "<td style=\"border-bottom-style:none;\">" + cellStr + @"</td>";
                        }
                        else if (row.Index % 7 == 2 || row.Index % 7 == 3) {
                            td = (row.Index % 7 == 2) ? "<td style=\"border-bottom-style:none;\">" + cellStr : "<td style=\"border-top-style:none;\" style=\"border-bottom-style:none;\">";
                            td += @"</td>";
                        }
                        else {
                            td = "<td style=\"border-top-style:none;\" style=\"border-bottom-style:none;\"></td>";
                        }
                    }
                    else {                                               
                        // Only this branch produces a bare <td>, the only form the colour
                        // replacement below can match. Year columns reach it because they are
                        // neither person-level columns nor 項目1.
                        td = @"<td>" + mm40Database.sqlCString(cell.Value) + @"</td>";
                    }

                    // 詳細判定値タイトル行以外の場合
                    if ((0 != row.Index % 7) && (2 != row.Index % 7)) {
                        // 年度列の場合
                        if (col.Index >= 13 && col.Index < (13 + nYears)) {
                            // The column's offset from 13 picks its entry in exam; for example,
                            // column 15 reads exam[2]. Values of 4 or more set a background colour
                            // taken from six characters, starting at position 2, of the Name of
                            // the colour from 色設定.mm40判定値色.
                            parcentage = mm40Database.sqlCInt(exam[(col.Index) - 13]);
                            if (parcentage >= 4) {
                                td = td.Replace(@"<td>", @"<td bgcolor =""" + 色設定.mm40判定値色(parcentage).Name.Substring(2, 6) + @""">");
                            }
                        }
                    }
                    html.Add(td);
                }
                html.Add("</tr>");
            }

            html.Add("</table>");
            html.Add("</body>");
            html.Add("</html>");

            // File.CreateText creates or overwrites the file and writes UTF-8, which matches the
            // charset declared in the header.
            StreamWriter sw = File.CreateText(path);
            foreach (string putStr in html) {
                sw.WriteLine(putStr);
            }
            sw.Close();
        }

        /// <summary>
        /// Emits one col element per non-SYS_ column, with the grid column's pixel width, plus
        /// align=right when the column's default alignment is MiddleRight. It is called for both
        /// tables so their columns line up.
        /// </summary>
        internal void setColwidth(DataGridView gr,List<string> html)
        {
            foreach (DataGridViewColumn col in gr.Columns) {
                if (col.Name.Contains("SYS_")) continue;
                int width = col.Width;
                string colStr = @"<col width=" + width;
                if(col.DefaultCellStyle.Alignment== DataGridViewContentAlignment.MiddleRight) {
                    colStr += " align=right";    
                }
                colStr += ">";
                html.Add(colStr);
            }
        }
    }
}
