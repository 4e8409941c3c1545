/*
 * Exercises the backup dialog DlgBackup against an archive that the BackupArchiv fixture prepares
 * once for the class. A backup is started by hand through StartGui, by typing a folder and
 * clicking Start, or automatically after Authenticate. The automatic backup goes to the folder
 * remembered under BackupPfad in the registry or to one given by SetNewBackupPath. Each dialog
 * runs in its own message loop, steered by a timer, while every message box is closed and its
 * caption collected, so the tests can assert which messages appeared. A backup counts as correct
 * when its zip entry names equal the archive's file names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using briveMex;
using com.mivenia.framework.common;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

/// <summary>
/// The test archive with at least one picture imported by pixin.exe.
/// </summary>
public class BackupArchiv
{
    /// <summary>
    /// Registry key under which the tests read and preset the remembered backup folder BackupPfad.
    /// </summary>
    public const string PicdbKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";

    /// <summary>
    /// As a class fixture this runs once for all BackupTests; it imports a small file only when the
    /// picture folder is empty, so the archive always holds at least one picture to back up.
    /// </summary>
    public BackupArchiv()
    {
        TestArchive.Install();
        string bild = Path.Combine(Path.GetTempPath(), "backup-test.jpg");
        File.WriteAllText(bild, "bild");
        if (Directory.GetFiles(Path.Combine(TestArchive.Bin, "archiv", "bilder")).Length == 0)
            TestArchive.Run(Path.Combine(TestArchive.Bin, "pixin.exe"), $"-U {TestArchive.User} -P {TestArchive.Password} -f \"{bild}\"");
    }
}

public class BackupTests : IClassFixture<BackupArchiv>
{
    /// <summary>
    /// A fresh folder per test keeps ZipEintraege's Single lookup down to exactly the one backup
    /// written in this test.
    /// </summary>
    private static string NeuerOrdner()
    {
        string dir = Path.Combine(Path.GetTempPath(), "backup-ziel-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Runs action while closing every message box shown meanwhile; returns their captions.
    /// With a form: runs it until it closes by itself (true) or until fertig holds or 30 s
    /// pass (the test closes it, false).
    /// </summary>
    private static List<string> Meldungen(Action action)
    {
        var captions = new List<string>();
        using (new Dialogs(f => { captions.Add(f.Text); f.Close(); }))
            action();
        return captions;
    }

    /// <summary>
    /// Runs dlg in its own message loop and returns true only if it closed without the timer's
    /// help. Every 100 ms the Forms timer ticks on that loop: beimStart runs once, on the first
    /// tick with the dialog visible, and is then cleared. When fertig holds or 30 s pass, the tick
    /// closes the dialog and sets selbst to false. Captions of boxes shown during the loop are
    /// appended to captions.
    /// </summary>
    private static bool Run(DlgBackup dlg, List<string> captions, Func<bool> fertig = null, Action beimStart = null)
    {
        bool selbst = true;
        var uhr = Stopwatch.StartNew();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            if (beimStart != null && dlg.Visible) { beimStart(); beimStart = null; }
            if ((fertig != null && fertig()) || uhr.Elapsed.TotalSeconds > 30) { selbst = false; dlg.Close(); }
        };
        timer.Start();
        captions.AddRange(Meldungen(() => Application.Run(dlg)));
        // Disposed after the loop ends so it never ticks against a later dialog.
        timer.Dispose();
        return selbst;
    }

    private static string[] ZipEintraege(string dir)
    {
        // Throws unless exactly one backup zip matches the pattern in dir.
        string zip = Directory.GetFiles(dir, "miveniaBackup_*.zip").Single();
        using (var z = new ZipFile(zip))
            return z.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray();
    }

    // the files of the archive (<Programmverzeichnis>/archiv, its database and pictures)
    private static string[] ArchivDateien => Directory.GetFiles(Path.Combine(TestArchive.Bin, "archiv"), "*", SearchOption.AllDirectories)
                                                      .Select(Path.GetFileName).OrderBy(n => n).ToArray();

    [Fact]
    public void BackupByHandSavesArchiveToChosenFolderAndRemembersIt()
    {
        string ziel = NeuerOrdner();
        var dlg = new DlgBackup { StartGui = true };
        var captions = new List<string>();
        // Set up by hand, the dialog stays open after success; the test closes it once the status
        // reads Backup gespeichert, so selbst must come back false.
        bool selbst = Run(dlg, captions,
                          () => dlg.Controls["lblStatus"].Text.StartsWith("Backup gespeichert"),
                          () => { dlg.Controls["txtPfad"].Text = ziel; ((Button)dlg.Controls["btnStart"]).PerformClick(); });

        Xunit.Assert.False(selbst);
        Xunit.Assert.Empty(captions);
        Xunit.Assert.Equal(ArchivDateien, ZipEintraege(ziel));
        // A backup by hand also stores the chosen folder as the remembered one.
        Xunit.Assert.Equal(ziel, RegistryAccessor.HKCUReadString(BackupArchiv.PicdbKey, "BackupPfad"));
    }

    [Fact]
    public void AutomaticBackupGoesToRememberedFolderAndEnds()
    {
        string ziel = NeuerOrdner();
        RegistryAccessor.HKCUWrite(BackupArchiv.PicdbKey, "BackupPfad", ziel);
        var dlg = new DlgBackup();
        // Login runs before the loop; messages it raises are collected too. Run returning true
        // means the dialog ended by itself after the automatic backup.
        var captions = Meldungen(() => dlg.Authenticate(TestArchive.User, TestArchive.Password));

        Xunit.Assert.True(Run(dlg, captions));
        Xunit.Assert.Empty(captions);
        Xunit.Assert.Equal(ArchivDateien, ZipEintraege(ziel));
    }

    [Fact]
    public void AutomaticBackupIntoGivenFolderReplacesRememberedOne()
    {
        string alt = NeuerOrdner(), ziel = NeuerOrdner();
        RegistryAccessor.HKCUWrite(BackupArchiv.PicdbKey, "BackupPfad", alt);
        var dlg = new DlgBackup();
        var captions = Meldungen(() => dlg.Authenticate(TestArchive.User, TestArchive.Password));
        // Set after login: the backup must go only here, the old folder stays empty, and the
        // registry takes the new path.
        dlg.SetNewBackupPath(ziel);

        Xunit.Assert.True(Run(dlg, captions));
        Xunit.Assert.Equal(ArchivDateien, ZipEintraege(ziel));
        Xunit.Assert.Empty(Directory.GetFiles(alt));
        Xunit.Assert.Equal(ziel, RegistryAccessor.HKCUReadString(BackupArchiv.PicdbKey, "BackupPfad"));
    }

    [Theory]
    [InlineData("admin", "falsch", true)]   // wrong password
    [InlineData("admin", "", true)]         // password missing
    [InlineData(null, null, false)]         // one argument: no login, no StartGui
    public void WithoutLoginNothingStarts(string user, string password, bool meldung)
    {
        string ziel = NeuerOrdner();
        RegistryAccessor.HKCUWrite(BackupArchiv.PicdbKey, "BackupPfad", ziel);
        var dlg = new DlgBackup();
        // With a null user Authenticate is never called and no box is expected; a wrong or empty
        // password must raise exactly one box captioned mivenia Anmeldung.
        var captions = user == null ? new List<string>() : Meldungen(() => dlg.Authenticate(user, password));
        Xunit.Assert.Equal(meldung ? new[] { "mivenia Anmeldung" } : new string[0], captions);

        var start = dlg.Controls["btnStart"];
        var uhr = Stopwatch.StartNew();
        // fertig ends the loop after 2 s, so false is expected, and in that time Start must stay
        // disabled and no zip may appear.
        Xunit.Assert.False(Run(dlg, captions, () => uhr.Elapsed.TotalSeconds > 2));
        Xunit.Assert.False(start.Enabled);
        Xunit.Assert.Empty(Directory.GetFiles(ziel));
    }

    [Fact]
    public void AutomaticBackupIntoUnwritableFolderReportsAndEnds()
    {
        var dlg = new DlgBackup();
        var status = dlg.Controls["lblStatus"];
        var captions = Meldungen(() => dlg.Authenticate(TestArchive.User, TestArchive.Password));
        dlg.SetNewBackupPath("/proc");      // exists and cannot be written, even by root

        // After a failed write the dialog still ends by itself, showing one mivenia Backup box and
        // the failure status.
        Xunit.Assert.True(Run(dlg, captions));
        Xunit.Assert.Equal(new[] { "mivenia Backup" }, captions);
        Xunit.Assert.Equal("Backup fehlgeschlagen.", status.Text);
    }
}
