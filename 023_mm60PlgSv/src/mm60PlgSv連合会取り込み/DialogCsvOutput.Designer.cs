namespace mm60PlgSv連合会取り込み
{
    partial class DialogCsvOutput
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCsvOut_1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnCsvOut_2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnCsvOut_3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label9;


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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCsvOut_1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCsvOut_2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnCsvOut_3 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.btnCsvOut_1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(600, 120);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "新規分";
            // 
            // btnCsvOut_1
            // 
            this.btnCsvOut_1.Location = new System.Drawing.Point(497, 23);
            this.btnCsvOut_1.Name = "btnCsvOut_1";
            this.btnCsvOut_1.Size = new System.Drawing.Size(96, 40);
            this.btnCsvOut_1.TabIndex = 4;
            this.btnCsvOut_1.Tag = "新規";
            this.btnCsvOut_1.Text = "CSV出力";
            this.btnCsvOut_1.UseVisualStyleBackColor = true;
            this.btnCsvOut_1.Click += new System.EventHandler(this.btnCsvOut_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(390, 19);
            this.label3.TabIndex = 4;
            this.label3.Text = "マルチマーカーの登録では、「取り込み」を選んで登録してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(299, 19);
            this.label2.TabIndex = 3;
            this.label2.Text = "マルチマーカーに登録されていない健診結果です。";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.groupBox3.Controls.Add(this.btnCsvOut_2);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(12, 138);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(600, 120);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "重複分";
            // 
            // btnCsvOut_2
            // 
            this.btnCsvOut_2.Location = new System.Drawing.Point(498, 23);
            this.btnCsvOut_2.Name = "btnCsvOut_2";
            this.btnCsvOut_2.Size = new System.Drawing.Size(96, 40);
            this.btnCsvOut_2.TabIndex = 6;
            this.btnCsvOut_2.Tag = "重複";
            this.btnCsvOut_2.Text = "CSV出力";
            this.btnCsvOut_2.UseVisualStyleBackColor = true;
            this.btnCsvOut_2.Click += new System.EventHandler(this.btnCsvOut_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(22, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(479, 45);
            this.label6.TabIndex = 5;
            this.label6.Text = "過誤データは手作業で選び出して、マルチマーカーの「追加取り込み（マージ）」を選んで登録します。";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(469, 19);
            this.label4.TabIndex = 4;
            this.label4.Text = "ほとんどのデータは登録する必要はありませんが、過誤データはここに含まれます。";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(312, 19);
            this.label5.TabIndex = 3;
            this.label5.Text = "マルチマーカーに既に登録されている健診結果です。";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.groupBox4.Controls.Add(this.btnCsvOut_3);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Location = new System.Drawing.Point(12, 264);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(600, 120);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "不明分";
            // 
            // btnCsvOut_3
            // 
            this.btnCsvOut_3.Location = new System.Drawing.Point(498, 23);
            this.btnCsvOut_3.Name = "btnCsvOut_3";
            this.btnCsvOut_3.Size = new System.Drawing.Size(96, 40);
            this.btnCsvOut_3.TabIndex = 8;
            this.btnCsvOut_3.Tag = "不明";
            this.btnCsvOut_3.Text = "CSV出力";
            this.btnCsvOut_3.UseVisualStyleBackColor = true;
            this.btnCsvOut_3.Click += new System.EventHandler(this.btnCsvOut_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(245, 19);
            this.label7.TabIndex = 4;
            this.label7.Text = "マルチマーカーには登録しないでください。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(281, 19);
            this.label8.TabIndex = 3;
            this.label8.Text = "個人番号、氏名などが空白な健診結果です。";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(509, 395);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(96, 40);
            this.button3.TabIndex = 9;
            this.button3.Text = "閉じる";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.btnClose);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(14, 406);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(379, 19);
            this.label9.TabIndex = 125;
            this.label9.Text = "CSV出力は、[新規と重複]で割り当てた内容で出力されます。";
            // 
            // DialogCsvOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCsvOutput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV出力";
            this.Load += new System.EventHandler(this.DialogCsvOutput_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
