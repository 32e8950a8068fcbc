namespace mm70toolbox検索条件
{
    partial class uc差分検索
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
            this.uc選択列名1 = new mm70toolbox項目条件.uc選択列名();
            this.label2 = new System.Windows.Forms.Label();
            this.text差分 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.combo増減 = new System.Windows.Forms.ComboBox();
            this.pictureBox増減 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox増減)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "昨年度の健診と比べて変わった人を探します";
            // 
            // uc選択列名1
            // 
            this.uc選択列名1.Location = new System.Drawing.Point(16, 48);
            this.uc選択列名1.Name = "uc選択列名1";
            this.uc選択列名1.Size = new System.Drawing.Size(200, 27);
            this.uc選択列名1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(224, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "が昨年度から";
            // 
            // text差分
            // 
            this.text差分.Location = new System.Drawing.Point(16, 88);
            this.text差分.Name = "text差分";
            this.text差分.Size = new System.Drawing.Size(80, 27);
            this.text差分.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(104, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 19);
            this.label3.TabIndex = 4;
            this.label3.Text = "以上";
            // 
            // combo増減
            // 
            this.combo増減.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo増減.FormattingEnabled = true;
            this.combo増減.Location = new System.Drawing.Point(152, 88);
            this.combo増減.Name = "combo増減";
            this.combo増減.Size = new System.Drawing.Size(80, 27);
            this.combo増減.TabIndex = 5;
            this.combo増減.SelectedIndexChanged += new System.EventHandler(this.combo増減_SelectedIndexChanged);
            // 
            // pictureBox増減
            // 
            this.pictureBox増減.Location = new System.Drawing.Point(240, 88);
            this.pictureBox増減.Name = "pictureBox増減";
            this.pictureBox増減.Size = new System.Drawing.Size(32, 32);
            this.pictureBox増減.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox増減.TabIndex = 6;
            this.pictureBox増減.TabStop = false;
            // 
            // uc差分検索
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox増減);
            this.Controls.Add(this.combo増減);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.text差分);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.uc選択列名1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "uc差分検索";
            this.Size = new System.Drawing.Size(400, 320);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox増減)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private mm70toolbox項目条件.uc選択列名 uc選択列名1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox text差分;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox combo増減;
        private System.Windows.Forms.PictureBox pictureBox増減;
    }
}
