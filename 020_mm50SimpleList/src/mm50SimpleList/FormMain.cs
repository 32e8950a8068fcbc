/*
 * Shows the health-check records matched by a filter SQL as a checkable grid and hands the checked
 * rows to list plugins or to report printing. mmActivePlugin and the filter fields are not set in
 * this class and must be filled before Load. Load builds xEngSelect, then fills the options panel,
 * the plugin buttons and the grid. xShow一覧 rebuilds xDataTable from the query, and xGetChecked
 * filters that same table in the grid's current sort order for both plugins and printing. The
 * options panel writes back to xEngSelect.mm表示項目 and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using mm50simple;
using Norrevo.Multimarker.mmPlugins;

namespace mm50SimpleList
{
    /// <summary>
    /// 一覧表示：絞り込みの SQL に当てはまる健診データの一覧。☑した行を一覧のプラグイン（エクセル出力など）と帳票印刷に渡す
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Load and the year lookup read from this; if it is null, Load fails and its error is
        /// shown in a message box.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        /// <summary>
        /// An empty sort fragment means the query gets no order by clause.
        /// </summary>
        internal string mmSql絞り込み = "";
        internal string mmSql並び順 = "";
        internal string mm絞り込み条件タイトル = "";
        /// <summary>
        /// Set to 1 once a list plugin has been shown; this form never resets it.
        /// </summary>
        internal int mmStatus = 0;

        private mm団体 mmActive団体 = null;
        private mmEngSelect文作成 xEngSelect = null;
        /// <summary>
        /// The grid's data: the query result with GUI_CHECK as bool and GUI_BM_IMG as an image,
        /// replaced on each xShow一覧.
        /// </summary>
        private DataTable xDataTable = null;
        private mm40帳票呼び出し xEng帳票 = null;

        /// <summary>一覧のボタンになるプラグイン</summary>
        private List<mmPluginForSimpleList> xリストプラグイン = new List<mmPluginForSimpleList>
        {
            new mm50PlgExcelWriter.mmPlugin(),
        };

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
                mmActive団体 = mmActivePlugin.xActive団体;
                ucHelp1.mmTitle = "一覧表示";
                this.Icon = 実行環境.AppIcon;
                this.BackColor = 実行環境.色設定.rz20テーマ色(1);
                this.panelTop.BackColor = 実行環境.色設定.rz20テーマ色(1);
                this.Text = "一覧表示 - " + mmActive団体.名称;
                this.lbl条件.Text = mm絞り込み条件タイトル;

                this.Size = new Size(Properties.Settings.Default.formWidth, Properties.Settings.Default.formHeight);
                this.panelRight.Width = Properties.Settings.Default.rightPanelWidth;
                this.panelRight.Visible = Properties.Settings.Default.rightPanelVisible;

                // Created before the options and list are shown, since both read its display
                // settings.
                xEngSelect = new mmEngSelect文作成();
                xShowオプション();
                xShowプラグイン();
                xShow一覧();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Size is stored only in the normal state, so a maximized or minimized size doesn't
            // become the next start size.
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.formWidth = this.Width;
                Properties.Settings.Default.formHeight = this.Height;
            }
            Properties.Settings.Default.rightPanelWidth = this.panelRight.Width;
            Properties.Settings.Default.rightPanelVisible = this.panelRight.Visible;
            Properties.Settings.Default.Save();
        }

        #region 一覧

        /// <summary>年度（健診年度がなければすべての年度）</summary>
        private int xGet年度()
        {
            // 0 stands for all years when no check-up year is set.
            return mmActivePlugin.x健診年度 == default(DateTime) ? 0 : mmActivePlugin.x健診年度.Year;
        }

        private string xGet並び順()
        {
            return mmSql並び順 == "" ? "" : " order by " + mmSql並び順;
        }

        /// <summary>
        /// 一覧を作り直す：GUI_CHECK は☑の列、GUI_BM_IMG は栞の印、SYS_ の列は隠して色付けに使う
        /// </summary>
        internal void xShow一覧()
        {
            string sql = xEngSelect.getSql(mmActive団体, xGet年度(), mmSql絞り込み) + xGet並び順();
            DataTable dt = mm40Database.doSqlQuery(sql);

            DataTable dtView = dt.Clone();
            // Column types can be changed only because the clone has no rows yet; the query must
            // return GUI_CHECK, GUI_BM_IMG and SYS_BM or these lines throw.
            dtView.Columns["GUI_CHECK"].DataType = typeof(bool);
            dtView.Columns["GUI_BM_IMG"].DataType = typeof(Image);
            foreach (DataRow dr in dt.Rows)
            {
                DataRow drv = dtView.NewRow();
                foreach (DataColumn col in dt.Columns)
                {
                    // The two GUI columns are skipped because their new types can't hold the query
                    // values; each row starts unchecked and gets the bookmark image when SYS_BM is
                    // non-zero.
                    if (col.ColumnName == "GUI_CHECK" || col.ColumnName == "GUI_BM_IMG") continue;
                    drv[col.ColumnName] = dr[col];
                }
                drv["GUI_CHECK"] = false;
                if (mm40Database.sqlCInt(dr["SYS_BM"]) != 0)
                {
                    drv["GUI_BM_IMG"] = Properties.Resources.気になる;
                }
                dtView.Rows.Add(drv);
            }
            // Rows start Unchanged, so a later check marks them Modified.
            dtView.AcceptChanges();
            xDataTable = dtView;

            lbl氏名.Text = "";
            // Clearing the source first makes the grid regenerate its columns for the new table.
            dgv一覧.DataSource = null;
            dgv一覧.DataSource = xDataTable;
            foreach (DataGridViewColumn c in dgv一覧.Columns)
            {
                c.Visible = !c.DataPropertyName.StartsWith("SYS_");
                c.ReadOnly = c.DataPropertyName != "GUI_CHECK";
            }
            dgv一覧.Columns["GUI_CHECK"].HeaderText = "☑";
            dgv一覧.Columns["GUI_BM_IMG"].HeaderText = "栞";

            lbl件数.Text = string.Format("{0}件", xDataTable.Rows.Count);
        }

        /// <summary>☑した行（一覧の並びのまま）</summary>
        internal DataView xGetChecked()
        {
            // 編集中の行の☑も確定させる
            dgv一覧.EndEdit();
            // Pushes a pending check into the DataRow; the view keeps the grid's sort, since the
            // grid sorts through the table's DefaultView.
            this.BindingContext[xDataTable].EndCurrentEdit();
            return new DataView(xDataTable, "GUI_CHECK = true", xDataTable.DefaultView.Sort, DataViewRowState.CurrentRows);
        }

        private void dgv一覧_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // ☑はすぐに確定させる
            if (dgv一覧.IsCurrentCellDirty)
            {
                // A checkbox edit otherwise stays pending until the cell is left, so GUI_CHECK and
                // the checked rows would lag one click behind.
                dgv一覧.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>判定値の列（SYS_〇〇）があれば、その値でセルに色を付ける</summary>
        private void dgv一覧_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            string name = dgv一覧.Columns[e.ColumnIndex].DataPropertyName;
            string sys = "SYS_" + name;
            // Column X is coloured from a sibling SYS_X: a SYS_X of 5 paints X with that level's
            // colour, while 3 or less leaves it plain.
            if (name.StartsWith("SYS_") || name.StartsWith("GUI_") || !dgv一覧.Columns.Contains(sys)) return;

            int n = mm40Database.sqlCInt(dgv一覧.Rows[e.RowIndex].Cells[sys].Value);
            if (n >= 4)
            {
                e.CellStyle.BackColor = 実行環境.色設定.mm40判定値色(n);
            }
        }

        /// <summary>選んだ行の人の氏名欄</summary>
        private void dgv一覧_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgv一覧.CurrentRow == null || !dgv一覧.Columns.Contains("SYS_MM_ID"))
                {
                    lbl氏名.Text = "";
                    return;
                }
                int id = mm40Database.sqlCInt(dgv一覧.CurrentRow.Cells["SYS_MM_ID"].Value);
                lbl氏名.Text = utils.get氏名欄テキスト(mmActive団体, id);
            }
            catch (Exception ex)
            {
                // Shows the error text in place of the name instead of interrupting with a dialog.
                lbl氏名.Text = ex.Message;
            }
        }

        private void btn全選択_Click(object sender, EventArgs e)
        {
            xSetCheck(true);
        }

        private void btn全解除_Click(object sender, EventArgs e)
        {
            xSetCheck(false);
        }

        private void xSetCheck(bool b)
        {
            // Ends any edit first so a pending check doesn't overwrite the bulk value; Refresh
            // redraws the rows.
            dgv一覧.EndEdit();
            foreach (DataRow dr in xDataTable.Rows)
            {
                dr["GUI_CHECK"] = b;
            }
            dgv一覧.Refresh();
        }

        private void btn閉じる_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region プラグインと印刷

        private void xShowプラグイン()
        {
            flowプラグイン.Controls.Clear();
            foreach (var pl in xリストプラグイン)
            {
                // Tag carries the plugin so the one shared click handler knows which plugin to
                // run.
                var bt = new Button
                {
                    Text = pl.ボタン名称,
                    Image = pl.ボタンアイコン,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    TextAlign = ContentAlignment.MiddleRight,
                    Size = new Size(130, 40),
                    Tag = pl,
                };
                toolTip1.SetToolTip(bt, pl.ボタン詳細);
                bt.Click += btnプラグイン_Click;
                flowプラグイン.Controls.Add(bt);
            }
        }

        /// <summary>
        /// 一覧のプラグインに☑した行と一覧の SQL を渡す。
        /// args：0 一覧の SQL（並び順を除く）、1 並び順、2 SELECT 部、3 WITH 部
        /// </summary>
        private void btnプラグイン_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked rows are passed even when none are checked; doInit runs before every
                // doShow.
                var pl = (mmPluginForSimpleList)((Button)sender).Tag;
                var pa = new mmPluginForSimpleListParameter
                {
                    団体 = mmActive団体,
                    健診年度 = mmActivePlugin.x健診年度,
                    親フォーム = this,
                    args = new string[]
                    {
                        xEngSelect.mmSqlSelect.getSql(), xGet並び順(),
                        xEngSelect.mmSqlSelect.SelectBody, xEngSelect.mmSqlSelect.WithBlock,
                    },
                    dataView = xGetChecked(),
                };
                pl.doInit();
                pl.doShow(pa);
                mmStatus = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>☑した健診を一覧の並びで帳票印刷に渡す</summary>
        private void btn印刷_Click(object sender, EventArgs e)
        {
            try
            {
                // Collects SYS_MM_ID from the checked rows in the grid's current order.
                List<int> lst = xGetChecked().Cast<DataRowView>().Select(r => mm40Database.sqlCInt(r["SYS_MM_ID"])).ToList();
                if (lst.Count == 0)
                {
                    MessageBox.Show("印刷する健診データに☑を付けてください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Created on the first print and reused for later clicks.
                if (xEng帳票 == null)
                {
                    xEng帳票 = new mm40帳票呼び出し();
                }
                xEng帳票.doShow(mmActive団体, lst);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region 表示項目の設定（右パネル）

        private void btn設定_Click(object sender, EventArgs e)
        {
            // Visibility is kept on closing and restored on the next load.
            panelRight.Visible = !panelRight.Visible;
        }

        private void xShowオプション()
        {
            var op = xEngSelect.mm表示項目;
            chkフラグ保健指導.Checked = op.mmフラグ列_保健指導;
            chkフラグレセプト.Checked = op.mmフラグ列_レセプト;
            chkフラグ重症化予防.Checked = op.mmフラグ列_重症化予防;
            chk保健指導.Checked = op.mmVisible保健指導;
            chk住所.Checked = op.mmVisible住所;
            chk疾病一覧.Checked = op.mmVisibleKdb疾病一覧;

            cmb列順.Items.Clear();
            // Reloaded on each call so names added or removed in the editor appear.
            cmb列順.Items.AddRange(mmToolboxList列順.mm70Eng表示項目並び.一覧.Select(x => (object)x.Name).ToArray());
            cmb列順.SelectedItem = op.mm表示項目並び名;
            // A stored order name that is no longer listed leaves no selection, which falls back
            // to the standard items.
            rdo標準.Checked = op.mm標準項目 || cmb列順.SelectedItem == null;
            rdo列順.Checked = !rdo標準.Checked;
        }

        /// <summary>列順（表示項目並び）を編集する（mmToolboxList列順.uc列順設定）</summary>
        private void btn列順編集_Click(object sender, EventArgs e)
        {
            using (var f = new Form { Text = "列順の編集", StartPosition = FormStartPosition.CenterParent, Icon = 実行環境.AppIcon })
            {
                var uc = new mmToolboxList列順.uc列順設定 { Dock = DockStyle.Fill };
                f.ClientSize = uc.Size;
                f.Controls.Add(uc);
                uc.doShow(mmActive団体);
                f.ShowDialog(this);
            }
            // Rereads the stored options to refresh the order names; this also resets panel
            // controls changed but not applied.
            xShowオプション();
        }

        /// <summary>表示項目を設定に保存して一覧を作り直す</summary>
        private void btn適用_Click(object sender, EventArgs e)
        {
            try
            {
                // The order option needs a chosen name; the standard option may have none, which
                // is stored as an empty name.
                if (rdo列順.Checked && cmb列順.SelectedItem == null)
                {
                    MessageBox.Show("列順を選んでください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                var op = xEngSelect.mm表示項目;
                op.mmフラグ列_保健指導 = chkフラグ保健指導.Checked;
                op.mmフラグ列_レセプト = chkフラグレセプト.Checked;
                op.mmフラグ列_重症化予防 = chkフラグ重症化予防.Checked;
                op.mmVisible保健指導 = chk保健指導.Checked;
                op.mmVisible住所 = chk住所.Checked;
                op.mmVisibleKdb疾病一覧 = chk疾病一覧.Checked;
                op.mm標準項目 = rdo標準.Checked;
                op.mm表示項目並び名 = (string)cmb列順.SelectedItem ?? "";
                // doSet runs before the settings are saved; the rebuilt list below starts with
                // every row unchecked.
                op.doSet();
                Properties.Settings.Default.Save();

                xShow一覧();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #endregion
    }
}
