/*
 * Asks for a name and turns it into a .pql path under Io.MiveniaDocuments. The OK handler checks
 * the name before it sets the dialog result, while Cancel closes through its own DialogResult. The
 * caller reads FileName only after an OK result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.ui.XMessageBox;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Asks for the name under which a query is provided to mivenia Classic; the file goes into
    /// the mivenia documents folder as &lt;name&gt;.pql.
    /// </summary>
    public class DlgSaveName : Form
    {
        private Label label1;
        private TextBox _txtName;
        private Button btnOK;
        private Button btnCancel;

        /// <param name="auswertung">true for a report query, false for a picture search</param>
        public DlgSaveName(bool auswertung)
        {
            InitializeComponent();
            Text = auswertung ? "Auswertung bereitstellen" : "Bildsuche bereitstellen";
        }

        public string FileName
        {
            // Trims again, so blanks around the name never reach the path: " Umsatz " becomes
            // Umsatz.pql.
            get { return Path.Combine(Io.MiveniaDocuments, _txtName.Text.Trim() + ".pql"); }
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            string name = _txtName.Text.Trim();
            // A name made only of blanks trims to length zero and is rejected like an empty one,
            // and so is any character from Path.GetInvalidFileNameChars. The dialog then stays
            // open.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                XMessageBox.Show(this, "Bitte geben Sie einen gültigen Namen ein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                return;
            }
            // btnOK has no DialogResult of its own, so an OK result comes only from this line,
            // after the checks. Enter reaches this handler through AcceptButton.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            _txtName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Name der Abfrage in mivenia Classic:";
            _txtName.Location = new Point(15, 40);
            _txtName.Name = "_txtName";
            _txtName.Size = new Size(350, 20);
            _txtName.TabIndex = 0;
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
            Controls.Add(label1);
            Controls.Add(_txtName);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgSaveName";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
