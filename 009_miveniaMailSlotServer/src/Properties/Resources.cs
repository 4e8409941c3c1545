/*
 * Gives typed access to three images stored in the assembly's Server.Properties.Resources resource
 * set through one shared ResourceManager, created on first use and kept for later calls. Each
 * image property looks its name up and casts the result to Bitmap.
 */
namespace Server.Properties {
    /// <summary>Strongly-typed access to the images of Resources.resx (placeholders).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created only once; later reads reuse the same manager and its cached resource
                // sets.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Server.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap WarningHS {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("WarningHS")));
            }
        }

        internal static System.Drawing.Bitmap Minimize {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Minimize")));
            }
        }

        internal static System.Drawing.Bitmap Help {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Help")));
            }
        }
    }
}
