/*
 * Gathers the app icon, the theme and judgment-value colors, and the settings, output and install
 * folder paths that the plugin forms use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace mm50simple
{
    /// <summary>
    /// 実行環境（アイコン・色・フォルダ）
    /// </summary>
    public static class 実行環境
    {
        public static Icon AppIcon { get { return SystemIcons.Application; } }

        public static class 色設定
        {
            /// <summary>テーマ色。1:画面の背景、2:左パネル・タイトルの背景、mm20.画面情報.rz20用途_after:マウスが乗ったとき</summary>
            public static Color rz20テーマ色(int 用途)
            {
                // rz20用途_after has to stay a const to serve as a case label. Any value other than
                // 1, 2 or 3 falls back to the system control color.
                switch (用途)
                {
                    case 1: return Color.FromArgb(246, 248, 250);
                    case 2: return Color.FromArgb(0, 94, 140);
                    case mm20.画面情報.rz20用途_after: return Color.FromArgb(253, 231, 207);
                    default: return SystemColors.Control;
                }
            }

            /// <summary>判定値（4 以上）のセルの色</summary>
            public static Color mm40判定値色(int 判定値)
            {
                // The checks run from the highest value down, so 7 also gets the color for 6 and
                // above. Values below 4 get white.
                if (判定値 >= 6) return Color.FromArgb(255, 153, 153);
                if (判定値 == 5) return Color.FromArgb(255, 204, 153);
                if (判定値 == 4) return Color.FromArgb(255, 255, 153);
                return Color.FromArgb(255, 255, 255);
            }
        }

        public static class フォルダ
        {
            /// <summary>ユーザーの設定フォルダ</summary>
            public static string 設定フォルダ
            {
                // The folder sits under the roaming application data folder and is not created
                // here.
                get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Multimarker"); }
            }

            /// <summary>出力先フォルダ</summary>
            public static string 出力先フォルダ
            {
                // The folder sits under SpecialFolder.Personal, the user's documents folder, and
                // is not created here.
                get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Multimarker"); }
            }

            /// <summary>インストールフォルダ</summary>
            public static string AppFolderPath
            {
                get { return Application.StartupPath; }
            }
        }
    }
}

namespace mm20
{
    public static class 画面情報
    {
        /// <summary>マウスが乗ったときの色の用途</summary>
        public const int rz20用途_after = 3;
    }
}
