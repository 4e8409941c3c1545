/*
 * A query form that first makes the user authenticate and then lets them build and run queries.
 * The constructor wires the nine parameter boxes, the form events and two cancellable background
 * workers. Load subscribes to logging, network and message-box events, repeats the authentication
 * dialog until the user succeeds or cancels, and then fills the four term trees and embeds the
 * overview form. Double-clicking a tree node appends its text to whichever parameter box last had
 * focus. The ParameterEingabe and ErgebnisseSichtbar properties add or remove their tab pages, and
 * Closing checks the unsaved-changes flag before the form may close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.common;
using com.mivenia.query.core;
using com.mivenia.query.lorneRaService;
using com.mivenia.query.tools;
using com.mivenia.thesaurus.tools;
using com.mivenia.transfer.tools;
using ICSharpCode.SharpZipLib.Zip;

namespace com.mivenia.query.dialogs
{
	public partial class   DlgQuery : Form
	{
		/// <summary>
		/// Number (1 to 9) of the parameter box that last had focus, set by the TxtParamNGotFocus
		/// handlers. It starts at 1, so tree text goes to the first box before any box has been
		/// focused.
		/// </summary>
		private int _lastactiveParam = 1;
		private readonly ToolTip _toolTip1 = new ToolTip();
		private readonly LorneRa _webservice = new LorneRa();
		private readonly List<StructureQueryFileInfo> _lstFiles = new List<StructureQueryFileInfo>();
		/// <summary>
		/// The number of entries here is what AnzahlAbfragen reports.
		/// </summary>
		private readonly Dictionary<string, string> _mapSqlStatements = new Dictionary<string, string>();
		private readonly Dictionary<string, string> _mapDescriptions = new Dictionary<string, string>();
		private readonly Dictionary<string, bool> _mapFlagBildsuche = new Dictionary<string, bool>();
		/// <summary>
		/// Only the keys are used; the Attribute property joins them with spaces.
		/// </summary>
		private readonly Dictionary<string, bool> _mapAttributes = new Dictionary<string, bool>();
		/// <summary>
		/// Resolved to a path in the mivenia documents folder during Load and passed to
		/// XMessageBox.LoadSuppressedMessages.
		/// </summary>
		private const string FileNameSuppressedMessages = "lorneRaSuppressedMessages";
		private const string RemoteDownloadPath = "http://www.mivenia.example/downloads/Query/";
		private const string LocalDownloadedFile = "lorneRaSD.zip";
		/// <summary>
		/// Both flags start true because their property setters act only when the value changes.
		/// Load sets them to false, and that is what removes the parameter and result tabs at
		/// startup.
		/// </summary>
		private bool _parameterEingabe = true;
		private bool _ergebnisseSichtbar = true;
		private bool _isBereitstellen;
		private string _fileName = "";
		private string _localDownloadedFile = "";
		private readonly BackgroundWorker _downloadService = new BackgroundWorker();
		private readonly BackgroundWorker _unzipService = new BackgroundWorker();
		private DlgOverview _overView;
		private string _localDownloadPath = "";
		private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();
		private StructureQueryFileInfo _sfi;
		private bool _saveNewFile;
		private bool _isDirty;
		private string _currentQueryName;
		private string _readFilePath;
		private string _user = "";
		private string _pass = "";
		private string _miveniaAnfrage = "";
		private bool _downloadCanceled;
		private bool _unzipCanceled;
		private string _filenameToDownload;
		private string _filterAutor;
		private string _filterAttribut;
		private string _filterBeschreibung;
		private bool _txtResultsBusy = false;
		private bool _bAuthenticated = false;
		private bool _bMarkierungenBeibehalten = false;
		/// <summary>
		/// Set when authentication is cancelled, so that DlgQueryClosing lets the exit go through
		/// without asking the user anything.
		/// </summary>
		private bool _exitConfirmed;
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private IContainer components;
		private TextBox _txtUserInput;
		private TextBox txtAnfrage;
		private CheckBox _chkKeepMarks;
		private TabControl tabQuery;
		private TabPage tabAnfrage;
		private TabPage tabParameter;
		private TabPage tabGenerat;
		private TextBox txtParam1;
		private Label lblParam1;
		private Label lblParam2;
		private TextBox txtParam2;
		private Label lblParam3;
		private TextBox txtParam3;
		private Label lblParam4;
		private TextBox txtParam4;
		private Label lblParam9;
		private TextBox txtParam9;
		private Label lblParam8;
		private TextBox txtParam8;
		private Label lblParam7;
		private TextBox txtParam7;
		private Label lblParam6;
		private TextBox txtParam6;
		private Label lblParam5;
		private TextBox txtParam5;
		private ComboBoxCommitable _cbStatements;
		private Label label1;
		private Label label3;
		private TextBox _txtBeschreibung;
		private Label label2;
		private SaveFileDialog saveFileDialog1;
		private Button _btnGenerate;
		private Button _btnSaveQuery;
		private Button _btnClearSQL;
		private Button _btnExecute;
		private CheckBox _chkBoxNewFile;
		private TableLayoutPanel tableLayoutPanel1;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel _statusLabel;
		private ToolStripStatusLabel _tsSpacer;
		private ToolStripStatusLabel _tsFile;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripStatusLabel _tsMarkiert;
		private Label _lblQueryBeschreibung;
		private Button _btnCopy;
		private Button _btnRefreshMarked;
		private Label label5;
		private Button _btnAbout;
		private CheckBox _chkAbfrage;
		private TabPage tabErgebnis;
		private TextBox _txtResult;
		private Label label6;
		private Button _btnParameterEinsetzen;
		private Button _btnClearResults;
		private Button _btnClearMarks;
		private TabPage tabEinlesen;
		private GroupBox groupBox2;
		private RadioButton radioButtonUseRemoteFile;
		private RadioButton radioButtonUseLocalFile;
		private GroupBox groupRemoteFileAccessParameters;
		private Label lblCountCurrentView;
		private Label lblCountSDs;
		private PictureBox _btnRefreshClient;
		private DataGridView dataGridView1;
		private PictureBox _btnFilter;
		private Panel _panelFilterWarning;
		private Panel panel2;
		private Label label12;
		private Label label10;
		private LinkLabel _linkPixaWebseiteQuery;
		private LinkLabel _linkPixaForumQuery;
		private LinkLabel linkLabelQuery;
		private Label label11;
		private Label label13;
		private Button _btnAbfrageEinlesen;
		private Button _btnClose;
		private BindingSource structureQueryFileInfoBindingSource;
		private Button _btnAddQuery;
		private Button _btnNeueParameterEingeben;
		private PictureBox _btnSucheBegriff;
		private Panel _panelSuchBegriffWarning;
		private ToolStripStatusLabel tsNetworkConnected;
		private ToolStripStatusLabel tsNetworkDisconnected;
		private ToolStripStatusLabel tsDiagnoseError;
		private ToolStripStatusLabel tsDiagnoseWarning;
		private ToolStripStatusLabel tsDiagnose;
		private ToolStripStatusLabel tsSpacer2;
		private Button _btnNewQuery;
		private ToolStripStatusLabel tsStateOK;
		private ToolStripStatusLabel tsStateWarning;
		private ToolStripStatusLabel tsStateError;
		private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn authorDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn datePublishedDataGridViewTextBoxColumn;
		private Button _btnExportResult;
		private FolderBrowserDialog folderBrowserDialog;
		private TabControl tabOverview;
		private TabPage tabPageQuery;
		private TabPage tabPageGrafical;
		private Panel panelDialog;
		private TabControl tabBegriffe;
		private TabPage tabSchlagworte;
		private TabPage tabKategorien;
		private TabPage tabOrte;
		private TabPage tabPersonen;
		private TreeView _tvOrte;
		private TreeView _tvWorte;
		private TreeView _tvKategorien;
		private TreeView _tvPersonen;
		private TextBox txtFindOrt;
		private TextBox txtFindWort;
		private TextBox txtFindKategorie;
		private TextBox txtFindPerson;
		private ImageList imageList1;
		private Button btnClearParams;
		private Label _lbPath;
		private Button _btnBereitstellen;
		private ToolStripStatusLabel toolbarButtonMessagebox;

		/// <summary>
		/// Runs InitializeComponent before touching any control, then connects the focus tracking,
		/// form events and workers. The Load handler does the rest of the wiring because it needs
		/// authentication first.
		/// </summary>
		public DlgQuery()
		{
			using (LogManager.GetTracer(Logger))
			{
				InitializeComponent();
				_chkAbfrage.Checked = false;
				_toolTip1.ShowAlways = true;
				txtParam1.GotFocus += TxtParam1GotFocus;
				txtParam2.GotFocus += TxtParam2GotFocus;
				txtParam3.GotFocus += TxtParam3GotFocus;
				txtParam4.GotFocus += TxtParam4GotFocus;
				txtParam5.GotFocus += TxtParam5GotFocus;
				txtParam6.GotFocus += TxtParam6GotFocus;
				txtParam7.GotFocus += TxtParam7GotFocus;
				txtParam8.GotFocus += TxtParam8GotFocus;
				txtParam9.GotFocus += TxtParam9GotFocus;
				Load += DlgQueryLoad;
				Closing += DlgQueryClosing;
				// The sort event is static on the generic list type, so the static
				// DlgQuerySortEvent handles the sorting for every SortableBindingList of
				// StructureQueryFileInfo.
				SortableBindingList<StructureQueryFileInfo>.SortEvent +=
					DlgQuerySortEvent;

				// Both workers allow cancellation. The unzip worker does not report progress, so
				// it raises no ProgressChanged events.
				_downloadService.DoWork += DownloadFileThread;
				_downloadService.RunWorkerCompleted += DownloadFileThreadCompleted;
				_downloadService.WorkerSupportsCancellation = true;
				_unzipService.RunWorkerCompleted += UnzipDownloadedFileCompleted;
				_unzipService.DoWork += UnzipDownloadedFile;
				_unzipService.WorkerSupportsCancellation = true;
				_unzipService.WorkerReportsProgress = false;
			}
		}

		/// <summary>
		/// Each of the nine focus handlers records only its own box number, and
		/// AddSelectedElementToParam uses that number as its target.
		/// </summary>
		private void TxtParam1GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 1;
		}

		private void TxtParam2GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 2;
		}

		private void TxtParam3GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 3;
		}

		private void TxtParam4GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 4;
		}

		private void TxtParam5GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 5;
		}

		private void TxtParam6GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 6;
		}

		private void TxtParam7GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 7;
		}

		private void TxtParam8GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 8;
		}

		private void TxtParam9GotFocus(object sender, EventArgs e)
		{
			_lastactiveParam = 9;
		}

		/// <summary>
		/// Three cases. If the exit is already confirmed, the form closes with no prompt. If there
		/// are unsaved changes and the user answers No, the close is cancelled. Otherwise
		/// ExitApplicationWithQuestion decides, and a false result cancels the close.
		/// </summary>
		private void DlgQueryClosing(object sender, CancelEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (_exitConfirmed)
				{
					return;
				}
				if (IsDirty)
				{
					Logger.Info("Ask to close application with changes...");
					if (XMessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie mivenia Query dennoch beenden?", "mivenia Query beenden?",
						MessageBoxButtons.YesNo, true, "hauptmas.htm#Meldungen") == DialogResult.No)
					{
						Logger.Info("User selects not to close.");
						e.Cancel = true;
					}
					else
					{
						Logger.Info("User selects to close.");
					}
				}
				else if (!ExitApplicationWithQuestion())
				{
					e.Cancel = true;
				}
			}
		}

		private void OnToolbarButtonMessageboxClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				XMessageBoxManager managerForm = new XMessageBoxManager();
				managerForm.ShowDialog();
			}
		}

		/// <summary>
		/// Hides the toolbar button when no messages are suppressed. Otherwise it shows the button
		/// and uses the singular or plural wording, so a count of 1 gives "1 ausgeblendete Meldung
		/// verwalten" and a count of 3 gives "3 ausgeblendete Meldungen verwalten".
		/// </summary>
		private void XMessageBoxCountChanged(int count)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (count == 0)
				{
					toolbarButtonMessagebox.Visible = false;
				}
				else
				{
					toolbarButtonMessagebox.Visible = true;
					if (count == 1)
					{
						toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldung verwalten";
					}
					else
					{
						toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldungen verwalten";
					}
				}
			}
		}

		private void DlgQueryLoad(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				ApplyToolTipps();
				// The handler is attached before the suppressed messages are loaded, so a
				// CountChanged raised during loading already updates the toolbar button.
				XMessageBox.CountChanged += XMessageBoxCountChanged;
				string sPath = Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages);
				XMessageBox.LoadSuppressedMessages(sPath);
				// With KeyPreview set, the form's KeyDown handlers see keys before the focused
				// control does. This lets TxtAnfrageKeyDown, which is attached to the form, catch
				// Ctrl+Enter from any control.
				this.KeyPreview = true;
				KeyDown += DlgQueryKeyDown;
				DragDrop += DlgQueryDragDrop;
				DragEnter += DlgQueryDragEnter;

				tabOverview.SelectedIndexChanged += TabOverviewSelectedIndexChanged;
				radioButtonUseLocalFile.Checked = true;
				radioButtonUseRemoteFile.Checked = false;
				_tvWorte.NodeMouseClick += TvNodeMouseClick;
				_tvOrte.NodeMouseClick += TvNodeMouseClick;
				_tvKategorien.NodeMouseClick += TvNodeMouseClick;
				_tvPersonen.NodeMouseClick += TvNodeMouseClick;
				_tvWorte.NodeMouseDoubleClick += TvWorteNodeMouseDoubleClick;
				_tvOrte.NodeMouseDoubleClick += TvOrteNodeMouseDoubleClick;
				_tvKategorien.NodeMouseDoubleClick += TvKategorienNodeMouseDoubleClick;
				_tvPersonen.NodeMouseDoubleClick += TvPersonenNodeMouseDoubleClick;
				radioButtonUseRemoteFile.CheckedChanged += RadioButtonUseRemoteFileCheckedChanged;
				radioButtonUseLocalFile.CheckedChanged += RadioButtonUseLocalFileCheckedChanged;
				dataGridView1.DoubleClick += DataGridView1DoubleClick;
				_txtUserInput.TextChanged += TxtUserInputTextChanged;
				_txtBeschreibung.TextChanged += TxtBeschreibungTextChanged;
				_txtResult.TextChanged += TxtResultTextChanged;
				_networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;
				LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
				LogManager.HealthChanged += LogManagerOnHealthChanged;
				LogManager.CheckLogfiles();

				KeyDown += TxtAnfrageKeyDown;
				bool bExit = false;
				// The dialog gets this form and is shown again until _bAuthenticated is true. The
				// loop ends early only when the user cancels without having authenticated. A close
				// with any other result while still unauthenticated opens the dialog again.
				while (_bAuthenticated == false)
				{
					DlgAuthentication dlgAuthentication = new DlgAuthentication(this);
					DialogResult dlresult = dlgAuthentication.ShowDialog();
					if (_bAuthenticated == false && dlresult == DialogResult.Cancel)
					{
						bExit = true;
						break;
					}
				}
				if (bExit)
				{
					// The flag must be set before Application.Exit, because exiting raises
					// Closing, and DlgQueryClosing would otherwise ask about closing.
					_exitConfirmed = true;
					System.Windows.Forms.Application.Exit();
					return;
				}
				LogManager.CheckLogfiles();

				statusStrip1.ShowItemToolTips = true;
				tsNetworkConnected.Visible = IsOnline;
				tsNetworkDisconnected.Visible = !IsOnline;
				tsStateOK.Visible = true;
				tsStateError.Visible = false;
				tsStateWarning.Visible = false;
				ShowMarked();

				// Both setters see a change from true and remove their tab pages, so the form
				// starts showing only the tabs it needs before a query exists.
				ParameterEingabe = false;
				ErgebnisseSichtbar = false;
				txtAnfrage.Text = "Anfrage muss noch generiert werden";

				// The remote access controls are disabled to match the default selection of the
				// local-file radio button made above.
				Globals.EnableControltree(groupRemoteFileAccessParameters, false);

				tabQuery.SelectedTab = tabEinlesen;
				// TopLevel must be false before a Form can be added to a panel's Controls. With no
				// border and Fill docking, the overview appears as part of this dialog.
				_overView = new DlgOverview(this);
				_overView.TopLevel = false;
				_overView.FormBorderStyle = FormBorderStyle.None;
				_overView.Dock = DockStyle.Fill;
				_overView.Visible = true;
				panelDialog.Controls.Add(_overView);

				// The trees are filled and expanded before _overView.InitTrees runs.
				Mivenia32.FillTree(ref _tvWorte, Mivenia32.DbFunktion.Schlagworte);
				Mivenia32.FillTree(ref _tvOrte, Mivenia32.DbFunktion.Orte);
				Mivenia32.FillTree(ref _tvKategorien, Mivenia32.DbFunktion.Kategorien);
				Mivenia32.FillPersonTree(ref _tvPersonen);
				_tvWorte.ExpandAll();
				_tvOrte.ExpandAll();
				_tvKategorien.ExpandAll();
				_tvPersonen.ExpandAll();
				_overView.InitTrees();
			}
		}

		/// <summary>
		/// Index 1 is the second tab of tabOverview. Choosing it rebuilds the overview trees each
		/// time, so that view is refreshed whenever it is shown.
		/// </summary>
		private void TabOverviewSelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabOverview.SelectedIndex == 1)
			{
				_overView.InitTrees();
			}
		}

		private void TvWorteNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		/// <summary>
		/// A single click only shows the node's path in _lbPath. Double-clicks, handled by the
		/// tree-specific handlers, copy the node text into a parameter.
		/// </summary>
		private void TvNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				_lbPath.Text = GetNodePath(e.Node);
			}
		}

		private void TvOrteNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		private void TvKategorienNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		private void TvPersonenNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				AddSelectedElementToParam(e.Node.Text);
			}
		}

		/// <summary>
		/// Appends the text to the parameter box chosen by _lastactiveParam without replacing it.
		/// For example, if txtParam3 had focus and holds "A", double-clicking node "B" leaves "AB"
		/// in txtParam3. A value outside 1 to 9 is only logged.
		/// </summary>
		private void AddSelectedElementToParam(string selectedText)
		{
			using (LogManager.GetTracer(Logger))
			{
				switch (_lastactiveParam)
				{
					case 1:
						txtParam1.Text += selectedText;
						break;
					case 2:
						txtParam2.Text += selectedText;
						break;
					case 3:
						txtParam3.Text += selectedText;
						break;
					case 4:
						txtParam4.Text += selectedText;
						break;
					case 5:
						txtParam5.Text += selectedText;
						break;
					case 6:
						txtParam6.Text += selectedText;
						break;
					case 7:
						txtParam7.Text += selectedText;
						break;
					case 8:
						txtParam8.Text += selectedText;
						break;
					case 9:
						txtParam9.Text += selectedText;
						break;
					default:
						Logger.Error("unerwarteter Wert in _lastactiveParam: " + _lastactiveParam);
						break;
				}
			}
		}

		private void DataGridView1DoubleClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
                // The hourglass is shown and the form suspended before opening the selected remote
                // file.
                Suspender.ShowSandTimerAndSuspend(this);
				OpenSelectedRemoteFile();
			}
		}

		/// <summary>
		/// Exactly one status icon is visible. OK means no warnings and no errors, Warning means
		/// warnings but no errors, and Error means any error. For example, 5 infos, 2 warnings and
		/// 0 errors shows only the warning icon. All three tooltips are updated either way.
		/// </summary>
		private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
		{
			tsStateOK.Visible = (countWarnings == 0) && (countErrors == 0);
			tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";
			tsStateWarning.Visible = (countErrors == 0) && (countWarnings > 0);
			tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";
			tsStateError.Visible = (countErrors > 0);
			tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
		}

		/// <summary>
		/// All three diagnose icons are hidden first. When tracing is on, exactly one is shown
		/// again, with error taking priority over warning and warning over plain diagnose.
		/// </summary>
		private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
		{
			using (LogManager.GetTracer(Logger))
			{
				tsDiagnoseError.Visible = false;
				tsDiagnoseWarning.Visible = false;
				tsDiagnose.Visible = false;
				if (isTraceEnabled)
				{
					if (isTraceError)
					{
						tsDiagnoseError.Visible = true;
					}
					else if (isTraceWarning)
					{
						tsDiagnoseWarning.Visible = true;
					}
					else
					{
						tsDiagnose.Visible = true;
					}
				}
			}
		}

		public string Beschreibung
		{
			get
			{
				return _txtBeschreibung.Text;
			}
		}

		/// <summary>
		/// Joins the attribute keys with single spaces and no leading space, so keys "x" and "y"
		/// give "x y". An empty map returns "".
		/// </summary>
		public string Attribute
		{
			get
			{
				string sAttribute = "";
				foreach (string key in _mapAttributes.Keys)
				{
					if (string.IsNullOrEmpty(sAttribute))
						sAttribute = key;
					else
						sAttribute = sAttribute + " " + key;
				}
				return sAttribute;
			}
		}

		public int AnzahlAbfragen
		{
			get
			{
				return _mapSqlStatements.Count;
			}
		}

		/// <summary>
		/// Every assignment, even of the same value, refreshes the caption through SetCaption.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _isDirty;
			}
			set
			{
				_isDirty = value;
				SetCaption();
			}
		}

		/// <summary>
		/// When shown, the result tab goes in at index 4 if the parameter tab is present and at
		/// index 3 if not, so the results keep the same place relative to the other tabs. The
		/// setter does nothing when the value is unchanged.
		/// </summary>
		public bool ErgebnisseSichtbar
		{
			get
			{
				using (LogManager.GetTracer(Logger))
					return _ergebnisseSichtbar;
			}
			set
			{
				using (LogManager.GetTracer(Logger))
				{
					if (_ergebnisseSichtbar != value)
					{
						_ergebnisseSichtbar = value;
						if (!_ergebnisseSichtbar)
							tabQuery.TabPages.Remove(tabErgebnis);
						else
							tabQuery.TabPages.Insert((_parameterEingabe ? 4 : 3), tabErgebnis);
					}
				}
			}
		}

		/// <summary>
		/// When turned off, HideParams runs before the parameter tab is removed. When turned on,
		/// the tab is inserted at index 2. The button for entering new parameters follows the same
		/// value.
		/// </summary>
		public bool ParameterEingabe
		{
			get
			{
				using (LogManager.GetTracer(Logger))
					return _parameterEingabe;
			}
			set
			{
				using (LogManager.GetTracer(Logger))
				{
					if (_parameterEingabe != value)
					{
						_parameterEingabe = value;
						_btnNeueParameterEingeben.Visible = value;
						if (!_parameterEingabe)
						{
							HideParams();
							tabQuery.TabPages.Remove(tabParameter);
						}
						else
						{
							tabQuery.TabPages.Insert(2, tabParameter);
						}
					}
				}
			}
		}

		/// <summary>
		/// The setter logs the name and refreshes the caption with SetCaption.
		/// </summary>
		public string CurrentFileName
		{
			get
			{
				using (LogManager.GetTracer(Logger))
					return _fileName;
			}
			set
			{
				using (LogManager.GetTracer(Logger))
				{
					Logger.Info("Current Filename: " + value);
					_fileName = value;
					SetCaption();
				}
			}
		}

		private bool IsOnline
		{
			get { return _networkConnectionAvailability.IsOnline; }
		}

		private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
		{
			using (LogManager.GetTracer(Logger))
			{
				tsNetworkConnected.Visible = bIsOnline;
				tsNetworkDisconnected.Visible = !bIsOnline;
			}
		}

		/// <summary>
		/// Only the "Datum" column is compared here, by DatePublished, giving -1, 0 or 1. For other
		/// columns SortResult stays as it came in. Descending order negates the result, so t1
		/// earlier than t2 gives -1 ascending and 1 descending. Handled is always set.
		/// </summary>
		private static void DlgQuerySortEvent(SortableBindingListSortCompareEventArgs args)
		{
			if (args.ColumnName == "Datum")
			{
				StructureQueryFileInfo fi1 = (StructureQueryFileInfo)args.Value1;
				StructureQueryFileInfo fi2 = (StructureQueryFileInfo)args.Value2;
				DateTime t1 = fi1.DatePublished;
				DateTime t2 = fi2.DatePublished;
				if (t1 == t2)
					args.SortResult = 0;
				if (t1 < t2)
					args.SortResult = -1;
				if (t1 > t2)
					args.SortResult = 1;
			}
			if (args.Direction == ListSortDirection.Descending)
				args.SortResult = args.SortResult * (-1);
			args.Handled = true;
		}

		/// <summary>
		/// The effect becomes Copy only if the data offers the "FileName" format and at least one
		/// dropped path has the extension ".pql". The comparison is case-sensitive, so ".PQL" is
		/// not accepted. Otherwise the effect is left unchanged.
		/// </summary>
		private static void DlgQueryDragEnter(object sender, DragEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (e.Data.GetDataPresent("FileName"))
				{
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
					foreach (string fileName in files)
					{
						string ext = Path.GetExtension(fileName);
						if (ext == ".pql")
						{
							e.Effect = DragDropEffects.Copy;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// If PrepareOpenNewFile returns true, the drop is abandoned. Otherwise only the first
		/// dropped ".pql" file that exists on disk is read, and the rest are ignored.
		/// </summary>
		private void DlgQueryDragDrop(object sender, DragEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (PrepareOpenNewFile())
				{
					return;
				}
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				foreach (string fileName in files)
				{
					string ext = Path.GetExtension(fileName);
					if (ext == ".pql" && File.Exists(fileName) && Path.GetExtension(fileName) == ".pql")
					{
						ReadFile(fileName);
						return;
					}
				}
			}
		}

		private void TxtAnfrageKeyDown(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Ctrl+Enter generates and runs the query. If generation returns false because
				// parameters are asked for, they are filled in first and the query is executed.
				if (e.KeyCode == Keys.Return && e.Control)
				{
					if (GenerateSql())
					{
						ExecuteQuery();
					}
					else if (ParameterEingabe)
					{
						ParmeterEinsetzen();
						ExecuteQuery();
					}
				}
			}
		}
	}
}
