/*
 * Keeps a single in-memory list of display-column orders and keeps it matched to files on disk.
 * The list is filled on the first read of 一覧, in this order: XML files from the application's
 * standard folder, XML files from the user's folder, then rows from the MM6 database tables. Add,
 * update, rename and delete first write, move or remove the user's XML files, using mmUtilsXml for
 * writing. Only then do they change the shared list or the entry object. Add, rename and delete
 * then raise the static onChanged event with a method label, and the settings control uses it to
 * rebuild its list.
 */
using mmToolboxList列順.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norrevo.Multimarker.mm50Colums;

namespace mmToolboxList列順
{
    /// <summary>
    /// マイリスト変更イベントの引数
    /// </summary>
    public class mmEventArgsマイリスト : EventArgs
    {
        /// <summary>
        /// Holds the entry that was added, renamed or deleted; mmMethod carries the label that the
        /// raiser passes, such as 追加, 名前変更 or 削除.
        /// </summary>
        public mm70表示項目並び mmマイリスト = null;
        public string mmMethod = null;

        public mmEventArgsマイリスト(mm70表示項目並び myList, string md)
        {
            this.mmマイリスト = myList;
            this.mmMethod = md;
        }
    }

    /// <summary>
    /// マイリスト管理静的クラス
    /// この静的クラスだけを使用し、XMLファイルと直接のやり取りなどはしないこと
    /// </summary>
    public class mm70Eng表示項目並び
    {
        // フォルダパス規定値（標準とマイ表示項目の二種類）
        private static readonly string sysFolderPath = mm50simple.実行環境.フォルダ.AppFolderPath + @"\設定\一覧表示\表示項目";
        /// <summary>
        /// Both paths are built once, when the class is first used; the methods below write only to
        /// this user folder.
        /// </summary>
        private static readonly string myFolderPath = mm50simple.実行環境.フォルダ.設定フォルダ + @"\一覧表示\マイ表示項目";

        // マイリストを外部から変更して成功した際はイベントを発生させ、
        // 外部から正常であればイベントハンドラを登録してマイリストの新規作成を知るようにする
        public static event EventHandler<mmEventArgsマイリスト> onChanged;

        /// <summary>
        /// マイリスト一覧
        /// 1. 標準の表示項目一覧
        /// 2. マイ表示項目一覧
        /// 3. MM6.0からの表示項目一覧
        /// </summary>
        private static List<mm70表示項目並び> lstマイリスト = null;
        /// <summary>
        /// The list is built on the first read and then reused. Later adds and deletes change this
        /// same List object, so a caller that took a ToList copy must refresh itself from
        /// onChanged.
        /// </summary>
        public static List<mm70表示項目並び> 一覧
        {
            get
            {
                // 標準：標準ファイル
                if (lstマイリスト == null)
                {
                    lstマイリスト = new List<mm70表示項目並び>();

                    // Order matters for lookup by name: standard entries come first, then user
                    // entries, then MM6 ones, and mmGet表示項目並び returns the first match.
                    doAdd(sysFolderPath, typeof(mm70表示項目並び_標準));

                    // 個人フォルダがない場合は作成
                    string folderPath = myFolderPath;
                    // The user folder is created here so that later saves into it always have a
                    // folder to write to.
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    doAdd(myFolderPath, typeof(mm70表示項目並び_マイ並び));

                    // mm6.0表示項目
                    List<mm70表示項目並び> lstmm6xml = doAdd();

                    lstマイリスト.AddRange(lstmm6xml);
                }

                // 新規マイリスト登録があったかどうかに関係なく、常にこのリストを戻す。
                // イベントハンドラで最新のものを知るようにする。
                return lstマイリスト;
            }
        }

        /// <summary>
        /// Matches Name exactly and case-sensitively and returns null when nothing matches. When
        /// names repeat it returns the earliest entry, so a standard 売上.xml wins over a user
        /// 売上.xml.
        /// </summary>
        public static mm70表示項目並び mmGet表示項目並び(string name)
        {
            return 一覧.Where(x => x.Name == name).FirstOrDefault();
        }

