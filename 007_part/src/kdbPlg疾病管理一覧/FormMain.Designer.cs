namespace kdbPlg疾病管理一覧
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

        private void InitializeComponent()
        {
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblplVersion = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.TableLayoutPanel();
            this.lbl保険者番号 = new System.Windows.Forms.Label();
            this.lbl保険者名 = new System.Windows.Forms.Label();
            this.lbl氏名 = new System.Windows.Forms.Label();
            this.lbl性別 = new System.Windows.Forms.Label();
            this.lbl年齢 = new System.Windows.Forms.Label();
            this.lbl生年月日 = new System.Windows.Forms.Label();
            this.dgvElapsedTbl = new System.Windows.Forms.DataGridView();
            this.pnlLeft.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElapsedTbl)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.lblplVersion);
            this.pnlLeft.Controls.Add(this.lblTitle);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Width = 160;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Height = 60;
            this.lblTitle.Name = "lblTitle";
            // 
            // lblplVersion
            // 
            this.lblplVersion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblplVersion.ForeColor = System.Drawing.Color.White;
            this.lblplVersion.Name = "lblplVersion";
            // 
            // pnlTop：保険者と対象者
            // 
            this.pnlTop.ColumnCount = 4;
            this.pnlTop.RowCount = 3;
            this.pnlTop.AutoSize = true;
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Padding = new System.Windows.Forms.Padding(8);
            this.pnlTop.Controls.Add(new System.Windows.Forms.Label { Text = "保険者", AutoSize = true }, 0, 0);
            this.pnlTop.Controls.Add(this.lbl保険者番号, 1, 0);
            this.pnlTop.Controls.Add(this.lbl保険者名, 2, 0);
            this.pnlTop.Controls.Add(new System.Windows.Forms.Label { Text = "氏名", AutoSize = true }, 0, 1);
            this.pnlTop.Controls.Add(this.lbl氏名, 1, 1);
            this.pnlTop.Controls.Add(new System.Windows.Forms.Label { Text = "性別", AutoSize = true }, 2, 1);
            this.pnlTop.Controls.Add(this.lbl性別, 3, 1);
            this.pnlTop.Controls.Add(new System.Windows.Forms.Label { Text = "生年月日", AutoSize = true }, 0, 2);
            this.pnlTop.Controls.Add(this.lbl生年月日, 1, 2);
            this.pnlTop.Controls.Add(new System.Windows.Forms.Label { Text = "年齢", AutoSize = true }, 2, 2);
            this.pnlTop.Controls.Add(this.lbl年齢, 3, 2);
            this.pnlTop.Name = "pnlTop";
            this.lbl保険者番号.AutoSize = true;
            this.lbl保険者番号.Name = "lbl保険者番号";
            this.lbl保険者名.AutoSize = true;
            this.lbl保険者名.Name = "lbl保険者名";
            this.lbl氏名.AutoSize = true;
            this.lbl氏名.Name = "lbl氏名";
            this.lbl性別.AutoSize = true;
            this.lbl性別.Name = "lbl性別";
            this.lbl年齢.AutoSize = true;
            this.lbl年齢.Name = "lbl年齢";
            this.lbl生年月日.AutoSize = true;
            this.lbl生年月日.Name = "lbl生年月日";
            // 
            // dgvElapsedTbl：年度ごとの経年表
            // 
            this.dgvElapsedTbl.AllowUserToAddRows = false;
            this.dgvElapsedTbl.AllowUserToDeleteRows = false;
            this.dgvElapsedTbl.ReadOnly = true;
            this.dgvElapsedTbl.RowHeadersVisible = false;
            this.dgvElapsedTbl.BackgroundColor = System.Drawing.Color.White;
            this.dgvElapsedTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvElapsedTbl.Name = "dgvElapsedTbl";
            this.dgvElapsedTbl.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvElapsedTbl_CellFormatting);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(1000, 480);
            this.Controls.Add(this.dgvElapsedTbl);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlLeft);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.pnlLeft.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElapsedTbl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblplVersion;
        private System.Windows.Forms.TableLayoutPanel pnlTop;
        private System.Windows.Forms.Label lbl保険者番号;
        private System.Windows.Forms.Label lbl保険者名;
        private System.Windows.Forms.Label lbl氏名;
        private System.Windows.Forms.Label lbl性別;
        private System.Windows.Forms.Label lbl年齢;
        private System.Windows.Forms.Label lbl生年月日;
        private System.Windows.Forms.DataGridView dgvElapsedTbl;
    }
}
