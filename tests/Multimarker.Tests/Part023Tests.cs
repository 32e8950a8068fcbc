/*
 * Tests the association-format import plugin from start to end. Reading a folder loads each CSV
 * into shared mm70_登録_ work tables and logs errors. Next lays the rows out side by side and sorts
 * them into new, duplicate and unknown. After that the tests export CSV files, save into the
 * group's exam data with judgement, and run the judgement plugin alone. The constructor drops
 * every mm70_登録_ table and view and creates a fresh group with its own temporary output folder, so
 * each test starts empty. The helpers load the DLL the way the host does, point the read panel at
 * a data folder, and press Next while answering OK to any message.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 023 連合会形式の取り込み（mm60PlgSv連合会取り込み.dll）と、それが呼ぶ判定（mm70Plg判定.dll）。
    /// 取り込みの作業テーブル mm70_登録_* は団体に共通なので、テストごとに消してから始める。
    /// </summary>
    [Collection("Database")]
    public class Part023Tests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly mm団体 dn;
        /// <summary>
        /// Set by open(); every helper that reads a panel goes through this form.
        /// </summary>
        private Form fm;

        public Part023Tests()
        {
            DataTable dt = mm40Database.doSqlQuery("select TABLE_NAME, TABLE_TYPE from INFORMATION_SCHEMA.TABLES where TABLE_NAME like 'mm70_登録_%'");
            // Views sort ahead of tables (key 0 before 1), and each row is dropped with "drop
            // view" or "drop table" to match its type.
            foreach (DataRow r in dt.Rows.Cast<DataRow>().OrderBy(r => r["TABLE_TYPE"].ToString() == "VIEW" ? 0 : 1))
            {
                mm40Database.doSqlExec(string.Format("drop {0} [{1}]", r["TABLE_TYPE"].ToString() == "VIEW" ? "view" : "table", r["TABLE_NAME"]));
            }
            // The "N" format gives a GUID of 32 hex digits with no hyphens, so each test has its
            // own folder for error lists and exports.
            string output = Path.Combine(Path.GetTempPath(), "mm023-" + Guid.NewGuid().ToString("N"));
            // The person key joins the insurance card symbol, card number and birth date, the
            // fields the import matches people on.
            int id = mm50団体管理.doCreate団体(new mm団体
            {
                名称 = "連合会テスト",
                保険者番号 = "34123456",
                出力先フォルダ = output,
                個人識別キー = "個人_被保険者証等記号+個人_被保険者証等番号+個人_生年月日",
            });
            dn = 団体一覧.get団体(id);
            host.Show();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "FormMain").ToList())
            {
                // Closing the import window asks for confirmation, which Yes accepts.
                Ui.Run(() => f.Close(), Ui.Answer(DialogResult.Yes));
            }
            host.Close();
        }

        /// <summary>ホストと同じように DLL を読み込んで表示し、取り込みの画面を返す</summary>
        private Form open()
        {
            // The plugin is loaded from its DLL file in the start-up folder, not through a project
            // reference.
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm60PlgSv連合会取り込み.dll"));
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 親フォーム = host });
            fm = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "FormMain");
            return fm;
        }

        private UserControl ucRead { get { return Ui.Field<UserControl>(fm, "ucRead"); } }
        private UserControl ucWrite { get { return Ui.Field<UserControl>(fm, "ucWrite"); } }

        /// <summary>フォルダを選び（フォルダ選択の画面は OK）、取り込む</summary>
        private void read(string folder)
        {
            // Path.Combine returns the last argument as it is when it is rooted, so read() also
            // takes the absolute folder used by the Reiwa test.
            Ui.Field<TextBox>(ucRead, "txtFolder").Text = Path.Combine(Application.StartupPath, "data", "023", folder);
            // The folder picker is accepted through its AcceptButton, keeping the path already
            // typed in.
            Ui.Run(() => Ui.Click(ucRead, "cmdFolder_Click"), f => ((Button)f.AcceptButton).PerformClick());
            Ui.Run(() => Ui.Click(ucRead, "cmdRead_Click"));
        }

        /// <summary>一覧の（ファイル名 → 状態）</summary>
        private string status(string fileName)
        {
            // Column 2 holds the file name and column 0 its status; Single fails if the file is
            // missing or listed twice.
            DataGridViewRow row = Ui.Field<DataGridView>(ucRead, "dgvFiles").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == fileName);
            return (string)row.Cells[0].Value;
        }

        private static DataTable query(string sql) { return mm40Database.doSqlQuery(sql); }

        /// <summary>
        /// Every message raised by Next is answered with OK and collected for the test to check.
        /// </summary>
        private Ui next() { return Ui.Run(() => Ui.Click(fm, "cmdNext_Click"), Ui.Answer(DialogResult.OK)); }

        private string count() { return Ui.Field<Label>(ucWrite, "lblCount").Text; }

        [Fact]
        public void 取り込み_各形式を検証して作業テーブルに入れる()
        {
            open();
            read("fkac163");

            foreach (string f in new[] { "34123456_FKAC131_20180715_1.csv", "34123456_FKAC163_20180715_1.csv", "34123456_FKAC164_20180715_1.csv",
                "34123456_TKAB051_20180401_1.csv", "34123456_TKAB061_20180401_1.csv" })
            {
                Assert.Equal("取り込み済み", status(f));
            }
            // Each file lands in the table named after its format code: 3, 7, 2, 1 and 1 rows.
            Assert.Equal(new[] { 3, 7, 2, 1, 1 }, new[] { "FKAC131", "FKAC163", "FKAC164", "TKAB051", "TKAB061" }
                .Select(t => Convert.ToInt32(query("select count(*) from [mm70_登録_" + t + "]").Rows[0][0])));
            // 見出しの読み替え：2 つ目の受診券整理番号 → 受診券整理番号２、受診券発行保険者 → 健診実施保険者
            DataRow r = query("select [受診券整理番号２], [健診実施保険者], [測定値] from [mm70_登録_FKAC163] where [検査項目コード] = '9N001000000000001'").Rows[0];
            Assert.Equal(18000001001L, Convert.ToInt64(r[0]));
            Assert.Equal(34123456, Convert.ToInt32(r[1]));
            Assert.Equal(170.0, Convert.ToDouble(r[2]));
            // A clean folder leaves the read log empty.
            Assert.Equal(0, Convert.ToInt32(query("select count(*) from [mm70_登録_ログ読み込み]").Rows[0][0]));
        }

        [Fact]
        public void 取り込み_形式違いと壊れた行はエラーにして次へ進ませない()
        {
            open();
            // Next before anything has been read is refused with a single message.
            Ui ui = next();
            Assert.Contains("未取り込みの為", Assert.Single(ui.Messages));

            read("error");

            Assert.Equal("エラー", status("34123456_FKAC131_20180716_1.csv"));
            Assert.Equal("エラー", status("34123456_FKAC163_20180716_1.csv"));
            string[] logs = query("select [ログ] from [mm70_登録_ログ読み込み] order by [id]").Rows.Cast<DataRow>().Select(x => (string)x[0]).ToArray();
            // Log rows in id order: a file not in the association format, a header of 31 columns
            // against data of 32, and a value of the wrong type.
            Assert.Equal(new[] { "ファイルの形式が連合会と一致しません", "ヘッダとデータが一致していません。(31列と32列)", "型が一致しません" }, logs);
            // エラーのない 1 行だけが入る
            Assert.Equal(1, Convert.ToInt32(query("select count(*) from [mm70_登録_FKAC163]").Rows[0][0]));

            ui = next();
            Assert.StartsWith("エラーがある為[次へ]処理は行えません", Assert.Single(ui.Messages));
            // A refused Next leaves the write panel hidden.
            Assert.False(ucWrite.Visible);

            ui = Ui.Run(() => Ui.Click(ucRead, "cmdErrorList_Click"), Ui.Answer(DialogResult.OK));
            // The error list is written as an error_*.csv file in the group's output folder; four
            // lines result from the three logged errors.
            string file = Assert.Single(Directory.GetFiles(dn.出力先フォルダ, "error_*.csv"));
            Assert.Equal(4, File.ReadAllLines(file, Encoding.UTF8).Length);
        }

        [Fact]
        public void 次へ_横並びにして新規と不明に分ける()
        {
            open();
            read("fkac171");
            Assert.Equal("取り込み済み", status("34123456_FKAC171_20180715_001_1.csv"));

            next();

            Assert.True(ucWrite.Visible);
            // Two rows are new, none are duplicates, and one is unknown; the wide grid shows all
            // three.
            Assert.Equal("新規：2件　重複：0件　不明：1件", count());
            Assert.Equal(3, Ui.Field<DataGridView>(ucWrite, "dgvYoko").Rows.Count);
            DataTable yoko = query("select [データ管理番号１], [生年月日], [健診実施年月日], [保険者名], [行政区名称], [腹囲(実測）], [新規重複] from [mm70_登録_横並び] order by [データ管理番号１]");
            DataRow p1 = yoko.Rows[0];
            // 生年月日は FKAC131 の昭和 35 年、FKAC131 とは平成 30 年 6 月 1 日の受診日で結びつく
            Assert.Equal(new DateTime(1960, 5, 5), (DateTime)p1["生年月日"]);
            Assert.Equal(new DateTime(2018, 6, 1), (DateTime)p1["健診実施年月日"]);
            Assert.Equal("テスト市", p1["保険者名"]);
            Assert.Equal("中央区", p1["行政区名称"]);
            // Waist is kept as the text "92.0" in the wide table; it becomes the decimal 92.0 only
            // once saved to exam data.
            Assert.Equal("92.0", p1["腹囲(実測）"]);
            Assert.Equal(new[] { "新規", "新規", "不明" }, yoko.Rows.Cast<DataRow>().Select(r => (string)r["新規重複"]));
        }

        [Fact]
        public void CSV出力_区分の行と割り当てを書く()
        {
            open();
            read("fkac171");
            next();

            // Handlers in order: the first window presses its first CSV export button and closes,
            // the second window is accepted, and OK answers the final message.
            Ui ui = Ui.Run(() => Ui.Click(ucWrite, "cmdCsv_Click"),
                f => { Ui.Field<Button>(f, "btnCsvOut_1").PerformClick(); f.Close(); },
                f => ((Button)f.AcceptButton).PerformClick(),
                Ui.Answer(DialogResult.OK));

            Assert.StartsWith("保存しました。", Assert.Single(ui.Messages));
            string[] lines = File.ReadAllLines(Path.Combine(dn.出力先フォルダ, "34123456_20180715093000_新規.csv"), Encoding.UTF8);
            // A header line plus one line for each of the two new rows; the unknown row is not
            // exported.
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"個人_保険者番号\",\"保険者名\",\"個人_被保険者証等記号\"", lines[0]);
            Assert.Contains("\"ヤマダ　タロウ\",\"山田　太郎\",\"1\",\"1960/05/05\"", lines[1]);
            // The mapping file starts with a system-name row, then pairs each import column with
            // the exam-data column it fills.
            Assert.Equal(new[] { "\"データ管理システム\",\"マルチマーカー\"", "\"行政区名称\",\"個人_分類１\"", "\"地区名称\",\"個人_分類２\"" },
                File.ReadAllLines(Path.Combine(dn.出力先フォルダ, "34123456_20180715093000_新規_割り当て.csv"), Encoding.UTF8));
        }

        [Fact]
        public void 登録_新規分を健診データに入れて判定し_開き直すと重複になる()
        {
            open();
            read("fkac171");
            next();

            // Yes confirms the save and OK answers what follows; the completion text is the second
            // message collected.
            Ui ui = Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));

            Assert.StartsWith("登録処理が完了しました", ui.Messages[1]);
            // Once saved, the same two people count as duplicates, so no row is left as new.
            Assert.Equal("新規：0件　重複：2件　不明：1件", count());
            DataTable k = query("select [健診_健診データ番号], [年度], [健診回数], [実施年月日], [個人_生年月日], [個人_分類１], [腹囲], [収縮期血圧], [保存年月日] from ["
                + dn.Tables.sql健診データ + "] order by [健診_健診データ番号]");
            Assert.Equal(2, k.Rows.Count);
            Assert.Equal(2018, (int)k.Rows[0]["年度"]);
            Assert.Equal(1, (int)k.Rows[0]["健診回数"]);
            Assert.Equal(new DateTime(1960, 5, 5), (DateTime)k.Rows[0]["個人_生年月日"]);
            Assert.Equal("中央区", k.Rows[0]["個人_分類１"]);
            Assert.Equal(92.0m, (decimal)k.Rows[0]["腹囲"]);
            // 保存年月日 is stored as an 8-digit string, not as a date.
            Assert.Equal("20180715", k.Rows[0]["保存年月日"]);
            // The judgement is read from the shared result view for the first saved exam.
            DataRow h = query("select * from [" + dn.Tables.sql共通 + "] where [健診_健診データ番号] = " + k.Rows[0][0]).Rows[0];
            Assert.Equal("基準該当", h["メタボ_判定結果"]);
            Assert.Equal("積極的支援", h["階層化_結果"]);
            Assert.Equal(7, (int)h["危険因子_収縮期血圧判定"]);

            // 2 回目：同じファイルの同じ人は重複になる
            Ui.Run(() => fm.Close(), Ui.Answer(DialogResult.Yes));
            open();
            Assert.Equal("横並び済み", status("34123456_FKAC171_20180715_001_1.csv"));
            next();
            Assert.Equal("新規：0件　重複：2件　不明：1件", count());
        }

        [Fact]
        public void 登録_判定した脳心血管リスクを個人詳細が示す()
        {
            open();
            read("fkac171");
            next();
            Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));

            // 男 58 歳 142/88 喫煙・脂質・肥満・メタボで第三層の高リスク、女 67 歳 118/72 は年齢で第二層の付加リスクなし
            Color mark = Color.FromArgb(255, 204, 153);
            // For each saved exam, the personal detail plugin is opened on that exam number, its
            // risk control is read into one line, and the window is closed.
            string[] shown = query("select [健診_健診データ番号] from [" + dn.Tables.sql健診データ + "] order by [健診_健診データ番号]").Rows.Cast<DataRow>().Select(r =>
            {
                mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm70Plg個人詳細.dll"));
                plugin.doInit();
                plugin.doShow(new mmPluginParameter { 団体 = dn, args = new[] { r[0].ToString() } });
                Form f = Application.OpenForms.Cast<Form>().Last();
                Control uc = f.Controls.Cast<Control>().Single(c => c.GetType().Name == "uc心血管リスク層別化");
                // Checks labels name1 to name7 and skips missing ones, so the string has one digit
                // per existing label: three for 層別 and seven for 危険因子.
                Func<string, string> marked = name => string.Concat(Enumerable.Range(1, 7).Select(i => uc.Controls.Find(name + i, true).FirstOrDefault())
                    .Where(c => c != null).Select(c => c.BackColor == mark ? "1" : "0"));
                string s = string.Join(" ", Ui.Field<Label>(uc, "label層別化").Text, marked("label脳血管リスク_層別"), marked("label脳血管リスク危険因子"),
                    Ui.Field<Label>(uc, "label血圧降圧目標値1").Text, Ui.Field<Label>(uc, "label血圧降圧目標値3").Text);
                f.Close();
                return s;
            }).ToArray();
            Assert.Equal(new[] { "高リスク 001 0111010 140/90 降圧目標値オーバー", "付加リスクなし 010 1000000 140/90 降圧目標値達成" }, shown);
        }

        [Fact]
        public void 登録_判断医師の氏名を眼底検査結果通知書が印字する()
        {
            open();
            read("fkac163");
            next();
            Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));

            string text = null;
            // Prints the report filtered to the import's year and takes the preview text of the
            // fundus report; its single page must show the doctor's name.
            Part018Tests.x帳票印刷(new mmPluginParameter { 団体 = dn, args = new[] { "[年度] = 2018" } }, f => text = Part018Tests.xプレビュー(f, "眼底検査結果通知書"));
            Assert.Contains("山本　医師", Part018Tests.xページ(text).Single());
        }

        [Theory]
        [InlineData("fkac163")]
        [InlineData("fkac171")]
        public void 登録_令和の受診日も_名前と生年月日と保険者名と分類を結びつける(string set)
        {
            // 受診日を令和元年に：FKAC131 は元号 5 の 010601、ほかの形式は西暦の 20190601
            string folder = Path.Combine(dn.出力先フォルダ, set);
            // Copies the test files into the group's folder, moving every exam date ahead a year.
            // In FKAC131 era code 4 with year 30 becomes code 5 with year 01, and the other files
            // get the next western year.
            Directory.CreateDirectory(folder);
            // The files are read and written back as Shift_JIS, so their encoding stays as the
            // importer expects.
            Encoding sjis = Encoding.GetEncoding("Shift_JIS");
            foreach (string f in Directory.GetFiles(Path.Combine(Application.StartupPath, "data", "023", set)))
            {
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(f)), File.ReadAllText(f, sjis)
                    .Replace(",4,3006", ",5,0106").Replace(",4,3007", ",5,0107").Replace(",201806", ",201906").Replace(",2018070", ",2019070"), sjis);
            }
            open();
            read(folder);
            next();
            Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));

            // The card number is full-width ３４５, and the N prefix keeps it Unicode in the query.
            DataRow k = query("select [個人_名前漢字], [個人_生年月日], [保険者名], [個人_分類１], [実施年月日] from [" + dn.Tables.sql健診データ + "] where [個人_被保険者証等番号] = N'３４５'").Rows[0];
            Assert.Equal(new object[] { "山田　太郎", new DateTime(1960, 5, 5), "テスト市", "中央区", new DateTime(2019, 6, 1) }, k.ItemArray);
        }

        [Fact]
        public void 登録_重複分は同じ人の同じ日の行を更新する()
        {
            open();
            read("fkac171");
            next();
            Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
            // Every row is overwritten with a changed blood pressure and an old update time, so
            // the second save's rewrite can be seen.
            mm40Database.doSqlExec("update [" + dn.Tables.sql健診データ + "] set [収縮期血圧] = 100, [健診_更新日時] = '2000/01/01'");

            // Choosing the duplicate option makes the second save update the matching rows instead
            // of inserting new ones.
            Ui.Field<RadioButton>(ucWrite, "rb重複").Checked = true;
            Ui.Run(() => Ui.Click(ucWrite, "cmdSave_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));

            DataTable k = query("select [収縮期血圧], [健診_更新日時] from [" + dn.Tables.sql健診データ + "] order by [健診_健診データ番号]");
            // The values from the file return, 142 and 118, and both update times move past the
            // old value.
            Assert.Equal(new[] { 142, 118 }, k.Rows.Cast<DataRow>().Select(r => (int)r[0]));
            Assert.All(k.Rows.Cast<DataRow>(), r => Assert.True((DateTime)r[1] > new DateTime(2000, 1, 1)));
        }

        [Fact]
        public void 初期に戻す_作業テーブルと関数を消して閉じる()
        {
            open();
            read("fkac171");
            Ui.Field<CheckBox>(fm, "checkBox1").Checked = true;

            var handler = fm.GetType().GetMethod("linkLabel1_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The private link handler is called by reflection with a null sender; Yes confirms
            // the reset.
            Ui.Run(() => handler.Invoke(fm, new object[] { null, new LinkLabelLinkClickedEventArgs(null) }), Ui.Answer(DialogResult.Yes));

            // The form is disposed, no mm70_登録_ table remains, and the mm和暦変換 procedure is gone.
            Assert.True(fm.IsDisposed);
            Assert.Equal(0, query("select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_NAME like 'mm70_登録_%'").Rows.Count);
            Assert.Equal(0, query("sp_stored_procedures @sp_name = 'mm和暦変換'").Rows.Count);
        }

        /// <summary>判定だけ：健診データを 1 行入れ、プラグインの doExec(pa, 1) で判定結果を作る</summary>
        private DataRow judge(string cols, string values)
        {
            // Inserts one exam with a fixed exam date. The values string must start with birth
            // date and sex, followed by one value per extra column in cols.
            mm40Database.doSqlExec(string.Format("insert into [{0}] ([実施年月日], [個人_生年月日], [個人_性別], {1}) values ('2018/06/01', {2})",
                dn.Tables.sql健診データ, cols, values));
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm70Plg判定.dll"));
            plugin.doInit();
            // doExec with 1 runs the judgement for the group; the row with the highest exam number
            // in the shared view is the one just inserted.
            plugin.doExec(new mmPluginParameter { 団体 = dn }, 1);
            return query("select * from [" + dn.Tables.sql共通 + "] order by [健診_健診データ番号] desc").Rows[0];
        }

        [Fact]
        public void 判定_判定値の境目と求める値()
        {
            // 男 58 歳：保健指導判定値ちょうど、ＨｂＡ１ｃ は JDS 値から、ｅＧＦＲ は血清クレアチニンから
            DataRow r = judge("[腹囲], [ＢＭＩ], [収縮期血圧], [拡張期血圧], [中性脂肪], [ＨＤＬコレステロール], [空腹時血糖], [ＨｂＡ１ｃ_ＪＤＳ], [血清クレアチニン], [尿蛋白], [喫煙]",
                "'1960/05/05', 1, 85, 24.9, 130, 84, 149, 40, 99, 5.2, 1.0, 2, 2");
            Assert.Equal(58, (int)r["個人_健診日年齢"]);
            // JDS 5.2 becomes NGSP 5.6, and creatinine 1.0 for a 58-year-old man gives eGFR 60.5
            // at stage 2.
            Assert.Equal(5.6m, (decimal)r["ＨｂＡ１ｃ_ＮＧＳＰ"]);
            Assert.Equal(60.5m, (decimal)r["腎機能_ｅＧＦＲ"]);
            Assert.Equal(2, (int)r["腎機能_ステージ"]);
            // Waist, systolic, HbA1c and urine protein reach judgement 4, while glucose at 99
            // stays at 1; the HbA1c value is the one that counts as the glucose factor.
            Assert.Equal(new[] { 4, 1, 4, 1, 1, 1, 1, 4, 4 }, new[] { "腹囲", "ＢＭＩ", "収縮期血圧", "拡張期血圧", "中性脂肪", "ＨＤＬコレステロール", "血糖", "ＨｂＡ１ｃ", "尿蛋白" }
                .Select(c => (int)r["危険因子_" + c + "判定"]));
            Assert.Equal("高値血圧", r["血圧_分類"]);
            // 腹囲＋血圧（メタボは 1 因子で予備群）、階層化は血糖（ＨｂＡ１ｃ 5.6）と血圧の 2 つで積極的支援
            Assert.Equal("予備群該当", r["メタボ_判定結果"]);
            Assert.Equal("積極的支援", r["階層化_結果"]);
        }

        [Fact]
        public void 判定_判定値は団体の基準値の行から()
        {
            Assert.Equal(4, (int)judge("[収縮期血圧]", "'1960/05/05', 1, 135")["危険因子_収縮期血圧判定"]);
            // Raising row 1 of the systolic rule from its first value to 136 turns the same 135
            // from judgement 4 into 1; the limits come from the group's table.
            mm40Database.doSqlExec("update [" + dn.Tables.sql危険因子判定_基準値 + "] set [基準値] = N'136' where [ルール名] = N'収縮期血圧' and [順] = 1");
            Assert.Equal(1, (int)judge("[収縮期血圧]", "'1960/05/05', 1, 135")["危険因子_収縮期血圧判定"]);
        }

        [Fact]
        public void 判定_服薬中は情報提供_65歳以上は動機付け支援_判定し直す()
        {
            // A man with waist 90 taking blood pressure medication meets the metabolic criteria,
            // yet stratification gives only information provision, with step 4 set.
            DataRow r = judge("[腹囲], [収縮期血圧], [拡張期血圧], [中性脂肪], [服薬１_血圧]", "'1960/05/05', 1, 90, 150, 95, 200, 1");
            Assert.Equal("基準該当", r["メタボ_判定結果"]);
            Assert.Equal("情報提供", r["階層化_結果"]);
            Assert.Equal(1, (int)r["階層化_ステップ４_治療中"]);

            // The woman born in 1950 is 68 at the exam date, so a result that would otherwise be
            // active support drops to motivational support.
            r = judge("[腹囲], [収縮期血圧], [拡張期血圧], [中性脂肪]", "'1950/05/05', 2, 95, 150, 95, 200");
            Assert.Equal("動機付け支援", r["階層化_結果"]);

            // 値を直して判定し直すと、判定結果の行は増えずに書き直される
            mm40Database.doSqlExec("update [" + dn.Tables.sql健診データ + "] set [腹囲] = 80");
            r = judge("[腹囲]", "'1970/01/01', 2, 70");
            // Three exams give three result rows: the judgement rewrites existing rows instead of
            // adding more, and the 1950 person becomes 非該当.
            Assert.Equal(3, Convert.ToInt32(query("select count(*) from [" + dn.Tables.sql判定結果 + "]").Rows[0][0]));
            Assert.Equal("非該当", query("select [メタボ_判定結果] from [" + dn.Tables.sql共通 + "] where [個人_生年月日] = '1950/05/05'").Rows[0][0]);
        }
    }
}
