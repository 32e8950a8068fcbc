/*
 * A dialog for choosing the data column and title of one aggregation condition stored in the
 * settings object passed to doInit. The caller must call doInit before showing the form, because
 * Load reads the 団体 and the settings object that doInit stores. Load then does one of two things:
 * it creates a new condition if there is none, or it fills in the title and preselects the saved
 * column. OK checks the input, writes the title and column name into the condition and sets
 * mmSaved. Cancel closes the form with mmSaved left false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norrevo.Multimarker;
using mm50simple;

namespace mm70Plg個人経年表

{
    public partial class Form設定項目 : Form
    {
        /// <summary>
        /// The 団体 given to doInit; Load uses it to initialise a new condition and to fill the
        /// column picker.
        /// </summary>
        mm団体 mmActive団体;
        private const string xCrear = "（選択します）";

        /// <summary>
        /// 色設定情報
        /// </summary>
        private mm経年表色設定 mmColor = new mm経年表色設定();

        /// <summary>
        /// 個別設定項目
        /// </summary>
        private sk設定項目 skColSet = new sk設定項目();


        /// <summary>
        /// 初期化書式
        /// </summary>
        /// <param name="dn">団体情報インスタンス</param>
        public void doInit(mm団体   dn, sk設定項目 skSCol)
        {
            mmActive団体 = dn;
            textTitle.Text = "";
            skColSet = skSCol;
            // Reset on every doInit, so only a successful OK marks the settings as saved.
            skColSet.mmSaved = false;
        }
        //--------------- 生成と廃棄 ------------------
        public Form設定項目()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
        }
        //----------------- イベント処理 ---------------------
        private void Form設定項目_Load(object sender, EventArgs e)
        {
            string sWith = "";
            this.Icon = 実行環境.AppIcon;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "集計条件の設定";

            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            // A null condition means nothing was configured before: a new one is built for the
            // active 団体, the title stays empty and no column is preselected.
            if (skColSet.mmActive集計条件 == null)
            {
                skColSet.mmActive集計条件 = new sk条件();
                skColSet.mmActive集計条件.doInit(mmActive団体);
                sWith = "";
            }
            else
            {
                this.textTitle.Text = skColSet.mmActive集計条件.title;
                sWith = skColSet.mmActive集計条件.colName;
            }
            // sWith is the column name to preselect; it is empty for a new condition.
            uc選択列名1.doShow(mmActive団体, sWith);
        }

        //---------------- 以下タブが変わったときの処理 ------------------

        private void SSActiveTabs1_DrawItem(object sender, DrawItemEventArgs e)
        {

        }

        //--------------------- 以下ボタンイベントプロセス --------------
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string sTitle = textTitle.Text.Trim();
            // The checks run in this order: column, empty title, comma in title. The first one
            // that fails shows a message and returns, so nothing is written and the dialog stays
            // open.
            if (uc選択列名1.mmSelectedColumn == null)
            {
                MessageBox.Show("データ項目が設定されていません。", this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            if (string.IsNullOrEmpty(sTitle))
            {
                MessageBox.Show("タイトルが設定されていません。", this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            if (sTitle.IndexOf(",") >= 0)
            {
                MessageBox.Show("タイトルに半角「,」を含めないでください。", this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            // The condition is not null here, because Load created one if it was missing.
            this.skColSet.mmActive集計条件.title = sTitle;
            this.skColSet.mmActive集計条件.SetColName(uc選択列名1.mmSelectedColumn.列名);
            skColSet.mmSaved = true;
            Close();
        }

        private void cmdTitle_Click(object sender, EventArgs e)
        {
            try
            {
                // With no column selected, the property access throws and the catch clears the
                // title instead.
                textTitle.Text = uc選択列名1.mmSelectedColumn.列名;
            }
            catch
            {
                textTitle.Text = "";
            }
        }

        private void cmdCrear_Click(object sender, EventArgs e)
        {
            // After clearing, OK refuses to save until a new column is picked.
            uc選択列名1.mmSelectedColumn = null;
        }

        private void cmdCansel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so mmSaved keeps the false value set by doInit.
            Close();
        }

    }

}
