/*
 * Plugin entry that opens the list window. doExec only records whether it runs in modal-main mode;
 * doShow later uses that to choose ShowDialog or Show. doShow passes the filter SQL, sort order
 * and filter title from pa.args to FormMain and copies the form's status afterwards. Enabled is
 * true only when the license check returns zero.
 */
using System;
using System.Windows.Forms;

using mm50simple;
using mm50SimpleList;

using Norrevo.Multimarker.mm50Plugins;
using Norrevo.Multimarker.mm50Colums;

namespace mm50SimpleList
{
    /// <summary>
    /// メインの画面を作成するプラグイン
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal int xStatus = 0;

        private bool xShowdialog = false;

        /// <summary>
        /// メインモジュールから実行する
        /// </summary>
        /// <param name="pa"></param>
        /// <param name="nType"></param>
        public override void doExec(mmPluginParameter pa, int nType)
        {
            if (nType == (int)plugin.mm40Plugin.mm実行モード.mmモーダルメイン)
            {
                xShowdialog = true;
            }
        }

        public override void doInit()
        {
        }

        /// <summary>
        /// 出力画面を開く
        /// </summary>
        /// <param name="pa"></param>
        public override void doShow(mmPluginParameter pa)
        {
            DateTime dt健診年度 = pa.健診年度;
            var frm = (Form)pa.親フォーム;

            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            // データ通知用
            string strSql = pa.args[0];
            // args[0] must be present; the second and third arguments are optional and default to
            // empty strings.
            string strSql並び順 = pa.args.Length > 1 ? pa.args[1] : "";
            string str絞り込み条件タイトル = pa.args.Length > 2 ? pa.args[2] : "";

            FormMain frmMain = new FormMain();
            frmMain.mmActivePlugin = this;
            frmMain.mmSql絞り込み = strSql;
            frmMain.mmSql並び順 = strSql並び順;
            frmMain.mm絞り込み条件タイトル = str絞り込み条件タイトル;

            if (xShowdialog)
            {
                frmMain.ShowDialog(frm);
            }
            else
            {
                frmMain.Show(frm);
            }

            // After ShowDialog this is the final status; after the non-modal Show it is read while
            // the form is still open.
            xStatus = frmMain.mmStatus;
        }

        /// <summary>
        /// メニューに入るかどうか
        /// </summary>
        public bool Enabled
        {
            get
            {
                int year = System.DateTime.Now.Year;
                int result = mmHaspKey.checkPayLicence(ref year);

                return result == 0;
            }
        }
    }
}
