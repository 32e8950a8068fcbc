/*
 * Lists the people behind a count link. On Load the form copies its context from mmActivePlugin
 * and fills the header labels from kdbEngStats. xShow then binds the DataTable from
 * kdbEngStats.doSelectFreeGroup_dgvExtractor to the grid, styles its columns, and shows the filter
 * text and the row count. Clicking a row reads IDs from hidden SYS_ columns and enables the two
 * detail buttons, which pass those IDs to an external executable or to a plugin DLL.
 * mmActivePlugin, kdbEngStats, mm年度 and mmYearIndex must all be set before the form is shown,
 * because Load dereferences them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using mm50simple;
using mm50toolbox;
using mm40simple;

using kdbsimple;
using kdbPlgSimpleList;


namespace kdbPlg受診状況
{
    public partial class FormExtractor : Form
    {

        /// <summary>
        /// Base year for the 年度 label; only the caller sets it, and it is combined with mmYearIndex
        /// in FormMain_Load.
        /// </summary>
        internal int mm年度
        {
            private get;
            set;
        }

        /// <summary>
        /// Year offset relative to mm年度: 0 shows 該当年, and a negative value shows years before. For
        /// example, mm年度 2020 with index -2 displays "2018 (2年前)", since 0 - (-2) = 2.
        /// </summary>
        internal int mmYearIndex
        {
            private get;
            set;
        }

        // 引数
        internal mmPlugin mmActivePlugin = null;


        // 引数から抜いたデータ
        internal int mmStatus = 0;
        /// <summary>
        /// Filled from mmActivePlugin in FormMain_Load; the group's id and output folder are later
        /// used by the KDB, detail and export buttons.
        /// </summary>
        mm団体 mmActive団体 = null;
        DateTime mm健診年度 = new DateTime();
        string kdbActive保険者番号 = string.Empty;
        string kdbActive保険者名 = string.Empty;

        /// <summary>
        /// Supplies the grid data, the filter text, the 年度/地区別 header values, the Prefix for export
        /// names and the error message formatting, so it must be assigned before Load.
        /// </summary>
        internal kdbEngStatistics kdbEngStats = null;

        /// <summary>
        /// 初期化終了フラグ
        /// </summary>
        bool Finish_doInit = false;


        /// <summary>
        /// IDs for the detail buttons, captured from the selected row by dgvExtractor_CellClick; 0
        /// means no ID, and all three are reset on every click.
        /// </summary>
        int mmID_KDB疾病管理一覧 = 0;
        int kdbID_KDB疾病管理一覧 = 0;
        int mmID_MM詳細 = 0;

        public FormExtractor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads: copies the plugin context, sets up the header and theme,
        /// then builds the grid through xShow.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            this.Finish_doInit = false;

            // 引数から変数を
            this.mmStatus = this.mmActivePlugin.Status;
            // These values are cached in fields so that later handlers do not need the plugin
            // again.
            this.mmActive団体 = this.mmActivePlugin.xActive団体;
            this.mm健診年度 = this.mmActivePlugin.x健診年度;
            this.kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 =
                this.mmActivePlugin.xkdbActive保険者名;

            // ヘルプの準備
            this.ucHelp1.mmTitle = "ＫＤＢ_受診状況_健診と医療_一覧表示";

            // 表示 : 保険者情報
            this.lbl保険者番号.Text = this.kdbActive保険者番号;
            this.lbl保険者名.Text = this.kdbActive保険者名;

            // フォーム
            this.Icon = 実行環境.AppIcon;
            // Theme colour 1 is used for the form and colour 2 for the left panel; txt絞り込み条件 later
            // copies the form colour.
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            // Overrides the designer's fixed, non-maximizable border so that the anchored grid can
            // grow with the window.
            this.MaximizeBox = true;

            // フォームのプラグイン情報
            this.lblplVersion.Text = this.mmActivePlugin.Version;

            // フォーム左部
            this.pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);

            // フォーム・ジャストサイズ
            this.FormBorderStyle = FormBorderStyle.Sizable;

            // フォームのテキスト、ヘッダ、表
            {
                // A single scratch string is reused for the window title, the title label and the
                // description.
                String aText = String.Empty;
                //
                aText = String.Format("{0}",
                    "一覧表示"
                    );
                this.Text = aText;
                this.lblTitle.Text = aText;

                aText = String.Format("{0}",
                    "人数リンクに含まれる人達を一覧表示します。"
                    );
                this.lblDesc.Text = aText;

                aText = string.Format("{0}",
                    kdbEngStats.OuterObjectList["年度"].ToString()
                    );

                // Example: mmYearIndex -1 gives "1年前"; with mm年度 2021 the label reads "2020
                // (1年前)".
                string mmYearDesc = this.mmYearIndex == 0 ? "該当年" : string.Format("{0}年前", 0 - this.mmYearIndex);
                this.lbl年度.Text = string.Format("{0} ({1})", this.mm年度 + this.mmYearIndex, mmYearDesc);

                //
                aText = string.Format("{0}",
                    kdbEngStats.OuterObjectList["地区別"].ToString()
                    );
                // The district text comes from kdbEngStats.OuterObjectList["地区別"]; a missing key
                // would throw before the grid is built.
                this.lbl地区.Text = aText;
            }

            // The read-only, borderless text box takes the form colour so the filter condition
            // reads like a label.
            txt絞り込み条件.BackColor = this.BackColor;

            // Both detail buttons start disabled; only a row selection with a nonzero ID enables
            // them.
            btnMM詳細.Enabled = false;
            btnKDB疾病管理一覧.Enabled = false;

            // 表示
            doInit();
            // xShow rethrows its errors, so a failure here aborts Load after the message box, and
            // Finish_doInit stays false.
            xShow();
            this.ActiveControl = dgvExtractor;

            this.Finish_doInit = true;
        }

        private void doInit()
        {
        }

        /// <summary>
        /// Rebuilds the grid, shows the WHERE clause from kdbEngStats.SQLWhereUnify, syncs the
        /// buttons to the current row and updates the count label.
        /// </summary>
        private void xShow()
        {
            string mmErr = String.Empty;

            try
            {
                // 表のカーソル
                this.Cursor = Cursors.WaitCursor;

                xShow_dgvExtractor();

                // 絞り込み条件
                txt絞り込み条件.Clear();

                // 制限項目を表示しておく
                txt絞り込み条件.Text = kdbEngStats.SQLWhereUnify;

                // Passing nulls works because the handler ignores its arguments and reads the
                // current selection. With no rows, xGetSelectedRow throws and the handler shows
                // its own message box instead of failing xShow.
                this.dgvExtractor_CellClick(null, null);

                // The count is the row total of the bound DataTable, formatted like "42件".
                this.lbl件数.Text = string.Format("{0}件", ((DataTable)dgvExtractor.DataSource).Rows.Count);

            }
            catch (Exception ex)
            {
                mmErr = kdbEngStats.BuilderExceptionMessage(ex);
                mmErr = string.Format("{0}エラーが発生しました（{1}）", this.Text, mmErr);
                MessageBox.Show(this, mmErr, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Rethrowing after the message box passes the failure on to FormMain_Load's
                // caller.
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the grid columns by hand from the DataTable, then applies visibility, sorting,
        /// sizing and per-column style.
        /// </summary>
        private void xShow_dgvExtractor()
        {
            string mm対象年度 = string.Empty;
            string mm対象地区コード = string.Empty;

            //

            DataTable aSource = null;
            aSource = this.kdbEngStats.doSelectFreeGroup_dgvExtractor();

            // Suspend
            this.SuspendLayout();

            // カラム定義
            dgvExtractor.Columns.Clear();
            // Each DataTable column gets a text box column whose Name and DataPropertyName both
            // equal the column name; later lookups by name such as Columns["番号"] rely on this.
            for (int i = 0; i < aSource.Columns.Count; i++)
            {
                DataColumn dtc = aSource.Columns[i];

                DataGridViewColumn dgvc = null;
                // Every column becomes a DataGridViewTextBoxColumn, including 年齢, whatever its
                // name.
                switch (dtc.ColumnName)
                {
                    default:
                        dgvc = new DataGridViewTextBoxColumn();
                        break;
                    case "年齢":
                        {
                            dgvc = new DataGridViewTextBoxColumn();
                        }
                        break;
                }

                dgvc.Name = dtc.ColumnName;
                dgvc.DataPropertyName = dtc.ColumnName;

                dgvExtractor.Columns.Add(dgvc);
            }

            dgvExtractor.AllowUserToAddRows = false;
            dgvExtractor.AllowUserToDeleteRows = false;
            dgvExtractor.ReadOnly = true;
            dgvExtractor.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvExtractor.MultiSelect = false;
            dgvExtractor.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;

            // データ バインド
            dgvExtractor.AutoGenerateColumns = false;
            // AutoGenerateColumns is false, so binding fills only the columns created above.
            dgvExtractor.DataSource = aSource;

            //列
            dgvExtractor.Columns["番号"].Visible = false;
            dgvExtractor.Columns["国保取得年月日"].Visible = false;
            dgvExtractor.Columns["国保喪失年月日"].Visible = false;
            dgvExtractor.Columns["後期取得年月日"].Visible = false;
            dgvExtractor.Columns["後期喪失年月日"].Visible = false;
            dgvExtractor.Columns["介護資格取得年月日"].Visible = false;
            dgvExtractor.Columns["介護資格喪失年月日"].Visible = false;

            // The SYS_ columns stay bound but hidden, so CellClick can still read the row IDs from
            // them.
            dgvExtractor.Columns["SYS_ＭＭ年度"].Visible = false;
            dgvExtractor.Columns["SYS_ＫＤＢ年度"].Visible = false;
            dgvExtractor.Columns["SYS_健診データ番号"].Visible = false;
            dgvExtractor.Columns["SYS_ＫＤＢデータ番号"].Visible = false;

            // 並べ替え
            foreach (DataGridViewColumn dgvc in dgvExtractor.Columns.OfType<DataGridViewColumn>().ToList())
            {
                dgvc.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            // ＡＰ - 列と行のサイズ調整
            dgvExtractor.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            dgvExtractor.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders);

            // ＤＧＶの書式
            dgvExtractor.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvExtractor.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvExtractor.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // 見出し列の幅は２４
            dgvExtractor.RowHeadersWidth = 24;

            // 列単位の個別スタイルを指定する
            for (int i = 0; i < dgvExtractor.Columns.Count; i++)
            {
                // Runs after the hide calls above, so columns that are already hidden are skipped
                // by the adjust method.
                xShow_dgvExtractor_Column_Adjust(dgvExtractor.Columns[i]);
            }

            // Restart
            this.ResumeLayout();
        }

        /// <summary>
        /// Sets width and alignment by substring match on the column name; the first matching
        /// branch wins, so order matters. For example, a name like "当該年（健診）" takes the 健診 branch
        /// and gets width 30, and any name containing 氏名 takes the 氏名 branch.
        /// </summary>
        private void xShow_dgvExtractor_Column_Adjust(DataGridViewColumn dgvc)
        {

            // Hidden columns keep their auto size and style.
            if (!dgvc.Visible)
            {
                return;
            }

            //
            // 表示する列だけ調整する
            //

            if (dgvc.Name.Contains("健診"))
            {
                dgvc.Width = 30;
            }
            else if (dgvc.Name.Contains("医療受診"))
            {
                dgvc.Width = 30;
            }
            else if (dgvc.Name.Contains("介護認定"))
            {
                dgvc.Width = 30;
            }
            else if (dgvc.Name.Contains("歯科受診"))
            {
                dgvc.Width = 30;
            }
            else if (dgvc.Name.Contains("被保険者証記号"))
            {
                dgvc.Width = 120;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("被保険者証番号"))
            {
                dgvc.Width = 120;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else if (dgvc.Name.Contains("介護保険被保険者番号"))
            {
                dgvc.Width = 100;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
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
                // Cells with a null age display "0".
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
            else if (dgvc.Name.Contains("年度"))
            {
                dgvc.Width = 50;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // 年度 and 地区名 are hidden in the grid; btnエクセル出力_Click shows them temporarily so the
                // export includes them.
                dgvc.Visible = false;
            }
            else if (dgvc.Name.Contains("地区名"))
            {
                dgvc.Width = 50;
                dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgvc.Visible = false;
            }

        }

        /// <summary>
        /// Saves the grid as an HTML file and opens it through mm40simple.mmExcel.
        /// </summary>
        private void btnエクセル出力_Click(object sender, EventArgs e)
        {
            string mm説明 = string.Format("{0}（{1}）", kdbEngStats.Prefix, this.Text);

            string mmBookPath = string.Empty;

            // Path layout: <output folder>\KDB分析ソフト\<Prefix（title）>\<Prefix（title）>.html.
            mmBookPath = string.Format(@"{0}\{1}\{2}\{3}"
                , this.mmActive団体.出力先フォルダ
                , "KDB分析ソフト"
                , mm説明
                , string.Format("{0}.html", mm説明)
                );
            // The check is made on the file path, but CreateDirectory receives the parent folder;
            // creating a folder that already exists does nothing.
            if (!Directory.Exists(mmBookPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(mmBookPath));
            }

            string mmErr = string.Empty;

            try
            {
                // 表のカーソル
                this.Cursor = Cursors.WaitCursor;

                // Suspend
                this.dgvExtractor.SuspendLayout();

                // 表示に関わる要素は非表示にしない => しないとＨＴＭＬで表示できないから。

                dgvExtractor.Columns["年度"].Visible = true;
                dgvExtractor.Columns["地区名"].Visible = true;

                mmHtmlFile.doSave(mmBookPath, dgvExtractor, mm説明);
                mm40simple.mmExcel.doOpen(mmBookPath, mm説明);

            }
            catch (Exception ex)
            {
                // Export errors are only reported, not rethrown, so the form stays usable.
                mmErr = kdbEngStats.BuilderExceptionMessage(ex);
                mmErr = string.Format("{0}エラーが発生しました（{1}）", this.Text, mmErr);
                MessageBox.Show(this, mmErr, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Re-hides the columns whether the save succeeded or not, restoring the on-screen
                // layout.
                dgvExtractor.Columns["年度"].Visible = false;
                dgvExtractor.Columns["地区名"].Visible = false;

                // Restart
                this.dgvExtractor.ResumeLayout();

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the first selected row, falling back to the row of the first selected cell, and
        /// throws with a user-facing message when nothing is selected.
        /// </summary>
        private DataGridViewRow xGetSelectedRow(DataGridView dgv)
        {
            //
            DataGridViewRow r = null;
            if (dgv.SelectedRows.Count > 0)
            {
                r = dgv.SelectedRows[0];
            }
            else if (dgv.SelectedCells.Count > 0)
            {
                int i = dgv.SelectedCells[0].RowIndex;
                r = dgv.Rows[i];
            }
            //
            if (r == null)
            {
                throw new ApplicationException("表示したい人を選択して下さい。");
            }

            return r;

        }

        /// <summary>
        /// Builds a slash-separated argument and launches kdbTransfer_mm.exe. When the MM ID is
        /// positive, only that ID is sent: group id 5, MM ID 1234 gives " 005/&lt;server&gt;/1234".
        /// Otherwise both IDs are sent, for example " 005/&lt;server&gt;/0/77".
        /// </summary>
        private void btnKDB疾病管理一覧_Click(object sender, EventArgs e)
        {
            string mmErr = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                //
                string mmParam = string.Empty;
                if (this.mmID_KDB疾病管理一覧 > 0)
                {
                    mmParam = string.Format(" {0:000}/{1}/{2}"
                    , this.mmActive団体.id
                    , mm50simple.mm50remote.ServerName
                    , this.mmID_KDB疾病管理一覧
                    );
                }
                else
                {
                    mmParam = string.Format(" {0:000}/{1}/{2}/{3}"
                        , this.mmActive団体.id
                        , mm50simple.mm50remote.ServerName
                        , this.mmID_KDB疾病管理一覧
                        , this.kdbID_KDB疾病管理一覧
                        );
                }

                // 外部アプリを呼ぶ
                mm50simple.拡張.mm外部ファイル実行.doExecApp("kdbTransfer_mm.exe", mmParam, "KDB個人詳細画面", ".");

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }


        }

        /// <summary>
        /// Loads the 個人詳細 plugin DLL from the dllPath.FolderPath folder and shows it for the
        /// selected person, passing mmID_MM詳細 as the only argument.
        /// </summary>
        private void btnMM詳細_Click(object sender, EventArgs e)
        {
            string mmErr = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                string mmFolder = mm50simple.拡張.dllPath.FolderPath();
                string mmPluginFile = mmFolder + "\\mm70Plg個人詳細.dll";

                //
                mmPluginBase mmPlugin1 = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(mmPluginFile);
                mmPluginParameter mmP = new mmPluginParameter();
                mmP.団体 = this.mmActive団体;
                mmP.args = new string[] { this.mmID_MM詳細.ToString() };
                // doInit is called before doShow, on the freshly loaded plugin instance.
                mmPlugin1.doInit();
                mmPlugin1.doShow(mmP);

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps the button state and the stored IDs in step with the selected row; it is also
        /// called directly from xShow with null arguments.
        /// </summary>
        private void dgvExtractor_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string mmErr = string.Empty;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The IDs and buttons are reset first, so a failed read leaves both buttons
                // disabled rather than pointing at the previous person.
                btnMM詳細.Enabled = false;
                this.mmID_MM詳細 = 0;

                btnKDB疾病管理一覧.Enabled = false;
                this.mmID_KDB疾病管理一覧 = 0;
                this.kdbID_KDB疾病管理一覧 = 0;

                DataGridViewRow aRow = null;
                aRow = xGetSelectedRow(dgvExtractor);

                // MM詳細

                // MMの番号を取得
                this.mmID_MM詳細 = mm40Database.sqlCInt(aRow.Cells["SYS_健診データ番号"].Value);
                if (this.mmID_MM詳細 != 0)
                {
                    btnMM詳細.Enabled = true;
                }

                // 疾病管理一覧

                //MMの番号を取得
                this.mmID_KDB疾病管理一覧 = mm40Database.sqlCInt(aRow.Cells["SYS_健診データ番号"].Value);

                //KDB側の番号を取得
                this.kdbID_KDB疾病管理一覧 = mm40Database.sqlCInt(aRow.Cells["SYS_ＫＤＢデータ番号"].Value);

                // 有効な方でボタンを有効にする。
                if (this.mmID_KDB疾病管理一覧 != 0
                    || this.kdbID_KDB疾病管理一覧 != 0
                    )
                {
                    btnKDB疾病管理一覧.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

    }
}
