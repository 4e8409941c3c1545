using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using System.Net.NetworkInformation;

using mivenia;

namespace lorneRa
{
    /// <summary>
    /// Main window: logs in, edits named queries kept in a .pql file, turns a query into a marking
    /// INSERT, fills in $1 to $9, runs it and shows the marked count.
    /// </summary>
    public class dlgQuery : Form
    {
        /// <summary>
        /// Both maps are keyed by query name and must always hold the same keys.
        /// </summary>
        private Dictionary<string, string> _mapSQLStatements;
        private Dictionary<string, string> _mapDescriptions;

        /// <summary>
        /// Starts true to match the designer, which adds tabParameter, so the first assignment of
        /// false in dlgQuery_Load actually removes it.
        /// </summary>
        private bool _ParameterEingabe = true;
        private bool _saveNewFile;

        private string _fileName = "";
        private bool _isDirty = false;

        private string _user = "";
        private string _pass = "";

        private bool _bAuthenticated = false;
        private bool _isOnline = false;
        private bool _bMarkierungenBeibehalten = false;

        /// <summary>
        /// The generated INSERT statement with any $n placeholders still in place, before
        /// ConvertSQL.
        /// </summary>
        private string _miveniaAnfrage = "";

        public dlgQuery()
        {
            InitializeComponent();

            Load += new EventHandler(dlgQuery_Load);
            Closing += new CancelEventHandler(dlgQuery_Closing);

            _mapSQLStatements = new Dictionary<string, string>();
            _mapDescriptions = new Dictionary<string, string>();
        }

        #region Private events

        void dlgQuery_Closing(object sender, CancelEventArgs e)
        {
            if (IsDirty)
            {
                if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie lorneRa dennoch beenden?", "lorneRa beenden?",
                    MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        void dlgQuery_Load(object sender, EventArgs e)
        {
            ApplyToolTipps();
            // Lets the form receive Escape and F1 before the focused control does.
            KeyPreview = true;
            KeyDown += new KeyEventHandler(dlgQuery_KeyDown);
            DialogResult rc = DialogResult.OK;
            bool bCancel = false;
            // Only Authenticate sets _bAuthenticated. The dialog is shown again after every failed
            // attempt until login succeeds or the dialog returns Cancel.
            while (!_bAuthenticated)
            {
                dlgAuthentication dlg = new dlgAuthentication(this);
                rc = dlg.ShowDialog();
                if (!_bAuthenticated)
                {
                    if (rc == DialogResult.Cancel)
                    {
                        bCancel = true;
                        break;
                    }
                }
            }
            if (bCancel) Application.Exit();

            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            ShowMarked();
            ParameterEingabe = false;
            txtAnfrage.Text = "Anfrage muss noch generiert werden";
            _cbStatements.Focus();
        }

        void dlgQuery_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (IsDirty)
                {
                    if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie lorneRa dennoch beenden?", "lorneRa beenden?",
                        MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                Application.Exit();
            }

            if (e.KeyCode == Keys.F1)
            {
                dlgQuery.ShowOnlineHelp("lorneRa.htm");
            }    
        }
        
        private void ApplyToolTipps()
        {
            ToolTip tooltip = new ToolTip();
            tooltip.ShowAlways = true;
            tooltip.SetToolTip(_btnOpenFile, "Datei mit Datenbankabfragen öffnen");
            tooltip.SetToolTip(_btnClearSQL, "Aktuell angezeigte Abfrage löschen");
            tooltip.SetToolTip(_btnSaveQuery, "Datenbankabfrage speichern");
            tooltip.SetToolTip(_btnGenerate, "Zugriff generieren");
            tooltip.SetToolTip(_btnParameterEinsetzen, "Parameter in die Datenbankabfrage einsetzen");
            tooltip.SetToolTip(_btnExecute, "Datenbankabfrage ausführen");
            tooltip.SetToolTip(_bntCopy, "Datenbankabfrage als SQL in die Zwischenablage kopieren");
            tooltip.SetToolTip(_btnRefreshMarked, "Anzeige aktualisieren");
            tooltip.SetToolTip(_btnAbout, "Hilfe zu mivenia Query");
        }

        /// <summary>
        /// Call back for network availability.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(
            object sender,
            NetworkAvailabilityEventArgs e)
        {
            // Starts false and changes only when an availability event arrives. The value is
            // passed to the about box.
            IsOnline = e.IsAvailable;
        }
        /// <summary>
        /// Show the specified topic in the help system.
        /// </summary>
        /// <param name="Topic">
        /// The topic to show.
        /// </param>
        public static void ShowOnlineHelp(string Topic)
        {
            string workDir =
                Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // The help file is looked for one folder above the folder of the executing assembly.
            string helpFile = workDir + @"\..\mivenia.chm";

            Help.ShowHelp(null, helpFile, default(HelpNavigator), Topic);
        }
        #endregion

