/*
 * A search-panel control that edits one data-item condition, either a value comparison or a blank
 * or non-blank test. doInit fills the blank/non-blank combo, and it must run before doShow, which
 * selects a combo entry by operator. doShow loads a given condition, or a numeric default, into
 * the column picker and into either the value editor or the combo. mmGet検索条件 rebuilds a condition
 * from whichever radio button is checked. Choosing a column passes that column's info on to the
 * value editor.
 */
using mm50simple;
using mm50toolbox;
using mm70toolbox検索条件.Properties;
using mm70toolbox項目条件;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker;

namespace mm70toolbox検索条件
{
    public partial class uc項目検索 : uc検索部品Base
    {

        public uc項目検索()
        {
            InitializeComponent();
        }


        private void uc項目検索_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// フォームリセットイベント
        /// </summary>
        public delegate void onClear条件Handler(object sender, EventArgs e);
        public event onClear条件Handler onClear条件;

        public delegate void onSet条件Handler(object sender, EventArgs e);

        public event onSet条件Handler onSet条件;

        public override void doInit()
        {
            // The combo is bound to these text/operator pairs, so SelectedValue returns the
            // operator and not the display text.
            var items = new Dictionary<string, mm50項目条件.mmOp_e>()
                        {{"空白（未登録）",mm50項目条件.mmOp_e.空}
                        ,{"空白でない",mm50項目条件.mmOp_e.非空}
                         };

            combo有無.DataSource = items.ToList();
            combo有無.DisplayMember = "key";
            combo有無.ValueMember = "value";
            combo有無.SelectedIndex = 0;

        }

        public override void doShow(mm団体 dn, DateTime mm健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            this.mm健診年度 = mm健診年度;
            // A null condition is allowed and falls back to the default below; a non-null
            // condition of any other type throws.
            if (scn != null)
            {
                if (scn is mm50検索条件_項目 == false)
                {
                    throw new Exception("データ項目条件でない条件が指定されました。");
                }
            }
            var scn項目 = scn as mm50検索条件_項目;
            if (scn項目 == null)
            {
                var cnd = new mm50項目条件_数値() { ColumnName = "収縮期血圧", Op = mm50項目条件.mmOp_e.mm等しい };
                scn項目 = new mm50検索条件_項目(cnd);//デフォルト
            }
            uc選択列名1.doShow(mmActive団体, scn項目.条件.ColumnName);
    
            // Blank and non-blank operators select the second radio button and the matching combo
            // entry; every other operator goes to the value editor.
            switch (scn項目.条件.Op)
            {
                case mm50項目条件.mmOp_e.非空:
                case mm50項目条件.mmOp_e.空:
                    radioButton1.Checked = true;
                    combo有無.SelectedValue = scn項目.条件.Op;

                    break;
                default:

                    ra値.Checked = true;
                    ucデータ項目条件2.doShow(mmActive団体, scn項目.条件);
                    break;
            }

        }

        public override mm50検索条件Base mmGet検索条件()
        {
            mm50項目条件 c;
            if (ra値.Checked)
            {
                // A null result means the value editor holds no usable condition, so the user gets
                // an error instead of an empty condition.
                c = ucデータ項目条件2.get項目条件();
                if (c == null)
                {
                    throw new System.ApplicationException("条件を設定してください");
                }
            }
            else
            {
                var col = uc選択列名1.mmSelectedColumn;
                // The cast relies on the combo having a selection, which doInit sets to the first
                // entry.
                var o = (mm50項目条件.mmOp_e)combo有無.SelectedValue;
                // The column's type chooses the condition subclass. A date condition is filled in
                // through its properties, a text one gets an empty value, and a numeric one gets
                // two null arguments.
                if (col.isDate())
                {
                    c = new mm50項目条件_日付();
                    c.ColumnName = col.列名;
                    c.Op = o;
                }
                else if (col.isText())
                {
                    c = new mm50項目条件_文字列(col.列名, o, "");
                }
                else
                {
                    c = new mm50項目条件_数値(col.列名, o, null,null);
                }
            }
            var r = new mm50検索条件_項目(c);
            return r;
        }

        /// <summary>
        /// Both radio buttons share this handler, and the control that raised the event decides
        /// which input is enabled.
        /// </summary>
        private void ra値_CheckedChanged(object sender, EventArgs e)
        {
            bool b = sender.Equals(ra値);
            ucデータ項目条件2.Enabled = b;
            combo有無.Enabled = !b;
        }

        private void uc選択列名1_onChange(object sender, uc選択列名.mmEventArgsColumn e)
        {
            ucデータ項目条件2.mm列情報 = e.列情報;
        }
    }

}
