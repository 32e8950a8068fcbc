/*
 * Shows a per-person ledger grid for one organization and fiscal year. A search opens a filter
 * dialog and copies its results into fields. An engine builds SQL from those fields, and each
 * result row becomes seven grid rows, with one column per looked-back year. Columns must exist
 * before rows, because row filling writes cells at fixed index offsets from the year count. The
 * cell formatting and painting handlers then blank repeated values and drop borders inside each
 * seven-row block, so each person reads as one group. The grid can be exported to an HTML file
 * opened in Excel, and the selected row's key can open a detail plugin or a side chart.
 */
using mm50simple;
using mm50simple.拡張;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Plugins;

namespace mm70Plg糖尿病管理台帳
{
    public partial class FormMain : Form
    {
        #region　doShow定型文
        /// <summary>
        /// Must be assigned by the host before the form loads; FormMatrix_Load reads the
        /// organization and checkup year from it without a null check.
        /// </summary>
        internal mmPlugin mmActivePlugin = null;
        /// <summary>
        /// Organization taken from the plugin at load and handed to the SQL engine, the filter
        /// dialog, the detail plugin and the side chart.
        /// </summary>
        public mm団体 mmActive団体 = null;
        internal int mmStatus = 0;
        #endregion
        /// <summary>
        /// Starts as the plugin's checkup year and is replaced by the dialog's year after each
        /// accepted search; the year column headers count back from it.
        /// </summary>
        private int xActive年度 = 0;
        /// <summary>
        /// Cleared at the start of every search, even one that is cancelled, and passed through to
        /// the SQL builder.
        /// </summary>
        internal Dictionary<int, string> di経年条件 = new Dictionary<int, string>();
        /// <summary>
        /// Created on the first search and then reused, so the dialog keeps its own state between
        /// searches.
        /// </summary>
        private Form絞り込み xForm絞り込み = null;
        /// <summary>
        /// Number of looked-back years from the dialog. It stays 0 until a search is accepted, and
        /// with 0 no year columns are created and the joined judgment string is empty.
        /// </summary>
        private int nYears = 0;
        /// <summary>
        /// Past condition from the dialog; the value 1=1 is read as no condition when the filter
        /// label is set.
        /// </summary>
        private string mmSql過去条件 = "";
        private string mm地区表示名 = "";
        private string mm地区抽出条件 = "";
        /// <summary>
        /// District index passed back into the dialog; reset to 0 whenever the display category
        /// combo changes.
        /// </summary>
        private int mm地区抽出条件idx = 0;
        private int mm抽出条件 = 0;
        #region　初期化

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMatrix_Load(object sender, EventArgs e)
        {
            //色設定
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            panelLabel.BackColor = 実行環境.色設定.rz20テーマ色(2);

            ucVersion1.doShow();

            // The organization and year are read before any search runs, so the labels can be
            // filled right away.
            mmActive団体 = mmActivePlugin.xActive団体;
            xActive年度 = mmActivePlugin.x健診年度.Year;
            label団体.Text = mmActive団体.名称;
            label健診年度.Text = xActive年度.ToString();
            // The count label stays blank until the first search fills it.
            label件数.Text = "";

            // Moving from no selection to index 0 also raises SelectedIndexChanged, which resets
            // the district index.
            cmb地区表示.SelectedIndex = 0;  //初期値はなし

            // The toggle starts unchecked, so the side chart panel starts collapsed.
            splitContainer1.Panel2Collapsed = !ckShow経年表.Checked;


        }

        #endregion

