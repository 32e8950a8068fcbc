namespace mm60PlgSv連合会取り込み
{
    partial class ucWrite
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

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.lblCount = new System.Windows.Forms.Label();
            this.dgvYoko = new System.Windows.Forms.DataGridView();
            this.cmdCsv = new System.Windows.Forms.Button();
            this.rb新規 = new System.Windows.Forms.RadioButton();
            this.rb重複 = new System.Windows.Forms.RadioButton();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvYoko)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(0, 8);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 19);
            this.lblCount.TabIndex = 0;
            // 
            // dgvYoko
            // 
            this.dgvYoko.AllowUserToAddRows = false;
            this.dgvYoko.AllowUserToDeleteRows = false;
            this.dgvYoko.Location = new System.Drawing.Point(0, 36);
            this.dgvYoko.Name = "dgvYoko";
            this.dgvYoko.ReadOnly = true;
            this.dgvYoko.RowHeadersVisible = false;
            this.dgvYoko.Size = new System.Drawing.Size(692, 274);
            this.dgvYoko.TabIndex = 1;
            // 
            // cmdCsv
            // 
            this.cmdCsv.Enabled = false;
            this.cmdCsv.Location = new System.Drawing.Point(0, 318);
            this.cmdCsv.Name = "cmdCsv";
            this.cmdCsv.Size = new System.Drawing.Size(100, 36);
            this.cmdCsv.TabIndex = 2;
            this.cmdCsv.Text = "CSV出力";
            this.cmdCsv.UseVisualStyleBackColor = true;
            this.cmdCsv.Click += new System.EventHandler(this.cmdCsv_Click);
            // 
            // rb新規
            // 
            this.rb新規.AutoSize = true;
            this.rb新規.Checked = true;
            this.rb新規.Location = new System.Drawing.Point(150, 324);
            this.rb新規.Name = "rb新規";
            this.rb新規.Size = new System.Drawing.Size(80, 23);
            this.rb新規.TabIndex = 3;
            this.rb新規.TabStop = true;
            this.rb新規.Text = "新規分";
            this.rb新規.UseVisualStyleBackColor = true;
            // 
            // rb重複
            // 
            this.rb重複.AutoSize = true;
            this.rb重複.Location = new System.Drawing.Point(240, 324);
            this.rb重複.Name = "rb重複";
            this.rb重複.Size = new System.Drawing.Size(80, 23);
            this.rb重複.TabIndex = 4;
            this.rb重複.Text = "重複分";
            this.rb重複.UseVisualStyleBackColor = true;
            // 
            // cmdSave
            // 
            this.cmdSave.Enabled = false;
            this.cmdSave.Location = new System.Drawing.Point(330, 318);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(100, 36);
            this.cmdSave.TabIndex = 5;
            this.cmdSave.Text = "登録";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(436, 318);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(100, 36);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "中断";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 360);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(692, 14);
            this.progressBar1.TabIndex = 7;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(0, 378);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 19);
            this.lblMessage.TabIndex = 8;
            // 
            // ucWrite
            // 
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.dgvYoko);
            this.Controls.Add(this.cmdCsv);
            this.Controls.Add(this.rb新規);
            this.Controls.Add(this.rb重複);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblMessage);
            this.Name = "ucWrite";
            this.Size = new System.Drawing.Size(692, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dgvYoko)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.DataGridView dgvYoko;
        private System.Windows.Forms.Button cmdCsv;
        private System.Windows.Forms.RadioButton rb新規;
        private System.Windows.Forms.RadioButton rb重複;
        private System.Windows.Forms.Button cmdSave;
    }
}
