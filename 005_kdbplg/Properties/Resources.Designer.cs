namespace kdbPlg台帳管理_被保険者管理台帳.Properties {
    using System.Drawing;

    /// <summary>kdbPlg台帳管理_被保険者管理台帳 の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("kdbPlg台帳管理_被保険者管理台帳.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Move { get { return (Bitmap)ResourceManager.GetObject("Move"); } }
    }
}
