namespace mm70toolbox項目条件
{
	partial class uc値選択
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
			this.combo値 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// combo値
			// 
			this.combo値.Dock = System.Windows.Forms.DockStyle.Fill;
			this.combo値.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.combo値.FormattingEnabled = true;
			this.combo値.Location = new System.Drawing.Point(0, 0);
			this.combo値.Name = "combo値";
			this.combo値.Size = new System.Drawing.Size(104, 27);
			this.combo値.TabIndex = 0;
			this.combo値.DropDown += new System.EventHandler(this.combo値_DropDown);
			// 
			// uc値選択
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.combo値);
			this.Name = "uc値選択";
			this.Size = new System.Drawing.Size(104, 27);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ComboBox combo値;
	}
}
