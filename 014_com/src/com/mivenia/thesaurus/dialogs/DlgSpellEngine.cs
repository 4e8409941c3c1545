/*
 * Runs a modal lookup dialog that checks a term against a thesaurus object and shows correction
 * suggestions, word stems, meanings and synonyms. It returns either the corrected term in
 * ChoosenWord (spell-check mode) or the selected synonyms in ChoosenSynonyms (synonym mode). The
 * constructor validates the input, and the Load handler supplies a thesaurus if none was passed
 * and splits a multi-word term into parts. Every change of the text box reruns Nachschlagen, which
 * refills all lists and lookup dictionaries and then lets EnableDialog decide whether OK is
 * enabled. For multi-word terms NextPart steps through the parts, writing each edited part back
 * and joining them into the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.miveniaThesaurus;
using com.mivenia.thesaurus.Properties;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.thesaurus.dialogs
{
    public class DlgSpellEngine : Form
    {
        /// <summary>
        /// Chooses the window title, whether the "korrekt" label shows, whether synonyms can be
        /// multi-selected and whether OK yields a corrected word or a list of synonyms.
        /// </summary>
        public enum Modus { Rechtschreibpruefung, Synonymsuche };

        #region designer fields

        private IContainer components;
        private TextBox txtBegriff;
        private Button _btnOK;
        private ListBox listBox1;
        private Label label1;
        private Button _btnCancel;
        private Label label2;
        private Label label3;
        private ListBox listBox2;
        private Label label4;
        private ListBox lstBoxSynonyme;
        private Label _lblAnnotation;
        private Label label5;
        private ListBox listBox4;
        private PictureBox _btnAdd;
        private PictureBox _btnNextPart;
        private PictureBox _btnShowLexikon;
        private Label _lblCorrectedString;
        private Label _lblKorrekt;
        private PictureBox _btnRecherche;
        private Panel _panelAmpel;

        #endregion

        /// <summary>
        /// Captured right after InitializeComponent so Nachschlagen can restore the normal text box
        /// color after a word was marked red.
        /// </summary>
        private Color _defaultColor;

        /// <summary>
        /// False when Initialize rejects a multi-word term in synonym mode; in that case no
        /// controls are created.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Written only through the MultiPart setter, so the layout shift for the next-part button
        /// happens together with the flag change.
        /// </summary>
        private bool _multiPart;

        /// <summary>
        /// True only when Load created the thesaurus itself; Cancel and Ok dispose it only in that
        /// case, and leave a caller's instance alone.
        /// </summary>
        private bool _isThesaurusInternal;

        /// <summary>
        /// Rebuilt from the synonym list's selection in synonym mode and cleared on every lookup.
        /// </summary>
        private readonly List<string> _lstChoosenSynonyms = new List<string>();

        /// <summary>
        /// Words of a multi-word term; NextPart overwrites each entry with the edited text box
        /// content before moving on.
        /// </summary>
        private readonly List<string> _lstParts = new List<string>();

        private Modus _dialogMode;

        private Form _parent;

        private DlgThesaurus _mainDialog;

        private string _choosenWord;

        private string _wordToCheck;

        /// <summary>
        /// Index into _lstParts of the part shown in the text box; -1 until the first NextPart
        /// call.
        /// </summary>
        private int _currentPart;

        private MiveniaThesaurus _thesaurus;

        /// <summary>
        /// An empty value, from the blank entry appended to the meanings list, means that all
        /// synonyms are shown.
        /// </summary>
        private string _currentSelectedBedeutung = "";

        /// <summary>
        /// Filled during synonym enumeration; if a synonym appears twice, the later annotation
        /// overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> _annotationZuSynonym = new Dictionary<string, string>();

        /// <summary>
        /// Groups synonyms by the meaning the thesaurus reported while each synonym was enumerated.
        /// </summary>
        private readonly Dictionary<string, List<string>> _synonymeZuBedeutung = new Dictionary<string, List<string>>();

        /// <summary>
        /// Every non-empty synonym in enumeration order, shown when no specific meaning is
        /// selected.
        /// </summary>
        private readonly List<string> _alleSynonyme = new List<string>();
        
        #region construction / destruction

        /// <summary>
        /// All setup happens in Initialize; when it rejects the input the controls are never built,
        /// so callers must check IsValid before showing the dialog.
        /// </summary>
        public DlgSpellEngine(Form parent, DlgThesaurus dlgMain, string wordToCheck, Modus dlgMode, MiveniaThesaurus thesaurus)
        {
            Initialize(parent, dlgMain, wordToCheck, dlgMode, thesaurus);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region designer

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DlgSpellEngine));
            txtBegriff = new TextBox();
            _btnOK = new Button();
            listBox1 = new ListBox();
            label1 = new Label();
            _btnCancel = new Button();
            label2 = new Label();
            label3 = new Label();
            listBox2 = new ListBox();
            label4 = new Label();
            lstBoxSynonyme = new ListBox();
            _lblAnnotation = new Label();
            label5 = new Label();
            listBox4 = new ListBox();
            _btnNextPart = new PictureBox();
            _btnAdd = new PictureBox();
            _btnShowLexikon = new PictureBox();
            _lblCorrectedString = new Label();
            _lblKorrekt = new Label();
            _btnRecherche = new PictureBox();
            _panelAmpel = new Panel();
            ((ISupportInitialize)(_btnNextPart)).BeginInit();
            ((ISupportInitialize)(_btnAdd)).BeginInit();
            ((ISupportInitialize)(_btnShowLexikon)).BeginInit();
            ((ISupportInitialize)(_btnRecherche)).BeginInit();
            SuspendLayout();
            // 
            // txtBegriff
            // 
            txtBegriff.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBegriff.Location = new Point(56, 13);
            txtBegriff.Name = "txtBegriff";
            txtBegriff.Size = new Size(402, 20);
            txtBegriff.TabIndex = 0;
            txtBegriff.TextChanged += TxtBegriffTextChanged;
            // 
            // _btnOK
            // 
            _btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOK.Location = new Point(301, 357);
            _btnOK.Name = "_btnOK";
            _btnOK.Size = new Size(75, 23);
            _btnOK.TabIndex = 2;
            _btnOK.Text = "OK";
            _btnOK.UseVisualStyleBackColor = true;
            _btnOK.Click += BtnOkClick;
            // 
            // listBox1
            // 
            listBox1.FormattingEnabled = true;
            listBox1.Location = new Point(12, 81);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(220, 121);
            listBox1.TabIndex = 1;
            listBox1.SelectedIndexChanged += ListBox1SelectedIndexChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 17);
            label1.Name = "label1";
            label1.Size = new Size(37, 13);
            label1.TabIndex = 3;
            label1.Text = "Begriff";
            // 
            // _btnCancel
            // 
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.Location = new Point(383, 357);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 3;
            _btnCancel.Text = "Abbrechen";
            _btnCancel.UseVisualStyleBackColor = true;
            _btnCancel.Click += BtnCancelClick;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 64);
            label2.Name = "label2";
            label2.Size = new Size(54, 13);
            label2.TabIndex = 4;
            label2.Text = "Vorschlag";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(15, 209);
            label3.Name = "label3";
            label3.Size = new Size(59, 13);
            label3.TabIndex = 6;
            label3.Text = "Bedeutung";
            // 
            // listBox2
            // 
            listBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            listBox2.FormattingEnabled = true;
            listBox2.Location = new Point(12, 225);
            listBox2.Name = "listBox2";
            listBox2.Size = new Size(220, 121);
            listBox2.TabIndex = 5;
            listBox2.SelectedIndexChanged += ListBox2SelectedIndexChanged;
            listBox2.DoubleClick += ListBox2DoubleClick;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(236, 209);
            label4.Name = "label4";
            label4.Size = new Size(56, 13);
            label4.TabIndex = 8;
            label4.Text = "Synonyme";
            // 
            // lstBoxSynonyme
            // 
            lstBoxSynonyme.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstBoxSynonyme.FormattingEnabled = true;
            lstBoxSynonyme.Location = new Point(238, 225);
            lstBoxSynonyme.Name = "lstBoxSynonyme";
            lstBoxSynonyme.Size = new Size(220, 121);
            lstBoxSynonyme.TabIndex = 7;
            lstBoxSynonyme.SelectedIndexChanged += ListBox3SelectedIndexChanged;
            lstBoxSynonyme.DoubleClick += ListBox3DoubleClick;
            // 
            // _lblAnnotation
            // 
            _lblAnnotation.AutoSize = true;
            _lblAnnotation.Location = new Point(298, 209);
            _lblAnnotation.Name = "_lblAnnotation";
            _lblAnnotation.Size = new Size(0, 13);
            _lblAnnotation.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(239, 64);
            label5.Name = "label5";
            label5.Size = new Size(60, 13);
            label5.TabIndex = 39;
            label5.Text = "Wortstamm";
            // 
            // listBox4
            // 
            listBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listBox4.FormattingEnabled = true;
            listBox4.Location = new Point(238, 81);
            listBox4.Name = "listBox4";
            listBox4.Size = new Size(220, 121);
            listBox4.TabIndex = 38;
            listBox4.DoubleClick += ListBox4DoubleClick;
            // 
            // _btnNextPart
            // 
            _btnNextPart.Cursor = Cursors.Hand;
            _btnNextPart.Image = Resources.MoveNode1;
            _btnNextPart.Location = new Point(56, 15);
            _btnNextPart.Name = "_btnNextPart";
            _btnNextPart.Size = new Size(16, 16);
            _btnNextPart.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnNextPart.TabIndex = 41;
            _btnNextPart.TabStop = false;
            _btnNextPart.Visible = false;
            _btnNextPart.Click += BtnNextPartClick;
            // 
            // _btnAdd
            // 
            _btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnAdd.Cursor = Cursors.Hand;
            _btnAdd.Image = Resources.SaveWord;
            _btnAdd.Location = new Point(442, 15);
            _btnAdd.Name = "_btnAdd";
            _btnAdd.Size = new Size(16, 16);
            _btnAdd.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnAdd.TabIndex = 40;
            _btnAdd.TabStop = false;
            _btnAdd.Visible = false;
            _btnAdd.Click += BtnAddClick;
            // 
            // _btnShowLexikon
            // 
            _btnShowLexikon.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnShowLexikon.Cursor = Cursors.Hand;
            _btnShowLexikon.Image = Resources.FindSynonym;
            _btnShowLexikon.Location = new Point(12, 364);
            _btnShowLexikon.Name = "_btnShowLexikon";
            _btnShowLexikon.Size = new Size(16, 16);
            _btnShowLexikon.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnShowLexikon.TabIndex = 42;
            _btnShowLexikon.TabStop = false;
            _btnShowLexikon.Click += BtnShowLexikonClick;
            // 
            // _lblCorrectedString
            // 
            _lblCorrectedString.AutoSize = true;
            _lblCorrectedString.Location = new Point(53, 36);
            _lblCorrectedString.Name = "_lblCorrectedString";
            _lblCorrectedString.Size = new Size(22, 13);
            _lblCorrectedString.TabIndex = 43;
            _lblCorrectedString.Text = "[...]";
            // 
            // _lblKorrekt
            // 
            _lblKorrekt.AutoSize = true;
            _lblKorrekt.Location = new Point(12, 36);
            _lblKorrekt.Name = "_lblKorrekt";
            _lblKorrekt.Size = new Size(43, 13);
            _lblKorrekt.TabIndex = 44;
            _lblKorrekt.Text = "korrekt:";
            // 
            // _btnRecherche
            // 
            _btnRecherche.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnRecherche.Cursor = Cursors.Hand;
            _btnRecherche.Image = Resources.Recherche;
            _btnRecherche.Location = new Point(39, 364);
            _btnRecherche.Name = "_btnRecherche";
            _btnRecherche.Size = new Size(16, 16);
            _btnRecherche.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnRecherche.TabIndex = 45;
            _btnRecherche.TabStop = false;
            _btnRecherche.Click += BtnRechercheClick;
            // 
            // _panelAmpel
            // 
            _panelAmpel.BackColor = Color.FromArgb(255, 192, 192);
            _panelAmpel.Location = new Point(8, 16);
            _panelAmpel.Name = "_panelAmpel";
            _panelAmpel.Size = new Size(5, 16);
            _panelAmpel.TabIndex = 46;
            // 
            // DlgSpellEngine
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(479, 392);
            Controls.Add(_panelAmpel);
            Controls.Add(_btnRecherche);
            Controls.Add(_lblKorrekt);
            Controls.Add(_lblCorrectedString);
            Controls.Add(_btnShowLexikon);
            Controls.Add(_btnNextPart);
            Controls.Add(_btnAdd);
            Controls.Add(label5);
            Controls.Add(listBox4);
            Controls.Add(_lblAnnotation);
            Controls.Add(label4);
            Controls.Add(lstBoxSynonyme);
            Controls.Add(label3);
            Controls.Add(listBox2);
            Controls.Add(label2);
            Controls.Add(_btnCancel);
            Controls.Add(label1);
            Controls.Add(listBox1);
            Controls.Add(_btnOK);
            Controls.Add(txtBegriff);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(487, 391);
            Name = "DlgSpellEngine";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Synonyme anzeigen";
            Load += DlgSynonymLoad;
            ((ISupportInitialize)(_btnNextPart)).EndInit();
            ((ISupportInitialize)(_btnAdd)).EndInit();
            ((ISupportInitialize)(_btnShowLexikon)).EndInit();
            ((ISupportInitialize)(_btnRecherche)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        
        #region properties

        public bool IsValid
        {
            get { return _isValid; }
        }

        public string ChoosenWord
        {
            get { return _choosenWord; }
        }

        public List<string> ChoosenSynonyms
        {
            get { return _lstChoosenSynonyms; }
        }

        /// <summary>
        /// Acts only on a real change. Switching on narrows the text box and moves it and the
        /// corrected-string label right by the button width plus 10 pixels, freeing the spot where
        /// the next-part button sits; switching off only hides the button.
        /// </summary>
        private bool MultiPart
        {
            set
            {
                if (_multiPart != value)
                {
                    _multiPart = value;
                    _btnNextPart.Visible = _multiPart;
                    if (_multiPart)
                    {
                        txtBegriff.Width = txtBegriff.Width - _btnNextPart.Width - 10;
                        txtBegriff.Left += _btnNextPart.Width + 10;

                        _lblCorrectedString.Left += _btnNextPart.Width + 10;
                    }
                }
            }
        }

        /// <summary>
        /// Splits on single spaces, so two consecutive spaces yield an empty part: "alte  Haus"
        /// gives "alte", "" and "Haus". _lstParts is not cleared here, so each call appends the
        /// parts again.
        /// </summary>
        private string WordToCheck
        {
            set
            {
                _wordToCheck = value;
                if (_wordToCheck.Contains(" "))
                {
                    string[] parts = _wordToCheck.Split(new[] { ' ' });
                    foreach (string part in parts)
                    {
                        _lstParts.Add(part.Trim());
                    }
                    MultiPart = true;
                }
                else
                {
                    MultiPart = false;
                }
            }
        }

        #endregion
        
        #region private member functions
        /// <summary>
        /// The word is trimmed first, so leading or trailing blanks do not count as a multi-word
        /// term.
        /// </summary>
        private void Initialize(Form parent, DlgThesaurus dlgMain, string wordToCheck, Modus dlgMode, MiveniaThesaurus thesaurus)
        {
            _isThesaurusInternal = false;
            _thesaurus = thesaurus;
            // KeyPreview lets the form see Escape and Enter before the focused control does.
            KeyPreview = true;
            KeyDown += DlgNewNodeKeyDown;
            _currentPart = -1;
            _parent = parent;
            _mainDialog = dlgMain;
            _wordToCheck = wordToCheck.Trim();
            _dialogMode = dlgMode;
            // Returns before InitializeComponent, leaving _isValid false and the form without
            // controls.
            if (_wordToCheck.Contains(" ") && (_dialogMode == Modus.Synonymsuche))
            {
                XMessageBox.Show(_parent, "Es können keine Synonyme zu zusammengesetzten Begriffen gewählt werden.", "Synonymsuche", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                _isValid = false;
                return;
            }
            _isValid = true;
            InitializeComponent();
            // Must follow InitializeComponent, because txtBegriff does not exist before it.
            _defaultColor = txtBegriff.BackColor;
        }

        /// <summary>
        /// The thesaurus must exist before the text box is filled, because setting its Text fires
        /// TxtBegriffTextChanged, which reads _thesaurus.
        /// </summary>
        private void DlgSynonymLoad(object sender, EventArgs e)
        {
            if (null == _thesaurus)
            {
                _isThesaurusInternal = true;
                _thesaurus = new MiveniaThesaurus("de_DE");
            }
            WordToCheck = _wordToCheck;
            if (_multiPart && (_dialogMode == Modus.Synonymsuche))
            {
                Cancel();
                return;
            }
            // The first NextPart call puts part 0 into the text box; a single word goes in whole.
            // Both assignments trigger a lookup through TextChanged.
            if (_multiPart)
            {
                NextPart();
            }
            else
            {
                txtBegriff.Text = _wordToCheck;
            }

            switch (_dialogMode)
            {
                case Modus.Rechtschreibpruefung:
                    Text = "Rechtschreibkonrtolle - " + _wordToCheck;
                    _lblKorrekt.Visible = true;
                    break;
                case Modus.Synonymsuche:
                    Text = "Synonymsuche - " + _wordToCheck;
                    lstBoxSynonyme.SelectionMode = SelectionMode.MultiExtended;
                    _lblKorrekt.Visible = false;
                    break;
            }
            // Cleared before the final lookup; EnableDialog fills it again once OK becomes
            // possible.
            _lblCorrectedString.Text = "";
            ApplyToolTips();
            Nachschlagen();
        }
        /// <summary>
        /// With a multi-word term, Enter advances only while the current word is correct. NextPart
        /// returns true after the last part wraps back to 0. With parts "a" and "b", the first
        /// Enter moves to "b" and the second closes with OK.
        /// </summary>
        private void DlgNewNodeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Cancel();
            }
            if (_multiPart && e.KeyCode == Keys.Return)
            {
                if (_thesaurus.IsCorrect)
                {
                    if (NextPart())
                    {
                        Ok();
                    }
                }
            }
        }

        /// <summary>
        /// Setting DialogResult before Close makes ShowDialog return Cancel.
        /// </summary>
        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            if ((_thesaurus != null) && _isThesaurusInternal)
            {
                _thesaurus.Dispose();
            }
            Close();
        }

        /// <summary>
        /// Same sequence as Cancel but with an OK result.
        /// </summary>
        private void Ok()
        {
            DialogResult = DialogResult.OK;
            if ((_thesaurus != null) && _isThesaurusInternal)
            {
                _thesaurus.Dispose();
            }
            Close();
        }
        #endregion
        
        #region form events
        /// <summary>
        /// NextPart runs first so the text box's last edit is written into _lstParts and
        /// ChoosenWord before the dialog closes.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            NextPart();
            Ok();
        }

        private void ListBox1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                txtBegriff.Text = listBox1.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Picking the blank entry, or a meaning without grouped synonyms, fills the synonym list
        /// with all synonyms instead.
        /// </summary>
        private void ListBox2SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                _currentSelectedBedeutung = listBox2.SelectedItem.ToString();
                lstBoxSynonyme.Items.Clear();

                if ((_currentSelectedBedeutung.Length > 0) && _synonymeZuBedeutung.ContainsKey(_currentSelectedBedeutung))
                {
                    foreach (String synonym in _synonymeZuBedeutung[_currentSelectedBedeutung])
                    {
                        lstBoxSynonyme.Items.Add(synonym);
                    }
                }
                else
                {
                    foreach (String synonym in _alleSynonyme)
                    {
                        lstBoxSynonyme.Items.Add(synonym);
                    }
                }
            }
        }

        /// <summary>
        /// In synonym mode the chosen list is rebuilt from the whole multi-selection on each
        /// change, and OK stays enabled only while at least one synonym is selected. The annotation
        /// label keeps its old text if the synonym has no entry.
        /// </summary>
        private void ListBox3SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstBoxSynonyme.SelectedItem != null)
            {
                String synonym = lstBoxSynonyme.SelectedItem.ToString();
                if (!String.IsNullOrEmpty(synonym) && _annotationZuSynonym.ContainsKey(synonym))
                {
                    _lblAnnotation.Text = _annotationZuSynonym[synonym];
                }
                if (_dialogMode == Modus.Synonymsuche)
                {
                    _lstChoosenSynonyms.Clear();
                    foreach (string strSynonym in lstBoxSynonyme.SelectedItems)
                    {
                        _lstChoosenSynonyms.Add(strSynonym);
                    }
                    _btnOK.Enabled = _lstChoosenSynonyms.Count > 0;
                }
            }
        }

        /// <summary>
        /// Copying a synonym into the text box fires TextChanged, so the dialog looks up that
        /// synonym next.
        /// </summary>
        private void ListBox3DoubleClick(object sender, EventArgs e)
        {
            if (lstBoxSynonyme.SelectedItem != null)
            {
                var synonym = lstBoxSynonyme.SelectedItem.ToString();
                if (!String.IsNullOrEmpty(synonym))
                {
                    txtBegriff.Text = synonym;
                }
            }
        }

        private void ListBox2DoubleClick(object sender, EventArgs e)
        {
            if (listBox2.SelectedItem != null)
            {
                var selectedString = listBox2.SelectedItem as String;
                if (!string.IsNullOrEmpty(selectedString))
                {
                    txtBegriff.Text = selectedString;
                }
            }
        }

        private void ListBox4DoubleClick(object sender, EventArgs e)
        {
            if (listBox4.SelectedItem != null)
            {
                var selectedString = listBox4.SelectedItem.ToString();
                if (!string.IsNullOrEmpty(selectedString))
                {
                    txtBegriff.Text = listBox4.SelectedItem.ToString();
                }
            }
        }

        /// <summary>
        /// Narrows the text box by the button width plus 10 when the add button appears and widens
        /// it by the same amount when it hides. The change guard keeps repeated calls from shifting
        /// the width.
        /// </summary>
        private bool AddVisible
        {
            set
            {
                if (_btnAdd.Visible != value)
                {
                    _btnAdd.Visible = value;
                    if (_btnAdd.Visible)
                    {
                        txtBegriff.Width = txtBegriff.Width - _btnAdd.Width - 10;
                    }
                    else
                    {
                        txtBegriff.Width = txtBegriff.Width + _btnAdd.Width + 10;
                    }
                }
            }
        }

        /// <summary>
        /// Resets all lists and dictionaries, then hands the text to the thesaurus via CurrentWord
        /// and reads the results from its properties.
        /// </summary>
        private void Nachschlagen()
        {
            _annotationZuSynonym.Clear();
            _lstChoosenSynonyms.Clear();
            _synonymeZuBedeutung.Clear();
            _alleSynonyme.Clear();
            listBox1.Items.Clear();
            listBox2.Items.Clear();
            lstBoxSynonyme.Items.Clear();
            listBox4.Items.Clear();

            _thesaurus.CurrentWord = txtBegriff.Text;

            // An unknown word with no automatic correction gets suggestions, a red marker and the
            // add button, and OK and next-part are disabled until the text changes.
            if (!_thesaurus.IsCorrect && !_thesaurus.HasCorrectWord)
            {
                if (_thesaurus.Corrections != null)
                {
                    foreach (string correction in _thesaurus.Corrections)
                    {
                        listBox1.Items.Add(correction);
                    }
                }
                AddVisible = true;
                _btnOK.Enabled = false;
                _btnNextPart.Enabled = false;
                txtBegriff.BackColor = Color.LightCoral;
                _panelAmpel.BackColor = Color.LightCoral;
                return;
            }

            // The handler is detached while the corrected word is written back; otherwise
            // TextChanged would start a second lookup from inside this one.
            if (_thesaurus.HasCorrectWord)
            {
                txtBegriff.TextChanged -= TxtBegriffTextChanged;
                txtBegriff.Text = _thesaurus.CorrectWord;
                txtBegriff.TextChanged += TxtBegriffTextChanged;
            }

            txtBegriff.BackColor = _defaultColor;
            _panelAmpel.BackColor = Color.LightGreen;
            _btnNextPart.Enabled = true;
            AddVisible = false;

            foreach (string wortstamm in _thesaurus.WordStems)
            {
                listBox4.Items.Add(wortstamm);
            }

            foreach (string meaning in _thesaurus.Meanings)
            {
                listBox2.Items.Add(meaning);
            }
            
            // The blank entry lets the user return to the unfiltered synonym list.
            listBox2.Items.Add("");

            foreach (string synonym in _thesaurus.AllSynonyms)
            {
                if (synonym.Length > 0)
                {
                    lstBoxSynonyme.Items.Add(synonym);
                    _alleSynonyme.Add(synonym);
                    // CurrentAnnotation and CurrentMeaning are read on each iteration, so the
                    // grouping relies on the thesaurus updating them as AllSynonyms is enumerated.
                    _annotationZuSynonym[synonym] = _thesaurus.CurrentAnnotation;
                    if ( _synonymeZuBedeutung.ContainsKey( _thesaurus.CurrentMeaning ) )
                    {
                        _synonymeZuBedeutung[_thesaurus.CurrentMeaning].Add(synonym);
                    }
                    else
                    {
                        var lstSynonyme = new List<string> {synonym};
                        _synonymeZuBedeutung[_thesaurus.CurrentMeaning] = lstSynonyme;
                    }
                }
            }
            EnableDialog();
        }

        /// <summary>
        /// OK starts disabled. For a multi-word term it is enabled only on the last part, after
        /// joining the stored parts. In synonym mode it stays off here because Nachschlagen has
        /// just cleared the chosen synonyms. In spell-check mode the text box content becomes
        /// ChoosenWord.
        /// </summary>
        private void EnableDialog()
        {
            _btnOK.Enabled = false;
            if (_multiPart)
            {
                if (_currentPart == (_lstParts.Count - 1))
                {
                    _choosenWord = "";
                    foreach (var part in _lstParts)
                    {
                        if (_choosenWord.Length > 0)
                        {
                            _choosenWord = _choosenWord + " " + part;
                        }
                        else
                        {
                            _choosenWord = part;
                        }
                    }
                    _lblCorrectedString.Text = _choosenWord;
                    _btnOK.Enabled = true;
                }
            }
            else
            {
                if (_dialogMode == Modus.Synonymsuche)
                {
                    _btnOK.Enabled = _lstChoosenSynonyms.Count > 0;
                    return;
                }
                _lblCorrectedString.Text = _choosenWord = txtBegriff.Text;
                _btnOK.Enabled = true;
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// The comparison skips a lookup when the thesaurus already holds this text.
        /// </summary>
        private void TxtBegriffTextChanged(object sender, EventArgs e)
        {
            if (_thesaurus.CurrentWord != txtBegriff.Text)
            {
                _thesaurus.CurrentWord = txtBegriff.Text;
                Nachschlagen();
            }
        }

        /// <summary>
        /// After a successful Add the lookup is repeated, so the word now counts as correct and the
        /// add button hides.
        /// </summary>
        private void BtnAddClick(object sender, EventArgs e)
        {
            _thesaurus.CurrentWord = txtBegriff.Text;
            if (_thesaurus.Add())
            {
                Nachschlagen();
            }
        }

        private void BtnNextPartClick(object sender, EventArgs e)
        {
            NextPart();
        }

        /// <summary>
        /// Returns true for a single word, and for a multi-word term only after the last part has
        /// been stored. With parts "a", "b" and "c", the first call shows "a", then the calls go to
        /// "b", then "c", and the next call wraps to "a" and returns true. Each call after the
        /// first also rebuilds the joined string in the label and in ChoosenWord.
        /// </summary>
        private bool NextPart()
        {
            if (_multiPart)
            {
                var bAll = false;
                if (_currentPart == -1)
                {
                    _currentPart = 0;
                }
                else
                {
                    _lstParts[_currentPart] = txtBegriff.Text;
                    if (_currentPart < (_lstParts.Count - 1))
                    {
                        _currentPart++;
                    }
                    else
                    {
                        _currentPart = 0;
                        bAll = true;
                    }
                    _lblCorrectedString.Text = "";
                    foreach (var part in _lstParts)
                    {
                        if (_lblCorrectedString.Text.Length > 0)
                        {
                            _lblCorrectedString.Text += " " + part;
                        }
                        else
                        {
                            _lblCorrectedString.Text = part;
                        }
                    }
                    _choosenWord = _lblCorrectedString.Text;
                }
                txtBegriff.Text = _lstParts[_currentPart];
                return bAll;
            }
            return true;
        }

        /// <summary>
        /// A new ToolTip is created on every call; delays are in milliseconds.
        /// </summary>
        private void ApplyToolTips()
        {
            var toolTip = new ToolTip();

            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 800;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(_btnNextPart, "Wechsel zum nächsten / ersten Wort des Begriffs");
            toolTip.SetToolTip(_btnAdd, "Aktuelles Wort in das Benutzer-Lexikon aufnehmen");
            toolTip.SetToolTip(_btnShowLexikon, "Aktuelles Benutzer-Lexikon anzeigen");
            toolTip.SetToolTip(_btnRecherche, "Eingegebenen Begriff im Online-Wörterbuch nachschlagen");
        }

        private void BtnShowLexikonClick(object sender, EventArgs e)
        {
            var dlg = new DlgLexikon(_thesaurus);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens an online dictionary query for the escaped text box content in the default browser
        /// when the main dialog reports a connection; otherwise it shows its warning.
        /// </summary>
        private void BtnRechercheClick(object sender, EventArgs e)
        {
            if (_mainDialog.IsOnline)
            {
                System.Diagnostics.Process.Start("http://www.woerterbuch.info/?query=" + Uri.EscapeDataString(txtBegriff.Text) + "&s=thesaurus&l=de");
            }
            else
            {
                _mainDialog.NoNetWarning();
            }
        }
        #endregion
    }
}
