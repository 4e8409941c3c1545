/*
 * Status-strip, help and confirmation logic for the transfer form. Log-health, trace and network
 * events toggle status icons and tab enablement; where a handler can arrive off the UI thread it
 * re-posts itself with BeginInvoke. The option properties and combo boxes feed
 * ZusammenfassendeMeldung, which builds the confirmation summary shown before a transfer.
 * Authenticate stores credentials and sets IsAuthenticated from the database connect result. The
 * remaining members open the help file, the about dialog and the diagnose dialog, and give
 * background workers a shared cancellation check and progress forwarding.
 */
using System.Windows.Forms;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;

using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;

using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.framework.common;
using com.mivenia.framework.common.ui;
using com.mivenia.framework.common.logging;
using com.mivenia.transfer.core;
using com.mivenia.gfx.dialogs;



namespace com.mivenia.transfer.dialogs
{
	public partial class DlgTransferMain : Form
	{
		
		#region Logmanager events
        /// <summary>
        /// Shows exactly one of the three health icons for non-negative counts: error wins over
        /// warning, and OK only when both warnings and errors are zero. For example, (5, 2, 0)
        /// shows only the warning icon, with the tooltip "5 Infos, 2 Warnungen, keine Fehler".
        /// </summary>
        void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            // The log manager can raise this from a worker thread. chkDetails is used only as a
            // handle to the UI thread.
            if (chkDetails.InvokeRequired)
            {
                // BeginInvoke queues the same method with the same counts onto the UI thread and
                // returns at once. The UI thread then takes the else branch.
                chkDetails.BeginInvoke(new LogManagerOnHealthChangedDelegate(LogManagerOnHealthChanged),
                                        new object[] { countInformations, countWarnings, countErrors });
            }
            else
            {
                // Each tooltip is set even while its icon is hidden, so it is already current when
                // that icon becomes visible.
                tsStateOK.Visible = countWarnings == 0 && countErrors == 0;
                tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";

                tsStateWarning.Visible = countErrors == 0 && countWarnings > 0;
                tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";


                tsStateError.Visible = countErrors > 0;
                tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
            }
        }

