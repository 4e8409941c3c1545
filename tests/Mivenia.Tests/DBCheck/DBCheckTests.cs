/*
 * Tests for the dialogs that compare the picture archive with the picture folder. Before each test
 * the constructor logs into the test archive. A test creates its data with Archiv.Importieren,
 * Archiv.Bild and Archiv.Ordner. It then drives DlgMain or a Dateiabgleich dialog inside Ui.Run,
 * which runs the body on an STA thread, waits at most 20 seconds and rethrows the body's
 * exception. Callbacks passed to Dialogs record window texts and click buttons, so modal calls
 * return. Once Ui.Run has returned, the test asserts on the lists, messages and files that the run
 * left behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.administration.dbcheck.dialogs;
using DBCheck;
using Xunit;
using Assert = Xunit.Assert;

namespace DBCheckTests
{
    public class DBCheckTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the login runs before every test and not
        /// once per class.
        /// </summary>
        public DBCheckTests()
        {
            Archiv.Login();
        }

        static Dateiabgleich Abgleich(IEnumerable<string> missing, IEnumerable<string> unknown)
        {
            // The ArrayList constructor needs an ICollection, which an IEnumerable<string> is not,
            // so each sequence is first copied into a list.
            Dateiabgleich dlg = new Dateiabgleich(new ArrayList(missing.ToList()), new ArrayList(unknown.ToList()));
            // Show returns at once, unlike ShowDialog, so the caller can select and click in the
            // dialog on the same thread; callers dispose it with using.
            dlg.Show();
            return dlg;
        }

        static CheckedListBox Liste(Dateiabgleich dlg, string name)
        {
            return global::Ui.Get<CheckedListBox>(dlg, name);
        }

        static string[] Eintraege(CheckedListBox liste)
        {
            // Items holds objects; Cast<string> throws on any entry that is not a string, and the
            // entries come from the string sequences given to Abgleich.
            return liste.Items.Cast<string>().ToArray();
        }

        static void AlleAnklicken(CheckedListBox liste)
        {
            // Checks every entry by index; on an empty list the loop does nothing.
            for (int i = 0; i < liste.Items.Count; i++) liste.SetItemChecked(i, true);
        }

        // The lists hold the stored names of pictures without a file and the
        // files of the picture folder that the archive does not know.
        [Fact]
        public void LoginByArguments_ListsMissingPicturesAndUnknownFiles()
        {
            // The Red picture keeps its file; the Blue one loses it, so the archive knows a
            // picture without a file.
            string vorhanden = Archiv.Importieren("Red");
            string fehlend = Archiv.Importieren("Blue");
            File.Delete(fehlend);
            // fremd is written into the folder of the stored pictures, so it is a file there that
            // the archive does not know.
            string fremd = Archiv.Bild(Path.Combine(Path.GetDirectoryName(vorhanden), "fremd.png"), "Green");
            ArrayList missing = new ArrayList(), unknown = new ArrayList();

            DlgMain form = new DlgMain();
            // Logging in with arguments opens no dialog, so this test needs no Ui.Run.
            form.Authenticate(TestArchive.User, TestArchive.Password);
            form.Abgleichen(missing, unknown);

            // missing is checked against bare file names, while unknown is checked against full
            // paths.
            Assert.Contains(Path.GetFileName(fehlend), missing.Cast<string>());
            Assert.DoesNotContain(Path.GetFileName(vorhanden), missing.Cast<string>());
            Assert.Contains(fremd, unknown.Cast<string>());
            Assert.DoesNotContain(vorhanden, unknown.Cast<string>());
        }

        // A wrong password and empty fields are refused with their messages, and
        // the archive then answers nothing.
        [Fact]
        public void Login_WrongPasswordOrEmptyFields_AreRefused()
        {
            List<string> meldungen = new List<string>();
            ArrayList missing = new ArrayList(), unknown = new ArrayList();
            // A picture whose file is gone would land in missing after a good login, so the empty
            // list at the end shows that both logins failed.
            File.Delete(Archiv.Importieren("Blue"));
            Ui.Run(() =>
            {
                // The callback records each message and clicks OK, so the modal message box
                // returns and the next call can run.
                using (new Dialogs(f => { meldungen.Add(Ui.Text(f)); Ui.Click(f, "OK"); }))
                {
                    DlgMain form = new DlgMain();
                    // The empty password yields the first expected message, the wrong one the
                    // second, in the order that the assertion below checks.
                    form.Authenticate(TestArchive.User, "");
                    form.Authenticate(TestArchive.User, "falsch");
                    form.Abgleichen(missing, unknown);
                }
            });
            Assert.Equal(new[] { "Kennung und Passwort des mivenia Admins benötigt.", "Kennung und/oder Passwort falsch" }, meldungen);
            Assert.Empty(missing);
        }

        // The login dialog comes back after a wrong password, then the
        // reconciliation opens with the lists; Escape closes it and the program's form.
        [Fact]
        public void LoginByDialog_OpensReconciliation_EscapeCloses()
        {
            string fehlend = Archiv.Importieren("Blue");
            File.Delete(fehlend);
            List<string> fenster = new List<string>();
            string[] gezeigt = null;
            DlgMain form = null;
            Ui.Run(() =>
            {
                using (new Dialogs(f =>
                {
                    fenster.Add(Ui.Text(f));
                    if (f is dlgAuthentication)
                    {
                        global::Ui.Get<TextBox>(f, "txtKennung").Text = TestArchive.User;
                        // fenster.Count is 1 at the first login dialog, so it gets the wrong
                        // password; after the error message and the second login dialog the count
                        // is 3, so the right password is entered.
                        global::Ui.Get<TextBox>(f, "txtPasswort").Text = fenster.Count == 1 ? "falsch" : TestArchive.Password;
                        Ui.Click(f, "Anmelden");
                    }
                    else if (f is Dateiabgleich)
                    {
                        gezeigt = Eintraege(Liste((Dateiabgleich)f, "chkLstFehlende"));
                        // OnKeyDown is protected and is reached by reflection; raising Escape on
                        // the form stands for a key pressed in a list, which KeyPreview hands to
                        // the form first.
                        Assert.True(f.KeyPreview);
                        // KeyPreview hands a list's keys to the form first.
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { new KeyEventArgs(Keys.Escape) });
                    }
                    else Ui.Click(f, "OK");
                }))
                {
                    form = new DlgMain();
                    // The test later asserts that form is disposed, which shows that the Escape in
                    // the reconciliation closed the main form too.
                    form.Show();
                }
            });
            Assert.Equal(new[] { "Anmeldung", "Kennung und/oder Passwort falsch", "Anmeldung",
                "Dateiabgleich des Bildverzeichnisses mit der Datenbank" }, fenster);
            Assert.Contains(Path.GetFileName(fehlend), gezeigt);
            Assert.True(form.IsDisposed);
        }

        // Cancelling the login dialog ends the program without the reconciliation.
        [Fact]
        public void LoginDialogCancelled_EndsProgram()
        {
            List<string> fenster = new List<string>();
            Ui.Run(() =>
            {
                using (new Dialogs(f => { fenster.Add(f.Text); Ui.Click(f, "Abbrechen"); }))
                {
                    // Application.Run blocks until the form closes, so the Cancel click must end
                    // the program, or Ui.Run throws its TimeoutException after 20 seconds.
                    Application.Run(new DlgMain());
                }
            });
            Assert.Equal(new[] { "Anmeldung" }, fenster);
        }

        // A picture file is shown, a file that no decoder reads or that is gone empties the preview.
        [Fact]
        public void SelectingSurplusFile_ShowsItsPreview()
        {
            string ordner = Archiv.Ordner();
            string bild = Archiv.Bild(Path.Combine(ordner, "bild.png"), "Red");
            string text = Path.Combine(ordner, "notiz.txt");
            File.WriteAllText(text, "kein Bild");
            Ui.Run(() =>
            {
                // weg.png is never created, so the third entry names a file that does not exist.
                using (Dateiabgleich dlg = Abgleich(new string[0], new[] { bild, text, Path.Combine(ordner, "weg.png") }))
                {
                    var viewer = global::Ui.Get<Atalasoft.Imaging.WinControls.WorkspaceViewer>(dlg, "_image");
                    Liste(dlg, "chkLstUeberfluessige").SelectedIndex = 0;
                    Assert.NotNull(viewer.Image);
                    // Index 1 is the text file, which no decoder reads.
                    Liste(dlg, "chkLstUeberfluessige").SelectedIndex = 1;
                    Assert.Null(viewer.Image);
                    Liste(dlg, "chkLstUeberfluessige").SelectedIndex = 0;
                    // Index 0 is selected again first, so the viewer holds an image, and the null
                    // that follows comes from the absent file and not from the previous selection.
                    Liste(dlg, "chkLstUeberfluessige").SelectedIndex = 2;
                    Assert.Null(viewer.Image);
                }
            });
        }

        // The archive data of a missing picture, empty fields left out; an entry the archive
        // does not know leaves the label.
        [Fact]
        public void SelectingMissingPicture_ShowsItsArchiveData()
        {
            // The options go onto the pixin.exe command line; the date 01.02.2020 is expected back
            // as 2020-02-01.
            string name = Path.GetFileName(Archiv.Importieren("Blue", "-s \"Hafen\" -k \"Urlaub\" -o \"Kiel\" -t \"Boote\" -d 01.02.2020"));
            Ui.Run(() =>
            {
                using (Dateiabgleich dlg = Abgleich(new[] { name, "A999999.png" }, new string[0]))
                {
                    Label label = global::Ui.Get<Label>(dlg, "lblBeschreibung");
                    Liste(dlg, "chkLstFehlende").SelectedIndex = 0;
                    // The insertion date changes on every run, so only the text before it and the
                    // text after it are compared.
                    Assert.StartsWith("Schlagworte: Hafen - Kategorien: Urlaub - Orte: Kiel - Beschreibung: Boote - Einfügedatum: ", label.Text);
                    Assert.EndsWith(" - Bilddatum: 2020-02-01 - ", label.Text);
                    string vorher = label.Text;
                    Liste(dlg, "chkLstFehlende").SelectedIndex = 1;
                    // A999999.png is not in the archive, and selecting it must leave the label
                    // text of the previous entry.
                    Assert.Equal(vorher, label.Text);
                }
            });
        }

        // Check all and none in both lists.
        [Fact]
        public void CheckAllAndNone_InBothLists()
        {
            Ui.Run(() =>
            {
                // Two and three entries give different counts, so the assertions can tell which
                // list a button changed.
                using (Dateiabgleich dlg = Abgleich(new[] { "A1.png", "A2.png" }, new[] { "/x/a", "/x/b", "/x/c" }))
                {
                    CheckedListBox fehlende = Liste(dlg, "chkLstFehlende"), ueberfluessige = Liste(dlg, "chkLstUeberfluessige");
                    global::Ui.Get<Button>(dlg, "btnAlleFehlende").PerformClick();
                    Assert.Equal(2, fehlende.CheckedItems.Count);
                    Assert.Equal(0, ueberfluessige.CheckedItems.Count);
                    global::Ui.Get<Button>(dlg, "btnAlleUeberfluessige").PerformClick();
                    Assert.Equal(3, ueberfluessige.CheckedItems.Count);
                    global::Ui.Get<Button>(dlg, "btnKeineFehlenden").PerformClick();
                    Assert.Equal(0, fehlende.CheckedItems.Count);
                    // Clearing the missing list leaves the three checks in the other list.
                    Assert.Equal(3, ueberfluessige.CheckedItems.Count);
                    global::Ui.Get<Button>(dlg, "btnKeineUeberfluessige").PerformClick();
                    Assert.Equal(0, ueberfluessige.CheckedItems.Count);
                }
            });
        }

        // Checked files are deleted (read-only ones too) and leave the list; the first failure
        // ends the batch with its message, the files deleted before it leave the list.
        [Fact]
        public void DeleteCheckedSurplusFiles_FirstFailureEndsBatch()
        {
            string ordner = Archiv.Ordner();
            string a = Archiv.Bild(Path.Combine(ordner, "a.png"), "Red");
            string weg = Path.Combine(ordner, "weg.png");
            string c = Archiv.Bild(Path.Combine(ordner, "c.png"), "Red");
            // The read-only flag on a checks that such a file is still deleted.
            File.SetAttributes(a, FileAttributes.ReadOnly);
            List<string> meldungen = new List<string>();
            string[] rest = null;
            Ui.Run(() =>
            {
                // The confirmation offers Yes and is answered with it, while the error message
                // only has OK.
                using (new Dialogs(f => { meldungen.Add(Ui.Text(f)); Ui.Click(f, f.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK"); }))
                using (Dateiabgleich dlg = Abgleich(new string[0], new[] { a, weg, c }))
                {
                    AlleAnklicken(Liste(dlg, "chkLstUeberfluessige"));
                    global::Ui.Get<Button>(dlg, "btnDeleteSelectedUeberfluessige").PerformClick();
                    rest = Eintraege(Liste(dlg, "chkLstUeberfluessige"));
                }
            });
            // The count 3 includes weg.png, because the confirmation counts the checked entries
            // and not existing files.
            Assert.Equal("Möchten Sie die ausgewählten 3 Dateien löschen ? ", meldungen[0]);
            Assert.StartsWith("Beim Löschen ist ein Fehler aufgetreten", meldungen[1]);
            Assert.False(File.Exists(a));
            Assert.True(File.Exists(c));
            // a is gone from the list; the batch stops at weg.png, which has no file, so weg.png
            // and c.png stay listed and c.png stays on disk.
            Assert.Equal(new[] { weg, c }, rest);
        }

        // Checked files move into the chosen folder and leave the list.
        [Fact]
        public void MoveCheckedSurplusFiles_IntoChosenFolder()
        {
            string ordner = Archiv.Ordner(), ziel = Archiv.Ordner();
            string a = Archiv.Bild(Path.Combine(ordner, "a.png"), "Red");
            string b = Archiv.Bild(Path.Combine(ordner, "b.png"), "Red");
            string[] rest = null;
            Ui.Run(() =>
            {
                // The folder browser is confirmed with OK, and every other window is answered with
                // Yes.
                using (new Dialogs(f => Ui.Click(f, f.Text == "Browse For Folder" ? "OK" : "Yes")))
                using (Dateiabgleich dlg = Abgleich(new string[0], new[] { a, b }))
                {
                    // Only b.png, at index 1, is checked, so a.png must stay in place and in the
                    // list.
                    Liste(dlg, "chkLstUeberfluessige").SetItemChecked(1, true);
                    // SelectedPath is set beforehand, so the OK click in the browser chooses ziel.
                    global::Ui.Get<FolderBrowserDialog>(dlg, "folderBrowserDialog").SelectedPath = ziel;
                    global::Ui.Get<Button>(dlg, "btnMoveSelectedUeberfluessige").PerformClick();
                    rest = Eintraege(Liste(dlg, "chkLstUeberfluessige"));
                }
            });
            Assert.True(File.Exists(Path.Combine(ziel, "b.png")));
            Assert.False(File.Exists(b));
            Assert.Equal(new[] { a }, rest);
        }

        // Checked entries leave the archive by the id in their name; an entry that is no
        // number leaves the list without touching the archive.
        [Fact]
        public void RemoveCheckedMissingPictures_FromArchive()
        {
            string fehlend = Archiv.Importieren("Blue");
            string bleibt = Archiv.Importieren("Blue");
            File.Delete(fehlend);
            int vorher = Archiv.Gespeichert().Length;
            string[] rest = null;
            Ui.Run(() =>
            {
                using (new Dialogs(f => Ui.Click(f, "Yes")))
                using (Dateiabgleich dlg = Abgleich(new[] { Path.GetFileName(fehlend), "Xabc.png", Path.GetFileName(bleibt) }, new string[0]))
                {
                    // The entries at index 0 and 1 are checked: the picture without a file and the
                    // name without a numeric id; bleibt at index 2 stays unchecked.
                    Liste(dlg, "chkLstFehlende").SetItemChecked(0, true);
                    Liste(dlg, "chkLstFehlende").SetItemChecked(1, true);
                    global::Ui.Get<Button>(dlg, "btnDeleteFromDB").PerformClick();
                    rest = Eintraege(Liste(dlg, "chkLstFehlende"));
                }
            });
            Assert.Equal(new[] { Path.GetFileName(bleibt) }, rest);
            Assert.DoesNotContain(fehlend, Archiv.Gespeichert());
            Assert.Contains(bleibt, Archiv.Gespeichert());
            // The stored count drops by exactly one, so Xabc.png removed nothing from the archive.
            Assert.Equal(vorher - 1, Archiv.Gespeichert().Length);
        }

        // An unhandled error offers the diagnosis, which holds the error's details.
        [Fact]
        public void UnhandledError_OffersDiagnosis()
        {
            List<string> fenster = new List<string>();
            string hinweis = null;
            // EndApplicationWithMessage is a non-public static method, so it is found and called
            // by reflection.
            MethodInfo ende = typeof(DlgMain).Assembly.GetType("com.mivenia.administration.dbcheck.main.Program")
                .GetMethod("EndApplicationWithMessage", BindingFlags.NonPublic | BindingFlags.Static);
            Ui.Run(() =>
            {
                using (new Dialogs(f =>
                {
                    fenster.Add(f.Text);
                    if (f is com.mivenia.framework.common.logging.DlgDiagnose)
                    {
                        hinweis = ((com.mivenia.framework.common.logging.DlgDiagnose)f).HinweisZumFehler;
                        f.Close();
                    }
                    else Ui.Click(f, "Yes");
                }))
                {
                    // Reflection wraps an exception thrown by the method in a
                    // TargetInvocationException, which Ui.Run would rethrow.
                    ende.Invoke(null, new object[] { new InvalidOperationException("kaputt") });
                }
            });
            Assert.Equal("Unerwarteter Anwendungsfehler", fenster[0]);
            // Two windows means the error message and the diagnosis, and nothing more.
            Assert.Equal(2, fenster.Count);
            Assert.StartsWith("Information zum Fehler: kaputt", hinweis);
        }
    }
}
