/*
 * Dialog for one group's print settings. On Load it reads the 治療中 flag from mm40_帳票一覧設定HDR. It
 * lists every column of the group's mm40_dNNN_帳票_v view, checking those saved in mm40_帳票追加印字項目. OK
 * rewrites both tables from the controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace mm50simple
{
    /// <summary>
    /// 帳票の印字項目の設定（団体ごと）：治療中の印と、経年表に追加で印字する項目
    /// </summary>
    public class frm項目設定表示 : Form
    {
        private readonly int p_団体番号;
        private CheckBox chk治療中表示;
        private Label lb追加印字項目;
        private CheckedListBox lst追加印字項目;
        private Button btOk;
        private Button btCancel;

        public frm項目設定表示(string 団体ID)
        {
            // Convert.ToInt32 turns a null id into 0 and throws on non-numeric text.
            p_団体番号 = Convert.ToInt32(団体ID);
            InitializeComponent();
        }

        private void frm項目設定表示_Load(object sender, EventArgs e)
        {
            DataTable dt = mm40Database.doSqlQuery("select [治療中表示設定] from [mm40_帳票一覧設定HDR] where [団体番号] = " + p_団体番号);
            // Unchecked when the group has no header row or the stored value is anything but 1.
            this.chk治療中表示.Checked = dt.Rows.Count > 0 && mm40Database.sqlCInt(dt.Rows[0][0]) == 1;

            List<string> 設定 = mm40Database.doSqlQuery("select [データ項目] from [mm40_帳票追加印字項目] where [団体番号] = " + p_団体番号 + " order by [順番]")
                .Rows.Cast<DataRow>().Select(r => r["データ項目"].sqlCString()).ToList();
            // A query matching no rows returns only the columns; {0:000} pads the number, so group
            // 7 reads mm40_d007_帳票_v.
            DataTable 列 = mm40Database.doSqlQuery(string.Format("select * from [mm40_d{0:000}_帳票_v] where 1 = 0", p_団体番号));
            foreach (DataColumn c in 列.Columns)
            {
                // Saved items that are no longer view columns are not listed, so pressing OK drops
                // them from the settings.
                this.lst追加印字項目.Items.Add(c.ColumnName, 設定.Contains(c.ColumnName));
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Both settings are replaced by delete then insert, each statement on its own
                // connection. An error shows a message and leaves the dialog open.
                mm40Database.doSqlExec("delete from [mm40_帳票一覧設定HDR] where [団体番号] = " + p_団体番号);
                mm40Database.doSqlExec(string.Format("insert into [mm40_帳票一覧設定HDR] ([団体番号], [治療中表示設定]) values ({0}, {1})",
                    p_団体番号, this.chk治療中表示.Checked ? 1 : 0));
                mm40Database.doSqlExec("delete from [mm40_帳票追加印字項目] where [団体番号] = " + p_団体番号);
                // 順番 runs 1, 2, 3… in the list's order, which is the view's column order, not the
                // order the boxes were ticked.
                int n = 0;
                foreach (string s in this.lst追加印字項目.CheckedItems)
                {
                    n++;
                    // Single quotes are doubled inside the N'' literal; 基準値テキスト is always stored
                    // empty.
                    mm40Database.doSqlExec(string.Format("insert into [mm40_帳票追加印字項目] ([団体番号], [順番], [データ項目], [基準値テキスト]) values ({0}, {1}, N'{2}', N'')",
                        p_団体番号, n, s.Replace("'", "''")));
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.chk治療中表示 = new CheckBox();
            this.lb追加印字項目 = new Label();
            this.lst追加印字項目 = new CheckedListBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.chk治療中表示.AutoSize = true;
            this.chk治療中表示.Location = new Point(16, 16);
            this.chk治療中表示.Name = "chk治療中表示";
            this.chk治療中表示.Text = "治療中（服薬あり）の検査値に印をつける";
            this.lb追加印字項目.AutoSize = true;
            this.lb追加印字項目.Location = new Point(16, 48);
            this.lb追加印字項目.Name = "lb追加印字項目";
            this.lb追加印字項目.Text = "経年表に追加で印字する項目";
            this.lst追加印字項目.CheckOnClick = true;
            this.lst追加印字項目.Location = new Point(16, 68);
            this.lst追加印字項目.Name = "lst追加印字項目";
            this.lst追加印字項目.Size = new Size(352, 260);
            this.btOk.Location = new Point(192, 340);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(84, 28);
            this.btOk.Text = "OK";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(284, 340);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(84, 28);
            this.btCancel.Text = "キャンセル";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(384, 384);
            this.Controls.AddRange(new Control[] { this.chk治療中表示, this.lb追加印字項目, this.lst追加印字項目, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm項目設定表示";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "印字項目の設定";
            this.Load += new EventHandler(this.frm項目設定表示_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
