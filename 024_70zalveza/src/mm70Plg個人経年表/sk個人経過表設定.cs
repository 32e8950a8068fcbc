/*
 * Chart selection for the report. doLoad rebuilds 経年グラフList from the chart catalogue, then flags
 * the items whose IDs appear in the comma-separated 経年グラフ entry of section 個人経過表. doSave writes
 * the flagged IDs back. The list holds the catalogue's own item objects, so setting grfdspflg also
 * changes them inside mmChartMng.
 */
using Norrevo.Multimarker;
using mm50simple;
using Norrevo.Multimarker.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    public class sk個人経過表設定
    {
        public Dictionary<string, mm健診経年グラフ項目> 経年グラフList = new Dictionary<string, mm健診経年グラフ項目>();

        public mm健診経年グラフ mmChartMng = new mm健診経年グラフ();

        private Dictionary<string, mm健診経年グラフ項目> di = new Dictionary<string, mm健診経年グラフ項目>();

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();

        public void doLoad(mm団体 mmActive団体,  string iniFilePath)
        {
            string strSec = "個人経過表";

            経年グラフList.Clear();

          
            mm健診経年グラフ項目 info = new mm健診経年グラフ項目();
            mmChartMng.DoInit(mmActive団体);                //①追加
            di = mmChartMng.getグラフ項目一覧();            //①追加 

            foreach (KeyValuePair<string, mm健診経年グラフ項目> kvp in di)  //①追加
            {
                経年グラフList.Add(kvp.Key, kvp.Value);
            }

            string strIDs = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, strSec, "経年グラフ");

            // IDs not present in the catalogue are skipped. For example, "1,9" with only item 1
            // present flags item 1 alone.
            if (!string.IsNullOrEmpty(strIDs))
            {
                string[] strSplIDs = strIDs.Split(',');
                for (int i = 0; i < strSplIDs.Length; i++)
                {
                    //①追加ここから↓
                    if (経年グラフList.ContainsKey(strSplIDs[i]))
                    {
                        経年グラフList.TryGetValue(strSplIDs[i], out info);
                        info.grfdspflg = true;
                        経年グラフList[strSplIDs[i]] = info;
                    }
                    //①追加ここまで↑
                }
            }
        }

        public void doSave(string iniFilePath)
        {
            string strSec = "個人経過表";
            string strIDs = "";

            foreach (KeyValuePair<string, mm健診経年グラフ項目> kvp in 経年グラフList)
            {

                // Each flagged key is appended after a comma, so the saved text starts with one:
                // items 2 and 5 give ",2,5". When nothing is flagged, an empty string is written.
                // On reload, the leading empty segment is looked up like any other ID.
                if (kvp.Value.grfdspflg)
                {
                    strIDs = strIDs + "," + kvp.Key;
                }
            }
            mm70Plg個人経年表共通C.FileWriteIni(iniFilePath, strSec, "経年グラフ", strIDs);
        }
    }
}
