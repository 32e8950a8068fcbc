namespace mm70toolbox検索条件
{
    partial class uc個人検索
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
            this.combo項目 = new System.Windows.Forms.ComboBox();
            this.text値 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "氏名や被保険者証の番号で個人を探します";
            // 
            // combo項目
            // 
            this.combo項目.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo項目.FormattingEnabled = true;
            this.combo項目.Location = new System.Drawing.Point(16, 48);
            this.combo項目.Name = "combo項目";
            this.combo項目.Size = new System.Drawing.Size(240, 27);
            this.combo項目.TabIndex = 1;
            // 
            // text値
            // 
            this.text値.Location = new System.Drawing.Point(16, 88);
            this.text値.Name = "text値";
            this.text値.Size = new System.Drawing.Size(240, 27);
            this.text値.TabIndex = 2;
            // 
            // uc個人検索
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.text値);
            this.Controls.Add(this.combo項目);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "uc個人検索";
            this.Size = new System.Drawing.Size(400, 320);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox combo項目;
        private System.Windows.Forms.TextBox text値;
    }
}
