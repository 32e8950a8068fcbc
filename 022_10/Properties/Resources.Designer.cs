namespace mm50toolbox.Properties {
    using System.Drawing;

    /// <summary>mm50toolbox の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("mm50toolbox.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap StatusHelp_cyan_48x { get { return (Bitmap)ResourceManager.GetObject("StatusHelp_cyan_48x"); } }
        internal static Bitmap StatusInformation_48x { get { return (Bitmap)ResourceManager.GetObject("StatusInformation_48x"); } }
        internal static Bitmap arrow_Forward_color_16xLG { get { return (Bitmap)ResourceManager.GetObject("arrow_Forward_color_16xLG"); } }
    }
}
