/*
 * Shows a per-year list from a KDB insured-person ledger with 年度 and 件数 columns, and lets the user
 * delete one year's rows or copy them into the multimarker group's checkup-target ledger. The
 * hosting plugin must set mmActivePlugin before the form loads. Load copies the plugin's context
 * into fields, builds the shared kdbEngStats engine in doInit, then fills the grid through xShow.
 * Delete and copy read the year from the grid's current row, open one connection inside a new
 * TransactionScope, hand it to kdbEngStats, and fill its SQLWhereList before each delete or insert
 * call. Each action ends by refreshing statistics on the tables it touched, and the grid is
 * redrawn after a successful action.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using mm50toolbox;
using mm50simple;
using kdbsimple;
using System.Transactions;

namespace kdbPlg台帳管理_被保険者管理台帳
{
    public partial class FormMain : Form
    {
        //このプラグインを管理しているプラグインの構成クラスへの参照
        internal mmPlugin mmActivePlugin = null;
        //mmPluginのステータス変更等を読み取る
        internal int mmStatus = 0;
        /// <summary>
        /// Active group taken from the plugin at load; its 名称 is placed twice into the copy
        /// confirmation text.
        /// </summary>
        private mm団体 mmActive団体 = null;
        private DateTime mm健診年度 = default;
        /// <summary>
        /// Insurer number and name copied from the plugin at load and shown only in the two labels.
        /// </summary>
        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;
        /// <summary>
        /// Shared engine built in doInit. Queries, deletes, inserts, message prefixes and table
        /// names all go through it, and each action overwrites its Singleton_SqlConn and
        /// SQLWhereList.
        /// </summary>
        private kdbEngStatistics kdbEngStats = null;

        // <summary>
        // コンストラクタ
        // </summary>
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームロード時の動作を定義
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Every line here reads from mmActivePlugin, so the host must assign it before the
            // form is shown.
            mmStatus = mmActivePlugin.Status;
            this.mmActive団体 = mmActivePlugin.xActive団体;
            this.mm健診年度 = mmActivePlugin.x健診年度;
            this.kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;
            ucHelp1.mmTitle = "ＫＤＢ_台帳管理";
            lbl保険者番号.Text = this.kdbActive保険者番号;
            lbl保険者名.Text = this.kdbActive保険者名;
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = mmActivePlugin.タイトル;
            lblTitle.Text = mmActivePlugin.タイトル;
            lblDesc.Text = mmActivePlugin.説明;
            lblplVersion.Text = mmActivePlugin.Version;
            pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);
            // Delete starts disabled; only checking the 削除許可 box enables it.
            this.btnDelete.Enabled = false;
            this.chkDelete.Checked = false;

            // The engine has to exist before xShow, because the grid query runs through
            // kdbEngStats.
            this.doInit();
            // データグリッドビューの表示
            this.xShow();

            this.ActiveControl = this.btnCopy;
        }

        private void doInit()
        {
            string lmsg = string.Empty;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // A new engine replaces any earlier one and receives the plugin before its own
                // doInit runs.
                kdbEngStats = new kdbEngStatistics();
                kdbEngStats.mmActivePlugin = this.mmActivePlugin;
                kdbEngStats.doInit();

            }
            catch (Exception ex)
            {
                lmsg = kdbEngStats.BuilderExceptionMessage(ex);
                lmsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, lmsg);
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the message the exception is rethrown, so it leaves FormMain_Load.
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        private void xShow()
        {
            string lmsg = string.Empty;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // データグリッドビューを表示
                this.xShow_dgv被保険者管理台帳();
            }
            catch (Exception ex)
            {
                lmsg = kdbEngStats.BuilderExceptionMessage(ex);
                lmsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, lmsg);
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rethrown to the caller. When a button handler calls xShow, the user sees this
                // message and then the handler's own error message.
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        private void xShow_dgv被保険者管理台帳()
        {
            string lmsg = string.Empty; ;
            string lsql = string.Empty;
            DataTable ltbl = null;

            // The returned table must contain 年度 and 件数 columns, because both are looked up by
            // name below to set their sort mode.
            ltbl = kdbEngStats.doSelectFreeGroup_dgv被保険者管理台帳();

            // 再描画を止める
            SuspendLayout();
            // 一度列情報をクリア
            this.dgv被保険者管理台帳.Columns.Clear();

            //カラムを列分作成
            for (int i = 0; i < ltbl.Columns.Count; i++)
            {
                DataColumn ltblcol = ltbl.Columns[i];
                DataGridViewColumn ltblDgvCol = null;

                // 列名の条件でDgvの型を切り替え
                if (ltblcol.ColumnName == "件数")
                {
                    // 件数 cells are right aligned, and a null count is displayed as 0.
                    ltblDgvCol = new DataGridViewTextBoxColumn();
                    ltblDgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    ltblDgvCol.DefaultCellStyle.NullValue = "0";
                }
                else
                {
                    ltblDgvCol = new DataGridViewTextBoxColumn();
                }
                // Name and DataPropertyName both take the table column name, so each cell binds to
                // the same-named DataTable column and can be indexed by that name later.
                ltblDgvCol.Name = ltblcol.ColumnName;
                ltblDgvCol.DataPropertyName = ltblcol.ColumnName;

                dgv被保険者管理台帳.Columns.Add(ltblDgvCol);
            }

            dgv被保険者管理台帳.RowHeadersVisible = false;
            dgv被保険者管理台帳.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dgv被保険者管理台帳.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            dgv被保険者管理台帳.AllowUserToAddRows = false;
            dgv被保険者管理台帳.AllowUserToDeleteRows = false;
            dgv被保険者管理台帳.ReadOnly = true;
            dgv被保険者管理台帳.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv被保険者管理台帳.MultiSelect = false;
            dgv被保険者管理台帳.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;
            // With autogeneration off, binding fills only the columns built above instead of
            // adding a second set.
            dgv被保険者管理台帳.AutoGenerateColumns = false;
            dgv被保険者管理台帳.DataSource = ltbl;
            dgv被保険者管理台帳.Columns["年度"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv被保険者管理台帳.Columns["件数"].SortMode = DataGridViewColumnSortMode.NotSortable;
            // 再描画させる
            ResumeLayout();
            // 選択状態を解除
            dgv被保険者管理台帳.CurrentCell = null;
            // With no current cell, CurrentRow stays null until the user picks a row, which
            // btnCopy_Click checks for.
            dgv被保険者管理台帳.ClearSelection();
        }

        private void chkDelete_CheckStateChanged(object sender, EventArgs e)
        {
            // The delete handler's finally unchecks the box, which also comes through here and
            // disables the delete button again.
            var lchk = sender as CheckBox;
            if (lchk.CheckState == CheckState.Checked)
            {
                btnDelete.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string lmsg = string.Empty;

            try
            {
                // The year to delete is read from the selected row's 年度 cell.
                int lkey = mm40Database.sqlCInt(dgv被保険者管理台帳.CurrentRow.Cells["年度"].Value);
                // 削除実行する？
                lmsg = "データを全て削除します。";
                lmsg += Environment.NewLine;
                lmsg += "本当に削除してよろしいでしょうか？";
                lmsg = string.Format(lmsg, lkey, kdbEngStats.台帳_kdb);

                // Button2 makes No the default answer, so pressing Enter cancels.
                DialogResult ldlgRet = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // 注意：[Yes]ボタンがクリックされたときの処理
                if (ldlgRet != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                // SQLServerがトランザクション処理等を行っている際に
                // 誤って同じインスタンスを使ってしまわないようにusingを使用します。
                using (SqlConnection lsqlConn = mm40Database.zzzSqlConnection()) //SqlConnectionを宣言
                {
                    // 新たにトランザクション
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                    {
                        // Opening the connection inside the scope enlists it in the new
                        // transaction. If Complete is not reached, disposing the scope rolls the
                        // delete back. TimeSpan.Zero gives the scope no timeout of its own.
                        try
                        {
                            // lsqlConn.Openには絶対Closeを飛ばしているコネクションをOpenさせるなよ！
                            lsqlConn.Open();
                            // 接続情報を子クラスに渡す
                            kdbEngStats.Singleton_SqlConn = lsqlConn;

                            // SQLWhereList is shared engine state, so it is cleared before this
                            // action's condition is added. Selecting 2023 yields [年度] = 2023.
                            kdbEngStats.SQLWhereList.Clear();
                            kdbEngStats.SQLWhereList.Add(string.Format("[年度] = {0}", lkey));
                            // [台帳_kdb]の削除
                            _ = kdbEngStats.doDeleteWhereGroup(kdbEngStats.台帳_kdb);

                            // ここまでエラーを起こしていなかったらトランザクションOK
                            transactionScope.Complete();
                        }
                        // エラー起こすと未処理例外
                        catch (Exception)
                        {
                            // The rethrow lets the outer catch report the error after the scope
                            // has rolled back.
                            throw;
                        }
                    }// scopeはここで開放
                } // lsqlConnはここで開放

                lmsg = string.Format("削除が完了しました。");
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The grid is reloaded only after a committed delete.
                this.xShow();
            }
            catch (Exception ex)
            {
                lmsg = kdbEngStats.BuilderExceptionMessage(ex);
                lmsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, lmsg);
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // 実体テーブルの統計情報更新
                Affect.UPDATE_STATISTICS(kdbEngStats.mmTableList[kdbEngStats.台帳_kdb]);

                this.Cursor = Cursors.Default;
                // This finally block also runs when the user answers No. Statistics are then
                // updated and the box unchecked even though nothing was deleted, and unchecking
                // disables btnDelete again.
                this.chkDelete.Checked = false;
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            string lmsg = string.Empty;

            try
            {
                // 未選択の場合はメッセージを表示して終了
                if (this.dgv被保険者管理台帳.CurrentRow == null)
                {
                    // This return still passes through the finally block, so both tables'
                    // statistics are refreshed here too.
                    lmsg = string.Format("年度を選択して下さい。");
                    MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Target and source years come from the same selected cell, so the rows are copied
                // into 台帳_mm under the year they already have.
                int lkeyTrg = mm40Database.sqlCInt(dgv被保険者管理台帳.CurrentRow.Cells["年度"].Value);
                int lkeySrc = mm40Database.sqlCInt(dgv被保険者管理台帳.CurrentRow.Cells["年度"].Value);

                // コピー実行する？
                lmsg = "{0}年度の{1}データをマルチマーカー団体【{2}】の{3}へコピーします。";
                lmsg += Environment.NewLine;
                lmsg += "マルチマーカー団体【{4}】の{5}に{6}年度のデータが存在している場合、{7}年度の{8}データにすべて上書きされます。";
                lmsg += Environment.NewLine;
                lmsg += "本当にコピーしてよろしいでしょうか？";
                // The nine arguments fill the placeholders in order: year, source table, group
                // name, target table, group name, target table, year, year, source table.
                lmsg = string.Format(lmsg,
                    lkeyTrg, kdbEngStats.台帳_kdb, mmActive団体.名称, kdbEngStats.台帳_mm, mmActive団体.名称, kdbEngStats.台帳_mm, lkeyTrg, lkeyTrg, kdbEngStats.台帳_kdb);

                DialogResult ldlgRet = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // 注意：[Yes]ボタンがクリックされたときの処理
                if (ldlgRet != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                // SQLServerがトランザクション処理等を行っている際に
                // 誤って同じインスタンスを使ってしまわないようにusingを使用します。
                using (SqlConnection lsqlConn = mm40Database.zzzSqlConnection()) //SqlConnectionを宣言
                {
                    // 新たにトランザクション
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.Zero))
                    {
                        // The delete and the insert share one new transaction, so a failed insert
                        // also undoes the removal of the target year's rows.
                        try
                        {
                            // lsqlConn.Openには絶対Closeを飛ばしているコネクションをOpenさせるなよ！
                            lsqlConn.Open();
                            // 接続情報を子クラスに渡す
                            kdbEngStats.Singleton_SqlConn = lsqlConn;

                            // Trgのキーに合致した[台帳_mm]を削除
                            kdbEngStats.SQLWhereList.Clear();
                            // Target rows are matched on [台帳_年度]. Selecting 2023 removes the 台帳_mm
                            // rows with [台帳_年度] = 2023 before the insert.
                            kdbEngStats.SQLWhereList.Add(string.Format("[台帳_年度] = {0}", lkeyTrg));
                            kdbEngStats.doDeleteWhereGroup(kdbEngStats.台帳_mm);

                            // Srcのキーに合致した[台帳_kdb]をTrgのキーでコピー
                            kdbEngStats.SQLWhereList.Clear();
                            // The condition uses the src alias, so it filters the 台帳_kdb side of
                            // the insert. lkeyTrg is passed to the insert call as well.
                            kdbEngStats.SQLWhereList.Add(string.Format("src.[年度] = {0}", lkeySrc));
                            _ = kdbEngStats.doInsertWhereGroup(kdbEngStats.台帳_kdb, kdbEngStats.台帳_mm, lkeyTrg);

                            // ここまでエラーを起こしていなかったらトランザクションOK
                            transactionScope.Complete();
                        }
                        // エラー起こすと未処理例外
                        catch (Exception)
                        {
                            throw;
                        }
                    }// scopeはここで開放
                } // lsqlConnはここで開放
                // Reached only after Complete and the disposal of the scope and connection, that
                // is, after the copy has committed.
                lmsg = string.Format("コピーが完了しました。");
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.xShow();
            }
            catch (Exception ex)
            {
                lmsg = kdbEngStats.BuilderExceptionMessage(ex);
                lmsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, lmsg);
                _ = MessageBox.Show(this, lmsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // 実体テーブルの統計情報更新
                Affect.UPDATE_STATISTICS(kdbEngStats.mmTableList[kdbEngStats.台帳_mm]);
                // Statistics for both tables are refreshed in finally, including after a cancel or
                // the no-selection return.
                Affect.UPDATE_STATISTICS(kdbEngStats.mmTableList[kdbEngStats.台帳_kdb]);

                this.Cursor = Cursors.Default;
            }
        }
    }
}
