namespace com.mivenia.transfer.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the program's resources (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                return _resourceMan ?? (_resourceMan = new ResourceManager("com.mivenia.transfer.Properties.Resources", typeof (Resources).Assembly));
            }
        }

        internal static Bitmap InFolder
        {
            get { return (Bitmap) ResourceManager.GetObject("InFolder"); }
        }
    }
}
