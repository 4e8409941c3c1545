// ReSharper disable InconsistentNaming
using System;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.miveniaThesaurus;
using com.mivenia.thesaurus.core;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Resources;
using Tracer = com.mivenia.framework.common.logging.LogManager.Tracer;
using com.mivenia.thesaurus.dialogs;

// ReSharper disable once CheckNamespace
namespace com.mivenia.thesaurus.dialogs
{
    public partial class DlgThesaurus : Form
    {
        #region fields
        /// <summary>
        /// Selects which family of Mivenia32 calls the tree and synonym imports make.
        /// </summary>
        private enum Ordnungsbegriff {Orte, Schlagworte, Kategorien};
        /// <summary>
        /// Delegate type taking three strings: a term, its parent term and the root term.
        /// </summary>
        private delegate void SimulationDelegate(string wort, string parent, string wurzel);
        /// <summary>
        /// Delegate type for a method that takes a single string.
        /// </summary>
        private delegate void MethodStringDelegate(string text);

        /// <summary>
        /// Length limits for the three kinds of term that Ordnungsbegriff selects: categories 30,
        /// keywords 60 and places 65.
        /// </summary>
        private const int MaxLenKategorie = 30;
        private const int MaxLenSchlagwort = 60;
        private const int MaxLenOrt = 65;
        /// <summary>
        /// Base address for downloads; it ends in a slash, so a file name can be appended to it
        /// directly.
        /// </summary>
        private const string RemoteDownloadPath = "http://www.vendor.example/downloads/Thesaurus/";
        /// <summary>
        /// Default name of the downloaded zip archive.
        /// </summary>
        private const string LocalDownloadedFile = "miveniaThesaurusSD.zip";
        /// <summary>
        /// The five characters that the name marks as wrong for Mivenia: hash, apostrophe, double
        /// quote, tilde and caret.
        /// </summary>
        private const string MiveniaWrongChars = "#'\"~^";

        /// <summary>
        /// File name, without extension, under which suppressed messages are kept.
        /// </summary>
        private const string FileNameSuppressedMessages = "miveniaThesaurusSuppressedMessages";

        // dialog headers
        private string _headerLokaleSdLaden;
        private string _descriptionLokaleSdLaden;
        private string _headerOeffentlicheSdLaden;
        private string _descriptionOeffentlicheSdLaden;
        private string _headerSchlagwortbaumImportieren;
        private string _descriptionUploadUndSpoeichern;
        private string _descriptionParameterZumSchlagwortbaumImportieren;
        private string _descriptionParameterZumOrtbaumImportieren;
        private string _descriptionParameterZumKategoriebaumImportieren;
        private string _descriptionParameterZumSynonymeZuSchlagworten;
        private string _descriptionParameterZumSynonymeZuOrten;
        private string _descriptionParameterZumSynonymeZuKategorien;
        private string _descriptionInSchlagwortbaumImportieren;
        private string _descriptionInOrtbaumImportieren;
        private string _descriptionInKategoriebaumImportieren;
        private string _descriptionSynonymeZuSchlagworten;
        private string _descriptionSynonymeZuOrten;
        private string _descriptionSynonymeZuKategorien;
        private string _headerOrtbaumImportieren;
        private string _headerKategoriebaumImportieren;
        private string _headerSynonymeZuSchlagworten;
        private string _headerSynonymeZuOrten;
        private string _headerSynonymeZuKategorien;
        private string _headerBaumdarstellung;
        private string _descriptionBaumdarstellung;
        private string _headerTextdarstellung;
        private string _descriptionTextdarstellung;
        private string _headerImportparameter;
        private string _descriptionImportparameter;
        private string _headerSimulationSchlagwortbaum;
        private string _descriptionSimulationSchlagwortbaum;
        private string _headerSimulationOrtbaum;
        private string _descriptionSimulationOrtbaum;
        private string _headerSimulationKategoriebaum;
        private string _descriptionSimulationKategoriebaum;
        private string _headerSimulation; // generisch für alle SImulationsHeader
        private string _descriptionSimulation; // generisch für alle Simulations-Descriptions
        /// <summary>
        /// Raises OnlineStateChangedEvent, which the constructor wires to the pair of network
        /// status icons.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();
        private readonly com.mivenia.thesaurus.miveniaThesaurus _webservice = new com.mivenia.thesaurus.miveniaThesaurus();
        private bool _readLocalFile = true;
        /// <summary>
        /// The separator defaults to a semicolon.
        /// </summary>
        private string _seperator = ";";
        /// <summary>
        /// The encoding defaults to UTF-7.
        /// </summary>
        private Encoding _encoding = Encoding.UTF7;

