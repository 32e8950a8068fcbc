/*
 * Tests the 台帳管理 plugin on the KDB 被保険者管理台帳: the list by year, deleting a year and copying a year
 * into the 健診対象者台帳. Each test creates a 団体 with its own 保険者番号 plus the 台帳2022.sql fixture, then
 * opens the window through the plugin. Select makes a year's row current, which the delete and
 * copy handlers act on, and Rows turns the grid's table into "年度:件数" strings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using kdbPlg台帳管理_被保険者管理台帳;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>005 台帳管理: the KDB 被保険者管理台帳 by year, delete of a year, copy of a year into the 健診対象者台帳</summary>
    [Collection("Database")]
    public class Part005Tests
    {
        private static FormMain Open(mm団体 dn)
        {
            var plugin = new mmPlugin();
            plugin.doInit();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 親フォーム = null, obj = KdbTestData.保険者(dn) });
            return KdbTestData.Window<FormMain>();
        }

        private static void Select(FormMain f, int 年度)
        {
            var dgv = Ui.Field<DataGridView>(f, "dgv被保険者管理台帳");
            foreach (DataGridViewRow r in dgv.Rows)
            {
                // Setting CurrentCell selects the row; if several rows share a year, the last one
                // wins.
                if (mm40Database.sqlCInt(r.Cells["年度"].Value) == 年度) dgv.CurrentCell = r.Cells[0];
            }
        }

        [Fact]
        public void lists_the_ledger_by_year_newest_first()
        {
            mm団体 dn = KdbTestData.Create("39000051", "台帳2022.sql");
            using (FormMain f = Open(dn))
            {
                var dt = (DataTable)Ui.Field<DataGridView>(f, "dgv被保険者管理台帳").DataSource;
                // The 2023 year with 4 rows comes before 2022 with 2, so the list is newest first.
                Assert.Equal(new[] { "2023:4", "2022:2" }, Rows(dt));
            }
        }

        [Fact]
        public void deletes_the_selected_year_not_the_first_row()
        {
            mm団体 dn = KdbTestData.Create("39000052", "台帳2022.sql");
            using (FormMain f = Open(dn))
            {
                Select(f, 2022);
                Ui.Field<CheckBox>(f, "chkDelete").Checked = true;
                // Yes answers the confirmation and OK the completion box, so Messages[1] holds the
                // completion text.
                var ui = Ui.Run(() => Ui.Click(f, "btnDelete_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
                Assert.Equal("削除が完了しました。", ui.Messages[1]);
                // Only 2023 remains; 2023 was the first row, so this shows that the selected row,
                // not the first, was deleted.
                Assert.Equal(new[] { "2023:4" }, Rows((DataTable)Ui.Field<DataGridView>(f, "dgv被保険者管理台帳").DataSource));
            }
        }

        [Fact]
        public void copies_the_selected_year_into_the_健診対象者台帳_replacing_that_year()
        {
            mm団体 dn = KdbTestData.Create("39000053", "台帳2022.sql");
            string 対象者台帳 = string.Format("[mm50_d{0:000}_健診対象者台帳]", dn.id);
            // A stale 2022 row with card number 9999 is planted so the copy must replace the whole
            // year rather than add to it.
            mm40Database.doSqlExec("insert into " + 対象者台帳 + " ([台帳_年度], [年度], [被保険者証記号], [被保険者証番号], [氏名カナ], [性別], [生年月日]) values (2022, 2022, N'古', N'9999', N'フルイ', N'1', '1950-01-01')");
            using (FormMain f = Open(dn))
            {
                Select(f, 2022);
                var ui = Ui.Run(() => Ui.Click(f, "btnCopy_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
                Assert.Equal("コピーが完了しました。", ui.Messages[1]);
            }
            DataTable dt = mm40Database.doSqlQuery("select [台帳_年度], [年度], [被保険者証番号], [氏名カナ], [当該年（医療受診）] from " + 対象者台帳 + " order by [被保険者証番号]");
            // Two rows remain, 0001 and 0002, so the planted 9999 row was removed by the copy.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(new object[] { 2022, 2022, "0001", "サトウ　ハナコ", "●" }, dt.Rows[0].ItemArray);
            Assert.Equal("0002", dt.Rows[1]["被保険者証番号"]);
        }

        private static string[] Rows(DataTable dt)
        {
            var list = new System.Collections.Generic.List<string>();
            // r["年度"] + ":" + r["件数"] yields, for example, "2022:2".
            foreach (DataRow r in dt.Rows) list.Add(r["年度"] + ":" + r["件数"]);
            return list.ToArray();
        }
    }
}
