/*
 * Shows the metadata of the images in the transfer list in a property grid, lets the user step
 * through that list and passes option changes from the dialog's combo boxes and check boxes on to
 * the image list. Navigation handlers move _imageList.ImageIndex, then ShowImageProperties loads a
 * preview into _gfxViewer, rebuilds the shared _lstImageProperties through GetImageProperties and
 * binds it, and EnablePositionButtons updates the buttons and the position text. The filter text
 * boxes rebuild the grid from that same list through FillGrid without reading the file again.
 * Settings-change handlers copy mail and FTP settings into the dialog, and the social media part
 * maps providers to icons and builds hashtags and tweet lengths.
 */
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.WinControls;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;
using com.mivenia.metadata;
using com.mivenia.transfer.core;
using com.mivenia.transfer.dialogs;
using com.mivenia.transfer.tools;
using com.mivenia.thesaurus.tools;

using Microsoft.Win32;



using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace com.mivenia.transfer.dialogs
{
    public partial class DlgTransferMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// Mail settings go into the static Email properties; the FTP connection is dropped before
        /// the new server, user, password, port and timeout are taken over, so any later connection
        /// is built from the new values.
        /// </summary>
        private void ApplicationConnectionSettingsChanged()
        {
            using (LogManager.GetTracer(Logger))
            {
                Email.Mailserver = MelviLiaSettings.Instance.EmailPostausgangsserver;
                Email.MailserverPassword = MelviLiaSettings.Instance.EmailPasswort;
                Email.MailserverUser = MelviLiaSettings.Instance.EmailBenutzername;
                Email.DefaultSenderEmailAddress = MelviLiaSettings.Instance.EmailAdresse;
                Email.DefaultSenderName = MelviLiaSettings.Instance.EmailAbsender;
                Email.MaxEmailSizeInMb = MelviLiaSettings.Instance.EmailMaxSizeAttachmentsInMbPerMail;
                Email.MaxCountAttachments = MelviLiaSettings.Instance.EmailMaxCountImagesPerMail;
                Email.UseSsl = MelviLiaSettings.Instance.EmailSslVerwenden;
                Email.SslPort = MelviLiaSettings.Instance.EmailSslPort;
                Email.SetFooter(MelviLiaSettings.Instance.EmailFooter1,
                                MelviLiaSettings.Instance.EmailFooter2,
                                MelviLiaSettings.Instance.EmailFooter3,
                                MelviLiaSettings.Instance.EmailFooter4,
                                MelviLiaSettings.Instance.EmailFooter5);

                DisconnectFTPServer();
                _txtFtpServer.Text = MelviLiaSettings.Instance.FtpServer;
                _txtFtpUserKennung.Text = MelviLiaSettings.Instance.FtpBenutzername;
                _txtFtpUserPasswort.Text = MelviLiaSettings.Instance.FtpPassword;
                _ftpPort = MelviLiaSettings.Instance.FtpPort;
                _ftpTimeout = MelviLiaSettings.Instance.FtpTimeOut;

                EnableConnectToCloudServer();
            }
        }

        /// <summary>
        /// The remaining settings are handled by rebuilding the social media setup and nothing
        /// else.
        /// </summary>
        private void OtherApplicationSettingsChanged()
        {
            InitSocialMedia();
        }

        /// <summary>
        /// Initializes the grid.
        /// </summary>
        private void InitGrid()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The alternating rows rendering...
                DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                dataGridViewCellStyle.BackColor = Color.WhiteSmoke;
                this.gridProperties.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
                // ... single selection in the grid
                this.gridProperties.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                // Only whole rows are selected and only one at a time.
                this.gridProperties.MultiSelect = false;
                this.gridProperties.AllowUserToAddRows = false;
                this.gridProperties.AllowUserToDeleteRows = false;
                this.gridProperties.AllowUserToResizeRows = false;
                // With automatic columns off, binding a list adds no columns, so only the columns
                // the grid already has are shown.
                this.gridProperties.AutoGenerateColumns = false;
                this.gridProperties.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                this.gridProperties.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                this.gridProperties.BackgroundColor = Color.FromKnownColor(KnownColor.Control);
                this.gridProperties.BorderStyle = BorderStyle.None;
                this.gridProperties.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                // Cells cannot be edited by the user; only code can start an edit.
                this.gridProperties.EditMode = DataGridViewEditMode.EditProgrammatically;
                this.gridProperties.RowHeadersVisible = false;

                // The handler is attached on every call, so InitGrid should run once; a second
                // call would attach it again and each wheel notch would then scroll twice.
                this.gridProperties.MouseWheel += this.GridMouseWheel;
            }
        }

        /// <summary>
        /// Scrolls by the system's lines-per-notch setting, however large e.Delta is. With the
        /// first shown row at 10 and 3 lines per notch, scrolling up shows row 7 first and
        /// scrolling down row 13, clamped to 0 and to the last row.
        /// </summary>
        private void GridMouseWheel(object sender, MouseEventArgs e)
        {
            // An empty grid has no row to scroll to, so nothing is set.
            if (this.gridProperties.RowCount == 0)
            {
                return;
            }
            int first = this.gridProperties.FirstDisplayedScrollingRowIndex;
            int lines = SystemInformation.MouseWheelScrollLines;
            if (e.Delta > 0)
            {
                this.gridProperties.FirstDisplayedScrollingRowIndex = Math.Max(0, first - lines);
            }
            else if (e.Delta < 0)
            {
                gridProperties.FirstDisplayedScrollingRowIndex = Math.Min(gridProperties.RowCount - 1, first + lines);
            }
        }

        /// <summary>
        /// Takes the original file and its thumbnail from the image list at the given position.
        /// </summary>
        private void ShowImageProperties(int index)
        {
            using (LogManager.GetTracer(Logger))
            {
                // With 5 images only 0 to 4 pass; any other index is logged and the grid keeps
                // what it showed before.
                if (index < 0 || index > _imageList.Count - 1)
                {
                    Logger.Warn("Index war außerhalb des gültigen Bereichs.");
                    return;
                }
                ShowImageProperties(_imageList.GetImageOriginalAtIndex(index), _imageList.GetThumbnailAtIndex(index));
            }
        }

        private void ShowImageProperties(string pathImage)
        {
            // An empty thumbnail path makes LoadImage read the preview from the file itself.
            ShowImageProperties(pathImage, string.Empty);
        }

        /// <summary>
        /// A null or empty path does nothing. The preview is loaded first, and a failure there is
        /// only logged, so the metadata of the file is still read and shown even without a preview.
        /// </summary>
        private void ShowImageProperties(string path, string pathThumbnail)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(path))
                {
                    try
                    {
                        LoadImage(path, pathThumbnail);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Problem bei der Darstellung des Bildes '" + path + "' : " + ex.Message);
                    }
                    GetImageProperties(path, _lstImageProperties);
                    // Clearing the data source first makes the grid bind the new list afresh.
                    gridProperties.DataSource = null;
                    // The whole list is bound here; narrowing by the filter fields happens in
                    // FillGrid.
                    gridProperties.DataSource = ToList(this._lstImageProperties);
                    gridProperties.ClearSelection();
                }
            }
        }

        /// <summary>
        /// The thumbnail is preferred when one is given, so after success _currentImageType and
        /// _currentImageFile describe the thumbnail file, not the original. Exceptions from reading
        /// or from the decoder query are not caught here but by the caller.
        /// </summary>
        private bool LoadImage(string path, string pathThumbnail)
        {
            using (LogManager.GetTracer(Logger))
            {
                string pathToCheck = !string.IsNullOrEmpty(pathThumbnail) ? pathThumbnail : path;
                // Success needs both a true result from ReadImage and an image actually in the
                // viewer; otherwise false is returned and the current image fields keep their old
                // values.
                if (ReadImage(_gfxViewer, pathToCheck) && _gfxViewer.Image != null)
                {
                    _currentImageType = RegisteredDecoders.GetImageInfo(pathToCheck).ImageType;
                    _currentImageFile = pathToCheck;
                    return true;
                }
                else
                {
                    Logger.Error("Bilddatei konnte nicht geladen werden: " + pathToCheck);
                    return false;
                }
            }
        }

        // Alle Bilddetails holen.
        private void GetImageProperties(string path, List<IImageProperty> lstProperties)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Every value is read into a local through one call; the locals are initialised
                // because ref arguments must be definitely assigned before the call.
                if (!string.IsNullOrEmpty(path))
                {
                    string schlagworte = string.Empty;
                    string kategorien = string.Empty;
                    string ort = string.Empty;
                    string personen = string.Empty;
                    string bilddatum = string.Empty;
                    string bildbeschreibung = string.Empty;
                    string autor = string.Empty;
                    string kuenstler = string.Empty;
                    string kunstwerktitel = string.Empty;
                    string kunstwerkdatum = string.Empty;
                    string einfuegedatum = string.Empty;
                    int blitzInfo = 0;
                    int blitzModus = 0;
                    string exifMake = "";
                    string exifModel = "";
                    string exifTime = "";
                    string exifApertue = "";
                    string exifFocus = "";
                    string exifExposureTime = "";
                    string exifFocalLenght = "";
                    string bildDateierweiterung = "";
                    string bildDateiAufloesungGruppe = "";
                    string casCreator = "";
                    string headline = "";
                    string caption_abstract = "";
                    string byline = "";
                    string object_name = "";
                    string copyright_notice = "";
                    string source = "";
                    string credit = "";
                    string city = "";
                    string province_state = "";
                    string country_primary_location = "";
                    string originating_program = "";
                    string rights = "";
                    string dateiname = "";
                    string dateipfad = "";
                    int urgency = 0;
                    int bildDateiGroesse = 0;
                    long objektId = 0;
                    int bildBreite = 0;
                    int bildHoehe = 0;
                    int aufloesungX = 0;
                    int aufloesungY = 0;
                    int farbtiefe = 0;
                    int bewertung = 0;
                    long iptcCopyright = 0;
                    long exifDate = 0;
                    long exifHasFlash = 0;
                    long iptcHasText = 0;
                    long iptcContent = 0;
                    long iptcUrgency = 0;

                    // A return of 0 counts as success; any other value leaves lstProperties
                    // exactly as it was, so the grid keeps the rows of the previously shown image.
                    if (MiveniaAccessLayer.GetImgAttr(path,
                                                     ref schlagworte,
                                                     ref kategorien,
                                                     ref ort,
                                                     ref personen,
                                                     ref bilddatum,
                                                     ref bildbeschreibung,
                                                     ref autor,
                                                     ref kuenstler,
                                                     ref kunstwerktitel,
                                                     ref kunstwerkdatum,
                                                     ref einfuegedatum,
                                                     ref blitzInfo,
                                                     ref blitzModus,
                                                     ref exifMake,
                                                     ref exifModel,
                                                     ref exifTime,
                                                     ref exifApertue,
                                                     ref exifFocus,
                                                     ref exifExposureTime,
                                                     ref exifFocalLenght,
                                                     ref bildDateierweiterung,
                                                     ref bildDateiAufloesungGruppe,
                                                     ref casCreator,
                                                     ref headline,
                                                     ref caption_abstract,
                                                     ref byline,
                                                     ref object_name,
                                                     ref copyright_notice,
                                                     ref source,
                                                     ref credit,
                                                     ref city,
                                                     ref province_state,
                                                     ref country_primary_location,
                                                     ref originating_program,
                                                     ref rights,
                                                     ref dateiname,
                                                     ref dateipfad,
                                                     ref urgency,
                                                     ref bildDateiGroesse,
                                                     ref objektId,
                                                     ref bildBreite,
                                                     ref bildHoehe,
                                                     ref aufloesungX,
                                                     ref aufloesungY,
                                                     ref farbtiefe,
                                                     ref bewertung,
                                                     ref iptcCopyright,
                                                     ref iptcContent,
                                                     ref exifDate,
                                                     ref exifHasFlash,
                                                     ref iptcHasText,
                                                     ref iptcUrgency) == 0)
                    {
                        // The list is only cleared after a successful read, then refilled in the
                        // order below, which is the order of the grid rows.
                        lstProperties.Clear();
                        // Keywords, categories and places are comma lists with one row per item,
                        // untrimmed: "a, b" gives the rows "a" and " b".
                        SplitImageProperties(schlagworte, "Schlagwort", lstProperties);
                        SplitImageProperties(kategorien, "Kategorie", lstProperties);
                        SplitImageProperties(ort, "Ort", lstProperties);

                        // People are separated by semicolons, and commas inside one entry become
                        // spaces, so "A,B;C,D" gives the two rows "A B" and "C D".
                        if (!string.IsNullOrEmpty(personen))
                        {
                            foreach (string person in personen.Split(';'))
                            {
                                lstProperties.Add(new ImageProperty("mivenia", "Person", person.Replace(',', ' ')));
                            }
                        }
                        AddImageProperty(bilddatum, "Bilddatum", lstProperties);
                        AddImageProperty(bildbeschreibung, "Bildbeschreibung", lstProperties);
                        // Commas in the author and artist values become spaces before trimming, so
                        // "X, Y" is shown as "X  Y".
                        AddImageProperty(autor, "Autor", true, ',', lstProperties);
                        AddImageProperty(kuenstler, "Kuenstler", true, ',', lstProperties);
                        AddImageProperty(kunstwerkdatum, "Kunstwerkdatum", lstProperties);
                        AddImageProperty(einfuegedatum, "Einfügedatum", lstProperties);
                        // This row is added for every image, since "Ja" and "Nein" are never
                        // empty; 0 gives "Nein", any other value "Ja".
                        AddImageProperty(blitzInfo == 0 ? "Nein" : "Ja", "Blitz", lstProperties);
                        AddImageProperty(exifMake, "Kameramarke", lstProperties);
                        AddImageProperty(exifModel, "Kameramodell", lstProperties);
                        AddImageProperty(exifTime, "Uhrzeit", lstProperties);
                        AddImageProperty(exifApertue, "Blende", lstProperties);
                        AddImageProperty(exifFocus, "Fokus", lstProperties);
                        AddImageProperty(exifExposureTime, "Belichtungszeit", lstProperties);
                        AddImageProperty(exifFocalLenght, "Brennweite", lstProperties);
                        AddImageProperty(bildDateierweiterung, "Dateierweiterung", lstProperties);
                        AddImageProperty(bildDateiAufloesungGruppe, "Auflösung", lstProperties);
                        AddImageProperty(casCreator, "IPTC-Autor", lstProperties);
                        AddImageProperty(headline, "IPTC-Überschrift", lstProperties);
                        AddImageProperty(caption_abstract, "IPTC-Infos", lstProperties);
                        AddImageProperty(byline, "IPTC-Autorname", lstProperties);
                        AddImageProperty(object_name, "IPTC-Titel", lstProperties);
                        AddImageProperty(copyright_notice, "IPTC-Rechte", lstProperties);
                        AddImageProperty(city, "IPTC-Stadt", lstProperties);
                        AddImageProperty(province_state, "IPTC-Staat", lstProperties);
                        AddImageProperty(country_primary_location, "IPTC-Land", lstProperties);
                        AddImageProperty(originating_program, "IPTC-AuftraggeberCode", lstProperties);
                        AddImageProperty(rights, "IPTC-Copyright", lstProperties);
                        // Urgency and file size are always added, as a number turned into text is
                        // never empty; 0 is shown as "0".
                        AddImageProperty(urgency.ToString(CultureInfo.InvariantCulture),
                                         "IPTC-Dringlichkeit",
                                         lstProperties);
                        AddImageProperty(dateiname, "Dateiname", lstProperties);
                        AddImageProperty(bildDateiGroesse.ToString(CultureInfo.InvariantCulture),
                                         "Dateigroesse",
                                         lstProperties);

                        // Detail mode adds every raw EXIF tag under its own group name, except the
                        // "ExifTool" group. Tags are appended after the mivenia entries, so the
                        // grid order is mivenia first, then EXIF.
                        if (ShowDetailProperties)
                        {
                            ExifAnalyzer ea = new ExifAnalyzer(path);
                            foreach (ExifTagItem eit in ea)
                            {
                                // The group comparison ignores case, so a group named "exiftool"
                                // is skipped as well.
                                if (!eit.Group.Equals("ExifTool", StringComparison.OrdinalIgnoreCase))
                                {
                                    lstProperties.Add(new ImageProperty(eit.Group, eit.Name, eit.Value));
                                }
                            }
                        }
                    }
                    else
                    {
                        // On failure the property list is not cleared.
                        Logger.Warn("Probleme beim Ermitteln der Daten zu Objekt: " + path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a lazy query: the exact, case-sensitive section match runs anew each time the
        /// result is enumerated.
        /// </summary>
        private static IEnumerable<IImageProperty> GetImagePropertiesForSection(
            IEnumerable<IImageProperty> lstImageProperties, string section)
        {
            return
                from IImageProperty imageProperty in lstImageProperties
                where imageProperty.Section.Equals(section)
                select imageProperty;
        }

        /// <summary>
        /// Lazy like the section query; both section and name must match exactly, with case.
        /// </summary>
        private static IEnumerable<IImageProperty> GetImagePropertiesForName(
            IEnumerable<IImageProperty> lstImageProperties, string section, string name)
        {
            return
                from IImageProperty imagePropertyKeyword in lstImageProperties
                where imagePropertyKeyword.Section.Equals(section) && imagePropertyKeyword.Name.Equals(name)
                select imagePropertyKeyword;
        }

        /// <summary>
        /// Walks the whole sequence to count it, so counting one of the lazy queries above runs its
        /// filter once more.
        /// </summary>
        private static int Count<T>(IEnumerable<T> iter)
        {
            int num = 0;
            foreach (T elem in iter)
            {
                num++;
            }
            return num;
        }

        /// <summary>
        /// Copies the items into a new binding list on each call, so the grid is bound to a
        /// separate collection; later changes to the source list show only after the grid is bound
        /// again.
        /// </summary>
        private static SortableBindingList<IImageProperty> ToList(IEnumerable<IImageProperty> iter)
        {
            using (LogManager.GetTracer(Logger))
            {
                SortableBindingList<IImageProperty> retVal = new SortableBindingList<IImageProperty>();
                foreach (IImageProperty elem in iter)
                {
                    retVal.Add(elem);
                }
                return retVal;
            }
        }

        private static void AddImageProperty(string item, string name, ICollection<IImageProperty> lst)
        {
            // Without replacement the character argument is never used, so the space passed here
            // has no effect.
            AddImageProperty(item, name, false, ' ', lst);
        }

        /// <summary>
        /// Null or empty values add no row. The value is trimmed and, when replace is set, the
        /// given character becomes a space before trimming: "A,B" with ',' gives "A B". Every row
        /// gets the section "mivenia".
        /// </summary>
        private static void AddImageProperty(string item, string name, bool replace, char toReplace,
                                             ICollection<IImageProperty> lst)
        {
            if (!string.IsNullOrEmpty(item))
            {
                string toAdd = item.Trim();
                if (replace)
                {
                    toAdd = item.Replace(toReplace, ' ').Trim();
                }
                lst.Add(new ImageProperty("mivenia", name, toAdd));
            }
        }

        /// <summary>
        /// Items are neither trimmed nor checked for emptiness, so "a,,b" adds three rows, the
        /// middle one empty.
        /// </summary>
        private static void SplitImageProperties(string collection, string collectionName, ICollection<IImageProperty> lst)
        {
            if (!string.IsNullOrEmpty(collection))
            {
                string[] itemsOfCollection = collection.Split(',');
                foreach (string item in itemsOfCollection)
                {
                    lst.Add(new ImageProperty("mivenia", collectionName, item));
                }
            }
        }

        /// <summary>
        /// Alle IImageProperties-Elemente an den DataGrid übergeben.
        /// </summary>
        private void FillGrid()
        {
            // The three filters combine: a row must pass all of them. Each is a case-insensitive
            // prefix match, and an empty filter lets every row through; a name filter of "kam"
            // keeps "Kameramarke" and "Kameramodell".
            using (LogManager.GetTracer(Logger))
            {
                // Unbinding and refreshing first clears the grid before the filtered list is
                // bound.
                gridProperties.DataSource = null;
                gridProperties.Refresh();
                List<IImageProperty> lstProperties = new List<IImageProperty>();
                foreach (IImageProperty item in _lstImageProperties)
                {
                    if (!string.IsNullOrEmpty(_filterBereich) &&
                        !item.Section.StartsWith(_filterBereich, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(_filterName) &&
                        !item.Name.StartsWith(_filterName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // Same rule as the two checks above, written as a negated OR: an empty value
                    // filter or a matching prefix keeps the row.
                    if (!(string.IsNullOrEmpty(_filterWert) ||
                          item.Content.StartsWith(_filterWert, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    lstProperties.Add(item);
                }
                gridProperties.DataSource = ToList(lstProperties);
                gridProperties.ClearSelection();
            }
        }

        /// <summary>
        /// Delete needs at least two images, so the last image can never be removed through it.
        /// With 3 images at index 2, First and Prev are enabled, Next and Last disabled, and the
        /// status reads "Position 3 von 3" because the shown position is one-based.
        /// </summary>
        private void EnablePositionButtons()
        {
            using (LogManager.GetTracer(Logger))
            {
                btnDelete.Enabled = _imageList.Count > 1;
                if (_imageList.ImageIndex == 0)
                {
                    btnFirst.Enabled = false;
                    btnPrev.Enabled = false;
                    if (_imageList.Count > 1)
                    {
                        btnNext.Enabled = true;
                        btnLast.Enabled = true;
                    }
                    else
                    {
                        btnNext.Enabled = false;
                        btnLast.Enabled = false;
                    }
                }
                else
                {
                    btnFirst.Enabled = true;
                    btnPrev.Enabled = true;
                    if (_imageList.ImageIndex < _imageList.Count - 1)
                    {
                        btnNext.Enabled = true;
                        btnLast.Enabled = true;
                    }
                    else
                    {
                        btnNext.Enabled = false;
                        btnLast.Enabled = false;
                    }
                }
                StatusMessage = "Position " + (_imageList.ImageIndex + 1) + " von " +
                                _imageList.Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// FirstImage takes its own wait cursor, as it is also called from BtnRefreshClick; here
        /// the two nest.
        /// </summary>
        void BtnFirstClick(object sender, EventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                FirstImage();
            }
        }

        /// <summary>
        /// Jumps to the first image, shows it and then updates the buttons, which need the new
        /// index.
        /// </summary>
        void FirstImage()
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                _imageList.ImageIndex = 0;
                ShowImageProperties(_imageList.ImageIndex);
                EnablePositionButtons();
            }
        }

        /// <summary>
        /// No bounds check here; this relies on EnablePositionButtons having disabled the button at
        /// the first image.
        /// </summary>
        void BtnPrevClick(object sender, EventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                _imageList.ImageIndex = _imageList.ImageIndex - 1;
                ShowImageProperties(_imageList.ImageIndex);
                EnablePositionButtons();
            }
        }

        /// <summary>
        /// Likewise relies on Next being disabled at the last image.
        /// </summary>
        void BtnNextClick(object sender, EventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                _imageList.ImageIndex = _imageList.ImageIndex + 1;
                ShowImageProperties(_imageList.ImageIndex);
                EnablePositionButtons();
            }
        }

        void BtnLastClick(object sender, EventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                _imageList.ImageIndex = _imageList.Count - 1;
                ShowImageProperties(_imageList.ImageIndex);
                EnablePositionButtons();
            }
        }

        void BtnDeleteClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                RemoveCurrentImageFromTransferlist();
            }
        }

        /// <summary>
        /// Removal only happens with more than one image in the list.
        /// </summary>
        void RemoveCurrentImageFromTransferlist()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_imageList.Count > 1)
                {
                    // A return of 1 disables Delete at once; EnablePositionButtons below sets it
                    // again from the count.
                    if (_imageList.RemoveAtCurrentPosition() == 1)
                    {
                        btnDelete.Enabled = false;
                    }
                    // Shows whatever image the list now points at, then updates the tab, the
                    // buttons and enables the re-read button.
                    ShowImageProperties(_imageList.ImageIndex);
                    HandleTabwechsel();
                    EnablePositionButtons();
                    btnRefreshImages.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only in MarkedFiles mode is the list re-read; the button then disables itself until
        /// another removal enables it.
        /// </summary>
        void BtnRefreshImagesClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // nochmaliger Aufruf auf Grund der Cloud
                if (AppMode == ApplicationModus.MarkedFiles)
                {
                    _imageList.ReRead();
                    ShowImageProperties(_imageList.ImageIndex);
                    HandleTabwechsel();
                    EnablePositionButtons();
                    btnRefreshImages.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The current image is reloaded by its original path with no thumbnail, so after toggling
        /// the preview comes from the original file.
        /// </summary>
        void ChkDetailsCheckedChanged(object sender, EventArgs e)
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                ShowDetailProperties = chkDetails.Checked;
                ShowImageProperties(_imageList.ImageOriginalAtCurrentPosition);
            }
        }

        void ComboDateigroesseSelectedIndexChanged(object sender, EventArgs e)
        {
            _imageList.Dateigroesse = comboDateigroesse.Text;
        }

        /// <summary>
        /// The converted colour space is kept both in the form field and in the image list.
        /// </summary>
        void ComboFarbraumSelectedIndexChanged(object sender, EventArgs e)
        {
            _farbraumConvert = ConvertStringToFarbraum(comboFarbraum.Text);
            _imageList.Farbraum = _farbraumConvert;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other label, "rgb" or an empty one included,
        /// falls back to Original. "Graustufen" gives Grey.
        /// </summary>
        static Farbraum ConvertStringToFarbraum(string label)
        {
            switch (label)
            {
                case "RGB":
                    return Farbraum.Rgb;
                case "CMYK":
                    return Farbraum.Cmyk;
                case "Graustufen":
                    return Farbraum.Grey;
                default:
                    return Farbraum.Original;
            }
        }

        void ComboDateiformatSelectedIndexChanged(object sender, EventArgs e)
        {
            _imageList.Dateiformat = comboDateiformat.Text;
        }

        void ChkUseOriginalFileNamesCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The setting is kept on the form and in the image list before the warning is
                // shown.
                UseOrigfilenames = chkUseOriginalFileNames.Checked;
                _imageList.OriginalDateinamenVerwenden = chkUseOriginalFileNames.Checked;
                WarnungOriginalDateinamen();
            }
        }

        void ChkSignImagesCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Checking the box opens the signature dialog modally; anything other than OK
                // unchecks it. Unchecking raises this handler again, which writes false, and the
                // outer call then writes false once more.
                if (chkSignImages.Checked)
                {
                    DlgSignatur dlg = new DlgSignatur();
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        chkSignImages.Checked = false;
                    }
                }
                _imageList.Signieren = chkSignImages.Checked;
            }
        }

        void ChkCryptCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _imageList.Verschluesseln = chkCrypt.Checked;
            }
        }

        void ChkWriteIPTCCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _imageList.IPTCDaten = chkWriteIPTC.Checked;
            }
        }

        /// <summary>
        /// Opening the filter panel changes nothing else. Closing it clears the three filter fields
        /// and their text boxes through chained assignments and rebuilds the grid unfiltered.
        /// </summary>
        void ToogleFilter()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (splitContainer2.Panel1Collapsed)
                {
                    splitContainer2.Panel1Collapsed = false;
                }
                else
                {
                    splitContainer2.Panel1Collapsed = true;
                    _filterBereich = txtFilterBereich.Text = "";
                    _filterName = txtFilterName.Text = "";
                    _filterWert = txtFilterInhalt.Text = "";
                    FillGrid();
                }
            }
        }

        void BtnFilterClick(object sender, EventArgs e)
        {
            ToogleFilter();
        }

        /// <summary>
        /// Each change of the text rebuilds the grid from the stored property list; the file is not
        /// read again.
        /// </summary>
        void TxtFilterBereichTextChanged(object sender, EventArgs e)
        {
            _filterBereich = txtFilterBereich.Text;
            FillGrid();
        }

        void TxtFilterNameTextChanged(object sender, EventArgs e)
        {
            _filterName = txtFilterName.Text;
            FillGrid();
        }

        void TxtFilterInhaltTextChanged(object sender, EventArgs e)
        {
            _filterWert = txtFilterInhalt.Text;
            FillGrid();
        }

        /// <summary>
        /// The list is refreshed first; if CheckEmptyImageList returns false nothing else runs.
        /// Otherwise disk space and tab state are handled before FirstImage shows image 0 and sets
        /// the buttons for the refreshed list.
        /// </summary>
        void BtnRefreshClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    _imageList.Refresh();
                    if (!CheckEmptyImageList())
                    {
                        return;
                    }
                    CheckDiskSpace();
                    HandleTabwechsel();
                    FirstImage();
                }
            }
        }

        /// <summary>
        /// Expects InitSocialMediaProviders to have mapped an icon for each provider.
        /// </summary>
        private void HideSocialNetworkProviderIcon()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (string provider in _socialMediaProviders)
                {
                    _mapSocialMediaProviderIcons[provider].Visible = false;
                }
            }
        }

        /// <summary>
        /// All icons are hidden, then only the icon for the provider named in the combo box is
        /// shown, and only while the social media tab is selected.
        /// </summary>
        private void ShowSocialNetworkProvider()
        {
            using (LogManager.GetTracer(Logger))
            {
                HideSocialNetworkProviderIcon();
                if (tabModes.SelectedTab == tabSocialMedia)
                {
                    _mapSocialMediaProviderIcons[cbSocialMediaProvider.Text].Visible = true;
                }
            }
        }

        /// <summary>
        /// Providers are paired with icons by position, the first provider with the first icon and
        /// so on, so at most four providers can be mapped.
        /// </summary>
        private void InitSocialMediaProviders()
        {
            using (LogManager.GetTracer(Logger))
            {
                PictureBox[] providerIcons = new PictureBox[] { imgFacebook, imgTwitter, imgFlickr, imgTumblr };
                cbSocialMediaProvider.Items.Clear();
                int index = 0;
                foreach (string provider in _socialMediaProviders)
                {
                    cbSocialMediaProvider.Items.Add(provider);
                    _mapSocialMediaProviderIcons[provider] = providerIcons[index];
                    index++;
                }
            }
        }

        /// <summary>
        /// Status texts change only while the social media tab is selected; the second text carries
        /// the last connection problem when not connected.
        /// </summary>
        private void ShowSocialMediaStatus()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (tabModes.SelectedTab == tabSocialMedia)
                {
                    tsLabelInfo.Text = "Social Media " + _imageList.Count + " Bilder";
                    StatusMessage2 = _socialMediaClient.IsConnected
                                         ? "verbunden"
                                         : "nicht verbunden: " + _currentSocialMediaProblem;
                }
            }
        }

     #region Twitter

        /// <summary>
        /// Null or empty input comes back unchanged. Otherwise spaces are removed and every
        /// character other than ASCII letters, digits, @, &amp;, German umlauts, ß and square
        /// brackets is dropped: " Köln Dom-2 " becomes "#KölnDom2". Input made only of dropped
        /// characters gives just "#".
        /// </summary>
        private static string ConvertToTwitterHashTag(string item)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(item))
                {
                    return item;
                }
                string item2 = item.Trim();
                item2 = item2.Replace(" ", string.Empty);
                item2 = Regex.Replace(item2, @"[^a-zA-Z0-9@\&äÄüÜöÖß\[\]]", string.Empty);
                return "#" + item2.Trim();
            }
        }

        /// <summary>
        /// Input without a comma becomes one tag; otherwise each part becomes a tag and the tags
        /// are joined by single spaces, so "Berg, See" gives "#Berg #See". The input must not be
        /// null, as Contains is called on it.
        /// </summary>
        private static string ConvertToTwitterHashTags(string lstStrings)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!lstStrings.Contains(","))
                {
                    return ConvertToTwitterHashTag(lstStrings);
                }

                string sRetval = "";
                foreach (string s in lstStrings.Split(','))
                {
                    sRetval = sRetval + " " + ConvertToTwitterHashTag(s);
                }

                return sRetval.Trim();

            }   
        }

        /// <summary>
        /// Returns how many characters remain of 115 once the text is counted, with every
        /// matched link counted as a fixed 23 characters whatever its real length. For example, a
        /// 60-character text holding one 40-character link counts as 60 - 40 + 23 = 43. The result
        /// is negative when the text is over the limit.
        /// </summary>
        private static int GetTwitterRemainingTweetLength(string item)
        {
            using (LogManager.GetTracer(Logger))
            {
                int length = item.Length;
                // FilterExpression
                MatchCollection m =
                    Regex.Matches(
                        item,
                        @"http://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?",
                        RegexOptions.IgnoreCase);
                foreach (Match r in m)
                {
                    length = length - r.ToString().Length;
                    length = length + 23;
                }
                return 115 - length;
            }
        }

        /// <summary>
        /// Every occurrence is replaced by a space and one pass then halves runs of double spaces
        /// before trimming; the result tells whether anything was found. Removing "#x" from "a #x
        /// b" leaves "a  b", as three spaces shrink only to two.
        /// </summary>
        private static bool RemoveStringPart(ref string item, string toRemove)
        {
            if (item.Contains(toRemove))
            {
                item = item.Replace(toRemove, " ");
                item = item.Replace("  ", " ").Trim();
                return true;
            }
            return false;
        }

     #endregion
    }
}
