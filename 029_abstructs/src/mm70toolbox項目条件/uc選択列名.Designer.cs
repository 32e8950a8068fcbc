namespace mm70toolbox項目条件
{
	partial class uc選択列名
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
			this.combo列名 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// combo列名
			// 
			this.combo列名.Dock = System.Windows.Forms.DockStyle.Fill;
			this.combo列名.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo列名.FormattingEnabled = true;
			this.combo列名.Location = new System.Drawing.Point(0, 0);
			this.combo列名.MaxDropDownItems = 20;
			this.combo列名.Name = "combo列名";
			this.combo列名.Size = new System.Drawing.Size(200, 27);
			this.combo列名.TabIndex = 0;
			this.combo列名.SelectedIndexChanged += new System.EventHandler(this.combo列名_SelectedIndexChanged);
			// 
			// uc選択列名
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.combo列名);
			this.Name = "uc選択列名";
			this.Size = new System.Drawing.Size(200, 27);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ComboBox combo列名;
	}
}
