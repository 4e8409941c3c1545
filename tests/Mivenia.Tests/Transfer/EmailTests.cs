/*
 * Drives the transfer window's e-mail tab end to end: each test writes the mail settings through
 * MailWindow, acts on the window as a user would and waits for its status message. The two sending
 * tests start a python3 aiosmtpd server on a random loopback address, which stores each received
 * mail in a maildir. After the window is disposed, they read the stored mails and check
 * recipients, priority header and attachments. The two failure tests expect the error status: once
 * with no server listening, once with a sender address that lacks an at sign.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.transfer.dialogs;
using Xunit;
using Assert = Xunit.Assert;

namespace Mivenia.Tests.Transfer9
{
    /// <summary>
    /// melviLia's e-mail tab against a local SMTP server (Debian python3-aiosmtpd) that keeps what
    /// arrives in a maildir. SMTP goes to port 25: the server gets a loopback address of its own.
    /// </summary>
    public class TransferTestsEmail
    {
        /// <summary>
        /// Writes the mail settings into the shared settings singleton before the window is
        /// created, with at most one image per mail and SSL off, then selects the mail tab and sets
        /// the subject.
        /// </summary>
        private static TransferWindow MailWindow(string server, string sender = "tester@mivenia.test")
        {
            MelviLiaSettings.Instance.EmailPostausgangsserver = server;
            MelviLiaSettings.Instance.EmailBenutzername = "tester";
            MelviLiaSettings.Instance.EmailPasswort = "mailgeheim";
            MelviLiaSettings.Instance.EmailAdresse = sender;
            MelviLiaSettings.Instance.EmailAbsender = "Tester";
            MelviLiaSettings.Instance.EmailMaxCountImagesPerMail = 1;
            MelviLiaSettings.Instance.EmailSslVerwenden = false;
            var w = new TransferWindow();
            w.Tab("tabMail");
            w.Set("txtBetreff", "Bilder");
            return w;
        }

        [Fact]
        public void EmailJobSendsTheImagesSplitIntoOneMailEachToTheAddressBookContactWithHighPriority()
        {
            string server = "127.0.0." + new Random().Next(2, 250);
            string maildir = Path.Combine(TestArchive.Bin, "maildir");
            // Clearing the maildir leaves only this run's mails to be counted below.
            if (Directory.Exists(maildir)) Directory.Delete(maildir, true);
            using (Process smtp = TransferWindow.Server(server, 25, "-m aiosmtpd -n -l " + server + ":25 -c aiosmtpd.handlers.Mailbox \"" + maildir + "\""))
            {
                try
                {
                    using (var w = MailWindow(server))
                    {
                        RegistryAccessor.HKCUWrite(TransferWindow.Picdb, "melviLia_AdressbuchMail1", "Anna|anna@mivenia.test");
                        // The handler must be registered before the click, because btnAn opens the
                        // address book modally; it moves the contact over with "An ->" and
                        // confirms with OK.
                        w.On(() => Ui.WhenShown<DlgAdressbuch>(d => { Ui.Click(d.Controls.OfType<Button>().First(b => b.Text == "An ->")); Ui.Answer(d, DialogResult.OK); }));
                        w.Click("btnAn");
                        w.WaitFor(() => w.Field<TextBox>("txtAn").Text == "anna@mivenia.test");
                        w.On(() => Ui.Click(w.Field<Control>("btnAusfuellenMail")));
                        Assert.Contains("anbei die Details zu den 2", w.On(() => w.Field<TextBox>("txtNachricht").Text));
                        w.Click("btnMailPrioStandard");
                        w.Click("btnMailPrioLow");
                        // Registered before sending, so the summary message box that the send
                        // button opens is answered with Yes.
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnSenden");
                        w.WaitFor(() => w.Status.Contains("EMails erfolgreich verschickt"));
                    }
                    // With one image per mail, the two pictures in the working folder give two
                    // mails in the maildir's new folder.
                    string[] mails = Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).ToArray();
                    Assert.Equal(2, mails.Length);
                    Assert.All(mails, m => Assert.Contains("anna@mivenia.test", m));
                    Assert.All(mails, m => Assert.Contains("X-Priority: 1", m));
                    Assert.Single(mails, m => m.Contains("xEins.jpg"));
                    Assert.Single(mails, m => m.Contains("xZwei.jpg"));
                }
                finally
                {
                    // Killing the server in finally stops it even when an assertion fails.
                    smtp.Kill();
                }
            }
        }

        [Fact]
        public void WithTheSmtpServerDownTheSendingFails()
        {
            // No server is started on this address, so the connection fails.
            using (var w = MailWindow("127.0.0." + new Random().Next(2, 250)))
            {
                w.Set("txtAn", "anna@mivenia.test");
                w.Answer(DialogResult.Yes);
                w.Click("_btnSenden");
                w.WaitFor(() => w.Status == "Fehler beim EMailversand.");
            }
        }

        [Fact]
        public void WithASenderAddressWithoutAtTheSendingFails()
        {
            using (var w = MailWindow("127.0.0.1", "tester"))
            {
                w.Set("txtAn", "anna@mivenia.test");
                w.Answer(DialogResult.Yes);
                w.Click("_btnSenden");
                // Waiting for either outcome ends the wait as soon as sending finishes, so an
                // unexpected success fails the assertion below instead of timing out.
                w.WaitFor(() => w.Status == "Fehler beim EMailversand." || w.Status.Contains("verschickt"));
                Assert.Equal("Fehler beim EMailversand.", w.Status);
            }
        }

        [Fact]
        public void ZippedMailCarriesTheImagesInOneArchive()
        {
            string server = "127.0.0." + new Random().Next(2, 250);
            string maildir = Path.Combine(TestArchive.Bin, "maildir");
            if (Directory.Exists(maildir)) Directory.Delete(maildir, true);
            using (Process smtp = TransferWindow.Server(server, 25, "-m aiosmtpd -n -l " + server + ":25 -c aiosmtpd.handlers.Mailbox \"" + maildir + "\""))
            {
                try
                {
                    using (var w = MailWindow(server))
                    {
                        w.Set("txtAn", "anna@mivenia.test");
                        w.On(() => w.Field<CheckBox>("chkKomprimiert").Checked = true);
                        w.Answer(DialogResult.Yes);
                        w.Click("_btnSenden");
                        w.WaitFor(() => w.Status.Contains("erfolgreich verschickt"));
                    }
                    string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(maildir, "new")).Single());
                    // Finds the blank line after the headers of the attachment named Bilder_;
                    // adding 2 skips it, so a blank line at index 500 puts the Base64 body at 502,
                    // running up to the next blank line.
                    int start = mail.IndexOf("\n\n", mail.IndexOf("filename=Bilder_")) + 2;
                    byte[] zip = Convert.FromBase64String(mail.Substring(start, mail.IndexOf("\n\n", start) - start));
                    // Entry names are sorted so the comparison does not depend on the order inside
                    // the archive.
                    using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(new MemoryStream(zip)))
                        Assert.Equal(new[] { "xEins.jpg", "xZwei.jpg" }, archive.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(e => e.Name).OrderBy(n => n));
                }
                finally
                {
                    smtp.Kill();
                }
            }
        }
    }
}
