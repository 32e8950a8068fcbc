using System.Windows.Forms;

namespace mm50PlgSvMyData
{
    partial class FormMain : Form
    {
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Label lblpl団体;
        private System.Windows.Forms.Label label団体;
        private mm50toolbox.ucHelp ucHelp1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblplカテゴリ名;
        private System.Windows.Forms.ToolTip toolTip1;
        private mm50toolbox.ucVersion ucVersion1;
        private System.Windows.Forms.Label lblpl内容;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCategory;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.CheckBox chkDelete;
        private System.Windows.Forms.Label lblpl説明;
        private System.Windows.Forms.TextBox txtExplanation;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridView dgvマイデータ管理詳細;
        private System.Windows.Forms.Button btn上矢印;
        private System.Windows.Forms.Button btn下矢印;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcマイ管詳_項目名;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcマイ管詳_型_文字列;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcマイ管詳_メモ;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcマイ管詳_表示順;
        private Button btnエクセル出力;
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.lblpl説明 = new System.Windows.Forms.Label();
            this.lblpl内容 = new System.Windows.Forms.Label();
            this.ucVersion1 = new mm50toolbox.ucVersion();
            this.lblplカテゴリ名 = new System.Windows.Forms.Label();
            this.lblpl団体 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label団体 = new System.Windows.Forms.Label();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtCategory = new System.Windows.Forms.TextBox();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.txtExplanation = new System.Windows.Forms.TextBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.dgvマイデータ管理詳細 = new System.Windows.Forms.DataGridView();
            this.dgvcマイ管詳_項目名 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcマイ管詳_型_文字列 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcマイ管詳_メモ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcマイ管詳_表示順 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn上矢印 = new System.Windows.Forms.Button();
            this.btn下矢印 = new System.Windows.Forms.Button();
            this.btnエクセル出力 = new System.Windows.Forms.Button();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvマイデータ管理詳細)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDesc
            // 
            this.labelDesc.AutoSize = true;
            this.labelDesc.Location = new System.Drawing.Point(88, 48);
            this.labelDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(61, 19);
            this.labelDesc.TabIndex = 100;
            this.labelDesc.Text = "(説明）";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Meiryo UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(82, 0);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(176, 41);
            this.labelTitle.TabIndex = 101;
            this.labelTitle.Text = "（タイトル）";
            // 
            // panelLeft
            // 
            this.panelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelLeft.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelLeft.Controls.Add(this.lblpl説明);
            this.panelLeft.Controls.Add(this.lblpl内容);
            this.panelLeft.Controls.Add(this.ucVersion1);
            this.panelLeft.Controls.Add(this.lblplカテゴリ名);
            this.panelLeft.Controls.Add(this.lblpl団体);
            this.panelLeft.Location = new System.Drawing.Point(0, 80);
            this.panelLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(80, 488);
            this.panelLeft.TabIndex = 102;
            // 
            // lblpl説明
            // 
            this.lblpl説明.AutoSize = true;
            this.lblpl説明.Location = new System.Drawing.Point(0, 62);
            this.lblpl説明.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl説明.Name = "lblpl説明";
            this.lblpl説明.Size = new System.Drawing.Size(39, 19);
            this.lblpl説明.TabIndex = 103;
            this.lblpl説明.Text = "説明";
            // 
            // lblpl内容
            // 
            this.lblpl内容.AutoSize = true;
            this.lblpl内容.Location = new System.Drawing.Point(0, 134);
            this.lblpl内容.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl内容.Name = "lblpl内容";
            this.lblpl内容.Size = new System.Drawing.Size(39, 19);
            this.lblpl内容.TabIndex = 104;
            this.lblpl内容.Text = "内容";
            // 
            // ucVersion1
            // 
            this.ucVersion1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucVersion1.Location = new System.Drawing.Point(0, 445);
            this.ucVersion1.Margin = new System.Windows.Forms.Padding(4);
            this.ucVersion1.Name = "ucVersion1";
            this.ucVersion1.Size = new System.Drawing.Size(81, 30);
            this.ucVersion1.TabIndex = 105;
            // 
            // lblplカテゴリ名
            // 
            this.lblplカテゴリ名.AutoSize = true;
            this.lblplカテゴリ名.Location = new System.Drawing.Point(0, 30);
            this.lblplカテゴリ名.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblplカテゴリ名.Name = "lblplカテゴリ名";
            this.lblplカテゴリ名.Size = new System.Drawing.Size(67, 19);
            this.lblplカテゴリ名.TabIndex = 106;
            this.lblplカテゴリ名.Text = "カテゴリ名";
            // 
            // lblpl団体
            // 
            this.lblpl団体.AutoSize = true;
            this.lblpl団体.Location = new System.Drawing.Point(0, 0);
            this.lblpl団体.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblpl団体.Name = "lblpl団体";
            this.lblpl団体.Size = new System.Drawing.Size(39, 19);
            this.lblpl団体.TabIndex = 107;
            this.lblpl団体.Text = "団体";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(654, 112);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 19);
            this.label1.TabIndex = 108;
            this.label1.Text = "略称";
            // 
            // label団体
            // 
            this.label団体.AutoSize = true;
            this.label団体.Location = new System.Drawing.Point(87, 80);
            this.label団体.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label団体.Name = "label団体";
            this.label団体.Size = new System.Drawing.Size(54, 19);
            this.label団体.TabIndex = 109;
            this.label団体.Text = "＊＊＊";
            // 
            // ucHelp1
            // 
            this.ucHelp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp1.Location = new System.Drawing.Point(730, 0);
            this.ucHelp1.Margin = new System.Windows.Forms.Padding(4);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmTitle = "腎機能";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.Size = new System.Drawing.Size(54, 61);
            this.ucHelp1.TabIndex = 110;
            // 
            // txtCategory
            // 
            this.txtCategory.Enabled = false;
            this.txtCategory.Location = new System.Drawing.Point(90, 109);
            this.txtCategory.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCategory.Name = "txtCategory";
            this.txtCategory.Size = new System.Drawing.Size(520, 27);
            this.txtCategory.TabIndex = 111;
            this.txtCategory.Text = "あああああああああああああああああああいあああああああああああああああああああう";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Enabled = false;
            this.txtPrefix.Location = new System.Drawing.Point(697, 109);
            this.txtPrefix.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(80, 27);
            this.txtPrefix.TabIndex = 112;
            this.txtPrefix.Text = "あああい";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(681, 216);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(96, 40);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // chkDelete
            // 
            this.chkDelete.AutoSize = true;
            this.chkDelete.Location = new System.Drawing.Point(684, 534);
            this.chkDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.Size = new System.Drawing.Size(88, 23);
            this.chkDelete.TabIndex = 6;
            this.chkDelete.Text = "削除許可";
            this.chkDelete.UseVisualStyleBackColor = true;
            this.chkDelete.CheckStateChanged += new System.EventHandler(this.chkDelete_CheckStateChanged);
            // 
            // txtExplanation
            // 
            this.txtExplanation.Enabled = false;
            this.txtExplanation.Location = new System.Drawing.Point(89, 144);
            this.txtExplanation.Multiline = true;
            this.txtExplanation.Name = "txtExplanation";
            this.txtExplanation.Size = new System.Drawing.Size(688, 64);
            this.txtExplanation.TabIndex = 115;
            this.txtExplanation.Text = "あああああああああいあああああああああいあああああああああいあああああああああいあああああああああいあああああああああいあああああああああいあああああああああいあああああああああいあああああああああう";
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(681, 264);
            this.btnModify.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(96, 40);
            this.btnModify.TabIndex = 2;
            this.btnModify.Text = "変更";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(681, 491);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(96, 40);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgvマイデータ管理詳細
            // 
            this.dgvマイデータ管理詳細.AllowUserToAddRows = false;
            this.dgvマイデータ管理詳細.AllowUserToDeleteRows = false;
            this.dgvマイデータ管理詳細.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvマイデータ管理詳細.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcマイ管詳_項目名,
            this.dgvcマイ管詳_型_文字列,
            this.dgvcマイ管詳_メモ,
            this.dgvcマイ管詳_表示順});
            this.dgvマイデータ管理詳細.Location = new System.Drawing.Point(89, 216);
            this.dgvマイデータ管理詳細.MultiSelect = false;
            this.dgvマイデータ管理詳細.Name = "dgvマイデータ管理詳細";
            this.dgvマイデータ管理詳細.ReadOnly = true;
            this.dgvマイデータ管理詳細.RowTemplate.Height = 21;
            this.dgvマイデータ管理詳細.Size = new System.Drawing.Size(585, 337);
            this.dgvマイデータ管理詳細.TabIndex = 0;
            // 
            // dgvcマイ管詳_項目名
            // 
            this.dgvcマイ管詳_項目名.HeaderText = "項目名";
            this.dgvcマイ管詳_項目名.Name = "dgvcマイ管詳_項目名";
            this.dgvcマイ管詳_項目名.ReadOnly = true;
            this.dgvcマイ管詳_項目名.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcマイ管詳_型_文字列
            // 
            this.dgvcマイ管詳_型_文字列.HeaderText = "型";
            this.dgvcマイ管詳_型_文字列.Name = "dgvcマイ管詳_型_文字列";
            this.dgvcマイ管詳_型_文字列.ReadOnly = true;
            this.dgvcマイ管詳_型_文字列.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcマイ管詳_メモ
            // 
            this.dgvcマイ管詳_メモ.HeaderText = "メモ";
            this.dgvcマイ管詳_メモ.Name = "dgvcマイ管詳_メモ";
            this.dgvcマイ管詳_メモ.ReadOnly = true;
            this.dgvcマイ管詳_メモ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcマイ管詳_表示順
            // 
            this.dgvcマイ管詳_表示順.HeaderText = "表示順";
            this.dgvcマイ管詳_表示順.Name = "dgvcマイ管詳_表示順";
            this.dgvcマイ管詳_表示順.ReadOnly = true;
            this.dgvcマイ管詳_表示順.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::mm50PlgSvMyData.Properties.Resources.EntityDataModel_NewEntityModelService;
            this.pictureBox1.Location = new System.Drawing.Point(32, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 54);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 119;
            this.pictureBox1.TabStop = false;
            // 
            // btn上矢印
            // 
            this.btn上矢印.Location = new System.Drawing.Point(681, 329);
            this.btn上矢印.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn上矢印.Name = "btn上矢印";
            this.btn上矢印.Size = new System.Drawing.Size(96, 40);
            this.btn上矢印.TabIndex = 3;
            this.btn上矢印.Text = "▲";
            this.btn上矢印.UseVisualStyleBackColor = true;
            this.btn上矢印.Click += new System.EventHandler(this.btn上矢印_Click);
            // 
            // btn下矢印
            // 
            this.btn下矢印.Location = new System.Drawing.Point(681, 369);
            this.btn下矢印.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn下矢印.Name = "btn下矢印";
            this.btn下矢印.Size = new System.Drawing.Size(96, 40);
            this.btn下矢印.TabIndex = 4;
            this.btn下矢印.Text = "▼";
            this.btn下矢印.UseVisualStyleBackColor = true;
            this.btn下矢印.Click += new System.EventHandler(this.btn下矢印_Click);
            // 
            // btnエクセル出力
            // 
            this.btnエクセル出力.Location = new System.Drawing.Point(681, 430);
            this.btnエクセル出力.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnエクセル出力.Name = "btnエクセル出力";
            this.btnエクセル出力.Size = new System.Drawing.Size(96, 40);
            this.btnエクセル出力.TabIndex = 5;
            this.btnエクセル出力.Text = "エクセル出力";
            this.btnエクセル出力.UseVisualStyleBackColor = true;
            this.btnエクセル出力.Click += new System.EventHandler(this.btnエクセル出力_Click);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.btnエクセル出力);
            this.Controls.Add(this.btn下矢印);
            this.Controls.Add(this.btn上矢印);
            this.Controls.Add(this.dgvマイデータ管理詳細);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.txtExplanation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.txtCategory);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ucHelp1);
            this.Controls.Add(this.label団体);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.panelLeft);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "（タイトル）";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvマイデータ管理詳細)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
