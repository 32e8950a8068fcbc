using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using kdbPlgSimpleList;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>009 一覧表示（ＫＤＢ）: refused by the licence check; its list behind the check</summary>
    [Collection("Database")]
    public class Part009Tests
    {
        [Fact]
        public void the_Multimarker_start_refuses_it_without_a_licence()
        {
            mm団体 dn = KdbTestData.Create("39000091");
            var ui = Ui.Run(() => mm50simple.Program.Main(new[] { dn.id + "/" + mm50remote.ServerName, "kdbPlgSimpleList.dll" }), Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "このプラグインを使うにはライセンスが必要です。" }, ui.Messages);
            Assert.Empty(Application.OpenForms.OfType<FormMain>());
        }

        [Fact]
        public void lists_the_people_of_the_year_with_the_where_and_order_by_of_its_args()
        {
            mm団体 dn = KdbTestData.Create("39000092");
            kdbEng_Factory.doSQLViewCreate_KDBReport(dn.保険者番号, "被保険者管理台帳_疾病_v");
            var plugin = new mmPlugin();
            plugin.doInit();
            plugin.doShow(new mmPluginParameter
            {
                団体 = dn,
                健診年度 = new DateTime(2023, 4, 1),
                args = new[] { "[性別] = '2'", "[被保険者証番号] desc", "", "2023", "地区A" },
            });
            using (FormMain f = KdbTestData.Window<FormMain>())
            {
                var dt = (DataTable)Ui.Field<DataGridView>(f, "dgvExtractor").DataSource;
                // women C and A; A's KDB record of 2023 only (isnull([年度],2023) = 2023)
                Assert.Equal(new[] { "0003:", "0001:○" }, dt.Rows.Cast<DataRow>().Select(r => r["被保険者証番号"] + ":" + r["糖尿病"]).ToArray());
                Assert.Equal("( isnull([年度],2023) = 2023 ) and [性別] = '2'", Ui.Field<TextBox>(f, "txt絞り込み条件").Text);
                Assert.Equal("2件", Ui.Field<Label>(f, "lbl件数").Text);
            }
        }
    }
}
