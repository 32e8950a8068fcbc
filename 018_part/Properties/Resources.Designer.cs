namespace mm50Report.Properties {
    using System.Drawing;

    /// <summary>mm50Report の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("mm50Report.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap FloppyDisk { get { return (Bitmap)ResourceManager.GetObject("FloppyDisk"); } }
        internal static Bitmap document { get { return (Bitmap)ResourceManager.GetObject("document"); } }
        internal static Bitmap _1382_cogs { get { return (Bitmap)ResourceManager.GetObject("_1382_cogs"); } }
    }
}
