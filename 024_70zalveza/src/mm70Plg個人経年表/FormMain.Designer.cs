namespace mm70Plg個人経年表
{
    partial class FormMain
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.label団体 = new System.Windows.Forms.Label();
            this.bt設定 = new System.Windows.Forms.Button();
            this.btExcel = new System.Windows.Forms.Button();
            this.bt閉じる = new System.Windows.Forms.Button();
            this.labelPath = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.label団体);
            this.panelTop.Controls.Add(this.bt設定);
            this.panelTop.Controls.Add(this.btExcel);
            this.panelTop.Controls.Add(this.bt閉じる);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(884, 48);
            this.panelTop.TabIndex = 0;
            // 
            // label団体
            // 
            this.label団体.AutoSize = true;
            this.label団体.ForeColor = System.Drawing.Color.White;
            this.label団体.Location = new System.Drawing.Point(12, 15);
            this.label団体.Name = "label団体";
            this.label団体.Size = new System.Drawing.Size(40, 15);
            this.label団体.TabIndex = 0;
            this.label団体.Text = "団体";
            // 
            // bt設定
            // 
            this.bt設定.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt設定.Location = new System.Drawing.Point(548, 7);
            this.bt設定.Name = "bt設定";
            this.bt設定.Size = new System.Drawing.Size(105, 34);
            this.bt設定.TabIndex = 1;
            this.bt設定.Text = "設定";
            this.bt設定.UseVisualStyleBackColor = true;
            this.bt設定.Click += new System.EventHandler(this.bt設定_Click);
            // 
            // btExcel
            // 
            this.btExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btExcel.Location = new System.Drawing.Point(659, 7);
            this.btExcel.Name = "btExcel";
            this.btExcel.Size = new System.Drawing.Size(105, 34);
            this.btExcel.TabIndex = 2;
            this.btExcel.Text = "エクセル出力";
            this.btExcel.UseVisualStyleBackColor = true;
            this.btExcel.Click += new System.EventHandler(this.btExcel_Click);
            // 
            // bt閉じる
            // 
            this.bt閉じる.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt閉じる.Location = new System.Drawing.Point(770, 7);
            this.bt閉じる.Name = "bt閉じる";
            this.bt閉じる.Size = new System.Drawing.Size(105, 34);
            this.bt閉じる.TabIndex = 3;
            this.bt閉じる.Text = "閉じる";
            this.bt閉じる.UseVisualStyleBackColor = true;
            this.bt閉じる.Click += new System.EventHandler(this.bt閉じる_Click);
            // 
            // labelPath
            // 
            this.labelPath.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelPath.Location = new System.Drawing.Point(0, 538);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(884, 23);
            this.labelPath.TabIndex = 5;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 48);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(884, 490);
            this.webBrowser1.TabIndex = 4;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "個人経年表";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label label団体;
        private System.Windows.Forms.Button bt設定;
        private System.Windows.Forms.Button btExcel;
        private System.Windows.Forms.Button bt閉じる;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
