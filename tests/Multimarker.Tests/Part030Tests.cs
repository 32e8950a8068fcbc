/*
 * Tests the column-order presets of the list view: standard presets, presets read from the MM6
 * tables, and my presets stored as one XML file each under the settings folder. The first test
 * writes MM6 rows with raw SQL, clears the cached preset list by reflection and then reads presets
 * by name. The second drives uc列順設定 through copy, rename, edit, add, duplicate add and delete, and
 * checks the files on disk and the lookup after each step.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using mm50simple;
using mmToolboxList列順;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>030 mmToolboxList列順：一覧の列の並び（標準・MM6・マイ並び）の読み込みと、その追加・名前変更・コピー・変更・削除</summary>
    [Collection("Database")]
    public class Part030Tests
    {
        /// <summary>
        /// A separate 団体 is used for this class and is created on first use.
        /// </summary>
        static mm団体 x団体;
        static mm団体 dn { get { return x団体 ?? (x団体 = SearchTestData.doCreate団体("列順のテスト")); } }

        /// <summary>
        /// Each my preset is saved here as "&lt;name&gt;.xml".
        /// </summary>
        static string myFolder { get { return Path.Combine(実行環境.フォルダ.設定フォルダ, "一覧表示", "マイ表示項目"); } }

        [Fact]
        public void Presets_come_from_the_standard_files_and_the_MM6_tables_without_deleted_columns()
        {
            mm50団体管理.doOpen(dn);
            // Preset 71 gets 体重 at order 1, 収縮期血圧 at order 2, a column that exists only in MM6,
            // and a hidden 腹囲 (表示 0). Only 体重 then 収縮期血圧 are expected to survive.
            mm40Database.doSqlExec("insert into [mm40_検索表示項目] ([検索表示項目ＩＤ], [名前], [固定列数]) values (71, N'MM6の並び', 1)");
            mm40Database.doSqlExec(@"insert into [mm40_検索表示項目詳細] ([検索表示項目ＩＤ], [列名], [列順], [表示]) values
                (71, N'収縮期血圧', 2, 1), (71, N'体重', 1, 1), (71, N'MM6だけの列', 3, 1), (71, N'腹囲', 4, 0)");
            // 一覧は最初に読んだものを持ち続けるので、読み直させる
            typeof(mm70Eng表示項目並び).GetField("lstマイリスト", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            // The standard 特定健診 preset starts with 個人_名前漢字 and includes 階層化_結果 among its values.
            var std = mm70Eng表示項目並び.mmGet表示項目並び("特定健診");
            Assert.IsType<mm70表示項目並び_標準>(std);
            Assert.Equal("個人_名前漢字", std.di表示項目.Keys.First());
            Assert.Contains("階層化_結果", std.di表示項目.Values);

            var mm6 = mm70Eng表示項目並び.mmGet表示項目並び("MM6の並び");
            Assert.IsType<mm70表示項目並び_ＭＭ６>(mm6);
            Assert.Equal(new[] { "体重", "収縮期血圧" }, mm6.di表示項目.Values);
        }

        [Fact]
        public void 列順設定_copies_renames_changes_adds_and_deletes_my_presets()
        {
            // A random six-character suffix keeps the preset names of this run apart from files
            // left by earlier runs.
            string name = "テスト並び" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Removes any leftover copy so that copying 基本 gets the plain name 基本のコピー.
            File.Delete(Path.Combine(myFolder, "基本のコピー.xml"));
            var uc = new uc列順設定();
            using (Part028Tests.xShow(uc))
            {
                uc.doShow(dn);
                var bar = Ui.Field<uc項目編集>(uc, "uc項目編集1");
                var list並び = Ui.Field<ListBox>(uc, "list並び");
                var list列 = Ui.Field<ListBox>(uc, "list列");
                var text名前 = Ui.Field<TextBox>(uc, "text名前");

                list並び.SelectedItem = mm70Eng表示項目並び.mmGet表示項目並び("基本");
                Assert.False(Ui.Field<Button>(bar, "btEdit").Enabled);                      // 標準は変更できない
                // Copying a standard preset creates an editable my preset with its own XML file
                // and selects it.
                Ui.Click(bar, "btCopy_Click");
                Assert.Equal("基本のコピー", uc.mmSelected表示項目並び.Name);
                Assert.True(File.Exists(Path.Combine(myFolder, "基本のコピー.xml")));
                Assert.True(Ui.Field<Button>(bar, "btEdit").Enabled);

                text名前.Text = name;
                // Renaming moves the XML file to the new name.
                Ui.Click(bar, "btReName_Click");
                Assert.False(File.Exists(Path.Combine(myFolder, "基本のコピー.xml")));
                Assert.True(File.Exists(Path.Combine(myFolder, name + ".xml")));

                // 先頭の列を外して末尾へ戻し、変更する
                list列.SelectedIndex = 0;
                Ui.Click(uc, "bt外す_Click");
                var list項目 = Ui.Field<ListBox>(uc, "list項目");
                list項目.SelectedItem = "個人_名前漢字";
                Ui.Click(uc, "bt加える_Click");
                Ui.Click(bar, "btEdit_Click");
                // The saved file is read back with DataContractSerializer as mm70表示項目並び_マイ並び, so
                // the check covers what is on disk.
                var saved = (mm70表示項目並び)new System.Runtime.Serialization.DataContractSerializer(typeof(mm70表示項目並び_マイ並び))
                    .ReadObject(System.Xml.XmlReader.Create(Path.Combine(myFolder, name + ".xml")));
                Assert.Equal("個人_名前カナ", saved.di表示項目.Keys.First());
                Assert.Equal("個人_名前漢字", saved.di表示項目.Keys.Last());

                text名前.Text = name + "２";
                Ui.Click(bar, "btAdd_Click");
                Assert.True(File.Exists(Path.Combine(myFolder, name + "２.xml")));
                // Adding the same name a second time shows one message box, which is answered OK,
                // and its text is captured.
                var ui = Ui.Run(() => Ui.Click(bar, "btAdd_Click"), Ui.Answer(DialogResult.OK));
                Assert.Equal($"マイ表示項目「{name}２」はすでに存在します。", Assert.Single(ui.Messages));

                // Deleting only goes ahead with ckDelete checked. Afterwards both the file and the
                // lookup by name are gone.
                foreach (string s in new[] { name, name + "２" })
                {
                    list並び.SelectedItem = mm70Eng表示項目並び.mmGet表示項目並び(s);
                    Ui.Field<CheckBox>(bar, "ckDelete").Checked = true;
                    Ui.Click(bar, "btDelete_Click");
                    Assert.False(File.Exists(Path.Combine(myFolder, s + ".xml")));
                    Assert.Null(mm70Eng表示項目並び.mmGet表示項目並び(s));
                }
            }
        }
    }
}
