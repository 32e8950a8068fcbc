/*
 * Holds one 団体 and one person ID for the personal progress table. doInit must run first: it stores
 * both values, copies the default settings folders from the application folder into the settings
 * folder, and loads the conditions from the ini file. The output and settings methods then use
 * those fields.
 */
using System;
using System.Collections.Generic;
using mm50simple;
using System.Windows.Forms;
using System.IO;

namespace mm70Plg個人経年表
{
    public class mm70SKPerson
    {
        private sk個人経過表作成 xEng経過表 = new sk個人経過表作成();
        private sk個人経過表条件 xSk個人経過表 = new sk個人経過表条件();
        mm団体 mmActive団体;
        private int mmActiveRID;

        //-----------  以下プロセス，新規プロジェクトか開いたプロジェクトか ----------------------------
        /// <summary>
        /// 新規プロジェクトを受けて編集パスを決める
        /// </summary>
        /// <param name="mmActivedt">団体情報インスタンス</param>
        /// <param name="id">対象の個人ID</param>
        public void doInit(mm団体  mmActivedt, int id)
        {
            this.mmActive団体 = mmActivedt;
            this.mmActiveRID = id;
            // CopyFolders takes the destination first and the source second.
            CopyFolders( 実行環境.フォルダ.設定フォルダ+@"\opt集計",
                        実行環境.フォルダ.AppFolderPath.ToString() + @"\VB6\設定_opt集計"
                         );

            string sSaveDir = 実行環境.フォルダ.設定フォルダ + @"\opt集計";
            xSk個人経過表.doLoad(mmActive団体, sSaveDir + "\\Setting\\個人経過表.ini");

        }

        public void Output個人経過表(ref string  strHtmps)
        {
            // The engine writes its result back through strHtmps.
            xEng経過表.Output個人経過表(xSk個人経過表, mmActive団体, mmActiveRID, ref strHtmps);
        }

        public bool doShowSetting()
        {
            // A new object on each call; ShowDialog blocks until the form closes, and its mmSaved
            // is then returned.
            sk設定経過表 wkSk = new sk設定経過表();
            //【設定を呼び出し】
            Form設定経過表 wkForm = new Form設定経過表();
            wkForm.current集計 = xSk個人経過表;
            wkForm.doInit(mmActive団体, mmActiveRID, wkSk);
            wkForm.ShowDialog();
            return wkSk.mmSaved;
        }

        private void CopyFolders(string toPath, string fromPath)
        {
            DirectoryInfo fromDir = new DirectoryInfo(fromPath);
            // Subfolders at every depth are visited, but each is copied to toPath plus its own
            // name only. So from\A\B goes to to\B, not to\A\B.
            DirectoryInfo[] subDirs = fromDir.GetDirectories("*", SearchOption.AllDirectories);

            foreach (DirectoryInfo subDir in subDirs)
            {
                CopyFiles(toPath + "\\" + subDir.Name, subDir.FullName);
            }
        }
        private void CopyFiles(string toPath, string fromPath)
        {
            DirectoryInfo fromDir = new DirectoryInfo(fromPath);
            FileInfo[] files = fromDir.GetFiles("*", SearchOption.AllDirectories);
            // Copies only when the destination folder does not exist yet, so a folder already
            // present is never changed. Files from nested folders land flat in one folder, so a
            // later file with a duplicate name replaces the earlier one.
            if (!Directory.Exists(toPath))
            {
                Directory.CreateDirectory(toPath);
                foreach (FileInfo file in files)
                {
                    if (file.IsReadOnly)
                    {
                        // This clears the read-only flag on the source file itself before it is
                        // copied.
                        file.Attributes &= ~FileAttributes.ReadOnly;
                    }
                    string newFilePath = toPath + "\\" + file.Name;
                    FileInfo newFileInfo = new FileInfo(newFilePath);
                    if (File.Exists(newFilePath))
                    {
                        newFileInfo.Delete();
                    }
                    file.CopyTo(newFilePath);
                }

            }
        }
    }
}
