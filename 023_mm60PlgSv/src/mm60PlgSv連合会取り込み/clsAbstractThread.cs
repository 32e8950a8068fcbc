/*
 * Base class for background jobs that report progress through start, status and end events, each
 * passing a clsProgressEvent. Subclasses put their work in doRun and raise the events through the
 * On methods in that order. Start clears CancelFlg and marks the job as running, and end stamps
 * the finish time and marks it as ended.
 */
using System;

namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// マルチスレーッド用抽象クラス
    /// </summary>
    internal abstract class clsAbstractThread
    {
        /// <summary>
        /// 終了フラグ
        /// </summary>
        public bool CancelFlg = false;
        /// <summary>
        /// Starts as true, so a new instance reads as idle until a start event with a subscriber
        /// has run.
        /// </summary>
        public bool IsEndThread = true;
        /// <summary>
        /// 開始イベントデリゲート
        /// </summary>
        public delegate void StartEventHandler(object sender, clsProgressEvent e);
        /// <summary>
        /// 状況イベントデリゲート
        /// </summary>
        public delegate void StatusEventHandler(object sender, clsProgressEvent e);
        /// <summary>
        /// 終了イベントデリゲート
        /// </summary>
        public delegate void EndEventHandler(object sender, clsProgressEvent e);

        /// <summary>
        /// 開始イベント
        /// </summary>
        public event StartEventHandler processStart;
        /// <summary>
        /// 状況イベント
        /// </summary>
        public event StatusEventHandler processStatus;
        /// <summary>
        /// 修了イベント
        /// </summary>
        public event EndEventHandler processEnd;
        /// <summary>
        /// クライアント用仮想メソッド
        /// </summary>
        /// <param name="e">プログレスイベントデータ</param>
        protected virtual void OnProcessStart(clsProgressEvent e)
        {
            // With no start subscriber nothing changes: CancelFlg, IsEndThread and StartTime all
            // keep their old values.
            if (this.processStart != null)
            {
                this.CancelFlg = false;
                IsEndThread = false;
                // This is set before the handlers run, so the elapsed time from TotalSeconds
                // counts from this point.
                e.StartTime = DateTime.Now;
                this.processStart(this, e);
            }
        }
        /// <summary>
        /// クライアント用仮想メソッド
        /// </summary>
        /// <param name="e">プログレスイベントデータ</param>
        protected virtual void OnProcessStatus(clsProgressEvent e)
        {
            if (this.processStatus != null)
            {
                // Handlers run on the calling thread, so the worker waits until every status
                // handler returns.
                this.processStatus(this, e);
            }
        }
        /// <summary>
        /// クライアント用仮想メソッド
        /// </summary>
        /// <param name="e">プログレスイベントデータ</param>
        protected virtual void OnProcessEnd(clsProgressEvent e)
        {
            if (this.processEnd != null)
            {
                e.EndTime = DateTime.Now;
                this.processEnd(this, e);
                // This is set only after the end handlers return. With no end subscriber it stays
                // false after a start.
                IsEndThread = true;
            }
        }
        public abstract void doRun();
        /// <summary>
        /// 取り込みの状態（設定ファイルの[状態]）
        /// </summary>
        public enum ImportStatus
        {
            /// <summary>横並びまで完了（StatusBit.Yokonarabi）</summary>
            ImportEnd = 2,
        }
    }
}
