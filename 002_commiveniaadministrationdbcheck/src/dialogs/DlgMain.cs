/*
 * Makes the mivenia admin log in, then checks the picture files the database lists against the
 * files in their folders and shows the result. On load, the form shows the login dialog in a loop
 * that depends on _bAuthenticated, which only Authenticate sets. After login, Abgleichen fills two
 * lists, Dateiabgleich shows them, and the main form then closes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DBCheck;
using com.mivenia.framework.common.logging;

namespace com.mivenia.administration.dbcheck.dialogs
{
    /// <summary>
    /// Hauptfenster von DBCheck: meldet den mivenia Admin an und oeffnet den Dateiabgleich des
    /// Bildverzeichnisses mit der Datenbank.
    /// </summary>
    public class DlgMain : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgMain));
        /// <summary>
        /// Only Authenticate sets this flag, and the loop in DlgMain_Load keeps showing the login
        /// dialog until it is true.
        /// </summary>
        private bool _bAuthenticated;

        public DlgMain()
        {
            Text = "DBCheck";
            ShowInTaskbar = false;
            Load += new EventHandler(DlgMain_Load);
        }

        #region Authentication
        /// <summary>
        /// Authenticate against mivenia database.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Cleared first, so a rejected attempt leaves the form unauthenticated even after
                // an earlier success.
                _bAuthenticated = false;
                if (user.Length > 0 && pass.Length > 0)
                {
                    try
                    {
                        // Only a return value of 0 counts as success. Any other value only shows
                        // the wrong-credentials message.
                        if (global::mivenia.mivenia32.ConnectToDB(user, pass) == 0)
                        {
                            _bAuthenticated = true;
                        }
                        else
                        {
                            MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show((ex.InnerException ?? ex).Message);
                        // Rethrown after the message is shown, so the error still reaches the
                        // caller.
                        throw;
                    }
                }
                else
                {
                    MessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion

        void DlgMain_Load(object sender, EventArgs e)
        {
            // The login dialog is shown again after every failed attempt until login succeeds or
            // the dialog returns Cancel.
            while (!_bAuthenticated)
            {
                DialogResult rc = new dlgAuthentication(this).ShowDialog();
                // The flag is checked again, so a dialog that authenticated and then returned
                // Cancel still goes on to the comparison.
                if (!_bAuthenticated && rc == DialogResult.Cancel)
                {
                    Application.Exit();
                    return;
                }
            }

            ArrayList lstMissing = new ArrayList();
            ArrayList lstUnknown = new ArrayList();
            Abgleichen(lstMissing, lstUnknown);
            using (Dateiabgleich dlg = new Dateiabgleich(lstMissing, lstUnknown))
            {
                dlg.ShowDialog();
            }
            Close();
        }

        /// <summary>
        /// lstMissing: stored name (e.g. "A1234.tif") of every archive picture whose file is missing.
        /// lstUnknown: full path of every file in the picture folders that the archive does not know.
        /// The picture folders are the folders of the stored paths.
        /// </summary>
        public void Abgleichen(ArrayList lstMissing, ArrayList lstUnknown)
        {
            using (LogManager.GetTracer(Logger))
            {
                string values = "";
                // values receives the stored paths joined by '~'. A null result is treated as
                // empty, and empty segments are skipped, so "C:\B\A1.tif~~C:\B\A2.tif" yields two
                // paths.
                global::mivenia.mivenia32.getBildDateien(ref values);
                HashSet<string> bekannt = new HashSet<string>();
                List<string> verzeichnisse = new List<string>();
                foreach (string bild in (values ?? "").Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Stored and enumerated paths both pass through GetFullPath, so the set lookup
                    // below compares paths in the same form.
                    string pfad = Path.GetFullPath(bild);
                    bekannt.Add(pfad);
                    if (!File.Exists(pfad)) lstMissing.Add(Path.GetFileName(pfad));
                    string verzeichnis = Path.GetDirectoryName(pfad);
                    // Keeps each folder once, in the order it was first seen.
                    if (!verzeichnisse.Contains(verzeichnis)) verzeichnisse.Add(verzeichnis);
                }
                foreach (string verzeichnis in verzeichnisse)
                {
                    // A missing folder is skipped, and its pictures have already been counted as
                    // missing above.
                    if (!Directory.Exists(verzeichnis)) continue;
                    // Only files directly in each folder are scanned. Subfolders are not searched.
                    foreach (string datei in Directory.GetFiles(verzeichnis))
                    {
                        if (!bekannt.Contains(Path.GetFullPath(datei))) lstUnknown.Add(datei);
                    }
                }
                Logger.Info(lstMissing.Count + " fehlende Bilder, " + lstUnknown.Count + " überflüssige Dateien in " + verzeichnisse.Count + " Verzeichnissen");
            }
        }
    }
}
