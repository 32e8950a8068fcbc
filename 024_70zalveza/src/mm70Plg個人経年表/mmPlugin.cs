/*
 * Plugin entry point. doShow stores the caller's group, checkup year and record number on the
 * instance. It then opens FormMain as a child of the host form, with a back-reference to this
 * plugin so the form can read that state. doExec and doInit do nothing. Status, version, title and
 * description are read-only pass-throughs.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;
using mm50simple;

using System;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    public class mmPlugin : mmPluginBase
    {
        internal mm団体 mmActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal int xStatus = 0;
        internal int mmActiveRID = 0;

        public int Status
        {
            get { return this.xStatus; }
        }
        public string Version
        {
            get { return mm50DllUtils.myAppVersion(); }
        }

        public override void doExec(mmPluginParameter pa, int nType)
        {

        }

        public override void doInit()
        {

        }

        /// <summary>
        /// プラグイン表示
        /// この関数は外部から呼ばれる。
        /// 渡されるパラメータは原則として環境情報。
        /// </summary>
        public override void doShow(mmPluginParameter pa)
        {
            Form active = (Form)pa.親フォーム;

            mmActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            //今回の受診フォルダ
            string strFolder = pa.args[0];

            // args[0] must hold an integer record ID; int.Parse throws on anything else before the
            // form opens.
            mmActiveRID = int.Parse(strFolder);


            FormMain frm = new FormMain();
            frm.mmActivePlugin = this;
            frm.Show(active);
        }

        public string タイトル
        {
            get { return mm50DllUtils.myAppTitle(); }
        }
        public string 説明
        {
            get { return mm50DllUtils.myAppDescription(); }
        }
        public bool Enabled
        {
            get { return true; }
        }
    }
}
