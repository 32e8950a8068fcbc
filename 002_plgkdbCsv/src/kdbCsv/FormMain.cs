/*
 * Runs the main window of the plug-in. Load copies the active plugin's state into fields, fills
 * the labels, sets up the kdbEngStatistics helper and, under a network licence, locks the 管理機能
 * group. Each button handler disables its button, then either starts an external program and waits
 * for it to end, or creates another plugin, fills an mmPluginParameter with this form's 団体, 健診年度
 * and xkdbActive保険者, and calls doInit then doShow on it. A finally block turns the button back on.
 */
namespace kdbCsv {
    using mm50simple;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    public partial class FormMain : System.Windows.Forms.Form {
        /// <summary>
        /// Must be assigned before the form is shown, because FormMain_Load reads its Status and x…
        /// members as its first steps and every plugin button passes its xkdbActive保険者 on.
        /// </summary>
        internal mmPlugin mmActivePlugin;

        internal int mmStatus;

        private mm50simple.mm団体 mmActive団体;

        private System.DateTime mm健診年度;

        private kdbEngStatistics kdbEngStats;

        private string kdbActive保険者番号 = string.Empty;
        private string kdbActive保険者名 = string.Empty;
        /// <summary>
        /// Set to false when Load starts and to true only after every setup step, including the
        /// licence check, has run.
        /// </summary>
        private bool Finish_doInit;

        public FormMain() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The steps run in order: plugin fields are copied first so the labels and doInit can use
        /// them. The licence check comes last, so it overrides the default Enabled and Visible
        /// settings of the controls.
        /// </summary>
        private void FormMain_Load(
                    object sender,
                    System.EventArgs e) {
            this.Finish_doInit = false;
            this.mmStatus = this.mmActivePlugin.Status;
            this.mmActive団体 = this.mmActivePlugin.xActive団体;
            this.mm健診年度 = this.mmActivePlugin.x健診年度;
            this.kdbActive保険者番号 = this.mmActivePlugin.xkdbActive保険者番号;
            this.kdbActive保険者名 = this.mmActivePlugin.xkdbActive保険者名;
            this.ucHelp1.mmTitle = "ＫＤＢ_KDB分析ソフト";
            this.lbl保険者番号.Text = kdbActive保険者番号;
            this.lbl保険者名.Text = kdbActive保険者名;
            this.Icon = 実行環境.AppIcon;
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            this.Text = this.mmActivePlugin.タイトル;
            this.lblTitle.Text = this.mmActivePlugin.タイトル;
            this.lblDesc.Text = this.mmActivePlugin.説明;
            this.lblplVersion.Text = this.mmActivePlugin.Version;
            this.pnlLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);
            // doInit must come before any click handler runs, since the handlers call
            // kdbEngStats.BuilderExceptionMessage when an error occurs.
            this.doInit();
            this.xShow();

            this.lblParentPCOnlyOK_1.Visible = false;
            this.lblParentPCOnlyOK_2.Visible = false;

            this.lblParentPCOnlyOK_1.ForeColor = System.Drawing.Color.Red;
            this.lblParentPCOnlyOK_2.ForeColor = System.Drawing.Color.Red;

            // Under a network licence the whole 管理機能 group is turned off, and the two red labels
            // explain why. The 分析機能 buttons stay usable.
            if ( mmHaspKey.isLicenceNetwork ) {
                this.gb管理機能.Enabled = false;
                this.btnCSVファイル取り込み.Enabled = false;
                this.btn台帳管理.Enabled = false;

                this.lblParentPCOnlyOK_1.Visible = true;
                this.lblParentPCOnlyOK_2.Visible = true;

                // Focus goes to the first button that is still enabled: 受診状況 when the management
                // buttons are locked, and CSV import otherwise.
                this.ActiveControl = this.btn受診状況;
            }
            else {
                this.ActiveControl = this.btnCSVファイル取り込み;
            }
            this.Finish_doInit = true;
        }

