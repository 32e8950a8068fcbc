using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using kdbPlg疾病管理;
using mm50simple;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>
    /// 006 疾病管理 behind its licence check (doInit is not called): the KDB 疾病管理一覧 and the Multimarker 疾病管理連携
    /// by year, the copy with the match table, the deletes, the match-table reset (persons.sql: KDB A 2022, A 2023, C 2023)
    /// </summary>
    [Collection("Database")]
    public class Part006Tests
    {
        private static FormMain Open(mm団体 dn)
        {
            var plugin = new mmPlugin();
            plugin.doShow(new mmPluginParameter { 団体 = dn, 親フォーム = null, obj = KdbTestData.保険者(dn) });
            return KdbTestData.Window<FormMain>();
        }

        private static string[] Years(FormMain f, string grid)
        {
            var dt = (DataTable)Ui.Field<DataGridView>(f, grid).DataSource;
            return dt.Rows.Cast<DataRow>().Select(r => r["年度"] + ":" + r["件数"]).ToArray();
        }

        private static string 疾病管理(mm団体 dn) => string.Format("[mm70_d{0:000}_疾病管理Ａ]", dn.id);

        private static int 健診(mm団体 dn, int 年度, string 番号) => KdbTestData.Count(string.Format(
            "select [健診_健診データ番号] from [mm40_d{0:000}_健診データ] where [年度] = {1} and [個人_被保険者証等番号] = N'{2}'", dn.id, 年度, 番号));

        private static Ui Copy(FormMain f)
        {
            return Ui.Run(() => Ui.Click(f, "btnKdbCopy_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
        }

        [Fact]
        public void shows_the_KDB_list_and_the_疾病管理連携_by_year()
        {
            mm団体 dn = KdbTestData.Create("39000061");
            using (FormMain f = Open(dn))
            {
                Assert.Equal(new[] { "2023:2", "2022:1" }, Years(f, "dgv疾病管理KDBクリア"));
                Assert.Empty(Years(f, "dgv疾病管理MMクリア"));
                Assert.True(Ui.Field<Button>(f, "btnKdb_Copy").Enabled);
                Assert.Equal("テスト町", Ui.Field<Label>(f, "lbl保険者名").Text);
            }
        }

        [Fact]
        public void copies_the_KDB_list_to_the_matched_checkups_replacing_the_years_of_the_KDB_list()
        {
            mm団体 dn = KdbTestData.Create("39000062");
            // A's 2023 row from an earlier copy, and a row of 2021 (a year not in the KDB list)
            mm40Database.doSqlExec("insert into " + 疾病管理(dn) + " ([疾病_健診データ番号], [疾病_脳卒中]) values (" + 健診(dn, 2023, "0001") + ", 1)");
            mm40Database.doSqlExec(string.Format("insert into [mm40_d{0:000}_健診データ] ([年度], [健診回数], [個人_被保険者証等記号], [個人_被保険者証等番号], [個人_名前カナ], [個人_性別], [個人_生年月日]) values (2021, 1, N'記号', N'0001', N'サトウ　ハナコ', 2, '1978-05-01')", dn.id));
            mm40Database.doSqlExec("insert into " + 疾病管理(dn) + " ([疾病_健診データ番号], [疾病_脳卒中]) values (" + 健診(dn, 2021, "0001") + ", 1)");
            using (FormMain f = Open(dn))
            {
                Assert.Equal("コピーが完了しました。", Copy(f).Messages.Last());
                Assert.Equal(new[] { "2023:2", "2022:1", "2021:1" }, Years(f, "dgv疾病管理MMクリア"));
            }
            DataTable dt = mm40Database.doSqlQuery("select [疾病_健診データ番号], [疾病_糖尿病], [疾病_高血圧症], [疾病_脂質異常症], [疾病_αＧＩ], [疾病_脳卒中] from " + 疾病管理(dn) + " order by [疾病_健診データ番号]");
            string Row(int no) => string.Join(",", dt.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == no).ItemArray.Skip(1));
            Assert.Equal(4, dt.Rows.Count);
            Assert.Equal(",1,,,", Row(健診(dn, 2022, "0001")));
            Assert.Equal("1,1,,1,", Row(健診(dn, 2023, "0001")));              // the old row is replaced
            Assert.Equal(",,1,,", Row(健診(dn, 2023, "0003")));
            Assert.Equal(",,,,1", Row(健診(dn, 2021, "0001")));              // kept
            Assert.Equal(3, KdbTestData.Count(string.Format("select count(*) from [kdb_{0}_d{1:000}_突合結果] where [MM_健診データ番号] is not null", dn.保険者番号, dn.id)));
        }

        [Fact]
        public void the_copy_refuses_a_団体_without_checkups()
        {
            mm団体 dn = KdbTestData.Create("39000063");
            mm40Database.doSqlExec(string.Format("delete from [mm40_d{0:000}_健診データ]", dn.id));
            using (FormMain f = Open(dn))
            {
                var ui = Ui.Run(() => Ui.Click(f, "btnKdbCopy_Click"), Ui.Answer(DialogResult.OK));
                Assert.Equal(new[] { "マルチマーカー団体【KDBテスト39000063】に健診データが存在しません。" }, ui.Messages);
            }
            Assert.Equal(0, KdbTestData.Count("select count(*) from " + 疾病管理(dn)));
        }

        [Fact]
        public void deletes_the_疾病管理連携_of_the_selected_year()
        {
            mm団体 dn = KdbTestData.Create("39000064");
            using (FormMain f = Open(dn))
            {
                Copy(f);
                var dgv = Ui.Field<DataGridView>(f, "dgv疾病管理MMクリア");
                dgv.CurrentCell = dgv.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["年度"].Value.ToString() == "2022").Cells[0];
                Ui.Field<CheckBox>(f, "chkMm_Delete").Checked = true;
                var ui = Ui.Run(() => Ui.Click(f, "btnMm_Delete_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
                Assert.Equal("2022年度の疾病管理連携データを削除します。" + Environment.NewLine + "本当に削除してよろしいでしょうか？", ui.Messages[0]);
                Assert.Equal(new[] { "2023:2" }, Years(f, "dgv疾病管理MMクリア"));
                Assert.False(Ui.Field<CheckBox>(f, "chkMm_Delete").Checked);
            }
        }

        [Fact]
        public void deleting_all_years_empties_the_KDB_tables_and_drops_the_match_table_but_keeps_the_疾病管理連携()
        {
            mm団体 dn = KdbTestData.Create("39000065");
            using (FormMain f = Open(dn))
            {
                Copy(f);
                Ui.Field<CheckBox>(f, "chkKdb_Delete").Checked = true;
                var ui = Ui.Run(() => Ui.Click(f, "btnKdb_Delete_Click"), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
                Assert.Equal("削除が完了しました。", ui.Messages.Last());
                Assert.Empty(Years(f, "dgv疾病管理KDBクリア"));
                Assert.Equal(new[] { "2023:2", "2022:1" }, Years(f, "dgv疾病管理MMクリア"));
                Assert.False(Ui.Field<Button>(f, "btnKdb_Copy").Enabled);
            }
            Assert.Equal(0, KdbTestData.Count("select count(*) from [kdb_39000065_xxx_ReportsAggregated_A]"));
            Assert.False(mm40Database.ExistTable(string.Format("kdb_39000065_d{0:000}_突合結果", dn.id)));
            Assert.True(mm40Database.ExistTable("kdb_39000065_被保険者管理台帳_疾病_v"));
        }

        [Fact]
        public void the_reset_matches_each_KDB_row_to_one_checkup_and_marks_a_person_with_two()
        {
            mm団体 dn = KdbTestData.Create("39000066");
            // a second first check-up of C in 2023 with the same card number, birth date, sex and kana
            mm40Database.doSqlExec(string.Format("insert into [mm40_d{0:000}_健診データ] ([年度], [健診回数], [個人_被保険者証等記号], [個人_被保険者証等番号], [個人_名前カナ], [個人_性別], [個人_生年月日]) values (2023, 1, N'記号', N'0003', N'タカハシ　ヨシコ', 2, '1960-08-09')", dn.id));
            using (FormMain f = Open(dn))
            {
                var ui = Ui.Run(() => Ui.Click(f, "btnTblCleate_Click"), Ui.Answer(DialogResult.OK));
                Assert.Equal(new[] { "突き合わせ情報リセットが完了しました。" }, ui.Messages);
            }
            DataTable dt = mm40Database.doSqlQuery(string.Format("select [KDB_被保険者証番号], [KDB_年度], [MM_健診データ番号], [MM_年度], [備考] from [kdb_{0}_d{1:000}_突合結果] order by [KDB_被保険者証番号], [KDB_年度]", dn.保険者番号, dn.id));
            Assert.Equal(new[] { "0001:2022:" + 健診(dn, 2022, "0001") + ":2022:", "0001:2023:" + 健診(dn, 2023, "0001") + ":2023:", "0003:2023:::2人以上該当" },
                dt.Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)).ToArray());
        }
    }
}
