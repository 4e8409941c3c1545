/*
 * Static helpers with no shared state: they map structure-type names to StructureType, pack text
 * or an existing file into a ZIP archive holding one entry named SD.csv, check whether a string
 * looks like an e-mail address, and enable or disable a whole Windows Forms control tree.
 */
namespace com.mivenia.thesaurus.tools
{
    using global::com.mivenia.thesaurus.com.mivenia.thesaurus;

    using ICSharpCode.SharpZipLib.Zip;


    public static class Globals
    {

        public static StructureType ConvertFromString(string input)
        {
            // Matching is case-sensitive and accepts only the listed spellings, with and without a
            // space or plural ending; "schlagwortbaum" in lower case is rejected.
            switch (input)
            {
                case "SchlagwortBaum":
                case "Schlagwortbaum":
                    return StructureType.SchlagwortBaum;

                case "OrtBaum":
                case "Ortbaum":
                    return StructureType.OrtBaum;

                case "KategorieBaum":
                case "Kategoriebaum":
                    return StructureType.KategorieBaum;

                case "Synonymkette Schlagwort":
                case "SynonymketteSchlagwort":
                case "Synonymkette Schlagworte":
                case "SynonymketteSchlagworte":
                    return StructureType.SynonymketteSchlagwort;

                case "Synonymkette Ort":
                case "SynonymketteOrt":
                case "Synonymkette Orte":
                case "SynonymketteOrte":
                    return StructureType.SynonymketteOrt;

                case "Synonymkette Kategorie":
                case "SynonymketteKategorie":
                case "Synonymkette Kategorien":
                case "SynonymketteKategorien":
                    return StructureType.SynonymketteKategorie;

                // A null input also lands here, because a switch on a null string falls through to
                // default.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// packt einen Textdateiinhalt in eine ZIP-Datei
        /// </summary>
        /// <param name="content">Textinhalt</param>
        /// <param name="destinationFileName">Dateiname in das gepackt erstellt werden soll</param>
        public static void ZipContentToFile(string content, string destinationFileName)
        {
            // File.Create overwrites any existing file at the destination.
            using (ZipOutputStream zipOutputStream = new ZipOutputStream(System.IO.File.Create(destinationFileName)))
            {
                // Level 9 is SharpZipLib's strongest and slowest compression.
                zipOutputStream.SetLevel(9);

                // The entry name is fixed, so the archive always contains SD.csv whatever the
                // destination is called.
                ZipEntry entry = new ZipEntry("SD.csv");
                entry.DateTime = System.DateTime.Now;

                zipOutputStream.PutNextEntry(entry);

                // UTF8Encoding keeps every character, umlauts included, so such text is
                // preserved in the archive.
                var encoder = new System.Text.UTF8Encoding(false);
                byte[] buffer = encoder.GetBytes(content);

                zipOutputStream.Write(buffer, 0, buffer.Length);
                // Finish writes the ZIP central directory; without it the archive cannot be read.
                zipOutputStream.Finish();
                zipOutputStream.Close();
            }
        }

        /// <summary>
        /// packt eine gegebene Datei in eine ZIP-Datei (überschreibt die Datei)
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        public static void ZipFile(string fileName)
        {
            // The archive is built in a temporary file first, because the source is read and then
            // replaced under the same name.
            var zipName = System.IO.Path.GetTempFileName();
            using (
                ZipOutputStream outputStream =
                    new ZipOutputStream(System.IO.File.Create(zipName)))
            {
                outputStream.SetLevel(9);
                ZipEntry entry = new ZipEntry("SD.csv");
                entry.DateTime = System.DateTime.Now;

                outputStream.PutNextEntry(entry);
                byte[] buffer = System.IO.File.ReadAllBytes(fileName);

                outputStream.Write(buffer, 0, buffer.Length);
                outputStream.Finish();
                outputStream.Close();
            }

            // The original is deleted before the move, since File.Move does not overwrite an
            // existing target.
            System.IO.File.Delete(fileName);
            System.IO.File.Move(zipName, fileName);
        }

        /// <summary>
        /// http://msdn.microsoft.com/de-de/library/01escwtf.aspx
        /// </summary>
        public static bool IsEmail(string inputEmail)
        {
            if (!string.IsNullOrEmpty(inputEmail))
            {
                var re = new System.Text.RegularExpressions.Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                if (re.IsMatch(inputEmail))
                {
                    return (true);
                }
            }

            return (false);
        }

        public static void EnableControltree(System.Windows.Forms.Control c, bool b)
        {
            c.Enabled = b;
            // PictureBox and DataGridView are also hidden or shown, not only greyed out.
            if (c is System.Windows.Forms.PictureBox) { c.Visible = b; }
            if (c is System.Windows.Forms.DataGridView) { var dgv = ((System.Windows.Forms.DataGridView)c); dgv.Visible = b; }
            // Recursion walks every descendant depth-first, so nested panels receive the same
            // state.
            foreach (System.Windows.Forms.Control Child in c.Controls)
            {
                EnableControltree(Child, b);
            }
        }
    }
}
