/*
 * Lets the user collect files in a list and import them for the active group. The import runs
 * three steps in a fixed order: the mmEngFKAC165 engine reads every listed file and matches it
 * against the group's data, then it updates the group's link data, and then mmHgUtil updates last
 * year's implementation. The resulting counts are shown in a label and a message box.
 */
namespace mm50PlgHgFKAC165
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using mm50simple;

    /// <summary>
    /// FKAC165（特定保健指導の結果）の CSV ファイルを選んで読み込み、保健指導連携データと昨年度の実施を更新する
    /// </summary>
    public partial class FormMain : Form
    {
        internal mmPlugin mmActivePlugin = null;
        /// <summary>
        /// Becomes 1 only after an import finishes all three steps without an exception.
        /// </summary>
        internal int mmStatus = 0;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.panelTitle.BackColor = 実行環境.色設定.rz20テーマ色(2);
            this.Text = mmActivePlugin.タイトル;
            this.lblTitle.Text = mmActivePlugin.タイトル;
            this.lbl説明.Text = mmActivePlugin.説明;
            this.lbl団体.Text = mmActivePlugin.xActive団体.名称;
            this.lbl結果.Text = "";
        }

        private void btnファイル選択_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            foreach (string path in openFileDialog1.FileNames)
            {
                // The same path is never added twice, even across several uses of the dialog.
                if (!listファイル.Items.Contains(path))
                {
                    listファイル.Items.Add(path);
                }
            }
        }

        private void btnクリア_Click(object sender, EventArgs e)
        {
            listファイル.Items.Clear();
        }

        /// <summary>
        /// 読み込み（161 型か 161-3 型かは最初のファイルで決まる）、保健指導連携データの更新、昨年度の実施の更新
        /// </summary>
        private void btn取り込み_Click(object sender, EventArgs e)
        {
            try
            {
                string[] paths = listファイル.Items.Cast<string>().ToArray();
                if (paths.Length == 0)
                {
                    MessageBox.Show("取り込むファイルを選んでください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // There is no finally block, so the cursor is reset separately in the success path
                // and the error path.
                Cursor = Cursors.WaitCursor;
                mm団体 dn = mmActivePlugin.xActive団体;
                var eng = new mmEngFKAC165();
                // doInit comes before doRead, and doUpdate is called on the same engine instance
                // that doRead filled.
                eng.doInit();

                int readCount, canUpdateCount;
                eng.doRead(dn, paths, out readCount, out canUpdateCount);
                int updateCount = eng.doUpdate(dn);
                // Runs last, after the link data has been updated.
                mmHgUtil.doUpdate昨年度実施(dn);
                mmStatus = 1;

                lbl結果.Text = string.Format("読み込み {0}件、健診データと一致 {1}件、保健指導連携データの更新 {2}件", readCount, canUpdateCount, updateCount);
                // The cursor is reset before the message box so the wait cursor is not left
                // showing while the box is open.
                Cursor = Cursors.Default;
                MessageBox.Show("取り込みが終わりました。\r\n\r\n" + lbl結果.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // A failure in any of the three steps lands here, and steps that already ran are
                // not rolled back by this code.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btn閉じる_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
