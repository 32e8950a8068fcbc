namespace mm70toolbox項目条件
{
	partial class ucデータ項目条件幅広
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

		private void InitializeComponent()
		{
			this.label5 = new System.Windows.Forms.Label();
			this.combo以上 = new System.Windows.Forms.ComboBox();
			this.combo未満 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelNG = new System.Windows.Forms.Panel();
			this.panelNumber = new System.Windows.Forms.Panel();
			this.uc値選択2 = new uc値選択();
			this.uc値選択1 = new uc値選択();
			this.comboText = new System.Windows.Forms.ComboBox();
			this.panelDate = new System.Windows.Forms.Panel();
			this.uc値選択日付2 = new uc値選択();
			this.uc値選択日付1 = new uc値選択();
			this.panelText = new System.Windows.Forms.Panel();
			this.uc値選択テキスト = new uc値選択();
			this.combo期間 = new System.Windows.Forms.ComboBox();
			this.panelNG.SuspendLayout();
			this.panelNumber.SuspendLayout();
			this.panelDate.SuspendLayout();
			this.panelText.SuspendLayout();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(189, 19);
			this.label5.TabIndex = 0;
			this.label5.Text = "データ項目を指定してください。";
			// 
			// combo以上
			// 
			this.combo以上.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo以上.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.combo以上.FormattingEnabled = true;
			this.combo以上.Items.AddRange(new object[] {
			"以上",
			"と等しい",
			"と等しくない"});
			this.combo以上.Location = new System.Drawing.Point(112, 0);
			this.combo以上.Name = "combo以上";
			this.combo以上.Size = new System.Drawing.Size(104, 27);
			this.combo以上.TabIndex = 40;
			this.combo以上.SelectedIndexChanged += new System.EventHandler(this.combo以上_SelectedIndexChanged);
			// 
			// combo未満
			// 
			this.combo未満.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo未満.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.combo未満.FormattingEnabled = true;
			this.combo未満.Items.AddRange(new object[] {
			"以下",
			"未満"});
			this.combo未満.Location = new System.Drawing.Point(336, 0);
			this.combo未満.Name = "combo未満";
			this.combo未満.Size = new System.Drawing.Size(64, 27);
			this.combo未満.TabIndex = 39;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(120, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 19);
			this.label2.TabIndex = 28;
			this.label2.Text = "以上";
			// 
			// panelNG
			// 
			this.panelNG.Controls.Add(this.label5);
			this.panelNG.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.panelNG.Location = new System.Drawing.Point(0, 385);
			this.panelNG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.panelNG.Name = "panelNG";
			this.panelNG.Size = new System.Drawing.Size(400, 96);
			this.panelNG.TabIndex = 40;
			this.panelNG.Tag = "NG";
			// 
			// panelNumber
			// 
			this.panelNumber.BackColor = System.Drawing.Color.Transparent;
			this.panelNumber.Controls.Add(this.uc値選択2);
			this.panelNumber.Controls.Add(this.uc値選択1);
			this.panelNumber.Controls.Add(this.combo以上);
			this.panelNumber.Controls.Add(this.combo未満);
			this.panelNumber.Controls.Add(this.label2);
			this.panelNumber.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.panelNumber.Location = new System.Drawing.Point(0, 0);
			this.panelNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.panelNumber.Name = "panelNumber";
			this.panelNumber.Size = new System.Drawing.Size(400, 96);
			this.panelNumber.TabIndex = 37;
			// 
			// uc値選択2
			// 
			this.uc値選択2.BackColor = System.Drawing.Color.Transparent;
			this.uc値選択2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.uc値選択2.Location = new System.Drawing.Point(224, 0);
			this.uc値選択2.Margin = new System.Windows.Forms.Padding(4);
			this.uc値選択2.Name = "uc値選択2";
			this.uc値選択2.Size = new System.Drawing.Size(104, 27);
			this.uc値選択2.TabIndex = 42;
			// 
			// uc値選択1
			// 
			this.uc値選択1.BackColor = System.Drawing.Color.Transparent;
			this.uc値選択1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.uc値選択1.Location = new System.Drawing.Point(0, 0);
			this.uc値選択1.Margin = new System.Windows.Forms.Padding(4);
			this.uc値選択1.Name = "uc値選択1";
			this.uc値選択1.Size = new System.Drawing.Size(104, 27);
			this.uc値選択1.TabIndex = 41;
			// 
			// comboText
			// 
			this.comboText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboText.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.comboText.FormattingEnabled = true;
			this.comboText.Items.AddRange(new object[] {
			"と一致する",
			"と一致しない",
			"を含む",
			"を含まない"});
			this.comboText.Location = new System.Drawing.Point(232, 0);
			this.comboText.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboText.Name = "comboText";
			this.comboText.Size = new System.Drawing.Size(116, 27);
			this.comboText.TabIndex = 1;
			// 
			// panelDate
			// 
			this.panelDate.Controls.Add(this.combo期間);
			this.panelDate.Controls.Add(this.uc値選択日付2);
			this.panelDate.Controls.Add(this.uc値選択日付1);
			this.panelDate.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.panelDate.Location = new System.Drawing.Point(0, 224);
			this.panelDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.panelDate.Name = "panelDate";
			this.panelDate.Size = new System.Drawing.Size(400, 96);
			this.panelDate.TabIndex = 38;
			// 
			// uc値選択日付2
			// 
			this.uc値選択日付2.BackColor = System.Drawing.Color.Transparent;
			this.uc値選択日付2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.uc値選択日付2.Location = new System.Drawing.Point(240, 0);
			this.uc値選択日付2.Margin = new System.Windows.Forms.Padding(4);
			this.uc値選択日付2.Name = "uc値選択日付2";
			this.uc値選択日付2.Size = new System.Drawing.Size(136, 27);
			this.uc値選択日付2.TabIndex = 36;
			// 
			// uc値選択日付1
			// 
			this.uc値選択日付1.BackColor = System.Drawing.Color.Transparent;
			this.uc値選択日付1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.uc値選択日付1.Location = new System.Drawing.Point(0, 0);
			this.uc値選択日付1.Margin = new System.Windows.Forms.Padding(4);
			this.uc値選択日付1.Name = "uc値選択日付1";
			this.uc値選択日付1.Size = new System.Drawing.Size(136, 27);
			this.uc値選択日付1.TabIndex = 35;
			// 
			// panelText
			// 
			this.panelText.Controls.Add(this.uc値選択テキスト);
			this.panelText.Controls.Add(this.comboText);
			this.panelText.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.panelText.Location = new System.Drawing.Point(0, 111);
			this.panelText.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.panelText.Name = "panelText";
			this.panelText.Size = new System.Drawing.Size(400, 96);
			this.panelText.TabIndex = 36;
			// 
			// uc値選択テキスト
			// 
			this.uc値選択テキスト.BackColor = System.Drawing.Color.Transparent;
			this.uc値選択テキスト.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.uc値選択テキスト.Location = new System.Drawing.Point(0, 0);
			this.uc値選択テキスト.Margin = new System.Windows.Forms.Padding(4);
			this.uc値選択テキスト.Name = "uc値選択テキスト";
			this.uc値選択テキスト.Size = new System.Drawing.Size(224, 27);
			this.uc値選択テキスト.TabIndex = 37;
			// 
			// combo期間
			// 
			this.combo期間.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo期間.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.combo期間.FormattingEnabled = true;
			this.combo期間.Items.AddRange(new object[] {
			"以上",
			"と等しい",
			"と等しくない"});
			this.combo期間.Location = new System.Drawing.Point(144, 0);
			this.combo期間.Name = "combo期間";
			this.combo期間.Size = new System.Drawing.Size(88, 27);
			this.combo期間.TabIndex = 41;
			this.combo期間.SelectedIndexChanged += new System.EventHandler(this.combo期間_SelectedIndexChanged);
			// 
			// ucデータ項目条件幅広
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelNG);
			this.Controls.Add(this.panelNumber);
			this.Controls.Add(this.panelDate);
			this.Controls.Add(this.panelText);
			this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "ucデータ項目条件幅広";
			this.Size = new System.Drawing.Size(408, 556);
			this.Load += new System.EventHandler(this.uc項目条件幅広_Load);
			this.panelNG.ResumeLayout(false);
			this.panelNG.PerformLayout();
			this.panelNumber.ResumeLayout(false);
			this.panelNumber.PerformLayout();
			this.panelDate.ResumeLayout(false);
			this.panelText.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Label label5;
		private uc値選択 uc値選択2;
		private uc値選択 uc値選択1;
		private System.Windows.Forms.ComboBox combo以上;
		private System.Windows.Forms.ComboBox combo未満;
		private uc値選択 uc値選択日付2;
		private uc値選択 uc値選択日付1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panelNG;
		private System.Windows.Forms.Panel panelNumber;
		private uc値選択 uc値選択テキスト;
		private System.Windows.Forms.ComboBox comboText;
		private System.Windows.Forms.Panel panelDate;
		private System.Windows.Forms.Panel panelText;
		private System.Windows.Forms.ComboBox combo期間;
	}
}
