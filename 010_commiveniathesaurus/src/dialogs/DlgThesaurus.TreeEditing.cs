/*
 * Runs the interactive editing side of the thesaurus dialog: logging in to the database, starting
 * background imports into the keyword, category or place tree or their synonym lists, switching
 * the import mode through radio buttons, and a right-click menu that adds, deletes, renames, moves
 * and spell-checks tree nodes. The import methods reuse the credentials stored by Authenticate and
 * reconnect before each start. The tree imports also check, outside simulation, that the current
 * user may change the target tree. Each right-click handler sets _currentTreeViewInContext before
 * showing the shared menu, and the menu actions work on that tree's selected node. Completed edits
 * end in Synchronize2Trees, which flags unsaved changes and refreshes the mirrored view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using XMessageBox = com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.thesaurus.core;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.thesaurus.dialogs
{
    public partial class DlgThesaurus : Form
    {
        #region Baum bearbeiten
        /// <summary>
        /// Returns true when the node was unchecked. It returns false and leaves the node checked
        /// while any of its sub nodes is still selected, so the caller can tell whether the uncheck
        /// took effect.
        /// </summary>
        private bool Uncheck(string line)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                string strNodeName;
                TreeNode tNode;
                // Maps the incoming line to the node name that FindNode looks up.
                strNodeName = NodeNameToLine(line);
                tNode = FindNode(strNodeName);
                if (!HasSelectedSubNodes(tNode))
                {
                    tNode.Checked = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Stores the credentials in _user and _pass, which every import method later passes to
        /// ConnectToDb. On success it sets _bAuthenticated. If either value is empty, no connection
        /// is attempted and only a notice is shown.
        /// </summary>
        public void Authenticate(string user, string pass)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                _user = user;
                _pass = pass;
                // Resets the flag before the attempt, so an empty input, a wrong password or an
                // exception all leave it false.
                _bAuthenticated = false;
                // Both values must be non-empty. For example, a user name with an empty password
                // goes straight to the notice in the else branch.
                if (_user.Length > 0 && _pass.Length > 0)
                {
                    try
                    {
                        Int32 ret = Mivenia32.ConnectToDb(_user, _pass);
                        // ConnectToDb signals success with 0, the same test the import methods
                        // use. Any other return code is treated as a wrong login.
                        if (ret == 0)
                        {
                            _bAuthenticated = true;
                        }
                        else
                        {
                            XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                         MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Shows the inner exception's message when there is one, otherwise the
                        // exception's own message. The bare throw then passes the original
                        // exception and stack trace on to the caller.
                        MessageBox.Show((e.InnerException ?? e).Message);
                        throw;
                    }
                }
                else
                {
                    XMessageBox.XMessageBox.Show("Kennung und Passwort des mivenia Admins benötigt.",
                                                 "mivenia Anmeldung", MessageBoxButtons.OK,
                                                 MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Lade die Synonyme, aktualisiere die Liste.
        /// </summary>
        private void ImportSynonymeZuWorten()
        {
            // Reconnects with the stored credentials, then hands the reading to a
            // BackgroundWorker, so this method returns at once and the work finishes
            // asynchronously. RunWorkerAsync throws InvalidOperationException if that worker is
            // still busy.
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    _threadReadWortSynoyme.RunWorkerAsync();
                }
                else
                {
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Importiere den mivenia Schlagwortbaum.
        /// </summary>
        private void ImportWortBaum()
        {
            // Imports into the keyword tree. Outside simulation the user must hold the right to
            // change that tree. In simulation mode the check is skipped, so a dry run also works
            // for users without that right.
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (_bSimulation == false && Mivenia32.CurrentUserMayChangeSchlagwortbaum == false)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Schlagwort-Baum zu verändern.");
                    XMessageBox.XMessageBox.Show("Der aktuelle Benutzer verfügt derzeit nicht über das Recht, den Schlagwortbaum zu verändern." + Environment.NewLine + Environment.NewLine + "Bitte prüfen Sie unter Einstellungen die Benutzerrechtesteuerung und versuchen es anschließend erneut.", "Fehlende Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Information, true, "einstSonstige.htm#BenutzerrechteStererung");
                    // Returns before connecting, so no worker starts and _bSimulation is not
                    // touched on this path.
                    return;
                }

                // Logs in again with the credentials stored by Authenticate. A return value of 0
                // means the connection succeeded.
                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    Logger.Info("Importiere in den Schlagwortbaum");
                    _threadReadWortBaum.RunWorkerAsync();
                }
                else
                {
                    // no worker starts, so its completion cannot reset the simulation flag
                    _bSimulation = false;
                    Logger.Warn("Kennung und/oder Passwort falsch - Kennung " + _user);
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Unlike the tree imports, the synonym imports have no rights check and never read or
        /// reset _bSimulation. They only need a successful connection before the worker starts.
        /// </summary>
        private void ImportSynonymeZuKategorien()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    Logger.Info("Importiere Synonyme zu Kategorien");
                    _threadReadKategorieSynoyme.RunWorkerAsync();
                }
                else
                {
                    Logger.Warn("Kennung und/oder Passwort falsch - Kennung " + _user);
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as ImportWortBaum, but with the category-tree right and the
        /// category worker.
        /// </summary>
        private void ImportKategorieBaum()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (_bSimulation == false && Mivenia32.CurrentUserMayChangeKategoriebaum == false)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Kategorie-Baum zu verändern.");
                    // The notice offers Yes, No and Cancel, but the result is not read. The method
                    // returns whichever button is pressed.
                    XMessageBox.XMessageBox.Show("Der aktuelle Benutzer verfügt derzeit nicht über das Recht, den Kategoriebaum zu verändern." + Environment.NewLine + Environment.NewLine + "Bitte prüfen Sie unter Einstellungen die Benutzerrechtesteuerung und versuchen es anschließend erneut.", "Fehlende Berechtigung", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, true, "einstSonstige.htm#BenutzerrechteStererung");
                    return;
                }

                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    Logger.Info("Importiere in den Kategorienbaum");
                    _threadReadKategorieBaum.RunWorkerAsync();
                }
                else
                {
                    // no worker starts, so its completion cannot reset the simulation flag
                    _bSimulation = false;
                    Logger.Warn("Kennung und/oder Passwort falsch - Kennung " + _user);
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Starts the place synonym worker after a successful login and shows the login notice
        /// otherwise. There is no rights check and no simulation handling.
        /// </summary>
        private void ImportSynonymeZuOrten()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    Logger.Info("Importiere Synonyme zu Orten");
                    _threadReadOrtSynoyme.RunWorkerAsync();
                }
                else
                {
                    Logger.Warn("Kennung und/oder Passwort falsch - Kennung " + _user);
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as ImportWortBaum, for the place tree. The notice's button
        /// result is not read here either.
        /// </summary>
        private void ImportOrtBaum()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (_bSimulation == false && Mivenia32.CurrentUserMayChangeOrtbaum == false)
                {
                    Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Ort-Baum zu verändern.");
                    XMessageBox.XMessageBox.Show("Der aktuelle Benutzer verfügt derzeit nicht über das Recht, den Ortbaum zu verändern." + Environment.NewLine + Environment.NewLine + "Bitte prüfen Sie unter Einstellungen die Benutzerrechtesteuerung und versuchen es anschließend erneut", "Fehlende Berechtigung", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, true, "einstSonstige.htm#BenutzerrechteStererung");
                    return;
                }

                if (Mivenia32.ConnectToDb(_user, _pass) == 0)
                {
                    Logger.Info("Importiere in den Ortbaum");
                    _threadReadOrtBaum.RunWorkerAsync();
                }
                else
                {
                    // no worker starts, so its completion cannot reset the simulation flag
                    _bSimulation = false;
                    Logger.Warn("Kennung und/oder Passwort falsch - Kennung " + _user);
                    XMessageBox.XMessageBox.Show("Kennung und/oder Passwort falsch", "mivenia Anmeldung",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
            }
        }

        /// <summary>
        /// Button Simulation.
        /// Starte die Simulation; ein 'trockener' Testimport.
        /// </summary>
        private void BtnSimulateImportClick(object sender, EventArgs e)
        {
            // Sets _bSimulation before DoImport runs, because the tree import methods read it to
            // skip the rights check. The target tree and the spell-check button are hidden while
            // the dry run happens.
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                Logger.Info("Starte die Simulation");
                _bSimulation = true;
                _tvMivenia.Visible = false;
                _btnSpellCheck.Visible = false;
                DoImport();
            }
        }

        /// <summary>
        /// Shared warning for the link handlers below, shown when IsOnline reports no connection.
        /// </summary>
        public void NoNetWarning()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                Logger.Warn("Es besteht keine Internetverbindung");
                XMessageBox.XMessageBox.Show(this,
                                             "Es besteht keine Internetverbindung, darum kann auf diese Ressourcen nicht zugegriffen werden." +
                                             Environment.NewLine +
                                             "Bitte prüfen Sie die Netzwerkverbindung Ihres Computers und versuchen es anschließend erneut.",
                                             "Keine Netzwerkverbindung", MessageBoxButtons.OK,
                                             MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region LinkHandler

        private void LinkPixaForumThesaurusLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the support forum page through the operating system's default handler only
            // when online. Otherwise it shows the shared warning instead.
            if (IsOnline)
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/service/support/diskussionsforum.html");
            }
            else
            {
                NoNetWarning();
            }
        }

        private void LinkLabelThesaurusLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the same online check as the other link handlers before starting the web page.
            if (IsOnline)
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/Filme/Thesaurus1.html");
            }
            else
            {
                NoNetWarning();
            }
        }

        private void LinkPixaWebseiteThesaurusLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the same online check before opening the product page.
            if (IsOnline)
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/produkte/komponenten/thesaurus.html");
            }
            else
            {
                NoNetWarning();
            }
        }

        #endregion

        #region Radio Handler

        /// <summary>
        /// Hides all six mode images, so that each radio handler can then show exactly the one for
        /// its mode.
        /// </summary>
        private void HideImages()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                _imgKategoriebaum.Visible = false;
                _imgKetegorieSynonym.Visible = false;
                _imgOrtbaum.Visible = false;
                _imgOrtSynonym.Visible = false;
                _imgSchlagwortbaum.Visible = false;
                _imgSchlagwortSynonym.Visible = false;
            }
        }

        /// <summary>
        /// Selects the keyword tree mode. IdStrukturdefinitionsTyp is set to 0; the place tree uses
        /// 1, the category tree 2, and the keyword, place and category synonym modes use 3, 4 and
        /// 5. Tree modes turn the simulation tab on and synonym modes turn it off. CheckedChanged
        /// is raised both when a radio gets checked and when it loses the check, and each handler
        /// runs the same steps either way.
        /// </summary>
        private void RadioImportSchlagwortbaumCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                // The tree radios clear the target tree, because its contents belong to the
                // previously chosen tree type, and the simulation waits until it is built again.
                // The synonym radios leave it as it is.
                _tvMivenia.Nodes.Clear();
                _btnSimulateImport.Enabled = false;
                _imgSchlagwortbaum.Visible = true;
                IdStrukturdefinitionsTyp = 0;
                EnableSimulation(true);
                lblHeader.Text = _headerSchlagwortbaumImportieren;
                lblDescription.Text = _descriptionParameterZumSchlagwortbaumImportieren;
            }
        }

        /// <summary>
        /// Selects the category tree mode with type 2 and clears the target tree for the same
        /// reason as in the keyword handler.
        /// </summary>
        private void RadioImportKategoriebaumCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                _tvMivenia.Nodes.Clear();
                _btnSimulateImport.Enabled = false;
                _imgKategoriebaum.Visible = true;
                IdStrukturdefinitionsTyp = 2;
                EnableSimulation(true);
                lblHeader.Text = _headerKategoriebaumImportieren;
                lblDescription.Text = _descriptionParameterZumKategoriebaumImportieren;
            }
        }

        /// <summary>
        /// Selects the place tree mode with type 1. The simulate button stays disabled until the
        /// target tree is filled again.
        /// </summary>
        private void RadioImportOrtbaumCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                _tvMivenia.Nodes.Clear();
                _btnSimulateImport.Enabled = false;
                _imgOrtbaum.Visible = true;
                IdStrukturdefinitionsTyp = 1;
                EnableSimulation(true);
                lblHeader.Text = _headerOrtbaumImportieren;
                lblDescription.Text = _descriptionParameterZumOrtbaumImportieren;
            }
        }

        /// <summary>
        /// Selects the category synonym mode with type 5. The target tree is not cleared here, and
        /// the simulation tab is removed.
        /// </summary>
        private void RadioSynonymKategorieCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                _imgKetegorieSynonym.Visible = true;
                IdStrukturdefinitionsTyp = 5;
                EnableSimulation(false);
                lblHeader.Text = _headerSynonymeZuKategorien;
                lblDescription.Text = _descriptionParameterZumSynonymeZuKategorien;
            }
        }

        /// <summary>
        /// Selects the place synonym mode with type 4, using the same steps as the other synonym
        /// handlers.
        /// </summary>
        private void RadioSynonymOrtCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                _imgOrtSynonym.Visible = true;
                IdStrukturdefinitionsTyp = 4;
                EnableSimulation(false);
                lblHeader.Text = _headerSynonymeZuOrten;
                lblDescription.Text = _descriptionParameterZumSynonymeZuOrten;
            }
        }

        /// <summary>
        /// Selects the keyword synonym mode with type 3, using the same steps as the other synonym
        /// handlers.
        /// </summary>
        private void RadioSynonymSchlagwortCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HideImages();
                _imgSchlagwortSynonym.Visible = true;
                IdStrukturdefinitionsTyp = 3;
                EnableSimulation(false);
                lblHeader.Text = _headerSynonymeZuSchlagworten;
                lblDescription.Text = _descriptionParameterZumSynonymeZuSchlagworten;
            }
        }

        /// <summary>
        /// Records whether simulation is available and adds or removes the simulation tab to match.
        /// The Contains checks make repeated calls harmless: a second removal does nothing and the
        /// tab is never inserted twice.
        /// </summary>
        private void EnableSimulation(bool bEnable)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                _simulationEnabled = bEnable;
                if (bEnable == false)
                {
                    if (tabControl1.TabPages.Contains(tabPageSimulationTab))
                    {
                        tabControl1.TabPages.Remove(tabPageSimulationTab);
                    }
                }
                else
                {
                    if (!tabControl1.TabPages.Contains(tabPageSimulationTab))
                    {
                        // Puts the tab back at index 4, which makes it the fifth tab when at least
                        // four other pages are present.
                        tabControl1.TabPages.Insert(4, tabPageSimulationTab);
                    }
                }
            }
        }

        #endregion


        #region context menu

        /// <summary>
        /// Handles right-clicks on the data tree. The node under the cursor becomes the selected
        /// node, because every menu action reads SelectedNode. Nothing is shown when the click
        /// misses all nodes.
        /// </summary>
        private void TreeDataMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (e.Button.Equals(MouseButtons.Right))
                {
                    System.Drawing.Point mousePointDataTree = new System.Drawing.Point(e.X, e.Y);
                    TreeNode currentNode = _treeData.GetNodeAt(mousePointDataTree);
                    if (currentNode != null)
                    {
                        _treeData.SelectedNode = currentNode;
                        // Paste is offered only after a node has been copied into _copiedTreenode.
                        // All other actions are always available in this tree.
                        einfügenToolStripMenuItem.Enabled = (_copiedTreenode != null);
                        synonymeSuchenToolStripMenuItem.Enabled = true;
                        begriffLöschenToolStripMenuItem.Enabled = true;
                        kopierenToolStripMenuItem.Enabled = true;
                        sortierenToolStripMenuItem.Enabled = true;
                        verschiebenToolStripMenuItem.Enabled = true;
                        begriffHinzufügenToolStripMenuItem.Enabled = true;
                        begriffUmbenennenToolStripMenuItem.Enabled = true;
                        rechtschreibkontrolleToolStripMenuItem.Enabled = true;
                        // Points the shared menu at this tree, because the menu handlers act on
                        // _currentTreeViewInContext rather than on the sender.
                        _currentTreeViewInContext = _treeData;
                        _contextMenuStripTree.Show(_treeData, mousePointDataTree);
                    }
                }
            }
        }

        /// <summary>
        /// Handles right-clicks on the target tree. Here every structural action is disabled, and
        /// at most rename and spell check stay available. Blue nodes cannot be renamed or
        /// spell-checked.
        /// </summary>
        private void TreeViewMiveniaMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                if (e.Button.Equals(MouseButtons.Right))
                {
                    System.Drawing.Point mousePointtvMivenia = new System.Drawing.Point(e.X, e.Y);
                    TreeNode currentNode = _tvMivenia.GetNodeAt(mousePointtvMivenia);
                    if (currentNode != null)
                    {
                        _tvMivenia.SelectedNode = currentNode;
                        synonymeSuchenToolStripMenuItem.Enabled = false;
                        begriffLöschenToolStripMenuItem.Enabled = false;
                        einfügenToolStripMenuItem.Enabled = false;
                        kopierenToolStripMenuItem.Enabled = false;
                        sortierenToolStripMenuItem.Enabled = false;
                        verschiebenToolStripMenuItem.Enabled = false;
                        begriffHinzufügenToolStripMenuItem.Enabled = false;

                        if (currentNode.ForeColor == Color.Blue)
                        {
                            begriffUmbenennenToolStripMenuItem.Enabled = false;
                            rechtschreibkontrolleToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            begriffUmbenennenToolStripMenuItem.Enabled = true;
                            rechtschreibkontrolleToolStripMenuItem.Enabled = true;
                        }

                        // In category mode the three fixed names KUNST, FAVORIT and GESCHUETZT are
                        // also locked. For example, a black KUNST node is locked in category mode
                        // but can be renamed in keyword mode. Other nodes repeat the blue test, so
                        // they end up exactly as set above.
                        if (radio_Import_Kategoriebaum.Checked == true)
                        {
                            if (currentNode.Text == "KUNST" || currentNode.Text == "FAVORIT" || currentNode.Text == "GESCHUETZT")
                            {
                                begriffUmbenennenToolStripMenuItem.Enabled = false;
                                rechtschreibkontrolleToolStripMenuItem.Enabled = false;
                            }
                            else
                            {
                                if (currentNode.ForeColor == Color.Blue)
                                {
                                    begriffUmbenennenToolStripMenuItem.Enabled = false;
                                    rechtschreibkontrolleToolStripMenuItem.Enabled = false;
                                }
                                else
                                {
                                    begriffUmbenennenToolStripMenuItem.Enabled = true;
                                    rechtschreibkontrolleToolStripMenuItem.Enabled = true;
                                }
                            }
                        }
                        _currentTreeViewInContext = _tvMivenia;
                        _contextMenuStripTree.Show(_tvMivenia, mousePointtvMivenia);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new term on the same level as the selected node, taken before the dialog opens.
        /// The entered text serves as both key and text of the node. A node at the root level gets
        /// its sibling in the tree's own root collection.
        /// </summary>
        private void ContextMenuNeuGleicheEbeneClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode nodeSelected = _currentTreeViewInContext.SelectedNode;
                DlgNewNode dlgNewKnowledgeNode = new DlgNewNode(this, _thesaurus);
                if (dlgNewKnowledgeNode.ShowDialog() == DialogResult.OK)
                {
                    if (nodeSelected.Parent != null)
                    {
                        //new knowledgeleaf wird erstellt
                        nodeSelected.Parent.Nodes.Add(dlgNewKnowledgeNode.NewNode, dlgNewKnowledgeNode.NewNode);
                    }
                    else
                    {
                        _currentTreeViewInContext.Nodes.Add(dlgNewKnowledgeNode.NewNode, dlgNewKnowledgeNode.NewNode);
                    }

                    Synchronize2Trees();
                }
            }
        }

        /// <summary>
        /// Adds the new term as a child of the selected node and expands that node so the new child
        /// is visible.
        /// </summary>
        private void ContextMenuNeuUntergeordnetClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode nodeSelected = _currentTreeViewInContext.SelectedNode;
                DlgNewNode dlgNewKnowledgeNode = new DlgNewNode(this, _thesaurus);
                if (dlgNewKnowledgeNode.ShowDialog() == DialogResult.OK)
                {
                    nodeSelected.Nodes.Add(dlgNewKnowledgeNode.NewNode, dlgNewKnowledgeNode.NewNode);
                    nodeSelected.Expand();
                    Synchronize2Trees();
                }
            }
        }

        /// <summary>
        /// Menu entry for deleting a term. It only forwards to DeleteSelectedNode.
        /// </summary>
        private void BegriffLöschenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                DeleteSelectedNode();
            }
        }

        /// <summary>
        /// Deletes the selected node of the context tree after a confirmation. The prompt asks
        /// about the whole subtree when the node has children. Only Yes deletes; No and Cancel
        /// leave the tree unchanged.
        /// </summary>
        private void DeleteSelectedNode()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode selectedNode = _currentTreeViewInContext.SelectedNode;
                if (selectedNode != null)
                {
                    DialogResult res;
                    if (selectedNode.Nodes.Count > 0)
                    {
                        res = XMessageBox.XMessageBox.Show(
                            "Soll der selektierte Begriff samt aller Unterbegriffe wirklich gelöscht werden?" +
                            Environment.NewLine + "Begriff: '" + selectedNode.Text + "'", "Viele Begriffe löschen",
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }
                    else
                    {
                        res =
                            XMessageBox.XMessageBox.Show(
                                "Soll der selektierte Begriff wirklich gelöscht werden?" + Environment.NewLine +
                                "Selektierter Begriff: " + selectedNode.Text + "' ", "Einen Begriff löschen",
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }
                    if (res == DialogResult.Yes)
                    {
                        Logger.Info("Lösche Knoten: " + selectedNode.Text);
                        // A node at the root level has no parent, so it is removed from the tree
                        // view's own collection instead.
                        if (selectedNode.Parent != null)
                        {
                            selectedNode.Parent.Nodes.Remove(selectedNode);
                        }
                        else
                        {
                            _currentTreeViewInContext.Nodes.Remove(selectedNode);
                        }
                        // Refreshes the selection count after the node and its subtree have left
                        // the tree, then marks the change.
                        CountAnzahlSelektiert();
                        Synchronize2Trees();
                    }
                }
            }
        }

        /// <summary>
        /// Marks the dialog as changed. When two views are shown, the second view is rebuilt from
        /// _treeData, whichever tree was edited. It is cleared first so that CopyTree does not
        /// append a second copy.
        /// </summary>
        private void Synchronize2Trees()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                HasChanges = true;
                
                if (_twoViewDisplay)
                {
                    _treeData_2.Nodes.Clear();
                    CopyTree(_treeData, _treeData_2);
                }
               
            }
        }

        private void ContextMenuUmbenennenClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                OpenDialogForRenameNode();
            }
        }

        /// <summary>
        /// Asks for the new name. RenameDb is called while the node still holds the old text,
        /// because the database rename needs both names. Only then is the node text replaced.
        /// </summary>
        private void OpenDialogForRenameNode()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode currentTreenode = _currentTreeViewInContext.SelectedNode;
                DlgRenameNode dlg = new DlgRenameNode(this, currentTreenode.Text, _thesaurus);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    RenameDb(currentTreenode.Text, dlg.RenamedNode);
                    currentTreenode.Text = dlg.RenamedNode;
                    Synchronize2Trees();
                }
            }
        }

        /// <summary>
        /// Writes a rename to the database, selecting the target by the checked radio button.
        /// </summary>
        private void RenameDb(string oldString, string newString)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                // 2007-12-13
                // Nur wenn es der Schlagwortbaum, der Kategoriebaum bzw der Ortbaum ist darf umbenannt werden.
                if (_currentTreeViewInContext == _tvMivenia)
                {
                    // Skips the database call when the name did not change, for example when the
                    // dialog is confirmed without edits.
                    if (oldString.Equals(newString) == false)
                    {
                        // The default applies when a synonym radio is checked, because none of the
                        // three tests below then matches. Since the radios exclude each other, at
                        // most one test overrides it; with the place radio checked, for example,
                        // the result is DB_ORTBAUM.
                        Mivenia32.DbFunktion nFunkt = Mivenia32.DbFunktion.DB_SCHLAGWORTBAUM;
                        if (radio_Import_Schlagwortbaum.Checked)
                        {
                            Logger.Info("Umbenennung des Schlagwortes " + oldString + " -> " + newString);
                            nFunkt = Mivenia32.DbFunktion.DB_SCHLAGWORTBAUM;
                        }
                        if (radio_Import_Ortbaum.Checked)
                        {
                            Logger.Info("Umbenennung des Ortes " + oldString + " -> " + newString);
                            nFunkt = Mivenia32.DbFunktion.DB_ORTBAUM;
                        }
                        if (radio_Import_Kategoriebaum.Checked)
                        {
                            Logger.Info("Umbenennung der Kategorie " + oldString + " -> " + newString);
                            nFunkt = Mivenia32.DbFunktion.DB_KATEGORIEBAUM;
                        }
                        // A false result is logged and shown to the user but not thrown, so the
                        // caller goes on to set the new node text.
                        if (Mivenia32.Rename(nFunkt, oldString, newString) == false)
                        {
                            Logger.Warn("Umbenennen fehlgeschlagen.");
                            MessageBox.Show("Umbenennung fehlgeschlagen.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the spell engine in synonym mode for the selected term. The dialog is shown only
        /// when IsValid is true, and the &amp;&amp; stops it from opening otherwise.
        /// </summary>
        private void ContextMenuFindeSynonymeClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode nodeSelected = _currentTreeViewInContext.SelectedNode;
                DlgSpellEngine dlg = new DlgSpellEngine(this, this, nodeSelected.Text,
                                                        DlgSpellEngine.Modus.Synonymsuche, _thesaurus);
                if (dlg.IsValid && dlg.ShowDialog() == DialogResult.OK)
                {
                    Int32 nDoppelt = 0;
                    // Counts every chosen synonym, including those skipped below, so the message
                    // can show a total larger than the number of nodes added.
                    Int32 nAnzahl = dlg.ChoosenSynonyms.Count;
                    foreach (string s in dlg.ChoosenSynonyms)
                    {
                        // Skips a synonym that already appears in the node's line of ancestors.
                        // Such skips are silent and do not count as duplicates.
                        if (ContainsElementInParents(nodeSelected, s) == false)
                        {
                            //2007-11-01
                            //Einen Knoten erstellen. Jedoch mit eindeutig Text, denn das Attribut
                            //Name darf nur einmal vorkommen.
                            string getesterText = GetUniqueEntry(s);
                            TreeNode tnodeNewSynonym = nodeSelected.Nodes.Add(getesterText, getesterText);
                            // A changed text means the synonym was not unique. For example, three
                            // chosen synonyms with one renamed produce a message with total 3 and
                            // non-unique count 1.
                            if (getesterText != s)
                            {
                                nDoppelt++;
                                //Den Text einfärben wenn er verändert werden musste.
                                tnodeNewSynonym.ForeColor = Color.Red;
                            }
                        }
                    }
                    if (nDoppelt > 0)
                    {
                        XMessageBox.XMessageBox.Show(this,
                                                     "Es wurden mehrere Synonyme hinzugefügt einige davon waren nicht eindeutig." +
                                                     Environment.NewLine + "Anzahl Synonyme " + nAnzahl +
                                                     Environment.NewLine + "Anzahl nicht eindeutig: " + nDoppelt +
                                                     Environment.NewLine +
                                                     "Die Duplikate wurden mit der Endung _1 eingefügt.", "Synonyme",
                                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    nodeSelected.Expand();
                    Synchronize2Trees();
                }
            }
        }

        /// <summary>
        /// Opens the spell engine in spelling mode and replaces the term with the chosen word,
        /// renaming it in the database first.
        /// </summary>
        private void ContextMenuCheckRechtschreibungClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode nodeSelected = _currentTreeViewInContext.SelectedNode;
                DlgSpellEngine dlg = new DlgSpellEngine(this, this, nodeSelected.Text,
                                                        DlgSpellEngine.Modus.Rechtschreibpruefung, _thesaurus);
                if (dlg.IsValid && dlg.ShowDialog() == DialogResult.OK)
                {
                    RenameDb(nodeSelected.Text, dlg.ChoosenWord);
                    nodeSelected.Text = dlg.ChoosenWord;
                    // Resetting to black clears the red mark left by a duplicate synonym. A black
                    // node is also not locked by the blue-colour test in the target tree menu.
                    nodeSelected.ForeColor = Color.Black;
                    Synchronize2Trees();
                }
            }
        }

        /// <summary>
        /// Moves the node one level up. A clone of the node and its whole subtree is added under
        /// the grandparent and the original is then removed. A node that is already in the tree
        /// cannot be added elsewhere, which is why the clone is used.
        /// </summary>
        private void ContextMenuMoveNodeUpClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode selectedTreeNode = _currentTreeViewInContext.SelectedNode;

                TreeNode nodeNew = (TreeNode)selectedTreeNode.Clone();
                // For a path A > B > C, moving C makes it the last child of A. Moving B, whose
                // parent A is at the root, puts B at the end of the root list, and a root node
                // itself is re-added at the end of that list.
                if (selectedTreeNode.Parent != null && selectedTreeNode.Parent.Parent != null)
                {
                    selectedTreeNode.Parent.Parent.Nodes.Add(nodeNew);
                }
                else
                {
                    _currentTreeViewInContext.Nodes.Add(nodeNew);
                }
                selectedTreeNode.Remove();
                _currentTreeViewInContext.SelectedNode = nodeNew;
                Synchronize2Trees();
            }
        }

        /// <summary>
        /// Moves the selected node and its subtree under a target chosen by name in DlgFindNode,
        /// again by cloning, adding and removing the original.
        /// </summary>
        private void ContextMenuMoveNodeInTreeClick(object sender, EventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode selectedTreeNode = _currentTreeViewInContext.SelectedNode;

                DlgFindNode dlg = new DlgFindNode(this);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    TreeNode tnFound = FindNode(dlg.FoundNode);
                    bool bInSubtree = false;
                    // Walks up from the target to the root. If the selected node is the target or
                    // one of its ancestors, the move would put the node inside its own subtree and
                    // is refused. For example, moving A under its grandchild C finds A on the walk
                    // C, B, A.
                    for (TreeNode tn = tnFound; tn != null; tn = tn.Parent)
                    {
                        if (tn == selectedTreeNode)
                        {
                            bInSubtree = true;
                            break;
                        }
                    }
                    // A null result from FindNode skips the loop and the move. Both refusals
                    // happen without any message.
                    if (tnFound != null && !bInSubtree)
                    {
                        TreeNode nodeNew = (TreeNode)selectedTreeNode.Clone();
                        tnFound.Nodes.Add(nodeNew);
                        selectedTreeNode.Remove();
                        _currentTreeViewInContext.SelectedNode = nodeNew;
                        Synchronize2Trees();
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Refreshes the status strip whenever the selection in the data tree changes.
        /// </summary>
        private void TreeDataAfterSelect(object sender, TreeViewEventArgs e)
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                AktuelleSelektionAnzeigen();
            }
        }

        /// <summary>
        /// Shows the path of the selected data tree node in the status strip. This happens only
        /// while the tree tab is active; otherwise the previous text stays.
        /// </summary>
        private void AktuelleSelektionAnzeigen()
        {
            using (LogManager.Tracer trace = LogManager.GetTracer(Logger))
            {
                TreeNode selectedTreeNode = _treeData.SelectedNode;
                if (selectedTreeNode != null)
                {
                    if (tabControl1.SelectedTab == tabPageTree)
                    {
                        toolStripStatusCurrentTree.Text = GetPathInTree(selectedTreeNode);
                    }
                }
            }
        }
    }
}
