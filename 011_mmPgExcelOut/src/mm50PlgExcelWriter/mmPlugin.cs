/*
 * Plugin that supplies a button name, description and Excel icon. When shown, it opens FormMain as
 * a modal dialog with the active 団体, the list's SQL pieces and its data view.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Norrevo.Multimarker.mmPlugins;
using mm50simple;

namespace mm50PlgExcelWriter
{
    public class mmPlugin : mmPluginForSimpleList
    {

        internal mm団体 xActive団体 = null;
        internal DateTime x健診年度 = default(DateTime);
        internal int xStatus = 0;

        public override void doExec(mmPluginParameter pa, int nType)
        {
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            string sql = pa.args[0];
            string sqlc = pa.args.Length == 1 ? "" : pa.args[1];
        }

        public override void doInit()
        {
        }

        public override void doShow(mmPluginParameter pa)
        {
            xActive団体 = pa.団体;
            x健診年度 = pa.健診年度;

            Form form親 = (Form)pa.親フォーム;
            // The parameter must be a mmPluginForSimpleListParameter with at least one arg.
            // args[0] and the optional args[1] are joined into mmSql. args[2] and args[3], when
            // present, become the select and WITH bodies, and are empty otherwise.
            var pp = pa as mmPluginForSimpleListParameter;
            FormMain form = new FormMain();
            form.mmActive団体 = xActive団体;
            form.mmSql = pp.args[0] + (pp.args.Length == 1 ? "" : pp.args[1]);
            form.mmSqlSelectBody = (pp.args.Length > 2 ? pp.args[2] : "");
            form.mmSqlWithBody = (pp.args.Length > 3 ? pp.args[3] : "");
            form.mmActiveDataView = pp.dataView;
            form.ShowDialog(form親);
        }

        public override string ボタン詳細 { get { return "☑したデータをエクセル出力します。"; } }
        public override string ボタン名称 { get { return "エクセル出力"; } }
        public override Image ボタンアイコン { get { return mm50PlgExcelWriter.Properties.Resources.Office_Excel_Application_32xMD; } }

    }
}
