/*
 * Holds the helper types and the BackgroundWorker handlers behind the transfer dialog's
 * long-running work. The handlers form a chain: image formatting runs first, and its completion
 * starts a second step. The mail split handlers build email portions, and the completion of that
 * split starts the worker that sends them. A separate path transmits files one by one, or first
 * packs them into a zip archive. Progress from the workers goes through SetProgressValue, which
 * moves the update to the UI thread. The handlers share _wasCancelled, _emailPartitioner,
 * _imageList and _mailSentSuccessfull. The size-preset text boxes clamp their input into
 * per-preset fields, and the chosen settings can be saved to the current user's registry.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.Metadata;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.metadata;
using com.mivenia.transfer.tools;

namespace com.mivenia.transfer.dialogs {
    /// <summary>
    /// Kontrolliert den Dialog zur Übertragung
    /// </summary>
    public partial class DlgTransferMain : Form {
        /// <summary>
        /// The logger is static so the nested types and the static ConvertEingabe can use it as
        /// well as the instance handlers.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgTransferMain));

        /// <summary>
        /// Statische Klasse für Zugriff auf den Tooltip
        /// </summary>
        public static class ToolTipHelper {
            /// <summary>
            /// Holds one ToolTip per control Name. Because the dictionary is static it lives for
            /// the whole process, so controls that share a Name also share one ToolTip.
            /// </summary>
            static readonly Dictionary<string, ToolTip> Tooltips = new Dictionary<string, ToolTip>();

            /// <summary>
            /// Creates the ToolTip on the first request for a name and returns the same instance
            /// afterwards. ShowAlways lets the tip appear even when the form is not the active
            /// window.
            /// </summary>
            static ToolTip GetControlToolTip(string controlName) {
                if (Tooltips.ContainsKey(controlName)) {
                    return Tooltips[controlName];
                }
                var tip = new ToolTip() { ShowAlways = true };
                Tooltips.Add(controlName, tip);
                return tip;
            }

            static ToolTip GetControlToolTip(Control control) {
                return GetControlToolTip(control.Name);
            }

            /// <summary>
            /// Setzen ines Tooltip auf eine Maske
            /// </summary>
            /// <param name="control">das zugeordnete Control</param>
            /// <param name="text">der anzuzeigende Tooltiptext</param>
            public static void SetTooltip(Control control, string text) {
                // SetToolTip replaces any earlier text this ToolTip had for the control.
                ToolTip toolTip = GetControlToolTip(control);
                toolTip.SetToolTip(control, text);
            }

            /// <summary>
            /// Entfernen eines Tooltips von einem Control
            /// </summary>
            public static void RemoveTooltip(Control control) {
                // RemoveAll clears every control association of this ToolTip, not only this
                // control's. If no tooltip existed for the name yet, one is created here and then
                // cleared.
                ToolTip toolTip = GetControlToolTip(control);
                toolTip.RemoveAll();
            }
        }

        ///<summary>
        /// TiffTag
        ///</summary>
        public class TiffTagExtended : TiffTag {
            ///<summary>
            /// Konvertierungskonstruktor von Tifftag zu TiffTagExtended
            ///</summary>
            public TiffTagExtended(TiffTag tag) : base(tag.ID, tag.Data, tag.Type) {
            }

            ///<summary>
            /// Property der Beschreibung des Tags
            ///</summary>
            public string TagDescription {
                // Returns the TiffTagID member name when the numeric ID is a defined member.
                // Otherwise it returns the number itself in invariant culture.
                get {
                    if (Enum.IsDefined(typeof(TiffTagID), ID)) {
                        return ((TiffTagID)ID).ToString(CultureInfo.InvariantCulture);
                    }
                    return ID.ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Property der Daten als Text
            /// </summary>
            public string DataString {
                get {
                    string tagOutput = "";

                    // An array value shows at most its first 8 items, separated by ", ". For
                    // example, a 10-item array gives 8 items followed directly by "...", with no
                    // separator before it. An empty array gives "".
                    if (Data.GetType().IsArray) {
                        Array tagItems = (Array)Data;
                        int numTagsToDisplay = Convert.ToInt32(Math.Min(tagItems.Length, 8));
                        for (int ii = 0; ii < numTagsToDisplay; ii++) {
                            tagOutput += tagItems.GetValue(ii).ToString();
                            if (ii != numTagsToDisplay - 1) {
                                tagOutput += ", ";
                            }
                        }
                        if (tagItems.Length > 8) {
                            tagOutput += "...";
                        }
                    } else {
                        tagOutput = Data.ToString();
                    }

                    return tagOutput;
                }
                set {
                    // For array tags the error is only logged, and Data is kept.
                    if (Data.GetType().IsArray) {
                        Logger.Error("Editing of array tag items is not implemented.");
                        return;
                    }
                    // For a scalar tag, Data now holds the string itself, whatever type it held
                    // before.
                    Data = value;
                }
            }
        }

        /// <summary>
        /// Eine Liste von Tags
        /// </summary>
        public class TiffTagExtendedCollection : CollectionBase {
            /// <summary>
            /// Konstruktor
            /// </summary>
            public TiffTagExtendedCollection() : base() {
            }

            /// <summary>
            /// Konvertierungskonstruktor von TiffTagCollection zu TiffTagExtendedCollection
            /// </summary>
            public TiffTagExtendedCollection(TiffTagCollection tags) {
                // Wraps each tag in a new TiffTagExtended built from its ID, Data and Type,
                // keeping the source order.
                foreach (TiffTag tag in tags) {
                    InnerList.Add(new TiffTagExtended(tag));
                }
            }

            /// <summary>
            /// Indexer:  returns TiffTagExtended
            /// </summary>
            public TiffTagExtended this[int index] {
                // The indexer is read-only and casts. Add and Insert only accept TiffTagExtended,
                // so every item is that type.
                get { return (TiffTagExtended)InnerList[index]; }
            }

            /// <summary>
            /// Methode TiffTagExtended copy.
            /// </summary>
            public void CopyTo(TiffTagExtended[] tags, int index) {
                // Writes Count items starting at the given array index. The array needs room for
                // index + Count entries, or an IndexOutOfRangeException is thrown.
                for (int ii = 0; ii < Count; ii++) {
                    tags[ii + index] = (TiffTagExtended)InnerList[ii];
                }
            }

            /// <summary>
            /// Methode TiffTagExtended hinzufügen.
            /// </summary>
            public void Add(TiffTagExtended tag) {
                InnerList.Add(tag);
            }

            /// <summary>
            /// Methode TiffTagExtended remove.
            /// </summary>
            public void Remove(TiffTagExtended tag) {
                // ArrayList.Remove removes the first matching item and does nothing if the tag is
                // absent.
                InnerList.Remove(tag);
            }

            /// <summary>
            /// Methode TiffTagExtended index of.
            /// </summary>
            public int IndexOf(TiffTagExtended tag) {
                // Returns -1 when the tag is not in the list.
                return InnerList.IndexOf(tag);
            }

            /// <summary>
            /// Methode TiffTagExtended insert.
            /// </summary>
            public void Insert(int index, TiffTagExtended source) {
                InnerList.Insert(index, source);
            }

            /// <summary>
            /// Methode TiffTagExtended contains.
            /// </summary>
            public bool Contains(TiffTagExtended source) {
                return InnerList.Contains(source);
            }
        }

        /// <summary>
        /// Holds the settings for drawing text into an image: text, font, colour and top-left
        /// position, plus the inherited TextFormat values. The defaults are Verdana 32 in black at
        /// the origin.
        /// </summary>
        private class TextParameters : TextFormat {

            #region Datenmember

            /// <summary>
            /// These two constants are reachable only through the static SmoothingLevel and
            /// FontQuality properties, so every instance shares them.
            /// </summary>
            private const double _smoothingLevel = 20;
            private const FontQuality Quality = FontQuality.SmoothLcd;
            private string _text = "mivenia GbR";
            /// <summary>
            /// The instance owns this Font, and the Font setter disposes it when it is replaced.
            /// </summary>
            private Font _font = new Font("Verdana", 32);
            private Color _fillColor = Color.Black;
            private Point _position = Point.Empty;

            #endregion

            /// <summary>
            /// Konstruktor der Klasse
            /// </summary>
            public TextParameters() { }

            /// <summary>
            /// Der Wert des zu zeichnenden Textes
            /// </summary>
            public string Text {
                get { return _text; }
                set { _text = value; }
            }

            /// <summary>
            /// Der zu verwendende Font
            /// </summary>
            public Font Font {
                get { return _font; }
                // The current font is disposed before the new one is stored, so a Font passed in
                // earlier can't be used once it has been replaced.
                set {
                    if (_font != null) {
                        _font.Dispose();
                    }

                    _font = value;
                }
            }

            /// <summary>
            /// Die zu verwendende Farbe
            /// </summary>
            [Description("The color of the text.")]
            public Color Color {
                get { return _fillColor; }
                set { _fillColor = value; }
            }

            /// <summary>
            /// Die Stärke der Glättung des Fonts
            /// </summary>
            public static double SmoothingLevel {
                get { return _smoothingLevel; }
            }

            /// <summary>
            /// Gibt das TextFormat zurück
            /// </summary>
            /// <returns></returns>
            public TextFormat GetTextFormat() {
                // Builds a plain TextFormat from the inherited Alignment, Angle and
                // InterCharacterSpace only. Text, font, colour and position are not part of the
                // result.
                return new TextFormat(Alignment, Angle, InterCharacterSpace);
            }

            /// <summary>
            /// Die Positon an der der Text eingezeichnet wird
            /// </summary>
            [Description("The top/left position to place the text.\nThis is ignored is a selection is visible.")]
            public Point Position {
                get { return _position; }
                set { _position = value; }
            }

            /// <summary>
            /// Die zu verwendende Fontqualität
            /// </summary>
            public static FontQuality FontQuality {
                get { return Quality; }
            }
        }

        /// <summary>
        /// Can be called from worker threads. Off the UI thread it queues a call to itself through
        /// chkDetails.BeginInvoke and returns at once, so the bar is updated later, in queue order,
        /// on the UI thread.
        /// </summary>
        private void SetProgressValue(int val, string message) {
            using (LogManager.GetTracer(Logger)) {
                if (chkDetails.InvokeRequired) {

                    chkDetails.BeginInvoke(new SetProgressValueDelegate(SetProgressValue), val, message);
                    return;
                }

                //https://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=201263

                if (_sbProgress.Style == ProgressBarStyle.Marquee) {
                    // A marquee-style bar does not show Value, so the style is switched to Blocks
                    // before the value is set.
                    _sbProgress.Style = ProgressBarStyle.Blocks;
                }
                // A value outside the bar's Minimum..Maximum makes the Value setter throw. The
                // exception is only logged, so a bad percentage does not end the worker.
                try {
                    _sbProgress.Value = val;

                    // A null or empty message keeps the status text that is already shown.
                    if (!string.IsNullOrEmpty(message)) {
                        StatusMessage = message;
                    }
                } catch (Exception ex) {

                    Logger.Warn("Problem beim Update der Progressbar: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// clears the progress bar and message and enable the send button
        /// </summary>
        private void ClearProgress() {
            using (LogManager.GetTracer(Logger)) {
                // The mail split worker calls this from its background thread; it re-posts itself
                // to the UI thread like SetProgressValue.
                if (chkDetails.InvokeRequired) {
                    chkDetails.BeginInvoke(new MethodInvoker(ClearProgress));
                    return;
                }
                // Hides the bar and the cancel button, re-enables sending and ends the suspension.
                // The two send and transfer completion handlers below end the suspension
                // themselves.
                StatusMessage = "";
                _sbProgress.Visible = false;
                _tsCancelThread.Visible = false;
                EnableSendButton();
                Suspender.EndSuspension();
            }
        }

        /// <summary>
        /// aufgerufen beim async Start der Threads für die Email--Erstellung, 
        /// die bei Bedarf Dateien durch Rekursion in mehrere Emails aufsplittet
        /// </summary>
        /// <param name="sender">leer</param>
        /// <param name="e">leer</param>
        private void MailSplitObjectsServiceDoWork(object sender, DoWorkEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // A cancel requested before the split starts skips the split entirely.
                if (_wasCancelled) {
                    Logger.Info("Verarbeitung durch Benutzer abgebrochen.");
                    ClearProgress();
                    return;
                }
                // Split returns true when it has produced the portions, and the handler then ends.
                // If it returns false, the images were too large. RunWorkerCompleted still fires
                // after either return and makes its own decision.
                if (_emailPartitioner.Split(sender, e)) {
                    return;
                }
                Logger.Info("Bilder zu groß zum Versand.");
                ClearProgress();
            }
        }

        /// <summary>
        /// Löst aus dass ein Thread für den Versand der aufgeteilten Emails gestartet wird
        /// </summary>
        /// <param name="sender">leer</param>
        /// <param name="e">leer</param>
        private void MailSplitObjectsServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Sending starts only if there was no cancel and at least one portion exists.
            // Otherwise the progress UI is cleared and the suspension ends through ClearProgress.
            using (LogManager.GetTracer(Logger)) {
                if (_wasCancelled) {
                    Logger.Info("Verarbeitung durch Benutzer abgebrochen.");
                    ClearProgress();
                } else if (_emailPartitioner.CountMailsSplitted > 0) {
                    ShowProgressbar();
                    _mailSendMultipleObjectsService.RunWorkerAsync();
                } else {
                    Logger.Warn("Es gibt nichts zu versenden.");
                    ClearProgress();
                }
            }
        }

        #region PreProcessor (Formatieren der Bilder)

        /// <summary>
        /// Startet die obligatorische Bilderaufbereitung
        /// </summary>
        /// <param name="sender">der auslösende Worker</param>
        /// <param name="e">Argumente des Workers</param>
        private void PreProcessorDoWork(object sender, DoWorkEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Passes the worker and its arguments straight to _imageList.FormatImages, which
                // does the formatting.
                _imageList.FormatImages(sender, e);
            }

        }

        /// <summary>
        /// Startzt nach Ende der obligatorische Bilderaufbereitung die 2.Schritt mit Email-Splitting
        /// </summary>
        /// <param name="sender">der auslösende Worker</param>
        /// <param name="e">Argumente des Workers</param>
        private void PreProcessorRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Unless the user has cancelled, the progress bar is shown again and the second
                // preprocessing worker is started. The pipeline moves on only through this
                // handler.
                if (_wasCancelled) {
                    Logger.Info("Verarbeitung durch Benutzer abgebrochen.");
                    ClearProgress();
                    return;
                }
                ShowProgressbar();
                _preProcessor2NdStep.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Progress callback from _imageList. It forwards the update to SetProgressValue, which
        /// handles moving the call to the UI thread.
        /// </summary>
        private void ImageListProgressChanged(int percent, string message) {
            using (LogManager.GetTracer(Logger)) {
                SetProgressValue(percent, message);
            }
        }
        #endregion

        /// <summary>
        /// Progress callback from _emailPartitioner, forwarded in the same way to SetProgressValue.
        /// </summary>
        private void EmailPartitionerProgressChanged(int percent, string message) {
            SetProgressValue(percent, message);
        }

        private void MailSendMultipleObjectsServiceDoWork(object sender, DoWorkEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                int nProgress = 0;
                SetProgressValue(0);
                // The flag starts as true and is cleared only by the early returns below. The
                // completed handler reads it, with the worker's cancel and error, to pick its
                // status text.
                _mailSentSuccessfull = true;
                // Each portion becomes one Email, sent in order. A failure stops the loop, and
                // mails sent before it stay sent.
                foreach (EmailPartitioner.EmailProperties property in _emailPartitioner.Portions) {
                    // A portion without attachments ends the whole run before it is sent. The
                    // worker is marked cancelled and the flag is cleared.
                    if (property.CountAttachments == 0) {
                        Logger.Error("Email ohne Anhang wird nicht versendet. Ggf. sind die Bilder zu groß für die aktuellen Einstellungen.");
                        e.Cancel = true;
                        _mailSentSuccessfull = false;
                        return;
                    }
                    Email email = new Email();
                    // The subject is the user's subject, a space, then the portion's own subject.
                    email.Subject = txtBetreff.Text + " " + property.Subject;
                    email.To = txtAn.Text;
                    email.Cc = txtCc.Text;
                    email.Bcc = txtBcc.Text;
                    // Only the first mail carries the text the user typed. Every later mail uses
                    // the portion's Message.
                    email.Body = nProgress == 0 ? txtNachricht.Text : property.Message;
                    email.Priority = _priority;

                    email.AddAttachments(property.Attachments);

                    nProgress++;
                    // Progress is counted before each send. For example, with 3 portions the
                    // values are 1/3·100 → 33, then 66, then 100, because the cast truncates.
                    int currentProgress = (int)((float)nProgress / (float)_emailPartitioner.CountMailsSplitted * 100);
                    SetProgressValue(currentProgress, "Sende EMail " + property.Subject);

                    // A failed send marks the worker cancelled, clears the flag and stops before
                    // the next portion.
                    if (!email.Send()) {
                        Logger.Error("Beim Versenden der Email kam es zu einem Fehler, siehe Diagnose.");
                        e.Cancel = true;
                        _mailSentSuccessfull = false;
                        return;
                    }
                    // The cancel check runs after each successful send, so a cancel takes effect
                    // between two mails.
                    if (CheckUserCancelation(sender, e)) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The success text needs all three: the flag still set, no cancel and no error. With 3
        /// portions it reads "3 EMails erfolgreich verschickt."; any other outcome shows the error
        /// text.
        /// </summary>
        private void MailSendMultipleObjectsServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                _sbProgress.Visible = false;
                _tsCancelThread.Visible = false;
                if (_mailSentSuccessfull && !e.Cancelled && e.Error == null) {
                    StatusMessage = _emailPartitioner.CountMailsSplitted +
                                    " EMails erfolgreich verschickt.";
                } else {
                    StatusMessage = "Fehler beim EMailversand.";
                }
                Suspender.EndSuspension();
            }
        }

        private void TransmissionServiceDoWork(object sender, DoWorkEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // ExcludeExclusions runs before FilesForTransfer and CountFilesForTransfer are
                // read.
                _imageList.ExcludeExclusions();
                int nProgress = 0;

                // With compression, every file goes into Bilder.zip in ImagesFormattedPath, and
                // only the archive is transmitted.
                if (UseCompression) {

                    var archivePath = Path.Combine(_imageList.ImagesFormattedPath, "Bilder.zip");
                    Compressor zipper = new Compressor(archivePath);
                    SetProgressValue(0);
                    foreach (string file in _imageList.FilesForTransfer) {
                        nProgress++;
                        // The divisor is the file count + 1, so the last step is kept for the
                        // archive transfer. For 4 files, zipping shows 20, 40, 60 and 80, and the
                        // transfer shows 100.
                        int currentProgress =
                            (int)((float)nProgress / (float)(_imageList.CountFilesForTransfer + 1) * 100);

                        string strFilename = Path.GetFileName(file);
                        SetProgressValue(currentProgress, "Komprimieren von " + strFilename);

                        zipper.AddFile(file);

                        // A cancel during zipping returns before the archive is closed or
                        // transmitted.
                        if (CheckUserCancelation(sender, e)) {
                            return;
                        }
                    }
                    zipper.Close();
                    nProgress++;
                    int currentSingleProgress =
                        (int)((float)nProgress / (float)(_imageList.CountFilesForTransfer + 1) * 100);
                    string strZipArchiv = Path.GetFileName(archivePath);
                    SetProgressValue(currentSingleProgress, "Transfer von " + strZipArchiv);
                    // _transmissionMethod is a delegate held by the dialog. Here it is called
                    // once, with the archive path.
                    _transmissionMethod(archivePath);
                } else {
                    SetProgressValue(0);
                    foreach (string file in _imageList.FilesForTransfer) {
                        nProgress++;
                        // Without compression, each file counts as one step. For 4 files the
                        // values are 25, 50, 75 and 100. With no files the loop does not run, so
                        // no division happens.
                        int currentProgress = (int)((float)nProgress / (float)_imageList.CountFilesForTransfer * 100);
                        string strFilename = Path.GetFileName(file);
                        SetProgressValue(currentProgress, "Transfer von " + strFilename);
                        _transmissionMethod(file);
                        // The cancel check runs after each file has been transmitted.
                        if (!CheckUserCancelation(sender, e)) { continue; }
                        return;
                    }
                }
            }
        }

        private void TransmissionServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                _sbProgress.Visible = false;
                _tsCancelThread.Visible = false;
                // The decrypt button follows VerschluesselteDateienVorhanden once the transfer
                // ends.
                btnDecrypt.Enabled = VerschluesselteDateienVorhanden;
                // Passes the completion to the _transMissionRunWorkerCompleted delegate before the
                // suspension ends, so that handler runs while the dialog is still suspended.
                _transMissionRunWorkerCompleted(sender, e);
                Suspender.EndSuspension();
            }
        }

        private void SimpleTransmissionServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Checks the error first, then the cancel, and only then reports success. The
                // success text counts _imageList.Count, not the number of files that were
                // transferred.
                if (e.Error != null)
                    StatusMessage = "Übertragung fehlgeschlagen: " + e.Error.Message;
                else if (e.Cancelled)
                    StatusMessage = "Übertragung abgebrochen.";
                else
                    StatusMessage = _imageList.Count + " Bilder erfolgreich übertragen.";
                btnDecrypt.Enabled = VerschluesselteDateienVorhanden;
            }
        }

        private void CbDateiGroesseVoreinstellungSelectedIndexChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {

                // Copies the chosen preset's stored values into the four boxes; any other text
                // leaves them unchanged. Setting each Text raises its TextChanged handler, which
                // writes the same values back into this preset through ConvertEingabe.
                switch (cbDateiGroesseVoreinstellung.Text) {
                    case "klein":
                        txtDimensionX.Text = _dateiGroesseKleinX.ToString(CultureInfo.InvariantCulture);
                        txtDimensionY.Text = _dateiGroesseKleinY.ToString(CultureInfo.InvariantCulture);
                        txtDpi.Text = _dateiGroesseKleinDPI.ToString(CultureInfo.InvariantCulture);
                        txtProzentwert.Text = _dateiGroesseKleinProzent.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "mittel":
                        txtDimensionX.Text = _dateiGroesseMittelX.ToString(CultureInfo.InvariantCulture);
                        txtDimensionY.Text = _dateiGroesseMittelY.ToString(CultureInfo.InvariantCulture);
                        txtDpi.Text = _dateiGroesseMittelDPI.ToString(CultureInfo.InvariantCulture);
                        txtProzentwert.Text = _dateiGroesseMittelProzent.ToString(CultureInfo.InvariantCulture);
                        break;
                    case "groß":
                        txtDimensionX.Text = _dateiGroesseGrossX.ToString(CultureInfo.InvariantCulture);
                        txtDimensionY.Text = _dateiGroesseGrossY.ToString(CultureInfo.InvariantCulture);
                        txtDpi.Text = _dateiGroesseGrossDPI.ToString(CultureInfo.InvariantCulture);
                        txtProzentwert.Text = _dateiGroesseGrossProzent.ToString(CultureInfo.InvariantCulture);
                        break;
                }
            }

        }

        private void RdAufloesungCheckedChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Each radio handler acts only when its own button becomes checked and ignores the
                // uncheck event of the other button. The last checked button sets
                // _dateiSkalierung.
                if (rdAufloesung.Checked) {
                    _dateiSkalierung = DateiSkalierung.Aufloesung;
                }
            }

        }

        private void RdDimensionCheckedChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                if (rdDimension.Checked) {
                    _dateiSkalierung = DateiSkalierung.Dimension;
                }
            }
        }

        private void RdProzentCheckedChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                if (rdProzent.Checked) {
                    _dateiSkalierung = DateiSkalierung.Prozentwert;
                }
            }
        }

        private static void ConvertEingabe(string eingabe, TextBox box, ref int member, int maxVal) {
            using (LogManager.GetTracer(Logger)) {
                // Empty input changes nothing. Text that does not parse as int, including numbers
                // too large for int, and negative values put member's current value back into the
                // box. A value above maxVal sets member and the box to maxVal. For example, "750"
                // with a maximum of 500 becomes 500, and writing the box again re-runs its
                // TextChanged handler with a valid value.
                if (!string.IsNullOrEmpty(eingabe)) {
                    int convert;
                    if (!int.TryParse(eingabe, out convert)) {
                        box.Text = member.ToString(CultureInfo.InvariantCulture);
                        return;
                    }

                    if (convert >= 0) {
                        if (convert > maxVal) {
                            member = maxVal;
                            box.Text = member.ToString(CultureInfo.InvariantCulture);
                        } else {
                            member = convert;
                        }

                    } else {
                        box.Text = member.ToString(CultureInfo.InvariantCulture);
                        return;
                    }
                }
            }
        }

        private void TxtDpiTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Stores the DPI, limited to 500, in the field of the selected preset. If the
                // combo text is none of the three presets, the edit is not stored.
                switch (cbDateiGroesseVoreinstellung.Text) {
                    case "klein":
                        ConvertEingabe(txtDpi.Text, txtDpi, ref _dateiGroesseKleinDPI, 500);
                        break;
                    case "mittel":
                        ConvertEingabe(txtDpi.Text, txtDpi, ref _dateiGroesseMittelDPI, 500);
                        break;
                    case "groß":
                        ConvertEingabe(txtDpi.Text, txtDpi, ref _dateiGroesseGrossDPI, 500);
                        break;
                }
            }
        }

        private void TxtDimensionXTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Same as the DPI handler, for the width, with a limit of 9999.
                switch (cbDateiGroesseVoreinstellung.Text) {
                    case "klein":
                        ConvertEingabe(txtDimensionX.Text, txtDimensionX, ref _dateiGroesseKleinX, 9999);
                        break;
                    case "mittel":
                        ConvertEingabe(txtDimensionX.Text, txtDimensionX, ref _dateiGroesseMittelX, 9999);
                        break;
                    case "groß":
                        ConvertEingabe(txtDimensionX.Text, txtDimensionX, ref _dateiGroesseGrossX, 9999);
                        break;
                }
            }
        }

        private void TxtDimensionYTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Same as the DPI handler, for the height, with a limit of 9999.
                switch (cbDateiGroesseVoreinstellung.Text) {
                    case "klein":
                        ConvertEingabe(txtDimensionY.Text, txtDimensionY, ref _dateiGroesseKleinY, 9999);
                        break;
                    case "mittel":
                        ConvertEingabe(txtDimensionY.Text, txtDimensionY, ref _dateiGroesseMittelY, 9999);
                        break;
                    case "groß":
                        ConvertEingabe(txtDimensionY.Text, txtDimensionY, ref _dateiGroesseGrossY, 9999);
                        break;
                }
            }
        }

        private void TxtProzentwertTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Same as the DPI handler, for the percentage, with a limit of 100.
                switch (cbDateiGroesseVoreinstellung.Text) {
                    case "klein":
                        ConvertEingabe(txtProzentwert.Text, txtProzentwert, ref _dateiGroesseKleinProzent, 100);
                        break;
                    case "mittel":
                        ConvertEingabe(txtProzentwert.Text, txtProzentwert, ref _dateiGroesseMittelProzent, 100);
                        break;
                    case "groß":
                        ConvertEingabe(txtProzentwert.Text, txtProzentwert, ref _dateiGroesseGrossProzent, 100);
                        break;
                }
            }
        }

        private static string GetImageProperty(IEnumerable<IImageProperty> lstImageProperties, string section,
                                               string name) {
            using (LogManager.GetTracer(Logger)) {
                string property = string.Empty;

                // Joins the Content of every property that matches both section and name with ",
                // ", in enumeration order; no match gives an empty string. Because the text is
                // checked for emptiness, ["", "B"] gives "B", while ["A", "B"] gives "A, B".
                foreach (var imageProperty in lstImageProperties.Where(imageProperty =>
                                                imageProperty.Section == section && imageProperty.Name == name)) {
                    if (string.IsNullOrEmpty(property)) {
                        property = imageProperty.Content;
                    } else {
                        property += ", " + imageProperty.Content;
                    }
                }
                return property;
            }
        }

        private void BtnSavePreferencesClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {

                // Writes eight settings under MiveniaRegistryKey in HKCU: the checkboxes as bools
                // and the three combos as trimmed text. The user is told only after all writes
                // have completed.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, OriginalDateinamenKey,
                              chkUseOriginalFileNames.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, IptcDatenSchreibenKey, chkWriteIPTC.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, KompressionKey, chkKomprimiert.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, VerschluesselnKey, chkCrypt.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, SignaturKey, chkSignImages.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseKey,
                              comboDateigroesse.Text.Trim());
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiFormatKey,
                              comboDateiformat.Text.Trim());
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, FarbraumKey,
                              comboFarbraum.Text.Trim());

                XMessageBox.Show("Die aktuellen Einstellungen wurden gespeichert." + Environment.NewLine +
                                 Environment.NewLine +
                                 "Beim nächsten Start von mivenia Transfer werden die aktuellen Einstellungen für " +
                                 Environment.NewLine +
                                 "Dateigröße, Dateiformat, Frabraum, Originaldateinamen, IPTC-Daten," +
                                 Environment.NewLine +
                                 "Verschlüsselung, Kompression und Signatur wiederhergestellt.", "Voreinstellungen",
                                 MessageBoxButtons.OK, MessageBoxIcon.Information, true,
                                 helpLink: @"melviLia.htm#Daten");
            }
        }

        private void XMessageBoxCountChanged(int count) {
            using (LogManager.GetTracer(Logger)) {
                // A count of 0 hides the toolbar button. 1 shows it with the singular tooltip, and
                // any other count uses the plural.
                if (count == 0) {
                    toolbarButtonMessagebox.Visible = false;
                } else {
                    toolbarButtonMessagebox.Visible = true;
                    if (count == 1) {
                        toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldung verwalten";
                    } else {
                        toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldungen verwalten";
                    }
                }
            }
        }

        private void OnToolbarButtonMessageboxClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // Opens the manager for hidden message boxes as a modal dialog. ShowDialog blocks
                // until the user closes it.
                XMessageBoxManager manager = new XMessageBoxManager();
                manager.ShowDialog();
            }
        }
    }
}
