/*
 * Starts a plugin window for one group and one record, driven by a single command-line argument
 * split on '/'. Main parses the group index and server name, sets the remote server, runs the
 * initialization steps, and stops unless the license check returns 0. A nonzero third part selects
 * a per-group record by that number, while zero selects an aggregated-report row by the fourth
 * part. Both paths fill the plugin parameter with the group, a year date, a source tag with its
 * key and the insurer's name, then run the plugin's form until it closes.
 */
using Norrevo.Multimarker.Utils;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using kdbPlg疾病管理一覧;
using kdbsimple;
using mm50simple;

namespace kdbTransfer_mm
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            string Title = mm50DllUtils.myAppTitle();
            string s = string.Empty;

            try
            {
                string[] cmdLine = Environment.GetCommandLineArgs();
                // GetCommandLineArgs puts the executable path at index 0, so exactly one user
                // argument is accepted; unquoted spaces would split it and fail this check.
                if (cmdLine.Length != 2)
                    throw new ApplicationException("コマンドライン引数が指定されていません。");

                string s引数 = cmdLine[1];
                // Expected form is index/server/number[/key]; for example "2/SRV01/0/12345" gives
                // index 2, server SRV01, and because the third part is 0, key 12345.
                string[] s引数配列 = s引数.Split('/');

                if (s引数配列.Length < 3)
                    throw new ApplicationException("コマンドライン引数の指定が間違っています。");

                if (s引数配列.Length > 4)
                    throw new ApplicationException("コマンドライン引数の指定が間違っています。");

                // A non-numeric part throws FormatException, which reaches the general catch
                // rather than the short message handler.
                int i団体Index = int.Parse(s引数配列[0]);
                string s向き先サーバ名 = s引数配列[1].ToString();

                // Set ahead of the initialization and every query below.
                mm50remote.ServerName = s向き先サーバ名;

                mm50simple.Program.doInitUsb();
                mm50simple.Program.doInit();

                int i = 0;
                // Any nonzero result ends Main through the message handler, so no form is shown.
                int result = mmHaspKey.checkPayLicence(ref i);
                if (result != 0)
                {
                    throw new ApplicationException("このボタンを使うにはサポートライセンスが必要です。");
                }



                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);


                mmPlugin plugin = new mmPlugin();

                string sテーブル名 = string.Empty;
                string sSql = string.Empty;
                DataTable dt = null;
                string sWhere = string.Empty;

                mmPluginParameter param = new mmPluginParameter();
                param.団体 = mm50simple.団体一覧.get団体(i団体Index);

                // If the third part is 0 but only three parts were given, reading the fourth part
                // throws IndexOutOfRangeException into the general catch.
                if (int.Parse(s引数配列[2]) != 0)
                {
                    // The table name comes from the group's sql共通 name with "_共通_v" replaced by
                    // "_健診データ", then bracket-qualified with database and schema.
                    sテーブル名 = param.団体.Tables.sql共通.Replace("_共通_v", "_健診データ").Replace("mm40_", "mm40_");
                    sテーブル名 = String.Format("[{0}].[{1}].[{2}]", "multimarker", "dbo", sテーブル名);
                    sSql = "\r\n                    select\r\n\t                    *\r\n                    from\r\n\t                    {table}\r\n                    where\r\n\t                    {where}\r\n                    ";
                    sSql = sSql.Replace("{table}", sテーブル名);
                    // The key is parsed as int before formatting, so only digits go into the WHERE
                    // text.
                    sWhere = String.Format("[健診_健診データ番号] = {0}", int.Parse(s引数配列[2]));
                    sSql = sSql.Replace("{where}", sWhere);
                    dt = mm40Database.doSqlQuery(sSql);
                    // Rows[0] throws when nothing matched; a year value such as 2023 becomes
                    // 2023/01/01.
                    param.健診年度 = DateTime.Parse(String.Format("{0}/{1}/{2}", dt.Rows[0]["年度"].ToString(), "01", "01"));
                }
                else
                {
                    sテーブル名 = String.Format("[{0}].[{1}].[{2}_{3}_{4}_{5}_{6}]",
                        "multimarker", "dbo", "kdb", param.団体.保険者番号, "xxx", "ReportsAggregated", "A");
                    sSql = "\r\n                    select\r\n\t                    *\r\n                    from\r\n\t                    {table}\r\n                    where\r\n\t                    {where}\r\n                    ";
                    sSql = sSql.Replace("{table}", sテーブル名);
                    // This path parses the key as long instead of int.
                    sWhere = String.Format("[xxx_サロゲートキー] = {0}", long.Parse(s引数配列[3]));
                    sSql = sSql.Replace("{where}", sWhere);
                    dt = mm40Database.doSqlQuery(sSql);
                    param.健診年度 = DateTime.Parse(String.Format("{0}/{1}/{2}", dt.Rows[0]["xxx_年度一意識別キー"].ToString(), "01", "01"));
                }

                param.親フォーム = null;

                param.args = new string[2];
                // args[0] tags which source was used and args[1] carries the raw key text.
                if (int.Parse(s引数配列[2]) != 0)
                {
                    param.args[0] = "Multimarker";
                    param.args[1] = s引数配列[2];
                }
                else
                {
                    param.args[0] = "KDB";
                    param.args[1] = s引数配列[3];
                }

                kdb保険者 kdb = new kdb保険者();
                kdb.保険者番号 = param.団体.保険者番号;
                dt = kdbsimple.kdb保険者一覧.get保険者(kdb.保険者番号, null);
                // The insurer name is read from the first row returned for the group's insurer
                // number.
                kdb.保険者名 = dt.Rows[0]["保険者名"].ToString();
                param.obj = kdb;

                plugin.doInit();
                plugin.doShow(param);

                // Blocks until the plugin's main form closes.
                Application.Run(plugin.xFormMain);
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Unexpected errors get the built detail text wrapped with the application title.
                s = StaticException.BuilderExceptionMessage(ex);
                s = String.Format("{0}エラーが発生しました（{1}）", Title, s);
                MessageBox.Show(s, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
