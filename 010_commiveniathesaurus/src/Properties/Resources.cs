/*
 * Exposes the bitmaps embedded in the com.mivenia.thesaurus.Properties.Resources resource set as
 * typed static properties. All of them share one ResourceManager, built on first access from this
 * assembly, and pass the optional Culture to every lookup, so setting Culture once changes which
 * localized variant each later property read returns. The internal constructor is empty and
 * nothing in the class uses an instance.
 */
namespace com.mivenia.thesaurus.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cache for the manager; stays null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to each lookup; while null, ResourceManager falls back to the current
        /// thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Empty constructor; all access goes through the static members, so creating an instance
        /// changes nothing.
        /// </summary>
        internal Resources() {
        }
        
        /// <summary>
        /// Single entry point for all lookups below; the base name must match the embedded
        /// resource's full name, or every property read fails with
        /// MissingManifestResourceException.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built on the first read only; every later read returns the same instance with
                // its cached resource sets.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The assembly is taken from typeof(Resources), so the resources are searched
                    // in the assembly that holds this class, not in the calling one.
                    resourceMan = new global::System.Resources.ResourceManager("com.mivenia.thesaurus.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Overrides the culture for every property below; null, the initial value, means the
        /// current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Takes effect on the next property read only; bitmaps already returned keep the
            // culture they were loaded with.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property repeats one pattern: look up the name exactly as written, then cast to
        /// Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Ampelgelb {
            get {
                // GetObject returns null when the name exists in no resource set for this culture
                // or its fallbacks, and the cast below then passes null through.
                object obj = ResourceManager.GetObject("Ampelgelb", resourceCulture);
                // A resource stored under this name that is not a Bitmap makes this cast throw
                // InvalidCastException.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Ampelgruen {
            get {
                object obj = ResourceManager.GetObject("Ampelgruen", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Ampelrot {
            get {
                object obj = ResourceManager.GetObject("Ampelrot", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ArrangeSideBySideHS {
            get {
                object obj = ResourceManager.GetObject("ArrangeSideBySideHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Property names equal their lookup keys, so an image added to the resource file also
        /// needs a matching property here to be reachable with a type.
        /// </summary>
        internal static global::System.Drawing.Bitmap CheckBoxHS {
            get {
                object obj = ResourceManager.GetObject("CheckBoxHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CheckSpell {
            get {
                object obj = ResourceManager.GetObject("CheckSpell", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Connected {
            get {
                object obj = ResourceManager.GetObject("Connected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CutHS {
            get {
                object obj = ResourceManager.GetObject("CutHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Dialogs {
            get {
                object obj = ResourceManager.GetObject("Dialogs", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The lowercase name is the lookup key as it stands; ResourceManager compares names
        /// case-sensitively unless IgnoreCase is set, which this class never does.
        /// </summary>
        internal static global::System.Drawing.Bitmap disconnected {
            get {
                object obj = ResourceManager.GetObject("disconnected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Edit {
            get {
                object obj = ResourceManager.GetObject("Edit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Filter2HS {
            get {
                object obj = ResourceManager.GetObject("Filter2HS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FindHS {
            get {
                object obj = ResourceManager.GetObject("FindHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Reads the current Culture on each call, so the result can change between reads if
        /// Culture is set in between.
        /// </summary>
        internal static global::System.Drawing.Bitmap FindSynonym {
            get {
                object obj = ResourceManager.GetObject("FindSynonym", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveNode {
            get {
                object obj = ResourceManager.GetObject("MoveNode", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// MoveNode1 is a resource of its own, looked up separately from MoveNode; the two
        /// properties can return different images.
        /// </summary>
        internal static global::System.Drawing.Bitmap MoveNode1 {
            get {
                object obj = ResourceManager.GetObject("MoveNode1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveUp {
            get {
                object obj = ResourceManager.GetObject("MoveUp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Lowercase name passed unchanged to GetObject, like disconnected above.
        /// </summary>
        internal static global::System.Drawing.Bitmap neu {
            get {
                object obj = ResourceManager.GetObject("neu", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PasteHS {
            get {
                object obj = ResourceManager.GetObject("PasteHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Recherche {
            get {
                object obj = ResourceManager.GetObject("Recherche", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The underscore is part of the resource name; renaming the property alone does not change
        /// which image is loaded.
        /// </summary>
        internal static global::System.Drawing.Bitmap Refresh_icon {
            get {
                object obj = ResourceManager.GetObject("Refresh_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SaveWord {
            get {
                object obj = ResourceManager.GetObject("SaveWord", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SortUpHS {
            get {
                object obj = ResourceManager.GetObject("SortUpHS", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Tracing, TracingError and TracingWarning are three independent lookups; nothing here
        /// chooses between them.
        /// </summary>
        internal static global::System.Drawing.Bitmap Tracing {
            get {
                object obj = ResourceManager.GetObject("Tracing", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap TracingError {
            get {
                object obj = ResourceManager.GetObject("TracingError", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap TracingWarning {
            get {
                object obj = ResourceManager.GetObject("TracingWarning", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Tree {
            get {
                object obj = ResourceManager.GetObject("Tree", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Tree1, like MoveNode1, is a separate key; a missing entry for it yields null here rather
        /// than falling back to Tree.
        /// </summary>
        internal static global::System.Drawing.Bitmap Tree1 {
            get {
                object obj = ResourceManager.GetObject("Tree1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
