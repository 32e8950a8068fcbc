/*
 * Lets the user view and edit display-column orders. The left list shows every entry from
 * mm70Eng表示項目並び.一覧, the middle list shows the chosen entry's columns in order, and the right list
 * shows the group's data columns not yet used. doShow must be called first, because it loads the
 * full column set and subscribes to onChanged. Selecting an entry refills the middle and right
 * lists and enables editing only for user entries. Add, rename, copy and delete come back through
 * onChanged to rebuild the left list, while edit refreshes it directly.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Norrevo.Multimarker.mm50Colums;

namespace mmToolboxList列順
{
    public partial class uc列順設定 : UserControl
    {
        public uc列順設定()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示項目並びの一覧と、団体のデータ項目を表示する
        /// </summary>
        public void doShow(mm50simple.mm団体 dn)
        {
            // Removing the handler before adding it keeps it registered once, even if doShow runs
            // more than once.
            var L = new mm50列情報管理_共通ビュー(dn);
            // The keys of di列情報 become the full set of columns that the right list can offer.
            x全項目 = L.di列情報.Keys.ToList();
            mm70Eng表示項目並び.onChanged -= mm70Eng表示項目並び_onChanged;
            mm70Eng表示項目並び.onChanged += mm70Eng表示項目並び_onChanged;
            xShow一覧(null);
        }

        private List<string> x全項目 = new List<string>();

        /// <summary>選んでいる表示項目並び</summary>
        public mm70表示項目並び mmSelected表示項目並び
        {
            get { return list並び.SelectedItem as mm70表示項目並び; }
        }

        /// <summary>
        /// The event is static, so without this the store would keep calling this control after its
        /// window is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            mm70Eng表示項目並び.onChanged -= mm70Eng表示項目並び_onChanged;
            base.OnHandleDestroyed(e);
        }

        private void xShow一覧(mm70表示項目並び sel)
        {
            // Clearing DataSource first allows DisplayMember to be set and forces a rebind. A
            // ToList copy is bound, so changes to the shared list reach the ListBox only on the
            // next call.
            list並び.DataSource = null;
            list並び.DisplayMember = "タイトル";
            list並び.DataSource = mm70Eng表示項目並び.一覧.ToList();
            // Contains compares references, so sel must be the same object that is in 一覧. With
            // null or an unknown entry, the ListBox keeps whatever selection the new binding gives
            // it.
            if (sel != null && list並び.Items.Contains(sel))
            {
                list並び.SelectedItem = sel;
            }
            // Makes the middle and right lists match the current selection even when no
            // SelectedIndexChanged event is raised.
            xShow列(mmSelected表示項目並び);
        }

        private void xShow列(mm70表示項目並び om)
        {
            list列.Items.Clear();
            if (om != null && om.di表示項目 != null)
            {
                // Column names are shown in the dictionary's enumeration order.
                list列.Items.AddRange(om.di表示項目.Values.Cast<object>().ToArray());
            }
            xShow項目();
            text名前.Text = (om == null) ? "" : om.Name;
            // Only entries whose isEdit is true, which is the user type, get the edit, rename and
            // delete controls. Unchecking ckDelete also disables the delete button through the
            // panel's CheckedChanged handler.
            bool b = (om != null && om.isEdit);
            uc項目編集1.btEdit.Enabled = b;
            uc項目編集1.btReName.Enabled = b;
            uc項目編集1.ckDelete.Enabled = b;
            uc項目編集1.ckDelete.Checked = false;
        }

        private void xShow項目()
        {
            // Example: with full columns A, B, C and a middle list of B, the right list becomes A,
            // C, in the full set's order.
            var used = new HashSet<string>(list列.Items.Cast<string>());
            list項目.Items.Clear();
            list項目.Items.AddRange(x全項目.Where(s => !used.Contains(s)).Cast<object>().ToArray());
        }

        /// <summary>表示する列（並べた順）</summary>
        private Dictionary<string, string> xGet表示項目()
        {
            // Each key is also its value, so a name that appears twice in the middle list is kept
            // only once.
            var di = new Dictionary<string, string>();
            foreach (string s in list列.Items)
            {
                di[s] = s;
            }
            return di;
        }

        /// <summary>
        /// Throws ApplicationException with the message to show when nothing is selected or the
        /// entry is not a user entry; xDo turns it into a message box.
        /// </summary>
        private mm70表示項目並び xGet編集できる並び()
        {
            var om = mmSelected表示項目並び;
            if (om == null)
            {
                throw new ApplicationException("表示項目並びを選んでください。");
            }
            if (!om.isEdit)
            {
                throw new ApplicationException($"「{om.タイトル}」は変更できません。コピーしてから変更してください。");
            }
            return om;
        }

        /// <summary>
        /// Every panel action runs through here, so any exception from the store, such as a
        /// duplicate name or a file error, becomes a message box.
        /// </summary>
        private void xDo(Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "表示項目並び", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// After a delete nothing is reselected, because the entry is gone; after an add or rename,
        /// the affected entry is selected.
        /// </summary>
        private void mm70Eng表示項目並び_onChanged(object sender, mmEventArgsマイリスト e)
        {
            xShow一覧(e.mmMethod == "削除" ? null : e.mmマイリスト);
        }

        private void list並び_SelectedIndexChanged(object sender, EventArgs e)
        {
            xShow列(mmSelected表示項目並び);
        }

        private void uc項目編集1_onClickEdit(object sender, uc項目編集.mmEventArgsEditPanel e)
        {
            xDo(() =>
            {
                var om = xGet編集できる並び();
                // The name is passed unchanged, so only the columns are rewritten. doUpdate raises
                // no event, so the list is refreshed on the next line.
                mm70Eng表示項目並び.doUpdate(om, om.Name, xGet表示項目());
                xShow一覧(om);
            });
        }

        private void uc項目編集1_onClickAdd(object sender, uc項目編集.mmEventArgsEditPanel e)
        {
            xDo(() =>
            {
                string name = text名前.Text.Trim();
                if (name == "")
                {
                    throw new ApplicationException("名前を入力してください。");
                }
                // The new user entry takes the middle list's columns; the store's onChanged event
                // then rebuilds the left list and selects the new entry.
                mm70Eng表示項目並び.doAdd(new mm70表示項目並び_マイ並び { Name = name, di表示項目 = xGet表示項目() });
            });
        }

        private void uc項目編集1_onClickReName(object sender, uc項目編集.mmEventArgsEditPanel e)
        {
            xDo(() =>
            {
                var om = xGet編集できる並び();
                string name = text名前.Text.Trim();
                // An empty name or the current name is rejected here; the store itself rejects a
                // name whose file already exists.
                if (name == "" || name == om.Name)
                {
                    throw new ApplicationException("新しい名前を入力してください。");
                }
                mm70Eng表示項目並び.doReName(om, om.Name, name);
            });
        }

        private void uc項目編集1_onClickCopy(object sender, uc項目編集.mmEventArgsEditPanel e)
        {
            xDo(() =>
            {
                // Copy works for any entry, including standard and MM6 ones, because the copy is
                // always a new user entry.
                var om = mmSelected表示項目並び;
                if (om == null)
                {
                    throw new ApplicationException("表示項目並びを選んでください。");
                }
                mm70Eng表示項目並び.doAdd(mm70Eng表示項目並び.mmGetClone(om));
            });
        }

        private void uc項目編集1_onClickDelete(object sender, uc項目編集.mmEventArgsEditPanel e)
        {
            xDo(() => mm70Eng表示項目並び.doDelete(xGet編集できる並び()));
        }

        private void bt上_Click(object sender, EventArgs e)
        {
            x移動(-1);
        }

        private void bt下_Click(object sender, EventArgs e)
        {
            x移動(1);
        }

        /// <summary>
        /// Example: with three columns, index 2 selected and d = -1, the item moves to index 1 and
        /// stays selected. With index 0 and d = -1, or with nothing selected, nothing happens.
        /// </summary>
        private void x移動(int d)
        {
            int i = list列.SelectedIndex;
            if (i < 0 || i + d < 0 || i + d >= list列.Items.Count)
            {
                return;
            }
            object s = list列.Items[i];
            list列.Items.RemoveAt(i);
            list列.Items.Insert(i + d, s);
            list列.SelectedIndex = i + d;
        }

        /// <summary>
        /// Added columns go to the end of the middle list; refreshing the right list then removes
        /// them from the available columns.
        /// </summary>
        private void bt加える_Click(object sender, EventArgs e)
        {
            foreach (object s in list項目.SelectedItems.Cast<object>().ToList())
            {
                list列.Items.Add(s);
            }
            xShow項目();
        }

        private void bt外す_Click(object sender, EventArgs e)
        {
            // The selection is copied first because removing items changes list列.SelectedItems
            // while it is being walked.
            foreach (object s in list列.SelectedItems.Cast<object>().ToList())
            {
                list列.Items.Remove(s);
            }
            xShow項目();
        }
    }
}
