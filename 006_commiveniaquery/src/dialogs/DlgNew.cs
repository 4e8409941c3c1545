/*
 * Fills a combo box with the given terms for autocomplete. Suchbegriff reads the trimmed combo
 * text, and BtnOkClick checks it before closing. A caller that gets OK therefore has a non-empty
 * term, which is also in the list when mustExist is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Asks for a term, offering the existing terms of a tree. With mustExist only one of them is
    /// accepted (start object, new parent); otherwise any text (rename).
    /// </summary>
    public class DlgNew : Form
    {
        /// <summary>
        /// The list is kept by reference for the check in BtnOkClick, while the combo items are a
        /// copy made in the constructor.
        /// </summary>
        private readonly List<string> _liste;
        private readonly bool _mustExist;
        private Label _lblPrompt;
        private ComboBox _cbBegriff;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// InitializeComponent must run first, since it creates the label and combo box that are
        /// assigned below.
        /// </summary>
        public DlgNew(List<string> liste, string title, string prompt, bool mustExist)
        {
            _liste = liste;
            _mustExist = mustExist;
            InitializeComponent();
            Text = title;
            _lblPrompt.Text = prompt;
            _cbBegriff.Items.AddRange(liste.ToArray());
            _cbBegriff.AutoCompleteSource = AutoCompleteSource.ListItems;
            _cbBegriff.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        public string Suchbegriff
        {
            get { return _cbBegriff.Text.Trim(); }
            set { _cbBegriff.Text = value; }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // List.Contains compares exactly and case-sensitively, so with mustExist "berlin" is
            // rejected when the list holds "Berlin". Because the trimmed text is compared, "
            // Berlin " is accepted.
            if (Suchbegriff.Length == 0 || (_mustExist && !_liste.Contains(Suchbegriff)))
            {
                XMessageBox.Show(this, "Bitte wählen Sie einen vorhandenen Begriff.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            _lblPrompt = new Label();
            _cbBegriff = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            _lblPrompt.AutoSize = true;
            _lblPrompt.Location = new Point(12, 15);
            _lblPrompt.Name = "_lblPrompt";
            _cbBegriff.Location = new Point(15, 40);
            _cbBegriff.Name = "_cbBegriff";
            _cbBegriff.Size = new Size(350, 21);
            _cbBegriff.TabIndex = 0;
            btnOK.Location = new Point(209, 75);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.Click += BtnOkClick;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(290, 75);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Abbrechen";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(380, 110);
            Controls.Add(_lblPrompt);
            Controls.Add(_cbBegriff);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgNew";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
