/*
 * Sets up, starts and shuts down the main transfer window. The constructor builds the controls,
 * loads the stored settings, creates four background workers that share one progress handler, and
 * attaches all event handlers last. The Load handler creates the image list for either one file or
 * the marked files and copies the current option controls into it. If the list is empty or the
 * disk is too small, it hides the form and exits the application; otherwise it prepares the tabs.
 * Tab changes reset the toolbar and header texts, and closing asks for confirmation before saving
 * the settings and the suppressed messages.
 */
namespace com.mivenia.transfer.dialogs
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.Globalization;
   using System.IO;
   using System.Linq;
   using System.Net.Mail;
   using System.Windows.Forms;
   using Atalasoft.Imaging;
   using Atalasoft.Imaging.Codec;
   using com.mivenia.framework.common;
   using com.mivenia.framework.common.logging;
   using com.mivenia.framework.common.ui;
   using com.mivenia.framework.common.ui.XMessageBox;
   using com.mivenia.metadata;
   using com.mivenia.transfer.core;
   using com.mivenia.transfer.tools;

   /// <summary>
   /// Hauptdialog des mivenia Transfer-Tools
   /// </summary>
   public partial class DlgTransferMain : Form
   {
      /// <summary>
      /// The FTP connection used by the FTP tab; its ConnectionReset event is hooked up in
      /// RegisterEventHandler.
      /// </summary>
      private readonly FtpClient _ftpClient = new FtpClient();

      /// <summary>
      /// Starts at one variant.
      /// </summary>
      private int _countVarianten = 1;

      /// <summary>
      /// Cloud access has its own wrapper instance, separate from the social media one, and each
      /// has its own ConnectionReset handler.
      /// </summary>
      private readonly IRemoteFilesystem _cloudClient = new RemoteFileSystemWrapper();

      /// <summary>
      /// The three filter values all start empty.
      /// </summary>
      private string _filterBereich = "";
      private string _filterName = "";
      private string _filterWert = "";

      /// <summary>
      /// Maps a name to the PictureBox that shows its icon; it starts empty here.
      /// </summary>
      private readonly Dictionary<string, PictureBox> _mapSocialMediaProviderIcons = new Dictionary<string, PictureBox>();
      /// <summary>
      /// The four social media names, in a fixed order.
      /// </summary>
      private readonly string[] _socialMediaProviders = {"Facebook", "Twitter", "Flickr", "Tumblr"};
      private readonly List<string> _lstSocialMediaProviderForMultiPost = new List<string>();
      /// <summary>
      /// A second, independent wrapper, so social media sessions do not share state with the cloud
      /// client.
      /// </summary>
      private readonly IRemoteFilesystem _socialMediaClient = new RemoteFileSystemWrapper();

      /// <summary>
      /// Starts at Original and is copied into the image list's Farbraum during Load.
      /// </summary>
      private Farbraum _farbraumConvert = Farbraum.Original;
      private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();
      private readonly List<IImageProperty> _lstImageProperties = new List<IImageProperty>();
      /// <summary>
      /// User name and password both start empty.
      /// </summary>
      private string _user = "";
      private string _pass = "";
      /// <summary>
      /// Filled by LoadEmailAddresses and cleared again each time it runs.
      /// </summary>
      private readonly List<IEmailAddress> _lstContacts = new List<IEmailAddress>();

      /// <summary>
      /// Starts as true, before any mail has been sent.
      /// </summary>
      private bool _mailSentSuccessfull = true;

      public DlgTransferMain()
      {
         // All work is done in Init, so the constructor only adds the trace scope around it.
         using (LogManager.GetTracer(Logger))
         {
            Init();
         }
      }

      private void BtnAusfuellenClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // The user is asked only when a message text already exists; with an empty text the
            // fields are refilled without a question. Answering No leaves both subject and message
            // untouched.
            if ((!string.IsNullOrEmpty(txtNachricht.Text)) &&
                (XMessageBox.Show(this, "Der Nachrichtentext wurde bereits erstellt." + Environment.NewLine +
                                        "Möchten Sie den Text und den Betreff überschreiben?", "Nachtichtentext überschreiben",
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "hauptmas.htm#Meldungen") == DialogResult.No))
            {
               return;
            }

            // Subject and message are cleared before EmailAusfuellen runs, so it starts from empty
            // fields rather than adding to the old text.
            txtBetreff.Text = "";
            txtNachricht.Text = "";
            // The hourglass is shown and the form suspended only while EmailAusfuellen runs; the
            // using block ends both afterwards.
            using (Suspender.ShowSandTimerAndSuspend(this))
            {
               EmailAusfuellen();
            }
         }
      }

      private void WarnungOriginalDateinamen()
      {
         // Nothing is checked unless the user has chosen to keep the original file names.
         if (chkUseOriginalFileNames.Checked)
         {
            // The number of file names that occur more than once among the marked images; zero
            // means no name clash and no question.
            var anzahl = MiveniaAccessLayer.AnzahlDoppelteOriginalDateinamen;
            if (anzahl > 0)
            {
               if (XMessageBox.Show("Es gibt mehrfach vorkommende gleiche Dateinamen." + Environment.NewLine + Environment.NewLine +
                                   "Sie haben die Option 'Originaldateinamen verwenden' ausgewählt, in den aktuell" + Environment.NewLine +
                                    "markierten Bildern kommen " + anzahl + " Dateinamen mehrfach vor." + Environment.NewLine +
                                   "Das würde dazu führen, dass sich unterschiedliche Dateien mit gleichem Namen beim Export überschreiben." + Environment.NewLine + Environment.NewLine +
                                   "Möchten Sie die Option 'Originaldateinamen verwenden' dennoch beibehalten?", "Mehrfach vorkommende gleiche Originaldateinamen",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question,true, "einstSonstige.htm#OriginalDateien") == DialogResult.No)
               {
                  // Unchecking the box here raises ChkUseOriginalFileNamesCheckedChanged, because
                  // this method runs from the Shown handler, which is attached only after all the
                  // other handlers.
                  chkUseOriginalFileNames.Checked = false;
               }
            }
         }
      }

      private void LoadEmailAddresses()
      {
         // Clearing first means a repeated call replaces the contacts instead of adding
         // duplicates.
         _lstContacts.Clear();
         foreach (var contact in RegistryAccessor.HKCUReadNumberedValues(MiveniaRegistryKey, MelviLiaMailPrefix))
         {
            // Each stored value must contain at least one '|'. The text before it is passed as the
            // first constructor argument and the text after it as the second, and anything after a
            // second '|' is dropped.
            var parts = contact.Split('|');
            _lstContacts.Add(new EmailAddress(parts[0], parts[1]));
         }

         var autocomplete = new AutoCompleteStringCollection();
         // Only the Email part of each contact is offered as a suggestion.
         var acArray = (from iea in _lstContacts select iea.Email).ToArray();
         autocomplete.AddRange(acArray);
         // The To and CC fields share one suggestion collection built from the same contacts.
         txtAn.AutoCompleteMode = AutoCompleteMode.Suggest;
         txtAn.AutoCompleteSource = AutoCompleteSource.CustomSource;
         txtAn.AutoCompleteCustomSource = autocomplete;
         txtCc.AutoCompleteMode = AutoCompleteMode.Suggest;
         txtCc.AutoCompleteSource = AutoCompleteSource.CustomSource;
         txtCc.AutoCompleteCustomSource = autocomplete;
      }

      private void Init()
      {
         using (LogManager.GetTracer(Logger))
         {
            // The designer controls must exist before the settings can be written into them.
            InitializeComponent();

            // Settings are loaded before the FTP fields are filled from MelviLiaSettings and before
            // the event handlers are attached, so loading values into controls does not trigger
            // the change handlers.
            LoadSettingsFromRegistry();
            // Called once by hand here because the ConnectionSettingsChanged handler is attached
            // only later, in RegisterEventHandler.
            ApplicationConnectionSettingsChanged();
            XMessageBox.CountChanged += XMessageBoxCountChanged;
            // Loads the messages the user chose to hide from the Mivenia documents folder;
            // FormMainClosing writes the same file back.
            XMessageBox.LoadSuppressedMessages(Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages));

            // All four workers allow cancellation and report progress through the same
            // GeneralProgressChanged handler.
            _mailSendMultipleObjectsService = new BackgroundWorker();
            _mailSendMultipleObjectsService.RunWorkerCompleted += MailSendMultipleObjectsServiceRunWorkerCompleted;
            _mailSendMultipleObjectsService.DoWork += MailSendMultipleObjectsServiceDoWork;
            _mailSendMultipleObjectsService.WorkerSupportsCancellation = true;
            _mailSendMultipleObjectsService.WorkerReportsProgress = true;
            _mailSendMultipleObjectsService.ProgressChanged += GeneralProgressChanged;

            _mailSplitObjectsService = new BackgroundWorker();
            _mailSplitObjectsService.RunWorkerCompleted += MailSplitObjectsServiceRunWorkerCompleted;
            _mailSplitObjectsService.DoWork += MailSplitObjectsServiceDoWork;
            _mailSplitObjectsService.WorkerSupportsCancellation = true;
            _mailSplitObjectsService.WorkerReportsProgress = true;
            _mailSplitObjectsService.ProgressChanged += GeneralProgressChanged;

            _transmissionService = new BackgroundWorker();
            _transmissionService.RunWorkerCompleted += TransmissionServiceRunWorkerCompleted;
            _transmissionService.DoWork += TransmissionServiceDoWork;
            _transmissionService.WorkerSupportsCancellation = true;
            _transmissionService.WorkerReportsProgress = true;
            _transmissionService.ProgressChanged += GeneralProgressChanged;

            _preProcessor = new BackgroundWorker();
            _preProcessor.RunWorkerCompleted += PreProcessorRunWorkerCompleted;
            _preProcessor.DoWork += PreProcessorDoWork;
            _preProcessor.WorkerSupportsCancellation = true;
            _preProcessor.WorkerReportsProgress = true;
            _preProcessor.ProgressChanged += GeneralProgressChanged;


            // The cancel button in the status bar stays hidden until a worker runs.
            _tsCancelThread.Visible = false;
            EnableConnectToFtpServer();

            // The FTP fields are filled directly from the settings singleton. Because the handlers
            // are not attached yet, setting these texts triggers none of them.
            _txtFtpServer.Text = MelviLiaSettings.Instance.FtpServer;
            _txtFtpUserKennung.Text = MelviLiaSettings.Instance.FtpBenutzername;
            _txtFtpUserPasswort.Text = MelviLiaSettings.Instance.FtpPassword;

            // Each Insert puts the decoder at index 0, so after both calls JpegDecoder comes first
            // and RawDecoder second, both ahead of the decoders already registered.
            RegisteredDecoders.Decoders.Insert(0, new Atalasoft.Imaging.Codec.RawDecoder());
            RegisteredDecoders.Decoders.Insert(0, new JpegDecoder());
            // Must stay last in Init, because it also attaches FormMainLoad to Load and the option
            // controls' change handlers.
            RegisterEventHandler();
         }
      }

      private void FormMainLoad(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // This is set before HandleTabwechsel runs further down, because that method reads
            // _previousTabPage.Text when the settings tab is selected.
            _previousTabPage = tabDaten;
            tsStateOK.Visible = true;
            tsStateError.Visible = false;
            tsStateWarning.Visible = false;
            _statusBar.ShowItemToolTips = true;

            // Exactly one of the two network icons is visible, depending on IsOnline.
            tsNetworkConnected.Visible = IsOnline;
            tsNetworkDisconnected.Visible = !IsOnline;

            LogManager.CheckLogfiles();
            InitGrid();

            ApplyToolTips();
            InitSocialMediaProviders();
            ToogleFilter();

            // A non-empty SingleFileTotransmit switches to single-file mode, and the list is then
            // built from that one file; otherwise the marked files are used.
            _appMode = string.IsNullOrEmpty(SingleFileTotransmit) ? ApplicationModus.MarkedFiles : ApplicationModus.SingleFile;

            _imageList = AppMode == ApplicationModus.MarkedFiles
                            ? new MiveniaImageList(FormatImage)
                            : new MiveniaImageList(FormatImage, SingleFileTotransmit);
            // Count changes rebuild the social media part through ImageListCountChanged.
            _imageList.ProgressChanged += ImageListProgressChanged;
            _imageList.CountChanged += ImageListCountChanged;

            // The list takes its starting options from the controls as they are right now, which
            // already reflect the settings loaded from the registry in Init.
            _imageList.Dateiformat = comboDateiformat.Text;
            _imageList.Farbraum = _farbraumConvert;
            _imageList.Dateigroesse = comboDateigroesse.Text;
            _imageList.OriginalDateinamenVerwenden = chkUseOriginalFileNames.Checked;
            _imageList.Verschluesseln = chkCrypt.Checked;
            _imageList.Signieren = chkSignImages.Checked;
            _imageList.IPTCDaten = chkWriteIPTC.Checked;
            // Read before the checks below may end the start: closing stores the variants back.
            ReadVariantenSettings();

            // This check comes before the disk check, so an empty list ends the program with the
            // "no images" message rather than the disk message.
            if (!CheckEmptyImageList())
            {
               return;
            }

            // If either check fails, the rest of the start-up below is skipped and the application
            // is already exiting.
            if (!CheckDiskSpace())
            {
               return;
            } 
            
            InitSocialMedia();
            EnablePositionButtons();
            HandleTabwechsel();
            // Google Drive is preselected as the cloud provider each time the program starts.
            cbCloudProvider.Text = "GoogleDrive";
            // The properties of the first image, index 0, are shown; the empty-list check above
            // ensures there is one.
            ShowImageProperties(0);
            // Mail priority starts at standard: only the standard button is visible.
            btnMailPrioStandard.Visible = true;
            btnMailPrioHigh.Visible = false;
            btnMailPrioLow.Visible = false;
            InitKategorienUndWorte();
            // Tabs are enabled or disabled according to the online state at start-up.
            EnableTabs(IsOnline);
            LoadEmailAddresses();
         }
      }

      private void ImageListCountChanged(int count)
      {
         using (LogManager.GetTracer(Logger))
         {
            // The social media part is rebuilt whenever the number of images in the list changes.
            InitSocialMedia();
         }
      }

      /// <summary>
      /// Freier Speicherplatz eines Logischen Laufwerks ermitteln
      /// </summary>
      /// <param name="driveName">Auf welchem Laufwerk?</param>
      /// <returns>Größe in Byte oder -1.</returns>
      public static long GetTotalFreeSpace(string driveName)
      {
         using (LogManager.GetTracer(Logger))
         {
            // Returns -1 for null or empty input; the same value signals no match and errors.
            if (string.IsNullOrEmpty(driveName))
               return -1;

            try
            {
               // The first drive that is ready and whose root is a case-insensitive prefix of the
               // path wins. For example, "c:\work\images" matches the drive "C:\". A path with no
               // matching drive root, such as a UNC share, matches nothing and gives -1.
               foreach (var drive in DriveInfo.GetDrives())
               {
                  if (drive.IsReady && driveName.StartsWith(drive.Name, StringComparison.OrdinalIgnoreCase))
                  {
                     var freeSpace = drive.TotalFreeSpace;
                     Logger.Info("Free Space in Foler " + driveName + " : " + freeSpace);
                     return freeSpace;
                  }
               }
            }
            catch (Exception ex)
            {
               // Errors are only logged, and the method then falls through to return -1.
               Logger.Warn("Problem beim Ermitteln des freien Speicherplatzes des Verzeichnisses " + driveName + " :" + ex.Message);
            }
            return -1;
         }
      }

      private bool CheckDiskSpace()
      {
         using (LogManager.GetTracer(Logger))
         {
            // Kapazitätsprüfung auf dem Laufwerk des Arbeitsverzeichnisses
            var arbeitsverzeichnis = _imageList.ArbeitsVerzeichnis;
            // Free space on the drive that holds the working folder.
            var freeSpace = GetTotalFreeSpace(arbeitsverzeichnis);

            // Twice the total image size must fit. For example, 400 MB of images need more than
            // 800 MB free, so 700 MB free fails. When the free space is unknown (-1), any image
            // size exceeds it, so the check also fails.
            if (_imageList.SizeImagesBytes * 2 > freeSpace)
            {
               // The form is hidden before the message so that only the message box stays on
               // screen before the exit.
               Hide();

               XMessageBox.Show(this, "Im mivenia Arbeitsverzeichnis steht nicht genug freier Speicherplatz zur Verfügung." + Environment.NewLine +
                                      "Bitte reduzieren Sie entweder die Menge der markierten Bilder oder vergrößern Sie" + Environment.NewLine +
                                      "den Speicherplatz auf der Festplatte (mittels Datenbank-Administration-Bildverzeichnisse verwalten)" + Environment.NewLine +
                                      "und versuchen es erneut.", "Festplattenkapazität erschöpft", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop, false, "hauptmas.htm#Bildverzeichnisprüfen");
               // Application.Exit only starts the shutdown, so false is returned to make
               // FormMainLoad stop its own start-up.
               Application.Exit();
               return false;
            }
            return true;
         }
      }

      private bool CheckEmptyImageList()
      {
         using (LogManager.GetTracer(Logger))
         {
               // With no images there is nothing to transfer, so the form is hidden and the
               // application exits, like in CheckDiskSpace.
               if (_imageList.Count == 0)
               {
                  Hide();


                  XMessageBox.Show("Es wurden keine Bilder übergeben." + Environment.NewLine + "mivenia Transfer wird nun beendet.",
                                    "Keine Bilder", MessageBoxButtons.OK, MessageBoxIcon.Stop, false);
                  Application.Exit();
                  return false;
               }
            return true;
         }
      }

      private void RegisterEventHandler()
      {
         using (LogManager.GetTracer(Logger))
         {
            // KeyPreview lets FormMainKeyDown see key presses before the focused control does.
            KeyPreview = true;
            // Load is attached here, from the constructor through Init, so FormMainLoad runs when
            // the form is first shown.
            Load += FormMainLoad;
            Closing += FormMainClosing;
            KeyDown += FormMainKeyDown;
            // The original file name warning waits until Shown, so it appears after the window is
            // visible and after the Load checks have passed.
            Shown += DlgTransferMainShown;

            tabModes.SelectedIndexChanged += TabModesSelectedIndexChanged;

            // These option handlers are attached only now, so the values set during Init did not
            // trigger them.
            comboDateiformat.SelectedIndexChanged += ComboDateiformatSelectedIndexChanged;
            comboDateigroesse.SelectedIndexChanged += ComboDateigroesseSelectedIndexChanged;
            comboFarbraum.SelectedIndexChanged += ComboFarbraumSelectedIndexChanged;
            chkUseOriginalFileNames.CheckedChanged += ChkUseOriginalFileNamesCheckedChanged;
            chkSignImages.CheckedChanged += ChkSignImagesCheckedChanged;
            chkCrypt.CheckedChanged += ChkCryptCheckedChanged;
            chkWriteIPTC.CheckedChanged += ChkWriteIPTCCheckedChanged;

            _treeFTP.AfterSelect += TreeFtpAfterSelect;
            _treeFTP.DoubleClick += TreeFTPDoubleClick;
            _ftpClient.ConnectionReset += FTPClientConnectionReset;
            txtEnterAuthCodeCloud.KeyDown += TxtEnterAuthCodeKeyDown;
            txtEnterCurrentCloudUser.KeyDown += TxtEnterCurrentCloudUserKeyDown;
            txtEnterCurrentSocialMediaUser.KeyDown += TxtEnterCurrentSocialMediaUserKeyDown;
            _treeCloud.AfterSelect += TreeCloudAfterSelect;
            _treeCloud.DoubleClick += TreeCloudDoubleClick;
            _cloudClient.ConnectionReset += CloudClientConnectionReset;
            _socialMediaClient.ConnectionReset += SocialMediaClientConnectionReset;
            _panelSocialMedia.MouseEnter += PanelSocialMediaMouseEnter;

            listFilesFTP.Leave += ListBox1Leave;
            listFilesFTP.SelectedIndexChanged += ListBox1SelectedIndexChanged;

            listFilesCloud.Leave += ListFilesCloudLeave;
            listFilesCloud.SelectedIndexChanged += ListFilesCloudSelectedIndexChanged;
            cbCloudProvider.SelectedIndexChanged += CbCloudProviderSelectedIndexChanged;
            cbSocialMediaProvider.SelectedIndexChanged += CbSocialMediaProviderSelectedIndexChanged;
            imgAmazonS3.Click += ImgAmazonS3Click;
            imgGooglDrive.Click += ImgGooglDriveClick;
            imgDropBox.Click += ImgDropBoxClick;

            imgFacebook.Click += ImgFacebookClick;
            imgTumblr.Click += ImgTumblrClick;
            imgTwitter.Click += ImgTwitterClick;
            imgFlickr.Click += ImgFlickrClick;

            // Changes in network availability and logging state, and both settings events from the
            // singleton, are passed on to this form.
            _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;
            LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
            LogManager.HealthChanged += LogManagerOnHealthChanged;
            // From here on, connection setting changes run the same method that Init called once
            // by hand.
            MelviLiaSettings.Instance.ConnectionSettingsChanged += ApplicationConnectionSettingsChanged;
            MelviLiaSettings.Instance.OtherSettingsChanged += OtherApplicationSettingsChanged;
         }
      }

      void DlgTransferMainShown(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            WarnungOriginalDateinamen();
         }
      }

      private void PanelSocialMediaMouseEnter(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // Moving the mouse over the social media panel gives it keyboard focus, without a
            // click.
            _panelSocialMedia.Focus();
         }
      }

      private void OpenLink(string url)
      {
         using (LogManager.GetTracer(Logger))
         {
            // The URL is opened with the system's default handler only when online; offline the
            // user gets a message instead.
            if (IsOnline)
            {
               Process.Start(url);
            }
            else
            {
               XMessageBox.Show("Es besteht keine Internetverbindung." + Environment.NewLine + "Ohne Internetverbindung kann auf die gewünschte Webseite nicht zugrgriffen werden.", "Keine Internetverbindung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      private void FormMainClosing(object sender, CancelEventArgs e)
      {
         using (LogManager.GetTracer(Logger))
         {
            // Answering No cancels the close and returns early, so nothing is saved.
            if (XMessageBox.Show(this, "Möchten Sie mivenia Transfer beenden?", "mivenia Transfer beenden?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "hauptmas.htm#Meldungen") == DialogResult.No)
            {
               Logger.Info("User selects not to close.");
               e.Cancel = true;
               return;
            }
            else
            {
               Logger.Info("User selects to close.");
               // A confirmed close sets the process exit code to 0.
               Environment.ExitCode = 0;
            }

            // Settings are written before the suppressed messages file and before the settings
            // singleton is disposed.
            StoreSettingsToRegistry();

            var fileName = "";
            try
            {
               fileName = Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages);
               // Normal clears attributes such as read-only on an existing file, so it can be
               // overwritten.
               if (File.Exists(fileName))
               {
                  File.SetAttributes(fileName, FileAttributes.Normal);
               }
               XMessageBox.StoreSuppressedMessages(fileName);
            }
            catch (Exception ex)
            {
               // A write error only informs the user; the close goes on and the settings are still
               // disposed.
               MessageBox.Show("Die Einstellungen der ausgeblendeten Meldungen konnten nicht gespeichert werden." + Environment.NewLine +
                               "Beim Schreibzugriff auf die Datei " + fileName + Environment.NewLine + "kam es zu folgendem Fehler:" + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                               "Bitte stellen Sie den Zugriff auf diese Datei sicher und versuchen es erneut.",
                               "Konfigurierbare Meldungen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The settings singleton is disposed as the last step of closing.
            MelviLiaSettings.Instance.Dispose();
         }
      }

      private void TabModesSelectedIndexChanged(object sender, EventArgs e)
      {
         HandleTabwechsel();
      }

      private void ShowInfosForTabFunction()
      {
         using (LogManager.GetTracer(Logger))
         {
            // The header and description are chosen by the selected tab's caption text, not by the
            // tab object. A caption that matches none of the constants shows the caption as header
            // and "..." as description.
            switch (tabModes.SelectedTab.Text)
            {
               case TabDaten:
                  lblHeader.Text = "Bestimmen der Bildmenge zum Transfer";
                  lblDescription.Text = "Wählen Sie die Größe, das Format und zusätzliche Optionen zur Verarbeitung der zu übertragenden Bilder. Schließen Sie einzelne Bilder durch Klick auf die Schaltfläche X vom Transfer aus.";
                  break;
               case TabEmail:
                  lblHeader.Text = "Bildversand per EMail";
                  // The online tabs (mail, FTP, cloud, social media) show NowWebAccessWarning
                  // instead of their description when offline.
                  lblDescription.Text = IsOnline
                                           ? "Wählen Sie Adressaten aus dem Adressbuch, die Priorität und generieren Sie die EMails, um die Bilder im gewählten Format und Auflösung zu versenden."
                                           : NowWebAccessWarning;
                  break;
               case TabFtp:
                  lblHeader.Text = "FTP Server Ablage";
                  lblDescription.Text = IsOnline ? "Wählen Sie den FTP Server aus dem Adressbuch und stellen Sie eine Verbindung her. Öffnen Sie auf dem FTP Server Verzeichnisse mittels Doppelklick, um die Bilder dort hochzuladen."
                                           : NowWebAccessWarning;
                  break;
               case TabCloud:
                  lblHeader.Text = "Ablage in der Cloud";
                  lblDescription.Text = IsOnline ? "Wählen Sie einen Cluod-Anbieter und übertragen Sie die Bilder in ein gewähltes Verzeichnis."
                                           : NowWebAccessWarning;
                  break;
               case TabSocialMedia:
                  lblHeader.Text = "Ablage in ein soziales Netzwerk";
                  lblDescription.Text = IsOnline ? "Wählen Sie ein soziales Netzwerk und posten Sie Ihre Bilder zusammen mit dem Kommentar aus Autor, Schlagworten, abgebildeten Personen, Copyright Notiz, Ortsangaben und mehr."
                                           : NowWebAccessWarning;
                  break;
               case TabDateisystem:
                  lblHeader.Text = "Export in ein Verzeichnis im Dateisystem";
                  lblDescription.Text = "Wählen Sie einen Zielordner auf dem lokalen Computer oder im Netzwerk, um die Bilder dorthin zu exportieren.";
                  break;
               case TabDatenbank:
                  lblHeader.Text = "Erstellen von Bildvarianten in der Datenbank";
                  lblDescription.Text = "Definieren Sie das Format und die Größe der Varianten. Legen Sie ggf. ein zusätzliches Schlagwort und eine Kategorie pro Variante fest und duplizieren Sie die markierten Bilder.";
                  break;
               case TabEinstellungen:
                  lblHeader.Text = TabEinstellungen;
                  lblDescription.Text = "Legen Sie die Einstellungen zu den verschiedenen Übermittlungsoperationen fest. Diese werden für den nächsten Programmstart gespeichert.";
                  break;
               default:
                  lblHeader.Text = tabModes.SelectedTab.Text;
                  lblDescription.Text = "...";
                  break;
            }
         }
      }

      private void HandleTabwechsel()
      {
         using (LogManager.GetTracer(Logger))
         {
            // Every tab-specific toolbar item is hidden first, and each branch below shows only
            // what its tab needs, so nothing stays visible from the previous tab.
            btnRefresh.Visible = false;
            btnSavePreferences.Visible = false;
            imgAmazonS3.Visible = false;
            imgGooglDrive.Visible = false;
            imgDropBox.Visible = false;
            HideSocialNetworkProviderIcon();

            // Only one of the following branches matches, since each compares against a different
            // tab page.
            if (tabModes.SelectedTab == tabDaten)
            {
               btnSavePreferences.Visible = true;
               tsLabelInfo.Text = "";
               if (AppMode == ApplicationModus.SingleFile)
               {
                  // The current mode is written to the registry each time the data tab is
                  // selected.
                  RegistryAccessor.HKCUWrite(MiveniaRegistryKey, ModusKey, "Einzelbild");
                  lblBildertransfer.Text = "Es wird ein Bild übertragen.";
                  Text = "mivenia Transfer - Einzelbildverarbeitung";
               }
               else
               {
                  RegistryAccessor.HKCUWrite(MiveniaRegistryKey, ModusKey, "Multibild");
                  Text = "mivenia Transfer - Verarbeitung einer Bildmenge";
                  btnRefresh.Visible = true;
                  // In multi-image mode the refresh button is shown and both the label and the
                  // status bar show the current image count.
                  lblBildertransfer.Text = "Es werden " + _imageList.Count + " Bilder übertragen.";
                  StatusMessage = "Transfermenge: " + _imageList.Count.ToString(CultureInfo.InvariantCulture);

                  StatusMessage2 = "";
               }
            }

            if (tabModes.SelectedTab == tabMail)
            {
               EnableSendButton();
               StatusMessage2 = "";
            }

            if (tabModes.SelectedTab == tabCloud)
            {
               ShowCloudProvider();
               ShowCloudStatus();
            }
            if (tabModes.SelectedTab == tabSocialMedia)
            {
               ShowSocialNetworkProvider();
               ShowSocialMediaStatus();
            }

            if (tabModes.SelectedTab == tabFTP)
            {
               tsLabelInfo.Text = "FTP " + _imageList.Count + " Bilder";
               // Shows the current FTP folder only while connected.
               StatusMessage2 = _ftpClient.IsConnected ? "Aktuelles Verzeichnis: " + _ftpWorkingDirectory : "nicht verbunden";
            }

            if (tabModes.SelectedTab == tabFileSystem)
            {
               tsLabelInfo.Text = "Dateisystem " + _imageList.Count + " Bilder";
               StatusMessage2 = "";
            }
            if (tabModes.SelectedTab == tabDatabase)
            {
               tsLabelInfo.Text = "Datenbank " + _imageList.Count + " Bilder";
               StatusMessage2 = "";
            }

            if (tabModes.SelectedTab == tabSettings)
            {
               tsLabelInfo.Text = "";
               propertySettings.CollapseAllGridItems();
               // The settings tab opens with all groups collapsed except the one named after the
               // tab the user came from. This is why _previousTabPage is updated only after this
               // call.
               ExpandGroup(propertySettings, _previousTabPage.Text);
            }
            _previousTabPage = tabModes.SelectedTab;

            // Runs last, after _previousTabPage is updated, so the header and description match
            // the tab now selected.
            ShowInfosForTabFunction();
         }
      }

   }
}
