using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 017 マイデータ（mm50PlgSvMyData）：本体と同じく DLL を読み込んで doShow で開いた画面のボタンで、
    /// 団体のマイデータの表 mm60_dNNN_マイデータ_001 に項目（列）を追加・変更・並べ替え・削除する。
    /// 型の番号は FormSub_Dialog の並び（0 テキスト(10文字)、2 テキスト(40文字)、8 数値(999.9)、6 整数値）。
    /// </summary>
    [Collection("Database")]
    public class Part017Tests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly mm団体 dn;
        private readonly string tableData, table詳細;
        private mmPluginBase plugin;

        public Part017Tests()
        {
            int id = mm50団体管理.doCreate団体(new mm団体 { 名称 = "マイデータの団体", 個人識別キー = "個人_名前カナ+個人_生年月日" });
            dn = 団体一覧.get団体(id);
            tableData = string.Format("mm60_d{0:000}_マイデータ_001", id);
            table詳細 = string.Format("mm60_d{0:000}_マイデータ管理詳細", id);
            host.Show();
        }

        public void Dispose()
        {
            host.Close();
        }

        /// <summary>マイデータの画面を開いて body をさせ（続いて開く画面は dialogs が順に受ける）、閉じる</summary>
        private Ui xマイデータ(Action<Form> body, params Action<Form>[] dialogs)
        {
            plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm50PlgSvMyData.dll"));
            plugin.doInit();
            Exception error = null;
            Form main = null;
            Ui ui = Ui.Run(() => plugin.doShow(new mmPluginParameter { 団体 = dn, 親フォーム = host }), new Action<Form>[] { f =>
            {
                main = f;
                try { body(f); }
                catch (Exception ex) { error = ex; }
                finally { f.Close(); }
            } }.Concat(dialogs).ToArray());
            // 閉じたダイアログを捨てる（mono は捨てていないフォームを終了時に片付けるとき、捨てた親のフォントで落ちることがある）
            main.Dispose();
            if (error != null) throw new Exception(error.Message, error);
            return ui;
        }

        private static void xボタン(Form f, string name) { Ui.Field<Button>(f, name).PerformClick(); }

        /// <summary>項目の画面に名前・型・メモを入れて実行する（続く完了のメッセージは OK）</summary>
        private static Action<Form> x項目(string 名前, int 型, string メモ = "")
        {
            return f =>
            {
                Ui.Field<RichTextBox>(f, "rtxt項目名").Text = 名前;
                Ui.Field<ComboBox>(f, "cbo型").SelectedIndex = 型;
                Ui.Field<RichTextBox>(f, "rtxtメモ").Text = メモ;
                xボタン(f, "btn実行");
            };
        }

        private static Action<Form> OK { get { return Ui.Answer(DialogResult.OK); } }

        private static DataGridView x表(Form f) { return Ui.Field<DataGridView>(f, "dgvマイデータ管理詳細"); }

        private static string[] x項目名(Form f)
        {
            return x表(f).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["dgvcマイ管詳_項目名"].Value)).ToArray();
        }

        private static void x選ぶ(Form f, int row) { x表(f).CurrentCell = x表(f).Rows[row].Cells["dgvcマイ管詳_項目名"]; }

        /// <summary>マイデータの表の列（名前 型 長さ）</summary>
        private string[] x列()
        {
            return mm40Database.doSqlQuery(string.Format(
                "select [COLUMN_NAME], [DATA_TYPE], isnull([CHARACTER_MAXIMUM_LENGTH], [NUMERIC_PRECISION]) from INFORMATION_SCHEMA.COLUMNS where [TABLE_NAME] = N'{0}' order by [ORDINAL_POSITION]", tableData))
                .Rows.Cast<DataRow>().Skip(3).Select(r => string.Join(" ", r.ItemArray)).ToArray();
        }

        private string[] x詳細()
        {
            return mm40Database.doSqlQuery(string.Format(
                "select [マイ管詳_項目名], [マイ管詳_型_文字列], [マイ管詳_メモ], [マイ管詳_表示順] from [{0}] where [マイ管詳_表示順] > 0 order by [マイ管詳_表示順]", table詳細))
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        [Fact]
        public void 開くとマイデータの表を作り追加した項目を列にする()
        {
            string[] 一覧 = null;
            Ui ui = xマイデータ(f =>
            {
                Assert.Equal("マイデータ", Ui.Field<TextBox>(f, "txtCategory").Text);
                xボタン(f, "btnAdd");
                一覧 = x項目名(f);
            }, x項目("体脂肪率", 8, "体組成計で"), OK);

            Assert.Equal(new[] { "マイデータの項目を追加しました" }, ui.Messages);
            Assert.Equal(new[] { "体脂肪率" }, 一覧);
            Assert.Equal(new[] { "マイ_体脂肪率 decimal 4" }, x列());
            Assert.Equal(new[] { "マイ_体脂肪率|数値(999.9)|体組成計で|1" }, x詳細());
            // 表が変わったので、プラグインは変更ありを返す
            Assert.Equal(1, (int)plugin.GetType().GetProperty("Status").GetValue(plugin));
        }

        [Fact]
        public void 変更は列の名前と型を変えて値を残す()
        {
            mm40Database.doSqlExec(string.Format("insert into [{0}] ([個人_名前カナ], [年度]) values (N'テスト', 2023)", dn.Tables.sql健診データ));
            xマイデータ(f =>
            {
                xボタン(f, "btnAdd");
                mm40Database.doSqlExec(string.Format("insert into [{0}] ([マイ_健診データ番号], [マイ_血液型]) values (1, N'Ａ型')", tableData));
                x選ぶ(f, 0);
                xボタン(f, "btnModify");
            }, x項目("血液型", 0), OK, x項目("ＡＢＯ式", 2, "自己申告"), OK);

            Assert.Equal(new[] { "マイ_ＡＢＯ式 nvarchar 40" }, x列());
            Assert.Equal(new[] { "マイ_ＡＢＯ式|テキスト(40文字)|自己申告|1" }, x詳細());
            Assert.Equal("Ａ型", mm40Database.doSqlQuery("select [マイ_ＡＢＯ式] from [" + tableData + "]").Rows[0][0]);
        }

        [Fact]
        public void 矢印で項目の表示順を入れ替え先頭と最後尾では動かさない()
        {
            string[] 一覧 = null;
            Ui ui = xマイデータ(f =>
            {
                foreach (int i in Enumerable.Range(0, 3)) xボタン(f, "btnAdd");
                x選ぶ(f, 2);
                xボタン(f, "btn上矢印");
                一覧 = x項目名(f);
                x選ぶ(f, 0);
                xボタン(f, "btn上矢印");
                x選ぶ(f, 2);
                xボタン(f, "btn下矢印");
            }, x項目("Ａ", 6), OK, x項目("Ｂ", 6), OK, x項目("Ｃ", 6), OK, OK, OK);

            Assert.Equal(new[] { "Ａ", "Ｃ", "Ｂ" }, 一覧);
            Assert.Equal(new[] { "先頭行です", "最後尾行です" }, ui.Messages.Skip(3));
            Assert.Equal(new[] { "マイ_Ａ|整数値(10桁まで)||1", "マイ_Ｃ|整数値(10桁まで)||2", "マイ_Ｂ|整数値(10桁まで)||3" }, x詳細());
        }

        [Fact]
        public void 削除は削除許可のあと確かめて列と項目を消す()
        {
            bool 許可前 = true;
            Ui ui = xマイデータ(f =>
            {
                xボタン(f, "btnAdd");
                xボタン(f, "btnAdd");
                許可前 = Ui.Field<Button>(f, "btnDelete").Enabled;
                Ui.Field<CheckBox>(f, "chkDelete").CheckState = CheckState.Checked;   // クリックと同じく CheckStateChanged を起こす
                x選ぶ(f, 0);
                xボタン(f, "btnDelete");
            }, x項目("身長２", 8), OK, x項目("体重２", 8), OK, f => xボタン(f, "btn実行"), Ui.Answer(DialogResult.Yes), OK);

            Assert.False(許可前);
            Assert.Contains("本当に削除してよろしいでしょうか？", ui.Messages[2]);
            Assert.Equal("マイデータの項目を削除しました", ui.Messages[3]);
            Assert.Equal(new[] { "マイ_体重２ decimal 4" }, x列());
            Assert.Equal(new[] { "マイ_体重２|数値(999.9)||1" }, x詳細());
        }

        [Fact]
        public void エクセル出力は項目名と型とメモを書く()
        {
            DateTime start = DateTime.Now.AddSeconds(-1);
            xマイデータ(f =>
            {
                xボタン(f, "btnAdd");
                xボタン(f, "btnAdd");
                xボタン(f, "btnエクセル出力");
            }, x項目("既往歴", 3, "問診票から"), OK, x項目("受診日", 5), OK);

            string excel = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel");
            string file = Directory.GetFiles(excel, "*.tsv").Where(x => File.GetLastWriteTime(x) >= start).OrderBy(File.GetLastWriteTime).Last();
            Assert.Equal(new[] { "項目名\t型\tメモ", "既往歴\tテキスト(100文字)\t問診票から", "受診日\t日付\t" }, File.ReadAllLines(file));
        }

        [Fact]
        public void 名前や型のない項目と31個目の項目は追加しない()
        {
            Ui ui = xマイデータ(f => xボタン(f, "btnAdd"), f =>
            {
                xボタン(f, "btn実行");
                Ui.Field<RichTextBox>(f, "rtxt項目名").Text = "喫煙本数";
                xボタン(f, "btn実行");
                xボタン(f, "btnキャンセル");
            }, OK, OK);
            Assert.Equal(new[] { "項目名を入力して下さい", "型を選択して下さい" }, ui.Messages);
            Assert.Empty(x列());

            foreach (int i in Enumerable.Range(1, 30))
            {
                mm40Database.doSqlExec(string.Format(
                    "insert into [{0}] ([マイ管詳_番号], [マイ管詳_項目名], [マイ管詳_型], [マイ管詳_表示順]) values (1, N'マイ_項目{1}', N'int', {1})", table詳細, i));
            }
            ui = xマイデータ(f => xボタン(f, "btnAdd"), OK);
            Assert.Equal(new[] { "追加出来る項目は、３０個までです。" }, ui.Messages);
        }
    }
}
