namespace mm70toolbox検索条件
{
    partial class ucマイ条件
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
            this.label1 = new System.Windows.Forms.Label();
            this.listマイ条件 = new System.Windows.Forms.ListBox();
            this.label説明 = new System.Windows.Forms.Label();
            this.panelTool = new System.Windows.Forms.Panel();
            this.text名前 = new System.Windows.Forms.TextBox();
            this.bt名前変更 = new System.Windows.Forms.Button();
            this.ck削除 = new System.Windows.Forms.CheckBox();
            this.bt削除 = new System.Windows.Forms.Button();
            this.panelTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "保存したマイ条件で検索します";
            // 
            // listマイ条件
            // 
            this.listマイ条件.FormattingEnabled = true;
            this.listマイ条件.ItemHeight = 19;
            this.listマイ条件.Location = new System.Drawing.Point(8, 40);
            this.listマイ条件.Name = "listマイ条件";
            this.listマイ条件.Size = new System.Drawing.Size(184, 194);
            this.listマイ条件.TabIndex = 1;
            this.listマイ条件.SelectedIndexChanged += new System.EventHandler(this.listマイ条件_SelectedIndexChanged);
            // 
            // label説明
            // 
            this.label説明.Location = new System.Drawing.Point(200, 40);
            this.label説明.Name = "label説明";
            this.label説明.Size = new System.Drawing.Size(192, 194);
            this.label説明.TabIndex = 2;
            // 
            // text名前
            // 
            this.text名前.Location = new System.Drawing.Point(0, 4);
            this.text名前.Name = "text名前";
            this.text名前.Size = new System.Drawing.Size(184, 27);
            this.text名前.TabIndex = 0;
            // 
            // bt名前変更
            // 
            this.bt名前変更.Image = global::mm70toolbox検索条件.Properties.Resources.PencilAngled_16xLG_color;
            this.bt名前変更.Location = new System.Drawing.Point(192, 0);
            this.bt名前変更.Name = "bt名前変更";
            this.bt名前変更.Size = new System.Drawing.Size(88, 32);
            this.bt名前変更.TabIndex = 1;
            this.bt名前変更.Text = "名前変更";
            this.bt名前変更.Click += new System.EventHandler(this.bt名前変更_Click);
            // 
            // ck削除
            // 
            this.ck削除.AutoSize = true;
            this.ck削除.Location = new System.Drawing.Point(296, 4);
            this.ck削除.Name = "ck削除";
            this.ck削除.Size = new System.Drawing.Size(58, 23);
            this.ck削除.TabIndex = 2;
            this.ck削除.Text = "許可";
            this.ck削除.CheckedChanged += new System.EventHandler(this.ck削除_CheckedChanged);
            // 
            // bt削除
            // 
            this.bt削除.Enabled = false;
            this.bt削除.Image = global::mm70toolbox検索条件.Properties.Resources.Clearallrequests_8816;
            this.bt削除.Location = new System.Drawing.Point(360, 0);
            this.bt削除.Name = "bt削除";
            this.bt削除.Size = new System.Drawing.Size(32, 32);
            this.bt削除.TabIndex = 3;
            this.bt削除.Click += new System.EventHandler(this.bt削除_Click);
            // 
            // panelTool
            // 
            this.panelTool.Controls.Add(this.bt削除);
            this.panelTool.Controls.Add(this.ck削除);
            this.panelTool.Controls.Add(this.bt名前変更);
            this.panelTool.Controls.Add(this.text名前);
            this.panelTool.Location = new System.Drawing.Point(8, 248);
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(392, 32);
            this.panelTool.TabIndex = 3;
            // 
            // ucマイ条件
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTool);
            this.Controls.Add(this.label説明);
            this.Controls.Add(this.listマイ条件);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ucマイ条件";
            this.Size = new System.Drawing.Size(400, 320);
            this.panelTool.ResumeLayout(false);
            this.panelTool.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listマイ条件;
        private System.Windows.Forms.Label label説明;
        private System.Windows.Forms.Panel panelTool;
        private System.Windows.Forms.TextBox text名前;
        private System.Windows.Forms.Button bt名前変更;
        private System.Windows.Forms.CheckBox ck削除;
        private System.Windows.Forms.Button bt削除;
    }
}
