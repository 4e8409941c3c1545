#pragma warning disable 1591

namespace com.mivenia.thesaurus.dialogs
{
    partial class DlgThesaurus
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgThesaurus));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this._treeData = new System.Windows.Forms.TreeView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageReadData = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._checkHinzuladen = new System.Windows.Forms.CheckBox();
            this.radioButtonUseRemoteFile = new System.Windows.Forms.RadioButton();
            this.radioButtonUseLocalFile = new System.Windows.Forms.RadioButton();
            this.groupLocalFileAccessParameters = new System.Windows.Forms.GroupBox();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.groupRemoteFileAccessParameters = new System.Windows.Forms.GroupBox();
            this.lblCountCurrentView = new System.Windows.Forms.Label();
            this.lblCountSDs = new System.Windows.Forms.Label();
            this.btnRefreshClient = new System.Windows.Forms.PictureBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Kategorie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.countItemsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.authorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datePublishedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.structureFileInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnFilter = new System.Windows.Forms.PictureBox();
            this._panelFilterWarning = new System.Windows.Forms.Panel();
            this._btnSucheBegriff = new System.Windows.Forms.PictureBox();
            this._panelSuchBegriffWarning = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._linkPixaWebseiteThesaurus = new System.Windows.Forms.LinkLabel();
            this._linkPixaForumThesaurus = new System.Windows.Forms.LinkLabel();
            this.linkLabelThesaurus = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPageTree = new System.Windows.Forms.TabPage();
            this._lblKeineDaten = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._treeData_2 = new System.Windows.Forms.TreeView();
            this.tabPageText = new System.Windows.Forms.TabPage();
            this._lblNullSelektion = new System.Windows.Forms.Label();
            this._lstBoxSelectedItems = new System.Windows.Forms.ListBox();
            this._lstBoxAllItems = new System.Windows.Forms.ListBox();
            this.tabPageImportParameters = new System.Windows.Forms.TabPage();
            this._lblSelectd = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.radio_Synonym_Schlagwort = new System.Windows.Forms.RadioButton();
            this.radio_Synonym_Ort = new System.Windows.Forms.RadioButton();
            this.radio_Synonym_Kategorie = new System.Windows.Forms.RadioButton();
            this.radio_Import_Ortbaum = new System.Windows.Forms.RadioButton();
            this.radio_Import_Kategoriebaum = new System.Windows.Forms.RadioButton();
            this.radio_Import_Schlagwortbaum = new System.Windows.Forms.RadioButton();
            this._imgSchlagwortbaum = new System.Windows.Forms.PictureBox();
            this._imgKetegorieSynonym = new System.Windows.Forms.PictureBox();
            this._imgOrtSynonym = new System.Windows.Forms.PictureBox();
            this._imgSchlagwortSynonym = new System.Windows.Forms.PictureBox();
            this._imgOrtbaum = new System.Windows.Forms.PictureBox();
            this._imgKategoriebaum = new System.Windows.Forms.PictureBox();
            this.tabPageSimulationTab = new System.Windows.Forms.TabPage();
            this._tvMivenia = new System.Windows.Forms.TreeView();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this._lblZusammenfassung = new System.Windows.Forms.Label();
            this.btnZurueck = new System.Windows.Forms.Button();
            this._btnWeiter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnAbout = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStateError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateOK = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSpacer1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSelektiert = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSpacer2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusCurrentTree = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSpacer3 = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolstripStatuspixafeBaum = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkDisconnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnose = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolbarButtonMessagebox = new System.Windows.Forms.ToolStripStatusLabel();
            this._btnSelectAll = new System.Windows.Forms.Button();
            this._btnSelectNone = new System.Windows.Forms.Button();
            this._chkSelectUnterbegriffe = new System.Windows.Forms.CheckBox();
            this._chkShowSelectedOnly = new System.Windows.Forms.CheckBox();
            this._goupActions = new System.Windows.Forms.GroupBox();
            this._btnBaumUmstrukturieren = new System.Windows.Forms.PictureBox();
            this._btnTwoView = new System.Windows.Forms.PictureBox();
            this._btnShowLexikon = new System.Windows.Forms.PictureBox();
            this._btnSpellCheck = new System.Windows.Forms.PictureBox();
            this._btnExpandTree = new System.Windows.Forms.Button();
            this._btnSaveSelection = new System.Windows.Forms.Button();
            this._btnBaumAufbauen = new System.Windows.Forms.Button();
            this._btnFindNode = new System.Windows.Forms.Button();
            this._contextMenuStripTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.begriffHinzufügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gleicheEbeneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.untergeordnetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verschiebenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eineEbeneHöherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.andereStelleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aktuellenKnotenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alleUntergeordnetenKnotenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alleKnotenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.kopierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.einfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.begriffLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.begriffUmbenennenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.synonymeSuchenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechtschreibkontrolleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.googleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.begriffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.begriffsketteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._btnCollapseTree = new System.Windows.Forms.Button();
            this._btnSimulateImport = new System.Windows.Forms.Button();
            this._btnSaveMiveniaTree = new System.Windows.Forms.Button();
            this._btnUploadSelection = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageReadData.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupLocalFileAccessParameters.SuspendLayout();
            this.groupRemoteFileAccessParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefreshClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.structureFileInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnSucheBegriff)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabPageTree.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabPageText.SuspendLayout();
            this.tabPageImportParameters.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgSchlagwortbaum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgKetegorieSynonym)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgOrtSynonym)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgSchlagwortSynonym)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgOrtbaum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgKategoriebaum)).BeginInit();
            this.tabPageSimulationTab.SuspendLayout();
            this.tabPageImport.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this._goupActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnBaumUmstrukturieren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnTwoView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnShowLexikon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnSpellCheck)).BeginInit();
            this._contextMenuStripTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // _treeData
            // 
            this._treeData.BackColor = System.Drawing.SystemColors.ControlLight;
            this._treeData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._treeData.CheckBoxes = true;
            this._treeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeData.HideSelection = false;
            this._treeData.Location = new System.Drawing.Point(0, 0);
            this._treeData.Name = "_treeData";
            this._treeData.Size = new System.Drawing.Size(264, 297);
            this._treeData.TabIndex = 34;
            // 
            // tabControl1
            // 
            this.tabControl1.AllowDrop = true;
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageReadData);
            this.tabControl1.Controls.Add(this.tabPageTree);
            this.tabControl1.Controls.Add(this.tabPageText);
            this.tabControl1.Controls.Add(this.tabPageImportParameters);
            this.tabControl1.Controls.Add(this.tabPageSimulationTab);
            this.tabControl1.Controls.Add(this.tabPageImport);
            this.tabControl1.Location = new System.Drawing.Point(12, 105);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(808, 329);
            this.tabControl1.TabIndex = 35;
            // 
            // tabPageReadData
            // 
            this.tabPageReadData.BackColor = System.Drawing.Color.Transparent;
            this.tabPageReadData.Controls.Add(this.groupBox2);
            this.tabPageReadData.Controls.Add(this.panel2);
            this.tabPageReadData.Location = new System.Drawing.Point(4, 22);
            this.tabPageReadData.Name = "tabPageReadData";
            this.tabPageReadData.Size = new System.Drawing.Size(800, 303);
            this.tabPageReadData.TabIndex = 2;
            this.tabPageReadData.Text = "Daten einlesen";
            this.tabPageReadData.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this._checkHinzuladen);
            this.groupBox2.Controls.Add(this.radioButtonUseRemoteFile);
            this.groupBox2.Controls.Add(this.radioButtonUseLocalFile);
            this.groupBox2.Controls.Add(this.groupLocalFileAccessParameters);
            this.groupBox2.Controls.Add(this.groupRemoteFileAccessParameters);
            this.groupBox2.Location = new System.Drawing.Point(10, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(775, 247);
            this.groupBox2.TabIndex = 35;
            this.groupBox2.TabStop = false;
            // 
            // _checkHinzuladen
            // 
            this._checkHinzuladen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._checkHinzuladen.AutoSize = true;
            this._checkHinzuladen.Location = new System.Drawing.Point(11, 224);
            this._checkHinzuladen.Name = "_checkHinzuladen";
            this._checkHinzuladen.Size = new System.Drawing.Size(191, 17);
            this._checkHinzuladen.TabIndex = 29;
            this._checkHinzuladen.Text = "Zu bestehenden Daten dazu laden";
            this._checkHinzuladen.UseVisualStyleBackColor = true;
            this._checkHinzuladen.Visible = false;
            // 
            // radioButtonUseRemoteFile
            // 
            this.radioButtonUseRemoteFile.AutoSize = true;
            this.radioButtonUseRemoteFile.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUseRemoteFile.Location = new System.Drawing.Point(6, 73);
            this.radioButtonUseRemoteFile.Name = "radioButtonUseRemoteFile";
            this.radioButtonUseRemoteFile.Size = new System.Drawing.Size(140, 17);
            this.radioButtonUseRemoteFile.TabIndex = 75;
            this.radioButtonUseRemoteFile.Text = "Daten vom Server laden";
            this.radioButtonUseRemoteFile.UseVisualStyleBackColor = false;
            // 
            // radioButtonUseLocalFile
            // 
            this.radioButtonUseLocalFile.AutoSize = true;
            this.radioButtonUseLocalFile.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUseLocalFile.Checked = true;
            this.radioButtonUseLocalFile.Location = new System.Drawing.Point(6, 14);
            this.radioButtonUseLocalFile.Name = "radioButtonUseLocalFile";
            this.radioButtonUseLocalFile.Size = new System.Drawing.Size(127, 17);
            this.radioButtonUseLocalFile.TabIndex = 74;
            this.radioButtonUseLocalFile.TabStop = true;
            this.radioButtonUseLocalFile.Text = "Lokale Datei einlesen";
            this.radioButtonUseLocalFile.UseVisualStyleBackColor = false;
            // 
            // groupLocalFileAccessParameters
            // 
            this.groupLocalFileAccessParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupLocalFileAccessParameters.Controls.Add(this.cbEncoding);
            this.groupLocalFileAccessParameters.Controls.Add(this.label1);
            this.groupLocalFileAccessParameters.Controls.Add(this.label2);
            this.groupLocalFileAccessParameters.Controls.Add(this.txtSeparator);
            this.groupLocalFileAccessParameters.Location = new System.Drawing.Point(11, 17);
            this.groupLocalFileAccessParameters.Name = "groupLocalFileAccessParameters";
            this.groupLocalFileAccessParameters.Size = new System.Drawing.Size(758, 51);
            this.groupLocalFileAccessParameters.TabIndex = 73;
            this.groupLocalFileAccessParameters.TabStop = false;
            // 
            // cbEncoding
            // 
            this.cbEncoding.FormattingEnabled = true;
            this.cbEncoding.Items.AddRange(new object[] {
            "ASCII",
            "UTF-7",
            "UTF-8"});
            this.cbEncoding.Location = new System.Drawing.Point(331, 19);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(76, 21);
            this.cbEncoding.TabIndex = 26;
            this.cbEncoding.Text = "UTF-7";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Trennzeichen der Datensätze";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(224, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Kodierung der Datei";
            // 
            // txtSeparator
            // 
            this.txtSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSeparator.Location = new System.Drawing.Point(168, 19);
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Size = new System.Drawing.Size(25, 21);
            this.txtSeparator.TabIndex = 25;
            this.txtSeparator.Text = ";";
            this.txtSeparator.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupRemoteFileAccessParameters
            // 
            this.groupRemoteFileAccessParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupRemoteFileAccessParameters.Controls.Add(this.lblCountCurrentView);
            this.groupRemoteFileAccessParameters.Controls.Add(this.lblCountSDs);
            this.groupRemoteFileAccessParameters.Controls.Add(this.btnRefreshClient);
            this.groupRemoteFileAccessParameters.Controls.Add(this.dataGridView1);
            this.groupRemoteFileAccessParameters.Controls.Add(this.label3);
            this.groupRemoteFileAccessParameters.Controls.Add(this.comboBox1);
            this.groupRemoteFileAccessParameters.Controls.Add(this.btnFilter);
            this.groupRemoteFileAccessParameters.Controls.Add(this._panelFilterWarning);
            this.groupRemoteFileAccessParameters.Controls.Add(this._btnSucheBegriff);
            this.groupRemoteFileAccessParameters.Controls.Add(this._panelSuchBegriffWarning);
            this.groupRemoteFileAccessParameters.Location = new System.Drawing.Point(11, 78);
            this.groupRemoteFileAccessParameters.Name = "groupRemoteFileAccessParameters";
            this.groupRemoteFileAccessParameters.Size = new System.Drawing.Size(758, 137);
            this.groupRemoteFileAccessParameters.TabIndex = 72;
            this.groupRemoteFileAccessParameters.TabStop = false;
            // 
            // lblCountCurrentView
            // 
            this.lblCountCurrentView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountCurrentView.AutoSize = true;
            this.lblCountCurrentView.Location = new System.Drawing.Point(610, 32);
            this.lblCountCurrentView.Name = "lblCountCurrentView";
            this.lblCountCurrentView.Size = new System.Drawing.Size(55, 13);
            this.lblCountCurrentView.TabIndex = 77;
            this.lblCountCurrentView.Text = "999 Sätze";
            this.lblCountCurrentView.Visible = false;
            // 
            // lblCountSDs
            // 
            this.lblCountSDs.AutoSize = true;
            this.lblCountSDs.Location = new System.Drawing.Point(315, 32);
            this.lblCountSDs.Name = "lblCountSDs";
            this.lblCountSDs.Size = new System.Drawing.Size(121, 13);
            this.lblCountSDs.TabIndex = 76;
            this.lblCountSDs.Text = "... Datensätze verfügbar";
            this.lblCountSDs.Visible = false;
            // 
            // btnRefreshClient
            // 
            this.btnRefreshClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshClient.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefreshClient.Image = global::com.mivenia.thesaurus.Properties.Resources.Refresh_icon;
            this.btnRefreshClient.Location = new System.Drawing.Point(733, 30);
            this.btnRefreshClient.Name = "btnRefreshClient";
            this.btnRefreshClient.Size = new System.Drawing.Size(16, 16);
            this.btnRefreshClient.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnRefreshClient.TabIndex = 74;
            this.btnRefreshClient.TabStop = false;
            this.btnRefreshClient.Click += new System.EventHandler(this.BtnRefreshClientClick);
             // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CausesValidation = false;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Kategorie,
            this.descriptionDataGridViewTextBoxColumn,
            this.countItemsDataGridViewTextBoxColumn,
            this.authorDataGridViewTextBoxColumn,
            this.datePublishedDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.structureFileInfoBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new System.Drawing.Point(9, 67);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(740, 64);
            this.dataGridView1.TabIndex = 72;
            // 
            // Kategorie
            // 
            this.Kategorie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Kategorie.DataPropertyName = "Kategorie";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Kategorie.DefaultCellStyle = dataGridViewCellStyle3;
            this.Kategorie.HeaderText = "Kategorie";
            this.Kategorie.Name = "Kategorie";
            this.Kategorie.ReadOnly = true;
            this.Kategorie.Width = 77;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.descriptionDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.descriptionDataGridViewTextBoxColumn.FillWeight = 525F;
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Beschreibung";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            this.descriptionDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // countItemsDataGridViewTextBoxColumn
            // 
            this.countItemsDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.countItemsDataGridViewTextBoxColumn.DataPropertyName = "CountItems";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.countItemsDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.countItemsDataGridViewTextBoxColumn.FillWeight = 29.16667F;
            this.countItemsDataGridViewTextBoxColumn.HeaderText = "Begriffe";
            this.countItemsDataGridViewTextBoxColumn.MinimumWidth = 50;
            this.countItemsDataGridViewTextBoxColumn.Name = "countItemsDataGridViewTextBoxColumn";
            this.countItemsDataGridViewTextBoxColumn.ReadOnly = true;
            this.countItemsDataGridViewTextBoxColumn.Width = 68;
            // 
            // authorDataGridViewTextBoxColumn
            // 
            this.authorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.authorDataGridViewTextBoxColumn.DataPropertyName = "Author";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.authorDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.authorDataGridViewTextBoxColumn.FillWeight = 29.16667F;
            this.authorDataGridViewTextBoxColumn.HeaderText = "Author";
            this.authorDataGridViewTextBoxColumn.Name = "authorDataGridViewTextBoxColumn";
            this.authorDataGridViewTextBoxColumn.ReadOnly = true;
            this.authorDataGridViewTextBoxColumn.Width = 63;
            // 
            // datePublishedDataGridViewTextBoxColumn
            // 
            this.datePublishedDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.datePublishedDataGridViewTextBoxColumn.DataPropertyName = "DatePublished";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.datePublishedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.datePublishedDataGridViewTextBoxColumn.FillWeight = 29.16667F;
            this.datePublishedDataGridViewTextBoxColumn.HeaderText = "Datum";
            this.datePublishedDataGridViewTextBoxColumn.MinimumWidth = 70;
            this.datePublishedDataGridViewTextBoxColumn.Name = "datePublishedDataGridViewTextBoxColumn";
            this.datePublishedDataGridViewTextBoxColumn.ReadOnly = true;
            this.datePublishedDataGridViewTextBoxColumn.Width = 70;
            // 
            // structureFileInfoBindingSource
            // 
            this.structureFileInfoBindingSource.DataSource = typeof(com.mivenia.thesaurus.StructureFileInfo);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 13);
            this.label3.TabIndex = 71;
            this.label3.Text = "Strukturdefinitionstyp";
            // 
            // comboBox1
            // 
            this.comboBox1.CausesValidation = false;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Schlagwortbaum",
            "Ortbaum",
            "Kategoriebaum",
            "Synonymkette Schlagworte",
            "Synonymkette Orte",
            "Synonymkette Kategorien",
            "Alle Typen"});
            this.comboBox1.Location = new System.Drawing.Point(117, 28);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(177, 21);
            this.comboBox1.TabIndex = 70;
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFilter.Image = global::com.mivenia.thesaurus.Properties.Resources.Filter2HS;
            this.btnFilter.Location = new System.Drawing.Point(708, 30);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(16, 16);
            this.btnFilter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnFilter.TabIndex = 77;
            this.btnFilter.TabStop = false;
            this.btnFilter.Click += new System.EventHandler(this.BtnFilterClick);
            // 
            // _panelFilterWarning
            // 
            this._panelFilterWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._panelFilterWarning.BackColor = System.Drawing.Color.LightSteelBlue;
            this._panelFilterWarning.Location = new System.Drawing.Point(705, 27);
            this._panelFilterWarning.Name = "_panelFilterWarning";
            this._panelFilterWarning.Size = new System.Drawing.Size(22, 22);
            this._panelFilterWarning.TabIndex = 79;
            this._panelFilterWarning.Visible = false;
            // 
            // _btnSucheBegriff
            // 
            this._btnSucheBegriff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSucheBegriff.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnSucheBegriff.Image = global::com.mivenia.thesaurus.Properties.Resources.FindHS;
            this._btnSucheBegriff.Location = new System.Drawing.Point(679, 30);
            this._btnSucheBegriff.Name = "_btnSucheBegriff";
            this._btnSucheBegriff.Size = new System.Drawing.Size(16, 16);
            this._btnSucheBegriff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnSucheBegriff.TabIndex = 78;
            this._btnSucheBegriff.TabStop = false;
            this._btnSucheBegriff.Click += new System.EventHandler(this.BtnSucheBegriffClick);
            // 
            // _panelSuchBegriffWarning
            // 
            this._panelSuchBegriffWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._panelSuchBegriffWarning.BackColor = System.Drawing.Color.LightSteelBlue;
            this._panelSuchBegriffWarning.Location = new System.Drawing.Point(676, 27);
            this._panelSuchBegriffWarning.Name = "_panelSuchBegriffWarning";
            this._panelSuchBegriffWarning.Size = new System.Drawing.Size(22, 22);
            this._panelSuchBegriffWarning.TabIndex = 80;
            this._panelSuchBegriffWarning.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this._linkPixaWebseiteThesaurus);
            this.panel2.Controls.Add(this._linkPixaForumThesaurus);
            this.panel2.Controls.Add(this.linkLabelThesaurus);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Location = new System.Drawing.Point(6, 256);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(705, 44);
            this.panel2.TabIndex = 34;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(353, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(25, 13);
            this.label12.TabIndex = 40;
            this.label12.Text = "und";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(503, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 39;
            this.label4.Text = "und das";
            // 
            // _linkPixaWebseiteThesaurus
            // 
            this._linkPixaWebseiteThesaurus.AutoSize = true;
            this._linkPixaWebseiteThesaurus.Location = new System.Drawing.Point(264, 22);
            this._linkPixaWebseiteThesaurus.Name = "_linkPixaWebseiteThesaurus";
            this._linkPixaWebseiteThesaurus.Size = new System.Drawing.Size(89, 13);
            this._linkPixaWebseiteThesaurus.TabIndex = 34;
            this._linkPixaWebseiteThesaurus.TabStop = true;
            this._linkPixaWebseiteThesaurus.Text = "mivenia - Webseite";
            this._linkPixaWebseiteThesaurus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixaWebseiteThesaurusLinkClicked);
            // 
            // _linkPixaForumThesaurus
            // 
            this._linkPixaForumThesaurus.AutoSize = true;
            this._linkPixaForumThesaurus.Location = new System.Drawing.Point(548, 22);
            this._linkPixaForumThesaurus.Name = "_linkPixaForumThesaurus";
            this._linkPixaForumThesaurus.Size = new System.Drawing.Size(118, 13);
            this._linkPixaForumThesaurus.TabIndex = 38;
            this._linkPixaForumThesaurus.TabStop = true;
            this._linkPixaForumThesaurus.Text = "mivenia - Anwenderforum";
            this._linkPixaForumThesaurus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixaForumThesaurusLinkClicked);
            // 
            // linkLabelThesaurus
            // 
            this.linkLabelThesaurus.AutoSize = true;
            this.linkLabelThesaurus.Location = new System.Drawing.Point(378, 22);
            this.linkLabelThesaurus.Name = "linkLabelThesaurus";
            this.linkLabelThesaurus.Size = new System.Drawing.Size(125, 13);
            this.linkLabelThesaurus.TabIndex = 37;
            this.linkLabelThesaurus.TabStop = true;
            this.linkLabelThesaurus.Text = "Demofilm zum Thesaurus";
            this.linkLabelThesaurus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelThesaurusLinkClicked);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(255, 13);
            this.label11.TabIndex = 36;
            this.label11.Text = "Beachten Sie dazu bitte auch die Demofilme auf  der";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(519, 13);
            this.label10.TabIndex = 35;
            this.label10.Text = "Strukturdefinitionsdateien können einfach mit einem ASCII Texteditor oder mit Mic" +
                "rosoft Excel erstellt werden.";
            // 
            // tabPageTree
            // 
            this.tabPageTree.BackColor = System.Drawing.Color.Transparent;
            this.tabPageTree.Controls.Add(this._lblKeineDaten);
            this.tabPageTree.Controls.Add(this.splitContainer1);
            this.tabPageTree.Location = new System.Drawing.Point(4, 22);
            this.tabPageTree.Name = "tabPageTree";
            this.tabPageTree.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTree.Size = new System.Drawing.Size(800, 303);
            this.tabPageTree.TabIndex = 0;
            this.tabPageTree.Text = "Begriffe selektieren";
            this.tabPageTree.UseVisualStyleBackColor = true;
            // 
            // _lblKeineDaten
            // 
            this._lblKeineDaten.AutoSize = true;
            this._lblKeineDaten.BackColor = System.Drawing.Color.Transparent;
            this._lblKeineDaten.Location = new System.Drawing.Point(23, 40);
            this._lblKeineDaten.Name = "_lblKeineDaten";
            this._lblKeineDaten.Size = new System.Drawing.Size(567, 13);
            this._lblKeineDaten.TabIndex = 61;
            this._lblKeineDaten.Text = "Es wurden noch keine Daten eingelesen. Wechseln Sie auf den vorigen Reiter und le" +
                "sen Sie dazu eine CSV-Datei ein.";
            this._lblKeineDaten.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._treeData);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this._treeData_2);
            this.splitContainer1.Size = new System.Drawing.Size(794, 297);
            this.splitContainer1.SplitterDistance = 264;
            this.splitContainer1.TabIndex = 63;
            // 
            // _treeData_2
            // 
            this._treeData_2.AllowDrop = true;
            this._treeData_2.BackColor = System.Drawing.SystemColors.ControlLight;
            this._treeData_2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._treeData_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeData_2.HideSelection = false;
            this._treeData_2.Location = new System.Drawing.Point(0, 0);
            this._treeData_2.Name = "_treeData_2";
            this._treeData_2.Size = new System.Drawing.Size(526, 297);
            this._treeData_2.TabIndex = 62;
            // 
            // tabPageText
            // 
            this.tabPageText.BackColor = System.Drawing.Color.Transparent;
            this.tabPageText.Controls.Add(this._lblNullSelektion);
            this.tabPageText.Controls.Add(this._lstBoxSelectedItems);
            this.tabPageText.Controls.Add(this._lstBoxAllItems);
            this.tabPageText.Location = new System.Drawing.Point(4, 22);
            this.tabPageText.Name = "tabPageText";
            this.tabPageText.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageText.Size = new System.Drawing.Size(800, 303);
            this.tabPageText.TabIndex = 1;
            this.tabPageText.Text = "Selektion überprüfen und korrigieren";
            this.tabPageText.UseVisualStyleBackColor = true;
            // 
            // _lblNullSelektion
            // 
            this._lblNullSelektion.AutoSize = true;
            this._lblNullSelektion.BackColor = System.Drawing.Color.Transparent;
            this._lblNullSelektion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNullSelektion.Location = new System.Drawing.Point(23, 40);
            this._lblNullSelektion.Name = "_lblNullSelektion";
            this._lblNullSelektion.Size = new System.Drawing.Size(148, 13);
            this._lblNullSelektion.TabIndex = 61;
            this._lblNullSelektion.Text = "Aktuell sind 0 Begriffe seletiert";
            // 
            // _lstBoxSelectedItems
            // 
            this._lstBoxSelectedItems.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lstBoxSelectedItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lstBoxSelectedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstBoxSelectedItems.FormattingEnabled = true;
            this._lstBoxSelectedItems.Location = new System.Drawing.Point(3, 3);
            this._lstBoxSelectedItems.Name = "_lstBoxSelectedItems";
            this._lstBoxSelectedItems.Size = new System.Drawing.Size(794, 286);
            this._lstBoxSelectedItems.TabIndex = 1;
            this._lstBoxSelectedItems.Visible = false;
            // 
            // _lstBoxAllItems
            // 
            this._lstBoxAllItems.BackColor = System.Drawing.SystemColors.Control;
            this._lstBoxAllItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lstBoxAllItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstBoxAllItems.FormattingEnabled = true;
            this._lstBoxAllItems.Location = new System.Drawing.Point(3, 3);
            this._lstBoxAllItems.Name = "_lstBoxAllItems";
            this._lstBoxAllItems.Size = new System.Drawing.Size(794, 286);
            this._lstBoxAllItems.TabIndex = 0;
            // 
            // tabPageImportParameters
            // 
            this.tabPageImportParameters.BackColor = System.Drawing.Color.Transparent;
            this.tabPageImportParameters.Controls.Add(this._lblSelectd);
            this.tabPageImportParameters.Controls.Add(this.groupBox3);
            this.tabPageImportParameters.Location = new System.Drawing.Point(4, 22);
            this.tabPageImportParameters.Name = "tabPageImportParameters";
            this.tabPageImportParameters.Size = new System.Drawing.Size(800, 303);
            this.tabPageImportParameters.TabIndex = 5;
            this.tabPageImportParameters.Text = "Import Parameter festlegen";
            this.tabPageImportParameters.UseVisualStyleBackColor = true;
            // 
            // _lblSelectd
            // 
            this._lblSelectd.AutoSize = true;
            this._lblSelectd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSelectd.Location = new System.Drawing.Point(28, 203);
            this._lblSelectd.Name = "_lblSelectd";
            this._lblSelectd.Size = new System.Drawing.Size(148, 13);
            this._lblSelectd.TabIndex = 12;
            this._lblSelectd.Text = "Aktuell sind 0 Begriffe seletiert";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.radio_Synonym_Schlagwort);
            this.groupBox3.Controls.Add(this.radio_Synonym_Ort);
            this.groupBox3.Controls.Add(this.radio_Synonym_Kategorie);
            this.groupBox3.Controls.Add(this.radio_Import_Ortbaum);
            this.groupBox3.Controls.Add(this.radio_Import_Kategoriebaum);
            this.groupBox3.Controls.Add(this.radio_Import_Schlagwortbaum);
            this.groupBox3.Controls.Add(this._imgSchlagwortbaum);
            this.groupBox3.Controls.Add(this._imgKetegorieSynonym);
            this.groupBox3.Controls.Add(this._imgOrtSynonym);
            this.groupBox3.Controls.Add(this._imgSchlagwortSynonym);
            this.groupBox3.Controls.Add(this._imgOrtbaum);
            this.groupBox3.Controls.Add(this._imgKategoriebaum);
            this.groupBox3.Location = new System.Drawing.Point(13, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(382, 179);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "mivenia-Import Aktion mit den selektierten Begriffen";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(15, 102);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(192, 13);
            this.label13.TabIndex = 60;
            this.label13.Text = "Synonymverknüpfungen definieren auf ";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(15, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(152, 13);
            this.label14.TabIndex = 12;
            this.label14.Text = "Bäume erstellen oder erweitern";
            // 
            // radio_Synonym_Schlagwort
            // 
            this.radio_Synonym_Schlagwort.AutoSize = true;
            this.radio_Synonym_Schlagwort.Location = new System.Drawing.Point(19, 118);
            this.radio_Synonym_Schlagwort.Name = "radio_Synonym_Schlagwort";
            this.radio_Synonym_Schlagwort.Size = new System.Drawing.Size(90, 17);
            this.radio_Synonym_Schlagwort.TabIndex = 5;
            this.radio_Synonym_Schlagwort.Text = "Schlagworten";
            this.radio_Synonym_Schlagwort.UseVisualStyleBackColor = true;
            this.radio_Synonym_Schlagwort.CheckedChanged += new System.EventHandler(this.RadioSynonymSchlagwortCheckedChanged);
            // 
            // radio_Synonym_Ort
            // 
            this.radio_Synonym_Ort.AutoSize = true;
            this.radio_Synonym_Ort.Location = new System.Drawing.Point(19, 152);
            this.radio_Synonym_Ort.Name = "radio_Synonym_Ort";
            this.radio_Synonym_Ort.Size = new System.Drawing.Size(51, 17);
            this.radio_Synonym_Ort.TabIndex = 4;
            this.radio_Synonym_Ort.Text = "Orten";
            this.radio_Synonym_Ort.UseVisualStyleBackColor = true;
            this.radio_Synonym_Ort.CheckedChanged += new System.EventHandler(this.RadioSynonymOrtCheckedChanged);
            // 
            // radio_Synonym_Kategorie
            // 
            this.radio_Synonym_Kategorie.AutoSize = true;
            this.radio_Synonym_Kategorie.Location = new System.Drawing.Point(19, 135);
            this.radio_Synonym_Kategorie.Name = "radio_Synonym_Kategorie";
            this.radio_Synonym_Kategorie.Size = new System.Drawing.Size(76, 17);
            this.radio_Synonym_Kategorie.TabIndex = 3;
            this.radio_Synonym_Kategorie.Text = "Kategorien";
            this.radio_Synonym_Kategorie.UseVisualStyleBackColor = true;
            this.radio_Synonym_Kategorie.CheckedChanged += new System.EventHandler(this.RadioSynonymKategorieCheckedChanged);
            // 
            // radio_Import_Ortbaum
            // 
            this.radio_Import_Ortbaum.AutoSize = true;
            this.radio_Import_Ortbaum.Location = new System.Drawing.Point(19, 74);
            this.radio_Import_Ortbaum.Name = "radio_Import_Ortbaum";
            this.radio_Import_Ortbaum.Size = new System.Drawing.Size(65, 17);
            this.radio_Import_Ortbaum.TabIndex = 2;
            this.radio_Import_Ortbaum.Text = "Ortbaum";
            this.radio_Import_Ortbaum.UseVisualStyleBackColor = true;
            this.radio_Import_Ortbaum.CheckedChanged += new System.EventHandler(this.RadioImportOrtbaumCheckedChanged);
            // 
            // radio_Import_Kategoriebaum
            // 
            this.radio_Import_Kategoriebaum.AutoSize = true;
            this.radio_Import_Kategoriebaum.Location = new System.Drawing.Point(19, 57);
            this.radio_Import_Kategoriebaum.Name = "radio_Import_Kategoriebaum";
            this.radio_Import_Kategoriebaum.Size = new System.Drawing.Size(96, 17);
            this.radio_Import_Kategoriebaum.TabIndex = 1;
            this.radio_Import_Kategoriebaum.Text = "Kategoriebaum";
            this.radio_Import_Kategoriebaum.UseVisualStyleBackColor = true;
            this.radio_Import_Kategoriebaum.CheckedChanged += new System.EventHandler(this.RadioImportKategoriebaumCheckedChanged);
            // 
            // radio_Import_Schlagwortbaum
            // 
            this.radio_Import_Schlagwortbaum.AutoSize = true;
            this.radio_Import_Schlagwortbaum.Checked = true;
            this.radio_Import_Schlagwortbaum.Location = new System.Drawing.Point(19, 40);
            this.radio_Import_Schlagwortbaum.Name = "radio_Import_Schlagwortbaum";
            this.radio_Import_Schlagwortbaum.Size = new System.Drawing.Size(104, 17);
            this.radio_Import_Schlagwortbaum.TabIndex = 0;
            this.radio_Import_Schlagwortbaum.TabStop = true;
            this.radio_Import_Schlagwortbaum.Text = "Schlagwortbaum";
            this.radio_Import_Schlagwortbaum.UseVisualStyleBackColor = true;
            this.radio_Import_Schlagwortbaum.CheckedChanged += new System.EventHandler(this.RadioImportSchlagwortbaumCheckedChanged);
            // 
            // _imgSchlagwortbaum
            // 
            this._imgSchlagwortbaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgSchlagwortbaum.Image = ((System.Drawing.Image)(resources.GetObject("_imgSchlagwortbaum.Image")));
            this._imgSchlagwortbaum.Location = new System.Drawing.Point(325, 24);
            this._imgSchlagwortbaum.Name = "_imgSchlagwortbaum";
            this._imgSchlagwortbaum.Size = new System.Drawing.Size(30, 30);
            this._imgSchlagwortbaum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgSchlagwortbaum.TabIndex = 54;
            this._imgSchlagwortbaum.TabStop = false;
            this._imgSchlagwortbaum.Visible = false;
            // 
            // _imgKetegorieSynonym
            // 
            this._imgKetegorieSynonym.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgKetegorieSynonym.Image = ((System.Drawing.Image)(resources.GetObject("_imgKetegorieSynonym.Image")));
            this._imgKetegorieSynonym.Location = new System.Drawing.Point(325, 24);
            this._imgKetegorieSynonym.Name = "_imgKetegorieSynonym";
            this._imgKetegorieSynonym.Size = new System.Drawing.Size(30, 30);
            this._imgKetegorieSynonym.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgKetegorieSynonym.TabIndex = 59;
            this._imgKetegorieSynonym.TabStop = false;
            this._imgKetegorieSynonym.Visible = false;
            // 
            // _imgOrtSynonym
            // 
            this._imgOrtSynonym.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgOrtSynonym.Image = ((System.Drawing.Image)(resources.GetObject("_imgOrtSynonym.Image")));
            this._imgOrtSynonym.Location = new System.Drawing.Point(325, 24);
            this._imgOrtSynonym.Name = "_imgOrtSynonym";
            this._imgOrtSynonym.Size = new System.Drawing.Size(30, 30);
            this._imgOrtSynonym.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgOrtSynonym.TabIndex = 58;
            this._imgOrtSynonym.TabStop = false;
            this._imgOrtSynonym.Visible = false;
            // 
            // _imgSchlagwortSynonym
            // 
            this._imgSchlagwortSynonym.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgSchlagwortSynonym.Image = ((System.Drawing.Image)(resources.GetObject("_imgSchlagwortSynonym.Image")));
            this._imgSchlagwortSynonym.Location = new System.Drawing.Point(325, 24);
            this._imgSchlagwortSynonym.Name = "_imgSchlagwortSynonym";
            this._imgSchlagwortSynonym.Size = new System.Drawing.Size(30, 30);
            this._imgSchlagwortSynonym.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgSchlagwortSynonym.TabIndex = 57;
            this._imgSchlagwortSynonym.TabStop = false;
            this._imgSchlagwortSynonym.Visible = false;
            // 
            // _imgOrtbaum
            // 
            this._imgOrtbaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgOrtbaum.Image = ((System.Drawing.Image)(resources.GetObject("_imgOrtbaum.Image")));
            this._imgOrtbaum.Location = new System.Drawing.Point(325, 24);
            this._imgOrtbaum.Name = "_imgOrtbaum";
            this._imgOrtbaum.Size = new System.Drawing.Size(30, 30);
            this._imgOrtbaum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgOrtbaum.TabIndex = 56;
            this._imgOrtbaum.TabStop = false;
            this._imgOrtbaum.Visible = false;
            // 
            // _imgKategoriebaum
            // 
            this._imgKategoriebaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._imgKategoriebaum.Image = ((System.Drawing.Image)(resources.GetObject("_imgKategoriebaum.Image")));
            this._imgKategoriebaum.Location = new System.Drawing.Point(325, 24);
            this._imgKategoriebaum.Name = "_imgKategoriebaum";
            this._imgKategoriebaum.Size = new System.Drawing.Size(30, 30);
            this._imgKategoriebaum.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._imgKategoriebaum.TabIndex = 55;
            this._imgKategoriebaum.TabStop = false;
            // 
            // tabPageSimulationTab
            // 
            this.tabPageSimulationTab.Controls.Add(this._tvMivenia);
            this.tabPageSimulationTab.Location = new System.Drawing.Point(4, 22);
            this.tabPageSimulationTab.Name = "tabPageSimulationTab";
            this.tabPageSimulationTab.Size = new System.Drawing.Size(800, 303);
            this.tabPageSimulationTab.TabIndex = 4;
            this.tabPageSimulationTab.Text = "Simulation des Imports";
            this.tabPageSimulationTab.UseVisualStyleBackColor = true;
            // 
            // _tvMivenia
            // 
            this._tvMivenia.BackColor = System.Drawing.SystemColors.ControlLight;
            this._tvMivenia.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tvMivenia.HideSelection = false;
            this._tvMivenia.Location = new System.Drawing.Point(0, 0);
            this._tvMivenia.Name = "_tvMivenia";
            this._tvMivenia.Size = new System.Drawing.Size(800, 303);
            this._tvMivenia.TabIndex = 0;
            // 
            // tabPageImport
            // 
            this.tabPageImport.BackColor = System.Drawing.Color.Transparent;
            this.tabPageImport.Controls.Add(this.label5);
            this.tabPageImport.Controls.Add(this._lblZusammenfassung);
            this.tabPageImport.Location = new System.Drawing.Point(4, 22);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Size = new System.Drawing.Size(800, 303);
            this.tabPageImport.TabIndex = 3;
            this.tabPageImport.Text = "Nach mivenia importieren";
            this.tabPageImport.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(10, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Zusammenfassung";
            // 
            // _lblZusammenfassung
            // 
            this._lblZusammenfassung.AutoSize = true;
            this._lblZusammenfassung.Location = new System.Drawing.Point(13, 38);
            this._lblZusammenfassung.Name = "_lblZusammenfassung";
            this._lblZusammenfassung.Size = new System.Drawing.Size(16, 13);
            this._lblZusammenfassung.TabIndex = 0;
            this._lblZusammenfassung.Text = "...";
            // 
            // btnZurueck
            // 
            this.btnZurueck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZurueck.BackColor = System.Drawing.Color.Transparent;
            this.btnZurueck.Location = new System.Drawing.Point(582, 487);
            this.btnZurueck.Name = "btnZurueck";
            this.btnZurueck.Size = new System.Drawing.Size(120, 24);
            this.btnZurueck.TabIndex = 50;
            this.btnZurueck.Text = "&zurück";
            this.btnZurueck.UseVisualStyleBackColor = true;
            this.btnZurueck.Click += new System.EventHandler(this.BtnZurueckClick);
            // 
            // _btnWeiter
            // 
            this._btnWeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnWeiter.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._btnWeiter.Location = new System.Drawing.Point(708, 487);
            this._btnWeiter.Name = "_btnWeiter";
            this._btnWeiter.Size = new System.Drawing.Size(112, 24);
            this._btnWeiter.TabIndex = 49;
            this._btnWeiter.Text = "&weiter";
            this._btnWeiter.UseVisualStyleBackColor = true;
            this._btnWeiter.Click += new System.EventHandler(this.BtnWeiterClick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Controls.Add(this.btnAbout);
            this.panel1.Location = new System.Drawing.Point(12, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(808, 93);
            this.panel1.TabIndex = 52;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(546, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(255, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 53;
            this.pictureBox1.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Location = new System.Drawing.Point(39, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(501, 40);
            this.lblDescription.TabIndex = 52;
            this.lblDescription.Text = "label5";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(12, 11);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(76, 25);
            this.lblHeader.TabIndex = 51;
            this.lblHeader.Text = "label5";
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAbout.Image = global::com.mivenia.thesaurus.Properties.Resources.Help;
            this.btnAbout.Location = new System.Drawing.Point(17, 66);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(16, 16);
            this.btnAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnAbout.TabIndex = 33;
            this.btnAbout.TabStop = false;
            this.btnAbout.Click += new System.EventHandler(this.BtnAboutClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStateError,
            this.tsStateWarning,
            this.tsStateOK,
            this.toolStripStatusFileName,
            this.toolStripStatusSpacer1,
            this.toolStripStatusSelektiert,
            this.toolStripStatusSpacer2,
            this.toolStripStatusCurrentTree,
            this.toolStripStatusSpacer3,
            this._toolstripStatuspixafeBaum,
            this.tsNetworkConnected,
            this.tsNetworkDisconnected,
            this.tsDiagnoseError,
            this.tsDiagnoseWarning,
            this.tsDiagnose,
            this.toolbarButtonMessagebox});
            this.statusStrip1.Location = new System.Drawing.Point(0, 517);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(832, 22);
            this.statusStrip1.TabIndex = 53;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStateError
            // 
            this.tsStateError.Image = global::com.mivenia.thesaurus.Properties.Resources.Ampelrot;
            this.tsStateError.Name = "tsStateError";
            this.tsStateError.Size = new System.Drawing.Size(16, 17);
            this.tsStateError.ToolTipText = "Es gibt Fehler";
            this.tsStateError.Click += new System.EventHandler(this.TsStateErrorClick);
            // 
            // tsStateWarning
            // 
            this.tsStateWarning.Image = global::com.mivenia.thesaurus.Properties.Resources.Ampelgelb;
            this.tsStateWarning.Name = "tsStateWarning";
            this.tsStateWarning.Size = new System.Drawing.Size(16, 17);
            this.tsStateWarning.ToolTipText = "Es gibt Warnungen";
            this.tsStateWarning.Click += new System.EventHandler(this.TsStateWarningClick);
            // 
            // tsStateOK
            // 
            this.tsStateOK.Image = global::com.mivenia.thesaurus.Properties.Resources.Ampelgruen;
            this.tsStateOK.Name = "tsStateOK";
            this.tsStateOK.Size = new System.Drawing.Size(16, 17);
            this.tsStateOK.ToolTipText = "Keine Fehler und keine Warnungen";
            this.tsStateOK.Click += new System.EventHandler(this.TsStateOkClick);
            // 
            // toolStripStatusFileName
            // 
            this.toolStripStatusFileName.Name = "toolStripStatusFileName";
            this.toolStripStatusFileName.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusFileName.Text = " ";
            // 
            // toolStripStatusSpacer1
            // 
            this.toolStripStatusSpacer1.Name = "toolStripStatusSpacer1";
            this.toolStripStatusSpacer1.Size = new System.Drawing.Size(13, 17);
            this.toolStripStatusSpacer1.Text = "  ";
            // 
            // toolStripStatusSelektiert
            // 
            this.toolStripStatusSelektiert.Name = "toolStripStatusSelektiert";
            this.toolStripStatusSelektiert.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusSelektiert.Text = " ";
            // 
            // toolStripStatusSpacer2
            // 
            this.toolStripStatusSpacer2.Name = "toolStripStatusSpacer2";
            this.toolStripStatusSpacer2.Size = new System.Drawing.Size(294, 17);
            this.toolStripStatusSpacer2.Spring = true;
            this.toolStripStatusSpacer2.Text = "  ";
            // 
            // toolStripStatusCurrentTree
            // 
            this.toolStripStatusCurrentTree.Name = "toolStripStatusCurrentTree";
            this.toolStripStatusCurrentTree.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusCurrentTree.Text = " ";
            // 
            // toolStripStatusSpacer3
            // 
            this.toolStripStatusSpacer3.Name = "toolStripStatusSpacer3";
            this.toolStripStatusSpacer3.Size = new System.Drawing.Size(294, 17);
            this.toolStripStatusSpacer3.Spring = true;
            this.toolStripStatusSpacer3.Text = " ";
            // 
            // _toolstripStatuspixafeBaum
            // 
            this._toolstripStatuspixafeBaum.Name = "_toolstripStatuspixafeBaum";
            this._toolstripStatuspixafeBaum.Size = new System.Drawing.Size(10, 17);
            this._toolstripStatuspixafeBaum.Text = " ";
            // 
            // tsNetworkConnected
            // 
            this.tsNetworkConnected.Image = global::com.mivenia.thesaurus.Properties.Resources.Connected;
            this.tsNetworkConnected.Name = "tsNetworkConnected";
            this.tsNetworkConnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkConnected.ToolTipText = "Es besteht eine Verbindung zum Internet";
            // 
            // tsNetworkDisconnected
            // 
            this.tsNetworkDisconnected.Image = global::com.mivenia.thesaurus.Properties.Resources.disconnected;
            this.tsNetworkDisconnected.Name = "tsNetworkDisconnected";
            this.tsNetworkDisconnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkDisconnected.ToolTipText = "Es besteht keine Verbindung zum Internet";
            // 
            // tsDiagnoseError
            // 
            this.tsDiagnoseError.Image = global::com.mivenia.thesaurus.Properties.Resources.TracingError;
            this.tsDiagnoseError.Name = "tsDiagnoseError";
            this.tsDiagnoseError.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseError.ToolTipText = "Die Diagnosedatei ist zu groß";
            this.tsDiagnoseError.Click += new System.EventHandler(this.TsDiagnoseErrorClick);
            // 
            // tsDiagnoseWarning
            // 
            this.tsDiagnoseWarning.Image = global::com.mivenia.thesaurus.Properties.Resources.TracingWarning;
            this.tsDiagnoseWarning.Name = "tsDiagnoseWarning";
            this.tsDiagnoseWarning.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseWarning.ToolTipText = "Die Diagnosedatei ist groß";
            this.tsDiagnoseWarning.Click += new System.EventHandler(this.TsDiagnoseWarningClick);
            // 
            // tsDiagnose
            // 
            this.tsDiagnose.Image = global::com.mivenia.thesaurus.Properties.Resources.Tracing;
            this.tsDiagnose.Name = "tsDiagnose";
            this.tsDiagnose.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnose.ToolTipText = "Der Programmlauf wird protokolliert";
            this.tsDiagnose.Click += new System.EventHandler(this.TsDiagnoseClick);
            // 
            // toolbarButtonMessagebox
            // 
            // Mono keeps the zero width of an AutoSize status item that was hidden at the first layout.
            this.toolbarButtonMessagebox.AutoSize = false;
            this.toolbarButtonMessagebox.Image = global::com.mivenia.thesaurus.Properties.Resources.Dialogs;
            this.toolbarButtonMessagebox.Name = "toolbarButtonMessagebox";
            this.toolbarButtonMessagebox.Size = new System.Drawing.Size(16, 17);
            this.toolbarButtonMessagebox.ToolTipText = "Ausgeblendete Meldungen verwalten";
            this.toolbarButtonMessagebox.Visible = false;
            this.toolbarButtonMessagebox.Click += new System.EventHandler(this.ToolbarButtonMessageboxClick);
            // 
            // _btnSelectAll
            // 
            this._btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSelectAll.BackColor = System.Drawing.Color.Transparent;
            this._btnSelectAll.Location = new System.Drawing.Point(12, 487);
            this._btnSelectAll.Name = "_btnSelectAll";
            this._btnSelectAll.Size = new System.Drawing.Size(120, 24);
            this._btnSelectAll.TabIndex = 54;
            this._btnSelectAll.Text = "Alle auswählen";
            this._btnSelectAll.UseVisualStyleBackColor = true;
            this._btnSelectAll.Click += new System.EventHandler(this.BtnSelectAllClick);
            // 
            // _btnSelectNone
            // 
            this._btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSelectNone.BackColor = System.Drawing.Color.Transparent;
            this._btnSelectNone.Location = new System.Drawing.Point(12, 487);
            this._btnSelectNone.Name = "_btnSelectNone";
            this._btnSelectNone.Size = new System.Drawing.Size(120, 24);
            this._btnSelectNone.TabIndex = 55;
            this._btnSelectNone.Text = "Alle abwählen";
            this._btnSelectNone.UseVisualStyleBackColor = true;
            this._btnSelectNone.Visible = false;
            this._btnSelectNone.Click += new System.EventHandler(this.BtnSelectNoneClick);
            // 
            // _chkSelectUnterbegriffe
            // 
            this._chkSelectUnterbegriffe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._chkSelectUnterbegriffe.AutoSize = true;
            this._chkSelectUnterbegriffe.Checked = true;
            this._chkSelectUnterbegriffe.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkSelectUnterbegriffe.Location = new System.Drawing.Point(107, 17);
            this._chkSelectUnterbegriffe.Name = "_chkSelectUnterbegriffe";
            this._chkSelectUnterbegriffe.Size = new System.Drawing.Size(184, 17);
            this._chkSelectUnterbegriffe.TabIndex = 56;
            this._chkSelectUnterbegriffe.Text = "Unterbegriffe automatisch wählen";
            this._chkSelectUnterbegriffe.UseVisualStyleBackColor = true;
            // 
            // _chkShowSelectedOnly
            // 
            this._chkShowSelectedOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._chkShowSelectedOnly.AutoSize = true;
            this._chkShowSelectedOnly.Location = new System.Drawing.Point(107, 17);
            this._chkShowSelectedOnly.Name = "_chkShowSelectedOnly";
            this._chkShowSelectedOnly.Size = new System.Drawing.Size(140, 17);
            this._chkShowSelectedOnly.TabIndex = 57;
            this._chkShowSelectedOnly.Text = "Nur selektierte anzeigen";
            this._chkShowSelectedOnly.UseVisualStyleBackColor = true;
            this._chkShowSelectedOnly.Visible = false;
            this._chkShowSelectedOnly.CheckedChanged += new System.EventHandler(this.ChkShowSelectedOnlyCheckedChanged);
            // 
            // _goupActions
            // 
            this._goupActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._goupActions.Controls.Add(this._btnBaumUmstrukturieren);
            this._goupActions.Controls.Add(this._btnTwoView);
            this._goupActions.Controls.Add(this._btnShowLexikon);
            this._goupActions.Controls.Add(this._chkShowSelectedOnly);
            this._goupActions.Controls.Add(this._chkSelectUnterbegriffe);
            this._goupActions.Controls.Add(this._btnSpellCheck);
            this._goupActions.Location = new System.Drawing.Point(12, 438);
            this._goupActions.Name = "_goupActions";
            this._goupActions.Size = new System.Drawing.Size(804, 41);
            this._goupActions.TabIndex = 58;
            this._goupActions.TabStop = false;
            this._goupActions.Visible = false;
            // 
            // _btnBaumUmstrukturieren
            // 
            this._btnBaumUmstrukturieren.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnBaumUmstrukturieren.Image = global::com.mivenia.thesaurus.Properties.Resources.Tree1;
            this._btnBaumUmstrukturieren.Location = new System.Drawing.Point(81, 17);
            this._btnBaumUmstrukturieren.Name = "_btnBaumUmstrukturieren";
            this._btnBaumUmstrukturieren.Size = new System.Drawing.Size(16, 16);
            this._btnBaumUmstrukturieren.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnBaumUmstrukturieren.TabIndex = 68;
            this._btnBaumUmstrukturieren.TabStop = false;
            this._btnBaumUmstrukturieren.Visible = false;
            this._btnBaumUmstrukturieren.Click += new System.EventHandler(this.BtnBaumUmstrukturierenClick);
            // 
            // _btnTwoView
            // 
            this._btnTwoView.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnTwoView.Image = global::com.mivenia.thesaurus.Properties.Resources.ArrangeSideBySideHS;
            this._btnTwoView.Location = new System.Drawing.Point(57, 17);
            this._btnTwoView.Name = "_btnTwoView";
            this._btnTwoView.Size = new System.Drawing.Size(16, 16);
            this._btnTwoView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnTwoView.TabIndex = 67;
            this._btnTwoView.TabStop = false;
            this._btnTwoView.Visible = false;
            this._btnTwoView.Click += new System.EventHandler(this.TwoViewClick);
            // 
            // _btnShowLexikon
            // 
            this._btnShowLexikon.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnShowLexikon.Image = global::com.mivenia.thesaurus.Properties.Resources.FindSynonym;
            this._btnShowLexikon.Location = new System.Drawing.Point(9, 17);
            this._btnShowLexikon.Name = "_btnShowLexikon";
            this._btnShowLexikon.Size = new System.Drawing.Size(16, 16);
            this._btnShowLexikon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnShowLexikon.TabIndex = 66;
            this._btnShowLexikon.TabStop = false;
            this._btnShowLexikon.Click += new System.EventHandler(this.BtnShowLexikonClick);
            // 
            // _btnSpellCheck
            // 
            this._btnSpellCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSpellCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnSpellCheck.Image = global::com.mivenia.thesaurus.Properties.Resources.CheckSpell;
            this._btnSpellCheck.Location = new System.Drawing.Point(33, 17);
            this._btnSpellCheck.Name = "_btnSpellCheck";
            this._btnSpellCheck.Size = new System.Drawing.Size(16, 16);
            this._btnSpellCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnSpellCheck.TabIndex = 62;
            this._btnSpellCheck.TabStop = false;
            this._btnSpellCheck.Click += new System.EventHandler(this.PictureBox2Click);
            // 
            // _btnExpandTree
            // 
            this._btnExpandTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnExpandTree.BackColor = System.Drawing.Color.Transparent;
            this._btnExpandTree.Location = new System.Drawing.Point(141, 487);
            this._btnExpandTree.Name = "_btnExpandTree";
            this._btnExpandTree.Size = new System.Drawing.Size(120, 24);
            this._btnExpandTree.TabIndex = 59;
            this._btnExpandTree.Text = "Alle aufklappen";
            this._btnExpandTree.UseVisualStyleBackColor = true;
            this._btnExpandTree.Visible = false;
            this._btnExpandTree.Click += new System.EventHandler(this.BtnExpandTreeClick);
            // 
            // _btnSaveSelection
            // 
            this._btnSaveSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSaveSelection.BackColor = System.Drawing.Color.Transparent;
            this._btnSaveSelection.Location = new System.Drawing.Point(12, 487);
            this._btnSaveSelection.Name = "_btnSaveSelection";
            this._btnSaveSelection.Size = new System.Drawing.Size(120, 24);
            this._btnSaveSelection.TabIndex = 60;
            this._btnSaveSelection.Text = "Selektion speichern ...";
            this._btnSaveSelection.UseVisualStyleBackColor = true;
            this._btnSaveSelection.Visible = false;
            this._btnSaveSelection.Click += new System.EventHandler(this.BtnSaveSelectionClick);
            // 
            // _btnBaumAufbauen
            // 
            this._btnBaumAufbauen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnBaumAufbauen.BackColor = System.Drawing.Color.Transparent;
            this._btnBaumAufbauen.Location = new System.Drawing.Point(12, 487);
            this._btnBaumAufbauen.Name = "_btnBaumAufbauen";
            this._btnBaumAufbauen.Size = new System.Drawing.Size(120, 24);
            this._btnBaumAufbauen.TabIndex = 61;
            this._btnBaumAufbauen.Text = "Baum anzeigen";
            this._btnBaumAufbauen.UseVisualStyleBackColor = true;
            this._btnBaumAufbauen.Visible = false;
            this._btnBaumAufbauen.Click += new System.EventHandler(this.BtnBaumAufbauenClick);
            // 
            // _btnFindNode
            // 
            this._btnFindNode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnFindNode.BackColor = System.Drawing.Color.Transparent;
            this._btnFindNode.Location = new System.Drawing.Point(270, 487);
            this._btnFindNode.Name = "_btnFindNode";
            this._btnFindNode.Size = new System.Drawing.Size(120, 24);
            this._btnFindNode.TabIndex = 62;
            this._btnFindNode.Text = "Suchen ...";
            this._btnFindNode.UseVisualStyleBackColor = true;
            this._btnFindNode.Visible = false;
            this._btnFindNode.Click += new System.EventHandler(this.BtnFindNodeClick);
            // 
            // _contextMenuStripTree
            // 
            this._contextMenuStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.begriffHinzufügenToolStripMenuItem,
            this.verschiebenToolStripMenuItem,
            this.sortierenToolStripMenuItem,
            this.toolStripMenuItem1,
            this.kopierenToolStripMenuItem,
            this.einfügenToolStripMenuItem,
            this.toolStripMenuItem3,
            this.begriffLöschenToolStripMenuItem,
            this.begriffUmbenennenToolStripMenuItem,
            this.toolStripMenuItem2,
            this.synonymeSuchenToolStripMenuItem,
            this.rechtschreibkontrolleToolStripMenuItem,
            this.toolStripMenuItem5,
            this.googleToolStripMenuItem});
            this._contextMenuStripTree.Name = "_contextMenuStripTree";
            this._contextMenuStripTree.Size = new System.Drawing.Size(189, 248);
            // 
            // begriffHinzufügenToolStripMenuItem
            // 
            this.begriffHinzufügenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gleicheEbeneToolStripMenuItem,
            this.untergeordnetToolStripMenuItem});
            this.begriffHinzufügenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.neu;
            this.begriffHinzufügenToolStripMenuItem.Name = "begriffHinzufügenToolStripMenuItem";
            this.begriffHinzufügenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.begriffHinzufügenToolStripMenuItem.Text = "Neu";
            // 
            // gleicheEbeneToolStripMenuItem
            // 
            this.gleicheEbeneToolStripMenuItem.Name = "gleicheEbeneToolStripMenuItem";
            this.gleicheEbeneToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.gleicheEbeneToolStripMenuItem.Text = "gleiche Ebene";
            this.gleicheEbeneToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuNeuGleicheEbeneClick);
            // 
            // untergeordnetToolStripMenuItem
            // 
            this.untergeordnetToolStripMenuItem.Name = "untergeordnetToolStripMenuItem";
            this.untergeordnetToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.untergeordnetToolStripMenuItem.Text = "untergeordnet";
            this.untergeordnetToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuNeuUntergeordnetClick);
            // 
            // verschiebenToolStripMenuItem
            // 
            this.verschiebenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eineEbeneHöherToolStripMenuItem,
            this.andereStelleToolStripMenuItem});
            this.verschiebenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.MoveNode;
            this.verschiebenToolStripMenuItem.Name = "verschiebenToolStripMenuItem";
            this.verschiebenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.verschiebenToolStripMenuItem.Text = "Verschieben";
            // 
            // eineEbeneHöherToolStripMenuItem
            // 
            this.eineEbeneHöherToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.MoveUp;
            this.eineEbeneHöherToolStripMenuItem.Name = "eineEbeneHöherToolStripMenuItem";
            this.eineEbeneHöherToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.eineEbeneHöherToolStripMenuItem.Text = "Eine Ebene höher";
            this.eineEbeneHöherToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuMoveNodeUpClick);
            // 
            // andereStelleToolStripMenuItem
            // 
            this.andereStelleToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.Tree;
            this.andereStelleToolStripMenuItem.Name = "andereStelleToolStripMenuItem";
            this.andereStelleToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.andereStelleToolStripMenuItem.Text = "An andere Stelle";
            this.andereStelleToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuMoveNodeInTreeClick);
            // 
            // sortierenToolStripMenuItem
            // 
            this.sortierenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aktuellenKnotenToolStripMenuItem,
            this.alleUntergeordnetenKnotenToolStripMenuItem,
            this.alleKnotenToolStripMenuItem});
            this.sortierenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.SortUpHS;
            this.sortierenToolStripMenuItem.Name = "sortierenToolStripMenuItem";
            this.sortierenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.sortierenToolStripMenuItem.Text = "Sortieren";
            // 
            // aktuellenKnotenToolStripMenuItem
            // 
            this.aktuellenKnotenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.CheckBoxHS;
            this.aktuellenKnotenToolStripMenuItem.Name = "aktuellenKnotenToolStripMenuItem";
            this.aktuellenKnotenToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.aktuellenKnotenToolStripMenuItem.Text = "Aktuellen Knoten";
            this.aktuellenKnotenToolStripMenuItem.Click += new System.EventHandler(this.AktuellenKnotenToolStripMenuItemClick);
            // 
            // alleUntergeordnetenKnotenToolStripMenuItem
            // 
            this.alleUntergeordnetenKnotenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.Tree;
            this.alleUntergeordnetenKnotenToolStripMenuItem.Name = "alleUntergeordnetenKnotenToolStripMenuItem";
            this.alleUntergeordnetenKnotenToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.alleUntergeordnetenKnotenToolStripMenuItem.Text = "Alle untergeordneten Knoten";
            this.alleUntergeordnetenKnotenToolStripMenuItem.Click += new System.EventHandler(this.AlleUntergeordnetenKnotenToolStripMenuItemClick);
            // 
            // alleKnotenToolStripMenuItem
            // 
            this.alleKnotenToolStripMenuItem.Name = "alleKnotenToolStripMenuItem";
            this.alleKnotenToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.alleKnotenToolStripMenuItem.Text = "Alle Knoten";
            this.alleKnotenToolStripMenuItem.Click += new System.EventHandler(this.AlleKnotenToolStripMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(185, 6);
            // 
            // kopierenToolStripMenuItem
            // 
            this.kopierenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.CutHS;
            this.kopierenToolStripMenuItem.Name = "kopierenToolStripMenuItem";
            this.kopierenToolStripMenuItem.RightToLeftAutoMirrorImage = true;
            this.kopierenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.kopierenToolStripMenuItem.Text = "Ausschneiden";
            this.kopierenToolStripMenuItem.Click += new System.EventHandler(this.KopierenToolStripMenuItemClick);
            // 
            // einfügenToolStripMenuItem
            // 
            this.einfügenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.PasteHS;
            this.einfügenToolStripMenuItem.Name = "einfügenToolStripMenuItem";
            this.einfügenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.einfügenToolStripMenuItem.Text = "Einfügen";
            this.einfügenToolStripMenuItem.Click += new System.EventHandler(this.EinfügenToolStripMenuItemClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(185, 6);
            // 
            // begriffLöschenToolStripMenuItem
            // 
            this.begriffLöschenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.Delete;
            this.begriffLöschenToolStripMenuItem.Name = "begriffLöschenToolStripMenuItem";
            this.begriffLöschenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.begriffLöschenToolStripMenuItem.Text = "Löschen";
            this.begriffLöschenToolStripMenuItem.Click += new System.EventHandler(this.BegriffLöschenToolStripMenuItemClick);
            // 
            // begriffUmbenennenToolStripMenuItem
            // 
            this.begriffUmbenennenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.Edit;
            this.begriffUmbenennenToolStripMenuItem.Name = "begriffUmbenennenToolStripMenuItem";
            this.begriffUmbenennenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.begriffUmbenennenToolStripMenuItem.Text = "Umbenennen";
            this.begriffUmbenennenToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuUmbenennenClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(185, 6);
            // 
            // synonymeSuchenToolStripMenuItem
            // 
            this.synonymeSuchenToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.FindSynonym;
            this.synonymeSuchenToolStripMenuItem.Name = "synonymeSuchenToolStripMenuItem";
            this.synonymeSuchenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.synonymeSuchenToolStripMenuItem.Text = "Synonyme";
            this.synonymeSuchenToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuFindeSynonymeClick);
            // 
            // rechtschreibkontrolleToolStripMenuItem
            // 
            this.rechtschreibkontrolleToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.CheckSpell;
            this.rechtschreibkontrolleToolStripMenuItem.Name = "rechtschreibkontrolleToolStripMenuItem";
            this.rechtschreibkontrolleToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.rechtschreibkontrolleToolStripMenuItem.Text = "Rechtschreibkontrolle";
            this.rechtschreibkontrolleToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuCheckRechtschreibungClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(185, 6);
            // 
            // googleToolStripMenuItem
            // 
            this.googleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.begriffToolStripMenuItem,
            this.begriffsketteToolStripMenuItem});
            this.googleToolStripMenuItem.Image = global::com.mivenia.thesaurus.Properties.Resources.Recherche;
            this.googleToolStripMenuItem.Name = "googleToolStripMenuItem";
            this.googleToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.googleToolStripMenuItem.Text = "Recherchieren";
            // 
            // begriffToolStripMenuItem
            // 
            this.begriffToolStripMenuItem.Name = "begriffToolStripMenuItem";
            this.begriffToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.begriffToolStripMenuItem.Text = "Begriff";
            this.begriffToolStripMenuItem.Click += new System.EventHandler(this.BegriffToolStripMenuItemClick);
            // 
            // begriffsketteToolStripMenuItem
            // 
            this.begriffsketteToolStripMenuItem.Name = "begriffsketteToolStripMenuItem";
            this.begriffsketteToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.begriffsketteToolStripMenuItem.Text = "Begriffskette";
            this.begriffsketteToolStripMenuItem.Click += new System.EventHandler(this.BegriffsketteToolStripMenuItemClick);
            // 
            // _btnCollapseTree
            // 
            this._btnCollapseTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnCollapseTree.BackColor = System.Drawing.Color.Transparent;
            this._btnCollapseTree.Location = new System.Drawing.Point(141, 487);
            this._btnCollapseTree.Name = "_btnCollapseTree";
            this._btnCollapseTree.Size = new System.Drawing.Size(120, 24);
            this._btnCollapseTree.TabIndex = 63;
            this._btnCollapseTree.Text = "Alle einklappen";
            this._btnCollapseTree.UseVisualStyleBackColor = true;
            this._btnCollapseTree.Visible = false;
            this._btnCollapseTree.Click += new System.EventHandler(this.BtnCollapseAllClick);
            // 
            // _btnSimulateImport
            // 
            this._btnSimulateImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSimulateImport.BackColor = System.Drawing.Color.Transparent;
            this._btnSimulateImport.Enabled = false;
            this._btnSimulateImport.Location = new System.Drawing.Point(398, 487);
            this._btnSimulateImport.Name = "_btnSimulateImport";
            this._btnSimulateImport.Size = new System.Drawing.Size(120, 24);
            this._btnSimulateImport.TabIndex = 64;
            this._btnSimulateImport.Text = "Simulation";
            this._btnSimulateImport.UseVisualStyleBackColor = true;
            this._btnSimulateImport.Visible = false;
            this._btnSimulateImport.Click += new System.EventHandler(this.BtnSimulateImportClick);
            // 
            // _btnSaveMiveniaTree
            // 
            this._btnSaveMiveniaTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSaveMiveniaTree.BackColor = System.Drawing.Color.Transparent;
            this._btnSaveMiveniaTree.Location = new System.Drawing.Point(270, 487);
            this._btnSaveMiveniaTree.Name = "_btnSaveMiveniaTree";
            this._btnSaveMiveniaTree.Size = new System.Drawing.Size(120, 24);
            this._btnSaveMiveniaTree.TabIndex = 67;
            this._btnSaveMiveniaTree.Text = "Speichern ...";
            this._btnSaveMiveniaTree.UseVisualStyleBackColor = true;
            this._btnSaveMiveniaTree.Visible = false;
            this._btnSaveMiveniaTree.Click += new System.EventHandler(this.BtnSaveMiveniaTreeClick);
            // 
            // _btnUploadSelection
            // 
            this._btnUploadSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnUploadSelection.BackColor = System.Drawing.Color.Transparent;
            this._btnUploadSelection.Enabled = false;
            this._btnUploadSelection.Location = new System.Drawing.Point(141, 487);
            this._btnUploadSelection.Name = "_btnUploadSelection";
            this._btnUploadSelection.Size = new System.Drawing.Size(120, 24);
            this._btnUploadSelection.TabIndex = 68;
            this._btnUploadSelection.Text = "Upload ...";
            this._btnUploadSelection.UseVisualStyleBackColor = true;
            this._btnUploadSelection.Visible = false;
            this._btnUploadSelection.Click += new System.EventHandler(this.BtnUploadSelectionClick);
            // 
            // DlgThesaurus
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(832, 539);
            this.Controls.Add(this._goupActions);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnZurueck);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this._btnSaveMiveniaTree);
            this.Controls.Add(this._btnSimulateImport);
            this.Controls.Add(this._btnFindNode);
            this.Controls.Add(this._btnExpandTree);
            this.Controls.Add(this._btnCollapseTree);
            this.Controls.Add(this._btnUploadSelection);
            this.Controls.Add(this._btnSelectAll);
            this.Controls.Add(this._btnBaumAufbauen);
            this.Controls.Add(this._btnSaveSelection);
            this.Controls.Add(this._btnSelectNone);
            this.Controls.Add(this._btnWeiter);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(840, 500);
            this.Name = "DlgThesaurus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "mivenia - Thesaurus";
            this.tabControl1.ResumeLayout(false);
            this.tabPageReadData.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupLocalFileAccessParameters.ResumeLayout(false);
            this.groupLocalFileAccessParameters.PerformLayout();
            this.groupRemoteFileAccessParameters.ResumeLayout(false);
            this.groupRemoteFileAccessParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefreshClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.structureFileInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnSucheBegriff)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPageTree.ResumeLayout(false);
            this.tabPageTree.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabPageText.ResumeLayout(false);
            this.tabPageText.PerformLayout();
            this.tabPageImportParameters.ResumeLayout(false);
            this.tabPageImportParameters.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgSchlagwortbaum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgKetegorieSynonym)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgOrtSynonym)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgSchlagwortSynonym)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgOrtbaum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._imgKategoriebaum)).EndInit();
            this.tabPageSimulationTab.ResumeLayout(false);
            this.tabPageImport.ResumeLayout(false);
            this.tabPageImport.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this._goupActions.ResumeLayout(false);
            this._goupActions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnBaumUmstrukturieren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnTwoView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnShowLexikon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnSpellCheck)).EndInit();
            this._contextMenuStripTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TreeView _treeData;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageTree;
        private System.Windows.Forms.TabPage tabPageText;
        private System.Windows.Forms.TreeView _tvMivenia;
        private System.Windows.Forms.TabPage tabPageReadData;
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnZurueck;
        private System.Windows.Forms.Button _btnWeiter;
        private System.Windows.Forms.TabPage tabPageImportParameters;
        private System.Windows.Forms.RadioButton radio_Import_Ortbaum;
        private System.Windows.Forms.RadioButton radio_Import_Kategoriebaum;
        private System.Windows.Forms.RadioButton radio_Import_Schlagwortbaum;
        private System.Windows.Forms.PictureBox _imgSchlagwortbaum;
        private System.Windows.Forms.PictureBox _imgOrtbaum;
        private System.Windows.Forms.PictureBox _imgKategoriebaum;
        private System.Windows.Forms.RadioButton radio_Synonym_Schlagwort;
        private System.Windows.Forms.RadioButton radio_Synonym_Ort;
        private System.Windows.Forms.RadioButton radio_Synonym_Kategorie;
        private System.Windows.Forms.PictureBox _imgKetegorieSynonym;
        private System.Windows.Forms.PictureBox _imgOrtSynonym;
        private System.Windows.Forms.PictureBox _imgSchlagwortSynonym;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label _lblZusammenfassung;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStateError;
        private System.Windows.Forms.ToolStripStatusLabel tsStateWarning;
        private System.Windows.Forms.ToolStripStatusLabel tsStateOK;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusFileName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusSpacer1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusSelektiert;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusSpacer2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusCurrentTree;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusSpacer3;
        private System.Windows.Forms.ToolStripStatusLabel _toolstripStatuspixafeBaum;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkConnected;
        private System.Windows.Forms.ToolStripStatusLabel tsNetworkDisconnected;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseError;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseWarning;
        private System.Windows.Forms.ToolStripStatusLabel tsDiagnose;
        private System.Windows.Forms.ToolStripStatusLabel toolbarButtonMessagebox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel _linkPixaWebseiteThesaurus;
        private System.Windows.Forms.LinkLabel _linkPixaForumThesaurus;
        private System.Windows.Forms.LinkLabel linkLabelThesaurus;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox btnAbout;
        private System.Windows.Forms.Button _btnSelectAll;
        private System.Windows.Forms.Button _btnSelectNone;
        private System.Windows.Forms.ListBox _lstBoxSelectedItems;
        private System.Windows.Forms.ListBox _lstBoxAllItems;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView _treeData_2;
        private System.Windows.Forms.CheckBox _chkSelectUnterbegriffe;
        private System.Windows.Forms.CheckBox _chkShowSelectedOnly;
        private System.Windows.Forms.GroupBox _goupActions;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button _btnExpandTree;
        private System.Windows.Forms.Button _btnSaveSelection;
        private System.Windows.Forms.Button _btnBaumAufbauen;
        private System.Windows.Forms.PictureBox _btnSpellCheck;
        private System.Windows.Forms.Label _lblNullSelektion;
        private System.Windows.Forms.Label _lblKeineDaten;
        private System.Windows.Forms.Button _btnFindNode;
        private System.Windows.Forms.Label _lblSelectd;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStripTree;
        private System.Windows.Forms.ToolStripMenuItem begriffHinzufügenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gleicheEbeneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem untergeordnetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verschiebenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eineEbeneHöherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem andereStelleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortierenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aktuellenKnotenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alleUntergeordnetenKnotenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alleKnotenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem kopierenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einfügenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem begriffLöschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem begriffUmbenennenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem synonymeSuchenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rechtschreibkontrolleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem googleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem begriffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem begriffsketteToolStripMenuItem;
        private System.Windows.Forms.Button _btnSimulateImport;
        private System.Windows.Forms.Button _btnCollapseTree;
        private System.Windows.Forms.Button _btnSaveMiveniaTree;
        private System.Windows.Forms.PictureBox _btnTwoView;
        private System.Windows.Forms.PictureBox _btnShowLexikon;
        private System.Windows.Forms.PictureBox _btnBaumUmstrukturieren;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupLocalFileAccessParameters;
        private System.Windows.Forms.ComboBox cbEncoding;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.GroupBox groupRemoteFileAccessParameters;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.PictureBox btnRefreshClient;
        private System.Windows.Forms.RadioButton radioButtonUseRemoteFile;
        private System.Windows.Forms.RadioButton radioButtonUseLocalFile;
        private System.Windows.Forms.Label lblCountCurrentView;
        private System.Windows.Forms.Label lblCountSDs;
        private System.Windows.Forms.PictureBox btnFilter;
        private System.Windows.Forms.PictureBox _btnSucheBegriff;
        private System.Windows.Forms.CheckBox _checkHinzuladen;
        private System.Windows.Forms.Panel _panelSuchBegriffWarning;
        private System.Windows.Forms.Panel _panelFilterWarning;
        private System.Windows.Forms.BindingSource structureFileInfoBindingSource;
        private System.Windows.Forms.Button _btnUploadSelection;
        private System.Windows.Forms.DataGridViewTextBoxColumn Kategorie;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn countItemsDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn authorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn datePublishedDataGridViewTextBoxColumn;
    }
}
