/*
 * Edits a range search condition as a grid in which each row picks one numeric column of the
 * group's common view and gives a lower bound, an upper bound, or both. doShow fills the column
 * choices and reloads the rows from a saved range condition. mmGet検索条件 reads the rows back into
 * numeric item conditions: mm範囲 when both bounds are given, mm以上 for a lower bound only, and mm以下
 * for an upper bound only, with that upper bound stored in v1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using mm70toolbox項目条件;
using Norrevo.Multimarker.mm50Colums;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 範囲：いくつかの数値の項目が、それぞれの範囲にある人
    /// </summary>
    public partial class uc範囲検索 : uc検索部品Base
    {
        public uc範囲検索()
        {
            InitializeComponent();
        }

        public override void doInit()
        {
        }

        public override void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            mm健診年度 = 健診年度;
            var L = new mm50列情報管理_共通ビュー(dn);
            col項目.Items.Clear();
            // Only columns that are neither text nor date are offered, so a row can name only a
            // numeric item.
            col項目.Items.AddRange(L.di列情報.Values.Where(ci => !ci.isText() && !ci.isDate()).Select(ci => ci.列名).Cast<object>().ToArray());

            grid範囲.Rows.Clear();
            var c = scn as mm50検索条件_範囲;
            if (c != null)
            {
                foreach (var cn in c.条件一覧)
                {
                    object a = cn.v1, b = cn.v2;
                    // An mm以下 condition keeps its upper bound in v1, so it is moved to the upper
                    // cell and the lower cell is left empty; mm範囲 and mm以上 show v1 and v2 as lower
                    // and upper as they are.
                    if (cn.Op == mm50項目条件.mmOp_e.mm以下)
                    {
                        a = null;
                        b = cn.v1;
                    }
                    grid範囲.Rows.Add(cn.ColumnName, a, b);
                }
            }
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            // EndEdit commits a cell that is still being edited, so its value is read below.
            grid範囲.EndEdit();
            var lst = new List<mm50項目条件_数値>();
            foreach (DataGridViewRow r in grid範囲.Rows)
            {
                // Rows with no column chosen are skipped, but a column with neither bound is an
                // error.
                if (r.IsNewRow || r.Cells[0].Value == null)
                {
                    continue;
                }
                string col = r.Cells[0].Value.ToString();
                string a = x数値(r.Cells[1].Value), b = x数値(r.Cells[2].Value);
                if (a == "" && b == "")
                {
                    throw new ApplicationException(col + "の範囲を入力してください");
                }
                if (a != "" && b != "")
                {
                    lst.Add(new mm50項目条件_数値(col, mm50項目条件.mmOp_e.mm範囲, a, b));
                }
                else if (a != "")
                {
                    lst.Add(new mm50項目条件_数値(col, mm50項目条件.mmOp_e.mm以上, a, null));
                }
                else
                {
                    lst.Add(new mm50項目条件_数値(col, mm50項目条件.mmOp_e.mm以下, b, null));
                }
            }
            if (lst.Count == 0)
            {
                throw new ApplicationException("データ項目と範囲を入力してください");
            }
            return new mm50検索条件_範囲(lst);
        }

        /// <summary>
        /// Trims the cell text and parses it with the invariant culture; NumberStyles.Float allows
        /// an exponent but no thousands separator, so "1e2" gives "100" while "1,000" throws. Empty
        /// or null input gives "".
        /// </summary>
        static string x数値(object v)
        {
            string s = (v ?? "").ToString().Trim();
            if (s == "")
            {
                return "";
            }
            decimal d;
            if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                throw new ApplicationException("数値を指定してください：" + s);
            }
            return d.ToString(CultureInfo.InvariantCulture);
        }
    }
}
