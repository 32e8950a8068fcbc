namespace mm60PlgSearch {
  partial class ucGadget {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.link合計 = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(8, 8);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(65, 13);
      this.label3.TabIndex = 0;
      this.label3.Text = "件数パネル";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(8, 40);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(65, 13);
      this.label4.TabIndex = 1;
      this.label4.Text = "今年度の全員";
      // 
      // link合計
      // 
      this.link合計.AutoSize = true;
      this.link合計.Location = new System.Drawing.Point(120, 40);
      this.link合計.Name = "link合計";
      this.link合計.Size = new System.Drawing.Size(31, 13);
      this.link合計.TabIndex = 2;
      this.link合計.TabStop = true;
      this.link合計.Text = "一覧";
      this.toolTip1.SetToolTip(this.link合計, "今年度の健診データの一覧を開きます");
      this.link合計.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
      // 
      // ucGadget
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Controls.Add(this.link合計);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Name = "ucGadget";
      this.Size = new System.Drawing.Size(264, 227);
      this.Load += new System.EventHandler(this.ucGadget_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
