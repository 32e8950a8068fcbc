/*
 * Loads the search plug-in from its DLL and checks two things: that its search window counts the
 * records matching each kind of condition, and that clicking a count opens list window 020 on
 * exactly those records. The gadget test does the same for one year's total. The test 団体 comes
 * from SearchTestData, created once on first access and shared by both tests through a static
 * field. x一覧 turns the list's SYS_MM_ID values into sorted 被保険者証等番号 and closes the list, so each
 * call needs exactly one list window open. The search window is shown owned by a host form, so
 * each test creates and shows that host first.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using mm50simple;
using mm70toolbox検索条件;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>027 mm60PlgSearch：検索の画面で条件に合う件数を数え、その件数から 020 の一覧を開く</summary>
    [Collection("Database")]
    public class Part027Tests
    {
        /// <summary>
        /// 健診年度 is the first day of fiscal year 2023.
        /// </summary>
        static readonly DateTime 年度2023 = new DateTime(2023, 4, 1);
        static mm団体 x団体;
        /// <summary>
        /// Built on first access and reused by every test in the class; later reads never recreate
        /// it.
        /// </summary>
        static mm団体 dn { get { return x団体 ?? (x団体 = SearchTestData.doCreate団体("検索のテスト")); } }

        /// <summary>ホストがするように、プラグインを読み込んで表示し、その検索の画面を返す</summary>
        static Form xOpen検索(Form host)
        {
            mmPluginBase plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm60PlgSearch.dll"));
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = 年度2023, 親フォーム = host });
            // The search window is found as the only form the host owns, so the host must own
            // nothing else.
            return host.OwnedForms.Single();
        }

        /// <summary>
        /// Selects the tab whose condition is counted, runs the search and returns the text of the
        /// first count link. New links are added in front, so Controls[0] is always the latest
        /// count.
        /// </summary>
        static string x検索(Form f, TabPage tab)
        {
            Ui.Field<TabControl>(f, "tabControl2").SelectedTab = tab;
            Ui.Click(f, "bt検索_Click");
            return Ui.Field<FlowLayoutPanel>(f, "flowLayoutPanel1").Controls[0].Text;
        }

        /// <summary>開いている 020 の一覧の健診データ（被保険者証等番号）を返し、その画面を閉じる</summary>
        static string x一覧()
        {
            // Exactly one list window of this type name may be open, otherwise Single throws.
            Form list = Application.OpenForms.Cast<Form>().Single(x => x.GetType().FullName == "mm50SimpleList.FormMain");
            var dt = Ui.Field<DataTable>(list, "xDataTable");
            var ids = dt.Rows.Cast<DataRow>().Select(r => r["SYS_MM_ID"].ToString());
            // DefaultIfEmpty("0") makes an empty list produce "in (0)", which is still valid SQL
            // and selects nothing. "order by 1" sorts the numbers so the result string is stable.
            string sql = string.Format("select [個人_被保険者証等番号] from [{0}] where [健診_健診データ番号] in ({1}) order by 1", dn.Tables.sql共通, string.Join(",", ids.DefaultIfEmpty("0")));
            list.Close();
            return string.Join(",", mm40Database.doSqlQuery(sql).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void Search_counts_the_records_of_a_standard_condition_an_item_condition_and_a_filter()
        {
            // The host owns the search window and is disposed at the end, closing anything it
            // owns.
            using (var host = new Form())
            {
                host.Show();
                Form f = xOpen検索(host);
                Assert.Equal("検索のテスト", Ui.Field<Label>(f, "label団体").Text);

                Ui.Field<uc標準条件>(f, "uc標準条件1").doShow(dn, 年度2023, new mm50検索条件_標準条件参照(mmEng標準条件.mm標準条件_e.腎機能_ｅＧＦＲが６０未満));
                Assert.Equal("2", x検索(f, Ui.Field<TabPage>(f, "tabPage6")));

                var item = Ui.Field<uc項目検索>(f, "uc項目検索1");
                Ui.Field<RadioButton>(item, "radioButton1").Checked = true;
                Ui.Field<ComboBox>(item, "combo有無").SelectedValue = mm70toolbox項目条件.mm50項目条件.mmOp_e.非空;
                // The item tab without the filter counts 4 records; after 女 is chosen the same tab
                // counts 2.
                Assert.Equal("4", x検索(f, Ui.Field<TabPage>(f, "tabPage2")));     // 収縮期血圧が空白でない

                Ui.Field<ComboBox>(Ui.Field<ucフィルタ>(f, "ucフィルタ1"), "combo性別").SelectedIndex = 2;     // 女
                Assert.Equal("2", x検索(f, Ui.Field<TabPage>(f, "tabPage2")));     // 女で収縮期血圧が空白でない
                var links = Ui.Field<FlowLayoutPanel>(f, "flowLayoutPanel1").Controls;
                // One link per search: three searches give three links.
                Assert.Equal(3, links.Count);

                // 件数のリンクは、その件数の健診データの一覧（020）を開く
                MethodInfo click = f.GetType().GetMethod("linkCount_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
                click.Invoke(f, new object[] { links[0], new LinkLabelLinkClickedEventArgs(null) });
                // links[0] is the newest search (women with a systolic value, giving 002,004);
                // links[2] is the first one (eGFR below 60, giving 001,002).
                Assert.Equal("002,004", x一覧());
                click.Invoke(f, new object[] { links[2], new LinkLabelLinkClickedEventArgs(null) });
                Assert.Equal("001,002", x一覧());
                f.Close();
            }
        }

        [Fact]
        public void Gadget_shows_its_link_for_a_year_and_opens_the_list_of_the_year()
        {
            var plugin = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(Path.Combine(Application.StartupPath, "mm60PlgSearch.dll"));
            // The gadget comes from the plug-in's non-public xGetGadget method.
            var g = (mmGadgetFromPlugin)plugin.GetType().GetMethod("xGetGadget", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
            // Part028Tests.xShow hosts the gadget in a visible form, disposed at the end of the
            // block.
            using (Part028Tests.xShow(g))
            {
                g.doInit();
                // Year 0 leaves the total link disabled and showing "*".
                g.doShow(dn, 0);
                var link = Ui.Field<LinkLabel>(g, "link合計");
                Assert.False(link.Enabled);
                Assert.Equal("*", link.Text);

                g.doShow(dn, 2023);
                Assert.True(link.Enabled);
                g.GetType().GetMethod("link_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { link, new LinkLabelLinkClickedEventArgs(null) });
                // For 2023 the link lists all six records of the test data.
                Assert.Equal("001,002,003,004,005,006", x一覧());
            }
        }
    }
}