        /// <summary>
        /// Creates the statistics helper and hands it this form's plugin, so that its doInit can
        /// copy the same active state. A failure shows an error dialog and asks the application to
        /// exit.
        /// </summary>
        private void doInit() {
            string msg = string.Empty;
            try {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.kdbEngStats = new kdbEngStatistics();
                this.kdbEngStats.mmActivePlugin = this.mmActivePlugin;
                this.kdbEngStats.doInit();
                return;
            }
            catch ( System.Exception ex ) {
                msg = this.kdbEngStats.BuilderExceptionMessage(ex);
                // The dialog text is Program.Prefix followed by the exception message in brackets.
                msg = string.Format("{0}エラーが発生しました（{1}）",
                             Program.Prefix,
                             ex.Message);

                MessageBox.Show(this,
                             msg,
                             Program.Prefix,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Hand);
                // Application.Exit does not throw here, so doInit returns normally and
                // FormMain_Load carries on with the rest of its setup.
                Application.Exit();
            }
            finally {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void xShow() {
        }
        /// <summary>
        /// Reloads the 保険者名 for kdbActive保険者番号 and writes the first row's value to four places: the
        /// plugin's 保険者 object, the plugin's string, this form's field and the label. If the query
        /// returns no rows, Rows[0] throws, and the exception goes up to the calling click handler.
        /// </summary>
        private void xShow_Refresh() {
            string msg = string.Empty;
            try {
                System.Data.DataTable dt保険者一覧;
                dt保険者一覧 = kdbsimple.kdb保険者一覧.get保険者(
                                 this.kdbActive保険者番号, null);

                this.mmActivePlugin.xkdbActive保険者.保険者名 = dt保険者一覧.Rows[0]["保険者名"].ToString();
                this.mmActivePlugin.xkdbActive保険者名 = dt保険者一覧.Rows[0]["保険者名"].ToString();
                this.kdbActive保険者名 = dt保険者一覧.Rows[0]["保険者名"].ToString();
                this.lbl保険者名.Text = dt保険者一覧.Rows[0]["保険者名"].ToString();
            }
            catch ( System.Exception ) {
                throw;
            }
        }
        /// <summary>
        /// Builds the path StartupPath\appType\appPath. For example, appType "." and appPath
        /// "kdbCsv取り込み.exe" give StartupPath\.\kdbCsv取り込み.exe. A path that exists as either a file
        /// or a directory passes the check. Otherwise the method shows a dialog and then throws, so
        /// the caller's catch shows a second dialog.
        /// </summary>
        private void doExecApp(string appPath,
                     string opt,
                     string title,
                     string appType) {
            string apptype_folder = System.Windows.Forms.Application.StartupPath +
                @"\" + appType;
            string app_fullpath = apptype_folder +
                @"\" + appPath;

            if ( File.Exists(app_fullpath) == false &&
                 Directory.Exists(app_fullpath) == false ) {
                string msg = string.Empty;
                msg = string.Format("{0}エラーが発生しました（{1}）",
                                 Program.Prefix,
                                 string.Format(@"{0}が見つかりません。（{1}）",
                                             title,
                                             app_fullpath));
                MessageBox.Show(this,
                            msg,
                            Program.Prefix,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                throw new System.ApplicationException(
                    string.Format(@"{0}が見つかりません。（{1}）",
                                title,
                                app_fullpath));
            }
            Process pro = System.Diagnostics.Process.Start(app_fullpath.Replace('\\', Path.DirectorySeparatorChar), opt);   // Mono は起動したプログラムのフォルダを与えたパスのまま取る
            // Process.Start can return null when no new process is started. Otherwise the UI
            // thread blocks in WaitForExit until the program ends.
            if ( pro != null ) {
                pro.WaitForExit();
                pro.Close();
                pro.Dispose();
            }
        }

        /// <summary>
        /// Runs the import program with the argument "&lt;団体 id&gt;/&lt;ServerName&gt;", waits for
        /// it to close, then calls xShow_Refresh to show the 保険者名 now stored in the database. A
        /// missing program or an empty lookup result ends in an error dialog. The button stays
        /// disabled while the program runs.
        /// </summary>
        private void btnCSVファイル取り込み_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                string apppath = "kdbCsv取り込み.exe";
                this.doExecApp(apppath,
                                "" + this.mmActive団体.id + @"/"+ mm50remote.ServerName,
                             "CSVファイル取り込み",
                             ".");
                this.xShow_Refresh();
            }
            catch ( System.Exception ex ) {
                msg = this.kdbEngStats.BuilderExceptionMessage(ex);
                msg = string.Format("{0}エラーが発生しました（{1}）",
                             Program.Prefix,
                             ex.Message);

                MessageBox.Show(this,
                             msg,
                             Program.Prefix,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Hand);
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }

        /// <summary>
        /// Opens the 被保険者管理台帳 plugin with this form's 団体, 健診年度 and active 保険者 object as its
        /// parameter. Any exception is dropped without a message, and finally still turns the
        /// button back on.
        /// </summary>
        private void btn台帳管理_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                // This local variable hides the field of the same name, so the field keeps
                // pointing at this form's own plugin.
                mmPluginBase mmActivePlugin;
                mmPluginParameter mmAP;
                kdbPlg台帳管理_被保険者管理台帳.mmPlugin p被;
                p被 = new kdbPlg台帳管理_被保険者管理台帳.mmPlugin();
                mmAP = new mmPluginParameter();

                mmAP.団体 = this.mmActive団体;
                mmAP.健診年度 = this.mm健診年度;
                mmAP.親フォーム = this;
                mmAP.args = null;
                mmAP.obj = this.mmActivePlugin.xkdbActive保険者;

                mmActivePlugin = p被;
                mmActivePlugin.doInit();
                mmActivePlugin.doShow(mmAP);
            }
            catch ( System.Exception ) {
                return;
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }

        /// <summary>
        /// Same plugin hand-off as 台帳管理, but for 疾病管理. Here errors are reported in a dialog instead
        /// of being dropped.
        /// </summary>
        private void btn疾病管理_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                mmPluginBase mmActivePlugin;
                mmPluginParameter mmAP;
                kdbPlg疾病管理.mmPlugin p疾病;
                p疾病 = new kdbPlg疾病管理.mmPlugin();
                mmAP = new mmPluginParameter();

                mmAP.団体 = this.mmActive団体;
                mmAP.健診年度 = this.mm健診年度;
                mmAP.親フォーム = this;
                mmAP.args = null;
                mmAP.obj = this.mmActivePlugin.xkdbActive保険者;

                mmActivePlugin = p疾病;
                mmActivePlugin.doInit();
                mmActivePlugin.doShow(mmAP);
            }
            catch ( System.Exception ex ) {
                msg = this.kdbEngStats.BuilderExceptionMessage(ex);
                msg = string.Format("{0}エラーが発生しました（{1}）",
                             Program.Prefix,
                             ex.Message);

                MessageBox.Show(this,
                             msg,
                             Program.Prefix,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Hand);
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }

