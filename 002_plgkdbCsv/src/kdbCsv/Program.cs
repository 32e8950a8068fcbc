/*
 * Starts the KDB analysis program. It refuses to run twice, reads one command-line argument of the
 * form number/server, and initialises the mm50simple library. It then fills an mmPlugin with the
 * chosen organisation and its insurer, makes sure the insurer's tables and a view exist, and runs
 * FormMain with that plugin. Any exception during startup or while the form runs is shown in an
 * error box and ends Main.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using Norrevo.Multimarker.Utils;
using kdbPlgSimpleList;

namespace kdbCsv
{
	/// <summary>
	/// Class with program entry point.
	/// </summary>
	internal static class Program
	{
		internal static readonly String Prefix = "KDB分析ソフト";

		/// <summary>
		/// Program entry point.
		/// </summary>
		[STAThread]
		static void Main()
		{
			try
			{
				// 初期化処理
				if (is起動中() == true)
				{
					MessageBox.Show(string.Format("すでに起動されています。"), Program.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// 起動時のパラメータ
				string[] args = System.Environment.GetCommandLineArgs();
				// args[0] is the program path, so exactly one user argument must follow it.
				if (args.Length != 2) { throw new System.ApplicationException("コマンドライン引数が指定されていません。"); }
				// For example "5/dbhost" gives organisation number 5 and server name dbhost; a
				// non-numeric first part makes int.Parse throw, which the catch below reports.
				string[] param = args[1].Split('/');
				if (param.Length != 2) { throw new System.ApplicationException("コマンドライン引数の指定が間違っています。"); }
				int intActive団体 = int.Parse(param[0]);
				mm50simple.mm50remote.ServerName = param[1];

				mm50simple.Program.doInitUsb();
				mm50simple.Program.doInit();

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				FormMain xFormMain = new FormMain();
				mmPlugin xmmPlugin = new mmPlugin();
				{
					xmmPlugin.xActive団体 = mm50simple.団体一覧.get団体(intActive団体);
					xmmPlugin.x健診年度 = new DateTime();
					kdbsimple.kdb保険者一覧.sqlCreatekdb_保険者();
					kdbsimple.kdb保険者 kdb = new kdbsimple.kdb保険者();
					kdb.保険者番号 = xmmPlugin.xActive団体.保険者番号;
					DataTable dt = kdbsimple.kdb保険者一覧.get保険者(xmmPlugin.xActive団体.保険者番号, null);
					// If the insurer lookup returns no rows, Rows[0] throws and startup ends
					// through the catch below.
					kdb.保険者名 = dt.Rows[0]["保険者名"].ToString();
					xmmPlugin.xkdbActive保険者 = kdb;
					xmmPlugin.xkdbActive保険者番号 = kdb.保険者番号;
					xmmPlugin.xkdbActive保険者名 = kdb.保険者名;
				}
				xFormMain.mmActivePlugin = xmmPlugin;

				// 台帳テーブルな存在しない場合は作る
				kdbsimple.kdb保険者一覧.sqlCreate保険者Tables(xmmPlugin.xkdbActive保険者番号, "被保険者管理台帳");
				kdbsimple.kdb保険者一覧.被保険者管理台帳_介護保険被保険者番号_SQLAlterColumn(xmmPlugin.xkdbActive保険者番号, "被保険者管理台帳");
				var list = new List<string> { "058", "059", "060", "066", "067", "068", "xxx" };
				foreach (string s in list)
				{
					// Called once per code in the list, in order, each time with false as the last
					// argument.
					KdbCsvDataHealth.kdbEng_Factory.doSQLTableCreate_KDBReport(xmmPlugin.xkdbActive保険者番号, s, false);
				}
				// Dropping before creating means the view is rebuilt on every start.
				kdbPlgSimpleList.kdbEng_Factory.doSQLViewDrop_KDBReport(xmmPlugin.xkdbActive保険者番号, "被保険者管理台帳_疾病_v");
				kdbPlgSimpleList.kdbEng_Factory.doSQLViewCreate_KDBReport(xmmPlugin.xkdbActive保険者番号, "被保険者管理台帳_疾病_v");
				Application.Run(xFormMain);
			}
			catch (Exception oException)
			{
				MessageBox.Show(string.Format("{0}エラーが発生しました（{1}）", Prefix, oException.Message), Program.Prefix, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		static bool is起動中()
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				// Mono の ProcessName は自分ならアセンブリ名、ほかのプロセスなら実行環境の名前（mono-sgen）：そのコマンドラインにこのアセンブリがあるかで見る
				string exe = System.IO.Path.GetFileName(typeof(Program).Assembly.Location);
				foreach (Process p in Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName)))
				{
					string[] cmd;
					// A process that ends between listing and reading its /proc entry raises an
					// IOException and is skipped.
					try { cmd = System.IO.File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0'); }
					catch (System.IO.IOException) { continue; }
					if (Array.Exists(cmd, a => System.IO.Path.GetFileName(a) == exe)) return true;
				}
				return false;
			}
			// Outside Mono the current process is itself among those with its name, so a count of
			// two or more means another instance is running.
			return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length >= 2;
		}
	}
}
