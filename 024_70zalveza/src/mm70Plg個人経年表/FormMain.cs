/*
 * Builds an HTML page for the host's active group and RID, shows it in a browser control, lets the
 * user change its settings and rebuild it, and sends the page with its graph images to Excel.
 * mm70SKPerson writes the file and reports its path. The form keeps that path in xHtmlPath, which
 * the Excel button needs.
 */
using mm50simple;

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 個人経年表：1 人の健診データを年度順に並べた表とグラフ（HTML）、その設定とエクセル出力
    /// </summary>
    public partial class FormMain : Form
    {
        internal mmPlugin mmActivePlugin = null;

        private mm70SKPerson xSKPerson = new mm70SKPerson();
        private string xHtmlPath = "";

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            panelTop.BackColor = 実行環境.色設定.rz20テーマ色(2);
            // The group name is shown even if building the page below fails.
            label団体.Text = mmActivePlugin.mmActive団体.名称;
            try
            {
                // The person is chosen from the host's active group and RID, and the page is built
                // right after.
                xSKPerson.doInit(mmActivePlugin.mmActive団体, mmActivePlugin.mmActiveRID);
                xShow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 個人経年表を作って表示する
        /// </summary>
        private void xShow()
        {
            // xShow has no catch block, so its callers show any error.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string strHtml = "";
                // The builder writes the file and passes its path back through the ref string.
                xSKPerson.Output個人経過表(ref strHtml);
                // Backslashes become the platform separator so that File.Exists and the file URI
                // both work.
                xHtmlPath = strHtml.Replace('\\', Path.DirectorySeparatorChar);
                labelPath.Text = xHtmlPath;
                // If no file was written, the path is still shown, but the browser keeps its old
                // page.
                if (File.Exists(xHtmlPath))
                {
                    webBrowser1.Navigate(new Uri(Path.GetFullPath(xHtmlPath)));
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void bt設定_Click(object sender, EventArgs e)
        {
            try
            {
                // The page is rebuilt only when the settings dialog returns true.
                if (xSKPerson.doShowSetting())
                {
                    xShow();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // xHtmlPath stays empty until xShow has produced a path, so this check also covers
                // a failed load.
                if (!File.Exists(xHtmlPath))
                {
                    throw new ApplicationException("個人経年表がまだ作られていません。");
                }
                mmHtmlPath ph = new mmHtmlPath();
                ph.mmHtmlPt = xHtmlPath;
                // Collects the PNG files next to the HTML that start with the RID followed by
                // _グラフ, and sorts them by path string so their order is stable.
                ph.mmImagePath.AddRange(Directory.GetFiles(Path.GetDirectoryName(xHtmlPath), mmActivePlugin.mmActiveRID + "_グラフ*.png").OrderBy(s => s));
                libExcel xl = new libExcel();
                xl.DoAddHTmlFiles(ph);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エクセル出力", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bt閉じる_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
