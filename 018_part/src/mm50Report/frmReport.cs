/*
 * Preview window that fills itself with an ActiveReports viewer. setViewer clears a completion
 * flag and gives the document to the viewer, and the viewer's LoadCompleted event sets the flag
 * again. If the window is closed while the flag is still false, it sets the static
 * FormMain.previewClose so that the code producing the preview can see that it was abandoned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Viewer.Win;

namespace mm50Report
{
    /// <summary>
    /// 帳票のプレビュー（ビューアから印刷する）
    /// </summary>
    public class frmReport : Form
    {
        private Viewer viewer1;
        private bool p_完了;

        public frmReport()
        {
            this.viewer1 = new Viewer();
            this.viewer1.Dock = DockStyle.Fill;
            this.viewer1.Name = "viewer1";
            this.viewer1.LoadCompleted += new EventHandler(this.viewer1_LoadCompleted);
            this.ClientSize = new Size(900, 700);
            this.Controls.Add(this.viewer1);
            this.Name = "frmReport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "帳票プレビュー";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.frmReport_FormClosing);
        }

        /// <summary>実行する帳票のドキュメントをビューアに表示する</summary>
        public void setViewer(SectionDocument doc)
        {
            // The flag is cleared before the document is assigned, so a form that is reused does
            // not carry over the completed state of the previous document.
            p_完了 = false;
            this.viewer1.Document = doc;
        }

        private void viewer1_LoadCompleted(object sender, EventArgs e)
        {
            p_完了 = true;
        }

        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 帳票の作成中に閉じたとき：プレビューの中止
            if (!p_完了)
            {
                // This is only set and never cleared here; resetting it is left to FormMain.
                FormMain.previewClose = true;
            }
        }
    }
}
