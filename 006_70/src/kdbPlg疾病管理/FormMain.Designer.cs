using System.Drawing;
using System.Windows.Forms;

namespace kdbPlg疾病管理
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblDesc;
        private Label lblTitle;
        private Panel pnlLeft;
        private Label lblpl保険者番号;
        private Label lbl保険者番号;
        private mm50toolbox.ucHelp ucHelp1;
        private Label lblplVersion;
        private Label lblEmblem;
        private Label lblpl保険者名;
        private Label lbl保険者名;
        private Label lblKDB_コピー_1;
        private Button btnKdb_Copy;
        private GroupBox gb疾病管理KDBコピー;
        private Label lblKDB_コピー_2;
        private Button btnKdb_Delete;
        private CheckBox chkKdb_Delete;
        private Label lblKDB_コピー_3;
        private GroupBox gb疾病管理MMコピー;
        private Label lbl年度選択_MM_クリア_1;
        private DataGridView dgv疾病管理MMクリア;
        private Button btnMm_Delete;
        private CheckBox chkMm_Delete;
        private Label lblMm団体名;
        private Label lblplMm団体名;
        private Label lbl年度選択_MM_クリア_2;
        private DataGridView dgv疾病管理KDBクリア;
        private Button btnExcelOut;
        private Button btnTblCleate;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.lblKDB_コピー_1 = new System.Windows.Forms.Label();
            this.btnKdb_Copy = new System.Windows.Forms.Button();
            this.gb疾病管理KDBコピー = new System.Windows.Forms.GroupBox();
            this.dgv疾病管理KDBクリア = new System.Windows.Forms.DataGridView();
            this.lblKDB_コピー_3 = new System.Windows.Forms.Label();
            this.lblKDB_コピー_2 = new System.Windows.Forms.Label();
            this.btnKdb_Delete = new System.Windows.Forms.Button();
            this.chkKdb_Delete = new System.Windows.Forms.CheckBox();
            this.lblEmblem = new System.Windows.Forms.Label();
            this.gb疾病管理MMコピー = new System.Windows.Forms.GroupBox();
            this.lbl年度選択_MM_クリア_2 = new System.Windows.Forms.Label();
            this.lblMm団体名 = new System.Windows.Forms.Label();
            this.lblplMm団体名 = new System.Windows.Forms.Label();
            this.lbl年度選択_MM_クリア_1 = new System.Windows.Forms.Label();
            this.dgv疾病管理MMクリア = new System.Windows.Forms.DataGridView();
            this.btnMm_Delete = new System.Windows.Forms.Button();
            this.chkMm_Delete = new System.Windows.Forms.CheckBox();
            this.btnExcelOut = new System.Windows.Forms.Button();
            this.btnTblCleate = new System.Windows.Forms.Button();
            this.pnlLeft.SuspendLayout();
            this.gb疾病管理KDBコピー.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv疾病管理KDBクリア)).BeginInit();
            this.gb疾病管理MMコピー.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv疾病管理MMクリア)).BeginInit();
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
            this.pnlLeft.Size = new System.Drawing.Size(80, 472);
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
            this.lblplVersion.Location = new System.Drawing.Point(-2, 452);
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
            this.ucHelp1.Location = new System.Drawing.Point(642, 0);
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
            this.lbl保険者名.AutoEllipsis = true;
            this.lbl保険者名.Location = new System.Drawing.Point(84, 118);
            this.lbl保険者名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl保険者名.Size = new System.Drawing.Size(564, 19);
            this.lbl保険者名.TabIndex = 87;
            this.lbl保険者名.Text = "保険者名保険者名保険者名";
            // 
            // lblKDB_コピー_1
            // 
            this.lblKDB_コピー_1.AutoSize = true;
            this.lblKDB_コピー_1.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKDB_コピー_1.Location = new System.Drawing.Point(7, 30);
            this.lblKDB_コピー_1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKDB_コピー_1.Name = "lblKDB_コピー_1";
            this.lblKDB_コピー_1.Size = new System.Drawing.Size(192, 17);
            this.lblKDB_コピー_1.TabIndex = 94;
            this.lblKDB_コピー_1.Text = "KDBの疾病管理一覧を削除または";
            // 
            // btnKdb_Copy
            // 
            this.btnKdb_Copy.Location = new System.Drawing.Point(338, 296);
            this.btnKdb_Copy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnKdb_Copy.Name = "btnKdb_Copy";
            this.btnKdb_Copy.Size = new System.Drawing.Size(96, 65);
            this.btnKdb_Copy.TabIndex = 204;
            this.btnKdb_Copy.Text = "→\r\n全年度\r\nコピー";
            this.btnKdb_Copy.UseVisualStyleBackColor = true;
            this.btnKdb_Copy.Click += new System.EventHandler(this.btnKdbCopy_Click);
            // 
            // gb疾病管理KDBコピー
            // 
            this.gb疾病管理KDBコピー.Controls.Add(this.dgv疾病管理KDBクリア);
            this.gb疾病管理KDBコピー.Controls.Add(this.lblKDB_コピー_3);
            this.gb疾病管理KDBコピー.Controls.Add(this.lblKDB_コピー_1);
            this.gb疾病管理KDBコピー.Controls.Add(this.lblKDB_コピー_2);
            this.gb疾病管理KDBコピー.Controls.Add(this.btnKdb_Delete);
            this.gb疾病管理KDBコピー.Controls.Add(this.chkKdb_Delete);
            this.gb疾病管理KDBコピー.Location = new System.Drawing.Point(88, 154);
            this.gb疾病管理KDBコピー.Name = "gb疾病管理KDBコピー";
            this.gb疾病管理KDBコピー.Size = new System.Drawing.Size(244, 347);
            this.gb疾病管理KDBコピー.TabIndex = 200;
            this.gb疾病管理KDBコピー.TabStop = false;
            this.gb疾病管理KDBコピー.Text = "KDB疾病管理一覧";
            // 
            // dgv疾病管理KDBクリア
            // 
            this.dgv疾病管理KDBクリア.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv疾病管理KDBクリア.Location = new System.Drawing.Point(10, 98);
            this.dgv疾病管理KDBクリア.Name = "dgv疾病管理KDBクリア";
            this.dgv疾病管理KDBクリア.RowTemplate.Height = 21;
            this.dgv疾病管理KDBクリア.Size = new System.Drawing.Size(226, 148);
            this.dgv疾病管理KDBクリア.TabIndex = 201;
            // 
            // lblKDB_コピー_3
            // 
            this.lblKDB_コピー_3.AutoSize = true;
            this.lblKDB_コピー_3.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKDB_コピー_3.Location = new System.Drawing.Point(7, 62);
            this.lblKDB_コピー_3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKDB_コピー_3.Name = "lblKDB_コピー_3";
            this.lblKDB_コピー_3.Size = new System.Drawing.Size(113, 17);
            this.lblKDB_コピー_3.TabIndex = 202;
            this.lblKDB_コピー_3.Text = "上書きコピーします。";
            // 
            // lblKDB_コピー_2
            // 
            this.lblKDB_コピー_2.AutoSize = true;
            this.lblKDB_コピー_2.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKDB_コピー_2.Location = new System.Drawing.Point(7, 45);
            this.lblKDB_コピー_2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKDB_コピー_2.Name = "lblKDB_コピー_2";
            this.lblKDB_コピー_2.Size = new System.Drawing.Size(180, 17);
            this.lblKDB_コピー_2.TabIndex = 99;
            this.lblKDB_コピー_2.Text = "マルチマーカーの疾病管理連携へ";
            // 
            // btnKdb_Delete
            // 
            this.btnKdb_Delete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnKdb_Delete.Location = new System.Drawing.Point(10, 253);
            this.btnKdb_Delete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnKdb_Delete.Name = "btnKdb_Delete";
            this.btnKdb_Delete.Size = new System.Drawing.Size(96, 54);
            this.btnKdb_Delete.TabIndex = 202;
            this.btnKdb_Delete.Text = "全年度\r\n削除";
            this.btnKdb_Delete.UseVisualStyleBackColor = true;
            this.btnKdb_Delete.Click += new System.EventHandler(this.btnKdb_Delete_Click);
            // 
            // chkKdb_Delete
            // 
            this.chkKdb_Delete.AutoSize = true;
            this.chkKdb_Delete.Location = new System.Drawing.Point(10, 315);
            this.chkKdb_Delete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkKdb_Delete.Name = "chkKdb_Delete";
            this.chkKdb_Delete.Size = new System.Drawing.Size(88, 23);
            this.chkKdb_Delete.TabIndex = 203;
            this.chkKdb_Delete.Text = "削除許可";
            this.chkKdb_Delete.UseVisualStyleBackColor = true;
            this.chkKdb_Delete.CheckStateChanged += new System.EventHandler(this.chkKdb_Delete_CheckStateChanged);
            // 
            // lblEmblem
            // 
            this.lblEmblem.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.lblEmblem.Font = new System.Drawing.Font("MS UI Gothic", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblEmblem.Image = global::kdbPlg疾病管理.Properties.Resources.Move;
            this.lblEmblem.Location = new System.Drawing.Point(0, 0);
            this.lblEmblem.Name = "lblEmblem";
            this.lblEmblem.Size = new System.Drawing.Size(80, 80);
            this.lblEmblem.TabIndex = 86;
            this.lblEmblem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gb疾病管理MMコピー
            // 
            this.gb疾病管理MMコピー.Controls.Add(this.lbl年度選択_MM_クリア_2);
            this.gb疾病管理MMコピー.Controls.Add(this.lblMm団体名);
            this.gb疾病管理MMコピー.Controls.Add(this.lblplMm団体名);
            this.gb疾病管理MMコピー.Controls.Add(this.lbl年度選択_MM_クリア_1);
            this.gb疾病管理MMコピー.Controls.Add(this.dgv疾病管理MMクリア);
            this.gb疾病管理MMコピー.Controls.Add(this.btnMm_Delete);
            this.gb疾病管理MMコピー.Controls.Add(this.chkMm_Delete);
            this.gb疾病管理MMコピー.Location = new System.Drawing.Point(440, 154);
            this.gb疾病管理MMコピー.Name = "gb疾病管理MMコピー";
            this.gb疾病管理MMコピー.Size = new System.Drawing.Size(239, 347);
            this.gb疾病管理MMコピー.TabIndex = 205;
            this.gb疾病管理MMコピー.TabStop = false;
            this.gb疾病管理MMコピー.Text = "マルチマーカー疾病管理連携クリア";
            // 
            // lbl年度選択_MM_クリア_2
            // 
            this.lbl年度選択_MM_クリア_2.AutoSize = true;
            this.lbl年度選択_MM_クリア_2.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl年度選択_MM_クリア_2.Location = new System.Drawing.Point(3, 47);
            this.lbl年度選択_MM_クリア_2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年度選択_MM_クリア_2.Name = "lbl年度選択_MM_クリア_2";
            this.lbl年度選択_MM_クリア_2.Size = new System.Drawing.Size(161, 17);
            this.lbl年度選択_MM_クリア_2.TabIndex = 209;
            this.lbl年度選択_MM_クリア_2.Text = "疾病管理連携を削除します。";
            // 
            // lblMm団体名
            // 
            this.lblMm団体名.AutoEllipsis = true;
            this.lblMm団体名.Location = new System.Drawing.Point(64, 76);
            this.lblMm団体名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMm団体名.Name = "lblMm団体名";
            this.lblMm団体名.Size = new System.Drawing.Size(167, 19);
            this.lblMm団体名.TabIndex = 206;
            this.lblMm団体名.Text = "団体名団体名団体名";
            // 
            // lblplMm団体名
            // 
            this.lblplMm団体名.AutoSize = true;
            this.lblplMm団体名.Location = new System.Drawing.Point(2, 76);
            this.lblplMm団体名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblplMm団体名.Name = "lblplMm団体名";
            this.lblplMm団体名.Size = new System.Drawing.Size(54, 19);
            this.lblplMm団体名.TabIndex = 77;
            this.lblplMm団体名.Text = "団体名";
            // 
            // lbl年度選択_MM_クリア_1
            // 
            this.lbl年度選択_MM_クリア_1.AutoSize = true;
            this.lbl年度選択_MM_クリア_1.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl年度選択_MM_クリア_1.Location = new System.Drawing.Point(3, 30);
            this.lbl年度選択_MM_クリア_1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl年度選択_MM_クリア_1.Name = "lbl年度選択_MM_クリア_1";
            this.lbl年度選択_MM_クリア_1.Size = new System.Drawing.Size(173, 17);
            this.lbl年度選択_MM_クリア_1.TabIndex = 94;
            this.lbl年度選択_MM_クリア_1.Text = "選択した年度のマルチマーカーの";
            // 
            // dgv疾病管理MMクリア
            // 
            this.dgv疾病管理MMクリア.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv疾病管理MMクリア.Location = new System.Drawing.Point(6, 98);
            this.dgv疾病管理MMクリア.Name = "dgv疾病管理MMクリア";
            this.dgv疾病管理MMクリア.RowTemplate.Height = 21;
            this.dgv疾病管理MMクリア.Size = new System.Drawing.Size(226, 148);
            this.dgv疾病管理MMクリア.TabIndex = 206;
            // 
            // btnMm_Delete
            // 
            this.btnMm_Delete.Location = new System.Drawing.Point(6, 253);
            this.btnMm_Delete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnMm_Delete.Name = "btnMm_Delete";
            this.btnMm_Delete.Size = new System.Drawing.Size(96, 54);
            this.btnMm_Delete.TabIndex = 207;
            this.btnMm_Delete.Text = "選択年度\r\n削除";
            this.btnMm_Delete.UseVisualStyleBackColor = true;
            this.btnMm_Delete.Click += new System.EventHandler(this.btnMm_Delete_Click);
            // 
            // chkMm_Delete
            // 
            this.chkMm_Delete.AutoSize = true;
            this.chkMm_Delete.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMm_Delete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkMm_Delete.Location = new System.Drawing.Point(6, 315);
            this.chkMm_Delete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkMm_Delete.Name = "chkMm_Delete";
            this.chkMm_Delete.Size = new System.Drawing.Size(88, 23);
            this.chkMm_Delete.TabIndex = 208;
            this.chkMm_Delete.Text = "削除許可";
            this.chkMm_Delete.UseVisualStyleBackColor = true;
            this.chkMm_Delete.CheckStateChanged += new System.EventHandler(this.chkMm_Delete_CheckStateChanged);
            // 
            // btnExcelOut
            // 
            this.btnExcelOut.Location = new System.Drawing.Point(582, 509);
            this.btnExcelOut.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExcelOut.Name = "btnExcelOut";
            this.btnExcelOut.Size = new System.Drawing.Size(99, 51);
            this.btnExcelOut.TabIndex = 209;
            this.btnExcelOut.Text = "突合情報Excel出力";
            this.btnExcelOut.UseVisualStyleBackColor = true;
            this.btnExcelOut.Click += new System.EventHandler(this.btnExcelOut_Click);
            // 
            // btnTblCleate
            // 
            this.btnTblCleate.Location = new System.Drawing.Point(473, 509);
            this.btnTblCleate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnTblCleate.Name = "btnTblCleate";
            this.btnTblCleate.Size = new System.Drawing.Size(94, 51);
            this.btnTblCleate.TabIndex = 208;
            this.btnTblCleate.Text = "突合情報をリセットします";
            this.btnTblCleate.UseVisualStyleBackColor = true;
            this.btnTblCleate.Click += new System.EventHandler(this.btnTblCleate_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 561);
            this.Controls.Add(this.btnExcelOut);
            this.Controls.Add(this.btnTblCleate);
            this.Controls.Add(this.gb疾病管理MMコピー);
            this.Controls.Add(this.gb疾病管理KDBコピー);
            this.Controls.Add(this.lbl保険者名);
            this.Controls.Add(this.lblEmblem);
            this.Controls.Add(this.ucHelp1);
            this.Controls.Add(this.lbl保険者番号);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.btnKdb_Copy);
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
            this.gb疾病管理KDBコピー.ResumeLayout(false);
            this.gb疾病管理KDBコピー.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv疾病管理KDBクリア)).EndInit();
            this.gb疾病管理MMコピー.ResumeLayout(false);
            this.gb疾病管理MMコピー.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv疾病管理MMクリア)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
