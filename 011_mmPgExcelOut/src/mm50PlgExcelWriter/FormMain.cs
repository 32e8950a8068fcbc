/*
 * Export dialog that writes the rows ticked in the list view to Excel. The caller sets the four mm
 * fields before showing the form. Load fills the list with the system templates and then the
 * user's own, and shows how many rows are ticked. The output button checks that there are rows and
 * a chosen template, gets the data through xGetData, writes it with xDoOutput and closes the form.
 * Any exception is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mm50simple;
using Excel = Microsoft.Office.Interop.Excel;

namespace mm50PlgExcelWriter
{
    /// <summary>
    /// エクセル出力：一覧表示で☑したデータを、テンプレートを選んでエクセルに出力する
    /// </summary>
    public partial class FormMain : Form
    {
        internal mm団体 mmActive団体 = null;
        /// <summary>一覧表示の SQL（並び順を含む）</summary>
        internal string mmSql = "";
        /// <summary>
        /// These two SQL parts are used only when the past-data checkbox is on.
        /// </summary>
        internal string mmSqlSelectBody = "";
        internal string mmSqlWithBody = "";
        /// <summary>☑した行（SYS_MM_ID を持つ）</summary>
        internal DataView mmActiveDataView = null;

        /// <summary>
        /// Created in Load; the list items come from its two template collections.
        /// </summary>
        private mmEngOutputTemplate xEngTemplate = null;

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);

            // 自分のテンプレートを置くフォルダ
            Directory.CreateDirectory(xGetテンプレートフォルダ());
            xEngTemplate = new mmEngOutputTemplate();

            listテンプレート.Items.Clear();
            listテンプレート.DisplayMember = "name";
            listテンプレート.Items.AddRange(xEngTemplate.mmSystemTemplates.Cast<object>().ToArray());
            listテンプレート.Items.AddRange(xEngTemplate.mmMyTemplates.Cast<object>().ToArray());
            // System templates are added first, so index 0 is the first system template. If both
            // lists are empty, setting index 0 throws.
            listテンプレート.SelectedIndex = 0;

            // A null view counts as 0 ticked rows.
            int n = mmActiveDataView == null ? 0 : mmActiveDataView.Count;
            lbl件数.Text = string.Format("☑したデータ：{0}件", n);
        }

        private static string xGetテンプレートフォルダ()
        {
            return 実行環境.フォルダ.設定フォルダ + @"\エクセル出力";
        }

        private void btn出力_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning here keeps xGetData from reading a null or empty view.
                if (mmActiveDataView == null || mmActiveDataView.Count == 0)
                {
                    MessageBox.Show("☑したデータがありません。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                var tp = listテンプレート.SelectedItem as mmOutputTemplate;
                if (tp == null)
                {
                    MessageBox.Show("テンプレートを選んでください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                Cursor = Cursors.WaitCursor;
                DataTable dt = xGetData(tp);
                xDoOutput(dt, tp);
                // The form closes only on success; after an exception it stays open so the user
                // can retry.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on both paths, so the wait cursor never stays on after an error.
                Cursor = Cursors.Default;
            }
        }

        private void btnキャンセル_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 出力するデータ：過去分ありは一覧の列で 4 年前までの健診、一覧表示画面と同じは☑した行、テンプレートはその列
        /// </summary>
        internal DataTable xGetData(mmOutputTemplate tp)
        {
            // The past-data checkbox takes priority over the template type.
            if (chk過去分.Checked)
            {
                return mm40Database.doSqlQuery(mmEngSql.getSqlWith過去分(mmActive団体, mmSqlSelectBody, mmSqlWithBody, mmActiveDataView));
            }
            if (tp is mmOutputTemplate表示画面)
            {
                // The display-screen template needs no query; the ticked rows are copied as they
                // are.
                return mmActiveDataView.ToTable();
            }
            return mm40Database.doSqlQuery(tp.getSql(mmActive団体, mmActiveDataView));
        }

        /// <summary>
        /// 新しいブックの「データ」シートに列名とデータを書き、テンプレートのシートをその後ろに写して、エクセルを表示する
        /// </summary>
        private void xDoOutput(DataTable dt, mmOutputTemplate tp)
        {
            var xlApp = new Excel.Application();
            Excel.Workbook wb = xlApp.Workbooks.Add();
            var ws = (Excel.Worksheet)wb.Worksheets[1];
            ws.Name = "データ";

            // SYS_ と GUI_ の列は一覧表示の内部用
            List<DataColumn> cols = dt.Columns.Cast<DataColumn>()
                .Where(c => !c.ColumnName.StartsWith("SYS_") && !c.ColumnName.StartsWith("GUI_")).ToList();
            // Excel cells are 1-based. Row 1 holds the headers, and table row i goes to sheet row
            // i + 2 (i = 0 lands on row 2).
            for (int j = 0; j < cols.Count; j++)
            {
                ws.Cells[1, j + 1].Value = cols[j].ColumnName;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < cols.Count; j++)
                {
                    object v = dt.Rows[i][cols[j]];
                    // DBNull becomes null, so the cell is left empty.
                    ws.Cells[i + 2, j + 1].Value = (v is DBNull) ? null : v;
                }
            }

            if (!(tp is mmOutputTemplate表示画面))
            {
                // Any other template is opened read-only as its name plus .xlsx from the template
                // folder.
                string path = Path.Combine(xGetテンプレートフォルダ(), tp.name + ".xlsx");
                Excel.Workbook wbTemplate = xlApp.Workbooks.Open(path, Type.Missing, true);
                // Each sheet is copied after the current last sheet, so the template sheets follow
                // the data sheet in their own order.
                foreach (Excel._Worksheet sh in wbTemplate.Worksheets.Cast<Excel._Worksheet>().ToList())
                {
                    sh.Copy(Type.Missing, wb.Worksheets[wb.Worksheets.Count]);
                }
                wbTemplate.Close(false);
            }

            ws.Activate();
            // The workbook is left open and unsaved for the user.
            xlApp.Visible = true;
        }
    }
}