        #region Public properties/Methods

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; SetCaption(); }
        }

        public bool ParameterEingabe
        {
            get { return (_ParameterEingabe); }
            set
            {
                // Only a real change acts, so the tab is never removed or inserted twice. Index 1
                // places it between Abfrage and Ausführen.
                if (_ParameterEingabe != value)
                {
                    _ParameterEingabe = value;
                    if (!_ParameterEingabe)
                    {
                        HideParams();
                        tabQuery.TabPages.Remove(tabParameter);
                    }
                    else
                    {
                        tabQuery.TabPages.Insert(1, tabParameter);
                    }
                }
            }
        }

        public string CurrentFileName
        {
            get { return _fileName; }
            set { _fileName = value; SetCaption(); }
        }
        
        private bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }
        #endregion

        #region Authentication
        /// <summary>
        /// Authenticate against mivenia database.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            _user = user;
            _pass = pass;
            // Cleared first so that a failed or refused attempt leaves the form unauthenticated.
            _bAuthenticated = false;
            if (_user.Length > 0 && _pass.Length > 0)
            {
                try
                {
                    int rc = mivenia32.ConnectToDB(_user, _pass);
                    // A return value of 0 means success. Any other value is reported as wrong
                    // credentials.
                    if (rc == 0)
                    {
                        _bAuthenticated = true;
                    }
                    else
                    {
                        MessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch (Exception ex)
                {
                    // Shows the inner exception's message when there is one, then rethrows to the
                    // caller.
                    MessageBox.Show((ex.InnerException ?? ex).Message);
                    throw;
                }
            }
            else
            {
                MessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.", "mivenia Anmeldung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region GUI - events
        private void btnAbout_Click(object sender, EventArgs e)
        {
            DlgAboutBox aboutbox = new DlgAboutBox(IsOnline);
            aboutbox.ShowDialog();
        }

        private void _btnRefresgMarked_Click(object sender, EventArgs e)
        {
            ShowMarked();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            _bMarkierungenBeibehalten = checkBox1.Checked;
        }
        #endregion

        #region Edit-UI-events/methods

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            if (IsDirty)
            {
                // Answering Yes cancels the open so the user can save first. Answering No discards
                // the unsaved changes.
                if (MessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie zuvor speichern?", "Ungespeicherte Daten", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return;
                }
            }
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "PQL-Dateien|*.pql";
            fd.Title = "Datei öffnen...";
            int rc = 0;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                CurrentFileName = fd.FileName;
                rc = Readfile(CurrentFileName);
                if (rc > 0)
                {
                    MessageBox.Show("Es wurden " + rc.ToString() + " Abfragen gelesen", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The list is sorted, so Items[0] is the alphabetically first name.
                    _cbStatements.Text = _cbStatements.Items[0].ToString();
                    // Filling the fields marks the form dirty, so the flag is cleared last.
                    IsDirty = false;
                }
            }
        }

        private void _cbStatements_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every list item must have entries in both maps, otherwise the indexer throws.
            _txtUserInput.Text = _mapSQLStatements[_cbStatements.Text];
            _txtBeschreibung.Text = _mapDescriptions[_cbStatements.Text];
            HideParams();
        }

        #endregion

        #region Generate/Execute-UI-events/methods

        private void txtAnfrage_TextChanged(object sender, EventArgs e)
        {
            // This must match the placeholder text set in dlgQuery_Load and
            // _txtUserInput_TextChanged. The parameter prompt does not match, so Execute stays
            // enabled for it and _btnExecute_Click rejects it instead.
            if (txtAnfrage.Text.Length == 0 || txtAnfrage.Text.StartsWith("Anfrage muss noch generiert werden"))
            {
                _bntCopy.Enabled = false;
                _btnExecute.Enabled = false;
            }
            else
            {
                _bntCopy.Enabled = true;
                _btnExecute.Enabled = true;
            }
        }

        private void _btnGenerate_Click(object sender, EventArgs e)
        {
            GenerateSQL();
        }

        private void _btnSaveQuery_Click(object sender, EventArgs e)
        {
            if (_cbStatements.Text.Length == 0)
            {
                MessageBox.Show(this, "Es muss eine Bezeichnung für den Zugriff angegeben werden", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (_txtBeschreibung.Text.Length == 0)
            {
                MessageBox.Show(this, "Es muss eine Beschreibung für den Zugriff angegeben werden", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (_txtUserInput.Text.Length == 0)
            {
                MessageBox.Show(this, "Es muss ein SQL-Statement eingegeben werden", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // An existing name is overwritten with the new SQL and description.
            _mapSQLStatements[_cbStatements.Text] = _txtUserInput.Text;
            _mapDescriptions[_cbStatements.Text] = _txtBeschreibung.Text;
            if (!_cbStatements.Items.Contains(_cbStatements.Text))
            {
                _cbStatements.Items.Add(_cbStatements.Text);
                _cbStatements.Text = "";
            }
            _txtUserInput.Text = "";
            _cbStatements.Text = "";
            _txtBeschreibung.Text = "";
            HideParams();
            ParameterEingabe = false;
            // Runs last because clearing the fields above sets IsDirty, and a completed write
            // clears it again.
            WriteFile();
        }

        private void _btnClearSQL_Click(object sender, EventArgs e)
        {
            if (_mapSQLStatements.ContainsKey(_cbStatements.Text))
            {
                _mapSQLStatements.Remove(_cbStatements.Text);
            }
            if (_mapDescriptions.ContainsKey(_cbStatements.Text))
            {
                _mapDescriptions.Remove(_cbStatements.Text);
            }
            _txtUserInput.Text = "";
            _txtBeschreibung.Text = "";
            _cbStatements.Items.Remove(_cbStatements.Text);
            if (_cbStatements.Items.Count > 0)
            {
                _cbStatements.Text = _cbStatements.Items[0].ToString();
            }
            else
            {
                _cbStatements.Text = "";
            }
            HideParams();
            ParameterEingabe = false;
            // Removal only changes memory; the file is rewritten on the next save.
            IsDirty = true;
        }

        private void _btnParameterEinsetzen_Click(object sender, EventArgs e)
        {
            // Substitution always starts from the stored statement, so repeated clicks never build
            // on earlier replacements. Only visible fields are replaced, which means only the
            // placeholders GenerateSQL found. The result does not pass through ConvertSQL.
            string tmp = _miveniaAnfrage;

            if (txtParam1.Visible)
            {
                tmp = tmp.Replace("$1", txtParam1.Text);
            }
            if (txtParam2.Visible)
            {
                tmp = tmp.Replace("$2", txtParam2.Text);
            }
            if (txtParam3.Visible)
            {
                tmp = tmp.Replace("$3", txtParam3.Text);
            }
            if (txtParam4.Visible)
            {
                tmp = tmp.Replace("$4", txtParam4.Text);
            }
            if (txtParam5.Visible)
            {
                tmp = tmp.Replace("$5", txtParam5.Text);
            }
            if (txtParam6.Visible)
            {
                tmp = tmp.Replace("$6", txtParam6.Text);
            }
            if (txtParam7.Visible)
            {
                tmp = tmp.Replace("$7", txtParam7.Text);
            }
            if (txtParam8.Visible)
            {
                tmp = tmp.Replace("$8", txtParam8.Text);
            }
            if (txtParam9.Visible)
            {
                tmp = tmp.Replace("$9", txtParam9.Text);
            }
            // Setting the text raises txtAnfrage_TextChanged, which enables Execute and Copy.
            txtAnfrage.Text = tmp.Replace("  "," ");
            tabQuery.SelectedTab = tabGenerat;
        }

        private void ParamsChanged()
        {
            // _btnExecute_Click recognises this message by its "Es müssen" prefix, so the two
            // texts must stay in step.
            txtAnfrage.Text = "Es müssen Parameter eingegeben und eingesetzt werden!";
        }  
        private void txtParam1_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam2_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam3_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam4_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam5_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam6_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam7_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam8_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void txtParam9_TextChanged(object sender, EventArgs e)
        {
            ParamsChanged();
        }
        private void _btnExecute_Click(object sender, EventArgs e)
        {
            if (txtAnfrage.Text.Length == 0)
            {
                MessageBox.Show(this, "Es muss erst eine Anfrage generiert werden!", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (txtAnfrage.Text.StartsWith("Es müssen"))
            {
                MessageBox.Show(this, "Es müssen noch Parameter eingegeben und eingesetzt werden!", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            long lRecCnt = 0;
            // Unless "Bestehende Markierungen beibehalten" is checked, all existing marks are
            // removed before the query runs, whether or not the query then succeeds.
            if (!_bMarkierungenBeibehalten)
            {
                mivenia32.MarkierungenEntfernen();
            }
            if (mivenia32.Query(txtAnfrage.Text,ref lRecCnt))
            {
                MessageBox.Show(this, "Es wurden " +lRecCnt.ToString() + " Bilder  markiert.", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ShowMarked();
            }
            else
            {
                MessageBox.Show(this, "Die Anfrage ist fehlerhaft!", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bntCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Clipboard calls can throw when another process holds the clipboard, and such a
                // failure is ignored.
                Clipboard.Clear();
                Clipboard.SetText(txtAnfrage.Text);
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        private void _txtUserInput_TextChanged(object sender, EventArgs e)
        {
            txtAnfrage.Text = "Anfrage muss noch generiert werden";
            // Any edit invalidates the generated statement. The edit buttons are enabled only
            // while there is SQL text.
            if (_txtUserInput.Text.Length == 0)
            {
                _btnSaveQuery.Enabled = false;
                _btnGenerate.Enabled = false;
                _btnClearSQL.Enabled = false;
            }
            else
            {
                _btnSaveQuery.Enabled = true;
                _btnGenerate.Enabled = true;
                _btnClearSQL.Enabled = true;
            }
            IsDirty = true;
        }

        private void GenerateSQL()
        {
            if (_txtUserInput.Text.Length == 0)
            {
                MessageBox.Show(this,"Es wurde noch keine Abfrage eingegeben!","lorneRa",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                return;
            }
            string tmp = _txtUserInput.Text.Replace(';', ' ');
            tmp = tmp.Replace(Environment.NewLine, " ");
            // A single pass only halves runs of spaces: four spaces become two.
            tmp = tmp.Replace("  ", " ");
            // The first "where" anywhere in the text, in any case, splits the table list from the
            // condition.
            int wherepos = tmp.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);
            if (wherepos == -1)
            {
                MessageBox.Show(this, "Es wurde keine WHERE Bedingung angegeben","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!tmp.StartsWith("select BildID from", StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show(this, @"Jede Anfrage muss beginnen mit: select BildID from ","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string main = tmp.Substring(0, wherepos).ToUpper().Trim();

            // After Trim and ToUpper, main starts with "SELECT BILDID FROM". Those 18 characters
            // plus the following space are 19, so this leaves only the table list. Example:
            // "select BildID from BILD b where BildID = $1" gives "BILD B".
            main = main.Substring(19);
            // Skips the five letters of "where" plus one space, so the same example leaves "BildID
            // = $1".
            string where = tmp.Substring(wherepos+6);

            // This check and the rename below are case-sensitive. Only the exact spelling BildID
            // is rewritten to xbild.id, and a condition naming only "bildid" is rejected.
            if (!where.Contains("BildID"))
            {
                MessageBox.Show(this, "In jder WHERE Bedingung muss nach BildID gesucht werden!","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            where = where.Replace("BildID","xbild.id");

            // The statement inserts (user id, picture id) pairs into MARKIERUNG for the USER row
            // whose login equals the SQL USER value. The user's own tables follow "BILD xbild", so
            // their aliases must differ from xuser and xbild.
            _miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, " + main + " WHERE xuser.login=user AND " + where;

            // Reset before scanning so fields and the Parameter tab from an earlier generation
            // disappear. Each match below sets it back to true.
            ParameterEingabe = false;
            HideParams();

            // Placeholders are matched as plain text, so "$10" also contains "$1" and shows field
            // 1.
            if (_miveniaAnfrage.Contains("$1"))
            {
                lblParam1.Visible = true;
                txtParam1.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$2"))
            {
                lblParam2.Visible = true;
                txtParam2.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$3"))
            {
                lblParam3.Visible = true;
                txtParam3.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$4"))
            {
                lblParam4.Visible = true;
                txtParam4.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$5"))
            {
                lblParam5.Visible = true;
                txtParam5.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$6"))
            {
                lblParam6.Visible = true;
                txtParam6.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$7"))
            {
                lblParam7.Visible = true;
                txtParam7.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$8"))
            {
                lblParam8.Visible = true;
                txtParam8.Visible = true;
                ParameterEingabe = true;
            }
            if (_miveniaAnfrage.Contains("$9"))
            {
                lblParam9.Visible = true;
                txtParam9.Visible = true;
                ParameterEingabe = true;
            }
            // With placeholders, _miveniaAnfrage stays raw and only _btnParameterEinsetzen_Click
            // produces the final text. Without them, the ConvertSQL output is shown at once.
            if (ParameterEingabe)
            {
                txtAnfrage.Text = "Es müssen Parameter eingegeben und eingesetzt werden!";
                tabQuery.SelectedTab = tabParameter;
                _btnParameterEinsetzen.Visible = true;
            }
            else
            {
                txtAnfrage.Text = ConvertSQL(_miveniaAnfrage);
                tabQuery.SelectedTab = tabGenerat;
            }
        }

        /// <summary>
        /// Only the exact lowercase spellings are upper-cased, wherever they occur in the text.
        /// </summary>
        private string ConvertSQL(string Query)
        {
            string q = Query.Trim();
            q = q.Replace("  ", " ");
            q = q.Replace("select", "SELECT");
            q = q.Replace("from", "FROM");
            q = q.Replace("where", "WHERE");
            q = q.Replace("and", "AND");
            q = q.Replace("or", "OR");
            return (q);
        }
        private void HideParams()
        {
            lblParam1.Visible = false;
            txtParam1.Visible = false;
            lblParam2.Visible = false;
            txtParam2.Visible = false;
            lblParam3.Visible = false;
            txtParam3.Visible = false;
            lblParam4.Visible = false;
            txtParam4.Visible = false;
            lblParam5.Visible = false;
            txtParam5.Visible = false;
            lblParam6.Visible = false;
            txtParam6.Visible = false;
            lblParam7.Visible = false;
            txtParam7.Visible = false;
            lblParam8.Visible = false;
            txtParam8.Visible = false;
            lblParam9.Visible = false;
            txtParam9.Visible = false;
        }

        private void ShowMarked()
        {
            _lblAktuellMarkiert.Text = "Aktuell markiert: " + mivenia32.AnzahlMakierung + " Bilder";
        }

        private void SetCaption()
        {
            if (IsDirty)
            {
                // The '*' marks unsaved changes. With no file chosen yet, only the prefix is
                // shown.
                Text = "lorneRa * - " +Path.GetFileName(_fileName);
            }
            else
            {
                Text = "lorneRa - " + Path.GetFileName(_fileName);
            }
        }

        private void WriteFile()
        {
            // While "Speichern unter..." is checked, every save asks for a file name.
            if (CurrentFileName.Length == 0 || _saveNewFile)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "PQL-Dateien|*.pql";
                dlg.Title = "Datei wählen";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    CurrentFileName = dlg.FileName;
                }
                else
                {
                    // Cancelling keeps IsDirty true, since it is cleared only after a completed
                    // write.
                    return;
                }

            }
            // FileMode.Create truncates, so the file always holds the complete current set of
            // queries, one per line as "name;sql;description".
            using (var file_stream = new FileStream(CurrentFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                using (var writer = new StreamWriter(file_stream))
                {
                    string line = "";
                    foreach(string key in _mapSQLStatements.Keys)
                    {
                        // The description lookup relies on both maps holding the same keys;
                        // saving, clearing and reading update them together. The name itself is
                        // written without flattening.
                        line = key + ";" + FlatString(_mapSQLStatements[key]) + ";" + FlatString(_mapDescriptions[key]);
                        writer.WriteLine(line);
                    }
                }
            }
            IsDirty = false;
        }
        /// <summary>
        /// Line breaks become '#' and semicolons are dropped so a text fits one field of one line.
        /// Example: "a\r\nb;c" becomes "a#bc".
        /// </summary>
        private string FlatString(string v)
        {
            string rc = v.Replace(Environment.NewLine, @"#");
            rc = rc.Trim();
            rc = rc.Replace("  ", " ");
            rc = rc.Replace(";", "");
            return (rc);
        }
        private int Readfile(string name)
        {
            // Everything is cleared before reading, so opening a file replaces the current queries
            // rather than merging with them.
            _mapDescriptions.Clear();
            _mapSQLStatements.Clear();
            _cbStatements.Items.Clear();

            int anzq = 0;
            string line = "";
            using (var file_stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (var reader = new StreamReader(file_stream))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line needs at least three ';'-separated fields: name, flattened SQL
                        // and flattened description. A repeated name overwrites its map entries
                        // but is added to the list and counted again.
                        line = line.Trim();
                        string[] parts = line.Split(';');
                        _mapSQLStatements[parts[0]] = UnFlatString(parts[1]);
                        _mapDescriptions[parts[0]] = UnFlatString(parts[2]);
                        _cbStatements.Items.Add(parts[0]);
                        anzq++;
                    }
                }
            }
            return (anzq);
        }
        private string UnFlatString(string v)
        {
            // Reverses FlatString except for the removed semicolons. A '#' typed by the user also
            // comes back as a line break.
            string rc = v.Replace(@"#", Environment.NewLine);
            rc = rc.Trim();
            rc = rc.Replace("  ", " ");
            return (rc);
        }

        private void _chkBoxNewFile_CheckedChanged(object sender, EventArgs e)
        {
            _saveNewFile = _chkBoxNewFile.Checked;
        }

        private void _txtBeschreibung_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private TextBox _txtUserInput;
        private TextBox txtAnfrage;
        private PictureBox _btnAbout;
        private CheckBox checkBox1;
        private Label _lblAktuellMarkiert;
        private TabControl tabQuery;
        private TabPage tabAnfrage;
        private TabPage tabParameter;
        private TabPage tabGenerat;
        private PictureBox _btnRefreshMarked;
        private TextBox txtParam1;
        private Label lblParam1;
        private Label lblParam2;
        private TextBox txtParam2;
        private Label lblParam3;
        private TextBox txtParam3;
        private Label lblParam4;
        private TextBox txtParam4;
        private Label lblParam9;
        private TextBox txtParam9;
        private Label lblParam8;
        private TextBox txtParam8;
        private Label lblParam7;
        private TextBox txtParam7;
        private Label lblParam6;
        private TextBox txtParam6;
        private Label lblParam5;
        private TextBox txtParam5;
        private PictureBox _bntCopy;
        private ComboBox _cbStatements;
        private Label label1;
        private Label label3;
        private TextBox _txtBeschreibung;
        private Label label2;
        private SaveFileDialog saveFileDialog1;
        private Button _btnGenerate;
        private Button _btnSaveQuery;
        private Button _btnClearSQL;
        private Button _btnOpenFile;
        private Button _btnParameterEinsetzen;
        private Button _btnExecute;
        private CheckBox _chkBoxNewFile;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(dlgQuery));
            _txtUserInput = new TextBox();
            txtAnfrage = new TextBox();
            checkBox1 = new CheckBox();
            _lblAktuellMarkiert = new Label();
            tabQuery = new TabControl();
            tabAnfrage = new TabPage();
            _btnOpenFile = new Button();
            _btnClearSQL = new Button();
            _btnGenerate = new Button();
            _btnSaveQuery = new Button();
            label3 = new Label();
            _txtBeschreibung = new TextBox();
            label2 = new Label();
            label1 = new Label();
            _cbStatements = new ComboBox();
            tabParameter = new TabPage();
            _btnParameterEinsetzen = new Button();
            lblParam9 = new Label();
            txtParam9 = new TextBox();
            lblParam8 = new Label();
            txtParam8 = new TextBox();
            lblParam7 = new Label();
            txtParam7 = new TextBox();
            lblParam6 = new Label();
            txtParam6 = new TextBox();
            lblParam5 = new Label();
            txtParam5 = new TextBox();
            lblParam4 = new Label();
            txtParam4 = new TextBox();
            lblParam3 = new Label();
            txtParam3 = new TextBox();
            lblParam2 = new Label();
            txtParam2 = new TextBox();
            lblParam1 = new Label();
            txtParam1 = new TextBox();
            tabGenerat = new TabPage();
            _btnExecute = new Button();
            _bntCopy = new PictureBox();
            saveFileDialog1 = new SaveFileDialog();
            _btnRefreshMarked = new PictureBox();
            _btnAbout = new PictureBox();
            _chkBoxNewFile = new CheckBox();
            tabQuery.SuspendLayout();
            tabAnfrage.SuspendLayout();
            tabParameter.SuspendLayout();
            tabGenerat.SuspendLayout();
            ((ISupportInitialize)(_bntCopy)).BeginInit();
            ((ISupportInitialize)(_btnRefreshMarked)).BeginInit();
            ((ISupportInitialize)(_btnAbout)).BeginInit();
            SuspendLayout();
            // 
            // _txtUserInput
            // 
            _txtUserInput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtUserInput.Location = new Point(91, 105);
            _txtUserInput.Multiline = true;
            _txtUserInput.Name = "_txtUserInput";
            _txtUserInput.Size = new Size(379, 150);
            _txtUserInput.TabIndex = 3;
            _txtUserInput.TextChanged += new EventHandler(_txtUserInput_TextChanged);
            // 
            // txtAnfrage
            // 
            txtAnfrage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtAnfrage.BackColor = Color.White;
            txtAnfrage.BorderStyle = BorderStyle.None;
            txtAnfrage.Enabled = false;
            txtAnfrage.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            txtAnfrage.Location = new Point(16, 41);
            txtAnfrage.Multiline = true;
            txtAnfrage.Name = "txtAnfrage";
            txtAnfrage.Size = new Size(454, 210);
            txtAnfrage.TabIndex = 4;
            txtAnfrage.TextChanged += new EventHandler(txtAnfrage_TextChanged);
            // 
            // checkBox1
            // 
            checkBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(16, 264);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(209, 17);
            checkBox1.TabIndex = 1;
            checkBox1.Text = "Bestehende Markierungen beibehalten";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // 
            // _lblAktuellMarkiert
            // 
            _lblAktuellMarkiert.AutoSize = true;
            _lblAktuellMarkiert.Location = new Point(34, 14);
            _lblAktuellMarkiert.Name = "_lblAktuellMarkiert";
            _lblAktuellMarkiert.Size = new Size(119, 13);
            _lblAktuellMarkiert.TabIndex = 36;
            _lblAktuellMarkiert.Text = "aktuell markiert: 0 Bilder";
            // 
            // tabQuery
            // 
            tabQuery.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabQuery.Controls.Add(tabAnfrage);
            tabQuery.Controls.Add(tabParameter);
            tabQuery.Controls.Add(tabGenerat);
            tabQuery.Location = new Point(12, 39);
            tabQuery.Name = "tabQuery";
            tabQuery.SelectedIndex = 0;
            tabQuery.Size = new Size(493, 315);
            tabQuery.TabIndex = 39;
            // 
            // tabAnfrage
            // 
            tabAnfrage.Controls.Add(_chkBoxNewFile);
            tabAnfrage.Controls.Add(_btnOpenFile);
            tabAnfrage.Controls.Add(_btnClearSQL);
            tabAnfrage.Controls.Add(_btnGenerate);
            tabAnfrage.Controls.Add(_btnSaveQuery);
            tabAnfrage.Controls.Add(label3);
            tabAnfrage.Controls.Add(_txtBeschreibung);
            tabAnfrage.Controls.Add(label2);
            tabAnfrage.Controls.Add(label1);
            tabAnfrage.Controls.Add(_cbStatements);
            tabAnfrage.Controls.Add(_txtUserInput);
            tabAnfrage.Location = new Point(4, 22);
            tabAnfrage.Name = "tabAnfrage";
            tabAnfrage.Padding = new Padding(3);
            tabAnfrage.Size = new Size(485, 289);
            tabAnfrage.TabIndex = 0;
            tabAnfrage.Text = "Abfrage";
            tabAnfrage.UseVisualStyleBackColor = true;
            // 
            // _btnOpenFile
            // 
            _btnOpenFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnOpenFile.Image = Properties.Resources.openfolderHS;
            _btnOpenFile.Location = new Point(444, 13);
            _btnOpenFile.Name = "_btnOpenFile";
            _btnOpenFile.Size = new Size(26, 23);
            _btnOpenFile.TabIndex = 54;
            _btnOpenFile.UseVisualStyleBackColor = true;
            _btnOpenFile.Click += new EventHandler(buttonOpenFile_Click);
            // 
            // _btnClearSQL
            // 
            _btnClearSQL.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnClearSQL.Enabled = false;
            _btnClearSQL.Image = Properties.Resources.DeleteHS;
            _btnClearSQL.Location = new Point(91, 260);
            _btnClearSQL.Name = "_btnClearSQL";
            _btnClearSQL.Size = new Size(26, 23);
            _btnClearSQL.TabIndex = 53;
            _btnClearSQL.UseVisualStyleBackColor = true;
            _btnClearSQL.Click += new EventHandler(_btnClearSQL_Click);
            // 
            // _btnGenerate
            // 
            _btnGenerate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnGenerate.Enabled = false;
            _btnGenerate.Image = Properties.Resources.FillRightHS;
            _btnGenerate.Location = new Point(444, 260);
            _btnGenerate.Name = "_btnGenerate";
            _btnGenerate.Size = new Size(26, 23);
            _btnGenerate.TabIndex = 52;
            _btnGenerate.UseVisualStyleBackColor = true;
            _btnGenerate.Click += new EventHandler(_btnGenerate_Click);
            // 
            // _btnSaveQuery
            // 
            _btnSaveQuery.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnSaveQuery.Enabled = false;
            _btnSaveQuery.Image = Properties.Resources.saveHS;
            _btnSaveQuery.Location = new Point(123, 260);
            _btnSaveQuery.Name = "_btnSaveQuery";
            _btnSaveQuery.Size = new Size(26, 23);
            _btnSaveQuery.TabIndex = 51;
            _btnSaveQuery.UseVisualStyleBackColor = true;
            _btnSaveQuery.Click += new EventHandler(_btnSaveQuery_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(16, 104);
            label3.Name = "label3";
            label3.Size = new Size(28, 13);
            label3.TabIndex = 49;
            label3.Text = "SQL";
            // 
            // _txtBeschreibung
            // 
            _txtBeschreibung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtBeschreibung.Location = new Point(91, 44);
            _txtBeschreibung.Multiline = true;
            _txtBeschreibung.Name = "_txtBeschreibung";
            _txtBeschreibung.Size = new Size(379, 53);
            _txtBeschreibung.TabIndex = 2;
            _txtBeschreibung.TextChanged += new EventHandler(_txtBeschreibung_TextChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(16, 45);
            label2.Name = "label2";
            label2.Size = new Size(72, 13);
            label2.TabIndex = 47;
            label2.Text = "Beschreibung";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 19);
            label1.Name = "label1";
            label1.Size = new Size(69, 13);
            label1.TabIndex = 45;
            label1.Text = "Bezeichnung";
            // 
            // _cbStatements
            // 
            _cbStatements.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _cbStatements.FormattingEnabled = true;
            _cbStatements.Location = new Point(91, 15);
            _cbStatements.Name = "_cbStatements";
            _cbStatements.Size = new Size(347, 21);
            _cbStatements.Sorted = true;
            _cbStatements.TabIndex = 1;
            _cbStatements.SelectedIndexChanged += new EventHandler(_cbStatements_SelectedIndexChanged);
            // 
            // tabParameter
            // 
            tabParameter.Controls.Add(_btnParameterEinsetzen);
            tabParameter.Controls.Add(lblParam9);
            tabParameter.Controls.Add(txtParam9);
            tabParameter.Controls.Add(lblParam8);
            tabParameter.Controls.Add(txtParam8);
            tabParameter.Controls.Add(lblParam7);
            tabParameter.Controls.Add(txtParam7);
            tabParameter.Controls.Add(lblParam6);
            tabParameter.Controls.Add(txtParam6);
            tabParameter.Controls.Add(lblParam5);
            tabParameter.Controls.Add(txtParam5);
            tabParameter.Controls.Add(lblParam4);
            tabParameter.Controls.Add(txtParam4);
            tabParameter.Controls.Add(lblParam3);
            tabParameter.Controls.Add(txtParam3);
            tabParameter.Controls.Add(lblParam2);
            tabParameter.Controls.Add(txtParam2);
            tabParameter.Controls.Add(lblParam1);
            tabParameter.Controls.Add(txtParam1);
            tabParameter.Location = new Point(4, 22);
            tabParameter.Name = "tabParameter";
            tabParameter.Padding = new Padding(5);
            tabParameter.Size = new Size(485, 289);
            tabParameter.TabIndex = 1;
            tabParameter.Text = "Parameter";
            tabParameter.UseVisualStyleBackColor = true;
            // 
            // _btnParameterEinsetzen
            // 
            _btnParameterEinsetzen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnParameterEinsetzen.Image = Properties.Resources.FillRightHS;
            _btnParameterEinsetzen.Location = new Point(444, 260);
            _btnParameterEinsetzen.Name = "_btnParameterEinsetzen";
            _btnParameterEinsetzen.Size = new Size(26, 23);
            _btnParameterEinsetzen.TabIndex = 53;
            _btnParameterEinsetzen.UseVisualStyleBackColor = true;
            _btnParameterEinsetzen.Click += new EventHandler(_btnParameterEinsetzen_Click);
            // 
            // lblParam9
            // 
            lblParam9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam9.AutoSize = true;
            lblParam9.Location = new Point(8, 237);
            lblParam9.Name = "lblParam9";
            lblParam9.Padding = new Padding(1);
            lblParam9.Size = new Size(21, 15);
            lblParam9.TabIndex = 17;
            lblParam9.Text = "$9";
            lblParam9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam9
            // 
            txtParam9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam9.Location = new Point(35, 234);
            txtParam9.Name = "txtParam9";
            txtParam9.Size = new Size(435, 20);
            txtParam9.TabIndex = 9;
            txtParam9.TextChanged += new EventHandler(txtParam9_TextChanged);
            // 
            // lblParam8
            // 
            lblParam8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam8.AutoSize = true;
            lblParam8.Location = new Point(8, 209);
            lblParam8.Name = "lblParam8";
            lblParam8.Padding = new Padding(1);
            lblParam8.Size = new Size(21, 15);
            lblParam8.TabIndex = 15;
            lblParam8.Text = "$8";
            lblParam8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam8
            // 
            txtParam8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam8.Location = new Point(35, 206);
            txtParam8.Name = "txtParam8";
            txtParam8.Size = new Size(435, 20);
            txtParam8.TabIndex = 8;
            txtParam8.TextChanged += new EventHandler(txtParam8_TextChanged);
            // 
            // lblParam7
            // 
            lblParam7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam7.AutoSize = true;
            lblParam7.Location = new Point(8, 181);
            lblParam7.Name = "lblParam7";
            lblParam7.Padding = new Padding(1);
            lblParam7.Size = new Size(21, 15);
            lblParam7.TabIndex = 13;
            lblParam7.Text = "$7";
            lblParam7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam7
            // 
            txtParam7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam7.Location = new Point(35, 178);
            txtParam7.Name = "txtParam7";
            txtParam7.Size = new Size(435, 20);
            txtParam7.TabIndex = 7;
            txtParam7.TextChanged += new EventHandler(txtParam7_TextChanged);
            // 
            // lblParam6
            // 
            lblParam6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam6.AutoSize = true;
            lblParam6.Location = new Point(8, 153);
            lblParam6.Name = "lblParam6";
            lblParam6.Padding = new Padding(1);
            lblParam6.Size = new Size(21, 15);
            lblParam6.TabIndex = 11;
            lblParam6.Text = "$6";
            lblParam6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam6
            // 
            txtParam6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam6.Location = new Point(35, 150);
            txtParam6.Name = "txtParam6";
            txtParam6.Size = new Size(435, 20);
            txtParam6.TabIndex = 6;
            txtParam6.TextChanged += new EventHandler(txtParam6_TextChanged);
            // 
            // lblParam5
            // 
            lblParam5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam5.AutoSize = true;
            lblParam5.Location = new Point(8, 125);
            lblParam5.Name = "lblParam5";
            lblParam5.Padding = new Padding(1);
            lblParam5.Size = new Size(21, 15);
            lblParam5.TabIndex = 9;
            lblParam5.Text = "$5";
            lblParam5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam5
            // 
            txtParam5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam5.Location = new Point(35, 122);
            txtParam5.Name = "txtParam5";
            txtParam5.Size = new Size(435, 20);
            txtParam5.TabIndex = 5;
            txtParam5.TextChanged += new EventHandler(txtParam5_TextChanged);
            // 
            // lblParam4
            // 
            lblParam4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam4.AutoSize = true;
            lblParam4.Location = new Point(8, 97);
            lblParam4.Name = "lblParam4";
            lblParam4.Padding = new Padding(1);
            lblParam4.Size = new Size(21, 15);
            lblParam4.TabIndex = 7;
            lblParam4.Text = "$4";
            lblParam4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam4
            // 
            txtParam4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam4.Location = new Point(35, 94);
            txtParam4.Name = "txtParam4";
            txtParam4.Size = new Size(435, 20);
            txtParam4.TabIndex = 4;
            txtParam4.TextChanged += new EventHandler(txtParam4_TextChanged);
            // 
            // lblParam3
            // 
            lblParam3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam3.AutoSize = true;
            lblParam3.Location = new Point(8, 69);
            lblParam3.Name = "lblParam3";
            lblParam3.Padding = new Padding(1);
            lblParam3.Size = new Size(21, 15);
            lblParam3.TabIndex = 4;
            lblParam3.Text = "$3";
            lblParam3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam3
            // 
            txtParam3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam3.Location = new Point(35, 66);
            txtParam3.Name = "txtParam3";
            txtParam3.Size = new Size(435, 20);
            txtParam3.TabIndex = 3;
            txtParam3.TextChanged += new EventHandler(txtParam3_TextChanged);
            // 
            // lblParam2
            // 
            lblParam2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam2.AutoSize = true;
            lblParam2.Location = new Point(8, 41);
            lblParam2.Name = "lblParam2";
            lblParam2.Padding = new Padding(1);
            lblParam2.Size = new Size(21, 15);
            lblParam2.TabIndex = 2;
            lblParam2.Text = "$2";
            lblParam2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam2
            // 
            txtParam2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam2.Location = new Point(35, 38);
            txtParam2.Name = "txtParam2";
            txtParam2.Size = new Size(435, 20);
            txtParam2.TabIndex = 2;
            txtParam2.TextChanged += new EventHandler(txtParam2_TextChanged);
            // 
            // lblParam1
            // 
            lblParam1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblParam1.AutoSize = true;
            lblParam1.Location = new Point(8, 13);
            lblParam1.Name = "lblParam1";
            lblParam1.Padding = new Padding(1);
            lblParam1.Size = new Size(21, 15);
            lblParam1.TabIndex = 0;
            lblParam1.Text = "$1";
            lblParam1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtParam1
            // 
            txtParam1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParam1.Location = new Point(35, 10);
            txtParam1.Name = "txtParam1";
            txtParam1.Size = new Size(435, 20);
            txtParam1.TabIndex = 1;
            txtParam1.TextChanged += new EventHandler(txtParam1_TextChanged);
            // 
            // tabGenerat
            // 
            tabGenerat.Controls.Add(_btnExecute);
            tabGenerat.Controls.Add(_bntCopy);
            tabGenerat.Controls.Add(txtAnfrage);
            tabGenerat.Controls.Add(checkBox1);
            tabGenerat.Location = new Point(4, 22);
            tabGenerat.Name = "tabGenerat";
            tabGenerat.Size = new Size(485, 289);
            tabGenerat.TabIndex = 2;
            tabGenerat.Text = "Ausführen";
            tabGenerat.UseVisualStyleBackColor = true;
            // 
            // _btnExecute
            // 
            _btnExecute.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnExecute.Enabled = false;
            _btnExecute.Image = Properties.Resources.FillRightHS;
            _btnExecute.Location = new Point(444, 260);
            _btnExecute.Name = "_btnExecute";
            _btnExecute.Size = new Size(26, 23);
            _btnExecute.TabIndex = 54;
            _btnExecute.UseVisualStyleBackColor = true;
            _btnExecute.Click += new EventHandler(_btnExecute_Click);
            // 
            // _bntCopy
            // 
            _bntCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _bntCopy.Cursor = Cursors.Hand;
            _bntCopy.Enabled = false;
            _bntCopy.Image = ((Image)(resources.GetObject("_bntCopy.Image")));
            _bntCopy.Location = new Point(454, 7);
            _bntCopy.Name = "_bntCopy";
            _bntCopy.Size = new Size(16, 16);
            _bntCopy.SizeMode = PictureBoxSizeMode.AutoSize;
            _bntCopy.TabIndex = 41;
            _bntCopy.TabStop = false;
            _bntCopy.Click += new EventHandler(bntCopy_Click);
            // 
            // _btnRefreshMarked
            // 
            _btnRefreshMarked.Cursor = Cursors.Hand;
            _btnRefreshMarked.Image = ((Image)(resources.GetObject("_btnRefreshMarked.Image")));
            _btnRefreshMarked.Location = new Point(12, 12);
            _btnRefreshMarked.Name = "_btnRefreshMarked";
            _btnRefreshMarked.Size = new Size(16, 16);
            _btnRefreshMarked.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnRefreshMarked.TabIndex = 40;
            _btnRefreshMarked.TabStop = false;
            _btnRefreshMarked.Click += new EventHandler(_btnRefresgMarked_Click);
            // 
            // _btnAbout
            // 
            _btnAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnAbout.Cursor = Cursors.Hand;
            _btnAbout.Image = ((Image)(resources.GetObject("_btnAbout.Image")));
            _btnAbout.Location = new Point(485, 12);
            _btnAbout.Name = "_btnAbout";
            _btnAbout.Size = new Size(16, 16);
            _btnAbout.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnAbout.TabIndex = 34;
            _btnAbout.TabStop = false;
            _btnAbout.Click += new EventHandler(btnAbout_Click);
            // 
            // _chkBoxNewFile
            // 
            _chkBoxNewFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkBoxNewFile.AutoSize = true;
            _chkBoxNewFile.Location = new Point(155, 264);
            _chkBoxNewFile.Name = "_chkBoxNewFile";
            _chkBoxNewFile.Size = new Size(110, 17);
            _chkBoxNewFile.TabIndex = 55;
            _chkBoxNewFile.Text = "Speichern unter...";
            _chkBoxNewFile.UseVisualStyleBackColor = true;
            _chkBoxNewFile.CheckedChanged += new EventHandler(_chkBoxNewFile_CheckedChanged);
            // 
            // dlgQuery
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(517, 366);
            Controls.Add(_btnRefreshMarked);
            Controls.Add(_btnAbout);
            Controls.Add(tabQuery);
            Controls.Add(_lblAktuellMarkiert);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(525, 400);
            Name = "dlgQuery";
            Text = "lorneRa";
            tabQuery.ResumeLayout(false);
            tabAnfrage.ResumeLayout(false);
            tabAnfrage.PerformLayout();
            tabParameter.ResumeLayout(false);
            tabParameter.PerformLayout();
            tabGenerat.ResumeLayout(false);
            tabGenerat.PerformLayout();
            ((ISupportInitialize)(_bntCopy)).EndInit();
            ((ISupportInitialize)(_btnRefreshMarked)).EndInit();
            ((ISupportInitialize)(_btnAbout)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
