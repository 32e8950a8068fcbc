/*
 * Lets the user choose one predefined search condition from a two-level list: categories in
 * listカテゴリ and their conditions in list条件. doInit builds the catalog in lst標準条件 and binds the
 * categories; changing the category rebinds list条件 to that category's entries, and the search
 * button fills list条件 with matching entries from all categories. doShow restores a saved condition
 * by selecting its category and then its entry, and mmGet検索条件 turns the selected entry into a
 * condition object. lst標準条件 is assigned only in doInit, so doInit has to run before doShow or a
 * search.
 */
using mm50toolbox;
using mm50simple;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace mm70toolbox検索条件
{
    public partial class uc標準条件 : uc検索部品Base
    {
        /// <summary>
        /// Groups condition entries under one heading; the constructor points each entry's カテゴリ
        /// back at this category, so an entry found by a flat search can tell which category to
        /// select.
        /// </summary>
        class mm標準条件カテゴリ
        {
            public string Title { get; private set; }
            public List<mm標準条件タイトル> Items { get; private set; }
            internal mm標準条件カテゴリ(string title,List<mm標準条件タイトル> lst)
            {
                Title = title;
                Items = lst;

                // If the same entry object were passed to two categories, it would end up pointing
                // to the one constructed last.
                lst.ForEach(ci => { ci.カテゴリ = this; });
            }
        }
        /// <summary>
        /// One selectable condition: Title is the text shown in list条件, and Name is the enum value
        /// handed to the search condition. Prefixes such as ├, └ or a full-width space in Title
        /// only make an entry look like a child of the one above; no tree is kept.
        /// </summary>
        class mm標準条件タイトル
        {
            internal mm標準条件カテゴリ カテゴリ;
            public string Title { get; set; }
            internal mmEng標準条件.mm標準条件_e Name;
            internal mm標準条件タイトル(string title, mmEng標準条件.mm標準条件_e name)
            {
                Title = title;
                Name = name;
            }
        }
        /// <summary>
        /// Catalog of all categories in display order; stays null until doInit runs.
        /// </summary>
        List<mm標準条件カテゴリ> lst標準条件;
        public uc標準条件()
        {
            InitializeComponent();
        }

        public override void doInit()
        {
            mmEng標準条件.doCheck();

            // The order here is the order shown on screen. Repeated titles such as "├血糖" appear
            // under different parents but map to different enum values, so a lookup by Name finds
            // a single entry.
            lst標準条件 = new List<mm標準条件カテゴリ>
            {
                new mm標準条件カテゴリ("階層化"                       , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("積極的支援＋動機づけ支援"      , mmEng標準条件.mm標準条件_e.階層化_積極的支援と動機づけ支援)
                    , new mm標準条件タイトル("├積極的支援"                    , mmEng標準条件.mm標準条件_e.階層化_積極的支援)
                    , new mm標準条件タイトル("└動機づけ支援"                  , mmEng標準条件.mm標準条件_e.階層化_動機づけ支援)
                    , new mm標準条件タイトル("情報提供"                      , mmEng標準条件.mm標準条件_e.階層化_情報提供)
                    , new mm標準条件タイトル("判定不能"                      , mmEng標準条件.mm標準条件_e.階層化_判定不能)
                    , new mm標準条件タイトル("動機付け支援相当候補"            , mmEng標準条件.mm標準条件_e.階層化_動機付け支援相当候補)
                    , new mm標準条件タイトル("受診勧奨あり"                   , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり)
                    , new mm標準条件タイトル("├血糖"                          , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり_血糖)
                    , new mm標準条件タイトル("├血圧"                          , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり_血圧)
                    , new mm標準条件タイトル("├脂質"                          , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり_脂質)
                    , new mm標準条件タイトル("├肝機能"                        , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり_肝機能)
                    , new mm標準条件タイトル("└貧血"                          , mmEng標準条件.mm標準条件_e.階層化_受診勧奨あり_貧血)
                    , new mm標準条件タイトル("情報提供かつ受診勧奨あり"         , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり)
                    , new mm標準条件タイトル("├血糖"                          , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり_血糖)
                    , new mm標準条件タイトル("├血圧"                          , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり_血圧)
                    , new mm標準条件タイトル("├脂質"                          , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり_脂質)
                    , new mm標準条件タイトル("├肝機能"                        , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり_肝機能)
                    , new mm標準条件タイトル("└貧血"                          , mmEng標準条件.mm標準条件_e.階層化_情報提供かつ受診勧奨あり_貧血)
                    , new mm標準条件タイトル("健診結果分類・治療中の人"       , mmEng標準条件.mm標準条件_e.階層化_健診結果分類_治療中の人)
                    , new mm標準条件タイトル("健診結果分類・受診勧奨判定値以上の人", mmEng標準条件.mm標準条件_e.階層化_健診結果分類_受診勧奨判定値以上の人)
                    , new mm標準条件タイトル("健診結果分類・保健指導判定値以上の人", mmEng標準条件.mm標準条件_e.階層化_健診結果分類_保健指導判定値以上の人)
                    , new mm標準条件タイトル("健診結果分類・基準値以内の人"   , mmEng標準条件.mm標準条件_e.階層化_健診結果分類_基準値以内の人)
                })

                , new mm標準条件カテゴリ("階層化（経年）"                 , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("（昨年度）積極的支援"       , mmEng標準条件.mm標準条件_e.昨年度_積極的支援)
                    , new mm標準条件タイトル("└（今年度）積極的支援"      , mmEng標準条件.mm標準条件_e.昨年度_積極的支援_今年度_積極的支援)
                    , new mm標準条件タイトル("　└（昨年度）保健指導実施", mmEng標準条件.mm標準条件_e.昨年度_積極的支援_今年度_積極的支援_昨年度_保健指導実施)
                    , new mm標準条件タイトル("（昨年度）保健指導実施"      , mmEng標準条件.mm標準条件_e.昨年度_保健指導実施)
                    , new mm標準条件タイトル("（昨年度）保健指導未実施"    , mmEng標準条件.mm標準条件_e.昨年度_保健指未導実)
                })
                            , new mm標準条件カテゴリ("メタボリック"                 , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("該当者"                    , mmEng標準条件.mm標準条件_e.メタボリック_該当者)
                    , new mm標準条件タイトル("├血糖＋血圧＋脂質"          , mmEng標準条件.mm標準条件_e.メタボリック_該当者_血糖_血圧_脂質)
                    , new mm標準条件タイトル("├血糖＋血圧"                , mmEng標準条件.mm標準条件_e.メタボリック_該当者_血糖_血圧)
                    , new mm標準条件タイトル("├血糖＋脂質"                , mmEng標準条件.mm標準条件_e.メタボリック_該当者_血糖_脂質)
                    , new mm標準条件タイトル("└血圧＋脂質"                , mmEng標準条件.mm標準条件_e.メタボリック_該当者_血圧_脂質)
                    , new mm標準条件タイトル("予備群"                      , mmEng標準条件.mm標準条件_e.メタボリック_予備群)
                    , new mm標準条件タイトル("├血糖のみ"                    , mmEng標準条件.mm標準条件_e.メタボリック_予備群_血糖)
                    , new mm標準条件タイトル("├血圧のみ"                    , mmEng標準条件.mm標準条件_e.メタボリック_予備群_血圧)
                    , new mm標準条件タイトル("└脂質のみ"                    , mmEng標準条件.mm標準条件_e.メタボリック_予備群_脂質)
                    , new mm標準条件タイトル("腹囲のみ"                    , mmEng標準条件.mm標準条件_e.メタボリック_腹囲のみ)
                    , new mm標準条件タイトル("非該当"                      , mmEng標準条件.mm標準条件_e.メタボリック_非該当)
                    , new mm標準条件タイトル("判定不能"                    , mmEng標準条件.mm標準条件_e.メタボリック_判定不能)
                })

                , new mm標準条件カテゴリ("腎機能"                       , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("ｅＧＦＲが６０未満"          , mmEng標準条件.mm標準条件_e.腎機能_ｅＧＦＲが６０未満)
                    , new mm標準条件タイトル("└４５未満"               , mmEng標準条件.mm標準条件_e.腎機能_ｅＧＦＲが４５未満)
                    , new mm標準条件タイトル("腎臓専門医の紹介が必要な人"  , mmEng標準条件.mm標準条件_e.腎機能_腎臓専門医の紹介が必要な人)
                    , new mm標準条件タイトル("ｅＧＦＲが昨年度と比べて１０以上低下", mmEng標準条件.mm標準条件_e.腎機能_ｅＧＦＲが昨年度から１０以上低下)
                    , new mm標準条件タイトル("└２０以上低下"           , mmEng標準条件.mm標準条件_e.腎機能_ｅＧＦＲが昨年度から２０以上低下)
                })

                , new mm標準条件カテゴリ("血圧"                        , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("血圧分類・Ⅲ度高血圧"        , mmEng標準条件.mm標準条件_e.血圧_Ⅲ度高血圧)
                    , new mm標準条件タイトル("血圧分類・Ⅱ度高血圧"        , mmEng標準条件.mm標準条件_e.血圧_Ⅱ度高血圧)
                    , new mm標準条件タイトル("血圧分類・Ⅰ度高血圧"        , mmEng標準条件.mm標準条件_e.血圧_Ⅰ度高血圧)
                })

                , new mm標準条件カテゴリ("脳心血管"                      , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("リスク判定・高リスク"        , mmEng標準条件.mm標準条件_e.脳心血管_高リスク)
                    , new mm標準条件タイトル("リスク判定・中等リスク"      , mmEng標準条件.mm標準条件_e.脳心血管_中等リスク)
                    , new mm標準条件タイトル("リスク判定・低リスク"        , mmEng標準条件.mm標準条件_e.脳心血管_低リスク)
                    , new mm標準条件タイトル("リスク判定・付加リスクなし"    , mmEng標準条件.mm標準条件_e.脳心血管_付加リスクなし)
                })
                , new mm標準条件カテゴリ("その他"                         , new List<mm標準条件タイトル> {
                      new mm標準条件タイトル("全員"                        , mmEng標準条件.mm標準条件_e.その他_全員)
                    , new mm標準条件タイトル("今年度初めて受診した人"       , mmEng標準条件.mm標準条件_e.その他_今年度_健診_初受診)
                    , new mm標準条件タイトル("翌年度受診してない人"         , mmEng標準条件.mm標準条件_e.その他_翌年度_健診_未受診)
                })
            };

            // DisplayMember is set before DataSource so entries appear by Title. Binding a
            // non-empty list selects the first category, which raises SelectedIndexChanged and
            // fills list条件.
            listカテゴリ.DisplayMember = "Title";
            listカテゴリ.DataSource = lst標準条件;
        }

        /// <summary>
        /// Selects the entry for a saved condition; dn and mm健診年度 are not used.
        /// </summary>
        public override void doShow(mm団体 dn, DateTime mm健診年度, mm50検索条件Base scn)
        {
            mm50検索条件_標準条件参照 scn標準;
             // With no saved condition, the current selection is left as it is.
             if (scn == null){ return; }

             // The cast throws if scn is a different kind of condition.
             scn標準 = (mm50検索条件_標準条件参照)scn; // 型の変換

            // Flattens all categories and takes the first entry whose enum equals the saved 名前. If
            // none matches, nothing is selected.
            var s = lst標準条件.SelectMany(cg => cg.Items).Where(ci => ci.Name == scn標準.名前).FirstOrDefault();

            if (s != null)
            {
                // The category is selected first because its change handler rebinds list条件 to that
                // category's Items; only after that can s be selected in list条件. In the reverse
                // order the rebind would replace the chosen entry.
                listカテゴリ.SelectedItem = s.カテゴリ;
                list条件.SelectedItem = s;
            }
        }

        /// <summary>
        /// Wraps the selected entry's enum value in a new condition object.
        /// </summary>
        public override mm50検索条件Base mmGet検索条件()
        {
            // No ValueMember is set, so SelectedValue is the bound entry itself. It is null when
            // list条件 has no selection, for example after a search that matched nothing.
            var e = list条件.SelectedValue as mm標準条件タイトル;
            if (e == null) { throw new ApplicationException("検索条件が指定されていません"); }

            return new mm50検索条件_標準条件参照(e.Name);
        }

        private void listカテゴリ_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every category change, including the one raised when doInit binds the list.
            var cg = (mm標準条件カテゴリ)listカテゴリ.SelectedValue;

            list条件.DisplayMember = "Title";
            // Rebinding replaces any search result that was shown in list条件.
            list条件.DataSource = cg.Items;
        }

        private void btSearch_Click(object sender, EventArgs e)
        {
            try
            {
                var pat = text検索.Text;

                // Matches substrings in every category's titles with ordinal string.Contains. An
                // empty pattern matches every entry, so searching with a blank box lists all
                // conditions in one flat list. For example, "血糖" matches "├血糖" under 階層化 and
                // "├血糖＋血圧" under メタボリック. listカテゴリ keeps its old selection.
                var t = lst標準条件.SelectMany(cg => cg.Items.Where(ci => ci.Title.Contains(pat))).ToList();

                list条件.DisplayMember = "Title";
                list条件.DataSource = t;
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box whose caption is the control's Text.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        private void uc標準条件_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the tooltip to the enum name of the selected entry's condition, so the internal
        /// name can be seen next to the display title.
        /// </summary>
        private void list条件_SelectedIndexChanged(object sender, EventArgs e)
        {
            var t = list条件.SelectedValue as mm標準条件タイトル;
            if (t != null)
            {
                // The condition object is built only to read its 名前 for the tooltip text.
                var s = new mm50検索条件_標準条件参照(t.Name);

                toolTip1.SetToolTip(list条件, s.名前.ToString());
            }

        }
    }
}
