/*
 * Exercises the shared framework services through their static entry points: the message box and
 * its store of hidden messages, registry settings with optional encryption, zip archives and
 * encrypted files, e-mail checking and sending, log health, tracing and size limits, and online
 * detection. Much of this state is process-wide (suppressed messages, Crypter.Password, the Email
 * defaults, LogManager flags and handlers), so tests undo what they change in Dispose or in
 * finally blocks. The message box tests set up their handling of the dialog before calling
 * XMessageBox.Show, which returns only once the box is answered. The mail test runs a one-session
 * SMTP server on a thread and checks what the client sent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using Xunit;
using Assert = Xunit.Assert;

namespace FrameworkTests;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so Dispose clears the
/// static list of suppressed messages after every test and no stored answer reaches the next one.
/// </summary>
public class MessageBoxTests : IDisposable
{
    public void Dispose() { XMessageBox.UnSuppressAllMessages(); }

    /// <summary>
    /// Hiding a message stores the answer it was closed with, and a later Show of the same message
    /// returns that answer on its own.
    /// </summary>
    [Fact]
    public void HiddenMessageIsAnsweredWithTheStoredAnswer()
    {
        // Filled inside the callback while the form still exists, so the layout can be asserted
        // after Show has returned.
        Rectangle client = Rectangle.Empty, grey = Rectangle.Empty, active = Rectangle.Empty;
        Ui.WhenShown<XMessageBoxForm>(f =>
        {
            // The hover is raised before the bounds are read, so the checks below cover the
            // hovered layout: the grey button must lie inside the client area and the active
            // button exactly on top of it.
            Ui.Call(Ui.Find<Button>(f, "_btnHideThisBoxGrey"), "OnMouseHover", EventArgs.Empty); // the mouse rests on the grey icon
            (client, grey, active) = (f.ClientRectangle, Ui.Find<Button>(f, "_btnHideThisBoxGrey").Bounds, Ui.Find<Button>(f, "_btnHideThisBoxActive").Bounds);
            // Clicking the active hide button before answering Yes makes Yes the stored answer for
            // this message.
            Ui.Click(Ui.Find<Button>(f, "_btnHideThisBoxActive")); Ui.Answer(f, DialogResult.Yes);
        });
        Assert.Equal(DialogResult.Yes, XMessageBox.Show("Bild löschen?\nEs wird entfernt.", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true));
        Assert.True(client.Contains(grey), $"{grey} outside {client}");
        Assert.Equal(grey, active);

        Ui.WhenShown<XMessageBoxForm>(f => f.Close()); // only reached when the box shows again
        // Only the text after the newline differs from the first Show, and the handler registered
        // above would merely close the form, so the expected Yes has to come from the stored
        // answer.
        Assert.Equal(DialogResult.Yes, XMessageBox.Show("Bild löschen?\nanderer Text", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true));
    }

    [Fact]
    public void HidingNoAsksFirstAndDecliningKeepsTheBoxOpen()
    {
        // Counts the confirmation boxes; it must end at exactly one.
        int asked = 0;
        Ui.WhenShown<XMessageBoxForm>(f =>
        {
            // Any second box that opens while f is up is taken as the confirmation for hiding; it
            // is counted and declined with No.
            Ui.WhenShown<XMessageBoxForm>(nested => { asked++; Ui.Answer(nested, DialogResult.No); }, nested => nested != f);
            Ui.Click(Ui.Find<Button>(f, "_btnHideThisBoxActive"));
            Ui.Answer(f, DialogResult.No);
            // A declined confirmation must leave the original box open rather than closing it with
            // the No.
            Assert.True(f.Visible);
            // Second round of hide and No, after which the box closes and Show returns; the checks
            // below expect one confirmation in all and nothing stored.
            Ui.Click(Ui.Find<Button>(f, "_btnHideThisBoxActive"));
            Ui.Answer(f, DialogResult.No);
        });
        Assert.Equal(DialogResult.No, XMessageBox.Show("Speichern?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true));
        Assert.Equal(1, asked);
        Assert.Empty(XMessageBox.SuppressedMessages);
    }

    [Fact]
    public void SuppressedMessagesAreStoredLoadedAndCounted()
    {
        string file = Path.GetTempFileName();
        // -1 shows the handler has not run yet, since 0 from a handler call is a real count.
        int count = -1;
        XMessageBox.CountSuppressedMessagesChangedEvent handler = c => count = c;
        // The message is stored, then cleared before the handler is attached, so the list is empty
        // before loading and the clearing itself is not reported.
        XMessageBox.SuppressMessage("Export", "Datei überschreiben?", MessageResult.No, MessageBoxButtons.YesNo, "Question");
        XMessageBox.StoreSuppressedMessages(file);
        XMessageBox.UnSuppressAllMessages();
        XMessageBox.CountChanged += handler;
        try
        {
            // Loading a missing file does not throw; it still raises CountChanged and reports 0
            // messages.
            XMessageBox.LoadSuppressedMessages(file + ".missing");
            Assert.Equal(0, count);
            // Loading the stored file brings back the one message and reports the count 1.
            XMessageBox.LoadSuppressedMessages(file);
            Assert.Equal(1, count);
        }
        finally { XMessageBox.CountChanged -= handler; }
        // The loaded entry answers with the DialogResult that matches the MessageResult.No it was
        // stored with.
        Assert.True(XMessageBox.GetDialogResultOfSuppressedMessage("Export", "Datei überschreiben?", out var result));
        Assert.Equal(DialogResult.No, result);
    }

    [Fact]
    public void ManagerListsSuppressedMessagesAndShowsThemAgain()
    {
        XMessageBox.SuppressMessage("Export", "Datei überschreiben?", MessageResult.Cancel, MessageBoxButtons.OKCancel, "Question");
        // The using block disposes the manager form, while the clearing done by its button stays
        // in effect afterwards.
        using (var manager = new XMessageBoxManager())
        {
            manager.Show();
            var tree = Ui.Find<TreeView>(manager, "_treeViewMessages");
            // The message text is the only node on the second level of the tree.
            Assert.Equal("Datei überschreiben?", tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single().Text);
            Ui.Find<Button>(manager, "_btnActivateAllMessages").PerformClick();
        }
        Assert.Empty(XMessageBox.SuppressedMessages);
    }

    [Fact]
    public void AnswersConvertFromNamesAndCaptions()
    {
        // The conversion accepts the enum name "OK" as well as the caption "Abbrechen", while an
        // unknown word throws.
        Assert.Equal(MessageResult.Ok, "OK".ConvertFrom<MessageResult>());
        Assert.Equal(MessageResult.Cancel, "Abbrechen".ConvertFrom<MessageResult>());
        Assert.Equal(DialogResult.OK, MessageResult.Ok.ConvertTo<DialogResult>());
        Assert.Equal(ButtonText.Retry, MessageResult.Retry.ConvertTo<ButtonText>());
        Assert.ThrowsAny<Exception>(() => "Vielleicht".ConvertFrom<MessageResult>());
    }
}

public class SettingsAndFilesTests
{
    private const string Section = @"Software\VB and VBA Program Settings\PictureDB\picdb\test";

    [Fact]
    public void SettingsAreKeptPlainAndEncrypted()
    {
        // The key must be created first, because a write to a missing key returns false, as the
        // last check shows.
        RegistryAccessor.HKCUCreateKey(Section);
        // The password that encrypted writes and reads use; it is static and is changed again
        // below.
        Crypter.Password = "geheim";
        Assert.True(RegistryAccessor.HKCUWrite(Section, "Mailserver", "smtp.example.com"));
        Assert.True(RegistryAccessor.HKCUWrite(Section, "MailPasswort", "p@ss", true));
        Assert.True(RegistryAccessor.HKCUWrite(Section, "Port", 587));
        Assert.Equal("smtp.example.com", RegistryAccessor.HKCUReadString(Section, "Mailserver"));
        // Reading without the decrypt flag returns the stored form, which must differ from the
        // plain text.
        Assert.NotEqual("p@ss", RegistryAccessor.HKCUReadString(Section, "MailPasswort"));
        Assert.Equal("p@ss", RegistryAccessor.HKCUReadString(Section, "MailPasswort", true));
        Assert.Equal(587, RegistryAccessor.HKCUReadInt(Section, "Port"));
        Crypter.Password = "falsch";
        // With a different password the decrypted read must not give back the original value; ""
        // is passed as the default.
        Assert.NotEqual("p@ss", RegistryAccessor.HKCUReadString(Section, "MailPasswort", "", true));
        // Writing below a key that was never created fails with false instead of creating the key.
        Assert.False(RegistryAccessor.HKCUWrite(Section + @"\fehlt", "Wert", "x"));
    }

    [Fact]
    public void FilesAreZippedAndUnzipped()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.WriteAllText(Path.Combine(dir, "bild.txt"), "Bilddaten");
        using (var compressor = new Compressor(Path.Combine(dir, "Bilder.zip")))
        {
            compressor.AddFile(Path.Combine(dir, "bild.txt"));
            // Close is called inside the using block so the archive is complete before it is read
            // back.
            compressor.Close();
        }
        string target = Directory.CreateDirectory(Path.Combine(dir, "aus")).FullName;
        // DecompressFile returns the paths of the extracted files, and the archive must hold
        // exactly one.
        string[] files = Compressor.DecompressFile(Path.Combine(dir, "Bilder.zip"), target);
        Assert.Equal("Bilddaten", File.ReadAllText(files.Single()));
        // A .rar target is refused with a FinalAssertionException as soon as a file is added.
        Assert.Throws<FinalAssertionException>(() => new Compressor(Path.Combine(dir, "Bilder.rar")).AddFile(Path.Combine(dir, "bild.txt")));
    }

    [Fact]
    public void EncryptedFileIsDecryptedOnlyWithItsPassword()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
        // The plain content is written under the encrypted name because EncryptFile encrypts that
        // file where it lies and returns the path of a key file.
        File.WriteAllText(file + Encrypter.CryptExtension, "Bilddaten");
        string keyFile = Encrypter.EncryptFile(file + Encrypter.CryptExtension, "DatenPass");
        Assert.NotEqual("Bilddaten", File.ReadAllText(file + Encrypter.CryptExtension));
        // A file already sits at the decrypted name, so the test can see whether a failed
        // decryption overwrites it.
        File.WriteAllText(file, "vorhanden");

        // A wrong password returns false and leaves the existing file as it was.
        Assert.False(Encrypter.SecureDecryptFile(keyFile, "falsch"));
        Assert.Equal("vorhanden", File.ReadAllText(file));
        byte[] crypted = File.ReadAllBytes(file + Encrypter.CryptExtension);
        File.WriteAllText(file + Encrypter.CryptExtension, "kaputt");
        Assert.False(Encrypter.SecureDecryptFile(keyFile, "DatenPass")); // a damaged file keeps its key
        // Once the original bytes are back, the right password succeeds with the same key file and
        // replaces the existing file with the decrypted content.
        File.WriteAllBytes(file + Encrypter.CryptExtension, crypted);
        Assert.True(Encrypter.SecureDecryptFile(keyFile, "DatenPass"));
        Assert.Equal("Bilddaten", File.ReadAllText(file));
    }

    [Fact]
    public void DocumentsLieInTheMiveniaFolder()
    {
        // The name lies directly in a subfolder of the personal documents folder, which must exist
        // once the name has been asked for.
        string file = Io.GetFileNameInMiveniaDocuments("melviLiaSuppressedMessages");
        Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "mivenia"), Path.GetDirectoryName(file));
        Assert.True(Directory.Exists(Path.GetDirectoryName(file)));
    }
}

public class EmailTests
{
    [Fact]
    public void AddressesAreChecked()
    {
        // Domains with a dot before a final part pass; a domain without a dot, an empty local part
        // and the six-letter ending all fail.
        Assert.True(StringManipulation.CheckEmailAddress("anna@mail.example.com", false));
        Assert.True(StringManipulation.CheckEmailAddress("bob@gmx.de", false));
        Assert.False(StringManipulation.CheckEmailAddress("bob@gmx", false));
        Assert.False(StringManipulation.CheckEmailAddress("@gmx.de", false));
        Assert.False(StringManipulation.CheckEmailAddress("bob@gmx.museum", false));
    }

    [Fact]
    public void MailWithAttachmentReachesTheServer()
    {
        // Port 25 on loopback must be free for the test to run.
        var listener = new TcpListener(IPAddress.Loopback, 25); // without SSL the mail goes to the SMTP port
        listener.Start();
        string received = null;
        // The server thread serves exactly one connection, and received stays null if that session
        // never ends.
        var server = new Thread(() => received = SmtpSession(listener.AcceptTcpClient()));
        server.Start();
        string attachment = Path.Combine(Path.GetTempPath(), "bild1.jpg");
        File.WriteAllText(attachment, "Bilddaten");

        Email.Mailserver = "127.0.0.1";
        Email.UseSsl = false;
        Email.DefaultSenderEmailAddress = "absender@example.com";
        // Each recipient in the semicolon-separated To list must show up as its own RCPT TO
        // command.
        var mail = new Email { To = "anna@example.com; bob@example.com", Subject = "Bilder", Body = "Anbei" };
        mail.AddAttachment(attachment);
        bool sent = mail.Send();
        // Waits at most 10 seconds for the session to end before the listener is stopped.
        server.Join(10000);
        listener.Stop();

        Assert.True(sent);
        Assert.Contains("RCPT TO:<anna@example.com>", received);
        Assert.Contains("RCPT TO:<bob@example.com>", received);
        // The attachment's file name must appear within the logged DATA section.
        Assert.Contains("bild1.jpg", received);
    }

    /// <summary>A minimal SMTP server: answers one session and returns what the client sent.</summary>
    private static string SmtpSession(TcpClient client)
    {
        // Collects every line the client sends, commands and message body alike.
        var log = new StringBuilder();
        using (client)
        using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
        using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
        {
            // The client waits for this 220 greeting before it sends anything.
            writer.WriteLine("220 test");
            string line;
            // The loop ends when the client closes the connection or after QUIT is answered with
            // 221; EHLO gets a single 250 line, and any other command gets 250 ok.
            while ((line = reader.ReadLine()) != null)
            {
                log.AppendLine(line);
                // After DATA the server answers 354, logs body lines up to the lone "." that ends
                // the message, and then accepts it with 250.
                if (line.StartsWith("DATA"))
                {
                    writer.WriteLine("354 go");
                    while ((line = reader.ReadLine()) != null && line != ".") log.AppendLine(line);
                    writer.WriteLine("250 ok");
                }
                else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                else writer.WriteLine(line.StartsWith("EHLO") ? "250 test" : "250 ok");
            }
        }
        return log.ToString();
    }
}

public class LoggingTests
{
    [Fact]
    public void EntriesAreCountedAsHealth()
    {
        int[] health = null;
        // Keeps the last info, warning and error counts reported.
        HealthChangedEvent handler = (i, w, e) => health = new[] { i, w, e };
        LogManager.HealthChanged += handler;
        try
        {
            // The counts start from zero no matter what earlier tests logged.
            LogManager.ResetHealth();
            var logger = LogManager.GetLogger(typeof(LoggingTests));
            logger.Info("Start");
            logger.Warn("Warnung");
            logger.Error("Fehler");
            // Debug entries are not counted, so each count stays at one.
            logger.Debug("nicht gezählt");
            Assert.Equal(new[] { 1, 1, 1 }, health);
            LogManager.ResetHealth();
            // ResetHealth raises HealthChanged itself, with all zeros.
            Assert.Equal(new[] { 0, 0, 0 }, health);
        }
        finally { LogManager.HealthChanged -= handler; }
        // ReadShared is needed because the log file is still open for writing.
        Assert.Contains("Fehler", ReadShared(LogManager.Logfile));
    }

    [Fact]
    public void TracingLogsMethodsAndTellsItsState()
    {
        bool? traced = null;
        // Only the first argument, the trace flag, is recorded.
        TraceEnabledChangedEvent handler = (enabled, warning, error) => traced = enabled;
        LogManager.TraceEnabledChanged += handler;
        var logger = LogManager.GetLogger(typeof(LoggingTests));
        try
        {
            LogManager.TraceEnabled = true;
            // ReadLogSettings reports the current flag through TraceEnabledChanged.
            LogManager.ReadLogSettings();
            Assert.True(traced);
            // Creating and disposing a tracer writes an entry of "->" followed by the calling
            // class and method.
            using (LogManager.GetTracer(logger)) { }
            Assert.Contains("-> LoggingTests.TracingLogsMethodsAndTellsItsState", ReadShared(LogManager.Logfile));
            LogManager.TraceEnabled = false;
            traced = null;
            // CheckLogfiles reports the flag as well, now false.
            LogManager.CheckLogfiles();
            Assert.False(traced);
        }
        finally { LogManager.TraceEnabledChanged -= handler; LogManager.TraceEnabled = false; }
    }

    [Fact]
    public void OversizedLogfileIsCutBack()
    {
        string file = LogManager.GetPrivateLogfile("alt.log");
        Assert.Equal(LogManager.LogFolder, Path.GetDirectoryName(file));
        // One byte over MaxLogfileSize, so CheckLogfiles must act on it; afterwards the file is
        // exactly LargeLogfileSize bytes long.
        File.WriteAllBytes(file, new byte[LogManager.MaxLogfileSize + 1]);
        LogManager.CheckLogfiles();
        Assert.Equal(LogManager.LargeLogfileSize, new FileInfo(file).Length);
        File.Delete(file);
    }

    [Fact]
    public void DiagnoseFileHoldsTheHintAndTheLog()
    {
        // Writes a line that the diagnose file must then contain.
        LogManager.GetLogger(typeof(LoggingTests)).Error("Protokollzeile");
        using (var dlg = new DlgDiagnose { HinweisZumFehler = "Information zum Fehler: kaputt" })
        {
            string zip = dlg.CreateDiagnoseFile();
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The diagnose archive holds one text file, read with the default encoding, which
            // starts with the hint and includes the log.
            string text = File.ReadAllText(Compressor.DecompressFile(zip, dir).Single(), Encoding.Default);
            Assert.StartsWith("Information zum Fehler: kaputt", text);
            Assert.Contains("Protokollzeile", text);
        }
    }

    private static string ReadShared(string file)
    {
        // FileShare.ReadWrite allows opening a file that the logger keeps open for writing.
        using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            return new StreamReader(stream).ReadToEnd();
    }
}

public class OnlineTests
{
    [Fact]
    public void AnsweringServerMeansOnline()
    {
        // www.mivenia.example is mapped to this machine (.ci/run, README)
        var availability = new NetworkConnectionAvailability();
        // Polls every 100 ms for up to 100 rounds, about 10 seconds, before the final assertion.
        for (int i = 0; i < 100 && !availability.IsOnline; i++) Thread.Sleep(100);
        Assert.True(availability.IsOnline);
    }
}
