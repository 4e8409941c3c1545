using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.query.core;
using Lassalle.Flow;

namespace com.mivenia.query.dialogs
{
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
        private TabPage tabPageGrafik;
        private TabPage tabPageBaeume;
        private FlowLayoutPanel flowLayoutPanelToolbars;
        private TableLayoutPanel tableLayoutPanelBaeume;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgOverview));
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
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            txtFindWort = new TextBox();
            txtFindOrt = new TextBox();
            txtFindKategorie = new TextBox();
            _txtBegriffSucheInBaumen = new TextBox();
            tabControl1 = new TabControl();
            tabPageGrafik = new TabPage();
            tabPageBaeume = new TabPage();
            splitContainer9 = new SplitContainer();
            flowLayoutPanelToolbars = new FlowLayoutPanel();
            tableLayoutPanelBaeume = new TableLayoutPanel();
            toolStrip1 = new ToolStrip();
            toolStrip2 = new ToolStrip();
            toolStrip3 = new ToolStrip();
            toolStrip4 = new ToolStrip();
            toolStrip5 = new ToolStrip();
            toolStripButtonAddPerson = new ToolStripButton();
            toolStripButtonAddOrt = new ToolStripButton();
            toolStripButtonAddSchlagwort = new ToolStripButton();
            toolStripButtonAddKategorie = new ToolStripButton();
            toolStripButtonTreeNorth = new ToolStripButton();
            toolStripButtonTreeWest = new ToolStripButton();
            toolStripButtonTreeEast = new ToolStripButton();
            toolStripButtonTreeSouth = new ToolStripButton();
            toolStripButtonTreeRadial = new ToolStripButton();
            toolStripButtonZoomIn = new ToolStripButton();
            toolStripButtonZoomOut = new ToolStripButton();
            toolStripButtonZoomAll = new ToolStripButton();
            toolStripButtonZoomOrig = new ToolStripButton();
            toolStripButtonRefresh = new ToolStripButton();
            toolStripButtonClear = new ToolStripButton();
            toolStripButtonEinstellungen = new ToolStripButton();
            toolStripButtonPageSetup = new ToolStripButton();
            toolStripButtonPrintPreview = new ToolStripButton();
            toolStripButtonPrint = new ToolStripButton();
            toolStripButtonShowGrid = new ToolStripButton();
            toolStripButtonExportImage = new ToolStripButton();
            toolStripButtonExportVektor = new ToolStripButton();
            toolStripComboBoxFavoriten = new ToolStripComboBox();
            toolStripDropDownButtonBegriffe = new ToolStripDropDownButton();
            contextMenuCanvas = new ContextMenuStrip(components);
            contextMenuNode = new ContextMenuStrip(components);
            contextMenuStripTree = new ContextMenuStrip(components);
            personenToolStripMenuItemPersonen = new ToolStripMenuItem();
            kategorienToolStripMenuItemKategorien = new ToolStripMenuItem();
            schlagworteToolStripMenuItemSchlagworte = new ToolStripMenuItem();
            orteToolStripMenuItemOrte = new ToolStripMenuItem();
            personEingebenToolStripMenuItem = new ToolStripMenuItem();
            ortEingebenToolStripMenuItem = new ToolStripMenuItem();
            schlagwortEingebenToolStripMenuItem = new ToolStripMenuItem();
            kategorieEingebenToolStripMenuItem = new ToolStripMenuItem();
            grafikLöschenToolStripMenuItem = new ToolStripMenuItem();
            erweiternToolStripMenuItem = new ToolStripMenuItem();
            suchenToolStripMenuItem = new ToolStripMenuItem();
            imBaumAnzeigenToolStripMenuItem = new ToolStripMenuItem();
            verschiebenToolStripMenuItem1 = new ToolStripMenuItem();
            recherchierenToolStripMenuItem = new ToolStripMenuItem();
            umbenennenToolStripMenuItem = new ToolStripMenuItem();
            löschenToolStripMenuItem = new ToolStripMenuItem();
            eineEbeneHöherToolStripMenuItem = new ToolStripMenuItem();
            anAndereStelleToolStripMenuItem = new ToolStripMenuItem();
            inDerGrafikZeigenToolStripMenuItem = new ToolStripMenuItem();
            recherchierenToolStripMenuItem1 = new ToolStripMenuItem();
            tabControl1.SuspendLayout();
            tabPageGrafik.SuspendLayout();
            tabPageBaeume.SuspendLayout();
            splitContainer9.Panel1.SuspendLayout();
            splitContainer9.Panel2.SuspendLayout();
            flowLayoutPanelToolbars.SuspendLayout();
            tableLayoutPanelBaeume.SuspendLayout();
            toolStrip1.SuspendLayout();
            toolStrip2.SuspendLayout();
            toolStrip3.SuspendLayout();
            toolStrip4.SuspendLayout();
            toolStrip5.SuspendLayout();
            contextMenuCanvas.SuspendLayout();
            contextMenuNode.SuspendLayout();
            contextMenuStripTree.SuspendLayout();
            splitContainer9.SuspendLayout();
            ((ISupportInitialize)(_txtDatumJahr)).BeginInit();
            ((ISupportInitialize)(_txtAnzahlTopBegriffe)).BeginInit();
            ((ISupportInitialize)(_mindestAnzahl)).BeginInit();
            ((ISupportInitialize)(_trackStufe1)).BeginInit();
            ((ISupportInitialize)(_trackBarStufeN)).BeginInit();
            ((ISupportInitialize)(_trackKnoten)).BeginInit();
            ((ISupportInitialize)(_trackKanten)).BeginInit();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPageGrafik);
            tabControl1.Controls.Add(tabPageBaeume);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(772, 552);
            tabControl1.TabIndex = 0;
            // 
            // tabPageGrafik
            // 
            tabPageGrafik.Controls.Add(splitContainer9);
            tabPageGrafik.Location = new Point(4, 22);
            tabPageGrafik.Name = "tabPageGrafik";
            tabPageGrafik.Size = new Size(764, 526);
            tabPageGrafik.TabIndex = 0;
            tabPageGrafik.Text = "Grafik";
            tabPageGrafik.UseVisualStyleBackColor = true;
            // 
            // splitContainer9
            // 
            splitContainer9.Dock = DockStyle.Fill;
            splitContainer9.FixedPanel = FixedPanel.Panel2;
            splitContainer9.Location = new Point(0, 0);
            splitContainer9.Name = "splitContainer9";
            splitContainer9.Panel1.Controls.Add(_lblMessageNoItems);
            splitContainer9.Panel1.Controls.Add(_canvas);
            splitContainer9.Panel1.Controls.Add(flowLayoutPanelToolbars);
            splitContainer9.Panel2.AutoScroll = true;
            splitContainer9.Panel2.Controls.Add(label1);
            splitContainer9.Panel2.Controls.Add(_chkSchlagworte);
            splitContainer9.Panel2.Controls.Add(_lblCountSchlagworte);
            splitContainer9.Panel2.Controls.Add(_chkOrte);
            splitContainer9.Panel2.Controls.Add(_lblCountOrte);
            splitContainer9.Panel2.Controls.Add(_chkKategorien);
            splitContainer9.Panel2.Controls.Add(_lblCountKategorien);
            splitContainer9.Panel2.Controls.Add(_chkPersonen);
            splitContainer9.Panel2.Controls.Add(_lblCountPersonen);
            splitContainer9.Panel2.Controls.Add(label2);
            // Mono keeps the AutoSize radio button below at its default width: the spinner lies above it.
            splitContainer9.Panel2.Controls.Add(_txtDatumJahr);
            splitContainer9.Panel2.Controls.Add(_radioDatumJahr);
            splitContainer9.Panel2.Controls.Add(_radioDatumOhneBegrenzung);
            splitContainer9.Panel2.Controls.Add(label3);
            splitContainer9.Panel2.Controls.Add(_trackStufe1);
            splitContainer9.Panel2.Controls.Add(_lblStufe1);
            splitContainer9.Panel2.Controls.Add(_mindestAnzahl);
            splitContainer9.Panel2.Controls.Add(label4);
            splitContainer9.Panel2.Controls.Add(_trackBarStufeN);
            splitContainer9.Panel2.Controls.Add(_lblStufeN);
            splitContainer9.Panel2.Controls.Add(label5);
            splitContainer9.Panel2.Controls.Add(_trackKnoten);
            splitContainer9.Panel2.Controls.Add(label6);
            splitContainer9.Panel2.Controls.Add(_trackKanten);
            splitContainer9.Panel2.Controls.Add(label7);
            splitContainer9.Panel2.Controls.Add(_txtAnzahlTopBegriffe);
            splitContainer9.Size = new Size(764, 526);
            splitContainer9.SplitterDistance = 544;
            splitContainer9.TabIndex = 0;
            // 
            // flowLayoutPanelToolbars
            // 
            flowLayoutPanelToolbars.AutoSize = true;
            flowLayoutPanelToolbars.Controls.Add(toolStrip1);
            flowLayoutPanelToolbars.Controls.Add(toolStrip2);
            flowLayoutPanelToolbars.Controls.Add(toolStrip3);
            flowLayoutPanelToolbars.Controls.Add(toolStrip4);
            flowLayoutPanelToolbars.Controls.Add(toolStrip5);
            flowLayoutPanelToolbars.Dock = DockStyle.Top;
            flowLayoutPanelToolbars.Location = new Point(0, 0);
            flowLayoutPanelToolbars.Name = "flowLayoutPanelToolbars";
            flowLayoutPanelToolbars.Size = new Size(544, 50);
            flowLayoutPanelToolbars.TabIndex = 0;
            // 
            // toolStrip1
            // 
            toolStrip1.Dock = DockStyle.None;
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripDropDownButtonBegriffe, toolStripComboBoxFavoriten, toolStripButtonAddPerson, toolStripButtonAddOrt, toolStripButtonAddSchlagwort, toolStripButtonAddKategorie });
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabIndex = 1;
            // 
            // toolStripButtonAddPerson
            // 
            toolStripButtonAddPerson.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonAddPerson.Name = "toolStripButtonAddPerson";
            toolStripButtonAddPerson.Text = "Person…";
            toolStripButtonAddPerson.Click += ToolStripButtonAddPersonClick;
            // 
            // toolStripButtonAddOrt
            // 
            toolStripButtonAddOrt.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonAddOrt.Name = "toolStripButtonAddOrt";
            toolStripButtonAddOrt.Text = "Ort…";
            toolStripButtonAddOrt.Click += ToolStripButtonAddOrtClick;
            // 
            // toolStripButtonAddSchlagwort
            // 
            toolStripButtonAddSchlagwort.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonAddSchlagwort.Name = "toolStripButtonAddSchlagwort";
            toolStripButtonAddSchlagwort.Text = "Schlagwort…";
            toolStripButtonAddSchlagwort.Click += ToolStripButtonAddSchlagwortClick;
            // 
            // toolStripButtonAddKategorie
            // 
            toolStripButtonAddKategorie.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonAddKategorie.Name = "toolStripButtonAddKategorie";
            toolStripButtonAddKategorie.Text = "Kategorie…";
            toolStripButtonAddKategorie.Click += ToolStripButtonAddKategorieClick;
            // 
            // toolStrip2
            // 
            toolStrip2.Dock = DockStyle.None;
            toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripButtonTreeNorth, toolStripButtonTreeWest, toolStripButtonTreeEast, toolStripButtonTreeSouth, toolStripButtonTreeRadial });
            toolStrip2.Name = "toolStrip2";
            toolStrip2.TabIndex = 2;
            // 
            // toolStripButtonTreeNorth
            // 
            toolStripButtonTreeNorth.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonTreeNorth.Name = "toolStripButtonTreeNorth";
            toolStripButtonTreeNorth.Text = "Nord";
            toolStripButtonTreeNorth.Click += ToolStripButtonTreeNorthClick1;
            // 
            // toolStripButtonTreeWest
            // 
            toolStripButtonTreeWest.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonTreeWest.Name = "toolStripButtonTreeWest";
            toolStripButtonTreeWest.Text = "West";
            toolStripButtonTreeWest.Click += ToolStripButtonTreeWestClick1;
            // 
            // toolStripButtonTreeEast
            // 
            toolStripButtonTreeEast.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonTreeEast.Name = "toolStripButtonTreeEast";
            toolStripButtonTreeEast.Text = "Ost";
            toolStripButtonTreeEast.Click += ToolStripButtonTreeEastClick1;
            // 
            // toolStripButtonTreeSouth
            // 
            toolStripButtonTreeSouth.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonTreeSouth.Name = "toolStripButtonTreeSouth";
            toolStripButtonTreeSouth.Text = "Süd";
            toolStripButtonTreeSouth.Click += ToolStripButtonTreeSouthClick1;
            // 
            // toolStripButtonTreeRadial
            // 
            toolStripButtonTreeRadial.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonTreeRadial.Name = "toolStripButtonTreeRadial";
            toolStripButtonTreeRadial.Text = "Stern";
            toolStripButtonTreeRadial.Click += ToolStripButtonTreeRadialClick1;
            // 
            // toolStrip3
            // 
            toolStrip3.Dock = DockStyle.None;
            toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip3.Items.AddRange(new ToolStripItem[] { toolStripButtonZoomIn, toolStripButtonZoomOut, toolStripButtonZoomAll, toolStripButtonZoomOrig });
            toolStrip3.Name = "toolStrip3";
            toolStrip3.TabIndex = 3;
            // 
            // toolStripButtonZoomIn
            // 
            toolStripButtonZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            toolStripButtonZoomIn.Text = "+";
            toolStripButtonZoomIn.Click += ToolStripButtonZoomInClick;
            // 
            // toolStripButtonZoomOut
            // 
            toolStripButtonZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            toolStripButtonZoomOut.Text = "-";
            toolStripButtonZoomOut.Click += ToolStripButtonZoomOutClick;
            // 
            // toolStripButtonZoomAll
            // 
            toolStripButtonZoomAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonZoomAll.Name = "toolStripButtonZoomAll";
            toolStripButtonZoomAll.Text = "Alles";
            toolStripButtonZoomAll.Click += ToolStripButtonZoomAllClick;
            // 
            // toolStripButtonZoomOrig
            // 
            toolStripButtonZoomOrig.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonZoomOrig.Name = "toolStripButtonZoomOrig";
            toolStripButtonZoomOrig.Text = "1:1";
            toolStripButtonZoomOrig.Click += ToolStripButtonZoomOrigClick;
            // 
            // toolStrip4
            // 
            toolStrip4.Dock = DockStyle.None;
            toolStrip4.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip4.Items.AddRange(new ToolStripItem[] { toolStripButtonRefresh, toolStripButtonClear, toolStripButtonEinstellungen });
            toolStrip4.Name = "toolStrip4";
            toolStrip4.TabIndex = 4;
            // 
            // toolStripButtonRefresh
            // 
            toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            toolStripButtonRefresh.Text = "Neu";
            toolStripButtonRefresh.Click += ToolStripButtonRefreshClick;
            // 
            // toolStripButtonClear
            // 
            toolStripButtonClear.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonClear.Name = "toolStripButtonClear";
            toolStripButtonClear.Text = "Löschen";
            toolStripButtonClear.Click += ToolStripButtonClearClick;
            // 
            // toolStripButtonEinstellungen
            // 
            toolStripButtonEinstellungen.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonEinstellungen.Name = "toolStripButtonEinstellungen";
            toolStripButtonEinstellungen.Text = "Einstellungen";
            toolStripButtonEinstellungen.Click += ToolStripButtonEinstellungenClick;
            // 
            // toolStrip5
            // 
            toolStrip5.Dock = DockStyle.None;
            toolStrip5.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip5.Items.AddRange(new ToolStripItem[] { toolStripButtonPageSetup, toolStripButtonPrintPreview, toolStripButtonPrint, toolStripButtonShowGrid, toolStripButtonExportImage, toolStripButtonExportVektor });
            toolStrip5.Name = "toolStrip5";
            toolStrip5.TabIndex = 5;
            // 
            // toolStripButtonPageSetup
            // 
            toolStripButtonPageSetup.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonPageSetup.Name = "toolStripButtonPageSetup";
            toolStripButtonPageSetup.Text = "Seite…";
            toolStripButtonPageSetup.Click += ToolStripButtonPageSetupClick;
            // 
            // toolStripButtonPrintPreview
            // 
            toolStripButtonPrintPreview.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonPrintPreview.Name = "toolStripButtonPrintPreview";
            toolStripButtonPrintPreview.Text = "Vorschau";
            toolStripButtonPrintPreview.Click += ToolStripButtonPrintPreviewClick;
            // 
            // toolStripButtonPrint
            // 
            toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonPrint.Name = "toolStripButtonPrint";
            toolStripButtonPrint.Text = "Drucken";
            toolStripButtonPrint.Click += ToolStripButtonPrintClick;
            // 
            // toolStripButtonShowGrid
            // 
            toolStripButtonShowGrid.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonShowGrid.Name = "toolStripButtonShowGrid";
            toolStripButtonShowGrid.Text = "Raster";
            toolStripButtonShowGrid.Click += ToolStripButtonShowGridClick;
            // 
            // toolStripButtonExportImage
            // 
            toolStripButtonExportImage.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonExportImage.Name = "toolStripButtonExportImage";
            toolStripButtonExportImage.Text = "Bild…";
            toolStripButtonExportImage.Click += ToolStripButtonExportImageClick;
            // 
            // toolStripButtonExportVektor
            // 
            toolStripButtonExportVektor.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonExportVektor.Name = "toolStripButtonExportVektor";
            toolStripButtonExportVektor.Text = "SVG…";
            toolStripButtonExportVektor.Click += ToolStripButtonExportVektorClick;
            // 
            // toolStripDropDownButtonBegriffe
            // 
            toolStripDropDownButtonBegriffe.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            toolStripDropDownButtonBegriffe.DropDownItems.AddRange(new ToolStripItem[] { personenToolStripMenuItemPersonen, kategorienToolStripMenuItemKategorien, schlagworteToolStripMenuItemSchlagworte, orteToolStripMenuItemOrte });
            toolStripDropDownButtonBegriffe.Name = "toolStripDropDownButtonBegriffe";
            toolStripDropDownButtonBegriffe.Text = "Top-Begriffe";
            // 
            // toolStripComboBoxFavoriten
            // 
            toolStripComboBoxFavoriten.DropDownStyle = ComboBoxStyle.DropDownList;
            toolStripComboBoxFavoriten.Name = "toolStripComboBoxFavoriten";
            toolStripComboBoxFavoriten.Size = new Size(150, 25);
            // 
            // personenToolStripMenuItemPersonen
            // 
            personenToolStripMenuItemPersonen.Image = ((Image)(resources.GetObject("personenToolStripMenuItemPersonen.Image")));
            personenToolStripMenuItemPersonen.Name = "personenToolStripMenuItemPersonen";
            personenToolStripMenuItemPersonen.Text = "Personen";
            personenToolStripMenuItemPersonen.Click += PersonenToolStripMenuItemPersonenClick1;
            // 
            // kategorienToolStripMenuItemKategorien
            // 
            kategorienToolStripMenuItemKategorien.Image = ((Image)(resources.GetObject("kategorienToolStripMenuItemKategorien.Image")));
            kategorienToolStripMenuItemKategorien.Name = "kategorienToolStripMenuItemKategorien";
            kategorienToolStripMenuItemKategorien.Text = "Kategorien";
            kategorienToolStripMenuItemKategorien.Click += KategorienToolStripMenuItemKategorienClick1;
            // 
            // schlagworteToolStripMenuItemSchlagworte
            // 
            schlagworteToolStripMenuItemSchlagworte.Image = ((Image)(resources.GetObject("schlagworteToolStripMenuItemSchlagworte.Image")));
            schlagworteToolStripMenuItemSchlagworte.Name = "schlagworteToolStripMenuItemSchlagworte";
            schlagworteToolStripMenuItemSchlagworte.Text = "Schlagworte";
            schlagworteToolStripMenuItemSchlagworte.Click += SchlagworteToolStripMenuItemSchlagworteClick1;
            // 
            // orteToolStripMenuItemOrte
            // 
            orteToolStripMenuItemOrte.Image = ((Image)(resources.GetObject("orteToolStripMenuItemOrte.Image")));
            orteToolStripMenuItemOrte.Name = "orteToolStripMenuItemOrte";
            orteToolStripMenuItemOrte.Text = "Orte";
            orteToolStripMenuItemOrte.Click += OrteToolStripMenuItemOrteClick1;
            // 
            // contextMenuCanvas
            // 
            contextMenuCanvas.Items.AddRange(new ToolStripItem[] { personEingebenToolStripMenuItem, ortEingebenToolStripMenuItem, schlagwortEingebenToolStripMenuItem, kategorieEingebenToolStripMenuItem, grafikLöschenToolStripMenuItem });
            contextMenuCanvas.Name = "contextMenuCanvas";
            // 
            // personEingebenToolStripMenuItem
            // 
            personEingebenToolStripMenuItem.Name = "personEingebenToolStripMenuItem";
            personEingebenToolStripMenuItem.Text = "Person eingeben…";
            personEingebenToolStripMenuItem.Click += PersonEingebenToolStripMenuItemClick;
            // 
            // ortEingebenToolStripMenuItem
            // 
            ortEingebenToolStripMenuItem.Name = "ortEingebenToolStripMenuItem";
            ortEingebenToolStripMenuItem.Text = "Ort eingeben…";
            ortEingebenToolStripMenuItem.Click += OrtEingebenToolStripMenuItemClick;
            // 
            // schlagwortEingebenToolStripMenuItem
            // 
            schlagwortEingebenToolStripMenuItem.Name = "schlagwortEingebenToolStripMenuItem";
            schlagwortEingebenToolStripMenuItem.Text = "Schlagwort eingeben…";
            schlagwortEingebenToolStripMenuItem.Click += SchlagwortEingebenToolStripMenuItemClick;
            // 
            // kategorieEingebenToolStripMenuItem
            // 
            kategorieEingebenToolStripMenuItem.Name = "kategorieEingebenToolStripMenuItem";
            kategorieEingebenToolStripMenuItem.Text = "Kategorie eingeben…";
            kategorieEingebenToolStripMenuItem.Click += KategorieEingebenToolStripMenuItemClick;
            // 
            // grafikLöschenToolStripMenuItem
            // 
            grafikLöschenToolStripMenuItem.Name = "grafikLöschenToolStripMenuItem";
            grafikLöschenToolStripMenuItem.Text = "Grafik löschen";
            grafikLöschenToolStripMenuItem.Click += GrafikLöschenToolStripMenuItemClick;
            // 
            // contextMenuNode
            // 
            contextMenuNode.Items.AddRange(new ToolStripItem[] { erweiternToolStripMenuItem, suchenToolStripMenuItem, imBaumAnzeigenToolStripMenuItem, verschiebenToolStripMenuItem1, recherchierenToolStripMenuItem });
            contextMenuNode.Name = "contextMenuNode";
            // 
            // erweiternToolStripMenuItem
            // 
            erweiternToolStripMenuItem.Name = "erweiternToolStripMenuItem";
            erweiternToolStripMenuItem.Text = "erweitern";
            erweiternToolStripMenuItem.Click += ErweiternToolStripMenuItemClick;
            // 
            // suchenToolStripMenuItem
            // 
            suchenToolStripMenuItem.Name = "suchenToolStripMenuItem";
            suchenToolStripMenuItem.Text = "Bilder suchen";
            suchenToolStripMenuItem.Click += SuchenToolStripMenuItemClick;
            // 
            // imBaumAnzeigenToolStripMenuItem
            // 
            imBaumAnzeigenToolStripMenuItem.Name = "imBaumAnzeigenToolStripMenuItem";
            imBaumAnzeigenToolStripMenuItem.Text = "im Baum anzeigen";
            imBaumAnzeigenToolStripMenuItem.Click += ImBaumAnzeigenToolStripMenuItemClick;
            // 
            // verschiebenToolStripMenuItem1
            // 
            verschiebenToolStripMenuItem1.Name = "verschiebenToolStripMenuItem1";
            verschiebenToolStripMenuItem1.Text = "verschieben…";
            verschiebenToolStripMenuItem1.Click += VerschiebenToolStripMenuItem1Click;
            // 
            // recherchierenToolStripMenuItem
            // 
            recherchierenToolStripMenuItem.Name = "recherchierenToolStripMenuItem";
            recherchierenToolStripMenuItem.Text = "recherchieren";
            recherchierenToolStripMenuItem.Click += RecherchierenToolStripMenuItemClick;
            // 
            // contextMenuStripTree
            // 
            contextMenuStripTree.Items.AddRange(new ToolStripItem[] { umbenennenToolStripMenuItem, löschenToolStripMenuItem, eineEbeneHöherToolStripMenuItem, anAndereStelleToolStripMenuItem, inDerGrafikZeigenToolStripMenuItem, recherchierenToolStripMenuItem1 });
            contextMenuStripTree.Name = "contextMenuStripTree";
            // 
            // umbenennenToolStripMenuItem
            // 
            umbenennenToolStripMenuItem.Name = "umbenennenToolStripMenuItem";
            umbenennenToolStripMenuItem.Text = "umbenennen…";
            umbenennenToolStripMenuItem.Click += UmbenennenToolStripMenuItemClick;
            // 
            // löschenToolStripMenuItem
            // 
            löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            löschenToolStripMenuItem.Text = "löschen";
            löschenToolStripMenuItem.Click += LöschenToolStripMenuItemClick;
            // 
            // eineEbeneHöherToolStripMenuItem
            // 
            eineEbeneHöherToolStripMenuItem.Name = "eineEbeneHöherToolStripMenuItem";
            eineEbeneHöherToolStripMenuItem.Text = "eine Ebene höher";
            eineEbeneHöherToolStripMenuItem.Click += EineEbeneHöherToolStripMenuItemClick;
            // 
            // anAndereStelleToolStripMenuItem
            // 
            anAndereStelleToolStripMenuItem.Name = "anAndereStelleToolStripMenuItem";
            anAndereStelleToolStripMenuItem.Text = "an andere Stelle…";
            anAndereStelleToolStripMenuItem.Click += AnAndereStelleToolStripMenuItemClick;
            // 
            // inDerGrafikZeigenToolStripMenuItem
            // 
            inDerGrafikZeigenToolStripMenuItem.Name = "inDerGrafikZeigenToolStripMenuItem";
            inDerGrafikZeigenToolStripMenuItem.Text = "in der Grafik zeigen";
            inDerGrafikZeigenToolStripMenuItem.Click += InDerGrafikZeigenToolStripMenuItemClick;
            // 
            // recherchierenToolStripMenuItem1
            // 
            recherchierenToolStripMenuItem1.Name = "recherchierenToolStripMenuItem1";
            recherchierenToolStripMenuItem1.Text = "recherchieren";
            recherchierenToolStripMenuItem1.Click += RecherchierenToolStripMenuItem1Click;
            // 
            // _canvas
            // 
            _canvas.Dock = DockStyle.Fill;
            _canvas.Location = new Point(0, 50);
            _canvas.Name = "_canvas";
            _canvas.Size = new Size(544, 476);
            _canvas.TabIndex = 1;
            // 
            // _lblMessageNoItems
            // 
            _lblMessageNoItems.AutoSize = true;
            _lblMessageNoItems.BackColor = Color.White;
            _lblMessageNoItems.Location = new Point(12, 70);
            _lblMessageNoItems.Name = "_lblMessageNoItems";
            _lblMessageNoItems.TabIndex = 2;
            _lblMessageNoItems.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font(Font, FontStyle.Bold);
            label1.Location = new Point(8, 8);
            label1.Name = "label1";
            label1.Text = "Anzeigen";
            // 
            // _chkSchlagworte
            // 
            _chkSchlagworte.AutoSize = true;
            _chkSchlagworte.Location = new Point(12, 28);
            _chkSchlagworte.Name = "_chkSchlagworte";
            _chkSchlagworte.Text = "Schlagworte";
            _chkSchlagworte.UseVisualStyleBackColor = true;
            // 
            // _lblCountSchlagworte
            // 
            _lblCountSchlagworte.AutoSize = true;
            _lblCountSchlagworte.Location = new Point(150, 30);
            _lblCountSchlagworte.Name = "_lblCountSchlagworte";
            _lblCountSchlagworte.Text = "0";
            // 
            // _chkOrte
            // 
            _chkOrte.AutoSize = true;
            _chkOrte.Location = new Point(12, 50);
            _chkOrte.Name = "_chkOrte";
            _chkOrte.Text = "Orte";
            _chkOrte.UseVisualStyleBackColor = true;
            // 
            // _lblCountOrte
            // 
            _lblCountOrte.AutoSize = true;
            _lblCountOrte.Location = new Point(150, 52);
            _lblCountOrte.Name = "_lblCountOrte";
            _lblCountOrte.Text = "0";
            // 
            // _chkKategorien
            // 
            _chkKategorien.AutoSize = true;
            _chkKategorien.Location = new Point(12, 72);
            _chkKategorien.Name = "_chkKategorien";
            _chkKategorien.Text = "Kategorien";
            _chkKategorien.UseVisualStyleBackColor = true;
            // 
            // _lblCountKategorien
            // 
            _lblCountKategorien.AutoSize = true;
            _lblCountKategorien.Location = new Point(150, 74);
            _lblCountKategorien.Name = "_lblCountKategorien";
            _lblCountKategorien.Text = "0";
            // 
            // _chkPersonen
            // 
            _chkPersonen.AutoSize = true;
            _chkPersonen.Location = new Point(12, 94);
            _chkPersonen.Name = "_chkPersonen";
            _chkPersonen.Text = "Personen";
            _chkPersonen.UseVisualStyleBackColor = true;
            // 
            // _lblCountPersonen
            // 
            _lblCountPersonen.AutoSize = true;
            _lblCountPersonen.Location = new Point(150, 96);
            _lblCountPersonen.Name = "_lblCountPersonen";
            _lblCountPersonen.Text = "0";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font(Font, FontStyle.Bold);
            label2.Location = new Point(8, 122);
            label2.Name = "label2";
            label2.Text = "Zeitraum";
            // 
            // _radioDatumJahr
            // 
            _radioDatumJahr.AutoSize = true;
            _radioDatumJahr.Checked = true;
            _radioDatumJahr.Location = new Point(12, 142);
            _radioDatumJahr.Name = "_radioDatumJahr";
            _radioDatumJahr.TabStop = true;
            _radioDatumJahr.Text = "Jahr";
            _radioDatumJahr.UseVisualStyleBackColor = true;
            _radioDatumJahr.CheckedChanged += RadioDatumJahrCheckedChanged;
            // 
            // _txtDatumJahr
            // 
            _txtDatumJahr.Location = new Point(80, 142);
            _txtDatumJahr.Name = "_txtDatumJahr";
            _txtDatumJahr.Size = new Size(70, 20);
            // 
            // _radioDatumOhneBegrenzung
            // 
            _radioDatumOhneBegrenzung.AutoSize = true;
            _radioDatumOhneBegrenzung.Location = new Point(12, 166);
            _radioDatumOhneBegrenzung.Name = "_radioDatumOhneBegrenzung";
            _radioDatumOhneBegrenzung.Text = "ohne Begrenzung";
            _radioDatumOhneBegrenzung.UseVisualStyleBackColor = true;
            _radioDatumOhneBegrenzung.CheckedChanged += RadioDatumOhneBegrenzungCheckedChanged;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font(Font, FontStyle.Bold);
            label3.Location = new Point(8, 196);
            label3.Name = "label3";
            label3.Text = "Mindestanzahl Bilder 1. Stufe";
            // 
            // _trackStufe1
            // 
            _trackStufe1.AutoSize = false;
            _trackStufe1.Location = new Point(8, 214);
            _trackStufe1.Maximum = 100;
            _trackStufe1.Minimum = 1;
            _trackStufe1.Name = "_trackStufe1";
            _trackStufe1.Size = new Size(140, 24);
            _trackStufe1.TickStyle = TickStyle.None;
            _trackStufe1.Value = 30;
            // 
            // _lblStufe1
            // 
            _lblStufe1.AutoSize = true;
            _lblStufe1.Location = new Point(150, 218);
            _lblStufe1.Name = "_lblStufe1";
            _lblStufe1.Text = "30";
            // 
            // _mindestAnzahl
            // 
            _mindestAnzahl.Location = new Point(12, 248);
            _mindestAnzahl.Name = "_mindestAnzahl";
            _mindestAnzahl.Size = new Size(70, 20);
            _mindestAnzahl.Visible = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font(Font, FontStyle.Bold);
            label4.Location = new Point(8, 248);
            label4.Name = "label4";
            label4.Text = "Mindestanzahl weitere Stufen";
            // 
            // _trackBarStufeN
            // 
            _trackBarStufeN.AutoSize = false;
            _trackBarStufeN.Location = new Point(8, 266);
            _trackBarStufeN.Maximum = 10;
            _trackBarStufeN.Minimum = 1;
            _trackBarStufeN.Name = "_trackBarStufeN";
            _trackBarStufeN.Size = new Size(140, 24);
            _trackBarStufeN.TickStyle = TickStyle.None;
            _trackBarStufeN.Value = 1;
            // 
            // _lblStufeN
            // 
            _lblStufeN.AutoSize = true;
            _lblStufeN.Location = new Point(150, 270);
            _lblStufeN.Name = "_lblStufeN";
            _lblStufeN.Text = "1";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font(Font, FontStyle.Bold);
            label5.Location = new Point(8, 300);
            label5.Name = "label5";
            label5.Text = "Knotengröße";
            // 
            // _trackKnoten
            // 
            _trackKnoten.AutoSize = false;
            _trackKnoten.Location = new Point(8, 318);
            _trackKnoten.Maximum = 10;
            _trackKnoten.Minimum = 1;
            _trackKnoten.Name = "_trackKnoten";
            _trackKnoten.Size = new Size(140, 24);
            _trackKnoten.TickStyle = TickStyle.None;
            _trackKnoten.Value = 1;
            _trackKnoten.Scroll += TrackKnotenScroll;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font(Font, FontStyle.Bold);
            label6.Location = new Point(8, 352);
            label6.Name = "label6";
            label6.Text = "Kantenlänge (sternförmig)";
            // 
            // _trackKanten
            // 
            _trackKanten.AutoSize = false;
            _trackKanten.Location = new Point(8, 370);
            _trackKanten.Maximum = 10;
            _trackKanten.Minimum = 1;
            _trackKanten.Name = "_trackKanten";
            _trackKanten.Size = new Size(140, 24);
            _trackKanten.TickStyle = TickStyle.None;
            _trackKanten.Value = 1;
            _trackKanten.Enabled = false;
            _trackKanten.Scroll += TrackKantenScroll;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font(Font, FontStyle.Bold);
            label7.Location = new Point(8, 404);
            label7.Name = "label7";
            label7.Text = "Top-Begriffe";
            // 
            // _txtAnzahlTopBegriffe
            // 
            _txtAnzahlTopBegriffe.Location = new Point(12, 422);
            _txtAnzahlTopBegriffe.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            _txtAnzahlTopBegriffe.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            _txtAnzahlTopBegriffe.Name = "_txtAnzahlTopBegriffe";
            _txtAnzahlTopBegriffe.Size = new Size(70, 20);
            _txtAnzahlTopBegriffe.Value = new decimal(new int[] { 30, 0, 0, 0 });
            _txtAnzahlTopBegriffe.ValueChanged += TxtAnzahlTopBegriffeValueChanged;
            // 
            // tabPageBaeume
            // 
            tabPageBaeume.Controls.Add(tableLayoutPanelBaeume);
            tabPageBaeume.Location = new Point(4, 22);
            tabPageBaeume.Name = "tabPageBaeume";
            tabPageBaeume.Size = new Size(764, 526);
            tabPageBaeume.TabIndex = 1;
            tabPageBaeume.Text = "Bäume";
            tabPageBaeume.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelBaeume
            // 
            tableLayoutPanelBaeume.ColumnCount = 4;
            tableLayoutPanelBaeume.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanelBaeume.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanelBaeume.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanelBaeume.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tableLayoutPanelBaeume.Controls.Add(txtFindWort, 0, 0);
            tableLayoutPanelBaeume.Controls.Add(txtFindOrt, 1, 0);
            tableLayoutPanelBaeume.Controls.Add(txtFindKategorie, 2, 0);
            tableLayoutPanelBaeume.Controls.Add(_txtBegriffSucheInBaumen, 3, 0);
            tableLayoutPanelBaeume.Controls.Add(_tvWorte, 0, 1);
            tableLayoutPanelBaeume.Controls.Add(_tvOrte, 1, 1);
            tableLayoutPanelBaeume.Controls.Add(_tvKategorien, 2, 1);
            tableLayoutPanelBaeume.Controls.Add(_tvPersonen, 3, 1);
            tableLayoutPanelBaeume.Controls.Add(_lblPathWorte, 0, 2);
            tableLayoutPanelBaeume.Controls.Add(_lblPathOrte, 1, 2);
            tableLayoutPanelBaeume.Controls.Add(_lblPathKategorien, 2, 2);
            tableLayoutPanelBaeume.Dock = DockStyle.Fill;
            tableLayoutPanelBaeume.Name = "tableLayoutPanelBaeume";
            tableLayoutPanelBaeume.RowCount = 3;
            tableLayoutPanelBaeume.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanelBaeume.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelBaeume.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanelBaeume.TabIndex = 1;
            // 
            // _txtBegriffSucheInBaumen
            // 
            _txtBegriffSucheInBaumen.Dock = DockStyle.Fill;
            _txtBegriffSucheInBaumen.Name = "_txtBegriffSucheInBaumen";
            _txtBegriffSucheInBaumen.TextChanged += TxtBegriffSucheInBaumenTextChanged;
            // 
            // txtFindWort
            // 
            txtFindWort.Dock = DockStyle.Fill;
            txtFindWort.Name = "txtFindWort";
            txtFindWort.TextChanged += TxtFindWortTextChanged;
            // 
            // txtFindOrt
            // 
            txtFindOrt.Dock = DockStyle.Fill;
            txtFindOrt.Name = "txtFindOrt";
            txtFindOrt.TextChanged += TxtFindOrtTextChanged;
            // 
            // txtFindKategorie
            // 
            txtFindKategorie.Dock = DockStyle.Fill;
            txtFindKategorie.Name = "txtFindKategorie";
            txtFindKategorie.TextChanged += TxtFindKategorieTextChanged;
            // 
            // _tvWorte
            // 
            _tvWorte.Dock = DockStyle.Fill;
            _tvWorte.HideSelection = false;
            _tvWorte.Name = "_tvWorte";
            // 
            // _tvOrte
            // 
            _tvOrte.Dock = DockStyle.Fill;
            _tvOrte.HideSelection = false;
            _tvOrte.Name = "_tvOrte";
            // 
            // _tvKategorien
            // 
            _tvKategorien.Dock = DockStyle.Fill;
            _tvKategorien.HideSelection = false;
            _tvKategorien.Name = "_tvKategorien";
            // 
            // _tvPersonen
            // 
            _tvPersonen.Dock = DockStyle.Fill;
            _tvPersonen.HideSelection = false;
            _tvPersonen.Name = "_tvPersonen";
            // 
            // _lblPathWorte
            // 
            _lblPathWorte.Dock = DockStyle.Fill;
            _lblPathWorte.Name = "_lblPathWorte";
            // 
            // _lblPathOrte
            // 
            _lblPathOrte.Dock = DockStyle.Fill;
            _lblPathOrte.Name = "_lblPathOrte";
            // 
            // _lblPathKategorien
            // 
            _lblPathKategorien.Dock = DockStyle.Fill;
            _lblPathKategorien.Name = "_lblPathKategorien";
            // 
            // DlgOverview
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(772, 552);
            Controls.Add(tabControl1);
            Name = "DlgOverview";
            Text = "Grafische Analyse";
            ((ISupportInitialize)(_txtDatumJahr)).EndInit();
            ((ISupportInitialize)(_txtAnzahlTopBegriffe)).EndInit();
            ((ISupportInitialize)(_mindestAnzahl)).EndInit();
            ((ISupportInitialize)(_trackStufe1)).EndInit();
            ((ISupportInitialize)(_trackBarStufeN)).EndInit();
            ((ISupportInitialize)(_trackKnoten)).EndInit();
            ((ISupportInitialize)(_trackKanten)).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            toolStrip3.ResumeLayout(false);
            toolStrip3.PerformLayout();
            toolStrip4.ResumeLayout(false);
            toolStrip4.PerformLayout();
            toolStrip5.ResumeLayout(false);
            toolStrip5.PerformLayout();
            contextMenuCanvas.ResumeLayout(false);
            contextMenuNode.ResumeLayout(false);
            contextMenuStripTree.ResumeLayout(false);
            tableLayoutPanelBaeume.ResumeLayout(false);
            tableLayoutPanelBaeume.PerformLayout();
            flowLayoutPanelToolbars.ResumeLayout(false);
            flowLayoutPanelToolbars.PerformLayout();
            splitContainer9.Panel1.ResumeLayout(false);
            splitContainer9.Panel1.PerformLayout();
            splitContainer9.Panel2.ResumeLayout(false);
            splitContainer9.Panel2.PerformLayout();
            splitContainer9.ResumeLayout(false);
            tabPageGrafik.ResumeLayout(false);
            tabPageBaeume.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
