/*
 * Runs a search window that counts records matching a chosen condition and keeps a clickable
 * history of the counts. On load it reads the group and fiscal year from the plugin that opened
 * it, so mmActivePlugin must be set before the form is shown. It then sets the theme colours and
 * passes that group and year to six condition controls. The search button joins three parts into
 * one count query: the filter control's SQL, a year predicate, and the SQL from the control on the
 * selected tab. It adds the result as a link at the front of the history strip, and clicking a
 * link opens the simple list plugin with that search's saved SQL and year.
 */
using System;
using System.Windows.Forms;

namespace mm60PlgSearch {
  public partial class FormMain : Form {
    #region < private 変数 >
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label団体;
    private mm50toolbox.ucHelp ucHelp1;
    private System.Windows.Forms.TabControl tabControl2;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.TabPage tabPage4;
    private System.Windows.Forms.Button bt検索;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.Panel panelLeft;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.TabPage tabPage6;
    private System.Windows.Forms.TabPage tabPage7;
    private mm70toolbox検索条件.ucフィルタ ucフィルタ1;
    private System.Windows.Forms.Panel panelLeft2;
    private mm50toolbox.ucVersion ucVersion1;
    private mm70toolbox検索条件.uc標準条件 uc標準条件1;
    private mm70toolbox検索条件.ucマイ条件 ucマイ条件1;
    private mm70toolbox検索条件.uc個人検索 uc個人検索1;
    private mm70toolbox検索条件.uc項目検索 uc項目検索1;
    private mm70toolbox検索条件.uc条件検索 uc条件検索1;

    #endregion

    #region < internal 変数 >
    /// <summary>
    /// Set by mmPlugin.doShow before Show; FormMain_Load reads xActive団体 and x健診年度 through it, so a
    /// null here throws on load.
    /// </summary>
    internal mmPlugin mmActivePlugin = null;
    //ステータスバー用変数
    internal int mmStatus = 0;
    #endregion

    #region < private 変数 >
    private mm50simple.mm団体 mmActive団体 = null;
    private DateTime mm健診年度 = new DateTime();
    #endregion

    public FormMain() {
      InitializeComponent();
    }

    private void FormMain_Load(object sender, EventArgs e) {
      Icon = mm50simple.実行環境.AppIcon;

      // Theme colour 1 is used for the form background and 2 for the side panels; panelLeft2
      // copies panelLeft so both side panels match.
      BackColor = mm50simple.実行環境.色設定.rz20テーマ色(1);
      panelLeft.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(2);

      panelLeft2.BackColor = panelLeft.BackColor;

      ucVersion1.doShow();

      //団体情報
      mmActive団体 = mmActivePlugin.xActive団体;
      mm健診年度 = mmActivePlugin.x健診年度;
      label団体.Text = mmActive団体.名称;
      ucマイ条件1.mmVisibleToolPanel = true;
      uc条件検索1.mmVisible登録ボタン = true;

      //初期化
      doInit();

      //検索条件
      new System.Collections.Generic.List<mm70toolbox検索条件.uc検索部品Base>() {
        // Each control gets doInit and then doShow with the same group and year, in this list
        // order.
        ucフィルタ1, uc個人検索1, uc項目検索1, uc条件検索1, uc標準条件1, ucマイ条件1,
      }.ForEach(uc => {
        uc.doInit();
        uc.doShow(mmActive団体, mm健診年度, null);
      });
      Norrevo.Multimarker.Utils.Logging.mm50Log.doSave(mmActive団体, this.Text, $"FormMain Load");

    }

    private void doInit() {   
    }

