namespace kdbPlg受診状況
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblpl絞り込み条件 = new System.Windows.Forms.Label();
            this.lblpl年度 = new System.Windows.Forms.Label();
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.cb年代別 = new System.Windows.Forms.ComboBox();
            this.lbl年代別 = new System.Windows.Forms.Label();
            this.cb性別 = new System.Windows.Forms.ComboBox();
            this.lbl性別 = new System.Windows.Forms.Label();
            this.btnエクセル出力 = new System.Windows.Forms.Button();
            this.cb年度 = new System.Windows.Forms.ComboBox();
            this.cb地区別 = new System.Windows.Forms.ComboBox();
            this.lbl地区別 = new System.Windows.Forms.Label();
            this.dgvy医療受診状況x健診受診状況 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvy医療受診状況x健診受診状況)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            this.pnlLeft.Controls.Add(this.lblpl絞り込み条件);
            this.pnlLeft.Controls.Add(this.lblpl年度);
            this.pnlLeft.Controls.Add(this.lblpl保険者名);
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Controls.Add(this.lblpl保険者番号);
            this.pnlLeft.Location = new System.Drawing.Point(0, 88);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(80, 352);
            this.pnlLeft.TabIndex = 64;
            // 
            // lblpl絞り込み条件
            // 
            this.lblpl絞り込み条件.AutoSize = true;
            this.lblpl絞り込み条件.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpl絞り込み条件.Location = new System.Drawing.Point(-2, 120);
            this.lblpl絞り込み条件.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl絞り込み条件.Name = "lblpl絞り込み条件";
            this.lblpl絞り込み条件.Size = new System.Drawing.Size(80, 17);
            this.lblpl絞り込み条件.TabIndex = 76;
            this.lblpl絞り込み条件.Text = "絞り込み条件";
            // 
            // lblpl年度
            // 
            this.lblpl年度.AutoSize = true;
            this.lblpl年度.Location = new System.Drawing.Point(-2, 72);
            this.lblpl年度.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl年度.Name = "lblpl年度";
            this.lblpl年度.Size = new System.Drawing.Size(39, 19);
            this.lblpl年度.TabIndex = 75;
            this.lblpl年度.Text = "年度";
            // 
            // lblpl保険者名
            // 
            this.lblpl保険者名.AutoSize = true;
            this.lblpl保険者名.Location = new System.Drawing.Point(-2, 32);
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
            this.lblplVersion.Location = new System.Drawing.Point(-2, 332);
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
            this.ucHelp1.Location = new System.Drawing.Point(576, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
            this.ucHelp1.mmTitle = "保健指導_進捗";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(48, 48);
            this.ucHelp1.TabIndex = 82;
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbPlg受診状況.Properties.Resources.AutoList;
            this.lblEmblem.Location = new System.Drawing.Point(0, 0);
            this.lblEmblem.Name = "lblEmblem";
            this.lblEmblem.Size = new System.Drawing.Size(80, 80);
            this.lblEmblem.TabIndex = 86;
            this.lblEmblem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl保険者名
            // 
            this.lbl保険者名.AutoSize = true;
            this.lbl保険者名.Location = new System.Drawing.Point(84, 120);
            this.lbl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl保険者名.Size = new System.Drawing.Size(189, 19);
            this.lbl保険者名.TabIndex = 87;
            this.lbl保険者名.Text = "保険者名保険者名保険者名";
            // 
            // cb年代別
            // 
            this.cb年代別.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb年代別.FormattingEnabled = true;
            this.cb年代別.Location = new System.Drawing.Point(285, 200);
            this.cb年代別.Name = "cb年代別";
            this.cb年代別.Size = new System.Drawing.Size(88, 27);
            this.cb年代別.TabIndex = 91;
            this.cb年代別.SelectedIndexChanged += new System.EventHandler(this.cb年代別_SelectedIndexChanged);
            // 
            // lbl年代別
            // 
            this.lbl年代別.AutoSize = true;
            this.lbl年代別.Location = new System.Drawing.Point(230, 204);
            this.lbl年代別.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年代別.Name = "lbl年代別";
            this.lbl年代別.Size = new System.Drawing.Size(54, 19);
            this.lbl年代別.TabIndex = 90;
            this.lbl年代別.Text = "年代別";
            // 
            // cb性別
            // 
            this.cb性別.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb性別.FormattingEnabled = true;
            this.cb性別.Location = new System.Drawing.Point(123, 200);
            this.cb性別.Name = "cb性別";
            this.cb性別.Size = new System.Drawing.Size(88, 27);
            this.cb性別.TabIndex = 89;
            this.cb性別.SelectedIndexChanged += new System.EventHandler(this.cb性別_SelectedIndexChanged);
            // 
            // lbl性別
            // 
            this.lbl性別.AutoSize = true;
            this.lbl性別.Location = new System.Drawing.Point(84, 204);
            this.lbl性別.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl性別.Name = "lbl性別";
            this.lbl性別.Size = new System.Drawing.Size(39, 19);
            this.lbl性別.TabIndex = 88;
            this.lbl性別.Text = "性別";
            // 
            // btnエクセル出力
            // 
            this.btnエクセル出力.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnエクセル出力.Location = new System.Drawing.Point(504, 352);
            this.btnエクセル出力.Name = "btnエクセル出力";
            this.btnエクセル出力.Size = new System.Drawing.Size(96, 40);
            this.btnエクセル出力.TabIndex = 92;
            this.btnエクセル出力.Text = "エクセル出力";
            this.btnエクセル出力.UseVisualStyleBackColor = true;
            this.btnエクセル出力.Click += new System.EventHandler(this.btnエクセル出力_Click);
            // 
            // cb年度
            // 
            this.cb年度.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb年度.FormattingEnabled = true;
            this.cb年度.Location = new System.Drawing.Point(88, 160);
            this.cb年度.Name = "cb年度";
            this.cb年度.Size = new System.Drawing.Size(88, 27);
            this.cb年度.TabIndex = 95;
            this.cb年度.SelectedIndexChanged += new System.EventHandler(this.cb年度_SelectedIndexChanged);
            // 
            // cb地区別
            // 
            this.cb地区別.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb地区別.FormattingEnabled = true;
            this.cb地区別.Location = new System.Drawing.Point(449, 200);
            this.cb地区別.Name = "cb地区別";
            this.cb地区別.Size = new System.Drawing.Size(88, 27);
            this.cb地区別.TabIndex = 97;
            this.cb地区別.SelectedIndexChanged += new System.EventHandler(this.cb地区別_SelectedIndexChanged);
            // 
            // lbl地区別
            // 
            this.lbl地区別.AutoSize = true;
            this.lbl地区別.Location = new System.Drawing.Point(392, 204);
            this.lbl地区別.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl地区別.Name = "lbl地区別";
            this.lbl地区別.Size = new System.Drawing.Size(54, 19);
            this.lbl地区別.TabIndex = 96;
            this.lbl地区別.Text = "地区別";
            // 
            // dgvy医療受診状況x健診受診状況
            // 
            this.dgvy医療受診状況x健診受診状況.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvy医療受診状況x健診受診状況.Location = new System.Drawing.Point(88, 240);
            this.dgvy医療受診状況x健診受診状況.Name = "dgvy医療受診状況x健診受診状況";
            this.dgvy医療受診状況x健診受診状況.RowTemplate.Height = 21;
            this.dgvy医療受診状況x健診受診状況.Size = new System.Drawing.Size(406, 150);
            this.dgvy医療受診状況x健診受診状況.TabIndex = 98;
            this.dgvy医療受診状況x健診受診状況.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvy医療受診状況x健診受診状況_CellContentClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(90, 396);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(356, 19);
            this.label1.TabIndex = 99;
            this.label1.Text = "(内訳)生活習慣病は、生活習慣病で受診した人数です。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(90, 416);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(324, 19);
            this.label2.TabIndex = 100;
            this.label2.Text = "(内訳)その他は、その他の疾病で受診した人数です。";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(336, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 80);
            this.panel1.TabIndex = 101;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::kdbPlg受診状況.Properties.Resources.Warning_yellow_7231_16x16_cyan;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(254, 76);
            this.label3.TabIndex = 1;
            this.label3.Text = "KDBの被保険者管理台帳の健診受診、\r\n医療受診者を集計しています。\r\nマルチマーカーの健診データは集計には\r\n使っていません。ご注意ください。";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvy医療受診状況x健診受診状況);
            this.Controls.Add(this.cb地区別);
            this.Controls.Add(this.lbl地区別);
            this.Controls.Add(this.cb年度);
            this.Controls.Add(this.btnエクセル出力);
            this.Controls.Add(this.cb年代別);
            this.Controls.Add(this.lbl年代別);
            this.Controls.Add(this.cb性別);
            this.Controls.Add(this.lbl性別);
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
            ((System.ComponentModel.ISupportInitialize)(this.dgvy医療受診状況x健診受診状況)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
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
        private System.Windows.Forms.Label lblpl年度;
        private System.Windows.Forms.Label lblpl保険者名;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.Label lblpl絞り込み条件;
        private System.Windows.Forms.ComboBox cb年代別;
        private System.Windows.Forms.Label lbl年代別;
        private System.Windows.Forms.ComboBox cb性別;
        private System.Windows.Forms.Label lbl性別;
        private System.Windows.Forms.Button btnエクセル出力;
        private System.Windows.Forms.ComboBox cb年度;
        private System.Windows.Forms.ComboBox cb地区別;
        private System.Windows.Forms.Label lbl地区別;
        private System.Windows.Forms.DataGridView dgvy医療受診状況x健診受診状況;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
