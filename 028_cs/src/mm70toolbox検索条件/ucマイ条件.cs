/*
 * Lets the user pick one saved condition set from a list of names and returns a reference to it by
 * name. The optional tool panel renames or deletes the selected set. The list is rebuilt from
 * mmEngマイ条件.一覧 on each doShow and whenever onChanged fires. doInit subscribes to that static event
 * and unsubscribes when the control is disposed. Selecting a name loads its file only to show its
 * title.
 */
using System;
using System.Windows.Forms;
using mm50simple;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// マイ条件：保存した複数条件を選ぶ。ツールパネルで名前の変更と削除
    /// </summary>
    public partial class ucマイ条件 : uc検索部品Base
    {
        public ucマイ条件()
        {
            InitializeComponent();
        }

        /// <summary>名前の変更・削除のパネルを見せるか</summary>
        public bool mmVisibleToolPanel
        {
            get { return xVisibleToolPanel; }
            // The setter also shows or hides the panel; the default is shown.
            set { xVisibleToolPanel = value; panelTool.Visible = value; }
        }
        bool xVisibleToolPanel = true;

        public override void doInit()
        {
            // The handler is only attached in doInit, so doInit has to run before changes from
            // elsewhere are reflected. Removing it on Disposed keeps the static event from calling
            // a disposed control.
            mmEngマイ条件.onChanged += mmEngマイ条件_onChanged;
            this.Disposed += (s, e) => mmEngマイ条件.onChanged -= mmEngマイ条件_onChanged;
        }

        public override void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            mm健診年度 = 健診年度;
            xShow一覧();
            var c = scn as mm50検索条件_マイ条件参照;
            if (c != null)
            {
                listマイ条件.SelectedItem = c.名前;
            }
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            string name = listマイ条件.SelectedItem as string;
            if (name == null)
            {
                throw new ApplicationException("マイ条件を選んでください");
            }
            // Only the name is returned, so the file is read again whenever the SQL is built.
            return new mm50検索条件_マイ条件参照(name);
        }

        void xShow一覧()
        {
            // Keeps the current selection across the rebuild when that name still exists.
            object sel = listマイ条件.SelectedItem;
            listマイ条件.Items.Clear();
            listマイ条件.Items.AddRange(mmEngマイ条件.一覧.ToArray());
            if (sel != null && listマイ条件.Items.Contains(sel))
            {
                listマイ条件.SelectedItem = sel;
            }
        }

        private void mmEngマイ条件_onChanged(object sender, EventArgs e)
        {
            xShow一覧();
        }

        private void listマイ条件_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = listマイ条件.SelectedItem as string;
            text名前.Text = name ?? "";
            try
            {
                // Load errors, such as a file that is gone or unreadable, are shown in the label
                // instead of being thrown.
                label説明.Text = (name == null) ? "" : mmEngマイ条件.doLoad(name).getタイトル();
            }
            catch (Exception ex)
            {
                label説明.Text = ex.Message;
            }
        }

        private void bt名前変更_Click(object sender, EventArgs e)
        {
            try
            {
                string name = listマイ条件.SelectedItem as string;
                if (name == null)
                {
                    throw new ApplicationException("マイ条件を選んでください");
                }
                string name2 = text名前.Text.Trim();
                // A blank name, or the same name as before, is refused.
                if (name2 == "" || name2 == name)
                {
                    throw new ApplicationException("新しい名前を入力してください");
                }
                // doReName raises onChanged, which rebuilds the list and drops the old selection;
                // the next line then selects the new name.
                mmEngマイ条件.doReName(name, name2);
                listマイ条件.SelectedItem = name2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ck削除_CheckedChanged(object sender, EventArgs e)
        {
            // チェックが付いていたら削除できる
            bt削除.Enabled = ck削除.Checked;
        }

        private void bt削除_Click(object sender, EventArgs e)
        {
            try
            {
                string name = listマイ条件.SelectedItem as string;
                if (name == null)
                {
                    throw new ApplicationException("マイ条件を選んでください");
                }
                // doDelete raises onChanged, so the list is rebuilt without the name. Unchecking
                // the box then disables the delete button again through ck削除_CheckedChanged.
                mmEngマイ条件.doDelete(name);
                ck削除.Checked = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
