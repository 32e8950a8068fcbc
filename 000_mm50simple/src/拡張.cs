/*
 * Starts a file from a subfolder of the install folder, and gives the folder in which plugin DLLs
 * are looked for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace mm50simple.拡張
{
    /// <summary>
    /// インストールフォルダにある外部ファイル（プログラム・ヘルプ）の実行
    /// </summary>
    public static class mm外部ファイル実行
    {
        public static void doExecApp(string appFile, string arguments, string title, string subFolder)
        {
            // For example, subFolder "help" gives StartupPath\help\appFile.
            string path = Path.Combine(Application.StartupPath, subFolder, appFile);
            if (!File.Exists(path))
            {
                // title names the kind of file in the error message.
                throw new ApplicationException(string.Format("{0}が見つかりません。（{1}）", title, path));
            }
            // Shell execute lets non-program files open in their associated program. The working
            // directory is the install folder whatever subFolder is.
            Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = true, WorkingDirectory = Application.StartupPath });
        }
    }

    /// <summary>
    /// プラグインDLLのフォルダ
    /// </summary>
    public static class dllPath
    {
        public static string FolderPath()
        {
            return Application.StartupPath;
        }
    }
}
