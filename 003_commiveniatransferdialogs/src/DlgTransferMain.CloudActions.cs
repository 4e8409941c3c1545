/*
 * Part of the main transfer form: it restores and stores settings in the registry and handles the
 * cloud tab. LoadSettingsFromRegistry fills controls and fields from stored values or defaults,
 * and StoreSettingsToRegistry writes most of them back. The cloud tab switches between a label
 * showing the current user and entry boxes for a user name or an authentication code, and passes
 * the accepted user to _cloudClient. Uploads do not transfer directly: they set the follow-up
 * worker, its completion handler and the transmission method, then start _preProcessor. Folder and
 * file operations run under a sand-timer suspender and report any exception in a message box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.tools;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Settings kept in the registry between starts, and the cloud tab's handlers.
    /// </summary>
    public partial class DlgTransferMain
    {
        #region Settings

        /// <summary>
        /// Restores the settings of the last session; runs before the change handlers are attached.
        /// The eight output preferences are those that the preferences button stores.
        /// </summary>
        private void LoadSettingsFromRegistry()
        {
            // The tracer from LogManager is disposed when the block ends, so it spans the whole
            // method; every handler below follows this pattern.
            using (LogManager.GetTracer(Logger))
            {
                // Defaults when nothing is stored: IPTC writing on; compression, encryption,
                // signing and original file names off; and "Original" for size, format and colour
                // space.
                chkUseOriginalFileNames.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, OriginalDateinamenKey, false);
                chkWriteIPTC.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, IptcDatenSchreibenKey, true);
                chkKomprimiert.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, KompressionKey, false);
                chkCrypt.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, VerschluesselnKey, false);
                chkSignImages.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, SignaturKey, false);
                comboDateigroesse.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, DateiGroesseKey, "Original");
                comboDateiformat.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, DateiFormatKey, "Original");
                comboFarbraum.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, FarbraumKey, "Original");
                // The conversion value is derived here from the loaded text so the field and the
                // combo box agree from the start.
                _farbraumConvert = ConvertStringToFarbraum(comboFarbraum.Text);

                txtExportDateisystemPfad.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, FileSystemExportFolderSettingKey, "");
                chkDeleteFolderBeforeExport.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, FileSystemDeleteFoldersKey, false);
                chkOverwrite.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, FileSystemOverwriteFilesKey, false);

                // Only the number of variants is read here; StoreSettingsToRegistry writes it
                // together with one value per variant.
                _anzahlVarianten = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, VarianteSettingAnzahlVariantenKey, 1);
                chkVariantenGruppieren.Checked = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey, VarianteSettingVariantenGruppierenKey, false);

                // Defaults of the three presets: small is 72 dpi, 640 x 480, 25 %; medium is 150
                // dpi, 1280 x 960, 50 %; large is 300 dpi, 2560 x 1920, 75 %.
                _dateiGroesseKleinDPI = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseKleinDPIKey, 72);
                _dateiGroesseMittelDPI = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseMittelDPIKey, 150);
                _dateiGroesseGrossDPI = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseGrossDPIKey, 300);
                _dateiGroesseKleinX = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseKleinXKey, 640);
                _dateiGroesseMittelX = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseMittelXKey, 1280);
                _dateiGroesseGrossX = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseGrossXKey, 2560);
                _dateiGroesseKleinY = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseKleinYKey, 480);
                _dateiGroesseMittelY = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseMittelYKey, 960);
                _dateiGroesseGrossY = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseGrossYKey, 1920);
                _dateiGroesseKleinProzent = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseKleinProzentKey, 25);
                _dateiGroesseMittelProzent = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseMittelProzentKey, 50);
                _dateiGroesseGrossProzent = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiGroesseGrossProzentKey, 75);
                // Stored as an int and cast back to the enum, with Dimension as the default; a
                // stored number matching none of the three values leaves all radio buttons
                // unchecked.
                _dateiSkalierung = (DateiSkalierung) RegistryAccessor.HKCUReadInt(MiveniaRegistryKey, DateiSkalierungKey, (int) DateiSkalierung.Dimension);
                rdAufloesung.Checked = _dateiSkalierung == DateiSkalierung.Aufloesung;
                rdDimension.Checked = _dateiSkalierung == DateiSkalierung.Dimension;
                rdProzent.Checked = _dateiSkalierung == DateiSkalierung.Prozentwert;
                cbDateiGroesseVoreinstellung.SelectedIndex = 0;
                // The handler is called directly so the effect of preset 0 is applied during
                // loading, whether or not setting SelectedIndex raised the event.
                CbDateiGroesseVoreinstellungSelectedIndexChanged(this, EventArgs.Empty);

                _lblCurrentUserIdCloud.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, CurrentCloudUserKey, "");
                _lblCurrentUserIdSocialMedia.Text = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, CurrentSocialNetworkUserKey, "");
                // The clients start with the users of the last session, read from the same values
                // the labels show.
                _cloudClient.UserId = _lblCurrentUserIdCloud.Text;
                _socialMediaClient.UserId = _lblCurrentUserIdSocialMedia.Text;

                // The property grid edits the MelviLiaSettings singleton in place.
                propertySettings.SelectedObject = MelviLiaSettings.Instance;
            }
        }

        /// <summary>
        /// Stores the session's settings at closing (the output preferences only by their button).
        /// </summary>
        private void StoreSettingsToRegistry()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The export path is stored trimmed.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, FileSystemExportFolderSettingKey, txtExportDateisystemPfad.Text.Trim());
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, FileSystemDeleteFoldersKey, chkDeleteFolderBeforeExport.Checked);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, FileSystemOverwriteFilesKey, chkOverwrite.Checked);

                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, VarianteSettingAnzahlVariantenKey, _anzahlVarianten);
                // One value is written per variant, numbered from 1: with _anzahlVarianten 3 the
                // keys are VarianteSettingKey plus "1", "2" and "3".
                for (int i = 0; i < _anzahlVarianten; i++)
                {
                    // The invariant culture keeps the number in the key name independent of the
                    // user's locale.
                    RegistryAccessor.HKCUWrite(MiveniaRegistryKey, VarianteSettingKey + (i + 1).ToString(CultureInfo.InvariantCulture), GetVariantenStringForIndex(i));
                }
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, VarianteSettingVariantenGruppierenKey, chkVariantenGruppieren.Checked);

                // Written as an int to match the cast in LoadSettingsFromRegistry.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiSkalierungKey, (int) _dateiSkalierung);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseKleinDPIKey, _dateiGroesseKleinDPI);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseMittelDPIKey, _dateiGroesseMittelDPI);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseGrossDPIKey, _dateiGroesseGrossDPI);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseKleinXKey, _dateiGroesseKleinX);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseMittelXKey, _dateiGroesseMittelX);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseGrossXKey, _dateiGroesseGrossX);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseKleinYKey, _dateiGroesseKleinY);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseMittelYKey, _dateiGroesseMittelY);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseGrossYKey, _dateiGroesseGrossY);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseKleinProzentKey, _dateiGroesseKleinProzent);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseMittelProzentKey, _dateiGroesseMittelProzent);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, DateiGroesseGrossProzentKey, _dateiGroesseGrossProzent);

                // The labels hold the accepted user names, kept in step with the clients at load
                // and by AcceptCloudUser.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, CurrentCloudUserKey, _lblCurrentUserIdCloud.Text);
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, CurrentSocialNetworkUserKey, _lblCurrentUserIdSocialMedia.Text);
            }
        }

        /// <summary>
        /// The external tool for clouds and social networks needs .NET Framework 4: Ignore when it
        /// is present, else the user's answer to the offer of installing it.
        /// </summary>
        private DialogResult NeedsNetINstall()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Environment.Version is the runtime version, so any runtime of major version 4 or
                // later counts as present.
                if (Environment.Version.Major >= 4)
                {
                    return DialogResult.Ignore;
                }
                // Retry stands for the user agreeing to install and Cancel for declining; the
                // caller acts on the answer.
                return XMessageBox.Show("Für die Verbindung wird das .NET Framework 4 benötigt." + Environment.NewLine +
                                        "Möchten Sie es jetzt installieren?", "Installation .NET Framework",
                                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
            }
        }

        #endregion

        #region Cloud

        private void BtnConnectCloudClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ConnectCloudServer();
            }
        }

        private void BtnAuthenticateUserClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Switches to entry mode: the text box replaces the label and starts with the
                // current user.
                txtEnterCurrentCloudUser.Visible = true;
                _lblCurrentUserIdCloud.Visible = false;
                btnAcceptCloudUser.Visible = true;
                txtEnterCurrentCloudUser.Text = _lblCurrentUserIdCloud.Text;
                txtEnterCurrentCloudUser.Focus();
            }
        }

        private void AcceptCloudUser()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Back to display mode. The trimmed entry becomes both the label text and the
                // client user, then the connect button and the status are refreshed for the new
                // user.
                txtEnterCurrentCloudUser.Visible = false;
                btnAcceptCloudUser.Visible = false;
                _lblCurrentUserIdCloud.Visible = true;

                var user = txtEnterCurrentCloudUser.Text.Trim();
                _lblCurrentUserIdCloud.Text = user;
                _cloudClient.UserId = user;
                Logger.Info("Cloud User: '" + user + "' übernommen");
                EnableConnectToCloudServer();
                ShowCloudStatus();
            }
        }

        private void BtnAcceptCloudUserClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AcceptCloudUser();
            }
        }

        private void TxtEnterCurrentCloudUserKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Return accepts only while the accept button is enabled, and ends the handling
                // either way.
                if (e.KeyCode == Keys.Return)
                {
                    if (btnAcceptCloudUser.Enabled)
                    {
                        AcceptCloudUser();
                    }
                    return;
                }
                // Escape leaves entry mode without taking the typed name, but only while the
                // accept button is enabled.
                if ((e.KeyCode == Keys.Escape) && (btnAcceptCloudUser.Enabled))
                {
                    txtEnterCurrentCloudUser.Visible = false;
                    btnAcceptCloudUser.Visible = false;
                    _lblCurrentUserIdCloud.Visible = true;
                }
            }
        }

        private void AcceptAuthCodeCloud()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The code is stored as typed, without trimming; TxtEnterAuthCodeTextChanged only
                // keeps a blank code from being accepted.
                _authCode = txtEnterAuthCodeCloud.Text;
                Logger.Info("Authenticode gesetzt");
                btnAcceptAuthCodeCloud.Visible = false;
                txtEnterAuthCodeCloud.Visible = false;
                btnAuthenticateUserCloud.Visible = true;
                _lblCurrentUserIdCloud.Visible = true;
                _lblAuthenticodeCloud.Visible = false;
                // Connecting becomes possible once a code has been accepted.
                btnConnectCloud.Enabled = true;
            }
        }

        private void BtnAcceptAuthCodeClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AcceptAuthCodeCloud();
            }
        }

        private void TxtEnterAuthCodeKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (btnAcceptAuthCodeCloud.Enabled)
                    {
                        AcceptAuthCodeCloud();
                    }
                    return;
                }
                // Escape hides the entry without touching _authCode or the connect button.
                if (e.KeyCode == Keys.Escape)
                {
                    btnAcceptAuthCodeCloud.Visible = false;
                    txtEnterAuthCodeCloud.Visible = false;
                    _lblAuthenticodeCloud.Visible = false;
                    btnAuthenticateUserCloud.Visible = true;
                    _lblCurrentUserIdCloud.Visible = true;
                }
            }
        }

        private void TxtEnterAuthCodeTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Blank or whitespace-only input keeps the button disabled, which also blocks
                // Return in TxtEnterAuthCodeKeyDown.
                btnAcceptAuthCodeCloud.Enabled = txtEnterAuthCodeCloud.Text.Trim().Length > 0;
            }
        }

        private void CbCloudProviderSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A provider change drops any current connection before the connect button and the
                // status are refreshed for the new provider.
                ShowCloudProvider();
                DisconnectCloudServer(false);
                EnableConnectToCloudServer();
                ShowCloudStatus();
            }
        }

        private void ImgGooglDriveClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The three logos each open the provider's web page.
                OpenLink("https://www.google.com/drive/");
            }
        }

        private void ImgAmazonS3Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenLink("https://aws.amazon.com/s3/");
            }
        }

        private void ImgDropBoxClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenLink("https://www.dropbox.com/");
            }
        }

        private void BtnUploadCloudClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // The check boxes are copied into the properties at click time, so the run
                    // uses their state when the upload starts.
                    UseCompression = chkKomprimiert.Checked;
                    WriteIPTCData = chkWriteIPTC.Checked;
                    UseEncryption = chkCrypt.Checked;
                    // Nothing starts when ZusammenfassendeMeldung returns false; this handler
                    // differs from BtnUploadCloudPaiClick only in the title, the second argument
                    // and PaiExport.
                    if (ZusammenfassendeMeldung("Cloud Upload Bilder", false, false))
                    {
                        ShowProgressbar();
                        // The error count is reset so each run reports only its own transmission
                        // errors.
                        _imageList.CountTransmissionErrors = 0;
                        _imageList.PaiExport = false;
                        // These three fields decide what follows the preprocessing run, so they
                        // are set before _preProcessor is started.
                        _preProcessor2NdStep = _transmissionService;
                        _transMissionRunWorkerCompleted = CloudTransmissionServiceRunWorkerCompleted;
                        _transmissionMethod = UploadCloud;
                        // RunWorkerAsync throws InvalidOperationException if the worker is still
                        // busy; the catch below then shows the message and resets the connection.
                        _preProcessor.RunWorkerAsync();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Formatieren der Dateien für den Cloud Upload" + Environment.NewLine + "Fehler: " + exception.Message);
                    ResetCloudConnection();
                }
            }
        }

        private void BtnUploadCloudPaiClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    UseCompression = chkKomprimiert.Checked;
                    WriteIPTCData = chkWriteIPTC.Checked;
                    UseEncryption = chkCrypt.Checked;
                    if (ZusammenfassendeMeldung("Cloud Upload Datenbankexport", true, false))
                    {
                        ShowProgressbar();
                        _imageList.CountTransmissionErrors = 0;
                        // PaiExport true marks this run as the database export.
                        _imageList.PaiExport = true;
                        _preProcessor2NdStep = _transmissionService;
                        _transMissionRunWorkerCompleted = CloudTransmissionServiceRunWorkerCompleted;
                        _transmissionMethod = UploadCloud;
                        _preProcessor.RunWorkerAsync();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Formatieren der Dateien für den Cloud Upload" + Environment.NewLine + "Fehler: " + exception.Message);
                    ResetCloudConnection();
                }
            }
        }

        private void BtnCreateDirectoryCloudClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = new DlgAddFolder();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    using (Suspender.ShowSandTimerAndSuspend(this))
                    {
                        try
                        {
                            _cloudClient.CreateDirectory(dialog.FolderName);
                            // The tree node is added under the selected node only after the cloud
                            // call succeeded; an exception from either step shows a message and
                            // resets the connection.
                            _treeCloud.SelectedNode.Nodes.Add(dialog.FolderName);
                        }
                        catch (Exception exception)
                        {
                            XMessageBox.Show("Problem beim Anlegen eines Ordners in der Cloud" + Environment.NewLine + "Fehler: " + exception.Message);
                            ResetCloudConnection();
                        }
                    }
                }
            }
        }

        private void DeleteCloudFiles()
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                try
                {
                    // The count only appears in the confirmation text.
                    int count = listFilesCloud.SelectedItems.Count;
                    // Only Yes deletes; No and Cancel both leave the files in place.
                    if (XMessageBox.Show("Möchten Sie die selektierten Dateien in der Cloud löschen?" + Environment.NewLine +
                                         "Anzahl zu löschender Dateien: " + count, "Cloud Dateien löschen",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true,
                                         "hauptmas.htm#Meldungen") == DialogResult.Yes)
                    {
                        // The selected names are copied first so the deletions run over a fixed
                        // list rather than the live SelectedItems collection.
                        var dateien = new List<string>();
                        foreach (string o in listFilesCloud.SelectedItems)
                        {
                            dateien.Add(o);
                        }
                        foreach (string s in dateien)
                        {
                            // Files are deleted one by one; an exception stops the remaining
                            // deletions and skips the refresh.
                            _cloudClient.DeleteFile(s);
                        }
                        ShowCloudFolderContent();
                    }
                }
                catch (Exception exception)
                {
                    XMessageBox.Show("Problem beim Löschen in der Cloud" + Environment.NewLine + "Fehler: " + exception.Message);
                }
            }
        }

        private void DeleteCloudFolder()
        {
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
                try
                {
                    // An empty node text skips the question and deletes nothing.
                    var folderName = _treeCloud.SelectedNode.Text;
                    if (!string.IsNullOrEmpty(folderName) &&
                        XMessageBox.Show("Möchten Sie den Ordner in der Cloud löschen?" + Environment.NewLine +
                                         "Zu löschender Ordner: " + folderName, "Cloud Ordner löschen",
                                         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true,
                                         "hauptmas.htm#Meldungen") == DialogResult.Yes)
                    {
                        // Moves to the parent directory first so RemoveDir can address the folder
                        // by its name.
                        _cloudClient.ChangeDir("..");
                        _cloudClient.RemoveDir(folderName);
                        // The tree node is removed only after both cloud calls succeeded.
                        _treeCloud.SelectedNode.Remove();
                    }
                }
                catch (Exception exception)
                {
                    // Unlike a failed folder creation, a failed deletion does not reset the
                    // connection.
                    XMessageBox.Show("Problem beim Löschen eines Ordners in der Cloud" + Environment.NewLine + "Fehler: " + exception.Message);
                }
            }
        }

        #endregion
    }
}
