/*
 * Shared helpers for the plugin: INI reads and writes passed through a profile-string wrapper,
 * parse checks for dates and integers, and the SQL text that fetches one person's yearly checkup
 * rows. FileReadIni is the base that FileReadIniNumber and FileReadIniBoolean build on. Those two
 * turn a missing or unparsable value into 0 or false instead of throwing. Get個人 only fills
 * placeholders in a fixed query template, and callers run the returned string themselves.
 * Instances hold no state, so each class that needs these helpers keeps its own instance.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;

using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace mm70Plg個人経年表
{
    public class mm70Plg個人経年表共通
    {
        /// <summary>
        /// 指定したIniファイルから、指定したセクション名、指定したキー名に対応する値を取得 
        /// </summary>
        public static uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName) => mmPrivateProfile.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);

        /// <summary>
        /// 指定したLPCTSTR型の文字列をINIファイルの指定したセクション、キーに書き込む。
        /// </summary>
        private static int WritePrivateProfileString(
            string lpApplicationName,
            string lpKeyName,
            string lpstring,
            string lpFileName) => mmPrivateProfile.WritePrivateProfileString(lpApplicationName, lpKeyName, lpstring, lpFileName);

        /// <summary>
        /// Returns true when DateTime.Parse accepts the text under the current culture. Empty or
        /// unparsable text lands in the catch and yields false. For example, "2020/04/01" gives
        /// true and "abc" gives false.
        /// </summary>
        public bool IsDate(string dateStr)
        {
            bool fblnR = true;

            try
            {
                DateTime.Parse(dateStr);
            }
            catch
            {
                fblnR = false;
            }

            return fblnR;
        }


        /// <summary>
        /// Same pattern with int.Parse: "12" gives true, while "1.5", "" or a number beyond the int
        /// range gives false.
        /// </summary>
        public bool Isint(string intStr)
        {
            bool fblnR = true;

            try
            {
                int.Parse(intStr);
            }
            catch
            {
                fblnR = false;
            }

            return fblnR;
        }

        public string FileReadIni(string iniFilePath, string section, string key)
        {
            // The buffer capacity of 1024 is passed as the size limit, and "" is passed as the
            // default returned for a missing section or key.
            StringBuilder temp = new StringBuilder(1024);
            GetPrivateProfileString(section, key, "", temp,
                                            Convert.ToUInt32(temp.Capacity), iniFilePath);
            return temp.ToString();
        }

        public void FileWriteIni(string iniFilePath, string section, string key, string value)
        {
            StringBuilder temp = new StringBuilder(1024);
            WritePrivateProfileString(section, key, value, iniFilePath);
        }

        /// <summary>
        /// Iniファイルから数値を取得
        /// 参照できない場合は０になる。
        /// </summary>
        public int FileReadIniNumber(string iniFilePath, string section, string key)
        {
            string strWk = "";
            int intWk = 0;
            // Parse failures are swallowed and leave the initial 0. This covers the empty text
            // from a missing key, "abc" and overflow, so a stored 0 and a missing key look the
            // same to callers. For example, "12" gives 12.
            strWk = this.FileReadIni(iniFilePath, section, key);
            try
            {
                intWk = int.Parse(strWk);
            }
            catch 
            {
            }
            return intWk;
        }


        /// <summary>
        /// Iniファイルからboolを取得
        /// 参照できない場合はfalse
        /// </summary>
        public bool FileReadIniBoolean(string iniFilePath, string section, string key)
        {
            string strWk = "";
            bool blnWk = false;
            strWk = this.FileReadIni(iniFilePath, section, key);
            try
            {
                // Convert.ToBoolean accepts "True" or "false" in any letter case. Anything else,
                // including "" and "1", throws and leaves false.
                blnWk = Convert.ToBoolean(strWk);
            }
            catch
            {

            }
            return blnWk;
        }

        public string Get個人(mm50simple.mm団体 dn, int mmID, bool bdesc = true)
        {
            // Each blood-pressure, lipid and glucose column gets the prefix '薬 ' when its
            // medication flag is 1, and isnull turns a NULL value into '' so the concatenation
            // does not become NULL. For example, 収縮期血圧 130 with 服薬１_血圧 = 1 yields '薬 130'. The
            // trailing * also returns every raw column, so those names appear twice in the result
            // set.
            string strWk = @"
                select
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(収縮期血圧 as varchar), '') as [収縮期血圧],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(収縮期血圧１ as varchar), '') as [収縮期血圧１],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(収縮期血圧２ as varchar), '') as [収縮期血圧２],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(収縮期血圧その他 as varchar), '') as [収縮期血圧その他],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(拡張期血圧 as varchar), '') as [拡張期血圧],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(拡張期血圧１ as varchar), '') as [拡張期血圧１],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(拡張期血圧２ as varchar), '') as [拡張期血圧２],
                    isnull(case when 服薬１_血圧 = 1 then '薬 ' end, '') + isnull(cast(拡張期血圧その他 as varchar), '') as [拡張期血圧その他],
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(中性脂肪 as varchar), '') as [中性脂肪],
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(ＨＤＬコレステロール as varchar), '') as [ＨＤＬコレステロール],
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(ＬＤＬコレステロール as varchar), '') as [ＬＤＬコレステロール],
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast(総コレステロール as varchar), '') as [総コレステロール],
                    isnull(case when 服薬３_脂質 = 1 then '薬 ' end, '') + isnull(cast([ｎｏｎ－ＨＤＬコレステロール] as varchar), '') as [ｎｏｎ－ＨＤＬコレステロール],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast(ＨｂＡ１ｃ_ＮＧＳＰ as varchar), '') as [ＨｂＡ１ｃ_ＮＧＳＰ],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast(ＨｂＡ１ｃ_ＪＤＳ as varchar), '') as [ＨｂＡ１ｃ_ＪＤＳ],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast(ＨｂＡ１ｃ as varchar), '') as [ＨｂＡ１ｃ],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast([空腹時血糖] as varchar), '') as [空腹時血糖],
                    isnull(case when 服薬２_血糖 = 1 then '薬 ' end, '') + isnull(cast([随時血糖] as varchar), '') as [随時血糖],
                    *,
                    NULL [SYS_DUMMY]
                from 
                    %table_共通% 
                where 
                    %sql_個人識別%
                order by [年度] %sql_ソート順%
            ";

            // The placeholders are filled by plain text substitution, so the group's table
            // expression and the person's where clause are pasted in as given.
            strWk = strWk.Replace("%table_共通%", dn.Tables.sql共通);
            string strSql = mm50simple.mm個人識別.sqlWhere個人識別(dn, mmID);
            strWk = strWk.Replace("%sql_個人識別%", strSql);
            // When bdesc is true, years sort newest first (desc); when false, oldest first (asc).
            // Output個人経過表 passes false, so Do集計 lays out the year columns in ascending order.
            if (bdesc == true)
            {
                strWk = strWk.Replace("%sql_ソート順%", "desc");
            }
            else
            {
                strWk = strWk.Replace("%sql_ソート順%", "asc");
            }
            return strWk;
        }
    }
}
