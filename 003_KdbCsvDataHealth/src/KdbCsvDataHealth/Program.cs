/*
 * Refuses to start if another process of the same name is running. Otherwise it parses one
 * argument of the form number/server, sets mm50remote.ServerName and calls the two mm50simple init
 * routines. It then fills an mmPlugin from 団体一覧 and the 保険者 lookup, and runs FormDataHelth with
 * it. Any exception, including bad arguments, ends in an error message box.
 */
namespace KdbCsvDataHealth
{
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using kdbsimple;
    using mm50simple;

    internal static class Program
    {
        internal static readonly string Prefix = "KDBのCSVファイルを取り込む";

        [STAThread]
        private static void Main()
        {
            string text = string.Empty;
            try
            {
                if (is起動中())
                {
                    text = string.Format("すでに起動されています。");
                    MessageBox.Show(text, Prefix, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    var commandLineArgs = Environment.GetCommandLineArgs();
                    // GetCommandLineArgs puts the executable path at index 0, so exactly one user
                    // argument is required.
                    if (commandLineArgs.Length != 2)
                    {
                        throw new ApplicationException("コマンドライン引数が指定されていません。");
                    }

                    // For example, "12/SERVER" splits into "12" and "SERVER". A value with no
                    // slash or with two slashes fails the length check.
                    var commandLine = commandLineArgs[1].Split('/');
                    if (commandLine.Length != 2)
                    {
                        throw new ApplicationException("コマンドライン引数の指定が間違っています。");
                    }

                    // A non-numeric part makes int.Parse throw, which the catch below reports.
                    var num = int.Parse(commandLine[0]);
                    var text2 = commandLine[1];
                    mm50remote.ServerName = text2;
                    mm50simple.Program.doInitUsb();
                    mm50simple.Program.doInit();
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    var formDataHelth = new FormDataHelth();

                    var mmPlugin = new mmPlugin
                    {
                        xActive団体 = 団体一覧.get団体(num)
                    };

                    // default(DateTime) is DateTime.MinValue.
                    mmPlugin.x健診年度 = default(DateTime);
                    var kdbActive保険者 = new kdb保険者
                    {
                        保険者番号 = mmPlugin.xActive団体.保険者番号
                    };

                    var dataTable = kdb保険者一覧.get保険者(mmPlugin.xActive団体.保険者番号, (SqlConnection)null);
                    // With no matching row, Rows[0] throws and the catch reports it.
                    kdbActive保険者.保険者名 = dataTable.Rows[0]["保険者名"].ToString();
                    mmPlugin.xkdbActive保険者 = kdbActive保険者;
                    mmPlugin.xkdbActive保険者番号 = kdbActive保険者.保険者番号;
                    mmPlugin.xkdbActive保険者名 = kdbActive保険者.保険者名;
                    formDataHelth.mmActivePlugin = mmPlugin;
                    Application.Run(formDataHelth);
                }
            }
            catch (Exception ex)
            {
                text = string.Format("{0}エラーが発生しました（{1}）", Prefix, ex.Message);
                MessageBox.Show(text, Prefix, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private static bool is起動中()
        {
            var processName = Process.GetCurrentProcess().ProcessName;
            var num = Process.GetProcessesByName(processName).Length;
            // The count includes this process itself, so two or more means another instance is
            // already running.
            return num >= 2;
        }
    }
}
