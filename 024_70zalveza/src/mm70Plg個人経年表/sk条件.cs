/*
 * Holds one filter condition made of up to two column comparisons, stores it as one
 * comma-separated value under a section and key of a settings file, and renders it as a Japanese
 * phrase. doInit must run first, because it creates the two WItemdef entries that every other
 * member indexes. doLoad parses this condition's line; when a tag string carries the _A or _B
 * suffix, it then builds chained sk条件 instances and loads them recursively from the 追加条件 and 追加条件2
 * sections. doSave writes the chained conditions before its own line. Get自然語条件式 joins this
 * condition's phrase with the chained ones using "or" or "and" wording.
 */
using Norrevo.Multimarker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace mm70Plg個人経年表
{
    public class sk条件
    {

        public string title = "";
        public int Color = 0;
        public string TagString = "";
        public string TagString2 = "";
        public int cnType = 0;  // 5:区切り
        /// <summary>
        /// Setting writes the same column id into both comparisons, so a two-part range tests one
        /// column; getting returns only the first comparison's id.
        /// </summary>
        public string colName
        {
            set
            {
                xCondList[0].id = value;
                xCondList[1].id = value;
            }
            get
            {
                return xCondList[0].id;
            }
        }

        /// <summary>
        /// Holds two entries after doInit: index 0 is the first comparison and index 1 the second,
        /// each with a column id, an operator in logical and a comparison value.
        /// </summary>
        private List<WItemdef> xCondList = new List<WItemdef>();

        /// <summary>
        /// Chained conditions stay null unless doLoad finds the matching tag suffix or a caller
        /// assigns them.
        /// </summary>
        public sk条件 tag追加条件;
        public sk条件 tag追加条件2;

        /// <summary>
        /// This is the fifth stored field; xLoad reads the second comparison only when it is empty.
        /// </summary>
        private string xOperator;
        private mm50simple.mm団体 mmActive団体;
        

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();
        public void doInit(mm50simple.mm団体 dn)
        {
            // The stored 団体 is passed on to chained conditions and used to look up column
            // information when the phrase is built.
            mmActive団体 = dn;

            for (int i = 0; i <= 1; i++)
            {
                WItemdef aItemdef = new WItemdef();
                aItemdef.id = "";
                aItemdef.value = "";
                aItemdef.logical = "";
                xCondList.Add(aItemdef);
            }
        }

        public void doLoad(string iniFilePath, string sec, string id)
        {
            xLoad(iniFilePath, sec, id);

            // A tag containing _A is the key of a chained condition in section 追加条件. The chained
            // instance loads recursively, so its own tags can chain further.
            if (TagString.IndexOf("_A") >= 0)
            {
                var tag追加条件 = new sk条件();
                tag追加条件.doInit(mmActive団体);
                tag追加条件.doLoad(iniFilePath, "追加条件", TagString);
                this.tag追加条件 =  tag追加条件;
            }
            if (TagString2.IndexOf("_B") >= 0)
            {
                var tag追加条件 = new sk条件();
                tag追加条件.doInit(mmActive団体);
                tag追加条件.doLoad(iniFilePath, "追加条件2", TagString2);
                this.tag追加条件2 = tag追加条件;
            }

        }

        public void doSave(string iniFilePath, string sec, string id)
        {
            // Chained conditions are saved first, and the tag is set to their key before xSave, so
            // this line stores the key the child was written under; for example, id "C3" gives
            // child key "C3_A".
            if (tag追加条件 !=null)
            {
                tag追加条件.doSave(iniFilePath, "追加条件", id + "_A");
                TagString = id + "_A";

            }
            if (tag追加条件2 != null)
            {
                tag追加条件2.doSave(iniFilePath, "追加条件2", id + "_B");
                TagString2 = id + "_B";
            }
            xSave(iniFilePath, sec, id);
        }

        private void xLoad(string iniFilePath, string sec,string id)
        {
            var strR = "";
            strR = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, sec, id);

            if (!string.IsNullOrEmpty(strR))
            {
                // Fields are positional: 0 is the title, 1 to 3 the first comparison, 4 the
                // operator, 5 to 7 the second comparison, 8 the color and 9 to 10 the tags. At
                // least 5 fields are needed, or 8 when field 4 is empty.
                var strRs = strR.Split(',');
                this.title = strRs[0];

                // In the separator case, only the title and cnType are set; the comparisons, color
                // and tags keep their earlier values.
                if (strRs[1].Equals("区切り")) //区切りのタイトルを保存読みこみしてたら区切りじゃなくなるので
                {
                    cnType = (int)enumProc種別.en区切り; // 区切りだったら何もしない。

                }
                else
                {
                    xCondList[0].id = strRs[1];
                    xCondList[0].logical = strRs[2];
                    xCondList[0].value = strRs[3];
                    xOperator = strRs[4];
                    if (string.IsNullOrEmpty(xOperator))
                    {
                        xCondList[1].id = strRs[5];
                        xCondList[1].logical = strRs[6];
                        xCondList[1].value = strRs[7];
                    }
                    // Color falls back to 0 when field 8 is missing, empty or not an integer;
                    // "255" gives 255 and "abc" gives 0.
                    if (strRs.Length >= 9)
                    {

                        if (string.IsNullOrEmpty(strRs[8]))
                        {
                            this.Color = 0;
                        }
                        else
                        {
                            int result;
                            // TryParse メソッドを呼び出す
                            if (int.TryParse(strRs[8], out result))
                            {
                                // TryParse が int 型への変換に成功した場合の処理
                               this.Color  =  int.Parse(strRs[8]) ;
                            }
                            else
                            {
                                // TryParse が int 型への変換に失敗した場合の処理
                                this.Color = 0;
                            }
                        }
                    }
                    else
                    {
                        this.Color = 0;
                    }
                    // The tag fields are optional; when they are absent, the previous values
                    // remain.
                    if (strRs.Length >= 10)
                    {
                        this.TagString = strRs[9];
                    }
                    if (strRs.Length >= 11)
                    {
                        this.TagString2 = strRs[10];
                    }
                }
            }
        }

        private void xSave(string iniFilePath, string sec, string id)
        {
            // Writes the eleven fields in the order xLoad reads them; string.Join writes a null
            // entry, such as an operator that was never loaded, as empty.
            var strRs = new string[11];

            strRs[0] = title;
            strRs[1] = xCondList[0].id;
            strRs[2] = xCondList[0].logical;
            strRs[3] = xCondList[0].value;

            strRs[4] = xOperator;
            strRs[5] = xCondList[1].id;
            strRs[6] = xCondList[1].logical;
            strRs[7] = xCondList[1].value;

            strRs[8] = Color.ToString();
            strRs[9] = TagString.ToString();
            strRs[10] = TagString2;

            mm70Plg個人経年表共通C.FileWriteIni(iniFilePath, sec, id, string.Join(",", strRs));
        }
        public string Get自然語条件式()
        {
            var str式 = "";
            // The own phrase is built with the column name in front.
            str式 = xGet自然語条件式(true);

            // The chained condition's TagString picks the joining word: "or" gives または and
            // anything else gives かつ. The second chain checks that instance's TagString2 instead.
            if (tag追加条件 != null)
            {
                sk条件 tag追加 = tag追加条件;
                if (tag追加.TagString.Equals("or"))
                {
                    str式 += " または " + tag追加.Get自然語条件式()??"";
                }
                else
                {
                    str式 += " かつ " + tag追加.Get自然語条件式()??"";
                }
            }
            if (tag追加条件2 != null)
            {
                sk条件 tag追加 = tag追加条件2;
                if (tag追加.TagString2.Equals("or"))
                {
                    str式 += " または " + tag追加.Get自然語条件式()??"";
                }
                else
                {
                    str式 += " かつ " + tag追加.Get自然語条件式()??"";
                }
            }

            return str式;
        }

        public string xGet自然語条件式(bool withTitle)
        {
            var str式 = "";
            switch (cnType)
            {
                // A separator is shown as "（区分）" and gets no column lookup.
                case (int)enumProc種別.en区切り:        // 区切りは対象外に
                    str式 = "（区分）";
                    break;
                default:
                    var 列情報 = Norrevo.Multimarker.mm50Colums.mmColumnsUtils.mmGet列情報(mmActive団体, xCondList[0].id);

                    // A column id that the 団体 cannot resolve is shown as "???".
                    if (列情報 == null)
                    {
                        str式 = "???";
                    }
                    else
                    if ((xCondList.Count == 2 && string.IsNullOrEmpty(xCondList[0].logical) && string.IsNullOrEmpty(xCondList[1].logical))
                        || (xCondList.Count == 1 && string.IsNullOrEmpty(xCondList[0].logical)))
                    {
                        // When neither comparison has an operator, the condition only selects the
                        // column, so the phrase is just the column name.
                        str式 = 列情報.列名;
                    }
                    else
                    {
                        // A text column uses only the first comparison; for example, value 東京 with
                        // like gives 「東京」を含む.
                        if (列情報.isText())
                        {
                            str式 = "「" + xCondList[0].value + "」";
                            switch (xCondList[0].logical)
                            {
                                case "=":
                                    str式 += "と一致する";
                                    break;
                                case "<>":
                                    str式 += "と一致しない";
                                    break;
                                case "like":
                                    str式 += "を含む";
                                    break;
                                case "not like":
                                    str式 += "を含まない";
                                    break;
                                default:
                                    str式 += " ？？？";
                                    break;
                            }
                        }
                        else
                        {
                            // When both comparisons use the same column, they form a range. For
                            // column 年齢 with 20 ">=" and 30 "<", the result is "20以上 30未満", which
                            // becomes "年齢が 20以上 30未満" with the title.
                            if (xCondList[0].id == xCondList[1].id)
                            {
                                str式 = xCondList[0].value + this.xOpTitle(xCondList[0].logical);
                                str式 += " " + xCondList[1].value + this.xOpTitle(xCondList[1].logical);
                            }
                            else
                            {
                                // When the second comparison uses another column, only the first
                                // part is rendered, followed by " ？？？".
                                str式 = xCondList[0].value + this.xOpTitle(xCondList[0].logical) + " ？？？";
                            }
                        }
                        if (withTitle)
                        {
                            str式 = 列情報.列名 + "が " + str式;
                        }
                    }
                    break;
            }


            return str式;

        }

        /// <summary>
        /// Resets to a bare column selection: the second id is cleared and both operators are
        /// emptied, so the phrase later becomes just the column name.
        /// </summary>
        public void SetColName(string strColname)
        {
            xCondList[0].id = strColname;
            xCondList[0].value = "";
            xCondList[0].logical = "";

            xCondList[1].id = "";
            xCondList[1].value = "";
            xCondList[1].logical = "";


        }


        /// <summary>
        /// Maps a comparison symbol to its Japanese word, such as "&lt;=" to 以下. Any other
        /// operator, for example "like", is returned unchanged.
        /// </summary>
        private string xOpTitle(string op)
        {
            var str式 = "";

            switch (op)
            {
                case "<":
                    str式 = "未満";
                    break;
                case ">":
                    str式 = "より大きい";
                    break;
                case "<=":
                    str式 = "以下";
                    break;
                case ">=":
                    str式 = "以上";
                    break;
                case "=":
                    str式 = "等しい";
                    break;
                case "!=":
                    str式 = "等しくない";
                    break;
                default:
                    str式 = op;
                    break;
            }

            return str式;

        }

    }
}
