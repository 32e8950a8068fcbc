/*
 * Builds a single text condition on one personal column from a fixed menu of three choices and the
 * entered value. doShow reselects the menu entry whose column and operator both match an existing
 * single-item condition and refills its value. Any other condition leaves the text empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mm50simple;
using mm70toolbox項目条件;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 個人検索：氏名や被保険者証の番号で個人を探す
    /// </summary>
    public partial class uc個人検索 : uc検索部品Base
    {
        class mm検索項目
        {
            public string Title { get; set; }
            internal string 列名;
            internal mm50項目条件.mmOp_e Op;
        }

        /// <summary>
        /// Each entry pairs a column with an operator; Title is what the combo shows through
        /// DisplayMember.
        /// </summary>
        readonly List<mm検索項目> lst項目 = new List<mm検索項目>
        {
            new mm検索項目 { Title = "氏名（カナ）を含む", 列名 = "個人_名前カナ", Op = mm50項目条件.mmOp_e.mm含む },
            new mm検索項目 { Title = "氏名（漢字）を含む", 列名 = "個人_名前漢字", Op = mm50項目条件.mmOp_e.mm含む },
            new mm検索項目 { Title = "被保険者証等番号が等しい", 列名 = "個人_被保険者証等番号", Op = mm50項目条件.mmOp_e.mm等しい },
        };

        public uc個人検索()
        {
            InitializeComponent();
        }

        public override void doInit()
        {
            combo項目.DisplayMember = "Title";
            combo項目.DataSource = lst項目;
        }

        public override void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            mm健診年度 = 健診年度;
            text値.Text = "";
            var c = (scn as mm50検索条件_項目)?.条件;
            // Both the column and the operator must match; otherwise the combo keeps its current
            // entry.
            var k = (c == null) ? null : lst項目.FirstOrDefault(x => x.列名 == c.ColumnName && x.Op == c.Op);
            if (k != null)
            {
                combo項目.SelectedItem = k;
                text値.Text = (c.v1 ?? "").ToString();
            }
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            var k = (mm検索項目)combo項目.SelectedItem;
            // The value is trimmed, and a blank value is refused before any condition is built.
            string t = text値.Text.Trim();
            if (t == "")
            {
                throw new ApplicationException("検索する値を入力してください");
            }
            return new mm50検索条件_項目(new mm50項目条件_文字列(k.列名, k.Op, t));
        }
    }
}
