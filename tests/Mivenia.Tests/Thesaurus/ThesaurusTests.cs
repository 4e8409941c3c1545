/*
 * Drives DlgThesaurus and the Mivenia32 archive functions directly, mostly by reflection on
 * private members. Each test gets a new form and its own temporary folder. Most tests write CSV
 * lines into that folder, read them into the form's _treeData through ReadSynchron and check some
 * nodes. They then call private handlers for import, simulation, selection, moving or dragging.
 * Results are read back from form fields, or from the archive by filling a fresh TreeView with
 * Mivenia32.FillTree and flattening it into slash paths. The archive is shared by the whole run,
 * so archive checks test for single paths with Contains or DoesNotContain. The last two tests
 * exercise the MiveniaThesaurus spell checker with the de_DE dictionary and a user dictionary
 * file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.miveniaThesaurus;
using com.mivenia.thesaurus.core;
using com.mivenia.thesaurus.dialogs;
using Xunit;

namespace Mivenia.Tests.Thesaurus
{
    /// <summary>
    /// The test archive (logins admin/geheim with all rights, gast/gast without).
    /// </summary>
    public class ArchiveFixture
    {
        public readonly string Folder = TestArchive.Bin;

        public ArchiveFixture()
        {
            // TestArchive.Install holds a lock and a flag, so a fixture for every test class still
            // installs the archive only once per process.
            TestArchive.Install();
        }
    }

    /// <summary>
    /// xUnit creates a new instance for every test and calls Dispose after it, so the form and
    /// folder below never carry over between tests.
    /// </summary>
    public class ThesaurusTests : IClassFixture<ArchiveFixture>, IDisposable
    {
        private readonly DlgThesaurus _form;
        /// <summary>
        /// The Guid makes the folder unique, so CSV and output files of different tests cannot
        /// collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "thesaurus-test-" + Guid.NewGuid().ToString("N"));

        public ThesaurusTests(ArchiveFixture archive)
        {
            Directory.CreateDirectory(_dir);
            // The form is only constructed. Each test decides whether to authenticate it, run its
            // Load or show it.
            _form = new DlgThesaurus();
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private object Call(string method, params object[] args)
        {
            // Looks the method up by name alone: a missing name leaves m null, and overloads of
            // one name throw AmbiguousMatchException. An exception inside the method arrives
            // wrapped in TargetInvocationException.
            var m = typeof(DlgThesaurus).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(_form, args);
        }

        private T Field<T>(string name)
        {
            // Only private or protected instance fields are found; a public or static field would
            // give a null FieldInfo.
            return (T)typeof(DlgThesaurus).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_form);
        }

        private TreeView ReadCsv(params string[] lines)
        {
            // Every call overwrites the same sd.csv in the test folder. The returned TreeView is
            // the form's one _treeData, so a second read reuses it.
            var file = Path.Combine(_dir, "sd.csv");
            File.WriteAllLines(file, lines);
            Call("ReadSynchron", file);
            return Field<TreeView>("_treeData");
        }

        /// <summary>
        /// Walks depth-first, each node before its children; for the CSV lines A;B;C and X the
        /// order is A, A/B, A/B/C, X.
        /// </summary>
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (var c in All(n.Nodes))
                    yield return c;
            }
        }

        private static string Paths(TreeNodeCollection nodes)
        {
            // FullPath joins the node texts with the TreeView's separator, a backslash by default,
            // which is turned into a slash. FullPath needs each node to belong to a TreeView.
            return string.Join(",", All(nodes).Select(n => n.FullPath.Replace('\\', '/')));
        }

        /// <summary>
        /// FillTree fills the given TreeView by reference with the archive's tree of that kind. Its
        /// top node is the tree's own name, such as Orte or Schlagworte, which is why the checked
        /// paths start with it.
        /// </summary>
        private static TreeView ArchiveTree(Mivenia32.DbFunktion tree)
        {
            var tv = new TreeView();
            Mivenia32.FillTree(ref tv, tree);
            return tv;
        }

        [Fact]
        public void Login_RefusesWrongPasswordAndKeepsRightOne()
        {
            // ConnectToDb returns 0 on success, so any other value means the wrong password was
            // refused.
            Xunit.Assert.NotEqual(0, Mivenia32.ConnectToDb("admin", "falsch"));
            // not signed in: the start asks with the login dialog until a login succeeds
            Ui.WhenShown<DlgAuthentication>(d =>
            {
                Ui.Find<TextBox>(d, "txtKennung").Text = "admin";
                Ui.Find<TextBox>(d, "txtPasswort").Text = "geheim";
                Ui.Find<Button>(d, "btnAnmelden").PerformClick();
            });
            Call("DlgThesaurusLoad", _form, EventArgs.Empty);
            Xunit.Assert.True(Field<bool>("_bAuthenticated"));
        }

        [Fact]
        public void ReadCsv_BuildsTreeRenamesReusedTopNamesAndSkipsEmptyLines()
        {
            var tree = ReadCsv("Europa;Deutschland;Berlin", "Europa;Frankreich;Paris", ";;", "Berlin;Mitte");
            // The line Berlin;Mitte starts with a name already used as the leaf
            // Europa/Deutschland/Berlin, so its top node becomes Berlin_1. The line ;; adds no
            // node.
            Xunit.Assert.Equal(new[] { "Europa", "Berlin_1" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Xunit.Assert.Equal("Europa/Deutschland/Berlin", tree.Nodes[0].Nodes[0].Nodes[0].FullPath.Replace('\\', '/'));
            // The renamed top node is marked red.
            Xunit.Assert.Equal(System.Drawing.Color.Red, tree.Nodes[1].ForeColor);
            // The count is four, the number of lines in the file, including the line ;; that added
            // no node.
            Xunit.Assert.Equal(4, Field<int>("_countLines"));
        }

        [Fact]
        public void ImportTree_SelectedTermsArriveInArchive_AndRenameThere()
        {
            _form.Authenticate("admin", "geheim");
            var tree = ReadCsv("Europa;Deutschland;Berlin", "Europa;Frankreich;Paris");
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            // Ordnungsbegriff is a private nested enum, so its Orte value is parsed by name.
            Call("ImportBaumIntoMivenia", null, null, Enum.Parse(typeof(DlgThesaurus).GetNestedType("Ordnungsbegriff", BindingFlags.NonPublic), "Orte"));
            // Committed here before the archive is read back.
            Mivenia32.commitChanges();
            var orte = Paths(ArchiveTree(Mivenia32.DbFunktion.ORTBAUM).Nodes);
            Xunit.Assert.Contains("Orte/Europa/Deutschland/Berlin", orte);
            // Only the checked leaf's path is imported, so the unchecked Frankreich branch stays
            // out of the archive.
            Xunit.Assert.DoesNotContain("Orte/Europa/Frankreich", orte);

            // The rename works on the archive directly and the new name appears under the same
            // parents.
            Xunit.Assert.True(Mivenia32.Rename(Mivenia32.DbFunktion.DB_ORTBAUM, "Berlin", "Berlin-Mitte"));
            Xunit.Assert.Contains("Orte/Europa/Deutschland/Berlin-Mitte", Paths(ArchiveTree(Mivenia32.DbFunktion.ORTBAUM).Nodes));
        }

        [Fact]
        public void ImportSynonyms_CommitsAfterwards()
        {
            _form.Authenticate("admin", "geheim");
            var tree = ReadCsv("Auto;Wagen;Kraftfahrzeug");
            // Every node is checked, so the whole chain Auto, Wagen and Kraftfahrzeug takes part
            // in the synonym import.
            foreach (var n in All(tree.Nodes))
                n.Checked = true;
            Call("ImportSynonymeIntoMivenia", null, null, Enum.Parse(typeof(DlgThesaurus).GetNestedType("Ordnungsbegriff", BindingFlags.NonPublic), "Schlagworte"));
            // the terms of the synonym chain are in the archive now
            var flat = Paths(ArchiveTree(Mivenia32.DbFunktion.WORTTYPBAUM).Nodes);
            Xunit.Assert.Contains("Schlagworte/Auto", flat);
            Xunit.Assert.Contains("Schlagworte/Kraftfahrzeug", flat);
        }

        [Fact]
        public void Import_CorrectedTermsKeepTheirNameAsParentAndAsSynonym()
        {
            // LoadForm runs Load, which wires the tree's check handler for the checks below.
            LoadForm();
            var tree = ReadCsv("Asien;Ja#pan;Tokio", "Rad#;Fahrrad;Velo");
            var begriff = typeof(DlgThesaurus).GetNestedType("Ordnungsbegriff", BindingFlags.NonPublic);
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            Call("ImportBaumIntoMivenia", null, null, Enum.Parse(begriff, "Orte"));
            var orte = Paths(ArchiveTree(Mivenia32.DbFunktion.ORTBAUM).Nodes);
            // The # in Ja#pan reaches the archive as ?, both in the parent's own name and in the
            // path of its child Tokio.
            Xunit.Assert.Contains("Orte/Asien/Ja?pan/Tokio", orte);
            Xunit.Assert.DoesNotContain("Ja#pan", orte);

            // The Asien top node is unchecked before the synonym import of the Rad# line.
            tree.Nodes[0].Checked = false;
            tree.Nodes[1].Nodes[0].Nodes[0].Checked = true;
            Call("ImportSynonymeIntoMivenia", null, null, Enum.Parse(begriff, "Schlagworte"));
            var worte = Paths(ArchiveTree(Mivenia32.DbFunktion.WORTTYPBAUM).Nodes);
            // The corrected top term of the synonym chain is stored as Rad?.
            Xunit.Assert.Contains("Schlagworte/Rad?", worte);
            Xunit.Assert.DoesNotContain("Rad#", worte);
        }

        [Fact]
        public void FailedConnectOfSimulation_LeavesNextImportReal()
        {
            var setup = Path.Combine(TestArchive.Bin, "picdb-setup");
            // picdb-setup creates the login planer with the password eins in the shared archive.
            TestArchive.Run(setup, "\"" + TestArchive.Bin + "\" planer eins");
            LoadForm();
            _form.Authenticate("planer", "eins");
            var tree = ReadCsv("Europa;Spanien;Madrid");
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            Field<RadioButton>("radio_Import_Ortbaum").Checked = true;
            // The Ortbaum tree is built first, since the simulation below works on it.
            Call("BtnBaumAufbauenClick", null, EventArgs.Empty);

            // the password changes meanwhile: the simulation cannot connect
            TestArchive.Run(setup, "\"" + TestArchive.Bin + "\" planer zwei");
            // The message that the failed connect shows is answered with OK, so the handler does
            // not wait on it.
            Ui.WhenShown<com.mivenia.framework.common.ui.XMessageBox.XMessageBoxForm>(f => Ui.Answer(f, DialogResult.OK));
            Call("BtnSimulateImportClick", null, EventArgs.Empty);

            // the next "mivenia Import": connect, then its worker
            TestArchive.Run(setup, "\"" + TestArchive.Bin + "\" planer eins");
            // The password is back to eins, so the connect succeeds with 0.
            Xunit.Assert.Equal(0, Mivenia32.ConnectToDb("planer", "eins"));
            Call("ImportBaumIntoMivenia", null, null, Enum.Parse(typeof(DlgThesaurus).GetNestedType("Ordnungsbegriff", BindingFlags.NonPublic), "Orte"));
            // Madrid arrives in the archive, which shows that this import ran for real after the
            // failed simulation.
            Xunit.Assert.Contains("Orte/Europa/Spanien/Madrid", Paths(ArchiveTree(Mivenia32.DbFunktion.ORTBAUM).Nodes));
        }

        [Fact]
        public void OtherTreeType_SimulationWaitsForTheTreeToBeBuilt()
        {
            LoadForm();
            var tree = ReadCsv("Europa;Polen;Krakau");
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            Field<RadioButton>("radio_Import_Ortbaum").Checked = true;
            Call("BtnBaumAufbauenClick", null, EventArgs.Empty);
            // After the Ortbaum tree is built the simulation becomes possible.
            Xunit.Assert.True(Field<Button>("_btnSimulateImport").Enabled);
            Field<RadioButton>("radio_Import_Kategoriebaum").Checked = true;
            // Choosing another tree type empties the archive tree view and disables the simulation
            // until that tree is built.
            Xunit.Assert.Empty(Field<TreeView>("_tvMivenia").Nodes);
            Xunit.Assert.False(Field<Button>("_btnSimulateImport").Enabled);
        }

        [Fact]
        public void RefusedRight_TreeImportFails()
        {
            // gast was set up without rights, yet the login itself succeeds.
            Xunit.Assert.Equal(0, Mivenia32.ConnectToDb("gast", "gast"));
            Xunit.Assert.False(Mivenia32.CurrentUserMayChangeOrtbaum);
            // OrtBaum reports failure for a user without the Ortbaum right, and the archive tree
            // stays without Italien.
            Xunit.Assert.False(Mivenia32.OrtBaum("Rom", "Italien", "Orte"));
            Xunit.Assert.DoesNotContain("Italien", Paths(ArchiveTree(Mivenia32.DbFunktion.ORTBAUM).Nodes));
        }

        [Fact]
        public void SaveSelection_WritesOneLinePerSelectedPath()
        {
            var tree = ReadCsv("Europa;Deutschland;Berlin", "Europa;Frankreich;Paris");
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            var file = Path.Combine(_dir, "out.csv");
            // Only the checked leaf's path is written, its terms joined with semicolons.
            _form.SaveSelectionAs(file, false);
            Xunit.Assert.Contains("Europa;Deutschland;Berlin", File.ReadAllLines(file));
            Xunit.Assert.DoesNotContain("Europa;Frankreich;Paris", File.ReadAllLines(file));
        }

        [Fact]
        public void ImportInWorker_ShowsCorrectionsOnTheUiThread()
        {
            ShowForm();
            ReadCsv("Asien;Ko#rea").Nodes[0].Nodes[0].Checked = true;
            // With this static switch on, touching a control from the worker thread throws
            // InvalidOperationException, which would surface as the task's exception.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // ShowForm above created the form's window, so the import can hand its UI updates
                // to the UI thread.
                var import = System.Threading.Tasks.Task.Run(() => Call("ImportBaumIntoMivenia", null, null, Enum.Parse(typeof(DlgThesaurus).GetNestedType("Ordnungsbegriff", BindingFlags.NonPublic), "Orte")));
                // The UI thread keeps pumping messages while the task runs, so anything the worker
                // sends to the UI thread can run and the task can finish.
                Ui.Pump(() => import.IsCompleted, 60);
                Xunit.Assert.Null(import.Exception);
            }
            finally
            {
                // Reset in finally because the switch is process-wide and would affect later
                // tests.
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            // The # in Ko#rea is corrected, and the status bar reports the correction.
            Xunit.Assert.Contains("korrigiert", Field<ToolStripStatusLabel>("toolStripStatusFileName").Text);
        }

        /// <summary>Signs in and shows the form, without its first-start information.</summary>
        private void ShowForm()
        {
            _form.Authenticate("admin", "geheim");
            // The field is static and set on no instance, so it stays true for the rest of the
            // process.
            typeof(DlgThesaurus).GetField("_formIsShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            _form.Show();
        }

        /// <summary>Signs in and runs the form's Load, which wires the tree's check handler.</summary>
        private void LoadForm()
        {
            _form.Authenticate("admin", "geheim");
            // Load is called directly with the form as sender, without showing the form.
            Call("DlgThesaurusLoad", _form, EventArgs.Empty);
        }

        [Fact]
        public void Selection_ChecksParentsButListsAndSavesOnlyTheCheckedPathOnce()
        {
            LoadForm();
            var tree = ReadCsv("A;B;C", "A;B;D");
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            // Checking the leaf C also checks its top node A through the handler wired by Load.
            Xunit.Assert.True(tree.Nodes[0].Checked);
            Call("GetSelection");
            // Although A and B are now checked too, the selection lists only the path of the
            // checked leaf, once; D stays out.
            Xunit.Assert.Equal(new[] { "A <- B <- C" }, Field<ListBox>("_lstBoxSelectedItems").Items.Cast<string>());
            var file = Path.Combine(_dir, "out.csv");
            _form.SaveSelectionAs(file, false);
            Xunit.Assert.Equal(new[] { "A;B;C" }, File.ReadAllLines(file));
        }

        [Fact]
        public void MoveNode_GoesUnderTheFoundTermButNotIntoItsOwnSubtree()
        {
            LoadForm();
            var tree = ReadCsv("A;B;C", "X");
            // The context-menu handler acts on the tree stored in this field, so it is pointed at
            // _treeData.
            Ui.Set(_form, "_currentTreeViewInContext", tree);
            foreach (var (selected, target) in new[] { (tree.Nodes[0], "C"), (tree.Nodes[0].Nodes[0].Nodes[0], "X") })
            {
                tree.SelectedNode = selected;
                // The find dialog's only TextBox is given the target term, and the dialog is
                // answered with OK.
                Ui.WhenShown<DlgFindNode>(d => { d.Controls.OfType<TextBox>().Single().Text = target; Ui.Answer(d, DialogResult.OK); });
                Call("ContextMenuMoveNodeInTreeClick", null, EventArgs.Empty);
            }
            // The first move, A under C, is refused because C lies in A's own subtree. The second
            // puts C under X, which leaves A, A/B, X, X/C.
            Xunit.Assert.Equal("A,A/B,X,X/C", Paths(tree.Nodes));
        }

        [Fact]
        public void DropInTheOtherView_NotOntoTheDraggedNodeOrItsSubtree()
        {
            ShowForm();
            var tree = ReadCsv("A;B;C", "X");
            Field<TabControl>("tabControl1").SelectedTab = Field<TabPage>("tabPageTree");
            // Turns on the two-view display, which fills the second tree _treeData_2.
            Call("ToggleTwoViewDiwsplay");
            var other = Field<TreeView>("_treeData_2");
            // Expanded and pumped so that the child node is shown and has bounds to aim the drop
            // at.
            other.ExpandAll();
            Application.DoEvents();
            foreach (var target in new[] { other.Nodes[0], other.Nodes[0].Nodes[0] })
            {
                // The drag state fields are set before each drop, as a drag start would set them.
                Ui.Set(_form, "_currentDraggedNode", tree.Nodes[0]);
                Ui.Set(_form, "_currentDragTree", tree);
                Ui.Set(_form, "_currentDragDestinationTree", other);
                // Aims two pixels inside the target's bounds and converts to screen coordinates,
                // since a drop event carries screen coordinates.
                var at = other.PointToScreen(new System.Drawing.Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                Call("TreeDataDragDrop", other, new DragEventArgs(new DataObject(tree.Nodes[0]), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            }
            // Neither drop changed the first tree: it still reads A, A/B, A/B/C, X.
            Xunit.Assert.Equal("A,A/B,A/B/C,X", Paths(tree.Nodes));
        }

        [Fact]
        public void SpellCheck_CorrectCaseSuggestionsSynonymsAndUserDictionary()
        {
            // The user dictionary lives in the test folder, so the second instance below reads
            // what the first one added.
            var userDictionary = Path.Combine(_dir, "user.txt");
            using (var t = new MiveniaThesaurus("de_DE", userDictionary))
            {
                t.CurrentWord = "Haus";
                Xunit.Assert.True(t.IsCorrect);
                t.CurrentWord = "haus";
                Xunit.Assert.False(t.IsCorrect);
                Xunit.Assert.True(t.HasCorrectWord);
                // A word wrong only in case counts as having a correct word, here Haus for haus.
                Xunit.Assert.Equal("Haus", t.CorrectWord);
                t.CurrentWord = "Hauss";
                Xunit.Assert.False(t.HasCorrectWord);
                Xunit.Assert.Contains("Haus", t.Corrections);
                Xunit.Assert.Equal(1, t.CountCorrect);
                Xunit.Assert.Equal(1, t.CountWrongCase);
                // Each counter stands at 1, one for each of the three words checked so far: Haus
                // correct, haus wrong case, Hauss wrong.
                Xunit.Assert.Equal(1, t.CountWrong);

                t.CurrentWord = "Haus";
                var meanings = t.Meanings.ToList();
                var found = false;
                foreach (var synonym in t.AllSynonyms)
                {
                    // While the synonyms are enumerated, the current meaning must always be one of
                    // the word's meanings.
                    Xunit.Assert.Contains(t.CurrentMeaning, meanings);
                    found |= synonym == "Gebäude";
                }
                Xunit.Assert.True(found);

                t.CurrentWord = "Miveniawort";
                Xunit.Assert.False(t.IsCorrect);
                // Add puts the unknown word into the user dictionary, after which it counts as
                // correct.
                Xunit.Assert.True(t.Add());
                Xunit.Assert.True(t.IsCorrect);
            }
            using (var t = new MiveniaThesaurus("de_DE", userDictionary))
            {
                Xunit.Assert.Equal(new[] { "Miveniawort" }, t.UserDictionaryEntries);
                // Saving an empty list clears the user dictionary, so the word is unknown again in
                // this instance.
                t.SaveUserDictionary(new List<string>());
                t.CurrentWord = "Miveniawort";
                Xunit.Assert.False(t.IsCorrect);
            }
        }

        [Fact]
        public void SpellCheckTree_MarksCaseFixesAndUnknownTerms()
        {
            var tree = ReadCsv("Haus;garten;Gartn");
            // Uses the form's own spell checker, whose counters start from zero on this new form.
            var thesaurus = Field<MiveniaThesaurus>("_thesaurus");
            using (var progress = new DlgProgress(_form))
            {
                foreach (var n in All(tree.Nodes).ToList())
                    Call("Spellcheck", null, null, n, thesaurus, progress);
            }
            var results = Field<System.Collections.IDictionary>("_spellResults");
            // One result per checked node: Haus is correct, garten is wrong only in case, and
            // Gartn is unknown, which gives one of each in the counters.
            Xunit.Assert.Equal(3, results.Count);
            Xunit.Assert.Equal(1, thesaurus.CountWrongCase);
            Xunit.Assert.Equal(1, thesaurus.CountWrong);
        }
    }
}
