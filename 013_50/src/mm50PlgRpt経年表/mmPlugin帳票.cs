/*
 * Exposes an rpt04N section report as a plugin: each write-only setter forwards its value to one
 * shared report instance, and ReportObject hands that same instance out. The report is created
 * lazily on first access, or replaced by doInit.
 */
using mm50ReportBase;
using mm50simple;
using GrapeCity.ActiveReports;


namespace mm50PlgRpt経年表
{
    public class mmPlugin帳票 : mmPlugin帳票Base
    {
        private rpt04N rpt;

        /// <summary>
        /// Always builds a fresh report, so any values forwarded by the setters before this call
        /// are discarded.
        /// </summary>
        public override void doInit()
        {
            rpt = new rpt04N();
            rpt.mmActivePlugin = this;
        }

        /// <summary>
        /// Creating on demand gives the setters a target even when doInit has not run yet.
        /// </summary>
        private rpt04N xActiveReportsObject
        {
            get
            {
                if (rpt == null)
                {
                    rpt = new rpt04N();
                    rpt.mmActivePlugin = this;
                }
                return rpt;
            }
        }

        public override void doShow(mmPluginParameter pa)
        {

        }

        /// <summary>
        /// Only nType 10 triggers work; any other value is ignored.
        /// </summary>
        public override void doExec(mmPluginParameter pa, int nType)
        {
            if (nType == 10)
            {
            	mm60report列名選択.mm60印字項目チェック.doCheck(pa.団体, "rpt04");
            }
        }

        public override string 印刷対象
        {
            set
            {
                xActiveReportsObject.印刷対象 = value;
            }
        }

        public override string 検索条件
        {
            set
            {
                xActiveReportsObject.検索条件 = value;
            }
        }
        public override string 検索結果並び順
        {
            set
            {
                xActiveReportsObject.検索結果並び順 = value;
            }
        }
        public override string 検索対象
        {
            set
            {
                xActiveReportsObject.検索対象 = value;
            }
        }
        public override string 団体ID
        {
            set
            {
                xActiveReportsObject.団体ID = value;
            }
        }
        /// <summary>
        /// Returns the instance the setters wrote to, so their values are already applied.
        /// </summary>
        public override SectionReport ReportObject
        {
            get
            {
                return xActiveReportsObject;
            }
        }

        public override bool isExist設定画面()
        {
            return true;
        }

        public override string 帳票名称
        {
            get
            {
                return xActiveReportsObject.帳票名称;
            }
        }


        public override void doShowSetting()
        {
            // The dialog takes the report's current 団体ID, so that setter must run first to pass a
            // set value.
            frm項目設定表示 d = new frm項目設定表示(xActiveReportsObject.団体ID);
            d.ShowDialog();
            // Runs only after the modal dialog has closed.
            d.Dispose();
        }

        public override string 出力開始行
        {
            set
            {
                xActiveReportsObject.出力開始行 = value;
            }
        }

        public override string 出力終了行
        {
            set
            {
                xActiveReportsObject.出力終了行 = value;
            }
        }
    };
}
