/*
 * Provides a row of buttons for editing an entry and turns each click into its own event. Each
 * event passes the clicked button as sender and an empty argument object. The control holds no
 * state of its own; the host decides what each event does and which buttons are enabled. Deleting
 * takes two steps: checking the permission box enables the delete button.
 */
using System;
using System.Windows.Forms;
using mmToolboxList列順.Properties;

namespace mmToolboxList列順
{
    /// <summary>
    /// マイリスト編集ユーザーコントロール
    /// </summary>
    public partial class uc項目編集 : UserControl
    {
        #region 共通

        /// <summary>
        /// Carries no data; handlers read what they need from the host control.
        /// </summary>
        public class mmEventArgsEditPanel : EventArgs
        {
        }

        public delegate void onClickHandle(object sender, mmEventArgsEditPanel e);

        /// <summary>
        /// An event has no handler until the host subscribes; without one, the click does nothing.
        /// </summary>
        public event onClickHandle onClickEdit;
        public event onClickHandle onClickAdd;
        public event onClickHandle onClickCopy;
        public event onClickHandle onClickDelete;
        public event onClickHandle onClickReName;

        #endregion

        public uc項目編集()
        {
            InitializeComponent();
        }

        private void btEdit_Click(object sender, EventArgs e)
        {
            mmEventArgsEditPanel arg = new mmEventArgsEditPanel();
            onClickEdit?.Invoke(sender, arg as mmEventArgsEditPanel);
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            mmEventArgsEditPanel arg = new mmEventArgsEditPanel();
            onClickAdd?.Invoke(sender, arg as mmEventArgsEditPanel);
        }

        private void btReName_Click(object sender, EventArgs e)
        {
            mmEventArgsEditPanel arg = new mmEventArgsEditPanel();
            onClickReName?.Invoke(sender, arg as mmEventArgsEditPanel);
        }

        private void btCopy_Click(object sender, EventArgs e)
        {
            mmEventArgsEditPanel arg = new mmEventArgsEditPanel();
            onClickCopy?.Invoke(sender, arg as mmEventArgsEditPanel);
        }

        /// <summary>
        /// Because this runs on every change, a host that unchecks ckDelete also disables btDelete
        /// again.
        /// </summary>
        private void ckDelete_CheckedChanged(object sender, EventArgs e)
        {
            // チェックが付いていたら削除できる
            btDelete.Enabled = ckDelete.Checked;
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            mmEventArgsEditPanel arg = new mmEventArgsEditPanel();
            onClickDelete?.Invoke(sender, arg as mmEventArgsEditPanel);
        }
    }
}
