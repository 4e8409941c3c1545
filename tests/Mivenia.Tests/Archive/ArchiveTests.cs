/*
 * Drives the picture archive through the static MiveniaAccessLayer. Each test logs in afresh,
 * imports a generated JPEG with the pixin.exe command line, and checks what the layer reports:
 * login results, the keyword tree and categories, mark counts, one picture's attributes, and
 * variant creation. Importieren finds the new archive file by comparing folder listings before and
 * after the import, then hands the other calls a copy placed in the registry's TempDir.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.transfer.core;
using Xunit;
using Assert = Xunit.Assert;

namespace Mivenia.Tests.Archive
{
    /// <summary>
    /// The archive through MiveniaAccessLayer, as the programs reach it, against the stand-in.
    /// </summary>
    public class ArchiveTests
    {
        /// <summary>
        /// Folder where the archive stores imported pictures; Importieren compares its listings to
        /// find the one file an import added.
        /// </summary>
        private static readonly string Bilder = Path.Combine(TestArchive.Bin, "archiv", "bilder");

        /// <summary>
        /// xUnit builds a new instance for every test, so each test reinstalls the archive and must
        /// get 0 from ConnectToDb before it runs.
        /// </summary>
        public ArchiveTests()
        {
            TestArchive.Install();
            Assert.Equal(0, MiveniaAccessLayer.ConnectToDb(TestArchive.User, TestArchive.Password));
        }

        /// <summary>Imports a picture with pixin.exe; returns its name as the main program puts it into TempDir.</summary>
        private static string Importieren(params string[] optionen)
        {
            // A blank 16×12 bitmap under a unique temporary name, so repeated imports never
            // collide.
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            using (var bild = new Bitmap(16, 12))
                bild.Save(datei, ImageFormat.Jpeg);
            string[] vorher = Directory.GetFiles(Bilder);
            TestArchive.Run(MiveniaAccessLayer.PixinProgramPath, "-U admin -P geheim -q y -T -f \"" + datei + "\" " + string.Join(" ", optionen));
            // Single requires the import to have added exactly one file; it throws if none or more
            // than one appeared.
            string gespeichert = Directory.GetFiles(Bilder).Except(vorher).Single();
            string temp = RegistryAccessor.HKCUReadString(@"Software\VB and VBA Program Settings\PictureDB\picdb", "TempDir");
            // The copy keeps the stored name with its first character replaced by x: a stored
            // A5.jpg, for example, becomes x5.jpg in TempDir.
            string imTemp = Path.Combine(temp, "x" + Path.GetFileName(gespeichert).Substring(1));
            File.Copy(gespeichert, imTemp, true);
            return imTemp;
        }

        [Fact]
        public void LoginRefusesAWrongPassword()
        {
            // A wrong password and an unknown user must both give a non-zero result, and a correct
            // login afterwards must still give 0.
            Assert.NotEqual(0, MiveniaAccessLayer.ConnectToDb(TestArchive.User, "falsch"));
            Assert.NotEqual(0, MiveniaAccessLayer.ConnectToDb("niemand", TestArchive.Password));
            Assert.Equal(0, MiveniaAccessLayer.ConnectToDb(TestArchive.User, TestArchive.Password));
        }

        [Fact]
        public void KeywordTreeIsFilledFromTheArchive()
        {
            Importieren("-s \"Hafen\"", "-k \"Urlaub\"");
            var baum = new TreeView();
            // The tree gets one root named Schlagworte whose children are the keywords; the -s
            // value appears there and the -k value in Kategorien.
            MiveniaAccessLayer.FillTree(ref baum, MiveniaAccessLayer.DbFunktion.Schlagworte);
            Assert.Equal("Schlagworte", baum.Nodes[0].Text);
            Assert.Contains("Hafen", baum.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains("Urlaub", MiveniaAccessLayer.Kategorien);
        }

        [Fact]
        public void MarkedPicturesAreCountedAndUnmarked()
        {
            string bild = Importieren();
            // Clears marks left by earlier pictures so the count below starts at zero.
            MiveniaAccessLayer.MarkierungenEntfernen();
            MiveniaAccessLayer.Bildmarkieren(bild, true);
            Assert.Equal(1, MiveniaAccessLayer.AnzahlMakiert);
            Assert.True(MiveniaAccessLayer.MarkierungenEntfernen());
            Assert.Equal(0, MiveniaAccessLayer.AnzahlMakiert);
        }

        [Fact]
        public void PictureAttributesAreRead()
        {
            string bild = Importieren("-s \"Hafen,Kiel\"", "-o \"Kiel\"", "-c \"Anna\"", "-t \"Am Kai\"");
            Assert.Equal("Anna", MiveniaAccessLayer.GetImageAutor(bild));
            // Every ref string starts empty rather than null; the call fills 35 of the 40 slots,
            // s[0] to s[34].
            string[] s = new string[40];
            for (int i = 0; i < s.Length; i++) s[i] = "";
            int blitz = 0, farbe = 0, urgency = 0, bytes = 0, src = 0, magAlb = 0, dia = 0, mark = 0, order = 0, dubletten = 0;
            // gps starts at -1 so that the later check for 0 shows GetImgAttr wrote it.
            long id = 0, webuser = 0, raw = 0, gruppe = 0, special = 0, favorit = 0, gps = -1;
            Assert.Equal(0, MiveniaAccessLayer.GetImgAttr(bild, ref s[0], ref s[1], ref s[2], ref s[3], ref s[4], ref s[5], ref s[6], ref s[7], ref s[8], ref s[9], ref s[10],
                ref blitz, ref farbe, ref s[11], ref s[12], ref s[13], ref s[14], ref s[15], ref s[16], ref s[17], ref s[18], ref s[19],
                ref s[20], ref s[21], ref s[22], ref s[23], ref s[24], ref s[25], ref s[26], ref s[27], ref s[28], ref s[29], ref s[30], ref s[31], ref s[32],
                ref s[33], ref s[34], ref urgency, ref bytes, ref id, ref src, ref magAlb, ref dia, ref mark, ref order, ref dubletten,
                ref webuser, ref raw, ref gruppe, ref special, ref favorit, ref gps));
            // Contains rather than Equal, because this field also holds Kiel from the same -s
            // list.
            Assert.Contains("Hafen", s[0]);
            Assert.Equal("Kiel", s[2]);
            Assert.Equal("Am Kai", s[5]);
            Assert.Equal(0, gps);
        }

        [Fact]
        public void VariantIsImportedWithTheSourcesAttributes()
        {
            string quelle = Importieren("-s \"Hafen\"");
            string variante = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            File.Copy(quelle, variante);
            int vorher = Directory.GetFiles(Bilder).Length;
            // The variant comes from a copy of the TempDir picture and must add exactly one file
            // to the picture folder; its Klein argument then shows up as a keyword.
            Assert.True(MiveniaAccessLayer.ErzeugeVariante(quelle, variante, "Variante", "Klein", false));
            Assert.Equal(vorher + 1, Directory.GetFiles(Bilder).Length);
            var baum = new TreeView();
            MiveniaAccessLayer.FillTree(ref baum, MiveniaAccessLayer.DbFunktion.Schlagworte);
            Assert.Contains("Klein", baum.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }
}
