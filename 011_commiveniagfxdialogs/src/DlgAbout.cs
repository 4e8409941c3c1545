/*
 * Shows a modal information dialog with the product version, a grid of product web links, a
 * character-set selector for metadata, and buttons for diagnostics, help and closing. The
 * constructor builds the controls, hooks the key and load handlers and stores the online flag.
 * Every link handler then goes through OpenLink, which checks that flag. On load, the combo box is
 * filled from the static ExifAnalyzer state, and each later selection is written back to that same
 * shared state.
 */
using DlgGfxMain = global::mivenia.MailSlotServer.mivenia_GFX_Form;
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.metadata;

#endregion

namespace com.mivenia.gfx.dialogs
{
    public class DlgAbout : Form
    {
        #region Static Fields

        /// <summary>
        /// Per-class logger; each method's tracer is created from it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgAbout));

        #endregion

        #region Fields

        /// <summary>
        /// Online state passed in at construction and never rechecked; OpenLink uses it to decide
        /// between launching a URL and showing a notice.
        /// </summary>
        private readonly bool _bOnline;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label _labelVersion;
        private Label label2;
        private TableLayoutPanel _layoutPanel;
        private Button btnClose;
        private Label _lblpixafe;
        private LinkLabel _linkKonzept;
        private Label _lblMobile;
        private LinkLabel _lblpixafeMobileWeb;
        private Label label3;
        private LinkLabel _lblDemoMobile;
        private LinkLabel _lblLinkWebserver;
        private LinkLabel _lblMiveniaForum;
        private Label label5;
        private LinkLabel _linkMiveniaEarth;
        private LinkLabel _linkPixafewww;
        private LinkLabel _linkPresse;
        private Label _lblPpt;
        private LinkLabel _lblLinkPPT;
        private LinkLabel _linkOnlinehilfe;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label _lbl3264;
        private Button btnHilfe;
        private Label label4;
        private LinkLabel _lblLinkThesaurus;
        private LinkLabel _linkStudenten;
        private Button btnDiagnose;
        private ComboBox comboCharset;
        private Label label6;
        private Label label7;
        private Label label9;
        private Label label8;
        private LinkLabel _lblLinkQuery;
        private LinkLabel _lblLinkVideo;
        private LinkLabel _lblLinkTransfer;
        private LinkLabel _linkReferenzen;
        private LinkLabel _linkNewsletter;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Pass true only when an internet connection is available, because link clicks rely on
        /// this value for the dialog's whole lifetime.
        /// </summary>
        public DlgAbout(bool online)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                // Controls must exist before the lines below set their properties and assign
                // AcceptButton.
                InitializeComponent();
                // With key preview, the form sees Escape and F1 before the focused control does,
                // so those shortcuts work from any control.
                KeyPreview = true;
                KeyDown += DlgAboutBox_KeyDown;
                Load += DlgAboutBoxLoad;

