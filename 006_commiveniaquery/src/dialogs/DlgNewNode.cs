/*
 * Closes with OK both from "Suchen", through its designer-set DialogResult, and from the reset
 * handler. The caller tells these apart by IsReset and reads the trimmed term from Suchbegriff.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Asks for the term to look for in the query library; "Zurücksetzen" asks for the whole
    /// library again (OK with IsReset).
    /// </summary>
    public class DlgNewNode : Form
    {
        private Label label1;
        private TextBox _txtSuchbegriff;
        private Button btnOK;
        private Button btnReset;
        private Button btnCancel;

        public DlgNewNode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only by BtnResetClick and never cleared.
        /// </summary>
        public bool IsReset { get; private set; }

        public string Suchbegriff
        {
            get { return _txtSuchbegriff.Text.Trim(); }
        }

        private void BtnResetClick(object sender, EventArgs e)
        {
            IsReset = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            _txtSuchbegriff = new TextBox();
            btnOK = new Button();
            btnReset = new Button();
            btnCancel = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Abfragen zu folgendem Begriff suchen:";
            _txtSuchbegriff.Location = new Point(15, 40);
            _txtSuchbegriff.Name = "_txtSuchbegriff";
            _txtSuchbegriff.Size = new Size(350, 20);
            _txtSuchbegriff.TabIndex = 0;
            btnReset.Location = new Point(15, 75);
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(100, 23);
            btnReset.TabIndex = 3;
            btnReset.Text = "Zurücksetzen";
            btnReset.Click += BtnResetClick;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(209, 75);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "Suchen";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(290, 75);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Abbrechen";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(380, 110);
            Controls.Add(label1);
            Controls.Add(_txtSuchbegriff);
            Controls.Add(btnOK);
            Controls.Add(btnReset);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgNewNode";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Suchbegriff";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
