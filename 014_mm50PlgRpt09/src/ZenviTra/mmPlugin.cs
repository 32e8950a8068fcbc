/*
 * Wraps one rpt09N section report and passes the host's write-only settings to it: 印刷対象, the
 * search conditions, sort order, 団体ID and output row range. The report is created in doInit or,
 * failing that, on first use. The host gets the report through ReportObject and its name through
 * 帳票名称. doExec with type 10 runs a print-item check for "rpt09", and doShowSetting opens a
 * settings form for the report's current 団体ID.
 */
using mm50ReportBase;
using mm50simple;

namespace ZenviTra
{
    public class mmPlugin帳票 : mmPlugin帳票Base
    {
        /// <summary>
        /// Null until doInit runs or xActiveReportsObject is first read.
        /// </summary>
        private rpt09N rpt;

        public mmPlugin帳票()
        {
        }

        public override void doInit()
        {
            this.rpt = new rpt09N();
            // The report gets a reference back to this plugin.
            this.rpt.mmActivePlugin = this;
        }

        /// <summary>
        /// Creates the report lazily, so the setters and ReportObject still work if the host never
        /// calls doInit.
        /// </summary>
        private rpt09N xActiveReportsObject
        {
            get
            {
                if (this.rpt == null)
                {
                    this.rpt = new rpt09N();
                    this.rpt.mmActivePlugin = this;
                }
                return this.rpt;
            }
        }

        public override void doShow(mmPluginParameter pa)
        {
        }

        public override void doExec(mmPluginParameter pa, int nType)
        {
            // Only type 10 does anything; all other values are ignored.
            if (nType == 10)
            {
                mm60report列名選択.mm60印字項目チェック.doCheck(pa.団体, "rpt09");
            }
        }

        public override string 印刷対象
        {
            set
            {
                this.xActiveReportsObject.印刷対象 = value;
            }
        }

        public override string 検索条件
        {
            set
            {
                this.xActiveReportsObject.検索条件 = value;
            }
        }

        public override string 検索結果並び順
        {
            set
            {
                this.xActiveReportsObject.検索結果並び順 = value;
            }
        }

        public override string 検索対象
        {
            set
            {
                this.xActiveReportsObject.検索対象 = value;
            }
        }

        public override string 団体ID
        {
            set
            {
                this.xActiveReportsObject.団体ID = value;
            }
        }

        public override GrapeCity.ActiveReports.SectionReport ReportObject
        {
            get
            {
                return this.xActiveReportsObject;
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
                return this.xActiveReportsObject.帳票名称;
            }
        }

        public override void doShowSetting()
        {
            // Passes whatever 団体ID was last set on the report, or its default if none was set.
            frm項目設定表示 frm項目設定表示 = new frm項目設定表示(this.xActiveReportsObject.団体ID);
            frm項目設定表示.ShowDialog();
            // The form is disposed once the modal dialog closes.
            frm項目設定表示.Dispose();
        }

        public override string 出力開始行
        {
            set
            {
                this.xActiveReportsObject.出力開始行 = value;
            }
        }

        public override string 出力終了行
        {
            set
            {
                this.xActiveReportsObject.出力終了行 = value;
            }
        }
    }
}
