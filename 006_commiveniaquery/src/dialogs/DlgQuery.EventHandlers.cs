/*
 * Event handlers for the query dialog. The search-term button reloads structure definitions,
 * either all of them or filtered by a term. Every diagnose and state toolbar item opens the same
 * diagnose dialog. The handlers also clear the editor and parameters, export the result text to a
 * file, and search four tree views by prefix on every keystroke, with all four writing the found
 * node's path into the shared label _lbPath. The provide button validates name, description and
 * SQL, stores them in three maps keyed by the statement name, generates the SQL and writes a
 * single record line to a file chosen in a save dialog, keeping _isBereitstellen true while it
 * runs.
 */
#region using

using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using Timer = System.Windows.Forms.Timer;

#endregion

#region namespace

namespace com.mivenia.query.dialogs
{
    #region using static

    using static com.mivenia.framework.common.logging.LogManager;

    #endregion

    public partial class DlgQuery : Form
    {
        #region events

        private void BtnSucheBegriffClick(object sender, EventArgs e)
        {
            // A Cancel in DlgNewNode leaves everything as it is. On OK a reset hides the warning
            // panel and reloads all definitions, while a term is passed to the server lookup and
            // its boolean result picks the branch below.
            var dlg = new DlgNewNode();

            // wenn OK data neu holen, sonst hat sich nichts geändert
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // reset geklickt
                if (dlg.IsReset)
                {
                    // keine Warnung zeigen
                    _panelSuchBegriffWarning.Visible = false;

                    // then get all
                    GetStrukturDefinitionenFromServer();
                }
                else
                {
                    // find new if there is one 
                    if (GetStrukturDefinitionenFromServer(dlg.Suchbegriff))
                    {
                        // The warning panel is shown only when the filtered lookup reports a hit;
                        // the reset branch above hides it again.
                        _panelSuchBegriffWarning.Visible = true;
                    }
                    else
                    {
                        // On a failed lookup only this message appears and the warning panel keeps
                        // whatever visibility it had before.
                        XMessageBox.Show("Es konnte keine Strukturdefinitionsdatei gefunden werden.", "Begriff suchen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false);
                    }
                }
            }
        }

        #region handle diagnose
        
        /// <summary>
        /// All six toolbar handlers below route here, so the diagnose and state buttons behave
        /// identically; ShowDialog is modal, so the tracer scope stays open until the user closes
        /// the diagnose dialog.
        /// </summary>
        private static void ShowDiagnose()
        {
            using (var tracer=GetTracer(Logger))
            {
                var dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.ShowDialog();
            }
        }
        
        private void TsDiagnoseClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateOkClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        #endregion

        #region ClearTool, ClearParameter, Click, Dirty

        /// <summary>
        /// Empties the statement combo box (text and item list), the description, the SQL input and
        /// the nine parameters, so the dialog looks like a fresh query.
        /// </summary>
        private void ClearTool()
        {
            using (var tracer = GetTracer(Logger))
            {
                // Werte aus Statement löschen
                _cbStatements.Text = "";
                // clear combo box items
                _cbStatements.Items.Clear();
                // clear description
                _txtBeschreibung.Text = "";
                // clear sql abfrage
                _txtUserInput.Text = "";
                // Parameter zurücksetzen
                ClearParameter();
                // Reset only after every field has been emptied, so the emptied dialog counts as
                // unchanged.
                IsDirty = false;
            }
        }

        /// <summary>
        /// Same nine resets as BtnClearParamsClick, but without the ParamsChanged call that handler
        /// makes afterwards.
        /// </summary>
        private void ClearParameter()
        {
            // Parameter zurücksetzen
            txtParam1.Text = "";
            txtParam2.Text = "";
            txtParam3.Text = "";
            txtParam4.Text = "";
            txtParam5.Text = "";
            txtParam6.Text = "";
            txtParam7.Text = "";
            txtParam8.Text = "";
            txtParam9.Text = "";
        }

