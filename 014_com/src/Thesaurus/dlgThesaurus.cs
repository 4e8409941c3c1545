/*
 * Imports a delimited text file into the mivenia thesaurus, either as tree relations between
 * neighbouring columns or as synonym links between every pair of columns, for one of three term
 * families (keywords, places, categories). The file is first read on a BackgroundWorker to count
 * its lines and show a tab-separated preview. That worker's completion enables the six import
 * buttons, each of which reconnects through mivenia32 and starts its own BackgroundWorker. The
 * workers share the file path, separator, encoding and line count held in fields, and reach the
 * controls only through the BeginInvoke helpers. On load the form keeps showing an authentication
 * dialog until Authenticate succeeds or the user cancels.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using System.Net.NetworkInformation;
using System.Windows.Forms;
using mivenia;


namespace Thesaurus
{
  public partial class dlgThesaurus : Form
  {
      /// <summary>
      /// Selects which family of mivenia32 calls ReadBaum and ReadSynonyme make.
      /// </summary>
      private enum Ordnungsbegriff {Orte, Schlagworte, Kategorien};
      
     
        /// <summary>
        /// Column separator; txtSeparator_TextChanged keeps it exactly one character long, and the
        /// readers split on its first character.
        /// </summary>
        private string _Seperator = ";";
        /// <summary>
        /// Encoding used by all three file readers; cbEncoding_SelectedIndexChanged replaces it.
        /// </summary>
        private System.Text.Encoding _encoding = System.Text.Encoding.UTF7;
        /// <summary>
        /// One worker per action: the preview read, then a synonym worker and a tree worker for
        /// each of the three term families.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _threadReadFile = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadWortSynoyme = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadWortBaum = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadKategorieSynoyme = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadKategorieBaum = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadOrtSynoyme = new BackgroundWorker();
        private System.ComponentModel.BackgroundWorker _threadReadOrtBaum = new BackgroundWorker();

        /// <summary>
        /// Credentials stored by Authenticate and passed again to mivenia32.ConnectToDB on every
        /// import button click.
        /// </summary>
        private string _user = "";
        private string _pass = "";

        
        /// <summary>
        /// Set by btnOpenFile_Click; every reader reopens this path rather than reusing the preview
        /// text.
        /// </summary>
        private string _ReadFilePath;
        /// <summary>
        /// Line count from the first pass of _threadReadFile_DoWork; ReadBaum and ReadSynonyme use
        /// it as the progress maximum.
        /// </summary>
        private Int32 _countLines;
        /// <summary>
        /// True once a preview has been loaded, so an encoding change knows to re-read the file.
        /// </summary>
        private bool _bFileVisible;

        /// <summary>
        /// Set only by Authenticate; dlgThesaurus_Load keeps showing the authentication dialog
        /// while it is false.
        /// </summary>
        private bool _bAuthenticated = false;
        
        #region "Constructors="
        /// <summary>
        /// Wires every worker to its DoWork and RunWorkerCompleted handlers; all of them allow
        /// cancellation, which btnAbbrechen_Click relies on.
        /// </summary>
        public dlgThesaurus()
        {
            InitializeComponent();

            _threadReadFile.DoWork += new DoWorkEventHandler(_threadReadFile_DoWork);
            _threadReadFile.WorkerSupportsCancellation = true;
            _threadReadFile.WorkerReportsProgress = true;
            _threadReadFile.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadFile_RunWorkerCompleted);

            _threadReadWortSynoyme.DoWork += new DoWorkEventHandler(_threadReadWortSynonyme);
            _threadReadWortSynoyme.WorkerSupportsCancellation = true;
            _threadReadWortSynoyme.WorkerReportsProgress = true;
            _threadReadWortSynoyme.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadWortSynonyme_RunWorkerCompleted);

            _threadReadWortBaum.DoWork  += new DoWorkEventHandler(_threadReadWortbaum);
            _threadReadWortBaum.WorkerSupportsCancellation = true;
            _threadReadWortBaum.WorkerReportsProgress = true;
            _threadReadWortBaum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadWortBaum_RunWorkerCompleted);

            _threadReadKategorieSynoyme.DoWork += new DoWorkEventHandler(_threadReadKategorieSynoyme_DoWork);
            _threadReadKategorieSynoyme.WorkerSupportsCancellation = true;
            _threadReadKategorieSynoyme.WorkerReportsProgress = true;
            _threadReadKategorieSynoyme.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadKategorieSynoyme_RunWorkerCompleted);

            _threadReadKategorieBaum.DoWork += new DoWorkEventHandler(_threadReadKategorieBaum_DoWork);
            _threadReadKategorieBaum.WorkerSupportsCancellation = true;
            _threadReadKategorieBaum.WorkerReportsProgress = true;
            _threadReadKategorieBaum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadKategorieBaum_RunWorkerCompleted);

            _threadReadOrtSynoyme.DoWork += new DoWorkEventHandler(_threadReadOrtSynoyme_DoWork);
            _threadReadOrtSynoyme.WorkerSupportsCancellation = true;
            _threadReadOrtSynoyme.WorkerReportsProgress = true;
            _threadReadOrtSynoyme.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadOrtSynoyme_RunWorkerCompleted);

            _threadReadOrtBaum.DoWork += new DoWorkEventHandler(_threadReadOrtBaum_DoWork);
            _threadReadOrtBaum.WorkerSupportsCancellation = true;
            _threadReadOrtBaum.WorkerReportsProgress = true;
            _threadReadOrtBaum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_threadReadOrtBaum_RunWorkerCompleted);

            // Tooltips and the Load handler are attached here; the authentication prompt and the
            // disabling of the import buttons happen in Load, after this constructor has run.
            ApplyToolTips();
            this.Load += new EventHandler(dlgThesaurus_Load);
        }
        #endregion

       #region "Backgroundworker"

       /// <summary>
       /// Shared cancellation check for all workers: setting e.Cancel makes RunWorkerCompleted
       /// report Cancelled, so the completion handlers skip the success message, and the true
       /// result tells the caller to return at once.
       /// </summary>
       private bool CheckUserCancelation(Object sender, DoWorkEventArgs e)
       {
           BackgroundWorker worker = sender as BackgroundWorker;

           if (worker.CancellationPending == true)
           {
               e.Cancel = true;
               return (true);
           }

           return(false);
       }

        /// <summary>
        /// liest Datei in richtiger Reihenfolge ein und erstellt die Knoten im Baum
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="beg"></param>
       private void ReadBaum(object sender, DoWorkEventArgs e, Ordnungsbegriff beg)
       {
           // A cancel requested before the worker got going stops it before the file is opened.
           if (CheckUserCancelation(sender, e))
               return;

           // Sets the bar to one block per line; SetStep below advances it by one step per line
           // read, and a count of zero switches the bar to marquee.
           SetProgressMax(_countLines);

           try
           {
               // FileShare.ReadWrite lets the file be opened even while another program has it
               // open for writing.
               using (FileStream SourceStream = new FileStream(_ReadFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
               {
                   using (StreamReader sr = new StreamReader(SourceStream, _encoding))
                   {
                       string line;

                       // Cancellation is checked once per line, so a cancel takes effect before
                       // the next line's mivenia32 calls.
                       while ((line = sr.ReadLine()) != null)
                       {
                           if (CheckUserCancelation(sender, e))
                               return;

                           // Quotes are dropped everywhere in the line, not only around fields, so
                           // quoted values lose their quotes before splitting.
                           line = line.Replace("\"", "");

                           //2 mal Trennzeichen gefolgt durch Trennzeichen zu einfach machen
                           do
                           {
                               // Replace works on non-overlapping matches, so the loop is needed
                               // for longer runs: "A;;;B" becomes "A;;B" on the first pass and
                               // "A;B" on the second.
                               line = line.Replace(_Seperator + _Seperator, _Seperator);
                           }
                           while (line.Contains(_Seperator + _Seperator));

                           // After collapsing, only a leading or trailing separator can still
                           // yield an empty part, and those are skipped below.
                           string[] parts = line.Split(_Seperator[0]);

                           // A line with a single column produces no relation, but it still
                           // advances the progress bar through SetStep.
                           if (parts.Length > 1)
                           {
                               // Walks the columns left to right, linking each non-empty column to
                               // the last distinct one before it; for "A;B;B;C" the calls get (B,
                               // A) and (C, B), and the repeated B is skipped.
                               string partpred = "";
                               foreach (string part in parts)
                               {
                                   if (part.Length > 0)
                                   {
                                       // The first non-empty column only seeds partpred; relations
                                       // start from the second one.
                                       if (partpred.Length == 0)
                                           partpred = part;
                                       else
                                           if (!partpred.Equals(part))
                                           {
                                               // Shows the relation on the label; SetStep below
                                               // clears the label again at the end of each line.
                                               SetText(partpred + "-> " + part);

                                               // Arguments go in the order (current column,
                                               // preceding column) for each of the three families.
                                               switch (beg)
                                               {
                                                   case Ordnungsbegriff.Schlagworte:
                                                       mivenia32.WortBaum(part, partpred);
                                                       break;

                                                   case Ordnungsbegriff.Orte:
                                                       mivenia32.OrtBaum(part, partpred);
                                                       break;

                                                   case Ordnungsbegriff.Kategorien:
                                                       mivenia32.KategorieBaum(part, partpred);
                                                       break;
                                               }

                                               // Moving partpred forward makes the relations a
                                               // chain from column to column, not a fan from the
                                               // first column.
                                               partpred = part;
                                           }
                                   }
                               }
                           }

                           // Advances the progress bar by one step and, on the first line, shows
                           // the progress controls if they are hidden.
                           SetStep("");
                       }
                   }
               }

           }
           catch (Exception f)
           {
               // Any exception, including one from a mivenia32 call, ends the whole run here. The
               // lines before it have already been processed.
               e.Result = false;
               MessageBox.Show("Die Datei \n" + _ReadFilePath + "\nkontte nicht geöffnet werden.\n\n" + f.Message, "Problem beim Datei Öffnen");
           }
       }

        /// <summary>
        /// Legt Synomene Beziehungen zwischen den Begriffen ab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="beg"></param>
       private void ReadSynonyme(object sender, DoWorkEventArgs e, Ordnungsbegriff beg)
       {
           // Same setup as ReadBaum: early cancel check and a progress maximum of one step per
           // line.
           if (CheckUserCancelation(sender, e))
               return;

           SetProgressMax(_countLines);

           try
           {
               using (FileStream SourceStream = new FileStream(_ReadFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
               {
                   using (StreamReader sr = new StreamReader(SourceStream, _encoding))
                   {
                       string line;

                       while ((line = sr.ReadLine()) != null)
                       {
                           if (CheckUserCancelation(sender, e))
                               return;

                           //Anführungszeichen entfernen
                           line = line.Replace("\"", "");


                           //2 mal Trennzeichen gefolgt durch Trennzeichen zu einfach machen
                           do
                           {
                               line = line.Replace(_Seperator + _Seperator, _Seperator); //2 mal Trennzeichen 
                           }
                           while (line.Contains(_Seperator + _Seperator));

                           // Same cleanup as ReadBaum: quotes removed, repeated separators
                           // collapsed, split on the separator's first character.
                           string[] parts = line.Split(_Seperator[0]);

                           if (parts.Length > 1)
                           {
                               // Links every pair of non-empty columns with i < j, so n columns
                               // give n·(n−1)/2 calls: "A;B;C" gives (A,B), (A,C) and (B,C).
                               // Unlike ReadBaum, equal values in different columns are not
                               // filtered.
                               for (int i = 0; i < parts.Length; i++)
                               {
                                   string part = parts[i];

                                   if (part.Length > 0)
                                   {
                                       for (int j = i + 1; j < parts.Length; j++)
                                       {
                                           string collgue = parts[j];

                                           if (collgue.Length > 0)
                                           {
                                               // Label shows each pair as it is sent; with many
                                               // columns per line this runs once per pair.
                                               SetText(part + "-> " + collgue);

                                               switch (beg)
                                               {
                                                   case Ordnungsbegriff.Schlagworte:
                                                       mivenia32.WortConnect(part, collgue);
                                                       break;

                                                   case Ordnungsbegriff.Orte:
                                                       mivenia32.OrtConnect(part, collgue);
                                                       break;

                                                   case Ordnungsbegriff.Kategorien:
                                                       mivenia32.KategorieConnect(part, collgue);
                                                       break;
                                               }
                                           }
                                       }
                                   }
                               }
                           }

                           // One progress step per line, whatever the number of pairs it produced.
                           SetStep("");
                       }
                   }
               }
           }
           catch (Exception f)
           {
               // A non-null Result makes the completion handler skip the success message; pairs
               // sent before the failure stay written.
               e.Result = false;
               MessageBox.Show("Die Datei \n" + _ReadFilePath + "\nkontte nicht geöffnet werden.\n\n" + f.Message, "Problem beim Datei Öffnen");
           }
       }

       /// <summary>
       /// Reads the file twice: the first pass only counts lines for the progress maximum, the
       /// second builds the preview text.
       /// </summary>
       private void _threadReadFile_DoWork(object sender, DoWorkEventArgs e)
       {
           if (CheckUserCancelation(sender, e))
               return;
           
           // Reset before counting, so a re-read after an encoding change starts from zero.
           _countLines = 0;

           try
           {
               String line;

               //beim ersten einlesen des Menge an Zeilen bestimmen
               using (FileStream SourceStream = new FileStream(_ReadFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
               {
                   using (StreamReader sr = new StreamReader(SourceStream, _encoding))
                   {
                       while ((line = sr.ReadLine()) != null)
                       {
                           if (CheckUserCancelation(sender, e))
                               return;

                           _countLines++;
                       }
                   }
               }

               // Queued with BeginInvoke before SetStep, so the maximum is in place before the
               // first step is performed.
               SetProgressMax(_countLines);
               // SetStep also makes the progress controls visible, since the open-file path does
               // not call ShowProgress itself.
               SetStep("Lese Datei");

               
               // count tracks lines read in the second pass and drives the bar through IncStep.
               int count = 0;
               String buffer = "";

               using (FileStream SourceStream = new FileStream(_ReadFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
               {
                   using (StreamReader sr = new StreamReader(SourceStream, _encoding))
                   {
                       while ((line = sr.ReadLine()) != null)
                       {
                           if (CheckUserCancelation(sender, e))
                               return;

                           count++;
                           //replacements vor dem buffern passen schon so. Die arbeiten schon sehr schnell
                           line = line.Replace("\"", "");
                           // Each separator becomes a tab for display; repeated separators are not
                           // collapsed here, so empty columns appear as consecutive tabs.
                           line = line.Replace(_Seperator, "\t");
                           line = line.Trim(); 
                           // Every line is prefixed with a newline, so the buffer starts with one;
                           // for lines "a;b" and "c" it is NewLine + "a\tb" + NewLine + "c".
                           buffer = buffer + System.Environment.NewLine + line;

                           // Updates the bar only every tenth line, setting its value to the
                           // absolute count rather than stepping.
                           if (count % 10 == 0)
                               IncStep(count);
                       }
                   }
               }

               // The whole preview is handed to the text box in one marshalled call after the file
               // has been read.
               AddLine(buffer);
               
           }
           catch (Exception f)
           {
               // No Result is set here; the completion handler enables the import buttons without
               // checking how the read ended.
               MessageBox.Show("Die Datei \n" + _ReadFilePath + "\nkontte nicht geöffnet werden.\n\n" + f.Message, "Problem beim Datei Öffnen");
           }
       }

       /// <summary>
       /// Runs on the UI thread after the preview read, whether it finished, failed or was
       /// cancelled, and enables the six import buttons.
       /// </summary>
       private void _threadReadFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
       {
           HideProgress();
           EnableButtons(true);
           _bFileVisible = true;
           txtBoxFile.Visible = true;
           txtBoxFile.Refresh();
       }

       private void _threadReadWortbaum(object sender, DoWorkEventArgs e)
       {
           ReadBaum(sender, e, Ordnungsbegriff.Schlagworte);
       }

       /// <summary>
       /// Success is reported only when the run was not cancelled, threw nothing out of DoWork
       /// (Error) and set no Result, which ReadBaum and ReadSynonyme set to false on a caught
       /// exception; the other five completion handlers use the same test.
       /// </summary>
       private void _threadReadWortBaum_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
       {
           HideProgress();
           if (!e.Cancelled && e.Error == null && e.Result == null)
               MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
       }

        private void _threadReadWortSynonyme(object sender, DoWorkEventArgs e)
        {
            ReadSynonyme(sender, e, Ordnungsbegriff.Schlagworte);
        }

        private void _threadReadWortSynonyme_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgress();
            if (!e.Cancelled && e.Error == null && e.Result == null)
                MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
        }

        /// <summary>
        /// Place tree import; the worker only selects the family, ReadBaum does the work.
        /// </summary>
        private void _threadReadOrtBaum_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadBaum(sender, e, Ordnungsbegriff.Orte);
        }

        private void _threadReadOrtBaum_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgress();
            if (!e.Cancelled && e.Error == null && e.Result == null)
                MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
        }

        /// <summary>
        /// Place synonym import through ReadSynonyme.
        /// </summary>
        private void _threadReadOrtSynoyme_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadSynonyme(sender, e, Ordnungsbegriff.Orte);
        }

        private void _threadReadOrtSynoyme_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgress();
            if (!e.Cancelled && e.Error == null && e.Result == null)
                MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
        }

        /// <summary>
        /// Category tree import through ReadBaum.
        /// </summary>
        private void _threadReadKategorieBaum_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadBaum(sender, e, Ordnungsbegriff.Kategorien);
        }

        private void _threadReadKategorieBaum_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgress();
            if (!e.Cancelled && e.Error == null && e.Result == null)
                MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
        }

        /// <summary>
        /// Category synonym import through ReadSynonyme.
        /// </summary>
        private void _threadReadKategorieSynoyme_DoWork(object sender, DoWorkEventArgs e)
        {
            ReadSynonyme(sender, e, Ordnungsbegriff.Kategorien);
        }

        private void _threadReadKategorieSynoyme_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            HideProgress();
            if (!e.Cancelled && e.Error == null && e.Result == null)
                MessageBox.Show("Die Datenbank wurde erfolgreich aktualisiert.", "Thesaurus");
        }

        #endregion


        #region "Initialization"

        /// <summary>
        /// Statt der Standard ToolTips werden hier messer einstellbare verwendet.
        /// </summary>
        private void ApplyToolTips()
        {

            // AutoPopDelay 5000 ms keeps a tip visible for five seconds, InitialDelay 1000 ms
            // waits one second before the first tip, ReshowDelay 500 ms between neighbouring
            // controls.
            ToolTip tt = new ToolTip();
            tt.AutoPopDelay = 5000;
            tt.InitialDelay = 1000;
            tt.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            tt.ShowAlways = true;

            tt.SetToolTip(this.btnOpenFile, @"CSV-Datei mit Kategorien, Orten oder Schlagworten öffen");
            tt.SetToolTip(this.txtSeparator, @"Das Trennzeichen der CSV-Datei");
            tt.SetToolTip(this.cbEncoding, @"Kodierung der CSV-Datei (Umlaute)");
            tt.SetToolTip(this.btnWortConnect, @"Einglesene Datei zur Synonymverknüpfung von Schlagworten verwenden");
            tt.SetToolTip(this.btnWortBaum, @"Einglesene Datei zum Aufbau des Schlagwortbaumes verwenden");
            tt.SetToolTip(this.btnOrtConnect, @"Einglesene Datei zur Synonymverknüpfung von Orten verwenden");
            tt.SetToolTip(this.btnOrtBaum, @"Einglesene Datei zum Aufbau des Ortbaumes verwenden");
            tt.SetToolTip(this.btnKategorieConnect, @"Einglesene Datei zur Synonymverknüpfung von Kategorien verwenden");
            tt.SetToolTip(this.btnKategorieBaum, @"Einglesene Datei zum Aufbau des Kategoriebaumes verwenden");
            tt.SetToolTip(this.btnAbout, @"zeigt Informationen zur aktuellen Version von mivenia Thesaurus");
        }

        #endregion
      
        #region "House keeping"

        /// <summary>
        /// Alle Buttons auf enabled = bEnabled stellen
        /// </summary>
        /// <param name="bEnable"></param>
        private void EnableButtons(bool bEnable)
        {
            // Covers only the six import buttons; opening a file, the separator and the encoding
            // stay usable throughout.
            this.btnKategorieBaum.Enabled = bEnable;
            this.btnKategorieConnect.Enabled = bEnable;
            this.btnWortBaum.Enabled = bEnable;
            this.btnWortConnect.Enabled = bEnable;
            this.btnOrtBaum.Enabled = bEnable;
            this.btnOrtConnect.Enabled = bEnable;
        }

        /// <summary>
        /// Stores the credentials in any case, then clears _bAuthenticated so a failed retry cannot
        /// keep an earlier success.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            _user = user;
            _pass = pass;
            _bAuthenticated = false;
           
            // Empty user or password skips the database call and only shows the hint, leaving
            // _bAuthenticated false.
            if ((_user.Length > 0) && (_pass.Length > 0))
            {
                try
                {
                    // A return value of 0 is treated as success; any other value shows the
                    // wrong-credentials message.
                    if (mivenia32.ConnectToDB(_user, _pass) == 0)
                        _bAuthenticated = true;
                    else
                        System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                catch (Exception e)
                {
                    // Shows the inner exception's message when there is one, then rethrows so the
                    // caller still sees the failure.
                    System.Windows.Forms.MessageBox.Show((e.InnerException ?? e).Message);
                    throw;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        //diese Kapselung verhindert, dass beim Start und beim Footstep gleichzeitig die PB sichtbar gemacht wird. ShowProgress läuft somit immer am Ende eines FootSteps und hat immer einenn echten step berechnet

        #region "should not be in main thread"

        private void HideProgress()
        {
            // Called from every import completion handler and from the preview completion, on the
            // UI thread.
            progressBar.Visible = false;
            lblProgress.Visible = false;
            btnAbbrechen.Visible = false;

        }

        /// <summary>
        /// Forces the block style; the import buttons call this on the UI thread before starting
        /// their worker.
        /// </summary>
        private void ShowProgress()
        {
            lblProgress.Visible = true;
            btnAbbrechen.Visible = true;
            progressBar.Visible = true;
            progressBar.Style = ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// The delegates let the helpers below re-post themselves through BeginInvoke when called
        /// from a worker thread.
        /// </summary>
        private delegate void SetProgressMaxDelegate(Int32 Maximum);
        private void SetProgressMax(Int32 Maximum)
        {
            // BeginInvoke queues the call on the UI thread without waiting, so the worker keeps
            // reading; queued calls run in the order they were posted.
            if (progressBar.InvokeRequired)
            {
                this.progressBar.BeginInvoke(new SetProgressMaxDelegate(SetProgressMax), Maximum);
                return;
            }

            // An empty file gives zero lines, which cannot serve as a block maximum, so the bar
            // shows marquee instead.
            if (Maximum == 0)
            {
                progressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                progressBar.Style = ProgressBarStyle.Blocks;
                progressBar.Maximum = Maximum;
                progressBar.Value = 0;
            }
        }

        private delegate void SetStepDelegate(string step);
        /// <summary>
        /// Shows the progress controls on first use, writes the step text and performs one step of
        /// the bar's Step size, which is 1.
        /// </summary>
        private void SetStep(string step)
        {
            if (progressBar.InvokeRequired)
            {
                this.progressBar.BeginInvoke(new SetStepDelegate(SetStep), step);
                return;
            }

            if (!progressBar.Visible)
            {
                ShowProgress();
            }

            this.lblProgress.Visible = true;
            this.lblProgress.Text = step;
            this.lblProgress.Refresh();
            // PerformStep stops at Maximum, so more steps than lines do not overflow the bar.
            progressBar.PerformStep();
            progressBar.Refresh();
        }

        private delegate void IncStepDelegate(Int32 n);
        /// <summary>
        /// Sets an absolute value rather than stepping; used by the preview read with the current
        /// line count.
        /// </summary>
        private void IncStep(Int32 nStepInc)
        {
            if (progressBar.InvokeRequired)
            {
                this.progressBar.BeginInvoke(new IncStepDelegate(IncStep), nStepInc);
                return;
            }

            progressBar.Value = nStepInc;
            progressBar.Refresh();
        }

        /// <summary>
        /// Updates only the label; the bar is left alone so one line can show several relations
        /// without extra steps.
        /// </summary>
        private void SetText(string step)
        {
            if (lblProgress.InvokeRequired)
            {
                this.lblProgress.BeginInvoke(new SetStepDelegate(SetText), step);
                return;
            }

            this.lblProgress.Visible = true;
            this.lblProgress.Text = step;
            this.lblProgress.Refresh();
        }

        /// <summary>
        /// Appends to whatever the box holds; the callers clear it first, so after a fresh read it
        /// starts with two line breaks, one from here and one from the buffer.
        /// </summary>
        private void AddLine(string step)
        {
            if (txtBoxFile.InvokeRequired)
            {
                this.txtBoxFile.BeginInvoke(new SetStepDelegate(AddLine), step);
                return;
            }

            txtBoxFile.Text = txtBoxFile.Text + System.Environment.NewLine + step;
            txtBoxFile.Refresh();
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Requests cancellation of every busy worker; each stops only at its next
        /// CheckUserCancelation call.
        /// </summary>
        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            if (_threadReadFile.IsBusy)
            {
                // Cancelling the preview also empties the text box and clears _bFileVisible, so an
                // encoding change does not start a new read.
                _threadReadFile.CancelAsync();
                txtBoxFile.Text = "";
                txtBoxFile.Refresh();
                _bFileVisible = false;
            }

            if (_threadReadWortSynoyme.IsBusy)
            {
                _threadReadWortSynoyme.CancelAsync();
            }

            if (_threadReadWortBaum.IsBusy)
            {
                _threadReadWortBaum.CancelAsync();
            }

            if (_threadReadOrtSynoyme.IsBusy)
            {
                _threadReadOrtSynoyme.CancelAsync();
            }

            if (_threadReadOrtBaum.IsBusy)
            {
                _threadReadOrtBaum.CancelAsync();
            }

            if (_threadReadKategorieSynoyme.IsBusy)
            {
                _threadReadKategorieSynoyme.CancelAsync();
            }

            if (_threadReadKategorieBaum.IsBusy)
            {
                _threadReadKategorieBaum.CancelAsync();
            }
        }

        /// <summary>
        /// Ends the whole application, not just this form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// A new dialog is built on each click; the openFileDialog1 field from the designer is not
        /// used here.
        /// </summary>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV-Dateien|*.csv";
            openFileDialog.Title = "Datei öffnen...";

            // Show the Dialog.
            // If the user clicked OK in the dialog and
            // a file was selected, open it.
            
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                _ReadFilePath = openFileDialog.FileName;
                txtBoxFile.Text = "";
                txtBoxFile.Refresh();
                // Each new file starts the preview read, whose completion enables the import
                // buttons.
                _threadReadFile.RunWorkerAsync();
            }
        }

       
        /// <summary>
        /// All six import buttons follow this pattern: reconnect with the stored credentials, show
        /// the progress controls on the UI thread, then start the matching worker.
        /// </summary>
        private void btnWortConnect_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadWortSynoyme.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void btnWortBaum_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadWortBaum.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void btnKategorieConnect_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadKategorieSynoyme.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void btnKategorieBaum_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadKategorieBaum.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void btnOrtConnect_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadOrtSynoyme.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void btnOrtBaum_Click(object sender, EventArgs e)
        {
            if (mivenia32.ConnectToDB(_user, _pass) == 0)
            {
                ShowProgress();
                _threadReadOrtBaum.RunWorkerAsync();
            }
            else
                System.Windows.Forms.MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        #endregion
        
      #region "Dropdowns"
      //----------------------------------------------- Dropdowns
       private void txtSeparator_TextChanged(object sender, EventArgs e)
       {
           // Any length other than one, including an emptied box, restores the previous separator;
           // writing Text fires this handler again, which then takes the else branch with the same
           // value.
           if (txtSeparator.Text.Length != 1)
           {
               txtSeparator.Text = _Seperator;
           }
           else
               _Seperator = txtSeparator.Text;
       }

       /// <summary>
       /// Text not in the list leaves the encoding unchanged, because the switch has no default.
       /// </summary>
       private void cbEncoding_SelectedIndexChanged(object sender, EventArgs e)
       {
           switch (cbEncoding.Text)
           {
               case "ASCII":
                   _encoding = System.Text.Encoding.ASCII;
                   break;

               case "Unicode":
                   _encoding = System.Text.Encoding.Unicode;
                   break;

               case "UTF-7":
                   _encoding = System.Text.Encoding.UTF7;
                   break;

               case "UTF-8":
                   _encoding = System.Text.Encoding.UTF8;
                   break;

               case "UTF-32":
                   _encoding = System.Text.Encoding.UTF32;
                   break;
           }

           // Re-reads an already shown file with the new encoding, but only when no preview read
           // is running.
           if (_bFileVisible && !_threadReadFile.IsBusy)
           {
               txtBoxFile.Text = "";
               txtBoxFile.Refresh();
               _threadReadFile.RunWorkerAsync();
           }
       }
       #endregion

      #region "NetworkCheck and Help/About"
      /// <summary>
      /// Starts false and changes only through NetworkAvailabilityChanged events, so the state
      /// before the first event is not probed.
      /// </summary>
      bool _isOnline = false;
      bool IsOnline
      {
          get { return (this._isOnline); }
          set { this._isOnline = value; }
      }

      /// <summary>
      /// Keeps the latest availability reported by the system for the About box.
      /// </summary>
      private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
      {
          IsOnline = e.IsAvailable;
      }

      /// <summary>
      /// The about box gets the current online flag and is shown modally.
      /// </summary>
      private void btnAbout_Click(object sender, EventArgs e)
      {
          DlgAboutBox about = new DlgAboutBox(IsOnline);
          about.ShowDialog();
      }
      #endregion
 
       #region "controlling"
       /// <summary>
       /// Runs once the form is loaded: sets up key handling, enforces authentication, disables the
       /// import buttons until a file is read, and starts watching network availability.
       /// </summary>
       private void dlgThesaurus_Load(object sender, EventArgs e)
       {
           // KeyPreview lets the form see Escape and F1 even when a child control has focus.
           this.KeyPreview = true;
           this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgThesaurus_KeyDown);

           System.Windows.Forms.DialogResult dlgres = System.Windows.Forms.DialogResult.OK;

           bool bExit = false;

           // The dialog receives this form; the loop ends only when _bAuthenticated becomes true
           // or the dialog returns Cancel without it, so any other result shows the dialog again.
           while (!_bAuthenticated)
           {
               dlgAuthentication dlg = new dlgAuthentication(this);

               dlgres = dlg.ShowDialog();

               if (!_bAuthenticated && (dlgres == System.Windows.Forms.DialogResult.Cancel))
               {
                   bExit = true;
                   break;
               }

           }

           if (bExit)
           {
               Application.Exit();
           }

           // No file has been read yet, so the import buttons stay disabled until the preview
           // completion enables them.
           EnableButtons(false);
           System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
       }
    

      /// <summary>
      /// Escape ends the application immediately, even while a worker is running; F1 opens the help
      /// topic.
      /// </summary>
      private void dlgThesaurus_KeyDown(object sender, KeyEventArgs e)
      {
          if (e.KeyCode == Keys.Escape)
          {
              Application.Exit();
          }

          if (e.KeyCode == Keys.F1)
          {
              // Process F1
              ShowOnlineHelp("thesaurus.htm");
          }
      }

      /// <summary>
      /// Opens a topic in the compiled help file found one directory above the program's folder.
      /// </summary>
      public static void ShowOnlineHelp(string Topic)
      {
          // Uses the folder of the executing assembly's first module, not the current working
          // directory.
          string fullFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
          // For a module in C:\App\bin this gives C:\App\bin\..\mivenia.chm, the help file one
          // level up.
          string fileHelp = fullFilePath + @"\..\" + "mivenia.chm";

          Help.ShowHelp(null, fileHelp, HelpNavigator.Topic, Topic);
      }
       #endregion

    }
}
