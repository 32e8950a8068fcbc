namespace mm70toolbox検索条件
{
    partial class uc範囲検索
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
            this.grid範囲 = new System.Windows.Forms.DataGridView();
            this.col項目 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.col以上 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col以下 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid範囲)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "すべての項目が範囲にある人を探します";
            // 
            // col項目
            // 
            this.col項目.HeaderText = "データ項目";
            this.col項目.Name = "col項目";
            this.col項目.Width = 200;
            // 
            // col以上
            // 
            this.col以上.HeaderText = "以上";
            this.col以上.Name = "col以上";
            this.col以上.Width = 80;
            // 
            // col以下
            // 
            this.col以下.HeaderText = "以下";
            this.col以下.Name = "col以下";
            this.col以下.Width = 80;
            // 
            // grid範囲
            // 
            this.grid範囲.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid範囲.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid範囲.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col項目,
            this.col以上,
            this.col以下});
            this.grid範囲.Location = new System.Drawing.Point(8, 40);
            this.grid範囲.Name = "grid範囲";
            this.grid範囲.RowHeadersWidth = 24;
            this.grid範囲.Size = new System.Drawing.Size(384, 272);
            this.grid範囲.TabIndex = 1;
            // 
            // uc範囲検索
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid範囲);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "uc範囲検索";
            this.Size = new System.Drawing.Size(400, 320);
            ((System.ComponentModel.ISupportInitialize)(this.grid範囲)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView grid範囲;
        private System.Windows.Forms.DataGridViewComboBoxColumn col項目;
        private System.Windows.Forms.DataGridViewTextBoxColumn col以上;
        private System.Windows.Forms.DataGridViewTextBoxColumn col以下;
    }
}
