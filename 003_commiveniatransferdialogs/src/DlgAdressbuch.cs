/*
 * Keeps an e-mail address book in numbered registry values under the current user and fills the
 * To, Cc and Bcc boxes from it. Contacts are parsed into an in-memory list at construction, and
 * adding or removing changes only that list. The list box is rebound to a fresh copy after each
 * change. The registry is rewritten only when the form closes with OK: the old numbered values are
 * deleted and the current list is written from number 1. The caller passes the current recipient
 * strings in and reads An, Cc and Bcc back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Address book of the e-mail tab: contacts "name|e-mail" kept as the numbered values
    /// melviLia_AdressbuchMail&lt;n&gt;; the selected contact is added to To, Cc or Bcc
    /// (recipients separated by ';').
    /// </summary>
    public class DlgAdressbuch : Form
    {
        private const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
        private const string MailPrefix = "melviLia_AdressbuchMail";

        private readonly ListBox listContacts = new ListBox();
        private readonly TextBox txtName = new TextBox(), txtEmail = new TextBox();
        private readonly TextBox txtAn = new TextBox(), txtCc = new TextBox(), txtBcc = new TextBox();
        private readonly List<EmailAddress> _contacts = new List<EmailAddress>();
        /// <summary>
        /// Counts every value read at load, malformed ones included, so StoreContacts can clear all
        /// old entries even when fewer are written back; for example, 5 stored and 1 removed gives
        /// 5 cleared and 4 written.
        /// </summary>
        private int _storedCount;

        public DlgAdressbuch(string an, string cc, string bcc)
        {
            Text = "Adressbuch";
            ClientSize = new Size(520, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            foreach (string contact in RegistryAccessor.HKCUReadNumberedValues(MiveniaRegistryKey, MailPrefix))
            {
                string[] parts = contact.Split('|');
                // Only entries that split into exactly two parts become contacts; "a|b|c" is
                // skipped but still counted.
                if (parts.Length == 2) _contacts.Add(new EmailAddress(parts[0], parts[1]));
                _storedCount++;
            }
            listContacts.SetBounds(10, 10, 250, 230);
            listContacts.DataSource = _contacts.ToList();
            AddLabeled("Name:", txtName, 270, 10);
            AddLabeled("E-Mail:", txtEmail, 270, 55);
            var btnAdd = new Button { Text = "Hinzufügen", Location = new Point(270, 100), Width = 115 };
            btnAdd.Click += (s, e) => AddContact();
            var btnRemove = new Button { Text = "Entfernen", Location = new Point(395, 100), Width = 115 };
            // With nothing selected the cast gives null and Remove finds no match, so the list
            // stays unchanged.
            btnRemove.Click += (s, e) => { _contacts.Remove(listContacts.SelectedItem as EmailAddress); listContacts.DataSource = _contacts.ToList(); };
            AddRecipient("An ->", txtAn, an, 250);
            AddRecipient("Cc ->", txtCc, cc, 275);
            AddRecipient("Bcc ->", txtBcc, bcc, 300);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(435, 140) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(435, 170) };
            Controls.AddRange(new Control[] { listContacts, btnAdd, btnRemove, btnOk, btnCancel });
            // Only Escape is bound to a button; OK has to be clicked.
            CancelButton = btnCancel;
            // Storing happens here and only for OK, so Cancel, Escape or the close box drop every
            // add and remove of the session.
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) StoreContacts(); };
        }

        public string An { get { return txtAn.Text; } }
        public string Cc { get { return txtCc.Text; } }
        public string Bcc { get { return txtBcc.Text; } }

        private void AddLabeled(string text, TextBox box, int x, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true });
            box.SetBounds(x, y + 18, 240, 20);
            Controls.Add(box);
        }

        private void AddRecipient(string text, TextBox box, string value, int y)
        {
            var button = new Button { Text = text, Location = new Point(10, y - 2), Width = 60 };
            button.Click += (s, e) =>
            {
                var contact = listContacts.SelectedItem as EmailAddress;
                // A blank box takes the address alone; otherwise trailing ';' and blanks are cut
                // and one ';' is added, so "a@x; " plus b@y gives "a@x;b@y". Nothing happens
                // without a selection.
                if (contact != null) box.Text = box.Text.Trim().Length == 0 ? contact.Email : box.Text.TrimEnd(';', ' ') + ";" + contact.Email;
            };
            box.SetBounds(80, y, 430, 20);
            box.Text = value;
            Controls.Add(button);
            Controls.Add(box);
        }

        private void AddContact()
        {
            // An e-mail address is required; the name may stay empty.
            if (txtEmail.Text.Trim().Length == 0) return;
            // A '|' in the name is replaced by a blank because '|' separates name and e-mail in
            // the stored value.
            _contacts.Add(new EmailAddress(txtName.Text.Trim().Replace("|", " "), txtEmail.Text.Trim()));
            listContacts.DataSource = _contacts.ToList();
            txtName.Text = txtEmail.Text = string.Empty;
        }

        private void StoreContacts()
        {
            RegistryAccessor.HKCUDeleteNumberedValues(MiveniaRegistryKey, MailPrefix, _storedCount);
            for (int i = 0; i < _contacts.Count; i++)
            {
                // Numbering starts at 1, so the first contact becomes melviLia_AdressbuchMail1
                // holding "name|e-mail".
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, MailPrefix + (i + 1), _contacts[i].Name + "|" + _contacts[i].Email);
            }
        }
    }
}
