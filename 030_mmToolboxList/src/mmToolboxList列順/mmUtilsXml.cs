/*
 * Saves objects to XML files and loads them back with DataContractSerializer. doSave writes to a
 * temporary file and only then replaces the target, and doLoad reads one file as the type it is
 * given.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace mmToolboxList列順
{
    /// <summary>
    /// XML情報の入出力
    /// </summary>
    internal class mmUtilsXml
    {
        /// <summary>
        /// XML出力
        /// </summary>
        /// <param name="path"></param>
        /// <param name="exp"></param>
        internal static void doSave(string path, Object exp)
        {
            // The serializer uses the object's runtime type, so the file records the subclass, and
            // doLoad must be given that same type to read it back.
            DataContractSerializer serializer = new DataContractSerializer(exp.GetType());

            XmlWriterSettings xmlws = new XmlWriterSettings
            {
                Encoding = System.Text.Encoding.UTF8,   // エンコーディングの設定
                Indent = true,                          // 改行・インデントするかどうか
                NewLineOnAttributes = true              // 属性が複数ある時に改行するかどうか (Trueなら改行する)
            };
            // Writing to a temp file first means a failure during serialization leaves any
            // existing file at path untouched.
            string tmppath = Path.GetTempFileName();
            var writer = XmlWriter.Create(tmppath, xmlws);
            serializer.WriteObject(writer, exp);
            writer.Close();
            // File.Move does not overwrite, so an existing target is deleted first.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(tmppath, path);
        }

        public static object doLoad(string path, Type ty)
        {
            // A file whose contents do not match ty makes ReadObject throw; callers either catch
            // the exception or pass it on.
            var serializer = new DataContractSerializer(ty);
            var reader = XmlReader.Create(path);
            var result = serializer.ReadObject(reader);
            reader.Close();
            return result;
        }
    }
}
