/*
 * Declares enum values shared with plugins: the process kind 区切り (5) and the doExec run mode
 * モーダルメイン (1).
 */
namespace Norrevo.Multimarker
{
    /// <summary>処理の種別</summary>
    public enum enumProc種別
    {
        en区切り = 5,
    }
}

namespace plugin
{
    public static class mm40Plugin
    {
        /// <summary>プラグインの実行モード（doExec の nType）</summary>
        public enum mm実行モード
        {
            mmモーダルメイン = 1,
        }
    }
}
