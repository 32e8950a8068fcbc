/*
 * A WinForms control that lists groups from 団体一覧.get団体一覧 as tiles and lets the user switch to,
 * create or delete a group. mmSelected団体 marks the currently open group: xShow gives it the "open"
 * image and selects it, and the delete handler refuses to delete it. Switching looks the group up
 * by ID, opens it through mm50団体管理.doOpen, then hands it to the parent Form団体管理. The delete button
 * starts disabled, and only the 削除許可 checkbox turns it on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using mm50simple;

namespace mm50Sv団体管理
{
    public class uc団体管理 : UserControl
    {
        private System.Windows.Forms.ListView Lv団体一覧;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button bt作成;
        private System.Windows.Forms.Button bt削除;
        private System.Windows.Forms.CheckBox ck削除許可;

        // Properties -------------
        internal mm団体 mmSelected団体 { get; set; }
        // ------------------------

        private System.ComponentModel.IContainer components = null;

        public uc団体管理()
        {
            InitializeComponent();
        }

        private void uc団体管理_Load(object sender, EventArgs e)
        {
        }


        public void doShow()
        {
            xShow();
        }

       /// <summary>
       /// Clears and rebuilds every tile on each call, so it can be re-run after a create or
       /// delete.
       /// </summary>
       private void xShow()
        {
            // DataTableに取る。
            DataTable tb団体一覧 = 団体一覧.get団体一覧();

            //　ListVewにとる
            int idxSelectedItem = 0;
            this.Lv団体一覧.Items.Clear();
            foreach (DataRow dr in tb団体一覧.Rows)
            {
                System.Diagnostics.Debug.WriteLine(dr.ToString());
                ListViewItem li = Lv団体一覧.Items.Add(dr["団体_名称"].ToString());
                li.SubItems.Add(dr["団体_説明"].ToString());
                li.SubItems.Add(dr["団体_保険者番号"].ToString());
                // The raw 団体_ID value is kept in Tag; the switch and delete handlers turn it back
                // into an int with Convert.ToInt32.
                li.Tag = dr["団体_ID"];
                li.ImageIndex = 0;
                li.ToolTipText = li.SubItems[1].Text;

                // The open group is matched by its 名称 text, not by ID; if nothing matches,
                // idxSelectedItem stays 0.
                if (this.mmSelected団体 != null &&  this.mmSelected団体.名称.Equals(li.Text)) {
                    li.Selected = true;
                    idxSelectedItem = li.Index;
                    li.ImageKey = "open";
                } else {
                    li.ImageKey = "close";
                }

            }

            // 選択・・・
            Lv団体一覧.Focus();
            // Guards against an empty table; otherwise the matched tile, or the first tile, ends
            // up selected.
            if (Lv団体一覧.Items.Count > 0) Lv団体一覧.Items[idxSelectedItem].Selected = true;

        }

        private void btCancel_Click(object sender, EventArgs e)
        {

        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try {
                // With MultiSelect off, SelectedItems holds at most one item; an empty selection
                // is reported through the catch as a message box.
                if (this.Lv団体一覧.SelectedItems.Count == 0) {
                    throw new System.ApplicationException("切り替えたい団体を選んでください。");
                }
                ListViewItem li = this.Lv団体一覧.SelectedItems[0];
                int dnID = Convert.ToInt32( li.Tag);
                this.dochange団体(dnID);

            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "団体切り替え", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void doChange背景色(Color c)
        {
            this.BackColor = c;
        }

        private void bt作成_Click(object sender, EventArgs e)
        {
            try {
                Form団体設定 fs = new Form団体設定();
                // ID 0 asks Form団体設定 for a new group; after the dialog, rz団体ID is read back as the
                // ID to switch to.
                fs.rz団体ID = 0;            // 新規作成の時は０．Form団体設定     
                fs.ShowDialog(this);
                int ret = fs.rzStatus;

                // Only status 1 (OK) acts. The list is reloaded before switching so that the new
                // group appears in it.
                if (ret == 1) {                // OKのとき
                    xShow();
                    dochange団体(fs.rz団体ID); // 新規作成した団体に切り替え
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "団体作成", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }


        private void ck削除許可_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox is the only place that enables deletion, so unchecking it disables the
            // button again.
            bt削除.Enabled = ck削除許可.Checked;

        }

        private void bt削除_Click(object sender, EventArgs e)
        {
            try {
                if (this.Lv団体一覧.SelectedItems.Count == 0) {
                    throw new System.ApplicationException("削除したい団体を選んでください。");
                }
                ListViewItem li = this.Lv団体一覧.SelectedItems[0];
                int dnID = Convert.ToInt32(li.Tag);

                var 班 = this.mmSelected団体;
                // Compares the selected tile's ID with the open group's id, so the open group
                // can't be deleted.
                if (班.id == dnID) {
                    throw new System.ApplicationException("開いている団体を削除することはできません。");
                }

                if (MessageBox.Show($"団体「{li.Text}」を削除してもよろしいですか？", "団体削除",
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {

                    // Re-fetches by ID because 班 still holds the open group, not the one chosen
                    // for deletion.
                    班 = 団体一覧.get団体(dnID);
                    mm50団体管理.doDelete団体(班);
                    MessageBox.Show($"団体「{li.Text}」を削除しました。", "団体削除", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    xShow();
                }

            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "団体削除", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 団体切り替えする
        private void dochange団体(int dnID)
        {
            // Order matters: load the group, open it, then tell the parent. A failed cast of
            // ParentForm throws here and is shown by the calling handler's catch.
            mm団体 班 = 団体一覧.get団体(dnID);
            mm50団体管理.doOpen(班);
            Form団体管理 p = (Form団体管理)this.ParentForm;
            p.doChange団体(班);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("", "団体");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("", "団体");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc団体管理));
            this.Lv団体一覧 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btOk = new System.Windows.Forms.Button();
            this.bt作成 = new System.Windows.Forms.Button();
            this.bt削除 = new System.Windows.Forms.Button();
            this.ck削除許可 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // Lv団体一覧
            // 
            this.Lv団体一覧.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Lv団体一覧.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader3,
                this.columnHeader2});
            this.Lv団体一覧.HideSelection = false;
            this.Lv団体一覧.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                listViewItem1,
                listViewItem2});
            this.Lv団体一覧.LargeImageList = this.imageList1;
            this.Lv団体一覧.Location = new System.Drawing.Point(0, 0);
            this.Lv団体一覧.Margin = new System.Windows.Forms.Padding(0);
            this.Lv団体一覧.MultiSelect = false;
            this.Lv団体一覧.Name = "Lv団体一覧";
            this.Lv団体一覧.ShowItemToolTips = true;
            this.Lv団体一覧.Size = new System.Drawing.Size(600, 288);
            this.Lv団体一覧.TabIndex = 0;
            this.Lv団体一覧.TileSize = new System.Drawing.Size(280, 52);
            this.Lv団体一覧.UseCompatibleStateImageBehavior = false;
            this.Lv団体一覧.View = System.Windows.Forms.View.Tile;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "保険者番号";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "説明";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "団体");
            this.imageList1.Images.SetKeyName(1, "Folder_stuffed.ico");
            this.imageList1.Images.SetKeyName(2, "close");
            this.imageList1.Images.SetKeyName(3, "open");
            // 
            // btOk
            // 
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btOk.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.btOk.Location = new System.Drawing.Point(480, 296);
            this.btOk.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(120, 40);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "切り替える";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // bt作成
            // 
            this.bt作成.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bt作成.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.bt作成.Location = new System.Drawing.Point(0, 296);
            this.bt作成.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.bt作成.Name = "bt作成";
            this.bt作成.Size = new System.Drawing.Size(88, 40);
            this.bt作成.TabIndex = 2;
            this.bt作成.Text = "団体を作る";
            this.bt作成.UseVisualStyleBackColor = true;
            this.bt作成.Click += new System.EventHandler(this.bt作成_Click);
            // 
            // bt削除
            // 
            this.bt削除.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bt削除.Enabled = false;
            this.bt削除.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.bt削除.Location = new System.Drawing.Point(112, 296);
            this.bt削除.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.bt削除.Name = "bt削除";
            this.bt削除.Size = new System.Drawing.Size(88, 40);
            this.bt削除.TabIndex = 3;
            this.bt削除.Text = "削除する";
            this.bt削除.UseVisualStyleBackColor = true;
            this.bt削除.Click += new System.EventHandler(this.bt削除_Click);
            // 
            // ck削除許可
            // 
            this.ck削除許可.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ck削除許可.AutoSize = true;
            this.ck削除許可.Location = new System.Drawing.Point(112, 334);
            this.ck削除許可.Name = "ck削除許可";
            this.ck削除許可.Size = new System.Drawing.Size(88, 23);
            this.ck削除許可.TabIndex = 4;
            this.ck削除許可.Text = "削除許可";
            this.ck削除許可.UseVisualStyleBackColor = true;
            this.ck削除許可.CheckedChanged += new System.EventHandler(this.ck削除許可_CheckedChanged);
            // 
            // uc団体管理
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bt削除);
            this.Controls.Add(this.ck削除許可);
            this.Controls.Add(this.bt作成);
            this.Controls.Add(this.Lv団体一覧);
            this.Controls.Add(this.btOk);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "uc団体管理";
            this.Size = new System.Drawing.Size(600, 360);
            this.Load += new System.EventHandler(this.uc団体管理_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
