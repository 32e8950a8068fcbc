namespace kdbPlg受診状況.Properties {
    using System.Drawing;

    /// <summary>kdbPlg受診状況 の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("kdbPlg受診状況.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap AutoList { get { return (Bitmap)ResourceManager.GetObject("AutoList"); } }
        internal static Bitmap Settings { get { return (Bitmap)ResourceManager.GetObject("Settings"); } }
        internal static Bitmap Warning_yellow_7231_16x16_cyan { get { return (Bitmap)ResourceManager.GetObject("Warning_yellow_7231_16x16_cyan"); } }
    }
}
