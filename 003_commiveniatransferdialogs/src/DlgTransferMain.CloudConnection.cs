/*
 * Lets the user export images into a local folder, decrypt encrypted files found there, and browse
 * and manage a remote cloud folder tree. The folder export only configures the form's shared
 * worker fields and starts the preprocessing worker, with ExportToFolder as the step that copies
 * one file path. The cloud half shares _cloudClient, _cloudWorkingDirectory, _cloudBaseDirectory
 * and _authCode. ConnectCloudServer logs in and, if needed, obtains an authentication code before
 * OpenCurrentCloudFolder lists the root. Each later browse step first changes the client's
 * directory, because the listing calls read whatever directory the client is in. Most cloud
 * failures end in ResetCloudConnection, which returns the tree, list, buttons and stored code to
 * the disconnected state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer;
using com.mivenia.transfer.tools;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Summary description for DlgTransferMain.
    /// </summary>
    public partial class DlgTransferMain : Form
    {
        #region Export to Folder

        /// <summary>
        /// Copies one source file into the export folder under its own file name, for example
        /// "C:\img\a.jpg" with export folder "D:\out" goes to "D:\out\a.jpg". Every failure is
        /// logged and the method returns normally, so a caller looping over many paths keeps going
        /// after a bad one.
        /// </summary>
        private void ExportToFolder(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                var fileName = System.IO.Path.GetFileName(path);
                // GetFileName returns an empty string when the path ends in a directory separator,
                // so there is nothing to copy.
                if (string.IsNullOrEmpty(fileName))
                {
                    Logger.Error("Problem beim Export einer Bild-Datei: " + path + " keine Datei angegeben");
                    return;
                }
                var targeFileName = System.IO.Path.Combine(txtExportDateisystemPfad.Text, fileName);
                // Without overwrite an existing target is left untouched and the file is skipped.
                if (!chkOverwrite.Checked)
                {
                    if (File.Exists(targeFileName))
                    {
                        Logger.Error("Datei '" + targeFileName + "' kann nicht exportiert werden, da Überschreiben nicht gewählt wurde und die Zieldatei: " + targeFileName + " bereits existiert.");
                        return;
                    }
                }
                else
                {
                    try
                    {
                        if (File.Exists(targeFileName))
                        {
                            // Attributes are reset first because File.Delete refuses read-only
                            // files; the delete is needed because File.Copy without an overwrite
                            // flag throws when the target exists.
                            File.SetAttributes(targeFileName, FileAttributes.Normal);
                            File.Delete(targeFileName);    
                        }                            
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Konnte eine Zieldatei nicht löschen: " + ex.Message);
                        // If the old target cannot be removed the copy is not attempted, since it
                        // would fail on the existing file.
                        return;
                    }
                }
                try
                {
                    File.Copy(path, targeFileName);                        
                }
                catch (Exception ex)
                {
                    Logger.Error("Konnte Datei " + path + " nicht kopieren nach " + targeFileName + " : " + ex.Message);                        
                }
            }
        }

        #endregion

        #region BtnChooseFolderClick

        /// <summary>
        /// Writes the chosen folder into the path text box, which in turn triggers its TextChanged
        /// validation; a cancelled dialog leaves the path unchanged.
        /// </summary>
        private void BtnChooseFolderClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dlg = new FolderBrowserDialog();
                // Set the help text description for the FolderBrowserDialog.
                dlg.Description = "Bitte wählen Sie das Zielverzeichnis";
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtExportDateisystemPfad.Text = dlg.SelectedPath;
                }
            }
        }

        #endregion
        
        #region BtnExportToFilesystemClick

        /// <summary>
        /// Validates the folder, asks for confirmation, optionally empties the folder and then
        /// starts the asynchronous export. Any exception in these steps is shown to the user rather
        /// than propagated out of the click handler.
        /// </summary>
        private void BtnExportToFilesystemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {                
                try
                {
                    if (!CheckExportPath())
                    {
                        XMessageBox.Show("Das angegebene Exportverzeichnis ist ungültig." + Environment.NewLine +
                            "Bitte korrigieren Sie den Verzeichnisnamen und versuchen es anschließend erneut.",
                            "Export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                        return;
                    }
                    // The three option flags are captured from the checkboxes before the run
                    // starts, so changing a checkbox during the run does not affect it.
                    UseCompression = chkKomprimiert.Checked;                    
                    WriteIPTCData = chkWriteIPTC.Checked;
                    UseEncryption = chkCrypt.Checked;
                    // ZusammenfassendeMeldung decides whether to proceed; a false result leaves
                    // the folder and all worker fields untouched.
                    if (ZusammenfassendeMeldung("Export in das Dateisystem", rbDatenbankExport.Checked, false))
                    {
                        if (chkDeleteFolderBeforeExport.Checked)
                        {
                            Logger.Info("Leere Zielverzeichnis: " + txtExportDateisystemPfad.Text);
                            // Directory.GetFiles is not recursive, so only files directly in the
                            // folder are deleted and subfolders stay. A file that cannot be
                            // deleted is logged and skipped so the rest are still removed.
                            var allFilesinFolder = Directory.GetFiles(txtExportDateisystemPfad.Text);
                            foreach (var filename in allFilesinFolder)
                            {
                                try
                                {
                                    File.SetAttributes(filename, FileAttributes.Normal);
                                    File.Delete(filename);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Konnte die Datei " + filename + " nicht löschen: " + ex.Message);
                                }
                            }
                        }
                        _imageList.PaiExport = rbDatenbankExport.Checked;
                        ShowProgressbar();
                        // The second step, completion handler and per-file method are assigned
                        // before RunWorkerAsync so they are in place when the asynchronous run
                        // begins; here the per-file method is the local copy instead of a cloud
                        // upload.
                        _preProcessor2NdStep = _transmissionService;
                        _transMissionRunWorkerCompleted = SimpleTransmissionServiceRunWorkerCompleted;
                        _transmissionMethod = ExportToFolder;
                        _preProcessor.RunWorkerAsync();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Formatieren der Dateien für den Dateisystemexport" + Environment.NewLine +
                        "Fehler: " + exception.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
            }
        }

        #endregion

        #region TxtExportDateisystemPfadTextChanged

        /// <summary>
        /// Re-validates on every edit, so the export, explorer and decrypt buttons follow the typed
        /// path.
        /// </summary>
        private void TxtExportDateisystemPfadTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckExportPath();
            }
        }
        
        /// <summary>
        /// All three buttons are disabled first and only re-enabled when the path is non-empty and
        /// names an existing directory. The decrypt button additionally needs at least one
        /// encrypted file there. The return value lets the export click refuse an invalid path.
        /// </summary>
        private bool CheckExportPath()
        {
            btnExportToFilesystem.Enabled = false;
            btnOpenInExplorer.Enabled = false;
            btnDecrypt.Enabled = false;
            if (!string.IsNullOrEmpty(txtExportDateisystemPfad.Text))
            {
                if (Directory.Exists(txtExportDateisystemPfad.Text))
                {
                    btnExportToFilesystem.Enabled = true;
                    btnOpenInExplorer.Enabled = true;
                    btnDecrypt.Enabled = VerschluesselteDateienVorhanden;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the folder exists and contains at least one file ending in the encryption
        /// extension. Any I/O error while listing is logged and treated as false, so callers never
        /// see an exception from this check.
        /// </summary>
        private bool VerschluesselteDateienVorhanden
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(txtExportDateisystemPfad.Text))
                    {
                        return false;
                    }
                    if (!Directory.Exists(txtExportDateisystemPfad.Text))
                    {
                        return false;
                    }
                    var filenamesCrypt = Directory.GetFiles(txtExportDateisystemPfad.Text, "*" + Encrypter.CryptExtension);
                    return filenamesCrypt.Length > 0;
                }
                catch (Exception exception)
                {
                    Logger.Error("Error in VerschluesselteDateienVorhanden: " + exception.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Process.Start with a directory path opens that folder in the Windows shell; nothing
        /// happens if the path is empty or missing.
        /// </summary>
        private void BtnOpenInExplorerClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(txtExportDateisystemPfad.Text))
                {
                    if (Directory.Exists(txtExportDateisystemPfad.Text))
                    {
                        Process.Start(txtExportDateisystemPfad.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Checks again for encrypted files because the folder may have changed since the button
        /// was enabled. After decrypting, the button state is recomputed so it turns off once no
        /// encrypted files remain.
        /// </summary>
        private void BtnDecryptClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!VerschluesselteDateienVorhanden)
                {
                    XMessageBox.Show("Es wurden keine Dateien zum entschlüsseln gefunden." + Environment.NewLine + 
                        Environment.NewLine + 
                        "Möchten Sie komprimierte (*.zip) Dateien entschlüsseln, entpacken Sie diese" + Environment.NewLine + 
                        "bitte zuerst und versuchen es anschließend erneut.", 
                        "Dateien entschlüsseln", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    return;
                }
                DecryptFolder(txtExportDateisystemPfad.Text, MelviLiaSettings.Instance.DatenPassPhase, true);
                btnDecrypt.Enabled = VerschluesselteDateienVorhanden;
            }
        }

        /// <summary>
        /// Decrypts every file in the folder whose name ends in the encryption extension followed
        /// by the key-file extension, counting outcomes by the boolean returned from
        /// SecureDecryptFile. Example: five matching files with two rejected keys give crypted = 3
        /// and notcrypted = 2, which selects the message asking for a corrected key. When nothing
        /// matches, both counts stay 0 and the plain success message reports zero files.
        /// </summary>
        public static void DecryptFolder(string folderName, string password, bool showMessage)
        {
            using (LogManager.GetTracer(Logger))
            {
                var p = password;
                // A fixed literal passed as the password is swapped for the pass phrase from the
                // settings singleton, letting callers request the configured key without knowing
                // it.
                if (p == "melviLiaKey") p = MelviLiaSettings.Instance.DatenPassPhase;
                var filenamesCrypt = Directory.GetFiles(folderName, "*" + Encrypter.CryptExtension + Encrypter.KeyFileExtension);
                var crypted = 0;
                var notcrypted = 0;
                foreach (var filename in filenamesCrypt)
                {
                    var isCrypted = Encrypter.SecureDecryptFile(filename, p);
                    if (isCrypted)
                    {
                        crypted++;
                    }
                    else
                    {
                        notcrypted++;
                    }
                }
                // showMessage lets callers decrypt silently; the counts are only reported through
                // these dialogs.
                if (showMessage)
                {
                    if (notcrypted > 0)
                    {
                        XMessageBox.Show("Es wurden Dateien entschlüsselt." + Environment.NewLine + 
                            "Anzahl Dateien: " + crypted + Environment.NewLine + 
                            "Bei " + notcrypted + " Dateien war der aktuelle Schlüssel " + Environment.NewLine + 
                            "  '" + p + "'"+ Environment.NewLine + 
                            " unpassend." + Environment.NewLine + 
                            Environment.NewLine + 
                            "Bitte korrigieren Sie den Schlüssel und versuchen es anschließend erneut.", 
                            "Dateien entschlüsseln", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        XMessageBox.Show("Es wurden Dateien entschlüsselt." + Environment.NewLine + 
                            "Anzahl Dateien: " + crypted, "Dateien entschlüsseln", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    
                }
            }
        }

        #endregion

        #region Cloud


        /// <summary>
        /// Hides all three provider images first, then shows at most one, and only while the cloud
        /// tab is selected. A provider text other than the three exact strings leaves every image
        /// hidden.
        /// </summary>
        private void ShowCloudProvider()
        {
            using (LogManager.GetTracer(Logger))
            {                
                imgDropBox.Visible = false;
                imgAmazonS3.Visible = false;
                imgGooglDrive.Visible = false;                
                if (tabModes.SelectedTab == tabCloud)
                {
                    switch (cbCloudProvider.Text)
                    {
                        case "GoogleDrive":
                            imgGooglDrive.Visible = true;                            
                            break;
                        case "AmazonS3":
                            imgAmazonS3.Visible = true;
                            break;
                        case "DropBox":
                            imgDropBox.Visible = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The second status line shows either the working directory or the stored reason, set by
        /// EnableConnectToCloudServer, why no connection is possible.
        /// </summary>
        private void ShowCloudStatus()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (tabModes.SelectedTab == tabCloud)
                {
                    tsLabelInfo.Text = "Cloud " + _imageList.Count + " Bilder";
                    StatusMessage2 = _cloudClient.IsConnected ? "Aktuelles Verzeichnis: " + _cloudWorkingDirectory : "nicht verbunden: " + _currentCloudProblem;
                }
            }
        }

        /// <summary>
        /// The button deletes selected files, or the current folder when no file is selected.
        /// Passing false always disables it. With a selection it is enabled. Otherwise it is
        /// enabled only for a non-root folder whose file list is empty: "/photos" with no files
        /// qualifies, "/" never does. The list holds files only, so subfolders do not count toward
        /// emptiness here.
        /// </summary>
        private void EnableCloudDeleteButton(bool enable)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!enable)
                {
                    _btnDeleteRemoteFileCloud.Enabled = false;
                    return;

                }
                if (listFilesCloud.SelectedItems.Count > 0)
                {
                    _btnDeleteRemoteFileCloud.Enabled = true;
                    return;
                }
                _btnDeleteRemoteFileCloud.Enabled = _cloudWorkingDirectory != "/" && listFilesCloud.Items.Count == 0;
            }
        }

        /// <summary>
        /// The log line is written only after Upload returns, so a failing upload leaves no entry
        /// here and its exception goes to the caller.
        /// </summary>
        private void UploadCloud(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                _cloudClient.Upload(path);
                Logger.Info("Cloud-Upload Datei: " + path);
            }
        }

        /// <summary>
        /// Upload buttons are re-enabled in every outcome. The status reports the error first, then
        /// cancellation, then success. The listing is refreshed afterwards so newly uploaded files
        /// appear.
        /// </summary>
        private void CloudTransmissionServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _btnUploadCloud.Enabled = true;
                _btnUploadCloudPAI.Enabled = true;
                if (e.Error != null)
                    StatusMessage = "Cloud-Upload fehlgeschlagen: " + e.Error.Message;
                else if (e.Cancelled)
                    StatusMessage = "Cloud-Upload abgebrochen.";
                else
                    StatusMessage = _imageList.Count + " Bilder erfolgreich hochgeladen.";
                ShowCloudFolderContent();                
            }
        }

        /// <summary>
        /// Builds the remote path by walking up to the root and joining names with single slashes.
        /// Example: root "/" becomes "/"; child "photos" gives "/photos" because the parent already
        /// ends in a slash; grandchild "trip" gives "/photos/trip". A root whose text differs from
        /// the base directory contributes its own text.
        /// </summary>
        private string GetCloudTreePath(TreeNode nStart)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (nStart.Parent != null)
                {
                    var sParent = GetCloudTreePath(nStart.Parent);
                    var sName = nStart.Text;
                    return (!sParent.EndsWith(@"/") && !sName.StartsWith(@"/")) ? sParent + @"/" + sName : sParent + sName;
                }

                return (nStart.Text == _cloudBaseDirectory) ? @"/" : nStart.Text;
            }
        }

        /// <summary>
        /// Changes the client into the node's path, then adds each remote subdirectory as a child
        /// node and fills the file list. Subdirectories already present under the node are not
        /// added again. On success the connection buttons switch to the connected state; any error
        /// resets the whole connection.
        /// </summary>
        private void OpenCloudFolder(TreeNode node)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    try
                    {
                        _cloudWorkingDirectory = GetCloudTreePath(node);
                        _cloudClient.ChangeDir(_cloudWorkingDirectory);
                        // Setting SelectedNode raises the tree's AfterSelect event when the
                        // selection changes.
                        _treeCloud.SelectedNode = node;
                        var dirlist = _cloudClient.GetDirectories();
                        var filelist = _cloudClient.GetFileList();
                        listFilesCloud.Items.Clear();
                        foreach (var d in dirlist)
                        {
                            if (FindNode(node, d) == null)
                            {
                                node.Nodes.Add(d, d, 0);
                            }
                        }
                        foreach (var l in filelist)
                        {
                            listFilesCloud.Items.Add(l);
                        }
                        // ExpandAll opens the whole subtree below the node, not just the newly
                        // added level.
                        node.ExpandAll();
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _cloudWorkingDirectory;
                        btnConnectCloud.Visible = false;
                        btnCancelConnectionCloud.Visible = true;
                        _btnUploadCloud.Enabled = true;
                        _btnUploadCloudPAI.Enabled = true;
                        _btnCreateDirectoryCloud.Enabled = true;
                    }
                    catch (Exception exception)
                    {
                        XMessageBox.Show("Problem beim Cloud-Zugriff" + Environment.NewLine + 
                            "Fehler: " + exception.Message);
                        ResetCloudConnection();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike OpenCloudFolder it does not touch the connect buttons. It changes the client
        /// directory before ShowCloudFolderContent, which lists the client's current directory.
        /// </summary>
        private void SelectCloudFolder(TreeNode node)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    try
                    {
                        _treeCloud.SelectedNode = node;
                        _cloudWorkingDirectory = GetCloudTreePath(node);
                        _cloudClient.ChangeDir(_cloudWorkingDirectory);
                        ShowCloudFolderContent();
                        EnableCloudDeleteButton(true);
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _cloudWorkingDirectory;
                    }
                    catch (Exception exception)
                    {
                        XMessageBox.Show("Problem beim Cloud-Zugriff" + Environment.NewLine + 
                            "Fehler: " + exception.Message);
                        ResetCloudConnection();
                    }
                }
            }
        }

        /// <summary>
        /// Lists whatever directory the client is currently in, so ChangeDir must have been called
        /// first. New subdirectories are attached to the selected tree node, which therefore must
        /// exist. Any error shows a message and resets the connection.
        /// </summary>
        private void ShowCloudFolderContent()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    var filelist = _cloudClient.GetFileList();
                    listFilesCloud.Items.Clear();
                    foreach (var l in filelist)
                    {
                        listFilesCloud.Items.Add(l);
                    }
                    // Re-evaluated after the list is refilled, because the refill clears any
                    // selection and the folder-empty rule applies.
                    EnableCloudDeleteButton(true);
                    var node = _treeCloud.SelectedNode;
                    var dirlist = _cloudClient.GetDirectories();
                    foreach (var d in dirlist)
                    {
                        if (FindNode(node, d) == null)
                        {
                            node.Nodes.Add(d, d, 0);
                        }
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Cloud-Zugriff: " + Environment.NewLine + 
                        "Fehler: " + exception.Message);
                    ResetCloudConnection();
                }
            }
        }


        /// <summary>
        /// Uses the tree's SelectedNode, which after selection is the node just chosen.
        /// </summary>
        private void TreeCloudAfterSelect(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = _treeCloud.SelectedNode;
                SelectCloudFolder(node);
            }
        }

        /// <summary>
        /// A double click opens the folder, which also updates the connect and upload buttons,
        /// whereas a single selection only refreshes its content.
        /// </summary>
        private void TreeCloudDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenCurrentCloudFolder();
            }
        }

        private void OpenCurrentCloudFolder()
        {
            using (LogManager.GetTracer(Logger))
            {
                var node = _treeCloud.SelectedNode;
                OpenCloudFolder(node);
            }
        }

        /// <summary>
        /// Only acts while disconnected, and then disables connecting and uploading before checking
        /// the prerequisites. The first failing check stores its reason in _currentCloudProblem and
        /// leaves the connect button disabled. Only Google Drive and Dropbox pass the provider
        /// check, and a user id must be shown. When both pass, the reason is cleared and connecting
        /// is enabled.
        /// </summary>
        private void EnableConnectToCloudServer()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!_cloudClient.IsConnected)
                {
                    btnConnectCloud.Enabled = false;
                    _btnUploadCloud.Enabled = false;
                    _btnUploadCloudPAI.Enabled = false;
                    if (cbCloudProvider.Text != "GoogleDrive" && cbCloudProvider.Text != "DropBox")
                    {
                        _currentCloudProblem = "Aktuell wird nur Google Drive oder DropBox unterstützt.";
                        return;
                    }
                    if (string.IsNullOrEmpty(_lblCurrentUserIdCloud.Text))
                    {
                        _currentCloudProblem = "Kein Cloud Benutzer angegeben.";
                        return;
                    }
                    _currentCloudProblem = "";
                    btnConnectCloud.Enabled = true;
                }
            }
        }


        /// <summary>
        /// A right click, after a Yes confirmation, disconnects and clears the client's cached
        /// connection data. A left click only closes the connection. Other mouse buttons do
        /// nothing.
        /// </summary>
        private void BtnCancelConnectionCloudMouseDown(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (XMessageBox.Show("Zurücksetzen der Verbindungsdaten" + Environment.NewLine + 
                        Environment.NewLine + 
                        "Durch den Rechtsklick auf die Schaltfläche setzen Sie Ihre Verbindungsdaten komplett zurück." + Environment.NewLine + 
                        "Diese´müssen dann beim nächsten Anmelden am Cloudserver erneut eingegeben werden." + Environment.NewLine + 
                        Environment.NewLine + 
                        "Möchten Sie fortfahren?", "Verbindungsdaten zurücksetzen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "melviLia.htm#SchaltflaechenCloud") != DialogResult.Yes)
                        return;
                    DisconnectCloudServer(true);
                }
                if (e.Button == MouseButtons.Left)
                {
                    DisconnectCloudServer(false);
                }
                
            }
        }

        /// <summary>
        /// The finally block resets the UI even when closing or clearing the cache throws, so the
        /// form never stays in the connected state after a disconnect attempt.
        /// </summary>
        private void DisconnectCloudServer(bool resetCache)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    _cloudWorkingDirectory = "/";
                    if (resetCache)
                    {
                        _cloudClient.ClearConnectionCache();    
                    }
                    else
                    {
                        _cloudClient.Close();    
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Abmelden vom Cloud Server" + Environment.NewLine + 
                        "Fehler: " + exception.Message);
                }
                finally
                {
                    ResetCloudConnection();
                }
            }
        }

        /// <summary>
        /// Central return to the disconnected state used by every cloud error path. Clearing
        /// _authCode makes the next ConnectCloudServer request a fresh authentication code.
        /// Emptying the tree matters because connecting adds the root node and then takes Nodes[0].
        /// </summary>
        private void ResetCloudConnection()
        {
            using (LogManager.GetTracer(Logger))
            {
                StatusMessage = "Keine Verbindung zur Cloud";
                _cloudWorkingDirectory = "/";
                StatusMessage2 = "";
                _authCode = "";                
                _treeCloud.Nodes.Clear();
                listFilesCloud.Items.Clear();
                btnConnectCloud.Visible = true;
                btnConnectCloud.Enabled = true;
                btnCancelConnectionCloud.Visible = false;
                _btnUploadCloud.Enabled = false;
                _btnUploadCloudPAI.Enabled = false;
                _btnCreateDirectoryCloud.Enabled = false;
                EnableCloudDeleteButton(false);
            }
        }

        /// <summary>
        /// Resets only when the client still reports a connection; otherwise the UI is assumed
        /// already in the disconnected state.
        /// </summary>
        private void CloudClientConnectionReset()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_cloudClient.IsConnected)
                {
                    ResetCloudConnection();
                }
            }
        }

        /// <summary>
        /// Configures the client from the provider box and settings, logs in, and when login fails
        /// obtains an authentication code, possibly through an embedded browser. It then opens the
        /// root folder. Any exception shows a message and resets the connection.
        /// </summary>
        private void ConnectCloudServer()
        {
            using (LogManager.GetTracer(Logger))
            {
                var useDevId = false;
                using (var su = Suspender.Suspend(this))
                {
                    // The status bar is removed from the suspender so it is not included in the
                    // suspension while the rest of the form is.
                    su.RemoveControl(_statusBar);
                    try
                    {
                        _cloudBaseDirectory = "/";
                        _cloudWorkingDirectory = "/";
                        _cloudClient.Server = cbCloudProvider.Text.Trim();
                        _cloudClient.UserId = _lblCurrentUserIdCloud.Text;
                        if (_cloudClient.Server == "GoogleDrive")
                        {
                            // Settings credentials are used only when both the id and the secret
                            // are non-empty; otherwise useDevId stays false and the fixed literal
                            // values below are assigned.
                            if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.CloudGooglClientId) && !string.IsNullOrEmpty(MelviLiaSettings.Instance.CloudGooglClientSecret))
                            {
                                _cloudClient.Username = MelviLiaSettings.Instance.CloudGooglClientId;
                                _cloudClient.Password = MelviLiaSettings.Instance.CloudGooglClientSecret;
                                useDevId = true;
                            }
                        }
                        else if (_cloudClient.Server == "DropBox")
                        {
                            if (!string.IsNullOrEmpty(MelviLiaSettings.Instance.CloudDropBoxAppId) && !string.IsNullOrEmpty(MelviLiaSettings.Instance.CloudDropBoxSecret))
                            {
                                _cloudClient.Username = MelviLiaSettings.Instance.CloudDropBoxAppId;
                                _cloudClient.Password = MelviLiaSettings.Instance.CloudDropBoxSecret;
                                useDevId = true;
                            }
                        }

                        if (!useDevId)
                        {
                            if (_cloudClient.Server == "GoogleDrive")
                            {
                                _cloudClient.Username = "YOUR_GOOGLE_CLIENT_ID";
                                _cloudClient.Password = "YOUR_GOOGLE_CLIENT_SECRET";
                            }
                            else if (_cloudClient.Server == "DropBox")
                            {
                                _cloudClient.Username = "YOUR_DROPBOX_APP_KEY";
                                _cloudClient.Password = "YOUR_DROPBOX_APP_SECRET";
                            }
                        }
                        // A failed login with a code already stored skips the request and just
                        // hands that code to the client.
                        if (!_cloudClient.Login())
                        {
                            if (string.IsNullOrEmpty(_authCode))
                            {
                                btnConnectCloud.Enabled = false;
                                _btnUploadCloud.Enabled = false;
                                _btnUploadCloudPAI.Enabled = false;
                                string browserUrl;
                                // When the request fails, the UI is left unchanged and _authCode
                                // stays empty, so an empty code is handed to the client.
                                var success = _cloudClient.RequestAuthenticationCode(out browserUrl);
                                if (success)
                                {
                                    btnAuthenticateUserCloud.Visible = false;
                                    _lblCurrentUserIdCloud.Visible = false;
                                    txtEnterAuthCodeCloud.Text = "";
                                    txtEnterAuthCodeCloud.Visible = true;
                                    _lblAuthenticodeCloud.Visible = true;
                                    btnAcceptAuthCodeCloud.Visible = true;
                                    _authCode = "";
                                    // Only clients that supply the code through a browser page
                                    // open the dialog. Cancelling restores the user-id controls
                                    // and resets the connection. An empty token returns early with
                                    // the code-entry controls still visible and connecting
                                    // disabled.
                                    if (_cloudClient.ProvidesAuthenticationCode)
                                    {
                                        var browser = new DlgBrowser(browserUrl);
                                        if (browser.ShowDialog() == DialogResult.Cancel)
                                        {
                                            txtEnterAuthCodeCloud.Visible = false;
                                            _lblAuthenticodeCloud.Visible = false;
                                            btnAcceptAuthCodeCloud.Visible = false;
                                            btnAuthenticateUserCloud.Visible = true;
                                            _lblCurrentUserIdCloud.Visible = true;
                                            ResetCloudConnection();
                                            return;
                                        }
                                        if (!string.IsNullOrEmpty(browser.AuthenticationToken))
                                        {
                                            _authCode = browser.AuthenticationToken;
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                    txtEnterAuthCodeCloud.Visible = false;
                                    _lblAuthenticodeCloud.Visible = false;
                                    btnAcceptAuthCodeCloud.Visible = false;
                                    btnAuthenticateUserCloud.Visible = true;
                                    _lblCurrentUserIdCloud.Visible = true;
                                    // A fixed literal stands in as the code when none was
                                    // obtained, so the client receives a non-empty value.
                                    if (string.IsNullOrEmpty(_authCode))
                                    {
                                        _authCode = "MyCode";
                                    }
                                }
                                btnConnectCloud.Enabled = true;
                            }
                            // The code is set before the first directory call below.
                            _cloudClient.AuthenticationCode = _authCode;
                        }

                        _cloudClient.ChangeDir(_cloudWorkingDirectory);
                        // The root node's key and text are both the base directory "/", which
                        // GetCloudTreePath maps back to "/". Nodes[0] is this root only because
                        // the tree was empty before connecting.
                        _treeCloud.Nodes.Add(_cloudBaseDirectory, _cloudBaseDirectory, 0);
                        var node = _treeCloud.Nodes[0];
                        _treeCloud.SelectedNode = node;
                        OpenCurrentCloudFolder();
                        StatusMessage = "Verbunden mit " + _cloudBaseDirectory;
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _cloudWorkingDirectory;
                    }
                    catch (Exception exception)
                    {
                        XMessageBox.Show("Problem beim Coud-Zugriff" + Environment.NewLine + 
                            "Fehler: " + exception.Message);
                        ResetCloudConnection();
                    }
                }
            }
        }

        /// <summary>
        /// SelectedItem is null when the selection is cleared, so only an actual file triggers the
        /// remote size lookup. A failing lookup resets the whole connection.
        /// </summary>
        private void ListFilesCloudSelectedIndexChanged(object sender, EventArgs e)
        {            
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    var filename = listFilesCloud.SelectedItem as string;
                    if (!string.IsNullOrEmpty(filename))
                    {
                        var size = _cloudClient.GetFileSize(filename);
                        StatusMessage2 = "Größe: " + FileSize(size);
                        EnableCloudDeleteButton(true);
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Coud-Zugriff" + Environment.NewLine + 
                        "Fehler: " + exception.Message);
                    ResetCloudConnection();
                }
            }
        }

        /// <summary>
        /// The focus check keeps the selection when focus moves to the delete button, so its click
        /// still sees the selected files; leaving to anything else disables deletion and clears the
        /// selection.
        /// </summary>
        private void ListFilesCloudLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (FindFocusedControl(this) != _btnDeleteRemoteFileCloud)
                {
                    EnableCloudDeleteButton(false);
                    listFilesCloud.SelectedItems.Clear();
                }
            }
        }

        /// <summary>
        /// Selected files take priority; with no selection the current folder is deleted instead,
        /// matching the rule EnableCloudDeleteButton uses to enable the button.
        /// </summary>
        private void BtnDeleteRemoteFileCloudClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (listFilesCloud.SelectedItems.Count > 0)
                    {
                        DeleteCloudFiles();
                    }
                    else
                    {
                        DeleteCloudFolder();
                    }
                }
            }
        }

        #endregion

    }
}