        private string _filterAutor, _filterKategorie, _filterBeschreibung;
        /// <summary>
        /// Backing value for HasChanges; DlgThesaurusDragDrop sets HasChanges when dropped files
        /// are added to data already loaded.
        /// </summary>
        private bool _hasChanges;
        private int _idStrukturdefinitionsTyp;
        private bool _simulationDurchgefuehrt;
        private bool _simulationEnabled = true;
        /// <summary>
        /// Counters for terms shortened and terms corrected.
        /// </summary>
        private int _countBegriffeGekuerzt;
        private int _countBegriffeKorrigiert;
        private com.mivenia.thesaurus.StructureFileInfo _sfi;
        /// <summary>
        /// Created in the constructor with the "de_DE" locale and disposed in Dispose on both the
        /// disposing and the finalizer path.
        /// </summary>
        private readonly MiveniaThesaurus _thesaurus;
        private bool _bSimulation; // Flag, um zu entscheiden, was  bei der Babautigweterung passiert. Editieren oder Simulieren
        /// <summary>
        /// Name of the root term for a simulated import; after a simulation the shared completion
        /// handler looks it up with FindMiveniaNode and sorts only that subtree.
        /// </summary>
        private string _wurzelImMiveniaBaum;
        /// <summary>
        /// TreeDataClick enables the Weiter button only while this count is above zero.
        /// </summary>
        private int _countSelected;
        /// <summary>
        /// Holds the last file read, or "mehrere Dateien" after more than one file was dropped at
        /// once.
        /// </summary>
        private string _readFilePath;
        /// <summary>
        /// DlgThesaurusDragDrop assigns this to each accepted file in turn, together with
        /// _readFilePath.
        /// </summary>
        private string _readFirstFilePath;
        /// <summary>
        /// Set to false by a drop that replaces the data, and to true after a drop of more than one
        /// file.
        /// </summary>
        private bool _needAskForNewFileName;
        /// <summary>
        /// Line count of the latest read; after a multi-file drop it is replaced by the sum over
        /// all dropped files.
        /// </summary>
        private int _countLines;
        private int _countNotUnique;
        private bool _bFileVisible;
        /// <summary>
        /// Tree view targeted by a context-menu action, and a node copied for a later paste.
        /// </summary>
        private TreeView _currentTreeViewInContext;
        private TreeNode _copiedTreenode;
        /// <summary>
        /// Drag state: ItemDrag sets the dragged node and its source tree, and DragOver updates the
        /// destination tree from the cursor position.
        /// </summary>
        private TreeNode _currentDraggedNode;
        private TreeView _currentDragTree;
        private TreeView _currentDragDestinationTree;
        /// <summary>
        /// Static, so the value is shared by every instance of the dialog.
        /// </summary>
        private static bool _formIsShown;
        private bool _twoViewDisplay;

