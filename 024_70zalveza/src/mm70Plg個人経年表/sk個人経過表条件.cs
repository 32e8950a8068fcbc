/*
 * Report definition read from and written to an INI file: a description, a type name, and a
 * numbered list of vertical conditions that become the table's rows. doLoad remembers the file
 * path and doSave writes to that path, so doLoad must run before doSave. doSave also writes the
 * chart selection through 個人経過表設定 and the 経年グラフ出力 flag.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    public class sk個人経過表条件
    {
        public string strName = "";
        public string strDesc = "";
        private string xFilePath;
        public bool is経年グラフ出力;

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();
        
        public sk個人経過表設定 個人経過表設定 = new sk個人経過表設定();
        /// <summary>
        /// 縦軸条件
        /// </summary>
        public List<sk条件> str縦軸条件List = new List<sk条件>();

        public void doLoad(mm50simple.mm団体 dn, string iniFilePath)
        {
            string strWk = "";

            if (string.IsNullOrEmpty(iniFilePath))
            {
                MessageBox.Show("集計条件のパスが指定されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            strDesc = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, "info", "desc");
            strName = mm70Plg個人経年表共通C.FileReadIni(iniFilePath, "info", "type");

            // Keys are 縦軸条件01, 縦軸条件02 and so on. A missing Count gives 0 and adds no conditions.
            int imaxY = mm70Plg個人経年表共通C.FileReadIniNumber(iniFilePath, "縦軸条件", "Count");
            for (int i = 1; i <= imaxY; i++)
            {
                sk条件 info = new sk条件();
                strWk = string.Format("縦軸条件{0:00}", (i));
                // Each condition is initialised with the group before its keys are read.
                info.doInit(dn);
                info.doLoad(iniFilePath, "縦軸条件", strWk);

                this.str縦軸条件List.Add(info);
            }

            xFilePath = iniFilePath;
        }

        public void doSave()
        {
            string path = xFilePath;
            int imaxY = 0;
            mm70Plg個人経年表共通C.FileWriteIni(path, "info", "desc", strDesc);
            // The type is written as the fixed text 個人経年表, whatever strName holds.
            string strType = "個人経年表";
            mm70Plg個人経年表共通C.FileWriteIni(path, "info", "type", strType);

            imaxY = this.str縦軸条件List.Count;
            // Count is written first, then one numbered key set per condition starting at 01,
            // matching the names doLoad reads. Entries beyond the new count from an earlier save
            // stay in the file but are not read, because doLoad stops at Count.
            mm70Plg個人経年表共通C.FileWriteIni(path, "縦軸条件", "Count", imaxY.ToString());
            for (int i = 0; i < imaxY; i++)
            {
                sk条件 info = this.str縦軸条件List[i];
                string strWk = string.Format("縦軸条件{0:00}", (i + 1));
                info.doSave(path, "縦軸条件", strWk);
            }

            個人経過表設定.doSave(path);
            mm70Plg個人経年表共通C.FileWriteIni(path, "その他", "経年グラフ出力", is経年グラフ出力.ToString());
        }
    }
}
