/*
 * Plugin class: doShow takes the caller's parameters, stores the active organisation, insurer and
 * search settings in its x fields, and opens FormMain with itself as mmActivePlugin. The
 * parameterless kdbEngStatistics.doInit reads these fields through mmActivePlugin. Title,
 * description and version come from mm50DllUtils, and Enabled depends on a licence check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using mm50simple;
using Norrevo.Multimarker.Utils;
using kdbsimple;


namespace kdbPlgSimpleList
{
    /*
     * プラグインの要件
     * 1）mmPluginクラスと同じ名前空間で実装する
     */
    /// <summary>
    /// kdbPlgSimpleList
    /// プラグインのサンプル
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        #region プラグインの外部取り出し
        internal int xStatus = 0;

        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = DateTime.MinValue;

        internal kdb保険者 xkdbActive保険者 = null;
        internal string xkdbActive保険者番号 = String.Empty;
        internal string xkdbActive保険者名 = String.Empty;

        internal string xSQLWhereUnify = String.Empty;
        internal String xSQLOrderBy = String.Empty;

        /// <summary>
        /// xSQL検索年度List gets each comma-separated year as its own entry, while xVisual検索年度List
        /// keeps the raw text as one entry.
        /// </summary>
        internal List<String> xSQL検索年度List = new List<string>();
        internal List<String> xVisual検索年度List = new List<string>();

        internal List<String> xVisual地区名List = new List<string>();

        public int Status
        {
            get
            {
                return xStatus;
            }
        }
        public string Version
        {
            get
            {
                return mm50DllUtils.myAppVersion();
            }
        }
        #endregion

        public override void doInit()
        {
        }

        /// <summary>
        /// pa.args needs at least two entries: [0] where clause, [1] order-by clause, [3] optional
        /// year list, [4] optional district name.
        /// </summary>
        public override void doShow(mmPluginParameter pa)
        {
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            kdb保険者 s = new kdb保険者();
            s.保険者番号 = xActive団体.保険者番号;

            // The insurer name is taken from the first row returned, so the lookup must return at
            // least one row or dt.Rows[0] throws.
            DataTable dt = kdb保険者一覧.get保険者(xActive団体.保険者番号,null);
            s.保険者名 = dt.Rows[0]["保険者名"].ToString();

            xkdbActive保険者 = s;

            xkdbActive保険者番号 = s.保険者番号;
            xkdbActive保険者名 = s.保険者名;

            if(pa.args == null)
            {
                // プラグインを呼出したプラグイン側の処理ミスなので、それ相応の態度で。
                // 利用する際はmmPluginParameter.argsをインスタンス化しておくこと。
                throw new ApplicationException("mmPluginParameter.argsをインスタンス化して下さい。");
            }

            xSQLWhereUnify = pa.args[0];          // 01 WhereClause
            xSQLOrderBy = pa.args[1];             // 02 OrderByClause

            // If args[3] holds two years joined by a comma, the SQL list gets two entries and the
            // display list gets one. Without args[3], both lists get the Year of the health-check
            // fiscal year.
            if (pa.args.Length > 3)
            {
                if(pa.args[3].Contains(","))
                {
                    string[] yr = pa.args[3].Split(',');
                    foreach (string x in yr)
                    {
                        xSQL検索年度List.Add(x);
                    }
                }
                else
                {
                    xSQL検索年度List.Add(pa.args[3]);
                }

                xVisual検索年度List.Add(pa.args[3]);
            }
            else
            {
                xSQL検索年度List.Add(x健診年度.Year.ToString());
                xVisual検索年度List.Add(x健診年度.Year.ToString());
            }

            if (pa.args.Length > 4)
            {
                xVisual地区名List.Add(pa.args[4]);
            }

            /********************************************************************
             * plugin.jsonファイルは使わないのでフォーム表示部分を直接持っている。
             ********************************************************************/
            FormMain f1 = new FormMain();

            // プラグインのステータスをフォームにセット
            f1.mmActivePlugin = this;

            Form f = (Form)pa.親フォーム;
            // 親元によってはStartPositionを親機と連動させるのはどうかと思うので（カオスになるよ）
            f1.StartPosition = FormStartPosition.CenterScreen;
            // Show is modeless and returns at once, so xStatus takes the form's mmStatus as it
            // stands right after showing, not after the form closes.
            f1.Show(f);
            xStatus = f1.mmStatus;
        }

        public string タイトル
        {
            get
            {
                return mm50DllUtils.myAppTitle();
            }
        }

        public string 説明
        {
            get
            {
                return mm50DllUtils.myAppDescription();
            }
        }

        public bool Enabled
        {
            get
            {
                // The current year is passed by reference to the licence check; the plugin counts
                // as enabled only when the check returns 0.
                int lngYear = DateTime.Now.Year;
                // ライセンスキーのチェック
                int nRet = mmHaspKey.checkPayLicence(ref lngYear);

                //呼出し側で丁度いい折り合いを付けてもらう。
                return (nRet == 0);
            }
        }
    }
}