        /// <summary>
        /// The tool is cleared only when nothing is dirty or the user answers No; No discards the
        /// unsaved input.
        /// </summary>
        private void BtnNewQueryClick(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // alle geänderten Daten mit Frage abspeichern
                if (IsDirty && XMessageBox.Show(this, "Es gibt noch ungespeicherte Daten. Möchten Sie zuvor speichern?",
                        "Ungespeicherte Daten", MessageBoxButtons.YesNo, true, "hauptmas.htm#Meldungen") ==
                    DialogResult.Yes)
                {
                    // Answering Yes returns without clearing and saves nothing here, leaving the
                    // current query in place for the user to save.
                    return;
                }
                // aktuelles Abfragetool löschen
                ClearTool();
                // Abfrage tab sichtbar
                tabQuery.SelectedTab = tabAnfrage;
            }
        }

        /// <summary>
        /// The result is always written under the fixed name lorneRa.txt in whichever folder the
        /// user picks; cancelling the folder dialog does nothing.
        /// </summary>
        private void BtnExportResultClick(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string exportPath = Path.Combine(folderBrowserDialog.SelectedPath, "lorneRa.txt");
                    if (File.Exists(exportPath))
                    {
                        // Only an explicit No aborts; Yes falls through and the existing file is
                        // overwritten below.
                        if (XMessageBox.Show("Die Datei " + exportPath + " existiert bereits, möchten Sie diese überschreiben?", "Datei exportieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "hauptmas.htm#Meldungen") == DialogResult.No)
                        {
                            return;
                        }
                    }
                    // The false append flag truncates any existing file, and the text is written
                    // in the platform default encoding.
                    using (TextWriter tw = new StreamWriter(exportPath, false, Encoding.Default))
                    {
                        // WriteLine adds a line break after the result text, so the file always
                        // ends with a newline.
                        tw.WriteLine( _txtResult.Text );
                        XMessageBox.Show("Die Datei " + exportPath + " wurde erfolgreich exportiert.", "Datei exportieren", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        #endregion

        #region find node in tree

        /// <summary>
        /// Depth-first pre-order search that returns the first match, checking the node itself
        /// before its children. For example, with a root "Berlin" that has a child "Bern", the
        /// prefix "Ber" returns "Berlin". An empty text matches any node in prefix mode, because
        /// every string starts with "".
        /// </summary>
        private static TreeNode FindNode(TreeNode nStart, string text, bool prefix)
        {
            if (prefix)
            {
                if (nStart.Text.StartsWith(text))
                {
                    return nStart;
                }
            }
            else if (nStart.Text == text)
            {
                return nStart;
            }
            // Knoten rekursive weitersuchen
            foreach (var n in nStart.Nodes)
            {
                // Children are cast because TreeNodeCollection enumerates as object; the first
                // non-null hit stops the loop, so later siblings are never visited.
                var tNode = FindNode((TreeNode)n, text, prefix);
                if (tNode != null)
                {
                    return tNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Searches the top-level nodes in order and returns null for an empty tree or when nothing
        /// matches anywhere.
        /// </summary>
        private static TreeNode FindNodeInTree(string text, TreeView tree, bool prefix)
        {
            using (var tracer = GetTracer(Logger))
            {
                // alle Knoten nach der Wurzel abfragen
                foreach (var n in tree.Nodes)
                {
                    var node = FindNode((TreeNode)n, text, prefix);
                    if (node != null)
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        #region get node path
        /// <summary>
        /// Builds the path recursively from the root down. A node "Berlin" under "Deutschland"
        /// under the root "Europa" yields "Europa - Deutschland - Berlin".
        /// </summary>
        private static string GetNodePath(TreeNode node)
        {
            using (var tracer = GetTracer(Logger))
            {
                if (node.Parent != null)
                {
                    return GetNodePath(node.Parent) + " - " + node.Text;
                }
                return node.Text;
            }
        }
        #endregion

        /// <summary>
        /// Runs on every keystroke. Because prefix mode matches "" too, clearing the box selects
        /// the first root node and shows its path instead of emptying the label.
        /// </summary>
        private void TxtFindOrtTextChanged(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // gleich Fundstelle in Baum finden
                TreeNode node = FindNodeInTree(txtFindOrt.Text, _tvOrte, true);
                // On a miss the label is emptied and the whole tree collapsed, so the previous
                // find no longer appears selected in an expanded tree.
                if (node != null)
                {
                    // put text in label
                    _lbPath.Text = GetNodePath(node);
                    // select it
                    _tvOrte.SelectedNode = node;
                }
                else
                {
                    // empty label
                    _lbPath.Text = "";
                    // but collapse b4
                    _tvOrte.CollapseAll();
                }
            }
        }

        /// <summary>
        /// Same incremental prefix search as for the locations tree, applied to _tvWorte; the path
        /// goes to the same shared _lbPath label.
        /// </summary>
        private void TxtFindWortTextChanged(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // gleich Fundstelle in Baum
                TreeNode node = FindNodeInTree(txtFindWort.Text, _tvWorte, true);
                if (node != null)
                {
                    // put text in label
                    _lbPath.Text = GetNodePath(node);
                    // select it
                    _tvWorte.SelectedNode = node;
                }
                else
                {
                    // empty label
                    _lbPath.Text = "";
                    // but collapse b4
                    _tvWorte.CollapseAll();
                }
            }
        }

        /// <summary>
        /// Same pattern for _tvKategorien; whichever search box changed last determines the
        /// contents of _lbPath.
        /// </summary>
        private void TxtFindKategorieTextChanged(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // gleich Fundstelle in Baum
                TreeNode node = FindNodeInTree(txtFindKategorie.Text,
                    _tvKategorien, true);
                if (node != null)
                {
                    // put text in label
                    _lbPath.Text = GetNodePath(node);
                    // select it
                    _tvKategorien.SelectedNode = node;
                }
                else
                {
                    // empty label
                    _lbPath.Text = "";
                    // but collapse b4
                    _tvKategorien.CollapseAll();
                }
            }
        }

        /// <summary>
        /// Same pattern for _tvPersonen, again writing into the shared _lbPath label.
        /// </summary>
        private void TxtFindPersonTextChanged(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // gleich Fundstelle in Baum
                TreeNode node = FindNodeInTree(txtFindPerson.Text,
                    _tvPersonen, true);
                if (node != null)
                {
                    // put text in label
                    _lbPath.Text = GetNodePath(node);
                    // select it
                    _tvPersonen.SelectedNode = node;
                }
                else
                {
                    // empty label
                    _lbPath.Text = "";
                    // but collapse b4
                    _tvPersonen.CollapseAll();
                }
            }
        }
        #endregion
        #endregion

        #region events beim pressen der Buttons

        /// <summary>
        /// Clears the nine parameter boxes like ClearParameter and then additionally calls
        /// ParamsChanged.
        /// </summary>
        private void BtnClearParamsClick(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // Parameter zurücksetzen
                txtParam1.Text = "";
                txtParam2.Text = "";
                txtParam3.Text = "";
                txtParam4.Text = "";
                txtParam5.Text = "";
                txtParam6.Text = "";
                txtParam7.Text = "";
                txtParam8.Text = "";
                txtParam9.Text = "";
                ParamsChanged();
            }
        }
        
        /// <summary>
        /// Validation order is name, then description, then SQL; the first empty one shows a
        /// message and aborts. Each early exit resets _isBereitstellen, which stays true only while
        /// the provide run is in progress.
        /// </summary>
        private void BtnBereitstellenClick(object sender, EventArgs e)
        {
            using (var tracer = GetTracer(Logger))
            {
                // Flag setzen das ein Bereitstellen erfolgt
                _isBereitstellen = true;
                // Abfrage auf Mehrheit überprüfen
                var mehrheit = _mapSqlStatements.Keys.Count;
                // Several stored statements only trigger a warning and the run continues,
                // providing just the statement currently named in the combo box.
                if (mehrheit > 1)
                {
                    Logger.Warn("Es können nur einzelne Abfragen bereitgestellt werden.");
                    XMessageBox.Show(this, "Es können nur einzelne Abfragen bereitgestellt werden." + Environment.NewLine +
                        "Die aktuelle Abfrage besteht aus " + mehrheit + " Einzelabfragen. " + Environment.NewLine +
                        Environment.NewLine +
                        "Bitte beachten Sie, dass nur die aktuell angezeigte Teilabfrage bereitgestellt wird.",
                        "mivenia Query" , MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false, "lorneRa.htm#Abfrage");
                }
                // Wenn kein Bezeichnung,
                // Bezeichnung muss eindeutig sein, also aus Usability eingeben.
                if (_cbStatements.Text.Length == 0)
                {
                    // Only an empty string fails this check, so a name made only of spaces passes.
                    Logger.Warn("Es muss eine Bezeichnung für den Zugriff angegeben werden.");
                    XMessageBox.Show(this, "Es muss eine Bezeichnung für den Zugriff angegeben werden",
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false,
                        "lorneRa.htm#Abfrage");
                    _isBereitstellen = false;
                    return;
                }
                // Wenn keine Beschreibung, Meldung ausgeben
                // Beschreibung muss gefüllt sein, da aufgelistet unter Bezeichnung
                if (_txtBeschreibung.Text.Length == 0)
                {
                    Logger.Warn("Es muss eine Beschreibung für den Zugriff angegeben werden.");
                    XMessageBox.Show(this, "Es muss eine Beschreibung für den Zugriff angegeben werden",
                        "mivenia Query", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false,
                        "lorneRa.htm#Abfrage");
                    _isBereitstellen = false;
                    return;
                }
                // wenn kein SQL-Statement
                if (_txtUserInput.Text.Length == 0)
                {
                    Logger.Warn("Es muss ein SQL-Statement eingegeben werden.");
                    XMessageBox.Show(this, "Es muss ein SQL-Statement eingegeben werden", "mivenia Query",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false, "lorneRa.htm#Abfrage");
                    _isBereitstellen = false;
                    return;
                }
                // SQL konvertieren
                _txtUserInput.Text = ConvertSql(_txtUserInput.Text);
                // this adds and replaces previous name
                _mapSqlStatements[_cbStatements.Text] = _txtUserInput.Text;
                // The SQL, description and image-search flag are stored under the combo box text;
                // an existing name is overwritten, so each name holds one entry per map.
                _mapDescriptions[_cbStatements.Text] = _txtBeschreibung.Text;
                _mapFlagBildsuche[_cbStatements.Text] = _chkAbfrage.Checked;
                // extract attributes from the sql code
                QueryAttributes(_txtUserInput.Text);
                // sql statement generieren
                if (!GenerateSql())
                {
                    // By this point the maps already hold the new entries; only the button, the
                    // flag and the early return change.
                    _btnBereitstellen.Enabled = false;
                    _isBereitstellen = false;
                    return;
                }
                // Abfrage tab sichtbar
                tabQuery.SelectedTab = tabAnfrage;
                // Statement im Navigationscontainer zur Liste hinzufügen, wenn es noch nicht vorhanden ist
                if (!_cbStatements.Items.Contains(_cbStatements.Text))
                {
                    // The Contains check keeps the drop-down free of duplicate names when a
                    // statement is provided again.
                    _cbStatements.Items.Add(_cbStatements.Text);
                }
                // Eingabe erfolgt, da bisher noch nicht passiert
                ParameterEingabe = false;
                // Savedialog, bei Ermittlung Gültigkeitsdauer true
                var dlg = new DlgSaveName(!_chkAbfrage.Checked);
                // if OK, speichern
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // fileName setzen
                    CurrentFileName = dlg.FileName;
                    // FileMode.Create creates the file or truncates an existing one;
                    // FileShare.ReadWrite lets other readers and writers open it while it is
                    // written.
                    using (var fs = new FileStream(CurrentFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        using (var sw = new StreamWriter(fs, Encoding.Default))
                        {
                            // vorher bestückt
                            var sqlstatement = _cbStatements.Text;
                            // The record is the name, ";", the SQL passed through FlatString and
                            // then SimplifyString, and ";". With the flag set the line continues
                            // as "~" plus the description, otherwise with the description alone;
                            // the description gets only FlatString.
                            var data = sqlstatement + ";" + SimplifyString(FlatString(_mapSqlStatements[sqlstatement])) + ";";
                            // The image-search flag is kept in the record only as an optional "~"
                            // prefix to the description field.
                            if (_mapFlagBildsuche[sqlstatement])
                            {
                                data += "~";
                            }
                            data += FlatString(_mapDescriptions[sqlstatement]);
                            // in Datei schreiben
                            sw.WriteLine(data);
                        }
                    }
                }
            }
            // Flag löschen, man hat es geschafft
            _isBereitstellen = false;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Designer dispose pattern: the components container is released only when disposing is
        /// true and it exists, and the base Form is always disposed.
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
#endregion
