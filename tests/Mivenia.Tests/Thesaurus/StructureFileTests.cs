/*
 * Tests the thesaurus dialog's remote structure-file mode against a VendorSite started inside each
 * test. Each test builds a site holding three zipped structure files, only two of them approved,
 * and points the thesaurus assembly's URL setting at it. It then shows a signed-in DlgThesaurus.
 * Any dialog the form opens is answered through a Dialogs scope, either with a fixed result or by
 * a callback that fills that dialog's fields. Assertions read the grid's bound StructureFileInfo
 * items and the site's index.xml, which the server updates on downloads and uploads. The last test
 * points the setting at a port where no site is started.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using com.mivenia.framework.common;
using com.mivenia.thesaurus.com.mivenia.thesaurus;
using com.mivenia.thesaurus.dialogs;
using Mivenia.Tests.Query;
using Xunit;
using static Mivenia.Tests.Query.QueryHarness;
using static Ui;

namespace Mivenia.Tests.Thesaurus
{
    /// <summary>
    /// Public structure files on the vendor's server (stand-in started by each test): list, filter
    /// and search them, download and open one, upload a selection; and the server down.
    /// </summary>
    public class StructureFileTests : IClassFixture<ArchiveFixture>
    {
        /// <summary>
        /// The URL setting name is shared by Site and by the server-down test, so both redirect the
        /// same Properties.Settings entry of the thesaurus assembly.
        /// </summary>
        private const string Setting = "miveniaThesaurus_Url";

        /// <summary>
        /// Asking xUnit for the ArchiveFixture installs the shared test archive once before this
        /// class's tests run; the constructor has nothing else to do.
        /// </summary>
        public StructureFileTests(ArchiveFixture archive)
        {
        }

        /// <summary>
        /// Builds listing fields in the vendor namespace, so they sit beside the DateiName and
        /// DatePublished elements that Put adds.
        /// </summary>
        private static XElement E(string name, object value)
        {
            return new XElement(VendorSite.Ns + name, value);
        }

        /// <summary>
        /// Puts the files in before pointing the setting at the site, so the first listing already
        /// sees all three entries. The caller must dispose the site, which restores the process's
        /// web proxy and deletes its folder.
        /// </summary>
        private static VendorSite Site()
        {
            var site = new VendorSite();
            // orte.zip and asien.zip are both of type OrtBaum but only orte.zip is approved, so a
            // type filter alone cannot tell the two apart in the listing.
            site.Put("Thesaurus", "orte.zip", "Europa;Deutschland;Berlin\nEuropa;Frankreich;Paris\n", "StructureFileInfo", E("Type", "OrtBaum"),
                E("Approved", true), E("Author", "Anna"), E("Kategorie", "Geografie"), E("Description", "Orte Europas"), E("CountItems", 2));
            site.Put("Thesaurus", "tiere.zip", "Tiere;Säugetiere;Hund\nTiere;Vögel;Amsel\n", "StructureFileInfo", E("Type", "SchlagwortBaum"),
                E("Approved", true), E("Author", "Bert"), E("Kategorie", "Natur"), E("Description", "Tiere"), E("CountItems", 2));
            site.Put("Thesaurus", "asien.zip", "Asien;Japan;Tokio\n", "StructureFileInfo", E("Type", "OrtBaum"),
                E("Approved", false), E("Author", "Anna"), E("Kategorie", "Geografie"), E("Description", "Orte Asiens"), E("CountItems", 1));
            // From here on the dialog's web-service calls go to this site's asmx address.
            VendorSite.PointSetting(typeof(DlgThesaurus).Assembly, Setting, site.Url + "miveniaThesaurus.asmx");
            return site;
        }

        /// <summary>
        /// Authenticates before Show, so the form's start has a login and does not ask for one with
        /// the login dialog. It then pumps messages until the form is visible.
        /// </summary>
        private static DlgThesaurus Show()
        {
            var form = new DlgThesaurus();
            form.Authenticate(TestArchive.User, TestArchive.Password);
            form.Show();
            Pump(() => form.Visible);
            return form;
        }

        private static string[] Listed(DlgThesaurus form)
        {
            // Reads the listed file names in grid order from each row's bound StructureFileInfo. A
            // row not bound to that type would make the cast throw.
            return Get<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => ((StructureFileInfo) r.DataBoundItem).DateiName).ToArray();
        }

        private static void Remote(DlgThesaurus form)
        {
            // Turning on the remote radio button is what makes the form load the server's listing.
            Get<RadioButton>(form, "radioButtonUseRemoteFile").Checked = true;
            // Chosen after the switch to remote, so the listing is left without a type filter.
            Get<ComboBox>(form, "comboBox1").SelectedItem = "Alle Typen";
        }

        [Fact]
        public void ServerListsApprovedFiles_ByType_Keyword_AndFilter()
        {
            using (Site())
            using (new Dialogs(dialog =>
            {
                if (dialog is DlgSucheBegriff)
                {
                    Get<TextBox>(dialog, "_txtSuchbegriff").Text = "orte";
                    Get<Button>(dialog, "_btnOK").PerformClick();
                }
                else if (dialog is DlgFilter)
                {
                    Get<TextBox>(dialog, "_txtAutor").Text = "bert";
                    Get<Button>(dialog, "btnOK").PerformClick();
                }
                else
                    dialog.DialogResult = DialogResult.OK;
            }))
            using (DlgThesaurus form = Show())
            {
                Remote(form);
                // Only the two approved files are listed; asien.zip is left out even though its
                // type is included.
                Xunit.Assert.Equal(new[] { "orte.zip", "tiere.zip" }, Listed(form));
                // The type filter Ortbaum keeps only orte.zip, since tiere.zip is a
                // SchlagwortBaum.
                Get<ComboBox>(form, "comboBox1").SelectedItem = "Ortbaum";
                Xunit.Assert.Equal(new[] { "orte.zip" }, Listed(form));

                // The search dialog is answered with the keyword orte, which keeps orte.zip in the
                // list; the count label ends with the keyword and a number.
                Ui.Click(Get<Control>(form, "_btnSucheBegriff"));
                Xunit.Assert.Equal(new[] { "orte.zip" }, Listed(form));
                Xunit.Assert.EndsWith("orte: 2", Get<Label>(form, "lblCountSDs").Text);

                // The author filter combines with the type and keyword already applied, and no
                // listed file passes all three, so the grid becomes empty.
                Ui.Click(Get<Control>(form, "btnFilter"));
                Xunit.Assert.Empty(Listed(form));
            }
        }

        [Fact]
        public void DownloadedFileIsCountedAndOpened()
        {
            using (VendorSite site = Site())
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (DlgThesaurus form = Show())
            {
                // UTF-8 is chosen before any download, because the zips hold their CSV as UTF-8
                // and the terms contain umlauts.
                Get<ComboBox>(form, "cbEncoding").SelectedItem = "UTF-8";
                Remote(form);
                var grid = Get<DataGridView>(form, "dataGridView1");
                grid.ClearSelection();
                // Row 1 is tiere.zip, because the unfiltered listing is ordered orte.zip then
                // tiere.zip.
                grid.Rows[1].Selected = true;

                Get<Button>(form, "_btnWeiter").PerformClick();
                var tree = Get<TreeView>(form, "_treeData");
                // The download and reading may finish after the click, so the test pumps until the
                // tree has its first node.
                Pump(() => tree.Nodes.Count > 0);

                Xunit.Assert.Equal("Tiere/Säugetiere/Hund", tree.Nodes[0].Nodes[0].Nodes[0].FullPath.Replace('\\', '/'));
                XElement listed = site.Index("Thesaurus").Root.Elements().Single(i => (string) i.Element(VendorSite.Ns + "DateiName") == "tiere.zip");
                // The server has counted the single download in the index entry of tiere.zip.
                Xunit.Assert.Equal("1", (string) listed.Element(VendorSite.Ns + "CountDownloads"));

                // a broken archive: the file unzipped before is not read again
                File.WriteAllText(Path.Combine(site.Folder, "Thesaurus", "orte.zip"), "kaputt");
                // Cleared so that the loaded tree counts as unchanged before another file is
                // opened.
                form.HasChanges = false;
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                Call(form, "DataGridView1DoubleClick", null, EventArgs.Empty);
                // Waits for either outcome, an unzip message containing Entpacken or a tree. The
                // assertion below then requires the tree to have stayed empty.
                Pump(() => dialogs.All.Contains("Entpacken") || tree.Nodes.Count > 0);
                Xunit.Assert.Empty(tree.Nodes);
                // Cleared again before the form is disposed at the end of the using block.
                form.HasChanges = false;
            }
        }

        [Fact]
        public void SelectionIsUploadedForApproval()
        {
            using (VendorSite site = Site())
            using (new Dialogs(dialog =>
            {
                // The upload dialog's fields are filled here; the category and description become
                // the new index entry's Kategorie and Description.
                if (dialog is DlgUpload)
                {
                    Get<TextBox>(dialog, "_txtKategorie").Text = "Geografie";
                    Get<TextBox>(dialog, "_txtBeschreibung").Text = "Hauptstädte";
                    Get<TextBox>(dialog, "_txtAutor").Text = "Carla";
                    Get<TextBox>(dialog, "_txtAuthorMail").Text = "carla@example.com";
                    // clicked outside the timer's tick, so that the message it shows is answered too
                    dialog.BeginInvoke((Action) (() => Get<Button>(dialog, "_btnUpload").PerformClick()));
                }
                else
                    dialog.DialogResult = DialogResult.OK;
            }))
            using (DlgThesaurus form = Show())
            {
                // The CSV is read synchronously into the tree and then deleted, since the tree
                // holds the terms from then on.
                string csv = Path.Combine(Path.GetTempPath(), "thesaurus-upload.csv");
                File.WriteAllLines(csv, new[] { "Europa;Deutschland;Berlin", "Europa;Frankreich;Paris" });
                Call(form, "ReadSynchron", csv);
                File.Delete(csv);
                // The structure type set here is what the upload reports; it comes back as OrtBaum
                // in the index entry.
                form.IdStrukturdefinitionsTyp = (int) StructureType.OrtBaum;
                // Only the leaf Europa/Deutschland/Berlin is checked, so the uploaded selection is
                // that path.
                Get<TreeView>(form, "_treeData").Nodes[0].Nodes[0].Nodes[0].Checked = true;

                Ui.Click(Get<Control>(form, "_btnUploadSelection"));

                // The upload is found by its author, since the file name it gets on the server is
                // not known beforehand.
                XElement listed = site.Index("Thesaurus").Root.Elements().Single(i => (string) i.Element(VendorSite.Ns + "Author") == "Carla");
                // New uploads are listed as not approved and wait for approval.
                Xunit.Assert.Equal("false", (string) listed.Element(VendorSite.Ns + "Approved"));
                Xunit.Assert.Equal("OrtBaum", (string) listed.Element(VendorSite.Ns + "Type"));
                Xunit.Assert.Equal("Hauptstädte", (string) listed.Element(VendorSite.Ns + "Description"));
                string uploaded = site.Csv("Thesaurus", (string) listed.Element(VendorSite.Ns + "DateiName"));
                Xunit.Assert.Contains("Europa;Deutschland;Berlin", uploaded);
                form.HasChanges = false;
            }
        }

        [Fact]
        public void ServerDownFallsBackToLocalFiles()
        {
            // FreePort returns a port it has just released, and no server is started on it. No
            // VendorSite is created either, so the web proxy stays unchanged.
            VendorSite.PointSetting(typeof(DlgThesaurus).Assembly, Setting, "http://127.0.0.1:" + VendorSite.FreePort() + "/miveniaThesaurus.asmx");
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (DlgThesaurus form = Show())
            {
                Get<RadioButton>(form, "radioButtonUseRemoteFile").Checked = true;

                // Switching to remote shows a message containing nicht verfügbar, which the
                // Dialogs scope answers with OK.
                Xunit.Assert.Contains("nicht verfügbar", dialogs.All);
                // After the failure the form falls back to local files and leaves the Weiter
                // button usable.
                Xunit.Assert.True(Get<RadioButton>(form, "radioButtonUseLocalFile").Checked);
                Xunit.Assert.True(Get<Button>(form, "_btnWeiter").Enabled);
            }
        }
    }
}