        #region　メイン機能
        /// <summary>
        /// Rebuilds the whole grid for year yy. It sets up an engine with the stored filter fields,
        /// runs its SQL, recreates the columns, adds the rows, and shows the person count from the
        /// data table; the grid holds seven times that many rows.
        /// </summary>
        private void xShow(int yy, Dictionary<int, string> di経年条件)
        {
            label健診年度.Text = yy.ToString() + "年度";

            //データベースから対象者を取得
            mmEng糖尿病管理台帳 eng = new mmEng糖尿病管理台帳();
            eng.mmActive団体 = mmActive団体;
            eng.mmSql過去条件 = mmSql過去条件;
            eng.mmSql地区表示名 = mm地区表示名;
            eng.mmSql地区抽出条件 = mm地区抽出条件;
            // Columns are cleared as well as rows because the year column count can change between
            // searches.
            dataGridView1.Columns.Clear();
            dataGridView1.Rows.Clear();
            // The placeholder new row must stay off, because xCreateGridData fetches each added
            // row by the computed index g + i and assumes the grid holds only its own rows.
            dataGridView1.AllowUserToAddRows = false;
            // The SQL depends on the year, the year count and the filter fields assigned just
            // above.
            string sqltxt = eng.mmGetSql(yy, nYears, di経年条件);
            DataTable dt = mm40Database.doSqlQuery(sqltxt);

            //データをグリッドにセット
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // Auto sizing is off so the fixed widths set in xCreateGridColumn are kept.
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            // Order matters: row filling writes cells by index, so every column must exist first.
            xCreateGridColumn();
            xCreateGridData(dt);

            // Several headers contain line breaks, so the header height is recomputed once the
            // columns are in place.
            dataGridView1.AutoResizeColumnHeadersHeight();

            label件数.Text = dt.Rows.Count.ToString() + "件";

        }

        /// <summary>
        /// Builds a fixed layout: 13 leading columns at indices 0 to 12, then nYears year columns
        /// from index 13, then four trailing columns at 13 + nYears through 16 + nYears, two of
        /// them hidden. xCreateGridData and IsTheSameCellValue depend on these positions.
        /// </summary>
        private void xCreateGridColumn()
        {
            DataGridViewTextBoxColumn col01 = new DataGridViewTextBoxColumn();
            col01.Name = "番号";
            col01.HeaderText = "番号";
            col01.Visible = true;
            col01.Width = 70;
            col01.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col01);

            DataGridViewTextBoxColumn col地区 = new DataGridViewTextBoxColumn();
            col地区.Name = "地区";
            col地区.HeaderText = "地区";
            col地区.Visible = true;
            col地区.Width = 100;
            col地区.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridView1.Columns.Add(col地区);

            DataGridViewTextBoxColumn col02 = new DataGridViewTextBoxColumn();
            col02.Name = "追加年度";
            col02.HeaderText = "追加\r\n年度";
            col02.Visible = true;
            col02.Width = 50;
            col02.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col02);

