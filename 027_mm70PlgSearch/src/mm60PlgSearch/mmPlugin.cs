/*
 * Entry point that opens the search window. doShow copies the group and fiscal year from the
 * parameter into fields that FormMain reads on load. It opens the window only when the first
 * argument is "単年" or no argument is given. xGetGadget supplies the ucGadget dashboard panel.
 */
using System;
using System.Windows.Forms;
using Norrevo.Multimarker.Utils;

namespace mm60PlgSearch {
  public class mmPlugin : mm50simple.mmPluginWithPanel {
    #region < プロパティ >
    public int Status {
      get {
        return xStatus;
      }
    }

    public string Version {
      get { return mm50DllUtils.myAppVersion(); }
    }
    #endregion

    #region < 公開メソッド >
    #endregion

    #region < 非公開プロパティ>
    internal mm50simple.mm団体 xActive団体 = null;
    internal DateTime x健診年度 = new DateTime();
    internal int xStatus = 0;

    public override void doInit() {
    }

    public override void doShow(mm50simple.mmPluginParameter pa) {
      //パラメータ受け取り
      DateTime dt = pa.健診年度;
      Form fr = pa.親フォーム;
      xActive団体 = pa.団体;
      x健診年度 = pa.健診年度;
      string s区分 = "単年";
      // With no arguments the mode defaults to "単年"; any other first argument returns without
      // opening a window.
      if (pa.args != null && pa.args.Length >= 1) {
        s区分 = pa.args[0];
      }

      switch (s区分) {
        case "単年":
          break;
        default:
          return;
      }
      //パネル版起動時は単年度だけ


      FormMain f = new FormMain();
      // Must be assigned before Show, because Show raises Load, and Load reads this plugin's
      // fields.
      f.mmActivePlugin = this;
      f.Show(fr);
    }

    public string タイトル {
      get {
        return mm50DllUtils.myAppTitle();
      }
    }

    public string 説明 {
      get {
        return "＠＠＠";
      }
    }

    public bool Enabled {
      get {
        return true;
      }
    }

    protected override mm50simple.mmGadgetFromPlugin xGetGadget() {
      return new ucGadget();
    }
    #endregion
  }
}
