using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.metadata;
using com.mivenia.transfer.tools;
#region using directives


#endregion

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Bilddatenexport
    /// </summary>
    public partial class DlgTransferMain : Form
    {

        #region Methoden

        // Start FTP Controls

        /// <summary>
        /// Einen im Tree Control selektierten FTP Ordner anzeigen und den aktuellen Pfad setzen.
        /// </summary>
        /// <param name="node">Der im Tree selektierte Ordner (Tree Knoten)</param>
        private void SelectFTPFolder(TreeNode node)
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // Sanduhr Bild und disable der GUI
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    // Order matters: the client must be in the folder before ShowFtpFolderContent
                    // lists it. Any failure resets the whole connection state, not just this
                    // folder.
                    try
                    {
                        // Im Tree kann man in einen FTP Ordner gehen (selektieren)
                        _treeFTP.SelectedNode = node;
                        // Aktuellen FTP Ordner setzen
                        _ftpWorkingDirectory = GetFTPTreePath(node);
                        // Ordner in welchem wir uns befinden auch auf den FTP Client setzen
                        _ftpClient.ChangeDir(_ftpWorkingDirectory);
                        // Den Ordnerinhalt des Servers anzeigen
                        ShowFtpFolderContent();
                        EnableFtpDeleteButton(true);
                        // Status zeigen
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _ftpWorkingDirectory;
                    }
                    catch (Exception e)
                    {
                        XMessageBox.Show("Problem beim FTP Zugriff" + Environment.NewLine + "Fehler: " + e.Message);
                        ResetFTPConnection();
                    }
                } // using
            }
        }

        /// <summary>
        /// Den aktuellen FTP Ordner (Server) anzeigen (Unterordner werden als Knoten angezeigt, 
        /// Dateien in einer Listbox).
        /// </summary>
        private void ShowFtpFolderContent()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // The listing is of the FTP client's current directory, so callers must change
                // into the folder and select its tree node first.
                try
                {
                    // Dateien im aktuellen Verzeichnis
                    string[] dateien = _ftpClient.GetFileList();
                    // Zwischsatdidaten loeschen
                    listFilesFTP.Items.Clear();
                    // Jede Datei zu Listbox hinzufuegen
                    foreach (string t in dateien)
                    {
                        listFilesFTP.Items.Add(t);
                    }
                    // The delete button is enabled even when the folder holds no files, since
                    // without a file selection it deletes the selected folder.
                    EnableFtpDeleteButton(true);
                    // Aktueller Folder als Tree Knoten
                    TreeNode currentNode = _treeFTP.SelectedNode;
                    // Unterfolder vom aktuellen Ordner
                    string[] directories = _ftpClient.GetDirectories();
                    // Jeden Unterordner als FTPFolder
                    foreach (string t in directories)
                    {
                        // Wenn Folder schon existiert hinzufuegen unterlassen
                        if (FindNode(currentNode, t) == null)
                        {
                            // Nodes are only added here, never removed, so a folder deleted on the
                            // server by other means stays in the tree until ResetFTPConnection
                            // clears it. FindNode keeps repeated visits from adding duplicates.
                            // Key and text are both the folder name, with image index 0.
                            // currentNode must not be null; otherwise the catch resets the
                            // connection.
                            currentNode.Nodes.Add(t, t, 0);
                        }
                    }
                }
                catch (Exception e)
                {
                    XMessageBox.Show("Problem beim FTP Zugriff" + Environment.NewLine + "Fehler: " + e.Message);
                    ResetFTPConnection();
                }
            }
        }

        /// <summary>
        /// Also raised when code sets SelectedNode to a different node, such as the root node in
        /// ConnectFTPServer.
        /// </summary>
        private void TreeFtpAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = _treeFTP.SelectedNode; // Selektierter Knoten
                SelectFTPFolder(node);
            }
        }

        /// <summary>
        /// Doppelklick auf Ordner im FTP Tree
        /// </summary>
        private void TreeFTPDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenCurrentFTPFolder();
            }
        }

        /// <summary>
        /// Aktuell selektierter Ordner im FTP Tree oeffnen (Inhalt zeigen).
        /// </summary>
        private void OpenCurrentFTPFolder()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = _treeFTP.SelectedNode; // Selektierter Knoten
                OpenFTPFolder(node);
            }
        }

        /// <summary>
        /// Mit dem angegebenen FTP Server verbinden.
        /// </summary>
        private void BtnConnectFTPServerClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ConnectFTPServer();
            }
        }

        private void BtnAdressBuchFTPClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SelectFtpAddress();
            }
        }

        private void TxtFtpServerTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableConnectToFtpServer();
            }
        }

        /// <summary>
        /// Verbindungsbutton "Verbinden" enablen / disablen
        /// </summary>
        private void EnableConnectToFtpServer()
        {
            // While connected, the button state is left as it is.
            using (LogManager.GetTracer(Logger))
            {
                // Wenn der FTP Client nicht connected ist Disabled der Button wenn kein Text in den Feldern ist.
                if (!_ftpClient.IsConnected)
                {
                    // All three fields must be filled, so an empty password keeps the button
                    // disabled. The upload buttons are only disabled here; they are enabled again
                    // only after a successful login.
                    if ((string.IsNullOrEmpty(_txtFtpServer.Text) == false) &&
                        (string.IsNullOrEmpty(_txtFtpUserKennung.Text) == false) &&
                        (string.IsNullOrEmpty(_txtFtpUserPasswort.Text) == false))
                    {
                        btnConnectFTPServer.Enabled = true;
                    }
                    else
                    {
                        btnConnectFTPServer.Enabled = false;
                        _btnUploadFTP.Enabled = false;
                        _btnUploadFTPPAI.Enabled = false;
                    }
                }
            }
        }

        private void TxtFtpUserKennungTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableConnectToFtpServer();
            }
        }

        private void TxtFtpUserPasswortTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableConnectToFtpServer();
            }
        }

        private void BtnCancelConnectionFTPClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DisconnectFTPServer();
            }
        }

        /// <summary>
        /// Verbindung zum FTP Server unterbrechen.
        /// </summary>
        private void DisconnectFTPServer()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // The working directory goes back to root before Close, so it is reset even if
                // Close throws. This method resets the tree and buttons itself only when Close
                // fails.
                try
                {
                    // Aktuelles FTP Verzeichnis setzen
                    _ftpWorkingDirectory = @"/";
                    // Verbindung schliessen
                    _ftpClient.Close();
                }
                catch (Exception e)
                {
                    XMessageBox.Show("Problem beim Abmelden vom FTP Server" + Environment.NewLine + "Fehler: " + e.Message);
                    ResetFTPConnection();
                }
            }
        }

        /// <summary>
        /// FTP Verbindung reseten auf Ausgangszustand (disconnect, Felder loeschen usw.)
        /// </summary>
        private void ResetFTPConnection()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // Brings only the dialog back to the disconnected state; it does not close the
                // client. The FTP error handlers here, apart from the delete ones, end in this
                // call.
                StatusMessage = "Keine Verbindung zum FTP Server";
                _ftpWorkingDirectory = @"/";
                StatusMessage2 = "";
                // Tree und Listbox leeren
                _treeFTP.Nodes.Clear();
                listFilesFTP.Items.Clear();
                // Buttons richtig setzen
                btnConnectFTPServer.Visible = true;
                btnCancelConnectionFTP.Visible = false;
                _btnUploadFTP.Enabled = false;
                _btnUploadFTPPAI.Enabled = false;
                _btnCreateDirectoryFTP.Enabled = false;
                EnableFtpDeleteButton(false);
            }
        }

        /// <summary>
        /// Event Methode wenn die FTP Verbindung unterbrochen wurde.
        /// </summary>
        private void FTPClientConnectionReset()
        {
            using (LogManager.GetTracer(Logger))
            {
                ResetFTPConnection();
            }
        }

        /// <summary>
        /// Verbindung zum FTP Server herstellen.
        /// </summary>
        private void ConnectFTPServer()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // Sanduhr Bild und disable der GUI
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    // All client settings must be set before Login. The server text serves both as
                    // host and as the name of the tree root. _treeFTP.Nodes[0] is the root added
                    // here only if the tree was empty before, as ResetFTPConnection leaves it.
                    try
                    {
                        _ftpBaseDirectory = _txtFtpServer.Text;
                        _ftpWorkingDirectory = @"/";
                        _ftpClient.Server = _ftpBaseDirectory;
                        _ftpClient.Username = _txtFtpUserKennung.Text;
                        _ftpClient.Password = _txtFtpUserPasswort.Text;
                        _ftpClient.Timeout = _ftpTimeout;
                        _ftpClient.Port = _ftpPort;

                        // Event registrieren
                        _ftpClient.ConnectionReset += FTPClientConnectionReset;

                        // Verbinden zum FTP Server
                        _ftpClient.Login();
                        // Wenn erfolgreich, ins Aktuelle Verzeichnis wechseln
                        _ftpClient.ChangeDir(_ftpWorkingDirectory);
                        // Rootverzeichnis
                        _treeFTP.Nodes.Add(_ftpBaseDirectory, _ftpBaseDirectory, 0);
                        // Tree Root ist der aktuelle Ordner
                        TreeNode currentNode = _treeFTP.Nodes[0];
                        // Den Root Ordner selektieren
                        _treeFTP.SelectedNode = currentNode;
                        // Zum aktuellen Ordner wechseln
                        OpenCurrentFTPFolder();
                        // Buttons richtig setzen
                        btnConnectFTPServer.Visible = false;
                        // Buttons switch to the connected state only after login and the first
                        // listing succeeded; any earlier failure leaves the buttons to
                        // ResetFTPConnection.
                        btnCancelConnectionFTP.Visible = true;
                        _btnUploadFTP.Enabled = true;
                        _btnUploadFTPPAI.Enabled = true;
                        _btnCreateDirectoryFTP.Enabled = true;
                        // Status / Fortschritt zeigen
                        StatusMessage = "Verbunden mit " + _ftpBaseDirectory;
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _ftpWorkingDirectory;
                    }
                    catch (Exception e)
                    {
                        XMessageBox.Show("Problem beim FTP Zugriff" + Environment.NewLine + "Fehler: " + e.Message);
                        ResetFTPConnection();
                    }
                } // using
            }
        }

        /// <summary>
        /// Datei via FTP auf den Server laden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnUploadFTPClick(object sender, EventArgs e)
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // The checkbox states are taken over at click time, before the summary is
                    // shown.
                    UseCompression = chkKomprimiert.Checked;
                    WriteIPTCData = chkWriteIPTC.Checked;
                    UseEncryption = chkCrypt.Checked;
                    if (ZusammenfassendeMeldung("FTP Upload Bilder", false, false))
                    {
                        ShowProgressbar();
                        _imageList.CountTransmissionErrors = 0;
                        // PaiExport false sends the images. The error counter, the second step and
                        // the completion handler must all be set before RunWorkerAsync is called.
                        _imageList.PaiExport = false;
                        _preProcessor2NdStep = _transmissionService;
                        _transMissionRunWorkerCompleted = FTPTransmissionServiceRunWorkerCompleted;
                        _transmissionMethod = UploadFtp;
                        _preProcessor.RunWorkerAsync();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Formatieren der Dateien für den FTP Upload" + Environment.NewLine + "Fehler: " + exception.Message);
                    ResetFTPConnection();
                }
            }
        }

        /// <summary>
        /// Datei via FTP auf den Server laden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnUploadFtppaiClick(object sender, EventArgs e) {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                try {
                    UseCompression = chkKomprimiert.Checked;
                    WriteIPTCData = chkWriteIPTC.Checked;
                    UseEncryption = chkCrypt.Checked;
                    if (ZusammenfassendeMeldung("FTP Upload Datenbankexport", true, false))
                    {
                        ShowProgressbar();
                        _imageList.CountTransmissionErrors = 0;
                        // Same setup as the image upload, but PaiExport true selects the database
                        // export.
                        _imageList.PaiExport = true;
                        _preProcessor2NdStep = _transmissionService;               
                        _transMissionRunWorkerCompleted = FTPTransmissionServiceRunWorkerCompleted;
                        _transmissionMethod = UploadFtp;
                        _preProcessor.RunWorkerAsync();                        
                    }
                }
                catch (Exception exception) {
                    XMessageBox.Show("Problem beim Formatieren der Dateien für den FTP Upload" + Environment.NewLine + "Fehler: " + exception.Message);
                    ResetFTPConnection();
                }
            }
        }
        
        /// <summary>
        /// FTP Adressbuch aufrufen.
        /// </summary>
        private void SelectFtpAddress()
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // Cancelling the address book changes nothing. On OK the fields are overwritten
                // and the connection is rebuilt at once with the new data, closing the previous
                // session first.
                var dialog = new DlgFTPAdressbuch();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Daten in Controls kopieren
                    _txtFtpServer.Text = dialog.SelectedFtpAddress.Url;
                    _txtFtpUserKennung.Text = dialog.SelectedFtpAddress.Kennung;
                    _txtFtpUserPasswort.Text = dialog.SelectedFtpAddress.Passwort;
                    // Verbindung neu aufsetzen
                    DisconnectFTPServer();
                    ConnectFTPServer();
                }
            }
        }

        /// <summary>
        /// Erweiterung des FileSize Outputs
        /// </summary>
        /// <param name="len">Size der Datei</param>
        /// <returns>Gibt die Size der Datei als kb oder mb aus</returns>
        private static string FileSize(double len) {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                // Divides by 1024 until the value is below 1024 or the unit is GB. For example,
                // 500 gives "500 Byte", 1536 gives "1.5 KB" with the separator from the current
                // culture, and 5 * 1024^4 gives "5120 GB". Negative values stay in bytes.
                string[] sizes = { "Byte", "KB", "MB", "GB" };
                int order = 0;
                while (len >= 1024 && order + 1 < sizes.Length)
                {
                    order++;
                    len = len / 1024;
                }
                return String.Format("{0:0.##} {1}", len, sizes[order]);
            }
        }

        private void ListBox1SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // SelectedItem is null when nothing is selected, for example after the list
                    // was cleared; with several items selected it is the first one. Each selection
                    // costs a round trip to the server for the size.
                    var node = listFilesFTP.SelectedItem as string;
                    if (string.IsNullOrEmpty(node)) return; // Kein Knoten selektiert
                    // Size der Datei
                    long dataLength = _ftpClient.GetFileSize(node);
                    StatusMessage2 = "Größe: " + FileSize(dataLength);
                    EnableFtpDeleteButton(true);
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim FTP Zugriff" + Environment.NewLine + "Fehler: " + exception.Message);
                    ResetFTPConnection();
                }
            }
        }

        /// <summary>
        /// Follows ActiveControl through nested container controls down to the innermost focused
        /// control. Returns null when a container has no active control.
        /// </summary>
        private static Control FindFocusedControl(Control control) {
            for (var container = control as ContainerControl; container != null; container = control as ContainerControl) {
                control = container.ActiveControl;
            }
            return control;
        }
        /// <summary>
        /// Keeps the file selection when focus moves to the file delete button, because
        /// BtnDeleteRemoteFileClick deletes files only while some are selected. In every other case
        /// the selection is dropped, so the same button then deletes the folder selected in the
        /// tree.
        /// </summary>
        private void ListBox1Leave(object sender, EventArgs e)
        {
            // Wenn die Maus zum Lösch Button wandert, wird kein Leave ausgelöst. Wandert man aber zum Ordner Löschen
            // Dann schon (Bug?).
            if (FindFocusedControl(this) != _btnDeleteRemoteFileFTP) {
                EnableFtpDeleteButton(false);
                listFilesFTP.SelectedItems.Clear();
            }
        }

        private void BtnDeleteRemoteFileClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Dateien von Liste löschen
                    if (listFilesFTP.SelectedItems.Count > 0)
                    {
                        DeleteFtpFiles();
                    }
                    // Ordner löschen
                    else
                    {
                        DeleteFtpFolder();
                    }
                }
            }
        }

        private void DeleteFtpFiles()
        {
            // Sanduhr Bild und disable der GUI
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                try
                {
                    // Noch vom Nutzer fragen mit den angezeigten Daten
                    // Anzahl selektieren
                    int count = listFilesFTP.SelectedItems.Count;
                    // Nur eine Datei zum Löschen
                    if (count == 1)
                    {
                        // Only Yes deletes; No and Cancel leave everything as it is.
                        var dateiName = listFilesFTP.SelectedItem as string; // Selektierte Datei
                        if (!string.IsNullOrEmpty(dateiName) &&
                            XMessageBox.Show("Möchten Sie die Datei auf dem FTP Server löschen?" + Environment.NewLine +
                                             "Zu löschende Datei: " + dateiName, "FTP Datei löschen",
                                             MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true,
                                             "hauptmas.htm#Meldungen") == DialogResult.Yes)
                        {
                            // Datei löschen
                            _ftpClient.DeleteFile(dateiName);
                            ShowFtpFolderContent();
                        }
                    }
                        // Mehrere Dateien zum Löschen
                    else
                    {
                        if (XMessageBox.Show("Möchten Sie die selektierten Dateien auf dem FTP Server löschen?" + Environment.NewLine +
                                             "Anzahl zu löschender Dateien: " + count, "FTP Dateien löschen",
                                             MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true,
                                             "hauptmas.htm#Meldungen") == DialogResult.Yes)
                        {
                            // Names are copied before deleting so the loop does not depend on the
                            // listbox selection. A failure stops the loop: files deleted before it
                            // stay deleted and the list is not refreshed.
                            var dateien = new List<string>();
                            foreach (string o in listFilesFTP.SelectedItems)
                            {
                                dateien.Add(o);
                            }
                            // und loeschen
                            foreach (string s in dateien)
                            {
                                // Datei löschen
                                _ftpClient.DeleteFile(s);
                            }
                            ShowFtpFolderContent();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Unlike the other handlers, a delete failure leaves the connection and the
                    // tree as they are.
                    XMessageBox.Show("Problem beim FTP Löschen" + Environment.NewLine + "Fehler: " + exception.Message);
                }
            }
        }

        /// <summary>
        /// FTP Ordner löschen.
        /// </summary>
        private void DeleteFtpFolder()
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                try
                {
                    // Noch vom Nutzer fragen mit den angezeigten Daten
                    var folderName = _treeFTP.SelectedNode.Text; // Selektierte Datei
                    if (!string.IsNullOrEmpty(folderName) &&
                        XMessageBox.Show("Möchten Sie den Ordner auf dem FTP Server löschen?" + Environment.NewLine +
                                         "Zu löschender Ordner: " + folderName, "FTP Ordner löschen",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true,
                                         "hauptmas.htm#Meldungen") == DialogResult.Yes)
                    {
                        // SelectFTPFolder changed into this folder, so it is the server's current
                        // directory. Step to the parent first and remove the folder by its name,
                        // which is relative to the parent. Servers usually refuse to remove a
                        // folder that still holds files; that error is only shown here. The tree
                        // node is removed only after the server removal succeeded.
                        _ftpClient.ChangeDir("..");
                        // Erst den Ordner löschen
                        _ftpClient.RemoveDir(folderName);
                        // Dann auch aus dem Tree löschen
                        _treeFTP.SelectedNode.Remove();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim FTP Löschen eines Ordners" + Environment.NewLine + "Fehler: " + exception.Message);
                }
            }
        }

        private void BtnCreateDirectoryFTPClick(object sender, EventArgs e)
        {
            // Tracer fuer die Methode festlegen
            using (LogManager.GetTracer(Logger))
            {
                var dialog = new DlgAddFolder();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Sanduhr Bild und disable der GUI
                    using (Suspender.ShowSandTimerAndSuspend(this))
                    {
                        try
                        {
                            // The folder is created in the client's current directory, which is
                            // the one selected in the tree. The tree node is added only after the
                            // server accepted the folder, with text only and no key or image
                            // index.
                            _ftpClient.CreateDirectory(dialog.FolderName);
                            _treeFTP.SelectedNode.Nodes.Add(dialog.FolderName);
                        }
                        catch (Exception exception)
                        {
                            XMessageBox.Show("Problem beim FTP Anlegen eines Ordners" + Environment.NewLine + "Fehler: " + exception.Message);
                            ResetFTPConnection();
                        }
                    } //using
                }
            }
        }

        // Ende FTP Controles

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
