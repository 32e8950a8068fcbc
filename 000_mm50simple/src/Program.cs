/*
 * Starts the host program. Main reads 団体id/サーバ名 from the first argument and sets the server before
 * any database work. It then sets up the USB key, the folders and the group master, and passes a
 * group and a plugin DLL to doRunPlugin. doRunPlugin loads the plugin and opens the group in
 * mm50団体管理. It builds an empty host form and passes the group, its latest checkup fiscal year and
 * its KDB insurer to the plugin's doShow. The host then either embeds a panel gadget or polls
 * until the plugin's own windows close.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace mm50simple
{
    /// <summary>
    /// Multimarker 本体の起動（プラグインのホスト）
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// mm50simple.exe &lt;団体id&gt;/&lt;サーバ名&gt; [&lt;プラグイン&gt;.dll [引数…]]
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // Every failure in Main, including a non-numeric id from int.Parse, ends in the
                // single message box in the catch below.
                if (args.Length < 1) { throw new ApplicationException("コマンドライン引数が指定されていません。"); }
                // "3/SV01" splits into id 3 and server "SV01"; "3" alone or "3/a/b" gives a count
                // other than 2 and is rejected.
                string[] param = args[0].Split('/');
                if (param.Length != 2) { throw new ApplicationException("コマンドライン引数の指定が間違っています。"); }
                int id団体 = int.Parse(param[0]);
                // Must come before doInit, because mm40Database rebuilds its connection string
                // from mm50remote.ServerName on every call.
                mm50remote.ServerName = param[1];

                doInitUsb();
                doInit();

                if (args.Length < 2)
                {
                    // プラグインの指定がなければ団体管理
                    doRunPlugin(id団体 == 0 ? null : 団体一覧.get団体(id団体), "mm50Sv団体管理.dll", new string[0]);
                    return;
                }
                // Arguments after the DLL go to the plugin: "3/SV x.dll a b" passes { "a", "b" }.
                doRunPlugin(団体一覧.get団体(id団体), args[1], args.Skip(2).ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Multimarker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>プラグインを読み込んで表示し、その画面が閉じるまでホストの画面を動かす</summary>
        internal static void doRunPlugin(mm団体 dn, string dll, string[] args)
        {
            // A bare DLL name is looked up in the executable's folder; a rooted path is used as
            // given.
            string path = Path.IsPathRooted(dll) ? dll : Path.Combine(Application.StartupPath, dll);
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(path);
            // Opening the group first makes mm50団体管理.mmOpen団体 available to code the plugin runs,
            // such as mm70IsDeletedColumn.
            if (dn != null) mm50団体管理.doOpen(dn);

            // Enabled is found by reflection, so a plugin that has no bool Enabled property is let
            // through.
            PropertyInfo enabled = plugin.GetType().GetProperty("Enabled", typeof(bool));
            if (enabled != null && !(bool)enabled.GetValue(plugin))
            {
                throw new ApplicationException("このプラグインを使うにはライセンスが必要です。");
            }

            var host = new Form
            {
                Text = dn == null ? "Multimarker" : "Multimarker - " + dn.名称,
                Icon = 実行環境.AppIcon,
                BackColor = 実行環境.色設定.rz20テーマ色(1),
                StartPosition = FormStartPosition.CenterScreen,
            };
            // The host is shown before doShow so the plugin receives a live window as 親フォーム.
            host.Show();
            // Without a group the fiscal year is default(DateTime) and get保険者 returns null.
            DateTime 健診年度 = dn == null ? default(DateTime) : get最新健診年度(dn);
            plugin.doInit();
            plugin.doShow(new mmPluginParameter
            {
                団体 = dn,
                健診年度 = 健診年度,
                親フォーム = host,
                args = args,
                obj = get保険者(dn),
            });
            // パネル版のプラグインはガジェットをホストの画面に載せる。閉じるのは利用者
            mmGadgetFromPlugin gadget = (plugin as mmPluginWithPanel)?.mmGetGadget();
            // A panel plugin's gadget fills the host and is initialised after being added.
            // Application.Run then lasts until the user closes the host.
            if (gadget != null)
            {
                host.ClientSize = gadget.Size;
                host.Controls.Add(gadget);
                gadget.doInit();
                gadget.doShow(dn, 健診年度.Year);
                Application.Run(host);
                return;
            }
            // If the plugin left no owned forms and no other open window, there is nothing to wait
            // for, so the host closes without a message loop.
            if (host.OwnedForms.Length == 0 && Application.OpenForms.Count <= 1)
            {
                host.Close();
                return;
            }
            // プラグインの画面がすべて閉じたら終わる
            var timer = new Timer { Interval = 500 };
            // Every 500 ms the timer checks the open forms. Once the host is the only one left, it
            // stops and closes the host, which ends Application.Run below.
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Cast<Form>().All(f => f == host)) { timer.Stop(); host.Close(); }
            };
            timer.Start();
            Application.Run(host);
        }

        /// <summary>団体の健診データの最新の年度（なければ今の年度）の 4 月 1 日</summary>
        internal static DateTime get最新健診年度(mm団体 dn)
        {
            // The fiscal year begins in April: in January to March the previous calendar year is
            // used, and from April the current one.
            int y = DateTime.Today.Month >= 4 ? DateTime.Today.Year : DateTime.Today.Year - 1;
            if (mm40Database.ExistTable(dn.Tables.sql健診データ))
            {
                DataTable dt = mm40Database.doSqlQuery("select max([年度]) from [" + dn.Tables.sql健診データ + "]");
                // The largest 年度 in the checkup data replaces the default; an empty table gives
                // DBNull and keeps the April-based year.
                if (dt.Rows.Count > 0 && !(dt.Rows[0][0] is DBNull)) y = mm40Database.sqlCInt(dt.Rows[0][0]);
            }
            return new DateTime(y, 4, 1);
        }

        /// <summary>団体の KDB 保険者（KDB のプラグインが obj に受け取る）。保険者番号のない団体は null</summary>
        internal static kdbsimple.kdb保険者 get保険者(mm団体 dn)
        {
            // A group with a null or empty 保険者番号 gets no insurer.
            if (dn == null || dn.保険者番号.sqlCString() == "") return null;
            // The name is read only when kdb_保険者 exists. With a null connection get保険者 inserts a
            // blank row for an unknown number, and it always returns a row, so Rows[0] is present.
            string name = mm40Database.ExistTable("kdb_保険者") ? kdbsimple.kdb保険者一覧.get保険者(dn.保険者番号, null).Rows[0]["保険者名"].sqlCString() : "";
            return new kdbsimple.kdb保険者 { 保険者番号 = dn.保険者番号, 保険者名 = name };
        }

        /// <summary>USB ライセンスキーの初期化</summary>
        public static void doInitUsb()
        {
            mmHaspKey.doInit();
        }

        /// <summary>接続先（mm50remote.ServerName）を決めた後の初期化：フォルダとマスタ</summary>
        public static void doInit()
        {
            Directory.CreateDirectory(実行環境.フォルダ.設定フォルダ);
            Directory.CreateDirectory(実行環境.フォルダ.出力先フォルダ);
            団体一覧.sqlCreate団体マスタ();
        }
    }
}
