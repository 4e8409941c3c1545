using System.Windows.Forms;

namespace com.mivenia.powerpoint.dialogs
{
    partial class DlgPpt
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabFiles;
        private System.Windows.Forms.Label label2;
        private SelectionGrid grid;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btnGetPath;
        private System.Windows.Forms.TextBox txtRootPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnChooseAll;
        private System.Windows.Forms.Button btnChooseNone;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog2;
        private System.Windows.Forms.Button btnWeiter;
        private System.Windows.Forms.Button btnZurueck;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabPage tabImport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelProgressGesamt;
        private System.Windows.Forms.ToolStripProgressBar tsProgressBarGesamt;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelProgressEinzelschritt;
        private System.Windows.Forms.ToolStripProgressBar tsProgressBarEinzelschritt;
        private Label labelDateiname;
        private System.Windows.Forms.TabPage tabDescription;
        private Label label5;
        private System.Windows.Forms.TextBox txtKategories;
        private Label label6;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkConnected;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkDisconnected;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseError;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseWarning;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnose;
        private System.Windows.Forms.ToolStripStatusLabel tsSpacer;
        private Button btnHelp;
        private ToolStripStatusLabel tsSpacer2;
        private ToolStripStatusLabel btnAbbrechen;
        private CheckBox chkSubfolder;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private TreeView _tvMivenia;
        private Button btnShowWords;
        private Button btnKategorienAnzeigen;
        private Label lblBaum2;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnClearKeywords;
        private Button btnClearCategories;
        private SplitContainer splitContainer1;
        private CheckBox chkArchiveOriginals;
        private CheckBox chkGruppieren;
        private ComboBox cboAufloesung;
        private Label label8;
        private TabPage tabPageSummary;
        private Label labImportProblemHeader;
        private Label labImportProblem;
        private PictureBox pictureBox;
        private CheckBox chkMoveOriginals;
        private Panel panelSummary;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panelErrors;
        private Label label1;
        private Label label3;
        private Label lblAnzahlPraesentationen;
        private Label label4;
        private Label lblOriginaleArchivieren;
        private Label label7;
        private Label lbloriginaleVerschieben;
        private Label label9;
        private Label lblAnzahlFolien;
        private Label label10;
        private Label lblFolienAufloesung;
        private Label label11;
        private Label lblFoliensaetzeGruppieren;
        private Label label13;
        private Label lblKeywords;
        private Label label14;
        private Label lblCategories;
        private ToolStripStatusLabel tsStateOK;
        private ToolStripStatusLabel tsStateWarning;
        private ToolStripStatusLabel tsStateError;
        private Button btnBeenden;
        private ToolStripStatusLabel toolbarButtonMessagebox;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPpt));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.chkSubfolder = new System.Windows.Forms.CheckBox();
            this.grid = new com.mivenia.powerpoint.dialogs.SelectionGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.txtRootPath = new System.Windows.Forms.TextBox();
            this.tabDescription = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.txtKategories = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblBaum2 = new System.Windows.Forms.Label();
            this._tvMivenia = new System.Windows.Forms.TreeView();
            this.tabImport = new System.Windows.Forms.TabPage();
            this.chkMoveOriginals = new System.Windows.Forms.CheckBox();
            this.chkArchiveOriginals = new System.Windows.Forms.CheckBox();
            this.chkGruppieren = new System.Windows.Forms.CheckBox();
            this.cboAufloesung = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblAnzahlPraesentationen = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbloriginaleVerschieben = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblOriginaleArchivieren = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblAnzahlFolien = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblFolienAufloesung = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblFoliensaetzeGruppieren = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblKeywords = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblCategories = new System.Windows.Forms.Label();
            this.panelErrors = new System.Windows.Forms.Panel();
            this.labImportProblem = new System.Windows.Forms.Label();
            this.labImportProblemHeader = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsLabelProgressGesamt = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressBarGesamt = new System.Windows.Forms.ToolStripProgressBar();
            this.tsSpacer2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabelProgressEinzelschritt = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressBarEinzelschritt = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsSpacer = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelDateiname = new System.Windows.Forms.Label();
            this.btnBeenden = new System.Windows.Forms.Button();
            this.tsStateOK = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateError = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnAbbrechen = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkDisconnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnose = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolbarButtonMessagebox = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnZurueck = new System.Windows.Forms.Button();
            this.btnWeiter = new System.Windows.Forms.Button();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnChooseNone = new System.Windows.Forms.Button();
            this.btnGetPath = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnChooseAll = new System.Windows.Forms.Button();
            this.btnShowWords = new System.Windows.Forms.Button();
            this.btnKategorienAnzeigen = new System.Windows.Forms.Button();
            this.btnClearKeywords = new System.Windows.Forms.Button();
            this.btnClearCategories = new System.Windows.Forms.Button();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.tabDescription.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabImport.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            this.panelSummary.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panelErrors.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabFiles);
            this.tabControl1.Controls.Add(this.tabDescription);
            this.tabControl1.Controls.Add(this.tabImport);
            this.tabControl1.Controls.Add(this.tabPageSummary);
            this.tabControl1.Location = new System.Drawing.Point(9, 108);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(798, 301);
            this.tabControl1.TabIndex = 13;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.OnIndexChanged);
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.chkSubfolder);
            this.tabFiles.Controls.Add(this.btnRemoveAll);
            this.tabFiles.Controls.Add(this.btnChooseNone);
            this.tabFiles.Controls.Add(this.btnGetPath);
            this.tabFiles.Controls.Add(this.btnSearch);
            this.tabFiles.Controls.Add(this.grid);
            this.tabFiles.Controls.Add(this.label2);
            this.tabFiles.Controls.Add(this.txtRootPath);
            this.tabFiles.Controls.Add(this.btnChooseAll);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Size = new System.Drawing.Size(790, 275);
            this.tabFiles.TabIndex = 0;
            this.tabFiles.Text = "Wahl der Präsentationen";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // chkSubfolder
            // 
            this.chkSubfolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSubfolder.AutoSize = true;
            this.chkSubfolder.Checked = true;
            this.chkSubfolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSubfolder.Location = new System.Drawing.Point(604, 19);
            this.chkSubfolder.Name = "chkSubfolder";
            this.chkSubfolder.Size = new System.Drawing.Size(147, 17);
            this.chkSubfolder.TabIndex = 48;
            this.chkSubfolder.Text = "Unterordner durchsuchen";
            this.chkSubfolder.UseVisualStyleBackColor = true;
            this.chkSubfolder.CheckedChanged += new System.EventHandler(this.ChkSubfolderCheckedChanged);
            // 
            // grid
            // 
            this.grid.AlternatingBackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grid.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
            this.grid.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grid.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.CaptionText = "Die ausgewählten Präsentationen werden nach mivenia importiert";
            this.grid.CausesValidation = false;
            this.grid.DataMember = "";
            this.grid.FlatMode = true;
            this.grid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.Location = new System.Drawing.Point(16, 46);
            this.grid.Name = "grid";
            this.grid.ParentRowsVisible = false;
            this.grid.RowHeadersVisible = false;
            this.grid.RowHeaderWidth = 0;
            this.grid.SelectionBackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.grid.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.grid.Size = new System.Drawing.Size(766, 191);
            this.grid.TabIndex = 13;
            this.grid.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridMouseWheel);
            this.grid.Navigate += new System.Windows.Forms.NavigateEventHandler(this.GridNavigate);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Startpfad";
            // 
            // txtRootPath
            // 
            this.txtRootPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRootPath.Location = new System.Drawing.Point(72, 17);
            this.txtRootPath.Name = "txtRootPath";
            this.txtRootPath.Size = new System.Drawing.Size(494, 20);
            this.txtRootPath.TabIndex = 5;
            this.txtRootPath.TextChanged += new System.EventHandler(this.TxtRootPathTextChanged);
            // 
            // tabDescription
            // 
            this.tabDescription.BackColor = System.Drawing.Color.Transparent;
            this.tabDescription.Controls.Add(this.splitContainer1);
            this.tabDescription.Location = new System.Drawing.Point(4, 22);
            this.tabDescription.Name = "tabDescription";
            this.tabDescription.Size = new System.Drawing.Size(790, 275);
            this.tabDescription.TabIndex = 3;
            this.tabDescription.Text = "Beschriftung";
            this.tabDescription.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel2);
            this.splitContainer1.Size = new System.Drawing.Size(784, 269);
            this.splitContainer1.SplitterDistance = 457;
            this.splitContainer1.TabIndex = 26;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnShowWords, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnKategorienAnzeigen, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtKeywords, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtKategories, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnClearKeywords, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnClearCategories, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(457, 269);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(28, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(426, 25);
            this.label6.TabIndex = 17;
            this.label6.Text = "Schlag&worte zur Folienbeschriftung";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtKeywords
            // 
            this.txtKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeywords.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKeywords.Location = new System.Drawing.Point(28, 28);
            this.txtKeywords.Multiline = true;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new System.Drawing.Size(426, 103);
            this.txtKeywords.TabIndex = 15;
            this.txtKeywords.TextChanged += new System.EventHandler(this.TxtKeywordsTextChanged);
            // 
            // txtKategories
            // 
            this.txtKategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKategories.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKategories.Location = new System.Drawing.Point(28, 162);
            this.txtKategories.Multiline = true;
            this.txtKategories.Name = "txtKategories";
            this.txtKategories.Size = new System.Drawing.Size(426, 104);
            this.txtKategories.TabIndex = 16;
            this.txtKategories.TextChanged += new System.EventHandler(this.TxtKategoriesTextChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(28, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(426, 25);
            this.label5.TabIndex = 18;
            this.label5.Text = "&Kategorien zur Folienbeschriftung";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblBaum2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._tvMivenia, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(323, 269);
            this.tableLayoutPanel2.TabIndex = 25;
            // 
            // lblBaum2
            // 
            this.lblBaum2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBaum2.Location = new System.Drawing.Point(3, 0);
            this.lblBaum2.Name = "lblBaum2";
            this.lblBaum2.Size = new System.Drawing.Size(317, 25);
            this.lblBaum2.TabIndex = 23;
            this.lblBaum2.Text = "...";
            this.lblBaum2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // _tvMivenia
            // 
            this._tvMivenia.BackColor = System.Drawing.SystemColors.Window;
            this._tvMivenia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tvMivenia.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tvMivenia.Location = new System.Drawing.Point(3, 28);
            this._tvMivenia.Name = "_tvMivenia";
            this._tvMivenia.Size = new System.Drawing.Size(317, 238);
            this._tvMivenia.TabIndex = 19;
            this._tvMivenia.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TvMiveniaHandleUncheckNode);
            // 
            // tabImport
            // 
            this.tabImport.BackColor = System.Drawing.Color.Transparent;
            this.tabImport.Controls.Add(this.chkMoveOriginals);
            this.tabImport.Controls.Add(this.chkArchiveOriginals);
            this.tabImport.Controls.Add(this.chkGruppieren);
            this.tabImport.Controls.Add(this.cboAufloesung);
            this.tabImport.Controls.Add(this.label8);
            this.tabImport.Location = new System.Drawing.Point(4, 22);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(790, 275);
            this.tabImport.TabIndex = 2;
            this.tabImport.Text = "Optionen zum Import";
            this.tabImport.UseVisualStyleBackColor = true;
            // 
            // chkMoveOriginals
            // 
            this.chkMoveOriginals.AutoSize = true;
            this.chkMoveOriginals.Location = new System.Drawing.Point(24, 90);
            this.chkMoveOriginals.Name = "chkMoveOriginals";
            this.chkMoveOriginals.Size = new System.Drawing.Size(128, 17);
            this.chkMoveOriginals.TabIndex = 52;
            this.chkMoveOriginals.Text = "Originale verschieben";
            this.chkMoveOriginals.UseVisualStyleBackColor = true;
            this.chkMoveOriginals.CheckedChanged += new System.EventHandler(this.ChkMoveOriginalsCheckedChanged);
            // 
            // chkArchiveOriginals
            // 
            this.chkArchiveOriginals.AutoSize = true;
            this.chkArchiveOriginals.Location = new System.Drawing.Point(24, 67);
            this.chkArchiveOriginals.Name = "chkArchiveOriginals";
            this.chkArchiveOriginals.Size = new System.Drawing.Size(122, 17);
            this.chkArchiveOriginals.TabIndex = 51;
            this.chkArchiveOriginals.Text = "Originale archivieren";
            this.chkArchiveOriginals.UseVisualStyleBackColor = true;
            this.chkArchiveOriginals.CheckedChanged += new System.EventHandler(this.ChkArchiveOriginalsCheckedChanged);
            // 
            // chkGruppieren
            // 
            this.chkGruppieren.AutoSize = true;
            this.chkGruppieren.Location = new System.Drawing.Point(24, 44);
            this.chkGruppieren.Name = "chkGruppieren";
            this.chkGruppieren.Size = new System.Drawing.Size(132, 17);
            this.chkGruppieren.TabIndex = 50;
            this.chkGruppieren.Text = "Foliensätze gruppieren";
            this.chkGruppieren.UseVisualStyleBackColor = true;
            this.chkGruppieren.CheckedChanged += new System.EventHandler(this.ChkGruppierenCheckedChanged);
            // 
            // cboAufloesung
            // 
            this.cboAufloesung.FormattingEnabled = true;
            this.cboAufloesung.Items.AddRange(new object[] {
            "800x600",
            "1024x768",
            "1280x1024"});
            this.cboAufloesung.Location = new System.Drawing.Point(81, 140);
            this.cboAufloesung.Name = "cboAufloesung";
            this.cboAufloesung.Size = new System.Drawing.Size(121, 21);
            this.cboAufloesung.TabIndex = 49;
            this.cboAufloesung.Text = "1024x768";
            this.cboAufloesung.SelectedIndexChanged += new System.EventHandler(this.CboAufloesungSelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 143);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 13);
            this.label8.TabIndex = 48;
            this.label8.Text = "&Auflösung";
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.panelSummary);
            this.tabPageSummary.Controls.Add(this.panelErrors);
            this.tabPageSummary.Controls.Add(this.pictureBox);
            this.tabPageSummary.Location = new System.Drawing.Point(4, 22);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Size = new System.Drawing.Size(790, 275);
            this.tabPageSummary.TabIndex = 4;
            this.tabPageSummary.Text = "Zusammenfassung";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // panelSummary
            // 
            this.panelSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSummary.Controls.Add(this.tableLayoutPanel3);
            this.panelSummary.Location = new System.Drawing.Point(13, 19);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new System.Drawing.Size(771, 253);
            this.panelSummary.TabIndex = 59;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.91215F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.08785F));
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblAnzahlPraesentationen, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.label7, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.lbloriginaleVerschieben, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.lblOriginaleArchivieren, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.lblAnzahlFolien, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblFolienAufloesung, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.lblFoliensaetzeGruppieren, 1, 7);
            this.tableLayoutPanel3.Controls.Add(this.label13, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.lblKeywords, 1, 8);
            this.tableLayoutPanel3.Controls.Add(this.label14, 0, 9);
            this.tableLayoutPanel3.Controls.Add(this.lblCategories, 1, 9);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 10;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(771, 253);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Zusammenfassung";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(196, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Anzahl zu importierender Präsentationen";
            // 
            // lblAnzahlPraesentationen
            // 
            this.lblAnzahlPraesentationen.AutoSize = true;
            this.lblAnzahlPraesentationen.Location = new System.Drawing.Point(249, 50);
            this.lblAnzahlPraesentationen.Name = "lblAnzahlPraesentationen";
            this.lblAnzahlPraesentationen.Size = new System.Drawing.Size(13, 13);
            this.lblAnzahlPraesentationen.TabIndex = 2;
            this.lblAnzahlPraesentationen.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Originale verschieben";
            // 
            // lbloriginaleVerschieben
            // 
            this.lbloriginaleVerschieben.AutoSize = true;
            this.lbloriginaleVerschieben.Location = new System.Drawing.Point(249, 150);
            this.lbloriginaleVerschieben.Name = "lbloriginaleVerschieben";
            this.lbloriginaleVerschieben.Size = new System.Drawing.Size(15, 13);
            this.lbloriginaleVerschieben.TabIndex = 6;
            this.lbloriginaleVerschieben.Text = "ja";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Originale archivieren";
            // 
            // lblOriginaleArchivieren
            // 
            this.lblOriginaleArchivieren.AutoSize = true;
            this.lblOriginaleArchivieren.Location = new System.Drawing.Point(249, 125);
            this.lblOriginaleArchivieren.Name = "lblOriginaleArchivieren";
            this.lblOriginaleArchivieren.Size = new System.Drawing.Size(15, 13);
            this.lblOriginaleArchivieren.TabIndex = 4;
            this.lblOriginaleArchivieren.Text = "ja";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 100);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(147, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "Anzahl zu importiernder Folien";
            // 
            // lblAnzahlFolien
            // 
            this.lblAnzahlFolien.AutoSize = true;
            this.lblAnzahlFolien.Location = new System.Drawing.Point(249, 100);
            this.lblAnzahlFolien.Name = "lblAnzahlFolien";
            this.lblAnzahlFolien.Size = new System.Drawing.Size(25, 13);
            this.lblAnzahlFolien.TabIndex = 8;
            this.lblAnzahlFolien.Text = "973";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Auflösung der Folien";
            // 
            // lblFolienAufloesung
            // 
            this.lblFolienAufloesung.AutoSize = true;
            this.lblFolienAufloesung.Location = new System.Drawing.Point(249, 75);
            this.lblFolienAufloesung.Name = "lblFolienAufloesung";
            this.lblFolienAufloesung.Size = new System.Drawing.Size(60, 13);
            this.lblFolienAufloesung.TabIndex = 10;
            this.lblFolienAufloesung.Text = "1280x1024";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 175);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 13);
            this.label11.TabIndex = 11;
            this.label11.Text = "Foliensätze gruppieren";
            // 
            // lblFoliensaetzeGruppieren
            // 
            this.lblFoliensaetzeGruppieren.AutoSize = true;
            this.lblFoliensaetzeGruppieren.Location = new System.Drawing.Point(249, 175);
            this.lblFoliensaetzeGruppieren.Name = "lblFoliensaetzeGruppieren";
            this.lblFoliensaetzeGruppieren.Size = new System.Drawing.Size(15, 13);
            this.lblFoliensaetzeGruppieren.TabIndex = 13;
            this.lblFoliensaetzeGruppieren.Text = "ja";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 200);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(131, 13);
            this.label13.TabIndex = 14;
            this.label13.Text = "Schlagworte für alle Folien";
            // 
            // lblKeywords
            // 
            this.lblKeywords.AutoSize = true;
            this.lblKeywords.Location = new System.Drawing.Point(249, 200);
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.Size = new System.Drawing.Size(16, 13);
            this.lblKeywords.TabIndex = 15;
            this.lblKeywords.Text = "...";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 225);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(123, 13);
            this.label14.TabIndex = 16;
            this.label14.Text = "Kategorien für alle Folien";
            // 
            // lblCategories
            // 
            this.lblCategories.AutoSize = true;
            this.lblCategories.Location = new System.Drawing.Point(249, 225);
            this.lblCategories.Name = "lblCategories";
            this.lblCategories.Size = new System.Drawing.Size(16, 13);
            this.lblCategories.TabIndex = 17;
            this.lblCategories.Text = "...";
            // 
            // panelErrors
            // 
            this.panelErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelErrors.Controls.Add(this.labImportProblem);
            this.panelErrors.Controls.Add(this.labImportProblemHeader);
            this.panelErrors.Location = new System.Drawing.Point(13, 16);
            this.panelErrors.Name = "panelErrors";
            this.panelErrors.Size = new System.Drawing.Size(774, 243);
            this.panelErrors.TabIndex = 59;
            // 
            // labImportProblem
            // 
            this.labImportProblem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labImportProblem.BackColor = System.Drawing.Color.Transparent;
            this.labImportProblem.Location = new System.Drawing.Point(3, 18);
            this.labImportProblem.Name = "labImportProblem";
            this.labImportProblem.Size = new System.Drawing.Size(768, 225);
            this.labImportProblem.TabIndex = 57;
            this.labImportProblem.Text = "label5";
            // 
            // labImportProblemHeader
            // 
            this.labImportProblemHeader.AutoSize = true;
            this.labImportProblemHeader.BackColor = System.Drawing.Color.Transparent;
            this.labImportProblemHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labImportProblemHeader.Location = new System.Drawing.Point(3, 0);
            this.labImportProblemHeader.Name = "labImportProblemHeader";
            this.labImportProblemHeader.Size = new System.Drawing.Size(354, 18);
            this.labImportProblemHeader.TabIndex = 58;
            this.labImportProblemHeader.Text = "Es kann noch nicht importiert werden, denn ...";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btnHelp);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Location = new System.Drawing.Point(9, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(798, 93);
            this.panel1.TabIndex = 51;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Location = new System.Drawing.Point(40, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(482, 40);
            this.lblDescription.TabIndex = 52;
            this.lblDescription.Text = "label5";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(12, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(76, 25);
            this.lblHeader.TabIndex = 51;
            this.lblHeader.Text = "label5";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStateOK,
            this.tsStateWarning,
            this.tsStateError,
            this.tsLabelProgressGesamt,
            this.tsProgressBarGesamt,
            this.tsSpacer2,
            this.tsLabelProgressEinzelschritt,
            this.tsProgressBarEinzelschritt,
            this.toolStripStatusLabel1,
            this.btnAbbrechen,
            this.tsSpacer,
            this.tsNetworkConnected,
            this.tsNetworkDisconnected,
            this.tsDiagnoseError,
            this.tsDiagnoseWarning,
            this.tsDiagnose,
            this.toolbarButtonMessagebox});
            this.statusStrip1.Location = new System.Drawing.Point(0, 437);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(814, 22);
            this.statusStrip1.TabIndex = 53;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsLabelProgressGesamt
            // 
            this.tsLabelProgressGesamt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLabelProgressGesamt.Name = "tsLabelProgressGesamt";
            this.tsLabelProgressGesamt.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsLabelProgressGesamt.Size = new System.Drawing.Size(80, 17);
            this.tsLabelProgressGesamt.Text = "Präsentationen";
            this.tsLabelProgressGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsProgressBarGesamt
            // 
            this.tsProgressBarGesamt.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsProgressBarGesamt.Name = "tsProgressBarGesamt";
            this.tsProgressBarGesamt.Size = new System.Drawing.Size(150, 16);
            // 
            // tsSpacer2
            // 
            this.tsSpacer2.Name = "tsSpacer2";
            this.tsSpacer2.Size = new System.Drawing.Size(13, 17);
            this.tsSpacer2.Text = "  ";
            // 
            // tsLabelProgressEinzelschritt
            // 
            this.tsLabelProgressEinzelschritt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLabelProgressEinzelschritt.Name = "tsLabelProgressEinzelschritt";
            this.tsLabelProgressEinzelschritt.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsLabelProgressEinzelschritt.Size = new System.Drawing.Size(35, 17);
            this.tsLabelProgressEinzelschritt.Text = "Folien";
            this.tsLabelProgressEinzelschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsProgressBarEinzelschritt
            // 
            this.tsProgressBarEinzelschritt.Name = "tsProgressBarEinzelschritt";
            this.tsProgressBarEinzelschritt.Size = new System.Drawing.Size(150, 16);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusLabel1.Text = " ";
            // 
            // tsSpacer
            // 
            this.tsSpacer.Name = "tsSpacer";
            this.tsSpacer.Size = new System.Drawing.Size(166, 17);
            this.tsSpacer.Spring = true;
            // 
            // labelDateiname
            // 
            this.labelDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDateiname.AutoEllipsis = true;
            this.labelDateiname.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateiname.Location = new System.Drawing.Point(133, 412);
            this.labelDateiname.Name = "labelDateiname";
            this.labelDateiname.Size = new System.Drawing.Size(454, 21);
            this.labelDateiname.TabIndex = 54;
            this.labelDateiname.Text = " ";
            // 
            // btnBeenden
            // 
            this.btnBeenden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBeenden.Location = new System.Drawing.Point(9, 411);
            this.btnBeenden.Name = "btnBeenden";
            this.btnBeenden.Size = new System.Drawing.Size(118, 23);
            this.btnBeenden.TabIndex = 55;
            this.btnBeenden.Text = "Beenden";
            this.btnBeenden.UseVisualStyleBackColor = true;
            this.btnBeenden.Click += new System.EventHandler(this.BtnBeendenClick);
            // 
            // tsStateOK
            // 
            this.tsStateOK.Image = global::com.mivenia.powerpoint.Properties.Resources.Ampelgruen;
            this.tsStateOK.Name = "tsStateOK";
            this.tsStateOK.Size = new System.Drawing.Size(16, 17);
            this.tsStateOK.ToolTipText = "Keine Warnungen oder Fehler";
            this.tsStateOK.Click += new System.EventHandler(this.TsStateOkClick);
            // 
            // tsStateWarning
            // 
            this.tsStateWarning.Image = global::com.mivenia.powerpoint.Properties.Resources.Ampelgelb;
            this.tsStateWarning.Name = "tsStateWarning";
            this.tsStateWarning.Size = new System.Drawing.Size(16, 17);
            this.tsStateWarning.ToolTipText = "Es gibt Warnungen";
            this.tsStateWarning.Click += new System.EventHandler(this.TsStateWarningClick);
            // 
            // tsStateError
            // 
            this.tsStateError.Image = global::com.mivenia.powerpoint.Properties.Resources.Ampelrot;
            this.tsStateError.Name = "tsStateError";
            this.tsStateError.Size = new System.Drawing.Size(16, 17);
            this.tsStateError.ToolTipText = "Es gibt Fehler";
            this.tsStateError.Click += new System.EventHandler(this.TsStateErrorClick);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Image = global::com.mivenia.powerpoint.Properties.Resources.error1;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(16, 17);
            this.btnAbbrechen.ToolTipText = "Verarbeitung abbrechen";
            this.btnAbbrechen.Visible = false;
            this.btnAbbrechen.Click += new System.EventHandler(this.BtnAbbrecenClick);
            // 
            // tsNetworkConnected
            // 
            this.tsNetworkConnected.Image = global::com.mivenia.powerpoint.Properties.Resources.Connected;
            this.tsNetworkConnected.Name = "tsNetworkConnected";
            this.tsNetworkConnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkConnected.ToolTipText = "Es besteht eine Verbindung zum Internet";
            // 
            // tsNetworkDisconnected
            // 
            this.tsNetworkDisconnected.Image = global::com.mivenia.powerpoint.Properties.Resources.disconnected;
            this.tsNetworkDisconnected.Name = "tsNetworkDisconnected";
            this.tsNetworkDisconnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkDisconnected.ToolTipText = "Es besteht keine Verbindung zum Internet";
            // 
            // tsDiagnoseError
            // 
            this.tsDiagnoseError.Image = global::com.mivenia.powerpoint.Properties.Resources.TracingError;
            this.tsDiagnoseError.Name = "tsDiagnoseError";
            this.tsDiagnoseError.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseError.ToolTipText = "Die Diagnosedatei ist zu groß";
            this.tsDiagnoseError.Click += new System.EventHandler(this.TsDiagnoseErrorClick);
            // 
            // tsDiagnoseWarning
            // 
            this.tsDiagnoseWarning.Image = global::com.mivenia.powerpoint.Properties.Resources.TracingWarning;
            this.tsDiagnoseWarning.Name = "tsDiagnoseWarning";
            this.tsDiagnoseWarning.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseWarning.ToolTipText = "Die Diagnosedatei ist groß";
            this.tsDiagnoseWarning.Click += new System.EventHandler(this.TsDiagnoseWarningClick);
            // 
            // tsDiagnose
            // 
            this.tsDiagnose.Image = global::com.mivenia.powerpoint.Properties.Resources.Tracing;
            this.tsDiagnose.Name = "tsDiagnose";
            this.tsDiagnose.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnose.ToolTipText = "Der Programmlauf wird protokolliert";
            this.tsDiagnose.Click += new System.EventHandler(this.TsDiagnoseClick);
            // 
            // toolbarButtonMessagebox
            // 
            // Mono keeps the zero width of an AutoSize status item that was hidden at the first layout.
            this.toolbarButtonMessagebox.AutoSize = false;
            this.toolbarButtonMessagebox.Image = global::com.mivenia.powerpoint.Properties.Resources.Dialogs;
            this.toolbarButtonMessagebox.Name = "toolbarButtonMessagebox";
            this.toolbarButtonMessagebox.Size = new System.Drawing.Size(16, 17);
            this.toolbarButtonMessagebox.Visible = false;
            this.toolbarButtonMessagebox.Click += new System.EventHandler(this.OnToolbarButtonMessageboxClick);
            // 
            // btnZurueck
            // 
            this.btnZurueck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZurueck.BackColor = System.Drawing.Color.Transparent;
            this.btnZurueck.Enabled = false;
            this.btnZurueck.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnZurueck.FlatAppearance.BorderSize = 0;
            this.btnZurueck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZurueck.Image = global::com.mivenia.powerpoint.Properties.Resources.links;
            this.btnZurueck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnZurueck.Location = new System.Drawing.Point(607, 412);
            this.btnZurueck.Name = "btnZurueck";
            this.btnZurueck.Size = new System.Drawing.Size(88, 21);
            this.btnZurueck.TabIndex = 48;
            this.btnZurueck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnZurueck.UseVisualStyleBackColor = true;
            this.btnZurueck.Click += new System.EventHandler(this.BtnZuruckClick);
            // 
            // btnWeiter
            // 
            this.btnWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWeiter.AutoSize = true;
            this.btnWeiter.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnWeiter.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnWeiter.FlatAppearance.BorderSize = 0;
            this.btnWeiter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWeiter.Image = global::com.mivenia.powerpoint.Properties.Resources.rechts;
            this.btnWeiter.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWeiter.Location = new System.Drawing.Point(701, 411);
            this.btnWeiter.Name = "btnWeiter";
            this.btnWeiter.Size = new System.Drawing.Size(102, 22);
            this.btnWeiter.TabIndex = 47;
            this.btnWeiter.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnWeiter.UseVisualStyleBackColor = true;
            this.btnWeiter.Click += new System.EventHandler(this.BtnWeiterClick);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveAll.Enabled = false;
            this.btnRemoveAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnRemoveAll.FlatAppearance.BorderSize = 0;
            this.btnRemoveAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveAll.Image = global::com.mivenia.powerpoint.Properties.Resources.DeleteHS;
            this.btnRemoveAll.Location = new System.Drawing.Point(88, 244);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(30, 24);
            this.btnRemoveAll.TabIndex = 45;
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.BtnRemoveAllClick);
            // 
            // btnChooseNone
            // 
            this.btnChooseNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChooseNone.AutoSize = true;
            this.btnChooseNone.Enabled = false;
            this.btnChooseNone.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnChooseNone.FlatAppearance.BorderSize = 0;
            this.btnChooseNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseNone.Image = global::com.mivenia.powerpoint.Properties.Resources._53_ChecNotkSet;
            this.btnChooseNone.Location = new System.Drawing.Point(52, 244);
            this.btnChooseNone.Name = "btnChooseNone";
            this.btnChooseNone.Size = new System.Drawing.Size(30, 24);
            this.btnChooseNone.TabIndex = 44;
            this.btnChooseNone.UseVisualStyleBackColor = true;
            this.btnChooseNone.Click += new System.EventHandler(this.BtnChooseNoneClick);
            // 
            // btnGetPath
            // 
            this.btnGetPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetPath.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnGetPath.FlatAppearance.BorderSize = 0;
            this.btnGetPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetPath.Image = global::com.mivenia.powerpoint.Properties.Resources.openHS;
            this.btnGetPath.Location = new System.Drawing.Point(572, 13);
            this.btnGetPath.Name = "btnGetPath";
            this.btnGetPath.Size = new System.Drawing.Size(26, 24);
            this.btnGetPath.TabIndex = 15;
            this.btnGetPath.UseVisualStyleBackColor = true;
            this.btnGetPath.Click += new System.EventHandler(this.BtnGetPathClick);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Image = global::com.mivenia.powerpoint.Properties.Resources.Find;
            this.btnSearch.Location = new System.Drawing.Point(752, 15);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(30, 24);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.BtnSearchClick);
            // 
            // btnChooseAll
            // 
            this.btnChooseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChooseAll.AutoSize = true;
            this.btnChooseAll.Enabled = false;
            this.btnChooseAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnChooseAll.FlatAppearance.BorderSize = 0;
            this.btnChooseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseAll.Image = global::com.mivenia.powerpoint.Properties.Resources._52_CheckSet;
            this.btnChooseAll.Location = new System.Drawing.Point(16, 244);
            this.btnChooseAll.Name = "btnChooseAll";
            this.btnChooseAll.Size = new System.Drawing.Size(30, 24);
            this.btnChooseAll.TabIndex = 43;
            this.btnChooseAll.UseVisualStyleBackColor = true;
            this.btnChooseAll.Click += new System.EventHandler(this.BtnChooseAllClick);
            // 
            // btnShowWords
            // 
            this.btnShowWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowWords.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnShowWords.FlatAppearance.BorderSize = 0;
            this.btnShowWords.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowWords.Image = global::com.mivenia.powerpoint.Properties.Resources._41_Schlagwort;
            this.btnShowWords.Location = new System.Drawing.Point(3, 3);
            this.btnShowWords.Name = "btnShowWords";
            this.btnShowWords.Size = new System.Drawing.Size(19, 19);
            this.btnShowWords.TabIndex = 20;
            this.btnShowWords.UseVisualStyleBackColor = true;
            this.btnShowWords.Click += new System.EventHandler(this.SchlagworteAnzeigenClick);
            // 
            // btnKategorienAnzeigen
            // 
            this.btnKategorienAnzeigen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnKategorienAnzeigen.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnKategorienAnzeigen.FlatAppearance.BorderSize = 0;
            this.btnKategorienAnzeigen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKategorienAnzeigen.Image = global::com.mivenia.powerpoint.Properties.Resources._40_Kategorie;
            this.btnKategorienAnzeigen.Location = new System.Drawing.Point(3, 137);
            this.btnKategorienAnzeigen.Name = "btnKategorienAnzeigen";
            this.btnKategorienAnzeigen.Size = new System.Drawing.Size(19, 19);
            this.btnKategorienAnzeigen.TabIndex = 22;
            this.btnKategorienAnzeigen.UseVisualStyleBackColor = true;
            this.btnKategorienAnzeigen.Click += new System.EventHandler(this.BtnKategorienAnzeigenClick);
            // 
            // btnClearKeywords
            // 
            this.btnClearKeywords.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnClearKeywords.FlatAppearance.BorderSize = 0;
            this.btnClearKeywords.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearKeywords.Image = global::com.mivenia.powerpoint.Properties.Resources.DeleteHS;
            this.btnClearKeywords.Location = new System.Drawing.Point(3, 28);
            this.btnClearKeywords.Name = "btnClearKeywords";
            this.btnClearKeywords.Size = new System.Drawing.Size(19, 23);
            this.btnClearKeywords.TabIndex = 23;
            this.btnClearKeywords.UseVisualStyleBackColor = true;
            this.btnClearKeywords.Click += new System.EventHandler(this.BtnClearKeywordsClick);
            // 
            // btnClearCategories
            // 
            this.btnClearCategories.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnClearCategories.FlatAppearance.BorderSize = 0;
            this.btnClearCategories.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearCategories.Image = global::com.mivenia.powerpoint.Properties.Resources.DeleteHS;
            this.btnClearCategories.Location = new System.Drawing.Point(3, 162);
            this.btnClearCategories.Name = "btnClearCategories";
            this.btnClearCategories.Size = new System.Drawing.Size(19, 23);
            this.btnClearCategories.TabIndex = 24;
            this.btnClearCategories.UseVisualStyleBackColor = true;
            this.btnClearCategories.Click += new System.EventHandler(this.BtnClearCategoriesClick);
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.Location = new System.Drawing.Point(13, 16);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(771, 243);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 56;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Image = global::com.mivenia.powerpoint.Properties.Resources.Help;
            this.btnHelp.Location = new System.Drawing.Point(4, 62);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(30, 24);
            this.btnHelp.TabIndex = 48;
            this.btnHelp.Text = "...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelpClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(556, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(235, 77);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 53;
            this.pictureBox1.TabStop = false;
            // 
            // DlgPpt
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(814, 459);
            this.Controls.Add(this.btnBeenden);
            this.Controls.Add(this.labelDateiname);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnZurueck);
            this.Controls.Add(this.btnWeiter);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPpt";
            this.Text = "mivenia Powerpoint Importer";
            this.tabControl1.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.tabFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.tabDescription.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            this.tabPageSummary.ResumeLayout(false);
            this.panelSummary.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panelErrors.ResumeLayout(false);
            this.panelErrors.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
