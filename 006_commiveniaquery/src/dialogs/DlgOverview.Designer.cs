using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.query.core;
using Lassalle.Flow;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Designer part of the graph tab: names only, so far. The controls exist but are not laid out
    /// or wired; the tab shows empty (the graph tab is a later issue).
    /// </summary>
    public partial class DlgOverview
    {
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string MiveniaSettingsStufe1 = "GrafikStufe1";
        private const string MiveniaSettingsStufeN = "GrafikStufeN";
        private const string MiveniaSettingsMaxAnzahlTopBegriffe = "GrafikMaxAnzahlTopBegriffe";
        private const string MiveniaSettingsKnotenFaktor = "GrafikKnotenFaktor";
        private const string MiveniaSettingsKantenFaktor = "GrafikKantenFaktor";
        private const string MiveniaSettingsZeigeOrte = "GrafikZeigeOrte";
        private const string MiveniaSettingsZeigeWorte = "GrafikZeigeWorte";
        private const string MiveniaSettingsZeigePersonen = "GrafikZeigePersonen";
        private const string MiveniaSettingsZeigeKategorien = "GrafikZeigeKategorien";

        private DlgQuery _dlgParent;
        private Lassalle.PrnFlow.PrnFlow _prnflow;
        private bool _treesLoaded;
        private bool _isZoomAll;
        private bool _showGrid;
        private bool _showPersonen;
        private bool _showOrte;
        private bool _showKategorien;
        private bool _showSchlagworte;
        private AnzeigeParameter _anzeigeParameter;
        private BegriffsTyp _begriffsTyp;
        private TreeView _currentTreeViewInContext;
        private string _datumVon;
        private string _datumBis;
        private Lassalle.Flow.Layout.Tree.DrawingStyle _drawingStyle;
        private Lassalle.Flow.Layout.Tree.Orientation _lastTreeOrientation;
        private Lassalle.Flow.Layout.Hierarchic.Orientation _lastHorizontalOrientation;
        private MiveniaNode _lastNodeSelected;
        private int _mindestAnzahlBilder;
        private int _nodeFaktor;
        private int _radialFaktor;
        private Orientierung _orientation;

        private IContainer components;
        private AddFlow _canvas;
        private TreeView _tvWorte;
        private TreeView _tvOrte;
        private TreeView _tvKategorien;
        private TreeView _tvPersonen;
        private CheckBox _chkPersonen;
        private CheckBox _chkOrte;
        private CheckBox _chkKategorien;
        private CheckBox _chkSchlagworte;
        private RadioButton _radioDatumJahr;
        private RadioButton _radioDatumOhneBegrenzung;
        private NumericUpDown _txtDatumJahr;
        private NumericUpDown _txtAnzahlTopBegriffe;
        private NumericUpDown _mindestAnzahl;
        private TrackBar _trackStufe1;
        private TrackBar _trackBarStufeN;
        private TrackBar _trackKnoten;
        private TrackBar _trackKanten;
        private Label _lblStufe1;
        private Label _lblStufeN;
        private Label _lblPathWorte;
        private Label _lblPathOrte;
        private Label _lblPathKategorien;
        private Label _lblCountPersonen;
        private Label _lblCountOrte;
        private Label _lblCountSchlagworte;
        private Label _lblCountKategorien;
        private Label _lblMessageNoItems;
        private TextBox txtFindWort;
        private TextBox txtFindOrt;
        private TextBox txtFindKategorie;
        private TextBox _txtBegriffSucheInBaumen;
        private TabControl tabControl1;
        private SplitContainer splitContainer9;
        private ToolStrip toolStrip1;
        private ToolStrip toolStrip2;
        private ToolStrip toolStrip3;
        private ToolStrip toolStrip4;
        private ToolStrip toolStrip5;
        private ToolStripButton toolStripButtonZoomIn;
        private ToolStripButton toolStripButtonZoomOut;
        private ToolStripButton toolStripButtonZoomAll;
        private ToolStripButton toolStripButtonZoomOrig;
        private ToolStripButton toolStripButtonTreeNorth;
        private ToolStripButton toolStripButtonTreeWest;
        private ToolStripButton toolStripButtonTreeEast;
        private ToolStripButton toolStripButtonTreeSouth;
        private ToolStripButton toolStripButtonTreeRadial;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonClear;
        private ToolStripButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonPrintPreview;
        private ToolStripButton toolStripButtonExportImage;
        private ToolStripButton toolStripButtonExportVektor;
        private ToolStripButton toolStripButtonAddPerson;
        private ToolStripButton toolStripButtonAddOrt;
        private ToolStripButton toolStripButtonAddSchlagwort;
        private ToolStripButton toolStripButtonAddKategorie;
        private ToolStripButton toolStripButtonEinstellungen;
        private ToolStripButton toolStripButtonPageSetup;
        private ToolStripButton toolStripButtonShowGrid;
        private ToolStripComboBox toolStripComboBoxFavoriten;
        private ToolStripDropDownButton toolStripDropDownButtonBegriffe;
        private ContextMenuStrip contextMenuCanvas;
        private ContextMenuStrip contextMenuNode;
        private ContextMenuStrip contextMenuStripTree;
        private ToolStripMenuItem erweiternToolStripMenuItem;
        private ToolStripMenuItem suchenToolStripMenuItem;
        private ToolStripMenuItem recherchierenToolStripMenuItem1;
        private ToolStripMenuItem anAndereStelleToolStripMenuItem;
        private ToolStripMenuItem eineEbeneHöherToolStripMenuItem;
        private ToolStripMenuItem grafikLöschenToolStripMenuItem;
        private ToolStripMenuItem imBaumAnzeigenToolStripMenuItem;
        private ToolStripMenuItem inDerGrafikZeigenToolStripMenuItem;
        private ToolStripMenuItem kategorieEingebenToolStripMenuItem;
        private ToolStripMenuItem kategorienToolStripMenuItemKategorien;
        private ToolStripMenuItem löschenToolStripMenuItem;
        private ToolStripMenuItem ortEingebenToolStripMenuItem;
        private ToolStripMenuItem orteToolStripMenuItemOrte;
        private ToolStripMenuItem personEingebenToolStripMenuItem;
        private ToolStripMenuItem personenToolStripMenuItemPersonen;
        private ToolStripMenuItem recherchierenToolStripMenuItem;
        private ToolStripMenuItem schlagwortEingebenToolStripMenuItem;
        private ToolStripMenuItem schlagworteToolStripMenuItemSchlagworte;
        private ToolStripMenuItem umbenennenToolStripMenuItem;
        private ToolStripMenuItem verschiebenToolStripMenuItem1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _canvas = new AddFlow();
            _tvWorte = new TreeView();
            _tvOrte = new TreeView();
            _tvKategorien = new TreeView();
            _tvPersonen = new TreeView();
            _chkPersonen = new CheckBox();
            _chkOrte = new CheckBox();
            _chkKategorien = new CheckBox();
            _chkSchlagworte = new CheckBox();
            _radioDatumJahr = new RadioButton();
            _radioDatumOhneBegrenzung = new RadioButton();
            _txtDatumJahr = new NumericUpDown();
            _txtAnzahlTopBegriffe = new NumericUpDown();
            _mindestAnzahl = new NumericUpDown();
            _trackStufe1 = new TrackBar();
            _trackBarStufeN = new TrackBar();
            _trackKnoten = new TrackBar();
            _trackKanten = new TrackBar();
            _lblStufe1 = new Label();
            _lblStufeN = new Label();
            _lblPathWorte = new Label();
            _lblPathOrte = new Label();
            _lblPathKategorien = new Label();
            _lblCountPersonen = new Label();
            _lblCountOrte = new Label();
            _lblCountSchlagworte = new Label();
            _lblCountKategorien = new Label();
            _lblMessageNoItems = new Label();
            txtFindWort = new TextBox();
            txtFindOrt = new TextBox();
            txtFindKategorie = new TextBox();
            _txtBegriffSucheInBaumen = new TextBox();
            tabControl1 = new TabControl();
            splitContainer9 = new SplitContainer();
            toolStrip1 = new ToolStrip();
            toolStrip2 = new ToolStrip();
            toolStrip3 = new ToolStrip();
            toolStrip4 = new ToolStrip();
            toolStrip5 = new ToolStrip();
            toolStripButtonZoomIn = new ToolStripButton();
            toolStripButtonZoomOut = new ToolStripButton();
            toolStripButtonZoomAll = new ToolStripButton();
            toolStripButtonZoomOrig = new ToolStripButton();
            toolStripButtonTreeNorth = new ToolStripButton();
            toolStripButtonTreeWest = new ToolStripButton();
            toolStripButtonTreeEast = new ToolStripButton();
            toolStripButtonTreeSouth = new ToolStripButton();
            toolStripButtonTreeRadial = new ToolStripButton();
            toolStripButtonRefresh = new ToolStripButton();
            toolStripButtonClear = new ToolStripButton();
            toolStripButtonPrint = new ToolStripButton();
            toolStripButtonPrintPreview = new ToolStripButton();
            toolStripButtonExportImage = new ToolStripButton();
            toolStripButtonExportVektor = new ToolStripButton();
            toolStripButtonAddPerson = new ToolStripButton();
            toolStripButtonAddOrt = new ToolStripButton();
            toolStripButtonAddSchlagwort = new ToolStripButton();
            toolStripButtonAddKategorie = new ToolStripButton();
            toolStripButtonEinstellungen = new ToolStripButton();
            toolStripButtonPageSetup = new ToolStripButton();
            toolStripButtonShowGrid = new ToolStripButton();
            toolStripComboBoxFavoriten = new ToolStripComboBox();
            toolStripDropDownButtonBegriffe = new ToolStripDropDownButton();
            contextMenuCanvas = new ContextMenuStrip(components);
            contextMenuNode = new ContextMenuStrip(components);
            contextMenuStripTree = new ContextMenuStrip(components);
            erweiternToolStripMenuItem = new ToolStripMenuItem();
            suchenToolStripMenuItem = new ToolStripMenuItem();
            recherchierenToolStripMenuItem1 = new ToolStripMenuItem();
            anAndereStelleToolStripMenuItem = new ToolStripMenuItem();
            eineEbeneHöherToolStripMenuItem = new ToolStripMenuItem();
            grafikLöschenToolStripMenuItem = new ToolStripMenuItem();
            imBaumAnzeigenToolStripMenuItem = new ToolStripMenuItem();
            inDerGrafikZeigenToolStripMenuItem = new ToolStripMenuItem();
            kategorieEingebenToolStripMenuItem = new ToolStripMenuItem();
            kategorienToolStripMenuItemKategorien = new ToolStripMenuItem();
            löschenToolStripMenuItem = new ToolStripMenuItem();
            ortEingebenToolStripMenuItem = new ToolStripMenuItem();
            orteToolStripMenuItemOrte = new ToolStripMenuItem();
            personEingebenToolStripMenuItem = new ToolStripMenuItem();
            personenToolStripMenuItemPersonen = new ToolStripMenuItem();
            recherchierenToolStripMenuItem = new ToolStripMenuItem();
            schlagwortEingebenToolStripMenuItem = new ToolStripMenuItem();
            schlagworteToolStripMenuItemSchlagworte = new ToolStripMenuItem();
            umbenennenToolStripMenuItem = new ToolStripMenuItem();
            verschiebenToolStripMenuItem1 = new ToolStripMenuItem();
            _trackStufe1.Maximum = 100;
            Name = "DlgOverview";
            Text = "Grafische Analyse";
        }
    }
}
