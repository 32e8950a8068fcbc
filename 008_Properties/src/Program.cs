/*
 * Connects this report tool to a plugin host. The host calls doInit, which refuses to start unless
 * the license check passes. It then calls doShow, which stores the selected organisation, checkup
 * year and KDB insurer from the parameter and opens the main form owned by the host's form.
 * zzzUtils derives the per-insurer table names that the engine uses to reach the KDB data.
 */
namespace kdbPlg対象者表
{
    using mm50simple;
    using System;
    using System.Windows.Forms;

    public class mmPlugin : mmPluginWithPanel
    {
        /// <summary>
        /// Copied from the form's mmStatus right after Show, and stays 0 until doShow runs.
        /// </summary>
        internal int xStatus = 0;
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();
        internal kdbsimple.kdb保険者 xkdbActive保険者 = null;
        internal string xkdbActive保険者番号 = string.Empty;
        internal string xkdbActive保険者名 = string.Empty;

        public int Status
        {
            get
            {
                return this.xStatus;
            }
        }
        public string Version
        {
            get
            {
                return Norrevo.Multimarker.Utils.mm50DllUtils.myAppVersion();
            }
        }

        public override void doInit()
        {
            if (!this.Enabled)
            {
                throw new ApplicationException("サポートライセンス番号が登録されていません。");
            }
        }
        /// <summary>
        /// pa.obj must be a kdbsimple.kdb保険者 or the cast throws. Its number and name are cached
        /// before the form is created, so the form can read them through mmActivePlugin.
        /// </summary>
        public override void doShow(mmPluginParameter pa)
        {
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;
            this.xkdbActive保険者 = (kdbsimple.kdb保険者)pa.obj;
            this.xkdbActive保険者番号 = this.xkdbActive保険者.保険者番号;
            this.xkdbActive保険者名 = this.xkdbActive保険者.保険者名;
            FormMain frm = new FormMain();
            frm.mmActivePlugin = this;
            Form owner = (Form)pa.親フォーム;
            frm.Show(owner);
            // Show is modeless and returns at once, so this reads the form's status just after
            // opening, not after the user closes it.
            this.xStatus = frm.mmStatus;
        }
        public string タイトル
        {
            get
            {
                return Norrevo.Multimarker.Utils.mm50DllUtils.myAppTitle();
            }
        }

        public string 説明
        {
            get
            {
                return Norrevo.Multimarker.Utils.mm50DllUtils.myAppDescription();
            }
        }

        /// <summary>
        /// True only when the license check returns 0; the error code from the out parameter is
        /// discarded.
        /// </summary>
        public bool Enabled
        {
            get
            {
                int errorXX = 0;
                int k = Norrevo.Multimarker.Utils.HaspKey.checkPayLicence(out errorXX);
                return (k == 0);
            }
        }
    }
    internal class zzzUtils
    {
        /// <summary>
        /// Table names embed the insurer number, e.g. "123" gives "kdb_123_被保険者管理台帳".
        /// </summary>
        internal static string table被保険者管理台帳(string mm保険者番号)
        {
            return string.Format("kdb_{0}_被保険者管理台帳", mm保険者番号);
        }

        internal static string table疾病管理一覧(string mm保険者番号)
        {
            return string.Format("kdb_{0}_058_疾病管理一覧（糖尿病）", mm保険者番号);
        }

        internal static string table被保険者管理台帳_疾病_v(string mm保険者番号)
        {
            return string.Format("kdb_{0}_被保険者管理台帳_疾病_v", mm保険者番号);
        }
    }
}
