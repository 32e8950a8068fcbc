/*
 * Works out whether the active group's exam records can be matched against claim-matching results
 * kept in separate database tables, and builds a SQL condition from that. Set mmActive団体 before
 * calling doInit, which checks the registry install path, the linking executable and the mapping
 * table, then looks up the group's matching ID. sqlColumnレセプトID then returns an EXISTS test
 * against that group's result table, or 1=0 when matching is unavailable.
 */
using System;
using System.IO;

using Microsoft.Win32;

using mm50simple;
 
namespace mm50SimpleList
{
    class mm50レセプト突合
    {
        internal mm団体 mmActive団体 = null;
        /// <summary>
        /// Stays false until doInit succeeds, so an uninitialised instance yields 1=0.
        /// </summary>
        bool isEnable突合=false;

        internal void doInit()
        {
            string msg = "";
            isEnable突合 = xCheck突合可能(out msg);
            if(isEnable突合)
            {
                isEnable突合 = xCheck団体突合可能(mmActive団体);
            }
        }
        class rzTable
        {
            /// <summary>
            /// The ID is zero-padded to three digits, so ID 7 gives rz20_d007_突合設定.
            /// </summary>
            internal static string sqlレセプト突合設定(int id)
            {
                return string.Format("rz20_d{0:000}_突合設定", id);
            }
            internal static string sqlレセプト突合結果(int id)
            {
                return string.Format("rz20_d{0:000}_突合結果", id);
            }
        }
        internal string sqlColumnレセプトID()
        {
            if(!isEnable突合)
            {
                // A condition that matches no rows, letting the caller's query still run and
                // return nothing.
                return "1=0";
            }
            // The group ID is looked up again from the database on each call.
            var 団体番号 = xGetレセプト突合団体ID(mmActive団体);
           
            // The outer query must alias the exam table as mm; because the 年度 test is ORed with
            // 1=1, rows match on 健診ID alone.
            var a001 = "exists(select * from {table} [rzjo] where mm.[健診_健診データ番号] = rzjo.[健診ID] and (mm.[年度] = rzjo.[年度] or 1=1)) ";
            a001 = a001.Replace("{table}", mm50レセプト突合.rzTable.sqlレセプト突合結果(団体番号));
            return a001;
        }
        /// <summary>
        /// Checks run in order (install folder, executable, mapping table), and the first failure
        /// sets msg and returns false.
        /// </summary>
        bool xCheck突合可能(out string msg)
        {
            msg = "";
            string s = "";
            s = mm50レセプト突合.rz実行環境.getInstallFolderPath();
            if (s == "")
            {
                msg = "レセプトマーカーのインストール先フォルダが見つかりません。";
                return false;
            }
            s = mm50レセプト突合.rz実行環境.get連携ソフトPath();
            if (!File.Exists(s))
            {
                msg = "レセプトマーカーの連携ソフトが見つかりません。";
                return false;
            }
            if (!mm40Database.ExistTable("rz30_突合団体対応"))
            {
                msg = "レセプトマーカーで突合設定がされていません。";
                return false;
            }
            return true;
        }
        bool xCheck団体突合可能(mm団体 dn)
        {
            return xGetレセプト突合団体ID(dn)>0;
        }
        /// <summary>
        /// Returns 0 when mmActive団体 has no mapping row, the settings table is empty, or its first
        /// 突合_有効 value is 0; otherwise returns the mapped ID.
        /// </summary>
        int xGetレセプト突合団体ID(mm団体 dn)
        {
            var s = @"select [団体_ID] from rz30_突合団体対応 where [健診_団体番号] = {0}";
            s = string.Format(s, mmActive団体.id);
            var dt = mm40Database.doSqlQuery(s);
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            var 団体ID = mm40Database.sqlCInt(dt.Rows[0][0]);
            s = @"select [突合_有効] from {table}";
            s = s.Replace("{table}", mm50レセプト突合.rzTable.sqlレセプト突合設定(団体ID));
            dt = mm40Database.doSqlQuery(s);
            if(dt.Rows.Count==0 || mm40Database.sqlCInt(dt.Rows[0][0])==0)
            {
                return 0;
            }
            return 団体ID;
        }
        class rz実行環境
        {
            
            internal static string getInstallFolderPath()
            {
                // Reads HKEY_LOCAL_MACHINE; a missing key yields an empty string.
                var 一時RegistryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PRIRORIO\rz30app");
                if (一時RegistryKey == null)
                {
                    return "";
                }
                var s = (string)一時RegistryKey.GetValue("installPath", "");
                if (!System.IO.Directory.Exists(s))
                {
                    return "";
                }
                // Drops the last character, so an install path stored as "C:\App\" becomes
                // "C:\App".
                s = s.Substring(0, s.Length - 1);
                if (!File.Exists(s + "\\app\\rz30app86.exe"))
                {
                    return "";
                }

                return s;
            }
            internal static string get連携ソフトPath()
            {
                var st = getInstallFolderPath();
                if (st == "")
                {
                    return "";
                }
                // Depends on getInstallFolderPath; an empty result comes back as "", which then
                // fails the File.Exists check in xCheck突合可能.
                return st + @"\app\rz31Plgmm連携.exe";
            }
        }
    }
}
