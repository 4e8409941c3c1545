/*
 * Wraps the native picture-database library picdb.dll behind static members. The static
 * constructor locates the library in a fixed search order and loads it by full path, so every
 * later P/Invoke binds to that module. ConnectToDb keeps the user and password in static fields,
 * and ErzeugeVariante reuses them when it runs the pixin.exe tool that sits next to the library.
 * Attribute reads go through GetImgAttr, which forwards one long positional list of ref buffers to
 * getPicAttr. List and tree reads fetch tilde-separated strings while the native list-length limit
 * is switched off, and the marking methods change the set of marked pictures through native calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using Microsoft.Win32;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.transfer.core
{
    /// <summary>
    /// Managed zugriff auf funktionen der picdb.dll
    /// </summary>
    public class MiveniaAccessLayer
    {
        /// <summary>
        /// Bare module name used by every DllImport in this class; it resolves to the module the
        /// static constructor loaded by full path.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";
        private const string ProgrammName = "melviLia.exe";
        /// <summary>
        /// Helper executable that is expected in the same folder as the located picdb.dll;
        /// GetMiveniaPath builds its path from that folder.
        /// </summary>
        private const string PixinProgramName = "pixin.exe";
        private const string MiveniaRegistryKey = "SOFTWARE\\mivenia";
        private const string RegKeyProgrammverzeichnis = "Programmverzeichnis";
        /// <summary>
        /// Win32 LOAD_WITH_ALTERED_SEARCH_PATH: the folder of the loaded library is searched for
        /// its own dependencies, instead of the folder of the running executable.
        /// </summary>
        private const int LoadWithAlteredSearchPath = 0x00000008;

        // Registry keys
        private const string PicdbRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        /// <summary>
        /// Value names under PicdbRegistryKey in HKEY_CURRENT_USER. MarkierteBeschriften overwrites
        /// them for the duration of one native annotate call and then writes the earlier values
        /// back.
        /// </summary>
        private const string AiWebuser = "AI_Webuser";
        private const string AiEXIF = "AI_EXIF";
        private const string AiDatum = "AI_Datum";
        private const string AiBeschreibung = "AI_Beschreibung";
        private const string AiKategorien = "AI_Kategorien";
        private const string AiOrte = "AI_Orte";
        private const string AiPersonen = "AI_Personen";
        private const string AiSchlagworte = "AI_Schlagworte";

        /// <summary>
        /// Shared by every member; each public call opens a tracer scope on it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MiveniaAccessLayer));
        /// <summary>
        /// Set only at the end of GetMiveniaPath, as the folder of the located library combined
        /// with pixin.exe.
        /// </summary>
        private static string _pixinProgramPath;
        /// <summary>
        /// Stored by ConnectToDb and passed by ErzeugeVariante as the -U and -P arguments of
        /// pixin.exe. Until ConnectToDb has run they are null, and EscapeArgument turns that into
        /// an empty quoted argument.
        /// </summary>
        private static string _user;
        private static string _password;

        /// <summary>
        /// Matches the signature of the list and tree externs, so ListFunktion can return those
        /// methods directly as delegates.
        /// </summary>
        public delegate int ListfunktionsDelegate(ref string values, string prefix);
        public delegate int RenamefunktionsDelegate(string alt, string neu);

        /// <summary>
        /// Selects which list or tree the lookup methods query. The two alias members share the
        /// numeric values of Schlagworte and Kategorien, so every switch on the base names also
        /// handles the aliases.
        /// </summary>
        public enum DbFunktion : int
        {
            Schlagworte,
            Orte,
            Kategorien,
            // the names the PowerPoint importer uses for the keyword and the category tree
            HoleAlleSchlagworte = Schlagworte,
            HoleArchivegliederung = Kategorien
        };

        #region extern function imports ---------------------------------------------------------------

        /// <summary>
        /// Receives the image file and the target folder, not the target file name. A return value
        /// of 0 means success, as WritePaiFile checks.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "saveinfos")]
        private static extern int saveInfos(string imageFileName, string paiFileName);
        /// <summary>
        /// Returns 0 when the current user holds the named right; the two rights properties at the
        /// end of the class rely on this.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "hasCurrentUserRight")]
        private static extern int hasCurrentUserRight(string recht);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "annotatemarkedpics")]
        private static extern int markierteBeschriften();
        /// <summary>
        /// Passing 1 lifts the native maximum list length and 0 restores it; MaxListCountIgnorer
        /// pairs these two calls.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "ignoreMaxListLen")]
        private static extern void IgnoreMaxListLen(int ignore);
        /// <summary>
        /// Public, so it can also be called without going through ConnectToDb, in which case the
        /// credentials used later by ErzeugeVariante are not stored.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "WebConnectToDB")]
        public static extern int WebConnectToDB(string user, string password);
        /// <summary>
        /// The count arrives through the ref argument. The returned status is ignored by
        /// AnzahlMakiert, which starts from 0, so a failed call reads as zero marked pictures.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getCountMarked")]
        private static extern int getCountMarked(ref int nCount);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getCountOrigfilenameDuplicateInMarks")]
        private static extern int getCountOrigfilenameDuplicateInMarks(ref int nCount);

        /// <summary>
        /// Loads picdb.dll from an explicit path before the first P/Invoke into it, so the
        /// bare-name imports bind to that copy.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError=true)]
        private static extern IntPtr LoadLibraryEx( string fileName, IntPtr dummy, int flags );

        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "clearMarks")]
        private static extern int clearMarks();
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "markierteGruppieren")]
        private static extern int MarkierteGruppieren();
        /// <summary>
        /// Marks or unmarks one picture by path: 1 sets the mark and 0 clears it.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "picdbm")]
        private static extern int BildMarkieren(string bild, int mark);
        /// <summary>
        /// holt alle schlagworte
        /// </summary>
        /// <param name="values">angeginanderger tilda (~) separierter string</param>
        /// <param name="prefix">suchfilter (trifft auf am anfang des strings zu)</param>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getWortList")]
        private static extern int GetWortList([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);
        /// <summary>
        /// Same output format as GetWortList: a tilde-separated ANSI string returned through the
        /// ref buffer and filtered by the prefix.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getOrtList")]
        private static extern int GetOrtList([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);

        /// <summary>
        /// holt alle kategorien fuer zuordnungen
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getKategorienListFlat")]
        private static extern int GetKategorienList([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);
        /// <summary>
        /// Returns the direct children of the entry named by prefix as a tilde-separated string;
        /// the ExpandTree methods call it once per node.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getKategoriebaum")]
        private static extern int GetKategoriebaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getOrtbaum")]
        private static extern int GetOrtbaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getWortbaum")]
        private static extern int GetWortbaum([MarshalAs(UnmanagedType.LPStr)]ref string values, string prefix);

        /// <summary>
        /// Arguments are matched by position only. The parameter order here, in GetImgAttr and in
        /// every local list passed to GetImgAttr must stay identical, or values land in the wrong
        /// variables. The string fields are marshalled as ANSI through ref buffers, and the last
        /// six values are 64-bit.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getPicAttr")]
        public static extern int getPicAttr(
            string path,
            [MarshalAs(UnmanagedType.LPStr)]ref string schlagworte,
            [MarshalAs(UnmanagedType.LPStr)]ref string kategorien,
            [MarshalAs(UnmanagedType.LPStr)]ref string orte,
            [MarshalAs(UnmanagedType.LPStr)]ref string personen,
            [MarshalAs(UnmanagedType.LPStr)]ref string datmade,
            [MarshalAs(UnmanagedType.LPStr)]ref string text,
            [MarshalAs(UnmanagedType.LPStr)]ref string autor,
            [MarshalAs(UnmanagedType.LPStr)]ref string kuenstler,
            [MarshalAs(UnmanagedType.LPStr)]ref string kunstTitel,
            [MarshalAs(UnmanagedType.LPStr)]ref string kunstDatum,
            [MarshalAs(UnmanagedType.LPStr)]ref string einfuegeDatum,
            ref int blitz,
            ref int farbe,
            [MarshalAs(UnmanagedType.LPStr)]ref string marke,
            [MarshalAs(UnmanagedType.LPStr)]ref string modell,
            [MarshalAs(UnmanagedType.LPStr)]ref string zeit,
            [MarshalAs(UnmanagedType.LPStr)]ref string blende,
            [MarshalAs(UnmanagedType.LPStr)]ref string fokus,
            [MarshalAs(UnmanagedType.LPStr)]ref string belichtung,
            [MarshalAs(UnmanagedType.LPStr)]ref string brennweite,
            [MarshalAs(UnmanagedType.LPStr)]ref string extension,
            [MarshalAs(UnmanagedType.LPStr)]ref string resolution,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcAutor,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCaption,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcInfos,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcAutorname,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcTitel,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcRights,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcSource,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcObjectname,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCity,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcState,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCounty,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCode,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCopyright,
            [MarshalAs(UnmanagedType.LPStr)]ref string origfilename,
            [MarshalAs(UnmanagedType.LPStr)]ref string iso,
            ref int iptcUrgency,
            ref int bytes,
            ref long id,
            ref int src,
            ref int magAlb,
            ref int diaBild,
            ref int mark,
            ref int order,
            ref int countDoubletten,
            ref Int64 nIdWebuser,
            ref Int64 nIsRaw,
            ref Int64 nIdGruppe,
            ref Int64 nIsSpecial,
            ref Int64 favorit,
            ref Int64 hasGPSData);

        #endregion

        /// <summary>
        /// Returns the full path of picdb.dll and, as a side effect, sets the pixin path. The
        /// search order is: the folder of this assembly; then the pixafepath app setting, with its
        /// parent-folder fallback; then HKLM\SOFTWARE\mivenia, value Programmverzeichnis. It throws
        /// if the final candidate does not exist. Exceptions from the first three attempts are
        /// caught and only logged, so the registry is still consulted.
        /// </summary>
        public static string GetMiveniaPath()
        {
            using (LogManager.GetTracer(Logger))
            {
                var dllLocation = String.Empty;
                String folderWithDll = "";

                // versuch 1: dll Datei befindet sich im selben Verzeichnis wie exe
                try
                {
                    // The executing assembly's location is the file this class is compiled into,
                    // not necessarily the process executable.
                    string thisDll = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    folderWithDll = Directory.GetParent(thisDll).ToString();
                    // If the library is not here and no pixafepath setting exists, folderWithDll
                    // stays a folder path. File.Exists on a folder returns false, so the code
                    // falls through to the registry lookup.
                    if (File.Exists(Path.Combine(folderWithDll, MiveniaDll)))
                    {
                        folderWithDll = Path.Combine(folderWithDll, MiveniaDll);
                    }
                    else
                        // versuch 2: ApplicationSettings enthalten pixafepath
                        if (ConfigurationManager.AppSettings["pixafepath"] != null)
                        {
                            folderWithDll = ConfigurationManager.AppSettings["pixafepath"];
                            // An empty pixafepath value makes this index -1 and throws. The catch
                            // below logs it, folderWithDll is then the empty string, and the
                            // registry lookup follows.
                            if (folderWithDll[folderWithDll.Length - 1] != '/' && folderWithDll[folderWithDll.Length - 1] != '\\')
                            {
                                folderWithDll = folderWithDll + '/';
                            }
                            // Trace: the setting "D:/pic" becomes "D:/pic/", then "D:\\pic\\" with
                            // each slash replaced by two backslashes, and finally
                            // "D:\\pic\\picdb.dll".
                            folderWithDll = folderWithDll.Replace("/", @"\\"); // normalisiere auf doppelten backslashs
                            folderWithDll += MiveniaDll;
                            // The parent-folder attempt is reached only when a pixafepath setting
                            // exists and its file is missing.
                            if (!File.Exists(folderWithDll)) // versuch 3: Eltern Verzeichnis
                            {
                                folderWithDll = Directory.GetParent(thisDll).ToString();
                                // Takes the parent of the assembly folder: for an assembly in
                                // C:\app\bin, the candidate becomes C:\app\picdb.dll.
                                folderWithDll = Directory.GetParent(folderWithDll).ToString();
                                folderWithDll = folderWithDll + @"\" + MiveniaDll;
                            }
                        }
                }
                catch (Exception e)
                {
                    Logger.Error("Problem finding mivenia dll: " + e.Message);
                }
                // This check covers the outcome of whichever of the first three attempts ran last.
                if (File.Exists(folderWithDll))
                {
                    dllLocation = folderWithDll;
                    Logger.Debug("using mivenia dll from " + folderWithDll);
                }
                else
                // versuch 4: registry
                {
                    // Opened read-only from HKEY_LOCAL_MACHINE; the key is closed again after the
                    // value is read.
                    var rku = Registry.LocalMachine.OpenSubKey(MiveniaRegistryKey, false);
                    if (rku != null)
                    {
                        dllLocation =
                            rku.GetValue(RegKeyProgrammverzeichnis) as string;

                        if (String.IsNullOrEmpty(dllLocation))
                        {
                            Logger.Debug("no mivenia dll path in registry found ");
                        }
                        else
                        {
                            // The registry value holds a folder without a trailing separator, so
                            // exactly one backslash is inserted before the file name.
                            dllLocation = dllLocation + "\\" + MiveniaDll;
                            Logger.Debug("using mivenia dll from registry: " + dllLocation);
                        }
                        rku.Close();
                    }
                    else
                    {
                        Logger.Debug("no mivenia dll path in registry found ");
                    }
                }
                // The folder of the library is also where pixin.exe is looked up below.
                var frameworkFolder = Path.GetDirectoryName(dllLocation);
                // The registry path is not checked when it is built; this final File.Exists covers
                // every source alike.
                if (!File.Exists(dllLocation) ||
                    String.IsNullOrEmpty(frameworkFolder))
                {
                    Logger.Error("unable to locate mivenia dll");
                    throw new Exception(
                        "Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " + Environment.NewLine +
                        Environment.NewLine + "Diese Datei muss entweder selben Verzeichnis wie melviLia.exe liegen " +
                        Environment.NewLine + "a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei melviLia.exe.config geben, der den Pfad der Datei enthält" +
                        Environment.NewLine + "b) oder es muss die Datei ein Verzeichnis höber liegen, " +
                        Environment.NewLine + "c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnisdefiniert sein!");
                }
                // Set only after a successful lookup. If the method throws, PixinProgramPath keeps
                // its previous value.
                _pixinProgramPath = Path.Combine(frameworkFolder, PixinProgramName);
                Logger.Debug("using pixin from " + _pixinProgramPath);
                return dllLocation;
            }
        }

        /// <summary>
        /// Runs once, before the first use of any member, including the DllImport calls. The
        /// library is loaded here by its full path so that later calls bound by the bare name
        /// picdb.dll resolve to this already-loaded module. If no path is found, GetMiveniaPath
        /// throws, and every later access to this type fails with a TypeInitializationException.
        /// </summary>
        static MiveniaAccessLayer()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Any exception here escapes the constructor, so this type becomes unusable for
                // the rest of the process.
                var dllPath = GetMiveniaPath();
                // The module handle is not kept; the load only has to happen before the first
                // DllImport call binds picdb.dll by name.
                LoadLibraryEx(dllPath, IntPtr.Zero, LoadWithAlteredSearchPath);
            }
        }

        /// <summary>
        /// Writes the .pai file for one image through the native saveInfos and returns the expected
        /// full file name, or an empty string on any failure. An existing file is deleted first.
        /// The returned name is computed here from the image name, not reported by the native call.
        /// </summary>
        public static String WritePaiFile(string imageFileName, string paiPathName)
        {

            using (LogManager.GetTracer(Logger))
            {
                // The image's base name serves as the numeric ID in the file name; a path ending
                // in a separator yields an empty ID and is rejected.
                var imageID = Path.GetFileNameWithoutExtension(imageFileName);
                if (String.IsNullOrEmpty(imageID))
                {
                    Logger.Error("Problem beim Schreiben der PAI Datei " + paiPathName + " zum Bild " + imageFileName + " Leerer Dateinbame.");
                    return String.Empty;
                }
                // Left-pads to ten characters: "1234.jpg" gives "0000001234.pai". Base names of
                // ten or more characters are kept unchanged.
                string paiFileName = imageID.PadLeft(10, '0') + ".pai";
                paiFileName = Path.Combine(paiPathName, paiFileName);
                if (File.Exists(paiFileName))
                {
                    try
                    {
                        // Deleting first means that a leftover file cannot be mistaken for a fresh
                        // result. A file that cannot be deleted aborts the write with an empty
                        // result.
                        File.Delete(paiFileName);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(
                            "Problem beim Löschen der PAI Datei " + paiFileName + " zum Bild " + imageFileName + ": " +
                            e.Message);
                        return String.Empty;
                    }
                }
                // Any non-zero status counts as failure; the folder, not the built file name, is
                // passed to the native call.
                if (saveInfos(imageFileName, paiPathName) != 0)
                {
                    Logger.Error("Problem beim Schreiben der PAI Datei " + paiPathName + " zum Bild " + imageFileName);
                    return String.Empty;
                }
                return paiFileName;
            }
        }

        /// <summary>
        /// Thin traced pass-through to getPicAttr. The native status is returned unchanged, and
        /// callers in this class treat 0 as success. Every ref variable must be definitely assigned
        /// before the call, which is why each caller initialises the full set.
        /// </summary>
        public static int GetImgAttr(string path, ref string schlagworte, ref string kategorien, ref string orte,
            ref string personen, ref string datmade, ref string text, ref string autor,
            ref string kuenstler, ref string kunstTitel, ref string kunstDatum, ref string einfuegeDatum,
            ref int blitz, ref int farbe, ref string marke, ref string modell, ref string zeit, ref string blende,
            ref string fokus, ref string belichtung, ref string brennweite, ref string extension, ref string resolution,
            ref string iptcAutor, ref string iptcCaption, ref string iptcInfos, ref string iptcAutorname, ref string iptcTitel,
            ref string iptcRights, ref string iptcSource, ref string iptcObjectname, ref string iptcCity, ref string iptcState,
            ref string iptcCounty, ref string iptcCode, ref string iptcCopyright,
            ref string origfilename, ref string iso, ref int iptcUrgency,
            ref int bytes, ref Int64 id, ref int src, ref int magAlb, ref int diaBild, ref int mark, ref int order,
            ref int countDubletten, ref Int64 idWebuser, ref Int64 nIsRaw, ref Int64 idGruppe, ref Int64 isSpecial, ref Int64 favorit,
            ref Int64 hasGPSData)
        {
            using (LogManager.GetTracer(Logger))
            {
                return getPicAttr(path, ref schlagworte, ref kategorien, ref orte,
                                  ref personen, ref datmade, ref text, ref autor,
                                  ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum,
                                  ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende,
                                  ref fokus, ref belichtung, ref brennweite, ref extension, ref resolution,
                                  ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel,
                                  ref iptcRights, ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState,
                                  ref iptcCounty, ref iptcCode, ref iptcCopyright,
                                  ref origfilename, ref iso, ref iptcUrgency,
                                  ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDubletten,
                                  ref idWebuser, ref nIsRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData);
            }

        }

        // param: path gibt den vollqualifizierten pfad + filenamen zu einem bild an
        public static bool IsRawImage(string path, out string origfilename)
        {
            // Of all the attributes, only nIsRaw and origfilename are used. The rest are dummies
            // that the positional native signature requires.
            using (LogManager.GetTracer(Logger))
            {
                string schlagworte = "";
                string kategorien = "";
                string orte = "";
                string personen = "";
                string datmade = "";
                string text = "";
                string autor = "";
                string kuenstler = "";
                string kunstTitel = "";
                string kunstDatum = "";
                string einfuegeDatum = "";
                int blitz = 0;
                int farbe = 0;
                string marke = "";
                string modell = "";
                string zeit = "";
                string blende = "";
                string fokus = "";
                string belichtung = "";
                string brennweite = "";
                string extension = "";
                string resolution = "";
                string iptcAutor = "";
                string iptcCaption = "";
                string iptcInfos = "";
                string iptcAutorname = "";
                string iptcTitel = "";
                string iptcRights = "";
                string iptcSource = "";
                string iptcObjectname = "";
                string iptcCity = "";
                string iptcState = "";
                string iptcCounty = "";
                string iptcCode = "";
                string iptcCopyright = "";
                string iso = "";
                int iptcUrgency = 0;
                int bytes = 0;
                Int64 id = 0;
                Int32 src = 0;
                Int32 magAlb = 0;
                Int32 diaBild = 0;
                Int32 mark = 0;
                Int32 order = 0;
                Int32 countDubletten = 0;
                Int64 idWebuser = 0;
                Int64 idGruppe = 0;
                Int64 isSpecial = 0;
                Int64 nIsRaw = 0;
                Int64 favorit = 0;
                Int64 hasGPSData = 0;
                // The out parameter must be assigned before it is passed by ref and before the
                // failure return, so it starts empty. On failure the caller gets whatever the
                // native call left in it.
                origfilename = String.Empty;
                if (GetImgAttr(path, ref schlagworte, ref kategorien, ref orte,
                               ref personen, ref datmade, ref text, ref autor,
                               ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum,
                               ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende,
                               ref fokus, ref belichtung, ref brennweite, ref extension, ref resolution,
                               ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel,
                               ref iptcRights, ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState,
                               ref iptcCounty, ref iptcCode, ref iptcCopyright,
                               ref origfilename, ref iso, ref iptcUrgency,
                               ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDubletten,
                               ref idWebuser, ref nIsRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData) == 0)
                {
                    // Any non-zero raw flag counts as a raw image; on a failed read the method
                    // logs a warning and returns false, so failure and "not raw" look the same to
                    // the caller.
                    return nIsRaw != 0;
                }
                Logger.Warn("Problem beim Ermitteln von Daten zu " + path);
                return false;
            }
        }

        /// <summary>
        /// Reads the author attribute of one picture and returns it with commas replaced by spaces,
        /// or an empty string when the attribute read fails.
        /// </summary>
        public static String GetImageAutor(String path)
        {
            using (LogManager.GetTracer(Logger))
            {
                string schlagworte = "";
                string kategorien = "";
                string orte = "";
                string personen = "";
                string datmade = "";
                string text = "";
                string autor = "";
                string kuenstler = "";
                string kunstTitel = "";
                string kunstDatum = "";
                string einfuegeDatum = "";
                int blitz = 0;
                int farbe = 0;
                string marke = "";
                string modell = "";
                string zeit = "";
                string blende = "";
                string fokus = "";
                string belichtung = "";
                string brennweite = "";
                string extension = "";
                string resolution = "";
                string iptcAutor = "";
                string iptcCaption = "";
                string iptcInfos = "";
                string iptcAutorname = "";
                string iptcTitel = "";
                string iptcRights = "";
                string iptcSource = "";
                string iptcObjectname = "";
                string iptcCity = "";
                string iptcState = "";
                string iptcCounty = "";
                string iptcCode = "";
                string iptcCopyright = "";
                string iso = "";
                string origfilename = "";
                int iptcUrgency = 0;
                int bytes = 0;
                Int64 id = 0;
                Int32 src = 0;
                Int32 magAlb = 0;
                Int32 diaBild = 0;
                Int32 mark = 0;
                Int32 order = 0;
                Int32 countDubletten = 0;
                Int64 idWebuser = 0;
                Int64 idGruppe = 0;
                Int64 isSpecial = 0;
                Int64 nIsRaw = 0;
                Int64 favorit = 0;
                Int64 hasGPSData = 0;
                if (GetImgAttr(path, ref schlagworte, ref kategorien, ref orte,
                               ref personen, ref datmade, ref text, ref autor,
                               ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum,
                               ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende,
                               ref fokus, ref belichtung, ref brennweite, ref extension, ref resolution,
                               ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel,
                               ref iptcRights, ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState,
                               ref iptcCounty, ref iptcCode, ref iptcCopyright,
                               ref origfilename, ref iso, ref iptcUrgency,
                               ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDubletten,
                               ref idWebuser, ref nIsRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData) == 0)
                {
                    // Trace: an author value of "A,B" is returned as "A B". The guard avoids
                    // calling Replace on an empty or null value.
                    if (!String.IsNullOrEmpty(autor))
                    {
                        autor = autor.Replace(',', ' ');
                    }
                    return autor;
                }
                Logger.Warn("Problem beim Ermitteln von Daten zu " + path);
                return "";
            }
        }

        /// <summary>
        /// Returns the stored original file name, the given path itself when no original name is
        /// stored, or an empty string when the read fails. Callers can therefore tell failure from
        /// success by the empty result.
        /// </summary>
        public static String GetImageOrigfileName(String path)
        {
            using (LogManager.GetTracer(Logger))
            {
                string schlagworte = "";
                string kategorien = "";
                string orte = "";
                string personen = "";
                string datmade = "";
                string text = "";
                string autor = "";
                string kuenstler = "";
                string kunstTitel = "";
                string kunstDatum = "";
                string einfuegeDatum = "";
                int blitz = 0;
                int farbe = 0;
                string marke = "";
                string modell = "";
                string zeit = "";
                string blende = "";
                string fokus = "";
                string belichtung = "";
                string brennweite = "";
                string extension = "";
                string resolution = "";
                string iptcAutor = "";
                string iptcCaption = "";
                string iptcInfos = "";
                string iptcAutorname = "";
                string iptcTitel = "";
                string iptcRights = "";
                string iptcSource = "";
                string iptcObjectname = "";
                string iptcCity = "";
                string iptcState = "";
                string iptcCounty = "";
                string iptcCode = "";
                string iptcCopyright = "";
                string iso = "";
                string origfilename = "";
                int iptcUrgency = 0;
                int bytes = 0;
                Int64 id = 0;
                Int32 src = 0;
                Int32 magAlb = 0;
                Int32 diaBild = 0;
                Int32 mark = 0;
                Int32 order = 0;
                Int32 countDubletten = 0;
                Int64 idWebuser = 0;
                Int64 idGruppe = 0;
                Int64 isSpecial = 0;
                Int64 nIsRaw = 0;
                Int64 favorit = 0;
                Int64 hasGPSData = 0;
                if (GetImgAttr(path, ref schlagworte, ref kategorien, ref orte,
                               ref personen, ref datmade, ref text, ref autor,
                               ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum,
                               ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende,
                               ref fokus, ref belichtung, ref brennweite, ref extension, ref resolution,
                               ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel,
                               ref iptcRights, ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState,
                               ref iptcCounty, ref iptcCode, ref iptcCopyright,
                               ref origfilename, ref iso, ref iptcUrgency,
                               ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDubletten,
                               ref idWebuser, ref nIsRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData) == 0)
                {
                    if (!String.IsNullOrEmpty(origfilename))
                    {
                        return origfilename;
                    }
                    return path;
                }
                Logger.Warn("Problem beim Ermitteln von Daten zu " + path);
                return "";
            }
        }

        /// <summary>
        /// The native status is ignored and the count starts at 0, so both a failed call and a
        /// thrown exception, such as a missing entry point, yield 0 after logging.
        /// </summary>
        public static int AnzahlMakiert
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    int anzahl = 0;
                    try
                    {
                        getCountMarked(ref anzahl);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Access count marked: " + e.Message);
                    }
                    return anzahl;
                }
            }
        }

        /// <summary>
        /// Same pattern as AnzahlMakiert, limited to marked pictures that share an original file
        /// name; failures yield 0.
        /// </summary>
        public static int AnzahlDoppelteOriginalDateinamen
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    int anzahl = 0;
                    try
                    {
                        getCountOrigfilenameDuplicateInMarks(ref anzahl);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Access count marked: " + e.Message);
                    }
                    return anzahl;
                }
            }
        }

        /// <summary>
        /// Returns the native connect status unchanged. The credentials are stored before the call,
        /// whatever its outcome, so a later ErzeugeVariante passes them to pixin.exe either way.
        /// </summary>
        public static int ConnectToDb(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                _user = user;
                _password = pass;
                int erg = WebConnectToDB(user, pass);
                return erg;
            }
        }

        /// <summary>
        /// Maps a mode to the flat list extern. The default branch handles Kategorien and its
        /// alias, as well as any other value, so the result is never null.
        /// </summary>
        private static ListfunktionsDelegate ListFunktion(DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (modus)
                {
                    case DbFunktion.Schlagworte:
                        return GetWortList;
                    case DbFunktion.Orte:
                        return GetOrtList;
                    default:
                        return GetKategorienList;
                }
            }
        }

        /// <summary>
        /// Scope guard for the native list-length limit. Constructing it lifts the limit and
        /// Dispose restores it, so a using block switches the limit back on even when the enclosed
        /// call throws.
        /// </summary>
        private class MaxListCountIgnorer : IDisposable
        {
            #region Implementation of IDisposable

            public MaxListCountIgnorer()
            {
                IgnoreMaxListLen(1);
            }

            public void Dispose()
            {
                IgnoreMaxListLen(0);
            }

            #endregion
        }

        /// <summary>
        /// Builds the category subtree below n depth-first. The node's text is the prefix for the
        /// child query, each non-blank tilde-separated entry becomes a trimmed child node, and each
        /// child is expanded recursively. Trace: a result of "A~ B ~~" adds children "A" and "B"
        /// and then queries each of them.
        /// </summary>
        private static void ExpandTreeKategorien(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                var result = "";
                GetKategoriebaum(ref result, n.Text);
                if (result.Length > 0)
                {
                    var divs = result.Split('~');
                    foreach (var s in divs)
                    {
                        if (s.Trim().Length > 0)
                        {
                            var newNode = new TreeNode(s.Trim());
                            n.Nodes.Add(newNode);
                            ExpandTreeKategorien(newNode);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same depth-first expansion as ExpandTreeKategorien, using the location tree extern.
        /// </summary>
        private static void ExpandTreeOrte(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                var result = "";
                GetOrtbaum(ref result, n.Text);
                if (result.Length > 0)
                {
                    var divs = result.Split('~');
                    foreach (var s in divs)
                    {
                        if (s.Trim().Length > 0)
                        {
                            var newNode = new TreeNode(s.Trim());
                            n.Nodes.Add(newNode);
                            ExpandTreeOrte(newNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first expansion as ExpandTreeKategorien, using the keyword tree extern.
        /// </summary>
        private static void ExpandTreeWorte(TreeNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                var result = "";
                GetWortbaum(ref result, n.Text);
                if (result.Length > 0)
                {
                    var divs = result.Split('~');
                    foreach (var s in divs)
                    {
                        if (s.Trim().Length > 0)
                        {
                            var newNode = new TreeNode(s.Trim());
                            n.Nodes.Add(newNode);
                            ExpandTreeWorte(newNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazy iterator: nothing is fetched until enumeration starts. The limit guard stays active
        /// across the yields and is released only when enumeration finishes or the enumerator is
        /// disposed, which foreach does. Empty entries are not filtered out: an empty result yields
        /// one empty string, and "A~" yields "A" and then "".
        /// </summary>
        public static IEnumerable<string> Kategorien
        {
            get
            {
                var fkt = ListFunktion(DbFunktion.Kategorien);
                using (new MaxListCountIgnorer())
                {
                    string sliste = "";
                    fkt(ref sliste, "");
                    string[] fullListe = sliste.Split('~');
                    foreach (var s in fullListe)
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as Kategorien: one native call with an empty prefix and the limit
        /// lifted, split on '~', with empty entries included.
        /// </summary>
        public static IEnumerable<string> Schlagworte
        {
            get
            {
                var fkt = ListFunktion(DbFunktion.Schlagworte);

                using (new MaxListCountIgnorer())
                {
                    string sliste = "";
                    fkt(ref sliste, "");
                    string[] fullListe = sliste.Split('~');
                    foreach (var s in fullListe)
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as Kategorien, for locations; the limit stays lifted until the
        /// enumeration is completed or disposed.
        /// </summary>
        public static IEnumerable<string> Orte
        {
            get
            {
                var fkt = ListFunktion(DbFunktion.Orte);

                using (new MaxListCountIgnorer())
                {
                    string sliste = "";
                    fkt(ref sliste, "");
                    string[] fullListe = sliste.Split('~');
                    foreach (var s in fullListe)
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// Null until the static constructor has run GetMiveniaPath. Reading this property
        /// triggers the constructor, so it is always set when read.
        /// </summary>
        public static string PixinProgramPath
        {
            get { return _pixinProgramPath; }
        }

        /// <summary>
        /// Rebuilds tv as a single root named after the mode. The root's first level comes from the
        /// flat list, with empty entries skipped, and each first-level node is then expanded
        /// recursively through the matching tree extern. The ref on tv is never used to replace the
        /// view; only its nodes change.
        /// </summary>
        public static void FillTree(ref TreeView tv, DbFunktion modus)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing first means that repeated calls replace the tree instead of appending a
                // second root.
                tv.Nodes.Clear();
                TreeNode tn = null;
                switch (modus)
                {
                    case DbFunktion.Orte:
                        tn = new TreeNode("Orte");
                        break;
                    case DbFunktion.Kategorien:
                        tn = new TreeNode("Kategorien");
                        break;
                    case DbFunktion.Schlagworte:
                        tn = new TreeNode("Schlagworte");
                        break;
                }
                if (tn != null)
                {
                    tv.Nodes.Add(tn);
                }
                // For Kategorien this is the flat category list, so every category appears at the
                // first level and is then expanded below itself as well.
                var fkt = ListFunktion(modus);

                if (fkt != null)
                {
                    string sliste = "";
                    // Only the flat-list fetch runs with the limit lifted; the recursive
                    // expansions below run after the guard has been disposed.
                    using (new MaxListCountIgnorer())
                    {
                        fkt(ref sliste, "");
                    }
                    string[] fullListe = sliste.Split('~');
                    foreach (var s in fullListe)
                    {
                        if (s.Length > 0)
                        {
                            var n = new TreeNode(s);
                            if (tn != null)
                            {
                                tn.Nodes.Add(n);
                            }
                        }
                    }
                    if (tn != null)
                    {
                        // Children added during expansion go to n.Nodes, not to tn.Nodes, so this
                        // enumeration over the root's collection is not changed while it runs.
                        foreach (TreeNode n in tn.Nodes)
                        {
                            switch (modus)
                            {
                                case DbFunktion.Kategorien:
                                    ExpandTreeKategorien(n);
                                    break;
                                case DbFunktion.Orte:
                                    ExpandTreeOrte(n);
                                    break;
                                case DbFunktion.Schlagworte:
                                    ExpandTreeWorte(n);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all marks through the native call; returns true only for status 0. Exceptions are
        /// logged and give false.
        /// </summary>
        public static bool MarkierungenEntfernen()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool erg = false;
                try
                {
                    int sqlErg = clearMarks();
                    erg = (sqlErg == 0);
                }
                catch (Exception e)
                {
                    Logger.Error("Erfragen der Markierungen: " + e.Message);
                }
                return erg;
            }
        }

        /// <summary>
        /// Groups the currently marked pictures natively; returns true only for status 0, and
        /// exceptions are logged and give false.
        /// </summary>
        public static bool MarkierungenGruppieren()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool erg = false;
                try
                {
                    int sqlErg = MarkierteGruppieren();
                    erg = (sqlErg == 0);
                }
                catch (Exception e)
                {
                    Logger.Error("Markierungen gruppieren: " + e.Message);
                }
                return erg;
            }
        }

        /// <summary>
        /// Erstellen von IPTC-Daten aus dem Transfer
        /// </summary>
        public static void MarkierteBeschriften(string beschreibung,
                                                 string orte,
                                                 string personen,
                                                 string schlagworte,
                                                 string kategorien,
                                                 string datum)
        {
            // Each HKCU setting is read first so it can be written back after the native call.
            // AI_Webuser is forced to 0 and AI_EXIF to "ja" for this run, and the remaining six
            // take the arguments.
            using (LogManager.GetTracer(Logger))
            {
                var nUser = RegistryAccessor.HKCUReadInt(PicdbRegistryKey, AiWebuser);
                var nExif = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiEXIF);
                var pDatum = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiDatum);
                var pBeschreibung = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiBeschreibung);
                var pKategorien = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiKategorien);
                var pOrte = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiOrte);
                var pPersonen = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiPersonen);
                var pSchlagworte = RegistryAccessor.HKCUReadString(PicdbRegistryKey, AiSchlagworte);

                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiWebuser, 0);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiEXIF, "ja");
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiDatum, datum);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiBeschreibung, beschreibung);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiKategorien, kategorien);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiOrte, orte);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiPersonen, personen);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiSchlagworte, schlagworte);
                // Beschreiben-Methode ausführen
                markierteBeschriften();
                // vorherige Werte zurückschreiben
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiWebuser, nUser);
                // The restore runs in the same order as the overwrite. The native call's return
                // value is not inspected, so this method reports nothing back to the caller.
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiEXIF, nExif);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiDatum, pDatum);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiBeschreibung, pBeschreibung);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiKategorien, pKategorien);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiOrte, pOrte);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiPersonen, pPersonen);
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, AiSchlagworte, pSchlagworte);
            }
        }

        /// <summary>
        /// Exceptions from the native call are logged and swallowed, and the native status is not
        /// returned, so the caller gets no success signal.
        /// </summary>
        public static void Bildmarkieren(string path, bool mark)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    BildMarkieren(path, mark ? 1 : 0);
                }
                catch (Exception e)
                {
                    Logger.Error("Bildmarkieren: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Escapes one value for use inside double quotes on a Windows command line. Backslashes
        /// before a quote are doubled and the quote is escaped: a"b becomes a\"b, and x\" becomes
        /// x\\\". Trailing backslashes are doubled so that the closing quote added by the caller
        /// stays a quote: C:\dir\ becomes C:\dir\\. Null and empty values are returned unchanged.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        /// <summary>
        /// Reads the source picture's attributes and extends its keywords and categories with the
        /// new values. It then runs pixin.exe synchronously to register the variant file with those
        /// attributes, and with gruppieren it groups the source and the variant through the marks.
        /// It returns true only if both the attribute read and the tool succeed.
        /// </summary>
        public static bool ErzeugeVariante(string pathImageSource,
                                            string pathImageVariante,
                                            string neueKategorie,
                                            string neuesSchlagwort,
                                            bool gruppieren)
        {
            using (LogManager.GetTracer(Logger))
            {
                string schlagworte = "";
                string kategorien = "";
                string orte = "";
                string personen = "";
                string datmade = "";
                string text = "";
                string autor = "";
                string kuenstler = "";
                string kunstTitel = "";
                string kunstDatum = "";
                string einfuegeDatum = "";
                int blitz = 0;
                int farbe = 0;
                string marke = "";
                string modell = "";
                string zeit = "";
                string blende = "";
                string fokus = "";
                string belichtung = "";
                string brennweite = "";
                string extension = "";
                string resolution = "";
                string iptcAutor = "";
                string iptcCaption = "";
                string iptcInfos = "";
                string iptcAutorname = "";
                string iptcTitel = "";
                string iptcRights = "";
                string iptcSource = "";
                string iptcObjectname = "";
                string iptcCity = "";
                string iptcState = "";
                string iptcCounty = "";
                string iptcCode = "";
                string iptcCopyright = "";
                string iso = "";
                string origfilename = "";
                int iptcUrgency = 0;
                int bytes = 0;
                Int64 id = 0;
                Int32 src = 0;
                Int32 magAlb = 0;
                Int32 diaBild = 0;
                Int32 mark = 0;
                Int32 order = 0;
                Int32 countDubletten = 0;
                Int64 idWebuser = 0;
                Int64 idGruppe = 0;
                Int64 isSpecial = 0;
                Int64 nIsRaw = 0;
                Int64 favorit = 0;
                Int64 hasGPSData = 0;
                if (GetImgAttr(pathImageSource, ref schlagworte, ref kategorien, ref orte,
                               ref personen, ref datmade, ref text, ref autor,
                               ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum,
                               ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende,
                               ref fokus, ref belichtung, ref brennweite, ref extension, ref resolution,
                               ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel,
                               ref iptcRights, ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState,
                               ref iptcCounty, ref iptcCode, ref iptcCopyright,
                               ref origfilename, ref iso, ref iptcUrgency,
                               ref bytes, ref id, ref src, ref magAlb, ref diaBild, ref mark, ref order, ref countDubletten,
                               ref idWebuser, ref nIsRaw, ref idGruppe, ref isSpecial, ref favorit, ref hasGPSData) == 0)
                {
                    // The existing marks are cleared so that only the source is marked before the
                    // tool runs; the later grouping then works on this fresh mark set.
                    if (gruppieren)
                    {
                        MarkierungenEntfernen();
                        Bildmarkieren(pathImageSource, true);
                    }
                    if (!String.IsNullOrEmpty(neuesSchlagwort))
                    {
                        // Values are comma-joined: existing keywords "A,B" plus "C" give "A,B,C".
                        // Duplicates are not checked.
                        if (String.IsNullOrEmpty(schlagworte))
                        {
                            schlagworte = neuesSchlagwort;
                        }
                        else
                        {
                            schlagworte = schlagworte + "," + neuesSchlagwort;
                        }
                    }
                    if (!String.IsNullOrEmpty(neueKategorie))
                    {
                        if (String.IsNullOrEmpty(kategorien))
                        {
                            kategorien = neueKategorie;
                        }
                        else
                        {
                            kategorien = kategorien + "," + neueKategorie;
                        }
                    }
                    // Each attribute becomes one option followed by its quoted, escaped value, and
                    // empty attributes are left out. With only a target path and keywords the
                    // result is -f "<path>" -s "<keywords>".
                    var parameters = "-f \"" + EscapeArgument(pathImageVariante) + "\"";
                    if (!String.IsNullOrEmpty(schlagworte))
                    {
                        parameters = parameters + " -s \"" + EscapeArgument(schlagworte) + "\"";
                    }
                    if (!String.IsNullOrEmpty(kategorien))
                    {
                        parameters = parameters + " -k \"" + EscapeArgument(kategorien) + "\"";
                    }
                    if (!String.IsNullOrEmpty(personen))
                    {
                        parameters = parameters + " -p \"" + EscapeArgument(personen) + "\"";
                    }
                    if (!String.IsNullOrEmpty(orte))
                    {
                        parameters = parameters + " -o \"" + EscapeArgument(orte) + "\"";
                    }
                    if (!String.IsNullOrEmpty(text))
                    {
                        parameters = parameters + " -t \"" + EscapeArgument(text) + "\"";
                    }
                    if (!String.IsNullOrEmpty(datmade))
                    {
                        parameters = parameters + " -d \"" + EscapeArgument(datmade) + "\"";
                    }
                    if (!String.IsNullOrEmpty(autor))
                    {
                        parameters = parameters + " -c \"" + EscapeArgument(autor) + "\"";
                    }
                    if (gruppieren)
                    {
                        parameters = parameters + " -m ";
                    }
                    // The credentials stored by ConnectToDb come first, then the fixed options -q
                    // y -T, then the attribute options. The window is hidden, and the call blocks
                    // until the tool exits.
                    ProcessStartInfo processInfo = new ProcessStartInfo(PixinProgramPath,
                                                                        " -U \"" + EscapeArgument(_user) + "\" -P \"" + EscapeArgument(_password) + "\" -q y -T " +
                                                                        parameters);
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Exceptions from starting the process, for example when the pixin path does
                    // not exist, are not caught here and propagate to the caller.
                    Process processMarkieren = Process.Start(processInfo);
                    processMarkieren.WaitForExit();
                    // Only exit code 0 counts as success. On any other code the method falls
                    // through to the error log and returns false.
                    if (processMarkieren.ExitCode == 0)
                    {
                        Logger.Info("Variante erstellt " + pathImageSource);
                        if (gruppieren)
                        {
                            Logger.Info("Variante gruppert");
                            // Grouping runs on the current marks, which include the source marked
                            // above. The marks are then cleared in both branches.
                            MarkierungenGruppieren();
                        }
                        MarkierungenEntfernen();
                        return true;
                    }
                }
                Logger.Error("Problem beim Erzeugen einer Variante zu " + pathImageSource);
                return false;
            }
        }

        /// <summary>
        /// True only when the native rights check returns 0 for the category tree right. The check
        /// runs again on every read.
        /// </summary>
        public static bool CurrentUserMayChangeKategoriebaum
        {
            get
            {
                return (hasCurrentUserRight("CLASSIC-USR-Kategoriebaum") == 0);
            }
        }
        /// <summary>
        /// Same native rights check as above, for the keyword tree right; 0 means the right is
        /// granted.
        /// </summary>
        public static bool CurrentUserMayChangeSchlagwortbaum
        {
            get
            {
                return (hasCurrentUserRight("CLASSIC-USR-Schlagwortbaum") == 0);
            }
        }
    }
}