        /// <summary>
        /// Spell-check results keyed by the tree node they belong to.
        /// </summary>
        private readonly Dictionary<TreeNode, SpellInfo> _spellResults = new Dictionary<TreeNode, SpellInfo>();
        /// <summary>
        /// Imported tree nodes keyed by string, so a node can be found again by its key.
        /// </summary>
        private readonly Dictionary<string, TreeNode> _importTreenodes = new Dictionary<string, TreeNode>();
        /// <summary>
        /// Nine workers, each wired in the constructor: file read, three synonym imports, three
        /// tree imports, spell check and download; the unzip worker follows below.
        /// </summary>
        private readonly BackgroundWorker _threadReadFile = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadWortSynoyme = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadWortBaum = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadKategorieSynoyme = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadKategorieBaum = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadOrtSynoyme = new BackgroundWorker();
        private readonly BackgroundWorker _threadReadOrtBaum = new BackgroundWorker();
        private readonly BackgroundWorker _threadCheckSpell = new BackgroundWorker();
        private readonly BackgroundWorker _downloadService = new BackgroundWorker();
        /// <summary>
        /// Cancellation flags for the download and unzip workers.
        /// </summary>
        private bool _downloadCanceled;
        private readonly BackgroundWorker _unzipService = new BackgroundWorker();
        private bool _unzipCanceled;
        private string _filenameToDownload;
        private bool _bAuthenticated;
        private string _localDownloadedFile = "";
        private string _localDownloadPath = "";
        private string _user = "";
        private string _pass = "";
        /// <summary>
        /// List of structure file descriptions of the same type as _sfi.
        /// </summary>
        private readonly List<com.mivenia.thesaurus.StructureFileInfo> _lstFiles = new List<com.mivenia.thesaurus.StructureFileInfo>();

        // controls
        private IContainer components;
        private TabPage tabPageSimulationTab;
        private LinkLabel _linkGalvolioWebseiteThesaurus;
        private LinkLabel _linkGalvolioForumThesaurus;

        #endregion

        #region constructor