                // Enter clicks the close button; since that button carries DialogResult.OK,
                // ShowDialog returns OK.
                AcceptButton = btnClose;
                _bOnline = online;
                // Shows the four-part version of the assembly that contains this dialog, not that
                // of the calling executable.
                _labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
                _lbl3264.Text = "32 Bit";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the designer component container, if one exists, before the base form disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Erforderliche Methode für die Designerunterstützung.
        ///     Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAbout));
            this.label1 = new System.Windows.Forms.Label();
            this._labelVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._lblLinkWebserver = new System.Windows.Forms.LinkLabel();
            this._linkPixafewww = new System.Windows.Forms.LinkLabel();
            this._lblMiveniaForum = new System.Windows.Forms.LinkLabel();
            this._linkMiveniaEarth = new System.Windows.Forms.LinkLabel();
            this._lblMobile = new System.Windows.Forms.Label();
            this._lblpixafeMobileWeb = new System.Windows.Forms.LinkLabel();
            this._lblPpt = new System.Windows.Forms.Label();
            this._lblLinkPPT = new System.Windows.Forms.LinkLabel();
            this._lblDemoMobile = new System.Windows.Forms.LinkLabel();
            this._linkKonzept = new System.Windows.Forms.LinkLabel();
            this._linkPresse = new System.Windows.Forms.LinkLabel();
            this._linkOnlinehilfe = new System.Windows.Forms.LinkLabel();
            this._lblpixafe = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._lblLinkThesaurus = new System.Windows.Forms.LinkLabel();
            this._linkStudenten = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this._lbl3264 = new System.Windows.Forms.Label();
            this.btnHilfe = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnDiagnose = new System.Windows.Forms.Button();
            this.comboCharset = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._lblLinkQuery = new System.Windows.Forms.LinkLabel();
            this._lblLinkVideo = new System.Windows.Forms.LinkLabel();
            this._lblLinkTransfer = new System.Windows.Forms.LinkLabel();
            this._linkReferenzen = new System.Windows.Forms.LinkLabel();
            this._linkNewsletter = new System.Windows.Forms.LinkLabel();
            this._layoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(361, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "mivenia GFX";
            // 
            // _labelVersion
            // 
            this._labelVersion.AutoSize = true;
            this._labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelVersion.Location = new System.Drawing.Point(442, 90);
            this._labelVersion.Name = "_labelVersion";
            this._labelVersion.Size = new System.Drawing.Size(42, 13);
            this._labelVersion.TabIndex = 2;
            this._labelVersion.Text = "Version";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(361, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "(C) 2000 - 2015 mivenia GbR";
            // 
            // _layoutPanel
            // 
            this._layoutPanel.ColumnCount = 3;
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.92504F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.3898F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.68516F));
            this._layoutPanel.Controls.Add(this.label9, 0, 8);
            this._layoutPanel.Controls.Add(this.label4, 0, 5);
            this._layoutPanel.Controls.Add(this.label3, 0, 2);
            this._layoutPanel.Controls.Add(this._lblLinkWebserver, 1, 2);
            this._layoutPanel.Controls.Add(this._linkPixafewww, 1, 0);
            this._layoutPanel.Controls.Add(this._lblMiveniaForum, 2, 2);
            this._layoutPanel.Controls.Add(this._linkMiveniaEarth, 1, 1);
            this._layoutPanel.Controls.Add(this._lblMobile, 0, 3);
            this._layoutPanel.Controls.Add(this._lblpixafeMobileWeb, 1, 3);
            this._layoutPanel.Controls.Add(this._lblPpt, 0, 4);
            this._layoutPanel.Controls.Add(this._lblLinkPPT, 1, 4);
            this._layoutPanel.Controls.Add(this._lblDemoMobile, 2, 0);
            this._layoutPanel.Controls.Add(this._linkKonzept, 2, 1);
            this._layoutPanel.Controls.Add(this._linkPresse, 2, 3);
            this._layoutPanel.Controls.Add(this._linkOnlinehilfe, 2, 4);
            this._layoutPanel.Controls.Add(this._lblpixafe, 0, 0);
            this._layoutPanel.Controls.Add(this.label5, 0, 1);
            this._layoutPanel.Controls.Add(this._lblLinkThesaurus, 1, 5);
            this._layoutPanel.Controls.Add(this._linkStudenten, 2, 5);
            this._layoutPanel.Controls.Add(this.label7, 0, 6);
            this._layoutPanel.Controls.Add(this.label8, 0, 7);
            this._layoutPanel.Controls.Add(this._lblLinkQuery, 1, 6);
            this._layoutPanel.Controls.Add(this._lblLinkVideo, 1, 7);
            this._layoutPanel.Controls.Add(this._lblLinkTransfer, 1, 8);
            this._layoutPanel.Controls.Add(this._linkReferenzen, 2, 6);
            this._layoutPanel.Controls.Add(this._linkNewsletter, 2, 7);
            this._layoutPanel.Location = new System.Drawing.Point(362, 127);
            this._layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 9;
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this._layoutPanel.Size = new System.Drawing.Size(333, 141);
            this._layoutPanel.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(0, 120);
            this.label9.Margin = new System.Windows.Forms.Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "mivenia Transfer";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 75);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "mivenia Thesaurus";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 30);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "mivenia Webserver";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkWebserver
            // 
            this._lblLinkWebserver.AutoSize = true;
            this._lblLinkWebserver.Location = new System.Drawing.Point(169, 30);
            this._lblLinkWebserver.Name = "_lblLinkWebserver";
            this._lblLinkWebserver.Size = new System.Drawing.Size(52, 13);
            this._lblLinkWebserver.TabIndex = 9;
            this._lblLinkWebserver.TabStop = true;
            this._lblLinkWebserver.Text = "Webseite";
            this._lblLinkWebserver.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkWebserverLinkClicked);
            // 
            // _linkPixafewww
            // 
            this._linkPixafewww.AutoSize = true;
            this._linkPixafewww.Location = new System.Drawing.Point(169, 0);
            this._linkPixafewww.Name = "_linkPixafewww";
            this._linkPixafewww.Size = new System.Drawing.Size(52, 13);
            this._linkPixafewww.TabIndex = 14;
            this._linkPixafewww.TabStop = true;
            this._linkPixafewww.Text = "Webseite";
            this._linkPixafewww.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixafewwwLinkClicked);
            // 
            // _lblMiveniaForum
            // 
            this._lblMiveniaForum.AutoSize = true;
            this._lblMiveniaForum.Location = new System.Drawing.Point(236, 30);
            this._lblMiveniaForum.Name = "_lblMiveniaForum";
            this._lblMiveniaForum.Size = new System.Drawing.Size(36, 13);
            this._lblMiveniaForum.TabIndex = 5;
            this._lblMiveniaForum.TabStop = true;
            this._lblMiveniaForum.Text = "Forum";
            this._lblMiveniaForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblMiveniaForumLinkClicked);
            // 
            // _linkMiveniaEarth
            // 
            this._linkMiveniaEarth.AutoSize = true;
            this._linkMiveniaEarth.Location = new System.Drawing.Point(169, 15);
            this._linkMiveniaEarth.Name = "_linkMiveniaEarth";
            this._linkMiveniaEarth.Size = new System.Drawing.Size(52, 13);
            this._linkMiveniaEarth.TabIndex = 12;
            this._linkMiveniaEarth.TabStop = true;
            this._linkMiveniaEarth.Text = "Webseite";
            this._linkMiveniaEarth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkMiveniaEarthLinkClicked);
            // 
            // _lblMobile
            // 
            this._lblMobile.AutoSize = true;
            this._lblMobile.Location = new System.Drawing.Point(0, 45);
            this._lblMobile.Margin = new System.Windows.Forms.Padding(0);
            this._lblMobile.Name = "_lblMobile";
            this._lblMobile.Size = new System.Drawing.Size(68, 13);
            this._lblMobile.TabIndex = 2;
            this._lblMobile.Text = "mivenia mobile";
            this._lblMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblpixafeMobileWeb
            // 
            this._lblpixafeMobileWeb.AutoSize = true;
            this._lblpixafeMobileWeb.Location = new System.Drawing.Point(169, 45);
            this._lblpixafeMobileWeb.Name = "_lblpixafeMobileWeb";
            this._lblpixafeMobileWeb.Size = new System.Drawing.Size(52, 13);
            this._lblpixafeMobileWeb.TabIndex = 3;
            this._lblpixafeMobileWeb.TabStop = true;
            this._lblpixafeMobileWeb.Text = "Webseite";
            this._lblpixafeMobileWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblpixafeMobileWebLinkClicked);
            // 
            // _lblPpt
            // 
            this._lblPpt.AutoSize = true;
            this._lblPpt.Location = new System.Drawing.Point(0, 60);
            this._lblPpt.Margin = new System.Windows.Forms.Padding(0);
            this._lblPpt.Name = "_lblPpt";
            this._lblPpt.Size = new System.Drawing.Size(95, 13);
            this._lblPpt.TabIndex = 6;
            this._lblPpt.Text = "mivenia Power Point";
            this._lblPpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkPPT
            // 
            this._lblLinkPPT.AutoSize = true;
            this._lblLinkPPT.Location = new System.Drawing.Point(169, 60);
            this._lblLinkPPT.Name = "_lblLinkPPT";
            this._lblLinkPPT.Size = new System.Drawing.Size(52, 13);
            this._lblLinkPPT.TabIndex = 7;
            this._lblLinkPPT.TabStop = true;
            this._lblLinkPPT.Text = "Webseite";
            this._lblLinkPPT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkPptLinkClicked);
            // 
            // _lblDemoMobile
            // 
            this._lblDemoMobile.AutoSize = true;
            this._lblDemoMobile.Location = new System.Drawing.Point(236, 0);
            this._lblDemoMobile.Name = "_lblDemoMobile";
            this._lblDemoMobile.Size = new System.Drawing.Size(56, 13);
            this._lblDemoMobile.TabIndex = 4;
            this._lblDemoMobile.TabStop = true;
            this._lblDemoMobile.Text = "Demofilme";
            this._lblDemoMobile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblDemoMobileLinkClicked);
            // 
            // _linkKonzept
            // 
            this._linkKonzept.AutoSize = true;
            this._linkKonzept.Location = new System.Drawing.Point(236, 15);
            this._linkKonzept.Name = "_linkKonzept";
            this._linkKonzept.Size = new System.Drawing.Size(46, 13);
            this._linkKonzept.TabIndex = 1;
            this._linkKonzept.TabStop = true;
            this._linkKonzept.Text = "Konzept";
            this._linkKonzept.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkKonzeptLinkClicked);
            // 
            // _linkPresse
            // 
            this._linkPresse.AutoSize = true;
            this._linkPresse.Location = new System.Drawing.Point(236, 45);
            this._linkPresse.Name = "_linkPresse";
            this._linkPresse.Size = new System.Drawing.Size(77, 13);
            this._linkPresse.TabIndex = 13;
            this._linkPresse.TabStop = true;
            this._linkPresse.Text = "Pressestimmen";
            this._linkPresse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPresseLinkClicked);
            // 
            // _linkOnlinehilfe
            // 
            this._linkOnlinehilfe.AutoSize = true;
            this._linkOnlinehilfe.Location = new System.Drawing.Point(236, 60);
            this._linkOnlinehilfe.Name = "_linkOnlinehilfe";
            this._linkOnlinehilfe.Size = new System.Drawing.Size(56, 13);
            this._linkOnlinehilfe.TabIndex = 15;
            this._linkOnlinehilfe.TabStop = true;
            this._linkOnlinehilfe.Text = "Onlinehilfe";
            this._linkOnlinehilfe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOnlinehilfeLinkClicked);
            // 
            // _lblpixafe
            // 
            this._lblpixafe.AutoSize = true;
            this._lblpixafe.Location = new System.Drawing.Point(0, 0);
            this._lblpixafe.Margin = new System.Windows.Forms.Padding(0);
            this._lblpixafe.Name = "_lblpixafe";
            this._lblpixafe.Size = new System.Drawing.Size(138, 13);
            this._lblpixafe.TabIndex = 0;
            this._lblpixafe.Text = "mivenia - die Bilderdatenbank";
            this._lblpixafe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 15);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "mivenia Earth";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkThesaurus
            // 
            this._lblLinkThesaurus.AutoSize = true;
            this._lblLinkThesaurus.Location = new System.Drawing.Point(169, 75);
            this._lblLinkThesaurus.Name = "_lblLinkThesaurus";
            this._lblLinkThesaurus.Size = new System.Drawing.Size(52, 13);
            this._lblLinkThesaurus.TabIndex = 16;
            this._lblLinkThesaurus.TabStop = true;
            this._lblLinkThesaurus.Text = "Webseite";
            this._lblLinkThesaurus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkThesaurusLinkClicked);
            // 
            // _linkStudenten
            // 
            this._linkStudenten.AutoSize = true;
            this._linkStudenten.Location = new System.Drawing.Point(236, 75);
            this._linkStudenten.Name = "_linkStudenten";
            this._linkStudenten.Size = new System.Drawing.Size(90, 13);
            this._linkStudenten.TabIndex = 17;
            this._linkStudenten.TabStop = true;
            this._linkStudenten.Text = "Studentenversion";
            this._linkStudenten.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkStudentenLinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(0, 90);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "mivenia Query";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(613, 285);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(82, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // _lbl3264
            // 
            this._lbl3264.AutoSize = true;
            this._lbl3264.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbl3264.Location = new System.Drawing.Point(661, 103);
            this._lbl3264.Name = "_lbl3264";
            this._lbl3264.Size = new System.Drawing.Size(34, 13);
            this._lbl3264.TabIndex = 11;
            this._lbl3264.Text = "32 Bit";
            // 
            // btnHilfe
            // 
            this.btnHilfe.Location = new System.Drawing.Point(525, 285);
            this.btnHilfe.Name = "btnHilfe";
            this.btnHilfe.Size = new System.Drawing.Size(82, 23);
            this.btnHilfe.TabIndex = 12;
            this.btnHilfe.Text = "Hilfe";
            this.btnHilfe.UseVisualStyleBackColor = true;
            this.btnHilfe.Click += new System.EventHandler(this.BtnHilfeClick);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::com.mivenia.gfx.Properties.Resources.PlakatMIVENIA2;
            this.pictureBox2.Location = new System.Drawing.Point(12, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(339, 270);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(362, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnDiagnose
            // 
            this.btnDiagnose.Location = new System.Drawing.Point(437, 285);
            this.btnDiagnose.Name = "btnDiagnose";
            this.btnDiagnose.Size = new System.Drawing.Size(82, 23);
            this.btnDiagnose.TabIndex = 13;
            this.btnDiagnose.Text = "Diagnose";
            this.btnDiagnose.UseVisualStyleBackColor = true;
            this.btnDiagnose.Click += new System.EventHandler(this.BtnDiagnoseClick);
            // 
            // comboCharset
            // 
            this.comboCharset.FormattingEnabled = true;
            this.comboCharset.Location = new System.Drawing.Point(167, 286);
            this.comboCharset.Name = "comboCharset";
            this.comboCharset.Size = new System.Drawing.Size(184, 21);
            this.comboCharset.TabIndex = 14;
            this.comboCharset.SelectedIndexChanged += new System.EventHandler(this.ComboCharsetSelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 289);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(134, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Zeichensatz für Metadaten";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(0, 105);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "mivenia Video";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkQuery
            // 
            this._lblLinkQuery.AutoSize = true;
            this._lblLinkQuery.Location = new System.Drawing.Point(169, 90);
            this._lblLinkQuery.Name = "_lblLinkQuery";
            this._lblLinkQuery.Size = new System.Drawing.Size(52, 13);
            this._lblLinkQuery.TabIndex = 22;
            this._lblLinkQuery.TabStop = true;
            this._lblLinkQuery.Text = "Webseite";
            this._lblLinkQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkQueryLinkClicked);
            // 
            // _lblLinkVideo
            // 
            this._lblLinkVideo.AutoSize = true;
            this._lblLinkVideo.Location = new System.Drawing.Point(169, 105);
            this._lblLinkVideo.Name = "_lblLinkVideo";
            this._lblLinkVideo.Size = new System.Drawing.Size(52, 13);
            this._lblLinkVideo.TabIndex = 24;
            this._lblLinkVideo.TabStop = true;
            this._lblLinkVideo.Text = "Webseite";
            this._lblLinkVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkVideoLinkClicked);
            // 
            // _lblLinkTransfer
            // 
            this._lblLinkTransfer.AutoSize = true;
            this._lblLinkTransfer.Location = new System.Drawing.Point(169, 120);
            this._lblLinkTransfer.Name = "_lblLinkTransfer";
            this._lblLinkTransfer.Size = new System.Drawing.Size(52, 13);
            this._lblLinkTransfer.TabIndex = 27;
            this._lblLinkTransfer.TabStop = true;
            this._lblLinkTransfer.Text = "Webseite";
            this._lblLinkTransfer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkTransferLinkClicked);
            // 
            // _linkReferenzen
            // 
            this._linkReferenzen.AutoSize = true;
            this._linkReferenzen.Location = new System.Drawing.Point(236, 90);
            this._linkReferenzen.Name = "_linkReferenzen";
            this._linkReferenzen.Size = new System.Drawing.Size(82, 13);
            this._linkReferenzen.TabIndex = 28;
            this._linkReferenzen.TabStop = true;
            this._linkReferenzen.Text = "Kundenstimmen";
            this._linkReferenzen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkReferenzenLinkClicked);
            // 
            // _linkNewsletter
            // 
            this._linkNewsletter.AutoSize = true;
            this._linkNewsletter.Location = new System.Drawing.Point(236, 105);
            this._linkNewsletter.Name = "_linkNewsletter";
            this._linkNewsletter.Size = new System.Drawing.Size(57, 13);
            this._linkNewsletter.TabIndex = 29;
            this._linkNewsletter.TabStop = true;
            this._linkNewsletter.Text = "Newsletter";
            this._linkNewsletter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkNewsletterLinkClicked);
            // 
            // DlgAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(712, 311);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboCharset);
            this.Controls.Add(this.btnDiagnose);
            this.Controls.Add(this.btnHilfe);
            this.Controls.Add(this._lbl3264);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this._layoutPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._labelVersion);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAbout";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Über mivenia GFX";
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Runs once when the form first loads, after the constructor.
        /// </summary>
        private void DlgAboutBoxLoad(object sender, EventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                ApplyToolTips();

                // Items must be added before SelectedIndex is set; an index at or beyond the item
                // count throws ArgumentOutOfRangeException.
                foreach (string character_set in ExifAnalyzer.CharacterSets)
                {
                    comboCharset.Items.Add(character_set);
                }
                // Moving from -1 to a valid index raises SelectedIndexChanged, so the current
                // character set is written back to ExifAnalyzer once during load.
                comboCharset.SelectedIndex = ExifAnalyzer.CurrentCharacterSetIndex;
            }
        }

        private void ApplyToolTips()
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                // ShowAlways lets the tips appear even when the dialog is not the active window.
                var ttSettings = new ToolTip { ShowAlways = true };

                ttSettings.SetToolTip(btnDiagnose, "Diagnosedaten anzeigen");
                ttSettings.SetToolTip(btnHilfe, "Onlinehilfe zu mivenia GFX");
                ttSettings.SetToolTip(btnClose, "Dialog schließen");
            }
        }

        /// <summary>
        /// Shared by every link handler. Online, the URL goes to the shell and opens in the default
        /// handler. Offline, an informational message appears and nothing is launched.
        /// </summary>
        private void OpenLink(string url)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                if (_bOnline)
                {
                    Process.Start(url);
                }
                else
                {
                    XMessageBox.Show(
                        "Es besteht keine Internetverbindung." + Environment.NewLine + 
                        "Ohne Internetverbindung kann auf die gewünschte Webseite nicht zugrgriffen werden.",
                        "Keine Internetverbindung",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }
        }

        private void DlgAboutBox_KeyDown(object sender, KeyEventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                // Escape closes the dialog through the same path as the close button.
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }

                // F1 opens the same help page as the help button, through the main form's static
                // helper.
                if (e.KeyCode == Keys.F1)
                {
                    DlgGfxMain.ShowOnlineHelp("gfx.htm");
                }
            }
        }

        /// <summary>
        /// Each link handler below passes one fixed URL to OpenLink, so the online check applies to
        /// all of them.
        /// </summary>
        private void LinkPixafewwwLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example");
        }

        private void LblDemoMobileLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_demo.html");

        }

        private void LinkKonzeptLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_konzept.html");
        }

        private void LblMiveniaForumLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_forum.html");
        }

        private void LinkPresseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/ref.html");
        }

        private void LinkOnlinehilfeLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/earth/hilfe/inhalt.htm");
        }

        private void LblLinkPptLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_ppt.html");
        }

        private void LblpixafeMobileWebLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_mobile.html");
        }

        private void LblLinkWebserverLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/webserver.html");
        }

        private void LinkMiveniaEarthLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_earth.html");
        }

        private void LblLinkThesaurusLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/_thesaurus.html");
        }

        private void LinkStudentenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/produkte/editionen/universityedition.html");
        }

        /// <summary>
        /// Opens the diagnostics dialog modally; this dialog stays blocked until it is closed.
        /// </summary>
        private void BtnDiagnoseClick(object sender, EventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                var dlg = new DlgDiagnose();
                dlg.ShowDialog();  
            }
        }

        /// <summary>
        /// Close without setting DialogResult here; the button's own DialogResult.OK supplies the
        /// result.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                Close();
            }
        }

        /// <summary>
        /// Opens the same help page as F1 in the key handler.
        /// </summary>
        private void BtnHilfeClick(object sender, EventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                DlgGfxMain.ShowOnlineHelp("gfx.htm");
            }
        }

        /// <summary>
        /// Hands the selected entry's text, not its index, to ExifAnalyzer, so the names in
        /// CharacterSets must be ones SetCharacterSet accepts. This also fires during load when the
        /// initial index is set.
        /// </summary>
        private void ComboCharsetSelectedIndexChanged(object sender, EventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
               ExifAnalyzer.SetCharacterSet(comboCharset.Text);
            }
        }

        private void LblLinkQueryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/produkte/komponenten/mivenia-query.html");
        }

        private void LblLinkVideoLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/produkte/komponenten/video.html");
        }

        /// <summary>
        /// Unlike the other link handlers, this one wraps its call in its own tracer.
        /// </summary>
        private void LblLinkTransferLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenLink("http://www.imagevendor.example/produkte/komponenten/mivenia-transfer.html");
            }
        }

        private void LinkReferenzenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/referenzen/kundenstimmen.html");
        }

        /// <summary>
        /// Same pattern as the other link handlers: one fixed URL, gated by the online flag in
        /// OpenLink.
        /// </summary>
        private void LinkNewsletterLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.imagevendor.example/service/newsletter.html");
        }

        #endregion
    }
}
