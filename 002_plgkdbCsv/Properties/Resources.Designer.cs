namespace kdbCsv.Properties {
    using System.Drawing;

    /// <summary>kdbCsv の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("kdbCsv.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Multiple_Selection { get { return (Bitmap)ResourceManager.GetObject("Multiple_Selection"); } }
    }
}
