/*
 * Backs a plugin window that copies disease-management rows from a KDB-side aggregate table into
 * the multimarker disease-link table, deletes those rows, and rebuilds or exports matching data.
 * On load the form caches the active insurer and group from mmActivePlugin, then doInit builds a
 * fresh kdbEngStatistics and doShow fills both year/count grids and enables buttons by data
 * presence. Each button handler confirms with the user, does its database work, then calls doInit
 * and doShow again so grids and button states reflect the new data. The copy and year-delete
 * handlers share one open connection with kdbEngStats through Singleton_SqlConn inside a
 * TransactionScope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace kdbPlg疾病管理
{
	public partial class FormMain : Form
	{
		#region メンバー

		/// <summary>
		/// Must be set by the caller before the form is shown, because FormMain_Load and doInit
		/// dereference it.
		/// </summary>
		internal mmPlugin mmActivePlugin = null;
		//内部の処理状態
		internal int mmStatus = 0;

		/// <summary>
		/// These four values are copied from mmActivePlugin once in FormMain_Load; every handler
		/// reads these cached values, not the plugin.
		/// </summary>
		private mm50simple.mm団体 mmActive団体 = null;
		private string kdbActive保険者番号 = string.Empty;
		private string kdbActive保険者名 = string.Empty;
		private string mmActive団体名 = string.Empty;

		/// <summary>
		/// Replaced with a new instance by each doInit call, so state set on it, such as
		/// SQLWhereList or Singleton_SqlConn, does not carry over past a refresh.
		/// </summary>
		kdbEngStatistics kdbEngStats = null;

		#endregion

		#region 初期化

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// form_load
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			//アクティブな団体
			mmActive団体 = mmActivePlugin.mmActive団体;
			// The insurer number and the group id are the keys later passed to the match-result
			// and KDB report table routines.
			kdbActive保険者番号 = mmActivePlugin.xkdbActive保険者番号;
			kdbActive保険者名 = mmActivePlugin.xkdbActive保険者名;
			mmActive団体名 = mmActive団体.名称;

			ucHelp1.mmTitle = "ＫＤＢ_疾病管理";

			//保険者番号
			lbl保険者番号.Text = kdbActive保険者番号;
			lbl保険者名.Text = kdbActive保険者名;
			lblMm団体名.Text = mmActive団体名;

			//
			//タイトルバーのアイコン
			//
			this.Icon = mm50simple.実行環境.AppIcon;
			this.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(1); //アプリケーション背景色
			//フォームのタイトル=プラグインの名前
			this.Text = mmActivePlugin.タイトル;
			lblTitle.Text = mmActivePlugin.タイトル;
			lblDesc.Text = mmActivePlugin.説明;
			lblplVersion.Text = mmActivePlugin.Version;
			//
			pnlLeft.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(2); //アプリケーション前景色

			// Both delete buttons start disabled; setting Checked to false when it is already
			// false raises no CheckStateChanged, so the buttons are disabled here directly.
			btnKdb_Delete.Enabled = false;
			chkKdb_Delete.Checked = false;
			btnMm_Delete.Enabled = false;
			chkMm_Delete.Checked = false;


			// doInit must run before doShow, because doShow's queries go through the kdbEngStats
			// instance that doInit creates.
			doInit();
			doShow();

			// Focus goes to the KDB grid after doShow has cleared its selection, so no year row is
			// preselected.
			this.ActiveControl = dgv疾病管理KDBクリア;											//フォーカスさせここで

		}

		#endregion

		#region Init＆Show

		/// <summary>
		/// Creates and initializes the statistics engine; on failure the user sees a message and
		/// the exception is rethrown, so a failure during load ends that load.
		/// </summary>
		private void doInit()
		{
			string mmAns = string.Empty;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				//
				// 統計クラスのインスタンス生成
				//
				kdbEngStats = new kdbEngStatistics();

				//
				// プラグイン
				//
				kdbEngStats.mmActivePlugin = mmActivePlugin;

				//
				// 統計クラスの初期化
				//
				kdbEngStats.doInit();
			}
			catch (Exception ex)
			{
				// BuilderExceptionMessage and Prefix are read from kdbEngStats, so this message
				// path depends on the instance assigned above.
				mmAns = kdbEngStats.BuilderExceptionMessage(ex);
				mmAns = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, mmAns);
				MessageBox.Show(this, mmAns, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Refreshes both grids and then the button states; like doInit, it reports an error and
		/// then rethrows.
		/// </summary>
		private void doShow()
		{
			string mmAns = string.Empty;
			try
			{
				this.Cursor = Cursors.WaitCursor;

				//グリッド（年度別件数）
				doShow_dgv疾病管理KDBクリア();

				doShow_dgv疾病管理MMクリア();

				// Return value is ignored here; the call is made for its side effect of enabling
				// or disabling the copy, reset and Excel buttons.
				doCheckDataKensuWhereGroup();


			}
			catch (Exception ex)
			{
				mmAns = kdbEngStats.BuilderExceptionMessage(ex);
				mmAns = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, mmAns);
				MessageBox.Show(this, mmAns, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Rebuilds the KDB grid's columns from the query result every time, so the grid always
		/// mirrors the current DataTable schema.
		/// </summary>
		private void doShow_dgv疾病管理KDBクリア()
		{
			string mmAns = string.Empty;
			string SqlWhere = string.Empty;

			DataTable dt = null;

			// The result must contain 年度 and 件数 columns, since both are looked up by name further
			// down to turn off sorting.
			dt = kdbEngStats.doSelectFreeGroup_dgv疾病管理KDBクリア();

			this.SuspendLayout();
			//既存カラムのクリア
			dgv疾病管理KDBクリア.Columns.Clear();
			//グリッドビューを設定する
			for (int i = 0; i < dt.Columns.Count; i++)
			{
				DataColumn mmcol = dt.Columns[i];

				DataGridViewColumn col = null;
				// Only the count column is right-aligned; every other column is a plain text
				// column.
				if (mmcol.ColumnName == "件数")
				{
					col = new DataGridViewTextBoxColumn();
					col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					// A null count is displayed as 0 rather than as an empty cell.
					col.DefaultCellStyle.NullValue = "0";
				}
				else
				{
					col = new DataGridViewTextBoxColumn();
				}
				col.Name = mmcol.ColumnName;
				col.DataPropertyName = mmcol.ColumnName;

				dgv疾病管理KDBクリア.Columns.Add(col);
			}
			//
			dgv疾病管理KDBクリア.RowHeadersVisible = false;																//左端の行ヘッダを非表示にする
			dgv疾病管理KDBクリア.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			dgv疾病管理KDBクリア.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
			dgv疾病管理KDBクリア.AllowUserToAddRows = false;															//行は追加できない
			dgv疾病管理KDBクリア.AllowUserToDeleteRows = false;														//行の削除は禁止
																		//
			dgv疾病管理KDBクリア.ReadOnly = true;
			dgv疾病管理KDBクリア.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgv疾病管理KDBクリア.MultiSelect = false;													//アクティブは一行
			dgv疾病管理KDBクリア.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;		//交互に色を付ける

			// With auto generation off, only the columns added in the loop appear, and each binds
			// through its DataPropertyName to the same-named DataTable column.
			dgv疾病管理KDBクリア.AutoGenerateColumns = false;                                             //この行をつけることで、データテーブルのカラムと一致させることができる。
			dgv疾病管理KDBクリア.DataSource = dt;

			// Sorting is turned off so the rows stay in the order the query returned.
			dgv疾病管理KDBクリア.Columns["年度"].SortMode = DataGridViewColumnSortMode.NotSortable;
			dgv疾病管理KDBクリア.Columns["件数"].SortMode = DataGridViewColumnSortMode.NotSortable;

			this.ResumeLayout();

			// Clearing the current cell leaves CurrentRow null until the user clicks a row.
			dgv疾病管理KDBクリア.CurrentCell = null;
			dgv疾病管理KDBクリア.ClearSelection();

		}

		/// <summary>
		/// Same construction as the KDB grid, but over the multimarker disease-link data;
		/// btnMm_Delete reads its 年度 cell from the selected row.
		/// </summary>
		private void doShow_dgv疾病管理MMクリア()
		{
			string mmAns = string.Empty;
			string SqlWhere = string.Empty;

			DataTable dt = null;

			dt = kdbEngStats.doSelectFreeGroup_dgv疾病管理MMクリア();

			this.SuspendLayout();
			//既存カラムのクリア
			dgv疾病管理MMクリア.Columns.Clear();
			//グリッドビューを設定する
			for (int i = 0; i < dt.Columns.Count; i++)
			{
				DataColumn mmcol = dt.Columns[i];

				DataGridViewColumn col = null;
				if (mmcol.ColumnName == "件数")
				{
					col = new DataGridViewTextBoxColumn();
					col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					col.DefaultCellStyle.NullValue = "0";
				}
				else
				{
					col = new DataGridViewTextBoxColumn();
				}
				col.Name = mmcol.ColumnName;
				col.DataPropertyName = mmcol.ColumnName;

				dgv疾病管理MMクリア.Columns.Add(col);
			}
			//
			dgv疾病管理MMクリア.RowHeadersVisible = false;																//左端の行ヘッダを非表示にする
			dgv疾病管理MMクリア.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			dgv疾病管理MMクリア.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
			dgv疾病管理MMクリア.AllowUserToAddRows = false;															//行は追加できない
			dgv疾病管理MMクリア.AllowUserToDeleteRows = false;														//行の削除は禁止
																		//
			dgv疾病管理MMクリア.ReadOnly = true;
			dgv疾病管理MMクリア.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgv疾病管理MMクリア.MultiSelect = false;													//アクティブは一行
			dgv疾病管理MMクリア.AlternatingRowsDefaultCellStyle.BackColor = Color.LavenderBlush;		//交互に色を付ける

			dgv疾病管理MMクリア.AutoGenerateColumns = false;                                             //この行をつけることで、データテーブルのカラムと一致させることができる。
			dgv疾病管理MMクリア.DataSource = dt;

			dgv疾病管理MMクリア.Columns["年度"].SortMode = DataGridViewColumnSortMode.NotSortable;
			dgv疾病管理MMクリア.Columns["件数"].SortMode = DataGridViewColumnSortMode.NotSortable;

			this.ResumeLayout();

			dgv疾病管理MMクリア.CurrentCell = null;
			dgv疾病管理MMクリア.ClearSelection();

		}

		#endregion


		#region ボタンイベント
		/// <summary>
		/// Copies every year of aggregate KDB disease data into the active group's disease-link
		/// table, replacing rows for years already present.
		/// </summary>
		private void btnKdbCopy_Click(object sender, EventArgs e)
		{
			string mmMsg = string.Empty;


			try
			{
				//カウント取得
				bool chk = false;
				// A true result means the aggregate table has no data: either zero rows or a 件数 of
				// 0.
				chk = doCheckDataKensuWhereGroup();
				if (chk == true)
				{
					mmMsg = "疾病管理一覧データが存在しません。";
					MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				//健診データ存在チェック
				DataTable dt = null;
				// The copy also needs health-check rows in the group's 健診 table, because the
				// delete condition below joins through them.
				dt = kdbEngStats.doCheckDataKensuWhereGroup(kdbEngStats.mmTableList[kdbEngStats.健診_mm]);
				bool kekkaFlg = false;
				if (dt.Rows.Count > 0)
				{
					// Example: one row with 件数 = 0, or no rows at all, both set kekkaFlg and stop
					// the copy.
					if (Convert.ToInt32(dt.Rows[0]["件数"]) == 0) kekkaFlg = true; ;
				}
				else
				{
					kekkaFlg = true;
				}
				if (kekkaFlg == true)
				{
					mmMsg = "マルチマーカー団体【{0}】に健診データが存在しません。";
					mmMsg = string.Format(mmMsg, mmActive団体.名称);
					MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				//
				//疾病管理一覧データを疾病管理連携へコピーします。
				//同じ年度のデータが存在している場合、コピーデータにすべて上書きされます。
				//本当にコピーしてよろしいでしょうか？
				//
				mmMsg = "疾病管理一覧データをマルチマーカー団体【{0}】の";
				mmMsg += Environment.NewLine;
				mmMsg += "疾病管理連携へコピーします。";
				mmMsg += Environment.NewLine;
				mmMsg += "マルチマーカー団体【{1}】の疾病管理連携に、";
				mmMsg += Environment.NewLine;
				mmMsg += "疾病管理一覧と同じ年度のデータが存在している場合、";
				mmMsg += Environment.NewLine;
				mmMsg += "コピーデータにすべて上書きされます。";
				mmMsg += Environment.NewLine;
				mmMsg += "本当にコピーしてよろしいでしょうか？";
				mmMsg = string.Format(mmMsg, mmActive団体.名称, mmActive団体.名称);
				// No is the default button, so pressing Enter cancels; an early return still runs
				// the finally block, so UPDATE_STATISTICS runs even on cancel.
				var res = MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No) return;

				this.Cursor = Cursors.WaitCursor;
				//ビュー等再作成
				kdb突合結果.doSQLDataInsert_突合結果(this.kdbActive保険者番号, this.mmActive団体.id.ToString());

				// The match-result rebuild above runs before this scope exists, so it is not part
				// of the transaction that follows.
				using (var _con = mm50simple.mm40Database.zzzSqlConnection())
				{
					// RequiresNew starts a transaction independent of any ambient one; a zero
					// TimeSpan means no scope-specific timeout.
					using (var _trans = new System.Transactions.TransactionScope(
					 System.Transactions.TransactionScopeOption.RequiresNew,
					 new TimeSpan(0, 0, 0)))
					{
						try
						{
							//
							_con.Open();
							// The connection is opened inside the scope so it can enlist in the
							// ambient transaction, and Singleton_SqlConn makes kdbEngStats run the
							// delete and insert on this same connection.
							kdbEngStats.Singleton_SqlConn = _con;

							//
							// tbl_疾病
							//

							string or_exists = string.Empty;
							// Unqualified [疾病_健診データ番号] refers to the outer disease-link row, so a
							// row is deleted when its health-check number belongs to a 健診 row
							// whose year appears in the aggregate table.
							or_exists =
							@"
                            exists(
                                select
                                    1
                                from
                                    {table_kenshin} as ken
                                inner join {table_shuyaku} as shu
                                    on ken.[年度] = shu.[xxx_年度一意識別キー]
                                where
                                    [疾病_健診データ番号] = ken.[健診_健診データ番号]
                            )
                            ";
							// The placeholders are replaced with real table names from mmTableList
							// before the text is handed to kdbEngStats as a WHERE clause.
							or_exists = or_exists.Replace("{table_kenshin}", kdbEngStats.mmTableList[kdbEngStats.健診_mm]);
							or_exists = or_exists.Replace("{table_shuyaku}", kdbEngStats.mmTableList[kdbEngStats.集約_kdb]);

							//delete
							kdbEngStats.SQLWhereList.Clear();
							// The list is cleared first so only this condition applies to the
							// delete.
							kdbEngStats.SQLWhereList.Add(or_exists);
							kdbEngStats.doDeleteWhereGroup(kdbEngStats.疾病_mm);             //疾病管理連携（マルチマーカー）

							//insert
							kdbEngStats.doInsertWhereGroup(kdbEngStats.集約_kdb, kdbEngStats.疾病_mm);

							// Delete and insert commit together here; an exception skips Complete,
							// and disposing the scope then rolls both back.
							_trans.Complete();
						}
						catch (Exception)
						{
							throw;
						}
					}
				}

				mmMsg = string.Format("コピーが完了しました。");
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);

				// A fresh doInit and doShow reload the grid counts and re-evaluate which buttons
				// are enabled.
				doInit();
				doShow();
			}
			catch (Exception ex)
			{
				mmMsg = kdbEngStats.BuilderExceptionMessage(ex);
				mmMsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, mmMsg);
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//最後にStatisticsを更新
				kdbsimple.Affect.UPDATE_STATISTICS(kdbEngStats.mmTableList[kdbEngStats.疾病_mm], null, false);

				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The checkbox acts as an arm switch: the delete button is usable only while it is
		/// checked.
		/// </summary>
		private void chkKdb_Delete_CheckStateChanged(object sender, EventArgs e)
		{
			if (((CheckBox)sender).CheckState == CheckState.Checked)
			{
				btnKdb_Delete.Enabled = true;
			}
			else
			{
				btnKdb_Delete.Enabled = false;
			}
		}

		/// <summary>
		/// Clears all KDB disease data by dropping the match-result tables for every group, then
		/// dropping and recreating each listed report table and the dependent view.
		/// </summary>
		private void btnKdb_Delete_Click(object sender, EventArgs e)
		{
			string mmMsg = string.Empty;

			try
			{
				//
				//すべての疾病管理一覧データを削除します。
				//
				//本当に削除してよろしいでしょうか？
				//
				mmMsg = "すべての疾病管理一覧データを削除します。";
				mmMsg += Environment.NewLine;
				mmMsg += "本当に削除してよろしいでしょうか？";
				var res = MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No) return;

				this.Cursor = Cursors.WaitCursor;

				//団体はすべて
				DataTable dt = null;
				// Every row of the group list is processed, not only the active group, each keyed
				// by its 団体_ID.
				dt = mm50simple.団体一覧.get団体一覧();
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					kdb突合結果.doSQLTableDrop_突合結果(this.kdbActive保険者番号, dt.Rows[i]["団体_ID"].ToString());
				}



				//No.
				List<string> xnoList = new List<string>();
				// Each code in this list is passed to the report factory as a report number.
				xnoList.Add("058");
				xnoList.Add("059");
				xnoList.Add("060");
				xnoList.Add("066");
				xnoList.Add("067");
				xnoList.Add("068");
				xnoList.Add("xxx");

				foreach (var s in xnoList)
				{
					// Each report table is dropped, then created again empty for the same insurer,
					// which removes its rows while keeping the table.
					KdbCsvDataHealth.kdbEng_Factory.doSQLTableDrop_KDBReport(
						this.kdbActive保険者番号,
						s,                  //NO.
						true,
						true
					);
					KdbCsvDataHealth.kdbEng_Factory.doSQLTableCreate_KDBReport(
						this.kdbActive保険者番号,
						s,                  //NO.
						false
					);
				}
				// The view is dropped and recreated after the tables it may depend on have been
				// rebuilt.
				kdbPlgSimpleList.kdbEng_Factory.doSQLViewDrop_KDBReport(
					this.kdbActive保険者番号,
					"被保険者管理台帳_疾病_v"
				);
				kdbPlgSimpleList.kdbEng_Factory.doSQLViewCreate_KDBReport(
					this.kdbActive保険者番号,
					"被保険者管理台帳_疾病_v"
				);



				mmMsg = string.Format("削除が完了しました。");
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);

				doInit();
				doShow();
			}
			catch (Exception ex)
			{
				mmMsg = kdbEngStats.BuilderExceptionMessage(ex);
				mmMsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, mmMsg);
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Unchecking in finally fires CheckStateChanged, which disables the delete button
				// again after every attempt, success or failure.
				chkKdb_Delete.Checked = false;
				this.Cursor = Cursors.Default;
			}
		}

		private void chkMm_Delete_CheckStateChanged(object sender, EventArgs e)
		{
			if (((CheckBox)sender).CheckState == CheckState.Checked)
			{
				btnMm_Delete.Enabled = true;
			}
			else
			{
				btnMm_Delete.Enabled = false;
			}
		}
		/// <summary>
		/// Deletes disease-link rows for the one year selected in the MM grid, inside its own
		/// transaction.
		/// </summary>
		private void btnMm_Delete_Click(object sender, EventArgs e)
		{
			string mmMsg = string.Empty;


			try
			{
				//年度が選択されているか
				if (dgv疾病管理MMクリア.CurrentRow == null)
				{
					// CurrentRow is null until the user clicks a row, because doShow clears the
					// grid's selection.
					mmMsg = string.Format("年度を選択して下さい。");
					MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// The year cell value is converted to an int before it is formatted into the
				// message and the SQL.
				int years = mm50simple.mm40Database.sqlCInt(dgv疾病管理MMクリア.CurrentRow.Cells["年度"].Value);

				//
				//選択年度の疾病管理連携データを削除します。
				//
				//本当に削除してよろしいでしょうか？
				//
				mmMsg = "{0}年度の疾病管理連携データを削除します。";
				mmMsg += Environment.NewLine;
				mmMsg += "本当に削除してよろしいでしょうか？";
				mmMsg = string.Format(mmMsg, years);
				var res = MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No) return;

				this.Cursor = Cursors.WaitCursor;

                using (var _con = mm50simple.mm40Database.zzzSqlConnection())
                {
                    // Same transaction pattern as the copy: the delete is committed only if
                    // Complete is reached.
                    using (var _trans = new System.Transactions.TransactionScope(
                     System.Transactions.TransactionScopeOption.RequiresNew,
                     new TimeSpan(0, 0, 0)))
                    {
                        try
                        {
                            //
                            _con.Open();
                            kdbEngStats.Singleton_SqlConn = _con;

                            string or_exists = string.Empty;
                            // Deletes a disease-link row when its health-check number matches a 健診
                            // row of the selected year.
                            or_exists =
                            @"
                            exists(
                                select
                                    1
                                from
                                    {table}
                                where
                                    [疾病_健診データ番号] = [健診_健診データ番号] and
                                    [年度] = {0}
                            )
                            ";
                            // {table} must be replaced before string.Format runs, since
                            // string.Format would reject the non-numeric placeholder.
                            or_exists = or_exists.Replace("{table}", kdbEngStats.mmTableList[kdbEngStats.健診_mm]);
                            kdbEngStats.SQLWhereList.Clear();
                            // Example: selecting 2023 turns the condition into [年度] = 2023.
                            kdbEngStats.SQLWhereList.Add(string.Format(or_exists, years));
                            kdbEngStats.doDeleteWhereGroup(kdbEngStats.疾病_mm);             //疾病管理連携（マルチマーカー）


                            _trans.Complete();
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }

                mmMsg = string.Format("削除が完了しました。");
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);

				doInit();
				doShow();
			}
			catch (Exception ex)
			{
				mmMsg = kdbEngStats.BuilderExceptionMessage(ex);
				mmMsg = string.Format("{0}エラーが発生しました。（{1}）", kdbEngStats.Prefix, mmMsg);
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//最後にStatisticsを更新
				kdbsimple.Affect.UPDATE_STATISTICS(kdbEngStats.mmTableList[kdbEngStats.疾病_mm], null, false);

				this.Cursor = Cursors.Default;
				// Unchecking here disables btnMm_Delete through its CheckStateChanged handler.
				chkMm_Delete.Checked = false;
			}
		}

		/// <summary>
		/// Builds the Excel output of matched data for the active insurer and group, timing the
		/// run.
		/// </summary>
		private void btnExcelOut_Click(object sender, EventArgs e)
		{
			try
			{
				mmHgEngKDB結合データ出力結果作成 hg = new mmHgEngKDB結合データ出力結果作成();
				hg.kdbActive保険者番号 = kdbActive保険者番号;
				hg.mmActive団体 = mmActive団体;

				this.Cursor = Cursors.WaitCursor;

				//突合情報のExcel出力
				Stopwatch s = new Stopwatch();
				s.Start();

				hg.doCreate();

				s.Stop();
				// Debug.WriteLine is conditional on the DEBUG symbol, so the timing shows only in
				// debug builds.
				System.Diagnostics.Debug.WriteLine("EXCEL出力時間：{0}", s.Elapsed);

                this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Rebuilds the match-result data for the active insurer and group without asking for
		/// confirmation.
		/// </summary>
		private void btnTblCleate_Click(object sender, EventArgs e)
		{
			string mmMsg = string.Empty;


			try
			{
				this.Cursor = Cursors.WaitCursor;


				// The stopwatch measures only the rebuild call, and its result goes to the debug
				// output.
				Stopwatch s = new Stopwatch();
				s.Start();

				//ビュー等再作成
				kdb突合結果.doSQLDataInsert_突合結果(this.kdbActive保険者番号, this.mmActive団体.id.ToString());

				s.Stop();
				System.Diagnostics.Debug.WriteLine("突き合わせ情報リセット時間：{0}", s.Elapsed);

				this.Cursor = Cursors.Default;

				//完了メッセージ
				mmMsg = string.Format("突き合わせ情報リセットが完了しました。");
				MessageBox.Show(this, mmMsg, kdbEngStats.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region ロジック

		/// <summary>
		/// Returns true when the aggregate KDB table holds no data, and enables the copy, reset and
		/// Excel buttons only when it holds some.
		/// </summary>
		private bool doCheckDataKensuWhereGroup()
		{
			bool res = false;

			try
			{
				DataTable dt = null;
				// Buttons are disabled first, so if the query throws they stay disabled.
				btnKdb_Copy.Enabled = false;
				btnTblCleate.Enabled = false;
				btnExcelOut.Enabled = false;
				dt = kdbEngStats.doCheckDataKensuWhereGroup(kdbEngStats.mmTableList[kdbEngStats.集約_kdb]);
				res = false;
				// The query is expected to return one row with a 件数 column; zero rows count as
				// empty, the same as a 件数 of 0.
				if (dt.Rows.Count > 0)
				{
					if (Convert.ToInt32(dt.Rows[0]["件数"]) == 0) res = true; ;
				}
				else
				{
					res = true;
				}

				//異常なし	
				if (res == false)
				{
					// Reached only when the count is non-zero.
					btnKdb_Copy.Enabled = true;
					btnTblCleate.Enabled = true;
					btnExcelOut.Enabled = true;
				}

				return res;
			}
			catch
			{
				throw;
			}
		}
		#endregion
	}
}