    private void bt検索_Click(object sender, EventArgs e) {
      try {
        //フィルタ条件作成
        string sqlフィルタ = ucフィルタ1.mmGet検索条件().getSql();

        //選択されているタブによって、出力部分を変更する
        mm70toolbox検索条件.mm50検索条件Base 検索条件;

        // The tab is matched by its caption text, so changing a tab's Text in the designer sends
        // the search into the default branch and its error message.
        switch (tabControl2.SelectedTab.Text) {
          case "個人検索":
            検索条件 = uc個人検索1.mmGet検索条件();
            break;
          case "複数条件":
            検索条件 = uc条件検索1.mmGet検索条件();
            break;
          case "項目検索":
            検索条件 = uc項目検索1.mmGet検索条件();
            break;
          case "標準条件":
            検索条件 = uc標準条件1.mmGet検索条件();
            break;
          case "マイ条件":
            検索条件 = ucマイ条件1.mmGet検索条件();
            break;
          default:
            throw new System.ApplicationException("条件タブが選択されていません。");
        }

        string sql = "select count(*) from {table} where {sql検索条件}";
        // The condition is wrapped in parentheses so an OR inside it stays inside, e.g. filter "A"
        // and condition "B or C" give "A and (B or C)".
        string sql検索条件 = string.Format("{0} and ({1})", sqlフィルタ, 検索条件.getSql());

        // When the filter has no year the predicate is "1=1", which keeps the following " and "
        // valid; for a filter year of 2023 it is "[年度] = 2023".
        var sqlフィルタ年度 = (ucフィルタ1.mm健診年度 != default(DateTime)) ? $"[年度] = {ucフィルタ1.mm健診年度.Year}" : "1=1";
        sql検索条件 = mm70toolbox検索条件.mm検索条件Utils.sqlReplace(sql検索条件, mmActive団体);
        // The year predicate is added only to the query text, so sql検索条件 (later stored in cn.sql)
        // does not contain it; the year travels separately in cn.mm健診年度.
        sql = sql.Replace("{table}", mmActive団体.Tables.sql共通).Replace("{sql検索条件}", sqlフィルタ年度 + " and " + sql検索条件);
        /// 検索条件を抽出
        System.Data.DataTable dtCount = mm50simple.mm40Database.doSqlQuery(sql);

        LinkLabel link = new System.Windows.Forms.LinkLabel();
        link.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 24F, System.Drawing.FontStyle.Regular);
        link.AutoSize = true;
        // The count is the first column of the first row of the query result.
        link.Text = mm50simple.mm40Database.sqlCInt(dtCount.Rows[0][0]).ToString();

        // Snapshot of this search, kept on the link so it can be reopened and described later.
        mm条件ForSimpleList cn = new mm条件ForSimpleList() {
          mm健診年度 = ucフィルタ1.mm健診年度,
          sql = sql検索条件,
          mmフィルタ = ucフィルタ1.mmGet検索条件(),
          mm条件 = 検索条件
        };
        link.Tag = cn;
        link.LinkClicked += linkCount_LinkClicked;
        toolTip1.SetToolTip(link,cn.mmGetToolTips());

        // The newest link sits at index 0 at 24pt; before a new one is added, the previous newest
        // shrinks to 18pt, so only the latest result stands out.
        if (flowLayoutPanel1.Controls.Count > 0) {
          LinkLabel l = flowLayoutPanel1.Controls[0] as LinkLabel;
          l.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 18F, System.Drawing.FontStyle.Regular);
        }

        flowLayoutPanel1.Controls.Add(link);
        // Add appends at the end, so the new link is moved to index 0 to keep the history newest
        // first.
        flowLayoutPanel1.Controls.SetChildIndex(link, 0);
      } catch (Exception ex) {
        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void linkCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      try {
        LinkLabel l = (LinkLabel)sender;
        mm条件ForSimpleList cn = l.Tag as mm条件ForSimpleList;
        xShowSimpleList2(cn);
        Norrevo.Multimarker.Utils.Logging.mm50Log.doSave(mmActive団体, this.Text, $"LinkClick/{l.Name}", cn.sql);

      } catch (Exception ex) {
        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

    }

    /// <summary>
    /// Creates a new simple list plugin on each click and passes the group, the saved year and the
    /// condition SQL as its only argument; doInit is called before doShow.
    /// </summary>
    private void xShowSimpleList2(mm条件ForSimpleList cn) {
      try {
        mm50SimpleList.mmPlugin p = new mm50SimpleList.mmPlugin();
        mm50simple.mmPluginParameter pa = new mm50simple.mmPluginParameter() {
          団体 = mmActive団体,
          健診年度 = cn.mm健診年度,
          args = new string[] { cn.sql },
        };
        p.doInit();
        p.doShow(pa);
      } catch (Exception ex) {
        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private class mm条件ForSimpleList {
      internal DateTime mm健診年度 = new DateTime();
      internal string sql;
      internal mm70toolbox検索条件.mm50検索条件Base mmフィルタ;
      internal mm70toolbox検索条件.mm50検索条件Base mm条件;

      /// <summary>
      /// A default year shows as an empty year in the tooltip.
      /// </summary>
      internal string mmGetToolTips() {
        return $"年度 = {(mm健診年度 == default(DateTime) ? "" : mm健診年度.Year.ToString())}, フィルタ = {mmフィルタ.getSql()}, 条件 = {mm条件.getタイトル()}";
      }
    }

  }
}
