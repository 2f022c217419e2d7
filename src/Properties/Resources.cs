namespace BRAMEDEX.Properties {
    /// <summary>
    /// Images shared by several forms (Properties/Resources.resx).
    /// </summary>
    internal static class Resources {
        private static readonly System.Resources.ResourceManager _resourceManager =
            new System.Resources.ResourceManager("BRAMEDEX.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap save {
            get { return (System.Drawing.Bitmap)_resourceManager.GetObject("save"); }
        }
    }
}
