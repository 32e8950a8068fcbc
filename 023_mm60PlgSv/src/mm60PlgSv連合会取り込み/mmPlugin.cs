/*
 * Plugin entry point for the host. doShow stores the host's group and year in fields, then opens
 * FormMain as a form owned by the host form. FormMain reads those fields back through
 * mmActivePlugin in its Load handler.
 */
using System;
using Norrevo.Multimarker.Utils.mm50filter;
using Norrevo.Multimarker.Utils;
using mm50simple;
using System.Windows.Forms;
using Norrevo.Multimarker.Utils.Logging;

namespace mm60PlgSv連合会取り込み
{
    public class mmPlugin: mmPluginBase
    {
        public int Status
        {
            get
            {
                return xStatus;
            }
        }
        #region このプレグインの管理用
        /// <summary>
        /// Shown in the form's left panel.
        /// </summary>
        public string Version
        {
            get
            {
                return mm50DllUtils.myAppVersion();
            }
        }
        public override void doExec(mmPluginParameter pa,int nType)
        {
        }

        public override void doInit()
        {
            return;
        }

        /// <summary>
        /// The fields must be set before FormMain is created, because its Load reads them. The cast
        /// throws if 親フォーム is not a Form.
        /// </summary>
        public override void doShow(mmPluginParameter pa)
        {
            DateTime dt = pa.健診年度;
            Form form = (Form)pa.親フォーム;
            this.xActive団体 = pa.団体;
            this.x健診年度 = pa.健診年度;
            FormMain frm = new FormMain();
            frm.mmActivePlugin = this;
            // Show does not wait for the form to close, so xStatus gets mmStatus as it is right
            // after the form opens.
            frm.Show(form);
            xStatus = frm.mmStatus;
            return;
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
                return true;
            }
        }
        #endregion
        #region privateな変数
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal int xStatus = 0;
        #endregion

    }
}
