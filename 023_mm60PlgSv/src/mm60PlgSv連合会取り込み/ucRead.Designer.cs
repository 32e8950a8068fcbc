namespace mm60PlgSv連合会取り込み
{
    partial class ucRead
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
            this.cmdFolder = new System.Windows.Forms.Button();
            this.cmdFile = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.dgvFiles = new System.Windows.Forms.DataGridView();
            this.col状態 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col種別 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colファイル名 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col保険者番号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col作成日時 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col件数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colエラー件数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colメッセージ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdRead = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdClear = new System.Windows.Forms.Button();
            this.cmdErrorList = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdFolder
            // 
            this.cmdFolder.Location = new System.Drawing.Point(0, 0);
            this.cmdFolder.Name = "cmdFolder";
            this.cmdFolder.Size = new System.Drawing.Size(120, 32);
            this.cmdFolder.TabIndex = 0;
            this.cmdFolder.Text = "フォルダ選択";
            this.cmdFolder.UseVisualStyleBackColor = true;
            this.cmdFolder.Click += new System.EventHandler(this.cmdFolder_Click);
            // 
            // cmdFile
            // 
            this.cmdFile.Location = new System.Drawing.Point(126, 0);
            this.cmdFile.Name = "cmdFile";
            this.cmdFile.Size = new System.Drawing.Size(120, 32);
            this.cmdFile.TabIndex = 1;
            this.cmdFile.Text = "ファイル選択";
            this.cmdFile.UseVisualStyleBackColor = true;
            this.cmdFile.Click += new System.EventHandler(this.cmdFile_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(252, 3);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(442, 26);
            this.txtFolder.TabIndex = 2;
            // 
            // dgvFiles
            // 
            this.dgvFiles.AllowUserToAddRows = false;
            this.dgvFiles.AllowUserToDeleteRows = false;
            this.dgvFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col状態,
            this.col種別,
            this.colファイル名,
            this.col保険者番号,
            this.col作成日時,
            this.col件数,
            this.colエラー件数,
            this.colメッセージ});
            this.dgvFiles.Location = new System.Drawing.Point(0, 40);
            this.dgvFiles.Name = "dgvFiles";
            this.dgvFiles.ReadOnly = true;
            this.dgvFiles.RowHeadersVisible = false;
            this.dgvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFiles.Size = new System.Drawing.Size(694, 270);
            this.dgvFiles.TabIndex = 3;
            // 
            // 列
            // 
            this.col状態.HeaderText = "状態";
            this.col状態.Name = "col状態";
            this.col状態.Width = 100;
            this.col種別.HeaderText = "種別";
            this.col種別.Name = "col種別";
            this.col種別.Width = 80;
            this.colファイル名.HeaderText = "ファイル名";
            this.colファイル名.Name = "colファイル名";
            this.colファイル名.Width = 240;
            this.col保険者番号.HeaderText = "保険者番号";
            this.col保険者番号.Name = "col保険者番号";
            this.col作成日時.HeaderText = "作成日時";
            this.col作成日時.Name = "col作成日時";
            this.col作成日時.Width = 140;
            this.col件数.HeaderText = "件数";
            this.col件数.Name = "col件数";
            this.col件数.Width = 60;
            this.colエラー件数.HeaderText = "エラー";
            this.colエラー件数.Name = "colエラー件数";
            this.colエラー件数.Width = 60;
            this.colメッセージ.HeaderText = "メッセージ";
            this.colメッセージ.Name = "colメッセージ";
            this.colメッセージ.Width = 300;
            // 
            // cmdRead
            // 
            this.cmdRead.Location = new System.Drawing.Point(0, 318);
            this.cmdRead.Name = "cmdRead";
            this.cmdRead.Size = new System.Drawing.Size(100, 36);
            this.cmdRead.TabIndex = 4;
            this.cmdRead.Text = "取り込み";
            this.cmdRead.UseVisualStyleBackColor = true;
            this.cmdRead.Click += new System.EventHandler(this.cmdRead_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(106, 318);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(100, 36);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "中断";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdClear
            // 
            this.cmdClear.Location = new System.Drawing.Point(212, 318);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(100, 36);
            this.cmdClear.TabIndex = 6;
            this.cmdClear.Text = "クリア";
            this.cmdClear.UseVisualStyleBackColor = true;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdErrorList
            // 
            this.cmdErrorList.Location = new System.Drawing.Point(318, 318);
            this.cmdErrorList.Name = "cmdErrorList";
            this.cmdErrorList.Size = new System.Drawing.Size(120, 36);
            this.cmdErrorList.TabIndex = 7;
            this.cmdErrorList.Text = "エラー一覧";
            this.cmdErrorList.UseVisualStyleBackColor = true;
            this.cmdErrorList.Click += new System.EventHandler(this.cmdErrorList_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 360);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(694, 14);
            this.progressBar1.TabIndex = 8;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(0, 378);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 19);
            this.lblMessage.TabIndex = 9;
            // 
            // ucRead
            // 
            this.Controls.Add(this.cmdFolder);
            this.Controls.Add(this.cmdFile);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.dgvFiles);
            this.Controls.Add(this.cmdRead);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.cmdErrorList);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblMessage);
            this.Name = "ucRead";
            this.Size = new System.Drawing.Size(694, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdFolder;
        private System.Windows.Forms.Button cmdFile;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.DataGridView dgvFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn col状態;
        private System.Windows.Forms.DataGridViewTextBoxColumn col種別;
        private System.Windows.Forms.DataGridViewTextBoxColumn colファイル名;
        private System.Windows.Forms.DataGridViewTextBoxColumn col保険者番号;
        private System.Windows.Forms.DataGridViewTextBoxColumn col作成日時;
        private System.Windows.Forms.DataGridViewTextBoxColumn col件数;
        private System.Windows.Forms.DataGridViewTextBoxColumn colエラー件数;
        private System.Windows.Forms.DataGridViewTextBoxColumn colメッセージ;
        private System.Windows.Forms.Button cmdRead;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Button cmdErrorList;
    }
}
