namespace mm70Plg個人経年表
{
    partial class Form設定経過表
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SSActiveTabs1 = new System.Windows.Forms.TabControl();
            this.tabPage縦軸 = new System.Windows.Forms.TabPage();
            this.list縦軸 = new System.Windows.Forms.ListBox();
            this.bt追加 = new System.Windows.Forms.Button();
            this.bt変更 = new System.Windows.Forms.Button();
            this.bt削除 = new System.Windows.Forms.Button();
            this.bt上へ = new System.Windows.Forms.Button();
            this.bt下へ = new System.Windows.Forms.Button();
            this.tabPageグラフ = new System.Windows.Forms.TabPage();
            this.listグラフ = new System.Windows.Forms.CheckedListBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCansel = new System.Windows.Forms.Button();
            this.SSActiveTabs1.SuspendLayout();
            this.tabPage縦軸.SuspendLayout();
            this.tabPageグラフ.SuspendLayout();
            this.SuspendLayout();
            // 
            // SSActiveTabs1
            // 
            this.SSActiveTabs1.Controls.Add(this.tabPage縦軸);
            this.SSActiveTabs1.Controls.Add(this.tabPageグラフ);
            this.SSActiveTabs1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.SSActiveTabs1.Location = new System.Drawing.Point(0, 0);
            this.SSActiveTabs1.Name = "SSActiveTabs1";
            this.SSActiveTabs1.SelectedIndex = 0;
            this.SSActiveTabs1.Size = new System.Drawing.Size(480, 400);
            this.SSActiveTabs1.TabIndex = 0;
            this.SSActiveTabs1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.SSActiveTabs1_DrawItem);
            // 
            // tabPage縦軸
            // 
            this.tabPage縦軸.Controls.Add(this.list縦軸);
            this.tabPage縦軸.Controls.Add(this.bt追加);
            this.tabPage縦軸.Controls.Add(this.bt変更);
            this.tabPage縦軸.Controls.Add(this.bt削除);
            this.tabPage縦軸.Controls.Add(this.bt上へ);
            this.tabPage縦軸.Controls.Add(this.bt下へ);
            this.tabPage縦軸.Location = new System.Drawing.Point(4, 25);
            this.tabPage縦軸.Name = "tabPage縦軸";
            this.tabPage縦軸.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage縦軸.Size = new System.Drawing.Size(472, 371);
            this.tabPage縦軸.TabIndex = 0;
            this.tabPage縦軸.Text = "表の項目";
            // 
            // list縦軸
            // 
            this.list縦軸.IntegralHeight = false;
            this.list縦軸.Location = new System.Drawing.Point(8, 8);
            this.list縦軸.Name = "list縦軸";
            this.list縦軸.Size = new System.Drawing.Size(340, 355);
            this.list縦軸.TabIndex = 0;
            this.list縦軸.DoubleClick += new System.EventHandler(this.bt変更_Click);
            // 
            // bt追加
            // 
            this.bt追加.Location = new System.Drawing.Point(356, 8);
            this.bt追加.Name = "bt追加";
            this.bt追加.Size = new System.Drawing.Size(105, 34);
            this.bt追加.TabIndex = 1;
            this.bt追加.Text = "追加";
            this.bt追加.UseVisualStyleBackColor = true;
            this.bt追加.Click += new System.EventHandler(this.bt追加_Click);
            // 
            // bt変更
            // 
            this.bt変更.Location = new System.Drawing.Point(356, 48);
            this.bt変更.Name = "bt変更";
            this.bt変更.Size = new System.Drawing.Size(105, 34);
            this.bt変更.TabIndex = 2;
            this.bt変更.Text = "変更";
            this.bt変更.UseVisualStyleBackColor = true;
            this.bt変更.Click += new System.EventHandler(this.bt変更_Click);
            // 
            // bt削除
            // 
            this.bt削除.Location = new System.Drawing.Point(356, 88);
            this.bt削除.Name = "bt削除";
            this.bt削除.Size = new System.Drawing.Size(105, 34);
            this.bt削除.TabIndex = 3;
            this.bt削除.Text = "削除";
            this.bt削除.UseVisualStyleBackColor = true;
            this.bt削除.Click += new System.EventHandler(this.bt削除_Click);
            // 
            // bt上へ
            // 
            this.bt上へ.Location = new System.Drawing.Point(356, 148);
            this.bt上へ.Name = "bt上へ";
            this.bt上へ.Size = new System.Drawing.Size(105, 34);
            this.bt上へ.TabIndex = 4;
            this.bt上へ.Text = "上へ";
            this.bt上へ.UseVisualStyleBackColor = true;
            this.bt上へ.Click += new System.EventHandler(this.bt上へ_Click);
            // 
            // bt下へ
            // 
            this.bt下へ.Location = new System.Drawing.Point(356, 188);
            this.bt下へ.Name = "bt下へ";
            this.bt下へ.Size = new System.Drawing.Size(105, 34);
            this.bt下へ.TabIndex = 5;
            this.bt下へ.Text = "下へ";
            this.bt下へ.UseVisualStyleBackColor = true;
            this.bt下へ.Click += new System.EventHandler(this.bt下へ_Click);
            // 
            // tabPageグラフ
            // 
            this.tabPageグラフ.Controls.Add(this.listグラフ);
            this.tabPageグラフ.Location = new System.Drawing.Point(4, 25);
            this.tabPageグラフ.Name = "tabPageグラフ";
            this.tabPageグラフ.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageグラフ.Size = new System.Drawing.Size(472, 371);
            this.tabPageグラフ.TabIndex = 1;
            this.tabPageグラフ.Text = "経年グラフ";
            // 
            // listグラフ
            // 
            this.listグラフ.CheckOnClick = true;
            this.listグラフ.IntegralHeight = false;
            this.listグラフ.Location = new System.Drawing.Point(8, 8);
            this.listグラフ.Name = "listグラフ";
            this.listグラフ.Size = new System.Drawing.Size(453, 355);
            this.listグラフ.TabIndex = 0;
            this.listグラフ.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listグラフ_ItemCheck);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(250, 406);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(105, 34);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "保存";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCansel
            // 
            this.cmdCansel.Location = new System.Drawing.Point(361, 406);
            this.cmdCansel.Name = "cmdCansel";
            this.cmdCansel.Size = new System.Drawing.Size(105, 34);
            this.cmdCansel.TabIndex = 2;
            this.cmdCansel.Text = "キャンセル";
            this.cmdCansel.UseVisualStyleBackColor = true;
            this.cmdCansel.Click += new System.EventHandler(this.cmdCansel_Click);
            // 
            // Form設定経過表
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 448);
            this.Controls.Add(this.cmdCansel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.SSActiveTabs1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form設定経過表";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "個人経年表の設定";
            this.Load += new System.EventHandler(this.Form設定経過表_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form設定経過表_FormClosed);
            this.SSActiveTabs1.ResumeLayout(false);
            this.tabPage縦軸.ResumeLayout(false);
            this.tabPageグラフ.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl SSActiveTabs1;
        private System.Windows.Forms.TabPage tabPage縦軸;
        private System.Windows.Forms.ListBox list縦軸;
        private System.Windows.Forms.Button bt追加;
        private System.Windows.Forms.Button bt変更;
        private System.Windows.Forms.Button bt削除;
        private System.Windows.Forms.Button bt上へ;
        private System.Windows.Forms.Button bt下へ;
        private System.Windows.Forms.TabPage tabPageグラフ;
        private System.Windows.Forms.CheckedListBox listグラフ;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCansel;
    }
}
