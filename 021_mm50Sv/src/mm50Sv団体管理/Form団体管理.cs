/*
 * Window that fills itself with one uc団体管理 and keeps that control's selected 団体 and the title bar
 * in step with the active 団体. Whatever mmActive団体 holds when the form loads is pushed through
 * doChange団体, so callers set it before Show.
 */
using System;
using System.Windows.Forms;
using mm50simple;

namespace mm50Sv団体管理
{
    /// <summary>
    /// 団体管理の画面（uc団体管理 を載せる）
    /// </summary>
    public class Form団体管理 : Form
    {
        private uc団体管理 uc団体管理1;

        public mm団体 mmActive団体 { get; set; }

        public Form団体管理()
        {
            InitializeComponent();
        }

        private void Form団体管理_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.doChange団体(this.mmActive団体);
        }

        /// <summary>開いている団体を切り替える</summary>
        public void doChange団体(mm団体 dn)
        {
            this.mmActive団体 = dn;
            this.Text = dn == null ? "団体管理" : "団体管理 - " + dn.名称;
            this.uc団体管理1.mmSelected団体 = dn;
            this.uc団体管理1.doShow();
        }

        private void InitializeComponent()
        {
            this.uc団体管理1 = new mm50Sv団体管理.uc団体管理();
            this.SuspendLayout();
            this.uc団体管理1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc団体管理1.Location = new System.Drawing.Point(8, 8);
            this.uc団体管理1.Name = "uc団体管理1";
            this.uc団体管理1.TabIndex = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 376);
            this.Controls.Add(this.uc団体管理1);
            this.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.Name = "Form団体管理";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "団体管理";
            this.Load += new System.EventHandler(this.Form団体管理_Load);
            this.ResumeLayout(false);
        }
    }
}
