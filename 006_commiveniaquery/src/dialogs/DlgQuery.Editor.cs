/*
 * Drives the editing side of the query dialog: opening query files from disk or, for approved list
 * entries, through a background download; holding each named query's SQL, description and
 * image-search flag in three dictionaries keyed by the name in the statements combo box;
 * validating and saving them; and filling numbered placeholders from parameter fields. IsDirty is
 * shared by the open, selection-change, clear and close paths, and each of them prompts about it
 * or resets it. A query goes from generation into _miveniaAnfrage, through parameter insertion
 * into txtAnfrage, to execution. Keyboard shortcuts reuse the button methods. Exiting stores
 * suppressed-message settings and may start a tree reorganization.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


using com.mivenia.query.lorneRaService;

using com.mivenia.framework.common;
using com.mivenia.query.core;
using com.mivenia.framework.common.logging;
using com.mivenia.gfx.dialogs;
using com.mivenia.framework.common.ui;
using com.mivenia.query.dialogs;

using Lassalle.Flow;
using Lassalle.Flow.Layout.Tree;
using Lassalle.Flow.Layout.Hierarchic;


using com.mivenia.framework.common.ui.XMessageBox;


namespace com.mivenia.query.dialogs
{
    public partial class DlgQuery : Form
    {
        ///<summary> determine if the application may be closed or not</summary>
        ///<return> true = application may be closed, otherwise false</return>
        private bool CloseApplication()
        {
            using (LogManager.GetTracer(Logger))
            {
                // With unsaved changes the user is asked first. A No keeps the application open,
                // while a Yes still leads to the general exit question below, so a dirty session
                // sees two prompts before closing.
                if (IsDirty)
                {
                    Logger.Info("Ask to close application with changes...");
                    if (
                        XMessageBox.Show(
                            this,
                            "Es gibt noch ungespeicherte Daten. Möchten Sie mivenia Query dennoch beenden?",
                            "mivenia Query beenden",
                            MessageBoxButtons.YesNo,
                            true,
                            "hauptmas.htm#Meldungen"
                        )
                        == DialogResult.No
                    )
                    {
                        Logger.Info("User selects not to close.");
                        return false;
                    }
                }
                // Also reached directly when nothing is dirty, so the final decision always comes
                // from ExitApplicationWithQuestion.
                return ExitApplicationWithQuestion();
            }
        }

        /// <summary>
        /// ask user for exit Mivenia application
        /// </summary>
        /// <returns>true if application should be closed</returns>
        private bool ExitApplicationWithQuestion()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only Yes returns true. No and Cancel both fall through to the final return
                // false.
                if (
                    XMessageBox.Show(
                        "Möchten Sie mivenia Query beenden?",
                        "mivenia Query beenden",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question,
                        true,
                        "hauptmas.htm#Meldungen"
                    ) == DialogResult.Yes
                )
                {
                    string fileName = "";
                    try
                    {
                        // The settings file is resolved inside the user's documents folder from
                        // the FileNameSuppressedMessages name.
                        fileName = Io.GetFileNameInMiveniaDocuments(
                            FileNameSuppressedMessages
                        );

                        // An existing file's attributes are reset to Normal first, so a read-only
                        // or hidden flag does not block the write that follows.
                        if (File.Exists(fileName))
                        {
                            File.SetAttributes(fileName, FileAttributes.Normal);
                        }

                        // Stores into that file which messages the user chose to suppress.
                        XMessageBox.StoreSuppressedMessages(fileName);
                    }
                    catch (Exception ex)
                    {
                        // A failure to store the settings is reported but does not stop the exit.
                        // fileName is still empty here if resolving the path itself threw.
                        string strData =
                            "Die Einstellungen der ausgeblendeten Meldungen konnten nicht gespeichert werden."
                            + Environment.NewLine
                            + "Beim Schreibzugriff auf die Datei "
                            + fileName
                            + Environment.NewLine
                            + "kam es zu folgendem Fehler:"
                            + Environment.NewLine
                            + ex.Message
                            + Environment.NewLine
                            + Environment.NewLine
                            + "Bitte stellen Sie den Zugriff auf diese Datei sicher und versuchen es erneut.";
                        MessageBox.Show(
                            strData,
                            "Konfigurierbare Meldungen",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                    }

                    // Bevor die Anwendung geschlossen wird: Nachfragen ob Baumstruktur im IRIS Bestand
                    // aktualisiert werden soll wenn Struktur geändert.
                    if (Mivenia32.NeedsReorganisation() && Mivenia32.CurrentUserMayReorgDB)
                    {
                        // The reorganization prompt appears only when the tree structure needs it
                        // and the current user may reorganize. Any answer other than Yes skips it,
                        // and the exit still proceeds.
                        string astrMsg =
                            "Die Baumstruktur wurde geändert, das hat zur Folge, dass aktuell Bilder in der"
                            + Environment.NewLine
                            + "Datenbank existieren können, die nicht mit allen relevanten Oberbegriffen beschriftet sind."
                            + Environment.NewLine
                            + Environment.NewLine
                            + "Soll die Strukuränderung auf die Bildbeschriftung jetzt aktualisiert werden?"
                            + Environment.NewLine
                            + Environment.NewLine
                            + "Achtung: Je nach Umfang des Baumes kann diese Aktion mehrere Minuten dauern."
                            + Environment.NewLine
                            + "Sie können auch später alle Bäume auf einmal über das Menü Datenbank-Administration-Bäume aktualisieren korrigieren.";

                        if (
                            XMessageBox.Show(
                                astrMsg,
                                "Baumstruktur Reorganisation",
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question
                            ) == DialogResult.Yes
                        )
                        {
                            // The form is hidden before the reorganization, because that call runs
                            // on this thread and, as the message says, can take minutes.
                            Hide();

                            Mivenia32.ReorganisationAlleBaume();
                        }
                    }

                    // Returns true whether or not the reorganization ran and whether or not the
                    // settings file could be written.
                    return true;
                }
                return false;
            }
        }

        private void ApplyToolTipps()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The Ctrl-O and Ctrl-S shortcuts named in these tips are handled in
                // DlgQueryKeyDown.
                _toolTip1.SetToolTip(_btnAbfrageEinlesen, "Datei mit Datenbankabfragen öffnen (CTRL-O)");
                _toolTip1.SetToolTip(_btnFilter, "Die auf dem Server verfügbaren Abfragen filtern");
                _toolTip1.SetToolTip(_btnClose, "mivenia Query schließen");
                _toolTip1.SetToolTip(_btnRefreshClient, "Anzeige aktualisieren");
                _toolTip1.SetToolTip(_btnClearSQL, "Aktuell angezeigte Abfrage löschen");
                _toolTip1.SetToolTip(_btnSaveQuery, "Datenbankabfrage speichern (CTRL-S)");
                _toolTip1.SetToolTip(
                    _btnBereitstellen,
                    "Abfrage als Eigene Abfrage in mivenia Classic bereitstellen"
                );
                _toolTip1.SetToolTip(_btnGenerate, "Zugriff generieren (CTRL-Enter)");
                _toolTip1.SetToolTip(
                    _chkBoxNewFile,
                    "Muss ausgewählt werden, wenn in eine neue Datei gespeichert werden soll."
                );
                _toolTip1.SetToolTip(
                    _chkAbfrage,
                    "Muss ausgewählt werden, wenn mit der Abfrage "
                        + Environment.NewLine
                        + "Bilder selektiert werden sollen (anstelle eines textuellen Ergebnisses)"
                );
                _toolTip1.SetToolTip(
                    _btnParameterEinsetzen,
                    "Eingabe-Parameter in die Datenbankabfrage einsetzen"
                );
                _toolTip1.SetToolTip(
                    _btnExecute,
                    "Datenbankabfrage ausführen und Bilder markieren oder Ergebnis"
                        + Environment.NewLine
                        + "als Tabelle im Reiter Ergebnis anzeigen."
                );
                _toolTip1.SetToolTip(
                    _btnCopy,
                    "Datenbankabfrage als SQL in die Zwischenablage kopieren"
                );
                _toolTip1.SetToolTip(
                    _chkKeepMarks,
                    "Bestehende Markierungen beibehalten und die Ergebnisse der Abfrage"
                        + Environment.NewLine
                        + "zusätzlich markieren."
                );
                _toolTip1.SetToolTip(_btnExportResult, "Ergebnis in Textdatei exportieren");
                _toolTip1.SetToolTip(_btnRefreshMarked, "Anzeige aktualisieren");
                _toolTip1.SetToolTip(_btnAbout, "Hilfe zu mivenia Query");
                _toolTip1.SetToolTip(_btnClearResults, "Ergebnisausgabe löschen");
                _toolTip1.SetToolTip(_btnClearMarks, "Bildmarkierungen in der Datenbank entfernen");
                _toolTip1.SetToolTip(
                    _btnSucheBegriff,
                    "Zeigt die Datenbankabfragen an, die zu den eingegebenen Begriffen / Attributen suchen"
                );
                _toolTip1.SetToolTip(
                    _btnAddQuery,
                    "Eingabefelder leeren, um eine weitere Abfrage eingeben zu können."
                );
                _toolTip1.SetToolTip(
                    _btnNewQuery,
                    "Eingabefelder leeren, um eine neue Abfrage eingeben zu können."
                );
                _toolTip1.SetToolTip(btnClearParams, "Eingabeparameter löschen");
                _toolTip1.SetToolTip(
                    txtFindWort,
                    "Geben Sie hier den Begriff ein, den Sie im Wortbaum finden möchten."
                );
                _toolTip1.SetToolTip(
                    txtFindOrt,
                    "Geben Sie hier den Begriff ein, den Sie im Ortbaum finden möchten."
                );
                _toolTip1.SetToolTip(
                    txtFindKategorie,
                    "Geben Sie hier den Begriff ein, den Sie im Kategoriebaum finden möchten."
                );
                _toolTip1.SetToolTip(
                    txtFindPerson,
                    "Geben Sie hier den Namen ein, den Sie in der Personenliste finden möchten."
                );
            }
        }

        /// <summary>
        /// Start CHM window with given topic
        /// </summary>
        /// <param name="topic"></param>
        public static void ShowOnlineHelp(string topic)
        {
            String strAppPath;
            String strPath;
            using (LogManager.GetTracer(Logger))
            {
                // The application directory comes from the file path of the executing assembly's
                // first module, not from the current working directory.
                strAppPath = Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName
                );

                // The help file is expected one directory above that assembly directory. The
                // caller's topic string, such as the one passed by the F1 handler, selects the
                // page.
                strPath = strAppPath + @"\..\mivenia.chm";
                Logger.Info("Open helpfile: " + strPath);
                // Passing null as the parent control opens the help window without an owner form.
                Help.ShowHelp(null, strPath, HelpNavigator.Topic, topic);
            }
        }

        public void Authenticate(string user, string pass)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The credentials are kept in fields, and the authenticated flag is reset before
                // checking, so a failed attempt never leaves an earlier success in place.
                _user = user;
                _pass = pass;
                _bAuthenticated = false;

                // Both user and password must be non-empty. Otherwise no connection is attempted,
                // a message is shown and the flag stays false.
                if (_user.Length > 0 && _pass.Length > 0)
                {
                    try
                    {
                        // ConnectToDb signals success with 0. Any other return value is treated as
                        // wrong credentials.
                        if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                        {
                            _bAuthenticated = true;
                        }
                        else
                        {
                            Logger.Warn(
                                "Kennung und/oder Passwort falsch user: " + user
                            );
                            XMessageBox.Show(
                                "Kennung und/oder Passwort falsch",
                                "mivenia Anmeldung",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information,
                                false
                            );
                        }
                    }
                    catch (Exception ex)
                    {
                        // Connection exceptions are logged, shown with the inner exception's
                        // message when there is one, and rethrown, so the caller must handle them
                        // while _bAuthenticated stays false.
                        Logger.Error(ex.Message);
                        XMessageBox.Show((ex.InnerException ?? ex).Message);
                        throw;
                    }
                }
                else
                {
                    Logger.Warn(
                        "Kennung und Passwort des mivenia Admins benoetigt - user: "
                            + user
                    );
                    XMessageBox.Show(
                        "Kennung und Passwort des mivenia Admins benötigt.",
                        "mivenia Anmeldung",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        false
                    );
                }
            }
        } // Authenticate (...)


        void BtnAboutClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The about dialog is given the current IsOnline state and shown modally.
                DlgAbout dlgAbout = new DlgAbout(IsOnline);

                dlgAbout.ShowDialog();
            }
        }

        void CheckBox1CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The keep-marks choice is copied into _bMarkierungenBeibehalten on every change,
                // so the field always matches the checkbox.
                _bMarkierungenBeibehalten = _chkKeepMarks.Checked;
            }
        }

        void BtnAbfrageEinlesenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                OpenFileLocalOrRemote();
            }
        }

        /// <summary>
        /// /Datei(en) auswählen, bzw. Liste anfordern
        /// </summary>
        private void OpenFileLocalOrRemote()
        {
            using (LogManager.GetTracer(Logger))
            {
                // PrepareOpenNewFile returns true only when the user wants to save pending changes
                // first. The open is then abandoned, and the editor is left exactly as it was.
                if (PrepareOpenNewFile())
                {
                    return;
                }

                // Datei im Userlauf
                if (radioButtonUseLocalFile.Checked)
                {
                    // Cancelling this file dialog still leaves the tool already cleared by
                    // PrepareOpenNewFile.
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "PQL-Dateien|*.pql";
                    dlg.Title = "Datei öffnen...";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // CurrentFileName is set before reading. SetFirstQuery then loads the
                        // file's first query into the editor fields.
                        CurrentFileName = dlg.FileName;
                        ReadFile(CurrentFileName);

                        SetFirstQuery();
                        _btnBereitstellen.Enabled = true;
                    }
                }
                else
                {
                    // The hourglass and the suspension start here. OpenSelectedRemoteFile ends the
                    // suspension itself on every path that does not start the download.
                    com.mivenia.transfer.tools.Suspender.ShowSandTimerAndSuspend(this);

                    OpenSelectedRemoteFile();
                }

                // Reached on every path that was not aborted above, including a cancelled file
                // dialog and a download that is still running.
                IsDirty = false;
            }
        }

        /// <summary>
        /// Returns true when the user answers Yes to saving first, without saving anything itself.
        /// On No, or with no pending changes, it clears the dirty flag, calls ClearTool and returns
        /// false.
        /// </summary>
        private bool PrepareOpenNewFile()
        {
            // wenn alte Änderungen nicht gespeichert --> nachfragen
            if (IsDirty)
            {
                if (
                    XMessageBox.Show(
                        this,
                        "Es gibt noch ungespeicherte Daten. Möchten Sie zuvor speichern?",
                        "Ungespeicherte Daten",
                        MessageBoxButtons.YesNo,
                        true,
                        "hauptmas.htm#Meldungen"
                    ) == DialogResult.Yes
                )
                {
                    return true;
                }

                IsDirty = false;
            }

            ClearTool();
            return false;
        }

        private StructureQueryFileInfo GetSelectedSfi()
        {
            // Only exactly one selected row counts. No selection or several selected rows yield
            // null.
            if (dataGridView1.SelectedRows.Count == 1)
            {
                DataGridViewRow activeRow = dataGridView1.SelectedRows[0];

                // The bound object is cast with as, so a row bound to any other type also yields
                // null.
                var sfi = activeRow.DataBoundItem as StructureQueryFileInfo;

                if (sfi != null)
                {
                    // Selecting a row also updates CurrentFileName as a side effect, before any
                    // download starts.
                    CurrentFileName = sfi.DateiName;
                }

                return sfi;
            }
            return null;
        }

        private void OpenSelectedRemoteFile()
        {
            // The selection is kept in the _sfi field rather than a local, so it remains available
            // after this method returns.
            _sfi = GetSelectedSfi();

            if (_sfi != null)
            {
                // Only entries marked Approved are downloaded. The file name goes into
                // _filenameToDownload before RunWorkerAsync, because the worker is started without
                // an argument.
                if (_sfi.Approved)
                {
                    // setting call data and run service
                    _filenameToDownload = _sfi.DateiName;

                    _downloadService.RunWorkerAsync();
                }
                else
                {
                    // Both paths that start no download end the suspension begun by the caller, so
                    // the hourglass is cleared before the message appears or when nothing is
                    // selected.
                    com.mivenia.transfer.tools.Suspender.EndSuspension();

                    XMessageBox.Show("Kann nicht angezeigt werden (noch nicht freigegeben) " + _sfi.DateiName);
                }
            }
            else
            {
                com.mivenia.transfer.tools.Suspender.EndSuspension();
            }
        } // OpenSelectedRemoteFile () {

        void CbStatementsSelectedIndexChanging(
            object sender,
            System.ComponentModel.CancelEventArgs e
        )
        {
            // Raised before the statements selection changes. Yes to saving cancels the change so
            // the current query stays visible, while No drops the dirty state and lets the new
            // query load.
            if (IsDirty)
            {
                if (
                    XMessageBox.Show(
                        this,
                        "Es gibt noch ungespeicherte Daten. Möchten Sie zuvor speichern?",
                        "Ungespeicherte Daten",
                        MessageBoxButtons.YesNo,
                        true,
                        "hauptmas.htm#Meldungen"
                    ) == DialogResult.Yes
                )
                {
                    // Setting Cancel keeps the previous selection, and the dirty flag stays set.
                    e.Cancel = true;
                    return;
                }

                IsDirty = false;
            }
        }

        void CbStatementsSelectedIndexChanged(object sender, EventArgs e)
        {
            ///Anbindung an Map
            using (LogManager.GetTracer(Logger))
            {
                // The TextChanged handlers are detached while the fields are filled from the maps,
                // so these assignments made by code do not run them. The finally block reattaches
                // them even if a lookup throws.
                _txtUserInput.TextChanged -= new EventHandler(TxtUserInputTextChanged);
                _txtBeschreibung.TextChanged -= new EventHandler(TxtBeschreibungTextChanged);
                try
                {
                    _currentQueryName = _cbStatements.Text;

                    // All three dictionaries are keyed by the combo box text and read with the
                    // indexer, which throws KeyNotFoundException for a name missing from any of
                    // them.
                    _txtUserInput.Text = _mapSqlStatements[_cbStatements.Text];
                    _txtBeschreibung.Text = _mapDescriptions[_cbStatements.Text];
                    _chkAbfrage.Checked = _mapFlagBildsuche[_cbStatements.Text];

                    // Hiding and clearing the parameter fields ensures that no values from the
                    // previously shown query remain.
                    HideParams();

                    ClearParameter();
                }
                finally
                {
                    _txtUserInput.TextChanged += new EventHandler(TxtUserInputTextChanged);
                    _txtBeschreibung.TextChanged += new EventHandler(TxtBeschreibungTextChanged);
                }

                // if SQL = "" disable button else enable
                if (_txtUserInput.Text.Length == 0)
                {
                    // Generate and clear are usable only when the loaded query has SQL text.
                    _btnGenerate.Enabled = false;
                    _btnClearSQL.Enabled = false;
                }
                else
                {
                    _btnGenerate.Enabled = true;
                    _btnClearSQL.Enabled = true;
                }

                // The fields now match the stored query, so nothing counts as unsaved.
                IsDirty = false;
            }
        }

        void TxtAnfrageTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Copy and execute stay disabled while there is no query text, or while the text
                // still starts with the not-yet-generated notice.
                if (
                    txtAnfrage.Text.Length == 0
                    || txtAnfrage.Text.StartsWith("Anfrage muss noch generiert werden")
                )
                {
                    _btnCopy.Enabled = false;
                    _btnExecute.Enabled = false;
                }
                else
                {
                    _btnCopy.Enabled = true;
                    _btnExecute.Enabled = true;
                }
            }
        }

        void BtnGenerateClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                GenerateSql();
            }
        }

        void BtnSaveQueryClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveData();
            }
        }

        private void SaveData()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Prüfen, ab Daten vollständig
                if (_cbStatements.Text.Length == 0)
                {
                    // The checks run in this order: name, description, SQL. They stop at the first
                    // missing item with a message, and nothing is stored or written.
                    Logger.Warn("Es muss eine Bezeichnung für den Zugriff angegeben werden.");
                    XMessageBox.Show(
                        this,
                        "Es muss eine Bezeichnung für den Zugriff angegeben werden",
                        "mivenia Query",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        false
                    );
                    return;
                }

                if (_txtBeschreibung.Text.Length == 0)
                {
                    Logger.Warn("Es muss eine Beschreibung für den Zugriff angegeben werden.");
                    XMessageBox.Show(
                        this,
                        "Es muss eine Beschreibung für den Zugriff angegeben werden",
                        "mivenia Query",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        false
                    );
                    return;
                }

                if (_txtUserInput.Text.Length == 0)
                {
                    Logger.Warn("Es muss ein SQL-Statement eingegeben werden.");
                    XMessageBox.Show(
                        this,
                        "Es muss ein SQL-Statement eingegeben werden",
                        "mivenia Query",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        false
                    );
                    return;
                }

                // Konvertierung um Mivenia-Tabellennamen auf neue Namen zu mappen.
                _txtUserInput.Text = ConvertSql(_txtUserInput.Text);

                // The converted SQL was written back into the text box before being stored, so the
                // map and the display hold the same text. An existing name's entries are
                // overwritten rather than duplicated.
                _mapSqlStatements[_cbStatements.Text] = _txtUserInput.Text;
                _mapDescriptions[_cbStatements.Text] = _txtBeschreibung.Text;
                _mapFlagBildsuche[_cbStatements.Text] = _chkAbfrage.Checked;

                // Attribute names found in the saved SQL are collected into _mapAttributes.
                QueryAttributes(_txtUserInput.Text);

                // falls neuer Name, Text hinzufügen
                if (_cbStatements.Items.Contains(_cbStatements.Text) == false)
                {
                    // Contains guards the add, so a name appears in the combo box only once.
                    _cbStatements.Items.Add(_cbStatements.Text);
                }

                ParameterEingabe = false;

                // The new-file checkbox is reset only after a successful write, so a failed write
                // keeps the user's choice for the next attempt.
                if (WriteFile())
                {
                    _chkBoxNewFile.Checked = false;

                    // The publish offer appears only when online and only after a successful
                    // write. Yes opens the upload dialog with this form and the web service.
                    if (IsOnline)
                    {
                        if (
                            XMessageBox.Show(
                                this,
                                "Möchten Sie die Datenbankabfrage veröffentlichen?"
                                    + Environment.NewLine
                                    + Environment.NewLine
                                    + "Wenn Ihre Datenbankfrage auf dem mivenia Server abgelegt wird, können andere diese Abfrage zur Suche verwenden."
                                    + Environment.NewLine
                                    + Environment.NewLine
                                    + "Ein wichtiger Vorteil für Sie:"
                                    + Environment.NewLine
                                    + "Sie sammeln damit Treuepunkte, die Ihnen kostenlose Updates ermöglichen. "
                                    + Environment.NewLine
                                    + "Bitte informieren Sie sich dazu im Anwenderforum.",
                                "Datenbankabfrage veröffentlichen",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information,
                                true,
                                "lorneRa.htm#Veroeffentlichen"
                            ) == DialogResult.Yes
                        )
                        {
                            DlgUpload dlgUpload = new DlgUpload(this, _webservice);
                            dlgUpload.ShowDialog();
                        }
                    }
                }
            }
        }

        void BtnClearSqlClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // erstmal Eintraege entfernen
                if (_mapSqlStatements.ContainsKey(_cbStatements.Text))
                {
                    _mapSqlStatements.Remove(_cbStatements.Text);
                }
                if (_mapDescriptions.ContainsKey(_cbStatements.Text))
                {
                    _mapDescriptions.Remove(_cbStatements.Text);
                }

                // Clearing the text boxes runs their attached TextChanged handlers, which is why
                // IsDirty is reset only after these assignments.
                _chkAbfrage.Checked = false;
                _txtUserInput.Text = "";
                _txtBeschreibung.Text = "";

                IsDirty = false;

                // jetzt aus Liste entfernen...
                _cbStatements.Items.Remove(_cbStatements.Text);

                // ...und erste Eintragung selektieren
                SetFirstQuery();

                ParameterEingabe = false;
            }
        }

        private void SetFirstQuery()
        {
            // With entries, index 0 is selected and the change handler is also called directly.
            // Setting SelectedIndex raises SelectedIndexChanged only when the index actually
            // changes. With an empty list, only the combo text is cleared.
            if (_cbStatements.Items.Count > 0)
            {
                _cbStatements.SelectedIndex = 0;
                CbStatementsSelectedIndexChanged(this, null);
            }
            else
            {
                _cbStatements.Text = "";
            }
        }

        private string GetParameter()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Builds a readable summary of the parameters the SQL uses. It adds one
                // label-and-value pair for each placeholder $1 to $9 found in the SQL text.
                string strRueckgabe = "";

                if (_txtUserInput.Text.Contains("$1"))
                {
                    strRueckgabe = lblParam1.Text + ": " + txtParam1.Text;
                }

                if (_txtUserInput.Text.Contains("$2"))
                {
                    // Each later pair is prefixed with a space, so when $1 is absent the result
                    // starts with a space that the Trim below removes.
                    strRueckgabe +=
                        " " + lblParam2.Text + ": " + txtParam2.Text;
                }

                if (_txtUserInput.Text.Contains("$3"))
                {
                    strRueckgabe +=
                        " " + lblParam3.Text + ": " + txtParam3.Text;
                }

                if (_txtUserInput.Text.Contains("$4"))
                {
                    strRueckgabe +=
                        " " + lblParam4.Text + ": " + txtParam4.Text;
                }

                if (_txtUserInput.Text.Contains("$5"))
                {
                    strRueckgabe +=
                        " " + lblParam5.Text + ": " + txtParam5.Text;
                }

                if (_txtUserInput.Text.Contains("$6"))
                {
                    strRueckgabe +=
                        " " + lblParam6.Text + ": " + txtParam6.Text;
                }

                if (_txtUserInput.Text.Contains("$7"))
                {
                    strRueckgabe +=
                        " " + lblParam7.Text + ": " + txtParam7.Text;
                }

                if (_txtUserInput.Text.Contains("$8"))
                {
                    strRueckgabe +=
                        " " + lblParam8.Text + ": " + txtParam8.Text;
                }

                if (_txtUserInput.Text.Contains("$9"))
                {
                    strRueckgabe +=
                        " " + lblParam9.Text + ": " + txtParam9.Text;
                }

                // Example: SQL containing $1 and $3, with labels "Von" and "Bis" and values 1990
                // and 2000, gives "Von: 1990 Bis: 2000". SQL with no placeholder gives "keine".
                strRueckgabe = strRueckgabe.Trim();

                if (strRueckgabe.Length == 0)
                {
                    strRueckgabe = "keine";
                }

                return strRueckgabe;
            }
        }

        void BtnParameterEinsetzenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParmeterEinsetzen();
            }
        }

        private void ParmeterEinsetzen()
        {
            using(LogManager.GetTracer(Logger))
            {
                string strModSql;

                // Substitution always starts from the generated query in _miveniaAnfrage, not
                // from txtAnfrage, so pressing the button twice with new values gives fresh
                // results instead of substituting into already replaced text.
                strModSql = _miveniaAnfrage;

                Logger.Info("Parameter werden ersetzt in " + strModSql);

                // Hidden parameter fields are skipped, so their placeholders stay in the text
                // unchanged.
                if (txtParam1.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 1, txtParam1.Text);
                }
                if (txtParam2.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 2, txtParam2.Text);
                }
                if (txtParam3.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 3, txtParam3.Text);
                }
                if (txtParam4.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 4, txtParam4.Text);
                }
                if (txtParam5.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 5, txtParam5.Text);
                }
                if (txtParam6.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 6, txtParam6.Text);
                }
                if (txtParam7.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 7, txtParam7.Text);
                }
                if (txtParam8.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 8, txtParam8.Text);
                }
                if (txtParam9.Visible)
                {
                    strModSql = ReplaceParameterValue(strModSql, 9, txtParam9.Text);
                }

                // Replace works on non-overlapping pairs in a single pass, so "a    b" with four
                // spaces becomes "a  b" with two, and three spaces also become two. After that the
                // generated tab is shown.
                txtAnfrage.Text = strModSql.Replace("  ", " ");
                tabQuery.SelectedTab = tabGenerat;
            }
        }

        private void QueryAttributes(string query)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Splitting on dots puts each qualified name's attribute at the start of a
                // segment. The first segment comes before any dot and is skipped through bFirst.
                string[] strSplit = query.Split('.');
                // 1. element beinhaltet nicht die Attribut -> beginnen bei 1. und suchen bis zum Ende des Strings
                bool bFirst = true;
                foreach (string strData in strSplit)
                {
                    // An attribute ends at the first space, comma, parenthesis, minus, equals or
                    // plus sign, and without one the whole segment is taken. Example: "SELECT *
                    // FROM t WHERE t.name = 'x' AND t.ort=1" splits into "SELECT * FROM t WHERE
                    // t", "name = 'x' AND t" and "ort=1", yielding "name" and "ort".
                    int iPos = strData.IndexOfAny(new char[] { ' ', '.', ',', '(', ')', '-', '=', '+' });
                    string strString = iPos < 0 ? strData : strData.Substring(0, iPos);
                    // ContainsKey keeps repeated names out, because Dictionary.Add throws on a
                    // duplicate key. The map only grows here.
                    if (!_mapAttributes.ContainsKey(strString) && !bFirst)
                    {
                        _mapAttributes.Add(strString, true);
                    }
                    bFirst = false;
                }
            }
        }

        #region special event handler
        private void ParamsChanged()
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Es muessen Parameter eingegeben und eingesetzt werden!");
                // Overwriting the generated query with this notice invalidates the displayed query
                // after any parameter edit, until the parameters are inserted again.
                txtAnfrage.Text = "Es müssen Parameter eingegeben und eingesetzt werden!";
            }
        }

        /// <summary>
        /// Each of the nine parameter text boxes sends its change to ParamsChanged.
        /// </summary>
        void TxtParam1TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam2TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam3TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam4TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam5TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam6TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }


        void TxtParam7TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam8TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }

        void TxtParam9TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ParamsChanged();
            }
        }
        #endregion

        void BtnExecuteClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ExecuteQuery();
            }
        }

        private void DlgQueryKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Escape asks the same exit question as closing. _exitConfirmed is set before
                // Application.Exit, which raises the closing events of the open forms.
                if (e.KeyCode == Keys.Escape)
                {
                    if (ExitApplicationWithQuestion())
                    {
                        _exitConfirmed = true;
                        Application.Exit();
                    }
                }
                if (e.KeyCode == Keys.F1)
                {
                    // F1 opens the help file at this topic.
                    ShowOnlineHelp("lorneRa.htm");
                }
                // Ctrl-O goes through the same dirty check and clearing as the open button.
                if (e.KeyCode == Keys.O && e.Control)
                {
                    OpenFileLocalOrRemote();
                }
                if (e.KeyCode == Keys.S && e.Control)
                {
                    // Ctrl-S saves only while the save button is enabled, so the shortcut follows
                    // the button state.
                    if (_btnSaveQuery.Enabled)
                    {
                        SaveData();
                    }
                }

                // Return with Ctrl held is ignored here. On the parameter tab, ParmeterEinsetzen
                // switches to the generated tab, so the second check then also matches and the
                // query is executed in the same key press.
                if (e.KeyCode == Keys.Return && !e.Control)
                {
                    if (tabQuery.SelectedTab == tabParameter)
                    {
                        ParmeterEinsetzen();
                    }
                    if (tabQuery.SelectedTab == tabGenerat)
                    {
                        ExecuteQuery();
                    }
                }
            }
        }
    } //class
} //namespace
