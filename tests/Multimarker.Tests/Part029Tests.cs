/*
 * Tests the wide data-item condition control by hosting it on a form through Part028Tests.xShow,
 * picking a column through mm列情報, filling its private value pickers and combos by reflection, and
 * reading back get項目条件. Each resulting SQL is run through SearchTestData.番号, and the comma-joined
 * record numbers it returns are compared with the records the condition should select. The other
 * tests check that shown conditions come back with the same title, that bad input is refused with
 * fixed messages, that the value drop-down lists the column's values, and that the column picker
 * reports the chosen column.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm70toolbox項目条件;
using Norrevo.Multimarker.mm50Colums;
using Xunit;

namespace Multimarker.Tests
{
    /// <summary>029 mm70toolbox項目条件：データ項目ひとつの条件（数値・日付・文字列）の入力と、その式</summary>
    [Collection("Database")]
    public class Part029Tests
    {
        /// <summary>
        /// The test 団体 is shared by every test in this class and is created on first use through
        /// dn, so its test records are built once per run.
        /// </summary>
        static mm団体 x団体;
        static mm団体 dn { get { return x団体 ?? (x団体 = SearchTestData.doCreate団体("項目条件のテスト")); } }

        /// <summary>
        /// The control is placed on a form before doShow is called with no saved condition, and the
        /// column is assigned only after that. Later steps switch the column type by assigning
        /// mm列情報 again. The caller owns the returned form and disposes it.
        /// </summary>
        static ucデータ項目条件幅広 xShow(string 列名, out Form f)
        {
            var uc = new ucデータ項目条件幅広();
            f = Part028Tests.xShow(uc);
            uc.doShow(dn, null);
            uc.mm列情報 = mmColumnsUtils.mmGet列情報(dn, 列名);
            return uc;
        }

        /// <summary>
        /// Looks up a private uc値選択 field by name (Ui.Field also searches base types) and types the
        /// value into it as text.
        /// </summary>
        static void x値(Control uc, string name, string text)
        {
            Ui.Field<uc値選択>(uc, name).Text = text;
        }

        [Fact]
        public void Number_date_and_text_conditions_select_the_records()
        {
            Form f;
            var uc = xShow("収縮期血圧", out f);
            using (f)
            {
                // With 140 and 以上, the records 001, 002 and 005 match.
                x値(uc, "uc値選択1", "140");
                Ui.Field<ComboBox>(uc, "combo以上").SelectedValue = mm50項目条件.mmOp_e.mm以上;
                Assert.Equal("001,002,005", SearchTestData.番号(dn, uc.get項目条件().getSql()));
                // Adding 170 with より小さい merges both bounds into one mm以上未満 condition, so 005 falls
                // outside the upper bound and only 001 and 002 remain.
                x値(uc, "uc値選択2", "170");
                Ui.Field<ComboBox>(uc, "combo未満").SelectedValue = mm50項目条件.mmOp_e.mmより小さい;
                var c = uc.get項目条件();
                Assert.Equal(mm50項目条件.mmOp_e.mm以上未満, c.Op);
                Assert.Equal("001,002", SearchTestData.番号(dn, c.getSql()));

                // On a date column, filling both date pickers without choosing an operator yields
                // mm範囲. Here 2023/6/1 to 2023/9/30 selects 001, 002 and 003.
                uc.mm列情報 = mmColumnsUtils.mmGet列情報(dn, "実施年月日");
                x値(uc, "uc値選択日付1", "2023/6/1");
                x値(uc, "uc値選択日付2", "2023/9/30");
                c = uc.get項目条件();
                Assert.Equal(mm50項目条件.mmOp_e.mm範囲, c.Op);
                Assert.Equal("001,002,003", SearchTestData.番号(dn, c.getSql()));

                uc.mm列情報 = mmColumnsUtils.mmGet列情報(dn, "個人_名前カナ");
                // With 含まない and "ﾝ 00", the result is empty, so every record's kana name contains
                // that text. The 等しい case after it matches exactly one record.
                x値(uc, "uc値選択テキスト", "ﾝ 00");
                Ui.Field<ComboBox>(uc, "comboText").SelectedValue = mm50項目条件.mmOp_e.mm含まない;
                Assert.Equal("", SearchTestData.番号(dn, uc.get項目条件().getSql()));
                x値(uc, "uc値選択テキスト", "ｹﾝｼﾝ 004");
                Ui.Field<ComboBox>(uc, "comboText").SelectedValue = mm50項目条件.mmOp_e.mm等しい;
                Assert.Equal("004", SearchTestData.番号(dn, uc.get項目条件().getSql()));
            }
        }

        [Fact]
        public void A_saved_condition_shown_again_is_given_back_unchanged()
        {
            Form f;
            var uc = xShow("収縮期血圧", out f);
            using (f)
            {
                // The same control is reused for numeric, date and text conditions, so doShow
                // itself has to switch the column. Only titles are compared, not the condition
                // objects.
                foreach (mm50項目条件 c in new mm50項目条件[]
                {
                    new mm50項目条件_数値("収縮期血圧", mm50項目条件.mmOp_e.mmより小さい, "130", null),
                    new mm50項目条件_日付 { ColumnName = "実施年月日", Op = mm50項目条件.mmOp_e.mm以下, v1 = new DateTime(2023, 6, 30) },
                    new mm50項目条件_日付 { ColumnName = "実施年月日", Op = mm50項目条件.mmOp_e.mm等しい, v1 = new DateTime(2023, 6, 1) },
                    new mm50項目条件_文字列("個人_名前カナ", mm50項目条件.mmOp_e.mm含まない, "ｹﾝｼﾝ 00"),
                })
                {
                    uc.doShow(dn, c);
                    Assert.Equal(c.getタイトル(), uc.get項目条件().getタイトル());
                }
            }
        }

        [Fact]
        public void Invalid_values_are_refused()
        {
            Form f;
            var uc = xShow("収縮期血圧", out f);
            using (f)
            {
                // The checks run inside get項目条件 and surface as ApplicationException: an empty
                // numeric value is refused first, then a non-numeric one.
                Assert.Equal("値を入力してください", Assert.Throws<ApplicationException>(() => uc.get項目条件()).Message);
                x値(uc, "uc値選択1", "abc");
                Assert.Equal("数値を指定してください", Assert.Throws<ApplicationException>(() => uc.get項目条件()).Message);

                uc.mm列情報 = mmColumnsUtils.mmGet列情報(dn, "実施年月日");
                // Month 13 is rejected, and the message repeats the text as it was entered.
                x値(uc, "uc値選択日付1", "2023/13/1");
                Assert.Equal("2023/13/1は日付ではありません。日付を指定してください。", Assert.Throws<ApplicationException>(() => uc.get項目条件()).Message);

                // With no column selected, the missing column is reported.
                uc.mm列情報 = null;
                Assert.Equal("データ項目を選んでください", Assert.Throws<ApplicationException>(() => uc.get項目条件()).Message);
            }
        }

        [Fact]
        public void 値選択_lists_the_values_of_the_column_in_the_団体()
        {
            Form f;
            var uc = xShow("拡張期血圧", out f);
            using (f)
            {
                var v = Ui.Field<uc値選択>(uc, "uc値選択1");
                // The list is filled by the DropDown handler, invoked here directly. The values of
                // 拡張期血圧 in this 団体 come back as strings in the order 70, 80, 95, 100.
                Ui.Click(v, "combo値_DropDown");
                Assert.Equal(new[] { "70", "80", "95", "100" }, Ui.Field<ComboBox>(v, "combo値").Items.Cast<string>());
            }
        }

        [Fact]
        public void 選択列名_shows_the_column_with_its_type_and_judgement_column()
        {
            var uc = new uc選択列名();
            using (Part028Tests.xShow(uc))
            {
                mm50列情報 changed = null;
                // The subscription comes before doShow so that the change raised by selecting a
                // column is caught. The assert below shows that the event carries the same
                // instance as mmSelectedColumn.
                uc.onChange += (s, e) => changed = e.列情報;
                uc.doShow(dn, "ＨｂＡ１ｃ_ＮＧＳＰ");
                Assert.Equal("ＨｂＡ１ｃ_ＮＧＳＰ", uc.mmSelectedColumn.列名);
                Assert.Same(uc.mmSelectedColumn, changed);
                Assert.Equal("危険因子_ＨｂＡ１ｃ判定", changed.列名_判定値);
                Assert.False(changed.isText() || changed.isDate());
            }
            // These checks use mmColumnsUtils alone, outside the form: type detection,
            // judgement-column mapping, and mmTryGet列情報 giving null for an unknown column.
            Assert.True(mmColumnsUtils.mmGet列情報(dn, "実施年月日").isDate());
            Assert.True(mmColumnsUtils.mmGet列情報(dn, "尿蛋白_テキスト").isText());
            Assert.Equal("危険因子_尿蛋白判定", mmColumnsUtils.mmGet列情報(dn, "尿蛋白_テキスト").列名_判定値);
            Assert.False(mmColumnsUtils.mmGet列情報(dn, "個人_名前カナ").is判定値付き);
            Assert.Null(mmColumnsUtils.mmTryGet列情報(dn, "ない列"));
        }
    }
}
