namespace mm70toolbox検索条件
{
    partial class uc条件検索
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
            this.list条件 = new System.Windows.Forms.ListBox();
            this.bt追加 = new System.Windows.Forms.Button();
            this.bt変更 = new System.Windows.Forms.Button();
            this.bt削除 = new System.Windows.Forms.Button();
            this.ra且つ = new System.Windows.Forms.RadioButton();
            this.raまたは = new System.Windows.Forms.RadioButton();
            this.panel登録 = new System.Windows.Forms.Panel();
            this.text名前 = new System.Windows.Forms.TextBox();
            this.bt登録 = new System.Windows.Forms.Button();
            this.panel登録.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "いくつかの条件を組み合わせて検索します";
            // 
            // list条件
            // 
            this.list条件.FormattingEnabled = true;
            this.list条件.HorizontalScrollbar = true;
            this.list条件.ItemHeight = 19;
            this.list条件.Location = new System.Drawing.Point(8, 72);
            this.list条件.Name = "list条件";
            this.list条件.Size = new System.Drawing.Size(344, 156);
            this.list条件.TabIndex = 4;
            // 
            // bt追加
            // 
            this.bt追加.Image = global::mm70toolbox検索条件.Properties.Resources.action_add_16xLG;
            this.bt追加.Location = new System.Drawing.Point(360, 72);
            this.bt追加.Name = "bt追加";
            this.bt追加.Size = new System.Drawing.Size(32, 32);
            this.bt追加.TabIndex = 5;
            this.bt追加.Click += new System.EventHandler(this.bt追加_Click);
            // 
            // bt変更
            // 
            this.bt変更.Image = global::mm70toolbox検索条件.Properties.Resources.PencilAngled_16xLG_color;
            this.bt変更.Location = new System.Drawing.Point(360, 112);
            this.bt変更.Name = "bt変更";
            this.bt変更.Size = new System.Drawing.Size(32, 32);
            this.bt変更.TabIndex = 6;
            this.bt変更.Click += new System.EventHandler(this.bt変更_Click);
            // 
            // bt削除
            // 
            this.bt削除.Image = global::mm70toolbox検索条件.Properties.Resources.Clearallrequests_8816;
            this.bt削除.Location = new System.Drawing.Point(360, 152);
            this.bt削除.Name = "bt削除";
            this.bt削除.Size = new System.Drawing.Size(32, 32);
            this.bt削除.TabIndex = 7;
            this.bt削除.Click += new System.EventHandler(this.bt削除_Click);
            // 
            // ra且つ
            // 
            this.ra且つ.AutoSize = true;
            this.ra且つ.Checked = true;
            this.ra且つ.Location = new System.Drawing.Point(16, 40);
            this.ra且つ.Name = "ra且つ";
            this.ra且つ.Size = new System.Drawing.Size(140, 23);
            this.ra且つ.TabIndex = 2;
            this.ra且つ.TabStop = true;
            this.ra且つ.Text = "すべてを満たす";
            // 
            // raまたは
            // 
            this.raまたは.AutoSize = true;
            this.raまたは.Location = new System.Drawing.Point(176, 40);
            this.raまたは.Name = "raまたは";
            this.raまたは.Size = new System.Drawing.Size(160, 23);
            this.raまたは.TabIndex = 3;
            this.raまたは.Text = "いずれかを満たす";
            // 
            // text名前
            // 
            this.text名前.Location = new System.Drawing.Point(0, 4);
            this.text名前.Name = "text名前";
            this.text名前.Size = new System.Drawing.Size(240, 27);
            this.text名前.TabIndex = 0;
            // 
            // bt登録
            // 
            this.bt登録.Location = new System.Drawing.Point(248, 0);
            this.bt登録.Name = "bt登録";
            this.bt登録.Size = new System.Drawing.Size(136, 32);
            this.bt登録.TabIndex = 1;
            this.bt登録.Text = "マイ条件に登録";
            this.bt登録.Click += new System.EventHandler(this.bt登録_Click);
            // 
            // panel登録
            // 
            this.panel登録.Controls.Add(this.bt登録);
            this.panel登録.Controls.Add(this.text名前);
            this.panel登録.Location = new System.Drawing.Point(8, 240);
            this.panel登録.Name = "panel登録";
            this.panel登録.Size = new System.Drawing.Size(384, 32);
            this.panel登録.TabIndex = 8;
            this.panel登録.Visible = false;
            // 
            // uc条件検索
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel登録);
            this.Controls.Add(this.raまたは);
            this.Controls.Add(this.ra且つ);
            this.Controls.Add(this.bt削除);
            this.Controls.Add(this.bt変更);
            this.Controls.Add(this.bt追加);
            this.Controls.Add(this.list条件);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "uc条件検索";
            this.Size = new System.Drawing.Size(400, 320);
            this.panel登録.ResumeLayout(false);
            this.panel登録.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox list条件;
        private System.Windows.Forms.Button bt追加;
        private System.Windows.Forms.Button bt変更;
        private System.Windows.Forms.Button bt削除;
        private System.Windows.Forms.RadioButton ra且つ;
        private System.Windows.Forms.RadioButton raまたは;
        private System.Windows.Forms.Panel panel登録;
        private System.Windows.Forms.TextBox text名前;
        private System.Windows.Forms.Button bt登録;
    }
}