        /// <summary>
        /// Wires the background workers, tree events, drag and drop, network and log-health events.
        /// The three synonym workers and the three tree workers share
        /// ThreadReadSimulationBaumRunWorkerCompleted. The download, unzip, spell and file workers
        /// each have their own.
        /// </summary>
        public DlgThesaurus()
        {
            // The tracer is disposed when the using block ends, which scopes trace output to the
            // constructor; the other handlers follow the same pattern.
            using (LogManager.GetTracer(Logger))
            {
                // Must run first, because the lines below attach handlers to controls it creates,
                // such as _treeData, _treeData_2 and the status strip items.
                InitializeComponent();

                // The download worker can be cancelled but does not report progress, which stays
                // at the BackgroundWorker default of false.
                _downloadService.DoWork += DownloadFileThread;
                _downloadService.RunWorkerCompleted += DownloadFileThreadCompleted;
                _downloadService.WorkerSupportsCancellation = true;

                // The unzip worker can be cancelled and has progress reporting switched off
                // explicitly.
                _unzipService.RunWorkerCompleted += UnzipDownloadedFileCompleted;
                _unzipService.DoWork += UnzipDownloadedFile;
                _unzipService.WorkerSupportsCancellation = true;
                _unzipService.WorkerReportsProgress = false;

                // The spell-check worker and the file-read worker both support cancellation and
                // progress reporting.
                _threadCheckSpell.DoWork += ThreadCheckSpellDoWork;
                _threadCheckSpell.WorkerSupportsCancellation = true;
                _threadCheckSpell.WorkerReportsProgress = true;
                _threadCheckSpell.RunWorkerCompleted += ThreadCheckSpellRunWorkerCompleted;

                _threadReadFile.DoWork += ThreadReadFileDoWork;
                _threadReadFile.WorkerSupportsCancellation = true;
                _threadReadFile.WorkerReportsProgress = true;
                _threadReadFile.RunWorkerCompleted += ThreadReadFileRunWorkerCompleted;

                // The six import workers are set up alike: each has its own DoWork method but all
                // share one completion handler.
                _threadReadWortSynoyme.DoWork += ThreadReadWortSynonyme;
                _threadReadWortSynoyme.WorkerSupportsCancellation = true;
                _threadReadWortSynoyme.WorkerReportsProgress = true;
                _threadReadWortSynoyme.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _threadReadWortBaum.DoWork += ThreadReadWortbaum;
                _threadReadWortBaum.WorkerSupportsCancellation = true;
                _threadReadWortBaum.WorkerReportsProgress = true;
                _threadReadWortBaum.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _threadReadKategorieSynoyme.DoWork += ThreadReadKategorieSynoymeDoWork;
                _threadReadKategorieSynoyme.WorkerSupportsCancellation = true;
                _threadReadKategorieSynoyme.WorkerReportsProgress = true;
                _threadReadKategorieSynoyme.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _threadReadKategorieBaum.DoWork += ThreadReadKategorieBaumDoWork;
                _threadReadKategorieBaum.WorkerSupportsCancellation = true;
                _threadReadKategorieBaum.WorkerReportsProgress = true;
                _threadReadKategorieBaum.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _threadReadOrtSynoyme.DoWork += ThreadReadOrtSynoymeDoWork;
                _threadReadOrtSynoyme.WorkerSupportsCancellation = true;
                _threadReadOrtSynoyme.WorkerReportsProgress = true;
                _threadReadOrtSynoyme.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _threadReadOrtBaum.DoWork += ThreadReadOrtBaumDoWork;
                _threadReadOrtBaum.WorkerSupportsCancellation = true;
                _threadReadOrtBaum.WorkerReportsProgress = true;
                _threadReadOrtBaum.RunWorkerCompleted += ThreadReadSimulationBaumRunWorkerCompleted;

                _thesaurus = new MiveniaThesaurus("de_DE");
                // Applies the tool tips once the controls exist.
                ApplyToolTips();
                // Only the first tree handles Click; both trees handle AfterSelect, each with its
                // own method.
                _treeData.Click += TreeDataClick;
                _treeData.AfterSelect += TreeDataAfterSelect;
                _treeData_2.AfterSelect += TreeDataAfterSelect2;

                // Both trees share the same drag handlers, so a node can be moved within one tree
                // or from one tree to the other.
                _treeData.DragDrop += TreeDataDragDrop;
                _treeData.ItemDrag += TreeDataItemDrag;
                _treeData.DragEnter += TreeDataDragEnter;
                _treeData.DragOver += TreeDataDragOver;

                _treeData_2.DragDrop += TreeDataDragDrop;
                _treeData_2.ItemDrag += TreeDataItemDrag;
                _treeData_2.DragEnter += TreeDataDragEnter;
                _treeData_2.DragOver += TreeDataDragOver;

                _networkConnectionAvailability.OnlineStateChangedEvent += _networkConnectionAvailability_OnlineStateChangedEvent;

                // These are events on LogManager itself and not on an instance, so the form
                // subscribes at the type level.
                LogManager.TraceEnabledChanged += LogManagerTraceEnabledChanged;
                LogManager.HealthChanged += LogManagerOnHealthChanged;
                // The OK icon shows until the first HealthChanged call picks the icon that matches
                // the counts.
                tsStateOK.Visible = true;
                tsStateError.Visible = false;
                tsStateWarning.Visible = false;

                // Drag and drop at form level accepts csv files, separate from node dragging
                // inside the trees.
                DragDrop += DlgThesaurusDragDrop;
                DragEnter += DlgThesaurusDragEnter;
                // Further setup is deferred to the Load event.
                Load += DlgThesaurusLoad;
            }
        }



