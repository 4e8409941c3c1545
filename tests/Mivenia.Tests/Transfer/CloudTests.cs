using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.dialogs;
using com.mivenia.transfer.tools;
using Xunit;
using Assert = Xunit.Assert;

namespace Mivenia.Tests.Transfer9
{
    /// <summary>
    /// melviLia's cloud and social-media tabs through the CloudCom stand-in, which keeps each
    /// provider's and user's files in a local folder.
    /// </summary>
    public class TransferTestsCloud
    {
        private static string Account(string provider, string user)
        {
            string account = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mivenia", "CloudCom", provider, user);
            if (Directory.Exists(account)) Directory.Delete(account, true);
            File.Delete(account + ".authorized");
            return account;
        }

        /// <summary>Signs in on the stand-in's page: reads the code from the page the dialog names and types it.</summary>
        private static void SignIn(DlgBrowser browser)
        {
            // The read-only text box holds the URI of the sign-in page. LocalPath turns it into a
            // file path, so this relies on the URI being a file URI. Single throws unless exactly
            // one read-only text box exists.
            string page = File.ReadAllText(new Uri(browser.Controls.OfType<TextBox>().Single(t => t.ReadOnly).Text).LocalPath);
            // The code is the text between the first "<b>" and the first "</b>", and +3 skips the
            // opening tag. For "…<b>X</b>…" the substring is "X". Without "<b>", IndexOf gives -1,
            // start becomes 2, and the substring is wrong or throws.
            int start = page.IndexOf("<b>") + 3;
            browser.Controls.OfType<TextBox>().Single(t => !t.ReadOnly).Text = page.Substring(start, page.IndexOf("</b>") - start);
            Ui.Answer(browser, DialogResult.OK);
        }

        [Fact]
        public void AThumbnailWithoutItsPictureGetsNoSocialMediaPost()
        {
            // Runs as the window's picture setup. It creates picture "Eins" and copies its
            // thumbnail txEins to txAaa, which leaves a thumbnail that has no picture.
            Action pictures = () =>
            {
                string temp = TransferWindow.WorkingFolder();
                TransferWindow.Picture(temp, "Eins");
                File.Copy(Path.Combine(temp, "txEins"), Path.Combine(temp, "txAaa")); // sorted first
            };
            // The social-media panel must hold exactly 2 controls, so the orphan thumbnail, which
            // sorts before txEins, adds nothing of its own.
            using (var w = new TransferWindow(pictures))
                Assert.Equal(2, w.On(() => w.Field<TableLayoutPanel>("_tableLayoutPanelSocialMedia").Controls.Count));
        }

