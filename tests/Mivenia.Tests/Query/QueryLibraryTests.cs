/*
 * Tests the query library in DlgQuery against a VendorSite web server that each test starts,
 * seeded with three query files. Site seeds the files and points the library's address setting in
 * the DlgQuery assembly at that server. Each test then switches the form to remote files and reads
 * the grid through Listed. Afterwards the tests inspect the server's index and stored files,
 * checking that downloads are counted and that published files are stored unapproved.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using com.mivenia.framework.common;
using com.mivenia.query.dialogs;
using Xunit;
using static Mivenia.Tests.Query.QueryHarness;
using static Ui;

namespace Mivenia.Tests.Query
{
    /// <summary>
    /// The query library on the vendor's server (stand-in started by each test): browse, filter and
    /// search it, download a query file and run it, publish a saved file; and the server down.
    /// </summary>
    public class QueryLibraryTests
    {
        /// <summary>
        /// Name of the application setting that holds the library's web-service address. Both Site
        /// and the server-down test change it before Start opens the form.
        /// </summary>
        private const string Setting = "com_mivenia_query_lorneRaService_LorneRa";

        /// <summary>
        /// Builds a field element in VendorSite's namespace, the namespace the tests also use when
        /// reading the server's index.
        /// </summary>
        private static XElement E(string name, object value)
        {
            return new XElement(VendorSite.Ns + name, value);
        }

        /// <summary>
        /// All three entries carry the same PQL text. neu.zip is the only one not approved, and the
        /// remote list is expected to leave it out.
        /// </summary>
        private static VendorSite Site()
        {
            var site = new VendorSite();
            site.Put("Query", "orte.zip", Pql, "StructureQueryFileInfo", E("Approved", true), E("Author", "Anna"), E("Description", "Orte und Jahre"), E("Attribut", "BILD BERU"));
            site.Put("Query", "personen.zip", Pql, "StructureQueryFileInfo", E("Approved", true), E("Author", "Bert"), E("Description", "Personen"), E("Attribut", "PERSON"));
            site.Put("Query", "neu.zip", Pql, "StructureQueryFileInfo", E("Approved", false), E("Author", "Anna"), E("Description", "Orte neu"), E("Attribut", "BILD"));
            VendorSite.PointSetting(typeof(DlgQuery).Assembly, Setting, site.Url + "lorneRa/LorneRa.asmx");
            return site;
        }

        /// <summary>
        /// Returns the file name of each grid row, in display order, taken from the
        /// StructureQueryFileInfo bound to that row.
        /// </summary>
        private static string[] Listed(DlgQuery form)
        {
            return Get<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => ((com.mivenia.query.lorneRaService.StructureQueryFileInfo) r.DataBoundItem).DateiName).ToArray();
        }

        /// <summary>
        /// The remote list shows only the two approved files. A search for "orte", typed into
        /// DlgNewNode, keeps orte.zip, and the count label ends with "orte: 2". The author filter
        /// "bert", set in DlgFilter, then leaves nothing, even though the full list held the file
        /// with that author. So the filter works on the search result.
        /// </summary>
        [Fact]
        public void LibraryListsApprovedFiles_FindsThemByKeyword_AndFiltersThem()
        {
            using (Site())
            using (DlgQuery form = Start())
            using (new Dialogs(dialog =>
            {
                if (dialog is DlgNewNode)
                {
                    Get<TextBox>(dialog, "_txtSuchbegriff").Text = "orte";
                    Get<Button>(dialog, "btnOK").PerformClick();
                }
                else if (dialog is DlgFilter)
                {
                    Get<TextBox>(dialog, "_txtAutor").Text = "bert";
                    Get<Button>(dialog, "btnOK").PerformClick();
                }
            }))
            {
                Get<RadioButton>(form, "radioButtonUseRemoteFile").Checked = true;
                Xunit.Assert.Equal(new[] { "orte.zip", "personen.zip" }, Listed(form));

                Ui.Click(Get<Control>(form, "_btnSucheBegriff"));
                Xunit.Assert.Equal(new[] { "orte.zip" }, Listed(form));
                Xunit.Assert.EndsWith("orte: 2", Get<Label>(form, "lblCountSDs").Text);

                Ui.Click(Get<Control>(form, "_btnFilter"));
                Xunit.Assert.Empty(Listed(form));
            }
        }

        /// <summary>
        /// The second row, personen.zip, is selected and loaded with _btnAbfrageEinlesen. Messages
        /// are pumped until both statements are in the combo box. The server's index then shows one
        /// download for that file, and the loaded Jahre query runs with Ctrl+Return like a local
        /// one.
        /// </summary>
        [Fact]
        public void DownloadedQueryFileIsCountedReadAndRuns()
        {
            using (VendorSite site = Site())
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.OK))
            {
                Get<RadioButton>(form, "radioButtonUseRemoteFile").Checked = true;
                var grid = Get<DataGridView>(form, "dataGridView1");
                grid.ClearSelection();
                grid.Rows[1].Selected = true;

                Click(form, "_btnAbfrageEinlesen");
                var statements = Get<ComboBox>(form, "_cbStatements");
                Pump(() => statements.Items.Count == 2);

                XElement listed = site.Index("Query").Root.Elements().Single(i => (string) i.Element(VendorSite.Ns + "DateiName") == "personen.zip");
                Xunit.Assert.Equal("1", (string) listed.Element(VendorSite.Ns + "CountDownloads"));
                statements.SelectedItem = "Jahre";
                Key(form, Keys.Control | Keys.Return);
                Xunit.Assert.Contains("2020;2", Get<TextBox>(form, "_txtResult").Text);
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// The network check is forced online, every question is answered Yes, and DlgUpload is
        /// given an author. The server then holds test.zip as unapproved, with the typed author and
        /// description and CountItems set to 2. Its stored text keeps both statements, and the
        /// Jahre statement carries the new description.
        /// </summary>
        [Fact]
        public void SavedFileIsPublishedForApproval()
        {
            using (VendorSite site = Site())
            using (DlgQuery form = Start())
            using (var dialogs = new Dialogs(dialog =>
            {
                if (dialog is DlgUpload)
                {
                    Get<TextBox>(dialog, "_txtAutor").Text = "Carla";
                    Get<Button>(dialog, "btnOK").PerformClick();
                }
                else
                    dialog.DialogResult = DialogResult.Yes;
            }))
            {
                Get<NetworkConnectionAvailability>(form, "_networkConnectionAvailability").IsOnline = true;
                Call(form, "ReadFile", WritePql());
                Get<TextBox>(form, "_txtBeschreibung").Text = "Bilder pro Jahr und Ort";

                Key(form, Keys.Control | Keys.S);

                Xunit.Assert.Contains("veröffentlichen", dialogs.All);
                XElement listed = site.Index("Query").Root.Elements().Single(i => (string) i.Element(VendorSite.Ns + "DateiName") == "test.zip");
                Xunit.Assert.Equal("false", (string) listed.Element(VendorSite.Ns + "Approved"));
                Xunit.Assert.Equal("Carla", (string) listed.Element(VendorSite.Ns + "Author"));
                Xunit.Assert.Equal("Bilder pro Jahr und Ort", (string) listed.Element(VendorSite.Ns + "Description"));
                Xunit.Assert.Equal("2", (string) listed.Element(VendorSite.Ns + "CountItems"));
                // RemoveEmptyEntries drops the empty piece left after a final line break, so only
                // the two statement lines are counted.
                string[] lines = site.Csv("Query", "test.zip").Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                Xunit.Assert.Equal(2, lines.Length);
                Xunit.Assert.Contains(lines, l => l.StartsWith("Jahre;SELECT") && l.EndsWith(";Bilder pro Jahr und Ort"));
            }
        }

        /// <summary>
        /// The address points at a free port on the local machine where nothing listens. Switching
        /// to remote files therefore reports the service as "nicht verfügbar", turns the local
        /// option back on and leaves the grid empty.
        /// </summary>
        [Fact]
        public void ServerDownFallsBackToLocalFiles()
        {
            VendorSite.PointSetting(typeof(DlgQuery).Assembly, Setting, "http://127.0.0.1:" + VendorSite.FreePort() + "/lorneRa/LorneRa.asmx");
            using (DlgQuery form = Start())
            using (var dialogs = new Dialogs(DialogResult.OK))
            {
                Get<RadioButton>(form, "radioButtonUseRemoteFile").Checked = true;

                Xunit.Assert.Contains("nicht verfügbar", dialogs.All);
                Xunit.Assert.True(Get<RadioButton>(form, "radioButtonUseLocalFile").Checked);
                Xunit.Assert.Empty(Listed(form));
            }
        }
    }
}
