/*
 * Exercises the importer's main form end to end. xUnit builds a new instance for each test,
 * holding a fresh temporary folder and the form that Dispose cleans up. Most tests go through
 * StartAndSearch, which writes two presentations and a text file, signs in and runs the folder
 * search, while Dialogs answers every modal window that opens. The tests then change controls by
 * name, move through the tabs with GoToSummary, and check the grid's table, the form's private
 * fields and, after an import, the pictures that appear in the archive folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.powerpoint.dialogs;
using Xunit;
using static Mivenia.Tests.PowerPoint.PptHarness;
using static Ui;

namespace Mivenia.Tests.PowerPoint
{
    /// <summary>
    /// The importer's jobs, driven through DlgPpt as its buttons and tabs drive it, against the archive stand-in.
    /// </summary>
    public class PptJobTests : IDisposable
    {
        /// <summary>
        /// New for each test, because xUnit creates a new instance for every test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ppt-" + Guid.NewGuid().ToString("N"));
        private DlgPpt _form;

        public void Dispose()
        {
            // Some tests end with the form already disposed, as the exit test does.
            if (_form != null && !_form.IsDisposed)
                _form.Dispose();
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        private DataRowCollection Rows
        {
            // Tabelle is reached through the SelectionGrid type, not through the form instance.
            get { return SelectionGrid.Tabelle.Rows; }
        }

        /// <summary>Two presentations, one in a subfolder, found by the search of the first tab.</summary>
        private void StartAndSearch()
        {
            // Vortrag gets two slides, the second without a title, and Zweiter gets one in a
            // subfolder; the summary's count of 3 slides rests on this.
            PresentationFiles.Create(Path.Combine(_dir, "Vortrag.pptx"), "Anna Muster", "Jahresbericht", "Finanzen", "Agenda", null);
            PresentationFiles.Create(Path.Combine(_dir, "sub", "Zweiter.pptx"), "Bob", "Zweiter \"Teil\"", "Thema", "Eins");
            // A file that is not a presentation, which the search has to skip.
            File.WriteAllText(Path.Combine(_dir, "notiz.txt"), "no presentation");
            _form = Start();
            Get<TextBox>(_form, "txtRootPath").Text = _dir;
            // Any message box the search opens is answered OK.
            using (new Dialogs(DialogResult.OK))
            {
                Click(_form, "btnSearch");
                // The search runs on a background worker; waiting until it is idle makes the grid
                // complete before the asserts.
                Pump(() => !Get<System.ComponentModel.BackgroundWorker>(_form, "_backgroundWorkerFileWalk").IsBusy);
            }
        }

        /// <summary>A mouse click on the Import check box of a row of the list.</summary>
        private void ClickImport(int row)
        {
            var grid = Get<SelectionGrid>(_form, "grid");
            System.Drawing.Rectangle cell = grid.GetCellBounds(row, SelectionGrid.Import);
            // OnMouseDown is called directly at the centre of the Import cell, where a real click
            // would land.
            Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
        }

        private void GoToSummary()
        {
            var tabs = Get<TabControl>(_form, "tabControl1");
            // Clicks Weiter until the summary tab is selected, passing each tab in between.
            while (tabs.SelectedTab != Get<TabPage>(_form, "tabPageSummary"))
                Click(_form, "btnWeiter");
        }

        [Fact]
        public void Login_dialog_refuses_a_wrong_password_then_signs_in()
        {
            Install();
            _form = new DlgPpt();
            // Counts the login dialog's rounds: the first uses a wrong password, the next the
            // right one.
            int round = 0;
            using (var dialogs = new Dialogs(f =>
            {
                if (f is DlgAuthentication)
                {
                    Get<TextBox>(f, "txtKennung").Text = User;
                    Get<TextBox>(f, "txtPasswort").Text = round++ == 0 ? "falsch" : Password;
                    Get<Button>(f, "btnAnmelden").PerformClick();
                }
                else
                    f.DialogResult = DialogResult.OK;
            }))
            {
                _form.Show();
                Pump(() => _form.Visible);
                // The refusal's message box text is collected by Dialogs.
                Xunit.Assert.Contains("Kennung und/oder Passwort falsch", dialogs.All);
            }
            // Exactly two rounds: one refused, one accepted.
            Xunit.Assert.Equal(2, round);
            Xunit.Assert.True(Get<bool>(_form, "_bAuthenticated"));
            // Signing in went on to load the grid's table.
            Xunit.Assert.NotNull(SelectionGrid.Tabelle);
        }

        [Fact]
        public void Cancelled_login_ends_the_program_without_going_on()
        {
            Install();
            _form = new DlgPpt();
            // Cancel answers the login dialog and any window after it.
            using (new Dialogs(f => f.DialogResult = DialogResult.Cancel))
            {
                _form.Show();
                // Waits until the form has been hidden or disposed.
                Pump(() => !_form.Visible || _form.IsDisposed);
            }
            Xunit.Assert.False(Get<bool>(_form, "_bAuthenticated"));
            // No background worker was created, so loading stopped at the login.
            Xunit.Assert.Null(Get<System.ComponentModel.BackgroundWorker>(_form, "_backgroundWorkerFileWalk"));
        }

        [Fact]
        public void Search_lists_presentations_of_the_folder_tree_with_their_details()
        {
            StartAndSearch();
            // The text file is skipped and the subfolder is searched, which gives two rows.
            Xunit.Assert.Equal(2, Rows.Count);
            DataRow first = Rows.Cast<DataRow>().Single(r => (string) r[SelectionGrid.Datei] == "Vortrag.pptx");
            Xunit.Assert.True((bool) first[SelectionGrid.Import]);
            // Verzeichnis holds the full file path, not only the folder.
            Xunit.Assert.Equal(Path.Combine(_dir, "Vortrag.pptx"), first[SelectionGrid.Verzeichnis]);
            // The blank in the author's name becomes a comma.
            Xunit.Assert.Equal("Anna,Muster", first[SelectionGrid.Autor]);
            // The files were just written, so the date column shows today's date.
            Xunit.Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), first[SelectionGrid.Datum]);
            Xunit.Assert.Equal("Jahresbericht", first[SelectionGrid.Titel]);
            Xunit.Assert.Equal("Finanzen", first[SelectionGrid.Thema]);
            // An author without a blank is dropped.
            Xunit.Assert.Equal("", Rows.Cast<DataRow>().Single(r => (string) r[SelectionGrid.Datei] == "Zweiter.pptx")[SelectionGrid.Autor]);

            // A second search lists no file twice; a click while it runs starts none.
            using (new Dialogs(DialogResult.OK))
            {
                Click(_form, "btnSearch");
                // The second click arrives while the first search is still running.
                Click(_form, "btnSearch");
                Pump(() => !Get<System.ComponentModel.BackgroundWorker>(_form, "_backgroundWorkerFileWalk").IsBusy);
            }
            // Still two rows after the repeated search.
            Xunit.Assert.Equal(2, Rows.Count);
        }

        [Fact]
        public void Choosing_none_all_and_removing_the_presentations()
        {
            StartAndSearch();
            // The first click makes the cell current, the second unticks it; moving on keeps it.
            ClickImport(1);
            ClickImport(1);
            ClickImport(0);
            // Only the second row is unticked.
            Xunit.Assert.Equal(new[] {true, false}, Rows.Cast<DataRow>().Select(r => (bool) r[0]));
            Click(_form, "btnChooseNone");
            Xunit.Assert.All(Rows.Cast<DataRow>(), r => Xunit.Assert.False((bool) r[0]));
            // With nothing chosen, ChooseAll is enabled and ChooseNone is disabled.
            Xunit.Assert.True(Get<Button>(_form, "btnChooseAll").Enabled);
            Xunit.Assert.False(Get<Button>(_form, "btnChooseNone").Enabled);
            Click(_form, "btnChooseAll");
            Xunit.Assert.All(Rows.Cast<DataRow>(), r => Xunit.Assert.True((bool) r[0]));
            Click(_form, "btnRemoveAll");
            Xunit.Assert.Equal(0, Rows.Count);
            // An empty list disables RemoveAll.
            Xunit.Assert.False(Get<Button>(_form, "btnRemoveAll").Enabled);
        }

        [Fact]
        public void Trees_put_checked_keywords_and_categories_into_the_lists()
        {
            _form = Start();
            Get<TabControl>(_form, "tabControl1").SelectedTab = Get<TabPage>(_form, "tabDescription");
            var tree = Get<TreeView>(_form, "_tvMivenia");
            // The tree starts on the category root.
            Xunit.Assert.Equal("Kategorien", tree.Nodes[0].Text);
            TreeNode category = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Reisen");
            category.Checked = true;
            // Checking a category writes its name into the category box and also checks the root.
            Xunit.Assert.Equal("Reisen", Get<TextBox>(_form, "txtKategories").Text);
            Xunit.Assert.True(tree.Nodes[0].Checked);

            Click(_form, "btnShowWords");
            // The button switches the same tree over to the keywords.
            Xunit.Assert.Equal("Schlagworte", tree.Nodes[0].Text);
            var keywords = Get<TextBox>(_form, "txtKeywords");
            keywords.Text = "Eigenes";
            tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Baum").Checked = true;
            // A checked keyword is appended, after a comma, to the text the user typed.
            Xunit.Assert.Equal("Eigenes,Baum", keywords.Text);
            tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Baum").Checked = false;
            // Unchecking removes only that keyword again.
            Xunit.Assert.Equal("Eigenes", keywords.Text);
            // The categories are kept across the switch.
            Xunit.Assert.Equal("Reisen", Get<TextBox>(_form, "txtKategories").Text);
        }

        [Fact]
        public void Import_options_keep_move_and_archive_together()
        {
            _form = Start();
            var archive = Get<CheckBox>(_form, "chkArchiveOriginals");
            var move = Get<CheckBox>(_form, "chkMoveOriginals");
            move.Checked = true;
            // Moving needs archiving: ticking move ticks archive, and unticking archive unticks
            // move.
            Xunit.Assert.True(archive.Checked);
            archive.Checked = false;
            Xunit.Assert.False(move.Checked);
            // The resolution text is split into the slide width and height.
            Get<ComboBox>(_form, "cboAufloesung").Text = "800x600";
            Xunit.Assert.Equal(800, Get<int>(_form, "_mSlideWidth"));
            Xunit.Assert.Equal(600, Get<int>(_form, "_mSlideHeight"));
        }

        [Fact]
        public void Summary_counts_the_chosen_presentations_and_slides()
        {
            StartAndSearch();
            Get<CheckBox>(_form, "chkGruppieren").Checked = true;
            GoToSummary();
            // Two presentations with three slides in total, and grouping shown as ja.
            Xunit.Assert.Equal("2", Get<Label>(_form, "lblAnzahlPraesentationen").Text);
            Xunit.Assert.Equal("3", Get<Label>(_form, "lblAnzahlFolien").Text);
            Xunit.Assert.Equal("ja", Get<Label>(_form, "lblFoliensaetzeGruppieren").Text);
            Xunit.Assert.True(Get<Button>(_form, "btnWeiter").Enabled);
            Click(_form, "btnZurueck");
            // Zurück leads from the summary back to the import tab.
            Xunit.Assert.Equal(Get<TabPage>(_form, "tabImport"), Get<TabControl>(_form, "tabControl1").SelectedTab);
        }

        [Fact]
        public void Summary_without_a_chosen_presentation_refuses_the_import()
        {
            StartAndSearch();
            Click(_form, "btnChooseNone");
            GoToSummary();
            // With nothing chosen, Weiter is disabled and the reason is shown.
            Xunit.Assert.False(Get<Button>(_form, "btnWeiter").Enabled);
            Xunit.Assert.Contains("keine Präsentation", Get<Label>(_form, "labImportProblem").Text);
        }

        [Fact]
        public void Summary_without_pixin_refuses_the_import()
        {
            StartAndSearch();
            // A pixin path where no file exists.
            Set(_form, "_pathPixin", Path.Combine(_dir, "pixin.exe"));
            GoToSummary();
            Xunit.Assert.False(Get<Button>(_form, "btnWeiter").Enabled);
            Xunit.Assert.Contains("pixin.exe", Get<Label>(_form, "labImportProblem").Text);
        }

        [Fact]
        public void Import_brings_every_slide_into_the_archive_grouped_and_archives_the_original()
        {
            StartAndSearch();
            // The keyword, category, grouping, move and size options that the archived pictures
            // are checked against below.
            Get<TextBox>(_form, "txtKeywords").Text = "Bilanz";
            Get<TextBox>(_form, "txtKategories").Text = "Firma";
            Get<CheckBox>(_form, "chkGruppieren").Checked = true;
            Get<CheckBox>(_form, "chkMoveOriginals").Checked = true;
            Get<ComboBox>(_form, "cboAufloesung").Text = "800x600";
            GoToSummary();
            // A snapshot taken before the import, so only the new pictures are compared.
            var before = StoredPictures();
            using (new Dialogs(DialogResult.OK))
            {
                Click(_form, "btnWeiter");
                // The import is over when Weiter's text changes to Fertig.
                Pump(() => Get<Button>(_form, "btnWeiter").Text == "Fertig");
            }
            // What the closing message ("erfolgreich importiert") is chosen by.
            Xunit.Assert.False(Get<bool>(_form, "_processingCancelled") || Get<bool>(_form, "_pixinFailed"));
            var stored = StoredPictures().Except(before).ToList();
            // Select keeps the order of stored, so an index in added matches the same index in
            // stored.
            var added = stored.Select(PictureAttributes).ToList();
            // 3 slides and 2 archived originals, which are moved away.
            Xunit.Assert.Equal(5, added.Count);
            // Moving the original removed it from the search folder.
            Xunit.Assert.False(File.Exists(Path.Combine(_dir, "Vortrag.pptx")));

            var agenda = added.Single(a => ((string) a["text"]).EndsWith("Folie 1: Agenda") && ((string) a["text"]).Contains("Vortrag"));
            // A slide's text is the presentation's path, the slide number and the slide title.
            Xunit.Assert.Equal(Path.Combine(_dir, "Vortrag.pptx") + " - Folie 1: Agenda", agenda["text"]);
            Xunit.Assert.Equal("Anna,Muster", agenda["autor"]);
            foreach (string keyword in new[] {"Jahresbericht", "Finanzen", "Vortrag.pptx", "Bilanz"})
                Xunit.Assert.Contains(keyword, (string) agenda["schlagworte"]);
            Xunit.Assert.Contains("Präsentation", (string) agenda["kategorien"]);
            Xunit.Assert.Contains("Firma", (string) agenda["kategorien"]);
            var untitled = added.Single(a => ((string) a["text"]).EndsWith("Vortrag.pptx - Folie 2:"));
            Xunit.Assert.Equal(agenda["nIdGruppe"], untitled["nIdGruppe"]);
            // Slides of a grouped presentation share a nonzero group id.
            Xunit.Assert.NotEqual(0L, (long) agenda["nIdGruppe"]);
            // The archived original is the entry marked with nIsSpecial, and it joins its slides'
            // group.
            var original = added.Single(a => (long) a["nIsSpecial"] != 0 && (string) a["origfilename"] == "Vortrag.pptx");
            Xunit.Assert.Equal(agenda["nIdGruppe"], original["nIdGruppe"]);
            // Quotes in a title do not split pixin's arguments.
            Xunit.Assert.Contains("Zweiter Teil", (string) added.Single(a => ((string) a["text"]).Contains("Zweiter.pptx - Folie 1")) ["schlagworte"]);
            // The slide files are moved into the archive, exported in the chosen size.
            Xunit.Assert.False(File.Exists(Path.Combine(Get<string>(_form, "_tmpPath"), "s1.jpg")));
            // The agenda slide's stored file, found through the shared index.
            using (var slide = System.Drawing.Image.FromFile(Path.Combine(Bin, "archiv", "bilder", stored[added.IndexOf(agenda)])))
                Xunit.Assert.Equal(new System.Drawing.Size(800, 600), slide.Size);
        }

        [Fact]
        public void Import_stops_with_an_error_when_pixin_fails()
        {
            StartAndSearch();
            GoToSummary();
            // A pixin that refuses every call.
            string pixin = Path.Combine(_dir, "pixin.exe");
            // A shell script that ends with exit status 1 on every call.
            File.WriteAllText(pixin, "#!/bin/sh\nexit 1\n");
            new FileInfo(pixin).Attributes |= FileAttributes.Normal;
            // chmod +x makes the script runnable.
            System.Diagnostics.Process.Start("chmod", "+x " + pixin).WaitForExit();
            // Set only after the summary was reached, so the summary was built with the installed
            // pixin.
            Set(_form, "_pathPixin", pixin);
            var before = StoredPictures();
            using (new Dialogs(DialogResult.OK))
            {
                Click(_form, "btnWeiter");
                Pump(() => Get<Button>(_form, "btnWeiter").Text == "Fertig");
            }
            // Stopped after the first slide, with the error message rather than the user's cancel.
            Xunit.Assert.True(Get<bool>(_form, "_pixinFailed"));
            // Nothing new reached the archive.
            Xunit.Assert.Empty(StoredPictures().Except(before));
        }

        [Fact]
        public void Status_strip_follows_the_log_and_the_suppressed_messages()
        {
            _form = Start();
            LogManager.GetLogger(GetType()).Warn("a warning for the status strip");
            // A logged warning moves the strip away from OK; either the warning item or the error
            // item may show.
            Xunit.Assert.True(Get<ToolStripItem>(_form, "tsStateWarning").Available || Get<ToolStripItem>(_form, "tsStateError").Available);
            Xunit.Assert.False(Get<ToolStripItem>(_form, "tsStateOK").Available);
            // Suppressing one message brings up the message-box button with its count in the
            // tooltip.
            XMessageBox.SuppressMessage("Powerpoint Import", "Test", MessageResult.Ok, MessageBoxButtons.OK, "Information");
            try
            {
                var button = Get<ToolStripItem>(_form, "toolbarButtonMessagebox");
                Xunit.Assert.True(button.Available);
                Xunit.Assert.Equal("1 ausgeblendete Meldung verwalten", button.ToolTipText);
                using (var dialogs = new Dialogs(DialogResult.OK))
                {
                    button.PerformClick();
                    // The click opens exactly one window.
                    Xunit.Assert.Single(dialogs.Texts);
                }
            }
            finally
            {
                // Suppression is undone even when an assert fails, so later tests start without
                // hidden messages.
                XMessageBox.UnSuppressAllMessages();
            }
        }

        [Fact]
        public void Help_button_shows_the_about_box()
        {
            _form = Start();
            using (var dialogs = new Dialogs(DialogResult.OK))
            {
                Click(_form, "btnHelp");
                // The help button opens a single window.
                Xunit.Assert.Single(dialogs.Texts);
            }
        }

        [Fact]
        public void Exit_asks_once_and_keeps_the_suppressed_messages()
        {
            _form = Start();
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            {
                Click(_form, "btnBeenden");
                // With Cancel, the one question keeps the program open.
                Xunit.Assert.Single(dialogs.Texts);
            }
            Xunit.Assert.False(_form.IsDisposed);
            string file = Io.GetFileNameInMiveniaDocuments("miveniaPPTSuppressedMessages");
            // The file is deleted first, so its existence after the exit shows that the exit wrote
            // it.
            File.Delete(file);
            using (var dialogs = new Dialogs(DialogResult.Yes))
            {
                Click(_form, "btnBeenden");
                Xunit.Assert.Single(dialogs.Texts);
                // The question text contains beenden.
                Xunit.Assert.Contains("beenden", dialogs.All);
            }
            Xunit.Assert.True(_form.IsDisposed);
            // Exiting with Yes disposes the form and writes the suppressed-messages file.
            Xunit.Assert.True(File.Exists(file));
        }
    }
}
