/*
 * Arrow button control that re-raises its button's click as onClick, passing the control itself as
 * sender.
 */
using System;
using System.Windows.Forms;

namespace mm50toolbox
{
    public partial class ucShow : UserControl
    {
        public ucShow()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> onClick;

        private void bt詳細_Click(object sender, EventArgs e)
        {
            this.onClick?.Invoke(this,e);
        }
    }
}
