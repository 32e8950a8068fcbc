/*
 * Shows a read-only grid of records for the group, area and year that the host plugin has
 * selected, exports that grid to an HTML file opened in Excel, and launches an external detail
 * viewer for the chosen row. On load, the form copies its context from mmActivePlugin, so that
 * field must be set before the form is shown. doInit then creates the kdbEngStatistics engine, and
 * xShow builds its WHERE and ORDER BY settings before filling the grid. Clicking a cell reads two
 * ids from hidden SYS_ columns into fields, and the KDB button later passes those ids to the
 * external program.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using mm50simple;
using mm50simple.拡張;
using kdbsimple;
using mm40simple;

namespace kdbPlgSimpleList
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Only builds the designer controls; all data loading waits for the Load event.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
        }
        
        #region
        /// <summary>
        /// Source of every setting the form uses; it stays null until the caller assigns it, and
        /// Load dereferences it at once.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;        //コントロール用

        internal int mmStatus = 0;                          //mmcommon.Status ... 0:E,1:B,2:H,4:P,8:Dock
        private mm団体 mmActive団体 = null;              //選択中団体情報
        /// <summary>
        /// Holds the default DateTime until Load copies the plugin's year into it.
        /// </summary>
        private DateTime mm健診年度 = new DateTime();

        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;

        /// <summary>
        /// Created in doInit and then shared by xShow, the grid fill, the export and every error
        /// message, which uses its Prefix.
        /// </summary>
        kdbEngStatistics kdbEngStats = null;

        /// <summary>
        /// False while Load is running and set to true only after the grid has been filled.
        /// </summary>
        private bool Finish_doInit = false;
        #endregion

        private void FormMain_Load(object sender, EventArgs e)
        {
            Finish_doInit = false;

            mmStatus = mmActivePlugin.Status;                              //mmcommon.Status ... 0:E,1:B,2:H,4:P,8:Dock
            mmActive団体 = mmActivePlugin.xActive団体;                  //団体基本情報
            mm健診年度 = mmActivePlugin.x健診年度;
            kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;  //保険者番号（５桁又は６桁）
            kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;
            
            //Form
            ucHelp1.mmTitle = "ＫＤＢ_一覧表示";
            this.Icon = 実行環境.AppIcon;

            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            lblTitle.Text = mmActivePlugin.タイトル;
            lblDesc.Text = mmActivePlugin.説明;

            //Version
            lblplVersion.Text = mmActivePlugin.Version;

            //左ペイン
            pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);

            lbl保険者番号.Text = kdbActive保険者番号;
            lbl保険者名.Text = kdbActive保険者名;

            // Takes the first entry of each list, so an empty list throws
            // ArgumentOutOfRangeException and aborts Load.
            lbl地区.Text = mmActivePlugin.xVisual地区名List[0];
            lbl年度.Text = mmActivePlugin.xVisual検索年度List[0];

            // Emptied here because xShow later writes the engine's filter text into it; sharing
            // the form colour makes the read-only box look like a label.
            txt絞り込み条件.Text = string.Empty;
            txt絞り込み条件.BackColor = this.BackColor;

            //Screen
            this.MaximizeBox = true;
            // Overrides the designer's fixed single border and disabled maximize box, so the form
            // can be resized at run time.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.Sizable;

            // The legend panel and its icon stay hidden; nothing in this form shows them again.
            this.pnlPastCircleExplanation.Visible = false;
            this.picpce.Visible = false;

            pnlLeft2.BackColor = 実行環境.色設定.rz20テーマ色(2);

            // Stays disabled until a cell click finds a row with a nonzero id.
            btnKDB疾病管理一覧.Enabled = false;

            // Must run before xShow, because xShow reads from and writes to kdbEngStats.
            doInit();

            //明細
            xShow();

            this.ActiveControl = dgvExtractor;

            Finish_doInit = true;
        }

        #region intit_show

        /// <summary>
        /// Creates the engine, hands it the plugin, and lets the engine do its own initialisation
        /// while the wait cursor is shown.
        /// </summary>
        private void doInit()
        {
            string myExp = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                kdbEngStats = new kdbEngStatistics();
                kdbEngStats.mmActivePlugin = mmActivePlugin;

                kdbEngStats.doInit();
            }
            catch (Exception ex)
            {
                myExp = StaticException.BuilderExceptionMessage(ex);
                myExp = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, myExp);
                MessageBox.Show(this, myExp, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rethrows after the message box, so a failed initialisation also stops
                // FormMain_Load before xShow runs.
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void xShow()
        {
            string myExp = string.Empty;
            string myWhere = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Cleared first so that calling xShow again does not stack duplicate conditions.
                kdbEngStats.SQLWhereList.Clear();

                if (mmActivePlugin.xSQL検索年度List.Count() > 0)
                {
                    // Only the first search year is used; with a year of 2020 this adds "(
                    // isnull([年度],2020) = 2020 )", which also matches rows whose year is null.
                    myWhere = string.Format("( isnull([年度],{0}) = {0} )", mmActivePlugin.xSQL検索年度List[0]);
                    kdbEngStats.SQLWhereList.Add(myWhere);
                }
                // A shared condition from the plugin is added only when it is non-empty.
                if(mmActivePlugin.xSQLWhereUnify != string.Empty)
                {
                    kdbEngStats.SQLWhereList.Add(mmActivePlugin.xSQLWhereUnify);
                }

                // Uses the plugin's sort order if it has one, and otherwise sorts by 被保険者証番号.
                if(mmActivePlugin.xSQLOrderBy != string.Empty)
                {
                    kdbEngStats.SQLOrderBy = string.Format("order by {0}", mmActivePlugin.xSQLOrderBy);
                }
                else
                {
                    kdbEngStats.SQLOrderBy = string.Format("order by {0}", "[被保険者証番号]");
                }
                // Runs the query with the conditions and order set above.
                xShow_dgvExtractor();

                txt絞り込み条件.Clear();
                // Shows the condition text the engine reports after the query, not the list built
                // here.
                txt絞り込み条件.Text = kdbEngStats.SQLWhereUnify;

                // Called with null arguments to set the KDB button for the initial selection; the
                // handler ignores both. If nothing is selected, it shows a message box and leaves
                // the button disabled.
                this.dgvExtractor_CellClick(null, null);

                // xShow_dgvExtractor bound a DataTable, so the cast holds; the count covers every
                // returned row.
                lbl件数.Text = string.Format("{0}件", ((System.Data.DataTable)dgvExtractor.DataSource).Rows.Count);
            }
            catch (Exception ex)
            {
                myExp = StaticException.BuilderExceptionMessage(ex);
                myExp = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, myExp);
                MessageBox.Show(this, myExp, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Binds the query result to columns built by hand, so that the per-column widths and
        /// visibility below apply to known column objects.
        /// </summary>
        private void xShow_dgvExtractor()
        {
            System.Data.DataTable dt = null;

            dgvExtractor.SuspendLayout();

            dgvExtractor.AllowUserToAddRows = false;
            dgvExtractor.AllowUserToDeleteRows = false;
            dgvExtractor.AllowUserToResizeColumns = true;
            dgvExtractor.AllowUserToResizeRows = false;
            dgvExtractor.ReadOnly = true;
            dgvExtractor.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvExtractor.MultiSelect = false;

            dgvExtractor.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;

            dt = kdbEngStats.doSelectFreeGroup_dgvExtractor();

            dgvExtractor.Columns.Clear();

            // Adds one text column per DataTable column, bound by name through DataPropertyName.
            for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
            {
                System.Data.DataColumn dc = dt.Columns[colCount];
                System.Windows.Forms.DataGridViewColumn dgvc = null;

                dgvc = new DataGridViewTextBoxColumn();

                dgvc.Name = dc.ColumnName;
                dgvc.DataPropertyName = dc.ColumnName;

                dgvExtractor.Columns.Add(dgvc);
            }

            // Turned off before binding so the grid does not add a second set of columns beside
            // the ones just built.
            dgvExtractor.AutoGenerateColumns = false;
            dgvExtractor.DataSource = dt;

            dgvExtractor.Columns.OfType<DataGridViewColumn>().ToList().ForEach(i => i.SortMode = DataGridViewColumnSortMode.Automatic);

            // Requires at least nine columns. Freezing index 8 keeps it and every column to its
            // left in place during horizontal scrolling.
            dgvExtractor.Columns[8].Frozen = true;

            // The auto-size widths are later overwritten by xShow_dgvExtractor_Column_Adjust for
            // every column.
            dgvExtractor.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            dgvExtractor.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders);

            dgvExtractor.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvExtractor.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvExtractor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgvExtractor.RowHeadersWidth = 24;

            for (int colCount = 0; colCount < dgvExtractor.Columns.Count; colCount++)
            {
                xShow_dgvExtractor_Column_Adjust(dgvExtractor.Columns[colCount]);
            }

            dgvExtractor.ResumeLayout();
        }

        /// <summary>
        /// Branches are tested in order and the first substring match wins, so a column named, for
        /// example, SYS_年齢 is hidden rather than sized as an age column.
        /// </summary>
        private void xShow_dgvExtractor_Column_Adjust(System.Windows.Forms.DataGridViewColumn dgvc)
        {
            if (dgvc.Name.Contains("SYS_"))
            {
                dgvc.Visible = false;
            }
            else if (dgvc.Name.Contains("被保険者証記号"))
            {
                dgvc.Width = 90;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("被保険者証番号"))
            {
                dgvc.Width = 90;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("介護保険被保険者番号"))
            {
                // Given a width but also hidden, so the width matters only if the column is shown
                // later.
                dgvc.Width = 80;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvc.Visible = false;
            }
            else if (dgvc.Name.Contains("氏名"))
            {
                dgvc.Width = 140;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("氏名カナ"))
            {
                dgvc.Width = 140;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("性別"))
            {
                dgvc.Width = 30;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("年齢"))
            {
                dgvc.Width = 30;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Database nulls in age columns display as 0.
                dgvc.DefaultCellStyle.NullValue = "0";
            }
            else if (dgvc.Name.Contains("生年月日"))
            {
                dgvc.Width = 100;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("住所"))
            {
                dgvc.Width = 50;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else
            {
                // Any column not matched above gets a narrow fixed width and keeps the grid's
                // centred alignment.
                dgvc.Width = 30;
            }
        }
        #endregion

        #region  Toolbar

        //Toolbar
        private void btnエクセル出力_Click(object sender, EventArgs e)
        {
            string ExpessionAll = string.Empty;

            // Builds the path <output folder>\KDB分析ソフト\<title>\<title>.html; for a title of A this
            // is ...\KDB分析ソフト\A\A.html.
            string myFile = string.Format(@"{0}\{1}\{2}\{3}",
                mmActive団体.出力先フォルダ,
                "KDB分析ソフト",
                this.Text,
                string.Format("{0}.html", this.Text));

            // Tests the full file path as a directory, then creates only its parent folder;
            // CreateDirectory does nothing if that folder already exists.
            if (Directory.Exists(myFile) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(myFile));
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Writes the grid as it is displayed, including the user's current sort order, and
                // then opens the saved file.
                mmHtmlFile.doSave(myFile, dgvExtractor, kdbEngStats.Prefix);
                mmExcel.doOpen(myFile, this.Text);
            }
            catch (Exception ex)
            {
                // Unlike doInit and xShow, an export failure is only reported, so the form stays
                // usable.
                ExpessionAll = StaticException.BuilderExceptionMessage(ex);
                ExpessionAll = string.Format("{0}エラーが発生しました（{1}）", kdbEngStats.Prefix, ExpessionAll);
                MessageBox.Show(this, ExpessionAll, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prefers a fully selected row. Under CellSelect mode it normally falls back to the row of
        /// the first selected cell, and it throws with a prompt to choose a person if nothing is
        /// selected.
        /// </summary>
        private DataGridViewRow xGetSelectedRow(DataGridView dgv)
        {
            DataGridViewRow ret = null;

            if(dgv.SelectedRows.Count > 0) { ret = dgv.SelectedRows[0]; }
            else if(dgv.SelectedCells.Count > 0) { int i = dgv.SelectedCells[0].RowIndex; ret = dgv.Rows[i]; }

            if(ret == null) { throw new ApplicationException("表示したい人を選択して下さい。"); }

            return ret;
        }

        private void btnKDB疾病管理一覧_Click(object sender, EventArgs e)
        {
            string myExp = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                string argment = string.Empty;

                // With a nonzero 健診 id, only that id is sent; otherwise the KDB id is appended.
                // For group id 7, mm id 0 and KDB id 55, the argument is " 007/<server>/0/55",
                // with a leading space.
                if(mmID_KDB疾病管理一覧 > 0)
                {
                    argment = string.Format(" {0:000}/{1}/{2}", mmActive団体.id, mm50remote.ServerName,mmID_KDB疾病管理一覧);
                }
                else
                {
                    argment = string.Format(" {0:000}/{1}/{2}/{3}", mmActive団体.id, mm50remote.ServerName,mmID_KDB疾病管理一覧, kdbID_KDB疾病管理一覧);
                }

                // Starts kdbTransfer_mm.exe with the argument built above, using the current
                // folder.
                mm外部ファイル実行.doExecApp("kdbTransfer_mm.exe", argment, "KDB個人詳細画面", ".");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Set by dgvExtractor_CellClick and read by btnKDB疾病管理一覧_Click; both are 0 when no usable
        /// row is selected.
        /// </summary>
        int mmID_KDB疾病管理一覧 = 0;
        int kdbID_KDB疾病管理一覧 = 0;

        /// <summary>
        /// Resets both ids and the button first, so a failed lookup leaves nothing stale from a
        /// previous row.
        /// </summary>
        private void dgvExtractor_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string myExp = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                btnKDB疾病管理一覧.Enabled = false;

                mmID_KDB疾病管理一覧 = 0;
                kdbID_KDB疾病管理一覧 = 0;

                DataGridViewRow row = xGetSelectedRow(dgvExtractor);

                // Both hidden SYS_ columns must exist in the query result; a missing column
                // throws, and the exception is caught below and shown as a message.
                mmID_KDB疾病管理一覧 = mm40Database.sqlCInt(row.Cells["SYS_健診データ番号"].Value);
                kdbID_KDB疾病管理一覧 = mm40Database.sqlCInt(row.Cells["SYS_ＫＤＢデータ番号"].Value);

                // Either id alone is enough to enable the button, which matches the two argument
                // forms built in the button handler.
                if(mmID_KDB疾病管理一覧 != 0 || kdbID_KDB疾病管理一覧 != 0)
                {
                    btnKDB疾病管理一覧.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
