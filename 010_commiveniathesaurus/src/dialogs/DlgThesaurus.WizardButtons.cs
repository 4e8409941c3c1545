/*
 * Drives the steps of the DlgThesaurus wizard and the handlers behind them. The Back and Next
 * buttons move through a fixed order of tab pages: read data, tree, text, import parameters, an
 * optional simulation page, and import. The simulation page is skipped when simulation is turned
 * off. Reading a file fills the import tree and the line and duplicate counters, and AfterFileRead
 * then reports those counters once reading ends. The background-worker DoWork handlers send each
 * import kind to the shared tree or synonym import with the matching Ordnungsbegriff. Shared
 * fields such as _countLines, _countSelected, _encoding and _currentTreeViewInContext carry state
 * from one step to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using com.mivenia.framework;
using com.mivenia.framework.common.ui;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.framework.common.logging;
using com.mivenia.transfer.tools;
using com.mivenia.gfx.dialogs;

using System.IO;

namespace com.mivenia.thesaurus.dialogs
{
	public partial class DlgThesaurus : System.Windows.Forms.Form
	{
        /// <summary>
        /// Loads a text file into the import tree on the calling thread. The file is opened twice.
        /// The first pass only counts lines, so the progress dialog gets its Maximum before any
        /// step is taken. The second pass gives each line to AddTreeElements. Both opens use
        /// FileShare.ReadWrite, so a file that another program holds open can still be read. An
        /// exception from either pass is logged and shown in a message box but not rethrown, so the
        /// caller goes on with whatever was added before the failure.
        /// </summary>
        private void ReadSynchron(string filename)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing the buffered nodes and both counters first stops a re-read, such as
                // after an encoding change, from adding to the counts that AfterFileRead reports
                // for the previous file.
                _importTreenodes.Clear();

                _countLines = 0;
                _countNotUnique = 0;
                using (DlgProgress dlgProgress = new DlgProgress(this))
                {
                    dlgProgress.ProgressCaption = "Lese Datei";
                    dlgProgress.ProgressText = filename;
                    dlgProgress.Refresh();

                    Logger.Info("Lese Datei " + filename);

                    try
                    {
                        using (FileStream aMiveniaFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (StreamReader aStreamReader = new StreamReader(aMiveniaFileStream, _encoding))
                        {
                            // Counting pass only: a file with 3 lines leaves _countLines at 3,
                            // which becomes the progress maximum, and an empty file leaves it at
                            // 0.
                            while (!(aStreamReader.ReadLine() == null))
                            {
                                _countLines++;
                            }
                        }

                        // The maximum equals the line count, so the second pass performs exactly
                        // one progress step per line.
                        dlgProgress.Maximum = _countLines;

                        using (FileStream aMiveniaFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (StreamReader aStreamReader = new StreamReader(aMiveniaFileStream, _encoding))
                        {
                            string aLine;
                            while ((aLine = aStreamReader.ReadLine()) != null)
                            {
                                // Every double quote is removed before parsing, so a quoted field
                                // "Haus" reaches AddTreeElements as Haus; quotes inside a term are
                                // removed as well.
                                aLine = aLine.Replace("\"", "");
                                AddTreeElements(aLine);
                                dlgProgress.PerformStep();
                            }
                        }

                        // The logged number is the count from the first pass, not the number of
                        // lines AddTreeElements accepted.
                        Logger.Info("Anzahl gelesender Zeilen: " + _countLines);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Beim Lesen der Datei " + filename + " gab es den Fehler: " + ex.Message);
                        XMessageBox.Show(
                            "Eine Datei konnte nicht gelesen werden." + Environment.NewLine +
                            "Dateiname: " + this._readFilePath + Environment.NewLine +
                            Environment.NewLine +
                            ex.Message,
                            "Problem beim Datei Öffnen",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk,
                            false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the file-reading background worker has finished and hands the remaining
        /// interface work to AfterFileRead.
        /// </summary>
        void ThreadReadFileRunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)
		{
            using (LogManager.GetTracer(Logger))
            {
                AfterFileRead();
            }
		}

        /// <summary>
        /// Completes a file read. It ends the suspension started with
        /// Suspender.ShowSandTimerAndSuspend, switches to the tree page, marks a file as shown
        /// (CbEncodingSelectedIndexChanged checks this flag before re-reading), and reports the
        /// results in the status bar.
        /// </summary>
        private void AfterFileRead()
        {
            using (LogManager.GetTracer(Logger))
            {
                Suspender.EndSuspension();
                tabControl1.SelectedTab = tabPageTree;
                _bFileVisible = true;
                // For example, reading begriffe.csv with 120 lines shows "begriffe.csv - 120
                // Datensätze".
                toolStripStatusFileName.Text = Path.GetFileName(_readFilePath) + " - " + _countLines + " Datensätze";
                // The Hinzuladen check box appears only once a file with at least one line is
                // loaded, and Clear hides it again.
                if (_countLines > 0)
                {
                    _checkHinzuladen.Visible = true;
                }

                // When duplicates were counted, a warning is logged and shown, and the status text
                // is extended, for example to "begriffe.csv - 120 Datensätze - 3 Begriffe nicht
                // eindeutig".
                if (_countNotUnique > 0)
                {
                    Logger.Warn("Beim Import der Datei '" + _readFilePath + "' wurden " + _countNotUnique + " Begriffe gefunden, die nicht eindeutig sind.");
                    toolStripStatusFileName.Text = toolStripStatusFileName.Text + " - " + _countNotUnique + " Begriffe nicht eindeutig";
                    XMessageBox.Show(this,
                        "Beim Import der Datei wurden Begriffe gefunden, die nicht eindeutig sind." + Environment.NewLine +
                        "Dateiname: '" + Path.GetFileName(_readFilePath) + "'" + Environment.NewLine +
                        "Problemstellen: " + _countNotUnique + Environment.NewLine +
                        "Diese wurden mit der Endung _1, _2, ... versehen." + Environment.NewLine +
                        "Zur Korrektur können Sie die Begriffe im Baum suchen (endet mit _1).",
                        "Doppelte Begriffe",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        false);
                }
            }
        }

        /// <summary>
        /// DoWork handlers, one for each import target. Each runs on its worker's thread and passes
        /// the worker and its event args to the shared tree or synonym import, together with the
        /// Ordnungsbegriff for Schlagworte, Orte or Kategorien.
        /// </summary>
        void ThreadReadWortbaum(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportBaumIntoMivenia(sender, e, Ordnungsbegriff.Schlagworte);
            }
        }

        /// <summary>
        /// Synonym counterpart of ThreadReadWortbaum for Schlagworte.
        /// </summary>
        void ThreadReadWortSynonyme(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportSynonymeIntoMivenia(sender, e, Ordnungsbegriff.Schlagworte);
            }
        }

        /// <summary>
        /// Tree import for Orte.
        /// </summary>
        void ThreadReadOrtBaumDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportBaumIntoMivenia(sender, e, Ordnungsbegriff.Orte);
            }
        }

        void ThreadReadOrtSynoymeDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportSynonymeIntoMivenia(sender, e, Ordnungsbegriff.Orte);
            }
        }

        /// <summary>
        /// Tree import for Kategorien.
        /// </summary>
        void ThreadReadKategorieBaumDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportBaumIntoMivenia(sender, e, Ordnungsbegriff.Kategorien);
            }
        }

        void ThreadReadKategorieSynoymeDoWork(object sender, DoWorkEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.ImportSynonymeIntoMivenia(sender, e, Ordnungsbegriff.Kategorien);
            }
        }

        /// <summary>
        /// Shows the about dialog modally and passes the current IsOnline value to it.
        /// </summary>
        void BtnAboutClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgAbout aAboutDialog = new DlgAbout(this.IsOnline);
                aAboutDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Back button. It moves one page back in the wizard order. On the first page it calls
        /// Application.Exit, which ends the whole application, not just this form. From the import
        /// page it returns to the simulation page only when simulation is enabled, which mirrors
        /// the forward path in BtnWeiterClick. Any page not listed here leaves the selection
        /// unchanged.
        /// </summary>
        void BtnZurueckClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (tabControl1.SelectedTab == tabPageReadData)
                {
                    Application.Exit();
                }
                else if (tabControl1.SelectedTab == tabPageTree)
                {
                    tabControl1.SelectedTab = tabPageReadData;
                }
                else if (tabControl1.SelectedTab == tabPageText)
                {
                    tabControl1.SelectedTab = tabPageTree;
                }
                else if (tabControl1.SelectedTab == tabPageImportParameters)
                {
                    tabControl1.SelectedTab = tabPageText;
                }
                else if (tabControl1.SelectedTab == tabPageSimulationTab)
                {
                    tabControl1.SelectedTab = tabPageImportParameters;
                }
                else if (tabControl1.SelectedTab == tabPageImport)
                {
                    if (this._simulationEnabled)
                    {
                        tabControl1.SelectedTab = tabPageSimulationTab;
                    }
                    else
                    {
                        tabControl1.SelectedTab = tabPageImportParameters;
                    }
                }
            }
        }

        /// <summary>
        /// Next button. On the read-data page it starts loading instead of changing tabs; the
        /// switch to the tree page happens in AfterFileRead. The other pages advance in the same
        /// order that BtnZurueckClick walks backwards.
        /// </summary>
        void BtnWeiterClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (this.tabControl1.SelectedTab == this.tabPageReadData)
                {
                    if (_readLocalFile)
                    {
                        ReadFile();
                    }
                    else
                    {
                        // The sand timer is shown before the remote open, and AfterFileRead ends
                        // it with Suspender.EndSuspension.
                        Suspender.ShowSandTimerAndSuspend(this);
                        OpenSelectedRemoteFile();
                    }

                    // Setting the check box can itself raise CheckedChanged and call
                    // HandleSelectionOnly. The explicit call makes sure the lists are refreshed
                    // even when the box was already checked and no event fires.
                    _chkShowSelectedOnly.Checked = true;
                    HandleSelectionOnly();
                }
                else if (this.tabControl1.SelectedTab == this.tabPageTree)
                {
                    this.tabControl1.SelectedTab = this.tabPageText;
                }
                else if (tabControl1.SelectedTab == tabPageText)
                {
                    tabControl1.SelectedTab = tabPageImportParameters;
                }
                else if (this.tabControl1.SelectedTab == this.tabPageImportParameters)
                {
                    if (this._simulationEnabled)
                    {
                        this.tabControl1.SelectedTab = this.tabPageSimulationTab;
                    }
                    else
                    {
                        this.tabControl1.SelectedTab = this.tabPageImport;
                    }
                }
                else if (this.tabControl1.SelectedTab == this.tabPageSimulationTab)
                {
                    this.tabControl1.SelectedTab = this.tabPageImport;
                }
                else if (this.tabControl1.SelectedTab == this.tabPageImport)
                {
                    // The import runs only on an explicit Yes; No and Cancel both leave the wizard
                    // on the import page.
                    if (XMessageBox.Show(this,
                        "Möchten Sie wirklich importieren?" + Environment.NewLine + "Haben Sie den Import zuvor simuliert und geprüft?",
                        "Import der gewählten Begriffe",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question, 
                        true,
                        "hauptmas.htm#Meldungen")
                        == DialogResult.Yes)
                    {
                        this.DoImport();
                    }
                }
            }
        }

        /// <summary>
        /// Checks every tree node and enables Next only when the recount finds at least one
        /// selected item, so an empty tree leaves Next disabled.
        /// </summary>
        void BtnSelectAllClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeDataSelectAll();

                _btnWeiter.Enabled = _countSelected > 0;
            }
        }

        /// <summary>
        /// Checks all nodes, recounts the selection once, and swaps the select-all button for
        /// select-none.
        /// </summary>
        private void TreeDataSelectAll()
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckAllNodes();

                _countSelected = CountAnzahlSelektiert();
                _btnSelectAll.Visible = false;
                _btnSelectNone.Visible = true;
            }
        }

        /// <summary>
        /// Unchecks every node. TreeDataAfterCheck is detached during the loop so that unchecking
        /// each node does not run the handler. It is attached again afterwards, and the selection
        /// is counted once with CountAnzahlSelektiert.
        /// </summary>
        void BtnSelectNoneClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _treeData.AfterCheck -= new TreeViewEventHandler(this.TreeDataAfterCheck);
                foreach (TreeNode aStartNode in _treeData.Nodes)
                {
                    SelectSubTree(aStartNode, false, true);
                }
                _treeData.AfterCheck += new TreeViewEventHandler(this.TreeDataAfterCheck);

                _countSelected = CountAnzahlSelektiert();

                _btnSelectAll.Visible = true;
                _btnSelectNone.Visible = false;
            }
        }

        /// <summary>
        /// Keeps the separator at exactly one character. An edit that leaves zero or several
        /// characters is reverted to the last stored _seperator; for example, typing a second
        /// character after ";" restores ";". Writing Text raises TextChanged again, which takes the
        /// else branch as long as _seperator holds one character.
        /// </summary>
        void TxtSeparatorTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (txtSeparator.Text.Length != 1)
                {
                    txtSeparator.Text = _seperator;
                }
                else
                {
                    _seperator = txtSeparator.Text;
                }
            }
        }

        void BtnSaveSelectionClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveSelection();
            }
        }

        /// <summary>
        /// Loads the mivenia tree for whichever import radio button is checked. CheckNodes then
        /// walks each root, returning a term count and collecting problem nodes. Check boxes are
        /// turned off first and turned on only when problems exist, so a checked node marks exactly
        /// a problem found here.
        /// </summary>
        void BtnBaumAufbauenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _tvMivenia.CheckBoxes = false;

                //mivenia Baum holen
                if (this.radio_Import_Schlagwortbaum.Checked)
                {
                    core.Mivenia32.FillTree(ref _tvMivenia, core.Mivenia32.DbFunktion.WORTTYPBAUM);
                }

                if (this.radio_Import_Ortbaum.Checked)
                {
                    core.Mivenia32.FillTree(ref _tvMivenia, core.Mivenia32.DbFunktion.ORTBAUM);
                }
                if (radio_Import_Kategoriebaum.Checked)
                {
                    core.Mivenia32.FillTree(ref _tvMivenia, core.Mivenia32.DbFunktion.KATEGORIEBAUM);
                }

                // CheckNodes adds the nodes it considers problematic to this list.
                List<TreeNode> aProblematicNodes = new List<TreeNode>();

                int aCountNode = 0;

                // Adds up the value CheckNodes returns for each root; the total is shown as the
                // number of terms, so two roots returning 10 and 5 give 15.
                foreach (TreeNode aMiveniaTree in _tvMivenia.Nodes)
                {
                    aCountNode += CheckNodes(aMiveniaTree, aProblematicNodes);
                }

                string aResult = "Anzahl Begriffe im mivenia Baum: " + aCountNode;

                if (aProblematicNodes.Count > 0)
                {
                    _tvMivenia.CheckBoxes = true;
                    aResult = aResult + " Probleme: " + aProblematicNodes.Count + " sind markiert";

                    foreach (TreeNode aNodeProblem in aProblematicNodes)
                    {
                        aNodeProblem.Checked = true;
                    }
                }


                // Expand, collapse and spell check act on _currentTreeViewInContext, so this
                // assignment points them at the mivenia tree just loaded.
                _currentTreeViewInContext = _tvMivenia;

                _toolstripStatuspixafeBaum.Text = aResult;
                // Simulation needs at least one item selected in the import tree, while the other
                // buttons depend only on the mivenia tree having root nodes.
                _btnSimulateImport.Enabled = _countSelected > 0;
                _btnSaveMiveniaTree.Enabled = _tvMivenia.Nodes.Count > 0;
                _btnSpellCheck.Visible = _tvMivenia.Nodes.Count > 0;
                _btnExpandTree.Enabled = _tvMivenia.Nodes.Count > 0;
                _btnCollapseTree.Enabled = _tvMivenia.Nodes.Count > 0;
                _btnBaumUmstrukturieren.Visible = _tvMivenia.Nodes.Count > 0;

                // wählen des ersten Knoten, dadurch kann mit End Taste in den letzten Knoten verzweigt werden
                if (_tvMivenia.Nodes.Count > 0)
                {
                    _tvMivenia.SelectedNode = _tvMivenia.Nodes[0];
                }
            }
        }

        void BtnFindNodeClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.FindNode();
            }
        }

        void BtnExpandTreeClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ExpandAllOfTreeData();
            }
        }

        /// <summary>
        /// Hides the tree while ExpandAll runs, so it is not redrawn for every expanded node, then
        /// shows it again and selects the first root. This needs at least one root node, because
        /// Nodes[0] is read at the end.
        /// </summary>
        private void ExpandAllOfTreeData()
        {
            using (LogManager.GetTracer(Logger))
            {
                _currentTreeViewInContext.SuspendLayout();
                _currentTreeViewInContext.Visible = false;
                _currentTreeViewInContext.ExpandAll();
                _currentTreeViewInContext.ResumeLayout();
                _currentTreeViewInContext.Visible = true;
                _btnExpandTree.Visible = false;
                _btnCollapseTree.Visible = true;
                _currentTreeViewInContext.SelectedNode = _currentTreeViewInContext.Nodes[0];
            }
        }

        /// <summary>
        /// Uses the same hide-and-restore pattern around CollapseAll and selects the first root so
        /// that a visible node stays selected. Like ExpandAllOfTreeData, it needs at least one root
        /// node.
        /// </summary>
        void BtnCollapseAllClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _currentTreeViewInContext.SuspendLayout();
                _currentTreeViewInContext.Visible = false;
                _currentTreeViewInContext.CollapseAll();
                _currentTreeViewInContext.SelectedNode = _currentTreeViewInContext.Nodes[0];
                _currentTreeViewInContext.ResumeLayout();
                _currentTreeViewInContext.Visible = true;
                _btnExpandTree.Visible = true;
                _btnCollapseTree.Visible = false;
            }
        }

        /// <summary>
        /// Maps the combo box text to an encoding. Only "UTF-7" and "ASCII" are recognised, and any
        /// other text falls back to UTF-8. If a file is already shown and no read is running, Clear
        /// resets the views, first offering to save changes, and the worker reads the file again
        /// with the new encoding.
        /// </summary>
        void CbEncodingSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                string aEncoding = this.cbEncoding.Text;

                switch (aEncoding)
                {
                    case "UTF-7":
                        this._encoding = System.Text.Encoding.UTF7;
                        break;
                    case "ASCII":
                        this._encoding = System.Text.Encoding.ASCII;
                        break;
                    default:
                        this._encoding = System.Text.Encoding.UTF8;
                        break;
                }

                // The IsBusy check avoids calling RunWorkerAsync on a worker that is still
                // running, which BackgroundWorker rejects with an exception.
                if (_bFileVisible && !_threadReadFile.IsBusy)
                {
                    Clear();
                    _threadReadFile.RunWorkerAsync();
                }
            }
        }

        void ChkShowSelectedOnlyCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                this.HandleSelectionOnly();
            }
        }

        /// <summary>
        /// Rebuilds the selected list when only the selection is shown, then shows exactly one of
        /// the two list boxes to match the check box.
        /// </summary>
        private void HandleSelectionOnly()
        {
            using (LogManager.GetTracer(Logger))
            {
                this.BuildSelectedList();

                _lstBoxAllItems.Visible = !_chkShowSelectedOnly.Checked;
                _lstBoxSelectedItems.Visible = _chkShowSelectedOnly.Checked;
                ShowInfoNoSelection();
            }
        }

        void BtnSaveMiveniaTreeClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveToFileAs();
            }
        }

        /// <summary>
        /// Asks for a CSV target file; if the dialog is cancelled, nothing is written.
        /// </summary>
        void SaveToFileAs()
        {
            using (LogManager.GetTracer(Logger))
            {
                SaveFileDialog aSaveDialog = new SaveFileDialog();
                aSaveDialog.Filter = "CSV-Dateien|*.csv";
                aSaveDialog.Title = "Datei speichern...";

                if (aSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    SaveToFile(aSaveDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Writes every line from MiveniaTreeCsvLines and counts them for the log. When online, it
        /// then offers to publish the structure through DlgUpload, which receives the current
        /// selection count. The upload dialog runs inside the same try, so its exceptions are also
        /// logged and shown rather than rethrown.
        /// </summary>
        void SaveToFile(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    int aLines = 0;

                    Logger.Info("Schreibe Datei: " + fileName);

                    // FileMode.Create overwrites an existing file. UTF-8 with its byte order mark is
                    // used, which the reader recognises whatever encoding is chosen for reading.
                    using (FileStream aFileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter aStreamWriter = new StreamWriter(aFileStream, Encoding.UTF8))
                    {
                        foreach (string aLine in MiveniaTreeCsvLines)
                        {
                            aStreamWriter.WriteLine(aLine);
                            aLines++;
                        }
                    }

                    Logger.Info("Geschriebene Zeilen: " + aLines);

                    if (IsOnline)
                    {
                        if (XMessageBox.Show(
                            this,
                            "Möchten Sie die Struktur veröffentlichen?" + Environment.NewLine +
                            Environment.NewLine +
                            "Wenn Ihre Daten auf dem mivenia Server abgelegt wird, können andere diese zum Aufbau eigener Bäume verwenden." + Environment.NewLine +
                            Environment.NewLine +
                            "Ein wichtiger Vorteil für Sie:" + Environment.NewLine +
                            "Sie sammeln damit Treuepunkte, die Ihnen kostenlose Updates ermöglichen. " + Environment.NewLine +
                            "Bitte informieren Sie sich dazu im Anwenderforum.",
                            
                            "Datenbankabfrage veröffentlichen", 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Asterisk, 
                            true,
                            "hauptmas.htm#Meldungen") == DialogResult.Yes)
                        {
                            DlgUpload aDlgUpload = new DlgUpload(this, _webservice, _countSelected);
                            aDlgUpload.ShowDialog();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Fehler beim Schreiben der Datei " + fileName + " " + ex.Message);
                    XMessageBox.Show(
                        "Eine Datei konnte nict geschrieben werden." + Environment.NewLine +
                        "Datei: '" + fileName + "'" + Environment.NewLine +
                        Environment.NewLine +
                        ex.Message,
                        "Problem beim Datei Schreiben",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        false);
                }
            }
        }

        /// <summary>
        /// Starts the spell-check worker unless it is already running. The tree is hidden and its
        /// layout suspended here, and this method does not restore them.
        /// </summary>
        void PictureBox2Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!_threadCheckSpell.IsBusy)
                {
                    _currentTreeViewInContext.SuspendLayout();
                    _currentTreeViewInContext.Visible = false;

                    // Earlier results are cleared so the new run starts from an empty result set.
                    _spellResults.Clear();

                    _threadCheckSpell.RunWorkerAsync();
                }
            }
        }

        void BtnShowLexikonClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgLexikon aLexikonDialog = new DlgLexikon(this._thesaurus);
                aLexikonDialog.ShowDialog();
            }
        }

		/// <summary>
		/// Not cached: each access reads _networkConnectionAvailability again, so the value can
		/// differ between two calls.
		/// </summary>
		public bool IsOnline 
		{
			get 
			{
                bool result;
                using (LogManager.GetTracer(Logger))
                {
                    result = _networkConnectionAvailability.IsOnline;
                }
                return result;
			}
		}

        /// <summary>
        /// Refreshes the selection through GetSelection only while the show-selected-only mode is
        /// on; otherwise nothing is rebuilt.
        /// </summary>
        private void BuildSelectedList()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_chkShowSelectedOnly.Checked == true)
                {
                    GetSelection();
                }
            }
        }

        /// <summary>
        /// Resets the import side of the wizard. If there are unsaved changes, the user is offered
        /// a save first. Yes checks all nodes and then saves either through SaveSelection, when
        /// _needAskForNewFileName is set, or directly to _readFirstFilePath. No and Cancel both go
        /// on to discard the data.
        /// </summary>
        private void Clear()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (HasChanges == true)
                {
                    if (XMessageBox.Show(
                        "Möchten Sie die Änderungen zuvor speichern?",
                        "Änderungen speichern",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question, 
                        true,
                        "hauptmas.htm#Meldungen") == DialogResult.Yes)
                    {
                        CheckAllNodes();
                        if (_needAskForNewFileName == true)
                        {
                            SaveSelection();
                        }
                        else
                        {
                            SaveSelectionAs(_readFirstFilePath, true);
                        }
                    }
                }


                // The reset runs whatever the answer was. HasChanges is cleared last so the
                // discarded data is not reported as modified.
                _countSelected = 0;
                _chkShowSelectedOnly.Checked = true;
                _lstBoxAllItems.Items.Clear();
                _lstBoxSelectedItems.Items.Clear();
                _treeData.Nodes.Clear();
                toolStripStatusSelektiert.Text = "";
                _checkHinzuladen.Visible = false;
                _checkHinzuladen.Checked = false;
                this.HasChanges = false;
            }
        }

        /// <summary>
        /// Uses the same detach, check and reattach pattern as BtnSelectNoneClick, with
        /// SelectSubTree checking each whole subtree.
        /// </summary>
        private void CheckAllNodes()
        {
            using (LogManager.GetTracer(Logger))
            {
                _treeData.AfterCheck -= new TreeViewEventHandler(this.TreeDataAfterCheck);
                foreach (TreeNode aStartNode in _treeData.Nodes)
                {
                    SelectSubTree(aStartNode, true, true);
                }
                _treeData.AfterCheck += new TreeViewEventHandler(this.TreeDataAfterCheck);
            }
        }

        /// <summary>
        /// Sets the Next caption and the page texts for the data source: "Einlesen" for a local
        /// file, "Laden" otherwise.
        /// </summary>
        private void ShowInfosForReadingFile()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (this._readLocalFile)
                {
                    _btnWeiter.Text = "Einlesen ...";
                    lblHeader.Text = _headerLokaleSdLaden;
                    lblDescription.Text = _descriptionLokaleSdLaden;
                }
                else
                {
                    _btnWeiter.Text = "Laden ...";
                    lblHeader.Text = _headerOeffentlicheSdLaden;
                    lblDescription.Text = _descriptionOeffentlicheSdLaden;
                }
            }
        }

        /// <summary>
        /// Sets the captions for the import step. The radio checks are separate ifs, so if several
        /// were checked the last one matched would win. Each description has the same
        /// _descriptionUploadUndSpoeichern text added to it.
        /// </summary>
        private void ShowInfosForImport()
        {
            using (LogManager.GetTracer(Logger))
            {
                btnZurueck.Text = "&Zurück";
                _btnWeiter.Text = "&mivenia Import";

                if (radio_Import_Schlagwortbaum.Checked)
                {
                    lblHeader.Text = _headerSchlagwortbaumImportieren;
                    lblDescription.Text = _descriptionInSchlagwortbaumImportieren + _descriptionUploadUndSpoeichern;
                }
                if (radio_Import_Ortbaum.Checked)
                {
                    lblHeader.Text = _headerOrtbaumImportieren;
                    lblDescription.Text = _descriptionInOrtbaumImportieren + _descriptionUploadUndSpoeichern;
                }
                if (radio_Import_Kategoriebaum.Checked)
                {
                    lblHeader.Text = _headerKategoriebaumImportieren;
                    lblDescription.Text = _descriptionInKategoriebaumImportieren + _descriptionUploadUndSpoeichern;
                }
                if (radio_Synonym_Schlagwort.Checked)
                {
                    lblHeader.Text = _headerSynonymeZuSchlagworten;
                    lblDescription.Text = _descriptionSynonymeZuSchlagworten + _descriptionUploadUndSpoeichern;
                }
                if (radio_Synonym_Ort.Checked)
                {
                    lblHeader.Text = _headerSynonymeZuOrten;
                    lblDescription.Text = _descriptionSynonymeZuOrten + _descriptionUploadUndSpoeichern;
                }
                if (radio_Synonym_Kategorie.Checked)
                {
                    lblHeader.Text = _headerSynonymeZuKategorien;
                    lblDescription.Text = _descriptionSynonymeZuKategorien + _descriptionUploadUndSpoeichern;
                }
            }
        }

        /// <summary>
        /// Sets AllowDrop and adds or removes the drag handlers on a control and, recursively, on
        /// each of its children. Removing works with a newly created delegate because delegate
        /// removal matches on target and method, not on the delegate instance.
        /// </summary>
        private void RecurisiveAllowDrop(Control c, bool allow)
        {
            c.AllowDrop = allow;
            if (allow)
            {
                c.DragEnter += new DragEventHandler(DlgThesaurusDragEnter);
                c.DragDrop += new DragEventHandler(DlgThesaurusDragDrop);
            }
            else
            {
                c.DragEnter -= new DragEventHandler(DlgThesaurusDragEnter);
                c.DragDrop -= new DragEventHandler(DlgThesaurusDragDrop);
            }

            foreach (Control child in c.Controls)
            {
                RecurisiveAllowDrop(child, allow);
            }
        }

        /// <summary>
        /// Starting point for the whole form. It sets the form's own AllowDrop and recurses into
        /// each top-level control; the drag handlers are attached only to the child controls.
        /// </summary>
        private void RecurisiveAllowDrop(bool allow)
        {
            this.AllowDrop = allow;
            foreach (Control child in this.Controls)
            {
                RecurisiveAllowDrop(child, allow);
            }
        }
    }
}
