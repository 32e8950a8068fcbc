/*
 * Form that imports KDB CSV files into SQL Server tables and pastes them into Excel. Load copies
 * the insurer and plugin data from mmActivePlugin and creates any missing report tables. Every
 * button runs its work through doRun, which disables the button, logs start and end, and turns
 * exceptions into messages. Engines get this form under "doMessage" and the progress bar under
 * "pbTFParser", so they can report back while they run.
 */
namespace KdbCsvDataHealth {
    using kdbsimple;
    using mm50simple;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using Norrevo.Multimarker.ExcelLib;
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// KDBのCSVファイルを取り込む画面（各エンジンはこの画面にメッセージと進捗を出す）
    /// </summary>
    public partial class FormDataHelth : System.Windows.Forms.Form {
        /// <summary>
        /// Must be set before the form is shown, because Load, every engine and xShow_Refresh
        /// dereference it.
        /// </summary>
        internal mmPlugin mmActivePlugin;

        private mm50simple.mm団体 mmActive団体;

        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;

        public FormDataHelth() {
            this.InitializeComponent();
        }

        private void FormDataHelth_Load(
                    object sender,
                    System.EventArgs e) {
            this.mmActive団体 = this.mmActivePlugin.xActive団体;
            this.kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);
            this.Text = this.mmActivePlugin.タイトル;
            this.lblTitle.Text = this.mmActivePlugin.タイトル;
            this.lblDesc.Text = this.mmActivePlugin.説明;
            this.lblplVersion.Text = this.mmActivePlugin.Version;
            this.lbl保険者番号.Text = this.kdbActive保険者番号;
            this.lbl保険者名.Text = this.kdbActive保険者名;
            this.txtフォルダ.Text = Properties.Settings.Default.csvFolderPath;

            string msg = string.Empty;
            try {
                // 取り込み先のテーブルが存在しない場合は作る（KDB分析ソフトの起動時と同じ）
                kdb保険者一覧.sqlCreate保険者Tables(this.kdbActive保険者番号, "被保険者管理台帳");
                // These are the six report numbers the disease buttons pass, plus "xxx". Here the
                // third argument is false; doImport passes true.
                foreach (string s in new[] { "058", "059", "060", "066", "067", "068", "xxx" }) {
                    kdbEng_Factory.doSQLTableCreate_KDBReport(this.kdbActive保険者番号, s, false);
                }
            }
            catch (System.Exception ex) {
                msg = string.Format("{0}エラーが発生しました（{1}）", Program.Prefix, ex.Message);
                MessageBox.Show(this, msg, Program.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // On failure the form closes from inside Load, so no button can run against
                // missing tables.
                this.Close();
            }
        }

        /// <summary>
        /// メッセージを画面に出す（isLog:作業履歴.logにも書く）
        /// </summary>
        internal void doMessage(string message, bool isLog) {
            this.lstMessage.Items.Add(message);
            // Scrolls so the newest line stays in view.
            this.lstMessage.TopIndex = this.lstMessage.Items.Count - 1;
            if (isLog) {
                // The folder name uses this.Text, which Load sets to the plugin title. The log
                // path is therefore <output folder>\KDB分析ソフト\<title>\作業履歴.log.
                string dir = string.Format(@"{0}\{1}\{2}\", this.mmActive団体.出力先フォルダ, "KDB分析ソフト", this.Text);
                if (Directory.Exists(dir) == false) {
                    Directory.CreateDirectory(dir);
                }
                File.AppendAllText(dir + "作業履歴.log",
                    string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine),
                    Encoding.GetEncoding("Shift_JIS"));
            }
            // The work runs on the UI thread, so this lets the list and progress bar repaint
            // between steps.
            Application.DoEvents();
        }

