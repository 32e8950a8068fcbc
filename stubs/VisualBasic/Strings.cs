// Stand-in for Microsoft.VisualBasic.Strings.StrConv (Debian's Mono has no Microsoft.VisualBasic.dll),
// for the two conversions the code asks for, as Japanese Windows does them:
//   Narrow: full-width letters, digits, symbols and the ideographic space to ASCII; full-width
//           katakana and 。「」、・゛゜ to half-width kana, a voiced kana to kana + ﾞ or ﾟ (ガ → ｶﾞ, パ → ﾊﾟ).
//   Wide:   the reverse; a half-width kana followed by ﾞ or ﾟ becomes one voiced kana where one exists.
// Hiragana, kanji and everything else stay as they are.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.VisualBasic
{
    public enum VbStrConv
    {
        Wide = 4,
        Narrow = 8,
    }

    public static class Strings
    {
        // Full-width counterparts of the half-width kana U+FF61 … U+FF9F, in that order.
        private const string FullKana = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
        private const string Voiceable = "カキクケコサシスセソタチツテトハヒフヘホ";
        private const string SemiVoiceable = "ハヒフヘホ";
        // Full-width signs U+FFE0 … U+FFE6 and their narrow forms.
        private const string FullSigns = "\uFFE0\uFFE1\uFFE2\uFFE3\uFFE4\uFFE5\uFFE6";
        private const string NarrowSigns = "\u00A2\u00A3\u00AC\u00AF\u00A6\u00A5\u20A9";

        private static readonly Dictionary<char, string> toNarrow = new Dictionary<char, string>();
        private static readonly Dictionary<string, char> toWide = new Dictionary<string, char>();

        static Strings()
        {
            for (int i = 0; i < FullKana.Length; i++) Pair(FullKana[i], ((char)(0xFF61 + i)).ToString());
            foreach (char k in Voiceable) Pair((char)(k + 1), toNarrow[k] + "ﾞ");
            foreach (char k in SemiVoiceable) Pair((char)(k + 2), toNarrow[k] + "ﾟ");
            Pair('ヴ', "ｳﾞ");
            Pair('ヷ', "ﾜﾞ");
            Pair('ヺ', "ｦﾞ");
            for (int i = 0; i < FullSigns.Length; i++) Pair(FullSigns[i], NarrowSigns[i].ToString());
            Pair('\u3000', " ");
            for (char c = '!'; c <= '~'; c++) Pair((char)(c + 0xFEE0), c.ToString());
        }

        private static void Pair(char full, string narrow)
        {
            toNarrow[full] = narrow;
            toWide[narrow] = full;
        }

        public static string StrConv(string str, VbStrConv Conversion, int LocaleID = 0)
        {
            if (Conversion != VbStrConv.Narrow && Conversion != VbStrConv.Wide)
            {
                throw new ArgumentException("この変換はサポートされていません: " + Conversion, nameof(Conversion));
            }
            if (string.IsNullOrEmpty(str)) return str ?? string.Empty;
            var result = new StringBuilder(str.Length + 8);
            for (int i = 0; i < str.Length; i++)
            {
                if (Conversion == VbStrConv.Narrow)
                {
                    result.Append(toNarrow.TryGetValue(str[i], out var narrow) ? narrow : str[i].ToString());
                }
                else if (i + 1 < str.Length && toWide.TryGetValue(str.Substring(i, 2), out var voiced))
                {
                    result.Append(voiced);
                    i++;
                }
                else
                {
                    result.Append(toWide.TryGetValue(str[i].ToString(), out var wide) ? wide : str[i]);
                }
            }
            return result.ToString();
        }
    }
}
