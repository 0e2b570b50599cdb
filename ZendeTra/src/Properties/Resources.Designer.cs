namespace ZendeTra.Properties
{
    /// <summary>
    /// Die Bilder des Layer-Dialogs aus Resources.resx (leere Platzhalter).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ZendeTra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Full_Size
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Full_Size"); }
        }

        internal static global::System.Drawing.Bitmap Reduced_Size
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reduced_Size"); }
        }

        internal static global::System.Drawing.Bitmap Close_Box_Red_1_
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Close_Box_Red_1_"); }
        }
    }
}
