/*
 * Shows the provider's sign-in address for the user to copy and open, then collects the code the
 * user pastes back; after OK the caller reads AuthenticationToken.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Shows the provider's sign-in page address; the user opens it, signs in and pastes the
    /// authentication code the page shows.
    /// </summary>
    public class DlgBrowser : Form
    {
        private readonly TextBox txtCode = new TextBox();

        public DlgBrowser(string url)
        {
            Text = "Anmeldung beim Anbieter";
            ClientSize = new Size(480, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            // A read-only multi-line text box lets a long address wrap and be selected and copied;
            // this dialog never opens it itself.
            var link = new TextBox { Text = url, ReadOnly = true, Multiline = true, Location = new Point(10, 10), Size = new Size(460, 36) };
            var label = new Label { Text = "Authentifizierungs-Code:", Location = new Point(10, 52), AutoSize = true };
            txtCode.SetBounds(160, 50, 310, 20);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(314, 88) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(395, 88) };
            Controls.AddRange(new Control[] { link, label, txtCode, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string AuthenticationToken
        {
            // Surrounding whitespace, such as a line break picked up when pasting, is removed; an
            // empty box gives an empty string.
            get { return txtCode.Text.Trim(); }
        }
    }
}
