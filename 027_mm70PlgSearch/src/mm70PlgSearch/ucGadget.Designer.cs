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
      this.SuspendLayout();
      // 
      // ucGadget
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "ucGadget";
      this.Size = new System.Drawing.Size(264, 227);
      this.ResumeLayout(false);
    }
  }
}
