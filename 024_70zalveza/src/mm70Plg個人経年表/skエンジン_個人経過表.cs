/*
 * Turns one person's checkup rows into one table and writes it as an HTML page with charts. Do集計
 * makes each row of di a column, in the order the query returned them. Each vertical condition in
 * sk becomes a row, with its reference-range text in column 0 and formatted values in the year
 * columns. DoOutputHTml writes the first table of that list to a single file as header, table,
 * charts and footer, in that order. The reference-value manager 正常値一覧 serves both steps.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;
using Norrevo.Multimarker.mm50Colums;
using mm50simple;

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    public class skエンジン_個人経過表
    {
        public List<sk集計結果表> Do集計(sk個人経過表条件 sk, mm団体 dn, DataTable di)
        {
            List<sk集計結果表> retli = new List<sk集計結果表>();

            if (sk == null)
            {
                MessageBox.Show("個人経年表の条件が見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            sk集計結果表 cotbl = new sk集計結果表();
            cotbl.styleSheetClass = "list";
            // Column 0 gets class cond2, and columns 1..n get data, one per row of di. For
            // example, 3 checkups gives classes for columns 0 to 3.
            cotbl.cssColClass.Add(0, "cond2");
            for (int ci = 1; ci <= di.Rows.Count; ci++)
            {
                cotbl.cssColClass.Add(ci, "data");
            }

            // imax is the last row. With the ascending order used by Output個人経過表, that is the
            // latest checkup, so name and address come from the most recent record. With no rows,
            // title and subtitle stay unset.
            int imax = di.Rows.Count - 1;

            if (imax >= 0)
            {
                string strName = mm40Database.sqlCString(di.Rows[imax]["個人_名前漢字"]);
                string strKana = mm40Database.sqlCString(di.Rows[imax]["個人_名前カナ"]);

                cotbl.title = strName + "（" + strKana + "）さんの個人経年表";

                string strjusyo = mm40Database.sqlCString(di.Rows[imax]["個人_住所"]);
                if (!string.IsNullOrEmpty(strjusyo))
                {
                    strjusyo = "住所：" + strjusyo;
                }
                else
                {
                    // With no address, the three classification fields are joined by spaces. When
                    // all are empty the result is exactly two spaces, which is cleared rather than
                    // shown as a bare '分類：'.
                    string strWk1 = mm40Database.sqlCString(di.Rows[imax]["個人_分類１"]);
                    string strWk2 = mm40Database.sqlCString(di.Rows[imax]["個人_分類２"]);
                    string strWk3 = mm40Database.sqlCString(di.Rows[imax]["個人_分類３"]);
                    strjusyo = strWk1 + " " + strWk2 + " " + strWk3;
                    if (strjusyo.Equals("  "))
                    {
                        strjusyo = "";
                    }
                    else
                    {
                        strjusyo = "分類：" + strjusyo;
                    }
                }
                cotbl.subTitle = strjusyo;
            }

            cotbl.SetData(0, 0, "基準値");

            for (int ci = 0; ci < di.Rows.Count; ci++)
            {
                // Header row: each 実施年月日 is parsed and shown as year and month, so 2021/04/15
                // becomes 2021年04月. Text that DateTime.Parse rejects throws here.
                string name = mm40Database.sqlCString(di.Rows[ci]["実施年月日"]);
                DateTime dt = DateTime.Parse(name);
                cotbl.SetData(0, ci + 1, dt.ToString("yyyy年MM月"));
            }

            // Table rows start at 1 because row 0 is the header, so the condition index is ri - 1.
            // An empty title is replaced by a single space.
            for (int ri = 1; ri <= sk.str縦軸条件List.Count; ri++)
            {
                string strL = "";
                sk条件 row = sk.str縦軸条件List[ri - 1];

                if (string.IsNullOrEmpty(row.title))
                {
                    strL = " ";
                }
                else
                {
                    strL = row.title;
                }

                cotbl.SetRowSection(ri, strL);

                // Column 0 of each row gets the natural-language reference expression for this
                // column in this group.
                cotbl.SetData(ri, 0, 正常値一覧.Get自然語条件式(row.colName, dn.id));

                for (int ci = 0; ci < di.Rows.Count; ci++)
                {
                    string yy = mm40Database.sqlCString(di.Rows[ci]["年度"]);

                    // A checkup with an empty 年度 leaves its cell unset for every condition.
                    if (string.IsNullOrEmpty(yy))
                    {
                        yy = "";
                    }

                    if (!yy.Equals(""))
                    {
                        string _yy = yy;
                        string id = row.colName;
                        mm50列情報 cm = mmColumnsUtils.mmGet列情報(dn, id);

                        int intN = 0;

                        try
                        {
                            // The judgement value is read from the column named in the column
                            // info. If the lookup or conversion throws, intN stays 0. A value of 4
                            // or more adds a cell profile such as mark4 or mark5.
                            intN = mm40Database.sqlCInt(di.Rows[ci][cm.列名_判定値]);
                        }
                        catch { }

                        if (intN >= 4)
                        {
                            cotbl.SetCellProfile(ri, ci + 1, "mark" + intN.ToString());
                        }
                        string strR="";

                        int intKeta = 0;

                        // Columns listed in x編集少数桁 are formatted with that many decimals, followed
                        // by CRLF. For example, 65.43 with 1 digit gives "65.4". Other values pass
                        // through as text, except DateTime columns whose text parses as a date,
                        // which are shown as yyyy/MM/dd.
                        if (x編集少数桁.ContainsKey(row.colName))
                        {
                            x編集少数桁.TryGetValue(row.colName, out intKeta);
                            strR = string.Format("{0:f" + intKeta.ToString() + "}\r\n", di.Rows[ci][row.colName]);
                        }
                        else
                        {
                            string strB = mm40Database.sqlCString(di.Rows[ci][row.colName]);
                            if (mm70Plg個人経年表共通C.IsDate(strB) && di.Columns[row.colName].DataType == Type.GetType("System.DateTime"))
                            {
                                strR = string.Format("{0:yyyy/MM/dd}", di.Rows[ci][row.colName]);
                            }
                            else
                            {
                                strR = strB;
                            }
                        }

                        cotbl.SetData(ri, ci + 1, strR);
                    }
                }
            }
            retli.Add(cotbl);

            return retli;
        }

        /// <summary>
        /// 少数桁数
        /// </summary>
        Dictionary<string, int> x編集少数桁 = new Dictionary<string, int>()
        {
            { "身長" ,1},
            { "体重" ,1},
            { "ＢＭＩ",1 },
            { "腹囲",1 },
            { "ヘマトクリット",1 },
            { "血色素量",1 },
            { "血清尿酸",1 },
            { "ＨｂＡ１ｃ_ＮＧＳＰ",1 },
            { "血清クレアチニン",2 },
            { "ｅＧＦＲ",1 },
            { "内臓脂肪面積",1 },
            { "尿中アルブミンＣｒ補正値",1 },
            { "尿中アルブミン定量",1 },
            { "尿中アルブミン一日量",1 },
            { "血清アルブミン",1 },
            { "総ビリルビン",1 },
            { "２０歳時体重",1 },
            { "軽体重・ｋｇ",1 },
            { "重体重・ｋｇ",1 },
            { "ＨｂＡ１ｃ_ＪＤＳ",1 },
            { "ＨｂＡ１ｃ",1 }
        };

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();

        sk正常値管理 正常値一覧 = new sk正常値管理();

        public void DoOutputHTml(mm団体 dn,sk個人経過表条件 skjk,string fo, string htmlpath,
            int recoreID, List<sk集計結果表> coTbls,DataTable di,bool doChart)
        {
            // Only the first table is written, and its title and subtitle become the page title
            // and subtitle.
            sk集計結果表 coTbl = coTbls[0];
            mmp70HtmlFile outputf = new mmp70HtmlFile();
            outputf.path = htmlpath;
            outputf.title = coTbl.title;
            outputf.SubTitle = coTbl.subTitle;
            outputf.isOutput色凡例 = true;
            outputf.HtmlStreamOpen();
            outputf.OutputPageHeader();
            coTbl.OutputHTML(outputf);

            ucChart cht = new ucChart();
            // ucChart receives the open file, the output folder and the record ID, so its charts
            // land between the table and the footer.
            cht.SetChart(dn, 正常値一覧, skjk, outputf, fo, di, recoreID);

            outputf.OutputPageFooter();
            outputf.HtmlStreamClose();
        }
    }
}