        /// <summary>
        /// Opens the 受診状況 plugin with the shared parameter set. As in 台帳管理, exceptions end the
        /// handler without any message.
        /// </summary>
        private void btn受診状況_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                mmPluginBase mmActivePlugin;
                mmPluginParameter mmAP;
                kdbPlg受診状況.mmPlugin p受診状況;
                p受診状況 = new kdbPlg受診状況.mmPlugin();
                mmAP = new mmPluginParameter();

                mmAP.団体 = this.mmActive団体;
                mmAP.健診年度 = this.mm健診年度;
                mmAP.親フォーム = this;
                mmAP.args = null;
                mmAP.obj = this.mmActivePlugin.xkdbActive保険者;

                mmActivePlugin = p受診状況;
                mmActivePlugin.doInit();
                mmActivePlugin.doShow(mmAP);
            }
            catch ( System.Exception ) {
                return;
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }

        /// <summary>
        /// Launches the graph program through the library's mm外部ファイル実行.doExecApp instead of this
        /// form's doExecApp. It uses the same "&lt;団体 id&gt;/&lt;ServerName&gt;" argument and
        /// refreshes the 保険者名 afterwards.
        /// </summary>
        private void btn特徴の把握_グラフ_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                string apppath = "kdbApp特徴の把握_グラフ.exe";
                mm50simple.拡張.mm外部ファイル実行.doExecApp(apppath,
                                "" + this.mmActive団体.id + @"/" + mm50remote.ServerName,
                             "特徴の把握(グラフ)",
                             ".");
                this.xShow_Refresh();
            }
            catch ( System.Exception ex ) {
                msg = this.kdbEngStats.BuilderExceptionMessage(ex);
                msg = string.Format("{0}エラーが発生しました（{1}）",
                             Program.Prefix,
                             ex.Message);

                MessageBox.Show(this,
                             msg,
                             Program.Prefix,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Hand);
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }

        /// <summary>
        /// Opens the 対象者表 plugin. Its errors show only ex.Message, in an information dialog titled
        /// with the program name, rather than the Prefix-formatted error.
        /// </summary>
        private void btn糖尿病性腎症重症化予防プログラム_Click(
                    object sender,
                    System.EventArgs e) {
            string msg = string.Empty;
            try {
                (sender as Button).Enabled = false;
                mmPluginBase mmActivePlugin;
                mmPluginParameter mmAP;
                kdbPlg対象者表.mmPlugin p;
                p = new kdbPlg対象者表.mmPlugin();
                mmAP = new mmPluginParameter();

                mmAP.団体 = this.mmActive団体;
                mmAP.健診年度 = this.mm健診年度;
                mmAP.親フォーム = this;
                mmAP.args = null;
                mmAP.obj = this.mmActivePlugin.xkdbActive保険者;

                mmActivePlugin = p;
                mmActivePlugin.doInit();
                mmActivePlugin.doShow(mmAP);
            }
            catch ( System.Exception ex ) {
                MessageBox.Show(this,
                             ex.Message,
                             "糖尿病性腎症重症化予防プログラム",
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Information);
            }
            finally {
                (sender as Button).Enabled = true;
            }
        }
    }
}
