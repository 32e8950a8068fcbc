/*
 * Drives the whole report for one record. It builds the query with ascending year order, runs it,
 * and aggregates the rows through skエンジン_個人経過表. It then copies the stylesheet files into the
 * group's output folder and writes an HTML file named after the record ID there. The file path is
 * returned through strHtmps. Errors from copying or writing are shown in a message box, while
 * errors from the query, the aggregation or folder creation reach the caller.
 */
using Norrevo.Multimarker;
using Norrevo.Multimarker.Utils;
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 個人経年表
    /// </summary>
    public class sk個人経過表作成
    {
        /// <summary>
        /// 個人経年表出力
        /// </summary>
        public void Output個人経過表(sk個人経過表条件 sk, mm50simple.mm団体 dn, int recoreID, ref string strHtmps)
        {
            var coTbls = new System.Collections.Generic.List<sk集計結果表>();
            skエンジン_個人経過表 集計 = new skエンジン_個人経過表();
            string strSql = mm70Plg個人経年表共通C.Get個人(dn, recoreID, false);

            DataTable di = mm50simple.mm40Database.doSqlQuery(strSql);

            coTbls = 集計.Do集計(sk, dn, di);

            // With an empty subfolder name, the second path only adds a trailing backslash to the
            // group folder, so both checks test the same folder.
            string fo = XGet団体OutputFolder(dn, "");

            try
            {
                this.DoCopyCSS(fo);
                // For example, record 123 gives <folder>\123.html.
                strHtmps = fo + "\\" + recoreID + ".html";
                集計.DoOutputHTml(dn, sk, fo, strHtmps, recoreID, coTbls, di, true);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "個人経過表", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 団体OutputFolder
        /// </summary>
        private string XGet団体OutputFolder(mm50simple.mm団体 dn, string subFolderName)
        {
            string strBasePath = "";
            strBasePath = mm50simple.実行環境.フォルダ.出力先フォルダ.ToString() + "\\" + dn.名称;
            if (!Directory.Exists(strBasePath))
            {
                Directory.CreateDirectory(strBasePath);
            }
            strBasePath = strBasePath + "\\" + subFolderName;
            if (!Directory.Exists(strBasePath))
            {
                Directory.CreateDirectory(strBasePath);
            }
            return strBasePath;
        }

        /// <summary>
        /// DoCopyCSS
        /// </summary>
        private void DoCopyCSS(string path)
        {
            string strCssPath = mm50simple.実行環境.フォルダ.AppFolderPath.ToString() + "\\VB6\\html\\css";
            DirectoryInfo di = new DirectoryInfo(strCssPath);
            // Every file under the css folder, subfolders included, is copied flat into the target
            // by file name, so a later file replaces an earlier one with the same name.
            FileInfo[] srcFiles = di.GetFiles("*", SearchOption.AllDirectories);
            foreach (FileInfo fiSrc in srcFiles)
            {
                if (fiSrc.IsReadOnly == true)
                {
                    // The read-only flag is cleared on the source so the copy is not read-only and
                    // can be deleted on the next run.
                    fiSrc.Attributes = fiSrc.Attributes & ~FileAttributes.ReadOnly;
                }
                string strCopyPath = path + "\\" + fiSrc.Name;
                FileInfo fiCopy = new FileInfo(strCopyPath);
                // An existing target is deleted first because CopyTo without an overwrite flag
                // throws when the file exists.
                if (File.Exists(strCopyPath))
                {
                    fiCopy.Delete();
                }
                fiSrc.CopyTo(strCopyPath);
            }
        }

        mm70Plg個人経年表共通 mm70Plg個人経年表共通C = new mm70Plg個人経年表共通();
    }
}