        /// <summary>
        /// All three diagnose icons are hidden first, then at most one is shown, and only while
        /// tracing is enabled; error wins over warning, so enabled with both flags true shows just
        /// tsDiagnoseError.
        /// </summary>
        private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
        {
            using (LogManager.GetTracer(Logger))
            {
                tsDiagnoseError.Visible = tsDiagnoseWarning.Visible = tsDiagnose.Visible = false;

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
        /// <summary>
        /// Exactly one status icon is visible for any counts: OK when there are no warnings and no
        /// errors, warning when there are warnings but no errors, and error when there are errors;
        /// for example 5 infos, 2 warnings and 0 errors shows the warning icon with "5 Infos, 2
        /// Warnungen, keine Fehler".
        /// </summary>
        private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            tsStateOK.Visible = (countWarnings == 0 && countErrors == 0);
            tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";

            tsStateWarning.Visible = (countErrors == 0 && countWarnings > 0);
            tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";

            tsStateError.Visible = countErrors > 0;
            tsStateError.ToolTipText = countErrors + " Fehler";
            // This second assignment sets the tool tip that remains, a summary of all three
            // counts.
            tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";

            // With no warnings and no errors, the file name shown in the status strip is cleared.
            if (countErrors == 0 && countWarnings == 0)
                toolStripStatusFileName.Text = "";
        }

        /// <summary>
        /// Shows the connected icon when online and the disconnected icon when offline, never both.
        /// </summary>
        void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using (LogManager.GetTracer(Logger))
            {

                tsNetworkConnected.Visible = bIsOnline;
                tsNetworkDisconnected.Visible = !bIsOnline;
            }
        }

        #endregion // constructor

        /// <summary>
        /// Simulations-Baum ist fertig gelasen worden
        /// </summary>
        void ThreadReadSimulationBaumRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // One completion handler serves all three tree workers, and _bSimulation decides
                // what it does. A failed or cancelled run is reported and nothing is sorted or
                // committed. In a simulation only the subtree under the chosen root is sorted
                // for display. Otherwise the edits are committed. The flag is reset afterwards, so
                // every run must set it again before starting a worker.
                if (e.Error != null || e.Cancelled)
                {
                    XMessageBox.Show("Der Baum konnte nicht vollständig eingelesen werden." + (e.Error != null ? Environment.NewLine + e.Error.Message : ""), "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (_bSimulation)
                {
                    // FindMiveniaNode looks the root up by its stored name.
                    var node = FindMiveniaNode(_wurzelImMiveniaBaum);
                    SortTreeElements(node);
                }
                else
                {
                    // For a real import the changes collected in Mivenia32 are committed in one
                    // call.
                    Mivenia32.commitChanges();
                }

                // The Mivenia tree is made visible again whatever the outcome.
                _tvMivenia.Visible = true;
                _bSimulation = false;
            }
        }

