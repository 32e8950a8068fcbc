/*
 * Tests the group management screens. They create two groups through the settings dialog, switch
 * the open group and delete a group. Deleting the open group is refused, while deleting the other
 * one drops its data tables. Other tests check that an empty name is refused and that an unknown
 * group id raises an error with that id in the message. Each dialog step runs through Ui.Run with
 * handlers that fill in and confirm the window that opens.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm50Sv団体管理;
using Xunit;

namespace Multimarker.Tests
{
    [Collection("Database")]
    public class Part021Tests
    {
        static string[] Names(uc団体管理 uc)
        {
            // Returns each list view item's text, which is the group name.
            return Ui.Field<ListView>(uc, "Lv団体一覧").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static Action<Form> FillAndCreate(string 名称)
        {
            // Gives the handler for the settings dialog: it fills in the name and a fixed insurer
            // number, then presses OK.
            return f =>
            {
                Ui.Field<TextBox>(f, "tx名称").Text = 名称;
                Ui.Field<TextBox>(f, "tx保険者番号").Text = "39123456";
                Ui.Click(f, "btOk_Click");
            };
        }

        [Fact]
        public void 団体管理_creates_switches_refuses_to_delete_the_open_one_and_deletes_another_with_its_tables()
        {
            var form = new Form団体管理();
            form.Show();
            var uc = Ui.Field<uc団体管理>(form, "uc団体管理1");
            Ui.Run(() => Ui.Click(uc, "bt作成_Click"), FillAndCreate("テスト甲"));
            Ui.Run(() => Ui.Click(uc, "bt作成_Click"), FillAndCreate("テスト乙"));
            Assert.Contains("テスト甲", Names(uc));
            Assert.Contains("テスト乙", Names(uc));
            // After the two creations the active group is the second one, whose tables the
            // creation has already made.
            mm団体 乙 = form.mmActive団体;
            Assert.Equal("テスト乙", 乙.名称);
            Assert.True(mm40Database.ExistTable(乙.Tables.sql健診データ));
            Assert.True(mm40Database.ExistTable(乙.Tables.sql共通));

            // switch to 甲
            var lv = Ui.Field<ListView>(uc, "Lv団体一覧");
            lv.Items.Cast<ListViewItem>().First(i => i.Text == "テスト甲").Selected = true;
            Ui.Click(uc, "btOk_Click");
            Assert.Equal("テスト甲", form.mmActive団体.名称);
            // Switching also updates the static open group to the same instance.
            Assert.Same(form.mmActive団体, mm50団体管理.mmOpen団体);

            // the open one is refused
            lv.SelectedItems.Cast<ListViewItem>().ToList().ForEach(i => i.Selected = false);
            lv.Items.Cast<ListViewItem>().First(i => i.Text == "テスト甲").Selected = true;
            var ui = Ui.Run(() => Ui.Click(uc, "bt削除_Click"), Ui.Answer(DialogResult.OK));
            Assert.Equal("開いている団体を削除することはできません。", ui.Messages.Single());

            // the other one goes, with its tables
            lv.SelectedItems.Cast<ListViewItem>().ToList().ForEach(i => i.Selected = false);
            lv.Items.Cast<ListViewItem>().First(i => i.Text == "テスト乙").Selected = true;
            // Yes confirms the delete and OK closes the result message, which is the last message
            // shown.
            ui = Ui.Run(() => Ui.Click(uc, "bt削除_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
            Assert.Equal("団体「テスト乙」を削除しました。", ui.Messages.Last());
            Assert.DoesNotContain("テスト乙", Names(uc));
            Assert.False(mm40Database.ExistTable(乙.Tables.sql健診データ));
            Assert.False(mm40Database.ExistTable(乙.Tables.sql共通));
            form.Close();
        }

        [Fact]
        public void Form団体設定_refuses_an_empty_名称()
        {
            int before = 団体一覧.get団体一覧().Rows.Count;
            var fs = new Form団体設定();
            // OK is pressed with an empty name and the message is answered; Cancel then closes the
            // dialog with rzStatus 0, and no group row is added.
            var ui = Ui.Run(() => fs.ShowDialog(), f => { Ui.Click(f, "btOk_Click"); Ui.Click(f, "btCancel_Click"); }, Ui.Answer(DialogResult.OK));
            Assert.Equal("名称を入力してください。", ui.Messages.Single());
            Assert.Equal(0, fs.rzStatus);
            Assert.Equal(before, 団体一覧.get団体一覧().Rows.Count);
        }

        [Fact]
        public void get団体_of_an_unknown_id_fails_with_a_message()
        {
            // An id that matches no group throws ApplicationException, and its message contains
            // the id.
            var ex = Assert.Throws<ApplicationException>(() => 団体一覧.get団体(999));
            Assert.Contains("999", ex.Message);
        }
    }
}
