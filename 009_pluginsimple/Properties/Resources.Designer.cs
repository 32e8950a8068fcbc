namespace kdbPlgSimpleList.Properties {
    using System.Drawing;

    /// <summary>kdbPlgSimpleList の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("kdbPlgSimpleList.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Settings { get { return (Bitmap)ResourceManager.GetObject("Settings"); } }
        internal static Bitmap Warning_yellow_7231_16x16_cyan { get { return (Bitmap)ResourceManager.GetObject("Warning_yellow_7231_16x16_cyan"); } }
    }
}
