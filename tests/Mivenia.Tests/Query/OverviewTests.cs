/*
 * Drives the graph tab of the query window through its menu items, buttons, track bars and trees,
 * reaching private controls and handlers by name through the harness's Get and Call.
 * InstallPictures imports four pictures once per process, so every test sees the same archive.
 * Overview then opens the window, lifts the date limit and sets the first-level threshold. Helpers
 * find graph nodes by text, choose a start term from the favourites combo, set the selected node
 * directly and right-click tree nodes. Answer closes each modal window the code opens and feeds
 * _term to DlgNew.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.query.core;
using com.mivenia.query.dialogs;
using Lassalle.Flow;
using Microsoft.Win32;
using Xunit;
using static Mivenia.Tests.Query.QueryHarness;
using static Ui;

namespace Mivenia.Tests.Query
{
    /// <summary>
    /// The tab "Grafische Analyse" (DlgOverview inside DlgQuery) as its menus, buttons and trees
    /// drive it, over three pictures of 2021: Turm+Paris+Reise+Eva, Turm+Abend+Paris+Reise,
    /// Turm+Lyon+Reise; and one with the places Dorf and Weiler for the tree maintenance.
    /// </summary>
    public class OverviewTests
    {
        /// <summary>
        /// Every term ends with Mark. The same strings go to pixin.exe and are compared with node
        /// and tree texts, so both sides must be built from these fields.
        /// </summary>
        private static readonly string Turm = "Turm" + Mark, Abend = "Abend" + Mark, Reise = "Reise" + Mark, Eva = "Eva,Muster" + Mark;
        private static readonly string Seine = "Seine" + Mark, Lyon = "Lyon" + Mark, Dorf = "Dorf" + Mark, Weiler = "Weiler" + Mark;
        /// <summary>
        /// Static, so the import runs once per test process. Install() itself still runs before
        /// this check on every call.
        /// </summary>
        private static bool _installed;

        private static void InstallPictures()
        {
            Install();
            if (_installed)
                return;
            // All four pictures are imported from the same query.jpg.
            string jpg = System.IO.Path.Combine(Bin, "temp", "query.jpg");
            // Each string tags one picture, and a comma joins several values of one option: the
            // second picture gets Turm and Abend under -s. The last picture carries only Dorf and
            // Weiler under -o, and the tests later find both in the place tree.
            foreach (string args in new[] { "-s " + Turm + " -o " + Seine + " -k " + Reise + " -p " + Eva, "-s " + Turm + "," + Abend + " -o " + Seine + " -k " + Reise,
                                            "-s " + Turm + " -o " + Lyon + " -k " + Reise, "-o " + Dorf + "," + Weiler })
                TestArchive.Run(System.IO.Path.Combine(Bin, "pixin.exe"), "-U " + User + " -P " + Password + " " + args + " -d 01.06.2021 -f \"" + jpg + "\"");
            _installed = true;
        }

        /// <summary>The query window on its graph tab, no date limit, at least n pictures in the first level.</summary>
        private static DlgOverview Overview(out DlgQuery form, int n = 1)
        {
            InstallPictures();
            form = Start();
            // Index 1 switches DlgQuery to the tab that holds DlgOverview.
            Get<TabControl>(form, "tabOverview").SelectedIndex = 1;
            var overview = Get<DlgOverview>(form, "_overView");
            Get<RadioButton>(overview, "_radioDatumOhneBegrenzung").Checked = true;
            Get<TrackBar>(overview, "_trackStufe1").Value = n;
            // No mouse leaves the bar in a test, so the handler is called directly. DoEvents then
            // lets queued UI work finish before the graph is read.
            Call(overview, "TrackStufe1MouseLeave", null, EventArgs.Empty);
            Application.DoEvents();
            return overview;
        }

        private static AddFlow Canvas(DlgOverview overview)
        {
            return Get<AddFlow>(overview, "_canvas");
        }

        private static Node Node(DlgOverview overview, string text)
        {
            // Node texts show commas as spaces, so Eva is matched as "Eva Muster" plus Mark.
            // SingleOrDefault gives null when the node is absent and throws when it occurs twice.
            return Canvas(overview).Nodes.SingleOrDefault(n => n.Text == text.Replace(',', ' '));
        }

        private static void ShowTop(DlgOverview overview, string menuItem, string term)
        {
            Get<ToolStripMenuItem>(overview, menuItem).PerformClick();
            var combo = Get<ToolStripComboBox>(overview, "toolStripComboBoxFavoriten");
            // Favourite entries are matched by the prefix term + " |". A missing term makes
            // FindIndex return -1, which clears the selection instead of failing here.
            combo.SelectedIndex = combo.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(term + " |"));
            Application.DoEvents();
        }

        private static void Click(DlgOverview overview, string item)
        {
            Get<ToolStripItem>(overview, item).PerformClick();
            Application.DoEvents();
        }

        private static void Select(DlgOverview overview, Node node)
        {
            // Writes _lastNodeSelected by reflection instead of clicking, so menu commands that
            // act on the selected node see it. The canvas selection itself is not touched.
            overview.GetType().GetField("_lastNodeSelected", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(overview, node);
        }

        /// <summary>
        /// Static and shared by all tests. Each test sets it before the click that opens DlgNew.
        /// </summary>
        private static string _term;

        /// <summary>Answers DlgNew with _term, every other window with Yes / OK.</summary>
        private static Dialogs Answer()
        {
            return new Dialogs(f =>
            {
                var dlg = f as DlgNew;
                if (dlg != null)
                    dlg.Suchbegriff = _term;
                // DlgNew gets OK after the term is filled in. Every other window gets Yes, which
                // also confirms questions such as deletions.
                f.DialogResult = dlg != null ? DialogResult.OK : DialogResult.Yes;
            });
        }

        [Fact]
        public void TopTermGraphLinksTheTermsThatOccurWithIt()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            {
                using (var dialogs = Answer())
                {
                    ShowTop(overview, "schlagworteToolStripMenuItemSchlagworte", Turm);

                    Node root = Node(overview, Turm);
                    Xunit.Assert.NotNull(root);
                    // Turm shares pictures with Abend, Eva, Lyon, Reise and Seine. With a
                    // threshold of 1, each of them becomes a direct child of Turm.
                    var children = root.OutLinks.Select(l => l.Dst.Text).OrderBy(t => t).ToArray();
                    Xunit.Assert.Equal(new[] { Abend, Eva.Replace(',', ' '), Lyon, Reise, Seine }.OrderBy(t => t), children);
                    // Of those children, Seine and Lyon are the places, which gives the count 2.
                    Xunit.Assert.Equal("2", Get<Label>(overview, "_lblCountOrte").Text);
                    Xunit.Assert.True(Get<ToolStripButton>(overview, "toolStripButtonZoomIn").Enabled);
                }
                // "Bild…" as PNG: the typed name gets the type's extension
                string file = System.IO.Path.Combine(Bin, "temp", "graf4");
                System.IO.File.Delete(file + ".png");
                // The handler is registered before the export button opens the save window, which
                // is recognised by its type name DialogForm.
                WhenShown<Form>(f =>
                {
                    // A local recursive function flattens the control tree, listing each child
                    // before its descendants.
                    IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(x => all(x).Prepend(x));
                    // The exact type check leaves out controls derived from ComboBox.
                    var combos = all(f).Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToList();
                    ComboBox type = combos.Single(c => c.Items.Count == 9);
                    // The file type combo is the one with nine entries, and the test relies on
                    // entry 6 producing a .png file.
                    type.SelectedIndex = 6;
                    // The other combo is the file name field, which gets the name without an
                    // extension.
                    combos.Single(c => c != type).Text = file;
                    all(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }, f => f.GetType().Name == "DialogForm");
                Click(overview, "toolStripButtonExportImage");
                Xunit.Assert.True(System.IO.File.Exists(file + ".png"));
            }
        }

        [Fact]
        public void TypedTermBecomesTheStartOfTheGraphAndANodeExpandsWithItsCompanions()
        {
            DlgQuery form;
            // With a threshold of 2, only terms sharing at least two pictures with Turm are shown.
            // Seine (pictures 1 and 2) appears, while Abend (picture 2 only) does not.
            DlgOverview overview = Overview(out form, 2);
            using (form)
            using (var dialogs = Answer())
            {
                _term = Turm;
                Click(overview, "toolStripButtonAddSchlagwort");
                Xunit.Assert.NotNull(Node(overview, Seine));
                Xunit.Assert.Null(Node(overview, Abend));

                Node paris = Node(overview, Seine);
                Select(overview, paris);
                Click(overview, "erweiternToolStripMenuItem");

                // Expanding adds the terms from Seine's pictures that are not yet linked: Abend
                // and Eva. Turm and Reise are already in the graph and are not expected as new
                // links.
                Xunit.Assert.Equal(new[] { Abend, Eva.Replace(',', ' ') }, paris.OutLinks.Select(l => l.Dst.Text).OrderBy(t => t).ToArray());
            }
        }

        [Fact]
        public void MarkingANodeMarksThePicturesOfItsPathAndUpdatesTheCount()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form, 2);
            using (form)
            using (var dialogs = Answer())
            {
                ShowTop(overview, "schlagworteToolStripMenuItemSchlagworte", Turm);
                // Existing marks are cleared first, so the count reflects only this command.
                Mivenia32.MarkierungenEntfernen();
                Select(overview, Node(overview, Seine));

                Click(overview, "suchenToolStripMenuItem");

                // The path Turm to Seine matches pictures 1 and 2, so two pictures are marked.
                Xunit.Assert.Equal(2, Mivenia32.AnzahlMakiert);
                Xunit.Assert.Equal("Markierte Bilder: 2", Get<ToolStripStatusLabel>(form, "_tsMarkiert").Text);
            }
        }

        [Fact]
        public void LayoutButtonsPutTheRootOnTheirSideAndZoomScales()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            using (var dialogs = Answer())
            {
                ShowTop(overview, "orteToolStripMenuItemOrte", Seine);
                Node root = Node(overview, Seine);
                var children = root.OutLinks.Select(l => l.Dst).ToList();

                Click(overview, "toolStripButtonTreeWest");
                // West puts the root on the left, with every child to the right of its right edge.
                Xunit.Assert.True(children.All(c => c.Location.X > root.Location.X + root.Size.Width));
                Click(overview, "toolStripButtonTreeSouth");
                // South puts the root at the bottom, with every child wholly above it.
                Xunit.Assert.True(children.All(c => c.Location.Y + c.Size.Height < root.Location.Y));
                Click(overview, "toolStripButtonTreeRadial");
                // The edge track bar only matters for the radial layout, and the test expects it
                // to be enabled there.
                Xunit.Assert.True(Get<TrackBar>(overview, "_trackKanten").Enabled);

                float zoom = Canvas(overview).Zoom.X;
                Click(overview, "toolStripButtonZoomIn");
                // One zoom step multiplies by 1.3, compared to three decimals to allow for float
                // rounding.
                Xunit.Assert.Equal(zoom * 1.3f, Canvas(overview).Zoom.X, 3);
                Click(overview, "toolStripButtonZoomOrig");
                Xunit.Assert.Equal(1f, Canvas(overview).Zoom.X);
            }
        }

        [Fact]
        public void HiddenTermTypeIsKeptInTheRegistryAndLeftOutOfTheGraph()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            using (var dialogs = Answer())
            {
                ShowTop(overview, "schlagworteToolStripMenuItemSchlagworte", Turm);
                try
                {
                    // Unchecking takes place terms out of the graph: Seine disappears while the
                    // keyword Reise stays.
                    Get<CheckBox>(overview, "_chkOrte").Checked = false;

                    Xunit.Assert.Null(Node(overview, Seine));
                    Xunit.Assert.NotNull(Node(overview, Reise));
                    // If the key were missing, OpenSubKey would return null and the test would
                    // fail on GetValue.
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\VB and VBA Program Settings\PictureDB\picdb"))
                        Xunit.Assert.Equal("nein", key.GetValue("GrafikZeigeOrte"));
                }
                finally
                {
                    // The check box is restored in finally because the setting is stored in the
                    // registry and later tests expect places to be shown.
                    Get<CheckBox>(overview, "_chkOrte").Checked = true;
                }
            }
        }

        [Fact]
        public void ClearEmptiesTheGraphAndRefreshDropsManualExpansions()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form, 2);
            using (form)
            using (var dialogs = Answer())
            {
                ShowTop(overview, "schlagworteToolStripMenuItemSchlagworte", Turm);
                // The node count of the plain top-term graph is the baseline for refresh.
                int count = Canvas(overview).Nodes.Count;
                Select(overview, Node(overview, Seine));
                Click(overview, "erweiternToolStripMenuItem");
                Xunit.Assert.True(Canvas(overview).Nodes.Count > count);

                // Refresh rebuilds the graph from the start term and drops the nodes added by the
                // expansion.
                Click(overview, "toolStripButtonRefresh");
                Xunit.Assert.Equal(count, Canvas(overview).Nodes.Count);

                Click(overview, "toolStripButtonClear");
                Xunit.Assert.Equal(0, Canvas(overview).Nodes.Count);
                // After clearing, the add buttons remain usable for a new start term.
                Xunit.Assert.True(Get<ToolStripButton>(overview, "toolStripButtonAddOrt").Enabled);
            }
        }

        private static TreeNode TreeNode(TreeView tree, string text)
        {
            // Searches only the first two levels below the first root, which is enough for Weiler
            // once it sits under Dorf. Single throws when the text is missing or occurs twice.
            return tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => n.Text == text);
        }

        /// <summary>Right-clicks the term in the place tree, as the tree's context menu starts.</summary>
        private static TreeView RightClickPlace(DlgOverview overview, string text)
        {
            Get<TabControl>(overview, "tabControl1").SelectedIndex = 1;
            var tree = Get<TreeView>(overview, "_tvOrte");
            // The nodes are expanded and drawn first, so the node's Bounds hold a real position
            // for the click.
            tree.ExpandAll();
            Application.DoEvents();
            Rectangle bounds = TreeNode(tree, text).Bounds;
            // A right button release a little inside the node's bounds lets the handler pick the
            // node and enable the menu items that fit it.
            Call(overview, "TvOrteMouseUp", tree, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0));
            // The menu is closed again, but its items keep their enabled state for the assertions
            // and PerformClick.
            Get<ContextMenuStrip>(overview, "contextMenuStripTree").Close();
            return tree;
        }

        [Fact]
        public void PlaceTreeTermIsMovedRenamedAndDeleted()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            using (var dialogs = Answer())
            {
                TreeView tree = RightClickPlace(overview, Weiler);
                // DlgNew answers with Dorf as the new parent of Weiler.
                _term = Dorf;
                Click(overview, "anAndereStelleToolStripMenuItem");
                Xunit.Assert.Equal(Dorf, TreeNode(tree, Weiler).Parent.Text);

                RightClickPlace(overview, Weiler);
                // Weiler now has a parent, so the command to move it one level up is enabled.
                Xunit.Assert.True(Get<ToolStripMenuItem>(overview, "eineEbeneHöherToolStripMenuItem").Enabled);
                _term = Weiler + "X";
                Click(overview, "umbenennenToolStripMenuItem");
                Xunit.Assert.Equal(Dorf, TreeNode(tree, Weiler + "X").Parent.Text);
                // The renamed place still counts the one picture that carries it, over the range
                // passed.
                Xunit.Assert.Equal(1, Mivenia32.GetAnzahlBilderZuBegriff(BegriffsTyp.Ort, Weiler + "X", "1000", "3000"));

                RightClickPlace(overview, Dorf);
                Click(overview, "löschenToolStripMenuItem");
                Xunit.Assert.DoesNotContain(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == Dorf);
                // Deleting Dorf also removes its renamed child, whose picture count drops to 0.
                Xunit.Assert.Equal(0, Mivenia32.GetAnzahlBilderZuBegriff(BegriffsTyp.Ort, Weiler + "X", "1000", "3000"));
            }
        }

        [Fact]
        public void TreeChangesAreRefusedWithoutTheRight()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            using (var dialogs = Answer())
            {
                // The tree node is taken while logged in with full rights, so its text can be
                // checked after the failed rename.
                TreeNode lyon = TreeNode(RightClickPlace(overview, Lyon), Lyon);
                // A result of 0 means the login as gast succeeded.
                Xunit.Assert.Equal(0, Mivenia32.ConnectToDb("gast", "gast"));
                try
                {
                    RightClickPlace(overview, Lyon);
                    Xunit.Assert.False(Get<ToolStripMenuItem>(overview, "umbenennenToolStripMenuItem").Enabled);
                    Xunit.Assert.False(Get<ToolStripMenuItem>(overview, "löschenToolStripMenuItem").Enabled);

                    // RenameDb is called directly to get past the disabled menu. It returns false
                    // and reports the failure in a window.
                    Xunit.Assert.False((bool) Call(overview, "RenameDb", Lyon, Lyon + "X"));
                    Xunit.Assert.Contains("Umbenennung fehlgeschlagen", dialogs.All);
                    Xunit.Assert.Equal(Lyon, lyon.Text);
                }
                finally
                {
                    // The harness login is restored in finally so later tests run with full
                    // rights.
                    Mivenia32.ConnectToDb(User, Password);
                }
                // The refused rename left the place and its single picture unchanged.
                Xunit.Assert.Equal(1, Mivenia32.GetAnzahlBilderZuBegriff(BegriffsTyp.Ort, Lyon, "1000", "3000"));
            }
        }

        [Fact]
        public void TermsAreShownInTheGraphFromTheTreeAndInTheTreeFromTheGraph()
        {
            DlgQuery form;
            DlgOverview overview = Overview(out form);
            using (form)
            using (var dialogs = Answer())
            {
                RightClickPlace(overview, Lyon);
                Click(overview, "inDerGrafikZeigenToolStripMenuItem");
                // Showing the term in the graph switches back to the graph tab, index 0.
                Xunit.Assert.Equal(0, Get<TabControl>(overview, "tabControl1").SelectedIndex);
                // Lyon occurs only in picture 3, so its children are the other terms of that
                // picture: Turm and Reise.
                Xunit.Assert.Equal(new[] { Turm, Reise }.OrderBy(t => t), Node(overview, Lyon).OutLinks.Select(l => l.Dst.Text).OrderBy(t => t));

                Select(overview, Node(overview, Turm));
                Click(overview, "imBaumAnzeigenToolStripMenuItem");
                // Showing the node in the tree switches to the tree tab, index 1, and selects Turm
                // in the keyword tree.
                Xunit.Assert.Equal(1, Get<TabControl>(overview, "tabControl1").SelectedIndex);
                Xunit.Assert.Equal(Turm, Get<TreeView>(overview, "_tvWorte").SelectedNode.Text);
            }
        }
    }
}
