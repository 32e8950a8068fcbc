/*
 * doShow keeps the selected group and checkup year in fields and opens FormMain as a modal dialog
 * owned by the caller's form, with this plugin attached. It records the form's status after the
 * dialog closes.
 */
namespace mm50PlgHgFKAC165
{
    using System;
    using System.Windows.Forms;

    using mm50simple;

    using Norrevo.Multimarker.Utils;

    public class mmPlugin : mmPluginBase
    {
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal int xStatus = 0;

        /* プラグイン起動時に実行する */
        public override void doShow(mmPluginParameter pa)
        {
            DateTime 健診年度 = pa.健診年度;
            Form form = (Form)pa.親フォーム;

            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            /* メインフォームを作る */
            FormMain fm = new FormMain();
            fm.mmActivePlugin = this;
            fm.ShowDialog(form);

            xStatus = fm.mmStatus;
        }

        public string タイトル => mm50DllUtils.myAppTitle();

        public string 説明 => mm50DllUtils.myAppDescription();

        public override void doInit()
            {
            }
    }
}