        /// <summary>
        /// All three diagnose icons are hidden first, so at most one stays visible afterwards, with
        /// priority error, then warning, then plain trace. When tracing is off, none is shown.
        /// </summary>
        void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
        {
            // Each method here wraps its body in a tracer scope from LogManager, which is disposed
            // when the block is left, including by an exception.
            using (LogManager.GetTracer(Logger))
            {
                tsDiagnoseError.Visible = false;
                tsDiagnoseWarning.Visible = false;
                tsDiagnose.Visible = false;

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
        #endregion

		#region networkconnection
		/// <summary>
		/// returns true if network connection is available
		/// </summary>
		bool IsOnline
		{
			// Reads the current state from the availability monitor on each access instead of
			// caching the last event value.
			get
			{
                using (LogManager.GetTracer(Logger))
			    {
                    return _networkConnectionAvailability.IsOnline;
			    }
			}
		}

		/// <summary>
		/// The two network icons are always set to opposite visibility, so exactly one of them
		/// shows.
		/// </summary>
		void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
		{
            using (LogManager.GetTracer(Logger))
            {
                tsNetworkConnected.Visible = bIsOnline;
                tsNetworkDisconnected.Visible = !bIsOnline;

                // EnableTabs does its own thread check, so it is also the path that moves the tab
                // update onto the UI thread.
                EnableTabs(bIsOnline);
            }

		}
		
		/// <summary>
		/// Enables or disables the four tabs that need a network connection together. Other tabs
		/// are left untouched.
		/// </summary>
		void EnableTabs(bool bIsOnline)
		{
			// tabSocialMedia serves only as the control whose handle decides whether marshaling to
			// the UI thread is needed.
			if(tabSocialMedia.InvokeRequired) {
				tabSocialMedia.BeginInvoke(
                       new SetEnabledDelegate(EnableTabs),
                       new object[] {bIsOnline});
			}
			else {				
				tabCloud.Enabled = bIsOnline;
				tabFTP.Enabled = bIsOnline;
				tabMail.Enabled = bIsOnline;
				tabSocialMedia.Enabled = bIsOnline;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Pass-through to the main status label's Text, with no separate field, so reading it
		/// returns whatever was last shown, whoever set it.
		/// </summary>
		public string StatusMessage
        {
            get { return tsLabelInfo.Text; }
            set { tsLabelInfo.Text = value; }
        }

        /// <summary>
        /// Same pass-through for the second status label.
        /// </summary>
        public string StatusMessage2
        {
            get { return tsLabelInfo2.Text; }
            set { tsLabelInfo2.Text = value; }
        }
		

        /// <summary>
        /// User and Pass are the values Authenticate(string, string) stores and the parameterless
        /// Authenticate sends to the database.
        /// </summary>
        public string User { get { return _user; } set { _user = value; } }
        public string Pass { get { return _pass; } set { _pass = value; } }
        public string SingleFileTotransmit { get { return _singleFileTotransmit; } set { _singleFileTotransmit = value; } }

        /// <summary>
        /// Authenticate resets this to false before every attempt and sets it to true only when the
        /// connect call returns 0.
        /// </summary>
        public bool IsAuthenticated { get { return _bAuthenticated; } set { _bAuthenticated = value; } }

		/// <summary>
		/// Read-only and private. It exposes the application mode held in _appMode.
		/// </summary>
		ApplicationModus AppMode
		{
			get { return _appMode; }
		}

        public bool ShowDetailProperties
        {
            get { return _showDetailProperties; }
            set { _showDetailProperties = value; }
        }
		

		/// <summary>
		/// The option properties below are read by ZusammenfassendeMeldung to word the summary
		/// lines for compression, encryption, file names and IPTC data.
		/// </summary>
		public bool UseCompression
		{
			get {
				return _useCompression;
			}
			set {
				_useCompression = value;
			}
		}
		
		public bool UseEncryption
		{
			get {
				return _useEncryption;
			}
			set {
				_useEncryption = value;
			}
		}


        public bool UseOrigfilenames
        {
            get
            {
                return _useOrigfilenames;
            }
            set
            {
                _useOrigfilenames = value;
            }
        }
		
        public bool WriteIPTCData
		{
			get
			{
				return _writeIPTCData;
			}
			set
			{
				_writeIPTCData = value;
			}
		}

		
		#endregion
		
		#region ZusammenfassendeMeldung()
		/// <summary>
		/// Builds a multi-line summary of image count, total size and transfer options, and asks
		/// the user to confirm it. Returns true only on Yes. When datenbank is true, compression,
		/// file names, IPTC data and encryption read "nicht relevant". When pai is true, format,
		/// size, colour space, signature, file names and IPTC data get fixed PAI texts, while
		/// compression and encryption still come from the computed values.
		/// </summary>
		public bool ZusammenfassendeMeldung(string caption, bool pai, bool datenbank)
		{
            using (LogManager.GetTracer(Logger))
            {
                // Both signature settings come from the current user's registry. The usage mode
                // defaults to "text" when unset.
                string sigText = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigTextKey, "");
                string sigUseText = RegistryAccessor.HKCUReadString(MiveniaRegistryKey, SigUseTextKey, "text");
                string sigString = "";
                // For example, mode "kombination" with the text "Foto X" gives "Foto X und Autor
                // des jeweiligen Bildes". Any mode other than the three listed leaves the
                // signature string empty.
                switch (sigUseText)
                {
                    case "text":
                        sigString = sigText;
                        break;
                    case "autor":
                        sigString = " Autor des jeweiligen Bildes";
                        break;
                    case "kombination":
                        sigString = sigText + " und Autor des jeweiligen Bildes";
                        break;
                } 

                string color = "";
                // A Farbraum value not listed below leaves the colour text empty.
                switch (_farbraumConvert)
                {
                    case Farbraum.Rgb:
                        color = "RGB";
                        break;
                    case Farbraum.Cmyk:
                        color = "CMYK";
                        break;
                    case Farbraum.Grey:
                        color = "Graustufen";
                        break;
                    case Farbraum.Original:
                        color = "Original";
                        break;
                }

                // The datenbank flag takes precedence over the option flags in each of these
                // expressions.
                string komprimiert = datenbank ? "nicht relevant (DB-Varianten)" : ((UseCompression) ? "komprimiert" : "unkomprimiert");
                // Unlike the other lines, the signature text ignores datenbank and depends only on
                // the checkbox.
                string signieren = chkSignImages.Checked ? "signiert mit " + sigString : "ohne Signatur";
                string dateinamen = datenbank ? "nicht relevant (DB-Varianten)" : ((UseOrigfilenames) ? "Originaldateinamen" : "technische Dateinamen");
                string iptcdaten = datenbank ? "nicht relevant (DB-Varianten)" : ((WriteIPTCData) ? "schreiben" : "keine");
                // When encryption is on, the dialog shows the passphrase itself inside quotes,
                // after "Schlüssel".
                string verschluesselung = datenbank ? "nicht relevant (DB-Varianten)" : ((UseEncryption) ? $"Schlüssel '{MelviLiaSettings.Instance.DatenPassPhase}'" : "keine");

                // Count and human-readable total size come from the current image list at the time
                // of the call.
                string msg = "Möchten Sie die ausgewählten Bilder mit folgenden Optionen transferieren?" +
                    Environment.NewLine + Environment.NewLine +
                    "Bildmenge" + Environment.NewLine +
                    "Anzahl Bilder:\t\t" + _imageList.Count + Environment.NewLine +
                    "Gesamtgröße Originale:\t" + _imageList.SizeImagesHumanReadable + Environment.NewLine + Environment.NewLine +
                    "Optionen:";

                if (pai)
                {
                    msg += Environment.NewLine +
                            "Format:\t\t\tOriginal (PAI)" + Environment.NewLine +
                            "Größe:\t\t\tOriginal (PAI)" + Environment.NewLine +
                            "Farbraum:\t\t\tOriginal (PAI)" + Environment.NewLine +
                            "Signatur:\t\t\tohne (PAI)" + Environment.NewLine +
                            "Kompression:\t\t" + komprimiert + Environment.NewLine +
                            "Dateinamen:\t\ttechnische Dateinamen (PAI)" + Environment.NewLine +
                            "IPTC Daten:\t\tkeine (PAI)" + Environment.NewLine +
                            "Verschlüsselung:\t\t" + verschluesselung;
                }
                else
                {
                    msg += Environment.NewLine +
                            "Format:\t\t\t" + comboDateiformat.Text + Environment.NewLine +
                            "Größe:\t\t\t" + comboDateigroesse.Text + Environment.NewLine +
                            "Farbraum:\t\t\t" + color + Environment.NewLine +
                            "Signatur:\t\t\t" + signieren + Environment.NewLine +
                            "Kompression:\t\t" + komprimiert + Environment.NewLine +
                            "Dateinamen:\t\t" + dateinamen + Environment.NewLine +
                            "IPTC Daten:\t\t" + iptcdaten + Environment.NewLine +
                            "Verschlüsselung:\t\t" + verschluesselung;
                }
                
                // The dialog also offers the melviLia.htm help topic, the same one that F1 opens.
                if (XMessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "melviLia.htm") == DialogResult.Yes)
                {
                    // Before logging, the passphrase inside the quotes is replaced with *** by
                    // exact text match, so the log gets the same summary without the key.
                    string logMsg = msg.Replace("Schlüssel '" + MelviLiaSettings.Instance.DatenPassPhase + "'", "Schlüssel '***'");
                    Logger.Info("Zusammenfassende Meldung wurde akzeptiert: " + logMsg);
                    return true;
                }
                else
                    return false;
            }
		}
		#endregion
		
		#region Meldungen
		
		/// <summary>
		/// Writes msg to the log and to the main status label. For an Error entry it is logged as
		/// an error first. An Error entry with an empty message clears the status label. A
		/// non-error entry with an empty message changes nothing.
		/// </summary>
		void ShowProgramMessage(string msg, InfoEntry entry) 
		{
            using (LogManager.GetTracer(Logger))
            {
                if (entry == InfoEntry.Error)
                {
                    if (!string.IsNullOrEmpty(msg))
                        Logger.Error(msg);

                    StatusMessage = msg;
                }

                // This branch runs for every entry type, so an Error message is also logged at
                // info level and assigned to the status label a second time.
                if (!string.IsNullOrEmpty(msg))
                {
                    if (!string.IsNullOrEmpty(msg))
                        Logger.Info(msg);

                    StatusMessage = msg;
                }
            }
		}
		#endregion
		
		#region Initialisieern

        /// <summary>
        /// Assigns hover texts to buttons, checkboxes and combo boxes. A single ToolTip instance
        /// serves all controls.
        /// </summary>
        void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                ToolTip toolTip1 = new ToolTip();
                // ShowAlways makes the tips appear even when the form is not the active window.
                toolTip1.ShowAlways = true;

                // Set up the ToolTip text for the Button and Checkbox.
                toolTip1.SetToolTip(this.imgGooglDrive, "Informationen zu Google Drive Cloud Services anzeigen");
                toolTip1.SetToolTip(this.imgAmazonS3, "Informationen zu Amazon Cloud Services anzeigen");
                toolTip1.SetToolTip(this.imgDropBox, "Informationen zu DropBox Cloud Services anzeigen");

                toolTip1.SetToolTip(this.imgFacebook, "Informationen zu Facebook anzeigen");
                toolTip1.SetToolTip(this.imgTumblr, "Informationen zu Tumblr anzeigen");
                toolTip1.SetToolTip(this.imgTwitter, "Informationen zu Twitter anzeigen");
                toolTip1.SetToolTip(this.imgFlickr, "Informationen zu Flickr anzeigen");

                toolTip1.SetToolTip(this.btnAbout, "Hilfe zu mivenia Transfer (F1)");

                toolTip1.SetToolTip(this.btnFilter, "Angezeigte Eigenschaften filtern");
                toolTip1.SetToolTip(this.btnDelete, "Bild vom Transfer ausschließen (Del)");

                toolTip1.SetToolTip(this.btnFirst, "Erstes Bild der Transfermenge anzeigen");
                toolTip1.SetToolTip(this.btnPrev, "Voriges Bild der Transfermenge anzeigen");
                toolTip1.SetToolTip(this.btnNext, "Nächstes Bild der Transfermenge anzeigen");
                toolTip1.SetToolTip(this.btnLast, "Letztes Bild der Transfermenge anzeigen");
                toolTip1.SetToolTip(this.btnRefreshImages, "Ausgeschlossene Bilder wieder aufnehmen");

                toolTip1.SetToolTip(this.btnAuthenticateUserCloud, "Kennung für einen Cloud Benutzer angeben.");
                toolTip1.SetToolTip(this.btnAcceptCloudUser, "Kennung für einen Cloud Benutzer übernehmen.");
                toolTip1.SetToolTip(this.btnAcceptAuthCodeCloud, "Übernommenen Authenticodde übernehmen.");

                toolTip1.SetToolTip(this.rdEinfacherDateiExport, "Nur die Bilder exportieren");
                toolTip1.SetToolTip(this.rbDatenbankExport, "Bilder und Bildbeschreibungen im PAI Format exportieren, " +
                                                            Environment.NewLine +
                                                            "um sie in eine andere mivenia Datenbank zu importieren. ");

                toolTip1.SetToolTip(this.comboDateigroesse,
                                "Wählen Sie die Dateigröße der zu übertragenden Bilder. " +
                                Environment.NewLine +
                                "Im Reiter Einstellungen kann festgelegt werden was " +
                                Environment.NewLine +
                                "klein, mittel und groß bedeutet. ");

                toolTip1.SetToolTip(this.comboDateiformat, "Wählen Sie das Deteiformat der zu exportierenden Bilder.");

                // Variant delete buttons 2 to 8 share one text, and the category and keyword list
                // buttons per variant below do the same.
                toolTip1.SetToolTip(this.btnDeleteVariante2, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante3, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante4, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante5, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante6, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante7, "Variante entfernen");
                toolTip1.SetToolTip(this.btnDeleteVariante8, "Variante entfernen");

                toolTip1.SetToolTip(this.btnMailPrioHigh, "Wichtigkeit hoch");
                toolTip1.SetToolTip(this.btnMailPrioLow, "Wichtigkeit niedrig");
                toolTip1.SetToolTip(this.btnMailPrioStandard, "Wichtigkeit normal");
                toolTip1.SetToolTip(this.btnDeleteMail, "Emailtext, Empfänger und Betreff löschen");

                toolTip1.SetToolTip(this.btnAdressBuchFTP, "FTP Server aus dem Adressbuch auswählen");
                toolTip1.SetToolTip(this.btnAdressbuchMail, "EMail-Adresse aus dem Adressbuch auswählen");
                toolTip1.SetToolTip(this.btnAusfuellenMail, "EMail-Text automatisch ausfüllen");

                toolTip1.SetToolTip(this.btnConnectFTPServer, "Mit dem FTP Server verbinden");
                toolTip1.SetToolTip(this.btnConnectCloud, "Mit dem Cloud Server verbinden");
                toolTip1.SetToolTip(this.btnCancelConnectionFTP, "Verbindung zum FTP Server beenden");
                toolTip1.SetToolTip(this.btnCancelConnectionCloud, "Verbindung zum Cloud Server beenden");
                toolTip1.SetToolTip(this._btnUploadFTP, "Markierte Bildmenge auf den FTP Server hochladen");
                toolTip1.SetToolTip(this._btnUploadFTPPAI, "Markierte Bildmenge als PAI Export auf den FTP Server hochladen");
                toolTip1.SetToolTip(this._btnUploadCloud, "Markierte Bildmenge auf den Cloud Server hochladen");


                toolTip1.SetToolTip(this._btnUploadSocialMedia, "Markierte Bildmenge gemeinsam mit den Kommentaren " + Environment.NewLine +
                                                                                    " im sozialen Netzwerk posten");

                toolTip1.SetToolTip(this._btnDistributeSocialMedia, "Markierte Bildmenge gemeinsam mit den Kommentaren " + Environment.NewLine +
                                                                                    " gleichzeitig in mehrere soziale Netzwerk posten");

                toolTip1.SetToolTip(this._btnUploadCloudPAI, "Markierte Bildmenge als PAI Export auf den Cloud Server hochladen");

                toolTip1.SetToolTip(this._btnDeleteRemoteFileFTP, "Löscht die aktuell ausgewählte Datei oder " +
                                                                              Environment.NewLine +
                                                                              " das aktuell gewählte Verzeichnis auf dem FTP Server");
                toolTip1.SetToolTip(this._btnDeleteRemoteFileCloud, "Löscht die aktuell ausgewählte Datei oder " +
                                                                              Environment.NewLine +
                                                                              " das aktuell gewählte Verzeichnis auf dem Cloud Server");
                toolTip1.SetToolTip(this._btnCreateDirectoryFTP, "Erstellt ein neues Verzeichnis auf dem FTP Server");
                toolTip1.SetToolTip(this._btnCreateDirectoryCloud, "Erstellt ein neues Verzeichnis auf dem Cloud Server");


                toolTip1.SetToolTip(this.chkVariantenGruppieren, "Legt fest, ob die erzeugten Varianten mit dem Originalbild" +
                                                                                Environment.NewLine +
                                                                                "zu einer Bildgruppe zusammengefasst werden sollen.");
                toolTip1.SetToolTip(this.btnKategorieOriginal, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnSchlagwortOriginal, "Zeigt die Liste der Schlagworte zur Auswahl");

                toolTip1.SetToolTip(this.btnListKategorienV1, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV1, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV2, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV2, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV3, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV3, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV4, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV4, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV5, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV5, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV6, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV6, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV7, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV7, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this.btnListKategorienV8, "Zeigt die Liste der Kategorien zur Auswahl");
                toolTip1.SetToolTip(this.btnListWorteV8, "Zeigt die Liste der Schlagworte zur Auswahl");
                toolTip1.SetToolTip(this._btnSenden, "Versendet die Email / die Emails");

                toolTip1.SetToolTip(this.btnExportToFilesystem, "Bilder der Transfermenge in das Dateisystem exportieren");
                toolTip1.SetToolTip(this.btnAddVariante, "Neue Variantendefinition erstellen");
                toolTip1.SetToolTip(this.btnCreateVariants, "Deifinierte Varianten zu den Bildern der Transfermenge erzeugen " +
                                                            Environment.NewLine +
                                                            " und in der Datenbank abspeichern.");
                toolTip1.SetToolTip(this.btnRefresh, "Liste der markierten Bilder zu neuen Markierungen aktualisieren");
                toolTip1.SetToolTip(this.btnSavePreferences, "Voreinstellungen für Formatierung und Optionen als Standard speichern");

                toolTip1.SetToolTip(this.btnChooseFolder, "Exportverzeichnis auswählen");
                toolTip1.SetToolTip(this.btnOpenInExplorer, "exportierte Dateien im Explorer anzeigen");
                toolTip1.SetToolTip(this.chkDeleteFolderBeforeExport, "Löscht vor dem Export alle Dateien im gewählten Zielordner" +
                                     Environment.NewLine + "Unterverzeichnisse werden nicht gelöscht.");
                toolTip1.SetToolTip(this.chkOverwrite, "Überschreibt evtl. vorliegende Dateien mit gleichem Namen beim Export.");
                toolTip1.SetToolTip(this.chkDetails, "Wenn Details gewählt wurde, werden nicht nur die Metadaten aus der " +
                                        Environment.NewLine +
                                        "Datenbank, sondern alle Metadaten der Bilddatei angezeigt" +
                                        Environment.NewLine +
                                        "und beispielsweise im Emailtext weitergegeben.");
                toolTip1.SetToolTip(this.chkSignImages, "Wenn diese Option gesetzt wird, können Sie die Einstelliungen für die " +
                                                        Environment.NewLine +
                                                        "Signatur von Bildern festlegen. Die transferierten Bilder werden dann " +
                                                        Environment.NewLine +
                                                        "mit der definierten Signatur versehen.");
                toolTip1.SetToolTip(this.chkKomprimiert, "Legt fest, ob die Bildmenge in einem ZIP Archiv " +
                                                                    Environment.NewLine +
                                                                    "verpackt übermittelt werden soll.");
                toolTip1.SetToolTip(this.chkUseOriginalFileNames, "Option legt fest, ob die Originaldateinamen der Bilder verwendet werden " +
                                                                  Environment.NewLine +
                                                                  "sollen. Hierbei kann es zu Kollisionen kommen (siehe Online-Hilfe).");

                toolTip1.SetToolTip(this.chkWriteIPTC, "Option legt fest, ob in die exportierten Bilder IPTC Daten " +
                                                                    Environment.NewLine +
                                                                    "geschrieben werden sollen (bei TIF und JPG).");

                toolTip1.SetToolTip(this.chkCrypt, "Option legt fest, ob die Bilder vor der Weitergabe " +
                                                                    Environment.NewLine +
                                                                    "verschlüsselt werden sollen.");

                toolTip1.SetToolTip(this.btnDecrypt, "Alle Bilder im gewählten Verzeichnis mit dem eingestellten " +
                                                            Environment.NewLine +
                                                            "Schlüssel entschlüsseln.");
            }
        }
		#endregion

