/*
 * Tests the diabetes register plug-in. Started through Program.Main without a licence it shows one
 * refusal message, and doInit throws. xSearch bypasses that check by calling doShow directly, then
 * runs a search through the 絞り込み dialog. The register tests check the rows and colours of the
 * result grid, the district filter, the HTML and tab-separated export, the three-year mini table,
 * and opening the personal detail of the latest record. Each instance builds its own 団体 with
 * 経年データ.doCreate, and Dispose closes both register and detail windows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm70Plg糖尿病管理台帳;
using Xunit;

namespace Multimarker.Tests
{
    [Collection("Database")]
    public class Part026Tests : IDisposable
    {
        private readonly mm団体 dn = 経年データ.doCreate("台帳町" + Guid.NewGuid().ToString("N").Substring(0, 6));

        public void Dispose()
        {
            // Closes register windows and any detail window that btShowRz opened, copying the list
            // before closing.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FormMain || f.Controls.OfType<mm70Plg個人詳細.uc心血管リスク層別化>().Any()).ToList()) f.Close();
        }

        [Fact]
        public void from_the_start_the_register_is_refused_for_want_of_a_licence()
        {
            // The first argument joins the group id and server name with "/". Ui.Answer clicks OK
            // on the single message box that Main shows.
            var ui = Ui.Run(() => mm50simple.Program.Main(new[] { dn.id + "/" + mm50remote.ServerName, "mm70Plg糖尿病管理台帳.dll" }), Ui.Answer(DialogResult.OK));
            Assert.Equal("このプラグインを使うにはライセンスが必要です。", Assert.Single(ui.Messages));

            // Calling doInit directly gives the same refusal as an ApplicationException.
            var ex = Assert.Throws<ApplicationException>(() => new mmPlugin().doInit());
            Assert.Equal("サポートライセンス番号が登録されていません。", ex.Message);
        }

        /// <summary>the register's window behind the licence check (doShow without doInit), after a search with the 絞り込み dialog</summary>
        private FormMain xSearch(int 過去条件, string 地区表示, string 地区)
        {
            new mmPlugin().doShow(new mmPluginParameter { 団体 = dn, 健診年度 = new DateTime(2023, 4, 1) });
            FormMain f = Application.OpenForms.OfType<FormMain>().Last();
            // The district display has to be set before the search; its value decides whether the
            // dialog's district choice is used.
            Ui.Field<ComboBox>(f, "cmb地区表示").SelectedItem = 地区表示;
            var ui = Ui.Run(() => Ui.Click(f, "bt検索_Click"), dialog =>
            {
                // 過去条件 is the index in the dialog's first combo. In these tests index 1 gives 5
                // year columns and index 4 gives 10.
                Ui.Field<ComboBox>(dialog, "comboBox1").SelectedIndex = 過去条件;
                // The district is set only when one is given; otherwise the combo keeps its
                // default.
                if (地区 != null) Ui.Field<ComboBox>(dialog, "comboBox2").SelectedValue = 地区;
                Ui.Click(dialog, "button1_Click");
            });
            // A successful search shows no message box.
            Assert.Empty(ui.Messages);
            return f;
        }

        [Fact]
        public void five_years_of_the_people_whose_hba1c_reached_6_5_seven_rows_each()
        {
            FormMain f = xSearch(1, "なし", null);

            var gr = Ui.Field<DataGridView>(f, "dataGridView1");
            // Only P001 reached 6.5; P002's highest value is 5.7. The count is 1 and the person
            // fills 7 rows.
            Assert.Equal("1件", Ui.Field<Label>(f, "label件数").Text);
            Assert.Equal(7, gr.Rows.Count);
            // 13 leading columns, then one column per year (5), then 4 more.
            Assert.Equal(13 + 5 + 4, gr.Columns.Count);
            Assert.Equal("健診 太郎", gr.Rows[0].Cells[6].Value);
            DataGridViewRow hb = gr.Rows[1];
            Assert.Equal("HbA1c_NGSP", hb.Cells[12].Value);
            // Cells 13 to 17 hold 2019 to 2023 in order, matching 経年データ.HbA1c太郎.
            Assert.Equal(経年データ.HbA1c太郎, Enumerable.Range(13, 5).Select(c => Convert.ToDouble(hb.Cells[c].Value)).ToArray());
            Assert.Equal(実行環境.色設定.mm40判定値色(5), hb.Cells[15].Style.BackColor);   // 2021: 6.8
            Assert.Equal(Color.Empty, hb.Cells[14].Style.BackColor);                       // 2020: 6.4
            // Cell 18 joins the five yearly judgments: 6.0 and 6.4 give 2; 6.8, 7.2 and 6.9 give
            // 5.
            Assert.Equal("2,2,5,5,5", hb.Cells[18].Value);
        }

        [Fact]
        public void ten_years_and_a_district_keep_only_that_districts_people()
        {
            FormMain f = xSearch(4, "地区名", "北地区");
            var gr = Ui.Field<DataGridView>(f, "dataGridView1");
            Assert.Equal(7, gr.Rows.Count);
            // Ten year columns (2014–2023) move 2023 to cell 13 + 9 = 22, where P001's last value
            // 6.9 sits.
            Assert.Equal(13 + 10 + 4, gr.Columns.Count);
            Assert.Equal("北地区", gr.Rows[0].Cells[1].Value);
            Assert.Equal("あり", Ui.Field<Label>(f, "label絞込み").Text);
            // 2014–2018 have no check-up, 2019–2023 do
            Assert.True(Enumerable.Range(13, 5).All(c => gr.Rows[1].Cells[c].Value is DBNull));
            Assert.Equal(6.9, Convert.ToDouble(gr.Rows[1].Cells[22].Value));

            // P002 is the only person of 南地区, so no rows are listed.
            f = xSearch(4, "地区名", "南地区");
            Assert.Empty(Ui.Field<DataGridView>(f, "dataGridView1").Rows.Cast<DataGridViewRow>());
        }

        [Fact]
        public void the_export_writes_the_register_as_html_and_opens_it_in_excel()
        {
            // With index 0 both people appear in the export.
            FormMain f = xSearch(0, "なし", null);
            string excel = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel");
            DateTime before = DateTime.Now.AddSeconds(-1);

            var ui = Ui.Run(() => Ui.Click(f, "btExcel_Click"));

            Assert.Empty(ui.Messages);
            // The HTML goes to a fixed file name in the output folder; the tab-separated copy goes
            // to Documents/Multimarker/Excel.
            string html = File.ReadAllText(Path.Combine(実行環境.フォルダ.出力先フォルダ, "temp糖尿病管理台帳.html"));
            Assert.Contains("<h1>糖尿病管理台帳</h1>", html);
            Assert.Contains("健診 花子", html);
            string tsv = Directory.GetFiles(excel, "*.tsv").Where(p => File.GetLastWriteTime(p) >= before).Single();
            string text = File.ReadAllText(tsv);
            Assert.Contains("健診 太郎", text);
            Assert.Contains("健診 花子", text);
            Assert.Contains("7.2", text);
        }

        [Fact]
        public void the_mini_table_shows_three_years_of_the_selected_person()
        {
            FormMain f = xSearch(1, "なし", null);
            Ui.Field<CheckBox>(f, "ckShow経年表").Checked = true;

            var uc = Ui.Field<mm50toolbox.uc個人経年表３年分>(f, "uc個人経年表３年分1");
            var gr = Ui.Field<DataGridView>(uc, "gr経年");
            // The mini table shows the three years ending at 健診年度 2023, after a "*" column for the
            // item names.
            Assert.Equal(new[] { "*", "2021", "2022", "2023" }, gr.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
            DataGridViewRow hb = gr.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "ＨｂＡ１ｃ_ＮＧＳＰ");
            // Cell 2 is 2022, where P001's 7.2 carries the blood-sugar drug prefix.
            Assert.Equal("薬 7.2", hb.Cells[2].Value);
        }

        [Fact]
        public void the_detail_button_opens_the_personal_detail_of_the_latest_record()
        {
            FormMain f = xSearch(1, "なし", null);
            var ui = Ui.Run(() => Ui.Click(f, "btShowRz_Click"));

            Assert.Empty(ui.Messages);
            Form detail = Application.OpenForms.Cast<Form>().Single(x => x.Controls.OfType<mm70Plg個人詳細.uc心血管リスク層別化>().Any());
            Assert.Equal("個人詳細 - 健診 太郎", detail.Text);
            // The latest record is 2023, i = 4, and 4 % 3 = 1, so the risk was stored as 中リスク
            // rather than 高リスク.
            Assert.Equal("中リスク", Ui.Field<Label>(detail.Controls[0], "label層別化").Text);   // 2023: the latest record
        }
    }
}