        /// <summary>
        /// The effect becomes Copy as soon as one dropped path ends in ".csv", otherwise it keeps
        /// its default and the drop is refused; the comparison is case-sensitive, so ".CSV" does
        /// not qualify.
        /// </summary>
        private static void DlgThesaurusDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.Data.GetDataPresent("FileName"))
                {
                    var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    foreach (var f in files)
                    {
                        var ext = Path.GetExtension(f);
                        if (ext == ".csv")
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without "Hinzuladen" checked, the existing data is cleared before reading; with it
        /// checked, the data is appended and marked as changed. Each existing .csv file is read
        /// synchronously and its line count added up. For example, dropping a.csv with 10 lines and
        /// b.csv with 20 gives 2 files, _countLines 30 and the path "mehrere Dateien".
        /// </summary>
        private void DlgThesaurusDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (!_checkHinzuladen.Checked)
                {
                    Clear();
                    _needAskForNewFileName = false;
                }
                else
                {
                    HasChanges = true;
                }

                // A drop of several files ticks the checkbox, so later drops add to the data
                // unless it is unticked.
                if (files.Length > 1)
                    _checkHinzuladen.Checked = true;

                int countFiles = 0;
                int countLines = 0;
                foreach (var newFile in files)
                {
                    if ((Path.GetExtension(newFile) == ".csv" && File.Exists(newFile) && Path.GetExtension(newFile) == ".csv"))
                    {
                        _readFirstFilePath = _readFilePath = newFile;
                        ReadSynchron(newFile);
                        toolStripStatusFileName.Text = _readFilePath;

                        countFiles++;
                        countLines += _countLines;
                    }
                }
                // The log entry and the message box appear even when no file was accepted, and
                // then report zero.
                Logger.Info("Es wurden " + countFiles + " Dateien eingelesen.");
                XMessageBox.Show("Es wurden Daten eingelesen" + Environment.NewLine + "Anzahl Dateien: " + countFiles, "Drag and Drop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The append checkbox becomes visible after any drop, since data may now be
                // loaded.
                _checkHinzuladen.Visible = true;
                if (countFiles > 1)
                {
                    _readFilePath = "mehrere Dateien";
                    _needAskForNewFileName = true;
                    _countLines = countLines;
                }
                // AfterFileRead runs once, after all files have been read and the counts are
                // final.
                AfterFileRead();
            }
        }

        /// <summary>
        /// Refreshes the Weiter button from the selection count on every click in the first tree.
        /// </summary>
        private void TreeDataClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _btnWeiter.Enabled = _countSelected > 0;
            }
           
        }

        /// <summary>
        /// The thesaurus is disposed whatever the value of disposing, while designer components are
        /// disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_thesaurus != null)
                {
                    _thesaurus.Dispose();
                }
                
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Works out which tree the cursor is over and highlights a valid drop target. If the
        /// cursor is over neither tree, the previous destination tree stays in use. A target is
        /// highlighted only if it differs from the source, is not in a direct parent relation to
        /// it, and is not already its parent.
        /// </summary>
        private void TreeDataDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    // Für Drag over / DropDestination ermitteln, in welchem Baum man sich bewegt
                    var point = new Point(e.X, e.Y);
                    // DragEventArgs gives screen coordinates, so the point is converted to each
                    // tree's client coordinates before the bounds test.
                    var targetPoint = _treeData.PointToClient(point);
                    if (((targetPoint.X >= 0) && (targetPoint.Y >= 0)) && ((targetPoint.X <= _treeData.Width) && (targetPoint.Y <= _treeData.Height)))
                    {
                        _currentDragDestinationTree = _treeData;
                    }
                    else
                    {
                        targetPoint = _treeData_2.PointToClient(point);
                        if (((targetPoint.X >= 0) && (targetPoint.Y >= 0)) && ((targetPoint.X <= _treeData_2.Width) && (targetPoint.Y <= _treeData_2.Height)))
                        {
                            _currentDragDestinationTree = _treeData_2;
                        }
                    }
                    _currentDragDestinationTree.Focus();
                    var targetNode = _currentDragDestinationTree.GetNodeAt(targetPoint);
                    var sourceNode = _currentDraggedNode;
                    if (!ReferenceEquals(_currentDragDestinationTree, _currentDragTree))
                    {
                        // das draggedNode, wird als Referenz im dragOver ausgeführt, d.h. der Knoten gehört noch der startenden SD und damit falschen Baum
                        //kann im dragOver noch nicht verschoben werden, wegen: Problem Cancel muss da nicht korrigiert werden.
                        //es wird cancel auf einer Kopie ausgeführt, das Original soll aber erst nach dem verschieben gecanceled werden.
                        sourceNode = FindNodeInTree(_currentDraggedNode.Text, _currentDragDestinationTree);
                    }
                    if ((targetNode != null)
                        && !ReferenceEquals(targetNode, sourceNode)
                        && !IsDirectParentNode(targetNode, sourceNode)
                        && sourceNode != null
                        && !ReferenceEquals(sourceNode.Parent, targetNode))
                        _currentDragDestinationTree.SelectedNode = targetNode;
                }
            }
        }

        /// <summary>
        /// Only a TreeNode payload allows Move; anything else, such as files, is refused over the
        /// trees.
        /// </summary>
        private static void TreeDataDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger)) 
            { 
                e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Move : DragDropEffects.None; 
            }
        }

        /// <summary>
        /// Stores the dragged node and its source tree before calling DoDragDrop, because DragOver
        /// reads both while the drag is in progress.
        /// </summary>
        private void TreeDataItemDrag(object sender, ItemDragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Die Node, die gedragged wird ermitteln
                var node = (TreeNode)e.Item;
                _currentDraggedNode = node;
                _currentDragTree = _currentDraggedNode.TreeView;
                // DoDragDrop does not return until the drag operation has finished.
                DoDragDrop(node, DragDropEffects.Move);
            }
        }
    }
}
