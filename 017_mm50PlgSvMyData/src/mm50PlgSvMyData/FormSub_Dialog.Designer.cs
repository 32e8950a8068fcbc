namespace mm50PlgSvMyData
{
    partial class FormSub_Dialog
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
            this.cbo型 = new System.Windows.Forms.ComboBox();
            this.lbl項目名 = new System.Windows.Forms.Label();
            this.lbl型 = new System.Windows.Forms.Label();
            this.btn実行 = new System.Windows.Forms.Button();
            this.btnキャンセル = new System.Windows.Forms.Button();
            this.lblメモ = new System.Windows.Forms.Label();
            this.rtxt項目名 = new System.Windows.Forms.RichTextBox();
            this.rtxtメモ = new System.Windows.Forms.RichTextBox();
            this.lbl項目名_文字制限 = new System.Windows.Forms.Label();
            this.lblメモ_文字制限 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.cbo型.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbo型.FormattingEnabled = true;
            this.cbo型.Location = new System.Drawing.Point(96, 90);
            this.cbo型.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbo型.Name = "cbo型";
            this.cbo型.Size = new System.Drawing.Size(251, 27);
            this.cbo型.TabIndex = 1;
            this.cbo型.Text = "あああああああああああああああああああい";
            this.cbo型.SelectedIndexChanged += new System.EventHandler(this.cbo型_SelectedIndexChanged);

            this.lbl項目名.AutoSize = true;
            this.lbl項目名.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl項目名.Location = new System.Drawing.Point(15, 25);
            this.lbl項目名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl項目名.Name = "lbl項目名";
            this.lbl項目名.Size = new System.Drawing.Size(54, 19);
            this.lbl項目名.TabIndex = 2;
            this.lbl項目名.Text = "項目名";

            this.lbl型.AutoSize = true;
            this.lbl型.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl型.Location = new System.Drawing.Point(15, 92);
            this.lbl型.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl型.Name = "lbl型";
            this.lbl型.Size = new System.Drawing.Size(24, 19);
            this.lbl型.TabIndex = 3;
            this.lbl型.Text = "型";

            this.btn実行.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn実行.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn実行.Location = new System.Drawing.Point(151, 208);
            this.btn実行.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btn実行.Name = "btn実行";
            this.btn実行.Size = new System.Drawing.Size(96, 40);
            this.btn実行.TabIndex = 3;
            this.btn実行.Text = "実行";
            this.btn実行.UseVisualStyleBackColor = true;
            this.btn実行.Click += new System.EventHandler(this.btn実行_Click);

            this.btnキャンセル.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnキャンセル.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnキャンセル.Location = new System.Drawing.Point(251, 208);
            this.btnキャンセル.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnキャンセル.Name = "btnキャンセル";
            this.btnキャンセル.Size = new System.Drawing.Size(96, 40);
            this.btnキャンセル.TabIndex = 4;
            this.btnキャンセル.Text = "キャンセル";
            this.btnキャンセル.UseVisualStyleBackColor = true;
            this.btnキャンセル.Click += new System.EventHandler(this.btnキャンセル_Click);

            this.lblメモ.AutoSize = true;
            this.lblメモ.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblメモ.Location = new System.Drawing.Point(15, 139);
            this.lblメモ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblメモ.Name = "lblメモ";
            this.lblメモ.Size = new System.Drawing.Size(30, 19);
            this.lblメモ.TabIndex = 7;
            this.lblメモ.Text = "メモ";

            this.rtxt項目名.Location = new System.Drawing.Point(96, 32);
            this.rtxt項目名.Name = "rtxt項目名";
            this.rtxt項目名.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxt項目名.Size = new System.Drawing.Size(252, 27);
            this.rtxt項目名.TabIndex = 0;
            this.rtxt項目名.Text = "あああああああああああああああああああい";

            this.rtxtメモ.Location = new System.Drawing.Point(96, 138);
            this.rtxtメモ.Name = "rtxtメモ";
            this.rtxtメモ.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtメモ.Size = new System.Drawing.Size(252, 47);
            this.rtxtメモ.TabIndex = 2;
            this.rtxtメモ.Text = "あああああああああああああああああああああああああああああああああああああああい";

            this.lbl項目名_文字制限.AutoSize = true;
            this.lbl項目名_文字制限.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl項目名_文字制限.Location = new System.Drawing.Point(20, 45);
            this.lbl項目名_文字制限.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl項目名_文字制限.Name = "lbl項目名_文字制限";
            this.lbl項目名_文字制限.Size = new System.Drawing.Size(71, 19);
            this.lbl項目名_文字制限.TabIndex = 8;
            this.lbl項目名_文字制限.Text = "(20文字)";

            this.lblメモ_文字制限.AutoSize = true;
            this.lblメモ_文字制限.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblメモ_文字制限.Location = new System.Drawing.Point(20, 159);
            this.lblメモ_文字制限.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblメモ_文字制限.Name = "lblメモ_文字制限";
            this.lblメモ_文字制限.Size = new System.Drawing.Size(71, 19);
            this.lblメモ_文字制限.TabIndex = 9;
            this.lblメモ_文字制限.Text = "(40文字)";

            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 261);
            this.Controls.Add(this.lblメモ_文字制限);
            this.Controls.Add(this.lbl項目名_文字制限);
            this.Controls.Add(this.rtxtメモ);
            this.Controls.Add(this.rtxt項目名);
            this.Controls.Add(this.lblメモ);
            this.Controls.Add(this.btnキャンセル);
            this.Controls.Add(this.btn実行);
            this.Controls.Add(this.lbl型);
            this.Controls.Add(this.lbl項目名);
            this.Controls.Add(this.cbo型);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSub_Dialog";
            this.Text = "FormSub_Dialog";
            this.Load += new System.EventHandler(this.FormSub_Dialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbo型;
        private System.Windows.Forms.Label lbl項目名;
        private System.Windows.Forms.Label lbl型;
        private System.Windows.Forms.Button btn実行;
        private System.Windows.Forms.Button btnキャンセル;
        private System.Windows.Forms.Label lblメモ;
        private System.Windows.Forms.RichTextBox rtxt項目名;
        private System.Windows.Forms.RichTextBox rtxtメモ;
        private System.Windows.Forms.Label lbl項目名_文字制限;
        private System.Windows.Forms.Label lblメモ_文字制限;
    }
}
