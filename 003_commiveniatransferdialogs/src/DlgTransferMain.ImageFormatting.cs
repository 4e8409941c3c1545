/*
 * Turns one source image into a transfer copy using the dialog's size, format, colour-space,
 * signature and IPTC settings. FormatImage loads the file through ReadImage into an off-screen
 * WorkspaceViewer. It then resizes the image, either by changing only its DPI or by resampling to
 * a target from Resample. It chooses an encoder from GetEncoder, draws the optional signature with
 * AnnotateImage, converts the colour space if needed, saves, and finally copies IPTC attributes
 * onto the saved file. The fields _currentImageFile and _currentImageType are shared state.
 * AnnotateImage and the attribute lookup read _currentImageFile, so it must point at the source
 * before those calls and is moved to the output file only afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.ColorManagement;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.Metadata;
using Atalasoft.Imaging.WinControls;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.metadata;
using com.mivenia.transfer.core;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Transfer-Dialog.
    /// </summary>
    public partial class DlgTransferMain : Form
    {
        /// <summary>
        /// Verändert ausgewählte Bilder entsprechend der Einstellungen.
        /// </summary>
        /// <param name="pathImage">Speicherort des Original-Bildes</param>
        /// <param name="outPath">Speicherort des Transfer-Bildes</param>
        /// <param name="size">Größen-Parameter für die Konvertierung</param>
        /// <param name="format">Format für die Konvertierung</param>
        /// <returns>true bei Erfolg, andernfalls false</returns>
        public bool FormatImage(string pathImage, ref string outPath, string size, string format)
        {
            // The tracer is disposed when the block exits, whether through a normal return, an
            // early false or an exception.
            using (LogManager.GetTracer(Logger))
            {
                // The catch only rethrows, so every exception from loading, resampling, encoding
                // or saving reaches the caller unchanged instead of becoming a false result.
                try
                {
                    Logger.Info($"Formatiere Bild {pathImage} mit Parametern: {size} {format}");
                    // A missing source is the only input check that returns false before any work
                    // starts; a null or malformed path is left to File.Exists and the later calls.
                    if (!File.Exists(pathImage))
                    {
                        Logger.Error($"Bilddatei nicht gefunden: {pathImage}");
                        return false;
                    }

                    // This deletes whatever sits at outPath as passed in. The format switch below
                    // may still rewrite outPath's extension, so a file with the new extension is
                    // not removed here.
                    if (File.Exists(outPath))
                    {
                        // Attributes are reset to Normal first because File.Delete fails on a
                        // read-only file.
                        File.SetAttributes(outPath, FileAttributes.Normal);
                        File.Delete(outPath);
                    }

                    // The viewer is never shown. It serves only as a holder for the image so that
                    // commands can be applied and the result saved through viewer.Save; profiles,
                    // selection and auto-zoom are switched off.
                    var viewer = new WorkspaceViewer
                    {
                        Name = "viewer",
                        DisplayProfile = null,
                        OutputProfile = null,
                        Selection = null,
                        AutoZoom = AutoZoomMode.None,
                        Asynchronous = false
                    };

                    // ReadImage returns false on any read failure, and the null check covers a
                    // decoder that returns no image; both cases end the method with false.
                    if (!ReadImage(viewer, pathImage) || (viewer.Image == null))
                    {
                        Logger.Error($"Bilddatei konnte nicht geladen werden: {pathImage}");
                        return false;
                    }
                    // These fields must name the source file here. AnnotateImage looks up the
                    // author of _currentImageFile, and the IPTC step reads attributes from it
                    // before moving it to the output file.
                    _currentImageType = RegisteredDecoders.GetImageInfo(pathImage).ImageType;
                    _currentImageFile = pathImage;
                    var origWidth = viewer.Image.Width;
                    var origHeight = viewer.Image.Height;
                    ResampleCommand resample = null;
                    // The scaling mode decides whether only the DPI tag changes (Aufloesung) or
                    // the pixels are resampled (Dimension, Prozentwert). Only the resampling modes
                    // set resample, and an unknown mode throws.
                    switch (_dateiSkalierung)
                    {
                        case DateiSkalierung.Aufloesung:
                            // In resolution mode the pixel size is untouched and resample stays
                            // null. Success then depends only on a recognised format below, and a
                            // size string other than klein, mittel or groß changes nothing.
                            switch (size)
                            {
                                case "klein":
                                    viewer.Image.Resolution = new Dpi(_dateiGroesseKleinDPI, _dateiGroesseKleinDPI, ResolutionUnit.DotsPerInch);
                                    break;
                                case "mittel":
                                    viewer.Image.Resolution = new Dpi(_dateiGroesseMittelDPI, _dateiGroesseMittelDPI, ResolutionUnit.DotsPerInch);
                                    break;
                                case "groß":
                                    viewer.Image.Resolution = new Dpi(_dateiGroesseGrossDPI, _dateiGroesseGrossDPI, ResolutionUnit.DotsPerInch);
                                    break;
                            }
                            break;
                        case DateiSkalierung.Dimension:
                            // Each configured box is first capped at the original size so an image
                            // is never enlarged, and Resample then fits the aspect ratio. Example:
                            // 4000×3000 with an 800×800 box gives 800×600.
                            switch (size)
                            {
                                case "klein":
                                    var neueX = (_dateiGroesseKleinX <= origWidth) ? _dateiGroesseKleinX : origWidth;
                                    var neueY = (_dateiGroesseKleinY <= origHeight) ? _dateiGroesseKleinY : origHeight;
                                    resample = new ResampleCommand(Resample(neueX, neueY, origWidth, origHeight));
                                    break;
                                case "mittel":
                                    var neueX2 = (_dateiGroesseMittelX <= origWidth) ? _dateiGroesseMittelX : origWidth;
                                    var neueY2 = (_dateiGroesseMittelY <= origHeight) ? _dateiGroesseMittelY : origHeight;
                                    resample = new ResampleCommand(Resample(neueX2, neueY2, origWidth, origHeight));
                                    break;
                                case "groß":
                                    var neueX3 = (_dateiGroesseGrossX <= origWidth) ? _dateiGroesseGrossX : origWidth;
                                    var neueY3 = (_dateiGroesseGrossY <= origHeight) ? _dateiGroesseGrossY : origHeight;
                                    resample = new ResampleCommand(Resample(neueX3, neueY3, origWidth, origHeight));
                                    break;
                            }
                            break;
                        case DateiSkalierung.Prozentwert:
                            switch (size)
                            {
                                case "klein":
                                    // Integer percentages of each side: 4000×3000 at 25 gives
                                    // 1000×750. A percentage of 0 makes both targets 0, and
                                    // Resample throws on that.
                                    resample = new ResampleCommand(Resample(origWidth * _dateiGroesseKleinProzent / 100, origHeight * _dateiGroesseKleinProzent / 100, origWidth, origHeight));
                                    break;
                                case "mittel":
                                    resample = new ResampleCommand(Resample(origWidth * _dateiGroesseMittelProzent / 100, origHeight * _dateiGroesseMittelProzent / 100, origWidth, origHeight));
                                    break;
                                case "groß":
                                    resample = new ResampleCommand(Resample(origWidth * _dateiGroesseGrossProzent / 100, origHeight * _dateiGroesseGrossProzent / 100, origWidth, origHeight));
                                    break;
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    var successConvert = false;
                    // resample is null in resolution mode and for an unrecognised size string, so
                    // no pixel change happens then.
                    if (resample != null)
                    {
                        viewer.ApplyCommand(resample);
                        successConvert = true;
                        Logger.Info($"Resample-Kommando: {resample} wurde erfolgreich ausgeführt.");
                    }
                    // JPEG is the fallback encoder. If format matches no case, successConvert
                    // keeps only the value set by resampling.
                    var encoder = GetEncoder(ImageType.Jpeg);
                    switch (format)
                    {
                        case "Original":
                            // "Original" keeps the source extension and asks GetEncoder for the
                            // source's decoded type. A type without its own case in GetEncoder
                            // therefore gets a JPEG encoder while the extension stays the original
                            // one.
                            ConvertExtension(ref outPath, Path.GetExtension(pathImage));
                            encoder = GetEncoder(RegisteredDecoders.GetImageInfo(pathImage).ImageType);
                            successConvert = true;
                            break;
                        case "JPG":
                            ConvertExtension(ref outPath, ".jpg");
                            encoder = GetEncoder(ImageType.Jpeg);
                            successConvert = true;
                            break;
                        case "TIF":
                            ConvertExtension(ref outPath, ".tif");
                            encoder = GetEncoder(ImageType.Tiff);
                            successConvert = true;
                            break;
                        case "PNG":
                            ConvertExtension(ref outPath, ".png");
                            encoder = GetEncoder(ImageType.Png);
                            successConvert = true;
                            break;
                    }
                    // The signature is drawn after resampling and before the colour conversion.
                    // Its font size and position are therefore computed on the output pixel size,
                    // and the colour conversion is applied to the text too.
                    if (chkSignImages.Checked)
                    {
                        AnnotateImage(viewer);
                    }
                    // False here means no resample ran and the format string was unknown. The
                    // signature may already be drawn, but nothing is saved.
                    if (!successConvert)
                    {
                        Logger.Error($"Es wurde nicht konvertiert! {pathImage}");
                        return false;
                    }
                    if (_farbraumConvert != Farbraum.Original)
                    {
                        // Both ICC profiles are looked up next to the executing assembly, not in
                        // the working directory.
                        var pathRgb = Path.Combine(CurrentDirectory, "rgb.icm");
                        var pathCmyk = Path.Combine(CurrentDirectory, "cmyk.icm");
                        switch (_farbraumConvert)
                        {
                            case Farbraum.Rgb:
                                // The embedded profile is dropped before changing to 24-bit BGR,
                                // so the saved RGB file carries no profile.
                                viewer.Image.ColorProfile = null;
                                viewer.Image = viewer.Image.GetChangedPixelFormat(PixelFormat.Pixel24bppBgr);
                                Logger.Info("Farbraum RGB");
                                break;
                            case Farbraum.Cmyk:
                                // The image's own profile is used as the source when present;
                                // otherwise rgb.icm is assumed as the input space.
                                var profileIn = viewer.Image.ColorProfile ?? new ColorProfile(pathRgb);
                                var profileOut = new ColorProfile(pathCmyk);
                                var ctCmyk = new ColorTransform(profileIn, profileOut);
                                // A failed CMYK transform is only logged as a warning. The image
                                // keeps its previous pixel format and is still saved.
                                try
                                {
                                    viewer.Image = ctCmyk.ConvertColorSpace(viewer.Image, PixelFormat.Pixel32bppCmyk);
                                    Logger.Info("Farbraum CMYK");
                                }
                                catch (Exception ex)
                                {
                                    Logger.Warn($"Problem beim Konvertieren von '{pathImage}' nach CMYK: " + ex.Message);
                                }
                                break;
                            case Farbraum.Grey:
                                // As with RGB, the profile is cleared before reducing to 8-bit
                                // greyscale.
                                viewer.Image.ColorProfile = null;
                                viewer.Image = viewer.Image.GetChangedPixelFormat(PixelFormat.Pixel8bppGrayscale);
                                Logger.Info("Farbraum Graustufen");
                                break;
                            case Farbraum.Original:
                                Logger.Info("Farbraum Original");
                                break;
                        }
                    }
                    // outPath now carries the extension chosen above. The encoder decides the
                    // bytes written, independent of that extension.
                    viewer.Save(outPath, encoder);
                    // Clearing the image lets the viewer release the pixel data before the IPTC
                    // step.
                    viewer.Image = null;
                    if (chkWriteIPTC.Checked)
                    {
                        // Every local must be definitely assigned before it can be passed by ref,
                        // so all attributes start empty or zero.
                        string attrText1 = "", attrText2 = "", attrText3 = "", attrText4 = "", attrText5 = "", attrText6 = "", attrText7 = "", attrText8 = "",
                                attrText9 = "", attrText10 = "", attrText11 = "";
                        int attrNumber1 = 0, attrNumber2 = 0;

                        string attrText12 = "", attrText13 = "", attrText14 = "", attrText15 = "", attrText16 = "", attrText17 = "", attrText18 = "", attrText19 = "",
                                attrText20 = "", attrText21 = "", attrText22 = "", attrText23 = "", attrText24 = "", attrText25 = "", attrText26 = "", attrText27 = "",
                                attrText28 = "", attrText29 = "", attrText30 = "", attrText31 = "", attrText32 = "", attrText33 = "", attrText34 = "", attrText35 = "";
                        int attrNumber3 = 0, attrNumber4 = 0;
                        long attrLong1 = 0;
                        int attrNumber5 = 0, attrNumber6 = 0, attrNumber7 = 0, attrNumber8 = 0, attrNumber9 = 0, attrNumber10 = 0;
                        long attrLong2 = 0, attrLong3 = 0, attrLong4 = 0, attrLong5 = 0, attrLong6 = 0, attrLong7 = 0;
                        // A return value of 0 from GetImgAttr is treated as success. Otherwise no
                        // IPTC data is written, and the method still returns true.
                        if (MiveniaAccessLayer.GetImgAttr(_currentImageFile, ref attrText1, ref attrText2, ref attrText3,
                                ref attrText4, ref attrText5, ref attrText6, ref attrText7, ref attrText8,
                                ref attrText9, ref attrText10, ref attrText11, ref attrNumber1, ref attrNumber2,
                                ref attrText12, ref attrText13, ref attrText14, ref attrText15, ref attrText16,
                                ref attrText17, ref attrText18, ref attrText19, ref attrText20, ref attrText21,
                                ref attrText22, ref attrText23, ref attrText24, ref attrText25, ref attrText26,
                                ref attrText27, ref attrText28, ref attrText29, ref attrText30, ref attrText31,
                                ref attrText32, ref attrText33, ref attrText34, ref attrText35,
                                ref attrNumber3, ref attrNumber4, ref attrLong1, ref attrNumber5, ref attrNumber6,
                                ref attrNumber7, ref attrNumber8, ref attrNumber9, ref attrNumber10,
                                ref attrLong2, ref attrLong3, ref attrLong4, ref attrLong5, ref attrLong6, ref attrLong7) == 0)
                        {
                            // Only now do the shared fields move to the output file, because
                            // TransferIptcData reads and writes that same file (source and target
                            // are both outPath).
                            _currentImageType = RegisteredDecoders.GetImageInfo(outPath).ImageType;
                            _currentImageFile = outPath;
                            // Only a subset of the fetched attributes is passed on; attrNumber3 is
                            // formatted with the invariant culture so the text does not depend on
                            // the user's locale.
                            TransferIptcData(outPath, outPath, attrText6, attrText7,
                                attrText22, attrText23, attrText1, attrText2, attrText21,
                                attrText25, attrText26, attrText27, attrText28,
                                attrText3, attrText30, attrText31, attrText32, attrText33,
                                attrNumber3.ToString(CultureInfo.InvariantCulture));
                        }
                    }

                    // True means the image was saved. It says nothing about whether signing or
                    // CMYK conversion succeeded, because those failures are only logged.
                    return true;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Directory of the executing assembly, used to find rgb.icm and cmyk.icm.
        /// </summary>
        private static string CurrentDirectory
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

        }

        /// <summary>
        /// Maps a decoded image type to a new encoder instance. Only Jpeg gets an explicit quality
        /// of 100; any type without a case falls back to a JpegEncoder with its default settings.
        /// </summary>
        private static ImageEncoder GetEncoder(ImageType t)
        {
            using (LogManager.GetTracer(Logger))
            {
                ImageEncoder enc;
                switch (t)
                {
                    case ImageType.Jpeg:
                        Logger.Debug("verwende JpegEncoder(100)");
                        enc = new JpegEncoder(100);
                        break;
                    case ImageType.Png:
                        Logger.Debug("verwende PngEncoder");
                        enc = new PngEncoder();
                        break;
                    case ImageType.Tiff:
                        Logger.Debug("verwende TiffEncoder");
                        enc = new TiffEncoder();
                        break;
                    case ImageType.Pcx:
                        Logger.Debug("verwende PcxEncoder");
                        enc = new PcxEncoder();
                        break;
                    case ImageType.Tga:
                        Logger.Debug("verwende TgaEncoder");
                        enc = new TgaEncoder();
                        break;
                    case ImageType.Bmp:
                        Logger.Debug("verwende BmpEncoder");
                        enc = new BmpEncoder();
                        break;
                    case ImageType.Wmf:
                        Logger.Debug("verwende WmfEncoder");
                        enc = new WmfEncoder();
                        break;

                    case ImageType.Emf:
                        Logger.Debug("verwende EmfEncoder");
                        enc = new EmfEncoder();
                        break;
                    case ImageType.Psd:
                        Logger.Debug("verwende PsdEncoder");
                        enc = new PsdEncoder();
                        break;
                    case ImageType.Wbmp:
                        Logger.Debug("verwende WbmpEncoder");
                        enc = new WbmpEncoder();
                        break;
                    case ImageType.Gif:
                        Logger.Debug("verwende GifEncoder");
                        enc = new GifEncoder();
                        break;
                    case ImageType.Tla:
                        Logger.Debug("verwende TlaEncoder");
                        enc = new TlaEncoder();
                        break;
                    default:
                        Logger.Debug("verwende JpegEncoder");
                        enc = new JpegEncoder();
                        break;
                }
                // Every switch branch assigns a new encoder, so this assertion documents the
                // non-null result for callers.
                Assert.AssertNotNull(enc, "Encoder darf nicht null sein");
                return enc;
            }
        }

        /// <summary>
        /// Gibt eine neue Größe des Bildes zurück.
        /// </summary>
        /// <param name="newX">Gewünschte neue X-Größe</param>
        /// <param name="newY">Gewünschte neue Y-Größe</param>
        /// <param name="curX">Aktuelle X-Größe</param>
        /// <param name="curY">Aktuelle Y-Größe</param>
        /// <returns>Gibt die neue Größe des Bildes an.</returns>
        private static Size Resample(int newX, int newY, int curX, int curY)
        {
            // Returns a size with the aspect ratio of curX×curY that fits inside newX×newY. A zero
            // on one side means only the other side is fixed, and all conversions truncate toward
            // zero.
            using (LogManager.GetTracer(Logger))
            {
                // Both targets zero, or either current side zero, would make the ratio meaningless
                // or divide by zero, so these cases throw.
                if (newX == 0 && newY == 0)
                {
                    throw new Exception("Neue Breite und Höhe sind 0");
                }
                if (curX == 0)
                {
                    throw new Exception("Aktuelle Breite ist 0");
                }
                if (curY == 0)
                {
                    throw new Exception("Aktuelle Höhe ist 0");
                }
                // Example: curX 4000 and curY 3000 give an aspectRatio of about 1.333.
                var aspectRatio = (double) curX/curY;
                if (newX == 0)
                {
                    // Width follows from height: a newY of 600 with ratio 1.333 gives 800×600.
                    return new Size((int) (newY*aspectRatio), newY);
                }
                if (newY == 0)
                {
                    // Height follows from width: a newX of 800 with ratio 1.333 gives 800×600.
                    return new Size(newX, (int) (newX/aspectRatio));
                }
                // fittedHeight is the height that matches newX. If that height fits inside newY,
                // the box width is the limiting edge.
                var fittedHeight = newX/aspectRatio;
                // fittedWidth equals newX apart from rounding. The second test only guards against
                // floating-point drift.
                var fittedWidth = fittedHeight*aspectRatio;
                if ((fittedHeight <= newY) && (fittedWidth <= newX))
                {
                    return new Size((int) fittedWidth, (int) fittedHeight);
                }
                else
                {
                    // Here the box height is the limiting edge. Example: 4000×3000 into 800×400
                    // gives 533×400, with 533.33 truncated.
                    fittedWidth = newY*aspectRatio;
                    fittedHeight = (fittedWidth/aspectRatio);
                    return new Size((int) fittedWidth, (int) fittedHeight);
                }
            }
        }

        /// <summary>
        /// Liest das Bild ein.
        /// </summary>
        /// <param name="viewer">Bild-Viewer</param>
        /// <param name="pathImage">Speicherort</param>
        /// <returns>true bei Erfolg, andernfalls false</returns>
        private static bool ReadImage(ImageViewer viewer, string pathImage)
        {
            // Decodes the file into viewer.Image and returns true on success. Every failure is
            // logged as a warning and leaves viewer.Image null, and no exception escapes.
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // The viewer's old image is cleared first, so a failed read cannot leave a
                    // previous image behind.
                    viewer.Image = null;
                    using (var fs = new FileStream(pathImage, FileMode.Open, FileAccess.Read))
                    {
                        ImageDecoder decoder;
                        try
                        {
                            // If no registered decoder recognises the stream, the raw decoder is
                            // tried instead of giving up.
                            decoder = RegisteredDecoders.GetDecoder(fs);
                        }
                        catch
                        {
                            decoder = new RawDecoder();
                        }

                        // Detecting the decoder reads from the stream, so the stream is rewound
                        // before the actual decode.
                        fs.Position = 0;
                        try
                        {
                            // Passing null as the second argument to Read; the return inside the
                            // using still closes the stream.
                            viewer.Image = decoder.Read(fs, null);
                            return (true);
                        }
                        catch (Exception ex1)
                        {
                            viewer.Image = null;
                            Logger.Warn($"Problem beim Zugriff auf die Datei {pathImage} :{ex1.Message}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    viewer.Image = null;
                    Logger.Warn($"Problem beim Zugriff auf die Datei {pathImage} :{ex.Message}");
                }
            }

            return false;
        }

        /// <summary>
        /// Signiert das Bild.
        /// Wird keine Signatur angegeben, so wird das Bild nicht gesigniert.
        /// </summary>
        /// <param name="wsv"></param>
        private void AnnotateImage(WorkspaceViewer wsv)
        {
            // Draws a text signature onto the viewer's image in place, using the per-user settings
            // under MiveniaRegistryKey. Missing font or text ends the method with only an error
            // log, and any exception is caught and logged, so signing never stops FormatImage.
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // The author is looked up for _currentImageFile, which FormatImage has set to
                    // the source file.
                    var autor = MiveniaAccessLayer.GetImageAutor(_currentImageFile);
                    var signTxt = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigUseTextKey, "text");
                    var signTxtCustom = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigTextKey, "");
                    var fontPath = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, "SigFontPath", "");
                    if (string.IsNullOrEmpty(fontPath))
                    {
                        Logger.Error("Keine Signatur Fontpfad fehlt.");
                        return;
                    }
                    var fontName = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, "SigFont", "");
                    if (string.IsNullOrEmpty(fontName))
                    {
                        Logger.Error("Keine Signatur Font fehlt.");
                        return;
                    }
                    // The font file path is built from the folder and the file name; both must be
                    // non-empty to reach this line.
                    fontName = Path.Combine(fontPath, fontName);
                    var signRed = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigRed", 0);
                    var signGreen = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigGreen", 0);
                    var signBlue = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigBlue", 0);
                    var signBack = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigBackGrnd", 0);
                    var signPlacing = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigGravity", 0);
                    var signLeft = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigLeft", 0);
                    var signTop = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigTop", 0);
                    var signSize = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, "SigSize", 0);
                    string signText;
                    // "text" uses the custom text and "autor" uses the author. Any other value
                    // joins both with a space, so that text is never empty even when both parts
                    // are empty.
                    switch (signTxt)
                    {
                        case "text":
                            signText = signTxtCustom;
                            break;
                        case "autor":
                            signText = autor;
                            break;
                        default:
                            signText = signTxtCustom + " " + autor;
                            break;
                    }
                    if (string.IsNullOrEmpty(signText))
                    {
                        Logger.Error("Keine Signatur angegeben.");
                        return;
                    }
                    Logger.Info($"Signiere Bild '{_currentImageFile}'  Left '{signLeft}' Top '{signTop}' Size '{signSize}' Font '{fontName}' Text '{signText}' Gravity '{signPlacing}' R'{signRed}' G'{signGreen}' B'{signBlue}' Back'{signBack}'");

                    var canvas = new Canvas(wsv.Image);
                    Logger.Info("1");
                    TextParameters texparams;
                    texparams = new TextParameters();


                    // Each registry channel is multiplied by 255, so values 0 and 1 switch a
                    // channel off or full. Example: R=1, G=0, B=0 gives pure red.
                    texparams.Color = Color.FromArgb(signRed * 255, signGreen * 255, signBlue * 255);

          

                    var placing = signPlacing;
                    // The image is split into a 3×3 grid. Placing values 1–9 run row by row from
                    // top-left, and any other value, including 0, lands in the bottom-right cell.
                    var modW = wsv.Image.Width / 3;
                    var modH = wsv.Image.Height / 3;

                    Point position = default(Point);

                    switch (placing)
                    {
                        case 1:
                            position.X = 0;
                            position.Y = 0;
                            break;

                        case 2:
                            position.X = modW;
                            position.Y = 0;
                            break;

                        case 3:
                            position.X = 2 * modW;
                            position.Y = 0;
                            break;

                        case 4:
                            position.X = 0;
                            position.Y = modH;
                            break;

                        case 5:
                            position.X = modW;
                            position.Y = modH;
                            break;

                        case 6:
                            position.X = 2 * modW;
                            position.Y = modH;
                            break;

                        case 7:
                            position.X = 0;
                            position.Y = (2 * modH);
                            break;

                        case 8:
                            position.X = modW;
                            position.Y = (2 * modH);
                            break;

                        default:
                            position.X = (2 * modW);
                            position.Y = (2 * modH);
                            break;
                    }

                    texparams.Position = new Point(0, 2 * modH);


                    var privateFonts = new PrivateFontCollection();
                    privateFonts.AddFontFile(fontName);
                    texparams.Text = signText;
                    // The font size grows from 5 in steps of 1 until the text is at least as wide
                    // as the image. fontSize then holds the first size that fills the full width.
                    var fontSize = 5;
                    var sizeFound = false;
                    while (sizeFound == false)
                    {
                        texparams.Font = new Font(privateFonts.Families[0], fontSize);
                        var testSize = (SizeF) Canvas.CalculateTextSize(texparams.Text, texparams.Font);
                        if (testSize.Width < wsv.Image.Width)
                        {
                            fontSize++;
                        }
                        else
                        {
                            sizeFound = true;
                        }
                    }
                    var fontSizePercent = signSize;
                    // SigSize is a percentage of that full-width size. Example: a full-width size
                    // of 120 at 25 percent gives 30, truncated.
                    var signFontSize = (int) (fontSize/ 100.0 *fontSizePercent);

                    texparams.Position = new Point(position.X, position.Y);
                    texparams.Font = new Font(privateFonts.Families[0], signFontSize);

                    var testSize2 = (SizeF) Canvas.CalculateTextSize(texparams.Text, texparams.Font);
                    var xsignPosition = signLeft;
                    var ysignPosition = signTop;

                    // A positive SigLeft or SigTop replaces the grid placement with percentage
                    // coordinates. Example: 2000×1000 with left 10 and top 90 puts the text at
                    // (200, 900).
                    if ((xsignPosition > 0) || (ysignPosition > 0))
                    {
                        var newX = wsv.Image.Width * xsignPosition / 100;
                        var newY = wsv.Image.Height * ysignPosition / 100;
                        texparams.Position = new Point(newX, newY);
                    }
                    else
                    {
                        // The rules below refine the cell's top-left corner using the measured
                        // text. The bottom row puts the text's lower edge on the image edge, the
                        // middle column centres it horizontally, the middle row centres it
                        // vertically, and the right column aligns its right edge with the image.
                        // Example: with a width of 2000 and text width 500, centred X is 750 and
                        // right-aligned X is 1500.
                        if ((placing == 7) || (placing == 8) || (placing == 9))
                        {
                            texparams.Position = new Point(texparams.Position.X, wsv.Image.Height - Convert.ToInt32(testSize2.Height));
                        }
                        if ((placing == 2) || (placing == 5) || (placing == 8))
                        {
                            texparams.Position = new Point(Convert.ToInt32((wsv.Image.Width - testSize2.Width) / 2), texparams.Position.Y);
                        }
                        if ((placing == 4) || (placing == 5) || (placing == 6))
                        {
                            texparams.Position = new Point(texparams.Position.X, Convert.ToInt32((wsv.Image.Height - testSize2.Height) / 2));
                        }
                        // Placing values outside 1–9 used the bottom-right cell above but match
                        // none of these rules, so they keep the raw cell corner.
                        if ((placing == 3) || (placing == 6) || (placing == 9))
                        {
                            texparams.Position = new Point(Convert.ToInt32(wsv.Image.Width - testSize2.Width), texparams.Position.Y);
                        }
                    }


                    canvas.SmoothingLevel = TextParameters.SmoothingLevel;
                    canvas.FontQuality = TextParameters.FontQuality;
                    var textFormat = texparams.GetTextFormat();


                    var backGround = signBack;
                    Color cl1;
                    // SigBackGrnd 1 gives a white box behind the text, 2 black, and anything else
                    // a transparent background.
                    switch (backGround)
                    {
                        case 1:
                            cl1 = Color.White;
                            break;
                        case 2:
                            cl1 = Color.Black;
                            break;
                        default:
                            cl1 = Color.Transparent;
                            break;
                    }
                    Logger.Info("Schreibe Signatur ins Bild...");
                    // The text is drawn directly into wsv.Image through the canvas, so the change
                    // is kept when FormatImage saves the viewer.
                    canvas.DrawText(texparams.Text, texparams.Position, texparams.Font, new SolidFill(texparams.Color), new SolidFill(cl1), textFormat);
                }
                catch (Exception ex)
                {
                    Logger.Error("Fehler beim Signieren: " + ex.Message);
                    if (ex.InnerException != null)
                    {
                        Logger.Info("Inner Exception: " + ex.InnerException.Message);
                        Logger.Info("Inner Exception Stack: " + ex.InnerException.StackTrace);
                    }
                    else
                    {
                        Logger.Info($"Keine Inner Exception");
                    }
                }
            }
        }

        /// <summary>
        /// Dateiformat für den IPTC-Eintrag ändern.
        /// </summary>
        /// <param name="iptc">Iptc-Eintrag</param>
        /// <param name="section">Sektion</param>
        /// <param name="id">ID</param>
        /// <param name="index">Index</param>
        /// <param name="data">Daten</param>
        private static void AddIptc(ref IptcCollection iptc, int section, int id, int index, string data)
        {
            // Adds a tag only when the trimmed data is non-empty, so blank attributes never create
            // empty IPTC entries; the stored value is the trimmed text.
            using (LogManager.GetTracer(Logger))
            {
                var value = data.Trim();
                if (value.Length > 0)
                {
                    iptc.Add(new IptcTag(section, id, index, value));
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first element whose ID matches, or null if none does.
        /// Every element must be a TiffTag, because foreach casts each one.
        /// </summary>
        private static TiffTag GetTagWithId(int id, IEnumerable col)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (TiffTag tag in col)
                {
                    if (tag.ID == id)
                    {
                        return tag;
                    }
                }
                return null;
            }
        }
    }
}
