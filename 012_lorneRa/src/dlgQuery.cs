/*
 * A Windows Forms dialog for writing, storing and running picture-selection queries against the
 * mivenia database. On load it keeps showing an authentication dialog until Authenticate succeeds
 * or the user cancels. Named statements and their descriptions sit in two dictionaries that share
 * the same keys; these are loaded from and written to a .pql text file with one
 * "name;statement;description" line per entry. GenerateSQL rewrites the user's "select BildID from
 * ... where ..." text into an INSERT into MARKIERUNG, and `$1` to `$9` placeholders route the flow
 * through the parameter tab before the text can be run. Running it calls mivenia32.Query and
 * refreshes the label that shows how many pictures are marked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;

using System.Net.NetworkInformation;

using mivenia;

namespace lorneRa
{
    public class dlgQuery : Form
    {
        /// <summary>
        /// Statement text keyed by the name typed or chosen in _cbStatements; every key added here
        /// is also added to _mapDescriptions and to the combo items.
        /// </summary>
        private Dictionary<string, string> _mapSQLStatements;
        private Dictionary<string, string> _mapDescriptions;

        /// <summary>
        /// Starts true so that the first assignment of false in dlgQuery_Load passes the setter's
        /// change check and removes the parameter tab.
        /// </summary>
        private bool _ParameterEingabe = true;
        /// <summary>
        /// Mirrors _chkBoxNewFile; when true, WriteFile asks for a file name even if one is already
        /// set.
        /// </summary>
        private bool _saveNewFile;

        private string _fileName = "";
        private bool _isDirty = false;

        private string _user = "";
        private string _pass = "";

        private bool _bAuthenticated = false;
        private bool _isOnline = false;
        /// <summary>
        /// Mirrors checkBox1; when false, _btnExecute_Click clears the existing marks before
        /// running a query.
        /// </summary>
        private bool _bMarkierungenBeibehalten = false;

        /// <summary>
        /// Generated INSERT statement, still holding any `$n` placeholders;
        /// _btnParameterEinsetzen_Click substitutes into a copy, so the raw form stays available
        /// for repeated substitution.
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

        /// <summary>
        /// Setting e.Cancel keeps the form open when the user declines to discard unsaved changes.
        /// </summary>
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

        /// <summary>
        /// Tooltips and the key handler are set up before authentication. KeyPreview lets the form
        /// see Escape and F1 before the focused control does.
        /// </summary>
        void dlgQuery_Load(object sender, EventArgs e)
        {
            ApplyToolTipps();
            KeyPreview = true;
            KeyDown += new KeyEventHandler(dlgQuery_KeyDown);
            DialogResult rc = DialogResult.OK;
            bool bCancel = false;
            // Only Authenticate sets _bAuthenticated to true here. The loop ends on success, or
            // when the dialog returns Cancel while the user is still unauthenticated; any other
            // result shows the dialog again.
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

            // IsOnline stays false until this event first reports a change; it is only passed on
            // to the about box.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            ShowMarked();
            // Removes the parameter tab, because the field started as true.
            ParameterEingabe = false;
            // Setting this text also disables copy and execute through txtAnfrage_TextChanged.
            txtAnfrage.Text = "Anfrage muss noch generiert werden";
            _cbStatements.Focus();
        }

        void dlgQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape asks for confirmation only when there are unsaved changes; answering No keeps
            // the application running.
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
            // The help file is looked up one directory above the folder that holds the executing
            // assembly's first module.
            string workDir =
                Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            string helpFile = workDir + @"\..\mivenia.chm";

            Help.ShowHelp(null, helpFile, default(HelpNavigator), Topic);
        }
        #endregion

        #region Public properties/Methods

        /// <summary>
        /// Each assignment also refreshes the window caption, so the "*" marker follows the flag.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; SetCaption(); }
        }

        public bool ParameterEingabe
        {
            get { return (_ParameterEingabe); }
            // Acts only on a real change, so repeated assignments of true in GenerateSQL insert
            // the parameter tab just once, and repeated assignments of false never try to remove
            // it twice.
            set
            {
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
                        // Index 1 puts the parameter tab between the input tab and the
                        // generated-query tab.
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
            _bAuthenticated = false;
            // With an empty user or password no connection is attempted, and _bAuthenticated stays
            // false, so the login loop in dlgQuery_Load asks again.
            if (_user.Length > 0 && _pass.Length > 0)
            {
                try
                {
                    int rc = mivenia32.ConnectToDB(_user, _pass);
                    // A return code of 0 counts as a successful login; any other value shows the
                    // wrong-credentials message.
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
            // Answering Yes abandons the open without saving, so the user can save first;
            // answering No goes on and the unsaved entries are discarded.
            if (IsDirty)
            {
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
                // Readfile replaces all entries. The first item is selected only when at least one
                // line was read; with zero entries the old file name is kept as the caption but
                // the lists are empty.
                rc = Readfile(CurrentFileName);
                if (rc > 0)
                {
                    MessageBox.Show("Es wurden " + rc.ToString() + " Abfragen gelesen", "lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _cbStatements.Text = _cbStatements.Items[0].ToString();
                    // Selecting the first item fills the text boxes, whose change handlers set
                    // IsDirty, so the flag is cleared only afterwards.
                    IsDirty = false;
                }
            }
        }

        private void _cbStatements_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo text is used directly as the dictionary key; combo items are only ever
            // added together with both map entries, so a selected item has both.
            _txtUserInput.Text = _mapSQLStatements[_cbStatements.Text];
            _txtBeschreibung.Text = _mapDescriptions[_cbStatements.Text];
            HideParams();
        }

        #endregion

        #region Generate/Execute-UI-events/methods

        private void txtAnfrage_TextChanged(object sender, EventArgs e)
        {
            // The placeholder text set on load and on every input edit counts as "nothing
            // generated", so copy and execute stay disabled.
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
            // The name, description and statement must all be non-empty before anything is stored.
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
            // An existing name is overwritten; a new name is also added to the combo list.
            _mapSQLStatements[_cbStatements.Text] = _txtUserInput.Text;
            _mapDescriptions[_cbStatements.Text] = _txtBeschreibung.Text;
            if (!_cbStatements.Items.Contains(_cbStatements.Text))
            {
                _cbStatements.Items.Add(_cbStatements.Text);
                _cbStatements.Text = "";
            }
            // Clearing the fields fires their change handlers and sets IsDirty again; WriteFile
            // clears it only if the file is actually written, so cancelling the save dialog leaves
            // the dirty marker on.
            _txtUserInput.Text = "";
            _cbStatements.Text = "";
            _txtBeschreibung.Text = "";
            HideParams();
            ParameterEingabe = false;
            // Writes the whole set of statements, not just the one being saved.
            WriteFile();
        }

        private void _btnClearSQL_Click(object sender, EventArgs e)
        {
            // Removes the entry named by the current combo text from both maps; the change is only
            // in memory until the next save.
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
            // After the removal the first remaining item is selected, or the fields are left empty
            // if none remain.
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
            IsDirty = true;
        }

        private void _btnParameterEinsetzen_Click(object sender, EventArgs e)
        {
            // Substitution works on a copy of the raw statement, so the user can change parameters
            // and substitute again.
            string tmp = _miveniaAnfrage;

            // Only placeholders whose boxes GenerateSQL made visible are replaced; it is plain
            // text replacement, so any quoting the SQL needs must be typed into the box.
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
            // One pass collapses double spaces, so a run of three spaces becomes two. ConvertSQL
            // is not applied on this path.
            txtAnfrage.Text = tmp.Replace("  "," ");
            tabQuery.SelectedTab = tabGenerat;
        }

        /// <summary>
        /// Any edit to a parameter box invalidates the substituted text; the execute handler
        /// rejects text that begins "Es müssen", and this message begins that way.
        /// </summary>
        private void ParamsChanged()
        {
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
            // Besides the empty check, the parameter warning is recognised by its prefix; the
            // "Anfrage muss noch generiert werden" placeholder is kept out by the disabled button.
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
            // Unless the keep-marks checkbox is ticked, existing marks are removed first, so the
            // query result replaces the old selection.
            if (!_bMarkierungenBeibehalten)
            {
                mivenia32.MarkierungenEntfernen();
            }
            // lRecCnt is filled by the call and reported as the number of marked pictures; a false
            // return is shown as a faulty query.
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
            // Any exception from the clipboard is swallowed, so a failed copy shows no message.
            try
            {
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
            // Any edit invalidates the generated text, which disables copy and execute through
            // txtAnfrage_TextChanged.
            txtAnfrage.Text = "Anfrage muss noch generiert werden";
            // Save, generate and clear are enabled only while the statement box holds text.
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

        /// <summary>
        /// Turns the typed statement into an INSERT that marks the matching pictures for the
        /// logged-in user. Example: "select BildID from T where T.k = $1 and T.b = BildID" gives
        /// main "T" and where "T.k = $1 and T.b = xbild.id", producing "INSERT INTO MARKIERUNG
        /// SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, T WHERE xuser.login=user
        /// AND T.k = $1 and T.b = xbild.id".
        /// </summary>
        private void GenerateSQL()
        {
            if (_txtUserInput.Text.Length == 0)
            {
                MessageBox.Show(this,"Es wurde noch keine Abfrage eingegeben!","lorneRa",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                return;
            }
            // Semicolons and line breaks become spaces, so the statement is a single line before
            // positions are searched.
            string tmp = _txtUserInput.Text.Replace(';', ' ');
            tmp = tmp.Replace(Environment.NewLine, " ");
            tmp = tmp.Replace("  ", " ");
            // Takes the first "where" in any case, wherever it occurs in the text.
            int wherepos = tmp.IndexOf("where", StringComparison.CurrentCultureIgnoreCase);
            if (wherepos == -1)
            {
                MessageBox.Show(this, "Es wurde keine WHERE Bedingung angegeben","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The prefix check runs after the where check, so a text missing both only reports the
            // missing WHERE.
            if (!tmp.StartsWith("select BildID from", StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show(this, @"Jede Anfrage muss beginnen mit: select BildID from ","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The part before WHERE is upper-cased and trimmed; Substring(19) drops the 19
            // characters of "SELECT BILDID FROM ", leaving the table list.
            string main = tmp.Substring(0, wherepos).ToUpper().Trim();

            main = main.Substring(19);
            // wherepos+6 skips "where" plus the following space; Math.Min keeps the start within
            // the string when WHERE ends the text.
            string where = tmp.Substring(Math.Min(wherepos+6, tmp.Length));

            // This check is case-sensitive, and every "BildID" in the condition is renamed to the
            // joined BILD table's id.
            if (!where.Contains("BildID"))
            {
                MessageBox.Show(this, "In jder WHERE Bedingung muss nach BildID gesucht werden!","lorneRa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            where = where.Replace("BildID","xbild.id");

            _miveniaAnfrage = "INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, " + main + " WHERE xuser.login=user AND " + where;

            // Reset before the scan so that only placeholders present in this statement get
            // visible boxes and the parameter tab.
            ParameterEingabe = false;
            HideParams();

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
                // Without placeholders the statement is final, so it is formatted at once and the
                // generated tab is shown.
                txtAnfrage.Text = ConvertSQL(_miveniaAnfrage);
                tabQuery.SelectedTab = tabGenerat;
            }
        }

        /// <summary>
        /// Only the exact lowercase spellings are upper-cased, as whole words outside quoted text.
        /// </summary>
        private string ConvertSQL(string Query)
        {
            string q = Query.Trim();
            q = q.Replace("  ", " ");
            // The two quoted alternatives match first and are returned unchanged, so keywords
            // inside quotes are untouched. Example: "from T where a = 'or' and b" becomes "FROM T
            // WHERE a = 'or' AND b".
            q = Regex.Replace(q, "'[^']*'|\"[^\"]*\"|\\b(select|from|where|and|or)\\b",
                m => m.Groups[1].Success ? m.Value.ToUpper() : m.Value);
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

        /// <summary>
        /// The count is read from mivenia32 each time, so the label is current only after this call
        /// (on load, after a successful query, or on refresh).
        /// </summary>
        private void ShowMarked()
        {
            _lblAktuellMarkiert.Text = "Aktuell markiert: " + mivenia32.AnzahlMakierung + " Bilder";
        }

        /// <summary>
        /// With no file name yet, Path.GetFileName("") yields an empty string and the caption ends
        /// in "lorneRa - ".
        /// </summary>
        private void SetCaption()
        {
            if (IsDirty)
            {
                Text = "lorneRa * - " +Path.GetFileName(_fileName);
            }
            else
            {
                Text = "lorneRa - " + Path.GetFileName(_fileName);
            }
        }

        private void WriteFile()
        {
            // The save dialog appears when there is no file yet or when "new file" is ticked;
            // cancelling it returns before anything is written and leaves IsDirty unchanged.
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
                    return;
                }

            }
            // FileMode.Create truncates an existing file, so the file always holds exactly the
            // current map contents.
            using (var file_stream = new FileStream(CurrentFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                using (var writer = new StreamWriter(file_stream))
                {
                    string line = "";
                    foreach(string key in _mapSQLStatements.Keys)
                    {
                        // The statement and description are flattened so that each entry fits on
                        // one line and splits into three fields; the key is written as it stands.
                        line = key + ";" + FlatString(_mapSQLStatements[key]) + ";" + FlatString(_mapDescriptions[key]);
                        writer.WriteLine(line);
                    }
                }
            }
            IsDirty = false;
        }
        /// <summary>
        /// Line breaks become '#', outer spaces are trimmed, one pass collapses double spaces, and
        /// semicolons are dropped so they cannot be read as field separators. Example: "a;b" plus a
        /// newline plus "c" becomes "ab#c".
        /// </summary>
        private string FlatString(string v)
        {
            string rc = v.Replace(Environment.NewLine, @"#");
            rc = rc.Trim();
            rc = rc.Replace("  ", " ");
            rc = rc.Replace(";", "");
            return (rc);
        }
        /// <summary>
        /// Returns the number of entries read and rebuilds both maps and the combo list from
        /// scratch. Each line is trimmed and split on ';', and lines with fewer than three fields
        /// are skipped; extra fields are ignored. A repeated name overwrites the earlier map
        /// entries but still adds another combo item and is counted again.
        /// </summary>
        private int Readfile(string name)
        {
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
                        line = line.Trim();
                        string[] parts = line.Split(';');
                        if (parts.Length < 3) continue;
                        _mapSQLStatements[parts[0]] = UnFlatString(parts[1]);
                        _mapDescriptions[parts[0]] = UnFlatString(parts[2]);
                        _cbStatements.Items.Add(parts[0]);
                        anzq++;
                    }
                }
            }
            return (anzq);
        }
        /// <summary>
        /// Reverses FlatString only in part: every '#' becomes a line break, including one that was
        /// typed as text, and removed semicolons do not come back.
        /// </summary>
        private string UnFlatString(string v)
        {
            string rc = v.Replace(@"#", Environment.NewLine);
            rc = rc.Trim();
            rc = rc.Replace("  ", " ");
            return (rc);
        }

        private void _chkBoxNewFile_CheckedChanged(object sender, EventArgs e)
        {
            _saveNewFile = _chkBoxNewFile.Checked;
        }

        /// <summary>
        /// A description edit counts as an unsaved change even if the statement is unchanged.
        /// </summary>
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
        /// <summary>
        /// Its text serves as the key into both dictionaries and as the name written as the first
        /// field of each file line.
        /// </summary>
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

        /// <summary>
        /// Disposes the component container when disposing is true, then lets the base form release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion
    }
}
