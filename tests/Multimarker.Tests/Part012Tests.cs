using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 012 保健指導結果の取り込み（mm50PlgHgFKAC165）：本体と同じく DLL を読み込んで doShow で開いた画面で、
    /// FKAC165 の CSV（data/012）を選んで取り込む。健診データ番号は 1 青木2022 2 青木2023 3 井上2023 4 上田2023。
    /// </summary>
    [Collection("Database")]
    public class Part012Tests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly mm団体 dn;

        public Part012Tests()
        {
            int id = mm50団体管理.doCreate団体(new mm団体 { 名称 = "保健指導の団体", 個人識別キー = "個人_被保険者証等記号+個人_被保険者証等番号+個人_生年月日" });
            string sql = File.ReadAllText(Path.Combine(Application.StartupPath, "data", "012", "健診データ.sql"));
            foreach (string s in Regex.Split(sql, @"^GO\s*$", RegexOptions.Multiline).Where(s => s.Contains("insert")))
            {
                mm40Database.doSqlExec(s.Replace("{NNN}", id.ToString("000")));
            }
            dn = 団体一覧.get団体(id);
            host.Show();
        }

        public void Dispose()
        {
            host.Close();
        }

        /// <summary>画面を開き、ファイルを選んで取り込み、結果の欄とメッセージを返して閉じる</summary>
        private string x取り込み(out Ui ui, params string[] files)
        {
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm50PlgHgFKAC165.dll"));
            plugin.doInit();
            string 結果 = null;
            Form main = null;
            ui = Ui.Run(() => plugin.doShow(new mmPluginParameter { 団体 = dn, 親フォーム = host }), f =>
            {
                main = f;
                ListBox list = Ui.Field<ListBox>(f, "listファイル");
                list.Items.AddRange(files.Select(x => (object)Path.Combine(Application.StartupPath, "data", "012", x)).ToArray());
                Ui.Click(f, "btn取り込み_Click");
                結果 = Ui.Field<Label>(f, "lbl結果").Text;
                f.Close();
            }, Ui.Answer(DialogResult.OK));
            main.Dispose();   // 閉じたダイアログを捨てる（Part017Tests を参照）
            return 結果;
        }

        private string[] x連携()
        {
            return mm40Database.doSqlQuery(string.Format(
                "select [保健指導_健診データ番号], [保健指導_実施時点コード], [保健指導_指導区分], [保健指導_初回_実施者氏名], [保健指導_評価_実施者氏名], [保健指導_評価_収縮期血圧], [保健指導_評価_コメント] from [{0}] order by 1",
                dn.Tables.sql保健指導連携データ)).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        [Fact]
        public void 型161は健診データと一致した人の保健指導連携データと昨年度の実施を更新する()
        {
            Ui ui;
            string 結果 = x取り込み(out ui, "161_2023.csv", "161_2022.csv");

            // 利用券 23000000009 の人は健診データにない。保険者番号は 0 を詰めて比べる
            Assert.Equal("読み込み 4件、健診データと一致 3件、保健指導連携データの更新 3件", 結果);
            Assert.StartsWith("取り込みが終わりました。", Assert.Single(ui.Messages));
            // 実施時点：脱落 3、評価 2、初回面接 1。見出しの「評価時の収縮期結圧」は「評価時の収縮期血圧」として読む
            Assert.Equal(new[] { "1|3|1|保健師|||", "2|2|1|保健師|管理栄養士|128|評価のメモ", "3|1|2|医師|||" }, x連携());
            // 青木さんの 2023 年度の健診に、2022 年度の保健指導の実施時点
            Assert.Equal(new[] { "1|", "2|3", "3|", "4|" }, mm40Database.doSqlQuery(string.Format(
                "select [判定結果_健診データ番号], [昨年度_保健指導_実施時点コード] from [{0}] order by 1", dn.Tables.sql判定結果))
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void 型161の3は支援レベルを指導区分にしてその人の前の取り込みを置き換える()
        {
            Ui ui;
            x取り込み(out ui, "161_2023.csv");
            string 結果 = x取り込み(out ui, "161-3_2023.csv");

            Assert.Equal("読み込み 1件、健診データと一致 1件、保健指導連携データの更新 1件", 結果);
            Assert.Equal(new[] { "2|2|1|保健師|管理栄養士|128|評価のメモ", "3|2|1|医師|保健師||" }, x連携());
        }

        [Fact]
        public void 列の数や見出しの違うファイルとファイルなしは取り込まない()
        {
            Ui ui;
            x取り込み(out ui);
            Assert.Equal(new[] { "取り込むファイルを選んでください。" }, ui.Messages);

            x取り込み(out ui, "列数違い.csv");
            Assert.EndsWith("2行目のデータが50列しかありません（正しくは103列または125列です）。", Assert.Single(ui.Messages));

            x取り込み(out ui, "見出し違い.csv");
            Assert.EndsWith("11列目のタイトルが違います。「利用券整理番号」のはずが「利用券番号」となっています。", Assert.Single(ui.Messages));
            Assert.Empty(x連携());
        }
    }
}
