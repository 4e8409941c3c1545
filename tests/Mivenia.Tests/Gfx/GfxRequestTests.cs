/*
 * Drives the kernel through its mailslot protocol. Each test builds a kernel on its own STA
 * thread, writes input pictures into the kernel's folder and sends '#'-separated requests ending
 * in '#', then checks the answer strings and the files the kernel wrote. Several tests chain
 * requests and read EXIF data or attributes back through the kernel to check what an earlier
 * request kept. The last test instead starts the kernel as a process of its own and checks only
 * that it serves its slot and ends on shutdown.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.metadata;
using Xunit;

namespace Mivenia.Tests.Gfx
{
    /// <summary>The image requests mivenia posts to the kernel's mailslot, answered on the BACK slot.</summary>
    [Collection("Gfx")]
    public class GfxRequestTests
    {
        /// <summary>
        /// The EXIF answer for ExifJpeg's default picture. Its L field is the one the rotate test
        /// expects as 0 once the orientation has been dropped.
        /// </summary>
        const string Exif = "Canon#EOS 5D#NEIN#JA##2.8#1/200#50#200##L#17.05.2024#10:11:12#";

        /// <summary>
        /// Image.FromFile keeps the file locked until it is disposed, so the size is read inside
        /// using.
        /// </summary>
        static Size SizeOf(string path) { using (var img = Image.FromFile(path)) return img.Size; }

        [Fact]
        public void ZoomResamplesToTheLongerSideAndKeepsExif()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.ExifJpeg("a.jpg"), dst = k.File("z.jpg");
                    // The 300×200 source is scaled to 150 on its longer side, which gives 150×100.
                    Xunit.Assert.Equal("Zoom done", k.Request($"zoom#{src}#{dst}#150#300#200#256#"));
                    Xunit.Assert.Equal(new Size(150, 100), SizeOf(dst));
                    // The resized copy still answers the same EXIF data as its source.
                    Xunit.Assert.Equal(Exif, k.Request($"getEXIFData#{dst}#"));
                }
            });
        }

        [Fact]
        public void ImageAttributesGiveSizeAndColours()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // The two-colour picture answers its width, its height and its colour count.
                    Xunit.Assert.Equal("120#80#2#", k.Request($"getImageAttributes#{k.TwoColours("c.png", ImageFormat.Png)}#"));
                    // an unreadable picture is answered with zeros
                    Xunit.Assert.Equal("0#0#0#", k.Request($"getImageAttributes#{k.File("missing.jpg")}#"));
                }
            });
        }

        [Fact]
        public void AttributesAndZoomAnswerTheSourceAndWriteTheZoomed()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.TwoColours("c.bmp", ImageFormat.Bmp), dst = k.File("z.bmp");
                    // The answer describes the source (120×80, two colours), while the written
                    // file is the zoomed copy: 60×40 once the longer side is cut to 60.
                    Xunit.Assert.Equal("120#80#2#", k.Request($"getImageAttribsAndzoom#{src}#{dst}#60#0#0#0#"));
                    Xunit.Assert.Equal(new Size(60, 40), SizeOf(dst));
                }
            });
        }

        [Fact]
        public void RotateTurnsTheCopyAndDropsItsOrientationOnly()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.ExifJpeg("a.jpg"), dst = k.File("r.jpg");
                    // Turning by -90 swaps the sides of the 300×200 source.
                    Xunit.Assert.Equal("Rotate done.", k.Request($"rotate#{src}#{dst}#-90#0#"));
                    Xunit.Assert.Equal(new Size(200, 300), SizeOf(dst));
                    // Only the L field changes to 0; the rest of the EXIF data is carried over to
                    // the copy.
                    Xunit.Assert.Equal(Exif.Replace("##L#", "##0#"), k.Request($"getEXIFData#{dst}#"));
                    // The source keeps its EXIF data unchanged.
                    Xunit.Assert.Equal(Exif, k.Request($"getEXIFData#{src}#"));
                }
            });
        }

        [Fact]
        public void RotateReadsAPointAsDecimalSeparator()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string dst = k.File("r.png");
                    Xunit.Assert.Equal("Rotate done.", k.Request($"rotate#{k.TwoColours("c.png", ImageFormat.Png)}#{dst}#90.5#0#"));
                    // At 90.5°, a 120×80 picture fits a box about 120·|cos 90.5°| + 80·|sin 90.5°|
                    // ≈ 81 wide; an angle far from 90 would give a width outside 80 to 82.
                    Xunit.Assert.InRange(SizeOf(dst).Width, 80, 82);
                }
            });
        }

        [Fact]
        public void AnnotateDrawsTheTextIntoANewFile()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.TwoColours("c.png", ImageFormat.Png), dst = k.File("s.png");
                    const string font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
                    // red text, black background, bottom right
                    Xunit.Assert.Equal("OK#", k.Request($"annotate#{src}#{dst}#Grüße#{font}#50#0#0#1#0#0#2#9#0#"));
                    using (var bmp = new Bitmap(dst))
                    {
                        // Samples x 60–119 and y 50–79, the lower right part of the picture, away
                        // from the black square.
                        var colours = Enumerable.Range(60, 60).SelectMany(x => Enumerable.Range(50, 30).Select(y => bmp.GetPixel(x, y).ToArgb())).Distinct().ToList();
                        Xunit.Assert.Contains(Color.Black.ToArgb(), colours);
                        Xunit.Assert.Contains(colours, c => Color.FromArgb(c).R > 200 && Color.FromArgb(c).G < 60);
                        // A corner pixel is still white, so the rest of the picture was not
                        // painted over.
                        Xunit.Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(2, 2).ToArgb());
                    }
                    // no text: nothing to draw, answered as an error (the kernel keeps serving)
                    Xunit.Assert.StartsWith("ERROR#", k.Request($"annotate#{src}#{k.File("e.png")}##{font}#50#0#0#1#0#0#2#9#0#"));
                    Xunit.Assert.Equal("120#80#2#", k.Request($"getImageAttributes#{src}#"));
                }
            });
        }

        [Fact]
        public void ConvertWritesAJpegBesideTheName()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // The destination is a folder ending in a separator; the kernel adds the
                    // source's name plus __.jpg.
                    string dir = k.Dir + Path.DirectorySeparatorChar;
                    Xunit.Assert.Equal("OK#", k.Request($"convertTIF#{k.TwoColours("t.tif", ImageFormat.Tiff)}#{dir}#"));
                    // t.tif becomes t__.jpg at the same 120×80 size.
                    Xunit.Assert.Equal(new Size(120, 80), SizeOf(k.File("t__.jpg")));
                    Xunit.Assert.Equal("OK#", k.Request($"convertRAW#{k.Dng("raw.dng")}#{dir}#"));
                    // The 32×32 DNG from GfxKernel.Dng comes out as a JPEG of the same size.
                    Xunit.Assert.Equal(new Size(32, 32), SizeOf(k.File("raw__.jpg")));
                    // A source that does not exist is answered ERROR# rather than OK#.
                    Xunit.Assert.StartsWith("ERROR#", k.Request($"convertRAW#{k.File("none.dng")}#{dir}#"));
                }
            });
        }

        [Fact]
        public void WriteIptcAddsTheDatasetsAndKeepsExif()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.ExifJpeg("a.jpg"), dst = k.File("i.jpg");
                    // The fields follow the request order; the checks below cover the caption, the
                    // keywords and the city.
                    Xunit.Assert.Equal("OK#", k.Request($"writeIPTC#{src}#{dst}#Blick über den See#Autor#Titelzeile#Hinweis#Berg, See#Natur#Fotograf#Titel#Rechte#Quelle#Objekt#01.01.2024#München#Bayern#Deutschland#A1#(c) mivenia#5#"));
                    var tags = new ExifAnalyzer(dst).ToList();
                    Xunit.Assert.Contains(tags, t => t.Group == "IPTC" && t.Name == "Caption/Abstract" && t.Value == "Blick über den See");
                    // Comma-separated keywords come back joined by a semicolon, without the blank.
                    Xunit.Assert.Contains(tags, t => t.Group == "IPTC" && t.Name == "Keywords" && t.Value == "Berg;See");
                    Xunit.Assert.Contains(tags, t => t.Group == "IPTC" && t.Name == "City" && t.Value == "München");
                    // Writing IPTC leaves the EXIF answer of the copy the same as the source's.
                    Xunit.Assert.Equal(Exif, k.Request($"getEXIFData#{dst}#"));
                }
            });
        }

        [Fact]
        public void WriteIptcWritesATiffToTheDestinationOrInPlace()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    string src = k.TwoColours("t.tif", ImageFormat.Tiff), dst = k.File("d.tif");
                    // Kept so the test can show that writing to another destination leaves the
                    // source unchanged byte for byte.
                    byte[] before = File.ReadAllBytes(src);
                    // Empty fields are accepted; only three fields carry text.
                    Xunit.Assert.Equal("OK#", k.Request($"writeIPTC#{src}#{dst}#Beschreibung##########Objekt####Deutschland####"));
                    Xunit.Assert.Equal(before, File.ReadAllBytes(src));
                    Xunit.Assert.Contains(new ExifAnalyzer(dst), t => t.Group == "IPTC" && t.Name == "Object Name" && t.Value == "Objekt");
                    // Source and destination are the same path, so the TIFF is changed in place.
                    Xunit.Assert.Equal("OK#", k.Request($"writeIPTC#{src}#{src}#Beschreibung##########Objekt####Deutschland####"));
                    var tags = new ExifAnalyzer(src).ToList();
                    Xunit.Assert.Contains(tags, t => t.Group == "IPTC" && t.Name == "Object Name" && t.Value == "Objekt");
                    // The changed TIFF still reads as the same 120×80 two-colour picture.
                    Xunit.Assert.Equal("120#80#2#", k.Request($"getImageAttributes#{src}#"));
                }
            });
        }

        [Fact]
        public void ExifDataAreAnsweredInOrder()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    Xunit.Assert.Equal(Exif, k.Request($"getEXIFData#{k.ExifJpeg("a.jpg")}#"));
                    // no EXIF: defaults
                    Xunit.Assert.Equal("##NEIN#JA#######0###", k.Request($"getEXIFData#{k.TwoColours("c.png", ImageFormat.Png)}#"));
                }
            });
        }

        [Fact]
        public void MalformedRequestsAreAnsweredError()
        {
            GfxKernel.OnOwnThread(() =>
            {
                using (var k = new GfxKernel())
                {
                    // A request without '#', an unknown command and a zoom that lacks its
                    // arguments are all answered Error.
                    Xunit.Assert.Equal("Error", k.Request("no separator"));
                    Xunit.Assert.Equal("Error", k.Request("unknown#x#"));
                    Xunit.Assert.Equal("Error", k.Request($"zoom#{k.ExifJpeg("a.jpg")}#"));
                    // The argument problem is also written into the form's txtErr box.
                    Xunit.Assert.Contains("Argumente nicht in korrekter Form", Ui.Get<RichTextBox>(k.Form, "txtErr").Text);
                }
            });
        }

        [Fact]
        public void TheStartedKernelServesItsSlotUntilShutdown()
        {
            // A unique slot name keeps this process apart from the in-process kernels of the other
            // tests.
            string name = "gfxtest" + System.Guid.NewGuid().ToString("N");
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "miveniaGfx.exe");
            // As in GfxKernel, the BACK slot is created before the kernel starts, so it has
            // somewhere to answer.
            Directory.CreateDirectory(Mailslot.Mailslots.Folder(@"\\.\mailslot\BACK\" + name));
            // The kernel runs as a separate mono process, with the slot name as its only argument.
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + name) { UseShellExecute = false }))
            {
                // Waits up to 200 × 100 ms for the process to create its request slot.
                for (int i = 0; i < 200 && !Directory.Exists(Mailslot.Mailslots.Folder(@"\\.\mailslot\" + name)); i++)
                    System.Threading.Thread.Sleep(100);
                Mailslot.Mailslots.Post(@"\\.\mailslot\" + name, "shutdown#", System.Text.Encoding.GetEncoding(1252));
                // The shutdown request is answered with this text on the BACK slot, read with a 30
                // s timeout.
                Xunit.Assert.Equal("Error: Generic!", Mailslot.Mailslots.Receive(@"\\.\mailslot\BACK\" + name, 30000, new System.Text.UTF8Encoding(false)));
                bool ended = p.WaitForExit(20000);
                // A process still running after 20 s is killed before the assertion, so a failing
                // run leaves no kernel behind.
                if (!ended) p.Kill();
                Xunit.Assert.True(ended);
            }
        }
    }
}
