/*
 * Edits a condition that selects people whose numeric item changed by at least a given amount
 * since the previous year's exam. Combo index 0 means increase and index 1 means decrease, both
 * when showing and when reading, and the picture follows the combo.
 */
using System;
using System.Globalization;
using mm50simple;
using mm70toolbox項目条件;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 差分：数値の項目が昨年度の健診から増えた・減った人
    /// </summary>
    public partial class uc差分検索 : uc検索部品Base
    {
        public uc差分検索()
        {
            InitializeComponent();
        }

        public override void doInit()
        {
            combo増減.Items.Clear();
            combo増減.Items.AddRange(new object[] { "増加", "減少" });
            combo増減.SelectedIndex = 0;
        }

        public override void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            mm健診年度 = 健診年度;
            var c = scn as mm50検索条件_差分_昨年度;
            // A new condition starts on the column "体重". Without an existing condition, the
            // direction and the amount keep whatever they held before.
            uc選択列名1.doShow(dn, c == null ? "体重" : c.列名);
            if (c != null)
            {
                combo増減.SelectedIndex = c.is増加 ? 0 : 1;
                text差分.Text = c.差分.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            var col = uc選択列名1.mmSelectedColumn;
            if (col == null)
            {
                throw new ApplicationException("データ項目を選んでください");
            }
            // Text and date columns are refused because the SQL subtracts the two years' values.
            if (col.isText() || col.isDate())
            {
                throw new ApplicationException("数値のデータ項目を選んでください");
            }
            decimal d;
            // Parsed with invariant culture, so "1.5" is accepted. Negative amounts are refused
            // because the direction comes from the combo instead.
            if (!decimal.TryParse(text差分.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || d < 0)
            {
                throw new ApplicationException("差分は 0 以上の数値を指定してください");
            }
            return new mm50検索条件_差分_昨年度(col.列名, combo増減.SelectedIndex == 0, d);
        }

        private void combo増減_SelectedIndexChanged(object sender, EventArgs e)
        {
            pictureBox増減.Image = (combo増減.SelectedIndex == 0) ? Properties.Resources.差分up : Properties.Resources.差分down;
        }
    }
}
