/*
 * Modal dialog that asks for a single folder name. OK and Cancel set the DialogResult that
 * ShowDialog returns, and Enter and Escape trigger them through AcceptButton and CancelButton. The
 * caller reads FolderName only after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Asks for the name of a new folder on the FTP server or in the cloud.
    /// </summary>
    public class DlgAddFolder : Form
    {
        private readonly TextBox txtFolderName = new TextBox();

        public DlgAddFolder()
        {
            Text = "Neuen Ordner anlegen";
            ClientSize = new Size(320, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            var label = new Label { Text = "Name des Ordners:", Location = new Point(10, 10), AutoSize = true };
            txtFolderName.SetBounds(10, 30, 300, 20);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 60) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(235, 60) };
            Controls.AddRange(new Control[] { label, txtFolderName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string FolderName
        {
            // Leading and trailing blanks are trimmed, and OK is never disabled, so an empty box
            // reaches the caller as an empty string.
            get { return txtFolderName.Text.Trim(); }
        }
    }
}
