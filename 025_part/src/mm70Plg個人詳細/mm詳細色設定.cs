/*
 * Holds the detail screen's colors as public fields that the constructor fills through set色設定, so
 * every new instance starts with the same fixed values.
 */
using System.Drawing;

namespace mm70Plg個人詳細
{
    /// <summary>
    /// 詳細画面の色設定を集約するクラス
    /// </summary>
    public class mm詳細色設定
    {
        #region 展開する色情報
        public Color advBackGroundColorLeft;
        public Color lbl判定結果ForeColor;
        public Color lbl判定結果BackColor;
        public Color bgNull;
        public Color bgMark;
        public Color lbl脳血管リスク_表l;
        public Color lbl脳血管リスク_表m;
        public Color lbl脳血管リスク_表h;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Internal, so only this assembly can create instances.
        /// </summary>
        internal mm詳細色設定()
        {
            set色設定();
        }

        /// <summary>
        /// 色設定を決定する
        /// </summary>
        private void set色設定()
        {
            //背景色
            advBackGroundColorLeft = Color.FromArgb(240, 248, 255);
            //判定結果の見出し
            lbl判定結果ForeColor = Color.White;
            // The fields are public and writable, so a caller can change any color after
            // construction without affecting other instances.
            lbl判定結果BackColor = Color.FromArgb(0, 94, 140);
            //該当なし・該当
            bgNull = Color.White;
            bgMark = Color.FromArgb(255, 204, 153);
            //リスク層別の表（低・中・高）
            lbl脳血管リスク_表l = Color.FromArgb(204, 255, 204);
            lbl脳血管リスク_表m = Color.FromArgb(255, 255, 153);
            lbl脳血管リスク_表h = Color.FromArgb(255, 153, 153);
        }
        #endregion
    }
}
