/*
 * Tests the 健診と医療の受診状況 plugin: the summary grid, the list that opens from a count link, the detail
 * window and the HTML/Excel export. Each test builds its own 団体 with a distinct 保険者番号 through
 * KdbTestData.Create. Open initialises the plugin, shows it for fiscal year 2023 and returns the
 * FormMain it opened. Counts flattens the summary grid into strings. OpenList calls the grid's
 * private cell handler by reflection and returns the FormExtractor window that appears.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using kdbPlg受診状況;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>004 健診と医療の受診状況: the summary, its drill-down list and the HTML export (persons.sql: A, B, C, D)</summary>
    [Collection("Database")]
    public class Part004Tests
    {
        private static FormMain Open(mm団体 dn)
        {
            var plugin = new mmPlugin();
            plugin.doInit();
            // 健診年度 is April 2023, which matches the [年度] = 2023 that the list test uses in its
            // expected query.
            plugin.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = new DateTime(2023, 4, 1), obj = KdbTestData.保険者(dn) });
            return KdbTestData.Window<FormMain>();
        }

        private static string[] Counts(FormMain f)
        {
            var dt = (DataTable)Ui.Field<DataGridView>(f, "dgvy医療受診状況x健診受診状況").DataSource;
            return dt.Rows.Cast<DataRow>().Select(r => string.Format("{0}:{1}/{2}", r["group_name"].ToString().Trim('　'), r["健診受診"], r["健診未受診"])).ToArray();
        }

        [Fact]
        public void summary_counts_checkups_by_medical_attendance_and_refilters_by_sex()
        {
            mm団体 dn = KdbTestData.Create("39000041");
            using (FormMain f = Open(dn))
            {
                Assert.Equal(new[] { "医療受診:1/1", "(内訳)生活習慣病:1/", "(内訳)その他:/1", "医療未受診:1/1" }, Counts(f));
                // Changing the sex filter refilters the grid at once, with no button click, so
                // Counts sees the new numbers straight away.
                Ui.Field<ComboBox>(f, "cb性別").SelectedIndex = 2;      // 女: A and C
                Assert.Equal(new[] { "医療受診:1/", "(内訳)生活習慣病:1/", "(内訳)その他:/", "医療未受診:1/" }, Counts(f));
            }
        }

        /// <summary>Clicks the count of row 医療受診, column 健診受診 (A) and returns the list it opens</summary>
        private static FormExtractor OpenList(FormMain f)
        {
            var dgv = Ui.Field<DataGridView>(f, "dgvy医療受診状況x健診受診状況");
            // The handler is private, so it is invoked by reflection; DataGridViewCellEventArgs(2,
            // 0) means column index 2, row index 0.
            typeof(FormMain).GetMethod("dgvy医療受診状況x健診受診状況_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { dgv, new DataGridViewCellEventArgs(2, 0) });
            return KdbTestData.Window<FormExtractor>();
        }

        [Fact]
        public void a_count_link_lists_its_people_with_their_Multimarker_and_KDB_records()
        {
            mm団体 dn = KdbTestData.Create("39000042");
            using (FormMain f = Open(dn))
            {
                using (FormExtractor x = OpenList(f))
                {
                    var dt = (DataTable)Ui.Field<DataGridView>(x, "dgvExtractor").DataSource;
                    DataRow a = Assert.Single(dt.Rows.Cast<DataRow>());
                    Assert.Equal("0001", a["被保険者証番号"]);
                    // The expected 健診データ番号 is read from the database, because the number is
                    // assigned on insert and is not fixed in the fixture.
                    Assert.Equal(KdbTestData.Count(string.Format("select [健診_健診データ番号] from [mm40_d{0:000}_健診データ] where [年度] = 2023 and [個人_被保険者証等番号] = N'0001'", dn.id)), a["SYS_健診データ番号"]);
                    Assert.Equal(2, a["SYS_ＫＤＢデータ番号"]);
                    Assert.Equal("1件", Ui.Field<Label>(x, "lbl件数").Text);
                    // The filter text shows the condition the list was opened with, here medical
                    // attendance in the year.
                    Assert.Contains("d.[当該年（医療受診）] is not null", Ui.Field<TextBox>(x, "txt絞り込み条件").Text);
                    Assert.True(Ui.Field<Button>(x, "btnKDB疾病管理一覧").Enabled);
                }
            }
        }

        [Fact]
        public void the_detail_button_loads_mm70Plg個人詳細_and_shows_the_chosen_persons_record()
        {
            mm団体 dn = KdbTestData.Create("39000044");
            using (FormMain f = Open(dn))
            using (FormExtractor x = OpenList(f))
            {
                // Ui.Run records any message box; the detail window is then the most recently
                // opened form.
                var ui = Ui.Run(() => Ui.Click(x, "btnMM詳細_Click"));
                Assert.Empty(ui.Messages);
                using (Form detail = Application.OpenForms.Cast<Form>().Last())
                {
                    Assert.Equal("個人詳細 - 佐藤　花子", detail.Text);
                    Assert.Single(detail.Controls.OfType<mm70Plg個人詳細.uc心血管リスク層別化>());
                }
            }
        }

        [Fact]
        public void the_summary_is_written_as_html_and_opened_in_Excel()
        {
            mm団体 dn = KdbTestData.Create("39000043");
            var excel = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel"));
            // Old export sheets are removed so that Assert.Single below finds only the file
            // written by this run.
            if (excel.Exists) foreach (FileInfo old in excel.GetFiles("*_健診と医療の受診状況.tsv")) old.Delete();
            using (FormMain f = Open(dn))
            {
                var ui = Ui.Run(() => Ui.Click(f, "btnエクセル出力_Click"));
                Assert.Empty(ui.Messages);
            }
            string html = File.ReadAllText(Path.Combine(dn.出力先フォルダ, "KDB分析ソフト", "健診と医療の受診状況", "健診と医療の受診状況.html"));
            Assert.Contains("<th>健診受診</th>", html);
            // Newlines are normalised, because the HTML is written with the platform's
            // Environment.NewLine.
            Assert.Contains("<td>医療未受診</td>\r\n<td>1</td>\r\n<td>1</td>".Replace("\r\n", Environment.NewLine), html);
            FileInfo sheet = Assert.Single(excel.GetFiles("*_健診と医療の受診状況.tsv"));      // the Excel stand-in writes what it shows
            // The sheet repeats the HTML row as tab-separated values.
            Assert.Contains("医療未受診\t1\t1", File.ReadAllText(sheet.FullName));
        }
    }
}
