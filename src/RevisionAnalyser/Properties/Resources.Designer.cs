namespace RevisionAnalyser.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("RevisionAnalyser.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap IdeBG { get { return (Bitmap)ResourceManager.GetObject("IdeBG"); } }
        internal static Bitmap MenuBG { get { return (Bitmap)ResourceManager.GetObject("MenuBG"); } }
        internal static Bitmap FileIcon { get { return (Bitmap)ResourceManager.GetObject("FileIcon"); } }
        internal static Bitmap OpenIcon { get { return (Bitmap)ResourceManager.GetObject("OpenIcon"); } }
        internal static Bitmap SettingsIcon { get { return (Bitmap)ResourceManager.GetObject("SettingsIcon"); } }
        internal static Bitmap HelpIcon { get { return (Bitmap)ResourceManager.GetObject("HelpIcon"); } }
    }
}
