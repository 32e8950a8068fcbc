/*
 * Runs a two-page import screen: the ucRead page comes first and the ucWrite page second, and only
 * one of them is visible at a time. The constructor creates the work tables, the view and the two
 * stored procedures, so the database objects exist before any page runs. Load then takes the group
 * and the year from mmActivePlugin and hands the same group object to both pages and to the
 * counter. Next only switches pages when the error and data-type checks pass. Back switches
 * straight back. The reset link drops the same kinds of objects, plus the tables and views the
 * pages add, and closes the form without the usual confirmation.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Data;
using System.Windows.Forms;
using Norrevo.Multimarker.Utils.Logging;

namespace mm60PlgSv連合会取り込み
{
    public partial class FormMain : Form
    {
        #region private変数

        /// <summary>
        /// Created in Load and given the active group; it builds a count query over that group's
        /// tables.
        /// </summary>
        mmEngカウント mmEngCount;
        /// <summary>
        /// Must be assigned before the form is shown, because Load reads the version, texts, group
        /// and year from it and would throw on null.
        /// </summary>
        internal mmPlugin mmActivePlugin = null; // セットされて来る

        /// <summary>
        /// The plugin reads this right after Show returns.
        /// </summary>
        internal int mmStatus = 0;
        /// <summary>
        /// Copied from the plugin in Load; Load also reads 名称 from it, so the plugin must supply a
        /// non-null group.
        /// </summary>
        private mm50simple.mm団体 mmActive団体 = null;
        private DateTime mm健診年度 = new DateTime();

        #endregion

        #region publicメソッド
        /// <summary>
        /// Public so that code outside the form can switch the Next button.
        /// </summary>
        public void cmdNextEnable(bool enabled)
        {
            cmdNext.Enabled = enabled;
        }
        public void cmdBackEnable(bool enabled)
        {
            cmdBack.Enabled = enabled;
        }
        /// <summary>
        /// Reads and writes the red label beside the description; it starts empty, so nothing shows
        /// until text is set.
        /// </summary>
        public string MainMessage
        {
            get
            {
                return this.lblMainMessage.Text;
            }
            set
            {
                this.lblMainMessage.Text = value;
            }
        }

        #endregion
        /// <summary>
        /// InitializeComponent must run first so the controls exist. doInit uses only static
        /// helpers, so it does not depend on mmActivePlugin, which is still null at this point.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            doInit();
            doReset = false;
        }

        /// <summary>
        /// フォームロード
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {

            //アイコンなどをセット
            this.Icon = mm50simple.実行環境.AppIcon;
            // Theme colour 1 is for the form and theme colour 2 is for the left panel.
            this.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(1);
            this.panelLeft.BackColor = mm50simple.実行環境.色設定.rz20テーマ色(2);

            this.labelVersion.Text = mmActivePlugin.Version;
            this.Text = mmActivePlugin.タイトル;
            this.labelタイトル.Text = this.Text;
            this.label説明.Text = mmActivePlugin.説明;
            // Back takes Next's position and starts hidden, so doPageChange can swap the two in
            // one spot.
            this.cmdBack.Left = this.cmdNext.Left;
            this.cmdBack.Visible = false;
            // The same group reference goes to ucWrite, mmEngCount and ucRead, so all three work
            // on one group.
            this.mmActive団体 = mmActivePlugin.xActive団体;
            this.mm健診年度 = mmActivePlugin.x健診年度;
            this.label団体.Text = mmActive団体.名称;
            this.ucWrite.mmActive団体 = mmActive団体;
            this.mmEngCount = new mmEngカウント();
            this.mmEngCount.mmActive団体 = mmActive団体;
            this.ucRead.mmActive団体 = mmActive団体;
            
            mm50Log.doSave(mmActive団体, this.Text, "FormMain Load");
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void doInit()
        {
            // If one create throws, the ones after it are skipped. The error is shown, but the
            // form is still built.
            try
            {
                clsDataAccess.doCreateTable("mm70_登録_FKAC131", clsCreateTable.getFKAC131TableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_FKAC163", clsCreateTable.getFKAC163TableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_FKAC164", clsCreateTable.getFKAC164TableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_TKAB051", clsCreateTable.getTKAB051TableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_TKAB061", clsCreateTable.getTKAB061TableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_ログ読み込み", clsCreateTable.getLogTableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_設定ファイル", clsCreateTable.getSettingTableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_設定割当", clsCreateTable.getSettingMapTableSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_健診結果_v", clsCreateTable.getKenshinKKViewSql(), false);
                clsDataAccess.doCreateTable("mm70_登録_FKAC171_設定", clsCreateTable.getFKAC171SettingTableSql(), false);
                // The two procedures are replaced each time rather than created once.
                string mstrSql = clsCreateTable.getWarekiChangeSql();
                clsDataAccess.replaceProcedure("mm和暦変換", mstrSql);
                mstrSql = clsCreateTable.getZeroPaddingSql();
                clsDataAccess.replaceProcedure("mmゼロ埋め", mstrSql);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void xShow()
        {
        }

        /// <summary>
        /// 次へ
        /// </summary>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            // The checks run in a fixed order: year, partial and answer errors first, then data
            // not yet imported, then the required data types. The first check that fails shows a
            // warning, and the read page stays in place.
            try
            {
                //邪魔臭いエラーの存在を再確認させる
                if (clsFunc.existsError(mm60PlgSv連合会取り込み.makeDataStatus.DIFFERENCE_YEAR) ||
                    clsFunc.existsError(mm60PlgSv連合会取り込み.makeDataStatus.PARTIAL_PROCESS) ||
                    clsFunc.existsError(mm60PlgSv連合会取り込み.makeDataStatus.DIFFERENCE_ANSWER)
                    )
                {
                    // Any of the three error kinds leads to the PARTIAL_PROCESS rows being
                    // selected in the read page.
                    this.ucRead.selectErrorRow(mm60PlgSv連合会取り込み.makeDataStatus.PARTIAL_PROCESS);
                    System.Windows.Forms.MessageBox.Show(string.Format("エラーがある為[{0}]処理は行えません\r\n先にエラーを解決してください", cmdNext.Text), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (clsFunc.existsError(mm60PlgSv連合会取り込み.makeDataStatus.NO_DATABASE))
                {
                    this.ucRead.selectErrorRow(mm60PlgSv連合会取り込み.makeDataStatus.NO_DATABASE);
                    System.Windows.Forms.MessageBox.Show(string.Format("未取り込みのデータが存在する為、[{0}]処理が行えません\r\n先に[取り込み]を行ってください。", cmdNext.Text), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (isNext() == false)
                {
                    System.Windows.Forms.MessageBox.Show("FKAC171 または \r\nFKAC131 または FKAC163 が未取り込みの為、\r\n[次へ]の処理は行えません\r\n先に取り込みを行ってください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The page switches before createYoboData runs. If that call throws, the write
                // page stays visible and the error message is shown.
                doPageChange(true);
                this.ucWrite.createYoboData();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Returns to the read page without any checks.
        /// </summary>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            doPageChange(false);
        }

        /// <summary>
        /// Passing true shows ucWrite with Back enabled, and hides ucRead and Next. Passing false
        /// does the reverse, so exactly one page and one button are visible.
        /// </summary>
        private void doPageChange(bool callNextBtnFlg)
        {
            // The designer places ucWrite at 284,112, so it is moved onto the shared page position
            // each time.
            this.ucWrite.Location = clsConst.PAGE_PANEL_LOCATION;
            this.cmdNext.Enabled = !callNextBtnFlg;
            this.cmdBack.Enabled = callNextBtnFlg;

            this.ucRead.Visible = !callNextBtnFlg;
            this.ucWrite.Visible = callNextBtnFlg;
            this.cmdNext.Visible = !callNextBtnFlg;
            this.cmdBack.Visible = callNextBtnFlg;
        }

        /// <summary>
        /// Set only by the reset link, so that closing after a reset skips the confirmation
        /// question.
        /// </summary>
        private bool doReset = false;
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.doReset)
            {
                //何もしない
            }
            else
            {
                // Yes cancels work on both pages and then lets the form close. Any other answer
                // sets e.Cancel and keeps the form open.
                DialogResult result = MessageBox.Show(string.Format("{0}を終了してもよろしいですか？", this.Text), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        this.ucRead.doCancel();
                        this.ucWrite.doCancel();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    // Runs even when doCancel threw, because the exception is caught above.
                    GC.Collect();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Allows moving on if FKAC171 has rows, or if FKAC131 and FKAC163 both have rows. For
        /// example, 0, 5 and 0 gives false, while 1, 0 and 0 gives true.
        /// </summary>
        private bool isNext()
        {
            DataTable dtCnt = clsDataAccess.getDataTypeCount();
            int fkac131cnt = clsFunc.getDataTypeCount("FKAC131", dtCnt);
            int fkac163cnt = clsFunc.getDataTypeCount("FKAC163", dtCnt);
            int fkac171cnt = clsFunc.getDataTypeCount("FKAC171", dtCnt);
            if (fkac171cnt > 0 || (fkac131cnt > 0 && fkac163cnt > 0))
            {
                return true;
            }
            return false;
        }

        public void pnlSettingCommentVisible(bool visibled)
        {
        }


        /// <summary>
        /// The reset link starts disabled, and this checkbox is the only thing that enables it.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            linkLabel1.Enabled = checkBox1.Checked;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The default button is No, so pressing Enter does not reset.
            DialogResult result = MessageBox.Show(string.Format("全ての処理を終了して、初期状態に戻しますか？\r\n初期に戻した場合は、画面も閉じられます", this.Text), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            try
            {
                // The pages cancel their work before their tables and views are dropped. An
                // exception skips the drops that remain, but doReset is still set and the form
                // still closes.
                doPageChange(false);
                this.ucRead.doCancel();
                this.ucWrite.doCancel();
                // Save persists the reset settings; without it, the old values would return the
                // next time the program starts.
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.Save();
                clsDataAccess.dropTable("mm70_登録_FKAC131");
                clsDataAccess.dropTable("mm70_登録_FKAC163");
                clsDataAccess.dropTable("mm70_登録_FKAC164");
                clsDataAccess.dropTable("mm70_登録_TKAB051");
                clsDataAccess.dropTable("mm70_登録_TKAB061");
                clsDataAccess.dropTable("mm70_登録_FKAC171");
                clsDataAccess.dropTable("mm70_登録_FKAC171_設定");
                clsDataAccess.dropTable("mm70_登録_ログ読み込み");
                clsDataAccess.dropTable("mm70_登録_設定ファイル");
                clsDataAccess.dropTable("mm70_登録_設定割当");
                clsDataAccess.dropTable("mm70_登録_横並び");
                clsDataAccess.dropView("mm70_登録_横並び_登録用_v");
                clsDataAccess.dropView("mm70_登録_横並び_表示用_v");
                clsDataAccess.dropView("mm70_登録_健診結果_v");
                clsDataAccess.dropProcedure("mm和暦変換");
                clsDataAccess.dropProcedure("mmゼロ埋め");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            this.doReset = true;
            this.Close();
        }
    }
   
    /// <summary>
    /// Counts, for one group and one year, the exam records and how many of them have a matching
    /// guidance record.
    /// </summary>
    class mmEngカウント
    {
        internal mm50simple.mm団体 mmActive団体;
        internal DateTime mm健診年度;
        internal Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 mm保健指導レベル { get; set; }
        /// <summary>
        /// A condition that matches every row.
        /// </summary>
        internal string mmSql絞込み = "1=1";
        internal int mm指導者 = 0;



        /// <summary>
        /// Fills a SQL template by plain text replacement. Because of the left join, count(*)
        /// counts every exam row for the year, and count(ho.[ID]) counts only the rows with a
        /// matching guidance row. For example, with mm健診年度 in 2020 the where clause becomes [年度] =
        /// 2020.
        /// </summary>
        internal DataTable do集計()
        {
            String strSql;
            strSql = @"
select
 {sql分類}
from
 {table_共通} mm
left outer join
 {table_保健指導} ho
on
 ho.[健診ID] = mm.[健診_健診データ番号]
where
 [年度] = {yy}
";

            // The values are inserted as raw SQL text, so sql共通 and sql保健指導 must be valid table
            // expressions.
            strSql = strSql.
                Replace("{table_共通}", mmActive団体.Tables.sql共通).
                Replace("{table_保健指導}", mmActive団体.Tables保健指導.sql保健指導).
                Replace("{yy}", mm健診年度.Year.ToString()).
                Replace("{sql分類}", "count(*) as [健診受診者], count(ho.[ID]) as [保健指導対象者]");

            System.Data.DataTable dt =  mm50simple.mm40Database.doSqlQuery(strSql);

            return dt;
        }

        /// <summary>
        /// Wraps a title and its SQL in one named condition.
        /// </summary>
        internal class mm集計結果{
            internal Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件 集計条件;
            internal mm集計結果(string title,string sql)
            {
                this.集計条件 = new Norrevo.Multimarker.Utils.mm50filter.mm名前付き条件();
                this.集計条件.Title = title;
                this.集計条件.Sql = sql;
            }
            internal int getCount() {

                return 0;
            }
            internal int Count { get; set; }
        }
    }

}
