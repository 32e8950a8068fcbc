/*
 * Plugin entry point. On init it refuses to start without a valid licence. When shown, it records
 * the selected group and health-check year from the host parameter, then opens FormMain owned by
 * the host form.
 */
using System;
using mm50simple;
using System.Windows.Forms;
using mm50toolbox;
using System.Reflection;

namespace mm70Plg糖尿病管理台帳
{
    public class mmPlugin : mmPluginBase
    {
        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = new DateTime();

        internal int xStatus = 0;
        public int Status { get { return xStatus; } }
        public string Version { get { return "5.0.1.0"; } }

        public override void doExec(mmPluginParameter pa, int nType)
        {
        }

        public override void doInit()
        {
            // Enabled reruns the licence check on every read, and any result other than 0 makes
            // initialisation throw.
            if (!(Enabled)) {
                throw new ApplicationException("サポートライセンス番号が登録されていません。");
            }
        }

        public override void doShow(mmPluginParameter pa)
        {
            System.DateTime today = pa.健診年度;
            Form fAccount = (Form)(Object)pa.親フォーム;

            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            FormMain f = new FormMain();
            f.mmActivePlugin = this;
            f.Show(fAccount);
            // Show is non-modal, so xStatus receives FormMain.mmStatus as it stands right after
            // the form opens.
            xStatus = f.mmStatus;
        }

        public string タイトル
        {
            get { return myAppTitle(); }
        }

        public string 説明
        {
            get { return "評価表（５年経年）を作ります。"; }
        }

        public Boolean Enabled
        {
            get
            {
                int nRet;
                int nCount = 0;

                nRet = mmHaspKey.checkPayLicence(ref nCount);

                return (nRet == 0);

            }
        }

        static string myAppTitle()
        {
            // The title comes from the executing assembly's AssemblyTitle attribute, so it follows
            // the assembly metadata.
            AssemblyTitleAttribute title =
                (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),
                typeof(AssemblyTitleAttribute));

            return title.Title;
        }
    }
}
