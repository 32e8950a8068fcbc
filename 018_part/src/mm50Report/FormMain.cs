/*
 * Lets the user pick a report plugin for the active organisation and preview it or export it to
 * PDF. The caller sets mmActivePlugin and the 団体番号, 検索条件 and 並び順 properties (plus the row
 * properties for partial output), then calls showWindow. xShow帳票一覧 fills LvReports from
 * cls帳票管理.mm帳票一覧. An entry is usable only if its name is a key of cls帳票管理.mmx帳票一覧. The click
 * handlers copy the three combo settings into that plugin and turn the radio buttons into a target
 * code. doPreview or doOutputPDF then loads the plugin with the search values and runs its
 * ActiveReports object. Load restores the combo settings and FormClosing writes them back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using mm50simple;
using mm50simple.拡張;
using System.Linq;
using mm50ReportBase;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using Microsoft.Win32;

namespace mm50Report
{
     /// <summary>
     /// 帳票印刷用UI
     /// </summary>

    public partial class FormMain : Form
    {
        /// 呼び出し元のmmPlugin
        internal mmPlugin mmActivePlugin;
        /// <summary>
        /// Cached organisation; showWindow, Load and 団体情報 each re-read it from
        /// mmActivePlugin.xActive団体, so it follows the plugin rather than holding its own state.
        /// </summary>
        private mm団体 mmActive団体;
        internal int mmStatus;
        /// <summary>帳票表示用コメント</summary>
        internal string mmコメント = "";

        ///団体番号
        private string p_str団体番号;
        ///団体番・検索条件
        private string p_str検索条件;
        ///団体・並び順
        private string p_str並び順;

        /// <summary>
        /// Row values set by the caller before output. doPreview and doOutputPDF use them to
        /// compute the 出力開始行 and 出力終了行 strings for targets 1 and 2.
        /// </summary>
        private int p_int選択行;
        private int p_intページ先頭行;
        private int p_intページ行数;
        /// <summary>
        /// Static, so it is shared by every FormMain instance. doPreview's general catch reads it
        /// to choose the message, and its finally resets it to false after each run.
        /// </summary>
        static private bool p_previewClose = false;
        cls帳票管理 p_帳票管理;

        /// <summary>
        /// Match the codes that cls年齢設定.saveAgeset receives as combo年齢印字形式.SelectedIndex + 1: index
        /// 0 gives 1 and index 1 gives 2.
        /// </summary>
        private const int m_年度末年齢 = 1;
        private const int m_健診日年齢 = 2;
        cls年齢設定 年齢設定;
        /// <summary>
        /// Registry path opened read-only under HKEY_LOCAL_MACHINE by getRegistKey. p_licenceSubKey
        /// plus a year names a per-year value, and p_idSubKey names the value that getライセンス番号 takes
        /// as input.
        /// </summary>
        private readonly string p_KeyName = "SOFTWARE\\PRIRORIO\\マルチマーカーパーソナル版4.0\\licence";
        private readonly string p_licenceSubKey = "sp";
        private readonly string p_idSubKey = "id";
        mm帳票共通設定 mmRptSetting;
        #region プロパティ

        public string 団体番号 { get { return p_str団体番号; } set { p_str団体番号 = value; } }
        public string 検索条件 { get { return p_str検索条件; } set { p_str検索条件 = value; } }
        public string 並び順 { get { return p_str並び順; } set { p_str並び順 = value; } }
        /// <summary>
        /// Re-reads the organisation from mmActivePlugin on every call and stores it in mmActive団体
        /// before returning it.
        /// </summary>
        public mm団体 団体情報()
        {
            mmActive団体 = mmActivePlugin.xActive団体;
            return mmActive団体;
        }
        public int 選択行 { get { return p_int選択行; } set { p_int選択行 = value; } }
        public int ページ先頭行 { get { return p_intページ先頭行; } set { p_intページ先頭行 = value; } }
        public int ページ行数 { get { return p_intページ行数; } set { p_intページ行数 = value; } }
        public static bool previewClose { get { return p_previewClose; } set { p_previewClose = value; } }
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
        /// フォームを表示する
        /// </summary>
        /// <param name="type">表示状態　運用では固定（１）</param>

        public void showWindow(int type)
        {
            // mmActivePlugin must already be set, because it is dereferenced before any check.
            mmActive団体 = mmActivePlugin.xActive団体;
            // An empty organisation number shows a message and returns without showing the form,
            // so the caller gets no error.
            if (string.IsNullOrEmpty(p_str団体番号))
            {
                MessageBox.Show("団体名番号が設定されていません。", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Unlike the check above, this one throws ApplicationException, so the caller must be
            // ready to catch it.
            if (!団体拡張機能.is判定済み(mmActive団体))
            {
                throw new ApplicationException("判定が行われていないようです。\n\n判定ルール管理画面を開いて判定を行って下さい。");
            }

            // Sets the radio buttons and builds the report list before the modal ShowDialog, which
            // blocks until the form closes.
            diInit(type);

            this.ShowDialog();
        }
        /// <summary>
        /// 表示状態による画面の初期化
        /// </summary>
        private void diInit(int type)
        {
            // Maps the display type to the initially checked target: 1 checks 選択している人, 2 checks
            // 現在のページ, 4 checks すべてのページ, and 3 or any other value checks 選択している人. The Enabled
            // assignments only switch options on; none here switches one off.
            if (type == 1)
            {
                this.radioButton1.Enabled = true;
                this.radioButton2.Enabled = true;
                this.radioButton3.Enabled = true;
                radioButton1.Checked = true;
            }
            else if (type == 2)
            {
                this.radioButton2.Enabled = true;
                this.radioButton3.Enabled = true;
                radioButton2.Checked = true;
            }
            else if( type == 4)
            {
                this.radioButton3.Enabled = true;
                radioButton3.Checked = true;            }

            else if (type == 3)
            {
                this.radioButton1.Enabled = true;
                radioButton1.Checked = true;
            }
            else
            {
                this.radioButton1.Enabled = true;
                radioButton1.Checked = true;
            }
            // Type 10 first falls into the final else above, which checks radioButton1, and is
            // then moved to すべてのページ here.
            if (type == 10)
            {
                this.radioButton3.Checked = true;
            }
            xShow帳票一覧();
        }
        /// <summary>
        /// 帳票リストの表示
        /// </summary>
        private void xShow帳票一覧()
        {

            // The group list is rebuilt on each call, and the keys added here are the ones the
            // item loop below looks up by name.
            LvReports.Groups.Clear();
            LvReports.Groups.Add("一般", "一般");
            LvReports.Groups.Add("血糖", "血糖");
            LvReports.Groups.Add("腎臓", "腎臓");
            LvReports.Groups.Add("２次検査", "２次検査");


            LvReports.ShowGroups = true;

            LvReports.Items.Clear();
            // Each item keeps its plugin in Tag. cmdSetting_Click and
            // listView1_ItemSelectionChanged cast Tag back to mmPlugin帳票Base, so only plugin
            // objects may be stored there.
            foreach (var item in cls帳票管理.mm帳票一覧)
            {
                var lvItem = LvReports.Items.Add(new ListViewItem(item.帳票名称));
                lvItem.Tag = item;
                // An entry counts as enabled only when its display name is also a key of mmx帳票一覧.
                // The same name later drives lookups in the click handlers.
                bool bEnable = xEnable(lvItem.Text);
                lvItem.ImageKey = bEnable ? "rep" : "copy.png";
                if (!bEnable)
                {
                    lvItem.ToolTipText = "サポートライセンス番号が登録されていないので使用できません。";
                    lvItem.ForeColor = SystemColors.GrayText;
                }
              
                // The tests run in order and the first match wins. For example, 75ｇ糖負荷検査 contains
                // both 糖 and 検査, so it lands in 血糖, not ２次検査. A name containing both 腎 and 糖 goes
                // to 腎臓.
                if (lvItem.Text.Contains("腎") || lvItem.Text.Contains("eGFR"))
                {
                    lvItem.Group = LvReports.Groups["腎臓"];
                }
                else if (lvItem.Text.Contains("糖") || lvItem.Text.Contains("HbA1c"))
                {
                    lvItem.Group = LvReports.Groups["血糖"];
                }
                else if (lvItem.Text.Contains("検査"))
                {
                    lvItem.Group = LvReports.Groups["２次検査"];
                }
                else
                {
                    lvItem.Group = LvReports.Groups["一般"];
                }

                // Runs after the enable check, so a report with a settings screen shows
                // rep_setting whether or not it is enabled.
                if (item.isExist設定画面())
                {
                    lvItem.ImageKey = "rep_setting";
                }
            }
            LvReports.Refresh();
            if(LvReports.Items.Count > 0 )
            {
                // Selecting the first item raises ItemSelectionChanged. That sets the initial
                // Enabled state of bt設定, cmdOutput and cmdOutputPDF.
                LvReports.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// ライセンス有無のチェックとレジストリからの当年度ライセンス番号取得
        /// </summary>
        private void confirmLicence()
        {          
            // Takes year and month from the first two '/'-separated parts of the short date
            // string. Months 1 to 3 belong to the previous year's period, so a March date in year
            // Y looks up the key for Y-1.
            string[] dat = DateTime.Now.ToShortDateString().Split('/');
            int y = int.Parse(dat[0]);
            int m = int.Parse(dat[1]);
            if (m < 4)
            {
                y--;
            }
            string keyData = "";
            keyData = getRegistKey(p_licenceSubKey + y.ToString());
            //  年度末チェック　エラーメッセージも変わるよ。

            if (String.IsNullOrEmpty(keyData) && m == 4)
            {
                y--;
                keyData = getRegistKey(p_licenceSubKey + y.ToString());
                if (!String.IsNullOrEmpty(keyData))
                {
                    MessageBox.Show(y.ToString() + "年度のサポートライセンス期間が終わりました。" + Environment.NewLine + Environment.NewLine + "４月中はご利用できます。", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // With no key in either case, the method returns and p_confirFlag keeps its current
            // value.
            if (String.IsNullOrEmpty(keyData))
            {
                //  ライセンスキーがレジストリに無い
                //「処理年度のライセンスがありません」のメッセージ
                MessageBox.Show(y.ToString() + "年度のサポートライセンス番号を登録してください。", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //　　usbキーを読みライセンス番号を取得
            string usb = getRegistKey(p_idSubKey);
            string ライセンス番号 = "";
            if (String.IsNullOrEmpty(usb))
            {
                //　ＵＳＢキーを読めない時
                return;
            }
            // The registry id value is parsed as a long, so a non-numeric value throws
            // FormatException. The second argument is derived from the fiscal year y.
            ライセンス番号 = getライセンス番号(long.Parse(usb), y - (1975));
            //  ライセンス番号をチェック
            if (String.Equals(keyData, ライセンス番号))
            {
                //   成功
                p_confirFlag = true;
            }

        }

        /// <summary>
        /// レジストリから値を検索　無ければ空白を返す。
        /// </summary>
        /// <param name="subKey">値の名前</param>
        /// <returns>取得した値</returns>
        private string getRegistKey(string subKey)
        {

            string value1 = "";

            RegistryKey key = Registry.LocalMachine.OpenSubKey(p_KeyName, false);
            if (key != null)
            {
                value1 = (string)key.GetValue(subKey, "");
            }
            return value1;
        }

        /// <summary>
        /// USBキー(USBキー番号）からライセンス番号を計算
        /// </summary>
        private string getライセンス番号(long usbkey, int optionNo)
        {
            // Computes the number from four base-379 digits of usbkey, lowest digit first. Each
            // digit is XORed with optionNo * 71, and the four results are appended as decimal
            // text. The first 10 characters of that string are returned.
            string ライセンス番号 = "";
            long[] v = new long[4];
            long w = usbkey;
            long z = (optionNo * 71);

            for (int i = 0; i < 4; i++)
            {
                v[i] = w % 379;
                w = (int)(w / 379);

                v[i] = v[i] ^ z;
                ライセンス番号 = ライセンス番号 + v[i];
            }
            return ライセンス番号.Substring(0, 10);
        }


        #endregion
        #region　プレビュー等の処理
        /// <summary>
        /// Set to true only by confirmLicence, when the stored key equals the computed number.
        /// </summary>
        bool p_confirFlag = false;      // ライセンスの有無
        /// <summary>
        /// Prepares the plugin (doTest, doInit), copies the form's search state into it, and runs
        /// doExec with code 10. It then opens a non-modal frmReport owned by this form and hands it
        /// the report Document. Run(true) is called only after the viewer holds the document.
        /// </summary>
        private void doPreview(int intTarget,mmPlugin帳票Base plg)
        {
            Cursor c = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                plg.doTest();

                ((mmPluginBase)plg).doInit();

                plg.印刷対象 = intTarget.ToString();
                plg.団体ID = p_str団体番号;
                // Builds the view name from the organisation number padded to three digits; for
                // example, "7" becomes mm40_d007_帳票_v. A non-numeric number throws
                // FormatException, which the general catch below reports.
                plg.検索対象 = "mm40_d" + string.Format("{0:000}", System.Convert.ToInt32(p_str団体番号)) + "_帳票_v";
                plg.検索条件 = p_str検索条件;
                plg.検索結果並び順 = p_str並び順;
                plg.mmコメント = this.mmコメント;

                // Target 1 prints from one absolute row: ページ先頭行 21 with 選択行 3 gives start row 23.
                // Target 2 covers the visible page: ページ先頭行 21 with ページ行数 20 gives rows 21 to 40.
                // Other targets set no range here.
                if (intTarget == 1)
                {
                    int intLine = p_intページ先頭行 + p_int選択行 - 1;
                    plg.出力開始行 = intLine.ToString();
                }
                else if (intTarget == 2)
                {
                    plg.出力開始行 = p_intページ先頭行.ToString();
                    int ix = p_intページ先頭行 + p_intページ行数 - 1;
                    plg.出力終了行 = ix.ToString();
                }

                mmPluginParameter pr = new mmPluginParameter();
                pr.団体 = 団体一覧.get団体(System.Convert.ToInt32( 団体番号));
                ((mmPluginBase)plg).doExec(pr, 10);

                frmReport frm = new frmReport();
                frm.Show(this);

                var doc = plg.ReportObject.Document;
                frm.setViewer(doc);
                plg.ReportObject.Run(true);
                return;

          }
            catch (System.ApplicationException err)
            {
                // ApplicationException messages are meant for the user and are shown without a
                // stack trace.
                MessageBox.Show(err.Message, "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (Exception err)
            {
                if (previewClose)
                {
                    MessageBox.Show("帳票プレビュー処理を中止しました。", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("帳票プレビュー実行時にエラーが発生しました。" + Environment.NewLine + err.ToString(), "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            finally
            {
                // Runs on every exit path. It restores the cursor, clears previewClose for the
                // next run and forces a garbage collection.
                this.Cursor = c;
                previewClose = false;
                GC.Collect();
            }
        }
        /// <summary>
        /// Asks for the target file before any report work. Cancelling the dialog returns without
        /// touching the plugin. A name that is not in mmx帳票一覧 also returns silently after the
        /// dialog.
        /// </summary>
        private void doOutputPDF(int intTarget)
        {

            string docName = getSeletReport();
            string PdfName;
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.FileName = docName+".pdf";
            // Defaults the save location to the organisation's 出力先フォルダ, and the file name to the
            // report name plus .pdf.
            saveFileDlg.InitialDirectory = mmActive団体.出力先フォルダ;
            saveFileDlg.Filter = "PDFファイル(*.pdf)|*.pdf|すべてのファイル(*.*)|*.*";
            saveFileDlg.FilterIndex = 1;
            saveFileDlg.Title = "保存先のファイルを指定してください";
            if (saveFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            PdfName = saveFileDlg.FileName;
            // Repaints the form so the closed dialog's area is redrawn before the long-running
            // export starts.
            this.Refresh();

            if (cls帳票管理.mmx帳票一覧.ContainsKey(docName))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    var plg = cls帳票管理.mmx帳票一覧[docName];
                    ((mmPluginBase)plg).doInit();
                    plg.印刷対象 = intTarget.ToString();
                    plg.団体ID = p_str団体番号;
                    plg.検索対象 = "mm40_d" + string.Format("{0:000}", System.Convert.ToInt32(p_str団体番号)) + "_帳票_v";
                    plg.検索条件 = p_str検索条件;
                    plg.検索結果並び順 = p_str並び順;
                    plg.mmコメント = this.mmコメント;

                    if (intTarget == 1)
                    {
                        int intLine = p_intページ先頭行 + p_int選択行 - 1;
                        plg.出力開始行 = intLine.ToString();
                    }
                    else if (intTarget == 2)
                    {
                        plg.出力開始行 = p_intページ先頭行.ToString();
                        int ix = p_intページ先頭行 + p_intページ行数 - 1;
                        plg.出力終了行 = ix.ToString();
                    }

                    mmPluginParameter pr = new mmPluginParameter();
                    pr.団体 = 団体一覧.get団体(System.Convert.ToInt32(団体番号));
                    ((mmPluginBase)plg).doExec(pr, 10);

                    // Unlike preview, Run() is called before Document is read, so the export
                    // receives a finished document. A null document is turned into an
                    // ApplicationException that reports no data.
                    plg.ReportObject.Run();
                    var doc = plg.ReportObject.Document;
                    if (doc == null)
                    {
                        throw new System.ApplicationException("PDF出力時にエラーが発生しました。（データなし）");
                    }
                    else
                    {
                        // The section PDF exporter writes PDF 1.3 at 600 dpi with the highest
                        // image quality and without bookmarks. It also sets viewer preferences:
                        // centred, fitted window, menu bar hidden.
                        var current = new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport();

                        current.Options.CenterWindow = true;
                        current.Options.DisplayTitle = true;
                        current.Options.FitWindow = true;
                        current.Options.HideMenubar = true;
                        current.Options.HideToolbar = false;
                        current.Options.HideWindowUI = false;
                        current.ImageQuality = GrapeCity.ActiveReports.Export.Pdf.Section.ImageQuality.Highest;
                        current.ImageResolution = 600;
                        current.Version = GrapeCity.ActiveReports.Export.Pdf.Section.PdfVersion.Pdf13;
                        current.NeverEmbedFonts = "";
                        current.ExportBookmarks = false;
                        current.ConvertMetaToPng = true;
                        current.Export(doc, PdfName);
                        if (MessageBox.Show("PDFファイルを出力しました。" + Environment.NewLine + Environment.NewLine + PdfName + Environment.NewLine + Environment.NewLine + "ファイルを開きますか？", "帳票印刷", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Opens the new file with whatever application the system associates
                            // with .pdf.
                            System.Diagnostics.Process.Start(PdfName);
                        }
                    }
                    return;
                }
                catch (System.ApplicationException err)
                {
                    MessageBox.Show(err.Message, "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (System.IO.IOException err)
                {
                    MessageBox.Show("PDFファイルの出力に失敗しました。" + Environment.NewLine + Environment.NewLine + err.Message, "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch (Exception err)
                {

                    MessageBox.Show("PDF出力時にエラーが発生しました。" + Environment.NewLine + err.ToString(), "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    // Sets the Default cursor rather than restoring an earlier one.
                    this.Cursor = Cursors.Default;
                }
            }
        }
    #endregion
    #region ボタン押下時の処理
        /// <summary>
        /// Checks the selection, stores the age setting for the organisation and pushes the three
        /// combo choices into the plugin. It then derives the target and previews.
        /// </summary>
        private void cmdOutput_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            try
            {
                string docName = getSeletReport();
                // getSeletReport returns an empty string when nothing is selected. The exceptions
                // thrown here are caught below and shown as errors.
                if (docName == "")
                {
                    throw new System.ApplicationException("プレビューする帳票を選択してください。");
                }
                if (!cls帳票管理.mmx帳票一覧.ContainsKey(docName))
                {
                    throw new System.ApplicationException("選択された帳票が呼び出せません。");
                }
                var plg = cls帳票管理.mmx帳票一覧[docName];
                // Disabled only after validation passes. The finally re-enables it on every path,
                // including errors from doPreview's callers.
                button.Enabled = false;
                cls年齢設定.saveAgeset(mmActive団体, combo年齢印字形式.SelectedIndex + 1);
                // Each enum is the combo's SelectedIndex + 1; for example, the second entry (index
                // 1) becomes enum value 2.
                plg.年齢印字形式 = (mmPlugin帳票Base.年齢印字形式_e)(combo年齢印字形式.SelectedIndex + 1);
                plg.HbA1c経年印字形式 = (mmPlugin帳票Base.HbA1c経年印字形式_e)(comboHbA1c.SelectedIndex + 1);
                plg.並び順形式 = (mmPlugin帳票Base.並び順形式_e)(combo並び順.SelectedIndex + 1);

                // A result of 0 means preButtonClick rejected the page range, and nothing is
                // previewed.
                int t = preButtonClick(sender);
                if (t == 10)
                {
                    doPreview(t,plg);
                }
                else if (1 <= t && t <= 4)
                {
                    doPreview(t,plg);
                }
                return;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                button.Enabled = true;
            }

        }

        /// <summary>
        /// Returns 1 for the selected person, 2 for the current page, and 3 when neither of those
        /// is checked. The sender argument and the getSeletReport result are not used.
        /// </summary>
        private int preButtonClick(object sender)
        {
            int intT = 0;

            if (radioButton1.Checked == true)
            {
                intT = 1;
            }
            else if (radioButton2.Checked == true)
            {
                intT = 2;
            }
            else
            {
                intT = 3;
            }
            getSeletReport();

            if (intT == 1)
            {
                // A zero selected row is stored back as 1, so the change persists in the field for
                // later calls.
                if (p_int選択行 == 0)
                {
                    p_int選択行 = 1;
                }
            }
            else if (intT == 2)
            {
                // The two checks are independent, so if both values are zero the warning appears
                // twice before 0 is returned.
                if (p_intページ先頭行 == 0)
                {
                    MessageBox.Show("プレビュー対象データが指定されていません", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    intT = 0;
                }
                if (p_intページ行数 == 0)
                {
                    MessageBox.Show("プレビュー対象データが指定されていません", "帳票印刷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    intT = 0;
                }
            }
            return intT;
        }
        private string getSeletReport()
        {
            string doname = "";
            // Returns the visible name of the first selected item. With MultiSelect off, that is
            // the only one.
            if ((LvReports.SelectedItems.Count == 0))
            {
                return doname;
            }

            doname = LvReports.SelectedItems[0].Text;


            return doname;
        }
        /// <summary>
        /// ListViewで選択している行内容を返す
        /// </summary>
        private ListViewItem xGetSelectedItem(ListView Lv)
        {
            if (Lv.SelectedItems.Count == 0)
            {
                return null;
            }
            return Lv.SelectedItems[0];
        }
       /// <summary>
       /// Copies an object graph by serializing it with BinaryFormatter into a memory stream,
       /// rewinding, and deserializing. Every type in the graph must be marked serializable.
       /// </summary>
       public static object DeepClone(object source)
        {
            object result = null;
            using (var memoryStream = new System.IO.MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(memoryStream, source);
                memoryStream.Position = 0;
                result = formatter.Deserialize(memoryStream);
            }
            return result;
        }

        /// <summary>
        /// Same preparation as cmdOutput_Click, except that exporting happens only for a non-zero
        /// target. doOutputPDF looks the plugin up again by name and prompts for the file.
        /// </summary>
        private void cmdOutputPDF_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            try
            {
                string docName = getSeletReport();
                if (docName == "")
                {
                    throw new System.ApplicationException("PDF出力する帳票を選択してください。");
                }
                if (!cls帳票管理.mmx帳票一覧.ContainsKey(docName))
                {
                    throw new System.ApplicationException("選択された帳票が呼び出せません。");
                }
                var plg = cls帳票管理.mmx帳票一覧[docName];

                button.Enabled = false;
                cls年齢設定.saveAgeset(mmActive団体, combo年齢印字形式.SelectedIndex + 1);
                plg.年齢印字形式 = (mmPlugin帳票Base.年齢印字形式_e)(combo年齢印字形式.SelectedIndex + 1);
                plg.HbA1c経年印字形式 = (mmPlugin帳票Base.HbA1c経年印字形式_e)(comboHbA1c.SelectedIndex + 1);
                plg.並び順形式 = (mmPlugin帳票Base.並び順形式_e)(combo並び順.SelectedIndex + 1);
                int t = preButtonClick(sender);
                if (t != 0)
                    doOutputPDF(t);

                return;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                button.Enabled = true;
            }

        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void reportPrint_Load(object sender, EventArgs e)
        {
            // Applies theme colours from the runtime colour settings, using entry 1 for the form
            // and entry 2 for the side panels.
            this.BackColor = 実行環境.色設定.rz20テーマ色(1);
            paTitle1.BackColor = 実行環境.色設定.rz20テーマ色(2);
            panelLeft.BackColor = 実行環境.色設定.rz20テーマ色(2);
            ucVersion1.doShow();

            mmActive団体 = mmActivePlugin.xActive団体;
            label団体.Text = mmActive団体.名称;

            // When the plugin supplies an explicit list of examination data numbers, the target
            // radio group is locked and the list's count is shown. Otherwise the count panel is
            // hidden.
            if (mmActivePlugin.mm健診データ番号 != null)
            {
                group印刷対象.Enabled = false;
                label件数.Text = mmActivePlugin.mm健診データ番号.Count.ToString();
            }
            else
            {
                panel印刷数.Visible = false;
            }

            LvReports.Activation = ItemActivation.OneClick;

            // Codes 1 and 2 select the matching entry, and any other code falls back to index 0.
            int ageMode = cls年齢設定.get年齢表示(mmActive団体);
            if (ageMode == 1)
            { combo年齢印字形式.SelectedIndex = 0; }
            else if (ageMode == 2)
            { combo年齢印字形式.SelectedIndex = 1; }
            else
            { combo年齢印字形式.SelectedIndex = 0; }

            mmRptSetting = new mm帳票共通設定();
            mmRptSetting.mmActive団体 = mmActive団体;
            // Each stored enum value is converted back to a combo index by subtracting 1. The
            // assignment to combo年齢印字形式 in the next statement replaces the index chosen from
            // cls年齢設定 above.
            comboHbA1c.SelectedIndex = (int)mmRptSetting.HbA1c印字形式 - 1;
            combo年齢印字形式.SelectedIndex = (int)mmRptSetting.年齢印字形式 - 1;
            combo並び順.SelectedIndex = (int)mmRptSetting.並び順形式 - 1;

        }
        private void cmdSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected item's Tag must hold the plugin, as set by xShow帳票一覧. Setting 団体ID
                // first lets the settings screen act for the current organisation.
                ListViewItem item = xGetSelectedItem(LvReports);
                if (item == null)
                {
                    throw new System.ApplicationException("設定する帳票を選択してください。");
                }
                mmPlugin帳票Base plg = (mmPlugin帳票Base)item.Tag;
                plg.団体ID = p_str団体番号;
                plg.doShowSetting();

            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void reportPrint_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The age format is saved through cls年齢設定. The HbA1c and order choices are assigned to
            // mmRptSetting, which Load created and the next Load reads again.
            cls年齢設定.saveAgeset(mmActive団体, combo年齢印字形式.SelectedIndex + 1);
            mmRptSetting.HbA1c印字形式 = (mmPlugin帳票Base.HbA1c経年印字形式_e)(comboHbA1c.SelectedIndex + 1);
            mmRptSetting.並び順形式 = (mmPlugin帳票Base.並び順形式_e)(combo並び順.SelectedIndex + 1);

        }
        private void button1_Click(object sender, EventArgs e)
        {
            LvReports.View = View.SmallIcon;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            LvReports.View = View.LargeIcon;

            // Requires at least one item in LvReports, because Items[0] is accessed directly.
            LvReports.Items[0].ImageIndex = 0;
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events are ignored, so the buttons keep the state of the last selected
            // item.
            if (!e.IsSelected)
            {
                return;
            }
            bt設定.Enabled = ((mmPlugin帳票Base)(e.Item.Tag)).isExist設定画面();
            bool enable = xEnable(e.Item.Text);
            cmdOutput.Enabled = enable;
            cmdOutputPDF.Enabled = enable;
        }

        /// <summary>
        /// Availability is decided only by whether the display name is a key of cls帳票管理.mmx帳票一覧.
        /// </summary>
        private bool xEnable(string rptName)
        {
            if (cls帳票管理.mmx帳票一覧.ContainsKey(rptName))
                return true;

            return false;
        }
        private void LvSettings_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

            ListViewItem item = e.Item;
            if (e.IsSelected)
            {
                bt設定.Enabled = xEnable(item.Text);

            }

        }
        #endregion

        /// <summary>
        /// Subscribed in InitializeComponent, so these empty handlers have to stay while those
        /// subscriptions exist.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void LvReports_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboHbA1c_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
   

}
