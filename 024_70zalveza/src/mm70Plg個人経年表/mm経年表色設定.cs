/*
 * Holds fixed colors for the settings form: two tab-control colors and one background color. All
 * three are assigned in set色設定, which the constructor calls. They are constant RGB values, so
 * every instance carries the same colors.
 */
using Norrevo.Multimarker;
using System.Drawing;

namespace mm70Plg個人経年表
{
    /// <summary>
    /// 経年表の色設定を集約するクラス
    /// </summary>
    public class mm経年表色設定
    {
        #region 展開する色情報
        public Color tabcBackGroundColorBody;
        public Color tabcBackGroundColorNonSel;
        public Color frmsetBackColor;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Internal, so instances can only be created within this assembly.
        /// </summary>
        internal mm経年表色設定()
        {
            set色設定();
        }

        /// <summary>
        /// 色設定を決定する
        /// </summary>
        private void set色設定()
        {

            #region 個人経過表設定フォーム
            //TabControl
            {
                tabcBackGroundColorBody = Color.FromArgb(192, 192, 255);
                tabcBackGroundColorNonSel = Color.FromArgb(160, 176, 255);
            }
            //背景色
            {
                frmsetBackColor = Color.FromArgb(240, 248, 255);
            }
            #endregion 

        }
        #endregion 
    }

}
