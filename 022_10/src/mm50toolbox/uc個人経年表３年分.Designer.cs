namespace mm50toolbox
{
    partial class uc個人経年表３年分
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
            this.grTemp = new System.Windows.Forms.DataGridView();
            this.gr経年 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gr経年)).BeginInit();
            this.SuspendLayout();
            // 
            // grTemp
            // 
            this.grTemp.AllowUserToAddRows = false;
            this.grTemp.AllowUserToDeleteRows = false;
            this.grTemp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grTemp.Location = new System.Drawing.Point(0, 251);
            this.grTemp.Name = "grTemp";
            this.grTemp.ReadOnly = true;
            this.grTemp.RowTemplate.Height = 21;
            this.grTemp.Size = new System.Drawing.Size(272, 113);
            this.grTemp.TabIndex = 5;
            this.grTemp.TabStop = false;
            // 
            // gr経年
            // 
            this.gr経年.AllowUserToAddRows = false;
            this.gr経年.AllowUserToDeleteRows = false;
            this.gr経年.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gr経年.Location = new System.Drawing.Point(0, 0);
            this.gr経年.Name = "gr経年";
            this.gr経年.ReadOnly = true;
            this.gr経年.RowTemplate.Height = 21;
            this.gr経年.Size = new System.Drawing.Size(272, 234);
            this.gr経年.StandardTab = true;
            this.gr経年.TabIndex = 0;
            // 
            // uc個人経年表３年分
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grTemp);
            this.Controls.Add(this.gr経年);
            this.Name = "uc個人経年表３年分";
            this.Size = new System.Drawing.Size(310, 379);
            this.Load += new System.EventHandler(this.uc個人経年表３年分_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gr経年)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView grTemp;
        private System.Windows.Forms.DataGridView gr経年;
    }
}
