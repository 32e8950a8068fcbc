/*
 * Saves and reads each group's age setting in the 年齢設定 column; reading returns 2 only when 2 is
 * stored, and 1 otherwise.
 */
using mm50simple;

namespace mm50Report
{
    /// <summary>
    /// 帳票に印字する年齢（団体ごと、mm40_帳票共通設定.年齢設定）1:年度末年齢、2:健診日年齢
    /// </summary>
    internal class cls年齢設定
    {
        public static void saveAgeset(mm団体 dn, int 年齢設定)
        {
            mm帳票共通設定.x保存(dn, "年齢設定", 年齢設定);
        }

        public static int get年齢表示(mm団体 dn)
        {
            return mm帳票共通設定.x読む(dn, "年齢設定");
        }
    }
}
