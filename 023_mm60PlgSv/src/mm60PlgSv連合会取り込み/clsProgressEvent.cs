/*
 * Carries one progress report from a worker to its listeners: start and end times, counts, an
 * error flag, a message, a file key and an optional parameter dictionary.
 */
using System;
using System.Collections.Generic;
namespace mm60PlgSv連合会取り込み
{
    /// <summary>
    /// プログレスイベントデータクラス
    /// </summary>
    public class clsProgressEvent : EventArgs
    {
        /// <summary>スタート時間</summary>
        public DateTime StartTime;
        /// <summary>エンド時間</summary>
        public DateTime EndTime;

        /// <summary>
        /// 経過時間を表示用文字列に変換
        /// </summary>
        /// <returns>表示用時間</returns>
        public string TotalSeconds()
        {
            // Each call overwrites EndTime with the current time, replacing any value stamped
            // earlier.
            EndTime = DateTime.Now;
            // The f2 format gives two decimals, so 3.456 seconds prints as 3.46.
            return (EndTime - StartTime).TotalSeconds.ToString("f2");
        }

        //擬似処理終了用
        public int TotalCount = 0;
        public int Count = 0;
        public bool IsException = false;
        public string Message = "";
        public string FileKey = "";
        public Dictionary<string, object> paramDic = null;
    }
}
