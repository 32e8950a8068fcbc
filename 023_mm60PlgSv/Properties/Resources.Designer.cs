namespace mm60PlgSv連合会取り込み.Properties {
    using System.Drawing;

    /// <summary>mm60PlgSv連合会取り込み の画像リソース</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("mm60PlgSv連合会取り込み.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap arrow_back_color_32xLG { get { return (Bitmap)ResourceManager.GetObject("arrow_back_color_32xLG"); } }
        internal static Bitmap arrow_Forward_color_32xLG { get { return (Bitmap)ResourceManager.GetObject("arrow_Forward_color_32xLG"); } }
        internal static Bitmap Workflow_32xLG { get { return (Bitmap)ResourceManager.GetObject("Workflow_32xLG"); } }
    }
}
