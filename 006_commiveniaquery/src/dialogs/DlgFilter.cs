/*
 * Shows three text boxes that the constructor fills with the current filter values. Only the OK
 * and clear handlers write the backing fields, so the caller reads Autor, Beschreibung and
 * Attribut after ShowDialog returns OK. Cancel works through the button's DialogResult alone and
 * runs no handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Filter of the query library list by author, description and attribute. The properties stay
    /// null after Cancel; "Filter löschen" ends with OK and empty filters.
    /// </summary>
    public class DlgFilter : Form
    {
        /// <summary>
        /// Backing fields for the read-only properties, written only by the two click handlers.
        /// </summary>
        private string _autor;
        private string _beschreibung;
        private string _attribut;
        private TextBox _txtAutor;
        private TextBox _txtBeschreibung;
        private TextBox _txtAttribut;
        private Button btnOK;
        private Button btnCancel;
        private Button btnClearFilter;

        public DlgFilter(string autor, string beschreibung, string attribut)
        {
            InitializeComponent();
            _txtAutor.Text = autor;
            _txtBeschreibung.Text = beschreibung;
            _txtAttribut.Text = attribut;
        }

        public string Autor
        {
            get { return _autor; }
        }

        public string Beschreibung
        {
            get { return _beschreibung; }
        }

        public string Attribut
        {
            get { return _attribut; }
        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so this handler sets OK and closes. It also runs
        /// on Enter through AcceptButton. The texts are taken untrimmed.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            _autor = _txtAutor.Text;
            _beschreibung = _txtBeschreibung.Text;
            _attribut = _txtAttribut.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnClearFilterClick(object sender, EventArgs e)
        {
            _autor = "";
            _beschreibung = "";
            _attribut = "";
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Row i has its label at y = 18 + 26·i and its box at y = 15 + 26·i, so the third row (i =
        /// 2) sits at 70 and 67. TabIndex follows i.
        /// </summary>
        private void InitializeComponent()
        {
            _txtAutor = new TextBox();
            _txtBeschreibung = new TextBox();
            _txtAttribut = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            btnClearFilter = new Button();
            SuspendLayout();
            string[] labels = { "Autor", "Beschreibung", "Attribut" };
            TextBox[] boxes = { _txtAutor, _txtBeschreibung, _txtAttribut };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(15, 18 + 26 * i), Text = labels[i] });
                boxes[i].Location = new Point(93, 15 + 26 * i);
                boxes[i].Size = new Size(273, 20);
                boxes[i].TabIndex = i;
                Controls.Add(boxes[i]);
            }
            btnClearFilter.Location = new Point(93, 95);
            btnClearFilter.Size = new Size(113, 23);
            btnClearFilter.Text = "Filter löschen";
            btnClearFilter.Click += BtnClearFilterClick;
            btnOK.Location = new Point(212, 95);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += BtnOkClick;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(293, 95);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Abbrechen";
            Controls.Add(btnClearFilter);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(385, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgFilter";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Filter für die angezeigten Abfragen festlegen";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
