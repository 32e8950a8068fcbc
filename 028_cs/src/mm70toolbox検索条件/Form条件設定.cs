/*
 * Lets the user build a search condition on one of five tabs, each holding a uc検索部品Base control.
 * On Load every control is initialised and shown with no condition, then the incoming mm検索条件
 * decides which tab is selected and which control receives it. OK asks the control on the selected
 * tab for its condition, stores it and sets DialogResult.OK. Any error is shown in a message box
 * and the dialog stays open.
 */
using mm50simple;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace mm70toolbox検索条件
{
    public partial class Form条件設定 : Form
    {
        /// <summary>
        /// Holds the caller's condition before Load and the user's choice after OK.
        /// </summary>
        private mm50検索条件Base x検索条件;

        public Form条件設定()
        {
            InitializeComponent();
        }
        internal mm団体 mmActive団体 { private get; set; }
        internal DateTime mm健診年度 { get; set; }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                var uc = get検索条件部品();

                // Null when the selected tab holds no search control; throwing sends it to the
                // catch so the user sees the message.
                if (uc == null)
                {
                    throw new ApplicationException("検索条件が指定されていません");
                }

                this.x検索条件 = uc.mmGet検索条件();

                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        internal mm50検索条件Base mm検索条件 { get { return this.x検索条件; } set { this.x検索条件 = value; } }
        private uc検索部品Base get検索条件部品()
        {
            // Takes only the first control on the selected tab that derives from uc検索部品Base.
            var item = tabControl1.SelectedTab.Controls.Cast<Control>()
                .Where(x => x is uc検索部品Base)
                .FirstOrDefault();

            var uc = item as uc検索部品Base;

            return uc;
        }

        private void Form条件設定_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;

            var uclist = new List<uc検索部品Base>()
            {
                this.uc標準条件1,
                this.uc項目検索1,
                this.uc範囲検索1,
                this.uc差分検索1,
                this.ucマイ条件1,
            };

            // Resets every tab first, so tabs the condition does not match show their defaults.
            uclist.ForEach(uc =>
            {
                uc.doInit();
                uc.doShow(this.mmActive団体, this.mm健診年度, null);
            });

            this.doShow(mmActive団体, mm健診年度, mm検索条件);


        }
        private void doShow(mm団体 dn, DateTime yy, mm50検索条件Base scn)
        {
            if (scn is mm50検索条件_差分_昨年度)
            {
                // SelectTab with a string matches the page's Name.
                tabControl1.SelectTab("差分");
                uc差分検索1.doShow(dn, yy, scn);
            }
            else if (scn is mm50検索条件_範囲)
            {
                tabControl1.SelectTab("範囲");
                uc範囲検索1.doShow(dn, yy, scn);
            }

            else if (scn is mm50検索条件_マイ条件参照 || scn is mm50検索条件_旧条件)
            {
                tabControl1.SelectTab("マイ条件");
                ucマイ条件1.doShow(dn, yy, scn);
            }
            else if (scn is mm50検索条件_項目)
            {
                tabControl1.SelectTab("データ項目");
                uc項目検索1.doShow(dn, yy, scn);
            }
            else if (scn is mm50検索条件_標準条件参照 || scn == null)
            {
                // Index 0 is the 標準条件 page, the first one added; a null condition also lands here.
                tabControl1.SelectTab(0);
                uc標準条件1.doShow(dn, yy, scn);
            }
            else
            {
                throw new NotImplementedException($"検索条件「{nameof(scn)}」は表示できません。");

            }

        }
    }
}
