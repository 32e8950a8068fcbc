/*
 * A fixed 264×120 panel that shows the active plugin's title in bold above its description. doShow
 * ignores both of its arguments and reads the two texts from mmActivePlugin, so that field must be
 * set before doShow runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using mm50simple;

namespace kdbPlg受診状況
{
    /// <summary>
    /// ガジェット（パネル）：プラグインの題名と説明
    /// </summary>
    public class ucGadget : mm50simple.mmGadgetFromPlugin
    {
        internal mmPlugin mmActivePlugin = null;

        private Label lblTitle;
        private Label lblDesc;

        public ucGadget()
        {
            this.lblTitle = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(this.Font, FontStyle.Bold) };
            this.lblDesc = new Label { Dock = DockStyle.Fill };
            // Fill is added before Top, so docking gives the title its 24-pixel strip first and
            // the description fills the rest.
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblTitle);
            this.Name = "ucGadget";
            this.Size = new Size(264, 120);
        }

        public override void doShow(mm団体 dn, int 対象年度)
        {
            lblTitle.Text = mmActivePlugin.タイトル;
            lblDesc.Text = mmActivePlugin.説明;
        }
    }
}
