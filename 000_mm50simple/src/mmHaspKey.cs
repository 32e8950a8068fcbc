/*
 * Checks a USB HASP key by logging in to a feature number and reading the returned status. doInit
 * stores the status of feature 1 once, while the network and support checks log in again on every
 * call. HaspKey in the second namespace forwards the support check under another name.
 */
using Aladdin.HASP;

namespace mm50simple
{
    /// <summary>
    /// USB ライセンスキー（HASP）
    /// </summary>
    public static class mmHaspKey
    {
        // ライセンスキーの機能番号
        private const int feature本体 = 1;
        private const int featureサポート = 2;
        private const int featureネットワーク = 3;
        private const string vendorCode = "";

        /// <summary>
        /// Holds HaspNotFound until doInit runs.
        /// </summary>
        internal static HaspStatus status本体 = HaspStatus.HaspNotFound;

        internal static void doInit()
        {
            status本体 = xLogin(feature本体);
        }

        private static HaspStatus xLogin(int feature)
        {
            return new Hasp(HaspFeature.FromFeature(feature)).Login(vendorCode);
        }

        /// <summary>ネットワークライセンスの子パソコンか</summary>
        public static bool isLicenceNetwork
        {
            get { return xLogin(featureネットワーク) == HaspStatus.StatusOk; }
        }

        /// <summary>有料（サポート）ライセンスがあれば 0</summary>
        public static int checkPayLicence(ref int n)
        {
            return (int)xLogin(featureサポート);
        }
    }
}

namespace Norrevo.Multimarker.Utils
{
    public static class HaspKey
    {
        public static int checkPayLicence(out int n)
        {
            // An out parameter must be assigned before it can be passed on by ref.
            n = 0;
            return mm50simple.mmHaspKey.checkPayLicence(ref n);
        }
    }
}
