namespace mm70Plg個人経年表
{
    partial class Form設定項目
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.SSActiveTabs1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmdCrear = new System.Windows.Forms.Button();
            this.uc選択列名1 = new mm70toolbox項目条件.uc選択列名();
            this.cmdTitle = new System.Windows.Forms.Button();
            this.textTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdCansel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SSActiveTabs1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SSActiveTabs1
            // 
            this.SSActiveTabs1.Controls.Add(this.tabPage1);
            this.SSActiveTabs1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SSActiveTabs1.Location = new System.Drawing.Point(-2, -1);
            this.SSActiveTabs1.Name = "SSActiveTabs1";
            this.SSActiveTabs1.SelectedIndex = 0;
            this.SSActiveTabs1.Size = new System.Drawing.Size(378, 219);
            this.SSActiveTabs1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cmdCrear);
            this.tabPage1.Controls.Add(this.uc選択列名1);
            this.tabPage1.Controls.Add(this.cmdTitle);
            this.tabPage1.Controls.Add(this.textTitle);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(370, 190);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "データ項目";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmdCrear
            // 
            this.cmdCrear.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdCrear.Location = new System.Drawing.Point(318, 63);
            this.cmdCrear.Name = "cmdCrear";
            this.cmdCrear.Size = new System.Drawing.Size(26, 22);
            this.cmdCrear.TabIndex = 39;
            this.cmdCrear.Text = "×";
            this.cmdCrear.UseVisualStyleBackColor = true;
            this.cmdCrear.Click += new System.EventHandler(this.cmdCrear_Click);
            // 
            // uc選択列名1
            // 
            this.uc選択列名1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.uc選択列名1.Location = new System.Drawing.Point(93, 63);
            this.uc選択列名1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.uc選択列名1.mmSelectedColumn = null;
            this.uc選択列名1.Name = "uc選択列名1";
            this.uc選択列名1.Size = new System.Drawing.Size(226, 22);
            this.uc選択列名1.TabIndex = 38;
            // 
            // cmdTitle
            // 
            this.cmdTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdTitle.Location = new System.Drawing.Point(301, 23);
            this.cmdTitle.Name = "cmdTitle";
            this.cmdTitle.Size = new System.Drawing.Size(38, 23);
            this.cmdTitle.TabIndex = 33;
            this.cmdTitle.Text = "←";
            this.cmdTitle.UseVisualStyleBackColor = true;
            this.cmdTitle.Click += new System.EventHandler(this.cmdTitle_Click);
            // 
            // textTitle
            // 
            this.textTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textTitle.Location = new System.Drawing.Point(93, 23);
            this.textTitle.Name = "textTitle";
            this.textTitle.Size = new System.Drawing.Size(202, 22);
            this.textTitle.TabIndex = 37;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(17, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 15);
            this.label1.TabIndex = 35;
            this.label1.Text = "データ項目：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(17, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 34;
            this.label2.Text = "タイトル：";
            // 
            // cmdCansel
            // 
            this.cmdCansel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdCansel.Location = new System.Drawing.Point(255, 224);
            this.cmdCansel.Name = "cmdCansel";
            this.cmdCansel.Size = new System.Drawing.Size(105, 34);
            this.cmdCansel.TabIndex = 32;
            this.cmdCansel.Text = "キャンセル";
            this.cmdCansel.UseVisualStyleBackColor = true;
            this.cmdCansel.Click += new System.EventHandler(this.cmdCansel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmdOK.Location = new System.Drawing.Point(144, 224);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(105, 34);
            this.cmdOK.TabIndex = 31;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // Form設定項目
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(373, 262);
            this.Controls.Add(this.cmdCansel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.SSActiveTabs1);
            this.Name = "Form設定項目";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Form設定項目";
            this.Load += new System.EventHandler(this.Form設定項目_Load);
            this.SSActiveTabs1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl SSActiveTabs1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button cmdCansel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdTitle;
        private System.Windows.Forms.TextBox textTitle;
        private mm70toolbox項目条件.uc選択列名 uc選択列名1;
        private System.Windows.Forms.Button cmdCrear;
    }
}
