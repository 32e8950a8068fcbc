namespace mm50PlgExcelWriter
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.listテンプレート = new System.Windows.Forms.ListBox();
            this.chk過去分 = new System.Windows.Forms.CheckBox();
            this.pic過去分 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl件数 = new System.Windows.Forms.Label();
            this.btn出力 = new System.Windows.Forms.Button();
            this.btnキャンセル = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pic過去分)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::mm50PlgExcelWriter.Properties.Resources.Office_Excel_Application_32xMD;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 22);
            this.label1.Name = "label1";
            this.label1.Text = "テンプレート";
            // 
            // lbl件数
            // 
            this.lbl件数.AutoSize = true;
            this.lbl件数.Location = new System.Drawing.Point(220, 22);
            this.lbl件数.Name = "lbl件数";
            this.lbl件数.Text = "☑したデータ：0件";
            // 
            // listテンプレート
            // 
            this.listテンプレート.FormattingEnabled = true;
            this.listテンプレート.ItemHeight = 15;
            this.listテンプレート.Location = new System.Drawing.Point(12, 52);
            this.listテンプレート.Name = "listテンプレート";
            this.listテンプレート.Size = new System.Drawing.Size(376, 154);
            this.listテンプレート.TabIndex = 0;
            // 
            // chk過去分
            // 
            this.chk過去分.AutoSize = true;
            this.chk過去分.Location = new System.Drawing.Point(12, 216);
            this.chk過去分.Name = "chk過去分";
            this.chk過去分.TabIndex = 1;
            this.chk過去分.Text = "過去の健診も出力する（4年前まで）";
            this.chk過去分.UseVisualStyleBackColor = true;
            // 
            // pic過去分
            // 
            this.pic過去分.Image = global::mm50PlgExcelWriter.Properties.Resources.InfoTooltip_16xLG;
            this.pic過去分.Location = new System.Drawing.Point(300, 218);
            this.pic過去分.Name = "pic過去分";
            this.pic過去分.Size = new System.Drawing.Size(16, 16);
            this.pic過去分.TabStop = false;
            this.toolTip1.SetToolTip(this.pic過去分, "☑した人の、同じ人の過去の健診を一覧表示画面と同じ列で出力します。");
            // 
            // btn出力
            // 
            this.btn出力.Location = new System.Drawing.Point(196, 250);
            this.btn出力.Name = "btn出力";
            this.btn出力.Size = new System.Drawing.Size(92, 30);
            this.btn出力.TabIndex = 2;
            this.btn出力.Text = "出力";
            this.btn出力.UseVisualStyleBackColor = true;
            this.btn出力.Click += new System.EventHandler(this.btn出力_Click);
            // 
            // btnキャンセル
            // 
            this.btnキャンセル.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnキャンセル.Location = new System.Drawing.Point(296, 250);
            this.btnキャンセル.Name = "btnキャンセル";
            this.btnキャンセル.Size = new System.Drawing.Size(92, 30);
            this.btnキャンセル.TabIndex = 3;
            this.btnキャンセル.Text = "キャンセル";
            this.btnキャンセル.UseVisualStyleBackColor = true;
            this.btnキャンセル.Click += new System.EventHandler(this.btnキャンセル_Click);
            // 
            // FormMain
            // 
            this.AcceptButton = this.btn出力;
            this.CancelButton = this.btnキャンセル;
            this.ClientSize = new System.Drawing.Size(400, 292);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl件数);
            this.Controls.Add(this.listテンプレート);
            this.Controls.Add(this.chk過去分);
            this.Controls.Add(this.pic過去分);
            this.Controls.Add(this.btn出力);
            this.Controls.Add(this.btnキャンセル);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "エクセル出力";
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic過去分)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listテンプレート;
        private System.Windows.Forms.CheckBox chk過去分;
        private System.Windows.Forms.PictureBox pic過去分;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbl件数;
        private System.Windows.Forms.Button btn出力;
        private System.Windows.Forms.Button btnキャンセル;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
