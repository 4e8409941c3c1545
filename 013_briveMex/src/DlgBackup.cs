/*
 * Backup window that zips every file below the archive folder of the program directory into a zip
 * file in a chosen folder; the program directory is stored in the current user's registry. A run
 * starts in one of two ways. The user enables the controls through StartGui and presses the
 * button, or Authenticate succeeds before the form is shown and the Shown handler starts the timer
 * itself. The timer tick hands the target folder to a BackgroundWorker, whose progress and
 * completion events update the bar and the label on the UI thread. After an authenticated run the
 * form closes itself; otherwise the start button is enabled again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.transfer.core;

namespace briveMex
{
    /// <summary>
    /// Fenster des mivenia Backups: sichert die Datenbank und die Bilder des Archivs in eine
    /// datierte zip-Datei im Speicherort. Der Timer (tmr) startet den Lauf: durch den Nutzer
    /// (StartGui) oder nach erfolgreicher Anmeldung von selbst; ein automatischer Lauf beendet das
    /// Programm, wenn er fertig ist.
    /// </summary>
    public partial class DlgBackup : Form
    {
        /// <summary>
        /// Registry key under HKEY_CURRENT_USER that holds both the program directory and the
        /// remembered backup folder.
        /// </summary>
        private const string PicdbRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string RegKeyProgrammverzeichnis = "Programmverzeichnis";
        private const string RegKeyBackupPfad = "BackupPfad";

        // Ordner unter dem Programmverzeichnis, in dem picdb.dll Datenbank und Bilder ablegt
        private const string ArchivOrdner = "archiv";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgBackup));

        /// <summary>
        /// Only Authenticate sets this. It decides whether the run starts on Shown and whether the
        /// form closes when the run is done.
        /// </summary>
        private bool _bAuthenticated;

        public DlgBackup()
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();
                // When no backup folder has been stored yet, the third argument serves as the
                // default.
                txtPfad.Text = RegistryAccessor.HKCUReadString(PicdbRegistryKey, RegKeyBackupPfad, Io.MiveniaDocuments);
            }
        }

        /// <summary>
        /// true: der Nutzer wählt den Speicherort und startet das Backup selbst.
        /// </summary>
        public bool StartGui
        {
            set { txtPfad.Enabled = btnDurchsuchen.Enabled = btnStart.Enabled = value; }
        }

        /// <summary>
        /// Anmeldung am mivenia Archiv; nur nach erfolgreicher Anmeldung startet das Backup von selbst.
        /// </summary>
        public void Authenticate(string user, string password)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Reset first, so a failed or empty login also cancels an earlier successful one.
                _bAuthenticated = false;
                if ((user.Length > 0) & (password.Length > 0))
                {
                    if (MiveniaAccessLayer.ConnectToDb(user, password) == 0)
                    {
                        _bAuthenticated = true;
                    }
                    else
                    {
                        MessageBox.Show(@"Kennung und/oder Passwort falsch", @"mivenia Anmeldung",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(@"Kennung und Passwort des mivenia Admins benötigt.", @"mivenia Anmeldung",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                lblStatus.Text = _bAuthenticated ? "Backup startet ..." : "Nicht angemeldet: kein Backup.";
            }
        }

        /// <summary>
        /// Neuer Speicherort des Backups; er wird für die nächsten Backups gemerkt.
        /// </summary>
        public void SetNewBackupPath(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                txtPfad.Text = path;
                RegistryAccessor.HKCUWrite(PicdbRegistryKey, RegKeyBackupPfad, path);
            }
        }

        private void DlgBackupShown(object sender, EventArgs e)
        {
            if (_bAuthenticated)
            {
                // Authenticate must have succeeded before the form is shown; a later login does
                // not start a run.
                tmr.Start();
            }
        }

        private void BtnDurchsuchenClick(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog { SelectedPath = txtPfad.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtPfad.Text = dlg.SelectedPath;
                }
            }
        }

        private void BtnStartClick(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            // The folder is stored before the run, so it is remembered even if the backup then
            // fails.
            SetNewBackupPath(txtPfad.Text);
            tmr.Start();
        }

        private void TmrTick(object sender, EventArgs e)
        {
            // Stopping at once makes the timer a one-shot delay. A second tick would call
            // RunWorkerAsync while the worker is still busy.
            tmr.Stop();
            progressBar.Value = 0;
            lblStatus.Text = "Backup läuft ...";
            // The folder is passed as the argument because DoWork runs on a worker thread and does
            // not read the text box.
            bgwBackup.RunWorkerAsync(txtPfad.Text);
        }

        private void BgwBackupDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var worker = (BackgroundWorker)sender;
                string archiv = Path.Combine(RegistryAccessor.HKCUReadString(PicdbRegistryKey, RegKeyProgrammverzeichnis), ArchivOrdner);
                string[] dateien = Directory.GetFiles(archiv, "*", SearchOption.AllDirectories);
                // The name carries year, month, day, hour, minute and second, so runs in different
                // seconds do not overwrite each other.
                string zip = Path.Combine((string)e.Argument, "miveniaBackup_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".zip");
                Logger.Info("Backup von " + archiv + " nach " + zip);

                int anzahl = 0;
                // Each compressed file raises the percentage, and the file path goes along as
                // UserState for the status label. For example, the 3rd of 12 files reports 3 * 100
                // / 12 = 25, and the last file always reports 100.
                CompressionFileCompressedEvent fortschritt = path => worker.ReportProgress(++anzahl * 100 / dateien.Length, path);
                Compressor.CompressionFileCompressed += fortschritt;
                try
                {
                    Compressor.CompressFiles(dateien, zip, true, false, worker, e);
                }
                finally
                {
                    // The event is reached through the Compressor type, not an instance.
                    // Unsubscribing in finally keeps this handler, with its worker and counter,
                    // from firing during later runs.
                    Compressor.CompressionFileCompressed -= fortschritt;
                }
                // The zip path becomes e.Result, which the completed handler shows. If compressing
                // throws, the exception reaches that handler as e.Error instead.
                e.Result = zip;
            }
        }

        private void BgwBackupProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            lblStatus.Text = Path.GetFileName((string)e.UserState);
        }

        private void BgwBackupRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Error("Backup fehlgeschlagen: " + e.Error.Message);
                lblStatus.Text = "Backup fehlgeschlagen.";
                MessageBox.Show("Das Backup ist fehlgeschlagen:" + Environment.NewLine + e.Error.Message, @"mivenia Backup",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                lblStatus.Text = "Backup gespeichert: " + e.Result;
            }

            // ein automatisches Backup beendet das Programm
            if (_bAuthenticated)
            {
                Close();
            }
            else
            {
                btnStart.Enabled = true;
            }
        }
    }
}
