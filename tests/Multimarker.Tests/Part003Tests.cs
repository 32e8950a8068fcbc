/*
 * Drives the KDB CSV import window end to end against the shared database. Each test drops the
 * tables for one 保険者番号 and creates a 団体 whose output folder is a fresh temp directory. It then
 * opens FormDataHelth with a plugin built from that 団体, points the folder box at a data subfolder
 * and clicks buttons. Results are checked through SQL on the created tables, the window's message
 * list, the Shift_JIS error CSVs under the output folder, and the message boxes recorded by Click.
 * Several tests write edited copies of the sample CSVs into the output folder and open that folder
 * instead.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KdbCsvDataHealth;
using kdbsimple;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 003 kdbCsv取り込み.exe: the window's jobs on the KDB CSV files of data/003 (保険者番号 123456).
    /// </summary>
    [Collection("Database")]
    public class Part003Tests : IDisposable
    {
        /// <summary>
        /// Spliced into every table name, so a disease table reads e.g.
        /// [kdb_00123456_058_疾病管理一覧（糖尿病）_A].
        /// </summary>
        private const string 番号 = "00123456";
        /// <summary>
        /// Resolved against the startup folder, so the sample files must be deployed beside the
        /// test binaries.
        /// </summary>
        private static readonly string Data = Path.Combine(Application.StartupPath, "data", "003");
        /// <summary>
        /// Read before the constructor replaces it, so that Dispose can put back the runner's
        /// culture.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// A new GUID per test instance keeps each test's output and edited CSVs apart; "N" formats
        /// it as 32 hex digits without hyphens.
        /// </summary>
        private readonly string output = Path.Combine(Path.GetTempPath(), "mm003_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Open; it stays null when a test fails before Open, hence the null-conditional in
        /// Dispose.
        /// </summary>
        private FormDataHelth form;

        /// <summary>
        /// xUnit builds one instance per test, so the culture is switched before every test and
        /// restored by Dispose after it.
        /// </summary>
        public Part003Tests()
        {
            // the KDB files write years in the Japanese era (R01年05月): the program reads them as on Japanese Windows
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
        }

        public void Dispose()
        {
            form?.Dispose();
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>A new 団体 with the 保険者番号 of the files, no KDB tables yet, and the window as Program.Main opens it.</summary>
        private FormDataHelth Open(string folder)
        {
            // Drops the six disease-list tables and the "xxx" aggregate so that counts start from
            // an empty state whatever ran before; the Database collection keeps these tests from
            // running in parallel with others in it.
            foreach (string no in new[] { "058", "059", "060", "066", "067", "068", "xxx" })
            {
                kdbEng_Factory.doSQLTableDrop_KDBReport(番号, no, true, true);
            }
            // Guarded by ExistTable so the raw drop runs only when the 台帳 table is there.
            if (mm40Database.ExistTable("kdb_" + 番号 + "_被保険者管理台帳"))
            {
                mm40Database.doSqlExec("drop table [kdb_" + 番号 + "_被保険者管理台帳]");
            }
            // The returned id is used to look the stored 団体 back up for the plugin.
            int id = mm50団体管理.doCreate団体(new mm団体 { 名称 = "テスト市", 保険者番号 = 番号, 出力先フォルダ = output, 個人識別キー = "個人_被保険者証等番号+個人_生年月日" });

            var plugin = new mmPlugin { xActive団体 = 団体一覧.get団体(id) };
            var kdb = new kdb保険者 { 保険者番号 = plugin.xActive団体.保険者番号 };
            // Rows[0] needs a row for 番号 in kdb保険者一覧; with none, the indexer throws
            // IndexOutOfRangeException and no window opens.
            kdb.保険者名 = kdb保険者一覧.get保険者(kdb.保険者番号, null).Rows[0]["保険者名"].ToString();
            // The same 保険者 is handed to the plugin three ways: as the object, and as its separate
            // number and name.
            plugin.xkdbActive保険者 = kdb;
            plugin.xkdbActive保険者番号 = kdb.保険者番号;
            plugin.xkdbActive保険者名 = kdb.保険者名;
            form = new FormDataHelth { mmActivePlugin = plugin };
            // Show raises the form's Load before Folder sets the folder box.
            form.Show();
            Folder(folder);
            return form;
        }

        private void Folder(string folder)
        {
            // A folder name is taken under data/003, but a rooted path such as an edited copy
            // under the output folder is kept as is, because Path.Combine returns the second path
            // when it is rooted.
            Ui.Field<TextBox>(form, "txtフォルダ").Text = Path.Combine(Data, folder);
        }

        /// <summary>Clicks a button of the window; the message boxes it shows are answered by the handlers (else cancelled) and recorded.</summary>
        private Ui Click(string button, params Action<Form>[] handlers)
        {
            // The handler is found by name: the button name plus "_Click", e.g. btn糖尿病_Click.
            return Ui.Run(() => Ui.Click(form, button + "_Click"), handlers);
        }

        private static DataTable Query(string sql) => mm40Database.doSqlQuery(sql);

        /// <summary>
        /// A snapshot of the lstMessage items at the time it is read; Cast&lt;string&gt; throws if
        /// any item is not a string.
        /// </summary>
        private string[] Log => Ui.Field<ListBox>(form, "lstMessage").Items.Cast<string>().ToArray();

        /// <summary>
        /// For example, 被保険者管理台帳 maps to output/KDB分析ソフト/&lt;window
        /// title&gt;/エラー/被保険者管理台帳_エラーCSV.csv.
        /// </summary>
        private string ErrorFile(string csv) => Path.Combine(output, "KDB分析ソフト", form.Text, "エラー", csv + "_エラーCSV.csv");

        /// <summary>
        /// Parameters: the button, the report number that prefixes table and columns, the list's
        /// own disease, and two other columns expected to be marked.
        /// </summary>
        [Theory]
        [InlineData("btn糖尿病", "058", "糖尿病", "αＧＩ", "ＳＵ剤")]
        [InlineData("btn脳卒中", "059", "脳卒中", "脳卒中投薬治療", "高血圧症投薬治療")]
        [InlineData("btn虚血性心疾患", "060", "虚血性心疾患", "虚血性心疾患投薬治療", "高血圧症投薬治療")]
        [InlineData("btn高血圧症", "066", "高血圧症", "糖尿病投薬治療", "脳卒中投薬治療")]
        [InlineData("btn脂質異常症", "067", "脂質異常症", "糖尿病投薬治療", "脳卒中投薬治療")]
        [InlineData("btn慢性腎臓病", "068", "慢性腎臓病", "糖尿病投薬治療", "脳卒中投薬治療")]
        public void Each_疾病管理一覧_import_fills_its_table_merges_duplicates_and_a_second_import_replaces(string button, string no, string self, string first, string second)
        {
            Open("疾病管理一覧");
            string table = string.Format("[kdb_{0}_{1}_疾病管理一覧（{2}）_A]", 番号, no, self);

            // Importing twice without a message box; the three rows found afterwards show the
            // second import replaced the first rather than adding to it.
            Assert.Empty(Click(button).Messages);
            Assert.Empty(Click(button).Messages);

            // Sorting by card number and then year key puts one person's two yearly rows first, at
            // index 0 for 2018 and index 1 for 2019, and card 10002 last.
            DataTable dt = Query(string.Format("select * from {0} order by [{1}_被保険者証番号], [{1}_年度一意識別キー]", table, no));
            Assert.Equal(3, dt.Rows.Count);
            DataRow h30 = dt.Rows[0], r01 = dt.Rows[1], sato = dt.Rows[2];
            Assert.Equal(2018, Convert.ToInt32(h30[no + "_年度一意識別キー"]));
            Assert.Equal("○", h30[no + "_" + self]);                                  // a value in the 健診 columns
            Assert.Equal(2019, Convert.ToInt32(r01[no + "_年度_数値"]));
            // 作成年月 is stored as year times 100 plus month, so 2019 and month 5 give 201905.
            Assert.Equal(201905, Convert.ToInt32(r01[no + "_作成年月"]));
            // 診療年度 is one below 年度_数値 here: 2018 against 2019.
            Assert.Equal(2018, Convert.ToInt32(r01[no + "_診療年度"]));
            Assert.Equal("中央地区", r01[no + "_地区名"]);
            Assert.Equal(1, Convert.ToInt32(r01[no + "_性別"]));
            Assert.Equal(new DateTime(1954, 4, 1), Convert.ToDateTime(r01[no + "_生年月日"]));
            Assert.Equal("○", r01[no + "_" + first]);
            Assert.Equal("○", r01[no + "_" + second]);                                // from the duplicate row of the same person
            Assert.Equal("10002", sato[no + "_被保険者証番号"]);
            Assert.Equal(2, Convert.ToInt32(sato[no + "_性別"]));
            // An unmarked disease is stored as NULL, not as an empty string.
            Assert.Equal(DBNull.Value, sato[no + "_" + self]);

            // The error CSV is read as Shift_JIS; it must hold both the reason and the rejected
            // row's text.
            string errors = File.ReadAllText(ErrorFile(string.Format("疾病管理一覧（{0}）", self)), System.Text.Encoding.GetEncoding("Shift_JIS"));
            Assert.Contains("[被保険者証番号]設定されていません。", errors);
            Assert.Contains("ｽｽﾞｷ ｲﾁﾛｳ", errors);
            Assert.Contains(Log, m => m == "【疾病管理一覧（" + self + "）】医療（レセプト）の集約・重複した人の集約・国保有資格者の判定が完了しました。");
        }

        [Fact]
        public void 被保険者管理台帳_import_keeps_the_insured_of_the_year_and_reports_a_row_without_性別()
        {
            Open("疾病管理一覧");

            Assert.Empty(Click("btn被保険者管理台帳").Messages);
            Assert.Empty(Click("btn被保険者管理台帳").Messages);

            DataTable dt = Query("select * from [kdb_" + 番号 + "_被保険者管理台帳]");
            // Two imports still leave a single row, so the second replaced the first.
            DataRow row = Assert.Single(dt.Rows.Cast<DataRow>());                     // 佐藤 has lost the 国保, 田中 has no 性別
            Assert.Equal("10001", row["被保険者証番号"]);
            Assert.Equal(2019, Convert.ToInt32(row["年度"]));
            Assert.Equal("中央地区", row["地区名"]);
            // In this table 性別 is compared as the text "1", while the disease tables compare it
            // after Convert.ToInt32.
            Assert.Equal("1", row["性別"]);
            Assert.Equal(new DateTime(2019, 4, 1), Convert.ToDateTime(row["国保取得年月日"]));
            Assert.Equal("R0104", row["当該年（医療受診）"]);
            Assert.Equal(DBNull.Value, row["当該年（歯科受診）"]);
            Assert.Contains("[性別]設定されていません。", File.ReadAllText(ErrorFile("被保険者管理台帳"), System.Text.Encoding.GetEncoding("Shift_JIS")));
            // The label shows the 団体's 名称, not a name read from the CSV.
            Assert.Equal("テスト市", Ui.Field<Label>(form, "lbl保険者名").Text);
        }

        [Fact]
        public void 被保険者管理台帳_import_reads_dates_of_the_令和_era()
        {
            // 山田 with 国保取得 R02/04/01 and 後期取得 R01/05/01 (era digit 5)
            string folder = Path.Combine(output, "令和");
            // The edited copy lives under this test's own output folder, which is opened by its
            // rooted path.
            Directory.CreateDirectory(folder);
            System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
            File.WriteAllText(Path.Combine(folder, "被保険者管理台帳.csv"), File.ReadAllText(Path.Combine(Data, "疾病管理一覧", "被保険者管理台帳.csv"), sjis)
                .Replace(",4310401,,,,", ",5020401,,5010501,,"), sjis);
            Open(folder);

            Assert.Empty(Click("btn被保険者管理台帳").Messages);

            DataRow row = Assert.Single(Query("select * from [kdb_" + 番号 + "_被保険者管理台帳]").Rows.Cast<DataRow>());
            Assert.Equal("10001", row["被保険者証番号"]);
            // The edited fields are expected to read as 2020 for 国保取得 and 2019 for 後期取得.
            Assert.Equal(new DateTime(2020, 4, 1), Convert.ToDateTime(row["国保取得年月日"]));
            Assert.Equal(new DateTime(2019, 5, 1), Convert.ToDateTime(row["後期取得年月日"]));
        }

        [Fact]
        public void Aggregation_brings_the_reports_of_a_person_together_with_国保_and_the_past_years()
        {
            Open("疾病管理一覧");
            // The 台帳 goes first, then two disease lists, so 集約 has 国保 data and two reports to
            // bring together.
            foreach (string button in new[] { "btn被保険者管理台帳", "btn糖尿病", "btn脳卒中" })
            {
                Assert.Empty(Click(button).Messages);
            }

            Assert.Empty(Click("btn集約").Messages);

            // The aggregate uses "xxx" as its column prefix in place of a report number.
            DataTable dt = Query("select * from [kdb_" + 番号 + "_xxx_ReportsAggregated_A] order by [xxx_被保険者証番号], [xxx_年度一意識別キー]");
            Assert.Equal(3, dt.Rows.Count);
            DataRow h30 = dt.Rows[0], r01 = dt.Rows[1], sato = dt.Rows[2];
            Assert.Equal("○", r01["xxx_糖尿病"]);
            Assert.Equal("○", r01["xxx_脳卒中"]);
            Assert.Equal("○", r01["xxx_αＧＩ"]);
            Assert.Equal("○", r01["xxx_脳卒中投薬治療"]);
            Assert.Equal("○", r01["xxx_国保有資格者"]);
            // The H30 row is the earliest, so nothing precedes it.
            Assert.Equal("○", r01["疾病_糖尿病_昨年度"]);                               // the H30 row had 糖尿病
            Assert.Equal(DBNull.Value, h30["疾病_糖尿病_昨年度"]);
            Assert.Equal("記号１", sato["xxx_被保険者証記号"]);
            Assert.Equal(DBNull.Value, sato["xxx_国保有資格者"]);                       // 佐藤 is not in the 台帳
            Assert.Contains(Log, m => m == "【疾病管理一覧（脳卒中）】集約（過去受療歴）が完了しました。");
        }

        [Fact]
        public void Index_rebuild_of_the_aggregate_runs()
        {
            Open("疾病管理一覧");

            // Runs with nothing imported; only the completion line in the log is checked.
            Assert.Empty(Click("btnインデックス再構築").Messages);

            Assert.Contains(Log, m => m == "【全集約データ】インデックスの再構築が完了しました。");
        }

        [Fact]
        public void A_CSV_of_another_保険者_is_refused_with_its_message_and_nothing_is_imported()
        {
            // This folder's CSV carries a 保険者番号 other than 番号.
            Open("他保険者");

            Ui ui = Click("btn糖尿病");

            Assert.Equal("【疾病管理一覧（糖尿病）.csv】CSVファイルの保険者番号を確認して下さい。マルチマーカーで選択されている団体の保険者番号:00123456と一致しません。", Assert.Single(ui.Messages));
            // The count query succeeds on the table Open dropped, so the refused import still
            // leaves an empty table behind.
            Assert.Equal(0, Convert.ToInt32(Query("select count(*) from [kdb_" + 番号 + "_058_疾病管理一覧（糖尿病）_A]").Rows[0][0]));
        }

        [Fact]
        public void A_malformed_共通部_is_reported_and_the_window_goes_on_with_the_next_import()
        {
            Open("不正");

            Ui ui = Click("btn糖尿病");
            // Same window, new folder: the second click must succeed with no state left over from
            // the failure.
            Folder("疾病管理一覧");
            Ui next = Click("btn糖尿病");

            // The failure is reported in one message box that carries the line number, here 1.
            Assert.Contains("[ErrorLineNumber]1", Assert.Single(ui.Messages));
            Assert.Empty(next.Messages);
            Assert.Equal(3, Convert.ToInt32(Query("select count(*) from [kdb_" + 番号 + "_058_疾病管理一覧（糖尿病）_A]").Rows[0][0]));
        }

        [Theory]
        [InlineData("btn被保険者管理台帳", "被保険者管理台帳")]
        [InlineData("btn糖尿病", "疾病管理一覧（糖尿病）")]
        [InlineData("btn脳卒中", "疾病管理一覧（脳卒中）")]
        [InlineData("btn虚血性心疾患", "疾病管理一覧（虚血性心疾患）")]
        [InlineData("btn高血圧症", "疾病管理一覧（高血圧症）")]
        [InlineData("btn脂質異常症", "疾病管理一覧（脂質異常症）")]
        [InlineData("btn慢性腎臓病", "疾病管理一覧（慢性腎臓病）")]
        public void A_malformed_明細部_line_is_written_to_the_error_CSV_and_the_import_goes_on(string button, string csv)
        {
            string folder = Path.Combine(output, "明細部");
            Directory.CreateDirectory(folder);
            System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
            // The appended 明細部 line has text after the closing quote of its second field.
            File.WriteAllText(Path.Combine(folder, csv + ".csv"), File.ReadAllText(Path.Combine(Data, "疾病管理一覧", csv + ".csv"), sjis) + "\r\n明細部,\"9\"9\r\n", sjis);
            Open(folder);

            Assert.Empty(Click(button).Messages);

            // Only the presence of the line-number marker is checked, not which line it names.
            Assert.Contains("[ErrorLineNumber]", File.ReadAllText(ErrorFile(csv), sjis));
        }

        [Theory]
        [InlineData("btn糖尿病", "058", "糖尿病")]
        [InlineData("btn脳卒中", "059", "脳卒中")]
        [InlineData("btn虚血性心疾患", "060", "虚血性心疾患")]
        [InlineData("btn高血圧症", "066", "高血圧症")]
        [InlineData("btn脂質異常症", "067", "脂質異常症")]
        [InlineData("btn慢性腎臓病", "068", "慢性腎臓病")]
        public void A_quoted_field_with_a_comma_is_imported_whole(string button, string no, string self)
        {
            // The quoted comma must not split the field; the 性別 check proves the columns after 住所
            // stay aligned.
            Open(Edited("疾病管理一覧（" + self + "）", ",東町2-2,", ",\"東町2-2,サンプル荘\","));

            Assert.Empty(Click(button).Messages);

            DataTable dt = Query(string.Format("select [{1}_住所], [{1}_性別] from [kdb_{0}_{1}_疾病管理一覧（{2}）_A] where [{1}_被保険者証番号] = '10002'", 番号, no, self));
            Assert.Equal("東町2-2,サンプル荘", dt.Rows[0][0]);
            Assert.Equal(2, Convert.ToInt32(dt.Rows[0][1]));
        }

        [Theory]
        [InlineData("btn糖尿病", "糖尿病")]
        [InlineData("btn脳卒中", "脳卒中")]
        [InlineData("btn虚血性心疾患", "虚血性心疾患")]
        [InlineData("btn高血圧症", "高血圧症")]
        [InlineData("btn脂質異常症", "脂質異常症")]
        [InlineData("btn慢性腎臓病", "慢性腎臓病")]
        public void A_failed_bulk_insert_leaves_no_insert_file_of_the_patients_behind(string button, string self)
        {
            string csv = "疾病管理一覧（" + self + "）";
            // Month 13 cannot be loaded, so the bulk insert fails and its message names "Bulk
            // load".
            Open(Edited(csv, ",1949/08/15,", ",1949/13/15,"));

            Assert.Contains("Bulk load", Assert.Single(Click(button).Messages));

            // Without this check, a failed load could leave <csv>_insertfile.csv under
            // output/KDB分析ソフト/<window title>/.
            Assert.False(File.Exists(Path.Combine(output, "KDB分析ソフト", form.Text, csv + "_insertfile.csv")));
        }

        /// <summary>A folder with a copy of data/003's CSV in which one text is replaced</summary>
        private string Edited(string csv, string text, string by)
        {
            // Every Edited call writes into output/CSV; each test instance has its own output
            // folder, so copies of different tests do not meet.
            string folder = Path.Combine(output, "CSV");
            Directory.CreateDirectory(folder);
            System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
            File.WriteAllText(Path.Combine(folder, csv + ".csv"), File.ReadAllText(Path.Combine(Data, "疾病管理一覧", csv + ".csv"), sjis).Replace(text, by), sjis);
            return folder;
        }

        [Fact]
        public void A_folder_without_the_kind_of_CSV_only_notes_it()
        {
            // The 帳票 folder holds no 疾病管理一覧 CSV.
            Open("帳票");

            Assert.Empty(Click("btn糖尿病").Messages);

            Assert.Contains(Log, m => m == "【疾病管理一覧（糖尿病）】CSVファイルが見つかりませんでした。");
        }

        [Fact]
        public void Excel_job_classifies_the_files_and_names_the_missing_ones()
        {
            Open("帳票");

            // The dialog is answered with Cancel; the single recorded message is the status
            // listing by category.
            Ui ui = Click("btnエクセル", Ui.Answer(DialogResult.Cancel));

            string status = Assert.Single(ui.Messages);
            Assert.Contains("・3 健診・医療・介護データからみる地域の健康課題", status);
            Assert.DoesNotContain("・1 地域の全体像の把握", status);
            Assert.DoesNotContain("・13 ", status);
            Assert.DoesNotContain("・49 ", status);
            // Each category line ends with its file count; a category without files still appears,
            // with 0.
            Assert.Contains("・10 厚生労働省様式（様式１－１） 2ファイル", status);
            Assert.Contains("・11 厚生労働省様式（様式２－１） 0ファイル", status);
        }

        [Fact]
        public void Excel_job_pastes_the_files_into_the_template_sheets()
        {
            Open("帳票");
            // The exported sheets are TSV files named テンプレート_ plus the sheet name, under
            // Documents/Multimarker/Excel; old ones are deleted first so that the assertions see
            // only this run.
            string sheets = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel", "テンプレート_");
            foreach (string f in new[] { "10 様式1-1", "13 様式3-1", "1 地域の全体像の把握" }) { if (File.Exists(sheets + f + ".tsv")) File.Delete(sheets + f + ".tsv"); }

            // OK goes on to the file dialog, which ChooseFile fills with the sample template.
            Ui ui = Click("btnエクセル", Ui.Answer(DialogResult.OK), ChooseFile(Path.Combine(Data, "帳票", "テンプレート.xlsx")));

            Assert.Single(ui.Messages);                                                 // the list of missing files
            // Skip(7) drops the seven header rows; the rows are sorted before comparing so the
            // order in which the monthly files are pasted does not matter.
            Assert.Equal(new[] { "1\t10401\t脳梗塞", "1\t10501\t脳梗塞", "2\t20402\t心筋梗塞", "2\t20502\t心筋梗塞" },
                         File.ReadAllLines(sheets + "10 様式1-1.tsv").Skip(7).OrderBy(l => l));   // rows 8… of each monthly file, one file after another from row 8
            // Index 2 is the third line of the sheet.
            Assert.Equal("被保険者数\t1200\t98000", File.ReadAllLines(sheets + "1 地域の全体像の把握.tsv")[2]);
            Assert.Equal("厚生労働省様式（様式３－１）", File.ReadAllLines(sheets + "13 様式3-1.tsv")[0].Split('\t')[0]);
        }

        /// <summary>Answers a file dialog (WinForms' OpenFileDialog under Mono) with the given file.</summary>
        private static Action<Form> ChooseFile(string path)
        {
            return f =>
            {
                // The file-name box is taken to be the first combo box in DropDown style; First
                // throws if there is none.
                ComboBox name = Controls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = path;
                ((Button)f.AcceptButton).PerformClick();
            };
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            // Depth first: each control is yielded before its children, so nested file-dialog
            // controls are found too.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c)) yield return d;
            }
        }
    }
}
