namespace mm60PlgSearch {
  partial class FormMain {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.label7 = new System.Windows.Forms.Label();
      this.label団体 = new System.Windows.Forms.Label();
      this.ucHelp1 = new mm50toolbox.ucHelp();
      this.tabControl2 = new System.Windows.Forms.TabControl();
      this.tabPage6 = new System.Windows.Forms.TabPage();
      this.uc標準条件1 = new mm70toolbox検索条件.uc標準条件();
      this.tabPage7 = new System.Windows.Forms.TabPage();
      this.ucマイ条件1 = new mm70toolbox検索条件.ucマイ条件();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.uc個人検索1 = new mm70toolbox検索条件.uc個人検索();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.panel2 = new System.Windows.Forms.Panel();
      this.uc項目検索1 = new mm70toolbox検索条件.uc項目検索();
      this.tabPage4 = new System.Windows.Forms.TabPage();
      this.uc条件検索1 = new mm70toolbox検索条件.uc条件検索();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.panelLeft = new System.Windows.Forms.Panel();
      this.bt検索 = new System.Windows.Forms.Button();
      this.panelLeft2 = new System.Windows.Forms.Panel();
      this.ucVersion1 = new mm50toolbox.ucVersion();
      this.ucフィルタ1 = new mm70toolbox検索条件.ucフィルタ();
      this.tabControl2.SuspendLayout();
      this.tabPage6.SuspendLayout();
      this.tabPage7.SuspendLayout();
      this.tabPage3.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.panel2.SuspendLayout();
      this.tabPage4.SuspendLayout();
      this.panelLeft.SuspendLayout();
      this.panelLeft2.SuspendLayout();
      this.SuspendLayout();
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(0, 0);
      this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(39, 19);
      this.label7.TabIndex = 46;
      this.label7.Text = "団体";
      // 
      // label団体
      // 
      this.label団体.AutoSize = true;
      this.label団体.Location = new System.Drawing.Point(80, 0);
      this.label団体.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label団体.Name = "label団体";
      this.label団体.Size = new System.Drawing.Size(54, 19);
      this.label団体.TabIndex = 69;
      this.label団体.Text = "＊＊＊";
      // 
      // ucHelp1
      // 
      this.ucHelp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ucHelp1.BackColor = System.Drawing.Color.Transparent;
      this.ucHelp1.Location = new System.Drawing.Point(736, 0);
      this.ucHelp1.Margin = new System.Windows.Forms.Padding(4);
      this.ucHelp1.mmHelpPath = ".";
      this.ucHelp1.mmIconSize = mm50toolbox.ucHelp.mmSize_e.mmSize48;
      this.ucHelp1.mmTitle = "検索７";
      this.ucHelp1.Name = "ucHelp1";
      this.ucHelp1.Size = new System.Drawing.Size(48, 48);
      this.ucHelp1.TabIndex = 82;
      // 
      // tabControl2
      // 
      this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl2.Controls.Add(this.tabPage6);
      this.tabControl2.Controls.Add(this.tabPage7);
      this.tabControl2.Controls.Add(this.tabPage3);
      this.tabControl2.Controls.Add(this.tabPage2);
      this.tabControl2.Controls.Add(this.tabPage4);
      this.tabControl2.Location = new System.Drawing.Point(248, 32);
      this.tabControl2.Name = "tabControl2";
      this.tabControl2.SelectedIndex = 0;
      this.tabControl2.Size = new System.Drawing.Size(536, 304);
      this.tabControl2.TabIndex = 88;
      // 
      // tabPage6
      // 
      this.tabPage6.Controls.Add(this.uc標準条件1);
      this.tabPage6.Location = new System.Drawing.Point(4, 28);
      this.tabPage6.Name = "tabPage6";
      this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage6.Size = new System.Drawing.Size(528, 272);
      this.tabPage6.TabIndex = 5;
      this.tabPage6.Text = "標準条件";
      this.tabPage6.UseVisualStyleBackColor = true;
      // 
      // uc標準条件1
      // 
      this.uc標準条件1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uc標準条件1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.uc標準条件1.Location = new System.Drawing.Point(3, 3);
      this.uc標準条件1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.uc標準条件1.Name = "uc標準条件1";
      this.uc標準条件1.Size = new System.Drawing.Size(522, 266);
      this.uc標準条件1.TabIndex = 0;
      // 
      // tabPage7
      // 
      this.tabPage7.Controls.Add(this.ucマイ条件1);
      this.tabPage7.Location = new System.Drawing.Point(4, 28);
      this.tabPage7.Name = "tabPage7";
      this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage7.Size = new System.Drawing.Size(528, 272);
      this.tabPage7.TabIndex = 6;
      this.tabPage7.Text = "マイ条件";
      this.tabPage7.UseVisualStyleBackColor = true;
      // 
      // ucマイ条件1
      // 
      this.ucマイ条件1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucマイ条件1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ucマイ条件1.Location = new System.Drawing.Point(3, 3);
      this.ucマイ条件1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.ucマイ条件1.mmVisibleToolPanel = true;
      this.ucマイ条件1.Name = "ucマイ条件1";
      this.ucマイ条件1.Size = new System.Drawing.Size(522, 266);
      this.ucマイ条件1.TabIndex = 0;
      // 
      // tabPage3
      // 
      this.tabPage3.Controls.Add(this.uc個人検索1);
      this.tabPage3.Location = new System.Drawing.Point(4, 28);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage3.Size = new System.Drawing.Size(528, 272);
      this.tabPage3.TabIndex = 1;
      this.tabPage3.Text = "個人検索";
      this.tabPage3.UseVisualStyleBackColor = true;
      // 
      // uc個人検索1
      // 
      this.uc個人検索1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uc個人検索1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.uc個人検索1.Location = new System.Drawing.Point(3, 3);
      this.uc個人検索1.Margin = new System.Windows.Forms.Padding(4);
      this.uc個人検索1.Name = "uc個人検索1";
      this.uc個人検索1.Size = new System.Drawing.Size(522, 266);
      this.uc個人検索1.TabIndex = 0;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.panel2);
      this.tabPage2.Location = new System.Drawing.Point(4, 28);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new System.Drawing.Size(528, 272);
      this.tabPage2.TabIndex = 4;
      this.tabPage2.Text = "項目検索";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.uc項目検索1);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(3);
      this.panel2.Size = new System.Drawing.Size(528, 272);
      this.panel2.TabIndex = 3;
      // 
      // uc項目検索1
      // 
      this.uc項目検索1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uc項目検索1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.uc項目検索1.Location = new System.Drawing.Point(3, 3);
      this.uc項目検索1.Margin = new System.Windows.Forms.Padding(4);
      this.uc項目検索1.Name = "uc項目検索1";
      this.uc項目検索1.Size = new System.Drawing.Size(522, 266);
      this.uc項目検索1.TabIndex = 0;
      // 
      // tabPage4
      // 
      this.tabPage4.Controls.Add(this.uc条件検索1);
      this.tabPage4.Location = new System.Drawing.Point(4, 28);
      this.tabPage4.Name = "tabPage4";
      this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage4.Size = new System.Drawing.Size(528, 272);
      this.tabPage4.TabIndex = 2;
      this.tabPage4.Text = "複数条件";
      this.tabPage4.UseVisualStyleBackColor = true;
      // 
      // uc条件検索1
      // 
      this.uc条件検索1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uc条件検索1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.uc条件検索1.Location = new System.Drawing.Point(3, 3);
      this.uc条件検索1.Margin = new System.Windows.Forms.Padding(4);
      this.uc条件検索1.mmVisible登録ボタン = true;
      this.uc条件検索1.Name = "uc条件検索1";
      this.uc条件検索1.Size = new System.Drawing.Size(522, 266);
      this.uc条件検索1.TabIndex = 9;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoScroll = true;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(352, 344);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(432, 56);
      this.flowLayoutPanel1.TabIndex = 92;
      this.flowLayoutPanel1.WrapContents = false;
      // 
      // panelLeft
      // 
      this.panelLeft.BackColor = System.Drawing.SystemColors.ControlDark;
      this.panelLeft.Controls.Add(this.label7);
      this.panelLeft.Location = new System.Drawing.Point(0, 0);
      this.panelLeft.Name = "panelLeft";
      this.panelLeft.Size = new System.Drawing.Size(80, 24);
      this.panelLeft.TabIndex = 93;
      // 
      // bt検索
      // 
      this.bt検索.Image = global::mm70PlgSearch.Properties.Resources.arrow_Forward_color_32xMD;
      this.bt検索.Location = new System.Drawing.Point(248, 344);
      this.bt検索.Name = "bt検索";
      this.bt検索.Size = new System.Drawing.Size(96, 40);
      this.bt検索.TabIndex = 90;
      this.bt検索.Text = "検索";
      this.bt検索.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
      this.bt検索.UseVisualStyleBackColor = true;
      this.bt検索.Click += new System.EventHandler(this.bt検索_Click);
      // 
      // panelLeft2
      // 
      this.panelLeft2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.panelLeft2.BackColor = System.Drawing.SystemColors.ControlDark;
      this.panelLeft2.Controls.Add(this.ucVersion1);
      this.panelLeft2.Location = new System.Drawing.Point(0, 344);
      this.panelLeft2.Name = "panelLeft2";
      this.panelLeft2.Size = new System.Drawing.Size(80, 57);
      this.panelLeft2.TabIndex = 94;
      // 
      // ucVersion1
      // 
      this.ucVersion1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.ucVersion1.Location = new System.Drawing.Point(0, 32);
      this.ucVersion1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
      this.ucVersion1.Name = "ucVersion1";
      this.ucVersion1.Size = new System.Drawing.Size(80, 25);
      this.ucVersion1.TabIndex = 48;
      // 
      // ucフィルタ1
      // 
      this.ucフィルタ1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ucフィルタ1.Location = new System.Drawing.Point(0, 32);
      this.ucフィルタ1.Margin = new System.Windows.Forms.Padding(0, 3, 4, 3);
      this.ucフィルタ1.MinimumSize = new System.Drawing.Size(0, 240);
      this.ucフィルタ1.Name = "ucフィルタ1";
      this.ucフィルタ1.Size = new System.Drawing.Size(240, 302);
      this.ucフィルタ1.TabIndex = 94;
      // 
      // FormMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(784, 401);
      this.Controls.Add(this.panelLeft2);
      this.Controls.Add(this.ucフィルタ1);
      this.Controls.Add(this.bt検索);
      this.Controls.Add(this.ucHelp1);
      this.Controls.Add(this.tabControl2);
      this.Controls.Add(this.label団体);
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.panelLeft);
      this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormMain";
      this.Text = "検索";
      this.Load += new System.EventHandler(this.FormMain_Load);
      this.tabControl2.ResumeLayout(false);
      this.tabPage6.ResumeLayout(false);
      this.tabPage7.ResumeLayout(false);
      this.tabPage3.ResumeLayout(false);
      this.tabPage2.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.tabPage4.ResumeLayout(false);
      this.panelLeft.ResumeLayout(false);
      this.panelLeft.PerformLayout();
      this.panelLeft2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
