/*
 * Runs the thesaurus dialog's event handling. Load first shows the authentication dialog until it
 * succeeds or is cancelled; only after that does it set up text, start state and the remaining
 * event subscriptions. Most handlers work on the shared form state: the two tree views, the list
 * boxes, the tab control, the selection count and the simulation flag. Many of them hand their
 * work to helpers in other parts of the partial class. The suppressed-message settings come from a
 * file in the user's documents when the form loads and are written back to it when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using System.ComponentModel;
using com.mivenia.thesaurus.com.mivenia.thesaurus;
using com.mivenia.framework.common;
using com.mivenia.transfer.tools;
using com.mivenia.thesaurus.tools;

namespace com.mivenia.thesaurus.dialogs
{
	public partial class DlgThesaurus : Form
	{
        /// <summary>
        /// Custom comparer for the "CountItems" column of the StructureFileInfo binding list. It
        /// compares the two CountItems values: 3 against 5 gives -1, equal values give 0 and 5
        /// against 3 gives 1. The result is negated when sorting descending, so 3 against 5 becomes
        /// 1. For any other column the result is whatever args already held, and that is also
        /// negated when descending. Handled is set on every call.
        /// </summary>
        private static void DlgThesaurusSortEvent (SortableBindingListSortCompareEventArgs args)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (args.ColumnName == "CountItems")
                {
                    StructureFileInfo sfiA = (StructureFileInfo)args.Value1;
                    StructureFileInfo sfiB = (StructureFileInfo)args.Value2;
                    int iA = sfiA.CountItems;
                    int iB = sfiB.CountItems;
                    if (iA == iB) args.SortResult = 0;
                    if (iA < iB) args.SortResult = -1;
                    if (iA > iB) args.SortResult = 1;
                }

                if (args.Direction == ListSortDirection.Descending) args.SortResult *= -1;
                args.Handled = true;
            }
        }

        /// <summary>
        /// Moves the dragged node under the node below the mouse pointer in the drop tree. When
        /// dropping between the two views, the same move is also made in the other view by matching
        /// node texts. When dropping within one view while the two-view display is on, the whole
        /// tree is copied into the other view afterwards. Either way, both views show the same
        /// structure.
        /// </summary>
        private void TreeDataDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode tnToCopy, tnToInsertBeneath;
                TreeNode tnInOtherTree, tnToInsertInOtherTree, tnRemoveInOtherTree;
                TreeView tvSource, tvDest;

                // This is null if the drag data is not a TreeNode; the guard below then ignores
                // the drop.
                tnToCopy = e.Data.GetData(typeof(TreeNode)) as TreeNode; 
                // Drag event coordinates are in screen space, so they must be converted to the
                // destination tree's client coordinates before GetNodeAt can find the target.
                Point point = _currentDragDestinationTree.PointToClient(new Point(e.X, e.Y));
                tnToInsertBeneath = _currentDragDestinationTree.GetNodeAt(point);

                // Drop only onto a node outside the dragged node's subtree (in the other view:
                // outside the subtree of the node with the dragged text) and only when the dragged
                // data is a TreeNode; removing the original would otherwise remove the clone too.
                if (tnToInsertBeneath != null && tnToInsertBeneath != _currentDraggedNode && _currentDraggedNode != null && !IsDirectParentNode(tnToInsertBeneath, _currentDragDestinationTree == _currentDragTree ? _currentDraggedNode : FindNodeInTree(_currentDraggedNode.Text, _currentDragDestinationTree)) && tnToCopy != null)
                {
                    // Set only once the drop guard has passed, so a rejected drop does not mark
                    // the document as changed.
                    HasChanges = true;
                    if (_currentDragDestinationTree != _currentDragTree) // DragDrop between 2 trees 
                    {
                        // The drop went into the other view. This finds the node with the same
                        // text as the drop target in the tree the drag started from, so the move
                        // can be mirrored there.
                        tnInOtherTree = FindNodeInTree(tnToInsertBeneath.Text, _currentDragTree);
                        // This is a separate clone, because one TreeNode instance cannot belong to
                        // two trees at once.
                        tnToInsertInOtherTree = (TreeNode)tnToCopy.Clone();
                        tnInOtherTree.Nodes.Add(tnToInsertInOtherTree);
                        tnInOtherTree.Expand();
                        // Removes the dragged term's copy from the drop tree, so that after the
                        // original is cloned under the target no duplicate text is left in that
                        // view.
                        tnRemoveInOtherTree = FindNodeInTree(tnToCopy.Text, _currentDragDestinationTree);
                        tnRemoveInOtherTree.Remove();
                    }

                    // in this or in the other tree
                    TreeNode tnToClone = (TreeNode)tnToCopy.Clone(); // target tree after cloning and before removing the node!!!
                    tnToInsertBeneath.Nodes.Add(tnToClone);
                    tnToInsertBeneath.Expand(); 

                    // The original leaves its source tree only after its clone has been inserted.
                    // The insertion itself comes after the Clone call.
                    tnToCopy.Remove(); // remove in current tree

                    if (_currentDragDestinationTree == _currentDragTree && _twoViewDisplay)
                    {
                        // if TwoViewMode is active copy the current tree to the other tree
                        tvSource = _currentDragTree;
                        // Picks the other of the two views as the copy target: whichever of
                        // _treeData and _treeData_2 the drag did not start from.
                        tvDest = (_treeData == _currentDragTree) ? _treeData_2 : _treeData;
                        // The destination is emptied first, so CopyTree rebuilds it instead of
                        // appending to the old nodes.
                        tvDest.Nodes.Clear();
                        CopyTree(tvSource, tvDest);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the toolbar button for suppressed messages in step with the message box's count.
        /// It is hidden at zero and shown with a singular or plural tooltip otherwise. For example,
        /// 3 gives "3 ausgeblendete Meldungen verwalten".
        /// </summary>
        private void XMessageBoxCountChanged (int count)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (count == 0) // no suppressed messages
                {
                    toolbarButtonMessagebox.Visible = false;
                }
                else // some suppressed messages
                {
                    toolbarButtonMessagebox.Visible = true;
                    if (count == 1)
                    {
                        toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldung verwalten";
                    }
                    else
                    {
                        toolbarButtonMessagebox.ToolTipText = count + " ausgeblendete Meldungen verwalten";
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the form when it loads. The order matters: authentication comes first, then the
        /// Closing and Shown handlers, then text, initial state and control events. Leaving through
        /// the cancel path therefore skips everything after authentication.
        /// </summary>
        private void DlgThesaurusLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Subscribed before the suppressed messages are loaded, so any CountChanged raised
                // while loading already reaches the toolbar button.
                XMessageBox.CountChanged += XMessageBoxCountChanged;
                XMessageBox.LoadSuppressedMessages(Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages));

                statusStrip1.ShowItemToolTips = true;
                // The status strip shows exactly one of the two network icons, chosen by IsOnline.
                tsNetworkConnected.Visible = IsOnline;
                tsNetworkDisconnected.Visible = !IsOnline;

                LogManager.CheckLogfiles();

                // With KeyPreview on, the form gets key presses before the focused control, so
                // DlgThesaurusKeyDown sees Esc, F1, Ctrl+O and Ctrl+F from anywhere in the dialog.
                KeyPreview = true;

                this.KeyDown += new KeyEventHandler(DlgThesaurusKeyDown);

                bool bExitApp = false;
                // Shows the authentication dialog again and again until _bAuthenticated is set.
                // Only a Cancel result while still unauthenticated ends the loop without logging
                // in. Any other unsuccessful result opens a fresh dialog.
                while (!_bAuthenticated)
                {
                    DlgAuthentication dlgAuthentication = new DlgAuthentication(this);
                    DialogResult dresult = dlgAuthentication.ShowDialog();
                    if (!_bAuthenticated && dresult == DialogResult.Cancel)
                    {
                        bExitApp = true;
                        break;
                    }
                }

                if (bExitApp)
                {
                    // Application.Exit only posts the exit: the rest of this method must not run,
                    // and neither the exit question nor the start hint may come.
                    Application.Exit();
                    return;
                }
                // Subscribed only after authentication has succeeded, so the exit question and the
                // start hint never appear on the cancel path above.
                this.Closing += new CancelEventHandler(DlgThesaurusClosing);
                this.Shown += new EventHandler(DlgThesaurusShown);

                InitStrings();
                this._goupActions.Visible = true;

                // Called directly with null arguments to set the state for the current tab once.
                // The SelectedIndexChanged subscription below only covers later tab changes.
                OnIndexChanged(null, null);
                HideImages();

                this._imgSchlagwortbaum.Visible = true;
                this.tabControl1.SelectedIndexChanged += new EventHandler(OnIndexChanged);
                this._treeData.AfterCheck += new TreeViewEventHandler(TreeDataAfterCheck);
                this._treeData.MouseUp += new MouseEventHandler(TreeDataMouseUp);
                this._treeData.KeyDown += new KeyEventHandler(TreeDataKeyDown);
                this._tvMivenia.MouseUp += new MouseEventHandler(TreeViewMiveniaMouseUp);
                this._tvMivenia.DoubleClick += new EventHandler(TvMiveniaDoubleClick);
                this._lstBoxSelectedItems.KeyDown += new KeyEventHandler(LstBoxSelectedItemsKeyDown);
                this._lstBoxSelectedItems.DoubleClick += new EventHandler(LstBoxSelectedItemsDoubleClick);
                this._lstBoxAllItems.DoubleClick += new EventHandler(LstBoxAllItemsDoubleClick);
                this.radioButtonUseRemoteFile.CheckedChanged += new EventHandler(RadioButtonUseRemoteFileCheckedChanged);
                this.radioButtonUseLocalFile.CheckedChanged += new EventHandler(RadioButtonUseLocalFileCheckedChanged);
                Disable2TreeView();
                SetSettingsForLocalFileUsage();
                _currentTreeViewInContext = _treeData;
                dataGridView1.SelectionChanged += new EventHandler(DataGridView1SelectionChanged);
                dataGridView1.DoubleClick += new EventHandler(DataGridView1DoubleClick);
                // The handler is attached before SelectedIndex is set, so setting index 0 can
                // raise it when the index actually changes.
                comboBox1.SelectedIndexChanged += new EventHandler(ComboBox1SelectedIndexChanged);
                comboBox1.SelectedIndex = 0;
                cbEncoding.SelectedIndexChanged += new EventHandler(CbEncodingSelectedIndexChanged);
                txtSeparator.TextChanged += new EventHandler(TxtSeparatorTextChanged);

                // Static registration on the generic list type, so the custom comparer serves all
                // SortableBindingList<StructureFileInfo> instances, not just this form's.
                SortableBindingList<StructureFileInfo>.SortEvent += DlgThesaurusSortEvent;
                SortableBindingList<StructureFileInfo>.AddCustomSortedColumn("CountItems");
            }
        }

        /// <summary>
        /// Shows the information box about editing term trees. The static _formIsShown flag limits
        /// this to the first time a form of this type is shown in the process. The message box gets
        /// a help topic and, judging by the final true argument, can be suppressed by the user.
        /// </summary>
        static private void DlgThesaurusShown(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_formIsShown) return;

                XMessageBox.Show(
                    "Information zum Bearbeiten von Begriffsbäumen" + Environment.NewLine
                    + Environment.NewLine
                    + "Sie können mit dem Thesaurus vorgefertigte Begriffsbäume einlesen (aus lokaler Datei oder vom mivenia Server)" + Environment.NewLine
                    + "und diese Begriffe ganz oder zu Teilen in Ihren Begriffsbam (für Kategorien, Schlagworte oder Orte) einlesen." + Environment.NewLine
                    + Environment.NewLine
                    + "Wenn Sie keine neuen Begriffe dazuladen, sondern Ihre Bäume nur umformatieren, oder eine Rechtschreibkontrolle durchführen " + Environment.NewLine
                    + "möchten, beachten Sie bitte auch die Dokumentation durch Klick auf das blaue Fragezeichen, F1 und den folgenden Link:"
                    + Environment.NewLine
                    + "http://www.help-portal.example/downloads/KorrekturVonBegriffen.pdf",
                    "Thesaurus", MessageBoxButtons.OK, MessageBoxIcon.Information, true, "Thesaurus.htm");
                _formIsShown = true;
            }
        }

        /// <summary>
        /// Double-clicking a term in the preview tree jumps to the same term in the tree of new
        /// terms, looked up by text with FindNode. The tree tab is selected when it is found. If
        /// the text is not among the new terms, an information box says it cannot be changed.
        /// </summary>
        private void TvMiveniaDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_tvMivenia.SelectedNode != null)
                {
                    // The context is set to _treeData before the lookup, whether or not the node
                    // is then found.
                    _currentTreeViewInContext = _treeData;
                    TreeNode tn = FindNode(_tvMivenia.SelectedNode.Text);
                    if (tn != null)
                    {
                        _treeData.SelectedNode = tn;
                        tabControl1.SelectedTab = tabPageTree;
                    }
                    else
                    {
                        XMessageBox.Show(
                            "Bei dem gewählten Begriff handelt es sich um keinen neuen Begriff" + Environment.NewLine
                            + "Darum ist dieser nicht in der Liste der neuen Begriffe vorhanden und " + Environment.NewLine
                            + "kann somit auch nicht verändert werden.",
                            "Begriff ändern", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                    }
                }
            }
        }

        /// <summary>
        /// Delete removes the selected node and F2 opens the rename dialog. Both keys are checked
        /// on their own, and each calls its helper once.
        /// </summary>
        private void TreeDataKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Delete)
                {
                    DeleteSelectedNode();
                }

                if (e.KeyCode == Keys.F2)
                {
                    OpenDialogForRenameNode();
                }
            }
        }

        private void DataGridView1DoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The wait cursor is shown and the form suspended before the remote file is
                // opened. Nothing in this handler undoes that.
                Suspender.ShowSandTimerAndSuspend(this);
                OpenSelectedRemoteFile();
            }
        }

        /// <summary>
        /// Asks whether to quit and cancels the close unless the answer is Yes. In both cases it
        /// then tries to write the suppressed-message settings to the documents file.
        /// </summary>
        private void DlgThesaurusClosing(object sender, CancelEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!ExitApplicationWithQuestion()) e.Cancel = true;

                string fileName = "";
                try
                {
                    fileName = Io.GetFileNameInMiveniaDocuments(FileNameSuppressedMessages);
                    if (File.Exists(fileName))
                    {
                        // Resetting the attributes to Normal clears a read-only flag that would
                        // otherwise make the following write fail.
                        File.SetAttributes(fileName, FileAttributes.Normal);
                    }
                    XMessageBox.StoreSuppressedMessages(fileName);
                }
                catch (Exception ex)
                {
                    // A plain MessageBox is used here instead of XMessageBox, because this error
                    // is about storing XMessageBox's own settings. If the path lookup itself
                    // threw, fileName is still the empty string in this text.
                    MessageBox.Show(
                        "Die Einstellungen der ausgeblendeten Meldungen konnten nicht gespeichert werden." + Environment.NewLine
                        + "Beim Schreibzugriff auf die Datei " + fileName + Environment.NewLine
                        + "kam es zu folgendem Fehler:" + Environment.NewLine
                        + ex.Message + Environment.NewLine 
                        + Environment.NewLine
                        + "Bitte stellen Sie den Zugriff auf diese Datei sicher und versuchen es erneut.",
                        "Konfigurierbare Meldungen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Attaches the tooltips for the dialog's buttons, check boxes and input fields to one
        /// shared ToolTip instance. ShowAlways lets the tips appear even when the form is not the
        /// active window.
        /// </summary>
        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                ToolTip tt = new ToolTip();
                tt.ShowAlways = true;
                tt.SetToolTip(this.btnRefreshClient, "Informationen zu öffentlichen Strukturdefinitionsdateien erneut vom Server laden.b");
                tt.SetToolTip(this.txtSeparator, "Das Trennzeichen der CSV-Datei");
                tt.SetToolTip(this._chkSelectUnterbegriffe, 
                    "Untergeordnete Begriffe beim Selektieren autimatisch anwählen." + Environment.NewLine +
                    "Übergeordnete Begriffe werden und müssen immer automatisch selektiert werden.");
                tt.SetToolTip(this.cbEncoding, "Kodierung der einzulesenden CSV-Datei (Umlaute und Sonderzeichen)");
                tt.SetToolTip(this._btnFindNode, "Begriff im Baum suchen... (CTRL-F)");
                tt.SetToolTip(this.btnAbout, "zeigt Informationen zur aktuellen Version von mivenia Thesaurus");
                tt.SetToolTip(this._btnSimulateImport, 
                    "Simuliert den Import der selektierten Begriffe in den gewählten mivenia-Baum." + Environment.NewLine +
                    "Dazu muss zunächst der entsprechende mivenia-Baum angezeigt werden. Die neuen Begriffe werden dann einsortiert.");
                tt.SetToolTip(this._btnBaumAufbauen, 
                    "Zeigt den gewünschten Baum an, der sich aktuell in der mivenia Datenbank befindet." + Environment.NewLine +
                    "Nach der Anzeige des Baumes kann der Import der selektierten Begriffe in dem Baum simuliert werden." + Environment.NewLine + 
                    "Nach der Simulation kann durch erneuten Klick auf die Schaltfläche wieder der Originalbaum angezeigt werden.");
                tt.SetToolTip(this._btnSaveSelection, "Speichert die selektierten Begriffe in einer neuen CSV-Datendatei ab.");
                tt.SetToolTip(this._btnUploadSelection, "Veröffentlicht die selektierten Begriffe.");
                tt.SetToolTip(this._btnSaveMiveniaTree, "Speichert den Baum in einer neuen CSV-Datendatei ab.");
                tt.SetToolTip(this._chkShowSelectedOnly,
                    "Zeigt nur die selektierten Begriffe an." + Environment.NewLine +
                    "In dieser Ansicht können selektierte Begriffe mit DEL entfernt werden.");
                tt.SetToolTip(this._linkPixaWebseiteThesaurus,
                    "Öffnet den Internet Explorer mit der mivenia Thesaurus Webseite." + Environment.NewLine +
                    "Hier gibt es kostenlose CSV-Dateien zum Download.");
                tt.SetToolTip(this._linkPixaForumThesaurus,
                    "Öffnet den Internet Explorer mit dem mivenia Anwenderforum." + Environment.NewLine +
                    "Hier können Sie Ihre CSV-Datendateien mit anderen Anwendern austauschen und diskutieren.");
                tt.SetToolTip(this._btnShowLexikon, "Zeigt das benutzerspezifische Lexikon an");
                tt.SetToolTip(this._btnSpellCheck, "Führt die Rechtschreibkontrolle durch");
                tt.SetToolTip(this.btnFilter, "Filtert die angezeigten Strukturdefinitionsdateien nach unterschiedlichen Kriterien");
                tt.SetToolTip(this._btnSucheBegriff, "Sucht einen einzugebenden Begriff in den vorhandenen Strukturdefinitionen.");
                tt.SetToolTip(this._checkHinzuladen, "Wenn diese Option gewählt ist, " + Environment.NewLine + "werden eingelesene Daten zu aktuellen Begriffen dazu geladen.");
                tt.SetToolTip(this._btnTwoView, "Öffnet / schließt die 2-Baum-Ansicht zum einfachen Umsortieren des Baumes.");
                tt.SetToolTip(this._btnBaumUmstrukturieren,
                    "Ermöglicht die Umstrukturierung des mivenia Baums hier im Thesaurus");
            }
        }

        /// <summary>
        /// Delete in the list of selected terms unchecks the term. It is removed from the list only
        /// when Uncheck reports success, otherwise a warning explains that sub-terms must be
        /// removed first. The guard needs a non-empty list with a selected item.
        /// </summary>
        private void LstBoxSelectedItemsKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Delete && _lstBoxSelectedItems.Items.Count > 0 && _lstBoxSelectedItems.SelectedItem != null)
                {
                    int prevIndex = _lstBoxSelectedItems.SelectedIndex;
                    if (Uncheck(_lstBoxSelectedItems.SelectedItem.ToString())) // true: no children remained selected
                    {
                        _lstBoxSelectedItems.Items.Remove(_lstBoxSelectedItems.SelectedItem);
                        // Keeps a valid selection after removal. With 3 items and index 2 removed,
                        // the count drops to 2, so prevIndex moves from 2 to 1 and selects the new
                        // last item. When the only item is removed the list is empty and nothing
                        // is selected, so the adjusted index of -1 is never assigned.
                        if (prevIndex >= _lstBoxSelectedItems.Items.Count)
                        {
                            prevIndex -= 1;
                        }
                        if (_lstBoxSelectedItems.Items.Count > 0)
                        {
                            _lstBoxSelectedItems.SelectedIndex = prevIndex;
                        }
                    }
                    else
                    {
                        XMessageBox.Show(this,
                            "Der Eintrag kann nicht gelöscht werden, da es untergeordnete Begriffe " + Environment.NewLine
                            + "gibt, die zuvor gelöscht werden müssen." + Environment.NewLine
                            + Environment.NewLine
                            + "Bitte löschen Sie zuvor die untergeordneten Begriffe und " + Environment.NewLine
                            + "versuchen es anschließend erneut.",
                            "Entfernen des Begriffes nicht möglich", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking a selected term converts its list text with NodeNameToLine, looks the
        /// node up in the data tree, selects it and switches to the tree tab. If no node is found,
        /// nothing happens.
        /// </summary>
        private void LstBoxSelectedItemsDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lstBoxSelectedItems.SelectedItem != null)
                {
                    string nodeText = NodeNameToLine(_lstBoxSelectedItems.SelectedItem.ToString());
                    TreeNode tn = FindNode(nodeText);
                    if (tn != null)
                    {
                        _treeData.SelectedNode = tn;
                        tabControl1.SelectedTab = tabPageTree;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same for the list of all terms: it converts the text, finds the node in the
        /// data tree and selects it on the tree tab. It does nothing when there is no match.
        /// </summary>
        private void LstBoxAllItemsDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lstBoxAllItems.SelectedItem != null)
                {
                    string nodeText = NodeNameToLine(_lstBoxAllItems.SelectedItem.ToString());
                    TreeNode tn = FindNode(nodeText);
                    if (tn != null)
                    {
                        _treeData.SelectedNode = tn;
                        tabControl1.SelectedTab = tabPageTree;
                    }
                }
            }
        }

        /// <summary>
        /// Spreads a check change in the data tree to related nodes and resets anything that
        /// depended on the old selection.
        /// </summary>
        private void TreeDataAfterCheck(object sender, TreeViewEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Unsubscribed while the subtree and parent nodes are checked in code; otherwise
                // each of those changes would raise AfterCheck again and re-enter this handler.
                this._treeData.AfterCheck -= this.TreeDataAfterCheck;
                TreeNode tnCheck = e.Node;

                // Select all subelements regardless of sender state 
                SelectSubTree(tnCheck, tnCheck.Checked, _chkSelectUnterbegriffe.Checked || !tnCheck.Checked);

                // Select all parent elements regardless of sender state 
                if (tnCheck.Checked)
                {
                    // Parents are checked only when a node is checked. Unchecking a node leaves
                    // its parents unchanged.
                    SelectTopTree(tnCheck, tnCheck.Checked);
                }

                // Recounted after both propagation steps, so _countSelected includes the nodes
                // checked or unchecked in code.
                _countSelected = CountAnzahlSelektiert();

                this._treeData.SelectedNode = tnCheck; // not necessary since TreeAfterChecked selects always the checked node
                // Any earlier import simulation no longer matches the new selection. The flag is
                // cleared, the simulate button disabled and the preview tree emptied, so a new
                // simulation must be started from the start.
                _simulationDurchgefuehrt = false;
                this._treeData.AfterCheck += this.TreeDataAfterCheck;

                _btnSimulateImport.Enabled = false;
                _tvMivenia.Nodes.Clear();
            }
        }
        
        /// <summary>
        /// Form-wide shortcuts, which work because KeyPreview is on. Esc calls Close, which goes
        /// through the exit question in DlgThesaurusClosing. F1 opens the thesaurus help topic.
        /// Ctrl+O reads a file only on the read-data tab. Ctrl+F searches only while the find
        /// button is enabled.
        /// </summary>
        private void DlgThesaurusKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
                if (e.KeyCode == Keys.F1)
                {
                    ShowOnlineHelp("thesaurus.htm");
                }
                if (e.KeyCode == Keys.O	&& e.Control && tabControl1.SelectedTab == tabPageReadData) 
                {
                    ReadFile();
                }
                if (e.KeyCode == Keys.F && e.Control && _btnFindNode.Enabled) 
                {
                    FindNode();
                }
            }
        }

        /// <summary>
        /// Only a Yes answer returns true, and Clear is called before it returns. No and Cancel
        /// both return false, which makes the Closing handler cancel the close.
        /// </summary>
        private bool ExitApplicationWithQuestion()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (XMessageBox.Show("Möchten Sie Thesaurus beenden?", "Thesaurus beenden", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true, @"hauptmas.htm#Meldungen")
                    == DialogResult.Yes)
                {
                    Clear();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The help file is looked for one folder above the directory of the running assembly's
        /// first module, and the given topic is opened in it. The help window has no owner control,
        /// because the first argument is null.
        /// </summary>
        public static void ShowOnlineHelp(string topic)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The path comes from the module's FullyQualifiedName, so it follows where the
                // assembly was loaded from and not the current working directory.
                string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                string HelpPath = startupPath + "\\..\\mivenia.chm";
                System.Windows.Forms.Help.ShowHelp(null, HelpPath, HelpNavigator.Topic, topic);
            }
        }

        /// <summary>
        /// Fills the header and description text fields with German UI strings, mostly in header
        /// and description pairs. It runs once during load, after authentication.
        /// </summary>
        private void InitStrings()
        {
            using (LogManager.GetTracer(Logger))
            {
                _descriptionUploadUndSpoeichern =
                        " 'Selektion Speichern ...' sichert die markierten Begriffe lokal in eine CSV-Datei, mit 'Upload ...' können die markierten Begriffe veröffentlicht werden.";
            _headerLokaleSdLaden = "Lokale Strukturdefinitionen einlesen";
            _descriptionLokaleSdLaden = "Klicken Sie auf 'Einlesen ...', um eine lokale CSV-Datei mit Strukturdefinitionen einzulesen." + Environment.NewLine +
                                         "Die gelesenen Begriffe können anschließend zum Import in die mivenia Bäume einzeln ausgewählt werden.";

            _headerOeffentlicheSdLaden = "Öffentliche Strukturdefinitionen laden";
            _descriptionOeffentlicheSdLaden = "Klicken Sie auf 'Laden ...', um öffentliche Strukturdefinitionen zu laden." + Environment.NewLine +
                                         "Die gelesenen Begriffe können anschließend zum Import in die mivenia Bäume einzeln ausgewählt werden.";

            _headerSchlagwortbaumImportieren = "In den Schlagwortbaum importieren";
            // Each tree import has two description texts. The parameter variant tells the user to
            // click 'Weiter' and mentions that a simulation can be run first. The other tells the
            // user to click the import button.
            _descriptionParameterZumSchlagwortbaumImportieren = "Klicken Sie auf 'Weiter', um die selektierten Begriffe in den Schlagwortbaum zu laden." + Environment.NewLine +
                                                 "Die Auswirkungen des Imports können zuvor zur Prüfung simuliert werden.";

            _descriptionInSchlagwortbaumImportieren = "Klicken Sie auf 'mivenia Import', um die selektierten Begriffe in den Schlagwortbaum zu laden.";

            _headerOrtbaumImportieren = "In den Ortbaum importieren";
            _descriptionParameterZumOrtbaumImportieren = "Klicken Sie auf 'Weiter', um die die selektierten Begriffe in den Ortbaum zu laden." + Environment.NewLine +
                                                 "Die Auswirkungen des Imports können zuvor zur Prüfung simuliert werden.";

            _descriptionInOrtbaumImportieren = "Klicken Sie auf 'mivenia Import', um die die selektierten Begriffe in den Ortbaum zu laden.";

            _headerKategoriebaumImportieren = "In den Kategoriebaum importieren";
            _descriptionParameterZumKategoriebaumImportieren = "Klicken Sie auf 'Weiter', um die die selektierten Begriffe in den Kategoriewortbaum zu laden." + Environment.NewLine +
                                                 "Die Auswirkungen des Imports können zuvor zur Prüfung simuliert werden.";

            _descriptionInKategoriebaumImportieren = "Klicken Sie auf 'mivenia Import', um die die selektierten Begriffe in den Kategoriewortbaum zu laden.";

            _headerSynonymeZuSchlagworten = "Synonyme zu Schlagworten festlegen";
            // The synonym variants say that no simulation is available for them, which matches
            // _descriptionSimulation below.
            _descriptionParameterZumSynonymeZuSchlagworten =
                "Klicken Sie auf 'Weiter', um die selektierten Begriffe zur Definition " +
                "von Synonymen zu bestehenden Schlagworten zu verwenden. " +
                "Hierzu steht keine Simulation zur Verfügung.";
            
            _descriptionSynonymeZuSchlagworten =
                "Klicken Sie auf 'mivenia Import', um die selektierten Begriffe zur Definition " +
                "von Synonymen zu bestehenden Schlagworten zu verwenden. ";

            _headerSynonymeZuOrten = "Synonyme zu Orten festlegen";
            _descriptionParameterZumSynonymeZuOrten =
                "Klicken Sie auf 'Weiter', um die selektierten Begriffe zur Definition " +
                "von Synonymen zu bestehenden Orten zu verwenden. " +
                "Hierzu steht keine Simulation zur Verfügung.";

            _descriptionSynonymeZuOrten =
                "Klicken Sie auf 'mivenia Import', um die selektierten Begriffe zur Definition " +
                "von Synonymen zu bestehenden Orten zu verwenden. ";

            _headerSynonymeZuKategorien = "Synonyme zu Kategorien festlegen";
            _descriptionParameterZumSynonymeZuKategorien =
                "Klicken Sie auf 'Weiter', um die die selektierten Begriffe zur Definition " +
                "v Synonymen zu bestehenden Kategorien zu verwenden. " +
                "Hierzu steht keine Simulation zur Verfügung.";

            _descriptionSynonymeZuKategorien =
                "Klicken Sie auf 'mivenia Import', um die die selektierten Begriffe zur Definition " +
                "v Synonymen zu bestehenden Kategorien zu verwenden. ";

            _headerBaumdarstellung = "Selektion der eingelesenen Begriffe";
            _descriptionBaumdarstellung = "Wählen Sie die Begriffe aus, die Sie nach mivenia importieren möchten." + Environment.NewLine +
                                          "Selektierte Begriffe werden anschließend in reiner Textdarstellung zur Prüfung angezeigt.";

            _headerTextdarstellung = "Prüfung der selektierten Begriffe";
            _descriptionTextdarstellung = "Mit der Entfernen-Taste (DEL) kann die Selektion reduziert werden (wenn 'Nur selektierte anzeigen' gewählt ist.) Durch Doppelklick auf eine Zeile erfolgt ein Wechsel in die Baumdarstellung.";

            _headerImportparameter = "Importparameter festlegen";
            _descriptionImportparameter = "Bitte legen Sie fest, wie die markierten Begriffe importiert werden sollen." + Environment.NewLine +
                                          "Sie können entweder in bestehende Bäume importiert, oder zur Erstellung von Synonymen verwendet werden.";

            _headerSimulationSchlagwortbaum = "Simulation Schlagwortbaum-Import";
            _descriptionSimulationSchlagwortbaum = "Bei der Simulation des Imports in den Schlagwortbaum werden die neuen Worte in blau dargestellt." + Environment.NewLine +
                                           "Klicken Sie zunächst auf 'Worte anzeigen' und anschließend auf 'Simulation' um den Import zu testen. ";

            _headerSimulationOrtbaum = "Simulation Ortbaum-Import";
            _descriptionSimulationOrtbaum = "Bei der Simulation des Imports in den Ortbaum werden die neuen Begriffe in blau dargestellt." + Environment.NewLine +
                                            "Klicken Sie zunächst auf 'Orte anzeigen' und anschließend auf 'Simulation' um den Import zu testen. ";

            _headerSimulationKategoriebaum = "Simulation Kategoriebaum-Import";
            _descriptionSimulationKategoriebaum = "Bei der Simulation des Imports in den Kategoriebaum werden die neuen Begriffe in blau dargestellt." + Environment.NewLine +
                                            "Klicken Sie zunächst auf 'Kategorien anzeigen' und anschließend auf 'Simulation' um den Import zu testen. ";

            // The general simulation text covers the synonym case, where no import simulation is
            // offered.
            _headerSimulation = "Simulation";
            _descriptionSimulation = "Die Simulation des Imports steht für Synonymverknüpfungen nicht zur Verfügung.";
            }
        }
	}
}
