/*
 * Runs a four-page wizard that finds PowerPoint files under a chosen folder and lets the user tick
 * them and set keywords, categories and import options. It then imports the slides of each ticked
 * file into the picture database by exporting each slide as a JPG and running pixin.exe on it. Two
 * BackgroundWorkers carry the long steps. The file search first counts matching files and then
 * walks the folders, adding rows to SelectionGrid.Tabelle; the import opens each ticked file
 * through one PowerPoint automation instance. UI handlers copy control values into fields that the
 * worker threads read, and the progress, label and picture helpers marshal back to the UI thread
 * through btnHelp. The load handler must run first: it logs in, reads the pixin and temp paths
 * from the registry, creates both workers and starts PowerPoint, and exits the program if login is
 * cancelled or PowerPoint cannot be started.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using PowerPoint;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.tools;
using Microsoft.Office.Core;
using Application = System.Windows.Forms.Application;
using Microsoft.Win32;
using com.mivenia.transfer.core;
using com.mivenia.gfx.dialogs;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using System.ComponentModel;
using Shell32;

#endregion

namespace com.mivenia.powerpoint.dialogs
{
    /// <summary>
    /// DlgPpt, Anwendungsdialog des Powerpoint Importers
    /// </summary>
    public partial class DlgPpt : Form
    {
        #region globale Variablen

        /// <summary>
        /// Registry path under HKEY_CURRENT_USER that GetConfig opens. It reads the program
        /// directory, from which the pixin.exe path is built, and the TempDir value used for the
        /// exported slide images.
        /// </summary>
        private const string MiveniaRegistryKey = @"SOFTWARE\VB and VBA Program Settings\PictureDB\picdb";
        private const string MiveniaProgrammVerzeichnis = "Programmverzeichnis";
        private const string TableHeader = " Präsentationen zum Import nach mivenia";
        /// <summary>
        /// Base name passed to Io.GetFileNameInMiveniaDocuments. The load handler reads the
        /// suppressed XMessageBox messages from that file, and ExitApplicationWithQuestion writes
        /// them back.
        /// </summary>
        private const string FileNameSuppressedMessages = "miveniaPPTSuppressedMessages";

        /// <summary>
        /// Collects the conditions for importing. The summary tab and the Weiter button read its
        /// CanImport, which is true only when all of its flags hold.
        /// </summary>
        private readonly ImportProblem _importStatus = new ImportProblem();
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

        /// <summary>
        /// Divisors that map counts onto the two progress bars. SetProgressMax and
        /// SetProgressMaxGesamt set them, and SetStep and SetStepGesamt use them, so a max call
        /// must come before the matching step calls.
        /// </summary>
        private long _progressScale = 1L;
        private long _progressScaleGesamt = 1L;
        /// <summary>
        /// Static flag that CheckUserCancelation sets when a worker sees a pending cancel. Only
        /// DoImportPraesentationen resets it, and the import completion handler reads it to choose
        /// its message.
        /// </summary>
        private static bool _processingCancelled;
        /// <summary>
        /// Set when pixin.exe returns a non-zero exit code. The completion handler tests it before
        /// _processingCancelled, because the failure itself requests the cancel.
        /// </summary>
        private bool _pixinFailed;

        private ToolTip _formTooltips;
        private BackgroundWorker _backgroundWorkerFileWalk;
        private BackgroundWorker _backgroundWorkerImportPpt;
        /// <summary>
        /// Mirrors chkSubfolder. Both FileCount and FileWalk read it on the worker thread, so the
        /// count and the walk follow the same rule.
        /// </summary>
        private bool _searchSubfolder = true;
        /// <summary>
        /// Keyword and category texts, mirrored from the two text boxes by their TextChanged
        /// handlers. FoliensatzImportieren trims them and appends them to every slide's pixin
        /// arguments.
        /// </summary>
        private string _mStrKeywords = "";
        private string _mStrKategories = "";
        /// <summary>
        /// Export size in pixels for Slide.Export. CboAufloesungSelectedIndexChanged sets both
        /// values together; they start at 1024x768 to match the combo box's initial text.
        /// </summary>
        private int _mSlideWidth = 1024;
        private int _mSlideHeight = 768;
        private string _mRootpath = @"c:\";
        /// <summary>
        /// Current directory of the counting pass. FileCount sets it before each recursive call,
        /// because that method takes no path parameter.
        /// </summary>
        private string _mFileCountPath = "";
        /// <summary>
        /// Mirror the three option check boxes. Their handlers keep the rule that moving the
        /// originals implies archiving them.
        /// </summary>
        private bool _chkGroupSlides;
        private bool _chkArchiveOriginals;
        private bool _chkMoveOriginals;
        private string _pathPixin = ""; // Übernahme aus Reg
        private string _tmpPath = ""; // Übernahme aus Reg
        /// <summary>
        /// Static running number of files seen by FileWalk across all directories, compared against
        /// _mCountFiles for the progress bar. FindPpt resets it to 0 before the walk.
        /// </summary>
        private static int _countCurrentFile;
        /// <summary>
        /// Grows by one for every file FileWalk visits, duplicates included. Its invariant-culture
        /// string becomes the new grid row's key, so keys stay distinct during one program run.
        /// </summary>
        private long _mKey;
        private string _autor = "";
        private string _thema = "";
        private string _titel = "";
        private string _datum = "";
        private string _dateiName = "";
        private string _pfad = "";

        /// <summary>
        /// Paths already listed in the grid, used as a set with the value "ok". FileWalk skips any
        /// path found here, so repeating a search adds no duplicates. BtnRemoveAllClick clears it
        /// together with the rows.
        /// </summary>
        private readonly Hashtable _mFiles = new Hashtable();
        /// <summary>
        /// PowerPoint automation instance that CheckPowerpoint creates once at load.
        /// GetCountPraesentationenToImport and FoliensatzImportieren open presentations through it.
        /// </summary>
        private PowerPoint._Application _mAppPowerpoint;
        /// <summary>
        /// Number of matching files found by the counting pass. FileWalk's progress uses it as the
        /// total.
        /// </summary>
        private int _mCountFiles;
        /// <summary>
        /// Set only by Authenticate after a successful database connect. The load handler keeps
        /// showing the login dialog until this is true or the dialog is cancelled.
        /// </summary>
        private bool _bAuthenticated;
        /// <summary>
        /// Credentials kept from the last Authenticate call, even a failed one. CheckImportStatus
        /// only tests that they are not empty, and FoliensatzImportieren passes them to pixin.exe.
        /// </summary>
        private string _user = "";
        private string _pass ="";
        private static readonly  ILog Logger = LogManager.GetLogger(typeof(DlgPpt));

        #endregion

        #region Konstruktor

        /// <summary>
        /// Erzeugt den Dialog und meldet das Laden an
        /// </summary>
        public DlgPpt()
        {
            // Every method here wraps its body in a tracer from LogManager.GetTracer, which is
            // disposed when the using block ends.
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();
                // Mono: scaled on load, the tab control resizes its pages first, so their Right-anchored controls are moved and then scaled; scale before the handles exist.
                ApplyAutoScaling();
                // Hides both progress bars, their labels and the cancel button until a search or
                // an import starts.
                ProgressBarVisible(false, false);
                // Login, configuration and the PowerPoint start happen in DlgPptLoad when the form
                // first loads, not here.
                Load += DlgPptLoad;
            }
        }

        #endregion Konstruktor

        #region einfache Properties

        /// <summary>
        /// Autor gibt an, was im Feld Darsteller eingetragen wird.
        /// </summary>
        private string Autor
        {
            get { return _autor; }
        }

        /// <summary>
        /// Thema gibt an, was im Feld thema eingetragen wird.
        /// </summary>
        private string Thema
        {
            get { return _thema; }
        }

        /// <summary>
        /// Titel aus den Dateieigenschaften
        /// </summary>
        private string Titel
        {
            get { return _titel; }
        }

        /// <summary>
        /// Datum aus den Dateieigenschaften
        /// </summary>
        private string Datum
        {
            get { return _datum; }
        }

        /// <summary>
        /// Dateiname der Powerpoint Datei ohne Pfad
        /// </summary>
        private string Dateiname
        {
            // Dateiname and Pfad are filled by GetFileDetails and read right after it by FileWalk
            // and FoliensatzImportieren. Each GetFileDetails call overwrites them.
            get { return _dateiName; }
            set { _dateiName = value; }
        }

        /// <summary>
        /// Pfad der Powerpoint Datei
        /// </summary>
        private string Pfad
        {
            get { return _pfad; }
            set { _pfad = value; }
        }

        #endregion Properties

        #region Threading

        /// <summary>
        /// Behandlung z.B. des Mausrades und der Pfeiltasten, die dazu führen,
        /// daß der Fokus auf dem Grid gesetzt wird, nur dann funktioniert die Markierung und
        /// Nivigation a)
        /// und b) wird var. vermieden, daß neue Rows durch Editieren erzeugt werden
        /// </summary>
        private void GridMouseWheel(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    grid.Select();
                }
                catch (Exception ex)
                {
                    Logger.Warn("Problem im Grid bei Verwendung des Mausrades: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Um NullpointerExceptions zu vermeiden, muß man den Fokus irgendwo anders setzen, hier sind mehrere änderungen notwendig a), b), c)
        /// a) Wenn man Pfeiltasten verwendet, werden neue Datasets generiert -> das wird hier anders (wie bei BtnSearch) behandelt mit: CurrencyManager und so
        /// b) Wenn man im Grid einen neuen Datensatz anfängt, wird in die letze "generierte" Row geschrieben
        /// c) also Parentform->Tbattrlist.beginedit //je nach Datensatz, der grade angeklickt wird-> da die Tbattrlist immer neue Datasets implementiert
        /// </summary>
        private void GridNavigate(object sender, NavigateEventArgs ne)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (ne.Forward)
                {
                    try
                    {
                        // The grid's binding resolves to a CurrencyManager whose List is the bound
                        // DataView. Turning off AllowNew stops forward navigation from appending
                        // an empty row. The cast throws if the source is not a DataView, and the
                        // catch logs that.
                        CurrencyManager cm = (CurrencyManager)BindingContext[grid.DataSource, grid.DataMember];
                        var dv = (DataView)cm.List;
                        dv.AllowNew = false;
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Problem im Grid (navigate): " + ex.Message);
                    }
                }
            }
        }

        private void BackgroundWorkerFileWalkDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // DoWork runs on a pool thread, so the cancel button is shown through Invoke on
                // the UI thread, which waits until the change is done.
                Invoke(new MethodInvoker(() => btnAbbrechen.Visible = true));

                var worker = sender as BackgroundWorker;
                // FindPpt sets e.Cancel through CheckUserCancelation when cancelled. Exceptions
                // not caught inside reach RunWorkerCompleted as e.Error.
                FindPpt(worker, e);
            }
        }

        /// <summary>
        /// Läuft im Hintergrund-Thread wegen potentieller Dauer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorkerImportPptDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Invoke(new MethodInvoker(() => btnAbbrechen.Visible = true));

                var worker = sender as BackgroundWorker;
                // Returning from here ends the worker and raises
                // BackgroundWorkerImportPptRunWorkerCompleted on the UI thread.
                FoliensaetzeImportieren(worker, e);
            }
        }

        private void BackgroundWorkerFileWalkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Runs on the UI thread. Any error from DoWork is shown, and the grid is rebound
                // in every case, so rows found before a cancel or failure still appear.
                btnAbbrechen.Visible = false;
                if (e.Error != null)
                {
                    Logger.Error("Fehler beim Import: " + e.Error.Message);
                    MessageBox.Show(e.Error.Message);
                }
                FinishFileWalk();
            }
        }

        private void BackgroundWorkerImportPptRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                btnAbbrechen.Visible = false;
                // This text makes the next Weiter click on the summary tab exit the application.
                btnWeiter.Text = "Fertig";
                // The message is chosen in this order: unhandled error, pixin failure, user
                // cancel, success. A pixin failure also requests a cancel, so it must be checked
                // before _processingCancelled.
                if (e.Error != null)
                {
                    Logger.Error("Problem bei der Verarbeitung: " + e.Error.Message);
                    MessageBox.Show(e.Error.Message);
                }
                else if (_pixinFailed)
                    XMessageBox.Show("Der Import wurde nach einem Fehler von pixin.exe abgebrochen.", "Powerpoint Import",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (_processingCancelled)
                    XMessageBox.Show("Der Import wurde auf Benutzerwunsch abgebrochen.", "Powerpoint Import",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    XMessageBox.Show("Die ausgewählten Präsentationen wurden erfolgreich importiert.",
                        "Powerpoint Import", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                // CanImport's setter only sets the internal import flag. The getter stays false
                // while Praesentationen is false, which DoImportPraesentationen set at the start.
                _importStatus.CanImport = true;
                ProgressBarVisible(false, false);
            }
        }

        private void ProgressBarVisible(bool einzel, bool gesamt)
        {
            using (LogManager.GetTracer(Logger))
            {
                tsProgressBarEinzelschritt.Visible = einzel;
                tsLabelProgressEinzelschritt.Visible = einzel;
                tsProgressBarGesamt.Visible = gesamt;
                tsLabelProgressGesamt.Visible = gesamt;
                // The cancel button is shown whenever either bar is, and hidden when both are
                // hidden.
                btnAbbrechen.Visible = einzel || gesamt;

                // Turns a marquee left by SetProgressMax(0) back into block style.
                if (einzel)
                    tsProgressBarEinzelschritt.Style = ProgressBarStyle.Blocks;
            }
        }

        private delegate void SetProgressTextDelegate(string p);

        /// <summary>
        /// Setzt den ProgressMessages
        /// </summary>
        /// <param name="text"></param>
        private void SetProgressText(string text)
        {
            using (LogManager.GetTracer(Logger))
            {
                // btnHelp serves only as a UI-thread control to test for and marshal to; any
                // control of this form would do the same.
                if (btnHelp.InvokeRequired)
                {
                    // BeginInvoke without EndInvoke, so the worker does not wait for the label to
                    // change, unlike the max and step setters below.
                    btnHelp.BeginInvoke(new SetProgressTextDelegate
                        (SetProgressText), text);
                    return;
                }
                tsLabelProgressEinzelschritt.Text = text;
                Logger.Info("Eintelschritt: " + text);
            }
        }

        private void SetProgressTextGesamt(string text)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (btnHelp.InvokeRequired)
                {
                    btnHelp.BeginInvoke(new SetProgressTextDelegate
                        (SetProgressTextGesamt), text);
                    return;
                }
                tsLabelProgressGesamt.Text = text;
                Logger.Info("Gesamtschritt: " + text);
            }
        }

        private delegate void SetProgressMaxDelegate(int maximum);

        /// <summary>
        /// Setzt das Progressmax des Einzelschrittes
        /// </summary>
        /// <param name="maximum"></param>
        private void SetProgressMax(int maximum)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (btnHelp.InvokeRequired)
                {
                    IAsyncResult aSyncResult = btnHelp.BeginInvoke(new SetProgressMaxDelegate
                        (SetProgressMax), maximum);
                    btnHelp.EndInvoke(aSyncResult);
                    return;
                }

                // 0 means the total is not known yet, as during the counting pass in FindPpt, so
                // the bar switches to marquee instead of getting a maximum.
                if (maximum == 0)
                {
                    tsProgressBarEinzelschritt.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    // Above 1000 the count is divided by 10, above 10000 by 100, above 100000 by
                    // 1000, which keeps the maximum at 1000 or less for totals up to 100000.
                    // Example: 25000 gives scale 100 and maximum 250; 800 gives scale 1 and
                    // maximum 800.
                    _progressScale = 1;
                    if (maximum > 1000)
                        _progressScale = 10;
                    if (maximum > 10000)
                        _progressScale = 100;
                    if (maximum > 100000)
                        _progressScale = 1000;
                    // An int divided by a long is integer division, so the fraction is already cut
                    // before Math.Floor; 2505 divided by 10 gives 250.
                    double logValue = maximum/_progressScale;
                    double logValueInt = Math.Floor(logValue);
                    var logValueIntValue = (int) logValueInt;

                    tsProgressBarEinzelschritt.Style = ProgressBarStyle.Blocks;
                    tsProgressBarEinzelschritt.Maximum = logValueIntValue;
                    // The value restarts at 0 for each new total, for example each presentation's
                    // slide count.
                    tsProgressBarEinzelschritt.Value = 0;

                    Logger.Debug("Progess-max= " + tsProgressBarEinzelschritt.Maximum + " Scale: " +
                                 _progressScale);
                }
            }
        }

        /// <summary>
        /// Same scaling as SetProgressMax, applied to the overall bar and stored in
        /// _progressScaleGesamt.
        /// </summary>
        private void SetProgressMaxGesamt(int maximum)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (btnHelp.InvokeRequired)
                {
                    IAsyncResult aSyncResult = btnHelp.BeginInvoke(new SetProgressMaxDelegate
                        (SetProgressMaxGesamt), maximum);
                    btnHelp.EndInvoke(aSyncResult);
                    return;
                }

                if (maximum == 0)
                {
                    tsProgressBarGesamt.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    _progressScaleGesamt = 1;
                    if (maximum > 1000)
                        _progressScaleGesamt = 10;
                    if (maximum > 10000)
                        _progressScaleGesamt = 100;
                    if (maximum > 100000)
                        _progressScaleGesamt = 1000;
                    double logValue = maximum/_progressScaleGesamt;
                    double logValueInt = Math.Floor(logValue);
                    var logValueIntValue = (int) logValueInt;


                    tsProgressBarGesamt.Style = ProgressBarStyle.Blocks;
                    tsProgressBarGesamt.Maximum = logValueIntValue;
                    tsProgressBarGesamt.Value = 0;

                    Logger.Debug("Progess-Gesamt-max= " + tsProgressBarGesamt.Maximum + " Scale: " +
                                 _progressScaleGesamt);
                }
            }
        }

        private delegate void SetStepDelegate(int current, int total);

        /// <summary>
        /// Setzt den Progress Einzelschritt
        /// </summary>
        /// <param name="current"></param>
        /// <param name="total"></param>
        private void SetStep(int current, int total)
        {
            // EndInvoke makes the worker wait until the bar is updated before it goes on.
            if (btnHelp.InvokeRequired)
            {
                IAsyncResult aSyncResult = btnHelp.BeginInvoke(new SetStepDelegate
                    (SetStep), current, total);
                btnHelp.EndInvoke(aSyncResult);
                return;
            }

            // Both values are divided by the scale chosen in SetProgressMax, and the maximum is
            // set again from total on each call. Example: with scale 10, total 2505 and current
            // 1234, the maximum is 250 and the value 123.
            double scaleTotalValue = total/_progressScale;
            double scaleCurrentValue = current/_progressScale;
            var totalIntValue = (int) Math.Ceiling(scaleTotalValue);
            var currentIntValue = (int) Math.Floor(scaleCurrentValue);


            tsProgressBarEinzelschritt.Maximum = totalIntValue;
            // A value above the maximum would make the ProgressBar throw, so such a step is only
            // logged.
            if (currentIntValue <= totalIntValue)
                tsProgressBarEinzelschritt.Value = currentIntValue;
            else
            {
                Logger.Warn("Problem im Fortschrittsmelder: " +
                            "aktuelle Caption: " + tsLabelProgressEinzelschritt.Text +
                            " aktueller Maximalwert: " + tsProgressBarEinzelschritt.Maximum +
                            " aktuller Wert: " + tsProgressBarEinzelschritt.Value +
                            " Versucht zu setzen: " + currentIntValue);
            }
        }

        /// <summary>
        /// Overall-bar counterpart of SetStep, scaled by _progressScaleGesamt.
        /// </summary>
        private void SetStepGesamt(int current, int total)
        {
            if (btnHelp.InvokeRequired)
            {
                IAsyncResult aSyncResult = btnHelp.BeginInvoke(new SetStepDelegate
                    (SetStepGesamt), current, total);
                btnHelp.EndInvoke(aSyncResult);
                return;
            }

            double scaleTotalValue = total/_progressScaleGesamt;
            double scaleCurrentValue = current/_progressScaleGesamt;
            var totalIntValue = (int) Math.Ceiling(scaleTotalValue);
            var currentIntValue = (int) Math.Floor(scaleCurrentValue);


            tsProgressBarGesamt.Maximum = totalIntValue;
            if (currentIntValue <= totalIntValue)
                tsProgressBarGesamt.Value = currentIntValue;
            else
            {
                Logger.Warn("Problem im Fortschrittsmelder Gesamt: " +
                            "aktuelle Caption: " + tsLabelProgressGesamt.Text +
                            " aktueller Maximalwert: " + tsProgressBarGesamt.Maximum +
                            " aktuller Wert: " + tsProgressBarGesamt.Value +
                            " Versucht zu setzen: " + currentIntValue);
            }
        }

        private delegate void UpdatePictureBoxDelegate(string path);

        /// <summary>
        /// Aktualisiert das PictuerBox-Steuerelement
        /// </summary>
        /// <param name="path"> Pfad des Bildes</param>
        private void UpdatePictureBox(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (btnHelp.InvokeRequired)
                {
                    IAsyncResult aSyncResult = btnHelp.BeginInvoke(new UpdatePictureBoxDelegate
                        (UpdatePictureBox), path);
                    btnHelp.EndInvoke(aSyncResult);
                    return;
                }
                // Load reads the file at once. Because the worker waits in EndInvoke, the JPG is
                // loaded before FoliensatzImportieren runs pixin on it.
                pictureBox.Load(path);
                pictureBox.Refresh();
            }
        }

        #endregion Threading

        #region allgemeine Methoden

        /// <summary>
        /// Ermittelt die Detailinformationen einer Datei, hängt sich an die Shell32
        /// </summary>
        private void GetFileDetails(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                // All fields are cleared first. A file whose details cannot be read then leaves
                // them empty instead of keeping the previous file's values.
                _autor = "";
                _thema = "";
                _titel = "";
                _datum = "";
                _dateiName = "";
                _pfad = "";
                try
                {
                    // Pfad and Dateiname are set before the shell calls, so FileWalk's duplicate
                    // check and the grid row get them even if a later step fails.
                    Pfad = path;
                    Dateiname = Path.GetFileName(path);
                    // Uses the Windows shell's Folder object to read detail columns of the file;
                    // the columns with indices 3, 9, 10 and 11 feed _datum, _autor, _titel and
                    // _thema.
                    var objShell = new ShellClass();
                    Folder objFolder = objShell.NameSpace(Path.GetDirectoryName(path));

                    FolderItem objFI = objFolder.ParseName(Dateiname);
                    _datum = objFolder.GetDetailsOf(objFI, 3);
                    // Keeps the first ten characters. A shorter value throws, and the catch then
                    // leaves author, title and theme empty.
                    _datum = _datum.Substring(0, 10);
                    _autor = objFolder.GetDetailsOf(objFI, 9);
                    // An author value that contains a space has every space turned into a comma,
                    // so "first last" becomes "first,last". A value without a space becomes empty.
                    _autor = _autor.IndexOf(" ", StringComparison.Ordinal) != -1 ? _autor.Replace(" ", ",") : "";
                    _titel = objFolder.GetDetailsOf(objFI, 10);
                    _thema = objFolder.GetDetailsOf(objFI, 11);
                }
                catch (Exception ex)
                {
                    Logger.Warn("Problem beim Ermitteln der Dateiinformationen: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Überschreibt die Methode Dispose von Dialog
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Disposes the designer container only on an explicit dispose, not from a
                // finalizer, then lets the form release the rest.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// ermittelt Konfiguration von mivenia aus Registry
        /// </summary>
        private void GetConfig()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Opened writable under the current user. A missing key returns null and leaves
                // _pathPixin and _tmpPath empty, which CheckImportStatus then reports as problems.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true);
                using (regKey)
                {
                    if (regKey != null)
                    {
                        Logger.Debug("Registry Access to " + MiveniaRegistryKey + " OK");
                        string pathApplication = regKey.GetValue(MiveniaProgrammVerzeichnis) as string;
                        if (string.IsNullOrEmpty(pathApplication))
                        {
                            Logger.Warn(@"Problem beim Ermitteln des Programmverzeichnisses");
                        }
                        else
                        {
                            // pixin.exe is expected directly in the registered program directory;
                            // CheckImportStatus checks that the file exists.
                            _pathPixin = Path.Combine(pathApplication, @"pixin.exe");
                            Logger.Info("Using pixin from: " + _pathPixin);
                        }

                        string pathTemp = regKey.GetValue("TempDir") as string;
                        if (string.IsNullOrEmpty(pathTemp))
                        {
                            Logger.Warn(@"Problem beim Ermitteln des temporären Verzeichnisses");
                        }
                        else
                        {
                            _tmpPath = pathTemp;
                            Logger.Info("Using tmppath: " + _tmpPath);
                        }
                    }
                }
            }
        }

        private static void ShowDiagnose()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Modal, so the caller waits until the diagnosis dialog is closed.
                var dlg = new DlgDiagnose();
                dlg.ShowDialog();
            }
        }

        private void BaumAufbauen(MiveniaAccessLayer.DbFunktion function)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Turns on check boxes, lets MiveniaAccessLayer.FillTree fill the tree for the
                // given function, then updates the count label through CountChecked.
                _tvMivenia.CheckBoxes = true;
                MiveniaAccessLayer.FillTree(ref _tvMivenia, function);
                CountChecked();
            }
        }

        private List<TreeNode> CountChecked()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Walks every root with CheckNodes, then sets Checked again on each collected
                // node. Root nodes are counted but never collected, because CheckNodes only adds
                // sub nodes. Example: one root with children a and b, with b checked, gives count
                // 3 and one checked node, so the label reads "Anzahl Elemente: 3 selektiert: 1".
                var checkedNodes = new List<TreeNode>();
                int count = 0;
                foreach (TreeNode node in _tvMivenia.Nodes)
                {
                    count += CheckNodes(node, checkedNodes);
                }
                if (checkedNodes.Count > 0)
                {
                    foreach (TreeNode node in checkedNodes)
                    {
                        node.Checked = true;
                    }
                }
                lblBaum2.Text = "Anzahl Elemente: " + count + " selektiert: " + checkedNodes.Count;
                return checkedNodes;
            }
        }

        private static int CheckNodes(TreeNode node, List<TreeNode> checkedNodes)
        {
            // Counts the node itself plus its whole subtree and appends checked descendants in
            // depth-first order.
            int count = 0;
            count++;
            foreach (TreeNode subNode in node.Nodes)
            {
                if (subNode.Checked)
                {
                    checkedNodes.Add(subNode);
                }
                count += CheckNodes(subNode, checkedNodes);
            }
            return count;
        }

        private void FileCount(BackgroundWorker worker, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // Checked before any disk access and before each subdirectory, so a cancel
                    // stops the count quickly. It also sets e.Cancel and the static cancel flag.
                    if (CheckUserCancelation(worker, e))
                    {
                        return;
                    }

                    // This counting pass only sets the progress maximum for FileWalk. It must use
                    // the same pattern and the same subfolder rule, or the step count would pass
                    // the maximum. In .NET a three-letter pattern such as *.ppt also matches
                    // longer extensions such as .pptx; Mono does not, hence *.ppt*.
                    string[] files = Directory.GetFiles(_mFileCountPath, "*.ppt*");
                    string[] dirs = Directory.GetDirectories(_mFileCountPath);

                    // Adds to the running total that FindPpt reset to 0.
                    _mCountFiles += files.Length;

                    if (_searchSubfolder)
                    {
                        foreach (string dir in dirs)
                        {
                            if (CheckUserCancelation(worker, e))
                            {
                                return;
                            }
                            // The directories were listed before the loop, so overwriting the
                            // shared path for the recursive call does not affect the remaining
                            // iterations.
                            _mFileCountPath = dir;
                            ShowProcessedDirectory(dir);
                            FileCount(worker, e);
                        }
                    }
                    // Clears labelDateiname once this directory and its subtree are done.
                    ShowProcessedDirectory("");
                }
                catch (Exception ex)
                {
                    // An unreadable directory ends only its own call; the parent's loop carries on
                    // with its next subdirectory.
                    Logger.Error("Problem beim Suchen von Dateien: " + ex.Message);
                }
            }
        }

        private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            // The as-cast gives null when sender is not a BackgroundWorker, and then nothing is
            // cancelled. Setting e.Cancel makes RunWorkerCompleted report the run as cancelled.
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                Logger.Warn("user cancelled!");
                _processingCancelled = true;
                return true;
            }
            return false;
        }

        private delegate void ShowProcessedDirectoryDelegate(string p);

        private void ShowProcessedDirectory(string dir)
        {
            // Waits for the label update, so the directory shown stays in step with the walk.
            if (btnHelp.InvokeRequired)
            {
                IAsyncResult aSyncResult = btnHelp.BeginInvoke(new ShowProcessedDirectoryDelegate
                    (ShowProcessedDirectory), dir);
                btnHelp.EndInvoke(aSyncResult);
                return;
            }

            labelDateiname.Text = dir;
            labelDateiname.Refresh();
        }

        private void FinishFileWalk()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Binds the grid again to the shared table that FileWalk filled while the grid was
                // detached. It then sizes the columns, updates the select buttons and shows the
                // row count in the caption, for example "[12]  Präsentationen zum Import nach
                // mivenia" (TableHeader starts with a space).
                grid.SetDataBinding(SelectionGrid.Tabelle, null);
                grid.AutosizeTable();
                EnableCheckboxen();
                grid.Refresh();
                ProgressBarVisible(false, false);
                grid.CaptionText = "[" + grid.Rows.Count + "] " + TableHeader;
                // Only sets the internal import flag. Whether import is possible is worked out
                // again when the summary tab opens.
                _importStatus.CanImport = true;
                btnSearch.Text = "Präsentationen &suchen";
            }
        }

        private void PrepareFileWalk()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Called through Invoke from FindPpt after counting and before the walk, so it
                // runs on the UI thread while the worker waits.
                grid.UnSelect();
                // Mono: a grid bound to the empty table fails on the first row added and takes no clicks after it; FinishFileWalk binds it again.
                grid.DataSource = null;
            }
        }

        private void BtnChooseAllClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (DataRow dataRow in grid.Rows)
                {
                    // Writes the Import column of each row directly; EnableCheckboxen then
                    // recomputes which select buttons apply.
                    dataRow[SelectionGrid.Import] = true;
                }
                EnableCheckboxen();
                // Mono: the grid does not redraw values changed in code.
                grid.Refresh();
            }
        }

        private void BtnChooseNoneClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (DataRow dataRow in grid.Rows)
                {
                    dataRow[SelectionGrid.Import] = false;
                }
                // With no row ticked, the presentations condition is cleared at once. Choosing all
                // does not set it, because CheckImportStatus recomputes it from the grid.
                _importStatus.Praesentationen = false;
                EnableCheckboxen();
                // Mono: the grid does not redraw values changed in code.
                grid.Refresh();
            }
        }

        private void BtnRemoveAllClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clears the caption, the known-paths set and the rows together, so a later search
                // can list the same files again.
                grid.CaptionText = "";
                _mFiles.Clear();
                grid.Rows.Clear();
                EnableCheckboxen();
            }
        }

        private void BtnWeiterClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // On the summary tab the same button has three roles, chosen by state. After an
                // import (text Fertig) it exits; when CanImport is true it starts the import;
                // otherwise it requests cancelling the running import.
                if (tabControl1.SelectedTab == tabPageSummary)
                {
                    if (btnWeiter.Text == "Fertig")
                    {
                        Application.Exit();
                        return;
                    }
                    if (_importStatus.CanImport)
                    {
                        btnWeiter.Text = "&Abbrechen";
                        pictureBox.Visible = true;
                        panelSummary.Visible = false;
                        panelErrors.Visible = false;
                        // Starting the import clears Praesentationen, so CanImport then stays
                        // false and the next click cancels instead of starting a second run.
                        DoImportPraesentationen();
                        _importStatus.CanImport = false;
                    }
                    else
                    {
                        _backgroundWorkerImportPpt.CancelAsync();
                    }
                }

                // Each branch moves one page forward and returns, so one click advances exactly
                // one page. Changing SelectedTab raises OnIndexChanged, which updates the header
                // and the buttons.
                if (tabControl1.SelectedTab == tabFiles)
                {
                    tabControl1.SelectedTab = tabDescription;
                    // Records whether any row is ticked when leaving the file tab;
                    // CheckImportStatus recalculates it on the summary tab.
                    _importStatus.Praesentationen = (grid.CountSelected != 0);
                    return;
                }
                if (tabControl1.SelectedTab == tabDescription)
                {
                    tabControl1.SelectedTab = tabImport;
                    return;
                }

                if (tabControl1.SelectedTab == tabImport)
                {
                    tabControl1.SelectedTab = tabPageSummary;
                    return;
                }
            }
        }

        private void BtnZuruckClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The checks run in forward tab order without else, so each click still moves back
                // only one page, because the page just selected is never matched by a later check.
                // Reversing their order would let one click fall through several pages.
                btnWeiter.Text = "&weiter";
                if (tabControl1.SelectedTab == tabDescription)
                {
                    tabControl1.SelectedTab = tabFiles;
                }

                if (tabControl1.SelectedTab == tabImport)
                {
                    tabControl1.SelectedTab = tabDescription;
                }

                if (tabControl1.SelectedTab == tabPageSummary)
                {
                    tabControl1.SelectedTab = tabImport;
                }
            }
        }

        private void OnIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Selecting a tab, by button or by clicking its header, runs this handler.
                // DlgPptLoad also calls it with nulls to set up the first page.
                if (tabControl1.SelectedTab == tabPageSummary)
                {
                    // Import conditions are checked first. Only when they all hold is the summary
                    // built, which opens every ticked presentation to count its slides. Otherwise
                    // the error panel lists the missing conditions and Weiter stays disabled.
                    CheckImportStatus();
                    if (_importStatus.CanImport)
                    {
                        GenerateSummary();
                        panelSummary.Visible = true;
                        panelErrors.Visible = false;
                        pictureBox.Visible = false;
                    }
                    else
                    {
                        panelSummary.Visible = false;
                        panelErrors.Visible = true;
                        pictureBox.Visible = false;
                    }
                    btnZurueck.Enabled = true;
                    btnWeiter.Enabled = _importStatus.CanImport;
                    btnWeiter.Text = "&Importieren";
                    lblHeader.Text = @"Importieren";
                    lblDescription.Text = @"Klicken Sie auf 'Importieren', um die ausgewählten Präsentationen in die Datenbank zu importieren.";
                    return;
                }

                if (tabControl1.SelectedTab == tabDescription)
                {
                    // The category tree is rebuilt from the database each time this tab is shown.
                    AufbauKategorienBaum();
                    btnZurueck.Enabled = true;
                    btnWeiter.Enabled = true;
                    btnWeiter.Text = "&weiter";
                    lblHeader.Text = @"Beschriftung der Präsentationen";
                    lblDescription.Text = @"Geben Sie hier Schlagworte und Kategorien durch Komma getrennt an, die Sie allen Folien zuordnen möchten. " +
                        "Bitte beachten Sie, dass alle Folien zusätzlich mit Schlagworten gemäß ihres Inhaltes beschriftet werden.";
                    return;
                }

                if (tabControl1.SelectedTab == tabImport)
                {
                    btnZurueck.Enabled = true;
                    btnWeiter.Enabled = true;
                    btnWeiter.Text = "&weiter";
                    lblHeader.Text = @"Optionen zum Import";
                    lblDescription.Text = @"Geben Sie die Auflösung der importierten Bilder an und wählen Sie ob " +
                        "die Original Powerpoint-Dateien archiviert werden sollen.Zusätzlich können Sie festlegen, " +
                        "dass die Folienbilder zu Gruppen zusammengefasst werden.";
                    return;
                }

                if (tabControl1.SelectedTab == tabFiles)
                {
                    btnZurueck.Enabled = false;
                    btnWeiter.Enabled = true;
                    btnWeiter.Text = "&weiter";
                    lblHeader.Text = @"Präsentationen auswählen";
                    lblDescription.Text = @"Wählen Sie dazu einen Startpfad aus und klicken Sie auf das Fernglas, " +
                        @"um vorhandene Präsentationen aufzulisten. Setzen Sie anschließend bei den Präsentationen einen Haken, die importiert werden sollen.";
                    // Returning to the file tab clears the presentations condition; leaving it
                    // through Weiter sets it again from the grid.
                    _importStatus.Praesentationen = false;
                }
            }
        }

        /// <summary>
        /// Holds one flag and one message per import condition. Each setter stores the flag and
        /// clears the message when the condition holds, or restores its default text when it does
        /// not.
        /// </summary>
        private class ImportProblem
        {
            readonly string _mStrPraesDelault;
            readonly string _mStrDbKennungDelault;
            readonly string _mStrDbPasswortDelault;
            readonly string _mStrDbPixinDelault;
            readonly string _mStrDbTempDelault;
            
            string _mStrPraes;
            string _mStrDbKennung;
            string _mStrDbPasswort;
            string _mStrDbPxin;
            string _mStrDbTemp;
            bool _mBPraes;
            bool _mBDbKennung;
            bool _mBDbPasswort;
            bool _mBDbPxin;
            bool _mBDbTemp;
            /// <summary>
            /// Separate flag that only CanImport's setter changes; it starts true.
            /// </summary>
            bool _mBImport;

            public ImportProblem()
            {
                _mStrPraes = _mStrPraesDelault = "Es wurde noch keine Präsentation zum Import ausgewählt.";
                _mBPraes = false;

                _mStrDbKennung = _mStrDbKennungDelault = "Es wurde keine Kennung zur Verbindung mit der Bilddatenbank angegeben.";
                _mBDbKennung = false;

                _mStrDbPasswort = _mStrDbPasswortDelault = "Es wurde kein Passwort zur Verbindung mit der Bilddatenbank angegeben.";
                _mBDbPasswort = false;

                _mStrDbTemp = _mStrDbTempDelault = "Es wurde kein gültiges temporäres Verzeichnis angegeben.";
                _mBDbTemp = false;

                _mStrDbPxin = _mStrDbPixinDelault = "Es wurde kein gültiger Pfad für pixin.exe angegeben.";
                _mBDbPxin = false;

                _mBImport = true;
            }

            public bool Praesentationen
            {
                set
                {
                    _mBPraes = value;
                    _mStrPraes = value ? "" : _mStrPraesDelault;
                }
            }

            public bool Kennung
            {
                set
                {
                    _mBDbKennung = value;
                    _mStrDbKennung = value ? "" : _mStrDbKennungDelault; 
                }
            }

            public bool Passwort
            {
                set
                {
                    _mBDbPasswort = value;
                    _mStrDbPasswort = value ? "" : _mStrDbPasswortDelault; 
                }
            }

            public bool TempVerzeichnis
            {
                get { return _mBDbTemp; }
                set
                {
                    _mBDbTemp = value;
                    _mStrDbTemp = value ? "" : _mStrDbTempDelault; 
                }
            }

            public bool Pixin
            {
                get { return _mBDbPxin; }
                set
                {
                    _mBDbPxin = value;
                    _mStrDbPxin = value ? "" : _mStrDbPixinDelault; 
                }
            }

            public bool CanImport
            {
                // True only when pixin, temp directory, presentations, user and password all hold
                // and the separate import flag is set. Assigning CanImport changes only that last
                // flag.
                get { return _mBDbPxin && _mBDbTemp && _mBPraes && _mBDbKennung && _mBDbPasswort && _mBImport; }
                set
                {
                    _mBImport = value;
                }
            }

            /// <summary>
            /// Hides the label when import is possible. Otherwise it writes one line per failed
            /// condition, in the order presentations, temp directory, pixin, user, password.
            /// </summary>
            public void FormatLabel(ref Label lbl)
            {
                if (CanImport)
                {
                    lbl.Visible = false;
                    return;
                }
                lbl.Visible = true;
                lbl.Text = "";
                if (!_mBPraes)
                    lbl.Text = _mStrPraes + Environment.NewLine;
                if (!_mBDbTemp)
                    lbl.Text += _mStrDbTemp + Environment.NewLine;
                if (!_mBDbPxin)
                    lbl.Text += _mStrDbPxin + Environment.NewLine;
                if (!_mBDbKennung)
                    lbl.Text += _mStrDbKennung + Environment.NewLine;
                if (!_mBDbPasswort)
                    lbl.Text += _mStrDbPasswort + Environment.NewLine;
            }
        }

        private void CheckImportStatus()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Both credentials only need to be non-empty here; whether they were accepted was
                // decided by Authenticate at login.
                _importStatus.Kennung = !string.IsNullOrEmpty(_user);
                _importStatus.Passwort = !string.IsNullOrEmpty(_pass);

                // The pixin flag holds only if a path was configured and the file exists. The temp
                // flag likewise needs an existing directory.
                _importStatus.Pixin = !string.IsNullOrEmpty(_pathPixin);
                if (_importStatus.Pixin)
                    _importStatus.Pixin = File.Exists(_pathPixin);

                _importStatus.TempVerzeichnis = !string.IsNullOrEmpty(_tmpPath);
                if (_importStatus.TempVerzeichnis)
                    _importStatus.TempVerzeichnis = (_tmpPath != null) && Directory.Exists(_tmpPath);

                // Recomputed from the ticked grid rows, then formatted into labImportProblem for
                // the error panel.
                _importStatus.Praesentationen = grid.CountSelected > 0;
                _importStatus.FormatLabel(ref labImportProblem);
            }
        }

        private void GenerateSummary()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Wrapped in Suspender.ShowSandTimerAndSuspend while the counts are gathered,
                // because counting opens each ticked file in PowerPoint.
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    int totalSlideCount = 0;
                    int totalPraesentationsCount = 0;

                    if (GetCountPraesentationenToImport(out totalPraesentationsCount, out totalSlideCount))
                    {
                        lblAnzahlPraesentationen.Text = totalPraesentationsCount.ToString(CultureInfo.InvariantCulture);
                        lblAnzahlFolien.Text = totalSlideCount.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // If any file cannot be opened, the counts are unknown and shown as ???.
                        lblAnzahlPraesentationen.Text = @"???";
                        lblAnzahlFolien.Text = @"???";
                    }

                    // Shows the combo box text; the export size itself comes from _mSlideWidth and
                    // _mSlideHeight.
                    lblFolienAufloesung.Text = cboAufloesung.Text;
                    lblOriginaleArchivieren.Text = _chkArchiveOriginals ? @"ja" : @"nein";
                    lbloriginaleVerschieben.Text = _chkMoveOriginals ? @"ja" : @"nein";
                    lblFoliensaetzeGruppieren.Text = _chkGroupSlides ? @"ja" : @"nein";
                    lblKeywords.Text = txtKeywords.Text;
                    lblCategories.Text = txtKategories.Text;
                }
            }
        }

        private void TxtRootPathTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Keeps _mRootpath in step with typed text. The folder browser also sets it,
                // through the text box.
                _mRootpath = txtRootPath.Text;
            }
        }

        private void BtnGetPathClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var fbd1 = new FolderBrowserDialog();
                if (fbd1.ShowDialog() == DialogResult.OK)
                {
                    _mRootpath = fbd1.SelectedPath;
                    txtRootPath.Text = _mRootpath;
                    Logger.Info("gewählter Pfad: " + _mRootpath);
                }
            }
        }

        private void BtnSearchClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A second click while a search runs is ignored, because RunWorkerAsync throws on
                // a busy worker.
                if (_backgroundWorkerFileWalk.IsBusy)
                    return;
                // Empty and nonexistent paths are rejected here with a message before any worker
                // starts.
                if (_mRootpath.Length == 0)
                {
                    Logger.Info("Es wurde kein Pfad angegeben");
                    XMessageBox.Show("Bitte geben Sie einen Pfad an.",
                                     "Pfadangabe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    return;
                }

                if (!Directory.Exists(_mRootpath))
                {
                    Logger.Info("Der Pfad ist ungültig...");
                    XMessageBox.Show("Bitte geben Sie einen anderen Pfad an.",
                                     "Pfadangabe ungültig", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    return;
                }
                ProgressBarVisible(true, false);
                // The new search may change the rows, so the presentations condition is cleared
                // until it is recalculated.
                _importStatus.Praesentationen = false;
                _backgroundWorkerFileWalk.RunWorkerAsync();
            }
        }

        public static void ShowOnlineHelp(string topic)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Looks for mivenia.chm in the directory above the one that holds this assembly's
                // main module.
                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                string helpFile = strPath + @"\..\mivenia.chm";
                Help.ShowHelp(null, helpFile, HelpNavigator.Topic, topic);
            }
        }

        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                // ShowAlways lets the tips appear even when the form is not active.
                _formTooltips = new ToolTip();
                _formTooltips.ShowAlways = true;
                _formTooltips.SetToolTip(btnBeenden, "Beendet mivenia Powerpoint Importer");
                _formTooltips.SetToolTip(btnHelp, "Hilfe / Diagnose zu Powerpoint Importer");
                _formTooltips.SetToolTip(btnGetPath, "Pfad auswählen");
                _formTooltips.SetToolTip(btnSearch, "Präsentationen suchen");
                _formTooltips.SetToolTip(cboAufloesung, "Größe der Bilder, die pro Folie erstellt werden");
                _formTooltips.SetToolTip(chkGruppieren, "Fasst die Folien einer Präsentation zu einer Gruppe zusammen");
                _formTooltips.SetToolTip(chkMoveOriginals, "Führt dazu, dass die Original-Präsentationen in die Datenbank verschoben werden.");
                _formTooltips.SetToolTip(chkArchiveOriginals, "Führt dazu, dass die Präsentationen als Sonderformatdateien in der Datenbank abgelegt werden.");
                _formTooltips.SetToolTip(btnChooseAll, "alle auswählen");
                _formTooltips.SetToolTip(btnChooseNone, "alle abwählen");
                _formTooltips.SetToolTip(btnRemoveAll, "alle entfernen");
                _formTooltips.SetToolTip(btnZurueck, "zurück");
                _formTooltips.SetToolTip(btnWeiter, "weiter");
                _formTooltips.SetToolTip(btnKategorienAnzeigen, "Kategorien zur Auswahl anzeigen");
                _formTooltips.SetToolTip(btnShowWords, "Schlagworte zur Auswahl anzeigen");
                _formTooltips.SetToolTip(chkSubfolder, "Bei der Suche nach Präsentationen alle Unterordner " + Environment.NewLine +
                    "des gewählten Verzeichnisses berücksichtigen.");
            }
        }

        private void InitializeBackgoundWorkerImportPpt()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Both workers support cancellation and progress reporting. Cancellation is
                // cooperative, so DoWork code must call CheckUserCancelation itself. DlgPptLoad
                // creates the workers, which must happen before any search or import click.
                _backgroundWorkerImportPpt = new BackgroundWorker();
                _backgroundWorkerImportPpt.DoWork += BackgroundWorkerImportPptDoWork;
                _backgroundWorkerImportPpt.RunWorkerCompleted += BackgroundWorkerImportPptRunWorkerCompleted;
                _backgroundWorkerImportPpt.WorkerReportsProgress = true;
                _backgroundWorkerImportPpt.WorkerSupportsCancellation = true;
            }
        }

        private void InitializeBackgoundWorkerFileWalk()
        {
            using (LogManager.GetTracer(Logger))
            {
                _backgroundWorkerFileWalk = new BackgroundWorker();
                _backgroundWorkerFileWalk.DoWork += BackgroundWorkerFileWalkDoWork;
                _backgroundWorkerFileWalk.RunWorkerCompleted += BackgroundWorkerFileWalkRunWorkerCompleted;
                _backgroundWorkerFileWalk.WorkerReportsProgress = true;
                _backgroundWorkerFileWalk.WorkerSupportsCancellation = true;
            }
        }

        private void FileWalk(BackgroundWorker worker, string path, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Listed outside the try, so an unreadable directory throws to the caller. For a
                // subdirectory, the parent's catch reports it and stops the parent's loop; for the
                // root, it reaches RunWorkerCompleted as e.Error.
                string[] files = Directory.GetFiles(path, @"*.ppt*");

                try
                {
                    foreach (string file in files)
                    {
                        // Counted before the cancel check and before duplicates are skipped,
                        // matching the count pass, which counts every matching file.
                        _countCurrentFile++;
                        SetStep(_countCurrentFile, _mCountFiles);
                        if (CheckUserCancelation(worker, e))
                        {
                            return;
                        }
                        _mKey++;
                        // Fills Pfad, Dateiname and the detail fields that the new row copies
                        // below.
                        GetFileDetails(file);

                        if (!_mFiles.Contains(Pfad)) // Wenn es die bisher nicht gab
                        {
                            _mFiles[Pfad] = "ok"; // dann tragen wir sie ein...

                            DataRow dr = null;
                            try
                            {
                                // Creates the row through SelectionGrid.NewRow with the running
                                // key and copies the file details into its columns. Verzeichnis
                                // gets the full path, which the import later opens.
                                dr = SelectionGrid.NewRow(_mKey.ToString(CultureInfo.InvariantCulture));
                                dr[SelectionGrid.Import] = true;                  // gleich auszuwählen
                                dr[SelectionGrid.Verzeichnis] = Pfad;
                                dr[SelectionGrid.Datei] = Dateiname;
                                dr[SelectionGrid.Autor] = Autor;
                                dr[SelectionGrid.Datum] = Datum;
                                dr[SelectionGrid.Titel] = Titel;
                                dr[SelectionGrid.Thema] = Thema;
                            }
                            catch (ThreadAbortException)
                            {
                                // If the thread is aborted during the copying, a row already
                                // obtained is taken out of SelectionGrid.Tabelle so no half-filled
                                // row stays. The abort then continues to the outer handler.
                                if (dr != null)
                                {
                                    SelectionGrid.Tabelle.Rows.Remove(dr);
                                }
                                throw;
                            }
                        }
                    }

                    // Recursion into subdirectories happens only when the subfolder option is on,
                    // as in FileCount.
                    if (_searchSubfolder)
                    {
                        string[] dirs = Directory.GetDirectories(path);
                        foreach (string dir in dirs)
                        {
                            if (CheckUserCancelation(worker, e))
                            {
                                return;
                            }
                            FileWalk(worker, dir, e);
                        }
                    }
                }
                catch (ThreadAbortException ex)
                {
                    Logger.Warn("Threadproblem: " + ex.Message);
                }
                catch (Exception ex)
                {
                    Logger.Error("Es ist ein Fehler beim Dateizugriff aufgetreten: " + ex.Message);
                    MessageBox.Show(ex.Message, "Es ist ein Fehler beim Dateizugriff aufgetreten");
                }
            }
        }

        /// <summary>
        /// Sucht die Files in einem separaten Thread
        /// </summary>
        private void FindPpt(BackgroundWorker worker, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Two passes: a counting pass with a marquee bar to get the total, then the walk
                // with a block bar scaled to that total.
                _mCountFiles = 0;
                _mFileCountPath = _mRootpath;

                SetProgressMax(0);
                SetProgressText("Suche vorhandene Präsentationen");
                FileCount(worker, e);
                if (CheckUserCancelation(worker, e))
                {
                    return;
                }

                // Detaches the grid on the UI thread before rows are added from this worker
                // thread; FinishFileWalk binds it again.
                Invoke(new MethodInvoker(PrepareFileWalk));
                SetProgressMax(_mCountFiles);
                SetProgressText("Suche Präsentationen");
                _countCurrentFile = 0;
                FileWalk(worker, _mRootpath, e);
            }
        }


        /// <summary>
        /// Authenticate
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        public void Authenticate(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                _user = user;
                _pass = pass;
                _bAuthenticated = false;
                // Both must be non-empty. The & operator on two bools evaluates both sides but
                // gives the same result as &&.
                if ((_user.Length > 0) & (_pass.Length > 0))
                {
                    try
                    {
                        // ConnectToDb returning 0 counts as success. Any other value shows the
                        // login error and leaves _bAuthenticated false, so the login loop repeats.
                        if (MiveniaAccessLayer.ConnectToDb(_user, _pass) == 0)
                        {
                            _bAuthenticated = true;
                        }
                        else
                        {
                            MessageBox.Show(@"Kennung und/oder Passwort falsch", @"mivenia Anmeldung",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Shows the inner exception's message when there is one, then rethrows to
                        // the caller.
                        MessageBox.Show((ex.InnerException ?? ex).Message);
                        throw;
                    }
                }
                else
                {
                    MessageBox.Show(@"Kennung und Passwort des mivenia Admins benötigt.", @"mivenia Anmeldung",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Läuft im Hintergrund-Thread
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        private void FoliensaetzeImportieren(BackgroundWorker worker, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                int totalSlideCount = 0;
                int totalSlideDiaCount = 0;
                
                // The first out value counts the selected presentations and the second the slides;
                // both are used here only for the log and for the overall progress maximum. A file
                // that cannot be opened leaves them 0; its own import below reports it.
                GetCountPraesentationenToImport(out totalSlideDiaCount, out totalSlideCount);
                {
                    Logger.Info("Es werden " + totalSlideDiaCount + " Foliensätze und insgesamt " + totalSlideCount + " Folien importiert.");
                    // The overall bar counts presentations, not slides; each presentation's slides
                    // use the single-step bar set up in FoliensatzImportieren.
                    SetProgressMaxGesamt(totalSlideDiaCount);

                    int count = 0;
                    // Walks all grid rows in table order and imports only the ticked ones. Cancel
                    // is checked before every row, and count numbers only the ticked rows for the
                    // overall bar.
                    foreach (DataRow dr in SelectionGrid.Tabelle.Rows)
                    {
                        if (CheckUserCancelation(worker, e))
                        {
                            return;
                        }
                        bool b = (bool) dr[SelectionGrid.Import];
                        if (b)
                        {
                            count++;
                            string path = dr[SelectionGrid.Verzeichnis].ToString();
                            SetStepGesamt(count, totalSlideDiaCount);
                            SetProgressTextGesamt("Foliensatz " + Path.GetFileName(path));
                            // Errors inside one presentation are caught there, so the loop goes on
                            // with the next row unless a cancel was requested.
                            FoliensatzImportieren(worker, path, _mAppPowerpoint, e);
                        }
                    }
                }
            }
        }

        private bool GetCountPraesentationenToImport(out int anzahlFoliensaetze, out int anzahlFolien)
        {
            using(LogManager.GetTracer(Logger))
            {
                try
                {
                    // The outs are zeroed first. Any exception while opening a file jumps to the
                    // catch, and both are zeroed again before returning false, so partial counts
                    // are never returned.
                    anzahlFoliensaetze = 0;
                    anzahlFolien = 0;
          
                    foreach (DataRow dr in SelectionGrid.Tabelle.Rows)
                    {
                        var b = (bool) dr[SelectionGrid.Import];
                        if (b)
                        {
                            anzahlFoliensaetze += 1;
                            string path = dr[SelectionGrid.Verzeichnis].ToString();
                            // Opened through PowerPoint with the same arguments the import uses,
                            // counted, and closed again at once.
                            Presentation p1 = _mAppPowerpoint.Presentations.Open(path, MsoTriState.msoFalse,
                                                                                 MsoTriState.msoTrue, MsoTriState.msoFalse);
                            anzahlFolien += p1.Slides.Count;
                            p1.Close();
                        }
                    }
                    return true;                    
                }
                catch(Exception ex)
                {
                    Logger.Error("Problem beim Ermitteln der Anzahlen: " + ex.Message);
                }
                anzahlFoliensaetze = 0;
                anzahlFolien = 0;
                return false;
            }
        }

        /// <summary>
        /// Entfernt Anführungszeichen, damit ein Wert die Argumente für pixin nicht aufbrechen kann
        /// </summary>
        private static string OhneAnfuehrungszeichen(string value)
        {
            // Null and empty give an empty string, and every double quote is removed, so a title
            // with quotes inside keeps its words without them.
            return string.IsNullOrEmpty(value) ? "" : value.Replace("\"", "");
        }

        
        /// <summary>
        /// Importiert einen Foliensatz in die Datenbank
        /// Originaldatei wird auch archiviert, wenn _chkArchivOriginals angehakt ist
        /// </summary>
        private void FoliensatzImportieren(BackgroundWorker worker, string path, _Application app, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Presentation p = null;
                try
                {

                    // Checked before opening the file, so a cancel between presentations opens
                    // nothing more.
                    if (CheckUserCancelation(worker, e))
                    {
                        return;
                    }
                    // Reloads the file details for this path; the -s, -d, -c and -t options below
                    // use them.
                    GetFileDetails(path);
                    // With grouping on, MarkierungenEntfernen is called before the slides are
                    // imported and MarkierungenGruppieren after them, so each presentation's
                    // slides are bracketed as one unit.
                    if (_chkGroupSlides)
                        MiveniaAccessLayer.MarkierungenEntfernen();
                    p = app.Presentations.Open(path, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoFalse);
                    Slides s = p.Slides;
                    // Sets the single-step bar to this presentation's slide count.
                    SetProgressMax(s.Count);
                    Logger.Info("Importiere Foliensatz " + path);
                    Logger.Info("Anzahl Folien " + s.Count);
                    // PowerPoint slide indices run from 1 to Count.
                    for (int i = 1; i <= s.Count; i++)
                    {
                        SetStep(i, s.Count);
                        if (CheckUserCancelation(worker, e))
                        {
                            return;
                        }
                        // Each slide is exported as s<i>.jpg into the temp directory, so file
                        // names repeat between presentations. pixin is waited for before the next
                        // slide, so each file is used before it is written again. convertedPath
                        // doubles every backslash for the -f option, so C:\t\s1.jpg becomes
                        // C:\\t\\s1.jpg.
                        string pfad = Path.Combine(_tmpPath, "s" + i + ".jpg");
                        string convertedPath = pfad.Replace(@"\", @"\\");
                        Slide s1 = s[i];
                        string strBeschreibung = "";
                        // A slide whose title cannot be read only loses its description; the error
                        // is logged and the export goes on.
                        try
                        {
                            if (s1.Shapes.HasTitle == MsoTriState.msoTrue)
                                strBeschreibung = s1.Shapes.Title.TextFrame.TextRange.Text;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Fehler beim Ermitteln der Beschreibung zur Folie: " + ex.Message);
                        }
                        Logger.Info("Importiere Folie: " + strBeschreibung);

                        SetProgressText("Folie " + i + " von " + s.Count);
                        s1.Export(pfad, "JPG", _mSlideWidth, _mSlideHeight); // exportiert foliendia als jpg-grafik an angegebenen pfad
                        UpdatePictureBox(pfad);
                        // Trimmed so that text made only of spaces counts as empty in the Length
                        // checks.
                        _mStrKeywords = _mStrKeywords.Trim();
                        _mStrKategories = _mStrKategories.Trim();

                        // Example with title T, an empty theme, file a.pptx and keywords x,y: -s
                        // "T,,a.pptx,x,y". An empty keyword text just closes the quote after the
                        // file name.
                        string kw = "-s \"" + OhneAnfuehrungszeichen(Titel) + "," + OhneAnfuehrungszeichen(Thema) + "," + Dateiname;
                        if (_mStrKeywords.Length > 0)
                            kw += "," + OhneAnfuehrungszeichen(_mStrKeywords) + "\"";
                        else
                            kw += "\"";
                        kw += " -d \"" + OhneAnfuehrungszeichen(Datum) + "\"";
                        // Categories always begin with "Präsentation " (with a trailing space),
                        // and user categories are appended after a comma, for example -k
                        // "Präsentation ,c1".
                        kw += " -k \"" + @"Präsentation ";
                        if (_mStrKategories.Length > 0)
                            kw += "," + OhneAnfuehrungszeichen(_mStrKategories) + "\"";
                        else
                            kw += "\"";

                        kw += " -f \"" + convertedPath + "\"";
                        if (Autor.Length > 0)
                            kw += " -c \"" + OhneAnfuehrungszeichen(Autor) + "\"";
                        // The slide text is the full path, the slide number and a colon, followed
                        // by the slide title if there is one, for example -t "C:\a.pptx - Folie 2:
                        // Intro".
                        kw += " -t \"" + Pfad + " - Folie " + i + @":";
                        if (strBeschreibung.Length > 0)
                            kw += " " + OhneAnfuehrungszeichen(strBeschreibung);
                        kw += "\"";
                        // With grouping, -m goes in front of all the built options.
                        if (_chkGroupSlides)
                            kw = " -m " + kw;
                        // The credentials and fixed options come before the built options. The
                        // window is hidden, and the worker blocks in WaitForExit until pixin ends.
                        var startInfo = new ProcessStartInfo(_pathPixin, " -U " + _user + " -P " + _pass + " -q y -M -T " + kw)
                        {
                            WindowStyle = ProcessWindowStyle.Hidden
                        };

                        Process aProcess = Process.Start(startInfo);
                        aProcess.WaitForExit();
                        // A non-zero exit code marks the pixin failure and requests a cancel. The
                        // next CheckUserCancelation sees it, so the remaining slides and
                        // presentations are skipped.
                        if (aProcess.ExitCode != 0)
                        {
                            _pixinFailed = true;
                            _backgroundWorkerImportPpt.CancelAsync();
                        }
                    }

                    // Archiving passes the original file once, after all slides, with the same -s,
                    // -d and -c rules. Here -k starts with " Präsentation ", -f holds the
                    // unconverted path, there is no -t, and -M is put in front when moving is
                    // chosen.
                    if (_chkArchiveOriginals)
                    {
                        Logger.Info("Archivier die Originaldatei: " + path);
                        string kw = "-s \"" + OhneAnfuehrungszeichen(Titel) + "," + OhneAnfuehrungszeichen(Thema) + "," + Dateiname;

                        if (_mStrKeywords.Length > 0)
                            kw += "," + OhneAnfuehrungszeichen(_mStrKeywords) + "\"";
                        else
                            kw += "\"";
                        kw += " -d \"" + OhneAnfuehrungszeichen(Datum) + "\"";
                        kw += " -k \"" + @" Präsentation ";

                        if (_mStrKategories.Length > 0)
                            kw += "," + OhneAnfuehrungszeichen(_mStrKategories) + "\"";
                        else
                            kw += "\"";

                        kw += " -f \"" + path + "\"";
                        if (Autor.Length > 0)
                            kw += " -c \"" + OhneAnfuehrungszeichen(Autor) + "\"";

                        if (_chkGroupSlides)
                            kw = " -m " + kw;

                        if (_chkMoveOriginals)
                            kw = " -M " + kw;
                        
                        // Uses -S where the slide calls use -M; the exit code is handled the same
                        // way as for the slides.
                        var startInfo = new ProcessStartInfo(_pathPixin, " -U " + _user + " -P " + _pass + " -q y -S -T " + kw)
                        {
                            WindowStyle = ProcessWindowStyle.Hidden
                        };

                        Process aProcess = Process.Start(startInfo);
                        aProcess.WaitForExit();
                        if (aProcess.ExitCode != 0)
                        {
                            _pixinFailed = true;
                            _backgroundWorkerImportPpt.CancelAsync();
                        }
                    }

                    if (_chkGroupSlides)
                    {
                        MiveniaAccessLayer.MarkierungenGruppieren();
                        Logger.Info("Foliensatz wird zu einer Gruppe zusammengefasst");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in this presentation is logged and shown, and the method returns
                    // to the row loop.
                    Logger.Error("Problem beim Import: " + ex.Message);
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Closes the presentation on every way out, including the early returns on
                    // cancel.
                    if (p != null)
                        p.Close();
                }
            }
        }

        private void DoImportPraesentationen()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Both bars and the cancel button appear, and flags from an earlier run are reset
                // before the worker starts.
                ProgressBarVisible(true, true);
                _processingCancelled = false;
                _pixinFailed = false;
                // Clears the presentations condition so CanImport reads false while the worker
                // runs. The CanImport assignment after it only sets the internal flag, which
                // BtnWeiterClick sets to false again.
                _importStatus.Praesentationen = false;
                _backgroundWorkerImportPpt.RunWorkerAsync();
                _importStatus.CanImport = true;
            }
        }

        private void TxtKeywordsTextChanged(object sender, EventArgs e)
        {
            _mStrKeywords = txtKeywords.Text;
        }

        private void TxtKategoriesTextChanged(object sender, EventArgs e)
        {
            _mStrKategories = txtKategories.Text;
        }

        /// <summary>
        /// The three diagnose icons and the three state icons all open the same diagnosis dialog.
        /// </summary>
        private void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }

        private void TsDiagnoseClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }

        private void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }

        private void TsStateErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateOkClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void BtnHelpClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // DlgAbout receives the current online state from _networkConnectionAvailability.
                var dlg = new DlgAbout(IsOnline);
                dlg.ShowDialog();
            }
        }

        private void BtnAbbrecenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only requests cancellation. Each worker stops at its next CheckUserCancelation,
                // so a pixin run or file open already in progress finishes first.
                if (_backgroundWorkerFileWalk.IsBusy)
                {
                    _backgroundWorkerFileWalk.CancelAsync();
                }
                if (_backgroundWorkerImportPpt.IsBusy)
                {
                    _backgroundWorkerImportPpt.CancelAsync();
                }
            }
        }

        private void ChkSubfolderCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _searchSubfolder = chkSubfolder.Checked;
            }
        }

        private void SchlagworteAnzeigenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    BaumAufbauen(MiveniaAccessLayer.DbFunktion.HoleAlleSchlagworte);
                    _tvMivenia.ExpandAll();
                    // Expects FillTree to have produced at least one root node.
                    _tvMivenia.SelectedNode = _tvMivenia.Nodes[0];
                }
            }
        }
        
        private void BtnKategorienAnzeigenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AufbauKategorienBaum();
            }
        }

        private void AufbauKategorienBaum()
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    // Used both by the category button and whenever the description tab is shown,
                    // so showing that tab also switches the tree from keywords back to categories.
                    BaumAufbauen(MiveniaAccessLayer.DbFunktion.HoleArchivegliederung);
                    _tvMivenia.ExpandAll();
                    _tvMivenia.SelectedNode = _tvMivenia.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Sets the node and, if asked, all its descendants depth-first. Each change can raise
        /// AfterCheck while the handler is attached.
        /// </summary>
        private static void CheckSubNodes(TreeNode node, bool select, bool bSelectAllSub)
        {
            node.Checked = select;
            if (bSelectAllSub)
            {
                foreach (TreeNode nd in node.Nodes)
                    CheckSubNodes(nd, select, bSelectAllSub);
            }
        }

        /// <summary>
        /// Sets the node and each of its ancestors up to the root.
        /// </summary>
        private static void CheckTopNodes(TreeNode node, bool select)
        {
            node.Checked = select;
            if (node.Parent != null)
            {
                node = node.Parent;
                CheckTopNodes(node, select);
            }
        }

        private void TvMiveniaHandleUncheckNode(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // On check, the handler detaches itself while CheckTopNodes ticks the ancestors,
                // so those changes do not re-enter it. It then adds all ticked nodes to the
                // matching text box before attaching again.
                if (e.Node.Checked == true)
                {
                    _tvMivenia.AfterCheck -= TvMiveniaHandleUncheckNode;
                    CheckTopNodes(e.Node, true);
                    UpdateTextboxAccordingToChecks();
                    _tvMivenia.AfterCheck += TvMiveniaHandleUncheckNode;
                } 
                else
                {
                    // The tree holds keywords when its first root is titled Schlagworte; otherwise
                    // its entries go to the categories box.
                    bool isKeywords = (_tvMivenia.Nodes[0].Text == "Schlagworte");
                    
                    if (isKeywords)
                    {
                        // On uncheck, the node's text is removed from the box. Its sub nodes are
                        // then unticked with the handler still attached, so each child that was
                        // ticked re-enters here and removes its own text before the commas are
                        // tidied.
                        if (txtKeywords.Text.Contains(e.Node.Text))
                        {
                            string withoutNode = txtKeywords.Text;
                            if(RemoveNode(e.Node.Text, ref withoutNode))
                            {
                                txtKeywords.Text = withoutNode;
                                CheckSubNodes(e.Node, false, true); // subnodes abhaken
                                CorrectKeywords();
                            }
                        }
                    }
                    else
                    {
                        if (txtKategories.Text.Contains(e.Node.Text))
                        {
                            string withoutNode = txtKategories.Text;
                            if (RemoveNode(e.Node.Text, ref withoutNode))
                            {
                                txtKategories.Text = withoutNode;
                                CheckSubNodes(e.Node, false, true); // subnodes abhaken
                                CorrectCategories();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits on commas and drops the parts equal to toRemove, keeping the others in order;
        /// returns true only when the text changed. Example: "a,b,c" minus "b" gives "a,c". A part
        /// that merely contains the text, such as "ab" for "b", is kept, so nothing changes and
        /// false is returned. Parts are compared exactly, without trimming.
        /// </summary>
        private static bool RemoveNode(string toRemove, ref string completeString)
        {
            if (!string.IsNullOrEmpty(completeString))
            {
                // Hier wird noch geprueft, ob es den Text toRemove überhaupt gibt
                // sonst wird beim Abahken des Knotens eine Exception geworfen
                string result = completeString;
                if (completeString.Contains(toRemove))
                {
                    result = "";
                    string[] parts = completeString.Split(',');
                    foreach (string part in parts)
                    {
                        if (part != toRemove)
                        {
                            if (string.IsNullOrEmpty(result))
                                result = part;
                            else
                                result = result + "," + part;
                        }
                    }
                }
                if (!completeString.Equals(result))
                {
                    completeString = result;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collapses double commas in one pass, then strips one leading and one trailing comma.
        /// Example: ",a,,b," becomes ",a,b,", then "a,b," and finally "a,b". Three commas in a row
        /// become two, because Replace does not rescan.
        /// </summary>
        private void CorrectCategories()
        {
            if (!string.IsNullOrEmpty(txtKategories.Text))
                txtKategories.Text = txtKategories.Text.Replace(@",,", @",");
            if (!string.IsNullOrEmpty(txtKategories.Text) && txtKategories.Text[0] == ',')
            {
                txtKategories.Text = txtKategories.Text.Substring(1);
            }
            if (!string.IsNullOrEmpty(txtKategories.Text) && txtKategories.Text.EndsWith(","))
            {
                txtKategories.Text = txtKategories.Text.Substring(0, txtKategories.Text.Length - 1);
            }
        }

        /// <summary>
        /// Keyword counterpart of CorrectCategories, with the same steps.
        /// </summary>
        private void CorrectKeywords()
        {
            
            if (!string.IsNullOrEmpty(txtKeywords.Text))
                txtKeywords.Text = txtKeywords.Text.Replace(@",,", @",");
            if (!string.IsNullOrEmpty(txtKeywords.Text) && txtKeywords.Text[0] == ',')
            {
                txtKeywords.Text = txtKeywords.Text.Substring(1);
            }
            if (!string.IsNullOrEmpty(txtKeywords.Text) && txtKeywords.Text.EndsWith(","))
            {
                txtKeywords.Text = txtKeywords.Text.Substring(0, txtKeywords.Text.Length - 1);
            }
        }

        /// <summary>
        /// Appends the text of every ticked node that the box does not yet contain as a substring,
        /// separated by commas, then tidies the commas. Example: box "a" with ticked nodes a and b
        /// gives "a,b". A node whose text is part of an existing entry is not added.
        /// </summary>
        private void UpdateTextboxAccordingToChecks() 
        {
            bool isKeywords = (_tvMivenia.Nodes[0].Text == "Schlagworte");
            List<TreeNode> tn = CountChecked();
            foreach (TreeNode node in tn)
            {
                if (isKeywords)
                {
                    if (!string.IsNullOrEmpty(txtKeywords.Text))
                    {
                        if (!txtKeywords.Text.Contains(node.Text))
                            txtKeywords.Text += "," + node.Text;
                    }
                    else
                        txtKeywords.Text = node.Text;
                }
                else
                {
                    if (!string.IsNullOrEmpty(txtKategories.Text))
                    {
                        if (!txtKategories.Text.Contains(node.Text))
                            txtKategories.Text += "," + node.Text;
                    }
                    else
                        txtKategories.Text = node.Text;
                }
            }
            if (isKeywords)
                CorrectKeywords();
            else
                CorrectCategories();
        }

        private void BtnClearKeywordsClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing the text box also clears _mStrKeywords through its TextChanged handler;
                // the tree's check marks stay as they are.
                txtKeywords.Text = "";
            }
        }

        private void BtnClearCategoriesClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                txtKategories.Text = "";
            }
        }

        private void EnableCheckboxen()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Select-all is enabled while some row is unticked, select-none while any row is
                // ticked, and remove-all while any rows exist.
                btnChooseAll.Enabled = grid.CountSelected < grid.Count;
                btnChooseNone.Enabled = grid.CountSelected > 0;
                btnRemoveAll.Enabled = grid.Count > 0;
            }
        }

        private void DlgPptKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // KeyPreview, set at load, lets the form see these keys before the focused control
                // does.
                if (e.KeyCode == Keys.Escape)
                {
                    // Closing asks the exit question.
                    Close();
                }
                if (e.KeyCode == Keys.F1)
                {
                    ShowOnlineHelp("ppt.htm");
                }
            }
        }

        private void CboAufloesungSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only the three listed texts change the export size; any other text keeps the
                // previous width and height.
                switch (cboAufloesung.Text)
                {
                    case "800x600":
                        _mSlideWidth = 800;
                        _mSlideHeight = 600;
                        break;
                    case "1024x768":
                        _mSlideWidth = 1024;
                        _mSlideHeight = 768;
                        break;
                    case "1280x1024":
                        _mSlideWidth = 1280;
                        _mSlideHeight = 1024;
                        break;
                }
            }
        }

        private void ChkGruppierenCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _chkGroupSlides = chkGruppieren.Checked;
            }
        }

        private void ChkArchiveOriginalsCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _chkArchiveOriginals = chkArchiveOriginals.Checked;
                // Keeps the rule that moving implies archiving: unticking archive unticks move,
                // and ticking move ticks archive. Each change raises the other handler once, and
                // it stops there because the values then agree.
                if (!_chkArchiveOriginals)
                    chkMoveOriginals.Checked = false;
            }
        }

        private void ChkMoveOriginalsCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _chkMoveOriginals = chkMoveOriginals.Checked;
                if (_chkMoveOriginals)
                    chkArchiveOriginals.Checked = true;
            }
        }

        private bool CheckPowerpoint()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // Creating the automation object fails when PowerPoint cannot be started. The
                    // failure is reported here, and DlgPptLoad then exits.
                    _mAppPowerpoint = new PowerPoint.Application();
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error("Powerpoint is not installed: " + ex.Message);
                    XMessageBox.Show("Microsoft PowerPoint ist nicht installiert."
                        + Environment.NewLine 
                        + "Für die Nutzung des mivenia PowerPoint Imporers muss auf dem Client PowerPoint installiert sein." 
                        + "Der PowerPoint Importer kann darum nicht gestartet werden.", 
                        "Microsoft PowerPoint nicht installiert", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                }
                return false;
            }
        }

        private void BtnBeendenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Closing asks the exit question.
                Close();
            }
        }

        private void OnToolbarButtonMessageboxClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Opens the manager for hidden messages as a modal dialog.
                var messageBoxManager = new XMessageBoxManager();
                messageBoxManager.ShowDialog();
            }
        }

        private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
        {
            using (LogManager.GetTracer(Logger))
            {
                tsDiagnoseError.Visible = false;
                tsDiagnoseWarning.Visible = false;
                tsDiagnose.Visible = false;

                // At most one diagnose icon is shown, with error taking priority over warning and
                // warning over the plain tracing icon. None is shown while tracing is off.
                if (isTraceEnabled)
                {
                    if (isTraceError)
                        tsDiagnoseError.Visible = true;
                    else if (isTraceWarning)
                        tsDiagnoseWarning.Visible = true;
                    else
                        tsDiagnose.Visible = true;
                }
            }
        }

        private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Exactly one of the two network icons is visible.
                tsNetworkConnected.Visible = bIsOnline;
                tsNetworkDisconnected.Visible = !bIsOnline;
            }
        }

        private bool IsOnline
        {
            get { return _networkConnectionAvailability.IsOnline; }
        }

        private void XMessageBoxCountChanged(int count)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Hides the button at zero. Otherwise the tooltip uses the singular for 1 and the
                // plural above it, for example "3 ausgeblendete Meldungen verwalten".
                if (count == 0)
                {
                    toolbarButtonMessagebox.Visible = false;
                    return;
                }
                toolbarButtonMessagebox.Visible = true;
                if (count == 1)
                    toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldung verwalten";
                else
                    toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldungen verwalten";
            }
        }

        private void DlgPptLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // XMessageBox
                XMessageBox.CountChanged += XMessageBoxCountChanged;
                // Loads the suppressed-message settings stored at the last exit before any
                // XMessageBox can appear.
                XMessageBox.LoadSuppressedMessages(Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages));

                // Network
                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;

                // LogHandling
                LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
                LogManager.HealthChanged += LogManagerOnHealthChanged;
                // Starts with the green state until the log health event reports otherwise.
                tsStateOK.Visible = true;
                tsStateError.Visible = false;
                tsStateWarning.Visible = false;
               
                // Authentication
                KeyPreview = true;
                KeyDown += DlgPptKeyDown;
                bool bQuit = false;
                // Shows the login dialog, which receives this form, again and again until
                // _bAuthenticated is set, which only Authenticate does, or until the dialog is
                // closed with Cancel while still unauthenticated.
                while ((!_bAuthenticated))
                {
                    var dlg = new DlgAuthentication(this);
                    DialogResult res = dlg.ShowDialog();
                    if (!_bAuthenticated & res == DialogResult.Cancel)
                    {
                        bQuit = true;
                        break;
                    }
                }
                // Exiting here happens before the Closing handler is attached, so no exit question
                // is asked.
                if (bQuit)
                {
                    Application.Exit();
                    return;
                }
                // From here on, closing the form goes through ExitApplicationWithQuestion.
                Closing += DlgPptClosing;

                // initialisieren
                grid.InitTable();
                txtRootPath.Text = _mRootpath;
                OnIndexChanged(null, null);
                statusStrip1.ShowItemToolTips = true;
                tsNetworkConnected.Visible = IsOnline;
                tsNetworkDisconnected.Visible = !IsOnline;

                // prüfen ob log-Dateien vorhanden sind und gegebenenfalls auf max löschen
                LogManager.CheckLogfiles();
                GetConfig();
                InitializeBackgoundWorkerFileWalk();
                InitializeBackgoundWorkerImportPpt();
                if (!CheckPowerpoint())
                {
                    Application.Exit();
                    return;
                }
                ApplyToolTips();
            }
        }

        /// <summary>
        /// Exactly one state icon is visible: green with no warnings and no errors, yellow with
        /// warnings but no errors, red with any error. The red tooltip ends up listing all three
        /// counts.
        /// </summary>
        private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            // health (zustand)
            tsStateOK.Visible = (countWarnings == 0) && (countErrors == 0);
            tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";
            tsStateWarning.Visible = (countErrors == 0) && (countWarnings > 0);
            tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";
            tsStateError.Visible = countErrors > 0;
            tsStateError.ToolTipText = countErrors + " Fehler";
            tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
        }

        private void DlgPptClosing(object sender, CancelEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Cancelling the close keeps the form open; only a Yes answer lets it close.
                if (!ExitApplicationWithQuestion())
                    e.Cancel = true;
            }
        }

        private static bool ExitApplicationWithQuestion()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only Yes ends the program; No and Cancel both return false.
                if (XMessageBox.Show("Möchten Sie mivenia Powerpoint Importer beenden?",
                    "Programm beenden", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true, "hauptmas.htm#Meldungen") == DialogResult.Yes)
                {
                    var dataFile = "";
                    try
                    {
                        dataFile = Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages);
                        if (File.Exists(dataFile))
                        {
                            // Resets attributes such as read-only so the settings file can be
                            // overwritten.
                            File.SetAttributes(dataFile, FileAttributes.Normal); 
                        }

                        XMessageBox.StoreSuppressedMessages(dataFile);
                    }
                    catch (Exception ex)
                    {
                        // A failure to save is reported but does not stop the exit; true is
                        // returned either way.
                        MessageBox.Show(
                            "Die Einstellungen der ausgeblendeten Meldungen konnten nicht gespeichert werden." + Environment.NewLine +
                            "Beim Schreibzugriff auf die Datei " + dataFile + Environment.NewLine +
                            "kam es zu folgendem Fehler:" + Environment.NewLine +
                            ex.Message + Environment.NewLine + Environment.NewLine +
                            "Bitte stellen Sie den Zugriff auf diese Datei sicher und versuchen es erneut."
                            , "Konfigurierbare Meldungen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    return true;
                }
                return false;
            }
        }

        #endregion allgemeine Methoden
    }
}
