namespace com.mivenia.powerpoint.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("com.mivenia.powerpoint.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Ampelgruen {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Ampelgruen", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Ampelgelb {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Ampelgelb", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Ampelrot {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Ampelrot", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap error1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error1", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Connected {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Connected", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap disconnected {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("disconnected", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap TracingError {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TracingError", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap TracingWarning {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TracingWarning", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Tracing {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tracing", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Dialogs {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Dialogs", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap links {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("links", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap rechts {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rechts", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteHS {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DeleteHS", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap _53_ChecNotkSet {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_53_ChecNotkSet", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap openHS {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("openHS", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Find {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Find", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap _52_CheckSet {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_52_CheckSet", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap _41_Schlagwort {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_41_Schlagwort", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap _40_Kategorie {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_40_Kategorie", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Help {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Help", resourceCulture)));
            }
        }
    }
}