		#region FormMainKeyDown
        /// <summary>
        /// Delete removes the current image from the transfer list only while the data tab is
        /// selected. On any other tab the key is ignored here. F1 opens the same help topic that
        /// the summary dialog offers.
        /// </summary>
        void FormMainKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        if (tabModes.SelectedTab == this.tabDaten)
                        {
                            RemoveCurrentImageFromTransferlist();
                        }
                        break;
                    case Keys.F1:
                        ShowOnlineHelp("melviLia.htm");
                        break;
                }
            }
        }
		#endregion
		
		#region ShowHelp
        /// <summary>
        /// Opens the about dialog modally, passing the current online state read through IsOnline.
        /// </summary>
        void ShowHelp()
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgAbout DlgAbout = new DlgAbout(IsOnline);
                DlgAbout.ShowDialog();
            }
        }

        /// <summary>
        /// The compiled help file is expected one directory above the folder of the executing
        /// assembly's first module. For example, a module in C:\App\bin opens C:\App\mivenia.chm.
        /// </summary>
        public static void ShowOnlineHelp(string topic)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The first module of the running assembly gives the file path, and
                // GetDirectoryName strips the file name from it.
                string coreApiPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                // The ".." segment stays in the string, so the logged path shows it unresolved; it
                // is resolved when the file is opened.
                var helpFile = $"{coreApiPath}\\..\\mivenia.chm";
                
                Logger.Info($"Open helpfile: {helpFile}" );
                
                // With a null parent control, the help window is not tied to this form.
                // HelpNavigator.Topic opens the named page inside the compiled help file.
                Help.ShowHelp(null, helpFile, HelpNavigator.Topic, topic);
                
                
            }
        }
		#endregion
		
		#region expand group
		/// <summary>
		/// Walks from the selected grid item up to the root, then expands the first top-level
		/// category whose label equals groupName exactly (case-sensitive). Nested categories are
		/// not searched, and nothing happens when no label matches. The grid must have a selected
		/// item, because the walk starts from SelectedGridItem.
		/// </summary>
		static void ExpandGroup(PropertyGrid propertyGrid, string groupName)
		{
			GridItem root = propertyGrid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			
			foreach (GridItem child in root.GridItems)
			{
				// Only category rows are compared, so a property row with the same label is never
				// expanded.
				if (child.GridItemType == GridItemType.Category)
				{
					if (child.Label == groupName)
					{
						child.Expanded = true;
						break;
					}
				}
			}
		}
		#endregion
		
		#region Command handlers

		/// <summary>
		/// Passes an empty Info message to ShowProgramMessage and then opens the about dialog.
		/// </summary>
		void BtnAboutClick(object sender, EventArgs e)
		{
            using (LogManager.GetTracer(Logger))
            {
                ShowProgramMessage(string.Empty, InfoEntry.Info);
                ShowHelp();
            }
		}
		
        /// <summary>
        /// Static, because it touches no form state. Each call creates a new diagnose dialog and
        /// shows it modally.
        /// </summary>
        static void ShowDiagnose()
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgDiagnose dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.ShowDialog();
            }
        }
        
        /// <summary>
        /// All six status-strip icon handlers below open the same diagnose dialog, whichever health
        /// or trace state the clicked icon shows.
        /// </summary>
        void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
        void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
        
        void TsDiagnoseClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
        void TsStateOkClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
        
        void TsStateWarningClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
        
        void TsStateErrorClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowDiagnose();
            }
        }
		#endregion
		
		#region Authenticate / Anmeldung an mivenia Server

        /// <summary>
        /// Stores the credentials on the form before the attempt, so they stay in User and Pass
        /// even if the login fails.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                IsAuthenticated = false;
                User = user;
                Pass = pass;

                Authenticate();
            }
        }

        /// <summary>
        /// Requires non-empty User and Pass. Otherwise a hint box is shown and no connection is
        /// tried. A result code of 0 from ConnectToDb counts as success. Any other code shows a
        /// wrong-credentials message and leaves IsAuthenticated false.
        /// </summary>
        public void Authenticate()
        {
            using (LogManager.GetTracer(Logger))
            {
                IsAuthenticated = false;

                if (User.Length > 0 && Pass.Length > 0)
                {
                    try
                    {
                        int resultCode = MiveniaAccessLayer.ConnectToDb(User, Pass);

                        if (resultCode == 0)
                        {
                            IsAuthenticated = true;
                        }
                        else
                        {
                            MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Shows the inner exception's message when there is one, since that
                        // usually carries the cause. The rethrow keeps the original stack trace
                        // for the caller.
                        MessageBox.Show((exception.InnerException ?? exception).Message);
                        throw;
                    }
                }
                else
                {
                    MessageBox.Show("Kennung und Passwort benötigt.", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
		#endregion

		#region BackgourndThread Cancellation + ProgressBar
        /// <summary>
        /// Returns true and sets e.Cancel when the sender is a BackgroundWorker with a pending
        /// cancellation, so the DoWork loop can stop. Because DoWorkEventArgs derives from
        /// CancelEventArgs, setting Cancel makes the completed event report Cancelled. A sender
        /// that is not a BackgroundWorker always yields false.
        /// </summary>
        private static bool CheckUserCancelation(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bw = sender as System.ComponentModel.BackgroundWorker;

            if (bw != null && bw.CancellationPending)
            {
                e.Cancel = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that started it, so when a worker
        /// is started from the UI this forwards the percentage on the UI thread.
        /// </summary>
        void GeneralProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            SetProgressValue(e.ProgressPercentage);
        }

        /// <summary>
        /// Convenience overload that forwards to the two-argument SetProgressValue with null as the
        /// second argument.
        /// </summary>
        void SetProgressValue(int val)
        {
            SetProgressValue(val, null);
        }
        #endregion

	}
}
