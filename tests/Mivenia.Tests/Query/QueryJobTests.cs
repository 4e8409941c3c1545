/*
 * Drives the query tool end to end in two ways: batch jobs run through QueryConsole with a set of
 * QueryCmdLineOptions, and interactive jobs run through a DlgQuery opened by Start. The
 * interactive tests reach its controls and members by name with Get, Call, Click and Key. Every
 * batch test builds on Options, which writes a fresh PQL file, and Batch captures what the console
 * prints so the tests can look for its German messages. Message boxes raised during a test are
 * answered by a Dialogs scope, and its All text records what they said. Archive effects are read
 * back directly through Mivenia32, such as the marked count and pictures per term.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.query.core;
using com.mivenia.query.dialogs;
using com.mivenia.query.main;
using Xunit;
using static Mivenia.Tests.Query.QueryHarness;
using static Ui;

namespace Mivenia.Tests.Query
{
    /// <summary>
    /// mivenia Query's jobs, through DlgQuery as its buttons and keys drive it and through
    /// QueryConsole as the batch start drives it, against the archive stand-in.
    /// </summary>
    public class QueryJobTests
    {
        /// <summary>
        /// Runs one QueryConsole job and returns everything it wrote to Console.Out as one string.
        /// The previous writer is put back in the finally block, so a job that throws still leaves
        /// later tests printing to the real console; the exception itself still reaches the test.
        /// </summary>
        private static string Batch(QueryCmdLineOptions options)
        {
            // Install runs before the redirect, so anything it prints is not part of the returned
            // text.
            Install();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new QueryConsole(options).Run();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Gives the options every batch test shares: the harness login and a newly written PQL
        /// file. Each test then adds the parameter, index or flags it needs.
        /// </summary>
        private static QueryCmdLineOptions Options()
        {
            return new QueryCmdLineOptions { User = User, Password = Password, PqlFile = WritePql() };
        }

        /// <summary>
        /// Parameter1 supplies the query's one parameter, and KeepAfter keeps the marks so
        /// AnzahlMakiert can still be read after the run. Keywords names a term the test then finds
        /// on exactly the two pictures the query found, counted with the same arguments the other
        /// term counts in these tests use.
        /// </summary>
        [Fact]
        public void BatchQueryMarksAndLabelsThePicturesOfItsParameter()
        {
            QueryCmdLineOptions options = Options();
            options.Parameter1 = Berlin;
            options.KeepAfter = true;
            options.Keywords = "Stadt" + Mark;

            string output = Batch(options);

            // The console message has two spaces before "gefunden", and Contains must match that
            // text exactly.
            Xunit.Assert.Contains("Es wurden 2 Bilder  gefunden.", output);
            Xunit.Assert.Equal(2, Mivenia32.AnzahlMakiert);
            Xunit.Assert.Equal(2, Mivenia32.GetAnzahlBilderZuBegriff(BegriffsTyp.Schlagwort, "Stadt" + Mark, "1000", "3000"));
        }

        /// <summary>
        /// KeepAfter is left unset here, so the test expects the marked count to read zero once the
        /// job has finished.
        /// </summary>
        [Fact]
        public void BatchQueryClearsItsMarksAfterwardsUnlessKept()
        {
            QueryCmdLineOptions options = Options();
            options.Parameter1 = Paris;

            Batch(options);

            Xunit.Assert.Equal(0, Mivenia32.AnzahlMakiert);
        }

        /// <summary>
        /// No Parameter1 is set, so the console reports a parameter count of 0 and refuses the job.
        /// The marks are removed beforehand over a direct connection. That way the zero count
        /// afterwards shows the job marked nothing, even though KeepAfter is set.
        /// </summary>
        [Fact]
        public void BatchQueryWithAMissingParameterRunsNothing()
        {
            QueryCmdLineOptions options = Options();
            options.KeepAfter = true;
            Mivenia32.ConnectToDb(User, Password);
            Mivenia32.MarkierungenEntfernen();

            string output = Batch(options);

            Xunit.Assert.Contains("zu wenig Parameter (0)", output);
            Xunit.Assert.Contains("Problem mit den Parametern.", output);
            Xunit.Assert.Equal(0, Mivenia32.AnzahlMakiert);
        }

        /// <summary>
        /// A refused login must stop the job before any query runs, so no "gefunden" message may
        /// appear in the output.
        /// </summary>
        [Fact]
        public void BatchQueryWithAWrongPasswordIsRefused()
        {
            QueryCmdLineOptions options = Options();
            options.Password = "falsch";
            options.Parameter1 = Berlin;

            string output = Batch(options);

            Xunit.Assert.Contains("Kennung und/oder Passwort falsch", output);
            Xunit.Assert.DoesNotContain("gefunden", output);
        }

        /// <summary>
        /// The results file already exists with other text. The first run, without
        /// OverwriteResults, is refused and its output names the overwriteResults option. The
        /// second run replaces the file with year;count rows: 2019 with 1 picture and 2020 with 2.
        /// </summary>
        [Fact]
        public void BatchReportWritesTheResultsFileOnlyWhenAllowed()
        {
            QueryCmdLineOptions options = Options();
            options.PqlIndex = 2;
            options.ResultsFile = Path.Combine(Bin, "temp", "report.txt");
            File.WriteAllText(options.ResultsFile, "alt");

            string refused = Batch(options);
            options.OverwriteResults = true;
            Batch(options);

            Xunit.Assert.Contains("overwriteResults", refused);
            string report = File.ReadAllText(options.ResultsFile);
            Xunit.Assert.Contains("2019;1", report);
            // Splitting on '\n' and taking the first piece checks that a row with a count of 1
            // appears on the report's first line.
            Xunit.Assert.Contains(";1", report.Split('\n')[0]);
            Xunit.Assert.Contains("2020;2", report);
        }

        /// <summary>
        /// The written PQL file holds fewer queries than index 5 reaches, so the console reports
        /// the index instead of running anything.
        /// </summary>
        [Fact]
        public void BatchQueryWithAnIndexBeyondTheFileIsAMistake()
        {
            QueryCmdLineOptions options = Options();
            options.PqlIndex = 5;

            Xunit.Assert.Contains("Index im PQL File zu groß", Batch(options));
        }

        /// <summary>
        /// Authenticate sets the private _bAuthenticated flag only when the login succeeds. The
        /// wrong password shows a message containing "Passwort falsch", which Dialogs answers with
        /// OK. A later call with the right password on the same form still succeeds.
        /// </summary>
        [Fact]
        public void LoginRefusesAWrongPassword()
        {
            Install();
            using (var form = new DlgQuery())
            using (var dialogs = new Dialogs(DialogResult.OK))
            {
                form.Authenticate(User, "falsch");
                Xunit.Assert.False(Get<bool>(form, "_bAuthenticated"));
                Xunit.Assert.Contains("Passwort falsch", dialogs.All);
                form.Authenticate(User, Password);
                Xunit.Assert.True(Get<bool>(form, "_bAuthenticated"));
            }
        }

        /// <summary>
        /// The file is rewritten with a leading blank line and every line break doubled. The same
        /// two statements, Jahre and Ort, must still load in file order. Loading selects the first
        /// statement and shows its description, and picking Ort switches the description. Reading a
        /// file leaves the form not dirty.
        /// </summary>
        [Fact]
        public void OpeningAPqlFileLoadsItsQueries()
        {
            using (DlgQuery form = Start())
            {
                string file = WritePql();
                File.WriteAllText(file, "\n" + Pql.Replace("\n", "\n\n")); // blank lines are skipped
                Call(form, "ReadFile", file);

                var statements = Get<ComboBox>(form, "_cbStatements");
                Xunit.Assert.Equal(new object[] { "Jahre", "Ort" }, statements.Items.Cast<object>());
                Xunit.Assert.Equal("Bilder pro Jahr", Get<TextBox>(form, "_txtBeschreibung").Text);
                statements.SelectedItem = "Ort";
                Xunit.Assert.Equal("Bilder zu einem Ort", Get<TextBox>(form, "_txtBeschreibung").Text);
                Xunit.Assert.True(Get<CheckBox>(form, "_chkAbfrage").Checked);
                Xunit.Assert.False(form.IsDirty);
                // IsDirty is set false before the using block disposes the form, so the form holds
                // no unsaved state at that point.
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// Every question raised by Ctrl+S is answered No. The two-line description is saved on a
        /// single PQL line: it follows ";~", and the line break between its lines is written as
        /// "#". The file keeps exactly two lines, and saving clears IsDirty.
        /// </summary>
        [Fact]
        public void EditedQueryIsSavedInThePqlFormat()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.No))
            {
                string file = WritePql();
                Call(form, "ReadFile", file);
                Get<ComboBox>(form, "_cbStatements").SelectedItem = "Ort";
                Get<TextBox>(form, "_txtBeschreibung").Text = "Orte" + Environment.NewLine + "zweite Zeile";

                Key(form, Keys.Control | Keys.S);

                string[] lines = File.ReadAllLines(file);
                Xunit.Assert.Equal(2, lines.Length);
                Xunit.Assert.Contains(";~Orte#zweite Zeile", lines[0]);
                Xunit.Assert.False(form.IsDirty);
            }
        }

        /// <summary>
        /// _btnAddQuery starts a new entry, and its name, description and statement are then typed
        /// into the form. Saving adds it to the combo box as a third item. It is written as
        /// name;statement;description, with the statement in upper case and its tokens spaced out,
        /// so "count(*)" becomes "COUNT ( * )".
        /// </summary>
        [Fact]
        public void AddedQueryIsKeptInTheFile()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.No))
            {
                string file = WritePql();
                Call(form, "ReadFile", file);

                Click(form, "_btnAddQuery");
                Get<ComboBox>(form, "_cbStatements").Text = "Alle";
                Get<TextBox>(form, "_txtBeschreibung").Text = "Alle Bilder";
                Get<TextBox>(form, "_txtUserInput").Text = "select count(*) from BILD";
                Click(form, "_btnSaveQuery");

                Xunit.Assert.Equal(3, Get<ComboBox>(form, "_cbStatements").Items.Count);
                Xunit.Assert.Contains("Alle;SELECT COUNT ( * ) FROM BILD;Alle Bilder", File.ReadAllLines(file));
            }
        }

        /// <summary>
        /// Generating the Ort query first asks for its parameter: ParameterEingabe turns on and
        /// lblParam1 shows the parameter's name. Return then runs the query. The generated text
        /// becomes an INSERT INTO MARKIERUNG statement, and Berlin's two pictures are marked.
        /// _btnClearMarks unmarks them, and the status bar count follows.
        /// </summary>
        [Fact]
        public void MarkingQueryWithATypedParameterMarksItsPictures()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.OK))
            {
                Call(form, "ReadFile", WritePql());
                Get<ComboBox>(form, "_cbStatements").SelectedItem = "Ort";
                Click(form, "_btnGenerate");
                Xunit.Assert.True(form.ParameterEingabe);
                Xunit.Assert.Equal("Ort", Get<Label>(form, "lblParam1").Text);

                Get<TextBox>(form, "txtParam1").Text = Berlin;
                Key(form, Keys.Return);

                Xunit.Assert.Contains("INSERT INTO MARKIERUNG", Get<TextBox>(form, "txtAnfrage").Text);
                Xunit.Assert.Equal(2, Mivenia32.AnzahlMakiert);
                Xunit.Assert.Contains("2 Bilder  markiert", Get<TextBox>(form, "_txtResult").Text);

                Click(form, "_btnClearMarks");

                Xunit.Assert.Equal(0, Mivenia32.AnzahlMakiert);
                Xunit.Assert.Equal("Markierte Bilder: 0", Get<ToolStripStatusLabel>(form, "_tsMarkiert").Text);
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// Each query typed on the Anfrage tab is turned into a marking statement by _btnGenerate.
        /// A plain select becomes an INSERT INTO MARKIERUNG. A query ending in XLOGDESC 1 ends with
        /// FETCH FIRST 1 ROWS ONLY. The expected patterns are regular expressions anchored at the
        /// start and at the end of the generated text.
        /// </summary>
        [Fact]
        public void MarkingQueryTextBecomesTheMarkingStatement()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.Yes))
            {
                Call(form, "ReadFile", WritePql());
                foreach (var (query, statement) in new[] {
                    ("select BildID from BILD_BERU bb where bb.bildid = BildID", "^INSERT INTO MARKIERUNG "),
                    ("select BildID from LOGBOOK log where log.bildid = BildID XLOGDESC 1;", " FETCH FIRST 1 ROWS ONLY$") })
                {
                    // The Anfrage tab is selected again on every pass, so both queries are typed
                    // and generated from the same tab.
                    Get<TabControl>(form, "tabQuery").SelectedTab = Get<TabPage>(form, "tabAnfrage");
                    Get<TextBox>(form, "_txtUserInput").Text = query;
                    Click(form, "_btnGenerate");
                    Xunit.Assert.Matches(statement, Get<TextBox>(form, "txtAnfrage").Text);
                }
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// Ctrl+Return runs the selected Jahre report. The first and last positions of "2020;2"
        /// must be equal, which means the row appears exactly once and the key press ran the report
        /// only once.
        /// </summary>
        [Fact]
        public void CtrlEnterRunsAReportOnce()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(DialogResult.OK))
            {
                Call(form, "ReadFile", WritePql());
                Get<ComboBox>(form, "_cbStatements").SelectedItem = "Jahre";

                Key(form, Keys.Control | Keys.Return);

                string result = Get<TextBox>(form, "_txtResult").Text;
                Xunit.Assert.Contains("2020;2", result);
                Xunit.Assert.Equal(result.IndexOf("2020;2"), result.LastIndexOf("2020;2"));
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// FindNode searches the Orte tree from its root for Paris, with the false argument passed
        /// as it stands. AddSelectedElementToParam then writes the node's text into a parameter
        /// box. On a fresh form that box is txtParam1.
        /// </summary>
        [Fact]
        public void TreePickGoesIntoTheLastUsedParameter()
        {
            using (DlgQuery form = Start())
            {
                TreeView orte = Get<TreeView>(form, "_tvOrte");
                Xunit.Assert.Equal("Orte", orte.Nodes[0].Text);
                TreeNode paris = Call(form, "FindNode", orte.Nodes[0], Paris, false) as TreeNode;

                Call(form, "AddSelectedElementToParam", paris.Text);

                Xunit.Assert.Equal(Paris, Get<TextBox>(form, "txtParam1").Text);
            }
        }

        /// <summary>
        /// _btnBereitstellen asks for a file name in DlgSaveName, answered here with QueryTest. All
        /// other dialogs get OK. Only the selected Jahre query is written, as one PQL line in
        /// QueryTest.pql under Io.MiveniaDocuments. The line starts with the query's name and ends
        /// with its description.
        /// </summary>
        [Fact]
        public void BereitstellenWritesOneLineForMiveniaClassic()
        {
            using (DlgQuery form = Start())
            using (new Dialogs(dialog =>
            {
                if (dialog is DlgSaveName)
                {
                    Get<TextBox>(dialog, "_txtName").Text = "QueryTest";
                    Get<Button>(dialog, "btnOK").PerformClick();
                }
                else
                    dialog.DialogResult = DialogResult.OK;
            }))
            {
                Call(form, "ReadFile", WritePql());
                Get<ComboBox>(form, "_cbStatements").SelectedItem = "Jahre";

                Click(form, "_btnBereitstellen");

                string file = Path.Combine(Io.MiveniaDocuments, "QueryTest.pql");
                string[] lines = File.ReadAllLines(file);
                Xunit.Assert.Single(lines);
                Xunit.Assert.StartsWith("Jahre;SELECT YEAR", lines[0]);
                Xunit.Assert.EndsWith(";Bilder pro Jahr", lines[0]);
                form.IsDirty = false;
            }
        }

        /// <summary>
        /// Berlin is moved under Land through Mivenia32 directly, so the place tree has changed
        /// before the form closes. CloseApplication returns true and asks about a reorganisation;
        /// answered Yes, it runs one. Afterwards NeedsReorganisation is false and Land counts 3
        /// pictures.
        /// </summary>
        [Fact]
        public void ExitOffersTheReorganisationAfterATreeChange()
        {
            using (DlgQuery form = Start())
            using (var dialogs = new Dialogs(DialogResult.Yes))
            {
                Xunit.Assert.True(Mivenia32.KnotenVerschieben(Mivenia32.DbFunktion.Orte, Berlin, Land));

                Xunit.Assert.True((bool) Call(form, "CloseApplication"));

                Xunit.Assert.Contains("Reorganisation", dialogs.All);
                Xunit.Assert.False(Mivenia32.NeedsReorganisation());
                Xunit.Assert.Equal(3, Mivenia32.GetAnzahlBilderZuBegriff(BegriffsTyp.Ort, Land, "1000", "3000"));
            }
        }
    }
}