        private void btnフォルダ選択_Click(object sender, EventArgs e) {
            using (CommonOpenFileDialog dlg = new CommonOpenFileDialog("KDBのCSVファイルが格納されているフォルダを選択してください")) {
                dlg.IsFolderPicker = true;
                dlg.AllowNonFileSystemItems = false;
                dlg.InitialDirectory = this.txtフォルダ.Text;
                if (dlg.ShowDialog(this.Handle) == CommonFileDialogResult.Ok) {
                    this.txtフォルダ.Text = dlg.FileName;
                    // Saved here so the next Load puts the chosen folder back into the text box.
                    Properties.Settings.Default.csvFolderPath = dlg.FileName;
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void btn糖尿病_Click(object sender, EventArgs e) {
            this.doImport(this.btn糖尿病, "058", new kdbEng_058_疾病管理一覧_糖尿病());
        }

        private void btn脳卒中_Click(object sender, EventArgs e) {
            this.doImport(this.btn脳卒中, "059", new kdbEng_059_疾病管理一覧_脳卒中());
        }

        private void btn虚血性心疾患_Click(object sender, EventArgs e) {
            this.doImport(this.btn虚血性心疾患, "060", new kdbEng_060_疾病管理一覧_虚血性心疾患());
        }

        private void btn高血圧症_Click(object sender, EventArgs e) {
            this.doImport(this.btn高血圧症, "066", new kdbEng_066_疾病管理一覧_高血圧症());
        }

        private void btn脂質異常症_Click(object sender, EventArgs e) {
            this.doImport(this.btn脂質異常症, "067", new kdbEng_067_疾病管理一覧_脂質異常症());
        }

        private void btn慢性腎臓病_Click(object sender, EventArgs e) {
            this.doImport(this.btn慢性腎臓病, "068", new kdbEng_068_疾病管理一覧_慢性腎臓病());
        }

        /// <summary>
        /// 疾病管理一覧のCSVファイルを取り込む
        /// </summary>
        private void doImport(Button bt, string 帳票No, kdbEng_000_Base eng) {
            this.doRun(bt, () => {
                string dir = this.txtフォルダ.Text.Trim();
                // Called before the table drop, so anything it raises stops the import with no
                // table changes.
                kdbEng_000_Base.CheckPointLogicException(dir);

                // 一時テーブルは取り込みのたびに作り直す
                kdbEng_Factory.doSQLTableDrop_KDBReport(this.kdbActive保険者番号, 帳票No, false, true);
                kdbEng_Factory.doSQLTableCreate_KDBReport(this.kdbActive保険者番号, 帳票No, true);

                eng.mmActivePlugin = this.mmActivePlugin;
                // The engine gets the form itself, not a delegate, under the "doMessage" key.
                eng.OuterObjectList["doMessage"] = this;
                eng.OuterObjectList["pbTFParser"] = this.pbTFParser;
                // doInit runs before doExec, the same order used for every engine on this form.
                eng.doInit();
                eng.doExec(dir);
            });
        }

        private void btn被保険者管理台帳_Click(object sender, EventArgs e) {
            this.doRun(this.btn被保険者管理台帳, () => {
                string dir = this.txtフォルダ.Text.Trim();
                kdbEng_000_Base.CheckPointLogicException(dir);

                kdbEng被保険者管理台帳 eng = new kdbEng被保険者管理台帳();
                eng.mmActivePlugin = this.mmActivePlugin;
                eng.OuterObjectList["doMessage"] = this;
                eng.OuterObjectList["pbTFParser"] = this.pbTFParser;
                eng.doInit();
                eng.doExec(dir);
            });
        }

        private void btn集約_Click(object sender, EventArgs e) {
            this.doRun(this.btn集約, () => {
                // The aggregation and index buttons share newReportsAggregated, so both engines
                // are wired the same way.
                kdbEng_xxx_ReportsAggregated eng = this.newReportsAggregated();
                eng.doExec();
            });
        }

        private void btnインデックス再構築_Click(object sender, EventArgs e) {
            this.doRun(this.btnインデックス再構築, () => {
                kdbEng_xxx_ReportsAggregated eng = this.newReportsAggregated();
                eng.Index_AllRebuildReorganize();
            });
        }

        private kdbEng_xxx_ReportsAggregated newReportsAggregated() {
            kdbEng_xxx_ReportsAggregated eng = new kdbEng_xxx_ReportsAggregated();
            eng.mmActivePlugin = this.mmActivePlugin;
            eng.OuterObjectList["doMessage"] = this;
            eng.OuterObjectList["pbTFParser"] = this.pbTFParser;
            eng.doInit();
            return eng;
        }

        /// <summary>
        /// フォルダのKDBのCSVファイルを分類して、テンプレートのエクセルファイルの各シートに貼り付ける
        /// </summary>
        private void btnエクセル_Click(object sender, EventArgs e) {
            this.doRun(this.btnエクセル, () => {
                string dir = this.txtフォルダ.Text.Trim();
                kdbEng_000_Base.CheckPointLogicException(dir);

                mm50KdbCsvFiles engCsv = new mm50KdbCsvFiles();
                string statusMessage;
                engCsv.doExec(dir, out statusMessage);
                // A non-empty status is logged on one line, then the user chooses whether to keep
                // going.
                if (statusMessage.Trim() != string.Empty) {
                    this.doMessage(statusMessage.Trim().Replace(Environment.NewLine, " "), true);
                    if (MessageBox.Show(this, statusMessage + Environment.NewLine + "エクセルファイルへの貼り付けを続けますか？",
                                        Program.Prefix, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) {
                        // Returning from the action is not an error, so doRun still logs the end
                        // message and refreshes.
                        return;
                    }
                }

                string templateFilePath = string.Empty;
                using (CommonOpenFileDialog dlg = new CommonOpenFileDialog("貼り付け先のエクセルファイル（テンプレート）を選択してください")) {
                    dlg.IsFolderPicker = false;
                    dlg.AllowNonFileSystemItems = false;
                    dlg.InitialDirectory = dir;
                    dlg.Filters.Add(new CommonFileDialogFilter("エクセルファイル", "*.xlsx;*.xlsm;*.xls"));
                    // Cancelling the file dialog also counts as a normal finish in doRun.
                    if (dlg.ShowDialog(this.Handle) != CommonFileDialogResult.Ok) {
                        return;
                    }
                    templateFilePath = dlg.FileName;
                }

                mm50KdbExcel engExcel = new mm50KdbExcel();
                engExcel.doInit();
                // The Excel engine receives the CSV engine, so it works from the files that engine
                // classified.
                engExcel.doExec(templateFilePath, engCsv);
                this.doMessage(string.Format("【{0}】CSVファイルを貼り付けました。", Path.GetFileName(templateFilePath)), true);
            });
        }

        private void btnアドイン有効_Click(object sender, EventArgs e) {
            this.doRun(this.btnアドイン有効, () => {
                Util.doEnableAddin(true);
                this.doMessage("マルチマーカー５アドインを有効にしました。", true);
            });
        }

        private void btnアドイン無効_Click(object sender, EventArgs e) {
            this.doRun(this.btnアドイン無効, () => {
                Util.doEnableAddin(false);
                this.doMessage("マルチマーカー５アドインを無効にしました。", true);
            });
        }

        private void btn閉じる_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// 処理を実行する。ContinueExceptionは画面・作業履歴に出して処理を続けられる状態に戻る。
        /// </summary>
        private void doRun(Button bt, Action action) {
            string msg = string.Empty;
            try {
                // doMessage pumps messages through DoEvents, so the button is disabled to stop a
                // second click from starting the same work again.
                bt.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                msg = string.Format("【{0}】を開始します。", bt.Text);
                this.doMessage(msg, true);

                action();

                msg = string.Format("【{0}】が終了しました。", bt.Text);
                this.doMessage(msg, true);
                // Reached only when the action completes without an exception, so the insurer name
                // refreshes only then.
                this.xShow_Refresh();
            }
            catch (ContinueException ce) {
                // ContinueException decides for itself whether it is written to the log (Write)
                // and whether a box is shown (Screen).
                this.doMessage(ce.Message, ce.Write);
                if (ce.Screen) {
                    MessageBox.Show(this, ce.Message, Program.Prefix, MessageBoxButtons.OK, ce.MsgBoxIcon);
                }
            }
            catch (System.Exception ex) {
                // The log and list get the full exception text with line breaks removed, while the
                // box shows only ex.Message.
                this.doMessage(kdbEng_000_Base.BuilderExceptionMessage(ex).Replace(Environment.NewLine, string.Empty), true);
                msg = string.Format("{0}エラーが発生しました（{1}）", Program.Prefix, ex.Message);
                MessageBox.Show(this, msg, Program.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally {
                // The finally block resets the progress bar, the cursor and the button on every
                // path, including failure.
                this.pbTFParser.Value = this.pbTFParser.Minimum;
                this.Cursor = Cursors.Default;
                bt.Enabled = true;
            }
        }

        /// <summary>
        /// 取り込んだCSVファイルの保険者名を表示する
        /// </summary>
        private void xShow_Refresh() {
            // This runs inside doRun's try, so an empty result makes Rows[0] throw and it is
            // reported as an error.
            System.Data.DataTable dt保険者一覧 = kdb保険者一覧.get保険者(this.kdbActive保険者番号, null);
            this.kdbActive保険者名 = dt保険者一覧.Rows[0]["保険者名"].ToString();
            // The name is written back to the plugin in both places, so the value the plugin holds
            // matches the label.
            this.mmActivePlugin.xkdbActive保険者.保険者名 = this.kdbActive保険者名;
            this.mmActivePlugin.xkdbActive保険者名 = this.kdbActive保険者名;
            this.lbl保険者名.Text = this.kdbActive保険者名;
        }
    }
}
