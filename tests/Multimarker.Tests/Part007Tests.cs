using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using kdbPlg疾病管理一覧;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>007 + 010 ＫＤＢ疾病管理一覧 in kdbTransfer_mm.exe: one person's history by year (persons.sql: A)</summary>
    [Collection("Database")]
    public class Part007Tests
    {
        /// <summary>What kdbTransfer_mm.exe's Main does after its licence check</summary>
        private static FormMain Open(mm団体 dn, string software, string key)
        {
            var plugin = new mmPlugin();
            plugin.doInit();
            plugin.doShow(new mmPluginParameter
            {
                団体 = dn,
                健診年度 = new DateTime(2023, 1, 1),
                親フォーム = null,
                args = new[] { software, key },
                obj = KdbTestData.保険者(dn),
            });
            plugin.xFormMain.Show();
            return (FormMain)plugin.xFormMain;
        }

        [Theory]
        [InlineData("Multimarker")]
        [InlineData("KDB")]
        public void shows_the_persons_checkups_with_risk_colours_and_KDB_receipts_by_year(string software)
        {
            mm団体 dn = KdbTestData.Create(software == "KDB" ? "39000072" : "39000071");
            string key = software == "KDB" ? "2" : KdbTestData.Count(string.Format(
                "select [健診_健診データ番号] from [mm40_d{0:000}_健診データ] where [年度] = 2023 and [個人_被保険者証等番号] = N'0001'", dn.id)).ToString();
            using (FormMain f = Open(dn, software, key))
            {
                Assert.Equal("佐藤　花子", Ui.Field<Label>(f, "lbl氏名").Text);
                Assert.Equal("女", Ui.Field<Label>(f, "lbl性別").Text);
                var dgv = Ui.Field<DataGridView>(f, "dgvElapsedTbl");
                var dt = (DataTable)dgv.DataSource;
                Assert.Equal(new[] { "2022:24.0:○:", "2023:27.5:○:○" },
                    dt.Rows.Cast<DataRow>().Select(r => string.Format("{0}:{1:0.0}:{2}:{3}", r["年度"], r["BMI"], r["高血圧症"], r["糖尿病"])).ToArray());
                Assert.False(dgv.Columns["SYS_Color_BMI"].Visible);
                Assert.Equal(実行環境.色設定.mm40判定値色(5), BackColor(f, dgv, 1, "BMI"));
                Assert.Equal(実行環境.色設定.mm40判定値色(6), BackColor(f, dgv, 1, "収縮期血圧"));
                Assert.Equal(Color.Empty, BackColor(f, dgv, 0, "BMI"));
            }
        }

        [Fact]
        public void kdbTransfer_mm_refuses_without_a_support_licence()
        {
            // the program's start, as 004 and 009 launch it; Mono's trace shows the message box it opens
            var psi = new ProcessStartInfo("mono", string.Format("--trace=M:System.Windows.Forms.MessageBox:Show \"{0}\" \"1/{1}/0/1\"",
                Path.Combine(Application.StartupPath, "kdbTransfer_mm.exe"), mm50remote.ServerName))
            { UseShellExecute = false, RedirectStandardOutput = true };
            string shown = null;
            var done = new ManualResetEventSlim();
            using (Process p = Process.Start(psi))
            {
                p.OutputDataReceived += (s, e) => { if (e.Data == null || e.Data.Contains("MessageBox:Show")) { shown = e.Data; done.Set(); } };
                p.BeginOutputReadLine();
                done.Wait(TimeSpan.FromSeconds(60));
                if (!p.HasExited) p.Kill();
            }
            Assert.Contains("[STRING:", shown);
            Assert.Contains(":このボタンを使うにはサポートライセンスが必要です。]", shown);
        }

        private static Color BackColor(FormMain f, DataGridView dgv, int row, string column)
        {
            var e = new DataGridViewCellFormattingEventArgs(dgv.Columns[column].Index, row, dgv[column, row].Value, typeof(string), new DataGridViewCellStyle());
            typeof(FormMain).GetMethod("dgvElapsedTbl_CellFormatting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { dgv, e });
            return e.CellStyle.BackColor;
        }
    }
}
