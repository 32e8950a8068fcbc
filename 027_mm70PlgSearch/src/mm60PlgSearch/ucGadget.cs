/*
 * Dashboard panel that offers a link to this year's full data list. doShow turns the year number
 * into a date and then calls xShow. xShow disables the link when there is no year. Otherwise it
 * tags the link with an always-true condition and runs an age-band count query. Clicking the link
 * sends that tag as the SQL argument to the simple list plugin.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using mm50simple;

namespace mm60PlgSearch {
  public partial class ucGadget : mm50simple.mmGadgetFromPlugin {
    private ToolTip toolTip1;
    private Label label3;
    private Label label4;
    private LinkLabel link合計;
    public readonly string mmTitle = "件数パネル";

    private mm50simple.mm団体 mmActive団体 = null;
    private DateTime mm健診年度 = new DateTime();

    public ucGadget() {
      InitializeComponent();
    }

    private void ucGadget_Load(object sender, EventArgs e) {
    }


    public override void doInit() {
    }

    public override void doShow(mm団体 dn, int mm対象年度) {
      mmActive団体 = dn;
      // A year of 0 means no year; any other value becomes 1 April of that year, e.g. 2024 becomes
      // 2024-04-01.
      if (mm対象年度 == 0) {
        mm健診年度 = default(DateTime);
      } else {
        mm健診年度 = new DateTime(mm対象年度, 4, 1);
      }
      xShow();
    }

    private void xShow() {
      List<LinkLabel> list = new List<LinkLabel>() { link合計 };

      // With no year the link shows "*" and cannot be clicked.
      if (mm健診年度 == default(DateTime)) {
        foreach (LinkLabel l in list) {
          l.Text = "*";
          l.Enabled = false;
        }

      } else {
        foreach (LinkLabel l in list) {
          l.Enabled = true;
        }

        // The tag "1=1" is the condition passed on click, so the list shows every record of the
        // year.
        link合計.Tag = "1=1";


        string sql;

        // Ages are grouped into five-year bands by subtracting the remainder, e.g. 47 - 47 % 5 =
        // 45; the query counts sex codes 1 and 2 separately in each band.
        sql = @"
select
 [年代], 
 count(case when [性別] = 1 then 1 end)  [男性],
 count(case when [性別] = 2 then 1 end)  [女性]
from (
 select
 [個人_性別] [性別], 
[個人_年度末年齢] - [個人_年度末年齢] % 5 as [年代]
 from
  {table}
 where
  [年度] = {yy}
) t0
group by  [年代]
";


        sql = sql.Replace("{table}", mmActive団体.Tables.sql健診データ)
          .Replace("{yy}", mm健診年度.Year.ToString());

        DataTable dt = mm40Database.doSqlQuery(sql);
      }

    }


    private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      try {
        LinkLabel l = (LinkLabel)sender;
        // The tag is set in xShow only when a year is present; any exception here is shown in a
        // message box.
        string s区分 = l.Tag.ToString();
        xShowSimpleList(s区分);
        Norrevo.Multimarker.Utils.Logging.mm50Log.doSave(mmActive団体, mmTitle, $"LinkClick/{l.Name}", s区分);

      } catch (Exception ex) {
        MessageBox.Show(ex.Message, mmTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

    }

    /// <summary>
    /// Opens a new simple list plugin with the group, the panel's year and the given condition as
    /// its only argument.
    /// </summary>
    private void xShowSimpleList(string sql絞込み) {
      try {
        mm50SimpleList.mmPlugin p = new mm50SimpleList.mmPlugin();
        mmPluginParameter pa = new mmPluginParameter() {
          団体 = mmActive団体,
          健診年度 = mm健診年度,
          args = new string[] { sql絞込み },
        };
        p.doInit();
        p.doShow(pa);
      } catch (Exception ex) {
        MessageBox.Show(ex.Message, mmTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

  }
}
