namespace mm50SimpleList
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.lbl条件 = new System.Windows.Forms.Label();
            this.lbl件数 = new System.Windows.Forms.Label();
            this.lbl氏名 = new System.Windows.Forms.Label();
            this.btn全選択 = new System.Windows.Forms.Button();
            this.btn全解除 = new System.Windows.Forms.Button();
            this.btn印刷 = new System.Windows.Forms.Button();
            this.btn設定 = new System.Windows.Forms.Button();
            this.btn閉じる = new System.Windows.Forms.Button();
            this.flowプラグイン = new System.Windows.Forms.FlowLayoutPanel();
            this.ucHelp1 = new mm50toolbox.ucHelp();
            this.panelRight = new System.Windows.Forms.Panel();
            this.grpフラグ = new System.Windows.Forms.GroupBox();
            this.chkフラグ保健指導 = new System.Windows.Forms.CheckBox();
            this.chkフラグレセプト = new System.Windows.Forms.CheckBox();
            this.chkフラグ重症化予防 = new System.Windows.Forms.CheckBox();
            this.grp表示項目 = new System.Windows.Forms.GroupBox();
            this.rdo標準 = new System.Windows.Forms.RadioButton();
            this.chk住所 = new System.Windows.Forms.CheckBox();
            this.chk保健指導 = new System.Windows.Forms.CheckBox();
            this.chk疾病一覧 = new System.Windows.Forms.CheckBox();
            this.rdo列順 = new System.Windows.Forms.RadioButton();
            this.cmb列順 = new System.Windows.Forms.ComboBox();
            this.btn適用 = new System.Windows.Forms.Button();
            this.btn列順編集 = new System.Windows.Forms.Button();
            this.dgv一覧 = new System.Windows.Forms.DataGridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelTop.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.grpフラグ.SuspendLayout();
            this.grp表示項目.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv一覧)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lbl条件);
            this.panelTop.Controls.Add(this.lbl件数);
            this.panelTop.Controls.Add(this.lbl氏名);
            this.panelTop.Controls.Add(this.btn全選択);
            this.panelTop.Controls.Add(this.btn全解除);
            this.panelTop.Controls.Add(this.btn印刷);
            this.panelTop.Controls.Add(this.flowプラグイン);
            this.panelTop.Controls.Add(this.btn設定);
            this.panelTop.Controls.Add(this.btn閉じる);
            this.panelTop.Controls.Add(this.ucHelp1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 96);
            this.panelTop.TabIndex = 0;
            // 
            // lbl条件
            // 
            this.lbl条件.AutoSize = true;
            this.lbl条件.Font = new System.Drawing.Font("Meiryo UI", 11F, System.Drawing.FontStyle.Bold);
            this.lbl条件.Location = new System.Drawing.Point(8, 8);
            this.lbl条件.Name = "lbl条件";
            this.lbl条件.Text = "";
            // 
            // lbl件数
            // 
            this.lbl件数.AutoSize = true;
            this.lbl件数.Location = new System.Drawing.Point(8, 36);
            this.lbl件数.Name = "lbl件数";
            this.lbl件数.Text = "0件";
            // 
            // lbl氏名
            // 
            this.lbl氏名.AutoSize = true;
            this.lbl氏名.Location = new System.Drawing.Point(8, 66);
            this.lbl氏名.Name = "lbl氏名";
            this.lbl氏名.Text = "";
            // 
            // btn全選択
            // 
            this.btn全選択.Location = new System.Drawing.Point(90, 30);
            this.btn全選択.Name = "btn全選択";
            this.btn全選択.Size = new System.Drawing.Size(80, 26);
            this.btn全選択.TabIndex = 1;
            this.btn全選択.Text = "すべて☑";
            this.btn全選択.UseVisualStyleBackColor = true;
            this.btn全選択.Click += new System.EventHandler(this.btn全選択_Click);
            // 
            // btn全解除
            // 
            this.btn全解除.Location = new System.Drawing.Point(176, 30);
            this.btn全解除.Name = "btn全解除";
            this.btn全解除.Size = new System.Drawing.Size(80, 26);
            this.btn全解除.TabIndex = 2;
            this.btn全解除.Text = "☑を外す";
            this.btn全解除.UseVisualStyleBackColor = true;
            this.btn全解除.Click += new System.EventHandler(this.btn全解除_Click);
            // 
            // btn印刷
            // 
            this.btn印刷.Image = global::mm50SimpleList.Properties.Resources.Reports_collapsed_12995_32x;
            this.btn印刷.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn印刷.Location = new System.Drawing.Point(270, 22);
            this.btn印刷.Name = "btn印刷";
            this.btn印刷.Size = new System.Drawing.Size(110, 40);
            this.btn印刷.TabIndex = 3;
            this.btn印刷.Text = "帳票印刷";
            this.btn印刷.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn印刷.UseVisualStyleBackColor = true;
            this.toolTip1.SetToolTip(this.btn印刷, "☑した健診データを一覧の並びで帳票印刷します。");
            this.btn印刷.Click += new System.EventHandler(this.btn印刷_Click);
            // 
            // flowプラグイン
            // 
            this.flowプラグイン.Location = new System.Drawing.Point(386, 20);
            this.flowプラグイン.Name = "flowプラグイン";
            this.flowプラグイン.Size = new System.Drawing.Size(220, 46);
            this.flowプラグイン.TabIndex = 4;
            // 
            // btn設定
            // 
            this.btn設定.Image = global::mm50SimpleList.Properties.Resources.Annotate_Complete;
            this.btn設定.Location = new System.Drawing.Point(610, 22);
            this.btn設定.Name = "btn設定";
            this.btn設定.Size = new System.Drawing.Size(40, 40);
            this.btn設定.TabIndex = 5;
            this.btn設定.UseVisualStyleBackColor = true;
            this.toolTip1.SetToolTip(this.btn設定, "表示項目の設定");
            this.btn設定.Click += new System.EventHandler(this.btn設定_Click);
            // 
            // btn閉じる
            // 
            this.btn閉じる.Location = new System.Drawing.Point(656, 22);
            this.btn閉じる.Name = "btn閉じる";
            this.btn閉じる.Size = new System.Drawing.Size(76, 40);
            this.btn閉じる.TabIndex = 6;
            this.btn閉じる.Text = "閉じる";
            this.btn閉じる.UseVisualStyleBackColor = true;
            this.btn閉じる.Click += new System.EventHandler(this.btn閉じる_Click);
            // 
            // ucHelp1
            // 
            this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
            this.ucHelp1.Location = new System.Drawing.Point(736, 18);
            this.ucHelp1.mmHelpPath = ".";
            this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
            this.ucHelp1.mmTitle = "一覧表示";
            this.ucHelp1.Name = "ucHelp1";
            this.ucHelp1.TabIndex = 7;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.grpフラグ);
            this.panelRight.Controls.Add(this.grp表示項目);
            this.panelRight.Controls.Add(this.btn適用);
            this.panelRight.Controls.Add(this.btn列順編集);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(634, 96);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(350, 465);
            this.panelRight.TabIndex = 2;
            // 
            // grpフラグ
            // 
            this.grpフラグ.Controls.Add(this.chkフラグ保健指導);
            this.grpフラグ.Controls.Add(this.chkフラグレセプト);
            this.grpフラグ.Controls.Add(this.chkフラグ重症化予防);
            this.grpフラグ.Location = new System.Drawing.Point(8, 6);
            this.grpフラグ.Name = "grpフラグ";
            this.grpフラグ.Size = new System.Drawing.Size(330, 104);
            this.grpフラグ.TabIndex = 0;
            this.grpフラグ.TabStop = false;
            this.grpフラグ.Text = "フラグ列";
            // 
            // chkフラグ保健指導
            // 
            this.chkフラグ保健指導.AutoSize = true;
            this.chkフラグ保健指導.Location = new System.Drawing.Point(12, 22);
            this.chkフラグ保健指導.Name = "chkフラグ保健指導";
            this.chkフラグ保健指導.Text = "保健指導";
            // 
            // chkフラグレセプト
            // 
            this.chkフラグレセプト.AutoSize = true;
            this.chkフラグレセプト.Location = new System.Drawing.Point(12, 48);
            this.chkフラグレセプト.Name = "chkフラグレセプト";
            this.chkフラグレセプト.Text = "レセプト（レセプトマーカーで突合した人）";
            // 
            // chkフラグ重症化予防
            // 
            this.chkフラグ重症化予防.AutoSize = true;
            this.chkフラグ重症化予防.Location = new System.Drawing.Point(12, 74);
            this.chkフラグ重症化予防.Name = "chkフラグ重症化予防";
            this.chkフラグ重症化予防.Text = "重症化予防";
            // 
            // grp表示項目
            // 
            this.grp表示項目.Controls.Add(this.rdo標準);
            this.grp表示項目.Controls.Add(this.chk住所);
            this.grp表示項目.Controls.Add(this.chk保健指導);
            this.grp表示項目.Controls.Add(this.chk疾病一覧);
            this.grp表示項目.Controls.Add(this.rdo列順);
            this.grp表示項目.Controls.Add(this.cmb列順);
            this.grp表示項目.Location = new System.Drawing.Point(8, 116);
            this.grp表示項目.Name = "grp表示項目";
            this.grp表示項目.Size = new System.Drawing.Size(330, 190);
            this.grp表示項目.TabIndex = 1;
            this.grp表示項目.TabStop = false;
            this.grp表示項目.Text = "表示項目";
            // 
            // rdo標準
            // 
            this.rdo標準.AutoSize = true;
            this.rdo標準.Location = new System.Drawing.Point(12, 22);
            this.rdo標準.Name = "rdo標準";
            this.rdo標準.Text = "標準の項目";
            // 
            // chk住所
            // 
            this.chk住所.AutoSize = true;
            this.chk住所.Location = new System.Drawing.Point(32, 48);
            this.chk住所.Name = "chk住所";
            this.chk住所.Text = "住所";
            // 
            // chk保健指導
            // 
            this.chk保健指導.AutoSize = true;
            this.chk保健指導.Location = new System.Drawing.Point(32, 74);
            this.chk保健指導.Name = "chk保健指導";
            this.chk保健指導.Text = "保健指導";
            // 
            // chk疾病一覧
            // 
            this.chk疾病一覧.AutoSize = true;
            this.chk疾病一覧.Location = new System.Drawing.Point(32, 100);
            this.chk疾病一覧.Name = "chk疾病一覧";
            this.chk疾病一覧.Text = "疾病一覧（KDB）";
            // 
            // rdo列順
            // 
            this.rdo列順.AutoSize = true;
            this.rdo列順.Location = new System.Drawing.Point(12, 130);
            this.rdo列順.Name = "rdo列順";
            this.rdo列順.Text = "列順";
            // 
            // cmb列順
            // 
            this.cmb列順.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb列順.Location = new System.Drawing.Point(32, 154);
            this.cmb列順.Name = "cmb列順";
            this.cmb列順.Size = new System.Drawing.Size(280, 23);
            // 
            // btn適用
            // 
            this.btn適用.Location = new System.Drawing.Point(238, 314);
            this.btn適用.Name = "btn適用";
            this.btn適用.Size = new System.Drawing.Size(100, 30);
            this.btn適用.TabIndex = 2;
            this.btn適用.Text = "適用";
            this.btn適用.UseVisualStyleBackColor = true;
            this.btn適用.Click += new System.EventHandler(this.btn適用_Click);
            // 
            // btn列順編集
            // 
            this.btn列順編集.Location = new System.Drawing.Point(8, 314);
            this.btn列順編集.Name = "btn列順編集";
            this.btn列順編集.Size = new System.Drawing.Size(120, 30);
            this.btn列順編集.TabIndex = 3;
            this.btn列順編集.Text = "列順の編集";
            this.btn列順編集.UseVisualStyleBackColor = true;
            this.btn列順編集.Click += new System.EventHandler(this.btn列順編集_Click);
            // 
            // dgv一覧
            // 
            this.dgv一覧.AllowUserToAddRows = false;
            this.dgv一覧.AllowUserToDeleteRows = false;
            this.dgv一覧.AutoGenerateColumns = true;
            this.dgv一覧.BackgroundColor = System.Drawing.Color.White;
            this.dgv一覧.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv一覧.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv一覧.Location = new System.Drawing.Point(0, 96);
            this.dgv一覧.Name = "dgv一覧";
            this.dgv一覧.RowHeadersWidth = 24;
            this.dgv一覧.RowTemplate.Height = 21;
            this.dgv一覧.Size = new System.Drawing.Size(634, 465);
            this.dgv一覧.TabIndex = 1;
            this.dgv一覧.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv一覧_CellFormatting);
            this.dgv一覧.CurrentCellChanged += new System.EventHandler(this.dgv一覧_CurrentCellChanged);
            this.dgv一覧.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv一覧_CurrentCellDirtyStateChanged);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.dgv一覧);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "一覧表示";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.grpフラグ.ResumeLayout(false);
            this.grpフラグ.PerformLayout();
            this.grp表示項目.ResumeLayout(false);
            this.grp表示項目.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv一覧)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lbl条件;
        private System.Windows.Forms.Label lbl件数;
        private System.Windows.Forms.Label lbl氏名;
        private System.Windows.Forms.Button btn全選択;
        private System.Windows.Forms.Button btn全解除;
        private System.Windows.Forms.Button btn印刷;
        private System.Windows.Forms.Button btn設定;
        private System.Windows.Forms.Button btn閉じる;
        private System.Windows.Forms.FlowLayoutPanel flowプラグイン;
        private mm50toolbox.ucHelp ucHelp1;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.GroupBox grpフラグ;
        private System.Windows.Forms.CheckBox chkフラグ保健指導;
        private System.Windows.Forms.CheckBox chkフラグレセプト;
        private System.Windows.Forms.CheckBox chkフラグ重症化予防;
        private System.Windows.Forms.GroupBox grp表示項目;
        private System.Windows.Forms.RadioButton rdo標準;
        private System.Windows.Forms.CheckBox chk住所;
        private System.Windows.Forms.CheckBox chk保健指導;
        private System.Windows.Forms.CheckBox chk疾病一覧;
        private System.Windows.Forms.RadioButton rdo列順;
        private System.Windows.Forms.ComboBox cmb列順;
        private System.Windows.Forms.Button btn列順編集;
        private System.Windows.Forms.Button btn適用;
        private System.Windows.Forms.DataGridView dgv一覧;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
