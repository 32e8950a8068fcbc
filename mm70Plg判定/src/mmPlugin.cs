/*
 * Plugin entry point: doExec with type 1 and doShow both run the whole-group judgment in mmEng判定,
 * and doShow also reports the count in a message box owned by the parent form. doExec does nothing
 * for other types.
 */
using mm50simple;
using System.Windows.Forms;

namespace mm70Plg判定
{
    /// <summary>
    /// 判定のプラグイン：団体の健診データから判定結果を作る
    /// </summary>
    public class mmPlugin : mmPluginBase
    {
        public override void doInit()
        {
        }

        /// <summary>nType 1：団体の健診データ全件を判定して判定結果に書き込む</summary>
        public override void doExec(mmPluginParameter pa, int nType)
        {
            switch (nType)
            {
                case 1:
                    mmEng判定.do判定(pa.団体);
                    break;
            }
        }

        /// <summary>判定して、判定した件数を表示する</summary>
        public override void doShow(mmPluginParameter pa)
        {
            int n = mmEng判定.do判定(pa.団体);
            MessageBox.Show(pa.親フォーム, string.Format("{0:#,0}件の健診データを判定しました。", n), "判定", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
