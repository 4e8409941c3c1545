/*
 * Keeps FTP server entries in numbered registry values under the current user. Each password is
 * decrypted through Crypter on load and encrypted again on store, so FtpAddress.Passwort always
 * holds the plain password in memory. Add and remove change only the in-memory list, and the list
 * box shows a fresh copy after each change. Closing with OK, by button or double-click, deletes
 * all old values and writes the list from number 1; the caller then reads SelectedFtpAddress.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Address book of the FTP tab: servers "url|kennung|passwort" kept as the numbered values
    /// melviLia_AdressbuchFTP&lt;n&gt; (password encrypted).
    /// </summary>
    public class DlgFTPAdressbuch : Form
    {
        public class FtpAddress
        {
            public string Url { get; set; }
            public string Kennung { get; set; }
            public string Passwort { get; set; }
            public override string ToString() { return Kennung + "@" + Url; }
        }

        private const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
        private const string FtpPrefix = "melviLia_AdressbuchFTP";

        private readonly ListBox listServers = new ListBox();
        private readonly TextBox txtUrl = new TextBox(), txtKennung = new TextBox(), txtPasswort = new TextBox { UseSystemPasswordChar = true };
        private readonly List<FtpAddress> _servers = new List<FtpAddress>();
        /// <summary>
        /// Counts every value read, malformed ones included, so StoreServers clears all old entries
        /// even when the list has shrunk.
        /// </summary>
        private int _storedCount;

        public DlgFTPAdressbuch()
        {
            Text = "FTP-Adressbuch";
            ClientSize = new Size(520, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            foreach (string value in RegistryAccessor.HKCUReadNumberedValues(MiveniaRegistryKey, FtpPrefix))
            {
                string[] parts = value.Split('|');
                // Only entries with exactly three '|'-separated fields are kept, the third holding
                // the encrypted password.
                if (parts.Length == 3) _servers.Add(new FtpAddress { Url = parts[0], Kennung = parts[1], Passwort = Crypter.Instance.DecryptString(parts[2]) });
                _storedCount++;
            }
            listServers.SetBounds(10, 10, 250, 240);
            listServers.DataSource = _servers.ToList();
            listServers.DoubleClick += (s, e) => { if (SelectedFtpAddress != null) DialogResult = DialogResult.OK; };
            AddLabeled("Server:", txtUrl, 10);
            AddLabeled("Kennung:", txtKennung, 55);
            AddLabeled("Passwort:", txtPasswort, 100);
            var btnAdd = new Button { Text = "Hinzufügen", Location = new Point(270, 145), Width = 115 };
            btnAdd.Click += (s, e) =>
            {
                // A server address is required; Kennung and password may be empty, and the
                // password is taken untrimmed.
                if (txtUrl.Text.Trim().Length == 0) return;
                _servers.Add(new FtpAddress { Url = txtUrl.Text.Trim(), Kennung = txtKennung.Text.Trim(), Passwort = txtPasswort.Text });
                listServers.DataSource = _servers.ToList();
            };
            var btnRemove = new Button { Text = "Entfernen", Location = new Point(395, 145), Width = 115 };
            // With nothing selected, SelectedFtpAddress is null and Remove leaves the list
            // unchanged.
            btnRemove.Click += (s, e) => { _servers.Remove(SelectedFtpAddress); listServers.DataSource = _servers.ToList(); };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(354, 225) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(435, 225) };
            Controls.AddRange(new Control[] { listServers, btnAdd, btnRemove, btnOk, btnCancel });
            CancelButton = btnCancel;
            // Storing runs on every OK close, so picking a server by double-click also rewrites
            // the whole list.
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) StoreServers(); };
        }

        /// <summary>
        /// Null when nothing is selected, which OK allows, so the caller has to check it.
        /// </summary>
        public FtpAddress SelectedFtpAddress
        {
            get { return listServers.SelectedItem as FtpAddress; }
        }

        private void AddLabeled(string text, TextBox box, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(270, y), AutoSize = true });
            box.SetBounds(270, y + 18, 240, 20);
            Controls.Add(box);
        }

        private void StoreServers()
        {
            RegistryAccessor.HKCUDeleteNumberedValues(MiveniaRegistryKey, FtpPrefix, _storedCount);
            for (int i = 0; i < _servers.Count; i++)
            {
                // Each entry is written as "url|kennung|encrypted password", numbered from 1 as in
                // the mail address book.
                RegistryAccessor.HKCUWrite(MiveniaRegistryKey, FtpPrefix + (i + 1), _servers[i].Url + "|" + _servers[i].Kennung + "|" + Crypter.Instance.EncryptString(_servers[i].Passwort));
            }
        }
    }
}
