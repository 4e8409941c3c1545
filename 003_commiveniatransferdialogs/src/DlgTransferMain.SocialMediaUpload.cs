/*
 * Handles posting the current image list to social networks from the main transfer dialog, plus
 * the settings for the eight variant groups. A single upload and a multi-network cross-post both
 * reuse the uploader's pipeline. _preProcessor runs first, then _transmissionService, which calls
 * UploadSocialNetwork for each file and ends in a completion handler stored in
 * _transMissionRunWorkerCompleted. Both paths turn off compression, encryption and original file
 * names before starting, and the completion handlers restore them from the checkboxes.
 * _socialMediaClient, the counters of _imageList and the cross-posting index are shared between
 * the click handlers and those completion handlers. The variant groups are saved as pipe-separated
 * strings and restored from the registry.
 */
namespace com.mivenia.transfer.dialogs
{
    #region using
    using ICSharpCode.SharpZipLib.Zip;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;
    using System.Globalization;
    using com.mivenia.framework.common;
    using com.mivenia.framework.common.logging;
    using com.mivenia.framework.common.ui;
    using com.mivenia.transfer.core;
    using com.mivenia.metadata;
    using com.mivenia.framework.common.ui.XMessageBox;
    
    #endregion
    
    public partial class DlgTransferMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies the three stored Tumblr settings (client id, client secret, blog name) into
        /// _socialMediaClient as Username, Password and Blog, but only when all three are
        /// non-empty, and then returns true. If any of them is missing, the client is left
        /// unchanged and the method returns false. Unless silent is set, it first shows a setup
        /// message telling the user which keys and blog name to enter.
        /// </summary>
        private bool GetTumblrKeys(bool silent)
        {
            using (LogManager.GetTracer(Logger))
            {
                // check, if key present
                if ((!String.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTumblrClientId))
                    && (!String.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTumblrClientSecret))
                    && (!String.IsNullOrEmpty(MelviLiaSettings.Instance.SocialMediaTumblrBlogname)))
                {
                    // Client id and secret go into the generic Username and Password fields, so
                    // the same client object serves every provider.
                    _socialMediaClient.Username = MelviLiaSettings.Instance.SocialMediaTumblrClientId;
                    _socialMediaClient.Password = MelviLiaSettings.Instance.SocialMediaTumblrClientSecret;
                    _socialMediaClient.Blog = MelviLiaSettings.Instance.SocialMediaTumblrBlogname;
                }
                else
                {
                    // With silent set, the caller gets only the false result and no dialog, which
                    // suits checks that run without a user action.
                    if (!silent)
                    {
                        XMessageBox.Show("Fehlende Tumblr Konfiguration" + Environment.NewLine + Environment.NewLine +
                                          "Für die Kommunikation mit Tumblr müssen auf Ihrer Tumblr-Webseite 2 Schlüssel  " + Environment.NewLine +
                                          "beantragt werden, die anschließend in den Einstellungen von mivenia Transfer" + Environment.NewLine +
                                          "eingetragen werden. Zudem muss noch der Name Ihres persönlichen Blogs in " + Environment.NewLine +
                                          "den Einstellungen von mivenia Transfer hinterlegt werden." + Environment.NewLine +
                                          Environment.NewLine + "Bitte beachten Sie auch die Dokumentation durch Tumblr auf folgenden Link:" + Environment.NewLine +
                                          "http://www.mivenia.example/downloads/Tumblr.pdf",
                                          "Tumblr-Kommunikation einrichten",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk,
                                          true);
                    }
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Puts the social media UI back into the not-connected state. The status line is set to no
        /// connection, the second line is cleared and the stored auth code is emptied. Connect is
        /// shown and enabled, cancel-connection is hidden and upload is disabled.
        /// </summary>
        private void ResetSocialNetworkConnection()
        {
            using (LogManager.GetTracer(Logger))
            {
                StatusMessage = "Keine Verbindung zu Social Media";
                StatusMessage2 = "";
                // Clearing the auth code means a later connect cannot reuse a code from an earlier
                // session.
                _authCodeSocialMedia = "";
                _btnConnectSocialMedia.Visible = true;
                _btnConnectSocialMedia.Enabled = true;
                _btnCancelConnectionSocialMedia.Visible = false;
                _btnUploadSocialMedia.Enabled = false;
            }
        }
        /// <summary>
        /// Starts a cross-post of the current images to several networks. It lists only the
        /// providers for which IsConnectedSocialMediaProvider is true and asks for confirmation.
        /// The user picks networks in DlgSelectSocialMediaProviders. It then runs the shared
        /// preprocessing and transmission once for the first chosen provider.
        /// SocialNetworkTransmissionServiceContinue then moves through the rest of the list.
        /// </summary>
        private void BtnDistributeSocialMediaClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // test, if a provider is connected
                bool found = false;
                // The dialog is filled while searching, so it offers exactly the providers that
                // were connected at this moment.
                DlgSelectSocialMediaProviders dlgMulti = new DlgSelectSocialMediaProviders();
                foreach (string prov in this._socialMediaProviders)
                {
                    if (IsConnectedSocialMediaProvider(prov))
                    {
                        dlgMulti.AddProvider(prov);
                        found = true;
                    }
                }

                // Without a connected provider there is nothing to choose from, so the user is
                // told to connect first and nothing else happens.
                if (!found)
                {
                    XMessageBox.Show("Es wurde kein Provider gefunden, der aktuell automatisch verbunden werden könnte." + Environment.NewLine +
                                      Environment.NewLine + "Bitte vebinden Sie sich zunachst mit den gewünschten sozialen Netzwerken und " + Environment.NewLine +
                                      "versuchen es anschließend erneut." , "Kein soziales Netzwerk verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,true,
                                      "melviLia.htm#SocialMedia");
                    return;
                }

                // The question offers Yes, No and Cancel, and only Yes goes on. No and Cancel both
                // leave the method silently.
                if (XMessageBox.Show("Es werden die akutellen Bilder an ausgewählte soziale Netzwerke übertragen." +
                                    Environment.NewLine + "Sie können dazu die Netzwerke auswählen, die aktuell verbunden sind." + Environment.NewLine + Environment.NewLine +
                                    "Möchten Sie fortfahren?", "An mehrere soziale Netzwerke übertragen", MessageBoxButtons.YesNoCancel,
                                                             MessageBoxIcon.Question, true, "melviLia.htm#SocialMedia") != DialogResult.Yes)
                {
                    return;
                }

                
                // An OK with zero providers selected shows a hint, while closing the dialog any
                // other way just returns without a message.
                DialogResult result = dlgMulti.ShowDialog();
                if (result != DialogResult.OK || dlgMulti.CountSelected == 0)
                {
                    if (result == DialogResult.OK)
                    {
                        XMessageBox.Show("Es wurde kein Provider ausgwählt, oder es ist derzeit kein Provider verbunden." + Environment.NewLine +                        
                                          "Bitte vebinden Sie sich mit den gewünschten sozialen Netzwerken und " + Environment.NewLine +
                                          "versuchen es anschließend erneut.", "Kein soziales Netzwerk verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,true,
                                          "melviLia.htm#SocialMedia");
                    }
                    return;
                }

                // The selection is copied into the field list because the completion handler reads
                // it after this method has returned. The index starts at 0, the first selected
                // provider.
                _crossPosting = true;
                _lstSocialMediaProviderForMultiPost.Clear();
                _idxSocialMediaProviderForCrossPosting = 0;
                foreach (string selProv in dlgMulti.SelectedProviders)
                {
                    _lstSocialMediaProviderForMultiPost.Add(selProv);
                }

                // Posting sends the images as they are, so compression, encryption and original
                // file names are forced off here. The continuation handler restores them from the
                // checkboxes once the last provider is done.
                UseCompression = false;
                UseEncryption = false;
                UseOrigfilenames = false;
                if (ZusammenfassendeMeldung("Posting in mehrere soziale Netzwerke", false, false))
                {
                    // we use the same methods (preprocessor and transmitter) just like the uploader 
                    _imageList.CountTransmissionErrors = 0;
                    // The image list's own flags are turned off too, matching the flags above, and
                    // the error counter is reset so that the final count covers only this run.
                    _imageList.Verschluesseln = false;
                    _imageList.PaiExport = false;
                    _imageList.OriginalDateinamenVerwenden = false;
                    // Selecting the provider in the combo box comes before
                    // ConnectSocialMediaServer, and UploadSocialNetwork also reads
                    // cbSocialMediaProvider.Text to apply its Flickr and Twitter rules.
                    cbSocialMediaProvider.SelectedItem = _lstSocialMediaProviderForMultiPost[_idxSocialMediaProviderForCrossPosting];
                    ConnectSocialMediaServer();
                    ShowProgressbar();

                    // The preprocessor hands over to _transmissionService. Storing
                    // SocialNetworkTransmissionServiceContinue as the completion handler is what
                    // chains the remaining providers, and UploadSocialNetwork is the per-file
                    // sender.
                    _preProcessor2NdStep = _transmissionService;
                    _transMissionRunWorkerCompleted = SocialNetworkTransmissionServiceContinue;
                    _transmissionMethod = UploadSocialNetwork;
                    // The work is asynchronous, so this method returns at once. Everything after
                    // the first provider happens in the completion handler.
                    _preProcessor.RunWorkerAsync();
                }
            }
        }
        /// <summary>
        /// Posts the current images to the single provider that is currently connected, using the
        /// same preprocessor and transmission chain as the cross-post. It ends in
        /// SocialNetworkTransmissionServiceRunWorkerCompleted instead of the continuation. Any
        /// exception while the run is being set up shows its message and resets the connection UI.
        /// </summary>
        private void BtnUploadSocialMediaClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                UseCompression = false;
                UseEncryption = false;
                UseOrigfilenames = false;
                // Unlike the cross-post, this path takes the IPTC setting from its checkbox.
                WriteIPTCData = chkWriteIPTC.Checked;
                if (ZusammenfassendeMeldung("Posting ins soziale Netzwerk", false, false))
                {
                    // we use the same methods (preprocessor and transmitter) just like the uploader 
                    _imageList.CountTransmissionErrors = 0;
                    _imageList.Verschluesseln = false;
                    _imageList.PaiExport = false;
                    _imageList.OriginalDateinamenVerwenden = false;
                    ShowProgressbar();

                    // The handler stored here writes a one-time summary, so the run stops after
                    // this provider.
                    _preProcessor2NdStep = _transmissionService;
                    _transMissionRunWorkerCompleted = SocialNetworkTransmissionServiceRunWorkerCompleted;
                    _transmissionMethod = UploadSocialNetwork;
                    _preProcessor.RunWorkerAsync();

                }

                }
                catch (Exception ex)
                {
                    // After a failure the connection UI is reset as well, so the user has to
                    // connect again before another upload.
                    XMessageBox.Show("Problem beim Formatieren der Dateien für das Posting im sozialen Netzwerk" + Environment.NewLine + "Fehler: " + ex.Message);
                    ResetSocialNetworkConnection();
                }
            }
        }
        /// <summary>
        /// Runs when a single-provider upload finishes. It re-enables the upload button and
        /// restores the compression, encryption and file-name flags from their checkboxes. It then
        /// writes a summary to the status line.
        /// </summary>
        private void SocialNetworkTransmissionServiceRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {			
                _btnUploadSocialMedia.Enabled = true;
                // These three flags were forced off by the click handler. They are restored here
                // so that a normal transfer afterwards uses the user's checkbox settings again.
                UseEncryption = chkCrypt.Checked;
                UseCompression = chkKomprimiert.Checked;
                UseOrigfilenames = chkUseOriginalFileNames.Checked;

                // Excluded images and failed images are taken away from the total. Example: 10
                // images, 2 excluded and 1 error give 7, and the status reports 7 uploaded and 1
                // not transferred. With 0 errors, only the uploaded count is shown.
                int countImagesUploaded = _imageList.Count - _imageList.CountExcluded - _imageList.CountTransmissionErrors;
                if (countImagesUploaded > 0)
                {
                    if (_imageList.CountTransmissionErrors > 0)
                    {
                        StatusMessage = countImagesUploaded + " Bilder erfolgreich hochgeladen, " + _imageList.CountTransmissionErrors + " nicht übertragen.";
                    }
                    else
                    {
                        StatusMessage = countImagesUploaded + " Bilder erfolgreich hochgeladen.";
                    }
                }
                else
                {
                    StatusMessage = "Kein Bild hochgeladen.";
                }
            }
        }
        /// <summary>
        /// Completion handler for cross-posting. It moves _idxSocialMediaProviderForCrossPosting to
        /// the next selected provider, connects to it and runs _transmissionService again. The
        /// preprocessing is not repeated, so the same prepared files go to every network. After the
        /// last provider it clears the cross-posting flag, restores the user's flags and reports
        /// that the run is finished.
        /// </summary>
        private void SocialNetworkTransmissionServiceContinue(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {		
                // Example with three providers: after index 0 it moves to 1, after 1 it moves to
                // 2, and after 2 the test fails because 2 is not less than 2, so the run ends.
                if (_idxSocialMediaProviderForCrossPosting < _lstSocialMediaProviderForMultiPost.Count -1)
                {
                    _idxSocialMediaProviderForCrossPosting++;
                    cbSocialMediaProvider.SelectedItem = _lstSocialMediaProviderForMultiPost[_idxSocialMediaProviderForCrossPosting];
                    ConnectSocialMediaServer();
                    ShowProgressbar();

                    // Only the transmission worker is restarted. Because the handler stored in
                    // _transMissionRunWorkerCompleted is still this method, the chain goes on
                    // until the list is used up.
                    _transmissionService.RunWorkerAsync();
                }
                else
                {
                    // The closing steps match the single-upload handler, except that this one
                    // shows no per-image counts.
                    _crossPosting = false;
                    _btnUploadSocialMedia.Enabled = true;
                    UseEncryption = chkCrypt.Checked;
                    UseCompression = chkKomprimiert.Checked;
                    UseOrigfilenames = chkUseOriginalFileNames.Checked;
                    StatusMessage = "Übertragung an mehrere soziale Netzerke abgeschlossen";
                }
            }
        }
        //
        // upload file to a social network
        //
        private void UploadSocialNetwork(string path)
        {
            // Sends one prepared file with the comment stored for it in _imageList as the caption.
            // The provider's rules are applied first, chosen by the combo box text. For Flickr,
            // line breaks in the caption become spaces. For Twitter, a missing or empty path is
            // only logged and the error count stays unchanged.
            using (LogManager.GetTracer(Logger))
            {  
                string caption = _imageList.GetCommentForImagefilename(path);
                if (cbSocialMediaProvider.Text == Flickr)
                {
                   caption = caption.Replace(Environment.NewLine, " ");
                }
                // Twitter files go through checks in order: existence, then file type, then size.
                // A failed type or size check adds 1 to CountTransmissionErrors, and that lowers
                // the number reported as uploaded.
                if (cbSocialMediaProvider.Text == Twitter)
                {
                    // check if file exists
                    if (String.IsNullOrEmpty(path) || !File.Exists(path))
                    {
                        Logger.Error("Datei existiert nicht: " + path);
                        return;
                    }

                    // 1st check, if only jpg and png are allowed for Twitter
                    string extension = Path.GetExtension(path).ToUpper();
                    // The extension is compared in upper case, so ".jpg" and ".Png" both pass.
                    // ".jpeg", ".gif" and files without an extension are rejected.
                    if (!extension.Equals(".JPG") && !extension.Equals(".PNG"))
                    {
                        _imageList.CountTransmissionErrors++;
                        Logger.Error("Twitter erlaubt nur JPG und PNG Bilder, daruem wurde das Bild: " + path + " nicht übertragen.");
                        return;					
                    }
                    // 2nd check, if file size is 5MB or less
                    FileInfo fi = new FileInfo(path);
                    // The size is divided by 1,000,000 as an integer, so the whole-megabyte part
                    // must be at most 5. 5,999,999 bytes gives 5 and is sent, while 6,000,000
                    // bytes gives 6 and is rejected. The same value appears in the log message.
                    if ((fi.Length / 1000000) > 5)
                    {
                        _imageList.CountTransmissionErrors++;
                        Logger.Error("Twitter erlaubt den Upload von Bildern mit maximal 5MB Dateigröße - " + path + " wurde nicht übertragen, da dieses Bild " + (fi.Length / 1000000) + " MB groß ist.");
                        return;
                    }

                }
                // Files that pass, including every file for providers other than Twitter, go to
                // the client together with the caption.
                _socialMediaClient.Post(path, caption);
            }
        }

        /// <summary>
        /// Ends the social media session. With resetCache set, the client's connection cache is
        /// cleared so that the credentials must be entered again next time. Otherwise the client is
        /// only closed and the cache is kept. A failure is shown to the user, and the finally block
        /// resets the connection UI in either case.
        /// </summary>
        private void DisconnectSocialNetworkServer(bool resetCache)
        {
            using (LogManager.GetTracer(Logger))
            {  
                try
                {
                    if (resetCache == true)
                    {
                        _socialMediaClient.ClearConnectionCache();
                    }
                    else
                    {
                        _socialMediaClient.Close();
                    }               
                }
                catch (Exception ex)
                {
                    XMessageBox.Show("Problem beim Abmelden vom sozialen Netzwerk" + Environment.NewLine + "Fehler: " + ex.Message);
                }
                finally
                {
                    // The reset runs even after an exception, so the buttons never stay in the
                    // connected state.
                    ResetSocialNetworkConnection();
                }
            }
        }        
        /// <summary>
        /// The cancel-connection button reacts differently by mouse button. A right click asks
        /// whether to clear the stored connection data and does so only on Yes. A left click just
        /// disconnects and keeps the cache. Other buttons do nothing.
        /// </summary>
        private void BtnCancelConnectionSocialMediaMouseDown(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
            if (e.Button == MouseButtons.Right)
            {
                // The right-click branch returns whatever the answer, so a No leaves the
                // connection untouched.
                if (XMessageBox.Show(  "Zurücksetzen der Verbindungsdaten" + Environment.NewLine + Environment.NewLine +
                                        "Durch den Rechtsklick auf die Schaltfläche setzen Sie Ihre Verbindungsdaten komplett zurück." + Environment.NewLine +
                                        "Diese´müssen dann beim nächsten Anmelden am Sozialen Netzwerk erneut eingegeben werden." + Environment.NewLine +
                                        Environment.NewLine + "Möchten Sie fortfahren?", "Verbindungsdaten zurücksetzen", MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question, true, "melviLia.htm#SchaltflaechenSocialMedia") == DialogResult.Yes)
                {
                    // clear the connection cache of the current provider
                    DisconnectSocialNetworkServer(true);
                }
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                  // just close connection - cache is kept
                  DisconnectSocialNetworkServer(false);
            }
            }
        }       
        private void SocialMediaClientConnectionReset()
        {
            using (LogManager.GetTracer(Logger))
            {
            // The social media UI is reset only when _socialMediaClient reports a connection. Otherwise
            // nothing changes.
            if (_socialMediaClient.IsConnected)
                {
                    ResetSocialNetworkConnection();
                }			
            }
        }
       
        //
        // get current value of variante-group as string
        //
        private string GetVariantenStringForIndex(int idx)
        {
            // Builds the stored form of variant group idx (0 to 7, for groups 1 to 8): size,
            // format, words and categories joined with "|". Any other index returns "|||", four
            // empty fields.
            using (LogManager.GetTracer(Logger))
            {
            string str = "|||";
            switch (idx)
            {
                case 0:
                    {
                        str = _cbDateiGroesseVariante1.Text + "|" + _cbDateFormatVariante1.Text + "|" + txtWortVariante1.Text + "|" + txtKategorieVariante1.Text;
                        break;
                    }
                case 1:
                    {
                        str = _cbDateiGroesseVariante2.Text + "|" + _cbDateFormatVariante2.Text + "|" + txtWortVariante2.Text + "|" + txtKategorieVariante2.Text;
                        break;
                    }
                case 2:
                    {
                        str = _cbDateiGroesseVariante3.Text + "|" + _cbDateFormatVariante3.Text + "|" + txtWortVariante3.Text + "|" + txtKategorieVariante3.Text;
                        break;
                    }
                case 3:
                    {
                        str = _cbDateiGroesseVariante4.Text + "|" + _cbDateFormatVariante4.Text + "|" + txtWortVariante4.Text + "|" + txtKategorieVariante4.Text;
                        break;
                    }
                case 4:
                    {
                        str = _cbDateiGroesseVariante5.Text + "|" + _cbDateFormatVariante5.Text + "|" + txtWortVariante5.Text + "|" + txtKategorieVariante5.Text;
                        break;
                    }
                case 5:
                    {
                        str = _cbDateiGroesseVariante6.Text + "|" + _cbDateFormatVariante6.Text + "|" + txtWortVariante6.Text + "|" + txtKategorieVariante6.Text;
                        break;
                    }
                case 6:
                    {
                        str = _cbDateiGroesseVariante7.Text + "|" + _cbDateFormatVariante7.Text + "|" + txtWortVariante7.Text + "|" + txtKategorieVariante7.Text;
                        break;
                    }
                case 7:
                    {
                        str = _cbDateiGroesseVariante8.Text + "|" + _cbDateFormatVariante8.Text + "|" + txtWortVariante8.Text + "|" + txtKategorieVariante8.Text;
                        break;
                    }
            }
            return str;
            }
        }
        //
        // set Variante-group-parameter from string
        //
        private void SetVariantenStringForIndex(string variante, int idx)
        {
            using (LogManager.GetTracer(Logger))
            {
            // format: size | format | schlagw1;schlagw2;schlagw3;schlagw4;schlagw5 | kat1;kat2;kat3;kat4;kat5
            string[] arr = variante.Split('|');
            // The split must give at least four parts, or reading arr[3] throws. An empty size or
            // format keeps the current combo box value, while words and categories are always
            // overwritten. Example: "|||" keeps size and format and clears both text boxes. An
            // index outside 0 to 7 changes nothing.
            switch (idx)
            {
                case 0:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante1.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante1.Text = arr[1];
                        txtWortVariante1.Text = arr[2];
                        txtKategorieVariante1.Text = arr[3];

                        break;
                    }
                case 1:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante2.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante2.Text = arr[1];
                        txtWortVariante2.Text = arr[2];
                        txtKategorieVariante2.Text = arr[3];
                        break;
                    }
                case 2:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante3.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante3.Text = arr[1];
                        txtWortVariante3.Text = arr[2];
                        txtKategorieVariante3.Text = arr[3];
                        break;
                    }
                case 3:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante4.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante4.Text = arr[1];
                        txtWortVariante4.Text = arr[2];
                        txtKategorieVariante4.Text = arr[3];
                        break;
                    }
                case 4:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante5.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante5.Text = arr[1];
                        txtWortVariante5.Text = arr[2];
                        txtKategorieVariante5.Text = arr[3];
                        break;
                    }
                case 5:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante6.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante6.Text = arr[1];
                        txtWortVariante6.Text = arr[2];
                        txtKategorieVariante6.Text = arr[3];
                        break;
                    }
                case 6:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante7.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante7.Text = arr[1];
                        txtWortVariante7.Text = arr[2];
                        txtKategorieVariante7.Text = arr[3];
                        break;
                    }
                case 7:
                    {
                        if (!string.IsNullOrEmpty(arr[0])) _cbDateiGroesseVariante8.Text = arr[0];
                        if (!string.IsNullOrEmpty(arr[1])) _cbDateFormatVariante8.Text = arr[1];
                        txtWortVariante8.Text = arr[2];
                        txtKategorieVariante8.Text = arr[3];
                        break;
                    }
            }
            }
        }
        //
        // read settings from registry at start: Variante settings
        //
        private void ReadVariantenSettings()
        {
            // Restores _anzahlVarianten variant groups from the registry when the form starts. The
            // keys are numbered from 1, so group index 0 reads VarianteSettingKey plus "1". A
            // missing value falls back to "|||", which leaves size and format at their defaults.
            using (LogManager.GetTracer(Logger))
            {	
                // The count is copied first, since _anzahlVarianten may change while groups are
                // added.
                int anz = _anzahlVarianten;
            _countVarianten = 0;
                while (_countVarianten < anz)
                {
                    // Nothing in this loop changes _countVarianten, so it moves forward only
                    // through AddNewVariante. Each group is filled before AddNewVariante is called
                    // for it.
                    SetVariantenStringForIndex(RegistryAccessor.HKCUReadString(MiveniaRegistryKey, VarianteSettingKey + (_countVarianten + 1).ToString(CultureInfo.InvariantCulture).Trim(), "|||"), _countVarianten);
                    AddNewVariante();
                }
            }
        }
        /// <summary>
        /// Inits the kategorien, schlagworte und kommentare.
        /// </summary>
        private void InitKategorienUndWorte()
        {
            // Sets up suggest-style autocomplete for the category and keyword boxes of all eight
            // variant groups and of the original group. One collection is built from
            // MiveniaAccessLayer.Kategorien and another from MiveniaAccessLayer.Schlagworte. Each
            // collection is shared by all boxes of its kind, and the entries are copied once at
            // this point, so later changes to the lists are not picked up.
            using (LogManager.GetTracer(Logger))
            {	
                // One collection object serves nine category boxes, so all of them offer the same
                // suggestions.
                AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                foreach (string kat in MiveniaAccessLayer.Kategorien)
                {
                    source.Add(kat);
                }
                // fill std textboxes - variantenGruppe
                txtKategorieVariante1.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante1.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante1.AutoCompleteCustomSource = source;

                txtKategorieVariante2.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante2.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante2.AutoCompleteCustomSource = source;

                txtKategorieVariante3.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante3.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante3.AutoCompleteCustomSource = source;

                txtKategorieVariante4.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante4.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante4.AutoCompleteCustomSource = source;

                txtKategorieVariante5.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante5.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante5.AutoCompleteCustomSource = source;

                txtKategorieVariante6.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante6.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante6.AutoCompleteCustomSource = source;

                txtKategorieVariante7.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante7.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante7.AutoCompleteCustomSource = source;

                txtKategorieVariante8.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieVariante8.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieVariante8.AutoCompleteCustomSource = source;

                txtKategorieOriginal.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtKategorieOriginal.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtKategorieOriginal.AutoCompleteCustomSource = source;


                // The keyword collection is separate, so keyword boxes never suggest categories.
                AutoCompleteStringCollection source2 = new AutoCompleteStringCollection();
                foreach (string schlw in MiveniaAccessLayer.Schlagworte)
                {
                    source2.Add(schlw);
                }

                // fill std textboxes - variantenGruppe            
                txtWortVariante1.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante1.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante1.AutoCompleteCustomSource = source2;

                txtWortVariante2.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante2.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante2.AutoCompleteCustomSource = source2;

                txtWortVariante3.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante3.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante3.AutoCompleteCustomSource = source2;

                txtWortVariante4.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante4.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante4.AutoCompleteCustomSource = source2;

                txtWortVariante5.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante5.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante5.AutoCompleteCustomSource = source2;

                txtWortVariante6.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante6.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante6.AutoCompleteCustomSource = source2;

                txtWortVariante7.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante7.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante7.AutoCompleteCustomSource = source2;

                txtWortVariante8.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtWortVariante8.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtWortVariante8.AutoCompleteCustomSource = source2;

                txtSchlagwortOriginal.AutoCompleteMode = AutoCompleteMode.Suggest;
                txtSchlagwortOriginal.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtSchlagwortOriginal.AutoCompleteCustomSource = source2;
            }
        }

        #region variants
        /// <summary>
        /// Hides one variant group and decreases both counters together. Because _anzahlVarianten
        /// is set to the new count, ReadVariantenSettings reads one group less the next time. The
        /// add button is re-enabled since there is room for a group again. The delete button passed
        /// in, if there is one, is shown.
        /// </summary>
        private void DisableVarainte(GroupBox gb, Button buttonDelete)
        {
            using (LogManager.GetTracer(Logger))
            {	
                _countVarianten -= 1;
                _anzahlVarianten = _countVarianten;
                btnAddVariante.Enabled = true;
                gb.Visible = false;
                if (buttonDelete != null)
                {
                    buttonDelete.Visible = true;
                }
            }
        }
        /// <summary>
        /// The add button goes through the same AddNewVariante that ReadVariantenSettings uses at
        /// startup.
        /// </summary>
        private void BtnAddVarianteClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {	
                AddNewVariante();
            }
        }
        #endregion
    }
}
