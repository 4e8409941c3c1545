/*
 * Search dialog that asks its owning DlgThesaurus again whenever the search text, the match
 * position or the case option changes, and lists the matching term names. OK is enabled only while
 * an entry is selected, and FoundNode returns that entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.thesaurus.dialogs
{
    /// <summary>
    /// Sucht Begriffe im Baum, die mit dem Text beginnen oder enden; der gewaehlte Begriff ist
    /// FoundNode.
    /// </summary>
    public class DlgFindNode : Form
    {
        private readonly DlgThesaurus _owner;
        private TextBox _txtSuche;
        private RadioButton _radioAnfang;
        private RadioButton _radioEnde;
        private CheckBox _chkCase;
        private ListBox _lstFound;
        private Button _btnOK;
        private Button _btnCancel;

        public DlgFindNode(DlgThesaurus owner)
        {
            _owner = owner;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _txtSuche = new TextBox { Location = new Point(12, 12), Size = new Size(300, 20) };
            _radioAnfang = new RadioButton { Location = new Point(12, 38), Size = new Size(90, 20), Text = "Anfang", Checked = true };
            _radioEnde = new RadioButton { Location = new Point(108, 38), Size = new Size(90, 20), Text = "Ende" };
            _chkCase = new CheckBox { Location = new Point(204, 38), Size = new Size(108, 20), Text = "Groß/klein" };
            _lstFound = new ListBox { Location = new Point(12, 64), Size = new Size(300, 160) };
            _btnOK = new Button { Location = new Point(156, 232), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            _btnCancel = new Button { Location = new Point(237, 232), Size = new Size(75, 23), Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            _txtSuche.TextChanged += Suchen;
            _radioAnfang.CheckedChanged += Suchen;
            _chkCase.CheckedChanged += Suchen;
            _lstFound.SelectedIndexChanged += (s, e) => _btnOK.Enabled = _lstFound.SelectedIndex >= 0;
            _lstFound.DoubleClick += (s, e) => { if (_lstFound.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };
            ClientSize = new Size(324, 267);
            Controls.AddRange(new Control[] { _txtSuche, _radioAnfang, _radioEnde, _chkCase, _lstFound, _btnOK, _btnCancel });
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            Text = "Begriff suchen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// _radioEnde needs no handler, because selecting it also unchecks _radioAnfang and raises
        /// its CheckedChanged. Empty search text clears the list without querying the owner.
        /// </summary>
        private void Suchen(object sender, EventArgs e)
        {
            _lstFound.Items.Clear();
            if (_txtSuche.Text.Length == 0)
                return;
            foreach (var found in _owner.FindNodes(_txtSuche.Text, _radioAnfang.Checked, _chkCase.Checked))
                _lstFound.Items.Add(found);
            if (_lstFound.Items.Count > 0)
                _lstFound.SelectedIndex = 0;
        }

        public string FoundNode
        {
            get { return (string)_lstFound.SelectedItem; }
        }
    }
}
