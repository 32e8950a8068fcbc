namespace mm50toolbox
{
    partial class ucShow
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
            this.bt詳細 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bt詳細
            // 
            this.bt詳細.FlatAppearance.BorderSize = 0;
            this.bt詳細.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt詳細.Image = global::mm50toolbox.Properties.Resources.arrow_Forward_color_16xLG;
            this.bt詳細.Location = new System.Drawing.Point(0, 0);
            this.bt詳細.Name = "bt詳細";
            this.bt詳細.Size = new System.Drawing.Size(25, 25);
            this.bt詳細.TabIndex = 117;
            this.bt詳細.UseVisualStyleBackColor = true;
            this.bt詳細.Click += new System.EventHandler(this.bt詳細_Click);
            // 
            // ucShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bt詳細);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ucShow";
            this.Size = new System.Drawing.Size(24, 24);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button bt詳細;
    }
}
