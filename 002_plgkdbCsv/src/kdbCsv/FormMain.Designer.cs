namespace kdbCsv {
    partial class FormMain {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.btnCSVファイル取り込み = new System.Windows.Forms.Button();
            this.btn受診状況 = new System.Windows.Forms.Button();
            this.gb分析機能 = new System.Windows.Forms.GroupBox();
            this.btn糖尿病性腎症重症化予防プログラム = new System.Windows.Forms.Button();
            this.gb管理機能 = new System.Windows.Forms.GroupBox();
            this.btn台帳管理 = new System.Windows.Forms.Button();
            this.lblParentPCOnlyOK_1 = new System.Windows.Forms.Label();
            this.lblParentPCOnlyOK_2 = new System.Windows.Forms.Label();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.btn疾病管理 = new System.Windows.Forms.Button();
            this.pnlLeft.SuspendLayout();
            this.gb分析機能.SuspendLayout();
            this.gb管理機能.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(84, 48);
            this.lblDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(53, 19);
            this.lblDesc.TabIndex = 59;
            this.lblDesc.Text = "(説明)";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Meiryo UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(72, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(176, 41);
            this.lblTitle.TabIndex = 58;
            this.lblTitle.Text = "（タイトル）";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlLeft.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlLeft.Controls.Add(this.lblpl保険者名);
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Controls.Add(this.lblpl保険者番号);
            this.pnlLeft.Location = new System.Drawing.Point(0, 88);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(80, 332);
            this.pnlLeft.TabIndex = 64;
            // 
            // lblpl保険者名
            // 
            this.lblpl保険者名.AutoSize = true;
            this.lblpl保険者名.Location = new System.Drawing.Point(-2, 30);
            this.lblpl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl保険者名.Name = "lblpl保険者名";
            this.lblpl保険者名.Size = new System.Drawing.Size(69, 19);
            this.lblpl保険者名.TabIndex = 74;
            this.lblpl保険者名.Text = "保険者名";
            // 
            // lblplVersion
            // 
            this.lblplVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblplVersion.AutoSize = true;
            this.lblplVersion.Location = new System.Drawing.Point(-2, 312);
            this.lblplVersion.Name = "lblplVersion";
            this.lblplVersion.Size = new System.Drawing.Size(60, 19);
            this.lblplVersion.TabIndex = 73;
            this.lblplVersion.Text = "0.0.0.0";
            // 
            // lblpl保険者番号
            // 
            this.lblpl保険者番号.AutoSize = true;
            this.lblpl保険者番号.Location = new System.Drawing.Point(-2, 0);
            this.lblpl保険者番号.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl保険者番号.Name = "lblpl保険者番号";
            this.lblpl保険者番号.Size = new System.Drawing.Size(84, 19);
            this.lblpl保険者番号.TabIndex = 46;
            this.lblpl保険者番号.Text = "保険者番号";
            // 
            // lbl保険者番号
            // 
            this.lbl保険者番号.AutoSize = true;
            this.lbl保険者番号.Location = new System.Drawing.Point(84, 88);
            this.lbl保険者番号.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者番号.Name = "lbl保険者番号";
            this.lbl保険者番号.Size = new System.Drawing.Size(81, 19);
            this.lbl保険者番号.TabIndex = 69;
            this.lbl保険者番号.Text = "12345678";
            // 
            // ucHelp1
            // 
            this.ucHelp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp1.Location = new System.Drawing.Point(416, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
            this.ucHelp1.mmTitle = "";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(48, 48);
            this.ucHelp1.TabIndex = 82;
            // 
            // lbl保険者名
            // 
            this.lbl保険者名.AutoSize = true;
            this.lbl保険者名.Location = new System.Drawing.Point(84, 118);
            this.lbl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl保険者名.Size = new System.Drawing.Size(189, 19);
            this.lbl保険者名.TabIndex = 87;
            this.lbl保険者名.Text = "保険者名保険者名保険者名";
            // 
            // btnCSVファイル取り込み
            // 
            this.btnCSVファイル取り込み.Location = new System.Drawing.Point(15, 41);
            this.btnCSVファイル取り込み.Name = "btnCSVファイル取り込み";
            this.btnCSVファイル取り込み.Size = new System.Drawing.Size(141, 40);
            this.btnCSVファイル取り込み.TabIndex = 92;
            this.btnCSVファイル取り込み.Text = "CSVファイル取り込み";
            this.btnCSVファイル取り込み.UseVisualStyleBackColor = true;
            this.btnCSVファイル取り込み.Click += new System.EventHandler(this.btnCSVファイル取り込み_Click);
            // 
            // btn受診状況
            // 
            this.btn受診状況.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn受診状況.Location = new System.Drawing.Point(29, 41);
            this.btn受診状況.Name = "btn受診状況";
            this.btn受診状況.Size = new System.Drawing.Size(112, 50);
            this.btn受診状況.TabIndex = 96;
            this.btn受診状況.Text = "健診と医療の受診状況";
            this.btn受診状況.UseVisualStyleBackColor = true;
            this.btn受診状況.Click += new System.EventHandler(this.btn受診状況_Click);
            // 
            // gb分析機能
            // 
            this.gb分析機能.Controls.Add(this.btn糖尿病性腎症重症化予防プログラム);
            this.gb分析機能.Controls.Add(this.btn受診状況);
            this.gb分析機能.Location = new System.Drawing.Point(284, 150);
            this.gb分析機能.Name = "gb分析機能";
            this.gb分析機能.Size = new System.Drawing.Size(170, 260);
            this.gb分析機能.TabIndex = 98;
            this.gb分析機能.TabStop = false;
            this.gb分析機能.Text = "分析機能";
            // 
            // btn糖尿病性腎症重症化予防プログラム
            // 
            this.btn糖尿病性腎症重症化予防プログラム.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn糖尿病性腎症重症化予防プログラム.Location = new System.Drawing.Point(29, 104);
            this.btn糖尿病性腎症重症化予防プログラム.Name = "btn糖尿病性腎症重症化予防プログラム";
            this.btn糖尿病性腎症重症化予防プログラム.Size = new System.Drawing.Size(112, 70);
            this.btn糖尿病性腎症重症化予防プログラム.TabIndex = 98;
            this.btn糖尿病性腎症重症化予防プログラム.Text = "糖尿病性腎症重症化予防プログラム";
            this.btn糖尿病性腎症重症化予防プログラム.UseVisualStyleBackColor = true;
            this.btn糖尿病性腎症重症化予防プログラム.Click += new System.EventHandler(this.btn糖尿病性腎症重症化予防プログラム_Click);
            // 
            // gb管理機能
            // 
            this.gb管理機能.Controls.Add(this.btn疾病管理);
            this.gb管理機能.Controls.Add(this.btn台帳管理);
            this.gb管理機能.Controls.Add(this.btnCSVファイル取り込み);
            this.gb管理機能.Location = new System.Drawing.Point(88, 150);
            this.gb管理機能.Name = "gb管理機能";
            this.gb管理機能.Size = new System.Drawing.Size(170, 260);
            this.gb管理機能.TabIndex = 99;
            this.gb管理機能.TabStop = false;
            this.gb管理機能.Text = "管理機能";
            // 
            // btn台帳管理
            // 
            this.btn台帳管理.Location = new System.Drawing.Point(15, 104);
            this.btn台帳管理.Name = "btn台帳管理";
            this.btn台帳管理.Size = new System.Drawing.Size(141, 40);
            this.btn台帳管理.TabIndex = 93;
            this.btn台帳管理.Text = "台帳管理";
            this.btn台帳管理.UseVisualStyleBackColor = true;
            this.btn台帳管理.Click += new System.EventHandler(this.btn台帳管理_Click);
            // 
            // lblParentPCOnlyOK_1
            // 
            this.lblParentPCOnlyOK_1.AutoSize = true;
            this.lblParentPCOnlyOK_1.Location = new System.Drawing.Point(284, 98);
            this.lblParentPCOnlyOK_1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblParentPCOnlyOK_1.Name = "lblParentPCOnlyOK_1";
            this.lblParentPCOnlyOK_1.Size = new System.Drawing.Size(167, 19);
            this.lblParentPCOnlyOK_1.TabIndex = 100;
            this.lblParentPCOnlyOK_1.Text = "管理機能は親パソコンのみ";
            // 
            // lblParentPCOnlyOK_2
            // 
            this.lblParentPCOnlyOK_2.AutoSize = true;
            this.lblParentPCOnlyOK_2.Location = new System.Drawing.Point(284, 118);
            this.lblParentPCOnlyOK_2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblParentPCOnlyOK_2.Name = "lblParentPCOnlyOK_2";
            this.lblParentPCOnlyOK_2.Size = new System.Drawing.Size(154, 19);
            this.lblParentPCOnlyOK_2.TabIndex = 101;
            this.lblParentPCOnlyOK_2.Text = "使用する事が出来ます。";
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbCsv.Properties.Resources.Multiple_Selection;
            this.lblEmblem.Location = new System.Drawing.Point(0, 0);
            this.lblEmblem.Name = "lblEmblem";
            this.lblEmblem.Size = new System.Drawing.Size(80, 80);
            this.lblEmblem.TabIndex = 86;
            this.lblEmblem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn疾病管理
            // 
            this.btn疾病管理.Location = new System.Drawing.Point(15, 167);
            this.btn疾病管理.Name = "btn疾病管理";
            this.btn疾病管理.Size = new System.Drawing.Size(141, 40);
            this.btn疾病管理.TabIndex = 94;
            this.btn疾病管理.Text = "疾病管理";
            this.btn疾病管理.UseVisualStyleBackColor = true;
            this.btn疾病管理.Click += new System.EventHandler(this.btn疾病管理_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 421);
            this.Controls.Add(this.lblParentPCOnlyOK_2);
            this.Controls.Add(this.lblParentPCOnlyOK_1);
            this.Controls.Add(this.gb管理機能);
            this.Controls.Add(this.gb分析機能);
            this.Controls.Add(this.lbl保険者名);
            this.Controls.Add(this.lblEmblem);
            this.Controls.Add(this.ucHelp1);
            this.Controls.Add(this.lbl保険者番号);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlLeft);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "＊＊＊";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.gb分析機能.ResumeLayout(false);
            this.gb管理機能.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Label lblpl保険者番号;
        private System.Windows.Forms.Label lbl保険者番号;
        private mm50toolbox.ucHelp ucHelp1;
        private System.Windows.Forms.Label lblplVersion;
        private System.Windows.Forms.Label lblEmblem;
        private System.Windows.Forms.Label lblpl保険者名;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.Button btnCSVファイル取り込み;
        private System.Windows.Forms.Button btn受診状況;
        private System.Windows.Forms.GroupBox gb分析機能;
        private System.Windows.Forms.GroupBox gb管理機能;
        private System.Windows.Forms.Button btn台帳管理;
        private System.Windows.Forms.Label lblParentPCOnlyOK_1;
        private System.Windows.Forms.Label lblParentPCOnlyOK_2;
        private System.Windows.Forms.Button btn糖尿病性腎症重症化予防プログラム;
        private System.Windows.Forms.Button btn疾病管理;
    }
}
