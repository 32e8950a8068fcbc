using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 011 エクセル出力（mm50PlgExcelWriter）：020 一覧表示のボタンから、☑した行で開く。
    /// エクセルの代わり（stubs/Excel）は表示したブックのシートを 〈出力フォルダ〉/Excel/〈ブック〉_〈シート〉.tsv に書く。
    /// </summary>
    [Collection("Database")]
    public class Part011Tests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly DateTime start = DateTime.Now.AddSeconds(-1);
        private static readonly string excel = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker", "Excel");
        private static readonly string templates = 実行環境.フォルダ.設定フォルダ + @"\エクセル出力";

        public Part011Tests()
        {
            Part020Tests.x設定().Reset();
            host.Show();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) f.Close();
            host.Close();
            File.Delete(Path.Combine(templates, "腹囲集計.xlsx"));
        }

        /// <summary>一覧表示（2023 年度、名前カナ順）で名前の行に☑を付け、エクセル出力のボタンで開いた画面に dialog をさせる</summary>
        private Ui xエクセル出力(string[] 名前, params Action<Form>[] dialogs)
        {
            Form fm = Part020Tests.x一覧(Part018Tests.x団体(), host, "1=1", "[個人_名前カナ]");
            Part020Tests.x選ぶ(fm, 名前);
            Button bt = Ui.Field<FlowLayoutPanel>(fm, "flowプラグイン").Controls.Cast<Button>().Single(b => b.Text == "エクセル出力");
            Form dialog = null;
            Ui ui = Ui.Run(() => bt.PerformClick(), new Action<Form>[] { f => { dialog = f; dialogs[0](f); } }.Concat(dialogs.Skip(1)).ToArray());
            dialog.Dispose();   // 閉じたダイアログを捨てる（Part017Tests を参照）
            return ui;
        }

        private static Action<Form> x出力(string テンプレート, bool 過去分)
        {
            return f =>
            {
                ListBox list = Ui.Field<ListBox>(f, "listテンプレート");
                list.SelectedIndex = list.Items.Cast<object>().Select(list.GetItemText).ToList().IndexOf(テンプレート);
                Ui.Field<CheckBox>(f, "chk過去分").Checked = 過去分;
                Ui.Click(f, "btn出力_Click");
            };
        }

        /// <summary>このテストで書かれたシートの行（タブ区切り）</summary>
        private string[] xシート(string シート)
        {
            string file = Directory.GetFiles(excel, "*_" + シート + ".tsv").Where(f => File.GetLastWriteTime(f) >= start)
                .OrderBy(File.GetLastWriteTime).Last();
            return File.ReadAllLines(file);
        }

        [Fact]
        public void 一覧表示画面と同じ列でチェックした行を一覧の並びで出力する()
        {
            xエクセル出力(new[] { "山田 太郎", "佐藤 花子" }, x出力("（一覧表示画面と同じ）", false));

            string[] rows = xシート("データ");
            string[] head = rows[0].Split('\t');
            Assert.Equal(new[] { "危険因子個数", "保健指導", "重症化_因子数" }, head.Take(3));
            Assert.DoesNotContain(head, h => h.StartsWith("SYS_") || h.StartsWith("GUI_"));
            Assert.Equal(new[] { "佐藤 花子", "山田 太郎" }, rows.Skip(1).Select(r => r.Split('\t')[Array.IndexOf(head, "名前漢字")]));
        }

        [Fact]
        public void 過去分はチェックした人の4年前までの健診を新しい順に出力する()
        {
            xエクセル出力(new[] { "山田 太郎" }, x出力("（一覧表示画面と同じ）", true));

            string[] rows = xシート("データ");
            string[] head = rows[0].Split('\t');
            // 山田さんの 2012 年度の健診は 11 年前なので出ない
            Assert.Equal(new[] { "2023/06/01", "2022/06/01" }, rows.Skip(1).Select(r => r.Split('\t')[Array.IndexOf(head, "実施年月日")].Substring(0, 10)));
        }

        [Fact]
        public void テンプレートはその列で出力しテンプレートのシートをデータの後ろに写す()
        {
            Directory.CreateDirectory(templates);
            File.Copy(Path.Combine(Application.StartupPath, "data", "011", "腹囲集計.xlsx"), Path.Combine(templates, "腹囲集計.xlsx"), true);
            xエクセル出力(new[] { "鈴木 一郎" }, x出力("腹囲集計", false));

            Assert.Equal(new[] { "個人_名前漢字\t腹囲\t間違い列", "鈴木 一郎\t90\tXXX" }, xシート("データ"));
            Assert.Equal("腹囲の平均", xシート("集計")[0]);
        }

        [Fact]
        public void チェックした行がなければ出力しない()
        {
            Ui ui = xエクセル出力(new string[0], f => { x出力("（一覧表示画面と同じ）", false)(f); f.Close(); }, Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "☑したデータがありません。" }, ui.Messages);
        }
    }
}
