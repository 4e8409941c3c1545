/*
 * Wraps the picdb.dll functions that the query tool uses. These cover connecting, rights checks,
 * clearing and counting picture marks, marking through SQL or criteria, adding terms to marked
 * pictures, and reading, counting, renaming, deleting and moving keyword, place, category and
 * person terms. Session state such as the connection and the marks lives in the native library,
 * not in this class. Most wrappers turn a native result of 0 into true. Tree and list results come
 * back as '~'-joined strings and are split here: plain lists for trees, and term/count pairs
 * through ToBegriffe.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.query.core
{
    /// <summary>
    /// Managed zugriff auf die Funktionen der picdb.dll, die mivenia Query braucht. Strings go as
    /// LPStr; lists come back joined by '~', counted lists as term~n~term~n.
    /// </summary>
    public static class Mivenia32
    {
        /// <summary>
        /// Every import in this class binds to this library name.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";
        /// <summary>
        /// This registry key, under HKCU, is the channel that MarkierteBilderBeschriften uses to
        /// hand values to the native annotation call.
        /// </summary>
        private const string PicdbRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(Mivenia32));

        /// <summary>
        /// These values are never passed to the native side directly. BTyp maps them to
        /// BegriffsTyp, and ToString provides the root label in FillTree.
        /// </summary>
        public enum DbFunktion : int
        {
            Schlagworte,
            Orte,
            Kategorien
        };

        #region extern function imports ---------------------------------------------------------------

        [DllImport(MiveniaDll, EntryPoint = "WebConnectToDB")]
        private static extern int WebConnectToDB(string user, string password);
        [DllImport(MiveniaDll, EntryPoint = "hasCurrentUserRight")]
        private static extern int hasCurrentUserRight(string recht);
        [DllImport(MiveniaDll, EntryPoint = "clearMarks")]
        private static extern int clearMarks();
        [DllImport(MiveniaDll, EntryPoint = "clearTempMarks")]
        private static extern int clearTempMarks();
        [DllImport(MiveniaDll, EntryPoint = "getCountMarked")]
        private static extern int getCountMarked(ref int nCount);
        [DllImport(MiveniaDll, EntryPoint = "getCountTempMarked")]
        private static extern int getCountTempMarked(ref int nCount);
        [DllImport(MiveniaDll, EntryPoint = "executeQuery")]
        private static extern int executeQuery(string sql, ref long n);
        [DllImport(MiveniaDll, EntryPoint = "arbitraryQuery")]
        private static extern int arbitraryQuery(string sql, string file, ref long n);
        [DllImport(MiveniaDll, EntryPoint = "annotatemarkedpics")]
        private static extern int markierteBeschriften();
        [DllImport(MiveniaDll, EntryPoint = "getWortbaum")]
        private static extern int GetWortbaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string parent);
        [DllImport(MiveniaDll, EntryPoint = "getOrtbaum")]
        private static extern int GetOrtbaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string parent);
        [DllImport(MiveniaDll, EntryPoint = "getKategoriebaum")]
        private static extern int GetKategoriebaum([MarshalAs(UnmanagedType.LPStr)] ref string values, string parent);
        [DllImport(MiveniaDll, EntryPoint = "getPersonList")]
        private static extern int GetPersonList([MarshalAs(UnmanagedType.LPStr)] ref string values, string prefix);
        /// <summary>
        /// 1 lifts the native list length limit and 0 restores it. FillTree and FillPersonTree wrap
        /// their reads in this pair.
        /// </summary>
        [DllImport(MiveniaDll, EntryPoint = "ignoreMaxListLen")]
        private static extern void IgnoreMaxListLen(int ignore);
        [DllImport(MiveniaDll, EntryPoint = "needsReorganisation")]
        private static extern int needsReorganisation();
        [DllImport(MiveniaDll, EntryPoint = "reorgAllTrees")]
        private static extern int reorgAllTrees();
        [DllImport(MiveniaDll, EntryPoint = "getTopBegriffe")]
        private static extern int getTopBegriffe([MarshalAs(UnmanagedType.LPStr)] ref string values, int typ, int max);
        [DllImport(MiveniaDll, EntryPoint = "getZugehoerigeBegriffe")]
        private static extern int getZugehoerigeBegriffe([MarshalAs(UnmanagedType.LPStr)] ref string values, int typ, string von, string bis,
            int minBilder, string person, string schlagwort, string ort, string kategorie);
        [DllImport(MiveniaDll, EntryPoint = "getAnzahlBilderZuBegriff")]
        private static extern int getAnzahlBilderZuBegriff(int typ, string begriff, string von, string bis, ref int n);
        [DllImport(MiveniaDll, EntryPoint = "markBilderZuKriterien")]
        private static extern int markBilderZuKriterien(string von, string bis, string personen, string worte, string orte, string kategorien);
        [DllImport(MiveniaDll, EntryPoint = "renameBegriff")]
        private static extern int renameBegriff(int typ, string alt, string neu);
        [DllImport(MiveniaDll, EntryPoint = "deleteBegriff")]
        private static extern int deleteBegriff(int typ, string name);
        [DllImport(MiveniaDll, EntryPoint = "moveBegriff")]
        private static extern int moveBegriff(int typ, string name, string newParent);

        #endregion

        public static int ConnectToDb(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Returns the raw native code rather than a bool, so callers see the exact failure
                // value.
                return WebConnectToDB(user, pass);
            }
        }

        public static bool MarkierungenEntfernen()
        {
            using (LogManager.GetTracer(Logger))
            {
                // true only when the native call returns 0.
                return clearMarks() == 0;
            }
        }

        public static bool TempMarkierungenEntfernen()
        {
            using (LogManager.GetTracer(Logger))
            {
                return clearTempMarks() == 0;
            }
        }

        /// <summary>
        /// Runs a marking statement (INSERT INTO MARKIERUNG ...); n = rows inserted.
        /// </summary>
        public static bool Query(string sql, ref long n)
        {
            using (LogManager.GetTracer(Logger))
            {
                return executeQuery(sql, ref n) == 0;
            }
        }

        /// <summary>
        /// Runs a SELECT and writes one line per row into file; n = rows.
        /// </summary>
        public static bool ArbitraryQuery(string sql, string file, ref long n)
        {
            using (LogManager.GetTracer(Logger))
            {
                return arbitraryQuery(sql, file, ref n) == 0;
            }
        }

        public static int AnzahlMakiert
        {
            get
            {
                int anzahl = 0;
                // The native return code is ignored; if the call does not write the count, the
                // property returns 0.
                getCountMarked(ref anzahl);
                return anzahl;
            }
        }

        public static int AnzahlTMakiert
        {
            get
            {
                int anzahl = 0;
                getCountTempMarked(ref anzahl);
                return anzahl;
            }
        }

        /// <summary>
        /// Adds the terms to every marked picture. The native call reads them from the AI_*
        /// registry values, which are put back afterwards.
        /// </summary>
        public static bool MarkierteBilderBeschriften(string personen, string schlagworte, string kategorien, string orte)
        {
            using (LogManager.GetTracer(Logger))
            {
                // names and values are parallel arrays. The last two entries are set to "" so that
                // no description or date left over from earlier use is applied, and a null term
                // list is written as "".
                string[] names = { "AI_Personen", "AI_Schlagworte", "AI_Kategorien", "AI_Orte", "AI_Beschreibung", "AI_Datum" };
                string[] values = { personen, schlagworte, kategorien, orte, "", "" };
                var previous = new string[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    // Each old value is read before it is overwritten, so that the loop after the
                    // native call can put it back.
                    previous[i] = RegistryAccessor.HKCUReadString(PicdbRegistryKey, names[i], "");
                    RegistryAccessor.HKCUWrite(PicdbRegistryKey, names[i], values[i] ?? "");
                }
                // The native call reads the six registry values written above, so it must run
                // between the two loops.
                int erg = markierteBeschriften();
                for (int i = 0; i < names.Length; i++)
                {
                    RegistryAccessor.HKCUWrite(PicdbRegistryKey, names[i], previous[i]);
                }
                return erg == 0;
            }
        }

        /// <summary>
        /// Replaces the tree with one root named after the mode and the terms below it.
        /// </summary>
        public static void FillTree(ref TreeView tv, DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The tree is cleared first, so the control ends up with exactly one root; with
                // Orte, for example, the root is labelled "Orte".
                tv.Nodes.Clear();
                var tn = new TreeNode(modus.ToString());
                tv.Nodes.Add(tn);
                // The limit stays lifted for the whole recursive fill; the finally block restores
                // it even when ExpandTree throws.
                IgnoreMaxListLen(1);
                try
                {
                    ExpandTree(tn, modus);
                }
                finally
                {
                    IgnoreMaxListLen(0);
                }
            }
        }

        /// <summary>
        /// Fills the tree depth first. Each node's text is sent as the parent whose children are
        /// asked for, so the top level is requested with the enum name of the root. Recursion stops
        /// at a node whose answer has no non-blank entries.
        /// </summary>
        private static void ExpandTree(TreeNode n, DbFunktion modus)
        {
            var result = "";
            switch (modus)
            {
                case DbFunktion.Kategorien:
                    GetKategoriebaum(ref result, n.Text);
                    break;
                case DbFunktion.Orte:
                    GetOrtbaum(ref result, n.Text);
                    break;
                default:
                    GetWortbaum(ref result, n.Text);
                    break;
            }
            // For example, "Urlaub~Familie~" adds the children "Urlaub" and "Familie", and each is
            // then expanded; blank pieces such as the trailing one are skipped.
            foreach (var s in (result ?? "").Split('~'))
            {
                if (s.Trim().Length > 0)
                {
                    var newNode = new TreeNode(s.Trim());
                    n.Nodes.Add(newNode);
                    ExpandTree(newNode, modus);
                }
            }
        }

        /// <summary>
        /// One root "Personen" with every person as "Vorname,Nachname" below it.
        /// </summary>
        public static void FillPersonTree(ref TreeView tv)
        {
            using (LogManager.GetTracer(Logger))
            {
                tv.Nodes.Clear();
                var tn = new TreeNode("Personen");
                tv.Nodes.Add(tn);
                var result = "";
                IgnoreMaxListLen(1);
                try
                {
                    // An empty prefix is passed, and the whole answer is read while the list limit
                    // is lifted.
                    GetPersonList(ref result, "");
                }
                finally
                {
                    IgnoreMaxListLen(0);
                }
                // The persons are added as flat children of the root and are not expanded further.
                foreach (var s in (result ?? "").Split('~'))
                {
                    if (s.Trim().Length > 0)
                    {
                        tn.Nodes.Add(new TreeNode(s.Trim()));
                    }
                }
            }
        }

        public static bool NeedsReorganisation()
        {
            // This call signals its answer with 1, unlike the wrappers that test for 0.
            return needsReorganisation() == 1;
        }

        public static void ReorganisationAlleBaume()
        {
            using (LogManager.GetTracer(Logger))
            {
                // A failure is only logged; callers get no result back.
                if (reorgAllTrees() != 0)
                {
                    Logger.Error("Reorganisation der Bäume fehlgeschlagen.");
                }
            }
        }

        public static bool CurrentUserMayReorgDB
        {
            // A return of 0 means the current user holds the named right; each of these properties
            // asks the native side again every time it is read.
            get { return hasCurrentUserRight("CLASSIC-USR-Reorganisation") == 0; }
        }

        public static bool CurrentUserMayChangeKategoriebaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Kategoriebaum") == 0; }
        }

        public static bool CurrentUserMayChangeSchlagwortbaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Schlagwortbaum") == 0; }
        }

        public static bool CurrentUserMayChangeOrtbaum
        {
            get { return hasCurrentUserRight("CLASSIC-USR-Ortbaum") == 0; }
        }

        /// <summary>
        /// Reads the answer as alternating term and count: "Berlin~12~Paris~3" gives (Berlin, "12")
        /// and (Paris, "3"). A trailing odd token is dropped, and "" splits into one token, so it
        /// yields an empty list.
        /// </summary>
        private static List<BegriffMitVorkommen> ToBegriffe(string result)
        {
            var liste = new List<BegriffMitVorkommen>();
            string[] token = (result ?? "").Split('~');
            for (int i = 0; i + 1 < token.Length; i += 2)
            {
                liste.Add(new BegriffMitVorkommen(token[i], token[i + 1]));
            }
            return liste;
        }

        /// <summary>
        /// The max terms of the type that most pictures carry, with their counts.
        /// </summary>
        public static IEnumerable<BegriffMitVorkommen> GetTopBegriffe(BegriffsTyp typ, int max)
        {
            using (LogManager.GetTracer(Logger))
            {
                var result = "";
                // The native return code is ignored, so a failed call leaves result as "" and
                // returns an empty list.
                getTopBegriffe(ref result, (int)typ, max);
                return ToBegriffe(result);
            }
        }

        /// <summary>
        /// Terms of the type on the pictures of the years von..bis that carry all given terms
        /// ("" = any), on at least minBilder pictures.
        /// </summary>
        public static IEnumerable<BegriffMitVorkommen> GetZugehoerigeBegriffe(BegriffsTyp typ, string von, string bis, int minBilder,
            string person, string schlagwort, string ort, string kategorie)
        {
            using (LogManager.GetTracer(Logger))
            {
                var result = "";
                // The year bounds and the four term filters are passed through unchanged; as with
                // GetTopBegriffe, the native return code is not checked.
                getZugehoerigeBegriffe(ref result, (int)typ, von, bis, minBilder, person, schlagwort, ort, kategorie);
                return ToBegriffe(result);
            }
        }

        public static int GetAnzahlBilderZuBegriff(BegriffsTyp typ, string begriff, string von, string bis)
        {
            using (LogManager.GetTracer(Logger))
            {
                int anzahl = 0;
                // anzahl stays 0 if the native call does not write it.
                getAnzahlBilderZuBegriff((int)typ, begriff, von, bis, ref anzahl);
                return anzahl;
            }
        }

        public static void MarkiereBilderZuStandardKriterien(string von, string bis, string personen, string worte, string orte, string kategorien)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The native result is discarded; the marks are set inside the native library, and
                // AnzahlMakiert can read their count afterwards.
                markBilderZuKriterien(von, bis, personen, worte, orte, kategorien);
            }
        }

        /// <summary>
        /// Converts the tree mode to the native term type. Schlagworte and any value not listed
        /// fall to the default, Schlagwort.
        /// </summary>
        private static int BTyp(DbFunktion modus)
        {
            switch (modus)
            {
                case DbFunktion.Kategorien:
                    return (int)BegriffsTyp.Kategorie;
                case DbFunktion.Orte:
                    return (int)BegriffsTyp.Ort;
                default:
                    return (int)BegriffsTyp.Schlagwort;
            }
        }

        public static bool KnotenUmbenennen(DbFunktion modus, string alt, string neu)
        {
            // These three edit wrappers return true only when the native call returns 0. The term
            // is named by its text and the type comes from BTyp; the tree control is not touched
            // here.
            return renameBegriff(BTyp(modus), alt, neu) == 0;
        }

        public static bool KnotenLoeschen(DbFunktion modus, string begriff)
        {
            return deleteBegriff(BTyp(modus), begriff) == 0;
        }

        public static bool KnotenVerschieben(DbFunktion modus, string begriff, string neuerVater)
        {
            return moveBegriff(BTyp(modus), begriff, neuerVater) == 0;
        }
    }
}
