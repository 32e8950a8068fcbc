/*
 * Tests the simple list window against the three-person fixture from Part018Tests. Each test opens
 * the window through its plugin's doInit and doShow, with the fiscal year fixed. The constructor
 * and Dispose both reset the per-user settings, so a column order or flag saved by 適用 cannot
 * change the grid of a later test. The helpers open the window, read a grid column as strings, and
 * tick rows by name. One helper runs the private cell-formatting handler on a built event to read
 * the colour it would paint. Buttons are driven through their private click handlers by name, and
 * the tests check labels, columns, saved settings and the windows that open.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 020 一覧表示（mm50SimpleList）：027 の検索と同じく mmPlugin.doShow から開く（本体からはライセンスの確かめで断られる）。
    /// 団体は 018 の試験データ（3 人 5 回の健診と判定結果、健診データ番号 1 山田2012 2 山田2022 3 山田2023 4 佐藤2023 5 鈴木2023）。
    /// </summary>
    [Collection("Database")]
    public class Part020Tests : IDisposable
    {
        /// <summary>
        /// Shown by the constructor and passed as the parent form; Dispose closes it only after
        /// every other open form.
        /// </summary>
        private readonly Form host = new Form();

        public Part020Tests()
        {
            // Settings are cleared before the window is ever opened, so values saved by an earlier
            // test cannot seed its layout.
            x設定().Reset();
            host.Show();
        }

        public void Dispose()
        {
            // ToList takes a copy first, because closing a form removes it from
            // Application.OpenForms while the loop would still be walking that collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) f.Close();
            host.Close();
            x設定().Reset();
        }

        /// <summary>020 の Properties.Settings（利用者ごとに保存される表示項目の設定）</summary>
        internal static ApplicationSettingsBase x設定()
        {
            // The Settings class is looked up by name in the plugin's assembly. Its static Default
            // property is read with a null target, as a static property needs.
            return (ApplicationSettingsBase)typeof(mm50SimpleList.mmPlugin).Assembly.GetType("mm50SimpleList.Properties.Settings")
                .GetProperty("Default").GetValue(null);
        }

        /// <summary>027 と同じく一覧表示を開き（2023 年度）、その画面を返す</summary>
        internal static Form x一覧(mm団体 dn, Form host, params string[] args)
        {
            var p = new mm50SimpleList.mmPlugin();
            // doInit is called before doShow, the same order the other plugin tests use.
            p.doInit();
            p.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = new DateTime(2023, 4, 1), 親フォーム = host, args = args });
            // Last picks the most recently opened list window, so a window left from an earlier
            // call is not returned.
            return Application.OpenForms.Cast<Form>().Last(f => f.GetType().FullName == "mm50SimpleList.FormMain");
        }

        internal static DataGridView x表(Form fm) { return Ui.Field<DataGridView>(fm, "dgv一覧"); }

        internal static string[] x列(Form fm, string name)
        {
            // Convert.ToString turns a null or DBNull cell into "", which is how an empty 保健指導
            // cell compares in the second test.
            return x表(fm).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[name].Value)).ToArray();
        }

        /// <summary>名前漢字の行に☑を付ける</summary>
        internal static void x選ぶ(Form fm, params string[] 名前)
        {
            foreach (DataGridViewRow r in x表(fm).Rows)
            {
                // Only exact name matches are ticked; a name that matches no row ticks nothing and
                // raises no error.
                if (名前.Contains(Convert.ToString(r.Cells["名前漢字"].Value))) r.Cells["GUI_CHECK"].Value = true;
            }
        }

        private static System.Drawing.Color x色(Form fm, int row, string column)
        {
            DataGridView dgv = x表(fm);
            // A fresh DataGridViewCellStyle starts with the default BackColor, so any other colour
            // afterwards comes from the handler.
            var e = new DataGridViewCellFormattingEventArgs(dgv.Columns[column].Index, row, dgv.Rows[row].Cells[column].Value, typeof(string), new DataGridViewCellStyle());
            // The private handler is called directly with the grid as sender, so the grid does not
            // have to paint.
            fm.GetType().GetMethod("dgv一覧_CellFormatting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { dgv, e });
            // When the handler leaves the style alone, this equals the default colour, which is
            // the case checked for row 0.
            return e.CellStyle.BackColor;
        }

        [Fact]
        public void 一覧は絞り込みと並び順の健診を出し判定値で色を付け選んだ人の氏名欄を出す()
        {
            mm団体 dn = Part018Tests.x団体();
            // With the male filter and the fiscal year, only exams 3 and 5 of the five remain,
            // sorted by kana.
            Form fm = x一覧(dn, host, "[個人_性別] = 1", "[個人_名前カナ]", "男性");

            Assert.Equal(new[] { "鈴木 一郎", "山田 太郎" }, x列(fm, "名前漢字"));
            Assert.Equal(new[] { "5", "3" }, x列(fm, "SYS_MM_ID"));
            Assert.Equal("男性", Ui.Field<Label>(fm, "lbl条件").Text);
            Assert.Equal("2件", Ui.Field<Label>(fm, "lbl件数").Text);
            // Every SYS_ column stays in the grid for the code to use but is never shown.
            Assert.All(x表(fm).Columns.Cast<DataGridViewColumn>().Where(c => c.Name.StartsWith("SYS_")), c => Assert.False(c.Visible));
            // 山田さんの収縮期血圧は判定 6、ＢＭＩは 5、鈴木さんのＢＭＩは 4 未満（色なし）
            Assert.Equal(実行環境.色設定.mm40判定値色(6), x色(fm, 1, "収縮期血圧"));
            Assert.Equal(実行環境.色設定.mm40判定値色(5), x色(fm, 1, "ＢＭＩ"));
            Assert.Equal(new DataGridViewCellStyle().BackColor, x色(fm, 0, "拡張期血圧"));

            // Moving the current cell to a row is what fills the name label with name, sex, age
            // and era-style birth date.
            x表(fm).CurrentCell = x表(fm).Rows[1].Cells["名前漢字"];
            Assert.Equal("山田 太郎（男）63歳 昭和35/05/03生", Ui.Field<Label>(fm, "lbl氏名").Text);
        }

        [Fact]
        public void 表示項目は設定に保存され列順と保健指導のフラグ列で一覧を作り直す()
        {
            mm団体 dn = Part018Tests.x団体();
            // The delete before the insert lets id 91 be inserted again on every run without a key
            // clash.
            mm40Database.doSqlExec("delete from [mm40_optHg_m保健指導区分_v] where [id] = 91");
            mm40Database.doSqlExec("insert into [mm40_optHg_m保健指導区分_v] ([id], [title], [頭文字]) values (91, N'積極的支援', N'積')");
            // Exam 3 gets category 91 with initial 積 and exam 4 gets a row with a null category.
            // The grid sorted by exam number then reads 積 for 3, 保 for 4 and "" for 5, which has
            // no row.
            mm40Database.doSqlExec(string.Format("insert into [{0}] ([健診ID], [保健指導区分]) values (3, 91), (4, null)", dn.Tables保健指導.sql保健指導));
            Form fm = x一覧(dn, host, "1=1", "[健診_健診データ番号]");
            Assert.Equal(new[] { "積", "保", "" }, x列(fm, "保健指導"));

            Ui.Field<RadioButton>(fm, "rdo列順").Checked = true;
            Ui.Field<ComboBox>(fm, "cmb列順").SelectedItem = "基本";
            Ui.Field<CheckBox>(fm, "chkフラグ保健指導").Checked = false;
            // 適用 rebuilds the grid from the chosen column order and flags.
            Ui.Run(() => Ui.Click(fm, "btn適用_Click"));

            string[] 見える列 = x表(fm).Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).ToArray();
            // With the flag cleared, no 保健指導 column appears among the visible ones.
            Assert.Equal(new[] { "GUI_CHECK", "GUI_BM_IMG", "危険因子個数", "重症化_因子数", "重症化_メタボ", "重症化_血圧", "重症化_血糖", "重症化_脂質", "重症化_心電図", "重症化_腎臓",
                "レセプト", "個人_名前漢字", "個人_名前カナ", "個人_性別", "個人_年度末年齢", "実施年月日", "身長", "体重", "腹囲", "ＢＭＩ", "収縮期血圧", "拡張期血圧" }, 見える列);
            // The hidden SYS_ＢＭＩ column survives the rebuild even though ＢＭＩ is the only visible
            // BMI column.
            Assert.Contains("SYS_ＢＭＩ", x表(fm).Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.Equal("基本", x設定()["列順名"]);
            Assert.Equal(false, x設定()["列順標準"]);
            Assert.Equal(false, x設定()["flag保健指導"]);

            // 選んでいない列順は断る
            Ui.Field<ComboBox>(fm, "cmb列順").SelectedIndex = -1;
            // A SelectedIndex of -1 means no column order is chosen, so 適用 answers with a message
            // instead of rebuilding.
            Ui ui = Ui.Run(() => Ui.Click(fm, "btn適用_Click"), Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "列順を選んでください。" }, ui.Messages);

            // 列順の編集は 030 の列順設定を開く
            bool 列順設定 = false;
            // The handler only records whether the opened form holds the column-order control,
            // then closes it so the test can go on.
            Ui.Run(() => Ui.Click(fm, "btn列順編集_Click"), f => { 列順設定 = f.Controls.OfType<mmToolboxList列順.uc列順設定>().Any(); f.Close(); });
            Assert.True(列順設定);
        }

        [Fact]
        public void 帳票印刷はチェックした健診を一覧の並びで帳票印刷の画面に渡す()
        {
            mm団体 dn = Part018Tests.x団体();
            // Sorting by kana in descending order puts exam 3 ahead of exam 5, and that is the
            // order the report must keep.
            Form fm = x一覧(dn, host, "1=1", "[個人_名前カナ] desc");
            x選ぶ(fm, "山田 太郎", "鈴木 一郎");
            int[] 印刷順 = null;
            string 件数 = null;
            Ui.Run(() => Ui.Click(fm, "btn印刷_Click"), f =>
            {
                var pr = (mm50Report.FormMain)f;
                // The report window's search condition names the ## temporary table that holds the
                // print order; the regex pulls that name out.
                string table = Regex.Match(pr.検索条件, "##mm50_帳票_印刷順番_\\d+").Value;
                // Sorting by RPT_NO gives the exam numbers in the order they were handed over.
                印刷順 = mm40Database.doSqlQuery("select [RPT_健診データ番号] from [" + table + "] order by [RPT_NO]").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray();
                件数 = Ui.Field<Label>(f, "label件数").Text;
                f.Close();
            });
            Assert.Equal(new[] { 3, 5 }, 印刷順);
            Assert.Equal("2", 件数);
        }

        [Fact]
        public void 帳票印刷はチェックがなければ断り判定が済んでいない団体ではそう伝える()
        {
            // The fixture is built without judgement results, which is what the second message
            // depends on.
            Form fm = x一覧(Part018Tests.x団体(判定済み: false), host, "1=1");
            Ui ui = Ui.Run(() => Ui.Click(fm, "btn印刷_Click"), Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "印刷する健診データに☑を付けてください。" }, ui.Messages);

            x選ぶ(fm, "佐藤 花子");
            ui = Ui.Run(() => Ui.Click(fm, "btn印刷_Click"), Ui.Answer(DialogResult.OK));
            // With exam 4 ticked, the print click gets past the tick check and then reports that
            // judgement has not been run.
            Assert.Contains("判定が行われていないようです", Assert.Single(ui.Messages));
        }

        [Fact]
        public void ライセンスキーがなければ本体のメニューに入らない()
        {
            // Without a licence key, the plugin reports itself disabled.
            Assert.False(new mm50SimpleList.mmPlugin().Enabled);
        }
    }
}
