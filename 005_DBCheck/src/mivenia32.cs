/*
 * Declares the picdb.dll entry points that DBCheck needs: connecting, deleting a picture by id,
 * listing stored picture paths, and reading a picture's attributes. getImgAttr wraps the private
 * getPicAttr import. It supplies a local for each of the many native slots and copies a small set
 * of them into the caller's reference parameters. Those are written only when the native call
 * returns 0, and every other reference parameter comes back as it was passed in.
 */
using System;
using System.Runtime.InteropServices;

namespace mivenia
{
    /// <summary>
    /// Managed zugriff auf die funktionen der picdb.dll, die DBCheck braucht
    /// </summary>
    public static class mivenia32
    {
        /// <summary>
        /// Every import in this class binds to this library name.
        /// </summary>
        private const string MiveniaDll = "picdb.dll";

        #region extern function imports ---------------------------------------------------------------

        /// <summary>
        /// SetLastError lets callers read the native error code through Marshal.GetLastWin32Error
        /// right after these calls.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "WebConnectToDB")]
        public static extern int ConnectToDB(string user, string password);
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "deleteImage")]
        public static extern int DeleteImage(uint id);
        /// <summary>
        /// holt die gespeicherten pfade aller bilder
        /// </summary>
        /// <param name="values">angeginanderger tilda (~) separierter string</param>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getBildDateien")]
        public static extern int getBildDateien([MarshalAs(UnmanagedType.LPStr)]ref string values);

        /// <summary>
        /// The native signature is matched by position, so the order and types of these parameters
        /// must match the export exactly. Each LPStr ref string is marshalled in and back out as an
        /// ANSI string.
        /// </summary>
        [DllImport(MiveniaDll, SetLastError = true, EntryPoint = "getPicAttr")]
        private static extern int getPicAttr(string path,
            [MarshalAs(UnmanagedType.LPStr)]ref string schlagworte, [MarshalAs(UnmanagedType.LPStr)]ref string kategorien,
            [MarshalAs(UnmanagedType.LPStr)]ref string orte, [MarshalAs(UnmanagedType.LPStr)]ref string personen,
            [MarshalAs(UnmanagedType.LPStr)]ref string datmade, [MarshalAs(UnmanagedType.LPStr)]ref string text,
            [MarshalAs(UnmanagedType.LPStr)]ref string autor, [MarshalAs(UnmanagedType.LPStr)]ref string kuenstler,
            [MarshalAs(UnmanagedType.LPStr)]ref string kunstTitel, [MarshalAs(UnmanagedType.LPStr)]ref string kunstDatum,
            [MarshalAs(UnmanagedType.LPStr)]ref string einfuegeDatum, ref int blitz, ref int farbe,
            [MarshalAs(UnmanagedType.LPStr)]ref string marke, [MarshalAs(UnmanagedType.LPStr)]ref string modell,
            [MarshalAs(UnmanagedType.LPStr)]ref string zeit, [MarshalAs(UnmanagedType.LPStr)]ref string blende,
            [MarshalAs(UnmanagedType.LPStr)]ref string fokus, [MarshalAs(UnmanagedType.LPStr)]ref string belichtung,
            [MarshalAs(UnmanagedType.LPStr)]ref string brennweite, [MarshalAs(UnmanagedType.LPStr)]ref string extension,
            [MarshalAs(UnmanagedType.LPStr)]ref string resolution, [MarshalAs(UnmanagedType.LPStr)]ref string iptcAutor,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCaption, [MarshalAs(UnmanagedType.LPStr)]ref string iptcInfos,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcAutorname, [MarshalAs(UnmanagedType.LPStr)]ref string iptcTitel,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcRights, [MarshalAs(UnmanagedType.LPStr)]ref string iptcSource,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcObjectname, [MarshalAs(UnmanagedType.LPStr)]ref string iptcCity,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcState, [MarshalAs(UnmanagedType.LPStr)]ref string iptcCounty,
            [MarshalAs(UnmanagedType.LPStr)]ref string iptcCode, [MarshalAs(UnmanagedType.LPStr)]ref string iptcCopyright,
            [MarshalAs(UnmanagedType.LPStr)]ref string origfilename, [MarshalAs(UnmanagedType.LPStr)]ref string iso,
            ref int iptcUrgency, ref int bytes, ref long id, ref int src, ref int magAlb, ref int diaBild, ref int mark,
            ref int order, ref int countDoubletten, ref Int64 nIdWebuser, ref Int64 nIsRaw, ref Int64 nIdGruppe,
            ref Int64 nIsSpecial, ref Int64 favorit, ref Int64 hasGPSData);

        #endregion

        /// <summary>
        /// Liest die archivdaten eines bildes (gespeicherter name wie "A1234.tif"); 0 = gefunden.
        /// Gefuellt werden die felder, die die archivdaten tragen, und die bild-id.
        /// </summary>
        public static int getImgAttr(string path, ref string desk, ref string cat, ref string place, ref string bez,
            ref string imgDat, ref string kopf, ref string bes, ref string action, ref string takenAt, ref string transDat,
            ref string einfDat, ref int zoom, ref int imgType, ref string transUser, ref string exLib, ref string vh,
            ref string vv, ref string vf, ref string rh, ref string rv, ref string rf, ref string ro, ref string gh,
            ref string gv, ref string gf, ref string go, ref string ngh, ref string ngv, ref string ngf, ref string ngo,
            ref string posX, ref string posY, ref string korr, ref string rotAngl, ref string eprel, ref string epWsRel,
            ref string kz, ref int publ, ref int extPubl, ref long nrInCat, ref int attr1, ref int attr2, ref int attr3,
            ref int attr4, ref int attr5, ref long exList, ref long imgId, ref long lAttr)
        {
            // These strings start empty, so each one is passed in as an empty string instead of a
            // null pointer.
            string schlagworte = "", kategorien = "", orte = "", personen = "", datmade = "", text = "", autor = "",
                kuenstler = "", kunstTitel = "", kunstDatum = "", einfuegeDatum = "", s = "";
            // One int local, i, and one Int64 local, l, are handed to every slot of that type that
            // is not read afterwards, and the string local s fills every such string slot. Each
            // later write overwrites the earlier ones.
            int i = 0;
            long id = 0, l = 0;
            // The order of the arguments follows the import: eleven named strings, two ints,
            // twenty-five strings, two ints, the id, seven ints, then six Int64 slots.
            int rc = getPicAttr(path, ref schlagworte, ref kategorien, ref orte, ref personen, ref datmade, ref text,
                ref autor, ref kuenstler, ref kunstTitel, ref kunstDatum, ref einfuegeDatum, ref i, ref i,
                ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s,
                ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref i, ref i, ref id, ref i, ref i, ref i,
                ref i, ref i, ref i, ref l, ref l, ref l, ref l, ref l, ref l);
            // A return code of 0 means the picture was found; on any other code none of the
            // caller's parameters is touched.
            if (rc == 0)
            {
                // If a null comes back from the native side, it is turned into an empty string, so
                // callers never see null in these fields.
                desk = schlagworte ?? "";
                cat = kategorien ?? "";
                place = orte ?? "";
                bez = personen ?? "";
                imgDat = datmade ?? "";
                kopf = text ?? "";
                einfDat = einfuegeDatum ?? "";
                // imgId receives the picture id that the native call wrote into id.
                imgId = id;
            }
            // The native return code is passed through unchanged.
            return rc;
        }
    }
}
