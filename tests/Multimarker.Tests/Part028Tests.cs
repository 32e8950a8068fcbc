/*
 * Checks that each search-condition control of mm70toolbox検索条件 builds a condition whose SQL
 * selects the right records of the shared six-record test data. mmGet検索条件 yields a condition,
 * getSql gives its SQL, and SearchTestData.番号 runs that SQL and returns the sorted 被保険者証等番号 joined
 * by commas ("" when nothing matches). Controls are hosted in a visible form by xShow, which
 * Part027 also uses. Invalid input must raise ApplicationException with a fixed message. The マイ条件
 * test registers, renames and deletes a named condition in mmEngマイ条件.一覧, a store that outlives the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm70toolbox検索条件;
using mm70toolbox項目条件;
using Xunit;
using E = mm70toolbox検索条件.mmEng標準条件.mm標準条件_e;

namespace Multimarker.Tests
{
    /// <summary>028 mm70toolbox検索条件：検索条件の部品が、団体のデータの正しい行を選ぶ式を作ること</summary>
    [Collection("Database")]
    public class Part028Tests
    {
        static readonly DateTime 年度2023 = new DateTime(2023, 4, 1);
        static mm団体 x団体;
        /// <summary>
        /// Built on first access and reused by all tests of the class.
        /// </summary>
        static mm団体 dn { get { return x団体 ?? (x団体 = SearchTestData.doCreate団体("検索条件のテスト")); } }

        /// <summary>部品を画面に置く（一覧の DataSource は画面にあるときに働く）</summary>
        internal static Form xShow(Control uc)
        {
            // Disposing the returned form through using also disposes the control placed on it.
            var f = new Form { Width = 900, Height = 700 };
            f.Controls.Add(uc);
            f.Show();
            return f;
        }

        [Fact]
        public void 標準条件_each_predicate_selects_the_records_it_names()
        {
            // Maps every standard condition to the records it must select; an empty string means
            // none.
            var expected = new Dictionary<E, string>
            {
                { E.階層化_積極的支援と動機づけ支援, "001,002" }, { E.階層化_積極的支援, "001" }, { E.階層化_動機づけ支援, "002" },
                { E.階層化_情報提供, "003,004,006" }, { E.階層化_判定不能, "005" }, { E.階層化_動機付け支援相当候補, "001" },
                { E.階層化_受診勧奨あり, "001,002,003,005" }, { E.階層化_受診勧奨あり_血糖, "" }, { E.階層化_受診勧奨あり_血圧, "001,002" },
                { E.階層化_受診勧奨あり_脂質, "" }, { E.階層化_受診勧奨あり_肝機能, "003" }, { E.階層化_受診勧奨あり_貧血, "005" },
                { E.階層化_情報提供かつ受診勧奨あり, "003" }, { E.階層化_情報提供かつ受診勧奨あり_血糖, "" }, { E.階層化_情報提供かつ受診勧奨あり_血圧, "" },
                { E.階層化_情報提供かつ受診勧奨あり_脂質, "" }, { E.階層化_情報提供かつ受診勧奨あり_肝機能, "003" }, { E.階層化_情報提供かつ受診勧奨あり_貧血, "" },
                { E.階層化_健診結果分類_治療中の人, "003" }, { E.階層化_健診結果分類_受診勧奨判定値以上の人, "001,002,005" },
                { E.階層化_健診結果分類_保健指導判定値以上の人, "006" }, { E.階層化_健診結果分類_基準値以内の人, "004" },
                { E.昨年度_積極的支援, "001" }, { E.昨年度_積極的支援_今年度_積極的支援, "001" }, { E.昨年度_積極的支援_今年度_積極的支援_昨年度_保健指導実施, "001" },
                { E.昨年度_保健指導実施, "001" }, { E.昨年度_保健指未導実, "002" },
                { E.メタボリック_該当者, "001" }, { E.メタボリック_該当者_血糖_血圧_脂質, "" }, { E.メタボリック_該当者_血糖_血圧, "001" },
                { E.メタボリック_該当者_血糖_脂質, "" }, { E.メタボリック_該当者_血圧_脂質, "" }, { E.メタボリック_予備群, "002" },
                { E.メタボリック_予備群_血糖, "" }, { E.メタボリック_予備群_血圧, "002" }, { E.メタボリック_予備群_脂質, "" },
                { E.メタボリック_腹囲のみ, "004" }, { E.メタボリック_非該当, "003,006" }, { E.メタボリック_判定不能, "005" },
                { E.腎機能_ｅＧＦＲが６０未満, "001,002" }, { E.腎機能_ｅＧＦＲが４５未満, "002" }, { E.腎機能_腎臓専門医の紹介が必要な人, "002,003" },
                { E.腎機能_ｅＧＦＲが昨年度から１０以上低下, "001,002" }, { E.腎機能_ｅＧＦＲが昨年度から２０以上低下, "002" },
                { E.血圧_Ⅲ度高血圧, "005" }, { E.血圧_Ⅱ度高血圧, "001" }, { E.血圧_Ⅰ度高血圧, "002,003" },
                { E.脳心血管_高リスク, "001,005" }, { E.脳心血管_中等リスク, "003" }, { E.脳心血管_低リスク, "002" }, { E.脳心血管_付加リスクなし, "004" },
                { E.その他_全員, "001,002,003,004,005,006" }, { E.その他_今年度_健診_初受診, "003,005,006" }, { E.その他_翌年度_健診_未受診, "001,002,003,004,006" },
            };
            // Dictionary keys are unique, so equal counts mean every member of E has an expected
            // entry. A new member without one fails here.
            Assert.Equal(Enum.GetValues(typeof(E)).Length, expected.Count);

            var uc = new uc標準条件();
            using (xShow(uc))
            {
                uc.doInit();
                // Mismatches are collected rather than asserted one by one, so a single run
                // reports every wrong condition.
                var wrong = new List<string>();
                foreach (var kv in expected)
                {
                    uc.doShow(dn, 年度2023, new mm50検索条件_標準条件参照(kv.Key));
                    var scn = (mm50検索条件_標準条件参照)uc.mmGet検索条件();
                    string got = SearchTestData.番号(dn, scn.getSql());
                    // The condition name must also come back as the member that was shown.
                    if (scn.名前 != kv.Key || got != kv.Value) wrong.Add($"{kv.Key}: {scn.名前} {got} (expected {kv.Value})");
                }
                Assert.Empty(wrong);
            }
        }

        [Fact]
        public void 標準条件_search_by_title_lists_the_matching_conditions()
        {
            var uc = new uc標準条件();
            using (xShow(uc))
            {
                uc.doInit();
                Ui.Field<TextBox>(uc, "text検索").Text = "ｅＧＦＲ";
                Ui.Click(uc, "btSearch_Click");
                var list = Ui.Field<ListBox>(uc, "list条件");
                // Searching the titles for ｅＧＦＲ lists two conditions. Index 1 is the ten-point
                // drop since last year.
                Assert.Equal(2, list.Items.Count);
                list.SelectedIndex = 1;
                Assert.Equal(E.腎機能_ｅＧＦＲが昨年度から１０以上低下, ((mm50検索条件_標準条件参照)uc.mmGet検索条件()).名前);
            }
        }

        [Fact]
        public void フィルタ_sex_and_age_select_the_records_and_set_the_year()
        {
            var uc = new ucフィルタ();
            using (xShow(uc))
            {
                uc.doInit();
                // A null condition starts the filter empty.
                uc.doShow(dn, 年度2023, null);
                Ui.Field<ComboBox>(uc, "combo性別").SelectedIndex = 2;     // 女
                Ui.Field<TextBox>(uc, "text年齢１").Text = "50";
                var scn = uc.mmGet検索条件();
                // The filter takes its year from the 健診年度 passed to doShow.
                Assert.Equal(2023, uc.mm健診年度.Year);
                Assert.Equal("002,004", SearchTestData.番号(dn, scn.getSql()));

                Ui.Field<TextBox>(uc, "text年齢１").Text = "五十";
                // A non-numeric age is refused when the condition is built, not when the text is
                // typed.
                Assert.Equal("年齢は数値を指定してください。", Assert.Throws<ApplicationException>(() => uc.mmGet検索条件()).Message);
            }
        }

        [Fact]
        public void 項目検索_blank_and_not_blank_select_the_records()
        {
            var uc = new uc項目検索();
            using (xShow(uc))
            {
                uc.doInit();
                uc.doShow(dn, 年度2023, null);
                Ui.Field<RadioButton>(uc, "radioButton1").Checked = true;
                var combo = Ui.Field<ComboBox>(uc, "combo有無");
                combo.SelectedValue = mm50項目条件.mmOp_e.空;
                // 空 and 非空 split the six records between them: 003,006 and 001,002,004,005.
                Assert.Equal("003,006", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));
                combo.SelectedValue = mm50項目条件.mmOp_e.非空;
                Assert.Equal("001,002,004,005", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));
            }
        }

        [Fact]
        public void 範囲_all_ranges_must_hold_and_a_non_number_is_refused()
        {
            var uc = new uc範囲検索();
            using (xShow(uc))
            {
                uc.doInit();
                uc.doShow(dn, 年度2023, null);
                var grid = Ui.Field<DataGridView>(uc, "grid範囲");
                // Each row holds an item, a lower bound and an upper bound. A record is selected
                // only if it satisfies both rows.
                grid.Rows.Add("収縮期血圧", "140", "170");
                grid.Rows.Add("拡張期血圧", null, "99");
                var scn = uc.mmGet検索条件();
                Assert.Equal("001,002", SearchTestData.番号(dn, scn.getSql()));

                // Showing the returned condition reloads its two rows. IsNewRow leaves out the
                // grid's blank entry row.
                uc.doShow(dn, 年度2023, scn);
                Assert.Equal(2, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                grid.Rows[1].Cells[2].Value = "abc";
                Assert.Equal("数値を指定してください：abc", Assert.Throws<ApplicationException>(() => uc.mmGet検索条件()).Message);
            }
        }

        [Fact]
        public void 差分_selects_who_changed_since_last_year_and_refuses_a_text_item()
        {
            var uc = new uc差分検索();
            using (xShow(uc))
            {
                uc.doInit();
                // The default direction selects 001,002; choosing 増加 (index 0) selects 004
                // instead.
                uc.doShow(dn, 年度2023, new mm50検索条件_差分_昨年度("腹囲", false, 1));
                Assert.Equal("001,002", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));
                Ui.Field<ComboBox>(uc, "combo増減").SelectedIndex = 0;      // 増加
                Assert.Equal("004", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));

                // A text item such as the kana name is refused when the condition is built.
                uc.doShow(dn, 年度2023, new mm50検索条件_差分_昨年度("個人_名前カナ", true, 1));
                Assert.Equal("数値のデータ項目を選んでください", Assert.Throws<ApplicationException>(() => uc.mmGet検索条件()).Message);
            }
        }

        [Fact]
        public void 個人検索_finds_the_person_by_number()
        {
            var uc = new uc個人検索();
            using (xShow(uc))
            {
                uc.doInit();
                uc.doShow(dn, 年度2023, null);
                Ui.Field<ComboBox>(uc, "combo項目").SelectedIndex = 2;     // 被保険者証等番号
                Ui.Field<TextBox>(uc, "text値").Text = "003";
                Assert.Equal("003", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));
            }
        }

        [Fact]
        public void 複数条件_registered_as_マイ条件_is_loaded_renamed_and_deleted()
        {
            // The random suffix keeps the registered name apart from conditions left by other
            // runs; the test deletes it at the end.
            string name = "テスト条件" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var uc = new uc条件検索 { mmVisible登録ボタン = true };
            using (xShow(uc))
            {
                uc.doInit();
                uc.doShow(dn, 年度2023, null);
                // 条件設定の画面で、標準条件を二つ加える
                foreach (var e in new[] { E.腎機能_ｅＧＦＲが６０未満, E.血圧_Ⅰ度高血圧 })
                {
                    // Each click opens the condition dialog, which the lambda fills with one
                    // standard condition and confirms.
                    Ui.Run(() => Ui.Click(uc, "bt追加_Click"), f =>
                    {
                        Ui.Field<uc標準条件>(f, "uc標準条件1").doShow(dn, 年度2023, new mm50検索条件_標準条件参照(e));
                        Ui.Click(f, "btOk_Click");
                    });
                }
                Assert.Equal(2, Ui.Field<ListBox>(uc, "list条件").Items.Count);
                Ui.Field<RadioButton>(uc, "raまたは").Checked = true;
                // With または the result is the union: 001,002 (eGFR below 60) and 002,003 (Ⅰ度高血圧)
                // give 001,002,003.
                Assert.Equal("001,002,003", SearchTestData.番号(dn, uc.mmGet検索条件().getSql()));

                Ui.Field<TextBox>(uc, "text名前").Text = name;
                // The confirmation box is answered with OK, and its text names the registered
                // condition.
                var ui = Ui.Run(() => Ui.Click(uc, "bt登録_Click"), Ui.Answer(DialogResult.OK));
                Assert.Equal($"マイ条件「{name}」を登録しました。", Assert.Single(ui.Messages));
            }

            var my = new ucマイ条件 { mmVisibleToolPanel = true };
            using (xShow(my))
            {
                my.doInit();
                // A second control loads the condition by name and must select the same three
                // records.
                my.doShow(dn, 年度2023, new mm50検索条件_マイ条件参照(name));
                var scn = my.mmGet検索条件();
                Assert.Equal("001,002,003", SearchTestData.番号(dn, scn.getSql()));

                Ui.Field<TextBox>(my, "text名前").Text = name + "改";
                Ui.Click(my, "bt名前変更_Click");
                Assert.Contains(name + "改", mmEngマイ条件.一覧);
                Assert.DoesNotContain(name, mmEngマイ条件.一覧);
                Assert.Equal(name + "改", Ui.Field<ListBox>(my, "listマイ条件").SelectedItem);

                // Deletion takes effect only with ck削除 checked. The name then disappears from both
                // the store and the list.
                Ui.Field<CheckBox>(my, "ck削除").Checked = true;
                Ui.Click(my, "bt削除_Click");
                Assert.DoesNotContain(name + "改", mmEngマイ条件.一覧);
                Assert.DoesNotContain(name + "改", Ui.Field<ListBox>(my, "listマイ条件").Items.Cast<string>());
            }
        }

        [Fact]
        public void 複数条件_without_conditions_is_refused()
        {
            // Built without a hosting form. An empty condition list is refused when the condition
            // is requested.
            var uc = new uc条件検索();
            uc.doInit();
            uc.doShow(dn, 年度2023, null);
            Assert.Equal("条件を追加してください", Assert.Throws<ApplicationException>(() => uc.mmGet検索条件()).Message);
        }
    }
}
