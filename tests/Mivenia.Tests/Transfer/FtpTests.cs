/*
 * Tests the FTP tab against a pyftpdlib server that serves a freshly emptied root folder on a free
 * port, and checks uploads and deletions directly in that folder. FtpServer prepares the root,
 * picks the port, writes it to the shared settings and starts the server. Optional python code
 * runs first and patches the server's handler so it can refuse or slow down uploads. Every test
 * kills the server in finally, and the cancel test checks how many files arrived before the cancel
 * took effect.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.dialogs;
using com.mivenia.transfer.tools;
using Xunit;
using Assert = Xunit.Assert;

namespace Mivenia.Tests.Transfer9
{
    /// <summary>
    /// melviLia's FTP tab against a local FTP server (Debian python3-pyftpdlib).
    /// </summary>
    public class TransferTestsFtp
    {
        /// <param name="before">python run before the server starts (e.g. to slow it down)</param>
        private static Process FtpServer(out string root, out int port, string before = null)
        {
            // The root is deleted and recreated, so every test starts with an empty server folder.
            root = Path.Combine(TestArchive.Bin, "ftp");
            if (Directory.Exists(root)) Directory.Delete(root, true);
            Directory.CreateDirectory(root);
            // The free port goes into the settings so the tab connects to the same port the server
            // listens on.
            port = Mivenia.Tests.Query.VendorSite.FreePort();
            MelviLiaSettings.Instance.FtpPort = port;
            return TransferWindow.Server(port, (before == null ? "-m pyftpdlib" : "-c \"" + before + "; import pyftpdlib.__main__ as m; m.main()\"") + " -i 127.0.0.1 -p " + port + " -w -d \"" + root + "\" -u mivenia -P ftpgeheim");
        }

        [Fact]
        public void FtpJobConnectsByTheAddressBookCreatesAFolderUploadsDeletesAndDisconnects()
        {
            string root;
            int port;
            using (Process server = FtpServer(out root, out port))
            {
                try
                {
                    using (var w = new TransferWindow())
                    {
                        w.Tab("tabFTP");
                        // The address-book entry has the form "host|user|password", with the
                        // password encrypted by Crypter. Confirming the dialog connects with this
                        // entry, as the next checks show.
                        RegistryAccessor.HKCUWrite(TransferWindow.Picdb, "melviLia_AdressbuchFTP1", "127.0.0.1|mivenia|" + Crypter.Instance.EncryptString("ftpgeheim"));
                        var client = w.Field<FtpClient>("_ftpClient");
                        w.On(() => Ui.WhenShown<DlgFTPAdressbuch>(d => Ui.Answer(d, DialogResult.OK)));
                        w.Click("btnAdressBuchFTP");
                        w.WaitFor(() => client.IsConnected);
                        Assert.Equal("127.0.0.1", w.On(() => w.Field<TextBox>("_txtFtpServer").Text));

                        w.On(() => Ui.WhenShown<DlgAddFolder>(d => { d.Controls.OfType<TextBox>().Single().Text = "Bilder"; Ui.Answer(d, DialogResult.OK); }));
                        w.Click("_btnCreateDirectoryFTP");
                        // The new folder appears as the only child of the root node.
                        w.WaitFor(() => w.Field<TreeView>("_treeFTP").Nodes[0].Nodes.Count == 1);
                        Assert.True(Directory.Exists(Path.Combine(root, "Bilder")));

                        w.On(() => { var tree = w.Field<TreeView>("_treeFTP"); tree.SelectedNode = tree.Nodes[0].Nodes[0]; });
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnUploadFTP");
                        w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                        Assert.Equal(2, Directory.GetFiles(Path.Combine(root, "Bilder")).Length);
                        var list = w.Field<ListBox>("listFilesFTP");
                        Assert.Equal(2, w.On(() => list.Items.Count));

                        // files first, then the emptied folder
                        w.On(() => list.SelectedIndices.Add(0));
                        // Selecting the first entry shows the size of the first file by path, in
                        // bytes, in StatusMessage2.
                        long size = new FileInfo(Directory.GetFiles(Path.Combine(root, "Bilder")).OrderBy(f => f).First()).Length;
                        Assert.Equal("Größe: " + size + " Byte", w.On(() => w.Dlg.StatusMessage2));
                        w.On(() => list.SelectedIndices.Add(1));
                        w.Answer(DialogResult.Yes);
                        w.On(() => Ui.Click(w.Field<Control>("_btnDeleteRemoteFileFTP")));
                        Assert.Empty(Directory.GetFiles(Path.Combine(root, "Bilder")));
                        w.Answer(DialogResult.Yes);
                        w.On(() => Ui.Click(w.Field<Control>("_btnDeleteRemoteFileFTP")));
                        Assert.False(Directory.Exists(Path.Combine(root, "Bilder")));

                        // Disconnecting empties the tree and shows the connect button again.
                        w.Click("btnCancelConnectionFTP");
                        w.WaitFor(() => !client.IsConnected);
                        Assert.True(w.On(() => w.Field<Control>("btnConnectFTPServer").Visible && w.Field<TreeView>("_treeFTP").Nodes.Count == 0));
                    }
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void AWrongFtpPasswordOrAnUnreachableServerIsReportedAndLeavesTheTabDisconnected()
        {
            string root;
            int port;
            using (Process server = FtpServer(out root, out port))
            {
                try
                {
                    using (var w = new TransferWindow())
                    {
                        w.Tab("tabFTP");
                        w.Set("_txtFtpServer", "127.0.0.1");
                        w.Set("_txtFtpUserKennung", "mivenia");
                        w.Set("_txtFtpUserPasswort", "falsch");
                        string message = null;
                        // Captures the error text and closes the message box so the connection
                        // attempt can finish.
                        w.On(() => Ui.WhenShown<XMessageBoxForm>(f => { message = f.MessageText; Ui.Answer(f, DialogResult.OK); }));
                        w.Click("btnConnectFTPServer");
                        w.WaitFor(() => message != null);
                        Assert.Contains("Problem beim FTP Zugriff", message);
                        Assert.False(w.Field<FtpClient>("_ftpClient").IsConnected);
                        Assert.True(w.On(() => w.Field<Control>("btnConnectFTPServer").Visible));

                        // a server that is not reached is named as such
                        server.Kill();
                        // Waits for the process to end so the port is closed before the second
                        // attempt.
                        server.WaitForExit();
                        message = null;
                        w.On(() => Ui.WhenShown<XMessageBoxForm>(f => { message = f.MessageText; Ui.Answer(f, DialogResult.OK); }));
                        w.Click("btnConnectFTPServer");
                        w.WaitFor(() => message != null);
                        Assert.Contains("Unable to connect", message);
                        Assert.True(w.On(() => w.Field<Control>("btnConnectFTPServer").Visible));
                    }
                }
                finally
                {
                    // The server may already be gone after the earlier Kill, and Kill on an exited
                    // process throws InvalidOperationException.
                    if (!server.HasExited) server.Kill();
                }
            }
        }

        [Fact]
        public void PaiExportUploadsPictureThumbnailAndDescription()
        {
            string root;
            int port;
            using (Process server = FtpServer(out root, out port))
            {
                try
                {
                    string bild = null;
                    // The picture comes from LocalJobsTransferTests.Bild, and its "Hafen" argument
                    // must show up in the uploaded .pai file.
                    using (var w = new TransferWindow(() => bild = Mivenia.Tests.Transfer.LocalJobsTransferTests.Bild("-s \"Hafen\"")))
                    {
                        w.On(() => w.Dlg.Authenticate(TestArchive.User, TestArchive.Password));
                        w.Tab("tabFTP");
                        w.Set("_txtFtpServer", "127.0.0.1");
                        w.Set("_txtFtpUserKennung", "mivenia");
                        w.Set("_txtFtpUserPasswort", "ftpgeheim");
                        w.Click("btnConnectFTPServer");
                        w.WaitFor(() => w.Field<FtpClient>("_ftpClient").IsConnected);
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnUploadFTPPAI");
                        w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                        // Picture, thumbnail and .pai file land at the top of the FTP root.
                        Assert.Equal(File.ReadAllBytes(bild), File.ReadAllBytes(Path.Combine(root, Path.GetFileName(bild))));
                        Assert.True(File.Exists(Path.Combine(root, "t" + Path.GetFileNameWithoutExtension(bild))));
                        Assert.Contains("Hafen", File.ReadAllText(Directory.GetFiles(root, "*.pai").Single()));
                    }
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void AnUploadTheServerRefusesIsReportedAsFailed()
        {
            string root;
            int port;
            // The patch replaces STOR with a lambda that answers 550, so every upload is refused
            // and the root must stay empty.
            using (Process server = FtpServer(out root, out port, "import pyftpdlib.handlers as h; h.FTPHandler.ftp_STOR = lambda self, f, mode='w': self.respond('550 Kein Platz.')"))
            {
                try
                {
                    using (var w = new TransferWindow())
                    {
                        w.Tab("tabFTP");
                        w.Set("_txtFtpServer", "127.0.0.1");
                        w.Set("_txtFtpUserKennung", "mivenia");
                        w.Set("_txtFtpUserPasswort", "ftpgeheim");
                        w.Click("btnConnectFTPServer");
                        w.WaitFor(() => w.Field<FtpClient>("_ftpClient").IsConnected);
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnUploadFTP");
                        w.WaitFor(() => w.Status.StartsWith("FTP-Upload fehlgeschlagen"));
                        Assert.Empty(Directory.GetFiles(root));
                    }
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void CancelDuringTheUploadLeavesTheRemainingPicturesUnsent()
        {
            string root;
            int port;
            // each upload takes a second
            using (Process server = FtpServer(out root, out port, "import time, pyftpdlib.handlers as h; s = h.FTPHandler.ftp_STOR; h.FTPHandler.ftp_STOR = lambda self, f, mode='w': (time.sleep(1), s(self, f, mode))[1]"))
            {
                try
                {
                    using (var w = new TransferWindow())
                    {
                        w.Tab("tabFTP");
                        w.Set("_txtFtpServer", "127.0.0.1");
                        w.Set("_txtFtpUserKennung", "mivenia");
                        w.Set("_txtFtpUserPasswort", "ftpgeheim");
                        w.Click("btnConnectFTPServer");
                        w.WaitFor(() => w.Field<FtpClient>("_ftpClient").IsConnected);
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnUploadFTP");
                        // The first "Transfer von" status means the upload has started. The cancel
                        // then comes while the first picture is still uploading.
                        w.WaitFor(() => w.Status.StartsWith("Transfer von"));
                        w.On(() => w.Field<ToolStripItem>("_tsCancelThread").PerformClick());
                        w.WaitFor(() => w.Status == "FTP-Upload abgebrochen.");
                        // Exactly one picture reached the server before the cancel, and the list
                        // shows that one file.
                        Assert.Single(Directory.GetFiles(root));
                        Assert.Equal(1, w.On(() => w.Field<ListBox>("listFilesFTP").Items.Count));
                    }
                }
                finally
                {
                    server.Kill();
                }
            }
        }
    }
}