        [Fact]
        public void CloudJobConnectsWithTheCodeCreatesAFolderUploadsDeletesAndForgetsTheCredentials()
        {
            string account = Account("DropBox", "anna");
            using (var w = new TransferWindow())
            {
                w.Tab("tabCloud");
                // The client is fetched once and then polled through IsConnected while the
                // connection and the later disconnection run in the background.
                var client = w.Field<IRemoteFilesystem>("_cloudClient");
                w.On(() => w.Field<ComboBox>("cbCloudProvider").SelectedItem = "DropBox");
                w.Click("btnAuthenticateUserCloud");
                w.Set("txtEnterCurrentCloudUser", "anna");
                w.Click("btnAcceptCloudUser");
                // The handler is registered before the connect click so that the browser dialog
                // the click opens is answered by SignIn.
                w.On(() => Ui.WhenShown<DlgBrowser>(SignIn));
                w.Click("btnConnectCloud");
                // Connecting is asynchronous. The test waits for the client flag and for the tree
                // to show its single root node.
                w.WaitFor(() => client.IsConnected && w.Field<TreeView>("_treeCloud").Nodes.Count == 1);

                w.On(() => Ui.WhenShown<DlgAddFolder>(d => { d.Controls.OfType<TextBox>().Single().Text = "Bilder 2020"; Ui.Answer(d, DialogResult.OK); }));
                w.Click("_btnCreateDirectoryCloud");
                w.WaitFor(() => w.Field<TreeView>("_treeCloud").Nodes[0].Nodes.Count == 1);
                // A folder created through the tab becomes a directory directly under the account
                // folder.
                string folder = Path.Combine(account, "Bilder 2020");
                Assert.True(Directory.Exists(folder));

                w.On(() => { var tree = w.Field<TreeView>("_treeCloud"); tree.SelectedNode = tree.Nodes[0].Nodes[0]; });
                // The Yes is prepared before the click so the upload's confirmation is answered.
                w.Answer(DialogResult.Yes);
                w.Click("_btnUploadCloud");
                w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                // Both test pictures land in the selected folder. GetFiles returns no fixed order,
                // so the names are sorted before the comparison.
                Assert.Equal(new[] { "xEins.jpg", "xZwei.jpg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
                var list = w.Field<ListBox>("listFilesCloud");
                Assert.Equal(2, w.On(() => list.Items.Count));

                w.On(() => { list.SelectedIndices.Add(0); list.SelectedIndices.Add(1); });
                w.Answer(DialogResult.Yes);
                // With both files selected, the first delete removes only the files and leaves the
                // folder. The second delete, with a fresh Yes, removes the emptied folder.
                w.On(() => Ui.Click(w.Field<Control>("_btnDeleteRemoteFileCloud")));
                Assert.Empty(Directory.GetFiles(folder));
                w.Answer(DialogResult.Yes);
                w.On(() => Ui.Click(w.Field<Control>("_btnDeleteRemoteFileCloud")));
                Assert.False(Directory.Exists(folder));

                w.Answer(DialogResult.Yes);
                // OnMouseDown is protected, so it is called by reflection with a right-button
                // MouseEventArgs. BeginInvoke posts the call to the dialog's thread and returns at
                // once, and WaitFor then polls for the result.
                w.Dlg.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(w.Field<Control>("btnCancelConnectionCloud"), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) })));
                // After the right-click, the stored sign-in is gone, shown by the deleted
                // ".authorized" file, and the client is disconnected.
                w.WaitFor(() => !File.Exists(account + ".authorized"));
                Assert.False(client.IsConnected);
            }
        }
    
        [Fact]
        public void SocialMediaJobPostsEachPictureWithItsCaption()
        {
            string account = Account("Facebook", "anna");
            // The client id and secret are written to the shared settings before the window is
            // created.
            com.mivenia.transfer.dialogs.MelviLiaSettings.Instance.SocialMediaFacebookClientId = "app";
            com.mivenia.transfer.dialogs.MelviLiaSettings.Instance.SocialMediaFacebookClientSecret = "secret";
            using (var w = new TransferWindow())
            {
                w.Tab("tabSocialMedia");
                w.On(() => w.Field<ComboBox>("cbSocialMediaProvider").SelectedItem = "Facebook");
                w.Click("_btnAuthenticateUserSocialMedia");
                w.Set("txtEnterCurrentSocialMediaUser", "anna");
                w.Click("btnAcceptSocialMediaUser");
                w.On(() => Ui.WhenShown<DlgBrowser>(SignIn));
                w.Click("_btnConnectSocialMedia");
                // The client is read after the connect click and then polled until the background
                // sign-in finishes.
                var client = w.Field<IRemoteFilesystem>("_socialMediaClient");
                w.WaitFor(() => client.IsConnected);
                w.Answer(DialogResult.Yes);
                w.Click("_btnUploadSocialMedia");
                w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                // Posts go straight into the account folder, with each picture followed by a file
                // of the same name plus ".txt".
                Assert.Equal(new[] { "xEins.jpg", "xEins.jpg.txt", "xZwei.jpg", "xZwei.jpg.txt" }, Directory.GetFiles(account).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void PaiExportUploadsPictureThumbnailAndDescriptionToTheCloud()
        {
            string account = Account("DropBox", "bert");
            // Set by the window's setup action, so it stays null until the window has been
            // constructed.
            string bild = null;
            // The export needs a picture made through LocalJobsTransferTests.Bild, and the
            // argument puts "Hafen" into the data that the .pai file must later contain.
            using (var w = new TransferWindow(() => bild = Mivenia.Tests.Transfer.LocalJobsTransferTests.Bild("-s \"Hafen\"")))
            {
                // Signs in to the test archive before the export.
                w.On(() => w.Dlg.Authenticate(TestArchive.User, TestArchive.Password));
                w.Tab("tabCloud");
                w.On(() => w.Field<ComboBox>("cbCloudProvider").SelectedItem = "DropBox");
                w.Click("btnAuthenticateUserCloud");
                w.Set("txtEnterCurrentCloudUser", "bert");
                w.Click("btnAcceptCloudUser");
                w.On(() => Ui.WhenShown<DlgBrowser>(SignIn));
                w.Click("btnConnectCloud");
                w.WaitFor(() => w.Field<IRemoteFilesystem>("_cloudClient").IsConnected && w.Field<TreeView>("_treeCloud").Nodes.Count == 1);
                w.Answer(DialogResult.Yes);
                w.Click("_btnUploadCloudPAI");
                w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                // The picture must arrive byte for byte at the top of the account folder. Its
                // thumbnail is named "t" plus the picture's name without its extension.
                Assert.Equal(File.ReadAllBytes(bild), File.ReadAllBytes(Path.Combine(account, Path.GetFileName(bild))));
                Assert.True(File.Exists(Path.Combine(account, "t" + Path.GetFileNameWithoutExtension(bild))));
                // Exactly one .pai file must exist, and it must contain the text "Hafen".
                Assert.Contains("Hafen", File.ReadAllText(Directory.GetFiles(account, "*.pai").Single()));
            }
        }

        /// <summary>Facebook signed in through the tab (user anna), Twitter by its keys.</summary>
        private static void ConnectFacebookAndTwitter(TransferWindow w)
        {
            var settings = com.mivenia.transfer.dialogs.MelviLiaSettings.Instance;
            // Chained assignments give both networks the same test id and secret.
            settings.SocialMediaFacebookClientId = settings.SocialMediaTwitterConsumerKey = "app";
            settings.SocialMediaFacebookClientSecret = settings.SocialMediaTwitterConsumerSecret = "secret";
            settings.SocialMediaTwitterAccessToken = "zwitscher";
            settings.SocialMediaTwitterAccessTokenSecret = "geheim";
            w.Tab("tabSocialMedia");
            w.On(() => w.Field<ComboBox>("cbSocialMediaProvider").SelectedItem = "Facebook");
            w.Click("_btnAuthenticateUserSocialMedia");
            w.Set("txtEnterCurrentSocialMediaUser", "anna");
            w.Click("btnAcceptSocialMediaUser");
            w.On(() => Ui.WhenShown<DlgBrowser>(SignIn));
            w.Click("_btnConnectSocialMedia");
            w.WaitFor(() => w.Field<IRemoteFilesystem>("_socialMediaClient").IsConnected);
        }

        [Fact]
        public void CrossPostingAfterACompressedJobPostsThePicturesToEachNetwork()
        {
            // Both network accounts are reset, because both are checked at the end.
            string facebook = Account("Facebook", "anna"), twitter = Account("Twitter", "zwitscher");
            using (var w = new TransferWindow())
            {
                ConnectFacebookAndTwitter(w);
                // The compressed option is set before the first upload, so that job runs
                // compressed.
                w.On(() => w.Field<CheckBox>("chkKomprimiert").Checked = true);
                w.Answer(DialogResult.Yes);
                w.Click("_btnUploadSocialMedia");
                w.WaitFor(() => w.Status.Contains("erfolgreich hochgeladen"));
                // Clearing the first network's folder leaves only the files that the cross-posting
                // writes there for the check at the end.
                Directory.Delete(facebook, true);

                // The nested handlers answer the chain of dialogs in order. The message box gets
                // Yes, then the provider-selection dialog gets OK, and a Yes is prepared for the
                // confirmation that follows.
                w.On(() => Ui.WhenShown<XMessageBoxForm>(f =>
                {
                    Ui.Answer(f, DialogResult.Yes);
                    Ui.WhenShown<DlgSelectSocialMediaProviders>(d => { Ui.Answer(d, DialogResult.OK); w.Answer(DialogResult.Yes); });
                }));
                w.Click("_btnDistributeSocialMedia");
                // The status text is matched exactly as the dialog writes it.
                w.WaitFor(() => w.Status.Contains("mehrere soziale Netzerke abgeschlossen"));
                foreach (string account in new[] { facebook, twitter })
                    Assert.Equal(new[] { "xEins.jpg", "xEins.jpg.txt", "xZwei.jpg", "xZwei.jpg.txt" }, Directory.GetFiles(account).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void AToolErrorWhilePostingOffersToConnectAgain()
        {
            string facebook = Account("Facebook", "anna");
            using (var w = new TransferWindow())
            {
                ConnectFacebookAndTwitter(w);
                File.Delete(facebook + ".authorized"); // the network no longer knows the app
                w.Answer(DialogResult.Yes);
                w.Click("_btnUploadSocialMedia");
                // Waits for either outcome so the test cannot hang. The assertions below then
                // decide the result.
                w.WaitFor(() => w.Status.Contains("Kein Bild hochgeladen") || w.Status.Contains("erfolgreich"));
                // A visible connect button and a hidden cancel button mean the tab is back in its
                // disconnected state.
                Assert.True(w.On(() => w.Field<Control>("_btnConnectSocialMedia").Visible));
                Assert.False(w.On(() => w.Field<Control>("_btnCancelConnectionSocialMedia").Visible));
            }
        }
    }
}
