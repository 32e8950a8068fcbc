using kdbPlg台帳管理_被保険者管理台帳.Properties;

namespace kdbPlg台帳管理_被保険者管理台帳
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
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.dgv被保険者管理台帳 = new System.Windows.Forms.DataGridView();
            this.lbl年度選択_クリアORコピー_1 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.gb被保険者管理台帳 = new System.Windows.Forms.GroupBox();
            this.lbl年度選択_クリアORコピー_2 = new System.Windows.Forms.Label();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv被保険者管理台帳)).BeginInit();
            this.gb被保険者管理台帳.SuspendLayout();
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
            this.pnlLeft.Size = new System.Drawing.Size(80, 361);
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
            this.lblplVersion.Location = new System.Drawing.Point(-2, 341);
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
            this.ucHelp1.mmTitle = "HelpFileNameを定義";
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
            // dgv被保険者管理台帳
            // 
            this.dgv被保険者管理台帳.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv被保険者管理台帳.Location = new System.Drawing.Point(20, 75);
            this.dgv被保険者管理台帳.Name = "dgv被保険者管理台帳";
            this.dgv被保険者管理台帳.RowTemplate.Height = 21;
            this.dgv被保険者管理台帳.Size = new System.Drawing.Size(226, 151);
            this.dgv被保険者管理台帳.TabIndex = 93;
            // 
            // lbl年度選択_クリアORコピー_1
            // 
            this.lbl年度選択_クリアORコピー_1.AutoSize = true;
            this.lbl年度選択_クリアORコピー_1.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl年度選択_クリアORコピー_1.Location = new System.Drawing.Point(4, 30);
            this.lbl年度選択_クリアORコピー_1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年度選択_クリアORコピー_1.Name = "lbl年度選択_クリアORコピー_1";
            this.lbl年度選択_クリアORコピー_1.Size = new System.Drawing.Size(188, 17);
            this.lbl年度選択_クリアORコピー_1.TabIndex = 94;
            this.lbl年度選択_クリアORコピー_1.Text = "選択した年度のデータを削除または";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(7, 233);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(96, 40);
            this.btnDelete.TabIndex = 96;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // chkDelete
            // 
            this.chkDelete.AutoSize = true;
            this.chkDelete.Location = new System.Drawing.Point(12, 273);
            this.chkDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.Size = new System.Drawing.Size(88, 23);
            this.chkDelete.TabIndex = 95;
            this.chkDelete.Text = "削除許可";
            this.chkDelete.UseVisualStyleBackColor = true;
            this.chkDelete.CheckStateChanged += new System.EventHandler(this.chkDelete_CheckStateChanged);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(134, 233);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(117, 40);
            this.btnCopy.TabIndex = 97;
            this.btnCopy.Text = "選択年度コピー";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // gb被保険者管理台帳
            // 
            this.gb被保険者管理台帳.Controls.Add(this.lbl年度選択_クリアORコピー_1);
            this.gb被保険者管理台帳.Controls.Add(this.lbl年度選択_クリアORコピー_2);
            this.gb被保険者管理台帳.Controls.Add(this.dgv被保険者管理台帳);
            this.gb被保険者管理台帳.Controls.Add(this.btnDelete);
            this.gb被保険者管理台帳.Controls.Add(this.chkDelete);
            this.gb被保険者管理台帳.Controls.Add(this.btnCopy);
            this.gb被保険者管理台帳.Location = new System.Drawing.Point(84, 148);
            this.gb被保険者管理台帳.Name = "gb被保険者管理台帳";
            this.gb被保険者管理台帳.Size = new System.Drawing.Size(270, 300);
            this.gb被保険者管理台帳.TabIndex = 98;
            this.gb被保険者管理台帳.TabStop = false;
            this.gb被保険者管理台帳.Text = "被保険者管理台帳";
            // 
            // lbl年度選択_クリアORコピー_2
            // 
            this.lbl年度選択_クリアORコピー_2.AutoSize = true;
            this.lbl年度選択_クリアORコピー_2.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl年度選択_クリアORコピー_2.Location = new System.Drawing.Point(4, 45);
            this.lbl年度選択_クリアORコピー_2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年度選択_クリアORコピー_2.Name = "lbl年度選択_クリアORコピー_2";
            this.lbl年度選択_クリアORコピー_2.Size = new System.Drawing.Size(262, 17);
            this.lbl年度選択_クリアORコピー_2.TabIndex = 99;
            this.lbl年度選択_クリアORコピー_2.Text = "マルチマーカーの健診対象者台帳へコピーします。";
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbPlg台帳管理_被保険者管理台帳.Properties.Resources.Move;
            this.lblEmblem.Location = new System.Drawing.Point(0, 0);
            this.lblEmblem.Name = "lblEmblem";
            this.lblEmblem.Size = new System.Drawing.Size(80, 80);
            this.lblEmblem.TabIndex = 86;
            this.lblEmblem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 450);
            this.Controls.Add(this.gb被保険者管理台帳);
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv被保険者管理台帳)).EndInit();
            this.gb被保険者管理台帳.ResumeLayout(false);
            this.gb被保険者管理台帳.PerformLayout();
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
        private System.Windows.Forms.DataGridView dgv被保険者管理台帳;
        private System.Windows.Forms.Label lbl年度選択_クリアORコピー_1;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.CheckBox chkDelete;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.GroupBox gb被保険者管理台帳;
        private System.Windows.Forms.Label lbl年度選択_クリアORコピー_2;
    }
}
