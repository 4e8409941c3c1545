/*
 * Asks for a term name; DlgRenameNode reuses it with prefilled text and a different caption. On
 * every text change it trims the input and enables OK only for non-empty text. If a thesaurus
 * object was supplied, it also passes the text as CurrentWord and colours the box according to
 * IsCorrect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.miveniaThesaurus;

namespace com.mivenia.thesaurus.dialogs
{
    /// <summary>
    /// Fragt nach einem neuen Begriff. Unbekannte Schreibweisen werden rot hinterlegt.
    /// </summary>
    public class DlgNewNode : Form
    {
        private readonly MiveniaThesaurus _thesaurus;
        private TextBox _txtBegriff;
        private Button _btnOK;
        private Button _btnCancel;

        public DlgNewNode(DlgThesaurus owner, MiveniaThesaurus thesaurus)
            : this(owner, "", thesaurus, "Neuer Begriff")
        {
        }

        protected DlgNewNode(DlgThesaurus owner, string text, MiveniaThesaurus thesaurus, string caption)
        {
            _thesaurus = thesaurus;
            InitializeComponent();
            Owner = owner;
            Text = caption;
            _txtBegriff.Text = text;
            // Running the handler once after filling the text makes the initial state match the
            // text: OK is disabled for empty text and a prefilled name is checked straight away.
            TxtBegriffTextChanged(null, null);
        }

        private void InitializeComponent()
        {
            _txtBegriff = new TextBox { Location = new Point(12, 12), Size = new Size(300, 20) };
            _txtBegriff.TextChanged += TxtBegriffTextChanged;
            _btnOK = new Button { Location = new Point(156, 44), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK };
            _btnCancel = new Button { Location = new Point(237, 44), Size = new Size(75, 23), Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            ClientSize = new Size(324, 79);
            Controls.AddRange(new Control[] { _txtBegriff, _btnOK, _btnCancel });
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void TxtBegriffTextChanged(object sender, EventArgs e)
        {
            _btnOK.Enabled = NewNode.Length > 0;
            // When the text becomes empty, the thesaurus is not consulted and the background keeps
            // its last colour.
            if (_thesaurus != null && NewNode.Length > 0)
            {
                _thesaurus.CurrentWord = NewNode;
                _txtBegriff.BackColor = _thesaurus.IsCorrect ? SystemColors.Window : Color.LightCoral;
            }
        }

        /// <summary>
        /// The value is trimmed, so "  Haus " yields "Haus"; RenamedNode returns this same value.
        /// </summary>
        public string NewNode
        {
            get { return _txtBegriff.Text.Trim(); }
        }
    }

    /// <summary>
    /// Fragt nach dem neuen Namen eines Begriffs.
    /// </summary>
    public class DlgRenameNode : DlgNewNode
    {
        public DlgRenameNode(DlgThesaurus owner, string text, MiveniaThesaurus thesaurus)
            : base(owner, text, thesaurus, "Begriff umbenennen")
        {
        }

        public string RenamedNode
        {
            get { return NewNode; }
        }
    }
}
