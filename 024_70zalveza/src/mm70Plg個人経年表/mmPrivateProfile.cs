/*
 * Reads and writes key=value lines in INI files by loading the whole file as a list of lines and
 * finding the section header and key with the shared helpers below. A read copies the found value,
 * or the default, into the caller's buffer. A write edits the list and then rewrites the whole
 * file. Section and key names are trimmed and compared case-insensitively. A key is looked up only
 * between its section header and the next header, so a repeated section after the first one is
 * never searched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// INI ファイルの読み書き（KERNEL32 の GetPrivateProfileString / WritePrivateProfileString の ANSI 版と同じ動き）。
    /// Mono には KERNEL32.DLL がないので、mm70Plg個人経年表共通 の二つの宣言はここを呼ぶ。
    /// ファイルはシステムのコードページ（日本語 Windows の Shift_JIS）で読み書きする。
    /// </summary>
    internal static class mmPrivateProfile
    {
        private static readonly Encoding xEncoding = Encoding.GetEncoding(932);

        /// <summary>セクションのキーの値（前後の空白と囲みの引用符を取る）。なければ既定値。返すのは写した文字数</summary>
        internal static uint GetPrivateProfileString(string section, string key, string def, StringBuilder ret, uint size, string path)
        {
            // A null default is treated as empty, so a missing file or key gives an empty result
            // rather than an exception.
            string value = def ?? "";
            if (File.Exists(path))
            {
                List<string> lines = new List<string>(File.ReadAllLines(path, xEncoding));
                int i = xFindKey(lines, section, key);
                if (i >= 0)
                {
                    // The value is everything after the first '=', trimmed, so a line like key =
                    // "a=b" gives "a=b" once the quotes are removed below.
                    value = lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
                    // The quotes are stripped only when the same quote character is both first and
                    // last; a value that opens with ' and closes with " is kept as it is.
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                }
            }
            // The size includes room for a terminator, as in the Win32 call, so zero copies
            // nothing and leaves ret unchanged.
            if (size == 0) return 0;
            // For example, a size of 4 with the value "abcdef" keeps "abc" and returns 3.
            if (value.Length > size - 1) value = value.Substring(0, (int)size - 1);
            ret.Length = 0;
            ret.Append(value);
            return (uint)value.Length;
        }

        /// <summary>セクションのキーに値を書く（ファイル・セクション・キーがなければ作る。値が null ならキーを消す）</summary>
        internal static int WritePrivateProfileString(string section, string key, string value, string path)
        {
            // When the file is missing, the list starts empty and the write below creates the
            // file.
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, xEncoding)) : new List<string>();
            int i = xFindKey(lines, section, key);
            if (i >= 0)
            {
                // A null value deletes the key; if the key is absent, nothing is added, but the
                // file is still rewritten.
                if (value == null) lines.RemoveAt(i);
                else lines[i] = key + "=" + value;
            }
            else if (value != null)
            {
                int s = xFindSection(lines, section);
                if (s < 0)
                {
                    // A new section is appended at the end of the file.
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    // Goes forward to the next header, then steps back over blank lines. For
                    // example, with [A], x=1, an empty line and [B], end moves to 3 and back to 2,
                    // so the key goes before the blank separator.
                    int end = s + 1;
                    while (end < lines.Count && !xIsSection(lines[end])) end++;
                    while (end > s + 1 && lines[end - 1].Trim().Length == 0) end--;
                    lines.Insert(end, key + "=" + value);
                }
            }
            // Every line, including the last, ends with CRLF, whatever line endings the file had
            // before.
            File.WriteAllText(path, string.Concat(lines.Select(l => l + "\r\n")), xEncoding);
            // Always returns 1 once it gets here; any I/O failure surfaces as an exception
            // instead.
            return 1;
        }

        private static bool xIsSection(string line)
        {
            string t = line.Trim();
            // A header needs '[' first and a ']' somewhere after it; any text after the ']' is
            // ignored.
            return t.StartsWith("[") && t.IndexOf(']') > 0;
        }

        private static int xFindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string t = lines[i].Trim();
                // The name is taken between '[' and the first ']' and trimmed, so "[ Main ]"
                // matches "main".
                if (xIsSection(t) && string.Equals(t.Substring(1, t.IndexOf(']') - 1).Trim(), section, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        private static int xFindKey(List<string> lines, string section, string key)
        {
            int s = xFindSection(lines, section);
            if (s < 0) return -1;
            for (int i = s + 1; i < lines.Count && !xIsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 rejects a line that starts with '='; lines starting with ';' are comments
                // and never match.
                if (eq > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }
}