        /// <summary>
        /// フォルダ内のXML表示項目並び情報を追加する
        /// </summary>
        /// <param name="p"></param>
        /// <param name="ty"></param>
        internal static void doAdd(string p, Type ty)
        {
            // A missing folder adds nothing instead of throwing, so the standard part of the list
            // is simply empty.
            if (!Directory.Exists(p))
            {
                return;
            }

            // 標準はXML限定
            string[] files = Directory.GetFiles(p, @"*.xml");
            foreach (string file in files)
            {
                try
                {
                    // ty decides the concrete subclass that is created; a file whose root does not
                    // match ty, or any unreadable file, throws and is skipped by the catch below.
                    mm70表示項目並び om = (mm70表示項目並び)mmUtilsXml.doLoad(file, ty);
                    // Because Name comes from the file name, Name and the file name always agree,
                    // and the add, rename and delete methods rely on this when they build file
                    // paths from Name.
                    om.Name = Path.GetFileNameWithoutExtension(file); // XMLファイル名優先で名前を付ける
                    // lstマイリスト must already exist here; only the 一覧 getter creates it before
                    // calling this method.
                    lstマイリスト.Add(om);
                }
                catch (Exception)
                {
                    // 読み込めないファイルは無視する
                }
            }
        }

        /// <summary>
        /// mm6.0からの表示項目一覧を取得
        /// </summary>
        /// <returns></returns>
        internal static List<mm70表示項目並び> doAdd()
        {
            List<mm70表示項目並び> lstmm6表示項目 = new List<mm70表示項目並び>();
            // When the MM6 table does not exist, the result is an empty list, not null.
            if (mm50simple.mm40Database.ExistTable("mm40_検索表示項目"))
            {
                string sql1 = @"SELECT [検索表示項目ＩＤ],[名前],[固定列数] FROM [mm40_検索表示項目]";
                var dt1 = mm50simple.mm40Database.doSqlQuery(sql1);
                foreach (DataRow r1 in dt1.Rows)
                {
                    mm70表示項目並び_ＭＭ６ om = new mm70表示項目並び_ＭＭ６()
                    {
                        Name = mm50simple.mm40Database.sqlCString(r1[1])
                    };

                    // The ID from the first query is written into the SQL text. Only columns
                    // marked as shown (表示 = 1) are taken, sorted by 列順.
                    string sql2 = @"SELECT [列名] ,[列順]  FROM [mm40_検索表示項目詳細] " +
                                  $"where [検索表示項目ＩＤ] = {r1[0]} and [表示] = 1 order by[列順]";
                    var dt2 = mm50simple.mm40Database.doSqlQuery(sql2);

                    // Deleted columns are filtered out, and each remaining name becomes both key
                    // and value. A name repeated in the rows makes ToDictionary throw
                    // ArgumentException, and that exception passes out of the 一覧 getter.
                    var di = dt2.Rows.Cast<DataRow>().Select(ro列順 => ro列順["列名"].ToString())
                                  .Where(s => !mmmColumsUtilsMM6andMM7.mm70IsDeletedColumn(s))
                                  .ToDictionary(s => s);
                    om.di表示項目 = di;

                    // key-value
                    lstmm6表示項目.Add(om);
                }
            }
            return lstmm6表示項目;
        }

        /// <summary>
        /// マイリストに新規マイリストを追加する。
        /// マイリスト一覧側が最新の状態になっているので、必要であれば「一覧」を参照すること
        /// </summary>
        /// <param name="myCn"></param>
        internal static void doAdd(mm70表示項目並び myCn)
        {
            // クリックのファイル保存ファイル名が既存のファイル名ならエラー
            string fileName = $@"{myFolderPath}\{myCn.Name}.xml";
            // Because Name equals the file name, this check rejects a second user entry with the
            // same name instead of overwriting the first one's file.
            if (File.Exists(fileName))
            {
                throw new Exception($"マイ表示項目「{myCn.Name}」はすでに存在します。");
            }

            // The file is written before the list changes, so a failed save throws with the list
            // and listeners untouched.
            mmUtilsXml.doSave(fileName, myCn);
            lstマイリスト.Add(myCn);
            // イベントを発生させて、必要であれば追加のマイ表示項目で登録してもらうフック
            onChanged?.Invoke(null, new mmEventArgsマイリスト(myCn, "追加"));
        }

