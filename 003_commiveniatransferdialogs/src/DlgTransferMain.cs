/*
 * Holds the state of an image-transfer form: preference key names, IPTC dataset numbers, size
 * presets, variant options, FTP, cloud and social-media session values, the designer's control
 * fields and the background workers, plus the helpers that browse and upload to an FTP server.
 * Browsing runs through OpenFTPFolder, which turns a tree node into a server path with
 * GetFTPTreePath, switches the FTP client to that path, adds subfolders not yet in the tree via
 * FindNode and refills the file list. The working directory it stores is read again by
 * EnableFtpDeleteButton to decide whether deleting is offered. When the FTP worker finishes, its
 * completion handler re-enables both upload buttons, reports the outcome in the status bar and
 * lists the current folder again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.XMessageBox;


using com.mivenia.framework.common.logging;
using System.Net.Mail;
using Atalasoft.Imaging;
using com.mivenia.transfer.tools;
using com.mivenia.metadata;
using Atalasoft.Imaging.Codec;
using com.mivenia.transfer.dialogs;
using System.Threading;
using System.Web.Services.Protocols;

namespace com.mivenia.transfer.dialogs
{
    public partial class DlgTransferMain : System.Windows.Forms.Form
    {

        #region Zeugs

        /// <summary>
        /// All preference keys share the "melviLia_" prefix so this module's settings stay apart
        /// from other entries in the same store.
        /// </summary>
        private const string FileSystemExportFolderSettingKey = "melviLia_ExportFolder";

        private const string ModusKey = "melviLia_Modus";

        /// <summary>
        /// Variant count and the grouping flag have fixed keys of their own, apart from the
        /// per-variant prefix at the end of this block.
        /// </summary>
        private const string VarianteSettingAnzahlVariantenKey = "melviLia_VariantenAnzahl";

        private const string VarianteSettingVariantenGruppierenKey = "melviLia_VariantenGruppieren";

        private const string FileSystemDeleteFoldersKey = "melviLia_DeleteFolders";

        private const string FileSystemOverwriteFilesKey = "melviLia_OverwriteFiles";

        /// <summary>
        /// Scaling mode, size, format and colour space are each kept under one key, while the
        /// twelve keys that follow hold the numbers behind the size presets.
        /// </summary>
        private const string DateiSkalierungKey = "melviLia_DateiSkalierung";

        private const string DateiGroesseKey = "melviLia_DateiGroesse";

        private const string DateiFormatKey = "melviLia_DateiFormat";

        private const string FarbraumKey = "melviLia_Farbraum";

        /// <summary>
        /// Twelve keys follow, one for each pairing of the three presets Klein, Mittel and Gross
        /// with the four measures DPI, Prozent, X and Y. Each key has a field further down with the
        /// same stem, for example DateiGroesseMittelXKey and _dateiGroesseMittelX.
        /// </summary>
        private const string DateiGroesseKleinDPIKey = "melviLia_DateiGroesseKleinDPI";

        private const string DateiGroesseMittelDPIKey = "melviLia_DateiGroesseMittelDPI";

        private const string DateiGroesseGrossDPIKey = "melviLia_DateiGroesseGrossDPI";

        private const string DateiGroesseKleinProzentKey = "melviLia_DateiGroesseKleinProzent";

        private const string DateiGroesseMittelProzentKey = "melviLia_DateiGroesseMittelProzent";

        private const string DateiGroesseGrossProzentKey = "melviLia_DateiGroesseGrossProzent";

        private const string DateiGroesseKleinXKey = "melviLia_DateiGroesseKleinX";

        private const string DateiGroesseMittelXKey = "melviLia_DateiGroesseMittelX";

        private const string DateiGroesseGrossXKey = "melviLia_DateiGroesseGrossX";

        private const string DateiGroesseKleinYKey = "melviLia_DateiGroesseKleinY";

        private const string DateiGroesseMittelYKey = "melviLia_DateiGroesseMittelY";

        private const string DateiGroesseGrossYKey = "melviLia_DateiGroesseGrossY";

        private const string CurrentCloudUserKey = "melviLia_CloudUser";

        private const string CurrentSocialNetworkUserKey = "melviLia_SocialNetworkUser";

        private const string SignaturKey = "melviLia_Signatur";

        /// <summary>
        /// The four flags for original file names, writing IPTC data, compression and encryption
        /// each have a key here and a bool field further down: _useOrigfilenames, _writeIPTCData,
        /// _useCompression and _useEncryption.
        /// </summary>
        private const string OriginalDateinamenKey = "melviLia_OriginalDateinamen";

        private const string IptcDatenSchreibenKey = "melviLia_IptcDatenSchreiben";

        private const string KompressionKey = "melviLia_Kompression";

        private const string VerschluesselnKey = "melviLia_Verschluesselung";

        /// <summary>
        /// Unlike the keys above, these four provider names carry no prefix.
        /// </summary>
        private const string Facebook = "Facebook";

        private const string Twitter = "Twitter";

        private const string Tumblr = "Tumblr";

        private const string Flickr = "Flickr";

        /// <summary>
        /// Each of the five labels below ends in a colon and a space, so a value appended directly
        /// reads as, for example, "Schlagworte: Berg".
        /// </summary>
        private const string AbgebildetePersonen = "Abgebildete Personen: ";

        private const string Ortsangaben = "Ortsangaben: ";

        private const string Schlagworte = "Schlagworte: ";

        private const string Kategorien = "Kategorien: ";

        private const string FotoVon = "Foto von: ";

        /// <summary>
        /// Unlike the other keys, it ends with an underscore, so it reads as a prefix that further
        /// text completes, not as a key on its own.
        /// </summary>
        private const string VarianteSettingKey = "melviLia_Variante_";

        #region IPTC

        /// <summary>
        /// The numbers in this region match dataset numbers of the IPTC IIM application record,
        /// where every field is identified by such a number rather than by a name.
        /// </summary>
        private const int IptcObjectName = 5;

        private const int IptcEditState = 7;

        /// <summary>
        /// In IIM, dataset 10 is the urgency field; the constant calls it priority.
        /// </summary>
        private const int IptcPriority = 10;

        private const int IptcCategory = 15;

        private const int IptcSupplementalCategories = 20;

        private const int IptcFixtureIdentifier = 22;

        /// <summary>
        /// IIM allows the keyword dataset to repeat, so three keywords are stored as three separate
        /// entries under number 25 and not as one joined string.
        /// </summary>
        private const int IptcKeyword = 25;

        private const int IptcDateReleased = 30;

        private const int IptcTimeReleased = 35;

        private const int IptcSpecialInstructions = 40;

        private const int IptcRefrenceService = 45;

        private const int IptcRefrenceDate = 47;

        private const int IptcRefrenceNumber = 50;

        /// <summary>
        /// Date and time are separate datasets in IIM: 55 holds the date as eight digits (year,
        /// month, day) and 60 holds the time as HHMMSS followed by an offset from UTC.
        /// </summary>
        private const int IptcDateCreated = 55;

        private const int IptcTimeCreated = 60;

        private const int IptcProgramCreated = 65;

        private const int IptcProgramversionCreated = 70;

        private const int IptcObjectCycle = 75;

        private const int IptcByline = 80;

        private const int IptcBylineTitle = 85;

        private const int IptcCity = 90;

        private const int IptcState = 95;

        /// <summary>
        /// The numbers are adjacent but name two separate datasets: 100 takes the country code and
        /// 101 the full country name.
        /// </summary>
        private const int IptcCountryCode = 100;

        private const int IptcCountry = 101;

        private const int IptcOriginalTransmissionReference = 103;

        private const int IptcHeadline = 105;

        private const int IptcCredits = 110;

        private const int IptcSource = 115;

        private const int IptcCopyrightNotice = 116;

        private const int IptcCaption = 120;

        private const int IptcLocalCaption = 121;

        private const int IptcCaptionWriter = 122;

        #endregion

        /// <summary>
        /// GetFTPTreePath compares this with the text of a root tree node. A root whose text equals
        /// it maps to the server root "/"; any other root keeps its own text as the start of the
        /// path.
        /// </summary>
        private string _ftpBaseDirectory;

        /// <summary>
        /// OpenFTPFolder sets this to the folder it last opened, before it changes directory.
        /// EnableFtpDeleteButton compares it with "/" to keep the delete button off at the root
        /// when no file is selected. It stays null until a folder has been opened.
        /// </summary>
        private string _ftpWorkingDirectory;

        private int _ftpPort;

        private int _ftpTimeout;

        private string _cloudBaseDirectory;

        private string _cloudWorkingDirectory;

        private string _authCode;

        private bool _showDetailProperties = false;

        private bool _crossPosting;

        private int _idxSocialMediaProviderForCrossPosting;

        private string _authCodeSocialMedia;

        private int _anzahlVarianten;

        private bool _variantenGruppieren;

        private string _variantenKategorie;

        private string _variantenSchlagwort;

        private int _idxVariantenErzeugung;

        private string _currentImageFile;

        private ImageType _currentImageType;

        /// <summary>
        /// MailPriority.Normal has the value 0, so until this field is assigned it reads as Normal
        /// priority.
        /// </summary>
        private System.Net.Mail.MailPriority _priority;

        private DateiSkalierung _dateiSkalierung;

        /// <summary>
        /// These twelve fields make a three-by-four table: the Klein, Mittel and Gross presets,
        /// each with DPI, X, Y and Prozent. Each field has a matching key constant above.
        /// </summary>
        private int _dateiGroesseKleinDPI;

        private int _dateiGroesseMittelDPI;

        private int _dateiGroesseGrossDPI;

        private int _dateiGroesseKleinX;

        private int _dateiGroesseMittelX;

        private int _dateiGroesseGrossX;

        private int _dateiGroesseKleinY;

        private int _dateiGroesseMittelY;

        private int _dateiGroesseGrossY;

        private int _dateiGroesseKleinProzent;

        private int _dateiGroesseMittelProzent;

        private int _dateiGroesseGrossProzent;

        private string _currentCloudProblem;

        private string _currentSocialMediaProblem;

        /// <summary>
        /// The FTP completion handler uses the Count of this list as the number of uploaded images
        /// in its success message.
        /// </summary>
        private MiveniaImageList _imageList;

        private ApplicationModus _appMode;

        private bool _useCompression;

        private bool _useEncryption;

        private bool _useOrigfilenames;

        private bool _writeIPTCData;

        #region Tabcontrol controls

        private const string TabDaten = "Daten";

        private const string TabEmail = "EMail";

        private const string TabFtp = "FTP";

        private const string TabCloud = "Cloud";

        private const string TabSocialMedia = "Social Media";

        private const string TabDateisystem = "Dateisystem";


        private const string TabDatenbank = "Datenbank";

        private const string TabEinstellungen = "Einstellungen";

        #endregion

        private const string FileNameSuppressedMessages = "melviLiaSuppressedMessages";

        /// <summary>
        /// User-facing German text saying that the function is unavailable because there is no
        /// internet connection.
        /// </summary>
        private const string NowWebAccessWarning = "Diese Funktion steht derzeit nicht zur Verfügung, da keine Verbindung zum Internet besteht.";

        /// <summary>
        /// The relative path follows the per-user layout that Visual Basic's SaveSetting and
        /// GetSetting use: "VB and VBA Program Settings", then the application name, then the
        /// section.
        /// </summary>
        private const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";

        /// <summary>
        /// These two key names have no shared prefix, unlike the settings keys in the block above.
        /// </summary>
        private const string SigUseTextKey = "SigUseText";

        private const string SigTextKey = "SigText";

        private const string MelviLiaMailPrefix = "melviLia_AdressbuchMail";

        private TabPage _previousTabPage = null;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.StatusStrip _statusBar;
        private System.Windows.Forms.ToolStripStatusLabel _sbSpacer;
        private System.Windows.Forms.ToolStripProgressBar _sbProgress;
        private System.Windows.Forms.ToolStripStatusLabel _sbProgressLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkConnected;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkDisconnected;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseError;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseWarning;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnose;
        private System.Windows.Forms.ToolStripStatusLabel tsSpacer2;
        private System.Windows.Forms.ToolStripStatusLabel tsStateOK;
        private System.Windows.Forms.ToolStripStatusLabel tsStateWarning;
        private System.Windows.Forms.ToolStripStatusLabel tsStateError;
        private System.Windows.Forms.TabControl tabModes;
        private System.Windows.Forms.TabPage tabMail;
        private System.Windows.Forms.TabPage tabFTP;
        private System.Windows.Forms.TabPage tabDaten;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txtAn;
        private System.Windows.Forms.Button btnAn;
        private System.Windows.Forms.TextBox txtBetreff;
        private System.Windows.Forms.Label lblBetreff;
        private System.Windows.Forms.TextBox txtCc;
        private System.Windows.Forms.Button btnCC;
        private System.Windows.Forms.TextBox txtNachricht;
        private System.Windows.Forms.CheckBox chkKomprimiert;
        private System.Windows.Forms.ComboBox comboDateigroesse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBcc;
        private System.Windows.Forms.Button btnBcc;
        private System.Windows.Forms.ComboBox comboDateiformat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabFileSystem;
        private System.Windows.Forms.TabPage tabSettings;
        private Atalasoft.Imaging.WinControls.WorkspaceViewer _gfxViewer;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TabPage tabCloud;
        private System.Windows.Forms.DataGridView gridProperties;
        private System.Windows.Forms.BindingSource imagePropertyBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn sectionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn contentDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox txtFilterBereich;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.TextBox txtFilterInhalt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox txtFilterGruppe;
        private System.Windows.Forms.TextBox txtFilterTag;
        private System.Windows.Forms.TextBox txtFilterWert;
        private System.Windows.Forms.Button _btnSenden;
        private System.Windows.Forms.Label lblBildertransfer;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.PropertyGrid propertySettings;
        private System.Windows.Forms.CheckBox chkDetails;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TabPage tabDatabase;
        private System.Windows.Forms.Button btnMailPrioHigh;
        private System.Windows.Forms.Button btnMailPrioLow;
        private System.Windows.Forms.Button btnMailPrioStandard;
        private System.Windows.Forms.Button btnDeleteMail;
        private System.Windows.Forms.ToolStripStatusLabel _tsCancelThread;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox _txtFtpUserPasswort;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox _txtFtpUserKennung;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox _txtFtpServer;
        private System.Windows.Forms.TreeView _treeFTP;
        private System.Windows.Forms.ListBox listFilesFTP;
        private System.Windows.Forms.ImageList imageListTreeFtp;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button btnAdressBuchFTP;
        private System.Windows.Forms.Button btnConnectFTPServer;
        private System.Windows.Forms.Button btnAdressbuchMail;
        private System.Windows.Forms.Button btnAusfuellenMail;
        private System.Windows.Forms.Button btnCancelConnectionFTP;
        private System.Windows.Forms.Button _btnUploadFTP;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelInfo2;
        private System.Windows.Forms.Button _btnDeleteRemoteFileFTP;
        private System.Windows.Forms.Button _btnCreateDirectoryFTP;
        private System.Windows.Forms.TabPage tabSocialMedia;
        private System.Windows.Forms.Button btnRefreshImages;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Panel pVarianten;
        private System.Windows.Forms.Button btnCreateVariants;
        /// <summary>
        /// The eight variant groups each declare the same set of fields: a category box, a word
        /// box, size, format and colour-space combos, and a pair of list buttons. Groups 2 to 8
        /// also have a delete button; group 1 has none.
        /// </summary>
        private System.Windows.Forms.GroupBox gbVariante3;
        private System.Windows.Forms.Button btnDeleteVariante3;
        private System.Windows.Forms.TextBox txtKategorieVariante3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox gbVariante8;
        private System.Windows.Forms.Button btnDeleteVariante8;
        private System.Windows.Forms.TextBox txtKategorieVariante8;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante8;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante8;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox gbVariante7;
        private System.Windows.Forms.Button btnDeleteVariante7;
        private System.Windows.Forms.TextBox txtKategorieVariante7;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante7;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante7;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.GroupBox gbVariante6;
        private System.Windows.Forms.Button btnDeleteVariante6;
        private System.Windows.Forms.TextBox txtKategorieVariante6;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante6;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante6;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox gbVariante5;
        private System.Windows.Forms.Button btnDeleteVariante5;
        private System.Windows.Forms.TextBox txtKategorieVariante5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante5;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante5;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox gbVariante4;
        private System.Windows.Forms.Button btnDeleteVariante4;
        private System.Windows.Forms.TextBox txtKategorieVariante4;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante4;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante4;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox gbVariante2;
        private System.Windows.Forms.Button btnDeleteVariante2;
        private System.Windows.Forms.TextBox txtKategorieVariante2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.GroupBox gbVariante1;
        private System.Windows.Forms.TextBox txtKategorieVariante1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox _cbDateiGroesseVariante1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox _cbDateFormatVariante1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtWortVariante1;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtWortVariante3;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtWortVariante2;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button btnListWorteV1;
        private System.Windows.Forms.Button btnListKategorienV1;
        private System.Windows.Forms.TextBox txtWortVariante8;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtWortVariante7;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txtWortVariante6;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtWortVariante5;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtWortVariante4;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button btnListWorteV3;
        private System.Windows.Forms.Button btnListKategorienV3;
        private System.Windows.Forms.Button btnListWorteV5;
        private System.Windows.Forms.Button btnListKategorienV5;
        private System.Windows.Forms.Button btnListWorteV4;
        private System.Windows.Forms.Button btnListKategorienV4;
        private System.Windows.Forms.Button btnListWorteV2;
        private System.Windows.Forms.Button btnListKategorienV2;
        private System.Windows.Forms.Button btnListWorteV8;
        private System.Windows.Forms.Button btnListKategorienV8;
        private System.Windows.Forms.Button btnListWorteV7;
        private System.Windows.Forms.Button btnListKategorienV7;
        private System.Windows.Forms.Button btnListWorteV6;
        private System.Windows.Forms.Button btnListKategorienV6;
        private System.Windows.Forms.Button btnChooseFolder;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox txtExportDateisystemPfad;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnExportToFilesystem;
        private System.Windows.Forms.CheckBox chkOverwrite;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox chkDeleteFolderBeforeExport;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkUseOriginalFileNames;
        private System.Windows.Forms.CheckBox chkSignImages;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox chkWriteIPTC;
        private System.Windows.Forms.Button btnOpenInExplorer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton rbDatenbankExport;
        private System.Windows.Forms.RadioButton rdEinfacherDateiExport;
        private System.Windows.Forms.ComboBox cbCloudProvider;
        private System.Windows.Forms.PictureBox imgGooglDrive;
        private System.Windows.Forms.Button btnConnectCloud;
        private System.Windows.Forms.PictureBox imgAmazonS3;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button btnSchlagwortOriginal;
        private System.Windows.Forms.Button btnKategorieOriginal;
        private System.Windows.Forms.TextBox txtSchlagwortOriginal;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox txtKategorieOriginal;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TabControl _tabEinstellungen;
        private System.Windows.Forms.TabPage tabPageVoreinstellungen;
        private System.Windows.Forms.TabPage tabPageStandardWerte;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.CheckBox chkVariantenGruppieren;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox gbDimension;
        private System.Windows.Forms.GroupBox gbAufloesung;
        private System.Windows.Forms.TextBox txtDpi;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.ComboBox cbDateiGroesseVoreinstellung;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.RadioButton rdProzent;
        private System.Windows.Forms.RadioButton rdDimension;
        private System.Windows.Forms.RadioButton rdAufloesung;
        private System.Windows.Forms.GroupBox gbProzentwert;
        private System.Windows.Forms.TextBox txtProzentwert;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox txtDimensionY;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox txtDimensionX;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Button btnAddVariante;
        private System.Windows.Forms.Button btnCancelConnectionCloud;
        private System.Windows.Forms.Button _btnCreateDirectoryCloud;
        private System.Windows.Forms.Button _btnDeleteRemoteFileCloud;
        private System.Windows.Forms.Button _btnUploadCloud;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.TreeView _treeCloud;
        private System.Windows.Forms.ListBox listFilesCloud;
        private System.Windows.Forms.PictureBox imgDropBox;
        private System.Windows.Forms.Label _lblCurrentUserIdCloud;
        private System.Windows.Forms.Button btnAuthenticateUserCloud;
        private System.Windows.Forms.TextBox txtEnterCurrentCloudUser;
        private System.Windows.Forms.Button btnAcceptCloudUser;
        private System.Windows.Forms.TextBox txtEnterAuthCodeCloud;
        private System.Windows.Forms.Button btnAcceptAuthCodeCloud;
        private System.Windows.Forms.Label _lblAuthenticodeCloud;
        private System.Windows.Forms.Button _btnUploadCloudPAI;
        private System.Windows.Forms.Button _btnUploadFTPPAI;
        private System.Windows.Forms.Panel _panelSocialMedia;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelSocialMedia;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox cbSocialMediaProvider;
        private System.Windows.Forms.Button _btnAuthenticateUserSocialMedia;
        private System.Windows.Forms.Label _lblCurrentUserIdSocialMedia;
        private System.Windows.Forms.Label _lblAuthenticodeCloudSocialMedia;
        private System.Windows.Forms.TextBox txtEnterCurrentSocialMediaUser;
        private System.Windows.Forms.TextBox _txtEnterAuthCodeSocialMedia;
        private System.Windows.Forms.Button btnAcceptSocialMediaUser;
        private System.Windows.Forms.Button _btnConnectSocialMedia;
        private System.Windows.Forms.Button _btnCancelConnectionSocialMedia;
        private System.Windows.Forms.Button _btnAcceptAuthCodeSocialMedia;
        private System.Windows.Forms.PictureBox imgFacebook;
        private System.Windows.Forms.PictureBox imgTumblr;
        private System.Windows.Forms.Button _btnUploadSocialMedia;
        private System.Windows.Forms.ComboBox comboFarbraum;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.ComboBox cbFarbraumVariante1;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox cbFarbraumVariante2;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.ComboBox cbFarbraumVariante3;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.ComboBox cbFarbraumVariante4;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.ComboBox cbFarbraumVariante8;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.ComboBox cbFarbraumVariante7;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.ComboBox cbFarbraumVariante6;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ComboBox cbFarbraumVariante5;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.CheckBox chkCrypt;
        private System.Windows.Forms.Button btnDecrypt;
        private System.Windows.Forms.Button btnSavePreferences;
        private System.Windows.Forms.ToolStripStatusLabel toolbarButtonMessagebox;
        private System.Windows.Forms.PictureBox imgTwitter;
        private System.Windows.Forms.PictureBox imgFlickr;
        private System.Windows.Forms.Button _btnDistributeSocialMedia;

        #endregion

        #region "Transmission"

        // Thread Service
        private string _singleFileTotransmit;
        private bool _bAuthenticated=false;
        
        
        


        /// <summary>
        /// These workers run long steps away from the UI thread. When a worker is started from the
        /// UI thread, BackgroundWorker raises RunWorkerCompleted back on that thread, which is why
        /// a completion handler such as FTPTransmissionServiceRunWorkerCompleted can set control
        /// properties directly.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _mailSplitObjectsService;
        private System.ComponentModel.BackgroundWorker _mailSendMultipleObjectsService;
        private System.ComponentModel.BackgroundWorker _transmissionService;
        private BackgroundWorker _preProcessor;
        private BackgroundWorker _preProcessor2NdStep;


        private bool _wasCancelled;
        private TransmissionMethod _transmissionMethod;

        private TransMissionRunWorkerCompleted _transMissionRunWorkerCompleted;

        EmailPartitioner _emailPartitioner;
        #endregion

        
        #region FTP
        /// <summary>
        /// Uploads the image to the FTP.
        /// </summary>
        /// <param name="path">The path.</param>
        private void UploadFtp(string path)
        {
            // The log line is written only after Upload returns. If Upload throws, the line is
            // skipped, the using block still disposes the tracer, and the exception reaches the
            // caller; inside a worker it ends up in RunWorkerCompletedEventArgs.Error.
            using (LogManager.GetTracer(Logger))
            {
                _ftpClient.Upload(path);
                Logger.Info("FTP-Upload Datei: " + path);
            }
        }

    
        /// <summary>
        /// Handles the RunWorkerCompleted event of the FTPTransmissionService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void FTPTransmissionServiceRunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs after the FTP transmission worker ends, whether it succeeded, failed or was
            // cancelled, and restores the tab to a state where another upload can start.
            using (LogManager.GetTracer(Logger))
            {
                // Both upload buttons are re-enabled before the outcome is checked, so they come
                // back in every case, including failure.
                _btnUploadFTP.Enabled = true;
                _btnUploadFTPPAI.Enabled = true;
                // Error is tested before Cancelled, so a worker that threw is reported as failed
                // even if cancellation had also been requested. The success text uses the size of
                // the whole image list: with 12 images in the list it reads "12 Bilder erfolgreich
                // hochgeladen."
                if (e.Error != null)
                    StatusMessage = "FTP-Upload fehlgeschlagen: " + e.Error.Message;
                else if (e.Cancelled)
                    StatusMessage = "FTP-Upload abgebrochen.";
                else
                    StatusMessage = _imageList.Count + " Bilder erfolgreich hochgeladen.";
                // The folder is listed again in all three outcomes, so files sent before a failure
                // or cancellation appear in the list.
                ShowFtpFolderContent();

            }
        }

        /// <summary>
        /// Finds a the TreeNode Object in the treeview control
        /// </summary>
        /// <param name="nStart">The n start.</param>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private static TreeNode FindNode(TreeNode nStart, string text)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Tests the direct children of the start node, the folders already listed in it.
                // Returns null when no child has the given text.
                foreach (TreeNode node in nStart.Nodes)
                {
                    // String == compares ordinally and is case-sensitive, so "Bilder" and "bilder"
                    // count as different folders and both can appear as children.
                    if (node.Text == text)
                        return node;
                }
            }
            // The tracer is disposed when the loop ends without a match, so the null result is
            // returned after the traced scope has closed.
            return null;
        }

        /// <summary>
        /// Gets the selected FTP Treee Node
        /// </summary>
        /// <param name="nStart">The n start.</param>
        /// <returns></returns>
        private string GetFTPTreePath(TreeNode nStart)
        {
            // Recurses up to the root, then joins the node texts on the way back down. Example: a
            // root whose text equals _ftpBaseDirectory gives "/"; its child "bilder" gives
            // "/bilder", because "/" already ends with a slash; a grandchild "urlaub" gives
            // "/bilder/urlaub", because a slash is inserted there.
            using (LogManager.GetTracer(Logger))
            {
                if (nStart.Parent != null)
                {
                    string parent = GetFTPTreePath(nStart.Parent);
                    string text = nStart.Text;
                    // A slash is added only when the parent does not end with one and the text
                    // does not start with one; when either side already has it, the two parts are
                    // concatenated as they are.
                    if (!parent.EndsWith("/") && !text.StartsWith("/"))
                        return parent + "/" + text;
                    return parent + text;
                }
                else
                {
                    // Any other root text, for example "Start", becomes the first part of the path
                    // as it is, so its child "bilder" gives "Start/bilder".
                    if (nStart.Text == _ftpBaseDirectory)
                        return "/";
                    return nStart.Text;
                }
            }
        }

        /// <summary>
        /// Shows the ftp folder containing in the tree items and the file list items
        /// </summary>
        /// <param name="node">The node.</param>
        private void OpenFTPFolder(TreeNode node)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The try/catch sits inside this using, so the suspended state and sand timer are
                // undone only after the error message box has been closed.
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    try
                    {
                        // The path comes only from the chain of node texts, so the tree's shape
                        // must mirror the server's folder structure for ChangeDir to reach the
                        // right place.
                        _ftpWorkingDirectory = GetFTPTreePath(node);
                        _ftpClient.ChangeDir(_ftpWorkingDirectory);
                        _treeFTP.SelectedNode = node;
                        string[] directories = _ftpClient.GetDirectories();
                        string[] files = _ftpClient.GetFileList();
                        // The file list is cleared only after both listings have returned, so if
                        // either listing throws, the previous file names stay visible while the
                        // catch handles the error.
                        listFilesFTP.Items.Clear();

                        foreach (string ftpFolder in directories)
                        {
                            // FindNode looks at the direct children only, so reopening a folder
                            // never adds duplicates.
                            if (FindNode(node, ftpFolder) == null)
                                node.Nodes.Add(ftpFolder, ftpFolder, 0);
                        }
                        foreach (string ftpFile in files)
                        {
                            listFilesFTP.Items.Add(ftpFile);
                        }
                        // ExpandAll opens the whole subtree below the node, including
                        // grandchildren added on earlier visits, not just the level added here.
                        node.ExpandAll();
                        StatusMessage2 = "Aktuelles Verzeichnis: " + _ftpWorkingDirectory;
                    }
                    catch (Exception ex)
                    {
                        // Every exception type is caught in the same way: the message text is
                        // shown, then the connection is reset.
                        XMessageBox.Show("Problem beim FTP Zugriff" + Environment.NewLine + "Fehler: " +
                                     ex.Message);
                        // Resetting here leaves the tree and the stored working directory as they
                        // were set before the failure.
                        ResetFTPConnection();
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Sets the ftp delete button flag
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableFtpDeleteButton(bool enable)
        {
            // Passing false always disables the button. Passing true lets the current selection
            // and folder decide.
            if (!enable)
            {
                _btnDeleteRemoteFileFTP.Enabled = false;
            }
            else
            {
                // With a file selected, the button is enabled. With nothing selected, it is
                // enabled only for an empty folder other than the root. Examples: "/bilder" with
                // no files gives enabled; "/" with no files gives disabled; "/bilder" with three
                // files and none selected gives disabled. Before any folder has been opened the
                // working directory is null, which differs from "/", so an empty list with no
                // selection enables the button.
                if (listFilesFTP.SelectedItems.Count > 0)
                    _btnDeleteRemoteFileFTP.Enabled = true;
                else
                    _btnDeleteRemoteFileFTP.Enabled = (_ftpWorkingDirectory != "/") && listFilesFTP.Items.Count == 0;
            }
        }



    }
}
