/*
 * Builds the catalogue of items that can be drawn as yearly charts. DoInit clears the dictionary
 * and reloads it from グラフ.ini under the settings folder. Each numbered Group entry becomes one
 * item: either a single column known to the group's column info, or a named group whose title and
 * column list come from a section of the same file. Names from a fixed column list are then
 * appended when the column name is not already a key. getグラフ項目一覧 returns the live dictionary
 * itself, and getグラフ項目 returns one item by ID.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;
using Norrevo.Multimarker.mm50Colums;
using mm50simple;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace mm70Plg個人経年表
{
    public class mm健診経年グラフ
    {
        public void DoInit(mm団体 dn)
        {
            string strWk = 実行環境.フォルダ.設定フォルダ + "\\opt集計";
            xItems.Clear();
            // Clear runs first because Dictionary.Add throws on a key left over from an earlier
            // DoInit.
            XDoLoad(dn, strWk + "\\Setting\\グラフ.ini");      //①追加
        }

        private void XDoLoad(mm団体 dn, string iniFilePath)
        {
            if (!string.IsNullOrEmpty(iniFilePath))
            {
                // A missing or unreadable Count reads as 0, so no group entries load. Keys are
                // zero-padded, so i = 3 gives "item03".
                int intCount = mm70Plg個人経年表共通C.FileReadIniNumber(iniFilePath, "Group", "Count");
                for (int i = 1; i <= intCount; i++)
                {
                    mm健診経年グラフ項目 info = new mm健診経年グラフ項目();
                    string itemN = "item" + string.Format("{0:00}", (i));
                    string strCategory = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, "Group", itemN);
                    // The Max entry is split on commas and only the second part is used: "0,200"
                    // gives xMax 200. Any other number of parts leaves xMax at 0.
                    string strMax = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, "Max", itemN);
                    //①追加ここから↓
                    try
                    {
                        // If the entry names a known column, the item is that single column.
                        // Otherwise, or if the lookup throws, the entry is treated as a section
                        // name and handed to setGroup.
                        mm50列情報 ci = mmColumnsUtils.mmGet列情報(dn, strCategory);
                        if (ci != null)
                        {
                            info.ID = strCategory;
                            info.title = ci.列名;
                            string[] strChk = strMax.Split(',');
                            if (strChk.Length == 2)
                            {
                                info.xMax = int.Parse(strChk[1]);
                            }
                            info.Items.Add(strCategory);
                        }
                        else
                        {
                            setGroup(iniFilePath, ref info, strCategory, strMax);
                        }
                    }
                    catch
                    {
                        setGroup(iniFilePath, ref info, strCategory, strMax);
                    }
                    //①追加ここまで↑
                    xItems.Add(info.ID, info);
                }

                //集計表のカテゴリ一覧
                foreach (string categories in カテゴリ一覧)
                {
                    mm健診経年グラフ項目 info = new mm健診経年グラフ項目();
                    try
                    {
                        mm50列情報 ci = mmColumnsUtils.mmGet列情報(dn, categories);
                        if (ci != null)
                        {
                            //アンダーのチャートに登録されていない場合に、追加する
                            if (!xItems.ContainsKey(ci.列名))
                            {
                                // The ID of each appended item is the current item count plus one,
                                // as text. For example, 5 existing items gives "6". xMax stays 0.
                                info.ID = (xItems.Count + 1).ToString();
                                info.title = ci.列名;
                                info.xMax = 0;
                                info.Items.Add(categories);
                                xItems.Add(info.ID, info);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads title and the comma-separated items from the section named by the entry. For
        /// example, items=A,B with Max "x,150" gives Items [A, B] and xMax 150. With no items
        /// entry, the item keeps only its ID and title.
        /// </summary>
        private void setGroup(string iniFilePath, ref mm健診経年グラフ項目 ch, string si, string sm)
        {
            string[] strSpl;
            //グループ
            string strKey = si;
            int intMax = 0;
            ch.ID = strKey;
            ch.title = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, strKey, "title");
            string strItems = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, strKey, "items");
            if (!string.IsNullOrEmpty(strItems))
            {
                strSpl = strItems.Split(',');
                if (strSpl.Length > 0)
                {
                    string[] strChk = sm.Split(',');
                    if (strChk.Length == 2)
                    {
                        intMax = int.Parse(strChk[1]);
                    }
                }
                for (int i = 0; i < strSpl.Length; i++)
                {
                    ch.xMax = intMax;
                    ch.Items.Add(strSpl[i]);
                }
            }
        }

        public Dictionary<string, mm健診経年グラフ項目> getグラフ項目一覧()
        {
            return xItems;
        }

        public mm健診経年グラフ項目 getグラフ項目(string id)
        {
            // For an unknown ID the caller gets a fresh empty item with ID "", never null.
            mm健診経年グラフ項目 ret = new mm健診経年グラフ項目();
            if (xItems.ContainsKey(id))
            {
                xItems.TryGetValue(id, out ret);
            }
            return ret;
        }
        /// <summary>
        /// 属性
        /// </summary>
        private Dictionary<string, mm健診経年グラフ項目> xItems = new Dictionary<string, mm健診経年グラフ項目>();

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();

        List<string> カテゴリ一覧 = new List<string>()
           {
               "身長", "体重", "内臓脂肪面積",  "既往歴", "自覚症状",
               "他覚症状", "収縮期血圧１", "拡張期血圧１",
               "収縮期血圧２", "拡張期血圧２", "収縮期血圧その他","拡張期血圧その他",
               "収縮期血圧","拡張期血圧","採血時間(食後)","ｎｏｎ－ＨＤＬ","ＬＨ比",
               "ＨｂＡ１ｃ_ＮＧＳＰ","ＨｂＡ１ｃ_ＪＤＳ","心電図所見の有無","メタボリックシンドローム判定","保健指導レベル"
           };
    }

    /// <summary>
    /// One chartable item. ID is its dictionary key and Items lists the column names it covers.
    /// xMax holds the value read from the Max entry, or 0 when there is none. grfdspflg is set by
    /// sk個人経過表設定 when the saved selection lists this ID.
    /// </summary>
    public class mm健診経年グラフ項目
    {
        public string ID;
        public string title;
        public int xMax;
        public List<string> Items;
        public bool grfdspflg;
        internal mm健診経年グラフ項目()
        {
            ID = "";
            title = "";
            xMax = 0;
            Items = new List<string>();
            grfdspflg = false;
        }
    }
}
