/*
 * Edits an in-memory list of conditions, each made in the Form条件設定 dialog, and joins them with AND
 * or OR chosen by two radio buttons. mmGet検索条件 wraps the list in an unsaved mmマイ条件 named "複数条件".
 * The register button instead saves a copy under the typed name through mmEngマイ条件.doAdd. doShow
 * reloads the list from an existing マイ条件 reference, reading the saved file when the reference
 * holds only a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using mm50simple;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// 複数条件：条件設定の画面で作った条件を「かつ」か「または」で結ぶ。登録するとマイ条件になる
    /// </summary>
    public partial class uc条件検索 : uc検索部品Base
    {
        /// <summary>
        /// The list box mirrors this list by index, so list条件 index i is lst条件[i]; xShow一覧 must run
        /// after every change.
        /// </summary>
        readonly List<mm50検索条件Base> lst条件 = new List<mm50検索条件Base>();

        public uc条件検索()
        {
            InitializeComponent();
        }

        /// <summary>マイ条件に登録するボタンを見せるか</summary>
        public bool mmVisible登録ボタン
        {
            get { return xVisible登録ボタン; }
            set { xVisible登録ボタン = value; panel登録.Visible = value; }
        }
        bool xVisible登録ボタン = false;

        public override void doInit()
        {
        }

        public override void doShow(mm団体 dn, DateTime 健診年度, mm50検索条件Base scn)
        {
            mmActive団体 = dn;
            mm健診年度 = 健診年度;
            lst条件.Clear();
            // Resets to AND first; the stored logic is applied only when a マイ条件 reference is
            // given. Other kinds of condition leave the list empty.
            ra且つ.Checked = true;
            var c = scn as mm50検索条件_マイ条件参照;
            if (c != null)
            {
                // For a saved reference this reads the file, and a missing file throws out of
                // doShow.
                var cn = c.mmGetマイ条件();
                lst条件.AddRange(cn.条件一覧);
                raまたは.Checked = (cn.論理 == mmOp論理_e.mmOpOr);
            }
            xShow一覧();
        }

        public override mm50検索条件Base mmGet検索条件()
        {
            // "複数条件" serves only as the title of an unsaved set; nothing is written to disk.
            return new mm50検索条件_マイ条件参照(xGetマイ条件("複数条件"));
        }

        mmマイ条件 xGetマイ条件(string 名前)
        {
            if (lst条件.Count == 0)
            {
                throw new ApplicationException("条件を追加してください");
            }
            // An empty list is refused both here and when registering. ToList copies the list, so
            // later edits do not change a returned set.
            return new mmマイ条件
            {
                名前 = 名前,
                論理 = raまたは.Checked ? mmOp論理_e.mmOpOr : mmOp論理_e.mmOpAnd,
                条件一覧 = lst条件.ToList(),
            };
        }

        void xShow一覧()
        {
            list条件.Items.Clear();
            list条件.Items.AddRange(lst条件.Select(c => c.getタイトル()).Cast<object>().ToArray());
        }

        /// <summary>条件設定の画面で条件を作る（scn は変更する条件）</summary>
        mm50検索条件Base x条件設定(mm50検索条件Base scn)
        {
            using (var f = new Form条件設定())
            {
                f.mmActive団体 = mmActive団体;
                f.mm健診年度 = mm健診年度;
                f.mm検索条件 = scn;
                // Returns null on cancel; the result is read before using disposes the dialog.
                return (f.ShowDialog(this) == DialogResult.OK) ? f.mm検索条件 : null;
            }
        }

        private void bt追加_Click(object sender, EventArgs e)
        {
            try
            {
                var c = x条件設定(null);
                if (c != null)
                {
                    lst条件.Add(c);
                    xShow一覧();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bt変更_Click(object sender, EventArgs e)
        {
            try
            {
                int i = list条件.SelectedIndex;
                if (i < 0)
                {
                    throw new ApplicationException("変更する条件を選んでください");
                }
                var c = x条件設定(lst条件[i]);
                if (c != null)
                {
                    lst条件[i] = c;
                    xShow一覧();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bt削除_Click(object sender, EventArgs e)
        {
            int i = list条件.SelectedIndex;
            if (i >= 0)
            {
                // Removes the selection without confirmation; with nothing selected nothing
                // happens.
                lst条件.RemoveAt(i);
                xShow一覧();
            }
        }

        private void bt登録_Click(object sender, EventArgs e)
        {
            try
            {
                string name = text名前.Text.Trim();
                if (name == "")
                {
                    throw new ApplicationException("マイ条件の名前を入力してください");
                }
                // doAdd throws for an invalid or existing name, and that message is shown. On
                // success its onChanged lets open ucマイ条件 lists pick up the new name.
                mmEngマイ条件.doAdd(xGetマイ条件(name));
                MessageBox.Show($"マイ条件「{name}」を登録しました。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
