/*
 * A report plugin that owns one FundusExamReport section report, passes each setter value on to it
 * and hands it out as ReportObject. The report is created in doInit and also on first use through
 * xActiveReportsObject, so the setters work even if doInit has not run yet. Each time the report
 * is created, its mmActivePlugin is pointed back at this plugin. doShow and doExec do nothing.
 */
using mm50simple;

namespace ZenviTra
{
    public class mmPlugin帳票 : mm50ReportBase.mmPlugin帳票Base
    {
      /// <summary>
      /// The single report instance that every property uses; it stays null until doInit runs or
      /// xActiveReportsObject is first read.
      /// </summary>
      private FundusExamReport rpt;
      
      public override void doInit()
      {
          this.rpt = new FundusExamReport();
          this.rpt.mmActivePlugin = this;
      }
      
      private FundusExamReport xActiveReportsObject
      {
        get
        {
          // The (object) cast forces a plain reference check against null, so any == operator the
          // report type defines is not used.
          if ( (object)this.rpt == null )
          {
            this.rpt = new FundusExamReport();
            this.rpt.mmActivePlugin = this;
          }
          return this.rpt;
        }
      }

      public override void doShow( mm50simple.mmPluginParameter pa )
      {
      }
      
      public override void doExec( mm50simple.mmPluginParameter pa , int nType )
      {
      }


      public override string 印刷対象
      {
        // This property and the ones below it are write-only and pass the value straight to the
        // report, creating the report first if needed.
        set { xActiveReportsObject.印刷対象 = value; }
      }

      public override string 検索条件
      {
        set { xActiveReportsObject.検索条件 = value; }
      }

      public override string 検索結果並び順
      {
        set { xActiveReportsObject.検索結果並び順 = value; }
      }

      public override string 検索対象
      {
        set { xActiveReportsObject.検索対象 = value; }
      }
      public override string 団体ID
      {
        set { xActiveReportsObject.団体ID = value; }
      }

      public override GrapeCity.ActiveReports.SectionReport ReportObject
      {
        get { return xActiveReportsObject; }
      }

      public override bool isExist設定画面()
      {
        return true;
      }

      public override void doShowSetting()
      {
        // The form gets the report's current 団体ID, so set 団体ID before opening the settings.
        frm項目設定表示 frm = new frm項目設定表示(this.xActiveReportsObject.団体ID);
        frm.ShowDialog();
        // ShowDialog does not dispose the form when it closes, so it is disposed here.
        frm.Dispose();
      }

      public override string 帳票名称
      {
        get { return xActiveReportsObject.帳票名称; }
      }

      public override string 出力開始行
        {
            set { xActiveReportsObject.出力開始行 = value; }
        }

      public override string 出力終了行
      {
          set { xActiveReportsObject.出力終了行 = value; }
        }

    }
}
