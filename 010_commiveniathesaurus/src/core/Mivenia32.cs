/*
 * Gives the thesaurus managed access to a native DLL for login, permission checks, reading term
 * trees into a TreeView, adding, renaming and linking terms, and committing changes. Every native
 * call returns an int where 0 means success. The Call helper turns that code into a bool and logs
 * non-zero codes with a readable description. Tree reading asks the DLL for one node's children at
 * a time. It sends the node text as parent, splits the '~'-separated answer and recurses
 * depth-first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using global::com.mivenia.framework.common.logging;

namespace com.mivenia.thesaurus.core
{
    /// <summary>
    /// Managed zugriff auf die funktionen der picdb.dll, die der Thesaurus braucht: Anmeldung,
    /// Rechte, Begriffsbaeume lesen, Begriffe einhaengen, umbenennen und als Synonyme verbinden.
    /// </summary>
    public static class Mivenia32
    {
        private const string MiveniaDll = "picdb.dll";
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Mivenia32));

        /// <summary>
        /// The first three values select a tree for FillTree and the DB_ values are used only by
        /// Rename. Each method rejects the other group: FillTree leaves an empty view and Rename
        /// returns false.
        /// </summary>
        public enum DbFunktion
        {
            WORTTYPBAUM,
            ORTBAUM,
            KATEGORIEBAUM,
            DB_SCHLAGWORTBAUM,
            DB_ORTBAUM,
            DB_KATEGORIEBAUM
        }

        // Begriffstypen der picdb.dll
        private const int TypWort = 0;
        /// <summary>
        /// Kategorie is 1 and Ort 2, so these codes do not follow the DbFunktion order and cannot
        /// be derived by casting the enum.
        /// </summary>
        private const int TypKategorie = 1;
        private const int TypOrt = 2;

        #region extern function imports ---------------------------------------------------------------

        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "WebConnectToDB")]
        private static extern int WebConnectToDB(string user, string password);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "hasCurrentUserRight")]
        private static extern int hasCurrentUserRight(string recht);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "ignoreMaxListLen")]
        private static extern void IgnoreMaxListLen(int ignore);
        /// <summary>
        /// The DLL returns the child list through the ref string, which is marshalled as an ANSI
        /// string in both directions.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getWortbaum")]
        private static extern int GetWortbaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string parent);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getOrtbaum")]
        private static extern int GetOrtbaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string parent);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getKategoriebaum")]
        private static extern int GetKategoriebaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string parent);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "addBaumBegriff")]
        private static extern int AddBaumBegriff(int typ, string child, string parent, string root);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "connectSynonym")]
        private static extern int ConnectSynonym(int typ, string a, string b);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "renameBegriff")]
        private static extern int RenameBegriff(int typ, string alt, string neu);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "commitChanges")]
        private static extern int CommitChanges();

        #endregion

        /// <summary>
        /// The delegate matches the three tree getters, so FillTree can pick one and ExpandTree can
        /// call it without knowing which tree it reads.
        /// </summary>
        private delegate int BaumfunktionsDelegate(ref string values, string parent);

        /// <summary>
        /// Meldet user an der Datenbank an; 0 = ok.
        /// </summary>
        public static int ConnectToDb(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                return WebConnectToDB(user, pass);
            }
        }

        /// <summary>
        /// The right exists only when the DLL returns 0; any other code, including an error code,
        /// reads as false.
        /// </summary>
        public static bool CurrentUserMayChangeSchlagwortbaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Schlagwortbaum") == 0; }
        }
        public static bool CurrentUserMayChangeKategoriebaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Kategoriebaum") == 0; }
        }
        public static bool CurrentUserMayChangeOrtbaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Ortbaum") == 0; }
        }

        /// <summary>
        /// Ersetzt den Inhalt des Baums durch einen Wurzelknoten "Schlagworte", "Orte" oder
        /// "Kategorien" mit dem Begriffsbaum der Datenbank darunter.
        /// </summary>
        public static void FillTree(ref TreeView tv, DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The view is cleared before the mode is checked, so an unsupported mode such as
                // DB_ORTBAUM leaves it empty.
                tv.Nodes.Clear();
                TreeNode tn;
                BaumfunktionsDelegate fkt;
                switch (modus)
                {
                    case DbFunktion.ORTBAUM:
                        tn = new TreeNode("Orte");
                        fkt = GetOrtbaum;
                        break;
                    case DbFunktion.KATEGORIEBAUM:
                        tn = new TreeNode("Kategorien");
                        fkt = GetKategoriebaum;
                        break;
                    case DbFunktion.WORTTYPBAUM:
                        tn = new TreeNode("Schlagworte");
                        fkt = GetWortbaum;
                        break;
                    default:
                        return;
                }
                // The root's text becomes the first parent query, so the top level of the tree is
                // whatever the DLL lists under "Orte", "Kategorien" or "Schlagworte".
                tv.Nodes.Add(tn);
                // The DLL's list length limit is lifted for the whole recursive read. The finally
                // block restores it even if a native call throws partway through.
                IgnoreMaxListLen(1);
                try
                {
                    ExpandTree(tn, fkt);
                }
                finally
                {
                    IgnoreMaxListLen(0);
                }
            }
        }

        /// <summary>
        /// Builds the subtree depth-first, with one native call per node. For example, if the
        /// answer for "Orte" is "A~ B ~~", the children are A and B, and A's subtree is fully read
        /// before B is queried.
        /// </summary>
        private static void ExpandTree(TreeNode n, BaumfunktionsDelegate fkt)
        {
            var result = "";
            // The return code is ignored; a null or empty string alone marks the node as a leaf.
            fkt(ref result, n.Text);
            if (string.IsNullOrEmpty(result))
                return;
            foreach (var s in result.Split('~'))
            {
                // Blank segments from leading, trailing or doubled '~' are skipped. Names are
                // trimmed before they are displayed and before they are sent as the next parent
                // query.
                if (s.Trim().Length > 0)
                {
                    var newNode = new TreeNode(s.Trim());
                    n.Nodes.Add(newNode);
                    ExpandTree(newNode, fkt);
                }
            }
        }

        /// <summary>
        /// Haengt child unter parent in den Schlagwortbaum; ein fehlender parent wird unter root
        /// angelegt, ein vorhandener child verschoben.
        /// </summary>
        public static bool WortBaum(string child, string parent, string root)
        {
            // The native call runs before Call, which only receives its code. The text is used
            // only for the error log.
            return Call(AddBaumBegriff(TypWort, child, parent, root), "Schlagwortbaum: " + parent + " -> " + child);
        }
        public static bool OrtBaum(string child, string parent, string root)
        {
            return Call(AddBaumBegriff(TypOrt, child, parent, root), "Ortbaum: " + parent + " -> " + child);
        }
        public static bool KategorieBaum(string child, string parent, string root)
        {
            return Call(AddBaumBegriff(TypKategorie, child, parent, root), "Kategoriebaum: " + parent + " -> " + child);
        }

        /// <summary>
        /// Macht b zum Synonym von a.
        /// </summary>
        public static bool WortConnect(string a, string b)
        {
            // a and b are passed to the DLL in the given order.
            return Call(ConnectSynonym(TypWort, a, b), "Synonym Schlagwort: " + a + " = " + b);
        }
        public static bool OrtConnect(string a, string b)
        {
            return Call(ConnectSynonym(TypOrt, a, b), "Synonym Ort: " + a + " = " + b);
        }
        public static bool KategorieConnect(string a, string b)
        {
            return Call(ConnectSynonym(TypKategorie, a, b), "Synonym Kategorie: " + a + " = " + b);
        }

        public static void commitChanges()
        {
            using (LogManager.GetTracer(Logger))
            {
                // A failed commit is only logged, so callers cannot tell it from a successful one.
                if (CommitChanges() != 0)
                    Logger.Error("Fehler beim Festschreiben der Änderungen");
            }
        }

        /// <summary>
        /// Benennt einen Begriff im Schlagwort-, Ort- oder Kategoriebaum der Datenbank um.
        /// </summary>
        public static bool Rename(DbFunktion funktion, string alt, string neu)
        {
            // Only the DB_ values are accepted here, each mapped to its native type code.
            int typ;
            switch (funktion)
            {
                case DbFunktion.DB_SCHLAGWORTBAUM:
                    typ = TypWort;
                    break;
                case DbFunktion.DB_ORTBAUM:
                    typ = TypOrt;
                    break;
                case DbFunktion.DB_KATEGORIEBAUM:
                    typ = TypKategorie;
                    break;
                // Tree-reading modes return false without calling the DLL or writing a log entry.
                default:
                    return false;
            }
            return Call(RenameBegriff(typ, alt, neu), "Umbenennen: " + alt + " -> " + neu);
        }

        /// <summary>
        /// Converts a native code into success. For example, WortBaum("B", "A", r) receiving code 3
        /// logs "Fehler 3 bei Schlagwortbaum: A -&gt; B" and returns false.
        /// </summary>
        private static bool Call(int result, string was)
        {
            if (result == 0)
                return true;
            Logger.Error("Fehler " + result + " bei " + was);
            return false;
        }
    }
}
