/*
 * Gives typed access to this assembly's embedded resources: one ResourceManager is created on
 * first use and kept, and the image property looks its object up by name through it and casts it
 * to Bitmap.
 */
namespace com.mivenia.gfx.Properties {
    /// <summary>Strongly-typed access to the images of Resources.resx (placeholders).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("com.mivenia.gfx.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap PlakatMIVENIA2 {
            get {
                // If the resources hold no object under this name, GetObject returns null and the
                // property yields null.
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PlakatMIVENIA2")));
            }
        }
    }
}
