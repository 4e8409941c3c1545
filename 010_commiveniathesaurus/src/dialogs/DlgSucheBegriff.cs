/*
 * Modal dialog that asks for a search term. Both Suchen and Alle close it with OK, so the caller
 * tells them apart by IsReset, which only Alle sets, and reads the trimmed term from Suchbegriff.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.thesaurus.dialogs
{
    /// <summary>
    /// Fragt nach einem Suchbegriff fuer die Strukturdefinitionen auf dem Server, oder nach dem
    /// Zuruecksetzen auf die ganze Liste.
    /// </summary>
    public class DlgSucheBegriff : Form
    {
        private TextBox _txtSuchbegriff;
        private Button _btnOK;
        private Button _btnReset;
        private Button _btnCancel;

        public DlgSucheBegriff()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _txtSuchbegriff = new TextBox { Location = new Point(12, 12), Size = new Size(300, 20) };
            _btnOK = new Button { Location = new Point(75, 44), Size = new Size(75, 23), Text = "Suchen", DialogResult = DialogResult.OK };
            _btnReset = new Button { Location = new Point(156, 44), Size = new Size(75, 23), Text = "Alle", DialogResult = DialogResult.OK };
            _btnCancel = new Button { Location = new Point(237, 44), Size = new Size(75, 23), Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            _btnReset.Click += (s, e) => IsReset = true;
            ClientSize = new Size(324, 79);
            Controls.AddRange(new Control[] { _txtSuchbegriff, _btnOK, _btnReset, _btnCancel });
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            Text = "Strukturdefinitionen suchen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool IsReset { get; private set; }

        public string Suchbegriff
        {
            get { return _txtSuchbegriff.Text.Trim(); }
        }
    }
}
