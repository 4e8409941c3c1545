/*
 * Writes edited IPTC fields back into an image file and drives the mail tab of the transfer
 * dialog. On the image side it handles JPEG, TIFF and other formats. On the mail side it fills in
 * a default subject and a plain-text body that lists each image's metadata. It also checks
 * recipients before the send button is enabled, lets the user pick a priority and clears the form.
 * Addresses come from an address-book dialog, and EnableSendButton checks them again whenever the
 * recipient, subject or message boxes raise TextChanged. Sending checks the stored mail settings,
 * asks for confirmation, builds an EmailPartitioner from the current image list and settings,
 * shows the progress bar and starts the preprocessing worker; the cancel item asks each busy
 * worker to stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.Metadata;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.transfer.dialogs
{
    public partial class DlgTransferMain : Form
    {
        /// <summary>
        /// Adds tag to col, first removing a different tag that GetTagWithId finds under the same
        /// ID, so an existing entry for that ID is replaced rather than kept next to the new one.
        /// When nothing with that ID is found, the tag is simply added.
        /// </summary>
        private static void MergeTagInto(TiffTag tag, TiffTagCollection col)
        {
            using (LogManager.GetTracer(Logger))
            {
                TiffTag existingTag = GetTagWithId(tag.ID, col);

                if (existingTag != null && existingTag != tag)
                {
                    col.Remove(existingTag);
                }
                col.Add(tag);
            }
        }
        /// <summary>
        /// Copies the image at fileNameSrc with its IPTC data rebuilt from the given field values.
        /// The source's parsed IPTC collection is the starting point, and each field goes to
        /// AddIptc together with an index. Multi-value fields (places, keywords, categories) are
        /// comma-separated and become consecutive indices starting at 0. The write path is chosen
        /// by _currentImageType, not by the file name. JPEG is copied marker by marker, TIFF is
        /// rewritten through a temporary file that replaces the source, and any other type is
        /// re-encoded to fileNameDst.
        /// </summary>
        private void TransferIptcData(
            string fileNameSrc,
            string fileNameDst,

            string strObjektbeschreibung,
            string strAutor,
            string strUeberschrift,
            string strHinweise,
            string strSchlagworte,
            string strKategorien,
            string strAutorname,
            string strTitel,
            string strRechte,
            string strQuelle,
            string strObjektname,
            string strOrte,
            string strStaat,
            string strLand,
            string strAuftraggeberCode,
            string strCopyrightVermerk,
            string strDringlichkeit)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Quelldatei überprüfen
                if (!File.Exists(fileNameSrc))
                {
                    // The check runs before either parser opens the file, so a missing source
                    // fails with this message naming the path instead of with an error from the
                    // imaging library.
                    throw new Exception("TransferIptcData: Quelldatei: " + fileNameSrc + " existiert nicht");
                }

                // Iptc Parser
                var exifParser = new ExifParser();
                var iptcParser = new IptcParser();

                // Both parsers read the source before anything is written. When the source has no
                // IPTC, an empty collection is used so the AddIptc calls below always have a
                // target; a null EXIF result just skips the EXIF steps later.
                ExifCollection exif = exifParser.ParseFromImage(fileNameSrc);
                IptcCollection metaData = iptcParser.ParseFromImage(fileNameSrc) ?? new IptcCollection();

                // Aufteilen nach ','
                int counter = 0;
                // Places equal to the state or country value are skipped without advancing
                // counter, so the remaining places keep contiguous indices. Example: strOrte
                // "Berlin,Bayern,Mitte" with strStaat "Bayern" stores Berlin at 0 and Mitte at 1.
                // Split does not trim, so " Bayern" with a leading space would not match and would
                // be stored as a place; an empty strOrte yields one empty entry.
                foreach (string strObjektort in strOrte.Split(','))
                {
                    if (strObjektort == strStaat || strObjektort == strLand)
                    {
                        continue;
                    }

                    AddIptc(ref metaData, 2, IptcCity, counter, strObjektort);
                    counter++;
                }

                AddIptc(ref metaData, 2, IptcState, 0, strStaat);

                AddIptc(ref metaData, 2, IptcCountry, 0, strLand);

                counter = 0;
                // Each keyword gets its own index in input order: "a,b,c" produces indices 0, 1
                // and 2. Empty pieces from doubled commas are passed on as they are.
                foreach (string strSchlagwort in strSchlagworte.Split(','))
                {
                    AddIptc(ref metaData, 2, IptcKeyword, counter, strSchlagwort);
                    counter++;
                }
                counter = 0;
                foreach (string strKategory in strKategorien.Split(','))
                {
                    AddIptc(ref metaData, 2, IptcSupplementalCategories, counter, strKategory);
                    counter++;
                }

                // The single-value fields below all use index 0.
                AddIptc(ref metaData, 2, IptcCaptionWriter, 0, strAutor);

                AddIptc(ref metaData, 2, IptcHeadline, 0, strUeberschrift);

                AddIptc(ref metaData, 2, IptcSpecialInstructions, 0, strHinweise);

                AddIptc(ref metaData, 2, IptcByline, 0, strAutorname);
                AddIptc(ref metaData, 2, IptcBylineTitle, 0, strTitel);
                AddIptc(ref metaData, 2, IptcCredits, 0, strRechte);
                AddIptc(ref metaData, 2, IptcSource, 0, strQuelle);
                AddIptc(ref metaData, 2, IptcObjectName, 0, strObjektname);
                AddIptc(ref metaData, 2, IptcOriginalTransmissionReference, 0, strAuftraggeberCode);
                AddIptc(ref metaData, 2, IptcCopyrightNotice, 0, strCopyrightVermerk);

                AddIptc(ref metaData, 2, IptcPriority, 0, strDringlichkeit);

                AddIptc(ref metaData, 2, IptcCaption, 0, strObjektbeschreibung);

                // _currentImageType is a field set outside this method; fileNameSrc is not
                // inspected for its format here.
                switch (_currentImageType)
                {
                    case ImageType.Jpeg:
                        {
                            // The source's own markers are read so that all of them except the
                            // first EXIF marker are carried over to the copy.
                            var jpgCollection = new JpegMarkerCollection(fileNameSrc);
                            var jpegEncoder = new JpegEncoder();
                            jpegEncoder.IptcTags = metaData;
                            jpegEncoder.ComText = new ComTextCollection();

                            // Only the first EXIF marker is removed. The loop breaks right after
                            // Remove, so the changed collection is not enumerated any further.
                            foreach (JpegMarker marker in jpgCollection)
                            {
                                if (marker.Type == JpegMarkerTypes.Exif)
                                {
                                    jpgCollection.Remove(marker);
                                    break;
                                }
                            }
                            jpegEncoder.AppMarkers = jpgCollection;

                            // The EXIF is rebuilt from the parsed tags instead of copying the old
                            // marker, which lets the MakerNote tag be left out.
                            if (exif != null)
                            {
                                if (jpegEncoder.AppMarkers == null)
                                {
                                    jpegEncoder.AppMarkers = new JpegMarkerCollection();
                                }

                                var exifCollectionSave = new ExifCollection();

                                foreach (ExifTag exifTag in exif)
                                {
                                    if (exifTag.ID != 37500) // MakerNote
                                    {
                                        exifCollectionSave.Add(exifTag);
                                    }
                                }
                                // If serialising the filtered tags throws, the JPEG is still
                                // written, just without an EXIF marker, and only an info line is
                                // logged.
                                try
                                {
                                    var b = exifCollectionSave.ToByteArray();

                                    if (b != null)
                                    {
                                        jpegEncoder.AppMarkers.Add(new JpegMarker(JpegMarkerTypes.Exif, b));
                                    }
                                }
                                catch (Exception)
                                {
                                    Logger.Info("Exifcollecttion wurde nicht übertragen.");
                                }

                            }
                            // When source and destination are the same path, the copy goes to a
                            // random name first and then replaces the source.
                            // Path.GetRandomFileName returns a bare name, so that temporary file
                            // is created in the process's current directory.
                            if (fileNameSrc.Equals(fileNameDst))
                            {
                                fileNameDst = Path.GetRandomFileName();
                                Logger.Debug("Verwende Zwischendatei " + fileNameDst);
                                jpegEncoder.CopyJpegWithNewMarkers(fileNameSrc, fileNameDst);

                                File.Delete(fileNameSrc);
                                File.Move(fileNameDst, fileNameSrc);
                            }
                            else
                            {
                                jpegEncoder.CopyJpegWithNewMarkers(fileNameSrc, fileNameDst);
                            }

                            break;
                        }
                    case ImageType.Tiff:
                        {
                            // The TIFF path reads from _currentImageFile and always writes to a
                            // new temporary file, whose content then replaces fileNameSrc. The
                            // fileNameDst argument is overwritten before use, so the result always
                            // ends up at the source path.
                            using (var imageStream = new FileStream(_currentImageFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                fileNameDst = Path.GetRandomFileName();
                                Logger.Debug("Verwende Zwischendatei " + fileNameDst);
                                // The using blocks close both streams before the delete and move
                                // that follow them.
                                using (var stream = new FileStream(fileNameDst, FileMode.Create, FileAccess.Write, FileShare.Write))
                                {
                                    var tags = new TiffTagExtendedCollection(new TiffTagCollection());
                                    var tff = new TiffFile();
                                    tff.Read(imageStream);

                                    // Only the first image directory receives the EXIF and IPTC
                                    // tags; any further pages are saved as they were read.
                                    TiffDirectory img = tff.Images[0]; // Wird ein TIFF erhalten is man nur mit einem TIFF beschäftigt.
                                    if (exif != null)
                                    {
                                        img.ExifTags = exif;
                                    }
                                    // The IPTC collection is serialised into a single byte-typed
                                    // tag with the number in the trailing comment. It is then
                                    // merged into the first directory through MergeTagInto, so an
                                    // IPTC tag already present there is replaced rather than
                                    // duplicated.
                                    if (metaData != null && metaData.Count > 0)
                                    {
                                        tags.Add(new TiffTagExtended(new TiffTag(33723, metaData.CreateIptcDataBlock(), TiffTagDataType.Byte))); // IPTC
                                        foreach (TiffTagExtended tag in tags)
                                        {
                                            if (tag.ID == 34377) // Photoshop
                                            {
                                                tags.Remove(tag);
                                                break;
                                            }
                                        }
                                    }

                                    foreach (TiffTag tag in tags)
                                    {
                                        MergeTagInto(tag, img.Tags);
                                    }

                                    tff.Save(stream);
                                }
                            }
                            // The original is deleted first because File.Move does not overwrite
                            // an existing target.
                            File.Delete(fileNameSrc);
                            File.Move(fileNameDst, fileNameSrc);
                            break;
                        }
                    case ImageType.Gif:
                    default:
                        {
                            // Other types are decoded and saved again to fileNameDst with the
                            // encoder GetEncoder returns for the current image type.
                            var image = new AtalaImage(fileNameSrc);
                            image.Save(fileNameDst, GetEncoder(_currentImageType), null);
                            image.Dispose();
                            break;
                        }
                }


            }
        }
        /// <summary>
        /// Appends item followed by enough spaces to make it width characters long, so the ": "
        /// written after it lines up across rows. Example: "Ortsangaben" has 11 characters, so at
        /// width 25 it gets 14 spaces. An item longer than width gets no padding and is not cut; a
        /// null item throws at item.Length.
        /// </summary>
        private static void AppendTabbed(System.Text.StringBuilder builder, string item, int width)
        {
            using (LogManager.GetTracer(Logger))
            {
                int fill = width - item.Length;
                builder.Append(item);
                for (int i = 0; i < fill; i++)
                {
                    builder.Append(" ");
                }
            }
        }

        /// <summary>
        /// Fills in the subject when it is empty and replaces the whole message body. The body has
        /// a greeting, an intro line, one block per image reachable from the thumbnail list, and
        /// then the closing and footer from the settings. Which metadata sections appear in each
        /// block is controlled by the EmailShow flags in the settings. Any text already in the
        /// message box is overwritten.
        /// </summary>
        private void EmailAusfuellen()
        {
            using (LogManager.GetTracer(Logger))
            {
                // A subject the user already typed is kept. In marked-files mode the default names
                // the image count; otherwise it is the file name of SingleFileTotransmit.
                if (string.IsNullOrEmpty(txtBetreff.Text))
                {
                    // Kein Betreff vorhanden, dann Betreff setzen
                    if (AppMode == ApplicationModus.MarkedFiles)
                    {
                        txtBetreff.Text = _imageList.Count + " Bilder aus meiner Bilddatenbank";
                    }
                    else
                    {
                        txtBetreff.Text = Path.GetFileName(SingleFileTotransmit);
                    }
                }

                var b = new System.Text.StringBuilder();
                b.AppendLine(MelviLiaSettings.Instance.Emailanrede);
                b.AppendLine("");
                if (AppMode == ApplicationModus.MarkedFiles)
                {
                    b.AppendLine(@"anbei die Details zu den " + _imageList.Count + @" angehängten Bildern: ");
                }
                else
                {
                    b.AppendLine(@"anbei die Details zum angehängten Bild: ");
                }
                b.AppendLine("");
                var imageProperties = new List<IImageProperty>();
                // Images are visited through their thumbnails; a thumbnail for which
                // GetOriginalImageForThumbnail returns null or empty gets no block.
                foreach (string thumb in _imageList.Thumbnails)
                {
                    string img = _imageList.GetOriginalImageForThumbnail(thumb);
                    if (!string.IsNullOrEmpty(img)) // Ein Thumbnail zu einem _Original kann gelöscht wirden
                    {
                        // The heading uses the stored original file name when the checkbox is
                        // ticked, otherwise the current file name, both without their directory.
                        string name = @"Bild " +
                                      (chkUseOriginalFileNames.Checked
                                           ? Path.GetFileName(_imageList.GetOrigFilename(img))
                                           : Path.GetFileName(
                                               img));
                        if (!string.IsNullOrEmpty(name))
                        {
                            // The heading is framed by lines of '=' as long as the heading itself;
                            // "Bild a.jpg" (10 characters) gets ten '=' above and ten below.
                            for (int i = 0; i < name.Length; i++)
                            {
                                b.Append("=");
                            }
                            b.Append(Environment.NewLine);
                            b.AppendLine(name);

                            for (int i = 0; i < name.Length; i++)
                            {
                                b.Append("=");
                            }
                            b.Append(Environment.NewLine);
                            b.Append(Environment.NewLine);

                            // The list is reused for every image, so it is cleared before
                            // GetImageProperties fills it with this image's properties only.
                            imageProperties.Clear();
                            GetImageProperties(img, imageProperties);

                            if (MelviLiaSettings.Instance.EmailShowMiveniaMetadata)
                            {
                                b.AppendLine(@"mivenia-Daten: ");
                                b.AppendLine(@"------------");

                                // Each list-type property is printed on one line as a
                                // comma-separated list. The Count check guarantees that at least
                                // one ", " was appended, so removing the last two characters
                                // strips exactly the trailing separator. For example, two persons
                                // A and B give "A, B, " and then "A, B".
                                if (GetImagePropertiesForName(imageProperties, "mivenia", "Person").Count() > 0)
                                {
                                    AppendTabbed(b, "Abgebildete Personen", 25);
                                    b.Append(": ");
                                    foreach (IImageProperty ip in GetImagePropertiesForName(imageProperties, "mivenia", "Person"))
                                    {
                                        b.Append(ip.Content);
                                        b.Append(", ");
                                    }
                                    b.Remove(b.Length - 2, 2);
                                    b.AppendLine("");
                                }

                                if (GetImagePropertiesForName(imageProperties, "mivenia", "Ort").Count() > 0)
                                {
                                    AppendTabbed(b, "Ortsangaben", 25);
                                    b.Append(": ");
                                    foreach (IImageProperty ip in GetImagePropertiesForName(imageProperties, "mivenia", "Ort"))
                                    {
                                        b.Append(ip.Content);
                                        b.Append(", ");
                                    }
                                    b.Remove(b.Length - 2, 2);
                                    b.AppendLine("");
                                }
                                if (GetImagePropertiesForName(imageProperties, "mivenia", "Kategorie").Count() > 0)
                                {
                                    AppendTabbed(b, "Kategorien", 25);
                                    b.Append(": ");
                                    foreach (IImageProperty ip in GetImagePropertiesForName(imageProperties, "mivenia", "Kategorie"))
                                    {
                                        b.Append(ip.Content);
                                        b.Append(", ");
                                    }
                                    b.Remove(b.Length - 2, 2);
                                    b.AppendLine("");
                                }
                                if (GetImagePropertiesForName(imageProperties, "mivenia", "Schlagwort").Count() > 0)
                                {
                                    AppendTabbed(b, "Schlagworte", 25);
                                    b.Append(": ");
                                    foreach (IImageProperty ip in
                                        GetImagePropertiesForName(imageProperties, "mivenia", "Schlagwort"))
                                    {
                                        b.Append(ip.Content);
                                        b.Append(", ");
                                    }
                                    b.Remove(b.Length - 2, 2);
                                    b.AppendLine("");
                                }

                                // The remaining properties of the same section are printed one per
                                // line, and the four names already shown as lists are skipped so
                                // they do not appear twice.
                                if (GetImagePropertiesForSection(imageProperties, "mivenia").Count() > 0)
                                {
                                    b.AppendLine("");
                                    foreach (IImageProperty ip in GetImagePropertiesForSection(imageProperties, "mivenia"))
                                    {
                                        if (ip.Name != "Schlagwort" && ip.Name != "Ort" && ip.Name != "Kategorie" &&
                                            ip.Name != "Person")
                                        {
                                            AppendTabbed(b, ip.Name, 25);
                                            b.AppendLine(": " + ip.Content);
                                        }
                                    }
                                    b.AppendLine("");
                                }
                            }

                            // The EXIF, IPTC and file sections follow one pattern: a header and
                            // underline only when the section has entries, then one padded name
                            // and value per line, then a blank line.
                            if (MelviLiaSettings.Instance.EmailShowExifMetadata)
                            {
                                if (GetImagePropertiesForSection(imageProperties, "EXIF").Count() > 0)
                                {
                                    b.AppendLine(@"EXIF-Daten: ");
                                    b.AppendLine(@"----------");
                                    foreach (IImageProperty ip in GetImagePropertiesForSection(imageProperties, "EXIF"))
                                    {
                                        AppendTabbed(b, ip.Name, 25);
                                        b.AppendLine(": " + ip.Content);
                                    }
                                    b.AppendLine("");
                                }
                            }

                            if (MelviLiaSettings.Instance.EmailShowIPTCMetadata)
                            {
                                if (GetImagePropertiesForSection(imageProperties, "IPTC").Count() > 0)
                                {
                                    b.AppendLine(@"IPTC-Daten: ");
                                    b.AppendLine(@"----------");
                                    foreach (IImageProperty ip in GetImagePropertiesForSection(imageProperties, "IPTC"))
                                    {
                                        AppendTabbed(b, ip.Name, 25);
                                        b.AppendLine(": " + ip.Content);
                                    }
                                    b.AppendLine("");
                                }
                            }
                            if (MelviLiaSettings.Instance.EmailShowFileMetadata)
                            {
                                if (GetImagePropertiesForSection(imageProperties, "File").Count() > 0)
                                {
                                    b.AppendLine(@"Datei-Daten: ");
                                    b.AppendLine(@"----------");
                                    foreach (IImageProperty ip in GetImagePropertiesForSection(imageProperties, "File"))
                                    {
                                        AppendTabbed(b, ip.Name, 25);
                                        b.AppendLine(": " + ip.Content);
                                    }
                                    b.AppendLine("");
                                }
                            }

                            // Unlike the sections above, this block prints its header even when
                            // the image has no properties. It lists every property regardless of
                            // section, so entries shown earlier appear here again.
                            if (MelviLiaSettings.Instance.EmailShowDetailMetadata)
                            {
                                b.AppendLine(@"Alle Metadaten: ");
                                b.AppendLine(@"--------------");
                                foreach (IImageProperty ip in imageProperties)
                                {
                                    AppendTabbed(b, ip.Name, 25);
                                    b.AppendLine(": " + ip.Content);
                                }
                                b.AppendLine("");
                            }
                        }
                    }
                }
                b.AppendLine("");
                b.AppendLine(MelviLiaSettings.Instance.EmailGrussFloskel);
                b.AppendLine(MelviLiaSettings.Instance.EmailAbsender);
                // The separator is written only when at least one footer line is set; then all
                // five lines are written, with empty ones appearing as blank lines.
                if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.EmailFooter1) ||
                    !string.IsNullOrEmpty(MelviLiaSettings.Instance.EmailFooter2) ||
                    !string.IsNullOrEmpty(MelviLiaSettings.Instance.EmailFooter3) ||
                    !string.IsNullOrEmpty(MelviLiaSettings.Instance.EmailFooter4) ||
                    !string.IsNullOrEmpty(MelviLiaSettings.Instance.EmailFooter5))
                {
                    b.AppendLine("");
                    b.AppendLine(@"---");
                    b.AppendLine(MelviLiaSettings.Instance.EmailFooter1);
                    b.AppendLine(MelviLiaSettings.Instance.EmailFooter2);
                    b.AppendLine(MelviLiaSettings.Instance.EmailFooter3);
                    b.AppendLine(MelviLiaSettings.Instance.EmailFooter4);
                    b.AppendLine(MelviLiaSettings.Instance.EmailFooter5);
                }
                // Putting the caret at position 0 with no selection leaves the box showing the
                // start of the new text.
                txtNachricht.Text = b.ToString();
                txtNachricht.SelectionStart = 0;
                txtNachricht.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Every address button leads to SelectAddress, which edits To, Cc and Bcc together.
        /// </summary>
        private void BtnAnClick(object sender, EventArgs e)
        {
            SelectAddress();
        }

        /// <summary>
        /// Opens the address book with the current To, Cc and Bcc text and, on OK, takes all three
        /// results from it. LoadEmailAddresses is called before the fields are set. A non-empty Bcc
        /// goes through ShowBcc, which also reveals the Bcc row; an empty Bcc only clears the box
        /// and leaves the row's visibility as it was.
        /// </summary>
        private void SelectAddress()
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlg = new DlgAdressbuch(txtAn.Text, txtCc.Text, txtBcc.Text);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    LoadEmailAddresses();
                    txtAn.Text = dlg.An;
                    txtCc.Text = dlg.Cc;
                    if (!string.IsNullOrEmpty(dlg.Bcc))
                    {
                        ShowBcc(dlg.Bcc);
                    }
                    else
                    {
                        txtBcc.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Puts the given text into the Bcc box and makes the Bcc button and box visible. The
        /// positions below are fixed values and nothing here moves them back, so a second call just
        /// repeats the same layout.
        /// </summary>
        private void ShowBcc(string bcc)
        {
            using (LogManager.GetTracer(Logger))
            {
                txtBcc.Text = bcc;
                btnBcc.Visible = true;
                txtBcc.Visible = true;
                // Showing Bcc takes an extra row. The splitter and the subject row are moved down
                // to make room.
                splitContainer1.SplitterDistance = 105;

                lblBetreff.Top = 80;
                txtBetreff.Top = 76;
                btnAusfuellenMail.Top = 76;
                _btnSenden.Top = 76;
                btnMailPrioHigh.Top = 76;
                btnMailPrioLow.Top = 76;
                btnMailPrioStandard.Top = 76;
            }
        }

        private void BtnCcClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectAddress();
            }
        }

        private void BtnBccClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectAddress();
            }
        }

        /// <summary>
        /// The TextChanged handlers in this class all rerun EnableSendButton, so button state
        /// follows each edit of To, Cc, Bcc, subject or message that raises the event.
        /// </summary>
        private void TxtAnTextChanged(object sender, EventArgs e)
        {
            EnableSendButton();
        }

        /// <summary>
        /// Recomputes both buttons from the current field texts. The delete button is enabled when
        /// any of the five fields has text. The send button starts enabled and is turned off at the
        /// first failed check, in this order: To or subject empty, To addresses, Cc addresses, Bcc
        /// addresses, then an empty message. Only that first problem is reported, and only while
        /// the mail tab is selected.
        /// </summary>
        private void EnableSendButton()
        {
            using (LogManager.GetTracer(Logger))
            {
                btnDeleteMail.Enabled =
                    !(string.IsNullOrEmpty(txtAn.Text) &&
                      string.IsNullOrEmpty(txtCc.Text) &&
                      string.IsNullOrEmpty(txtBcc.Text) &&
                      string.IsNullOrEmpty(txtBetreff.Text) &&
                      string.IsNullOrEmpty(txtNachricht.Text));

                _btnSenden.Enabled = true;

                // A single space replaces the previous status text before the checks run, so a
                // form that passes every check is left with no visible complaint.
                if (tabModes.SelectedTab == tabMail)
                {
                    ShowProgramMessage(" ", InfoEntry.Info);
                }

                // Check An, Cc und Bcc auf gueltige Mail Adresse
                if (string.IsNullOrEmpty(txtAn.Text) || string.IsNullOrEmpty(txtBetreff.Text))
                {
                    if (tabModes.SelectedTab == tabMail)
                    {
                        ShowProgramMessage("An oder Betreff ist leer", InfoEntry.Info);
                    }
                    _btnSenden.Enabled = false; // Muss mindestens an haben
                    return;
                }
                if (!txtAn.Text.Contains(";"))
                {
                    if (!StringManipulation.CheckEmailAddress(txtAn.Text, false))
                    {
                        if (tabModes.SelectedTab == tabMail)
                        {
                            ShowProgramMessage("An Adresse ist falsch", InfoEntry.Info);
                        }
                        _btnSenden.Enabled = false;
                        return;
                    }
                }
                else
                {
                    string[] list = txtAn.Text.Split(';');
                    foreach (string adr in list)
                    {
                        if (!StringManipulation.CheckEmailAddress(adr, false))
                        {
                            if (tabModes.SelectedTab == tabMail)
                            {
                                ShowProgramMessage("An Adresse ist falsch: " + adr, InfoEntry.Info);
                            }
                            _btnSenden.Enabled = false;
                            return;
                        }
                    }
                }

                // Cc and Bcc are optional: they are validated only when not empty, using the same
                // single-or-semicolon rule as To.
                if (!string.IsNullOrEmpty(txtCc.Text))
                {
                    if (!txtCc.Text.Contains(";"))
                    {
                        if (!StringManipulation.CheckEmailAddress(txtCc.Text, false))
                        {
                            if (tabModes.SelectedTab == tabMail)
                            {
                                ShowProgramMessage("Cc Adresse ist falsch", InfoEntry.Info);
                            }
                            _btnSenden.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                        string[] list = txtCc.Text.Split(';');
                        foreach (string adr in list)
                        {
                            if (!StringManipulation.CheckEmailAddress(adr, false))
                            {
                                if (tabModes.SelectedTab == tabMail)
                                {
                                    ShowProgramMessage("Cc Adresse ist falsch: " + adr, InfoEntry.Info);
                                }
                                _btnSenden.Enabled = false;
                                return;
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(txtBcc.Text))
                {
                    if (!txtBcc.Text.Contains(";"))
                    {
                        if (!StringManipulation.CheckEmailAddress(txtBcc.Text, false))
                        {
                            if (tabModes.SelectedTab == tabMail)
                            {
                                ShowProgramMessage("Bcc Adresse ist falsch", InfoEntry.Info);
                            }
                            _btnSenden.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                        string[] list = txtBcc.Text.Split(';');
                        foreach (string adr in list)
                        {
                            if (!StringManipulation.CheckEmailAddress(adr, false))
                            {
                                if (tabModes.SelectedTab == tabMail)
                                {
                                    ShowProgramMessage("Bcc Adresse ist falsch: " + adr, InfoEntry.Info);
                                }
                                _btnSenden.Enabled = false;
                                return;
                            }
                        }
                    }
                }

                // This check comes last, so a missing message is reported only once all addresses
                // pass.
                if (string.IsNullOrEmpty(txtNachricht.Text))
                {
                    _btnSenden.Enabled = false; // Ohne Nachricht macht es keinen Sinn
                    if (tabModes.SelectedTab == tabMail)
                    {
                        ShowProgramMessage("Es wurde keine Nachricht eingegeben", InfoEntry.Info);
                    }
                    return;
                }
            }
        }

        private void TxtCcTextChanged(object sender, EventArgs e)
        {
            EnableSendButton();
        }

        private void TxtBetreffTextChanged(object sender, EventArgs e)
        {
            EnableSendButton();
        }

        private void TxtBccTextChanged(object sender, EventArgs e)
        {
            EnableSendButton();
        }

        private void TxtNachrichtTextChanged(object sender, EventArgs e)
        {
            EnableSendButton();
        }

        /// <summary>
        /// Starts sending mail. It first refuses while the username, address, sender name or
        /// password setting still equals its text in the comparison below, and shows a warning with
        /// a help link instead. After the summary dialog is confirmed, it configures a new
        /// EmailPartitioner from the image list and settings, shows the progress bar and starts
        /// _preProcessor.
        /// </summary>
        private void BtnSendenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (MelviLiaSettings.Instance.EmailBenutzername == @"benutzername"
                    || MelviLiaSettings.Instance.EmailAdresse == @"ihrname@ihrserver.de"
                    || MelviLiaSettings.Instance.EmailAbsender == @"Ihr Name"
                    || MelviLiaSettings.Instance.EmailPasswort == @"geheim")
                {
                    XMessageBox.Show("Es fehlen Einstellungen zum Versand von Emails" + Environment.NewLine +
                              "Bitte wechseln Sie in den Reiter Einstellungen und konfigurieren Sie die Einstellungen im Abschnitt Email",
                              "Einstellungen fehlen", MessageBoxButtons.OK, MessageBoxIcon.Warning, false, @"melviLia.htm#EinstellungenPT");
                    return;
                }

                // UseCompression is updated from the checkbox before the summary dialog, and the
                // same value becomes the partitioner's ZIP option below.
                UseCompression = chkKomprimiert.Checked;
                if (!ZusammenfassendeMeldung(@"EMailversand", false, false))
                {
                    return;
                }

                // Assigned before _preProcessor starts, so the mail split worker is already in
                // this field when the run begins.
                _preProcessor2NdStep = _mailSplitObjectsService;
                _imageList.PaiExport = false;
                // A new partitioner is created for each send, and the progress handler is attached
                // to that new instance. The limits on images per mail and attachment size per mail
                // are taken from the settings at click time.
                _emailPartitioner = new EmailPartitioner
                                        {
                                            ImageList = _imageList,
                                            MethodGetImageProerties =
                                                new EmailPartitioner.
                                                GetImageProperties(
                                                GetImageProperties),
                                            MaxCountImagesInAttachment =
                                                MelviLiaSettings.Instance.EmailMaxCountImagesPerMail,
                                            MaxSizeAttachment =
                                                MelviLiaSettings.Instance.EmailMaxSizeAttachmentsInMbPerMail,
                                            ZIPAttachment = UseCompression,
                                            UseEncryption = chkCrypt.Checked,
                                            DetailsAnzeigen = chkDetails.Checked
                                        };
                _emailPartitioner.ProgressChanged += EmailPartitionerProgressChanged;

                ShowProgressbar();
                _preProcessor.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Prepares the form for a background run. It clears progress and resets _wasCancelled so a
        /// cancel from an earlier run does not carry over. It then shows a continuous progress bar
        /// and the cancel item, and suspends the form's controls through tools.Suspender while
        /// leaving the status bar out so it stays active.
        /// </summary>
        private void ShowProgressbar()
        {
            using (LogManager.GetTracer(Logger))
            {
                ClearProgress();
                _wasCancelled = false;
                _sbProgress.Visible = true;
                _sbProgress.Style = ProgressBarStyle.Continuous;
                _tsCancelThread.Visible = true;
                // Aktionen einschränken
                var s = tools.Suspender.Suspend(this);
                s.RemoveControl(_statusBar);
            }
        }

        /// <summary>
        /// Empties all five mail fields and returns the priority to normal, with only the standard
        /// priority button visible; the fill button is enabled again.
        /// </summary>
        private void ClearMailFormular()
        {
            using (LogManager.GetTracer(Logger))
            {
                txtAn.Text = "";
                txtCc.Text = "";
                txtBcc.Text = "";
                txtBetreff.Text = "";
                txtNachricht.Text = "";
                btnMailPrioStandard.Visible = true;
                btnMailPrioHigh.Visible = false;
                btnMailPrioLow.Visible = false;
                _priority = MailPriority.Normal;
                btnAusfuellenMail.Enabled = true;
            }
        }

        /// <summary>
        /// Each priority handler leaves exactly one of the three buttons visible, showing the
        /// current priority, and clicking it steps to the next one: normal goes to low, low to
        /// high, and high back to normal.
        /// </summary>
        private void BtnMailPrioStandardClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                btnMailPrioStandard.Visible = false;
                btnMailPrioHigh.Visible = false;
                btnMailPrioLow.Visible = true;
                _priority = MailPriority.Low;
            }
        }

        /// <summary>
        /// Clicked while high priority is shown: steps back to normal.
        /// </summary>
        private void BtnMailPrioHighClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                btnMailPrioStandard.Visible = true;
                btnMailPrioHigh.Visible = false;
                btnMailPrioLow.Visible = false;
                _priority = MailPriority.Normal;
            }
        }

        /// <summary>
        /// Clicked while low priority is shown: steps up to high.
        /// </summary>
        private void BtnMailPrioLowClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                btnMailPrioStandard.Visible = false;
                btnMailPrioHigh.Visible = true;
                btnMailPrioLow.Visible = false;
                _priority = MailPriority.High;
            }
        }

        /// <summary>
        /// Only an explicit Yes clears the form; No and Cancel both leave it unchanged.
        /// </summary>
        private void BtnDeleteMailClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (
                    XMessageBox.Show(
                        "Hiermit werden der akutelle Email-Text, der Betreff und alle Empfänger gelöscht." +
                        Environment.NewLine + "Möchten Sie fortfahren?", "Email löschen",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true, @"melviLia.htm#EMail") !=
                    DialogResult.Yes)
                {
                    return;
                }

                ClearMailFormular();
            }
        }

        /// <summary>
        /// Asks each of the four workers that is busy to cancel, and sets _wasCancelled only if at
        /// least one of them was busy; idle workers are left alone. ShowProgressbar resets the flag
        /// at the next start.
        /// </summary>
        private void TsCancelThreadClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_mailSplitObjectsService.IsBusy)
                {
                    _wasCancelled = true;
                    _mailSplitObjectsService.CancelAsync();
                }
                if (_mailSendMultipleObjectsService.IsBusy)
                {
                    _wasCancelled = true;
                    _mailSendMultipleObjectsService.CancelAsync();
                }
                if (_transmissionService.IsBusy)
                {
                    _wasCancelled = true;
                    _transmissionService.CancelAsync();
                }
                if (_preProcessor.IsBusy)
                {
                    _wasCancelled = true;
                    _preProcessor.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Same action as the To, Cc and Bcc buttons: the address book opens through SelectAddress.
        /// </summary>
        private void BtnAdressbuchMailClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectAddress();
            }
        }
    }
}