        /// <summary>
        /// mmマイリスト一覧クラス内のマイリストのコピーを作成
        /// 実ファイルの保存やマイリスト一覧の追加は、doAdd()で実施する
        /// </summary>
        /// <param name="myList"></param>
        /// <returns></returns>
        internal static mm70表示項目並び_マイ並び mmGetClone(mm70表示項目並び myList)
        {
            mm70表示項目並び_マイ並び om = new mm70表示項目並び_マイ並び();

            string name = myList.Name;

            // For a source named 売上 the copy is named 売上のコピー. Copying the same source twice gives
            // the same name, and doAdd then rejects the second copy because the file exists.
            om.Name = name + "のコピー";

            // A new dictionary is made so that editing the copy does not change the source. The
            // copy is always the user type, so it can be edited even when its source is a standard
            // or MM6 entry.
            om.di表示項目 = new Dictionary<string, string>(myList.di表示項目);
            return om;
        }

        /// <summary>
        /// Rewrites a user entry's file under name with columns di, then updates the object in
        /// place. It raises no onChanged event, so the caller refreshes its own view.
        /// </summary>
        internal static void doUpdate(mm70表示項目並び myCn, string name, Dictionary<string, string> di)
        {
            // 保存先のファイル名
            string fileName = $@"{myFolderPath}\{name}.xml";
            string oldFileName = $@"{myFolderPath}\{myCn.Name}.xml";

            mm70表示項目並び_マイ並び om = new mm70表示項目並び_マイ並び()
            {
                Name = name,
                di表示項目 = di
            };

            // Saving before deleting the old file means a failed save leaves the old file in place
            // and the object unchanged.
            mmUtilsXml.doSave(fileName, om);
            // The comparison ignores case so that a name differing only in letter case does not
            // delete the file just written, which on a case-insensitive file system is the same
            // file.
            if (!string.Equals(oldFileName, fileName, StringComparison.OrdinalIgnoreCase))
            {
                File.Delete(oldFileName);
            }

            myCn.Name = name;
            myCn.di表示項目 = di;
        }

        /// <summary>
        /// 名前変更
        /// </summary>
        /// <param name="myCn"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        internal static void doReName(mm70表示項目並び myCn, string oldName, string newName)
        {
            // 元ファイル名
            string fileName1 = $@"{myFolderPath}\{oldName}.xml";
            // リネームする先のファイルパス
            string fileName2 = $@"{myFolderPath}\{newName}.xml";
            // The target check gives a readable message. If the source file is missing, File.Move
            // throws instead; Name then stays unchanged and no event fires.
            if (File.Exists(fileName2))
            {
                throw new Exception($"マイリスト「{newName}」はすでに存在するので、この名前には変更できません。。");
            }

            File.Move(fileName1, fileName2);
            myCn.Name = newName;

            onChanged?.Invoke(null, new mmEventArgsマイリスト(myCn, "名前変更"));
        }

        internal static void doDelete(mm70表示項目並び myList)
        {
            // クリックのファイル保存ファイル名が既存のファイル名ならファイルを削除する
            string fileName = $@"{myFolderPath}\{myList.Name}.xml";
            // A missing file is not an error, so the entry is still removed from the list.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            // Removal is by reference, because the base type does not override Equals. The 削除
            // label makes the settings control clear its selection.
            lstマイリスト.Remove(myList);

            onChanged?.Invoke(null, new mmEventArgsマイリスト(myList, "削除"));
        }
    }
}
