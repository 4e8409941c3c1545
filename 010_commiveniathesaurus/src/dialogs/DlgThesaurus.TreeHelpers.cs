/*
 * Drives a tabbed import dialog for thesaurus data and the helpers that walk its tree views.
 * OnIndexChanged runs on each tab change: it first hides every tab-specific button and turns off
 * drag and drop, then shows and enables only what the selected tab needs, based on _countLines,
 * _countSelected and the node counts of _treeData and _tvMivenia. ReadFile loads a CSV file
 * through a background worker. SaveSelectionAs writes each checked path of _treeData as one CSV
 * line. The recursive TreeNode helpers collect checked nodes, build root-to-node paths, search by
 * text, count nodes and find duplicate texts; FindNodes and FindNode(string) search whichever tree
 * _currentTreeViewInContext points to.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;
using com.mivenia.framework.common.ui.XMessageBox;


using com.mivenia.miveniaThesaurus;

#endregion

namespace com.mivenia.thesaurus.dialogs
{
	public partial class DlgThesaurus : System.Windows.Forms.Form
	{
		#region Events

		/// <summary>
		/// The reset comes first because the tab blocks below only set Visible to true for their
		/// own controls, so anything a block leaves alone stays hidden.
		/// </summary>
		private void OnIndexChanged(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				toolStripStatusCurrentTree.Text = "";

				// These Enabled states hold for every tab unless a tab block below overrides one
				// of them.
				_btnSelectAll.Enabled = _countLines > 0;
				_btnSelectNone.Enabled = _countLines > 0;
				_btnFindNode.Enabled = (_countLines > 0);
				_btnSaveMiveniaTree.Enabled = _tvMivenia.Nodes.Count > 0;
				_btnSaveSelection.Enabled = _countSelected > 0;

				_btnUploadSelection.Enabled = _countSelected > 0;

				_btnSpellCheck.Visible = false;
				_btnShowLexikon.Visible = false;
				_btnSelectAll.Visible = false;
				_btnSelectNone.Visible = false;
				_btnExpandTree.Visible = false;
				_btnCollapseTree.Visible = false;
				_btnFindNode.Visible = false;
				_btnSimulateImport.Visible = false;
				_btnSaveMiveniaTree.Visible = false;
				_btnSaveSelection.Visible = false;
				_btnUploadSelection.Visible = false;
				_btnBaumAufbauen.Visible = false;
				_chkSelectUnterbegriffe.Visible = false;
				_chkShowSelectedOnly.Visible = false;
				_btnTwoView.Visible = false;
				_btnBaumUmstrukturieren.Visible = false;
				RecurisiveAllowDrop(false);

				Disable2TreeView();

				if (tabControl1.SelectedTab == tabPageReadData)
				{
					RecurisiveAllowDrop(true);

					tabControl1.AllowDrop = true;
					tabPageReadData.AllowDrop = true;
					groupLocalFileAccessParameters.AllowDrop = true;
					groupRemoteFileAccessParameters.AllowDrop = true;
					groupBox2.AllowDrop = true;
					panel2.AllowDrop = true;
					// Hiding the action group gives its height back to tabControl1, and showing it
					// takes the height away again. The Visible check keeps this adjustment from
					// running twice when the same tab is entered again; with a group 60 pixels
					// high, the tab control changes by exactly 60 once.
					if (_goupActions.Visible)
					{
						_goupActions.Visible = false;
						tabControl1.Height += _goupActions.Height;
						tabControl1.Refresh();
					}
					btnZurueck.Text = "&Beenden";
					_btnWeiter.Enabled = true;
					ShowInfosForReadingFile();
				}
				if (tabControl1.SelectedTab == tabPageTree)
				{
					_treeData.AllowDrop = _treeData_2.AllowDrop = true;
					if (!_goupActions.Visible)
					{
						tabControl1.Height -= _goupActions.Height;
						_goupActions.Visible = true;
					}

					_btnTwoView.Visible = _countLines > 0;
					_btnSpellCheck.Visible = _treeData.Nodes.Count > 0;
					_btnShowLexikon.Visible = true;

					_btnExpandTree.Enabled = _countLines > 0;
					_btnCollapseTree.Enabled = _countLines > 0;
					_lblKeineDaten.Visible = _countLines == 0;
					// Exactly one of the two selection buttons shows: "select none" while anything
					// is checked, "select all" otherwise.
					_btnSelectNone.Visible = _countSelected > 0;
					_btnSelectAll.Visible = !_btnSelectNone.Visible;
					_btnExpandTree.Visible = true;
					_btnFindNode.Visible = true;
					_btnWeiter.Enabled = _countSelected > 0;

					_chkSelectUnterbegriffe.Visible = true;

					btnZurueck.Text = "&Zurück";
					_btnWeiter.Text = "&Weiter";

					lblHeader.Text = _headerBaumdarstellung;
					lblDescription.Text = _descriptionBaumdarstellung;

				}
				if (tabControl1.SelectedTab == tabPageText)
				{
					// From here on FindNodes and FindNode(string) search _treeData.
					_currentTreeViewInContext = _treeData;

					_btnSpellCheck.Visible = _treeData.Nodes.Count > 0;
					_btnShowLexikon.Visible = true;

					if (!_goupActions.Visible)
					{
						tabControl1.Height -= _goupActions.Height;
						_goupActions.Visible = true;
					}

					BuildSelectedList();

					_chkShowSelectedOnly.Visible = true;

					ShowInfoNoSelection();

					btnZurueck.Text = "&Zurück";
					_btnWeiter.Text = "&Weiter";

					lblHeader.Text = _headerTextdarstellung;
					lblDescription.Text = _descriptionTextdarstellung;

				}

				if (tabControl1.SelectedTab == tabPageImportParameters)
				{
					if (!_goupActions.Visible)
					{
						tabControl1.Height -= _goupActions.Height;
						_goupActions.Visible = true;
					}

					btnZurueck.Text = "&Zurück";
					_btnWeiter.Text = "&Weiter";

					lblHeader.Text = _headerImportparameter;
					lblDescription.Text = _descriptionImportparameter;
				}
				if (tabControl1.SelectedTab == tabPageSimulationTab)
				{
					if (!_goupActions.Visible)
					{
						tabControl1.Height -= _goupActions.Height;
						_goupActions.Visible = true;
					}

					// The non-short-circuit | evaluates all three radio buttons, and the result is
					// true if any one of them is checked.
					_btnBaumAufbauen.Enabled = radio_Import_Schlagwortbaum.Checked
												| radio_Import_Ortbaum.Checked
												| radio_Import_Kategoriebaum.Checked;

					if (_btnBaumAufbauen.Enabled)
					{
						// The checks run in sequence, so if more than one of them were checked,
						// the last one's button text and labels would be the ones left in place.
						if (radio_Import_Schlagwortbaum.Checked)
						{
							_btnBaumAufbauen.Text = "Worte anzeigen";
							lblHeader.Text = _headerSimulationSchlagwortbaum;
							lblDescription.Text = _descriptionSimulationSchlagwortbaum;
						}
						if (radio_Import_Ortbaum.Checked)
						{
							_btnBaumAufbauen.Text = "Orte anzeigen";
							lblHeader.Text = _headerSimulationOrtbaum;
							lblDescription.Text = _descriptionSimulationOrtbaum;
						}
						if (radio_Import_Kategoriebaum.Checked)
						{
							_btnBaumAufbauen.Text = "Kategorien anzeigen";
							lblHeader.Text = _headerSimulationKategoriebaum;
							lblDescription.Text = _descriptionSimulationKategoriebaum;
						}
					}
					else
					{
						lblHeader.Text = _headerSimulation;
						lblDescription.Text = _descriptionSimulation;
					}
					// The restructure button appears only when a tree import is chosen and
					// _tvMivenia has nodes; otherwise it stays hidden from the reset above.
					if (radio_Import_Kategoriebaum.Checked || radio_Import_Ortbaum.Checked || radio_Import_Schlagwortbaum.Checked)
						_btnBaumUmstrukturieren.Visible = _tvMivenia.Nodes.Count > 0;

					_btnExpandTree.Enabled = _tvMivenia.Nodes.Count > 0;
					_btnCollapseTree.Enabled = _tvMivenia.Nodes.Count > 0;

					_btnSimulateImport.Visible = true;
					_btnExpandTree.Visible = true;
					_btnBaumAufbauen.Visible = true;
					_btnSaveMiveniaTree.Visible = true;
					_btnSpellCheck.Visible = false;
					_btnShowLexikon.Visible = true;
					btnZurueck.Text = "&Zurück";
					_btnWeiter.Text = "&Weiter";
				}

				if (tabControl1.SelectedTab == tabPageImport)
				{
					_btnSaveSelection.Visible = true;
					_btnUploadSelection.Visible = true;

					if (_goupActions.Visible)
					{
						tabControl1.Height += _goupActions.Height;
						_goupActions.Visible = false;
						tabControl1.Refresh();
					}

					// With nothing checked, the next step is disabled and the label explains why.
					if (_countSelected == 0)
					{
						_lblSelectd.Text = "Aktuell sind keine Begriffe zum Import nach mivenia selektiert.";
						_btnWeiter.Enabled = false;
					}
					else
					{
						_lblSelectd.Text = "";
						_btnWeiter.Enabled = true;
					}

					ShowInfosForImport();

					CreateSummary();

				}
			}
		}

		private void ShowInfoNoSelection()
		{
			using (LogManager.GetTracer(Logger))
			{
				// The && binds tighter than ||, so the message shows when the list box is visible
				// with nothing selected, or whenever no lines were read at all.
				if (_countSelected == 0 && _lstBoxSelectedItems.Visible || _countLines == 0)
				{
					_lblNullSelektion.Visible
						= _lblSelectd.Visible = true;
					_lblNullSelektion.Text = _lblSelectd.Text = "Aktuell sind keine Begriffe zum Import nach mivenia selektiert.";
				}
				else
				{
					_lblSelectd.Visible = _lblNullSelektion.Visible = false;
				}
			}
		}

		private void ReadFile()
		{
			// Unless the append checkbox is ticked, the table is cleared before the file dialog
			// opens, so a cancelled dialog still leaves it empty. BackgroundWorker.RunWorkerAsync
			// throws if _threadReadFile is still busy from an earlier read.
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				if (!_checkHinzuladen.Checked)
				{
					this.Clear(); // Tabelleninhalt löschen
				}
				// Auswahl einer Datei
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter = "CSV-Dateien|*.csv";
				dlg.Title = "Datei öffnen...";

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// Hole den Dateinamen aus der Datei-Auswahl
					this._readFilePath = dlg.FileName;
					toolStripStatusFileName.Text = _readFilePath;

					// When appending, the data now differs from the first file, so HasChanges is
					// set; a fresh load instead records this path as _readFirstFilePath.
					if (_checkHinzuladen.Checked)
						HasChanges = true;
					else
					{
						// Frage nach den Namen, sobald es eine neue Änderung gibt.
						_needAskForNewFileName = false;
						_readFirstFilePath = _readFilePath;
					}

					// Lese die Datei in einem eigenen Thread ein.
					_threadReadFile.RunWorkerAsync();
				}
				else
					toolStripStatusFileName.Text = "";
			}
		}

		#region Speichern

		private void SaveSelection()
		{
			// Passes true for showDialog so that the publish question can follow a successful
			// save.
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "CSV-Dateien|*.csv";
				dlg.Title = "Datei speichern...";

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.SaveSelectionAs(dlg.FileName, true);
				}
			} // end Tracer
		}

		public bool SaveSelectionAs(string fileName, bool showDialog)
		{
			// Returns true once the file is written, and also when the upload prompt is declined.
			// Any exception, including one raised while the upload dialog is open, is logged and
			// shown, and the method returns false. FileMode.Create overwrites an existing file.
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					int countZeilen = 0;

					// Dateiinhalt zusammenbauen
					Logger.Info("Schreibe Datei: " + fileName);

					using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
					{
						// Written as UTF-8 with its byte order mark, which the reader recognises
						// whatever encoding is chosen for reading.
						using (StreamWriter sw = new StreamWriter(fileStream, Encoding.UTF8))
						{
							// Each enumeration of SelectedCsvLines walks _treeData again, so the
							// lines reflect the check states at the moment of writing.
							foreach (string line in this.SelectedCsvLines)
							{
								sw.WriteLine(line);
								countZeilen++;
							}
						}
					}
					// countZeilen is only logged here; it is not returned.
					Logger.Info("Geschriebene Zeilen: " + countZeilen);

					if (this.IsOnline)
					{
						if (showDialog)
						{
							if (XMessageBox.Show(
									this,
									"Möchten Sie die Struktur veröffentlichen?" + Environment.NewLine + Environment.NewLine + "Wenn Ihre Daten auf dem mivenia Server abgelegt wird, können andere diese zum Aufbau eigener Bäume verwenden." + Environment.NewLine + Environment.NewLine + "Ein wichtiger Vorteil für Sie:" + Environment.NewLine + "Sie sammeln damit Treuepunkte, die Ihnen kostenlose Updates ermöglichen. " + Environment.NewLine + "Bitte informieren Sie sich dazu im Anwenderforum.",
									"Datenbankabfrage veröffentlichen",
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Asterisk,
									false,
									"hauptmas.htm#Meldungen") == DialogResult.Yes)
							{
								DlgUpload dlg = new DlgUpload(this, _webservice, _countSelected);
								dlg.ShowDialog();
							}
						}
					}

					return true;
				}
				catch (Exception t)
				{
					Logger.Error("Problem beim Schreiben der Datei " + fileName + " " + t.Message);
					string message = "Eine Datei konnte nicht geschrieben werden." + Environment.NewLine + "Dateiname: " + fileName + Environment.NewLine + Environment.NewLine + t.Message;

					XMessageBox.Show(
						message,
						"Problem beim Datei Schreiben",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						false);

				} // end try - catch

				return false;
			} // end Tracer
		}

		#endregion

		private void DoImport()
		{
			// The radio buttons are tested in a fixed order and the first checked one decides the
			// import. If none is checked, nothing happens.
			using (LogManager.GetTracer(Logger))
			{

				if (radio_Import_Schlagwortbaum.Checked)
				{
					ImportWortBaum();
					return;
				}

				if (radio_Import_Ortbaum.Checked)
				{
					ImportOrtBaum();
					return;
				}

				if (radio_Import_Kategoriebaum.Checked)
				{
					ImportKategorieBaum();
					return;
				}

				if (radio_Synonym_Kategorie.Checked)
				{
					// Importiere Synonyme zu Kategorien
					ImportSynonymeZuKategorien();
					return;
				}

				if (radio_Synonym_Ort.Checked)
				{
					// Importiere Synonyme zu Orten
					ImportSynonymeZuOrten();
					return;
				}

				if (radio_Synonym_Schlagwort.Checked)
				{
					// Importiere Synonyme zu Worten
					ImportSynonymeZuWorten();
				}
			} // end Tracer
		}

		private static void GetLeaves(TreeNode node, List<TreeNode> lstLeaves)
		{
			// Collects the nodes without children in the subtree under node. The Contains check
			// keeps a leaf from being added twice when the same list is passed in repeated calls;
			// that check scans the whole list, so cost grows with the list size.
			using (LogManager.GetTracer(Logger))
			{
				if (node.Nodes.Count == 0)
				{
					if (!lstLeaves.Contains(node))
					{
						lstLeaves.Add(node);
					}
				}
				else
				{
					foreach (TreeNode n in node.Nodes)
					{
						GetLeaves(n, lstLeaves);
					}
				}
			} // end Tracer
		}

		private static void GetCheckedTreeElements(TreeNode node, List<TreeNode> lstTreeElements)
		{
			// Walks the tree in preorder, so a checked parent enters the list before its checked
			// descendants.
			using (LogManager.GetTracer(Logger))
			{
				if (node.Checked)
				{
					lstTreeElements.Add(node);
				}

				foreach (TreeNode n in node.Nodes)
					GetCheckedTreeElements(n, lstTreeElements);

			} // end Tracer
		}

		/// <summary>Holt die Elemente des Baumes. Fängt beim übergebenen Knoten (node) an und geht nach oben
		/// bis zur Wurzel.</summary>
		/// <param name="node">Startknoten</param>
		/// <param name="line">Hängt die Elemente des Baumes mit " <- " an den String an.</param>
		private static void GetLine(TreeNode node, ref string line)
		{
			// Builds the path with the root first. For Tiere > Säugetiere > Hund, starting at Hund
			// with an empty line, the line becomes "Hund", then "Säugetiere <- Hund", then "Tiere
			// <- Säugetiere <- Hund". A starting node with empty text disappears, because the next
			// level then sees an empty line and adds no separator.
			using (LogManager.GetTracer(Logger))
			{
				if (line.Length > 0)
				{
					line = node.Text + " <- " + line;
				}
				else
				{
					line = node.Text;
				}
				if (node.Parent != null)
				{
					GetLine(node.Parent, ref line);
				}
			} // end Tracer
		}

		/// <summary>Holt die Elemente des Baumes zu dem angegebenen Baumknoten. Fängt beim übergebenen Knoten (node) an und geht nach oben
		/// bis zur Wurzel.</summary>
		/// <param name="node">Startknoten</param>
		/// <param name="line">Hängt die Elemente des Baumes getrennt durch das Trennzeichen an den String an.</param>
		private void GetLineForCsv(TreeNode node, ref string line)
		{
			// Works like GetLine but joins with the first element of _seperator. If that element
			// is ';', the example path becomes "Tiere;Säugetiere;Hund".
			using (LogManager.GetTracer(Logger))
			{
				if (line.Length > 0)
				{
					line = node.Text + _seperator[0] + line;
				}
				else
				{
					line = node.Text;
				}

				if (node.Parent != null)
				{
					GetLineForCsv(node.Parent, ref line);
				}
			} // end Tracer
		}

		/// <summary>
		/// A lazy iterator that yields one CSV path per leaf of _tvMivenia, in the preorder given
		/// by GetAllNodes; inner nodes produce no line of their own.
		/// </summary>
		private IEnumerable<string> MiveniaTreeCsvLines
		{
			get
			{
				foreach (TreeNode n in GetAllNodes(_tvMivenia))
				{
					// Wenn das Element ein Blatt ist, dann hole die Elemente darüber
					if (n.Nodes.Count == 0)
					{
						string line = "";
						GetLineForCsv(n, ref line);
						yield return line;
					} // end if
				} // end foreach
			}
		}
		private IEnumerable<string> SelectedCsvLines
		{
			get
			{
				// Checked nodes are collected first; each one without checked sub-terms gives the
				// line of its path, so every selected path is written once.
				List<TreeNode> markierteElemente = new List<TreeNode>();

				foreach (TreeNode n in _treeData.Nodes)
				{
					GetCheckedTreeElements(n, markierteElemente);
				}

				// If both Tiere and Hund are checked under an unchecked Säugetiere, Tiere is
				// skipped because a descendant is checked, and the only line is the path ending in
				// Hund.
				foreach (TreeNode n in markierteElemente)
				{
					if (HasSelectedSubNodes(n))
						continue;

					string line = "";
					GetLineForCsv(n, ref line);
					yield return line;
				}
			}
		}
		private IEnumerable<string> SelectedLines
		{
			get
			{
				// Gives the same choice of nodes as SelectedCsvLines, but as " <- " display lines,
				// which GetSelection puts in the list box. The 5000 is only the starting capacity;
				// the list grows past it.
				List<TreeNode> _markierteElemente = new List<TreeNode>(5000);

				foreach (TreeNode n in _treeData.Nodes)
				{
					List<TreeNode> nl = new List<TreeNode>(1);
					GetCheckedTreeElements(n, nl);
					if (nl.Count > 0)
					{
						_markierteElemente.AddRange(nl.ToArray());
					}
				}

				for (int i = 0; i < _markierteElemente.Count; i++)
				{
					TreeNode n = _markierteElemente[i];
					if (HasSelectedSubNodes(n))
						continue;

					string line = "";
					GetLine(n, ref line);
					yield return line;
				} // end for
			}
		}

		private static TreeNode FindNode(TreeNode nStart, string text)
		{
			// A depth-first preorder search that returns the first node whose text equals text
			// exactly, using ordinal, case-sensitive ==, or null if there is none.
			using (LogManager.GetTracer(Logger))
			{
				if (nStart.Text == text)
					return nStart;

				foreach (TreeNode n in nStart.Nodes)
				{
					TreeNode nFound = FindNode(n, text);
					if (nFound != null)
						return nFound;
				}
				return null;
			} // end Tracer
		}

		private void FindNode()
		{
			// The text chosen in DlgFindNode is looked up with FindNode(string) in
			// _currentTreeViewInContext. When nothing matches, the selection and focus are left
			// unchanged.
			using (LogManager.GetTracer(Logger))
			{
				DlgFindNode dlg = new DlgFindNode(this);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					TreeNode n = FindNode(dlg.FoundNode);
					if (n != null)
					{
						_treeData.SelectedNode = n;
						_treeData.Focus();
					}
				}
			} // end Tracer
		}

		private static void FindNodesNoCase(TreeNode n, string txtStartsWidth, bool matchStart, ref List<string> lstFound, bool caseSensitive)
		{
			// matchStart chooses StartsWith over EndsWith; txtStartsWidth is the search text in
			// both cases. The overloads without a StringComparison compare by the current culture.
			// An empty search text matches every node.
			if (matchStart)
			{
				if (caseSensitive)
				{
					if (n.Text.StartsWith(txtStartsWidth))
						lstFound.Add(n.Text);
				}
				else
				{
					if (n.Text.StartsWith(txtStartsWidth, StringComparison.OrdinalIgnoreCase))
						lstFound.Add(n.Text);
				}
			}
			else
			{
				if (caseSensitive)
				{
					if (n.Text.EndsWith(txtStartsWidth))
						lstFound.Add(n.Text);
				}
				else
				{
					if (n.Text.EndsWith(txtStartsWidth, StringComparison.OrdinalIgnoreCase))
						lstFound.Add(n.Text);
				}
			}

			// Only texts are collected, so two nodes with the same matching text add the same
			// string twice.
			foreach (TreeNode nn in n.Nodes)
			{
				FindNodesNoCase(nn, txtStartsWidth, matchStart, ref lstFound, caseSensitive);
			}
		}

		public List<string> FindNodes(string txtStartsWidth, bool matchStart, bool caseSensitive)
		{
			// Returns matching texts in preorder from the roots of _currentTreeViewInContext; the
			// list is empty when nothing matches.
			var lstFound = new List<string>();

			foreach (TreeNode n in _currentTreeViewInContext.Nodes)
			{
				FindNodesNoCase(n, txtStartsWidth, matchStart, ref lstFound, caseSensitive);
			}
			return lstFound;
		}

		/// <summary>
		/// Prüft, ob unter einem Knoten ein selektierter Knoten vorhanden ist.
		/// </summary>
		/// <param name="node">der aktuelle Knoten</param>
		private static bool HasSelectedSubNodes(TreeNode node)
		{
			// The node itself is not counted, only its descendants. Direct children are checked
			// first so that a checked child returns before any deeper recursion.
			using (LogManager.GetTracer(Logger))
			{
				foreach (TreeNode n in node.Nodes)
				{
					if (n.Checked)
						return true;
				}
				foreach (TreeNode n in node.Nodes)
				{
					if (HasSelectedSubNodes(n))
						return true;
				}
				return false;
			} // end Tracer
		}

		/// <summary>
		/// Prüfe die Rechtschreibung des einzelnen Worte (in node.text)
		/// </summary>
		/// <param name="node">wort, das geprüft werden soll</param>
		private void Spellcheck(object sender, DoWorkEventArgs e, TreeNode node, MiveniaThesaurus pT, DlgProgress p)
		{
			// Runs once per node inside the spell-check worker. On cancellation it returns before
			// stepping the progress bar.
			using (LogManager.GetTracer(Logger))
			{
				if (CheckUserCancelation(sender, e))
					return;

				p.ProgressText = node.Text;
				pT.CurrentWord = node.Text;

				// Texts with any of these five characters skip the thesaurus lookup; the
				// suggestion becomes the text with them removed, so "Haus#" gives
				// SpellInfo("Haus").
				if (node.Text.IndexOfAny(new char[] { '#', '\'', '"', '~', '^' }) != -1)
				{
					string newNodeVal = node.Text.Replace("#", "");
					newNodeVal = newNodeVal.Replace("'", "");
					newNodeVal = newNodeVal.Replace("\"", "");
					newNodeVal = newNodeVal.Replace("~", "");
					newNodeVal = newNodeVal.Replace("^", "");
					_spellResults[node] = new SpellInfo(newNodeVal);
				}
				else
				{
					// IsCorrect, HasCorrectWord and CorrectWord are read after CurrentWord was set
					// above. Results are keyed by node in _spellResults, so a later run for the
					// same node overwrites the earlier one.
					if (!pT.IsCorrect)
					{
						if (pT.HasCorrectWord)
						{
							_spellResults[node] = new SpellInfo(pT.CorrectWord);
						}
						else
						{
							_spellResults[node] = new SpellInfo();
						}
					}
					else
						_spellResults[node] = new SpellInfo(true);
				}
				// Prozessfortschritt
				p.PerformStep();
			} // end Tracer
		}

		private TreeNode FindNode(string text)
		{
			// Returns the first match across the roots of _currentTreeViewInContext, in root
			// order.
			using (LogManager.GetTracer(Logger))
			{
				TreeNode nfound = null;

				foreach (TreeNode n in _currentTreeViewInContext.Nodes)
				{
					nfound = FindNode(n, text);
					if (nfound != null)
						return nfound;
				}

				return null;
			} // end Tracer
		}

		private TreeNode FindMiveniaNode(string text)
		{
			// The same search as FindNode(string), but always over _tvMivenia, whatever tab is
			// active.
			using (LogManager.GetTracer(Logger))
			{
				TreeNode nfound = null;

				foreach (TreeNode n in _tvMivenia.Nodes)
				{
					nfound = FindNode(n, text);
					if (nfound != null)
						return nfound;
				}

				return null;
			} // end Tracer
		}

		/// <summary>
		/// Holt die Selektion (markierten Elemente) aus den Trees.
		/// </summary>
		private void GetSelection()
		{
			// Rebuilds the list box from SelectedLines, so only the deepest checked node on each
			// branch gets a line.
			using (LogManager.GetTracer(Logger))
			{
				_lstBoxSelectedItems.Items.Clear();

				foreach (string s in SelectedLines)
					_lstBoxSelectedItems.Items.Add(s);
			} // end Tracer
		}

		private static void SelectSubTree(TreeNode node, bool select, bool bSelectAllSub)
		{
			// When bSelectAllSub is false, only this node changes; otherwise every descendant gets
			// the same state.
			using (LogManager.GetTracer(Logger))
			{
				node.Checked = select;
				if (bSelectAllSub)
				{
					foreach (TreeNode n in node.Nodes)
						SelectSubTree(n, select, bSelectAllSub);
				}
			} // end Tracer
		}

		private static string GetBegriffe(TreeNode n)
		{
			// Joins texts from the node up to the root with '+'. This is the reverse order of
			// GetLine, so Hund gives "Hund+Säugetiere+Tiere".
			using (LogManager.GetTracer(Logger))
			{
				string strBegriff = n.Text;
				if (n.Parent != null)
				{
					n = n.Parent;
					strBegriff = strBegriff + "+" + GetBegriffe(n);
				}
				return strBegriff;
			} // end Tracer
		}

		private static void SelectTopTree(TreeNode node, bool select)
		{
			// Sets the node and every ancestor up to the root; siblings and descendants are left
			// untouched.
			using (LogManager.GetTracer(Logger))
			{
				node.Checked = select;
				if (node.Parent != null)
				{
					node = node.Parent;
					SelectTopTree(node, select);
				}
			} // end Tracer
		}

		private static int CountSelectedNodes(TreeNode node)
		{
			// Counts the node itself if it is checked, plus all checked descendants.
			using (LogManager.GetTracer(Logger))
			{
				int count = 0;
				if (node.Checked)
					count++;

				foreach (TreeNode n in node.Nodes)
				{
					count += CountSelectedNodes(n);
				}

				return count;
			} // end Tracer
		}

		private static int CheckNodes(TreeNode node, List<TreeNode> problemNodes)
		{
			// Starts a new dictionary on each call, so duplicates are found only within this one
			// subtree.
			return CheckNodes(node, problemNodes, new Dictionary<string, TreeNode>());
		}

		private static int CheckNodes(TreeNode node, List<TreeNode> problemNodes, Dictionary<string, TreeNode> nodes)
		{
			// Returns the number of nodes visited. A node goes into problemNodes when its text was
			// already seen earlier in preorder, using the dictionary's default ordinal,
			// case-sensitive comparer. For texts A, B, A, A, the second and third A are added, the
			// first is not, and the result is 4.
			using (LogManager.GetTracer(Logger))
			{
				int count = 0;

				if (nodes.ContainsKey(node.Text))
				{
					problemNodes.Add(node);
				}
				nodes[node.Text] = node;
				count++;

				foreach (TreeNode n in node.Nodes)
				{
					count += CheckNodes(n, problemNodes, nodes);
				}

				return count;
			} // end Tracer
		}

		/// <summary>
		/// Prüft, ob das Wort bereits im zu importierenden Baum vorkommt. Falls es vorkommt,
		/// hängt es eine fortlaufende Zahl an.
		/// </summary>
		private string GetUniqueEntry(string trial)
		{
			// For "Haus" with "Haus" and "Haus_1" already in _importTreenodes, the result is
			// "Haus_2". The new entry is not added here, so a caller that does not add it gets the
			// same name back on the next call.
			using (LogManager.GetTracer(Logger))
			{

				if (!_importTreenodes.ContainsKey(trial))
					return trial;

				int count = 0;
				string newTrial;

				do
				{
					count++;
					newTrial = trial + "_" + count;
				} while (_importTreenodes.ContainsKey(newTrial));

				return newTrial;
			} // end Tracer
		}

		private int CountAnzahlSelektiert()
		{
			// Counts over _treeData only, and also updates the status bar text as a side effect.
			using (LogManager.GetTracer(Logger))
			{
				int cnt = 0;

				// zähle die selektierten Elemente im Thesaurus-Baum
				foreach (TreeNode n in _treeData.Nodes)
				{
					cnt += CountSelectedNodes(n);
				}
				toolStripStatusSelektiert.Text = "selektierte Elemente: " + cnt;
				return cnt;
			} // end Tracer
		}

		private static void GetAllNodes(TreeNode n, List<TreeNode> lst)
		{
			// Adds nodes in preorder: each node comes before its children.
			using (LogManager.GetTracer(Logger))
			{
				lst.Add(n);
				foreach (TreeNode nn in n.Nodes)
					GetAllNodes(nn, lst);
			} // end Tracer
		}

		private static List<TreeNode> GetAllNodes(TreeView tv)
		{
			using (LogManager.GetTracer(Logger))
			{
				List<TreeNode> lst = new List<TreeNode>();

				foreach (TreeNode n in tv.Nodes)
					GetAllNodes(n, lst);

				return lst;
			} // end Tracer
		}

		private static bool IsDirectParentNode(TreeNode n, TreeNode possibleParent)
		{
			// Compares by reference. It returns true when possibleParent is n itself or any
			// ancestor, not only the direct parent.
			using (LogManager.GetTracer(Logger))
			{
				if (n == possibleParent)
					return true;
				while (n.Parent != null)
				{
					n = n.Parent;
					if (n == possibleParent)
						return true;
				}

				return false;
			} // end Tracer
		}

		private static bool ContainsElementInParents(TreeNode n, string newName)
		{
			// Checks n and every ancestor, ignoring case under the current culture; descendants
			// and siblings are not checked.
			using (LogManager.GetTracer(Logger))
			{
				if (n.Text.Equals(newName, StringComparison.CurrentCultureIgnoreCase))
					return true;

				while (n.Parent != null)
				{
					n = n.Parent;
					if (n.Text.Equals(newName, StringComparison.CurrentCultureIgnoreCase))
						return true;
				}

				return false;
			} // end Tracer
		}

		private static string GetPathInTree(TreeNode n)
		{
			// Joins texts from the root down with a backslash, for example
			// "Tiere\Säugetiere\Hund". A null node gives an empty string.
			using (LogManager.GetTracer(Logger))
			{
				if (n != null)
				{
					string s = n.Text;
					while (n.Parent != null)
					{
						n = n.Parent;
						s = n.Text + "\\" + s;
					}
					return s;
				}
				return "";
			} // end Tracer
		}

		/// <summary>
		/// Filtert den Anforderungsnamen aus der Zeichenkette heraus
		/// </summary>
		/// <param name="line">Zeile aus dem Treeview</param>
		/// <returns>Namen des Anforderers</returns>
		private static string NodeNameToLine(string line)
		{
			// Turns a " <- " display line back into ';' fields and returns the last one, so "Tiere
			// <- Säugetiere <- Hund" gives "Hund". A ';' inside a node text also splits, and a
			// line ending in ';' gives an empty result. Without any ';', the line is returned
			// whole, which is what Split would also produce.
			using (LogManager.GetTracer(Logger))
			{

				// trimme " <- " zu ";"
				line = line.Replace(" <- ", ";");

				// wenn das letzte Element noch ein Anforderer ist
				// ist vor ihn noch ein Strichpunkt
				// das heißt topcategories;Rechtschreibfehler;
				// in diesem Fall muss der Anforderer abgetrennt werden
				string nodeName;
				if (line.Contains(";"))
				{
					string[] split = line.Split(';');
					var splitLength = split.Length;
					nodeName = split[splitLength - 1];
				}
				else
				{
					// sonst ist das line bereits alleine
					nodeName = line;
				}
				return nodeName;
			} // end Tracer
		}
		#endregion
	}
}
