// Stand-in for Microsoft.VisualBasic.FileIO.TextFieldParser (Debian's Mono has no Microsoft.VisualBasic.dll).
// Reads delimited text as the real one does: a field may be enclosed in quotes, "" inside quotes is one
// quote, a quoted field may hold delimiters and line breaks; blank lines are skipped; a line that can't
// be parsed throws MalformedLineException, sets ErrorLine / ErrorLineNumber, and reading goes on after it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
    public enum FieldType
    {
        Delimited = 0,
    }

    public class MalformedLineException : Exception
    {
        public MalformedLineException(string message) : base(message)
        {
        }
    }

    public class TextFieldParser : IDisposable
    {
        private TextReader reader;
        private readonly List<string> ahead = new List<string>();   // lines read but not used yet, each with its line break
        private long lineNumber = 1;                                 // the number of the next line

        /// <summary>Opens a file; a byte order mark, if any, overrides the encoding given.</summary>
        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            reader = new StreamReader(path, defaultEncoding, true);
        }

        public FieldType TextFieldType { get; set; } = FieldType.Delimited;
        public string[] Delimiters { get; set; }
        public bool TrimWhiteSpace { get; set; } = true;
        public string ErrorLine { get; private set; } = "";
        public long ErrorLineNumber { get; private set; } = -1;

        public void SetDelimiters(params string[] delimiters)
        {
            Delimiters = delimiters;
        }

        /// <summary>The number of the next line to be read, or -1 when nothing is left.</summary>
        public long LineNumber => Peek(0) == null ? -1 : lineNumber;

        /// <summary>True when nothing but blank lines is left.</summary>
        public bool EndOfData
        {
            get
            {
                for (int i = 0; ; i++)
                {
                    var line = Peek(i);
                    if (line == null) return true;
                    if (line.Trim().Length > 0) return false;
                }
            }
        }

        /// <summary>The next line as it is (blank or not), or null at the end.</summary>
        public string ReadLine() => Next()?.TrimEnd('\r', '\n');

        /// <summary>The fields of the next record, or null at the end.</summary>
        public string[] ReadFields()
        {
            if (Delimiters == null || Delimiters.Length == 0)
            {
                throw new InvalidOperationException("Delimiters が設定されていません。");
            }
            string raw;
            do
            {
                raw = Next();
                if (raw == null) return null;
            } while (raw.Trim().Length == 0);

            long start = lineNumber - 1;
            string text = raw.TrimEnd('\r', '\n');       // the record so far, line breaks inside quotes kept
            string lineBreak = raw.Substring(text.Length);
            var fields = new List<string>();
            int i = 0;
            while (true)
            {
                int q = i;
                if (TrimWhiteSpace)
                {
                    while (q < text.Length && char.IsWhiteSpace(text[q]) && DelimiterAt(text, q) == 0) q++;
                }
                if (q < text.Length && text[q] == '"')
                {
                    var field = new StringBuilder();
                    int j = q + 1;
                    while (true)
                    {
                        if (j >= text.Length)
                        {
                            var more = Next();
                            if (more == null) throw Malformed(text, start);
                            field.Append(lineBreak);
                            j = text.Length + lineBreak.Length;
                            text += lineBreak + more.TrimEnd('\r', '\n');
                            lineBreak = more.Substring(more.TrimEnd('\r', '\n').Length);
                            continue;
                        }
                        if (text[j] != '"')
                        {
                            field.Append(text[j++]);
                        }
                        else if (j + 1 < text.Length && text[j + 1] == '"')
                        {
                            field.Append('"');
                            j += 2;
                        }
                        else
                        {
                            j++;
                            break;
                        }
                    }
                    while (j < text.Length && (text[j] == ' ' || text[j] == '\t') && DelimiterAt(text, j) == 0) j++;
                    fields.Add(TrimWhiteSpace ? field.ToString().Trim() : field.ToString());
                    if (j == text.Length) break;
                    int length = DelimiterAt(text, j);
                    if (length == 0) throw Malformed(text, start);
                    i = j + length;
                }
                else
                {
                    int d = i, length = 0;
                    while (d < text.Length && (length = DelimiterAt(text, d)) == 0) d++;
                    string field = text.Substring(i, d - i);
                    fields.Add(TrimWhiteSpace ? field.Trim() : field);
                    if (d == text.Length) break;
                    i = d + length;
                }
            }
            return fields.ToArray();
        }

        public void Close()
        {
            reader?.Dispose();
            reader = null;
            ahead.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        private int DelimiterAt(string text, int index)
        {
            foreach (var d in Delimiters)
            {
                if (!string.IsNullOrEmpty(d) && string.CompareOrdinal(text, index, d, 0, d.Length) == 0) return d.Length;
            }
            return 0;
        }

        private MalformedLineException Malformed(string text, long line)
        {
            ErrorLine = text;
            ErrorLineNumber = line;
            return new MalformedLineException($"行 {line} は、現在の Delimiters を使用して解析できません。");
        }

        private string Next()
        {
            var line = Peek(0);
            if (line != null)
            {
                ahead.RemoveAt(0);
                lineNumber++;
            }
            return line;
        }

        private string Peek(int index)
        {
            while (ahead.Count <= index)
            {
                var line = ReadRawLine();
                if (line == null) return null;
                ahead.Add(line);
            }
            return ahead[index];
        }

        /// <summary>The next line with its line break (\r\n, \n or \r), or null at the end.</summary>
        private string ReadRawLine()
        {
            if (reader == null) return null;
            var line = new StringBuilder();
            while (true)
            {
                int ch = reader.Read();
                if (ch < 0) return line.Length > 0 ? line.ToString() : null;
                line.Append((char)ch);
                if (ch == '\n') return line.ToString();
                if (ch == '\r')
                {
                    if (reader.Peek() == '\n') line.Append((char)reader.Read());
                    return line.ToString();
                }
            }
        }
    }
}
