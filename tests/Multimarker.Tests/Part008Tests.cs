using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using kdbPlg対象者表;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 008 糖尿病性腎症重症化予防プログラム behind its licence check (doInit is not called): the 対象者表 by CKD stage and
    /// treatment, the counts, the drill-down (persons.sql + 対象者表.sql, 2023: A 通院中 Ⅲ期, C 中断 Ⅳ期, B and D no check-up)
    /// </summary>
    [Collection("Database")]
    public class Part008Tests
    {
        private static mm団体 Create(string no)
        {
            mm団体 dn = KdbTestData.Create(no, "対象者表.sql");
            kdbPlgSimpleList.kdbEng_Factory.doSQLViewCreate_KDBReport(no, "被保険者管理台帳_疾病_v");
            return dn;
        }

        private static void Show(mm団体 dn)
        {
            var plugin = new mmPlugin();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 健診年度 = new DateTime(), 親フォーム = null, obj = KdbTestData.保険者(dn) });
        }

        /// <summary>Rows of the table: title, then the non-zero cells as column=count</summary>
        private static string[] Table(FormMain f)
        {
            var dt = (DataTable)Ui.Field<DataGridView>(f, "dgv対象者表").DataSource;
            return dt.Rows.Cast<DataRow>().Select(r => r["title"] + " " + string.Join(" ",
                dt.Columns.Cast<DataColumn>().Skip(2).Where(c => !(r[c] is DBNull) && Convert.ToInt32(r[c]) != 0).Select(c => c.ColumnName + "=" + r[c]))).ToArray();
        }

        [Fact]
        public void the_table_counts_the_people_by_CKD_stage_and_treatment_with_the_counts_below()
        {
            mm団体 dn = Create("39000081");
            Show(dn);
            using (FormMain f = KdbTestData.Window<FormMain>())
            {
                Assert.Equal("2023", Ui.Field<ComboBox>(f, "cb年度").Text);
                Assert.Equal(new[] { "通院中 c=1 Ⅲ期=1", "中断 c=1 Ⅳ期=1", "治療歴なし c=2 健診未受診=2" }, Table(f));
                Assert.Equal(new[] { "検査Ⅰ期：0人", "検査Ⅱ期：0人", "治療中：1人", "中断者：1人", "未治療：0人" },
                    new[] { "lnk検査Ⅰ期", "lnk検査Ⅱ期", "lnk治療中", "lnk中断者", "lnk未治療" }.Select(n => Ui.Field<LinkLabel>(f, n).Text).ToArray());
            }
        }

        [Fact]
        public void the_type1_exclusion_and_the_diabetes_level_options_rebuild_the_table()
        {
            mm団体 dn = Create("39000082");
            mm40Database.doSqlExec("update [kdb_39000082_xxx_ReportsAggregated_A] set [xxx_１型糖尿病] = N'○' where [xxx_被保険者証番号] = N'0001'");
            Show(dn);
            using (FormMain f = KdbTestData.Window<FormMain>())
            {
                Assert.Equal("通院中 ", Table(f)[0]);                                    // A has type 1 diabetes
                Ui.Field<CheckBox>(f, "chkⅠ型糖尿病を除く").Checked = false;
                Assert.Equal("通院中 c=1 Ⅲ期=1", Table(f)[0]);
                Ui.Field<CheckBox>(f, "chk空腹時血糖").Checked = false;                  // A is at the diabetes level by fasting glucose only
                Assert.Equal("通院中 c=1 糖尿病レベル非該当=1", Table(f)[0]);
                Assert.Equal("治療中：1人", Ui.Field<LinkLabel>(f, "lnk治療中").Text);
            }
        }

        [Fact]
        public void a_cell_of_KDB_people_opens_them_in_the_KDB_list()
        {
            mm団体 dn = Create("39000083");
            Show(dn);
            using (FormMain f = KdbTestData.Window<FormMain>())
            {
                var dgv = Ui.Field<DataGridView>(f, "dgv対象者表");
                var ui = Ui.Run(() => typeof(FormMain).GetMethod("dgv対象者表_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { dgv, new DataGridViewCellEventArgs(dgv.Columns["健診未受診"].Index, 2) }));
                Assert.Empty(ui.Messages);
                using (var list = KdbTestData.Window<kdbPlgSimpleList.FormMain>())
                {
                    var dt = (DataTable)Ui.Field<DataGridView>(list, "dgvExtractor").DataSource;
                    Assert.Equal(new[] { "0002", "0004" }, dt.Rows.Cast<DataRow>().Select(r => r["被保険者証番号"].ToString()).ToArray());
                    Assert.Equal("2023", Ui.Field<Label>(list, "lbl年度").Text);
                    Assert.Same(f, list.Owner);
                }
            }
        }

        [Fact]
        public void the_checkups_of_a_cell_or_a_count_open_in_the_Multimarker_list()
        {
            mm団体 dn = Create("39000084");
            Show(dn);
            using (FormMain f = KdbTestData.Window<FormMain>())
            {
                var dgv = Ui.Field<DataGridView>(f, "dgv対象者表");
                var ui = Ui.Run(() => typeof(FormMain).GetMethod("dgv対象者表_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { dgv, new DataGridViewCellEventArgs(dgv.Columns["Ⅳ期"].Index, 1) }));
                Assert.Empty(ui.Messages);
                Assert.Equal(new[] { "0003" }, List(dn, f, "2023年度 中断・Ⅳ期"));
                LinkLabel link = Ui.Field<LinkLabel>(f, "lnk治療中");
                ui = Ui.Run(() => typeof(FormMain).GetMethod("lnk人数_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { link, new LinkLabelLinkClickedEventArgs(link.Links[0]) }));
                Assert.Empty(ui.Messages);
                Assert.Equal(new[] { "0001" }, List(dn, f, "2023年度 治療中"));
            }
        }

        /// <summary>The 被保険者証番号 of the check-ups in the open Multimarker list (020), whose title is checked; the list is closed</summary>
        private static string[] List(mm団体 dn, FormMain owner, string title)
        {
            using (Form list = Application.OpenForms.Cast<Form>().Last(x => x.GetType().FullName == "mm50SimpleList.FormMain"))
            {
                Assert.Same(owner, list.Owner);
                Assert.Equal(title, Ui.Field<Label>(list, "lbl条件").Text);
                var ids = Ui.Field<DataTable>(list, "xDataTable").Rows.Cast<DataRow>().Select(r => r["SYS_MM_ID"].ToString());
                return mm40Database.doSqlQuery(string.Format("select [個人_被保険者証等番号] from [{0}] where [健診_健診データ番号] in ({1})", dn.Tables.sql共通, string.Join(",", ids.DefaultIfEmpty("0"))))
                    .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            }
        }

        [Fact]
        public void without_the_疾病_view_the_window_names_it()
        {
            mm団体 dn = KdbTestData.Create("39000085", "対象者表.sql");
            // the window's Load shows the message and throws on (Mono's Show reports the exception and goes on)
            var ui = Ui.Run(() => { try { Show(dn); } catch (ApplicationException) { } }, Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "疾病一覧データのテーブル「kdb_39000085_被保険者管理台帳_疾病_v」が見つかりません。" }, ui.Messages);
            foreach (FormMain f in Application.OpenForms.OfType<FormMain>().ToList()) f.Dispose();
            Application.DoEvents();                                                       // what the broken Load left in the queue
        }
    }
}
