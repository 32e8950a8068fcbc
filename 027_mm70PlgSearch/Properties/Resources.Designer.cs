namespace mm70PlgSearch.Properties {
    using System.Drawing;

    /// <summary>mm70PlgSearch の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("mm70PlgSearch.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap arrow_Forward_color_32xMD { get { return (Bitmap)ResourceManager.GetObject("arrow_Forward_color_32xMD"); } }
    }
}
