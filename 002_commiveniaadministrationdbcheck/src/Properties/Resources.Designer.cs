namespace com.mivenia.administration.dbcheck.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("com.mivenia.administration.dbcheck.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string Program_Main_Fehler_in_DBCheck {
            get {
                return ResourceManager.GetString("Program_Main_Fehler_in_DBCheck");
            }
        }
        
        internal static string Es_ist_ein_unerwarteter_Anwendungsfehler_aufgetreten__Das_Programm_Modul_muss_darum_nun_beendet_werden {
            get {
                return ResourceManager.GetString("Es_ist_ein_unerwarteter_Anwendungsfehler_aufgetreten__Das_Programm_Modul_muss_darum_nun_beendet_werden");
            }
        }
        
        internal static string Program_EndApplicationWithMessage_Unerwarteter_Anwendungsfehler {
            get {
                return ResourceManager.GetString("Program_EndApplicationWithMessage_Unerwarteter_Anwendungsfehler");
            }
        }
    }
}
