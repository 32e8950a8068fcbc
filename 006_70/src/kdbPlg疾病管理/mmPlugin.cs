/*
 * Plugin entry point. doInit refuses to start without a paid licence. doShow takes the group and
 * insurer from the host's parameter, stores them for FormMain, and opens that form over the host's
 * parent form.
 */
using Norrevo.Multimarker.Utils;
using kdbsimple;
using mm50simple;
using System;

namespace kdbPlg疾病管理 {
    public class mmPlugin : mmPluginBase {

        internal mm団体 mmActive団体 = null;
        internal int xStatus = 0;

        internal string xkdbActive保険者番号 = string.Empty;
        internal string xkdbActive保険者名 = string.Empty;


        public int Status { get { return xStatus; } }

        public string Version {
            get {
                return mm50DllUtils.myAppVersion();
            }
        }

        public override void doExec(mmPluginParameter pa, int nType) {

        }

        /// <summary>
        /// メインメニューからプラグイン選択時に呼び出されます
        /// </summary>
        public override void doInit() {

            // Enabled is true only when checkPayLicence returns 0.
            if (!Enabled) {
                throw new ApplicationException("サポートライセンス番号が登録されていません。");
            }

        }

        public override void doShow(mmPluginParameter pa) {

            mmActive団体 = pa.団体;
            // pa.obj must hold a kdb保険者, or the cast throws.
            kdb保険者 kdb = (kdb保険者)pa.obj;

            xkdbActive保険者番号 = kdb.保険者番号;
            xkdbActive保険者名 = kdb.保険者名;

            FormMain frm = new FormMain();
            frm.mmActivePlugin = this;
            frm.Show((System.Windows.Forms.Form)pa.親フォーム);

            // Show does not wait for the form to close, so this reads the form's status right
            // after it opens.
            this.xStatus = frm.mmStatus;
        }

        public string タイトル { get { return mm50DllUtils.myAppTitle(); } }

        public string 説明 { get { return mm50DllUtils.myAppDescription(); } }

        public bool Enabled {
            get {
                int type = 0;
                int iRet = mmHaspKey.checkPayLicence(ref type);//有料ライセンスだけでよい・・・抱き合わせ制御も行われている　2017/4/13
                return (iRet == 0);
            }
        }
    }
}