            DataGridViewTextBoxColumn col03 = new DataGridViewTextBoxColumn();
            col03.Name = "個人番号";
            col03.HeaderText = "個人番号";
            col03.Visible = true;
            col03.Width = 100;
            col03.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col03);

            DataGridViewTextBoxColumn col04 = new DataGridViewTextBoxColumn();
            col04.Name = "被保険者記号";
            col04.HeaderText = "被保険者記号";
            col04.Visible = true;
            col04.Width = 70;
            col04.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col04);

            DataGridViewTextBoxColumn col05 = new DataGridViewTextBoxColumn();
            col05.Name = "被保険者番号";
            col05.HeaderText = "被保険者番号";
            col05.Visible = true;
            col05.Width = 100;
            col05.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col05);

            DataGridViewTextBoxColumn col06 = new DataGridViewTextBoxColumn();
            col06.Name = "氏名";
            col06.HeaderText = "氏名";
            col06.Visible = true;
            col06.Width = 150;
            col06.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridView1.Columns.Add(col06);


            DataGridViewTextBoxColumn col07 = new DataGridViewTextBoxColumn();
            col07.Name = "性別";
            col07.HeaderText = "性別";
            col07.Visible = true;
            col07.Width = 70;
            col07.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col07);

            // The age header uses the active year as formatted by setJpadnendo, which gives an
            // empty string if the year fails to parse.
            mmJapaneseDate ym = new mmJapaneseDate();
            string yy = setJpadnendo(ym, xActive年度.ToString());
            DataGridViewTextBoxColumn col08 = new DataGridViewTextBoxColumn();
            col08.Name = "年度末年齢";
            col08.HeaderText = yy + "年度\r\n末年齢";
            col08.Visible = true;
            col08.Width = 100;
            col08.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col08);

            DataGridViewTextBoxColumn col11 = new DataGridViewTextBoxColumn();
            col11.Name = "診療開始日1";
            col11.HeaderText = "診療開始日\r\n合併症の有無";
            col11.Visible = true;
            col11.Width = 120;
            col11.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col11);

            DataGridViewTextBoxColumn col12 = new DataGridViewTextBoxColumn();
            col12.Name = "診療開始日2";
            // The header is left blank; the painting handler removes the right border of header
            // column 9 so its caption reads across into this column.
            col12.HeaderText = "";
            col12.Visible = true;
            col12.Width = 120;
            col12.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col12);

            DataGridViewTextBoxColumn col21 = new DataGridViewTextBoxColumn();
            col21.Name = "項目1";
            col21.HeaderText = "項目";
            col21.Visible = true;
            col21.Width = 70;
            col21.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col21);

            DataGridViewTextBoxColumn col22 = new DataGridViewTextBoxColumn();
            col22.Name = "項目2";
            // Blank header paired with column 11, whose header right border is also removed when
            // painting.
            col22.HeaderText = "";
            col22.Visible = true;
            col22.Width = 120;
            col22.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns.Add(col22);

            mmJapaneseDate yms = new mmJapaneseDate();
            // Year columns run oldest first. With xActive年度 2023 and nYears 3, y = 0, 1, 2 gives
            // 2021, 2022, 2023.
            for (int y = 0; y < nYears; y++)
            { 
                int yy2 = xActive年度 - nYears + 1 + y;
                string yy3 = setJpadnendo(yms, yy2.ToString());

                DataGridViewTextBoxColumn cols = new DataGridViewTextBoxColumn();
                cols.Name = yy3;
                cols.HeaderText = yy3;
                cols.Visible = true;
                cols.Width = 100;
                cols.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns.Add(cols);
            }

            // Hidden column that holds, for each row, the comma-joined judgment codes built in
            // xCreateGridData.
            DataGridViewTextBoxColumn col11hantei = new DataGridViewTextBoxColumn();
            col11hantei.Name = "SYS_判定結果";
            col11hantei.HeaderText = "SYS_判定結果";
            col11hantei.Visible = false;
            col11hantei.Width = 100;
            dataGridView1.Columns.Add(col11hantei);

            // Hidden key column read by the detail button and the side chart; its value is copied
            // from the query result.
            DataGridViewTextBoxColumn col12keyid = new DataGridViewTextBoxColumn();
            col12keyid.Name = "SYS_直近健診データ番号key";
            col12keyid.HeaderText = "SYS_直近健診データ番号key";
            col12keyid.Visible = false;
            col12keyid.Width = 100;
            dataGridView1.Columns.Add(col12keyid);

            DataGridViewTextBoxColumn col14 = new DataGridViewTextBoxColumn();
            col14.Name = "転出・死亡等";
            col14.HeaderText = "転出・\r\n死亡等";
            col14.Visible = true;
            col14.Width = 80;
            dataGridView1.Columns.Add(col14);
            dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewTextBoxColumn col15 = new DataGridViewTextBoxColumn();
            col15.Name = "備考";
            col15.HeaderText = "備考";
            col15.Visible = true;
            col15.Width = 150;
            dataGridView1.Columns.Add(col15);
            dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // Sorting is disabled on every column because the merging and border logic assume each
            // person's seven rows stay together and start at a multiple of 7.
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

        }
        /// <summary>
        /// Turns each query row into seven grid rows, one per item. The person's identifying fields
        /// are written on every row, and the formatting handler later blanks them where they
        /// repeat.
        /// </summary>
        private void xCreateGridData(DataTable dt)
        {
            // The three lists are read in parallel by row index i: the caption for column 9, the
            // display name for column 12, and the prefix of the query column names.
            List<string> itemcaps = new List<string>() { "糖尿病", "高血圧", "虚血性心疾患", "脳血管疾患", "糖尿病性腎症", "", "" };
            List<string> itemnames = new List<string>() { "服薬", "HbA1c_NGSP", "体重", "BMI", "血圧", "GFR", "尿蛋白" };
            // Prefix plus year suffix forms the data column name; for example, item 1 with y = 0
            // reads ＨｂＡ１ｃ_ＮＧＳＰ_1 into grid column 13.
            List<string> items = new List<string>() { "服薬", "ＨｂＡ１ｃ_ＮＧＳＰ", "体重", "ＢＭＩ", "血圧", "ｅＧＦＲ", "尿蛋白" };

            // g is the grid index of the current person's first row, and iii is the 1-based person
            // number shown in column 0.
            int g = 0;
            int c = 0;
            int iii = 0;
            string ssss = "";
            string sss = "";
            string ss = "";
            int otoshin年度末年齢 = 0;
            mmJapaneseDate ymm = new mmJapaneseDate();
            foreach (DataRow dr in dt.Rows)
            {
                ssss = setJpadnendo(ymm, dr["追加年度"].ToString());
                // The age is converted once per person and reused for all seven rows.
                otoshin年度末年齢 = mm40Database.sqlCInt(dr["年度末年齢"].ToString());
                //1人7行の行を追加
                iii += 1;
                for (int i = 0; i < 7; i++)
                {
                    dataGridView1.Rows.Add();
                    // Relies on the grid having been empty, so that row g + i is the one just
                    // added.
                    DataGridViewRow dgvr = dataGridView1.Rows[g + i];
                    dgvr.Cells[0].Value = iii;

                    sss = "";
                    // The district is shown only when the last accepted search chose a display
                    // category other than なし.
                    if (!"なし".Equals(mm地区表示名))
                    {
                        sss = dr["地区"].ToString();
                    }
                    dgvr.Cells[1].Value = sss;
                    dgvr.Cells[2].Value = ssss;
                    dgvr.Cells[3].Value = dr["個人番号"];
                    dgvr.Cells[4].Value = dr["被保険者証等記号"];
                    dgvr.Cells[5].Value = dr["被保険者証等番号"];
                    dgvr.Cells[6].Value = dr["氏名"];
                    dgvr.Cells[7].Value = dr["性別"];
                    dgvr.Cells[8].Value = otoshin年度末年齢;
                    // Ages over 74 are grayed.
                    if (otoshin年度末年齢 > 74)
                    {
                        dgvr.Cells[8].Style.BackColor = Color.Gray;
                    }
                    dgvr.Cells[9].Value = itemcaps[i];
                    dgvr.Cells[10].Value = "";
                    // Rows 0 and 1 belong to group 糖, rows 2 to 4 to 糖以外, and rows 5 and 6 to CKD;
                    // the merge logic shows each group label once.
                    if (i >= 0 && i < 2)
                    {
                        dgvr.Cells[11].Value = "糖";
                    }
                    else if (i >= 2 && i < 5)
                    {
                        dgvr.Cells[11].Value = "糖以外";
                    }
                    else
                    {
                        dgvr.Cells[11].Value = "CKD";
                    }

                    dgvr.Cells[12].Value = itemnames[i];
                    ss = "";
                    // Each year column gets the raw value, and for items other than rows 0 and 2
                    // the matching SYS_ column also supplies a judgment code.
                    for (int y = 0; y < nYears; y++)
                    {
                        sss = "";
                        sss = items[i] + "_" + (y + 1).ToString();
                        dgvr.Cells[13 + y].Value = dr[sss];
                        if (i != 0 && i != 2)
                        {
                            c = mm40Database.sqlCInt(dr["SYS_" + sss]);
                            // Codes are joined with commas, with none after the last year, so
                            // codes 1, 4 and 2 over three years give 1,4,2 in the hidden judgment
                            // column.
                            ss = ss + c.ToString();
                            if (y < nYears - 1)
                            {
                                ss = ss + ",";
                            }
                            // Only codes of 4 or more color the cell, and the color is chosen by
                            // the code.
                            if (c >= 4)
                            {
                                dgvr.Cells[13 + y].Style.BackColor = 実行環境.色設定.mm40判定値色(c);
                            }
                        }
                    }
                    // The trailing columns receive the judgment string and the key; the last two
                    // are left empty.
                    dgvr.Cells[13 + nYears].Value = ss;
                    dgvr.Cells[14 + nYears].Value = dr["SYS_直近健診データ番号key"];
                    dgvr.Cells[15 + nYears].Value = "";
                    dgvr.Cells[16 + nYears].Value = "";

                }
                // Move on to the next person's block of seven rows.
                g += 7;

            }

        }

        /// <summary>
        /// For a given data column name, colors each row's cell whose matching SYS_ column parses
        /// as an integer of 4 or more; values that do not parse are skipped.
        /// </summary>
        private void xShowColor(string colData)
        {
            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                // When the grid has no such SYS_ column, nothing is colored.
                if (dataGridView1.Columns.Contains("SYS_" + colData))
                {
                    DataGridViewCell dgc = dgr.Cells["SYS_" + colData];
                    int i = 0;
                    if (int.TryParse(dgc.Value.ToString(), out i) == false)
                    {

                    }
                    else
                    {
                        if (i >= 4)
                        {
                            dgr.Cells[colData].Style.BackColor = 実行環境.色設定.mm40判定値色(i);
                        }
                    }
                }
            }
        }

        #endregion

        #region　画面コントロール
        
        /// <summary>
        /// Writes the grid, the year count and the stored filter values to a fixed HTML file path
        /// in the output folder, then opens that file through the Excel wrapper.
        /// </summary>
        private void btExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The elapsed time goes only to debug output.
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                string file = 実行環境.フォルダ.出力先フォルダ + "\\temp糖尿病管理台帳.html";
                mmHtmlFile html = new mmHtmlFile();
                html.doSave(file, dataGridView1, nYears,"", mm抽出条件, mm地区表示名, mm地区抽出条件);

                mmExcel Excel = new mmExcel();
                Excel.doOpen(file);

                sw.Stop();
                System.Diagnostics.Debug.WriteLine("EXCEL出力時間：{0}", sw.Elapsed);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エクセル出力", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the detail plugin for the selected row. The key's first four characters are
        /// dropped and the rest is converted to an integer, so XXXX1234 yields 1234; keys of four
        /// characters or fewer do nothing.
        /// </summary>
        private void btShowRz_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewRow dgr = xGetSelectedRow(dataGridView1);
                string id = dgr.Cells["SYS_直近健診データ番号key"].Value.ToString().TrimEnd();
                if (id.Length <= 4)
                {
                    return;
                }
                string id2 = id.Substring(4, id.Length - 4);
                int keyid = mm40Database.sqlCInt(id2);
                Cursor.Current = Cursors.WaitCursor;
                // The plugin is loaded from the folder that dllPath reports, on every click, and
                // is initialized before it is shown.
                string strp = dllPath.FolderPath() + @"\mm70Plg個人詳細.dll";
                mmPluginBase plg = Norrevo.Multimarker.mm50Plugins.Util.doLoadPlugin(strp);
                mmPluginParameter p = new mmPluginParameter();
                p.団体 = mmActive団体;
                // The converted key is passed as the only string argument.
                p.args = new string[] { keyid.ToString() };
                plg.doInit();
                plg.doShow(p);

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "詳細", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Updates the side chart as the current row changes, but only while the toggle is on.
        /// Convert.ToString turns a null key into an empty string, which the length check then
        /// rejects.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (ckShow経年表.Checked)
                {
                    DataGridViewRow dgr = dataGridView1.Rows[e.RowIndex];
                    string id = Convert.ToString(dgr.Cells["SYS_直近健診データ番号key"].Value).TrimEnd();
                    if (id.Length <= 4)
                    {
                        return;
                    }
                    string id2 = id.Substring(4, id.Length - 4);
                    int keyid = mm40Database.sqlCInt(id2);
                    xShow経年表(keyid);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Turning the toggle on loads the chart for the current row before the panel is expanded;
        /// turning it off only collapses the panel.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ckShow経年表.Checked)
                {
                    DataGridViewRow dgr = xGetSelectedRow(dataGridView1);
                    string id = dgr.Cells["SYS_直近健診データ番号key"].Value.ToString().TrimEnd();
                    if (id.Length <= 4)
                    {
                        return;
                    }
                    string id2 = id.Substring(4, id.Length - 4);
                    int keyid = mm40Database.sqlCInt(id2);
                    xShow経年表(keyid);
                }
                splitContainer1.Panel2Collapsed = !ckShow経年表.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void xShow経年表(int id)
        {
            uc個人経年表３年分1.doShow(mmActive団体, xActive年度, id);

        }

        /// <summary>
        /// Uses the first selected row if there is one, otherwise the row of the first selected
        /// cell; the grid uses cell selection, so the fallback is the usual path. Throws when
        /// nothing is selected, and each caller shows the message.
        /// </summary>
        private DataGridViewRow xGetSelectedRow(DataGridView gr)
        {
            DataGridViewRow r = null;

            if (gr.SelectedRows.Count > 0)
            {
                r = gr.SelectedRows[0];
            }
            else if (gr.SelectedCells.Count > 0)
            {
                int i = gr.SelectedCells[0].RowIndex;
                r = gr.Rows[i];
            }
            if (r == null)
            {
                throw new ApplicationException("健診データが選択されていません。");
            }
            return r;
        }

        /// <summary>
        /// An accepted dialog replaces every filter field and reloads the grid. A cancelled one
        /// leaves the grid and the fields as they were.
        /// </summary>
        private void bt検索_Click(object sender, EventArgs e)
        {
            try
            {
                di経年条件.Clear();
                if (xForm絞り込み == null)
                {
                    xForm絞り込み = new Form絞り込み();
                    xForm絞り込み.mmActive団体 = mmActive団体;
                    xForm絞り込み.mm健診年度 = xActive年度;
                    xForm絞り込み.mmParent = this;
                }
                // The current combo choice and the stored district index are pushed into the
                // dialog before each showing.
                xForm絞り込み.mm地区表示 = cmb地区表示.SelectedItem.ToString();
                xForm絞り込み.mm地区表示選択 = cmb地区表示.SelectedIndex;
                xForm絞り込み.mm地区抽出条件idx = mm地区抽出条件idx;

                if (xForm絞り込み.ShowDialog(this) == DialogResult.OK)
                {
                    xActive年度 = xForm絞り込み.mm健診年度;
                    mmSql過去条件 = xForm絞り込み.mmSql振り返り条件;
                    mm抽出条件 = xForm絞り込み.mm抽出条件;
                    // The district display name comes from the combo, not from the dialog.
                    mm地区表示名 = cmb地区表示.SelectedItem.ToString();
                    mm地区抽出条件idx = xForm絞り込み.mm地区抽出条件idx;
                    mm地区抽出条件 = xForm絞り込み.mm地区抽出条件;
                    nYears = xForm絞り込み.nYears;

                    // The label shows なし only when the past condition is 1=1 and either the
                    // district category is なし or the district filter is （すべて） or empty; any other
                    // case shows あり.
                    if (mmSql過去条件 == "1=1") 
                    {
                        if (mm地区表示名 == "なし")
                        {
                            label絞込み.Text = "なし";
                        }
                        else
                        {
                            if (mm地区抽出条件 == "（すべて）" || mm地区抽出条件 == "")
                            {
                                label絞込み.Text = "なし";
                            }
                            else
                            {
                                label絞込み.Text = "あり";
                            }

                        }
                    }
                    else
                    {
                        label絞込み.Text = "あり";
                    }
                    this.Cursor = Cursors.WaitCursor;
                    System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                    sw.Start();
                    xShow(xActive年度, di経年条件);
                    sw.Stop();
                    System.Diagnostics.Debug.WriteLine("画面抽出時間：{0}", sw.Elapsed);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is restored here whether the search succeeds or throws.
                this.Cursor = Cursors.Default;
            }

        }
        #endregion

        #region 表示カスタマイズ
        //マス目の罫線を調整（横）
        private bool IsTheSameCellValue(int column, int row, bool colmode = false)
        {
            // Decides whether a cell continues the cell above it, or with colmode the cell to its
            // right. It returns true only when both values are non-null with equal text, the
            // column is in the merge list, and the row is not the first of a seven-row block. The
            // first lines read row - 1, so callers must pass row 1 or more.
            DataGridViewCell cell1 = dataGridView1[column, row];
            DataGridViewCell cell2 = dataGridView1[column, row - 1];
            // The merge list holds identifying columns 0 to 8, group column 11 and the last two
            // columns. A name in column 6 on row 8 equal to row 7 gives true, but row 7 gives
            // false because 7 % 7 is 0, which keeps a line between people.
            List<int> colmsdont = new List<int>() { 0,1, 2, 3, 4, 5, 6, 7, 8, 11, dataGridView1.ColumnCount - 2, dataGridView1.ColumnCount - 1 };
            if (colmode)
            {
                cell1 = dataGridView1[column, row];
                cell2 = dataGridView1[column + 1, row];
            }
            else
            {
                cell1 = dataGridView1[column, row];
                cell2 = dataGridView1[column, row - 1];
            }

            if (cell2.Value == null || cell1.Value == null)
            {
                return false;
            }

            if (cell1.Value.ToString() == cell2.Value.ToString())
            {
                //飛ばす列の指定
                if (!colmsdont.Contains(column) || row % 7 == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return false;
            }
        }

        //表示文字削除
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The header row and row 0 are skipped because they have no row above to compare with.
            if (e.RowIndex < 1 || e.ColumnIndex < 0) return;

            if (IsTheSameCellValue(e.ColumnIndex, e.RowIndex))
            {
                // Only the displayed text is blanked; the cell value stays, so later comparisons
                // still see it.
                e.Value = "";
                e.FormattingApplied = true;
            }
        }
        //線を引くかの判定
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //外枠を消す
            e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
            // With the bottom border already removed from every cell, horizontal lines come only
            // from top borders. In the header row, columns 9 and 11 also lose their right border
            // so their captions join the blank-headed columns beside them.
            if (e.RowIndex==-1)
            {
                if (e.ColumnIndex == 9 || e.ColumnIndex == 11)
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
            // Headers, row 0 and the row header column keep the grid's normal top border.
            if (e.RowIndex < 1 || e.ColumnIndex < 0)
            {
                e.AdvancedBorderStyle.Top = dataGridView1.AdvancedCellBorderStyle.Top;
                return;
            }

            // A merged cell drops its top border so it visually joins the cell above.
            if (IsTheSameCellValue(e.ColumnIndex, e.RowIndex))
            {
                e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
            }
            else
            {
                e.AdvancedBorderStyle.Top = dataGridView1.AdvancedCellBorderStyle.Top;
            }

        }
        #endregion


        /// <summary>
        /// Parses a four-digit year, sets it on the given date object and returns its AlphabetEra
        /// followed by its Year. Any parse or conversion failure returns an empty string instead of
        /// throwing. The caller's object is reused across calls, so each call overwrites its date.
        /// </summary>
        private string setJpadnendo(mmJapaneseDate j追加年度, string s)
        {
            string ss = "";
            try
            {
                DateTime dt = DateTime.ParseExact(s, "yyyy", null);
                j追加年度.setDate = dt;
                ss = j追加年度.AlphabetEra + j追加年度.Year;
            }
            catch
            {

            }
            return ss;
        }

        private void cmb地区表示_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the category makes the previous district index stale, so the dialog starts
            // again from index 0.
            mm地区抽出条件idx = 0;
        }
    }
}
