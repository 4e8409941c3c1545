using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.query.common;
using com.mivenia.query.lorneRaService;

namespace com.mivenia.query.dialogs
{
    public partial class DlgQuery
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgQuery));
            _txtUserInput = new TextBox();
            txtAnfrage = new TextBox();
            _chkKeepMarks = new CheckBox();
            tabQuery = new TabControl();
            tabAnfrage = new TabPage();
            _btnAbfrageEinlesen = new Button();
            _btnClearSQL = new Button();
            _btnGenerate = new Button();
            _btnSaveQuery = new Button();
            label3 = new Label();
            _txtBeschreibung = new TextBox();
            label2 = new Label();
            label1 = new Label();
            _cbStatements = new ComboBoxCommitable();
            tabParameter = new TabPage();
            _btnParameterEinsetzen = new Button();
            lblParam9 = new Label();
            txtParam9 = new TextBox();
            lblParam8 = new Label();
            txtParam8 = new TextBox();
            lblParam7 = new Label();
            txtParam7 = new TextBox();
            lblParam6 = new Label();
            txtParam6 = new TextBox();
            lblParam5 = new Label();
            txtParam5 = new TextBox();
            lblParam4 = new Label();
            txtParam4 = new TextBox();
            lblParam3 = new Label();
            txtParam3 = new TextBox();
            lblParam2 = new Label();
            txtParam2 = new TextBox();
            lblParam1 = new Label();
            txtParam1 = new TextBox();
            tabGenerat = new TabPage();
            _btnExecute = new Button();
            _btnCopy = new Button();
            saveFileDialog1 = new SaveFileDialog();
            _btnRefreshMarked = new Button();
            _btnAbout = new Button();
            _chkBoxNewFile = new CheckBox();
            components = new Container();
            tabOverview = new TabControl();
            tabPageQuery = new TabPage();
            tabPageGrafical = new TabPage();
            panelDialog = new Panel();
            tabEinlesen = new TabPage();
            groupBox2 = new GroupBox();
            radioButtonUseLocalFile = new RadioButton();
            radioButtonUseRemoteFile = new RadioButton();
            groupRemoteFileAccessParameters = new GroupBox();
            lblCountSDs = new Label();
            lblCountCurrentView = new Label();
            _btnRefreshClient = new PictureBox();
            _btnFilter = new PictureBox();
            _panelFilterWarning = new Panel();
            _btnSucheBegriff = new PictureBox();
            _panelSuchBegriffWarning = new Panel();
            dataGridView1 = new DataGridView();
            descriptionDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            authorDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            datePublishedDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            structureQueryFileInfoBindingSource = new BindingSource(components);
            panel2 = new Panel();
            label10 = new Label();
            label11 = new Label();
            label12 = new Label();
            label13 = new Label();
            _linkPixaWebseiteQuery = new LinkLabel();
            linkLabelQuery = new LinkLabel();
            _linkPixaForumQuery = new LinkLabel();
            _btnClose = new Button();
            _chkAbfrage = new CheckBox();
            _btnNewQuery = new Button();
            _btnAddQuery = new Button();
            _btnBereitstellen = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            label5 = new Label();
            _lblQueryBeschreibung = new Label();
            btnClearParams = new Button();
            _btnNeueParameterEingeben = new Button();
            tabBegriffe = new TabControl();
            tabSchlagworte = new TabPage();
            tabKategorien = new TabPage();
            tabOrte = new TabPage();
            tabPersonen = new TabPage();
            _tvWorte = new TreeView();
            _tvKategorien = new TreeView();
            _tvOrte = new TreeView();
            _tvPersonen = new TreeView();
            txtFindWort = new TextBox();
            txtFindKategorie = new TextBox();
            txtFindOrt = new TextBox();
            txtFindPerson = new TextBox();
            _lbPath = new Label();
            imageList1 = new ImageList(components);
            tabErgebnis = new TabPage();
            _txtResult = new TextBox();
            label6 = new Label();
            _btnClearResults = new Button();
            _btnExportResult = new Button();
            _btnClearMarks = new Button();
            folderBrowserDialog = new FolderBrowserDialog();
            statusStrip1 = new StatusStrip();
            _statusLabel = new ToolStripStatusLabel();
            _tsSpacer = new ToolStripStatusLabel();
            _tsFile = new ToolStripStatusLabel();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            _tsMarkiert = new ToolStripStatusLabel();
            tsSpacer2 = new ToolStripStatusLabel();
            tsNetworkConnected = new ToolStripStatusLabel();
            tsNetworkDisconnected = new ToolStripStatusLabel();
            tsStateOK = new ToolStripStatusLabel();
            tsStateWarning = new ToolStripStatusLabel();
            tsStateError = new ToolStripStatusLabel();
            tsDiagnose = new ToolStripStatusLabel();
            tsDiagnoseWarning = new ToolStripStatusLabel();
            tsDiagnoseError = new ToolStripStatusLabel();
            toolbarButtonMessagebox = new ToolStripStatusLabel();
            tabOverview.SuspendLayout();
            tabPageQuery.SuspendLayout();
            tabPageGrafical.SuspendLayout();
            tabEinlesen.SuspendLayout();
            groupBox2.SuspendLayout();
            groupRemoteFileAccessParameters.SuspendLayout();
            ((ISupportInitialize)(_btnRefreshClient)).BeginInit();
            ((ISupportInitialize)(_btnFilter)).BeginInit();
            ((ISupportInitialize)(_btnSucheBegriff)).BeginInit();
            ((ISupportInitialize)(dataGridView1)).BeginInit();
            ((ISupportInitialize)(structureQueryFileInfoBindingSource)).BeginInit();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tabBegriffe.SuspendLayout();
            tabSchlagworte.SuspendLayout();
            tabKategorien.SuspendLayout();
            tabOrte.SuspendLayout();
            tabPersonen.SuspendLayout();
            tabErgebnis.SuspendLayout();
            statusStrip1.SuspendLayout();
            tabQuery.SuspendLayout();
            tabAnfrage.SuspendLayout();
            tabParameter.SuspendLayout();
            tabGenerat.SuspendLayout();
            SuspendLayout();
            // 
            // _txtUserInput
            // 
            _txtUserInput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtUserInput.Location = new Point(91, 105);
            _txtUserInput.Multiline = true;
            _txtUserInput.Name = "_txtUserInput";
            _txtUserInput.Size = new Size(379, 150);
            _txtUserInput.TabIndex = 3;
            // 
            // txtAnfrage
            // 
            txtAnfrage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtAnfrage.BackColor = Color.White;
            txtAnfrage.BorderStyle = BorderStyle.None;
            txtAnfrage.Enabled = false;
            txtAnfrage.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            txtAnfrage.Location = new Point(16, 41);
            txtAnfrage.Multiline = true;
            txtAnfrage.Name = "txtAnfrage";
            txtAnfrage.Size = new Size(454, 210);
            txtAnfrage.TabIndex = 4;
            txtAnfrage.TextChanged += TxtAnfrageTextChanged;
            // 
            // _chkKeepMarks
            // 
            _chkKeepMarks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkKeepMarks.AutoSize = true;
            _chkKeepMarks.Location = new Point(16, 264);
            _chkKeepMarks.Name = "_chkKeepMarks";
            _chkKeepMarks.Size = new Size(209, 17);
            _chkKeepMarks.TabIndex = 1;
            _chkKeepMarks.Text = "Bestehende Markierungen beibehalten";
            _chkKeepMarks.UseVisualStyleBackColor = true;
            _chkKeepMarks.CheckedChanged += CheckBox1CheckedChanged;
            // 
            // 
            // 
            // tabQuery
            // 
            tabQuery.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabQuery.Controls.Add(tabEinlesen);
            tabQuery.Controls.Add(tabAnfrage);
            tabQuery.Controls.Add(tabParameter);
            tabQuery.Controls.Add(tabGenerat);
            tabQuery.Controls.Add(tabErgebnis);
            tabQuery.Location = new Point(12, 39);
            tabQuery.Name = "tabQuery";
            tabQuery.SelectedIndex = 0;
            tabQuery.Size = new Size(756, 470);
            tabQuery.TabIndex = 39;
            // 
            // tabAnfrage
            // 
            tabAnfrage.Controls.Add(_chkBoxNewFile);
            tabAnfrage.Controls.Add(_btnClearSQL);
            tabAnfrage.Controls.Add(_btnGenerate);
            tabAnfrage.Controls.Add(_btnSaveQuery);
            tabAnfrage.Controls.Add(label3);
            tabAnfrage.Controls.Add(_txtBeschreibung);
            tabAnfrage.Controls.Add(label2);
            tabAnfrage.Controls.Add(label1);
            tabAnfrage.Controls.Add(_cbStatements);
            tabAnfrage.Controls.Add(_txtUserInput);
            tabAnfrage.Controls.Add(tableLayoutPanel1);
            tabAnfrage.Controls.Add(_chkAbfrage);
            tabAnfrage.Controls.Add(_btnBereitstellen);
            tabAnfrage.Controls.Add(label5);
            tabAnfrage.Location = new Point(4, 22);
            tabAnfrage.Name = "tabAnfrage";
            tabAnfrage.Padding = new Padding(3);
            tabAnfrage.Size = new Size(485, 289);
            tabAnfrage.TabIndex = 0;
            tabAnfrage.Text = "Abfrage";
            tabAnfrage.UseVisualStyleBackColor = true;
            // 
            // _btnAbfrageEinlesen
            // 
            _btnAbfrageEinlesen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnAbfrageEinlesen.Image = ((Image)(resources.GetObject("openfolderHS")));
            _btnAbfrageEinlesen.Location = new Point(706, 16);
            _btnAbfrageEinlesen.Name = "_btnAbfrageEinlesen";
            _btnAbfrageEinlesen.Size = new Size(26, 23);
            _btnAbfrageEinlesen.TabIndex = 54;
            _btnAbfrageEinlesen.UseVisualStyleBackColor = true;
            _btnAbfrageEinlesen.Click += BtnAbfrageEinlesenClick;
            // 
            // _btnClearSQL
            // 
            _btnClearSQL.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnClearSQL.Enabled = false;
            _btnClearSQL.Image = ((Image)(resources.GetObject("DeleteHS")));
            _btnClearSQL.Location = new Point(91, 260);
            _btnClearSQL.Name = "_btnClearSQL";
            _btnClearSQL.Size = new Size(26, 23);
            _btnClearSQL.TabIndex = 53;
            _btnClearSQL.UseVisualStyleBackColor = true;
            _btnClearSQL.Click += BtnClearSqlClick;
            // 
            // _btnGenerate
            // 
            _btnGenerate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnGenerate.Enabled = false;
            _btnGenerate.Image = ((Image)(resources.GetObject("FillRightHS")));
            _btnGenerate.Location = new Point(444, 260);
            _btnGenerate.Name = "_btnGenerate";
            _btnGenerate.Size = new Size(26, 23);
            _btnGenerate.TabIndex = 52;
            _btnGenerate.UseVisualStyleBackColor = true;
            _btnGenerate.Click += BtnGenerateClick;
            // 
            // _btnSaveQuery
            // 
            _btnSaveQuery.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnSaveQuery.Enabled = false;
            _btnSaveQuery.Image = ((Image)(resources.GetObject("saveHS")));
            _btnSaveQuery.Location = new Point(123, 260);
            _btnSaveQuery.Name = "_btnSaveQuery";
            _btnSaveQuery.Size = new Size(26, 23);
            _btnSaveQuery.TabIndex = 51;
            _btnSaveQuery.UseVisualStyleBackColor = true;
            _btnSaveQuery.Click += BtnSaveQueryClick;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(16, 104);
            label3.Name = "label3";
            label3.Size = new Size(28, 13);
            label3.TabIndex = 49;
            label3.Text = "SQL";
            // 
            // _txtBeschreibung
            // 
            _txtBeschreibung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtBeschreibung.Location = new Point(91, 44);
            _txtBeschreibung.Multiline = true;
            _txtBeschreibung.Name = "_txtBeschreibung";
            _txtBeschreibung.Size = new Size(379, 53);
            _txtBeschreibung.TabIndex = 2;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(16, 45);
            label2.Name = "label2";
            label2.Size = new Size(72, 13);
            label2.TabIndex = 47;
            label2.Text = "Beschreibung";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 19);
            label1.Name = "label1";
            label1.Size = new Size(69, 13);
            label1.TabIndex = 45;
            label1.Text = "Bezeichnung";
            // 
            // _cbStatements
            // 
            _cbStatements.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _cbStatements.FormattingEnabled = true;
            _cbStatements.Location = new Point(91, 15);
            _cbStatements.Name = "_cbStatements";
            _cbStatements.Size = new Size(290, 21);
            _cbStatements.Sorted = true;
            _cbStatements.TabIndex = 1;
            _cbStatements.SelectedIndexChanged += CbStatementsSelectedIndexChanged;
            _cbStatements.SelectedIndexChanging += CbStatementsSelectedIndexChanging;
            // 
            // tabParameter
            // 
            tabParameter.Controls.Add(_btnParameterEinsetzen);
            tabParameter.Controls.Add(lblParam9);
            tabParameter.Controls.Add(txtParam9);
            tabParameter.Controls.Add(lblParam8);
            tabParameter.Controls.Add(txtParam8);
            tabParameter.Controls.Add(lblParam7);
            tabParameter.Controls.Add(txtParam7);
            tabParameter.Controls.Add(lblParam6);
            tabParameter.Controls.Add(txtParam6);
            tabParameter.Controls.Add(lblParam5);
            tabParameter.Controls.Add(txtParam5);
            tabParameter.Controls.Add(lblParam4);
            tabParameter.Controls.Add(txtParam4);
            tabParameter.Controls.Add(lblParam3);
            tabParameter.Controls.Add(txtParam3);
            tabParameter.Controls.Add(lblParam2);
            tabParameter.Controls.Add(txtParam2);
            tabParameter.Controls.Add(lblParam1);
            tabParameter.Controls.Add(txtParam1);
            tabParameter.Controls.Add(_lblQueryBeschreibung);
            tabParameter.Controls.Add(btnClearParams);
            tabParameter.Controls.Add(tabBegriffe);
            tabParameter.Controls.Add(_lbPath);
            tabParameter.Location = new Point(4, 22);
            tabParameter.Name = "tabParameter";
            tabParameter.Padding = new Padding(5);
            tabParameter.Size = new Size(485, 289);
            tabParameter.TabIndex = 1;
            tabParameter.Text = "Parameter";
            tabParameter.UseVisualStyleBackColor = true;
            // 
            // _btnParameterEinsetzen
            // 
            _btnParameterEinsetzen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnParameterEinsetzen.Image = ((Image)(resources.GetObject("FillRightHS")));
            _btnParameterEinsetzen.Location = new Point(444, 260);
            _btnParameterEinsetzen.Name = "_btnParameterEinsetzen";
            _btnParameterEinsetzen.Size = new Size(26, 23);
            _btnParameterEinsetzen.TabIndex = 53;
            _btnParameterEinsetzen.UseVisualStyleBackColor = true;
            _btnParameterEinsetzen.Click += BtnParameterEinsetzenClick;
            // 
            // lblParam9
            // 
            lblParam9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam9.AutoSize = true;
            lblParam9.Location = new Point(8, 237);
            lblParam9.Name = "lblParam9";
            lblParam9.Padding = new Padding(1);
            lblParam9.Size = new Size(21, 15);
            lblParam9.TabIndex = 17;
            lblParam9.Text = "$9";
            lblParam9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam9
            // 
            txtParam9.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam9.Location = new Point(35, 234);
            txtParam9.Name = "txtParam9";
            txtParam9.Size = new Size(435, 20);
            txtParam9.TabIndex = 9;
            txtParam9.TextChanged += TxtParam9TextChanged;
            // 
            // lblParam8
            // 
            lblParam8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam8.AutoSize = true;
            lblParam8.Location = new Point(8, 209);
            lblParam8.Name = "lblParam8";
            lblParam8.Padding = new Padding(1);
            lblParam8.Size = new Size(21, 15);
            lblParam8.TabIndex = 15;
            lblParam8.Text = "$8";
            lblParam8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam8
            // 
            txtParam8.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam8.Location = new Point(35, 206);
            txtParam8.Name = "txtParam8";
            txtParam8.Size = new Size(435, 20);
            txtParam8.TabIndex = 8;
            txtParam8.TextChanged += TxtParam8TextChanged;
            // 
            // lblParam7
            // 
            lblParam7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam7.AutoSize = true;
            lblParam7.Location = new Point(8, 181);
            lblParam7.Name = "lblParam7";
            lblParam7.Padding = new Padding(1);
            lblParam7.Size = new Size(21, 15);
            lblParam7.TabIndex = 13;
            lblParam7.Text = "$7";
            lblParam7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam7
            // 
            txtParam7.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam7.Location = new Point(35, 178);
            txtParam7.Name = "txtParam7";
            txtParam7.Size = new Size(435, 20);
            txtParam7.TabIndex = 7;
            txtParam7.TextChanged += TxtParam7TextChanged;
            // 
            // lblParam6
            // 
            lblParam6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam6.AutoSize = true;
            lblParam6.Location = new Point(8, 153);
            lblParam6.Name = "lblParam6";
            lblParam6.Padding = new Padding(1);
            lblParam6.Size = new Size(21, 15);
            lblParam6.TabIndex = 11;
            lblParam6.Text = "$6";
            lblParam6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam6
            // 
            txtParam6.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam6.Location = new Point(35, 150);
            txtParam6.Name = "txtParam6";
            txtParam6.Size = new Size(435, 20);
            txtParam6.TabIndex = 6;
            txtParam6.TextChanged += TxtParam6TextChanged;
            // 
            // lblParam5
            // 
            lblParam5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam5.AutoSize = true;
            lblParam5.Location = new Point(8, 125);
            lblParam5.Name = "lblParam5";
            lblParam5.Padding = new Padding(1);
            lblParam5.Size = new Size(21, 15);
            lblParam5.TabIndex = 9;
            lblParam5.Text = "$5";
            lblParam5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam5
            // 
            txtParam5.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam5.Location = new Point(35, 122);
            txtParam5.Name = "txtParam5";
            txtParam5.Size = new Size(435, 20);
            txtParam5.TabIndex = 5;
            txtParam5.TextChanged += TxtParam5TextChanged;
            // 
            // lblParam4
            // 
            lblParam4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam4.AutoSize = true;
            lblParam4.Location = new Point(8, 97);
            lblParam4.Name = "lblParam4";
            lblParam4.Padding = new Padding(1);
            lblParam4.Size = new Size(21, 15);
            lblParam4.TabIndex = 7;
            lblParam4.Text = "$4";
            lblParam4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam4
            // 
            txtParam4.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam4.Location = new Point(35, 94);
            txtParam4.Name = "txtParam4";
            txtParam4.Size = new Size(435, 20);
            txtParam4.TabIndex = 4;
            txtParam4.TextChanged += TxtParam4TextChanged;
            // 
            // lblParam3
            // 
            lblParam3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam3.AutoSize = true;
            lblParam3.Location = new Point(8, 69);
            lblParam3.Name = "lblParam3";
            lblParam3.Padding = new Padding(1);
            lblParam3.Size = new Size(21, 15);
            lblParam3.TabIndex = 4;
            lblParam3.Text = "$3";
            lblParam3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam3
            // 
            txtParam3.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam3.Location = new Point(35, 66);
            txtParam3.Name = "txtParam3";
            txtParam3.Size = new Size(435, 20);
            txtParam3.TabIndex = 3;
            txtParam3.TextChanged += TxtParam3TextChanged;
            // 
            // lblParam2
            // 
            lblParam2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam2.AutoSize = true;
            lblParam2.Location = new Point(8, 41);
            lblParam2.Name = "lblParam2";
            lblParam2.Padding = new Padding(1);
            lblParam2.Size = new Size(21, 15);
            lblParam2.TabIndex = 2;
            lblParam2.Text = "$2";
            lblParam2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam2
            // 
            txtParam2.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam2.Location = new Point(35, 38);
            txtParam2.Name = "txtParam2";
            txtParam2.Size = new Size(435, 20);
            txtParam2.TabIndex = 2;
            txtParam2.TextChanged += TxtParam2TextChanged;
            // 
            // lblParam1
            // 
            lblParam1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam1.AutoSize = true;
            lblParam1.Location = new Point(8, 13);
            lblParam1.Name = "lblParam1";
            lblParam1.Padding = new Padding(1);
            lblParam1.Size = new Size(21, 15);
            lblParam1.TabIndex = 0;
            lblParam1.Text = "$1";
            lblParam1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam1
            // 
            txtParam1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            txtParam1.Location = new Point(35, 10);
            txtParam1.Name = "txtParam1";
            txtParam1.Size = new Size(435, 20);
            txtParam1.TabIndex = 1;
            txtParam1.TextChanged += TxtParam1TextChanged;
            // 
            // tabGenerat
            // 
            tabGenerat.Controls.Add(_btnExecute);
            tabGenerat.Controls.Add(_btnCopy);
            tabGenerat.Controls.Add(txtAnfrage);
            tabGenerat.Controls.Add(_chkKeepMarks);
            tabGenerat.Controls.Add(_btnNeueParameterEingeben);
            tabGenerat.Location = new Point(4, 22);
            tabGenerat.Name = "tabGenerat";
            tabGenerat.Size = new Size(485, 289);
            tabGenerat.TabIndex = 2;
            tabGenerat.Text = "Ausführen";
            tabGenerat.UseVisualStyleBackColor = true;
            // 
            // _btnExecute
            // 
            _btnExecute.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnExecute.Enabled = false;
            _btnExecute.Image = ((Image)(resources.GetObject("FillRightHS")));
            _btnExecute.Location = new Point(444, 260);
            _btnExecute.Name = "_btnExecute";
            _btnExecute.Size = new Size(26, 23);
            _btnExecute.TabIndex = 54;
            _btnExecute.UseVisualStyleBackColor = true;
            _btnExecute.Click += BtnExecuteClick;
            // 
            // _btnCopy
            // 
            _btnCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnCopy.Cursor = Cursors.Hand;
            _btnCopy.Enabled = false;
            _btnCopy.Image = ((Image)(resources.GetObject("_btnCopy.Image")));
            _btnCopy.Location = new Point(454, 7);
            _btnCopy.Name = "_btnCopy";
            _btnCopy.Size = new Size(26, 23);
            _btnCopy.TabIndex = 41;
            _btnCopy.Click += BntCopyClick;
            // 
            // _btnRefreshMarked
            // 
            _btnRefreshMarked.Cursor = Cursors.Hand;
            _btnRefreshMarked.Image = ((Image)(resources.GetObject("_btnRefreshMarked.Image")));
            _btnRefreshMarked.Location = new Point(12, 12);
            _btnRefreshMarked.Name = "_btnRefreshMarked";
            _btnRefreshMarked.Size = new Size(26, 23);
            _btnRefreshMarked.TabIndex = 40;
            _btnRefreshMarked.Click += BtnRefreshMarkedClick;
            // 
            // _btnAbout
            // 
            _btnAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnAbout.Cursor = Cursors.Hand;
            _btnAbout.Image = ((Image)(resources.GetObject("_btnAbout.Image")));
            _btnAbout.Location = new Point(738, 8);
            _btnAbout.Name = "_btnAbout";
            _btnAbout.Size = new Size(26, 23);
            _btnAbout.TabIndex = 34;
            _btnAbout.Click += BtnAboutClick;
            // 
            // _chkBoxNewFile
            // 
            _chkBoxNewFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkBoxNewFile.AutoSize = true;
            _chkBoxNewFile.Location = new Point(155, 264);
            _chkBoxNewFile.Name = "_chkBoxNewFile";
            _chkBoxNewFile.Size = new Size(110, 17);
            _chkBoxNewFile.TabIndex = 55;
            _chkBoxNewFile.Text = "Speichern unter...";
            _chkBoxNewFile.UseVisualStyleBackColor = true;
            _chkBoxNewFile.CheckedChanged += ChkBoxNewFileCheckedChanged;
            // 
            // tabOverview
            // 
            tabOverview.Controls.Add(tabPageQuery);
            tabOverview.Controls.Add(tabPageGrafical);
            tabOverview.Dock = DockStyle.Fill;
            tabOverview.Location = new Point(0, 0);
            tabOverview.Name = "tabOverview";
            tabOverview.SelectedIndex = 0;
            tabOverview.Size = new Size(780, 578);
            tabOverview.TabIndex = 0;
            // 
            // tabPageQuery
            // 
            tabPageQuery.Controls.Add(_btnClose);
            tabPageQuery.Location = new Point(4, 22);
            tabPageQuery.Name = "tabPageQuery";
            tabPageQuery.Size = new Size(772, 552);
            tabPageQuery.TabIndex = 0;
            tabPageQuery.Text = "Abfrage";
            tabPageQuery.UseVisualStyleBackColor = true;
            // 
            // tabPageGrafical
            // 
            tabPageGrafical.Controls.Add(panelDialog);
            tabPageGrafical.Location = new Point(4, 22);
            tabPageGrafical.Name = "tabPageGrafical";
            tabPageGrafical.Size = new Size(772, 552);
            tabPageGrafical.TabIndex = 1;
            tabPageGrafical.Text = "Grafische Analyse";
            tabPageGrafical.UseVisualStyleBackColor = true;
            // 
            // panelDialog
            // 
            panelDialog.Dock = DockStyle.Fill;
            panelDialog.Location = new Point(0, 0);
            panelDialog.Name = "panelDialog";
            panelDialog.Size = new Size(772, 552);
            panelDialog.TabIndex = 0;
            // 
            // _btnClose
            // 
            _btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClose.Location = new Point(680, 518);
            _btnClose.Name = "_btnClose";
            _btnClose.Size = new Size(84, 23);
            _btnClose.TabIndex = 41;
            _btnClose.Text = "Beenden";
            _btnClose.UseVisualStyleBackColor = true;
            _btnClose.Click += BtnCloseClick;
            // 
            // tabEinlesen
            // 
            tabEinlesen.Controls.Add(_btnAbfrageEinlesen);
            tabEinlesen.Controls.Add(groupBox2);
            tabEinlesen.Controls.Add(panel2);
            tabEinlesen.Location = new Point(4, 22);
            tabEinlesen.Name = "tabEinlesen";
            tabEinlesen.Padding = new Padding(3);
            tabEinlesen.Size = new Size(748, 444);
            tabEinlesen.TabIndex = 3;
            tabEinlesen.Text = "Einlesen";
            tabEinlesen.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(radioButtonUseLocalFile);
            groupBox2.Controls.Add(radioButtonUseRemoteFile);
            groupBox2.Controls.Add(groupRemoteFileAccessParameters);
            groupBox2.Location = new Point(6, 6);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(690, 380);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Abfragedatei einlesen";
            // 
            // radioButtonUseLocalFile
            // 
            radioButtonUseLocalFile.AutoSize = true;
            radioButtonUseLocalFile.Location = new Point(15, 20);
            radioButtonUseLocalFile.Name = "radioButtonUseLocalFile";
            radioButtonUseLocalFile.Size = new Size(200, 17);
            radioButtonUseLocalFile.TabIndex = 0;
            radioButtonUseLocalFile.Text = "Lokale Abfragedatei (.pql) öffnen";
            radioButtonUseLocalFile.UseVisualStyleBackColor = true;
            // 
            // radioButtonUseRemoteFile
            // 
            radioButtonUseRemoteFile.AutoSize = true;
            radioButtonUseRemoteFile.Location = new Point(15, 43);
            radioButtonUseRemoteFile.Name = "radioButtonUseRemoteFile";
            radioButtonUseRemoteFile.Size = new Size(250, 17);
            radioButtonUseRemoteFile.TabIndex = 1;
            radioButtonUseRemoteFile.Text = "Abfrage vom mivenia Server laden";
            radioButtonUseRemoteFile.UseVisualStyleBackColor = true;
            // 
            // groupRemoteFileAccessParameters
            // 
            groupRemoteFileAccessParameters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupRemoteFileAccessParameters.Controls.Add(lblCountSDs);
            groupRemoteFileAccessParameters.Controls.Add(lblCountCurrentView);
            groupRemoteFileAccessParameters.Controls.Add(_btnRefreshClient);
            groupRemoteFileAccessParameters.Controls.Add(_btnFilter);
            groupRemoteFileAccessParameters.Controls.Add(_panelFilterWarning);
            groupRemoteFileAccessParameters.Controls.Add(_btnSucheBegriff);
            groupRemoteFileAccessParameters.Controls.Add(_panelSuchBegriffWarning);
            groupRemoteFileAccessParameters.Controls.Add(dataGridView1);
            groupRemoteFileAccessParameters.Location = new Point(11, 68);
            groupRemoteFileAccessParameters.Name = "groupRemoteFileAccessParameters";
            groupRemoteFileAccessParameters.Size = new Size(668, 302);
            groupRemoteFileAccessParameters.TabIndex = 2;
            groupRemoteFileAccessParameters.TabStop = false;
            // 
            // lblCountSDs
            // 
            lblCountSDs.AutoSize = true;
            lblCountSDs.Location = new Point(10, 22);
            lblCountSDs.Name = "lblCountSDs";
            lblCountSDs.Size = new Size(0, 13);
            lblCountSDs.TabIndex = 0;
            // 
            // lblCountCurrentView
            // 
            lblCountCurrentView.AutoSize = true;
            lblCountCurrentView.Location = new Point(330, 22);
            lblCountCurrentView.Name = "lblCountCurrentView";
            lblCountCurrentView.Size = new Size(0, 13);
            lblCountCurrentView.TabIndex = 1;
            // 
            // _btnRefreshClient
            // 
            _btnRefreshClient.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnRefreshClient.Cursor = Cursors.Hand;
            _btnRefreshClient.Image = ((Image)(resources.GetObject("_btnRefreshClient.Image")));
            _btnRefreshClient.Location = new Point(578, 20);
            _btnRefreshClient.Name = "_btnRefreshClient";
            _btnRefreshClient.Size = new Size(16, 16);
            _btnRefreshClient.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnRefreshClient.TabIndex = 2;
            _btnRefreshClient.TabStop = false;
            _btnRefreshClient.Click += BtnRefreshClientClick;
            // 
            // _btnFilter
            // 
            _btnFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnFilter.Cursor = Cursors.Hand;
            _btnFilter.Image = ((Image)(resources.GetObject("_btnFilter.Image")));
            _btnFilter.Location = new Point(608, 20);
            _btnFilter.Name = "_btnFilter";
            _btnFilter.Size = new Size(16, 16);
            _btnFilter.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnFilter.TabIndex = 3;
            _btnFilter.TabStop = false;
            _btnFilter.Click += BtnFilterClick;
            // 
            // _panelFilterWarning
            // 
            _panelFilterWarning.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _panelFilterWarning.BackColor = Color.LightSteelBlue;
            _panelFilterWarning.Location = new Point(605, 17);
            _panelFilterWarning.Name = "_panelFilterWarning";
            _panelFilterWarning.Size = new Size(22, 22);
            _panelFilterWarning.TabIndex = 4;
            _panelFilterWarning.Visible = false;
            // 
            // _btnSucheBegriff
            // 
            _btnSucheBegriff.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnSucheBegriff.Cursor = Cursors.Hand;
            _btnSucheBegriff.Image = ((Image)(resources.GetObject("_btnSucheBegriff.Image")));
            _btnSucheBegriff.Location = new Point(638, 20);
            _btnSucheBegriff.Name = "_btnSucheBegriff";
            _btnSucheBegriff.Size = new Size(16, 16);
            _btnSucheBegriff.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnSucheBegriff.TabIndex = 5;
            _btnSucheBegriff.TabStop = false;
            _btnSucheBegriff.Click += BtnSucheBegriffClick;
            // 
            // _panelSuchBegriffWarning
            // 
            _panelSuchBegriffWarning.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _panelSuchBegriffWarning.BackColor = Color.LightSteelBlue;
            _panelSuchBegriffWarning.Location = new Point(635, 17);
            _panelSuchBegriffWarning.Name = "_panelSuchBegriffWarning";
            _panelSuchBegriffWarning.Size = new Size(22, 22);
            _panelSuchBegriffWarning.TabIndex = 6;
            _panelSuchBegriffWarning.Visible = false;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            descriptionDataGridViewTextBoxColumn,
            Column1,
            authorDataGridViewTextBoxColumn,
            datePublishedDataGridViewTextBoxColumn,
            Column2});
            dataGridView1.Location = new Point(10, 45);
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Size = new Size(648, 247);
            dataGridView1.TabIndex = 7;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            descriptionDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            descriptionDataGridViewTextBoxColumn.HeaderText = "Beschreibung";
            descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Column1
            // 
            Column1.DataPropertyName = "Attribut";
            Column1.HeaderText = "Attribute";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // authorDataGridViewTextBoxColumn
            // 
            authorDataGridViewTextBoxColumn.DataPropertyName = "Author";
            authorDataGridViewTextBoxColumn.HeaderText = "Autor";
            authorDataGridViewTextBoxColumn.Name = "authorDataGridViewTextBoxColumn";
            authorDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // datePublishedDataGridViewTextBoxColumn
            // 
            datePublishedDataGridViewTextBoxColumn.DataPropertyName = "DatePublished";
            datePublishedDataGridViewTextBoxColumn.HeaderText = "Datum";
            datePublishedDataGridViewTextBoxColumn.Name = "datePublishedDataGridViewTextBoxColumn";
            datePublishedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Column2
            // 
            Column2.DataPropertyName = "DateiName";
            Column2.HeaderText = "Datei";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            // 
            // structureQueryFileInfoBindingSource
            // 
            structureQueryFileInfoBindingSource.DataSource = typeof(StructureQueryFileInfo);
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            panel2.Controls.Add(label10);
            panel2.Controls.Add(_linkPixaWebseiteQuery);
            panel2.Controls.Add(label11);
            panel2.Controls.Add(linkLabelQuery);
            panel2.Controls.Add(label12);
            panel2.Controls.Add(_linkPixaForumQuery);
            panel2.Controls.Add(label13);
            panel2.Location = new Point(6, 392);
            panel2.Name = "panel2";
            panel2.Size = new Size(690, 44);
            panel2.TabIndex = 1;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(3, 4);
            label10.Name = "label10";
            label10.Size = new Size(140, 13);
            label10.TabIndex = 0;
            label10.Text = "Weitere Abfragen finden Sie";
            // 
            // _linkPixaWebseiteQuery
            // 
            _linkPixaWebseiteQuery.AutoSize = true;
            _linkPixaWebseiteQuery.Location = new Point(150, 4);
            _linkPixaWebseiteQuery.Name = "_linkPixaWebseiteQuery";
            _linkPixaWebseiteQuery.Size = new Size(110, 13);
            _linkPixaWebseiteQuery.TabIndex = 1;
            _linkPixaWebseiteQuery.TabStop = true;
            _linkPixaWebseiteQuery.Text = "auf der mivenia Webseite";
            _linkPixaWebseiteQuery.LinkClicked += LinkPixaWebseiteQueryLinkClicked;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(300, 4);
            label11.Name = "label11";
            label11.Size = new Size(30, 13);
            label11.TabIndex = 2;
            label11.Text = "unter";
            // 
            // linkLabelQuery
            // 
            linkLabelQuery.AutoSize = true;
            linkLabelQuery.Location = new Point(340, 4);
            linkLabelQuery.Name = "linkLabelQuery";
            linkLabelQuery.Size = new Size(80, 13);
            linkLabelQuery.TabIndex = 3;
            linkLabelQuery.TabStop = true;
            linkLabelQuery.Text = "mivenia Query";
            linkLabelQuery.LinkClicked += LinkLabelQueryLinkClicked;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(3, 24);
            label12.Name = "label12";
            label12.Size = new Size(140, 13);
            label12.TabIndex = 4;
            label12.Text = "Fragen und Anregungen im";
            // 
            // _linkPixaForumQuery
            // 
            _linkPixaForumQuery.AutoSize = true;
            _linkPixaForumQuery.Location = new Point(150, 24);
            _linkPixaForumQuery.Name = "_linkPixaForumQuery";
            _linkPixaForumQuery.Size = new Size(100, 13);
            _linkPixaForumQuery.TabIndex = 5;
            _linkPixaForumQuery.TabStop = true;
            _linkPixaForumQuery.Text = "mivenia Anwenderforum";
            _linkPixaForumQuery.LinkClicked += LinkPixaForumQueryLinkClicked;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(300, 24);
            label13.Name = "label13";
            label13.Size = new Size(10, 13);
            label13.TabIndex = 6;
            label13.Text = ".";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(_btnNewQuery, 0, 0);
            tableLayoutPanel1.Controls.Add(_btnAddQuery, 1, 0);
            tableLayoutPanel1.Location = new Point(388, 11);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(84, 30);
            tableLayoutPanel1.TabIndex = 56;
            // 
            // _btnNewQuery
            // 
            _btnNewQuery.Image = ((Image)(resources.GetObject("_btnNewQuery.Image")));
            _btnNewQuery.Name = "_btnNewQuery";
            _btnNewQuery.Size = new Size(26, 23);
            _btnNewQuery.TabIndex = 0;
            _btnNewQuery.UseVisualStyleBackColor = true;
            _btnNewQuery.Click += BtnNewQueryClick;
            // 
            // _btnAddQuery
            // 
            _btnAddQuery.Image = ((Image)(resources.GetObject("_btnAddQuery.Image")));
            _btnAddQuery.Name = "_btnAddQuery";
            _btnAddQuery.Size = new Size(26, 23);
            _btnAddQuery.TabIndex = 1;
            _btnAddQuery.UseVisualStyleBackColor = true;
            _btnAddQuery.Click += BtnAddQueryClick;
            // 
            // _chkAbfrage
            // 
            _chkAbfrage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkAbfrage.AutoSize = true;
            _chkAbfrage.Location = new Point(280, 264);
            _chkAbfrage.Name = "_chkAbfrage";
            _chkAbfrage.Size = new Size(120, 17);
            _chkAbfrage.TabIndex = 57;
            _chkAbfrage.Text = "Bilder markieren";
            _chkAbfrage.UseVisualStyleBackColor = true;
            _chkAbfrage.CheckedChanged += ChkAbfrageCheckedChanged;
            // 
            // _btnBereitstellen
            // 
            _btnBereitstellen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnBereitstellen.Enabled = false;
            _btnBereitstellen.Location = new Point(330, 260);
            _btnBereitstellen.Name = "_btnBereitstellen";
            _btnBereitstellen.Size = new Size(108, 23);
            _btnBereitstellen.TabIndex = 58;
            _btnBereitstellen.Text = "Bereitstellen";
            _btnBereitstellen.UseVisualStyleBackColor = true;
            _btnBereitstellen.Click += BtnBereitstellenClick;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(16, 75);
            label5.Name = "label5";
            label5.Size = new Size(60, 13);
            label5.TabIndex = 59;
            label5.Text = "Strg+Enter:\r\nausführen";
            // 
            // _lblQueryBeschreibung
            // 
            _lblQueryBeschreibung.Location = new Point(8, 262);
            _lblQueryBeschreibung.Name = "_lblQueryBeschreibung";
            _lblQueryBeschreibung.Size = new Size(462, 60);
            _lblQueryBeschreibung.TabIndex = 54;
            // 
            // btnClearParams
            // 
            btnClearParams.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClearParams.Image = ((Image)(resources.GetObject("DeleteHS")));
            btnClearParams.Location = new Point(35, 260);
            btnClearParams.Name = "btnClearParams";
            btnClearParams.Size = new Size(26, 23);
            btnClearParams.TabIndex = 55;
            btnClearParams.UseVisualStyleBackColor = true;
            btnClearParams.Click += BtnClearParamsClick;
            // 
            // _btnNeueParameterEingeben
            // 
            _btnNeueParameterEingeben.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnNeueParameterEingeben.Location = new Point(260, 260);
            _btnNeueParameterEingeben.Name = "_btnNeueParameterEingeben";
            _btnNeueParameterEingeben.Size = new Size(150, 23);
            _btnNeueParameterEingeben.TabIndex = 56;
            _btnNeueParameterEingeben.Text = "Neue Parameter eingeben";
            _btnNeueParameterEingeben.UseVisualStyleBackColor = true;
            _btnNeueParameterEingeben.Click += Button1Click;
            // 
            // tabBegriffe
            // 
            tabBegriffe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            tabBegriffe.Controls.Add(tabSchlagworte);
            tabBegriffe.Controls.Add(tabKategorien);
            tabBegriffe.Controls.Add(tabOrte);
            tabBegriffe.Controls.Add(tabPersonen);
            tabBegriffe.ImageList = imageList1;
            tabBegriffe.Location = new Point(217, 8);
            tabBegriffe.Name = "tabBegriffe";
            tabBegriffe.SelectedIndex = 0;
            tabBegriffe.Size = new Size(260, 230);
            tabBegriffe.TabIndex = 57;
            // 
            // _lbPath
            // 
            _lbPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _lbPath.Location = new Point(217, 242);
            _lbPath.Name = "_lbPath";
            _lbPath.Size = new Size(260, 13);
            _lbPath.TabIndex = 58;
            // 
            // tabSchlagworte
            // 
            tabSchlagworte.Controls.Add(_tvWorte);
            tabSchlagworte.Controls.Add(txtFindWort);
            tabSchlagworte.Location = new Point(4, 22);
            tabSchlagworte.Name = "tabSchlagworte";
            tabSchlagworte.Size = new Size(252, 204);
            tabSchlagworte.TabIndex = 0;
            tabSchlagworte.Text = "Schlagworte";
            tabSchlagworte.UseVisualStyleBackColor = true;
            // 
            // _tvWorte
            // 
            _tvWorte.Dock = DockStyle.Fill;
            _tvWorte.HideSelection = false;
            _tvWorte.Name = "_tvWorte";
            _tvWorte.TabIndex = 1;
            // 
            // txtFindWort
            // 
            txtFindWort.Dock = DockStyle.Top;
            txtFindWort.Name = "txtFindWort";
            txtFindWort.TabIndex = 0;
            txtFindWort.TextChanged += TxtFindWortTextChanged;
            // 
            // tabKategorien
            // 
            tabKategorien.Controls.Add(_tvKategorien);
            tabKategorien.Controls.Add(txtFindKategorie);
            tabKategorien.Location = new Point(4, 22);
            tabKategorien.Name = "tabKategorien";
            tabKategorien.Size = new Size(252, 204);
            tabKategorien.TabIndex = 1;
            tabKategorien.Text = "Kategorien";
            tabKategorien.UseVisualStyleBackColor = true;
            // 
            // _tvKategorien
            // 
            _tvKategorien.Dock = DockStyle.Fill;
            _tvKategorien.HideSelection = false;
            _tvKategorien.Name = "_tvKategorien";
            _tvKategorien.TabIndex = 1;
            // 
            // txtFindKategorie
            // 
            txtFindKategorie.Dock = DockStyle.Top;
            txtFindKategorie.Name = "txtFindKategorie";
            txtFindKategorie.TabIndex = 0;
            txtFindKategorie.TextChanged += TxtFindKategorieTextChanged;
            // 
            // tabOrte
            // 
            tabOrte.Controls.Add(_tvOrte);
            tabOrte.Controls.Add(txtFindOrt);
            tabOrte.Location = new Point(4, 22);
            tabOrte.Name = "tabOrte";
            tabOrte.Size = new Size(252, 204);
            tabOrte.TabIndex = 2;
            tabOrte.Text = "Orte";
            tabOrte.UseVisualStyleBackColor = true;
            // 
            // _tvOrte
            // 
            _tvOrte.Dock = DockStyle.Fill;
            _tvOrte.HideSelection = false;
            _tvOrte.Name = "_tvOrte";
            _tvOrte.TabIndex = 1;
            // 
            // txtFindOrt
            // 
            txtFindOrt.Dock = DockStyle.Top;
            txtFindOrt.Name = "txtFindOrt";
            txtFindOrt.TabIndex = 0;
            txtFindOrt.TextChanged += TxtFindOrtTextChanged;
            // 
            // tabPersonen
            // 
            tabPersonen.Controls.Add(_tvPersonen);
            tabPersonen.Controls.Add(txtFindPerson);
            tabPersonen.Location = new Point(4, 22);
            tabPersonen.Name = "tabPersonen";
            tabPersonen.Size = new Size(252, 204);
            tabPersonen.TabIndex = 3;
            tabPersonen.Text = "Personen";
            tabPersonen.UseVisualStyleBackColor = true;
            // 
            // _tvPersonen
            // 
            _tvPersonen.Dock = DockStyle.Fill;
            _tvPersonen.HideSelection = false;
            _tvPersonen.Name = "_tvPersonen";
            _tvPersonen.TabIndex = 1;
            // 
            // txtFindPerson
            // 
            txtFindPerson.Dock = DockStyle.Top;
            txtFindPerson.Name = "txtFindPerson";
            txtFindPerson.TabIndex = 0;
            txtFindPerson.TextChanged += TxtFindPersonTextChanged;
            // 
            // tabErgebnis
            // 
            tabErgebnis.Controls.Add(label6);
            tabErgebnis.Controls.Add(_txtResult);
            tabErgebnis.Controls.Add(_btnClearResults);
            tabErgebnis.Controls.Add(_btnExportResult);
            tabErgebnis.Controls.Add(_btnClearMarks);
            tabErgebnis.Location = new Point(4, 22);
            tabErgebnis.Name = "tabErgebnis";
            tabErgebnis.Size = new Size(748, 444);
            tabErgebnis.TabIndex = 4;
            tabErgebnis.Text = "Ergebnis";
            tabErgebnis.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(16, 14);
            label6.Name = "label6";
            label6.Size = new Size(60, 13);
            label6.TabIndex = 0;
            label6.Text = "Ergebnisse";
            // 
            // _txtResult
            // 
            _txtResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtResult.Location = new Point(16, 36);
            _txtResult.Multiline = true;
            _txtResult.Name = "_txtResult";
            _txtResult.ReadOnly = true;
            _txtResult.ScrollBars = ScrollBars.Both;
            _txtResult.Size = new Size(716, 368);
            _txtResult.TabIndex = 1;
            _txtResult.WordWrap = false;
            // 
            // _btnClearResults
            // 
            _btnClearResults.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnClearResults.Image = ((Image)(resources.GetObject("DeleteHS")));
            _btnClearResults.Location = new Point(16, 412);
            _btnClearResults.Name = "_btnClearResults";
            _btnClearResults.Size = new Size(26, 23);
            _btnClearResults.TabIndex = 2;
            _btnClearResults.UseVisualStyleBackColor = true;
            _btnClearResults.Click += BtnClearResultsClick;
            // 
            // _btnExportResult
            // 
            _btnExportResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnExportResult.Image = ((Image)(resources.GetObject("saveHS")));
            _btnExportResult.Location = new Point(48, 412);
            _btnExportResult.Name = "_btnExportResult";
            _btnExportResult.Size = new Size(26, 23);
            _btnExportResult.TabIndex = 3;
            _btnExportResult.UseVisualStyleBackColor = true;
            _btnExportResult.Click += BtnExportResultClick;
            // 
            // _btnClearMarks
            // 
            _btnClearMarks.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnClearMarks.Location = new Point(582, 412);
            _btnClearMarks.Name = "_btnClearMarks";
            _btnClearMarks.Size = new Size(150, 23);
            _btnClearMarks.TabIndex = 4;
            _btnClearMarks.Text = "Markierungen entfernen";
            _btnClearMarks.UseVisualStyleBackColor = true;
            _btnClearMarks.Click += BtnClearMarksClick;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] {
            _statusLabel,
            _tsSpacer,
            _tsFile,
            toolStripStatusLabel1,
            _tsMarkiert,
            tsSpacer2,
            tsNetworkConnected,
            tsNetworkDisconnected,
            tsStateOK,
            tsStateWarning,
            tsStateError,
            tsDiagnose,
            tsDiagnoseWarning,
            tsDiagnoseError,
            toolbarButtonMessagebox});
            statusStrip1.Location = new Point(0, 578);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(780, 22);
            statusStrip1.TabIndex = 1;
            // 
            // _statusLabel
            // 
            _statusLabel.Name = "_statusLabel";
            // 
            // _tsSpacer
            // 
            _tsSpacer.Name = "_tsSpacer";
            _tsSpacer.Spring = true;
            // 
            // _tsFile
            // 
            _tsFile.Name = "_tsFile";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Text = "|";
            // 
            // _tsMarkiert
            // 
            _tsMarkiert.Name = "_tsMarkiert";
            // 
            // tsSpacer2
            // 
            tsSpacer2.Name = "tsSpacer2";
            tsSpacer2.Text = "|";
            // 
            // tsNetworkConnected
            // 
            tsNetworkConnected.Image = ((Image)(resources.GetObject("tsNetworkConnected.Image")));
            tsNetworkConnected.Name = "tsNetworkConnected";
            tsNetworkConnected.ToolTipText = "Online";
            // 
            // tsNetworkDisconnected
            // 
            tsNetworkDisconnected.Image = ((Image)(resources.GetObject("tsNetworkDisconnected.Image")));
            tsNetworkDisconnected.Name = "tsNetworkDisconnected";
            tsNetworkDisconnected.ToolTipText = "Offline";
            // 
            // tsStateOK
            // 
            tsStateOK.Image = ((Image)(resources.GetObject("tsStateOK.Image")));
            tsStateOK.Name = "tsStateOK";
            tsStateOK.Click += TsStateOkClick;
            // 
            // tsStateWarning
            // 
            tsStateWarning.Image = ((Image)(resources.GetObject("tsStateWarning.Image")));
            tsStateWarning.Name = "tsStateWarning";
            tsStateWarning.Click += TsStateWarningClick;
            // 
            // tsStateError
            // 
            tsStateError.Image = ((Image)(resources.GetObject("tsStateError.Image")));
            tsStateError.Name = "tsStateError";
            tsStateError.Click += TsStateErrorClick;
            // 
            // tsDiagnose
            // 
            tsDiagnose.Image = ((Image)(resources.GetObject("tsDiagnose.Image")));
            tsDiagnose.Name = "tsDiagnose";
            tsDiagnose.ToolTipText = "Diagnose eingeschaltet";
            tsDiagnose.Visible = false;
            tsDiagnose.Click += TsDiagnoseClick;
            // 
            // tsDiagnoseWarning
            // 
            tsDiagnoseWarning.Image = ((Image)(resources.GetObject("tsDiagnoseWarning.Image")));
            tsDiagnoseWarning.Name = "tsDiagnoseWarning";
            tsDiagnoseWarning.ToolTipText = "Diagnose mit Warnungen";
            tsDiagnoseWarning.Visible = false;
            tsDiagnoseWarning.Click += TsDiagnoseWarningClick;
            // 
            // tsDiagnoseError
            // 
            tsDiagnoseError.Image = ((Image)(resources.GetObject("tsDiagnoseError.Image")));
            tsDiagnoseError.Name = "tsDiagnoseError";
            tsDiagnoseError.ToolTipText = "Diagnose mit Fehlern";
            tsDiagnoseError.Visible = false;
            tsDiagnoseError.Click += TsDiagnoseErrorClick;
            // 
            // toolbarButtonMessagebox
            // 
            // Mono keeps the zero width of an AutoSize status item that was hidden at the first layout.
            toolbarButtonMessagebox.AutoSize = false;
            toolbarButtonMessagebox.Size = new Size(16, 17);
            toolbarButtonMessagebox.Image = ((Image)(resources.GetObject("toolbarButtonMessagebox.Image")));
            toolbarButtonMessagebox.Name = "toolbarButtonMessagebox";
            toolbarButtonMessagebox.Visible = false;
            toolbarButtonMessagebox.Click += OnToolbarButtonMessageboxClick;
            // 
            // DlgQuery
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(780, 600);
            tabPageQuery.Controls.Add(_btnRefreshMarked);
            tabPageQuery.Controls.Add(_btnAbout);
            tabPageQuery.Controls.Add(tabQuery);
            Controls.Add(tabOverview);
            Controls.Add(statusStrip1);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(700, 560);
            Name = "DlgQuery";
            Text = "mivenia Query";
            tabQuery.ResumeLayout(false);
            tabAnfrage.ResumeLayout(false);
            tabAnfrage.PerformLayout();
            tabParameter.ResumeLayout(false);
            tabParameter.PerformLayout();
            tabGenerat.ResumeLayout(false);
            tabGenerat.PerformLayout();
            tabOverview.ResumeLayout(false);
            tabPageQuery.ResumeLayout(false);
            tabPageGrafical.ResumeLayout(false);
            tabEinlesen.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupRemoteFileAccessParameters.ResumeLayout(false);
            groupRemoteFileAccessParameters.PerformLayout();
            ((ISupportInitialize)(_btnRefreshClient)).EndInit();
            ((ISupportInitialize)(_btnFilter)).EndInit();
            ((ISupportInitialize)(_btnSucheBegriff)).EndInit();
            ((ISupportInitialize)(dataGridView1)).EndInit();
            ((ISupportInitialize)(structureQueryFileInfoBindingSource)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tabBegriffe.ResumeLayout(false);
            tabSchlagworte.ResumeLayout(false);
            tabSchlagworte.PerformLayout();
            tabKategorien.ResumeLayout(false);
            tabKategorien.PerformLayout();
            tabOrte.ResumeLayout(false);
            tabOrte.PerformLayout();
            tabPersonen.ResumeLayout(false);
            tabPersonen.PerformLayout();
            tabErgebnis.ResumeLayout(false);
            tabErgebnis.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }


        #endregion
    }
}
