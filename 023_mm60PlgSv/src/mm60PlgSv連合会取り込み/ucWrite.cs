using mm50simple;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// 2ページ目：横並びにして新規・重複・不明に分け、CSV出力と登録（と判定）を行う
    /// </summary>
    public partial class ucWrite : ucPage
    {
        public ucWrite()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 団体
        /// </summary>
        public mm団体 mmActive団体
        {
            set { xActive団体 = value; }
        }

        /// <summary>
        /// 取り込んだデータを横並びにして、新規・重複・不明に分ける
        /// </summary>
        public void createYoboData()
        {
            // Results are cleared and the buttons disabled first, so a failed run leaves nothing
            // to export or save. Only showResult turns them back on.
            lblCount.Text = "";
            dgvYoko.DataSource = null;
            cmdCsv.Enabled = false;
            cmdSave.Enabled = false;

            clsYokonarabiThread th = xNew横並び();
            doRunThread(th, th.doRun);
            showResult();
        }

        /// <summary>
        /// CSV出力
        /// </summary>
        private void cmdCsv_Click(object sender, EventArgs e)
        {
            using (DialogCsvOutput dlg = new DialogCsvOutput(getOutputFolder()))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// 登録：新規分は追加し、重複分は更新する。そのあと判定し、新規・重複を分け直す
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            // kbn also fills in the confirmation text.
            string kbn = rb重複.Checked ? clsDBSaveThread.DUP_UPDATE : clsDBSaveThread.DUP_INSERT;
            if (MessageBox.Show(string.Format("{0}分のデータを登録しますか？", kbn), this.ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            clsDBSaveThread th = new clsDBSaveThread();
            th.TblKenshin = xActive団体.Tables.sql健診データ;
            th.DuplicateKbn = kbn;
            th.DuplicateDic = getDuplicateDic();
            th.mmActive団体 = xActive団体;
            th.親Form = this.ParentForm;
            doRunThread(th, th.doRun);

            string msg = xEnd.Message;
            // paramDic can be null, and the judgement error is reported only when its key is
            // present.
            if (xEnd.paramDic != null && xEnd.paramDic.ContainsKey("判定エラー"))
            {
                msg += "\r\n" + clsConst.ERR_MSG_HANTEI + "\r\n" + xEnd.paramDic["判定エラー"];
            }
            MessageBox.Show(msg, this.ParentForm.Text, MessageBoxButtons.OK, xEnd.IsException ? MessageBoxIcon.Stop : MessageBoxIcon.Information);
            // After a failure the split is not recalculated, and the grid keeps the previous
            // result.
            if (xEnd.IsException)
            {
                return;
            }

            // 登録した分は重複になる
            clsYokonarabiThread config = xNew横並び();
            // Runs doConfig, not doRun, on a fresh thread object.
            doRunThread(config, config.doConfig);
            showResult();
        }

        /// <summary>
        /// 横並び（団体の健診データと新規・重複を見分ける項目）
        /// </summary>
        private clsYokonarabiThread xNew横並び()
        {
            clsYokonarabiThread th = new clsYokonarabiThread();
            th.DuplicateDic = getDuplicateDic();
            th.団体id = xActive団体.id;
            th.TblKenshin = xActive団体.Tables.sql健診データ;
            th.TblKyotsu_v = xActive団体.Tables.sql共通;
            th.OutputFolder = getOutputFolder();
            return th;
        }

        /// <summary>
        /// 横並びの結果（件数と一覧）を表示する
        /// </summary>
        private void showResult()
        {
            // A missing result or a missing paramDic is treated as a failure. On success the keys
            // 新規, 重複 and 不明 must all be present.
            if (xEnd == null || xEnd.IsException || xEnd.paramDic == null)
            {
                MessageBox.Show(xEnd == null ? clsConst.ERR_MSG_YOKO_CREATE_TABLE : xEnd.Message, this.ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // #,0 adds thousands separators, so 12345 shows as 12,345.
            lblCount.Text = string.Format("新規：{0:#,0}件　重複：{1:#,0}件　不明：{2:#,0}件",
                xEnd.paramDic["新規"], xEnd.paramDic["重複"], xEnd.paramDic["不明"]);
            if (xEnd.paramDic.ContainsKey("convertLog"))
            {
                lblMessage.Text = "自動補正しました：" + xEnd.paramDic["convertLog"];
            }
            string sql = clsFunc.getSqlYokonarabiV_data().Replace("{table}", clsConst.TABLE_YOKONARABI_VIEW_V);
            dgvYoko.DataSource = clsDataBase.getInstance().doSqlQuery(sql);
            cmdCsv.Enabled = true;
            cmdSave.Enabled = true;
        }

        /// <summary>
        /// 新規と重複を見分ける項目（横並びの列 → 団体の健診データの列）
        /// </summary>
        private Dictionary<string, string> getDuplicateDic()
        {
            string[] keys;
            switch (clsFunc.getDuplicateProperty())
            {
                case Duplicate.KojinNo:
                    keys = new string[] { "個人番号" };
                    break;
                case Duplicate.KojinInfo:
                    keys = new string[] { "個人_名前カナ", "個人_生年月日", "個人_性別" };
                    break;
                default:
                    // For any other setting the keys come from the active 団体's configuration.
                    keys = clsDataAccess.getKojinShikibetsuKey(xActive団体.id);
                    break;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (string key in keys)
            {
                // The trimmed key is wrapped in brackets and matched against the values, so " 個人番号
                // " looks for [個人番号]. A key with no match throws, and a repeated key makes Add
                // throw.
                KeyValuePair<string, string> item = clsConst.ITEM_CHANGE_DIC.FirstOrDefault(kv => kv.Value == "[" + key.Trim() + "]");
                if (item.Key == null)
                {
                    throw new ApplicationException(string.Format("個人識別キーの項目（{0}）は連合会のデータにありません。", key));
                }
                dic.Add(item.Key, item.Value);
            }
            return dic;
        }
    }
}
