using System.Windows.Forms;

namespace mmToolboxList列順
{
    public partial class uc列順設定 : UserControl
    {
        public uc列順設定()
        {
            InitializeComponent();
        }
    }
}
