/*
 * Holds a named list of search conditions joined by AND or OR, and stores each such list as an XML
 * file named after it in the settings folder. mmEngマイ条件 checks the name before it builds any path,
 * then loads, adds, renames or deletes that file. Adding, renaming and deleting raise the static
 * onChanged event so that open views can refresh their lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace mm70toolbox検索条件
{
    /// <summary>
    /// マイ条件：いくつかの検索条件を「かつ」か「または」で結んだもの
    /// </summary>
    [DataContract(Namespace = "multimarker")]
    public class mmマイ条件
    {
        [DataMember] public string 名前 { get; set; }
        [DataMember] public mmOp論理_e 論理 { get; set; }
        [DataMember] public List<mm50検索条件Base> 条件一覧 { get; set; } = new List<mm50検索条件Base>();

        public string getSql()
        {
            if (条件一覧.Count == 0)
            {
                // With no conditions the result is "1=1", which matches every row.
                return "1=1";
            }
            // Only mmOpOr gives "or"; any other value gives "and". Each child is parenthesized so
            // that an inner "or" cannot bind across the outer join.
            return string.Join(論理 == mmOp論理_e.mmOpOr ? " or " : " and ", 条件一覧.Select(c => "(" + c.getSql() + ")"));
        }

        public string getタイトル()
        {
            return string.Join(論理 == mmOp論理_e.mmOpOr ? " または " : " かつ ", 条件一覧.Select(c => c.getタイトル()));
        }
    }

    /// <summary>
    /// マイ条件の保存（設定フォルダ\検索\マイ条件\名前.xml）
    /// </summary>
    public static class mmEngマイ条件
    {
        /// <summary>マイ条件が追加・名前変更・削除された</summary>
        public static event EventHandler onChanged;

        static string folderPath
        {
            get { return Path.Combine(mm50simple.実行環境.フォルダ.設定フォルダ, "検索", "マイ条件"); }
        }

        static string xPath(string 名前)
        {
            // Refuses blank names and names holding path or file-name characters, so a name always
            // maps to a single file directly inside folderPath.
            if (string.IsNullOrWhiteSpace(名前) || 名前.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || 名前.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
            {
                throw new ApplicationException($"マイ条件の名前「{名前}」は使えません。");
            }
            return Path.Combine(folderPath, 名前 + ".xml");
        }

        static DataContractSerializer xSerializer()
        {
            return new DataContractSerializer(typeof(mmマイ条件));
        }

        /// <summary>保存したマイ条件の名前</summary>
        public static List<string> 一覧
        {
            get
            {
                if (!Directory.Exists(folderPath))
                {
                    return new List<string>();
                }
                // Names are the file names without ".xml", sorted. If the folder is missing, the
                // list is empty.
                return Directory.GetFiles(folderPath, "*.xml").Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(s => s).ToList();
            }
        }

        public static mmマイ条件 doLoad(string 名前)
        {
            string path = xPath(名前);
            if (!File.Exists(path))
            {
                throw new ApplicationException($"マイ条件「{名前}」はありません。");
            }
            using (var s = File.OpenRead(path))
            {
                var r = (mmマイ条件)xSerializer().ReadObject(s);
                // doReName moves the file without rewriting it, so the name stored inside the XML
                // can differ from the file name.
                r.名前 = 名前; // ファイル名を優先
                return r;
            }
        }

        /// <summary>新しいマイ条件として保存する（同じ名前があればエラー）</summary>
        public static void doAdd(mmマイ条件 cn)
        {
            string path = xPath(cn.名前);
            // Adding never overwrites; an existing name is an error.
            if (File.Exists(path))
            {
                throw new ApplicationException($"マイ条件「{cn.名前}」はすでに存在します。");
            }
            // The folder is created on the first save.
            Directory.CreateDirectory(folderPath);
            using (var w = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                xSerializer().WriteObject(w, cn);
            }
            onChanged?.Invoke(null, EventArgs.Empty);
        }

        public static void doReName(string 名前, string 新しい名前)
        {
            string path2 = xPath(新しい名前);
            if (File.Exists(path2))
            {
                throw new ApplicationException($"マイ条件「{新しい名前}」はすでに存在するので、この名前には変更できません。");
            }
            // The old name is checked by xPath here too. A missing old file makes File.Move throw,
            // and then no event is raised.
            File.Move(xPath(名前), path2);
            onChanged?.Invoke(null, EventArgs.Empty);
        }

        public static void doDelete(string 名前)
        {
            string path = xPath(名前);
            // Deleting a name that has no file is not an error, and onChanged is still raised.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            onChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
