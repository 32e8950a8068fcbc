namespace KdbCsvDataHealth {
    partial class FormDataHelth {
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblpl保険者番号 = new System.Windows.Forms.Label();
            this.lblpl保険者名 = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.lblフォルダ = new System.Windows.Forms.Label();
            this.txtフォルダ = new System.Windows.Forms.TextBox();
            this.btnフォルダ選択 = new System.Windows.Forms.Button();
            this.gb疾病管理一覧 = new System.Windows.Forms.GroupBox();
            this.btn糖尿病 = new System.Windows.Forms.Button();
            this.btn脳卒中 = new System.Windows.Forms.Button();
            this.btn虚血性心疾患 = new System.Windows.Forms.Button();
            this.btn高血圧症 = new System.Windows.Forms.Button();
            this.btn脂質異常症 = new System.Windows.Forms.Button();
            this.btn慢性腎臓病 = new System.Windows.Forms.Button();
            this.gb被保険者管理台帳 = new System.Windows.Forms.GroupBox();
            this.btn被保険者管理台帳 = new System.Windows.Forms.Button();
            this.gb集約 = new System.Windows.Forms.GroupBox();
            this.btn集約 = new System.Windows.Forms.Button();
            this.btnインデックス再構築 = new System.Windows.Forms.Button();
            this.gbエクセル = new System.Windows.Forms.GroupBox();
            this.btnエクセル = new System.Windows.Forms.Button();
            this.btnアドイン有効 = new System.Windows.Forms.Button();
            this.btnアドイン無効 = new System.Windows.Forms.Button();
            this.pbTFParser = new System.Windows.Forms.ProgressBar();
            this.lstMessage = new System.Windows.Forms.ListBox();
            this.btn閉じる = new System.Windows.Forms.Button();
            this.pnlLeft.SuspendLayout();
            this.gb疾病管理一覧.SuspendLayout();
            this.gb被保険者管理台帳.SuspendLayout();
            this.gb集約.SuspendLayout();
            this.gbエクセル.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(72, 0);
            this.lblTitle.Text = "（タイトル）";
            this.lblTitle.Font = new System.Drawing.Font("Meiryo UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(84, 48);
            this.lblDesc.Text = "(説明)";
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.TabIndex = 1;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.lblpl保険者番号);
            this.pnlLeft.Controls.Add(this.lblpl保険者名);
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlLeft.Location = new System.Drawing.Point(0, 88);
            this.pnlLeft.Size = new System.Drawing.Size(80, 576);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.TabIndex = 2;
            // 
            // lblpl保険者番号
            // 
            this.lblpl保険者番号.AutoSize = true;
            this.lblpl保険者番号.Location = new System.Drawing.Point(-2, 0);
            this.lblpl保険者番号.Text = "保険者番号";
            this.lblpl保険者番号.Name = "lblpl保険者番号";
            this.lblpl保険者番号.TabIndex = 3;
            // 
            // lblpl保険者名
            // 
            this.lblpl保険者名.AutoSize = true;
            this.lblpl保険者名.Location = new System.Drawing.Point(-2, 30);
            this.lblpl保険者名.Text = "保険者名";
            this.lblpl保険者名.Name = "lblpl保険者名";
            this.lblpl保険者名.TabIndex = 4;
            // 
            // lblplVersion
            // 
            this.lblplVersion.AutoSize = true;
            this.lblplVersion.Location = new System.Drawing.Point(-2, 556);
            this.lblplVersion.Text = "0.0.0.0";
            this.lblplVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblplVersion.Name = "lblplVersion";
            this.lblplVersion.TabIndex = 5;
            // 
            // lbl保険者番号
            // 
            this.lbl保険者番号.AutoSize = true;
            this.lbl保険者番号.Location = new System.Drawing.Point(84, 88);
            this.lbl保険者番号.Text = "12345678";
            this.lbl保険者番号.Name = "lbl保険者番号";
            this.lbl保険者番号.TabIndex = 6;
            // 
            // lbl保険者名
            // 
            this.lbl保険者名.AutoSize = true;
            this.lbl保険者名.Location = new System.Drawing.Point(84, 118);
            this.lbl保険者名.Text = "保険者名";
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl保険者名.TabIndex = 7;
            // 
            // lblフォルダ
            // 
            this.lblフォルダ.AutoSize = true;
            this.lblフォルダ.Location = new System.Drawing.Point(84, 150);
            this.lblフォルダ.Text = "CSVファイルのフォルダ";
            this.lblフォルダ.Name = "lblフォルダ";
            this.lblフォルダ.TabIndex = 8;
            // 
            // txtフォルダ
            // 
            this.txtフォルダ.Location = new System.Drawing.Point(88, 172);
            this.txtフォルダ.Size = new System.Drawing.Size(640, 26);
            this.txtフォルダ.Name = "txtフォルダ";
            this.txtフォルダ.TabIndex = 9;
            // 
            // btnフォルダ選択
            // 
            this.btnフォルダ選択.Location = new System.Drawing.Point(740, 170);
            this.btnフォルダ選択.Size = new System.Drawing.Size(100, 30);
            this.btnフォルダ選択.Text = "参照…";
            this.btnフォルダ選択.UseVisualStyleBackColor = true;
            this.btnフォルダ選択.Name = "btnフォルダ選択";
            this.btnフォルダ選択.TabIndex = 10;
            this.btnフォルダ選択.Click += new System.EventHandler(this.btnフォルダ選択_Click);
            // 
            // gb疾病管理一覧
            // 
            this.gb疾病管理一覧.Controls.Add(this.btn糖尿病);
            this.gb疾病管理一覧.Controls.Add(this.btn脳卒中);
            this.gb疾病管理一覧.Controls.Add(this.btn虚血性心疾患);
            this.gb疾病管理一覧.Controls.Add(this.btn高血圧症);
            this.gb疾病管理一覧.Controls.Add(this.btn脂質異常症);
            this.gb疾病管理一覧.Controls.Add(this.btn慢性腎臓病);
            this.gb疾病管理一覧.Location = new System.Drawing.Point(88, 210);
            this.gb疾病管理一覧.Size = new System.Drawing.Size(540, 120);
            this.gb疾病管理一覧.TabStop = false;
            this.gb疾病管理一覧.Text = "疾病管理一覧の取り込み";
            this.gb疾病管理一覧.Name = "gb疾病管理一覧";
            this.gb疾病管理一覧.TabIndex = 11;
            // 
            // btn糖尿病
            // 
            this.btn糖尿病.Location = new System.Drawing.Point(10, 26);
            this.btn糖尿病.Size = new System.Drawing.Size(170, 40);
            this.btn糖尿病.Text = "糖尿病";
            this.btn糖尿病.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn糖尿病.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn糖尿病.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn糖尿病.UseVisualStyleBackColor = true;
            this.btn糖尿病.Name = "btn糖尿病";
            this.btn糖尿病.TabIndex = 12;
            this.btn糖尿病.Click += new System.EventHandler(this.btn糖尿病_Click);
            // 
            // btn脳卒中
            // 
            this.btn脳卒中.Location = new System.Drawing.Point(186, 26);
            this.btn脳卒中.Size = new System.Drawing.Size(170, 40);
            this.btn脳卒中.Text = "脳卒中";
            this.btn脳卒中.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn脳卒中.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn脳卒中.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn脳卒中.UseVisualStyleBackColor = true;
            this.btn脳卒中.Name = "btn脳卒中";
            this.btn脳卒中.TabIndex = 13;
            this.btn脳卒中.Click += new System.EventHandler(this.btn脳卒中_Click);
            // 
            // btn虚血性心疾患
            // 
            this.btn虚血性心疾患.Location = new System.Drawing.Point(362, 26);
            this.btn虚血性心疾患.Size = new System.Drawing.Size(170, 40);
            this.btn虚血性心疾患.Text = "虚血性心疾患";
            this.btn虚血性心疾患.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn虚血性心疾患.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn虚血性心疾患.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn虚血性心疾患.UseVisualStyleBackColor = true;
            this.btn虚血性心疾患.Name = "btn虚血性心疾患";
            this.btn虚血性心疾患.TabIndex = 14;
            this.btn虚血性心疾患.Click += new System.EventHandler(this.btn虚血性心疾患_Click);
            // 
            // btn高血圧症
            // 
            this.btn高血圧症.Location = new System.Drawing.Point(10, 72);
            this.btn高血圧症.Size = new System.Drawing.Size(170, 40);
            this.btn高血圧症.Text = "高血圧症";
            this.btn高血圧症.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn高血圧症.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn高血圧症.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn高血圧症.UseVisualStyleBackColor = true;
            this.btn高血圧症.Name = "btn高血圧症";
            this.btn高血圧症.TabIndex = 15;
            this.btn高血圧症.Click += new System.EventHandler(this.btn高血圧症_Click);
            // 
            // btn脂質異常症
            // 
            this.btn脂質異常症.Location = new System.Drawing.Point(186, 72);
            this.btn脂質異常症.Size = new System.Drawing.Size(170, 40);
            this.btn脂質異常症.Text = "脂質異常症";
            this.btn脂質異常症.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn脂質異常症.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn脂質異常症.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn脂質異常症.UseVisualStyleBackColor = true;
            this.btn脂質異常症.Name = "btn脂質異常症";
            this.btn脂質異常症.TabIndex = 16;
            this.btn脂質異常症.Click += new System.EventHandler(this.btn脂質異常症_Click);
            // 
            // btn慢性腎臓病
            // 
            this.btn慢性腎臓病.Location = new System.Drawing.Point(362, 72);
            this.btn慢性腎臓病.Size = new System.Drawing.Size(170, 40);
            this.btn慢性腎臓病.Text = "慢性腎臓病";
            this.btn慢性腎臓病.Image = global::KdbCsvDataHealth.Properties.Resources.DatabaseProject_7342_32x_24;
            this.btn慢性腎臓病.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn慢性腎臓病.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn慢性腎臓病.UseVisualStyleBackColor = true;
            this.btn慢性腎臓病.Name = "btn慢性腎臓病";
            this.btn慢性腎臓病.TabIndex = 17;
            this.btn慢性腎臓病.Click += new System.EventHandler(this.btn慢性腎臓病_Click);
            // 
            // gb被保険者管理台帳
            // 
            this.gb被保険者管理台帳.Controls.Add(this.btn被保険者管理台帳);
            this.gb被保険者管理台帳.Location = new System.Drawing.Point(640, 210);
            this.gb被保険者管理台帳.Size = new System.Drawing.Size(200, 120);
            this.gb被保険者管理台帳.TabStop = false;
            this.gb被保険者管理台帳.Text = "被保険者管理台帳の取り込み";
            this.gb被保険者管理台帳.Name = "gb被保険者管理台帳";
            this.gb被保険者管理台帳.TabIndex = 18;
            // 
            // btn被保険者管理台帳
            // 
            this.btn被保険者管理台帳.Location = new System.Drawing.Point(15, 26);
            this.btn被保険者管理台帳.Size = new System.Drawing.Size(170, 40);
            this.btn被保険者管理台帳.Text = "被保険者管理台帳";
            this.btn被保険者管理台帳.Image = global::KdbCsvDataHealth.Properties.Resources.base_cylinder_32;
            this.btn被保険者管理台帳.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn被保険者管理台帳.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn被保険者管理台帳.UseVisualStyleBackColor = true;
            this.btn被保険者管理台帳.Name = "btn被保険者管理台帳";
            this.btn被保険者管理台帳.TabIndex = 19;
            this.btn被保険者管理台帳.Click += new System.EventHandler(this.btn被保険者管理台帳_Click);
            // 
            // gb集約
            // 
            this.gb集約.Controls.Add(this.btn集約);
            this.gb集約.Controls.Add(this.btnインデックス再構築);
            this.gb集約.Location = new System.Drawing.Point(88, 340);
            this.gb集約.Size = new System.Drawing.Size(360, 80);
            this.gb集約.TabStop = false;
            this.gb集約.Text = "集約";
            this.gb集約.Name = "gb集約";
            this.gb集約.TabIndex = 20;
            // 
            // btn集約
            // 
            this.btn集約.Location = new System.Drawing.Point(10, 26);
            this.btn集約.Size = new System.Drawing.Size(170, 40);
            this.btn集約.Text = "疾病管理一覧の集約";
            this.btn集約.Image = global::KdbCsvDataHealth.Properties.Resources.dbs;
            this.btn集約.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn集約.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn集約.UseVisualStyleBackColor = true;
            this.btn集約.Name = "btn集約";
            this.btn集約.TabIndex = 21;
            this.btn集約.Click += new System.EventHandler(this.btn集約_Click);
            // 
            // btnインデックス再構築
            // 
            this.btnインデックス再構築.Location = new System.Drawing.Point(186, 26);
            this.btnインデックス再構築.Size = new System.Drawing.Size(164, 40);
            this.btnインデックス再構築.Text = "インデックスの再構築";
            this.btnインデックス再構築.Image = global::KdbCsvDataHealth.Properties.Resources.FilteredObject_13400_32x;
            this.btnインデックス再構築.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnインデックス再構築.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnインデックス再構築.UseVisualStyleBackColor = true;
            this.btnインデックス再構築.Name = "btnインデックス再構築";
            this.btnインデックス再構築.TabIndex = 22;
            this.btnインデックス再構築.Click += new System.EventHandler(this.btnインデックス再構築_Click);
            // 
            // gbエクセル
            // 
            this.gbエクセル.Controls.Add(this.btnエクセル);
            this.gbエクセル.Controls.Add(this.btnアドイン有効);
            this.gbエクセル.Controls.Add(this.btnアドイン無効);
            this.gbエクセル.Location = new System.Drawing.Point(456, 340);
            this.gbエクセル.Size = new System.Drawing.Size(384, 80);
            this.gbエクセル.TabStop = false;
            this.gbエクセル.Text = "エクセル";
            this.gbエクセル.Name = "gbエクセル";
            this.gbエクセル.TabIndex = 23;
            // 
            // btnエクセル
            // 
            this.btnエクセル.Location = new System.Drawing.Point(10, 26);
            this.btnエクセル.Size = new System.Drawing.Size(160, 40);
            this.btnエクセル.Text = "エクセルに貼り付け";
            this.btnエクセル.Image = global::KdbCsvDataHealth.Properties.Resources.Office_Excel_Application_32xMD;
            this.btnエクセル.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnエクセル.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnエクセル.UseVisualStyleBackColor = true;
            this.btnエクセル.Name = "btnエクセル";
            this.btnエクセル.TabIndex = 24;
            this.btnエクセル.Click += new System.EventHandler(this.btnエクセル_Click);
            // 
            // btnアドイン有効
            // 
            this.btnアドイン有効.Location = new System.Drawing.Point(176, 26);
            this.btnアドイン有効.Size = new System.Drawing.Size(100, 40);
            this.btnアドイン有効.Text = "アドイン有効";
            this.btnアドイン有効.UseVisualStyleBackColor = true;
            this.btnアドイン有効.Name = "btnアドイン有効";
            this.btnアドイン有効.TabIndex = 25;
            this.btnアドイン有効.Click += new System.EventHandler(this.btnアドイン有効_Click);
            // 
            // btnアドイン無効
            // 
            this.btnアドイン無効.Location = new System.Drawing.Point(282, 26);
            this.btnアドイン無効.Size = new System.Drawing.Size(92, 40);
            this.btnアドイン無効.Text = "アドイン無効";
            this.btnアドイン無効.UseVisualStyleBackColor = true;
            this.btnアドイン無効.Name = "btnアドイン無効";
            this.btnアドイン無効.TabIndex = 26;
            this.btnアドイン無効.Click += new System.EventHandler(this.btnアドイン無効_Click);
            // 
            // pbTFParser
            // 
            this.pbTFParser.Location = new System.Drawing.Point(88, 430);
            this.pbTFParser.Size = new System.Drawing.Size(752, 20);
            this.pbTFParser.Name = "pbTFParser";
            this.pbTFParser.TabIndex = 27;
            // 
            // lstMessage
            // 
            this.lstMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMessage.HorizontalScrollbar = true;
            this.lstMessage.IntegralHeight = false;
            this.lstMessage.Location = new System.Drawing.Point(88, 458);
            this.lstMessage.Size = new System.Drawing.Size(752, 150);
            this.lstMessage.Name = "lstMessage";
            this.lstMessage.TabIndex = 28;
            // 
            // btn閉じる
            // 
            this.btn閉じる.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn閉じる.Location = new System.Drawing.Point(740, 618);
            this.btn閉じる.Size = new System.Drawing.Size(100, 36);
            this.btn閉じる.Text = "閉じる";
            this.btn閉じる.UseVisualStyleBackColor = true;
            this.btn閉じる.Name = "btn閉じる";
            this.btn閉じる.TabIndex = 29;
            this.btn閉じる.Click += new System.EventHandler(this.btn閉じる_Click);
            // 
            // FormDataHelth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 664);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.lbl保険者番号);
            this.Controls.Add(this.lbl保険者名);
            this.Controls.Add(this.lblフォルダ);
            this.Controls.Add(this.txtフォルダ);
            this.Controls.Add(this.btnフォルダ選択);
            this.Controls.Add(this.gb疾病管理一覧);
            this.Controls.Add(this.gb被保険者管理台帳);
            this.Controls.Add(this.gb集約);
            this.Controls.Add(this.gbエクセル);
            this.Controls.Add(this.pbTFParser);
            this.Controls.Add(this.lstMessage);
            this.Controls.Add(this.btn閉じる);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormDataHelth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDataHelth";
            this.Load += new System.EventHandler(this.FormDataHelth_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.gb疾病管理一覧.ResumeLayout(false);
            this.gb被保険者管理台帳.ResumeLayout(false);
            this.gb集約.ResumeLayout(false);
            this.gbエクセル.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Label lblpl保険者番号;
        private System.Windows.Forms.Label lblpl保険者名;
        private System.Windows.Forms.Label lblplVersion;
        private System.Windows.Forms.Label lbl保険者番号;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.Label lblフォルダ;
        private System.Windows.Forms.TextBox txtフォルダ;
        private System.Windows.Forms.Button btnフォルダ選択;
        private System.Windows.Forms.GroupBox gb疾病管理一覧;
        private System.Windows.Forms.Button btn糖尿病;
        private System.Windows.Forms.Button btn脳卒中;
        private System.Windows.Forms.Button btn虚血性心疾患;
        private System.Windows.Forms.Button btn高血圧症;
        private System.Windows.Forms.Button btn脂質異常症;
        private System.Windows.Forms.Button btn慢性腎臓病;
        private System.Windows.Forms.GroupBox gb被保険者管理台帳;
        private System.Windows.Forms.Button btn被保険者管理台帳;
        private System.Windows.Forms.GroupBox gb集約;
        private System.Windows.Forms.Button btn集約;
        private System.Windows.Forms.Button btnインデックス再構築;
        private System.Windows.Forms.GroupBox gbエクセル;
        private System.Windows.Forms.Button btnエクセル;
        private System.Windows.Forms.Button btnアドイン有効;
        private System.Windows.Forms.Button btnアドイン無効;
        private System.Windows.Forms.ProgressBar pbTFParser;
        private System.Windows.Forms.ListBox lstMessage;
        private System.Windows.Forms.Button btn閉じる;
    }
}
