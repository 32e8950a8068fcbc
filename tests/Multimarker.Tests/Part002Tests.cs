/*
 * Tests the kdbCsv menu program in two ways. Start and WaitFor run kdbCsv.exe as a separate mono
 * process and read traced calls of FormMain_Load and MessageBox.Show from its standard output, so
 * a test can see whether the window loaded or which message was shown. Open builds FormMain in
 * this process around an mmPlugin holding the 団体 and its insurer, and the tests click its buttons
 * through Ui and check the messages and the windows it opens. Each test that uses KdbTestData
 * passes a different insurer number, so the tables it creates do not clash between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using kdbCsv;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>002 KDB分析ソフト (kdbCsv.exe): the start that creates the KDB tables, the menu's buttons</summary>
    [Collection("Database")]
    public class Part002Tests
    {
        /// <summary>
        /// Report tables that a first start must create for the insurer, each checked below as
        /// kdb_&lt;保険者番号&gt;_&lt;name&gt;.
        /// </summary>
        private static readonly string[] Reports = { "058_疾病管理一覧（糖尿病）_A", "059_疾病管理一覧（脳卒中）_A", "060_疾病管理一覧（虚血性心疾患）_A",
            "066_疾病管理一覧（高血圧症）_A", "067_疾病管理一覧（脂質異常症）_A", "068_疾病管理一覧（慢性腎臓病）_A", "xxx_ReportsAggregated_A" };

        /// <summary>kdbCsv.exe "id/server" under mono; its trace lines of the window's Load and of message boxes go to the handler</summary>
        private static Process Start(string arg, Action<string> traced)
        {
            // mono's --trace option with M: filters prints calls of those two methods to standard
            // output; both the program path and the "id/server" argument are quoted.
            var psi = new ProcessStartInfo("mono", string.Format("--trace=M:kdbCsv.FormMain:FormMain_Load,M:System.Windows.Forms.MessageBox:Show \"{0}\" \"{1}\"",
                Path.Combine(Application.StartupPath, "kdbCsv.exe"), arg))
            { UseShellExecute = false, RedirectStandardOutput = true };
            // UseShellExecute is false because output can only be redirected without the shell.
            Process p = Process.Start(psi);
            // e.Data is null once output ends; all other lines are dropped, so the handler only
            // sees the two traced methods.
            p.OutputDataReceived += (s, e) => { if (e.Data != null && (e.Data.Contains("FormMain_Load") || e.Data.Contains("MessageBox:Show"))) traced(e.Data); };
            // Reading starts only after the handler is attached, so no traced line is missed.
            p.BeginOutputReadLine();
            return p;
        }

        /// <summary>
        /// Keeps only the first traced line, waits at most 60 seconds for it, and then ends the
        /// process; the result is null if nothing was traced in time.
        /// </summary>
        private static string WaitFor(Func<Action<string>, Process> start)
        {
            string line = null;
            var done = new ManualResetEventSlim();
            using (Process p = start(l => { if (line == null) { line = l; done.Set(); } }))
            {
                done.Wait(TimeSpan.FromSeconds(60));
                // The process is killed so that a window or message box does not outlive the test.
                if (!p.HasExited) p.Kill();
            }
            return line;
        }

        [Fact]
        public void the_start_creates_the_KDB_tables_and_view_of_the_団体s_保険者_and_a_second_start_is_refused()
        {
            // Created directly rather than through KdbTestData, so the insurer's KDB tables do not
            // exist before the start, as the next assertion checks.
            int id = mm50団体管理.doCreate団体(new mm団体 { 名称 = "KDB分析", 保険者番号 = "39000021", 個人識別キー = "個人_被保険者証等番号+個人_生年月日" });
            Assert.False(mm40Database.ExistTable("kdb_39000021_被保険者管理台帳"));
            string first = null, second = null;
            var loaded = new ManualResetEventSlim();
            // The first process is kept running while the second start is tried, so the second one
            // finds an instance already running.
            using (Process p = Start(id + "/" + mm50remote.ServerName, l => { first = l; loaded.Set(); }))
            {
                try
                {
                    loaded.Wait(TimeSpan.FromSeconds(60));
                    Assert.Contains("FormMain_Load", first);                      // not refused: the SQL stand-in and the tests run under mono too
                    // By the time Load is traced, every report table and both 被保険者管理台帳 objects
                    // must exist.
                    foreach (string t in Reports.Concat(new[] { "被保険者管理台帳", "被保険者管理台帳_疾病_v" }))
                    {
                        Assert.True(mm40Database.ExistTable("kdb_39000021_" + t), t);
                    }
                    // The start must register the insurer exactly once in kdb_保険者.
                    Assert.Equal(1, KdbTestData.Count("select count(*) from [kdb_保険者] where [保険者番号] = N'39000021'"));

                    second = WaitFor(h => Start(id + "/" + mm50remote.ServerName, h));
                }
                finally
                {
                    // Killed in finally so a failed assertion does not leave the first instance
                    // running.
                    if (!p.HasExited) p.Kill();
                }
            }
            // The second start's first traced call is expected to be the message box, with its
            // text appearing in the trace line.
            Assert.Contains(":すでに起動されています。]", second);
        }

        [Fact]
        public void a_start_without_the_server_part_says_so()
        {
            // "1" has no "/server" part, so the program reports a command line error instead of
            // loading.
            string shown = WaitFor(h => Start("1", h));
            Assert.Contains(":KDB分析ソフトエラーが発生しました（コマンドライン引数の指定が間違っています。）]", shown);
        }

        /// <summary>The menu as Program.Main opens it for the 団体 (its buttons are clicked: the handlers take the button from sender)</summary>
        private static FormMain Open(mm団体 dn)
        {
            // A default DateTime is given as 健診年度.
            var plugin = new kdbCsv.mmPlugin { xActive団体 = dn, x健診年度 = new DateTime() };
            plugin.xkdbActive保険者 = KdbTestData.保険者(dn);
            plugin.xkdbActive保険者番号 = dn.保険者番号;
            plugin.xkdbActive保険者名 = "テスト町";
            // Show rather than ShowDialog, so the test goes on while the menu is open; the
            // caller's using disposes it.
            var f = new FormMain { mmActivePlugin = plugin };
            f.Show();
            return f;
        }

        [Fact]
        public void the_menu_opens_台帳管理_and_受診状況_and_shows_the_保険者()
        {
            mm団体 dn = KdbTestData.Create("39000022");
            using (FormMain f = Open(dn))
            {
                Assert.Equal("テスト町", Ui.Field<Label>(f, "lbl保険者名").Text);
                Assert.Empty(Ui.Run(() => Ui.Field<Button>(f, "btn台帳管理").PerformClick()).Messages);
                // The newest window of that type must be owned by the menu; disposing it closes it
                // before the next click.
                using (var w = KdbTestData.Window<kdbPlg台帳管理_被保険者管理台帳.FormMain>()) Assert.Same(f, w.Owner);
                Assert.Empty(Ui.Run(() => Ui.Field<Button>(f, "btn受診状況").PerformClick()).Messages);
                using (var w = KdbTestData.Window<kdbPlg受診状況.FormMain>()) Assert.Same(f, w.Owner);
            }
        }

        [Fact]
        public void 疾病管理_and_the_予防プログラム_refuse_without_a_support_licence()
        {
            mm団体 dn = KdbTestData.Create("39000023");
            using (FormMain f = Open(dn))
            {
                // Ui.Answer(DialogResult.OK) answers the message box; the two buttons report the
                // missing licence with different texts.
                var ui = Ui.Run(() => Ui.Field<Button>(f, "btn疾病管理").PerformClick(), Ui.Answer(DialogResult.OK));
                Assert.Equal(new[] { "KDB分析ソフトエラーが発生しました（サポートライセンス番号が登録されていません。）" }, ui.Messages);
                ui = Ui.Run(() => Ui.Field<Button>(f, "btn糖尿病性腎症重症化予防プログラム").PerformClick(), Ui.Answer(DialogResult.OK));
                Assert.Equal(new[] { "サポートライセンス番号が登録されていません。" }, ui.Messages);
                // After the refusal, neither plug-in window may be open.
                Assert.Empty(Application.OpenForms.OfType<kdbPlg疾病管理.FormMain>());
                Assert.Empty(Application.OpenForms.OfType<kdbPlg対象者表.FormMain>());
            }
        }

        [Fact]
        public void the_CSV_button_starts_the_import_program_for_the_団体_and_waits_for_it()
        {
            mm団体 dn = KdbTestData.Create("39000024");
            string started = null;
            // the import program's window stays until closed: the user closes it (here: it is ended once seen)
            var watcher = new Thread(() =>
            {
                // 600 rounds with a 100 ms sleep give the import program about 60 seconds to
                // appear.
                for (int i = 0; i < 600 && started == null; i++)
                {
                    foreach (Process p in Process.GetProcesses())
                    {
                        string cmd;
                        // /proc/<pid>/cmdline separates arguments with NUL, turned into spaces
                        // here; a process that ends between listing and reading throws IOException
                        // and is skipped.
                        try { cmd = File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\0', ' '); }
                        catch (IOException) { continue; }
                        // Matched by program name together with the "id/server" argument of this
                        // 団体.
                        if (!cmd.Contains("kdbCsv取り込み.exe " + dn.id + "/" + mm50remote.ServerName)) continue;
                        started = cmd;
                        // Ending the import program releases the click handler, which waits for
                        // it.
                        p.Kill();
                    }
                    Thread.Sleep(100);
                }
            });
            using (FormMain f = Open(dn))
            {
                // The watcher runs before the click because the click does not return until the
                // import program ends.
                watcher.Start();
                var ui = Ui.Run(() => Ui.Field<Button>(f, "btnCSVファイル取り込み").PerformClick());
                watcher.Join();
                Assert.Empty(ui.Messages);
                // The button must be usable again once the import program has ended.
                Assert.True(Ui.Field<Button>(f, "btnCSVファイル取り込み").Enabled);
            }
            // The program must be started from the application's own folder through the "." path.
            Assert.Contains(Path.Combine(Application.StartupPath, ".", "kdbCsv取り込み.exe"), started);
        }
    }
}
