/*
 * Builds a 団体 with two people checked up each year from 2019 to 2023, then tests the personal
 * year-table plug-in. It covers the HTML page and chart files the plug-in writes, its settings
 * dialogs, the tab-separated copy with its chart pictures, and its INI reader and writer.
 * 経年データ.doCreate inserts each 健診データ row, reads back the highest 健診データ番号 and uses it as the key of
 * that record's 判定結果 row, so the two inserts must stay paired in that order. Each Part024Tests
 * instance makes its own uniquely named 団体, deletes the plug-in's settings folder first and closes
 * its FormMain windows afterwards. Part025 and Part026 share the same data through doCreate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using mm50simple;
using mm70Plg個人経年表;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// A 団体 with two people checked up every year 2019–2023 (5 records each), for 024, 025 and 026.
    /// 太郎 (P001, 北地区): HbA1c 6.0 6.4 6.8 7.2 6.9, blood pressure drug from 2021; 花子 (P002, 南地区): HbA1c below 6.
    /// </summary>
    internal static class 経年データ
    {
        /// <summary>
        /// One value per year from 2019 to 2023 for P001. Part026 compares its register grid cells
        /// against this array, so the two must change together.
        /// </summary>
        internal static readonly double[] HbA1c太郎 = { 6.0, 6.4, 6.8, 7.2, 6.9 };

        /// <summary>
        /// Registers a new 団体 keyed by 個人番号, then writes five years of records for each person.
        /// Each year is one 健診データ row followed by its 判定結果 row.
        /// </summary>
        internal static mm団体 doCreate(string 名称)
        {
            mm50simple.Program.doInit();
            var dn = new mm団体 { 名称 = 名称, 説明 = "", 保険者番号 = "12345678", 出力先フォルダ = "", 個人識別キー = "個人番号" };
            // Replaces the local object with the group that 団体一覧 holds under the returned id, so
            // dn.Tables names the tables of the group just created.
            dn = 団体一覧.get団体(mm50団体管理.doCreate団体(dn));
            string T = dn.Tables.sql健診データ;
            var people = new[]
            {
                new { no = "P001", name = "健診 太郎", kana = "ケンシン タロウ", sex = 1, born = 1960, 地区 = "北地区", hb = HbA1c太郎 },
                new { no = "P002", name = "健診 花子", kana = "ケンシン ハナコ", sex = 2, born = 1965, 地区 = "南地区", hb = new[] { 5.4, 5.5, 5.6, 5.5, 5.7 } },
            };
            foreach (var p in people)
            {
                // i runs from 0 to 4, giving fiscal years 2019 to 2023. Many values below are
                // linear in i, so each year differs in a predictable way.
                for (int i = 0; i < 5; i++)
                {
                    int y = 2019 + i;
                    // InvariantCulture keeps the decimal point in 22.4 and similar values. Worked
                    // for i = 2 (2021): age 2021 − 1960 = 61 for P001, 体重 62, ＢＭＩ 22.8, 収縮期 130,
                    // 拡張期 82, eGFR 68, 尿蛋白 1 + 2 % 3 = 3. The blood-sugar drug flag is 1 from i =
                    // 3 (2022) and the blood-pressure drug flag is 1 from i = 2 (2021).
                    mm40Database.doSqlExec(string.Format(CultureInfo.InvariantCulture,
                        "insert into [{0}] ([年度],[健診回数],[実施年月日],[個人番号],[個人_保険者番号],[個人_被保険者証等記号],[個人_被保険者証等番号],[個人_名前漢字],[個人_名前カナ],[個人_性別],[個人_生年月日],[個人_年度末年齢],[個人_地区名]," +
                        "[身長],[体重],[ＢＭＩ],[腹囲],[収縮期血圧],[拡張期血圧],[中性脂肪],[ＨＤＬコレステロール],[ＬＤＬコレステロール],[空腹時血糖],[ｅＧＦＲ],[尿蛋白],[服薬２_血糖],[服薬１_血圧]) " +
                        "values ({1},1,'{1}-06-10','{2}','12345678',N'記{2}','{3}',N'{4}',N'{5}',{6},'{7}-04-01',{8},N'{9}',165.0,{10},{11},{12},{13},{14},{15},50,130,{16},{17},{18},{19},{20})",
                        T, y, p.no, 100 + i, p.name, p.kana, p.sex, p.born, y - p.born, p.地区,
                        60 + i, 22.0 + i * 0.4, 80 + i, 120 + i * 5, 78 + i * 2, 140 + i * 10, 100 + i * 4, 70 - i, 1 + i % 3, i >= 3 ? 1 : 0, i >= 2 ? 1 : 0));
                    // Relies on the row just inserted having the highest number in the table. Any
                    // other insert in between would attach the 判定結果 row to the wrong record.
                    int no = 最新の健診データ番号(dn);
                    // HbA1c is judged 5 at 6.5 or above and 2 below it, so P001's 6.0 6.4 6.8 7.2
                    // 6.9 give 2,2,5,5,5. 血圧 judgments become 4 once 120 + 5i ≥ 130, i.e. from
                    // 2021. The class is 1 + i % 4 and the layer 1 + i % 3, so 2021 has class 3,
                    // layer 3 and 高リスク, while 2023 has 中リスク.
                    mm40Database.doSqlExec(string.Format(CultureInfo.InvariantCulture,
                        "insert into [{0}] ([判定結果_健診データ番号],[ＨｂＡ１ｃ_ＮＧＳＰ],[危険因子_ＨｂＡ１ｃ判定],[危険因子_ＢＭＩ判定],[危険因子_収縮期血圧判定],[危険因子_拡張期血圧判定],[危険因子_ｅＧＦＲ判定],[危険因子_尿蛋白判定]," +
                        "[血圧_分類コード],[脳心血管_リスク層コード],[脳心血管_リスク判定],[脳心血管_年齢],[脳心血管_糖尿病],[脳心血管_降圧目標],[脳心血管_降圧目標値オーバー]) " +
                        "values ({1},{2},{3},{4},{5},{5},2,1,{6},{7},N'{8}',1,{9},N'130/80mmHg未満',{10})",
                        dn.Tables.sql判定結果, no, p.hb[i], p.hb[i] >= 6.5 ? 5 : 2, i >= 3 ? 4 : 1, 120 + i * 5 >= 130 ? 4 : 1,
                        1 + i % 4, 1 + i % 3, i % 3 == 2 ? "高リスク" : "中リスク", p.hb[i] >= 6.5 ? 1 : 0, 120 + i * 5 >= 130 ? 1 : 0));
                }
            }
            return dn;
        }

        /// <summary>the last record inserted (the latest year of the last person)</summary>
        internal static int 最新の健診データ番号(mm団体 dn)
        {
            // sqlCInt converts the single cell of the max() query to an int.
            return mm40Database.sqlCInt(mm40Database.doSqlQuery("select max([健診_健診データ番号]) from [" + dn.Tables.sql健診データ + "]").Rows[0][0]);
        }

        /// <summary>
        /// Takes the first matching row. With no match, Rows[0] throws, so callers must pass P001
        /// or P002 and a year from 2019 to 2023.
        /// </summary>
        internal static int 健診データ番号(mm団体 dn, string 個人番号, int 年度)
        {
            return mm40Database.sqlCInt(mm40Database.doSqlQuery(string.Format(
                "select [健診_健診データ番号] from [{0}] where [個人番号] = '{1}' and [年度] = {2}", dn.Tables.sql健診データ, 個人番号, 年度)).Rows[0][0]);
        }

        /// <summary>closes the windows a test left open</summary>
        internal static void doClose<T>() where T : Form
        {
            // ToList copies the windows first, because closing a form removes it from
            // Application.OpenForms and would break the enumeration.
            foreach (T f in Application.OpenForms.OfType<T>().ToList()) f.Close();
        }
    }

    /// <summary>
    /// Tests in one xUnit collection run one at a time, so the classes sharing this collection
    /// never write to the database at once.
    /// </summary>
    [Collection("Database")]
    public class Part024Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own 団体. The six hex
        /// characters keep names, and with them the output folders under xHtml, apart.
        /// </summary>
        private readonly mm団体 dn = 経年データ.doCreate("経年表町" + Guid.NewGuid().ToString("N").Substring(0, 6));
        /// <summary>
        /// The settings folder the plug-in reads from. The constructor clears it and the settings
        /// test reads the INI file it holds.
        /// </summary>
        private readonly string iniFolder = 実行環境.フォルダ.設定フォルダ + "/opt集計/Setting";

        public Part024Tests()
        {
            // every test starts from the shipped settings (the plug-in copies them when the folder is missing)
            if (Directory.Exists(iniFolder)) Directory.Delete(iniFolder, true);
        }

        /// <summary>
        /// Closes every FormMain so the next test's xShow, which picks the last open one, finds
        /// only its own window.
        /// </summary>
        public void Dispose()
        {
            経年データ.doClose<FormMain>();
        }

        /// <summary>
        /// Passes the record number as the single argument with 健診年度 2023-04-01, and returns the
        /// newest FormMain as the window just shown.
        /// </summary>
        private FormMain xShow(int id)
        {
            var plugin = new mmPlugin();
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = new DateTime(2023, 4, 1), args = new[] { id.ToString() } });
            return Application.OpenForms.OfType<FormMain>().Last();
        }

        /// <summary>
        /// The page is written to 出力先フォルダ/&lt;団体名&gt;/&lt;record number&gt;.html.
        /// </summary>
        private string xHtml(int id)
        {
            return Path.Combine(実行環境.フォルダ.出力先フォルダ, dn.名称, id + ".html");
        }

        /// <summary>
        /// Opens P001's 2021 record, but the table must still span all five years of that person
        /// and leave out P002.
        /// </summary>
        [Fact]
        public void the_table_of_a_person_lists_every_year_with_marks_and_charts()
        {
            int id = 経年データ.健診データ番号(dn, "P001", 2021);
            xShow(id);

            string html = File.ReadAllText(xHtml(id));
            Assert.Contains("健診 太郎（ケンシン タロウ）さんの個人経年表", html);
            foreach (int y in new[] { 2019, 2020, 2021, 2022, 2023 }) Assert.Contains(y + "年06月", html);
            Assert.DoesNotContain("健診 花子", html);
            // HbA1c 7.2 (judged 5) is marked, with the drug prefix of that year; 2020's 6.4 (judged 2) is not
            Assert.Contains("<td class=\"data mark5\">薬 7.2</td>", html);
            Assert.Contains("<td class=\"data\">6.4</td>", html);
            Assert.Contains("<td class=\"cond2\">5.6未満</td>", html);
            // the two charts of the shipped settings (体重, 血圧) are drawn beside the page, with its style sheet
            Assert.Contains("<img src=\"" + id + "_グラフ02.png\"", html);
            string folder = Path.GetDirectoryName(xHtml(id));
            Assert.True(File.Exists(Path.Combine(folder, id + "_グラフ01.png")));
            Assert.True(File.Exists(Path.Combine(folder, "mm70.css")));
        }

        [Fact]
        public void the_settings_remove_a_row_add_one_and_choose_the_charts_then_the_table_is_made_again()
        {
            // Uses P002's 2023 record. The first page is made before any settings change, so 身長 is
            // still a row.
            int id = 経年データ.健診データ番号(dn, "P002", 2023);
            FormMain f = xShow(id);
            Assert.Contains("<th class=\"section\">身長</th>", File.ReadAllText(xHtml(id)));

            // Ui.Run clicks the settings button, then hands each dialog that opens to the next
            // handler in order: the settings window first, then the item window opened by bt追加.
            Ui.Run(() => Ui.Click(f, "bt設定_Click"), set =>
            {
                // Removing row 0 leaves 体重 as the first row, saved as 縦軸条件01. The added ＡＬＴ
                // becomes row 12 (12 − 1 + 1), saved as 縦軸条件12.
                Ui.Field<ListBox>(set, "list縦軸").SelectedIndex = 0;      // 身長
                Ui.Click(set, "bt削除_Click");
                var graphs = Ui.Field<CheckedListBox>(set, "listグラフ");
                // Leaves only the 脂質 chart checked, so afterwards the page has one chart and no
                // グラフ02.
                for (int i = 0; i < graphs.Items.Count; i++) graphs.SetItemChecked(i, (string)graphs.Items[i] == "脂質");
                Ui.Click(set, "bt追加_Click");
                Ui.Click(set, "cmdOK_Click");
            }, item =>
            {
                var uc = Ui.Field<mm70toolbox項目条件.uc選択列名>(item, "uc選択列名1");
                uc.mmSelectedColumn = Norrevo.Multimarker.mm50Colums.mmColumnsUtils.mmGet列情報(dn, "ＡＬＴ");
                Ui.Click(item, "cmdTitle_Click");
                Ui.Click(item, "cmdOK_Click");
            });

            // The INI file is read as code page 932 (Shift JIS), the encoding the plug-in writes.
            string ini = File.ReadAllText(iniFolder + "/個人経過表.ini", Encoding.GetEncoding(932));
            Assert.Contains("縦軸条件01=体重,体重", ini);
            Assert.Contains("縦軸条件12=ＡＬＴ,ＡＬＴ", ini);
            Assert.Contains("経年グラフ=,脂質", ini);
            string html = File.ReadAllText(xHtml(id));
            Assert.DoesNotContain("<th class=\"section\">身長</th>", html);
            Assert.Contains("<th class=\"section\">ＡＬＴ</th>", html);
            // With one chart left it is numbered 01. グラフ02 must no longer appear in the page.
            Assert.Contains("<img src=\"" + id + "_グラフ01.png\"", html);
            Assert.DoesNotContain(id + "_グラフ02.png", html);
        }

        [Fact]
        public void cancelling_the_settings_keeps_the_saved_ones()
        {
            // Cancelling must discard the removal made in the same window, leaving the saved file
            // untouched.
            int id = 経年データ.健診データ番号(dn, "P002", 2022);
            FormMain f = xShow(id);
            Ui.Run(() => Ui.Click(f, "bt設定_Click"), set =>
            {
                Ui.Field<ListBox>(set, "list縦軸").SelectedIndex = 0;
                Ui.Click(set, "bt削除_Click");
                Ui.Click(set, "cmdCansel_Click");
            });
            // the next settings window shows the 12 saved rows again
            Ui.Run(() => Ui.Click(f, "bt設定_Click"), set =>
            {
                Assert.Equal(12, Ui.Field<ListBox>(set, "list縦軸").Items.Count);
                Ui.Click(set, "cmdCansel_Click");
            });
        }

        [Fact]
        public void the_excel_copy_holds_the_table_and_the_chart_pictures()
        {
            int id = 経年データ.健診データ番号(dn, "P001", 2023);
            FormMain f = xShow(id);
            // The copy is written under the user's Documents folder in Multimarker/Excel.
            string excel = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel");
            // One second of slack allows for file time resolution. Only files written by this
            // click pass the filter, and Single fails if there are none or more than one.
            DateTime before = DateTime.Now.AddSeconds(-1);

            // Ui.Run with no handlers only collects message boxes. Messages must stay empty for a
            // successful copy.
            var ui = Ui.Run(() => Ui.Click(f, "btExcel_Click"));

            Assert.Empty(ui.Messages);
            string tsv = Directory.GetFiles(excel, "*_" + id + ".tsv").Single(p => File.GetLastWriteTime(p) >= before);
            string text = File.ReadAllText(tsv);
            Assert.Contains("健診 太郎（ケンシン タロウ）さんの個人経年表", text);
            Assert.Contains("薬 7.2", text);
            // One picture per chart of the shipped settings (two), named after the tsv file plus a
            // suffix.
            Assert.Equal(2, Directory.GetFiles(excel, Path.GetFileNameWithoutExtension(tsv) + "_*.png").Length);
        }

        [Fact]
        public void ini_files_are_read_and_written_as_windows_does_in_shift_jis()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // The file holds a comment line, a key with spaces around "=", a quoted value with a
            // trailing space, and a second section. These check trimming, quote removal and that
            // unrelated lines are preserved.
            File.WriteAllText(path, "; 注\r\n[情報]\r\n名前 = \"経年表\" \r\n[他]\r\nx=1\r\n", Encoding.GetEncoding(932));
            var c = new mm70Plg個人経年表共通();

            Assert.Equal("経年表", c.FileReadIni(path, "情報", "名前"));   // trimmed, quotes removed, keys without case
            Assert.Equal("", c.FileReadIni(path, "情報", "ない"));
            // A value that is not a number reads as 0. An absent key reads as an empty string.
            Assert.Equal(0, c.FileReadIniNumber(path, "情報", "名前"));
            // Three writes: an existing key is rewritten, a new key goes into an existing section,
            // and a new section is added.
            c.FileWriteIni(path, "情報", "名前", "新しい");
            c.FileWriteIni(path, "情報", "追加", "2");
            c.FileWriteIni(path, "新", "y", "3");

            // The comment survives, the rewritten key loses its spaces, 追加 is inserted after 名前
            // before [他], and [新] is appended at the end.
            Assert.Equal("; 注\r\n[情報]\r\n名前=新しい\r\n追加=2\r\n[他]\r\nx=1\r\n[新]\r\ny=3\r\n", File.ReadAllText(path, Encoding.GetEncoding(932)));
            // "Y" finds the key written as "y", so key lookup ignores case.
            Assert.Equal(3, c.FileReadIniNumber(path, "新", "Y"));
            File.Delete(path);
        }
    }
}
