namespace mm50PlgHgFKAC165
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lbl説明 = new System.Windows.Forms.Label();
            this.lbl団体 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listファイル = new System.Windows.Forms.ListBox();
            this.btnファイル選択 = new System.Windows.Forms.Button();
            this.btnクリア = new System.Windows.Forms.Button();
            this.btn取り込み = new System.Windows.Forms.Button();
            this.btn閉じる = new System.Windows.Forms.Button();
            this.lbl結果 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.lblTitle);
            this.panelTitle.Controls.Add(this.lbl説明);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(560, 64);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Meiryo UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 6);
            this.lblTitle.Name = "lblTitle";
            // 
            // lbl説明
            // 
            this.lbl説明.AutoSize = true;
            this.lbl説明.ForeColor = System.Drawing.Color.White;
            this.lbl説明.Location = new System.Drawing.Point(14, 40);
            this.lbl説明.Name = "lbl説明";
            // 
            // lbl団体
            // 
            this.lbl団体.AutoSize = true;
            this.lbl団体.Location = new System.Drawing.Point(12, 74);
            this.lbl団体.Name = "lbl団体";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 100);
            this.label1.Name = "label1";
            this.label1.Text = "取り込むファイル（161型または161-3型、同じ型のファイル）";
            // 
            // listファイル
            // 
            this.listファイル.HorizontalScrollbar = true;
            this.listファイル.Location = new System.Drawing.Point(12, 120);
            this.listファイル.Name = "listファイル";
            this.listファイル.Size = new System.Drawing.Size(440, 124);
            this.listファイル.TabIndex = 0;
            // 
            // btnファイル選択
            // 
            this.btnファイル選択.Location = new System.Drawing.Point(460, 120);
            this.btnファイル選択.Name = "btnファイル選択";
            this.btnファイル選択.Size = new System.Drawing.Size(88, 28);
            this.btnファイル選択.TabIndex = 1;
            this.btnファイル選択.Text = "選択...";
            this.btnファイル選択.UseVisualStyleBackColor = true;
            this.btnファイル選択.Click += new System.EventHandler(this.btnファイル選択_Click);
            // 
            // btnクリア
            // 
            this.btnクリア.Location = new System.Drawing.Point(460, 154);
            this.btnクリア.Name = "btnクリア";
            this.btnクリア.Size = new System.Drawing.Size(88, 28);
            this.btnクリア.TabIndex = 2;
            this.btnクリア.Text = "クリア";
            this.btnクリア.UseVisualStyleBackColor = true;
            this.btnクリア.Click += new System.EventHandler(this.btnクリア_Click);
            // 
            // lbl結果
            // 
            this.lbl結果.AutoSize = true;
            this.lbl結果.Location = new System.Drawing.Point(12, 256);
            this.lbl結果.Name = "lbl結果";
            // 
            // btn取り込み
            // 
            this.btn取り込み.Location = new System.Drawing.Point(360, 284);
            this.btn取り込み.Name = "btn取り込み";
            this.btn取り込み.Size = new System.Drawing.Size(92, 32);
            this.btn取り込み.TabIndex = 3;
            this.btn取り込み.Text = "取り込み";
            this.btn取り込み.UseVisualStyleBackColor = true;
            this.btn取り込み.Click += new System.EventHandler(this.btn取り込み_Click);
            // 
            // btn閉じる
            // 
            this.btn閉じる.Location = new System.Drawing.Point(460, 284);
            this.btn閉じる.Name = "btn閉じる";
            this.btn閉じる.Size = new System.Drawing.Size(88, 32);
            this.btn閉じる.TabIndex = 4;
            this.btn閉じる.Text = "閉じる";
            this.btn閉じる.UseVisualStyleBackColor = true;
            this.btn閉じる.Click += new System.EventHandler(this.btn閉じる_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "FKAC165 CSVファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "FKAC165 のファイルを選ぶ";
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(560, 328);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.lbl団体);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listファイル);
            this.Controls.Add(this.btnファイル選択);
            this.Controls.Add(this.btnクリア);
            this.Controls.Add(this.lbl結果);
            this.Controls.Add(this.btn取り込み);
            this.Controls.Add(this.btn閉じる);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lbl説明;
        private System.Windows.Forms.Label lbl団体;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listファイル;
        private System.Windows.Forms.Button btnファイル選択;
        private System.Windows.Forms.Button btnクリア;
        private System.Windows.Forms.Button btn取り込み;
        private System.Windows.Forms.Button btn閉じる;
        private System.Windows.Forms.Label lbl結果;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
