/*
 * Information icon that, when clicked, shows whatever the host assigned: either a modal dialog
 * form or a panel in a popup at the cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using mm50simple;
using static mm50simple.実行環境;

namespace mm50toolbox
{
    public partial class ucInfo : UserControl
    {
        /// <summary>
        /// Both properties can only be set from outside; the host assigns one of them before the
        /// icon is clicked.
        /// </summary>
        public Panel mmPanel { private get; set; }
        public Form mmForm { private get; set; }

        public ucInfo()
        {
            InitializeComponent();
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pictureBox1.BackColor = Color.Transparent;
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            pictureBox1.BackColor = 色設定.rz20テーマ色(mm20.画面情報.rz20用途_after);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                // mmForm takes precedence; mmPanel is used only when no form is set, and with
                // neither set a click does nothing.
                if (this.mmForm != null)
                {
                    Form frm = this.mmForm;
                    frm.StartPosition = FormStartPosition.CenterParent;
                    // The form is restyled as a fixed dialog without minimize or maximize buttons
                    // each time before it is shown modally.
                    frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                    frm.MaximizeBox = false;
                    frm.MinimizeBox = false;
                    frm.ShowDialog();
                    return;
                }

                if (this.mmPanel != null)
                {
                    // Wrapping the panel in a ToolStripControlHost lets a ToolStripDropDown show
                    // it as a popup at the pointer.
                    ToolStripControlHost tsch = new ToolStripControlHost(this.mmPanel);
                    ToolStripDropDown frm = new ToolStripDropDown();
                    frm.Items.Add(tsch);
                    frm.Show(Cursor.Position);
                    return;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "ソフトについて", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
