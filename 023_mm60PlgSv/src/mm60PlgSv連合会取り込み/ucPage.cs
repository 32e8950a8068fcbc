/*
 * Base for pages that run a long job on a worker thread. doRunThread wires the job's start, status
 * and end events to the progress bar and label, disables the surrounding controls except cancel,
 * and pumps messages until the thread ends. xThread is non-null only during that run, which is
 * what doCancel and the cancel button test; xEnd keeps the last end event for subclasses to read
 * afterwards.
 */
using mm50simple;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// ucRead と ucWrite の共通：処理を別スレッドで実行して進み具合を出し、中断できる
    /// </summary>
    public class ucPage : UserControl
    {
        #region private変数

        protected mm団体 xActive団体 = null;
        /// <summary>実行中の処理</summary>
        private protected clsAbstractThread xThread = null;
        /// <summary>最後に終わった処理の結果</summary>
        private protected clsProgressEvent xEnd = null;

        #endregion

        protected System.Windows.Forms.Button cmdCancel;
        protected System.Windows.Forms.ProgressBar progressBar1;
        protected System.Windows.Forms.Label lblMessage;

        /// <summary>
        /// 実行中の処理を中断する
        /// </summary>
        public void doCancel()
        {
            if (xThread != null)
            {
                // Only raises a flag; the job stops when it next checks CancelFlg, and doRunThread
                // keeps waiting until then.
                xThread.CancelFlg = true;
            }
        }

        /// <summary>
        /// 中断
        /// </summary>
        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            if (xThread == null)
            {
                return;
            }
            if (MessageBox.Show(clsConst.MSG_STOP, this.ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                doCancel();
            }
        }

        protected string getOutputFolder()
        {
            // Falls back to the environment's output folder when the 団体 has none (null or empty).
            // Requires xActive団体 to be set.
            return string.IsNullOrEmpty(xActive団体.出力先フォルダ) ? 実行環境.フォルダ.出力先フォルダ : xActive団体.出力先フォルダ;
        }

        /// <summary>
        /// 処理を別スレッドで実行し、終わるまで画面を動かす
        /// </summary>
        private protected void doRunThread(clsAbstractThread th, ThreadStart run)
        {
            xEnd = null;
            // The handlers go through BeginInvoke because they can be raised on the worker thread.
            // A TotalCount of 0 still gives a Maximum of 1.
            th.processStart += (s, e) => BeginInvoke(new Action(() => { progressBar1.Maximum = Math.Max(e.TotalCount, 1); progressBar1.Value = 0; }));
            // Clamping keeps Value within Maximum, since a larger value makes ProgressBar throw.
            th.processStatus += (s, e) => BeginInvoke(new Action(() => { progressBar1.Value = Math.Min(e.Count, progressBar1.Maximum); lblMessage.Text = e.Message; }));
            // xEnd is assigned on the raising thread before the UI update is queued, so it is
            // already set when the waiting loop sees the thread finish.
            th.processEnd += (s, e) => { xEnd = e; BeginInvoke(new Action(() => { progressBar1.Value = progressBar1.Maximum; lblMessage.Text = e.Message; })); };
            xThread = th;
            // 終わるまで、中断のほかは押せない（同じ接続を画面から使わないように）
            List<Control> locked = this.ParentForm.Controls.Cast<Control>().Where(c => c != this)
                .Concat(this.Controls.Cast<Control>().Where(c => c != cmdCancel)).Where(c => c.Enabled).ToList();
            // Only controls that were enabled are listed, so the restore step does not enable ones
            // that were already disabled.
            locked.ForEach(c => c.Enabled = false);
            var t = new Thread(run) { IsBackground = true };
            t.Start();
            // The loop keeps the window painting and runs the queued BeginInvoke updates; the
            // method returns only after the job ends, so callers continue synchronously.
            while (t.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Drains updates queued just before the thread finished, such as the final message.
            Application.DoEvents();
            locked.ForEach(c => c.Enabled = true);
            xThread = null;
        }
    }
}
