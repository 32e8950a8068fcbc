/*
 * Builds a search-filter panel that turns the user's choices into one SQL where clause. doShow
 * fills the visit-count and sex combos from fixed dictionaries and loads the fiscal-year list from
 * the health-check data table. It then refills the three classification combos for the chosen year
 * in the background, and picking another year repeats that refill. The year combo stores -1 for
 * all, -2 for blank, or the year itself. mmGet検索条件 collects a fragment from each combo and from
 * the age boxes and joins them with " and ".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm50toolbox;
using System.Threading.Tasks;
using mm70toolbox項目条件;

namespace mm70toolbox検索条件
{
    public partial class ucフィルタ : uc検索部品Base
    {
        /// <summary>
        /// Each key is the text shown in the combo and each value is the SQL fragment used for it.
        /// Entry 0, "1=1", matches every row, and mmGet検索条件 skips any combo left at index 0.
        /// </summary>
        Dictionary<string, string> di回数 = new Dictionary<string, string>() { { "（すべて）", "1=1" }, { "１回目", "[健診回数] = 1" }, { "２回目以降", "[健診回数] >= 2" } };
        Dictionary<string, string> di性別 = new Dictionary<string, string>() { { "（すべて）", "1=1" }, { "男", "[個人_性別] = 1" }, { "女", "[個人_性別] = 2" } };

        public ucフィルタ()
        {
            InitializeComponent();
        }

        public override void doInit()
        {
        }

        public override void doShow(mm団体 dn, DateTime yy, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            combo回数.DataSource = di回数.ToList();
            combo回数.DisplayMember = "key";
            combo回数.ValueMember = "value";
            // Index 1 selects "１回目", so a first-visit filter is active by default.
            combo回数.SelectedIndex = 1;

            combo性別.DataSource = di性別.ToList();
            combo性別.DisplayMember = "key";
            combo性別.ValueMember = "value";
            combo性別.SelectedIndex = 0;


            string sql年度 = @"
select 0 [no], '（すべて）' [title], -1 [value]
union all
select 1 [no], '（空白）' [title], -2 [value]
union all
select 2 [no], 
    cast({col} as varchar) [title],
    {col}  [value] from {table} 
    where {col} is not null
    group by {col}
order by [no], [title] desc
";
            // The rows come out as all, then blank, then each distinct year newest first. The
            // descending sort is on text, which puts four-digit years such as 2024 and 2023 in
            // numeric order.
            sql年度 = sql年度.Replace("{table}", dn.Tables.sql健診データ).Replace("{col}", "年度");

            DataTable dt年度 = mm40Database.doSqlQuery(sql年度);

            combo年度.DataSource = dt年度;
            combo年度.DisplayMember = "title";
            combo年度.ValueMember = "value";

            int yyInt = 0;
            if (dt年度.Rows.Count > 0)
            {
                // Selects the row whose title equals yy's year, for example "2023". If there is no
                // such row, index 0 (all) is selected.
                DataRow dr = dt年度.Rows.Cast<DataRow>().Where(ro => ro["title"].Equals(yy.Year.ToString())).FirstOrDefault();
                yyInt = (dr == null) ? 0 : dt年度.Rows.IndexOf(dr);
            }

            combo年度.SelectedIndex = yyInt;



            // doShow分類Combo is async void and is not awaited, so doShow returns before the
            // classification combos are filled.
            int valueInt = (int)combo年度.SelectedValue;
            doShow分類Combo(dn, valueInt);
            

        }

        /// <summary>
        /// A yy of -1 adds no year restriction, -2 restricts to rows whose year is null, and 0 or
        /// more restricts to that year. The three combos are refreshed one after another.
        /// </summary>
        private async void doShow分類Combo(mm団体 dn, int yy)
        {
            //分類のコンボボックスの中身を確定する。
            List<string> lst = new List<string>() { "分類１", "分類２", "分類３" };

            string sqlWhere = "1=1";
            if (yy >= 0)
            {
                sqlWhere = string.Format("[年度] = {0}", yy);
            }
            else if (yy == -2)
            {
                sqlWhere = "[年度] is null";
            }

            foreach (string s in lst)
            {
                // Lookup by control Name ignores case, so "Combo分類１" finds combo分類１.
                ComboBox cb = tabControl1.TabPages[0].Controls["Combo" + s] as ComboBox;
                // The previous selection is kept so it can be restored if it still exists after
                // the reload.
                object value0 = cb.SelectedValue;
                // The combo is disabled while its query runs, so stale items cannot be picked.
                cb.Enabled = false;
                //コンボボックスの内容を動的に変更するので非同期とする。
                DataTable dt = await Task.Run(() =>
                {
                    // Row 1 (blank) appears only if blank values exist under sqlWhere. In each
                    // value fragment, single quotes are doubled, so O'Neil becomes [col] =
                    // 'O''Neil'.
                    string sql = @"
select 0 [no], '（すべて）' [title], '1=1' [value]
union all
select distinct 1 [no], '（空白）' [title], 'isnull({col}, '''') = ''''' [value] from {table} where isnull({col}, '') = '' and {sqlWhere} 
union all
select 2 [no], 
    [{col}] [title],
    '[{col}] = ''' + replace([{col}], '''', '''''') + '''' [value] from {table} 
    where isnull([{col}], '') <> '' and {sqlWhere}
    group by [{col}]
order by [no], [title]
";
                    sql = sql.Replace("{table}", dn.Tables.sql健診データ).Replace("{col}", "個人_" + s).Replace("{sqlWhere}", sqlWhere);

                    DataTable t = mm40Database.doSqlQuery(sql);
                    return t;
                });

                // Runs back on the UI thread after the await, because WinForms restores the
                // synchronization context.
                cb.DataSource = dt;
                cb.DisplayMember = "title";
                cb.ValueMember = "value";
                // Restores value0 if the new list still contains it. Otherwise the combo falls
                // back to "1=1" (all).
                cb.SelectedValue = (dt.Rows.Cast<DataRow>().Where(ro => ro["value"].Equals(value0)).Count() > 0) ? value0 : "1=1";
                cb.Enabled = true;
            }
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            string s_where = "1=1";
            List<string> whereList = new List<string>();


            mm50項目条件_SQL 項目条件;

            DateTime? mmYYYY;
            mmYYYY = null;
            // A -2 adds "[年度] is null" to the clause. A -1 or a real year adds no year condition
            // here and only sets mm健診年度, for example 2023 becomes 2023-04-01.
            int i年度 = (int)combo年度.SelectedValue;
            switch (i年度)
            {
                case -2:
                    mmYYYY = null;
                    break;
                case -1:
                    mmYYYY = new DateTime();
                    break;
                default:
                    mmYYYY = new DateTime(i年度, 4, 1);
                    break;
            }
            if (mmYYYY != null)
            {
                mm健診年度 = mmYYYY.Value;
            }
            else
            {
                mm健診年度 = new DateTime();
                whereList.Add("[年度] is null");
            }


            List<ComboBox> lst = new List<ComboBox>() { combo回数, combo性別, combo分類１, combo分類２, combo分類３ };
            foreach (ComboBox cb in lst)
            {
                // Index 0 means all in every combo, so only a real choice adds its stored
                // fragment.
                if (cb.SelectedIndex > 0)
                {
                    whereList.Add(cb.SelectedValue as string);
                }
            }

            int? i年齢１ = null, i年齢２ = null;


            // A blank box means no bound, while non-numeric text throws and stops the condition
            // from being built.
            if (text年齢１.Text != "")
            {
                int e年齢１;
                if (!int.TryParse(text年齢１.Text, out e年齢１))
                {
                    throw new ApplicationException("年齢は数値を指定してください。");
                }
                i年齢１ = e年齢１;
            }

            if (text年齢２.Text != "")
            {
                int e年齢２;
                if (!int.TryParse(text年齢２.Text, out e年齢２))
                {
                    throw new ApplicationException("年齢は数値を指定してください。");
                }
                i年齢２ = e年齢２;
            }


            string s年齢 = "";

            // Both bounds give an inclusive range, for example 40 and 64 gives between 40 and 64.
            // A single bound gives an open-ended comparison.
            if (i年齢１ != null && i年齢２ != null)
            {
                s年齢 = string.Format("[個人_年度末年齢] between {0} and {1}", i年齢１.Value, i年齢２.Value);
            }
            else if (i年齢１ != null)
            {
                s年齢 = string.Format("[個人_年度末年齢] >= {0}", i年齢１.Value);
            }
            else if (i年齢２ != null)
            {
                s年齢 = string.Format("[個人_年度末年齢] <= {0}", i年齢２.Value);
            }

            if (s年齢 != "")
            {
                whereList.Add(s年齢);
            }



            // For example, "１回目" plus "女" gives "[健診回数] = 1 and [個人_性別] = 2".
            s_where = (whereList.Count == 0) ? "1=1" : string.Join(" and ", whereList.ToArray());

            項目条件 = new mm50項目条件_SQL(s_where, "*");


            return new mm50検索条件_フィルタ(項目条件);
        }

        private void ucフィルタ_Load(object sender, EventArgs e)
        {
            tabControl1.Dock = DockStyle.Fill;
        }

        private void text年齢１_Validated(object sender, EventArgs e)
        {
            int n;
            TextBox tx = sender as TextBox;

            // Both age boxes share this handler. It only shows or clears the error icon, and
            // mmGet検索条件 does the check that throws.
            if (!tx.Text.Equals("") && !int.TryParse(tx.Text, out n))
            {
                errorProvider1.SetError(tx, "整数値を入力してください。");
            }
            else
            {
                errorProvider1.SetError(tx, "");
            }
        }

        /// <summary>
        /// Decodes the year like mmGet検索条件, but blank (-2) also returns a default DateTime and no
        /// field is changed.
        /// </summary>
        public DateTime mmGet健診年度()
        {
           
            DateTime? mmYYYY;
            mmYYYY = null;
            int i年度 = (int)combo年度.SelectedValue;
            switch (i年度)
            {
                case -2:
                    mmYYYY = null;
                    break;
                case -1:
                    mmYYYY = new DateTime();
                    break;
                default:
                    mmYYYY = new DateTime(i年度, 4, 1);
                    break;
            }
            return (mmYYYY == null) ? new DateTime() : mmYYYY.Value;
        }

        /// <summary>
        /// Changing the year reloads the classification combos and keeps each selection that is
        /// still offered.
        /// </summary>
        private void combo年度_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int i年度 = (int)combo年度.SelectedValue;
            doShow分類Combo(mmActive団体, i年度);
        }
    }
}
