/*
 * Appends one tab-separated line per call to a daily file in the ログ subfolder of the settings
 * folder, creating the folder if needed.
 */
using System;
using System.IO;
using mm50simple;

namespace Norrevo.Multimarker.Utils.Logging
{
    /// <summary>
    /// 利用ログ（設定フォルダ\ログ\yyyyMMdd.log に 1 行ずつ）
    /// </summary>
    public static class mm50Log
    {
        /// <summary>
        /// The lock keeps appends from this process's threads from interleaving in the file.
        /// </summary>
        private static readonly object sync = new object();

        public static void doSave(mm団体 dn, string title, string message, string detail = null)
        {
            string folder = Path.Combine(実行環境.フォルダ.設定フォルダ, "ログ");
            // Fields are time, group id (blank without a group), title, message and detail. Line
            // breaks in the detail become spaces so an entry stays on one line.
            string line = string.Join("\t", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), dn == null ? "" : dn.id.ToString(), title, message,
                (detail ?? "").Replace("\r", " ").Replace("\n", " "));
            lock (sync)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
            }
        }
    }
}
