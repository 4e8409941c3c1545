/*
 * Wizard form that finds PowerPoint files under a chosen folder, lets the user pick them in a grid
 * and add keywords and categories, then exports every slide as a JPG and hands it with its
 * metadata to an external command-line program. The pages run in a fixed order: file search,
 * labelling, database settings, import. btnWeiter_Click, btnZuruck_Click and OnIndexChanged drive
 * that order. Searching and importing each run on a BackgroundWorker. Workers update the status
 * bar only by sending FortschrittsObjekt instances through ReportProgress, which
 * backgroundWorker_ProgressChanged applies on the UI thread, and ImportProblem gathers the
 * preconditions that enable the import button.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using PPT = PowerPoint;
using System.Diagnostics;
using System.Threading;
using System.Data;
using System.Reflection;
using Shell32;

namespace PPT2DB
{
    /// <summary>
    /// Zusammenfassung für Form1.
    /// </summary>
    public class dlgPPT : System.Windows.Forms.Form
    {
        #region Fortschrittsmelder
        /// <summary>
        /// Typen für Fortschrittsmelder
        /// </summary>
        public enum FortschrittsmelderTyp
        {
            /// <summary>
            /// Selects the status group to drive: FileWalk and ImportPraes both drive the overall
            /// label, bar and labelDateiname, while ImportSlide drives the per-slide label and bar.
            /// </summary>
            FileWalk,
            ImportPraes,
            ImportSlide
        }
        /// <summary>
        /// Typen für Fortschrittsobjekt
        /// </summary>
        public enum FortschrittsObjektTyp
        {
            /// <summary>
            /// Chooses the case taken in backgroundWorker_ProgressChanged: start a bar, step it,
            /// hide it, show text only, load a slide image, or reset everything after an import is
            /// cancelled.
            /// </summary>
            StartMessage,
            StepMessage,
            Stop,
            Info,
            ShowSlide,
            CancelImport,
        }
        /// <summary>
        /// Definition eines Fortschrittsbalkens
        /// </summary>
        public class FortschrittsObjekt
        {
            /// <summary>
            /// Message passed as the UserState of ReportProgress; its fields are set only by the
            /// constructors, so an instance built on a worker thread is read unchanged on the UI
            /// thread.
            /// </summary>
            private FortschrittsmelderTyp _typ;
            private int _max;
            private string _msg;
            private string _item;
            private FortschrittsObjektTyp _foTyp;

            /// <summary>
            /// Typ des Fortschrittsobjektes
            /// </summary>
            public FortschrittsObjektTyp FoTyp
            {
                get { return _foTyp; }
            }

            /// <summary>
            /// Nummer des Fortschritsbalken
            /// </summary>
            public FortschrittsmelderTyp Typ
            {
                get { return _typ; }
            }
            /// <summary>
            /// maximlae Anzahl der Schritte des Fortschrittsbalken
            /// </summary>
            public int Max
            {
                get { return _max; }
            }
            /// <summary>
            /// Message im Statusbereich
            /// </summary>
            public string Message
            {
                get { return _msg; }
            }
            /// <summary>
            /// DateiName in der Statuszeile
            /// </summary>
            public string Item
            {
                get { return _item; }
            }
            /// <summary>
            /// Größe des Fortschrittbalken initialisieren
            /// </summary>
            /// <param name="typ">Nummer des Fortschrittbalken</param>
            /// <param name="max">maximale Anzahl der Schritte des Fortschrittsbalken</param>
            /// <param name="msg">Message im Statusbereich</param>
            public FortschrittsObjekt(FortschrittsObjektTyp foTyp, FortschrittsmelderTyp typ, int max, string msg)
            {
                // Used for StartMessage, StepMessage, Stop, ShowSlide and CancelImport; Item stays
                // empty, and for ShowSlide the message carries the path of the image to load.
                _foTyp = foTyp;
                _typ = typ;
                _max = max;
                _msg = msg;
                _item = "";
            }
            /// <summary>
            /// Infoobjekt zum erstellen
            /// </summary>
            /// <param name="msg">Message</param>
            /// <param name="item">Dateiname</param>
            public FortschrittsObjekt(string msg, string item)
            {
                // Info messages always target the FileWalk group with a maximum of 0; msg goes to
                // the overall status label and item to labelDateiname.
                _foTyp = FortschrittsObjektTyp.Info;
                _typ = FortschrittsmelderTyp.FileWalk;
                _max = 0;
                _msg = msg;
                _item = item;
            }
        }
        #endregion

        #region Vars
        /// <summary>
        /// Kept in step with the labelling text boxes by their TextChanged handlers, so the import
        /// worker reads these fields instead of the controls; importPPTFile trims them before each
        /// slide.
        /// </summary>
        private string m_strKeywords = "";
        private string m_strKategories = "";
        /// <summary>
        /// Pixel size used when exporting each slide; the default matches the combo box's initial
        /// text 1024x768 and only cboAufloesung_SelectedIndexChanged changes it.
        /// </summary>
        private int m_SlideWidth = 1024;
        private int m_SlideHeight = 768;
        /// <summary>
        /// Search root, copied into txtRootPath on load and written back by
        /// txtRootPath_TextChanged; its length is also cut from the front of every path shown
        /// during the search.
        /// </summary>
        private string m_rootpath = "c:\\";
        /// <summary>
        /// Directory that fileCount reads on its next call; each recursive step overwrites it with
        /// the subdirectory it is about to count.
        /// </summary>
        private string m_fileCountPath = "";
        private TabControl tabControl1;
        private TabPage tabFiles;
        private TabPage tabDB;
        private Label label2;
        private MyGrid grid;
        private Button btnSearch;
        private Label label4;
        private TextBox txtPassword;
        private Label label3;
        private TextBox txtLogin;
        private Label label1;
        private TextBox txtPixin;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button btnGetPath;
        private TextBox txtRootPath;
        private Button btnGetPixinPath;
        private OpenFileDialog openFileDialog1;
        private Button btnChooseAll;
        private Button btnChooseNone;
        private Button btnRemoveAll;
        private Label label7;
        private Button btnTempPath;
        private TextBox txtTempPath;
        private FolderBrowserDialog folderBrowserDialog2;
        private Button btnWeiter;
        private Button btnZurueck;
        private TabPage tabImport;
        /// <summary>
        /// Snapshots of the settings text boxes, taken by doImportPraesentationen just before the
        /// import worker starts, so the worker uses fixed values instead of reading the controls.
        /// </summary>
        private string m_strPixin = "";
        private string m_strLogin = "";
        private string m_strPassword = "";
        private string m_strTxtTempPath = "";
        private Panel panel1;
        private Label lblDescription;
        private Label lblHeader;
        private PictureBox pictureBox1;
        /// <summary>
        /// Metadata of the file last passed to getFileDetails. It is reset to empty at the start of
        /// each call and read through the properties below when a grid row or command line is
        /// built.
        /// </summary>
        private string m_strAutor = "";
        private string m_strThema = "";
        private string m_strTitel = "";
        private string m_strDatum = "";
        private string m_strDateiname = "";
        private string m_strPfad = "";
        /// <summary>
        /// Full paths already added to the grid, each stored with the value ok. Repeated searches
        /// skip these files, and btnRemoveAll_Click clears this table together with the grid.
        /// </summary>
        Hashtable m_Files = new Hashtable();
        /// <summary>
        /// Preconditions for the import, re-evaluated each time the import tab is shown; its
        /// CanImport setter also serves as the flag that an import is running.
        /// </summary>
        ImportProblem ImportStatus = new ImportProblem();
        /// <summary>
        /// Caption suffix; cleanUpFileFind puts the row count in brackets in front of it.
        /// </summary>
        string TableHeader = " Präsentationen zum Import nach mivenia";
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel_GesamtStatus;
        private ToolStripProgressBar toolStripProgressBar_GesamtStatus;
        private ToolStripStatusLabel toolStripStatusLabel_EinzelschrittStatus;
        private ToolStripProgressBar toolStripProgressBarEinzelschrittStatus;
        private Label labelDateiname;
        private TabPage tabDescription;
        private Label label5;
        private TextBox txtKategories;
        private Label label6;
        private TextBox txtKeywords;
        private Label labImportProblem;
        private Label labImportProblemHeader;
        private PictureBox pictureBox;
        private ComboBox cboAufloesung;
        private Label label8;
        private System.ComponentModel.Container components = null;

        private PictureBox btnAbout;
        /// <summary>
        /// Last state reported by NetworkAvailabilityChanged; it stays false until the first event
        /// arrives and is handed to the about box.
        /// </summary>
        private bool _isOnline;
        /// <summary>
        /// Incremented once for every file fileWalk sees and used both as the grid row key and as
        /// the numerator of the search progress; findPPT does not reset it, so keys stay distinct
        /// across searches.
        /// </summary>
        private long m_key;


        private string _user = "";
        private string _pass = "";
        /// <summary>
        /// Single PowerPoint instance created by checkPowerpoint during load and reused for every
        /// presentation imported afterwards.
        /// </summary>
        private PPT._Application m_appPowerpoint;
        /// <summary>
        /// Number of .ppt files counted by fileCount; findPPT uses it as the maximum of the search
        /// progress bar.
        /// </summary>
        private int m_countFiles;
        /// <summary>
        /// Set only by Authenticate; dlgPPT_Load keeps showing the login dialog until it becomes
        /// true or the dialog is cancelled.
        /// </summary>
        private bool _bAuthenticated;
        /// <summary>
        /// Created in dlgPPT_Load rather than in InitializeComponent, so they exist only once the
        /// form has loaded.
        /// </summary>
        private BackgroundWorker backgroundWorker_FileWalk;
        private BackgroundWorker backgroundWorker_ImportPPT;
        #endregion

        #region Properties
        /// <summary>
        /// Autor eines Bildes
        /// </summary>
        private string Autor
        {
            // These wrappers read the fields that getFileDetails resets, so a value stays empty
            // when the shell lookup failed before it was reached.
            get { return m_strAutor; }
            set { m_strAutor = value; }
        }
        /// <summary>
        /// Thema eines Bildes
        /// </summary>
        private string Thema
        {
            get { return m_strThema; }
            set { m_strThema = value; }
        }
        /// <summary>
        /// Titel eines Bildes
        /// </summary>
        private string Titel
        {
            get { return m_strTitel; }
            set { m_strTitel = value; }
        }
        /// <summary>
        /// Datum eines Bildes
        /// </summary>
        private string Datum
        {
            get { return m_strDatum; }
            set { m_strDatum = value; }
        }
        /// <summary>
        /// Dateiname eines Bildes
        /// </summary>
        private string Dateiname
        {
            get { return m_strDateiname; }
            set { m_strDateiname = value; }
        }
        /// <summary>
        /// Pfad eines Bildes
        /// </summary>
        private string Pfad
        {
            get { return m_strPfad; }
            set { m_strPfad = value; }
        }

        // internet available 02.10.2007
        /// <summary>
        /// Statusabfrage des Netzwerkaktivitaetszustandes
        /// </summary>
        bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }
        
        /// <summary>
        /// Gesamtsststus des Fortschrittsbalken
        /// </summary>
        private bool Fortschrittsmelder_Visible
        {
            // Shows or hides the overall and the per-slide groups together; the constructor hides
            // both until a worker reports a start.
            set
            {
                this.FortschrittsmelderGesamt_Visible = value;
                this.FortschrittsmelderEinzel_Visible = value;
            }
        }
        /// <summary>
        /// Setter only; it toggles the overall label, its bar and labelDateiname as one group,
        /// which Fortschrittsmelder_StartMessage and Fortschrittsmelder_Stop rely on.
        /// </summary>
        private bool FortschrittsmelderGesamt_Visible
        {
            set
            {
                this.toolStripStatusLabel_GesamtStatus.Visible = value;
                this.toolStripProgressBar_GesamtStatus.Visible = value;
                this.labelDateiname.Visible = value;
            }
        }
        private bool FortschrittsmelderEinzel_Visible
        {
            set
            {
                this.toolStripStatusLabel_EinzelschrittStatus.Visible = value;
                this.toolStripProgressBarEinzelschrittStatus.Visible = value;
            }
        }
        #endregion

        #region Fortschrittsmelder
        /// <summary>
        /// Fortschrittsbalken initialisieren und sichtbar schalten
        /// </summary>
        /// <param name="pb">1. Status, 2. Status</param>
        /// <param name="maxStep">maximale Anzahl der Schritte im Fortschritsbalken</param>
        private void Fortschrittsmelder_Start(FortschrittsmelderTyp pb, int maxStep)
        {
            // Starts a bar with an empty status text.
            Fortschrittsmelder_StartMessage(pb, maxStep, "");
        }
        /// <summary>
        /// Fortschrittsbalken initialisieren und sichtbar schalten
        /// </summary>
        /// <param name="pb">1. Status, 2. Status</param>
        /// <param name="maxStep">maximale Anzahl der Schritte im Fortschritsbalken</param>
        /// <param name="Message">Message im Statusbereich</param>
        private void Fortschrittsmelder_StartMessage(FortschrittsmelderTyp pb, int maxStep, string Message)
        {
            // Cleared first so that a file name left over from an earlier run does not stay beside
            // a freshly started bar.
            labelDateiname.Text = "";
            //Fortschritt Gesamt
            if (pb == FortschrittsmelderTyp.FileWalk || pb == FortschrittsmelderTyp.ImportPraes)
            {
                FortschrittsmelderGesamt_Visible = true;
                this.toolStripStatusLabel_GesamtStatus.Text = Message;
                // Maximum holds the number of steps and Step is 1, so each PerformStep adds one
                // unit; for example, maxStep 12 fills the bar after 12 steps.
                toolStripProgressBar_GesamtStatus.Maximum = maxStep;
                toolStripProgressBar_GesamtStatus.Value = 0;
                toolStripProgressBar_GesamtStatus.Step = 1;
            }

            //Einzelschrittstatus
            if (pb == FortschrittsmelderTyp.ImportSlide)
            {
                FortschrittsmelderEinzel_Visible = true;
                this.toolStripStatusLabel_EinzelschrittStatus.Text = "";
                this.toolStripStatusLabel_EinzelschrittStatus.Text = Message;
                toolStripProgressBarEinzelschrittStatus.Maximum = maxStep;
                toolStripProgressBarEinzelschrittStatus.Value = 0;
                toolStripProgressBarEinzelschrittStatus.Step = 1;
            }
      
            // Refresh repaints the strip right away rather than waiting for the next paint cycle.
            this.statusStrip1.Refresh();
        }
        /// <summary>
        /// Einen Schritt im Fortschrittsbalken machen
        /// </summary>
        /// <param name="pb">1. Status, 2. Status</param>
        private void Fortschrittsmelder_Step(FortschrittsmelderTyp pb)
        {
            Fortschrittsmelder_StepMessage(pb, "");
        }
        /// <summary>
        /// Einen Schritt im Fortschrittsbalken und eine Meldung anzeigen
        /// </summary>
        /// <param name="pb">1. Status, 2. Status</param>
        /// <param name="msg">Meldung für den anzuzeigenden Fortschritt</param>
        private void Fortschrittsmelder_StepMessage(FortschrittsmelderTyp pb, string msg)
        {
            //Gesamtschritt
            if (pb == FortschrittsmelderTyp.FileWalk || pb == FortschrittsmelderTyp.ImportPraes)
            {
                // For the overall group the message goes to labelDateiname and not to the status
                // label, so the start text set by StartMessage stays visible.
                labelDateiname.Text = msg;
                labelDateiname.Refresh();
                // PerformStep adds Step and stops at Maximum, so surplus steps leave the bar full
                // instead of failing.
                toolStripProgressBar_GesamtStatus.PerformStep();
            }

            //Einzelschritt
            if (pb == FortschrittsmelderTyp.ImportSlide)
            {
                // For slides the message replaces the per-slide status label, for example Folie
                // 3/10 followed by the slide title.
                toolStripStatusLabel_EinzelschrittStatus.Text = msg;
                toolStripProgressBarEinzelschrittStatus.PerformStep();
            }
           
            this.statusStrip1.Refresh();
        }
        /// <summary>
        /// Fortschritsbalken und Message wieder unsichtbar stellen
        /// </summary>
        /// <param name="pb">1. Status, 2. Status</param>
        private void Fortschrittsmelder_Stop(FortschrittsmelderTyp pb)
        {
            //komplett
            if (pb == FortschrittsmelderTyp.FileWalk || pb == FortschrittsmelderTyp.ImportPraes)
            {
                // Hides the group and rewinds the bar to zero so the next start begins empty.
                FortschrittsmelderGesamt_Visible = false;
                toolStripProgressBar_GesamtStatus.Value = 0;
                labelDateiname.Text = "";
                labelDateiname.Refresh();
            }

            //Einzelschritt
            if (pb == FortschrittsmelderTyp.ImportSlide)
            {
                FortschrittsmelderEinzel_Visible = false;
                toolStripProgressBarEinzelschrittStatus.Value = 0;
            }
            this.statusStrip1.Refresh();
        }
        /// <summary>
        /// Informationen anzeigen
        /// </summary>
        /// <param name="subject">was</param>
        /// <param name="item">wer</param>
        private void Fortschrittsmelder_Info(string subject, string item)
        {
            // Unlike StartMessage this shows only the labels and not the bar; fileCount uses it
            // while the total is still unknown.
            this.toolStripStatusLabel_GesamtStatus.Visible = true;
            this.toolStripStatusLabel_GesamtStatus.Text = subject;
            this.statusStrip1.Refresh();
            this.labelDateiname.Visible = true;
            this.labelDateiname.Text = item;
            this.labelDateiname.Refresh();
        }
        #endregion

        #region dialog events
        private void grid_MouseWheel(object sender, MouseEventArgs e)
        {
            // Selects the grid whenever the wheel turns over it, so focus moves to the grid.
            grid.Select();
        }
        private void grid_Navigate(object sender, NavigateEventArgs ne)
        {
            // Only on forward navigation into a related table: the DataView bound at that level is
            // taken from the form's BindingContext and AllowNew is switched off on it.
            if (ne.Forward)
            {
                CurrencyManager cmCustomers = (CurrencyManager)this.BindingContext[
                    this.grid.DataSource, this.grid.DataMember];
                DataView dvCustomers = (DataView)cmCustomers.List;
                dvCustomers.AllowNew = false;
            }
        }
        #endregion

        #region eventhandler
        private void btnGetPath_Click(object sender, System.EventArgs e)
        {
            // Uses a new local dialog rather than the field of the same name; on cancel the root
            // path stays as it was.
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                return;
            // Setting txtRootPath.Text also fires txtRootPath_TextChanged, which writes the same
            // value back into m_rootpath.
            m_rootpath = folderBrowserDialog1.SelectedPath;
            txtRootPath.Text = m_rootpath;
        }

        private void btnGetPixinPath_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "C:\\Programme\\mivenia\\pixin.exe";
            // Only .exe files are offered. The chosen full path goes to txtPixin and is checked
            // with File.Exists each time the import tab opens.
            openFileDialog1.Filter = "pixin.exe (*.exe)|*.exe";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            txtPixin.Text = openFileDialog1.FileName;
        }
        /// <summary>
        /// Event für den suchen Button im pptimporter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            // abbrechen
            if (btnSearch.Text == "Abbrechen")
            {
                // The caption doubles as the search state. While a search runs it reads Abbrechen,
                // and a click then only requests cancellation, which fileCount and fileWalk check
                // between directories and files.
                backgroundWorker_FileWalk.CancelAsync();
                return;
            }

            // An empty or missing root stops here before the worker starts, so the worker begins
            // with an existing directory.
            if (m_rootpath.Length == 0)
            {
                MessageBox.Show("Bitte Pfad angeben.");
                return;
            }

            if (!Directory.Exists(m_rootpath))
            {
                MessageBox.Show("Der Pfad ist ungültig.");
                return;
            }

            // A new search invalidates the earlier selection until the user leaves the file tab
            // again.
            ImportStatus.Praesentationen = false;

            // RunWorkerAsync throws while the worker is still busy; the caption change routes the
            // next click to cancellation instead of a second start.
            btnSearch.Text = "Abbrechen";
            backgroundWorker_FileWalk.RunWorkerAsync();
        }
        /// <summary>
        /// Antibmieren der Buttons zurücksetzen
        /// </summary>
        private void cleanUpFileFind()
        {
            Fortschrittsmelder_Stop(FortschrittsmelderTyp.FileWalk);
            // For example, 5 rows give [5] followed by the header text, which begins with its own
            // space.
            grid.CaptionText = "[" + grid.Rows.Count.ToString() + "] " + TableHeader;
            // The setter writes only the running-import flag; the other conditions of CanImport
            // keep their last evaluated values.
            ImportStatus.CanImport = true;
        }
        /// <summary>
        /// bei Abbruch des Dateisuchens die Buttons wieder bedienbar machen
        /// </summary>
        private void cleanUpImport()
        {
            // Hides both import bars and clears the running-import flag, so the next click on
            // btnWeiter starts an import again.
            Fortschrittsmelder_Stop(FortschrittsmelderTyp.ImportPraes);
            Fortschrittsmelder_Stop(FortschrittsmelderTyp.ImportSlide);
            ImportStatus.CanImport = true;
        }
        /// <summary>
        /// Event um alle Präsentationen zum Import auszuwählen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChooseAll_Click(object sender, System.EventArgs e)
        {
            // Writes the IMPORT column of every row; grid.CountSelected reads these values when
            // the user leaves the tab.
            foreach (DataRow R in grid.Rows)
            {
                R[MyGrid.IMPORT] = true;
            }
        }
        /// <summary>
        /// Event um alle Präsentationen abzuwählen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChooseNone_Click(object sender, System.EventArgs e)
        {
            foreach (DataRow R in grid.Rows)
            {
                R[MyGrid.IMPORT] = false;
            }
            // With nothing selected, the import precondition is cleared at once rather than at the
            // next tab change.
            ImportStatus.Praesentationen = false;
        }
        /// <summary>
        /// Event um Grid zu löschen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveAll_Click(object sender, System.EventArgs e)
        {
            // Clears m_Files together with the rows so a later search adds every file again;
            // otherwise fileWalk would skip every path it had seen before.
            grid.CaptionText = "";
            m_Files.Clear();
            grid.Rows.Clear();
        }
        /// <summary>
        /// Event für die Auswahl des Temp - Verzeichnisses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTempPath_Click(object sender, System.EventArgs e)
        {
            // A new local dialog; cancelling leaves txtTempPath unchanged.
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtTempPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        /// <summary>
        /// Eenvt für den weiter Button beim import nach mivenia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeiter_Click(object sender, System.EventArgs e)
        {
            //===> in die Impordatenbank
            if (tabControl1.SelectedTab == tabImport)
            {
                // Fertig
                if (btnWeiter.Text == "Fertig")
                {
                    // The caption Fertig is set by backgroundWorker_ImportPPT_RunWorkerCompleted,
                    // so after an import has ended this button closes the application.
                    Application.Exit();
                }

                // True only when every check passed and no import is running. While an import runs
                // the flag is false, so the same button cancels it.
                if (ImportStatus.CanImport)
                {
                    btnWeiter.Text = "&Abbrechen";
                    // importieren
                    doImportPraesentationen();
                    // Must come after doImportPraesentationen, which ends with cleanUpImport
                    // setting the flag back to true; setting it here marks the import as running.
                    ImportStatus.CanImport = false;
                }
                else
                {
                    // abbrechen
                    cancelImport(backgroundWorker_ImportPPT);
                }
            }

            // Pages are tested from last to first so that a page just switched by one block is not
            // advanced again by a later block; each click therefore moves exactly one page
            // forward.
            if (tabControl1.SelectedTab == tabDB)
            {
                //Pfade prüfen und weiter zum Import
                tabControl1.SelectedTab = tabImport;
            }

            if (tabControl1.SelectedTab == tabDescription)
            {
                //Pfade prüfen und weiter zum Import
                tabControl1.SelectedTab = tabDB;
            }

            if (tabControl1.SelectedTab == tabFiles)
            {
                tabControl1.SelectedTab = tabDescription;
                // Selecting the tab has already run OnIndexChanged; the current selection count is
                // stored afterwards, so 0 selected rows leaves the precondition false.
                ImportStatus.Praesentationen = (grid.CountSelected == 0) ? false : true;
            }
        }
        /// <summary>
        /// click event für die zurück Button im pptimporter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZuruck_Click(object sender, System.EventArgs e)
        {
            // Tested in forward page order so each click moves exactly one page back; once
            // tabDescription becomes tabFiles, the later checks no longer match.
            if (tabControl1.SelectedTab == tabDescription)
            {
                tabControl1.SelectedTab = tabFiles;
            }
            if (tabControl1.SelectedTab == tabDB)
            {
                tabControl1.SelectedTab = tabDescription;
            }
            //Pfade prüfen und weiter zum Import
            if (tabControl1.SelectedTab == tabImport)
            {
                // Resets the caption set by the import tab; OnIndexChanged for tabDB then sets the
                // same text again.
                btnWeiter.Text = "&weiter";
                //Pfade prüfen und weiter zum Import
                tabControl1.SelectedTab = tabDB;
            }
        }
        /// <summary>
        /// auf index events an Tabs reagieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIndexChanged(object sender, System.EventArgs e)
        {
            //==========================>tab import
            if (tabControl1.SelectedTab == tabImport)
            {
                // Every precondition is re-evaluated whenever the import tab is shown. Text must
                // be present, and for the pixin program and the temp path the file or directory
                // must also exist; the hidden login boxes are filled by Authenticate.
                ImportStatus.Kennung = (txtLogin.Text.Length == 0) ? false : true;
                ImportStatus.Passwort = (txtPassword.Text.Length == 0) ? false : true;
                ImportStatus.Pixin = (txtPixin.Text.Length == 0) ? false : true;
                if (ImportStatus.Pixin)
                {
                    ImportStatus.Pixin = File.Exists(txtPixin.Text);
                }
                ImportStatus.TempVerzeichnis = (txtTempPath.Text.Length == 0) ? false : true;
                if (ImportStatus.TempVerzeichnis)
                {
                    ImportStatus.TempVerzeichnis = Directory.Exists(txtTempPath.Text);
                }
                ImportStatus.Praesentationen = (grid.CountSelected > 0) ? true : false;
                

                // Writes one line for each failed check, in the order selection, temp path,
                // program, login, password; the label is hidden when all checks pass.
                ImportStatus.FormatLabel(ref labImportProblem);

                // The slide preview and the problem header share this area, so only one of them is
                // visible at a time.
                if (ImportStatus.CanImport)
                {
                    labImportProblemHeader.Visible = false;
                    pictureBox.Visible = true;
                }
                else
                {
                    labImportProblemHeader.Visible = true;
                    pictureBox.Visible = false;
                }

                btnWeiter.Text = "&Importieren";
                btnZurueck.Enabled = true;
                // The button stays disabled until every check holds, so an import cannot be
                // started from this tab before that.
                btnWeiter.Enabled = ImportStatus.CanImport;


                lblHeader.Text = "Importieren";
                lblDescription.Text = "Klicken Sie hier auf Importieren, um die ausgewählten Präsentationen in die Datenbank zu importieren.";
            }

            //==========================> tab db
            if (tabControl1.SelectedTab == tabDB)
            {
                btnWeiter.Text = "&weiter";
                btnZurueck.Enabled = true;
                btnWeiter.Enabled = true;

                lblHeader.Text = "Datenbank Einstellungen";
                // Shows the current login name taken from the hidden txtLogin box.
                lblDescription.Text = "Auf das temp.-Verzeichnis muss der Windows-User mit der Kennung " + txtLogin.Text + " vollen Zugriff haben.";
            }

            //=========================>tab Beschriftung
            if (tabControl1.SelectedTab == tabDescription)
            {
                btnWeiter.Text = "&weiter";
                btnZurueck.Enabled = true;
                btnWeiter.Enabled = true;

                lblHeader.Text = "Beschriftung der Präsentationen";
                lblDescription.Text = "Geben Sie hier Schlagworte und Kategorien durch Komma getrennt an, die Sie allen Folien zuordnen möchten.";
            }

            //=============================>Suche
            if (tabControl1.SelectedTab == tabFiles)
            {
                btnWeiter.Text = "&weiter";
                btnZurueck.Enabled = false;
                btnWeiter.Enabled = true;

                lblHeader.Text = "Präsentationen auswählen";
                lblDescription.Text = "Wählen Sie die zu importierenden Powerpoint-Präsentationen aus.";

                // Back on the file tab, the selection has to be confirmed again by leaving the
                // tab.
                ImportStatus.Praesentationen = false;
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }
        /// <summary>
        /// Textänderungsevent für Rootpath
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtRootPath_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps m_rootpath in step with typing as well as with btnGetPath_Click.
            m_rootpath = txtRootPath.Text;
        }

        #endregion

        #region Menueleiste
        /// <summary>
        /// Menueeintrag File->Beenden abgefragt. Dialog wird beendet.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void beendenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }
        #endregion

        #region Fileindex erstellen
        /// <summary>
        /// Anzeige der Onlinehilfe im pptimporter
        /// </summary>
        /// <param name="Topic"></param>
        public static void ShowOnlineHelp(string Topic)
        {
            // Directory of the running assembly's main module; the help file is looked up in the
            // directory above it.
            string appexe = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string path = appexe + "\\..\\mivenia.chm";
            Help.ShowHelp(null, path, (HelpNavigator)0, Topic);
        }

        public dlgPPT()
        {
            // Controls must exist before the status groups can be hidden; the workers and
            // PowerPoint are set up later in dlgPPT_Load.
            InitializeComponent();

            Fortschrittsmelder_Visible = false;

            Load += new EventHandler(dlgPPT_Load);  
        }

        private void dlgPPT_Load(object sender, System.EventArgs e)
        {
            // KeyPreview lets the form see Escape and F1 before the focused control does.
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.dlgPPT_KeyDown);

            //Authentifizierung
            DialogResult bDialogResult = DialogResult.OK;
            bool bCanceled = false; 
            // Shows the modal login dialog again and again. The loop ends when _bAuthenticated
            // becomes true, which only Authenticate sets, or when the dialog returns Cancel
            // without success.
            while(!_bAuthenticated)
            {
                dlgAuthentication dlg = new dlgAuthentication(this); // Modales Authentifizierungsdialog
                bDialogResult = dlg.ShowDialog();
                
                if(!_bAuthenticated && bDialogResult == DialogResult.Cancel)
                {
                    bCanceled = true;
                    break;
                }
            }
            if(bCanceled)
            {
                Application.Exit();
            }

            // The grid table must be created before any search adds rows.
            grid.initTable();
            txtRootPath.Text = m_rootpath;
            //erste Werte zeigen
            OnIndexChanged(null, null);
            // Replaces the designer default in txtPixin and txtTempPath with the temp and
            // pixin.exe values from the application settings.
            getConfig();

            // The workers are created here, so btnSearch_Click and btnWeiter_Click depend on the
            // load having finished.
            InitializeBackgoundWorker_FileWalk();
            InitializeBackgoundWorker_ImportPPT();

            // The instance created in this check is the one importPPT later passes to every
            // importPPTFile call.
            if(! checkPowerpoint())
                Application.Exit();

            // This event is raised on a background thread; the handler only stores a bool.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }
        private void dlgPPT_KeyDown(object sender, KeyEventArgs e)
        {
            // quit application with escape key
            if (e.KeyCode == Keys.Escape)
            {
                // Escape ends the whole application, not just this form.
                Application.Exit();
            }

            // show help with F1 key
            if (e.KeyCode == Keys.F1)
            {
                ShowOnlineHelp("ppt.htm");
            }
        }
        /// <summary>
        /// checkt ob PowerPoint auf dem Client installiert ist.
        /// </summary>
        /// <returns></returns>
        private bool checkPowerpoint()
        {
            try
            {
                // Creating the COM object throws when PowerPoint is not registered, which lands in
                // the catch below; the null check covers a null result.
                m_appPowerpoint = new PPT.ApplicationClass();
                if (m_appPowerpoint == null)
                {
                    MessageBox.Show("Powerpoint ist nicht installiert...");
                    return false;
                }
                // Powerpoint ist installiert ...
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Microsoft PowerPoint ist nicht installiert.\nFür die Nutzung des mivenia PowerPoint Imporers muss auf dem Client PowerPoint installiert sein.\nDer PowerPoint Importer kann darum nicht gestartet werden.", "Microsoft PowerPoint nicht installiert");
            }

            return false;
        }
        #endregion
        #region autocreated
        /// <summary>
        /// Designer layout with four tab pages in the order files, labelling, database settings,
        /// import. The login and password boxes are hidden and filled only by Authenticate. Most
        /// event handlers are wired here; Load is added in the constructor and KeyDown in
        /// dlgPPT_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgPPT));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnChooseNone = new System.Windows.Forms.Button();
            this.btnGetPath = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.grid = new MyGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.txtRootPath = new System.Windows.Forms.TextBox();
            this.btnChooseAll = new System.Windows.Forms.Button();
            this.tabDescription = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKategories = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.tabDB = new System.Windows.Forms.TabPage();
            this.cboAufloesung = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnTempPath = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTempPath = new System.Windows.Forms.TextBox();
            this.btnGetPixinPath = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPixin = new System.Windows.Forms.TextBox();
            this.tabImport = new System.Windows.Forms.TabPage();
            this.labImportProblemHeader = new System.Windows.Forms.Label();
            this.labImportProblem = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnWeiter = new System.Windows.Forms.Button();
            this.btnZurueck = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnAbout = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_GesamtStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar_GesamtStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel_EinzelschrittStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarEinzelschrittStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.labelDateiname = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.tabDescription.SuspendLayout();
            this.tabDB.SuspendLayout();
            this.tabImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabFiles);
            this.tabControl1.Controls.Add(this.tabDescription);
            this.tabControl1.Controls.Add(this.tabDB);
            this.tabControl1.Controls.Add(this.tabImport);
            this.tabControl1.Location = new System.Drawing.Point(9, 108);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(740, 252);
            this.tabControl1.TabIndex = 13;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.OnIndexChanged);
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.btnRemoveAll);
            this.tabFiles.Controls.Add(this.btnChooseNone);
            this.tabFiles.Controls.Add(this.btnGetPath);
            this.tabFiles.Controls.Add(this.btnSearch);
            this.tabFiles.Controls.Add(this.grid);
            this.tabFiles.Controls.Add(this.label2);
            this.tabFiles.Controls.Add(this.txtRootPath);
            this.tabFiles.Controls.Add(this.btnChooseAll);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Size = new System.Drawing.Size(732, 226);
            this.tabFiles.TabIndex = 0;
            this.tabFiles.Text = "Zu importierende Präsentationen";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveAll.Location = new System.Drawing.Point(248, 195);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(112, 24);
            this.btnRemoveAll.TabIndex = 45;
            this.btnRemoveAll.Text = "Alle &entfernen";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnChooseNone
            // 
            this.btnChooseNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChooseNone.Location = new System.Drawing.Point(128, 195);
            this.btnChooseNone.Name = "btnChooseNone";
            this.btnChooseNone.Size = new System.Drawing.Size(112, 24);
            this.btnChooseNone.TabIndex = 44;
            this.btnChooseNone.Text = "Alle a&bwählen";
            this.btnChooseNone.UseVisualStyleBackColor = true;
            this.btnChooseNone.Click += new System.EventHandler(this.btnChooseNone_Click);
            // 
            // btnGetPath
            // 
            this.btnGetPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetPath.Location = new System.Drawing.Point(555, 15);
            this.btnGetPath.Name = "btnGetPath";
            this.btnGetPath.Size = new System.Drawing.Size(26, 24);
            this.btnGetPath.TabIndex = 15;
            this.btnGetPath.Text = "...";
            this.btnGetPath.UseVisualStyleBackColor = true;
            this.btnGetPath.Click += new System.EventHandler(this.btnGetPath_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Location = new System.Drawing.Point(588, 15);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(136, 24);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.Text = "Präsentationen &suchen";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.CaptionText = "Die ausgewählten Präsentationen werden nach mivenia importiert";
            this.grid.DataMember = "";
            this.grid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.Location = new System.Drawing.Point(16, 46);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(708, 142);
            this.grid.TabIndex = 13;
            this.grid.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.grid_MouseWheel);
            this.grid.Navigate += new System.Windows.Forms.NavigateEventHandler(this.grid_Navigate);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Startpfad";
            // 
            // txtRootPath
            // 
            this.txtRootPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRootPath.Location = new System.Drawing.Point(86, 17);
            this.txtRootPath.Name = "txtRootPath";
            this.txtRootPath.Size = new System.Drawing.Size(462, 20);
            this.txtRootPath.TabIndex = 5;
            this.txtRootPath.TextChanged += new System.EventHandler(this.txtRootPath_TextChanged);
            // 
            // btnChooseAll
            // 
            this.btnChooseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChooseAll.Location = new System.Drawing.Point(16, 195);
            this.btnChooseAll.Name = "btnChooseAll";
            this.btnChooseAll.Size = new System.Drawing.Size(104, 24);
            this.btnChooseAll.TabIndex = 43;
            this.btnChooseAll.Text = "Alle aus&wählen";
            this.btnChooseAll.UseVisualStyleBackColor = true;
            this.btnChooseAll.Click += new System.EventHandler(this.btnChooseAll_Click);
            // 
            // tabDescription
            // 
            this.tabDescription.Controls.Add(this.label5);
            this.tabDescription.Controls.Add(this.txtKategories);
            this.tabDescription.Controls.Add(this.label6);
            this.tabDescription.Controls.Add(this.txtKeywords);
            this.tabDescription.Location = new System.Drawing.Point(4, 22);
            this.tabDescription.Name = "tabDescription";
            this.tabDescription.Size = new System.Drawing.Size(732, 203);
            this.tabDescription.TabIndex = 3;
            this.tabDescription.Text = "Beschriftung";
            this.tabDescription.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 129);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 18;
            this.label5.Text = "&Kategorien";
            // 
            // txtKategories
            // 
            this.txtKategories.Location = new System.Drawing.Point(151, 127);
            this.txtKategories.Multiline = true;
            this.txtKategories.Name = "txtKategories";
            this.txtKategories.PasswordChar = '*';
            this.txtKategories.Size = new System.Drawing.Size(562, 78);
            this.txtKategories.TabIndex = 16;
            this.txtKategories.TextChanged += new System.EventHandler(this.txtKategories_TextChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "Schlag&worte";
            // 
            // txtKeywords
            // 
            this.txtKeywords.Location = new System.Drawing.Point(151, 41);
            this.txtKeywords.Multiline = true;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new System.Drawing.Size(562, 65);
            this.txtKeywords.TabIndex = 15;
            this.txtKeywords.TextChanged += new System.EventHandler(this.txtKeywords_TextChanged);
            // 
            // tabDB
            // 
            this.tabDB.Controls.Add(this.cboAufloesung);
            this.tabDB.Controls.Add(this.label8);
            this.tabDB.Controls.Add(this.btnTempPath);
            this.tabDB.Controls.Add(this.label7);
            this.tabDB.Controls.Add(this.txtTempPath);
            this.tabDB.Controls.Add(this.btnGetPixinPath);
            this.tabDB.Controls.Add(this.label4);
            this.tabDB.Controls.Add(this.txtPassword);
            this.tabDB.Controls.Add(this.label3);
            this.tabDB.Controls.Add(this.txtLogin);
            this.tabDB.Controls.Add(this.label1);
            this.tabDB.Controls.Add(this.txtPixin);
            this.tabDB.Location = new System.Drawing.Point(4, 22);
            this.tabDB.Name = "tabDB";
            this.tabDB.Size = new System.Drawing.Size(732, 203);
            this.tabDB.TabIndex = 1;
            this.tabDB.Text = "Datenbankeinstellungen";
            this.tabDB.UseVisualStyleBackColor = true;
            // 
            // cboAufloesung
            // 
            this.cboAufloesung.FormattingEnabled = true;
            this.cboAufloesung.Items.AddRange(new object[] {
            "800x600",
            "1024x768",
            "1280x1024"});
            this.cboAufloesung.Location = new System.Drawing.Point(144, 96);
            this.cboAufloesung.Name = "cboAufloesung";
            this.cboAufloesung.Size = new System.Drawing.Size(121, 21);
            this.cboAufloesung.TabIndex = 20;
            this.cboAufloesung.Text = "1024x768";
            this.cboAufloesung.SelectedIndexChanged += new System.EventHandler(this.cboAufloesung_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(17, 98);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 19;
            this.label8.Text = "&Auflösung";
            // 
            // btnTempPath
            // 
            this.btnTempPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempPath.Location = new System.Drawing.Point(692, 59);
            this.btnTempPath.Name = "btnTempPath";
            this.btnTempPath.Size = new System.Drawing.Size(26, 20);
            this.btnTempPath.TabIndex = 6;
            this.btnTempPath.Text = "...";
            this.btnTempPath.Click += new System.EventHandler(this.btnTempPath_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(17, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 16);
            this.label7.TabIndex = 18;
            this.label7.Text = "&Temp. Verzeichnis";
            // 
            // txtTempPath
            // 
            this.txtTempPath.Location = new System.Drawing.Point(144, 59);
            this.txtTempPath.Name = "txtTempPath";
            this.txtTempPath.Size = new System.Drawing.Size(538, 20);
            this.txtTempPath.TabIndex = 5;
            // 
            // btnGetPixinPath
            // 
            this.btnGetPixinPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetPixinPath.Location = new System.Drawing.Point(692, 26);
            this.btnGetPixinPath.Name = "btnGetPixinPath";
            this.btnGetPixinPath.Size = new System.Drawing.Size(26, 20);
            this.btnGetPixinPath.TabIndex = 2;
            this.btnGetPixinPath.Text = "...";
            this.btnGetPixinPath.Click += new System.EventHandler(this.btnGetPixinPath_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(17, 305);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 14;
            this.label4.Text = "&Passwort";
            this.label4.Visible = false;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(144, 303);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(17, 281);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "&Kennung";
            this.label3.Visible = false;
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(144, 279);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(200, 20);
            this.txtLogin.TabIndex = 3;
            this.txtLogin.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "p&ixin.exe";
            // 
            // txtPixin
            // 
            this.txtPixin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPixin.Location = new System.Drawing.Point(144, 26);
            this.txtPixin.Name = "txtPixin";
            this.txtPixin.Size = new System.Drawing.Size(538, 20);
            this.txtPixin.TabIndex = 1;
            this.txtPixin.Text = "c:\\programme\\mivenia\\pixin.exe";
            // 
            // tabImport
            // 
            this.tabImport.BackColor = System.Drawing.SystemColors.Control;
            this.tabImport.Controls.Add(this.labImportProblemHeader);
            this.tabImport.Controls.Add(this.labImportProblem);
            this.tabImport.Controls.Add(this.pictureBox);
            this.tabImport.Location = new System.Drawing.Point(4, 22);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(732, 203);
            this.tabImport.TabIndex = 2;
            this.tabImport.Text = "Import";
            // 
            // labImportProblemHeader
            // 
            this.labImportProblemHeader.AutoSize = true;
            this.labImportProblemHeader.BackColor = System.Drawing.SystemColors.Control;
            this.labImportProblemHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labImportProblemHeader.Location = new System.Drawing.Point(21, 18);
            this.labImportProblemHeader.Name = "labImportProblemHeader";
            this.labImportProblemHeader.Size = new System.Drawing.Size(332, 20);
            this.labImportProblemHeader.TabIndex = 54;
            this.labImportProblemHeader.Text = "Es kann nicht importiert werden, denn ...";
            // 
            // labImportProblem
            // 
            this.labImportProblem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labImportProblem.BackColor = System.Drawing.SystemColors.Control;
            this.labImportProblem.Location = new System.Drawing.Point(25, 53);
            this.labImportProblem.Name = "labImportProblem";
            this.labImportProblem.Size = new System.Drawing.Size(685, 136);
            this.labImportProblem.TabIndex = 53;
            this.labImportProblem.Text = "label5";
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.Location = new System.Drawing.Point(25, 18);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(685, 171);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 55;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // btnWeiter
            // 
            this.btnWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWeiter.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnWeiter.Location = new System.Drawing.Point(635, 366);
            this.btnWeiter.Name = "btnWeiter";
            this.btnWeiter.Size = new System.Drawing.Size(112, 24);
            this.btnWeiter.TabIndex = 47;
            this.btnWeiter.Text = "&weiter";
            this.btnWeiter.UseVisualStyleBackColor = true;
            this.btnWeiter.Click += new System.EventHandler(this.btnWeiter_Click);
            // 
            // btnZurueck
            // 
            this.btnZurueck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZurueck.BackColor = System.Drawing.Color.Transparent;
            this.btnZurueck.Enabled = false;
            this.btnZurueck.Location = new System.Drawing.Point(506, 366);
            this.btnZurueck.Name = "btnZurueck";
            this.btnZurueck.Size = new System.Drawing.Size(120, 24);
            this.btnZurueck.TabIndex = 48;
            this.btnZurueck.Text = "&zurück";
            this.btnZurueck.UseVisualStyleBackColor = true;
            this.btnZurueck.Click += new System.EventHandler(this.btnZuruck_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.btnAbout);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Location = new System.Drawing.Point(9, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(740, 93);
            this.panel1.TabIndex = 51;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(478, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(255, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 53;
            this.pictureBox1.TabStop = false;
            // 
            // btnAbout
            // 
            this.btnAbout.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Location = new System.Drawing.Point(6, 70);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(16, 16);
            this.btnAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnAbout.TabIndex = 55;
            this.btnAbout.TabStop = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Location = new System.Drawing.Point(28, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(444, 40);
            this.lblDescription.TabIndex = 52;
            this.lblDescription.Text = "label5";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(12, 11);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(76, 25);
            this.lblHeader.TabIndex = 51;
            this.lblHeader.Text = "label5";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_GesamtStatus,
            this.toolStripProgressBar_GesamtStatus,
            this.toolStripStatusLabel_EinzelschrittStatus,
            this.toolStripProgressBarEinzelschrittStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 403);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(756, 22);
            this.statusStrip1.TabIndex = 53;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_GesamtStatus
            // 
            this.toolStripStatusLabel_GesamtStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GesamtStatus.Name = "toolStripStatusLabel_GesamtStatus";
            this.toolStripStatusLabel_GesamtStatus.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel_GesamtStatus.Size = new System.Drawing.Size(218, 17);
            this.toolStripStatusLabel_GesamtStatus.Spring = true;
            this.toolStripStatusLabel_GesamtStatus.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel_GesamtStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar_GesamtStatus
            // 
            this.toolStripProgressBar_GesamtStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar_GesamtStatus.Name = "toolStripProgressBar_GesamtStatus";
            this.toolStripProgressBar_GesamtStatus.Size = new System.Drawing.Size(150, 16);
            // 
            // toolStripStatusLabel_EinzelschrittStatus
            // 
            this.toolStripStatusLabel_EinzelschrittStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_EinzelschrittStatus.Name = "toolStripStatusLabel_EinzelschrittStatus";
            this.toolStripStatusLabel_EinzelschrittStatus.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel_EinzelschrittStatus.Size = new System.Drawing.Size(218, 17);
            this.toolStripStatusLabel_EinzelschrittStatus.Spring = true;
            this.toolStripStatusLabel_EinzelschrittStatus.Text = "toolStripStatusLabel2";
            this.toolStripStatusLabel_EinzelschrittStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBarEinzelschrittStatus
            // 
            this.toolStripProgressBarEinzelschrittStatus.Name = "toolStripProgressBarEinzelschrittStatus";
            this.toolStripProgressBarEinzelschrittStatus.Size = new System.Drawing.Size(150, 16);
            // 
            // labelDateiname
            // 
            this.labelDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDateiname.AutoEllipsis = true;
            this.labelDateiname.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateiname.Location = new System.Drawing.Point(12, 368);
            this.labelDateiname.Name = "labelDateiname";
            this.labelDateiname.Size = new System.Drawing.Size(407, 21);
            this.labelDateiname.TabIndex = 54;
            this.labelDateiname.Text = "Dateiname";
            // 
            // dlgPPT
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(756, 425);
            this.Controls.Add(this.labelDateiname);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnZurueck);
            this.Controls.Add(this.btnWeiter);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgPPT";
            this.Text = "mivenia Powerpoint Importer";
            this.tabControl1.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.tabFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.tabDescription.ResumeLayout(false);
            this.tabDescription.PerformLayout();
            this.tabDB.ResumeLayout(false);
            this.tabDB.PerformLayout();
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container only when called through Dispose, not from a
            // finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Reporting and cancellation must be enabled because ReportProgress and CancelAsync
        /// otherwise throw InvalidOperationException; both workers share one ProgressChanged
        /// handler.
        /// </summary>
        private void InitializeBackgoundWorker_FileWalk()
        {
            backgroundWorker_FileWalk = new System.ComponentModel.BackgroundWorker();
            backgroundWorker_FileWalk.DoWork += new DoWorkEventHandler(backgroundWorker_FileWalk_DoWork);
            backgroundWorker_FileWalk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_FileWalk_RunWorkerCompleted);
            backgroundWorker_FileWalk.WorkerReportsProgress = true;
            backgroundWorker_FileWalk.WorkerSupportsCancellation = true;
            backgroundWorker_FileWalk.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }
        private void InitializeBackgoundWorker_ImportPPT()
        {
            backgroundWorker_ImportPPT = new System.ComponentModel.BackgroundWorker();
            backgroundWorker_ImportPPT.DoWork += new DoWorkEventHandler(backgroundWorker_ImportPPT_DoWork);
            backgroundWorker_ImportPPT.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_ImportPPT_RunWorkerCompleted);
            backgroundWorker_ImportPPT.WorkerReportsProgress = true;
            backgroundWorker_ImportPPT.WorkerSupportsCancellation = true;
            backgroundWorker_ImportPPT.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
        }
        /// <summary>
        /// Runs on a thread-pool thread; the worker is passed on so findPPT can poll
        /// CancellationPending and report progress.
        /// </summary>
        private void backgroundWorker_FileWalk_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            findPPT(worker, e);
        }
        private void backgroundWorker_ImportPPT_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            importPPT(worker, e);
        }
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is always a FortschrittsObjekt in this form. The percentage argument of
            // ReportProgress is ignored here, and bars advance only through PerformStep.
            FortschrittsObjekt fo = (FortschrittsObjekt)e.UserState;

            switch (fo.FoTyp)
            {
                case FortschrittsObjektTyp.StartMessage:
                    Fortschrittsmelder_StartMessage(fo.Typ, fo.Max, fo.Message);
                    break;

                case FortschrittsObjektTyp.StepMessage:
                    Fortschrittsmelder_StepMessage(fo.Typ, fo.Message);
                    break;
		
                case FortschrittsObjektTyp.Stop:
                    Fortschrittsmelder_Stop(fo.Typ);
                    break;

                case FortschrittsObjektTyp.Info:
                    Fortschrittsmelder_Info(fo.Message , fo.Item);
                    break;

                case FortschrittsObjektTyp.ShowSlide:
                    // Loads the JPG exported for the current slide; the message holds its path.
                    pictureBox.Load(fo.Message); 
                    pictureBox.Refresh();
                    break;

                case FortschrittsObjektTyp.CancelImport:
                    // Resets both the search state and the import state: bars hidden, grid
                    // finalised, running-import flag cleared, preview removed, and the caption set
                    // back so the next click starts a new import.
                    Fortschrittsmelder_Stop(FortschrittsmelderTyp.FileWalk);
                    FinishFileWalk();       
                    cleanUpFileFind();
                    Fortschrittsmelder_Stop(FortschrittsmelderTyp.ImportPraes);
                    Fortschrittsmelder_Stop(FortschrittsmelderTyp.ImportSlide);
                    cleanUpImport();
                    pictureBox.Visible = false;
                    pictureBox.Image = null;
                    this.btnWeiter.Text = "&Importieren";
                    break;

                default:
                    break;
            }
        }
        private void backgroundWorker_FileWalk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside DoWork arrives here as e.Error; the grid is finalised
            // even after an error or a cancellation.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);

            FinishFileWalk();       
        }
        private void backgroundWorker_ImportPPT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);

            // Runs after success, cancellation or error alike, so Fertig is set in every case and
            // the next click on the import tab exits.
            cleanUpImport();
            this.btnWeiter.Text = "Fertig";
        }
        #endregion
        #region Verzeichnis analisieren
        /// <summary>
        /// Details der Datei lesen
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private void getFileDetails(string path)
        {
            // All fields are cleared first so that a failed lookup leaves empty values rather than
            // those of the previous file.
            m_strAutor = "";
            m_strThema = "";
            m_strTitel = "";
            m_strDatum = "";
            m_strDateiname = "";
            m_strPfad = "";
            // The whole lookup is inside try and any exception is swallowed, so callers carry on
            // with whatever was filled before the failure.
            try
            {
                Pfad = path;
                Dateiname = Path.GetFileName(path);
                // Reads shell detail columns of the file in its folder; columns 3, 9, 10 and 11
                // are the ones this code stores as date, author, title and subject.
                ShellClass sh = new ShellClass();
                Folder f = sh.NameSpace(Path.GetDirectoryName(path));
                FolderItem fi = f.ParseName(Dateiname);

                m_strDatum = f.GetDetailsOf(fi, 3);
                // Keeps the first ten characters. A shorter value throws, which leaves the full
                // date text in place and the remaining fields empty.
                m_strDatum = m_strDatum.Substring(0, 10);

                m_strAutor = f.GetDetailsOf(fi, 9);
                // A value containing spaces becomes comma-separated, for example A B C gives
                // A,B,C; a value without any space is dropped entirely.
                if (m_strAutor.IndexOf(" ") != -1)
                {
                    m_strAutor = m_strAutor.Replace(" ", ",");
                }
                else
                {
                    m_strAutor = "";
                }
                m_strTitel = f.GetDetailsOf(fi, 10);
                m_strThema = f.GetDetailsOf(fi, 11);
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch
            {
            }
        }

        private void getConfig()
        {
            // Reads the temp and pixin.exe keys from the application configuration; a missing key
            // gives null, which leaves the text box empty.
            txtTempPath.Text = System.Configuration.ConfigurationSettings.AppSettings["temp"];
            txtPixin.Text = System.Configuration.ConfigurationSettings.AppSettings["pixin.exe"];
            
        }

        private void fileCount(BackgroundWorker worker)
        {
            // Recursive first pass that counts .ppt files without opening them, so findPPT knows
            // the total before the second pass. Any exception silently ends counting for this
            // directory and its remaining subdirectories.
            try
            {
                // A three-letter extension pattern in Directory.GetFiles also matches longer
                // extensions that start with it, such as .pptx.
                string[] files = Directory.GetFiles(m_fileCountPath, "*.ppt");
                string[] dirs = Directory.GetDirectories(m_fileCountPath);

                m_countFiles += files.Length;

                FortschrittsObjekt dlgPPTinfo = new FortschrittsObjekt("Scanne Verzeichnisse ...", "");
                worker.ReportProgress(0, dlgPPTinfo);

                foreach (string dir in dirs)
                {
                    if (worker.CancellationPending)
                        return;

                    // The shared field is set before recursing because fileCount takes its
                    // directory from m_fileCountPath rather than from a parameter.
                    m_fileCountPath = dir;

                    // Shows the path relative to the root; for example, root c:\data and directory
                    // c:\data\a show as \a.
                    FortschrittsObjekt fo = new FortschrittsObjekt("Scanne Verzeichnisse ...", m_fileCountPath.Substring(m_rootpath.Length));
                    worker.ReportProgress(0, fo);

                    fileCount(worker);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
            }
        }
        private void FinishFileWalk()
        {
            
            // Runs on the UI thread from RunWorkerCompleted or from the CancelImport message. It
            // resizes the columns, blocks new rows and restores the search button.
            grid.AutosizeTable();

            grid.AllowNew(false);

            grid.Refresh();

                    // button state
            cleanUpFileFind();

            btnSearch.Text = "Präsentationen &suchen";
        }
        private void PrepareFileWalk()
        {
            // Runs on the UI thread through Invoke from findPPT, between the counting pass and the
            // walking pass.
            grid.UnSelect();

            grid.AllowNew(false);
        }

        private void  fileWalk(BackgroundWorker worker, string path)
        {
            // Listed outside the try. A failure on the root reaches findPPT and then e.Error; a
            // failure on a subdirectory is caught by the parent call, which shows it and stops its
            // own remaining subdirectories.
            string[] files = Directory.GetFiles(path, "*.ppt");
            try
            {
                foreach (string file in files)
                {
                    if (worker.CancellationPending)
                        return;
                    // Incremented before the duplicate check, so every file, new or already
                    // listed, advances the counter.
                    m_key++;

                    getFileDetails(file);

                            // fortschritt anzeigen
                    FortschrittsObjekt fo_StepMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StepMessage, FortschrittsmelderTyp.FileWalk, m_countFiles, path.Substring(m_rootpath.Length));
                    // For example, the 3rd of 12 files gives 3/12*100 = 25. The value is only
                    // informational, since the handler steps the bar once per message.
                    int progress = (int)(((float)m_key / (float)m_countFiles) * 100);
                    worker.ReportProgress(progress, fo_StepMsg);


                    // neue Datei
                    if (m_Files.Contains(Pfad) == false)
                    {
                        // Paths already in m_Files are skipped, so searching the same root twice
                        // adds no duplicate rows.
                        m_Files[Pfad] = "ok";
                        DataRow R = null;
                        try
                        {
                            // Rows are built on the UI thread through Invoke because the grid's
                            // table is bound to the control; the delegate reads the metadata
                            // fields while the worker waits.
                            this.Invoke(new MethodInvoker(delegate
                            {
                                R = MyGrid.NewRow(m_key.ToString());

                                R[MyGrid.IMPORT] = true;
                                R[MyGrid.VERZEICHNIS] = Pfad;
                                R[MyGrid.DATEI] = Dateiname;
                                R[MyGrid.AUTOR] = Autor;
                                R[MyGrid.DATUM] = Datum;
                                R[MyGrid.TITEL] = Titel;
                                R[MyGrid.THEMA] = Thema;
                            }));
                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                            // On thread abort the half-built row is removed before the exception
                            // propagates.
                            MyGrid.Tabelle.Rows.Remove(R);
                            throw;
                        }
                    }
                }

                // Subdirectories are walked after this directory's files, depth first, in the
                // order GetDirectories returns them.
                string[] subdirs = Directory.GetDirectories(path);
                foreach (string subdir in subdirs)
                {
                    fileWalk(worker, subdir);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Es ist ein Fehler beim Dateizugriff aufgetreten");
            }
        }
        /// <summary>
        /// Liste mit dem Gridview befüllen
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        private void findPPT(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // A cancel requested before the start sets e.Cancel so RunWorkerCompleted sees a
            // cancelled run.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            
            //===> Grid initialisieren
            m_countFiles = 0;
            // The first pass counts files to fix the bar maximum; the second pass walks the tree
            // and adds the rows.
            m_fileCountPath = m_rootpath;
            fileCount(worker);
            this.Invoke(new MethodInvoker(PrepareFileWalk));

                // totale Größe des FortschrittsBalken
            FortschrittsObjekt fo_StartMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StartMessage, FortschrittsmelderTyp.FileWalk, m_countFiles, "Präsentationen: " + m_countFiles.ToString());
            // For example, 12 files give the overall bar a Maximum of 12 and the text
            // Präsentationen: 12.
            worker.ReportProgress(0, fo_StartMsg);

            fileWalk(worker, m_rootpath);
        }
        #endregion 
        #region Import
        /// <summary>
        /// Called with the values from the login dialog. Both values must be non-empty, and a
        /// ConnectToDB result of 0 counts as success; any exception is shown through its inner
        /// exception and then rethrown.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            _user = user;
            _pass = pass;
            _bAuthenticated = false;
            if(_user.Length > 0 && _pass.Length > 0)
            {
                try
                {
                    if(mivenia.mivenia32.ConnectToDB(_user, _pass) == 0)
                    {
                        _bAuthenticated  = true;
                    }
                    else
                    {
                        MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.InnerException.Message);
                    throw;
                }
            }
            else
            {
                MessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Copied even on failure into the hidden boxes that later feed the import checks and
            // the command line.
            txtLogin.Text = _user;
            txtPassword.Text = _pass;
        }
        private void importPPT(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // anzahl zu importierender Dokumente zählen
            int numToImport = 0;
            // The first loop counts the rows with IMPORT set, which gives the maximum of the
            // overall bar.
            foreach (DataRow row in MyGrid.Tabelle.Rows)
            {
                bool import = (bool)row[MyGrid.IMPORT];
                if (import)
                {
                    numToImport++;
                }
            }
            
            // total size of progress bar
            FortschrittsObjekt fo_StartMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StartMessage, FortschrittsmelderTyp.FileWalk, numToImport, "");
            // Uses FileWalk, which drives the same overall bar as ImportPraes.
            worker.ReportProgress(0, fo_StartMsg);

            int counter = 0;
            foreach (DataRow row in MyGrid.Tabelle.Rows)
            {
                counter++;
                bool import = (bool)row[MyGrid.IMPORT];

                if (import)
                {
                    // VERZEICHNIS holds the full file path set by fileWalk, and that path is what
                    // importPPTFile opens.
                    string sufile = row[MyGrid.VERZEICHNIS].ToString();

                    FortschrittsObjekt fo_StepMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StepMessage, FortschrittsmelderTyp.FileWalk, numToImport, sufile);
                    int progress = (int)(((float)counter / (float)numToImport) * 100);
                    worker.ReportProgress(progress, fo_StepMsg);

                    // Presentations are imported one after another on this worker thread, all
                    // through the shared PowerPoint instance.
                    importPPTFile(worker, sufile, m_appPowerpoint);
                }
            }
        }
        /// <summary>
        /// Anführungszeichen in Werten für die pixin-Kommandozeile ersetzen
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ArgValue(string value)
        {
            // Null becomes empty and double quotes become single quotes, so the value stays inside
            // the quotes that surround it on the command line; for example, Q"1 becomes Q'1.
            if (value == null)
                return "";
            return value.Replace("\"", "'");
        }
        //============> PPT import
        private void importPPTFile(BackgroundWorker worker, string path, PPT._Application app)
        {
            // Any exception, from opening the file to running the program, is shown and ends this
            // presentation; importPPT then continues with the next row.
            try
            {
                if (worker.CancellationPending)
                    return;

                // Refreshes Titel, Thema, Dateiname, Datum, Autor and Pfad for this file; every
                // slide's command line uses them.
                getFileDetails(path);

                // Opened with ReadOnly false, Untitled true and WithWindow false, so no PowerPoint
                // window appears.
                PPT.Presentation pre = app.Presentations.Open(path, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
                PPT.Slides dias = pre.Slides;

                // Sets the per-slide bar to the number of slides in this presentation.
                FortschrittsObjekt fo_StartMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StartMessage, FortschrittsmelderTyp.ImportSlide, dias.Count, "");
                worker.ReportProgress(0, fo_StartMsg);

                //===>Folien bearbeiten
                for (int i = 1; i <= dias.Count; i++)
                {
                    // Slide indices start at 1, as in PowerPoint's collections; cancellation is
                    // checked before each slide.
                    if (worker.CancellationPending)
                        return;

                    //===> export in JPG        
                    string tempFile = m_strTxtTempPath + "\\s" + i.ToString() + ".jpg";
                    // The temp file is named only by slide index, for example s3.jpg, so each
                    // presentation reuses the names of the previous one. The target path doubles
                    // every backslash, so C:\tmp\s3.jpg becomes C:\\tmp\\s3.jpg.
                    string targetFile = tempFile.Replace("\\", "\\\\");

                    PPT.Slide dia = dias[i];
                    string title = "";

                    //===> Titel aus dem Dia lesen
                    try
                    {
                        // A slide without a title shape, or whose title cannot be read, keeps an
                        // empty title.
                        if (dia.Shapes.HasTitle .Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                        {
                            title = dia.Shapes.Title.TextFrame.TextRange.Text;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    FortschrittsObjekt fo_StepMsg = new FortschrittsObjekt(FortschrittsObjektTyp.StepMessage, FortschrittsmelderTyp.ImportSlide, dias.Count, "Folie " + i.ToString() + "/" + dias.Count.ToString() + " - " + title);
                    int progress = (int)(((float)i / (float)dias.Count) * 100);
                    worker.ReportProgress(progress, fo_StepMsg);
                    
                    // Writes the JPG at the chosen resolution before the preview and the external
                    // program read it.
                    dia.Export(tempFile, "JPG", m_SlideWidth, m_SlideHeight);

                    //Schlagworte und Kategorien suchen und mit der Tabelle verbinden
                    m_strKeywords = m_strKeywords.Trim();
                    m_strKategories = m_strKategories.Trim();

                    //==> Metadaten zusammenstellen
                    string options = "-s \"" + ArgValue(Titel) + "," + ArgValue(Thema) + "," + ArgValue(Dateiname);
                    // With title T, subject S, file a.ppt and keywords k1,k2 this yields -s
                    // "T,S,a.ppt,k1,k2"; without keywords the list ends after the file name.
                    if (m_strKeywords.Length > 0)
                    {
                        options += "," + ArgValue(m_strKeywords);
                    }
                    options += "\"";
                    options += (" -d \"" + ArgValue(Datum) + "\"");

                    // The category list always starts with Präsentation, followed by the user's
                    // categories when there are any.
                    options += " -k \"Präsentation";

                    if (m_strKategories.Length > 0)
                    {
                        options += "," + ArgValue(m_strKategories);
                    }
                    options += "\"";
                    
                    options += (" -f \"" + targetFile + "\"");
                    

                    // Sent after the export so the file already exists when the UI thread loads
                    // it.
                    FortschrittsObjekt fo_ShowSlide = new FortschrittsObjekt(FortschrittsObjektTyp.ShowSlide, FortschrittsmelderTyp.ImportSlide, dias.Count, targetFile);
                    worker.ReportProgress(progress, fo_ShowSlide);
                    
                    // Autor is not quoted; getFileDetails has already replaced its spaces with
                    // commas, so it forms a single argument.
                    if (Autor.Length > 0)
                    {
                        options += " -c " + ArgValue(Autor);
                    }

                    // For example, path c:\p\a.ppt, slide 2 and title Intro give -t "c:\p\a.ppt -
                    // Folie 2: Intro".
                    options += (" -t \"" + ArgValue(Pfad) + " - Folie " + i.ToString() + ":");
                    if (title.Length > 0)
                    {
                        options += " " + ArgValue(title);
                    }
                    options += "\"";

                    // PixIn starten
                    ProcessStartInfo CmdInfo = new ProcessStartInfo(m_strPixin," -U " + m_strLogin + " -P " + m_strPassword + " -q y -M -T " + options);
                    // The program runs with a hidden window. WaitForExit keeps the work strictly
                    // one slide at a time, so the next export starts only after the program has
                    // finished.
                    CmdInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process p = Process.Start(CmdInfo);
                    
                    p.WaitForExit();
                    // A non-zero exit code stops the whole import through cancelImport; the slide
                    // loop then ends at its next CancellationPending check.
                    if (p.ExitCode != 0)
                    {
                        cancelImport(worker);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void cancelImport(BackgroundWorker worker)
        {
            // Sends CancelImport so the UI resets, then requests cancellation of the import
            // worker; btnWeiter_Click also calls this from the UI thread, passing the same worker.
            FortschrittsObjekt cancel = new FortschrittsObjekt(FortschrittsObjektTyp.CancelImport, FortschrittsmelderTyp.ImportSlide, 0, "");
            worker.ReportProgress(100, cancel);
            backgroundWorker_ImportPPT.CancelAsync();
        }
        #endregion
        #region managing method
        private void doImportPraesentationen()
        {
            // Copies the settings into fields before the worker starts, so the worker reads fixed
            // values.
            m_strPassword = txtPassword.Text;
            m_strPixin = txtPixin.Text;
            m_strLogin = txtLogin.Text;
            m_strTxtTempPath = txtTempPath.Text;
            ImportStatus.Praesentationen = false;
            // RunWorkerAsync returns at once. cleanUpImport then only hides the bars and resets
            // the flag, which btnWeiter_Click sets again after this method returns.
            backgroundWorker_ImportPPT.RunWorkerAsync();
            cleanUpImport();
        }
        #endregion

        private void cboAufloesung_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any text outside the three listed sizes keeps the previous size.
            switch (cboAufloesung.Text)
            {
                case "800x600":
                    m_SlideWidth = 800;
                    m_SlideHeight = 600;
                    break;
                case "1024x768":
                    m_SlideWidth = 1024;
                    m_SlideHeight = 768;
                    break;
                case "1280x1024":
                    m_SlideWidth = 1280;
                    m_SlideHeight = 1024;
                    break;
                default:
                    break;
            };
        }

        private void NetworkChange_NetworkAvailabilityChanged(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
        {
            IsOnline = e.IsAvailable;
        }

        private void txtKeywords_TextChanged(object sender, System.EventArgs e)
        {
            // Stored untrimmed; importPPTFile trims it before each slide.
            m_strKeywords = txtKeywords.Text;
        }

        private void txtKategories_TextChanged(object sender, System.EventArgs e)
        {
            m_strKategories = txtKategories.Text;
        }
        #region AboutDlg

        private void btnAbout_Click(object sender, System.EventArgs e)
        {
            // Passes the last known network state to the about box.
            DlgAboutBox frmAbout = new DlgAboutBox(IsOnline);
            frmAbout.ShowDialog();
        }
        #endregion

        /// <summary>
        /// interne Struktur für die Behandlung von Importproblemen
        /// </summary>
        private class ImportProblem
        {
            /// <summary>
            /// Default texts that the setters restore whenever a check fails.
            /// </summary>
            private string m_strPraesDelault;
            private string m_strDBKennungDelault;
            private string m_strDBPasswortDelault;
            private string m_strDBPixinDelault;
            private string m_strDBTempDelault;
            /// <summary>
            /// Current messages: empty while the check holds, the default text while it fails.
            /// </summary>
            private string m_strPraes;
            private string m_strDBKennung;
            private string m_strDBPasswort;
            private string m_strDBPxin;
            private string m_strDBTemp;
            /// <summary>
            /// Results of the five checks; all of them start out false.
            /// </summary>
            private bool m_bPraes;
            private bool m_bDBKennung;
            private bool m_bDBPasswort;
            private bool m_bDBPxin;
            private bool m_bDBTemp;
            /// <summary>
            /// Running-import flag written by the CanImport setter; true means no import is in
            /// progress.
            /// </summary>
            private bool m_bImport;

            /// <summary>
            /// Every check starts unmet except m_bImport, so CanImport stays false until each check
            /// has been set to true.
            /// </summary>
            public ImportProblem()
            {
                m_strPraes = m_strPraesDelault = "Es wurde noch keine Präsentation zum Import ausgewählt.";
                m_bPraes = false;
                m_strDBKennung = m_strDBKennungDelault = "Es wurde keine Kennung zur Verbindung mit der Bilddatenbank angegeben.";
                m_bDBKennung = false;
                m_strDBPasswort = m_strDBPasswortDelault = "Es wurde kein Passwort zur Verbindung mit der Bilddatenbank angegeben.";
                m_bDBPasswort = false;
                m_strDBTemp = m_strDBTempDelault="Es wurde kein gültiges temporäres Verzeichnis angegeben.";
                m_bDBTemp = false;
                m_strDBPxin = m_strDBPixinDelault = "Es wurde kein gültiger Pfad für pixin.exe angegeben.";
                m_bDBPxin = false;
                m_bImport = true;
            }

            public bool Praesentationen
            {
                get { return m_bPraes; }
                set 
                { 
                    // Each setter keeps the flag and the message paired: false restores the
                    // default text, and true clears it.
                    m_bPraes = value;
                    if(!value)
                    {
                        m_strPraes = m_strPraesDelault;
                    }
                    else
                    {
                        m_strPraes = "";
                    }
                }
            }
            public bool Kennung
            {
                get { return m_bDBKennung; }
                set 
                { 
                    m_bDBKennung = value;
                    if(!value)
                    {
                        m_strDBKennung = m_strDBKennungDelault;
                    }
                    else
                    {
                        m_strDBKennung = "";
                    }
                }
            }
            public bool Passwort
            {
                get { return m_bDBPasswort; }
                set 
                { 
                    m_bDBPasswort = value;
                    if(!value)
                    {
                        m_strDBPasswort = m_strDBPasswortDelault;
                    }
                    else
                    {
                        m_strDBPasswort = "";
                    }
                }
            }
            public bool TempVerzeichnis
            {
                get { return m_bDBTemp; }
                set 
                { 
                    m_bDBTemp = value;
                    if(!value)
                    {
                        m_strDBTemp = m_strDBTempDelault;
                    }
                    else
                    {
                        m_strDBTemp = "";
                    }
                }
            }
            public bool Pixin
            {
                get { return m_bDBPxin; }
                set 
                { 
                    m_bDBPxin = value;
                    if(!value)
                    {
                        m_strDBPxin = m_strDBPixinDelault;
                    }
                    else
                    {
                        m_strDBPxin = "";
                    }
                }
            }
            public bool CanImport
            {
                get 
                {
                    // Getter and setter use different state. Reading combines all five checks with
                    // m_bImport, but writing changes only m_bImport, so setting true yields true
                    // only if every check already holds.
                    if (this.m_bDBPxin && this.m_bDBTemp &&
                        this.m_bPraes &&
                        this.m_bDBKennung && this.m_bDBPasswort &&
                        this.m_bImport)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                set { m_bImport = value; }
            }
            /// <summary>
            /// Fehlermeldungen in Label ausgeben
            /// </summary>
            /// <param name="lbl"></param>
            public void FormatLabel(ref Label lbl)
            {
                if (CanImport)
                {
                    lbl.Visible = false;
                }
                else
                {
                    lbl.Visible = true;
                    lbl.Text = "";
                    // The selection line is assigned and the others are appended, each ending in a
                    // newline; for example, a missing temp path and a missing password give two
                    // lines.
                    if (!this.m_bPraes) lbl.Text = m_strPraes + "\n";
                    if (!this.m_bDBTemp) lbl.Text += m_strDBTemp + "\n";
                    if (!this.m_bDBPxin) lbl.Text += m_strDBPxin + "\n";
                    if (!this.m_bDBKennung) lbl.Text += m_strDBKennung + "\n";
                    if (!this.m_bDBPasswort) lbl.Text += m_strDBPasswort + "\n";
                }
            }
        }
    }
}
