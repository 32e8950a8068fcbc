/*
 * Help icon that, when clicked, opens a PDF named after mmTitle from the ヘルプ folder under
 * mmHelpPath, and tints its background while the pointer hovers over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using mm50simple;
using mm50simple.拡張;

namespace mm50toolbox
{
    public partial class ucHelp : UserControl
    {
        public string mmTitle { get; set; }
        public string mmHelpPath { get; set; }
        public enum mmSize_e {mmSize48 = 48, mmSize32 = 32, mmSize24 = 24 };
        public mmSize_e mmIconSize
        {
            get { return this.xIconSize; }
            // Setting the size also makes the control a square of that many pixels; for example,
            // mmSize32 gives 32 by 32.
            set { this.xIconSize = value; this.Width = (int)value; this.Height = (int)value;  }
        }
        private mmSize_e xIconSize = mmSize_e.mmSize48;
        public ucHelp()
        {
            InitializeComponent();
            mmHelpPath = ".";
            this.mmIconSize = mmSize_e.mmSize48;
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from launching the file is shown in a message box rather than
                // leaving the click handler.
                mm外部ファイル実行.doExecApp(this.mmTitle + ".pdf", "", this.mmTitle, this.mmHelpPath + @"\ヘルプ");
            }
            catch (Exception ex)
            {
                MessageBox.Show("ヘルプファイルが見つかりません。" + Environment.NewLine +Environment.NewLine + ex.Message , "ヘルプ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ucHelp_Load(object sender, EventArgs e)
        {

        }

        private void pictureBox2_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(253, 231, 207);

        }

        private void pictureBox2_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }

        private void pictureBox2_MouseEnter(object sender, EventArgs e)
        {

        }
    }
}
