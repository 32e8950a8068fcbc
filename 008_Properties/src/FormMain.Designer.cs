namespace kdbPlg対象者表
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
            this.lblpl人数 = new System.Windows.Forms.Label();
            this.lblpl対象者表 = new System.Windows.Forms.Label();
            this.lblpl糖尿病レベル = new System.Windows.Forms.Label();
            this.lblpl年度 = new System.Windows.Forms.Label();
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.cb年度 = new System.Windows.Forms.ComboBox();
            this.chkⅠ型糖尿病を除く = new System.Windows.Forms.CheckBox();
            this.chk空腹時血糖 = new System.Windows.Forms.CheckBox();
            this.chk随時血糖 = new System.Windows.Forms.CheckBox();
            this.chkHbA1c_65 = new System.Windows.Forms.CheckBox();
            this.chkHbA1c_70 = new System.Windows.Forms.CheckBox();
            this.chk服薬中 = new System.Windows.Forms.CheckBox();
            this.lbl対象者表 = new System.Windows.Forms.Label();
            this.dgv対象者表 = new System.Windows.Forms.DataGridView();
            this.lnk検査Ⅰ期 = new System.Windows.Forms.LinkLabel();
            this.lnk検査Ⅱ期 = new System.Windows.Forms.LinkLabel();
            this.lnk治療中 = new System.Windows.Forms.LinkLabel();
            this.lnk中断者 = new System.Windows.Forms.LinkLabel();
            this.lnk未治療 = new System.Windows.Forms.LinkLabel();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv対象者表)).BeginInit();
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
            this.pnlLeft.Controls.Add(this.lblpl人数);
            this.pnlLeft.Controls.Add(this.lblpl対象者表);
            this.pnlLeft.Controls.Add(this.lblpl糖尿病レベル);
            this.pnlLeft.Controls.Add(this.lblpl年度);
            this.pnlLeft.Controls.Add(this.lblpl保険者名);
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Controls.Add(this.lblpl保険者番号);
            this.pnlLeft.Location = new System.Drawing.Point(0, 88);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(80, 432);
            this.pnlLeft.TabIndex = 64;
            // 
            // lblpl人数
            // 
            this.lblpl人数.AutoSize = true;
            this.lblpl人数.Location = new System.Drawing.Point(-2, 372);
            this.lblpl人数.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl人数.Name = "lblpl人数";
            this.lblpl人数.Size = new System.Drawing.Size(69, 19);
            this.lblpl人数.TabIndex = 78;
            this.lblpl人数.Text = "人数";
            // 
            // lblpl対象者表
            // 
            this.lblpl対象者表.AutoSize = true;
            this.lblpl対象者表.Location = new System.Drawing.Point(-2, 172);
            this.lblpl対象者表.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl対象者表.Name = "lblpl対象者表";
            this.lblpl対象者表.Size = new System.Drawing.Size(69, 19);
            this.lblpl対象者表.TabIndex = 77;
            this.lblpl対象者表.Text = "対象者表";
            // 
            // lblpl糖尿病レベル
            // 
            this.lblpl糖尿病レベル.AutoSize = true;
            this.lblpl糖尿病レベル.Location = new System.Drawing.Point(-2, 108);
            this.lblpl糖尿病レベル.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl糖尿病レベル.Name = "lblpl糖尿病レベル";
            this.lblpl糖尿病レベル.Size = new System.Drawing.Size(69, 19);
            this.lblpl糖尿病レベル.TabIndex = 76;
            this.lblpl糖尿病レベル.Text = "糖尿病\r\nレベル";
            // 
            // lblpl年度
            // 
            this.lblpl年度.AutoSize = true;
            this.lblpl年度.Location = new System.Drawing.Point(-2, 72);
            this.lblpl年度.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl年度.Name = "lblpl年度";
            this.lblpl年度.Size = new System.Drawing.Size(69, 19);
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
            this.lblplVersion.Location = new System.Drawing.Point(-2, 412);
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
            this.lblpl保険者番号.Size = new System.Drawing.Size(69, 19);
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
            this.ucHelp1.Location = new System.Drawing.Point(736, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
            this.ucHelp1.mmTitle = "HelpFileNameを定義";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(48, 48);
            this.ucHelp1.TabIndex = 82;
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbPlg対象者表.Properties.Resources.jinzou_32;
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
            // cb年度
            // 
            this.cb年度.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb年度.FormattingEnabled = true;
            this.cb年度.Location = new System.Drawing.Point(88, 156);
            this.cb年度.Name = "cb年度";
            this.cb年度.Size = new System.Drawing.Size(88, 27);
            this.cb年度.TabIndex = 90;
            this.cb年度.SelectedIndexChanged += new System.EventHandler(this.cb年度_SelectedIndexChanged);
            // 
            // chkⅠ型糖尿病を除く
            // 
            this.chkⅠ型糖尿病を除く.AutoSize = true;
            this.chkⅠ型糖尿病を除く.Checked = true;
            this.chkⅠ型糖尿病を除く.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkⅠ型糖尿病を除く.Location = new System.Drawing.Point(200, 158);
            this.chkⅠ型糖尿病を除く.Name = "chkⅠ型糖尿病を除く";
            this.chkⅠ型糖尿病を除く.Size = new System.Drawing.Size(200, 23);
            this.chkⅠ型糖尿病を除く.TabIndex = 91;
            this.chkⅠ型糖尿病を除く.Text = "１型糖尿病の人を除く";
            this.chkⅠ型糖尿病を除く.UseVisualStyleBackColor = true;
            this.chkⅠ型糖尿病を除く.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // chk空腹時血糖
            // 
            this.chk空腹時血糖.AutoSize = true;
            this.chk空腹時血糖.Checked = true;
            this.chk空腹時血糖.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk空腹時血糖.Location = new System.Drawing.Point(88, 196);
            this.chk空腹時血糖.Name = "chk空腹時血糖";
            this.chk空腹時血糖.Size = new System.Drawing.Size(200, 23);
            this.chk空腹時血糖.TabIndex = 92;
            this.chk空腹時血糖.Text = "空腹時血糖 126mg/dl以上";
            this.chk空腹時血糖.UseVisualStyleBackColor = true;
            this.chk空腹時血糖.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // chk随時血糖
            // 
            this.chk随時血糖.AutoSize = true;
            this.chk随時血糖.Checked = true;
            this.chk随時血糖.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk随時血糖.Location = new System.Drawing.Point(304, 196);
            this.chk随時血糖.Name = "chk随時血糖";
            this.chk随時血糖.Size = new System.Drawing.Size(200, 23);
            this.chk随時血糖.TabIndex = 93;
            this.chk随時血糖.Text = "随時血糖 200mg/dl以上";
            this.chk随時血糖.UseVisualStyleBackColor = true;
            this.chk随時血糖.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // chkHbA1c_65
            // 
            this.chkHbA1c_65.AutoSize = true;
            this.chkHbA1c_65.Checked = true;
            this.chkHbA1c_65.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHbA1c_65.Location = new System.Drawing.Point(88, 224);
            this.chkHbA1c_65.Name = "chkHbA1c_65";
            this.chkHbA1c_65.Size = new System.Drawing.Size(200, 23);
            this.chkHbA1c_65.TabIndex = 94;
            this.chkHbA1c_65.Text = "HbA1c 6.5%以上";
            this.chkHbA1c_65.UseVisualStyleBackColor = true;
            this.chkHbA1c_65.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // chkHbA1c_70
            // 
            this.chkHbA1c_70.AutoSize = true;
            this.chkHbA1c_70.Location = new System.Drawing.Point(304, 224);
            this.chkHbA1c_70.Name = "chkHbA1c_70";
            this.chkHbA1c_70.Size = new System.Drawing.Size(200, 23);
            this.chkHbA1c_70.TabIndex = 95;
            this.chkHbA1c_70.Text = "HbA1c 7.0%以上";
            this.chkHbA1c_70.UseVisualStyleBackColor = true;
            this.chkHbA1c_70.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // chk服薬中
            // 
            this.chk服薬中.AutoSize = true;
            this.chk服薬中.Checked = true;
            this.chk服薬中.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk服薬中.Location = new System.Drawing.Point(520, 196);
            this.chk服薬中.Name = "chk服薬中";
            this.chk服薬中.Size = new System.Drawing.Size(200, 23);
            this.chk服薬中.TabIndex = 96;
            this.chk服薬中.Text = "糖尿病の服薬中";
            this.chk服薬中.UseVisualStyleBackColor = true;
            this.chk服薬中.CheckedChanged += new System.EventHandler(this.chk条件_CheckedChanged);
            // 
            // lbl対象者表
            // 
            this.lbl対象者表.Image = global::kdbPlg対象者表.Properties.Resources.Grid_32x;
            this.lbl対象者表.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl対象者表.Location = new System.Drawing.Point(84, 260);
            this.lbl対象者表.Name = "lbl対象者表";
            this.lbl対象者表.Size = new System.Drawing.Size(600, 40);
            this.lbl対象者表.TabIndex = 97;
            this.lbl対象者表.Text = "　　　 健診（CKD病期）× 治療状況（KDB 糖尿病）　セルの人数をクリックすると一覧を表示します。";
            this.lbl対象者表.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgv対象者表
            // 
            this.dgv対象者表.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv対象者表.Location = new System.Drawing.Point(88, 304);
            this.dgv対象者表.Name = "dgv対象者表";
            this.dgv対象者表.RowTemplate.Height = 21;
            this.dgv対象者表.Size = new System.Drawing.Size(696, 140);
            this.dgv対象者表.TabIndex = 98;
            this.dgv対象者表.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv対象者表_CellContentClick);
            // 
            // lnk検査Ⅰ期
            // 
            this.lnk検査Ⅰ期.AutoSize = true;
            this.lnk検査Ⅰ期.Location = new System.Drawing.Point(88, 460);
            this.lnk検査Ⅰ期.Name = "lnk検査Ⅰ期";
            this.lnk検査Ⅰ期.Size = new System.Drawing.Size(120, 19);
            this.lnk検査Ⅰ期.TabIndex = 99;
            this.lnk検査Ⅰ期.TabStop = true;
            this.lnk検査Ⅰ期.Text = "検査Ⅰ期：0人";
            this.lnk検査Ⅰ期.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk人数_LinkClicked);
            // 
            // lnk検査Ⅱ期
            // 
            this.lnk検査Ⅱ期.AutoSize = true;
            this.lnk検査Ⅱ期.Location = new System.Drawing.Point(228, 460);
            this.lnk検査Ⅱ期.Name = "lnk検査Ⅱ期";
            this.lnk検査Ⅱ期.Size = new System.Drawing.Size(120, 19);
            this.lnk検査Ⅱ期.TabIndex = 100;
            this.lnk検査Ⅱ期.TabStop = true;
            this.lnk検査Ⅱ期.Text = "検査Ⅱ期：0人";
            this.lnk検査Ⅱ期.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk人数_LinkClicked);
            // 
            // lnk治療中
            // 
            this.lnk治療中.AutoSize = true;
            this.lnk治療中.Location = new System.Drawing.Point(368, 460);
            this.lnk治療中.Name = "lnk治療中";
            this.lnk治療中.Size = new System.Drawing.Size(120, 19);
            this.lnk治療中.TabIndex = 101;
            this.lnk治療中.TabStop = true;
            this.lnk治療中.Text = "治療中：0人";
            this.lnk治療中.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk人数_LinkClicked);
            // 
            // lnk中断者
            // 
            this.lnk中断者.AutoSize = true;
            this.lnk中断者.Location = new System.Drawing.Point(508, 460);
            this.lnk中断者.Name = "lnk中断者";
            this.lnk中断者.Size = new System.Drawing.Size(120, 19);
            this.lnk中断者.TabIndex = 102;
            this.lnk中断者.TabStop = true;
            this.lnk中断者.Text = "中断者：0人";
            this.lnk中断者.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk人数_LinkClicked);
            // 
            // lnk未治療
            // 
            this.lnk未治療.AutoSize = true;
            this.lnk未治療.Location = new System.Drawing.Point(648, 460);
            this.lnk未治療.Name = "lnk未治療";
            this.lnk未治療.Size = new System.Drawing.Size(120, 19);
            this.lnk未治療.TabIndex = 103;
            this.lnk未治療.TabStop = true;
            this.lnk未治療.Text = "未治療：0人";
            this.lnk未治療.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnk人数_LinkClicked);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 521);
            this.Controls.Add(this.lnk未治療);
            this.Controls.Add(this.lnk中断者);
            this.Controls.Add(this.lnk治療中);
            this.Controls.Add(this.lnk検査Ⅱ期);
            this.Controls.Add(this.lnk検査Ⅰ期);
            this.Controls.Add(this.dgv対象者表);
            this.Controls.Add(this.lbl対象者表);
            this.Controls.Add(this.chk服薬中);
            this.Controls.Add(this.chkHbA1c_70);
            this.Controls.Add(this.chkHbA1c_65);
            this.Controls.Add(this.chk随時血糖);
            this.Controls.Add(this.chk空腹時血糖);
            this.Controls.Add(this.chkⅠ型糖尿病を除く);
            this.Controls.Add(this.cb年度);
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv対象者表)).EndInit();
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
        private System.Windows.Forms.Label lblpl糖尿病レベル;
        private System.Windows.Forms.Label lblpl対象者表;
        private System.Windows.Forms.Label lblpl人数;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.ComboBox cb年度;
        private System.Windows.Forms.CheckBox chkⅠ型糖尿病を除く;
        private System.Windows.Forms.CheckBox chk空腹時血糖;
        private System.Windows.Forms.CheckBox chk随時血糖;
        private System.Windows.Forms.CheckBox chkHbA1c_65;
        private System.Windows.Forms.CheckBox chkHbA1c_70;
        private System.Windows.Forms.CheckBox chk服薬中;
        private System.Windows.Forms.Label lbl対象者表;
        private System.Windows.Forms.DataGridView dgv対象者表;
        private System.Windows.Forms.LinkLabel lnk検査Ⅰ期;
        private System.Windows.Forms.LinkLabel lnk検査Ⅱ期;
        private System.Windows.Forms.LinkLabel lnk治療中;
        private System.Windows.Forms.LinkLabel lnk中断者;
        private System.Windows.Forms.LinkLabel lnk未治療;
    }
}
