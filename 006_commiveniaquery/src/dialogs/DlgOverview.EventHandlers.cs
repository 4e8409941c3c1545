/*
 * Event handlers for the overview dialog, which draws terms (persons, places, keywords,
 * categories) as a graph on _canvas and manages the tree views that hold them. The favourites
 * combo box is the hub: the BelegeTop* methods fill it with the most frequent terms of one type,
 * and selecting an entry hands its text to ShowTopBegriff, which redraws the graph. The Add*
 * methods ask for a name, and the AddSpecific* methods show it through the combo box or directly.
 * Rename, delete and move requests pick the database table from _currentTreeViewInContext, which
 * must be set before they run. The remaining handlers adjust filters, node and edge sizes, grid
 * display and printing, and most of them redraw or relayout the canvas afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.core;
using ICSharpCode.SharpZipLib.Zip;
using Lassalle.Flow;
using Lassalle.Flow.Layout;
using Lassalle.PrnFlow;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview
    {
        /// <summary>
        /// Schlagworte als Topbegriffe einblenden
        /// </summary>
        void SchlagworteToolStripMenuItemSchlagworteClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                BelegeTopSchlagworte(false, "");
            }
        }

        /// <summary>
        /// Refills the favourites combo box with the top keywords and returns whether begriff is
        /// one of them. Item 0 is always a blank entry, so the n-th term from GetTopBegriffe sits
        /// at index n; that is why i is incremented before it is compared.
        /// </summary>
        bool BelegeTopSchlagworte(bool clear, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                int preselect = 0;
                int i = 0;
                // Clearing first means every call rebuilds the list from scratch. It also sets the
                // selected index to -1, so the assignment at the end counts as a change.
                toolStripComboBoxFavoriten.Items.Clear();
                _begriffsTyp          = BegriffsTyp.Schlagwort;

                // Each term is counted in _mapBegriffAnzahl by its bare name. The map is not
                // cleared here, so entries from earlier lists, including lists of other term
                // types, stay in it.
                IEnumerable<BegriffMitVorkommen> enumerable = Mivenia32.GetTopBegriffe(BegriffsTyp.Schlagwort, MaximaleAnzahlTopBegriffe);
                toolStripComboBoxFavoriten.Items.Add("");
                foreach (BegriffMitVorkommen element in enumerable)
                {
                    i++;
                    // Case-sensitive match. If the same name came back twice, the later index
                    // would win. For example, begriff "Berlin" as the third element gives
                    // preselect = 3.
                    if (begriff.Equals(element.Begriff))
                    {
                        preselect = i;
                    }
                    // The display text is "name | count", for example "Berlin | 42". The full
                    // text, count included, is what the selection handler passes to
                    // ShowTopBegriff.
                    toolStripComboBoxFavoriten.Items.Add(element.Begriff + " " + '|' + " " + element.AnzahlBilder);
                    _mapBegriffAnzahl[element.Begriff] = element.AnzahlBilder;
                }
                // The drop-down button takes the menu item's icon so that it shows which term type
                // is listed.
                toolStripDropDownButtonBegriffe.Image = schlagworteToolStripMenuItemSchlagworte.Image;
                // When clear is true (the path from AddSpecificSchlagwort), the requested term is
                // selected if it is listed. Otherwise the blank entry is selected, which the
                // selection handler ignores, so nothing is drawn.
                if (clear)
                {
                    if (preselect > 0)
                    {
                        toolStripComboBoxFavoriten.SelectedIndex = preselect;
                    }
                    else
                    {
                        toolStripComboBoxFavoriten.SelectedIndex = 0;
                    }
                }
                else
                {
                    // When clear is false (the menu path), the most frequent term at index 1 is
                    // selected. The blank entry at index 0 is chosen only when the query returned
                    // no terms.
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
                }
                return preselect > 0;
            }
        }

        /// <summary>
        /// Top-Orte einblenden
        /// </summary>
        void OrteToolStripMenuItemOrteClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                BelegeTopOrte(false, "");
            }
        }

        /// <summary>
        /// Same procedure as BelegeTopSchlagworte, but for places: it sets _begriffsTyp to Ort,
        /// uses the places icon and returns true only if begriff is among the top places.
        /// </summary>
        bool BelegeTopOrte(bool clear, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                int preselect = 0;
                int i = 0;
                toolStripComboBoxFavoriten.Items.Clear();
                _begriffsTyp          = BegriffsTyp.Ort;
                IEnumerable<BegriffMitVorkommen> enumerable = Mivenia32.GetTopBegriffe(BegriffsTyp.Ort, MaximaleAnzahlTopBegriffe);
                toolStripComboBoxFavoriten.Items.Add("");
                foreach (BegriffMitVorkommen element in enumerable)
                {
                    i++;
                    if (begriff.Equals(element.Begriff))
                    {
                        preselect = i;
                    }
                    toolStripComboBoxFavoriten.Items.Add(element.Begriff + " " + '|' + " " + element.AnzahlBilder);
                    _mapBegriffAnzahl[element.Begriff] = element.AnzahlBilder;
                }
                toolStripDropDownButtonBegriffe.Image = orteToolStripMenuItemOrte.Image;
                if (clear)
                {
                    if (preselect > 0)
                    {
                        toolStripComboBoxFavoriten.SelectedIndex = preselect;
                    }
                    else
                    {
                        toolStripComboBoxFavoriten.SelectedIndex = 0;
                    }
                }
                else
                {
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0;
                }
                return preselect > 0;
            }
        }

        /// <summary>
        /// Reacts to a selection in the favourites combo box. An empty Text covers both the blank
        /// entry at index 0 and the moment after Items.Clear, so neither one triggers a redraw.
        /// </summary>
        void ToolStripComboBoxFavoritenSelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(toolStripComboBoxFavoriten.Text))
                {
                    ShowTopBegriff(toolStripComboBoxFavoriten.Text, false);
                }
            }
        }

        /// <summary>
        /// Neue Person anlegen und damit nach Bildern suchen
        /// </summary>
        void AddPerson()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The hover handler is detached while the modal name dialog is open and attached
                // again afterwards. Keep both lines paired: any early return between them would
                // leave hovering disabled.
                _canvas.MouseHover -= CanvasMouseHover;

                List<string> liste = new List<string>();
                // The names collected by GetList from _tvPersonen are given to DlgNew along with
                // the title and prompt. The final true argument is passed through unchanged.
                GetList(_tvPersonen, ref liste);
                DlgNew dlg = new DlgNew(liste, "Personen", "Bitte geben Sie den gewünschten Personennamen ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificPerson(dlg.Suchbegriff);
                }

                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        /// <summary>
        /// Sets the term type to Person before it fills the list. If the name is among the top
        /// persons, selecting it in the combo box leads to the drawing. If it is not, the combo box
        /// stays on its blank entry, so the name is shown through the direct ShowTopBegriff call.
        /// </summary>
        void AddSpecificPerson(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Person;
                // zunächst Versuch, als TopBegriff anzuzeigen
                if (!BelegeTopPersonen(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Neuen Ort anlegen
        /// </summary>
        void AddOrt()
        {
            using (LogManager.GetTracer(Logger))
            {
                _canvas.MouseHover -= CanvasMouseHover;

                List<string> liste = new List<string>();
                GetList(_tvOrte, ref liste);
                DlgNew dlg = new DlgNew(liste, "Orte", "Bitte geben Sie den gewünschten Ortsnamen ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificOrt(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        /// <summary>
        /// Place counterpart of AddSpecificPerson. BelegeTopOrte returns false when the name is not
        /// a top place, and ShowTopBegriff then draws it directly.
        /// </summary>
        void AddSpecificOrt(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Ort;
                // zunächst Versuch, als TopBegriff anzuzeigen
                if (!BelegeTopOrte(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Neues Schlagwort anlegen
        /// </summary>
        void AddSchlagwort()
        {
            using (LogManager.GetTracer(Logger))
            {
                _canvas.MouseHover -= CanvasMouseHover;

                List<string> liste = new List<string>();
                GetList(_tvWorte, ref liste);
                DlgNew dlg = new DlgNew(liste, "Schlagworte", "Bitte geben Sie das gewünschte Schlagwort ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificSchlagwort(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        /// <summary>
        /// Keyword counterpart of AddSpecificPerson. It relies on the return value of
        /// BelegeTopSchlagworte to decide whether a direct ShowTopBegriff call is needed.
        /// </summary>
        void AddSpecificSchlagwort(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Schlagwort;
                // zunächst Versuch, als TopBegriff anzuzeigen
                if (!BelegeTopSchlagworte(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Neue Kategorie anlegen
        /// </summary>
        void AddKategorie()
        {
            using (LogManager.GetTracer(Logger))
            {
                _canvas.MouseHover -= CanvasMouseHover;

                List<string> liste = new List<string>();
                GetList(_tvKategorien, ref liste);
                DlgNew dlg = new DlgNew(liste, "Kategorien", "Bitte geben Sie die gewünschte Kategorie ein.", true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    AddSpecificKategorie(dlg.Suchbegriff);
                }
                _canvas.MouseHover += CanvasMouseHover;
            }
        }

        /// <summary>
        /// Category counterpart of AddSpecificPerson. It relies on the return value of
        /// BelegeTopKategorien in the same way.
        /// </summary>
        void AddSpecificKategorie(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                _begriffsTyp = BegriffsTyp.Kategorie;
                // zunächst Versuch, als TopBegriff anzuzeigen
                if (!BelegeTopKategorien(true, name))
                {
                    ShowTopBegriff(name, false);
                }
            }
        }

        /// <summary>
        /// Deletes the selected node of the tree view under the context menu. The database is
        /// changed first, and the tree node is removed only after that succeeds, so the tree never
        /// loses an entry that is still stored.
        /// </summary>
        void DeleteSelectedNodeFromDb()
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = _currentTreeViewInContext.SelectedNode;
                if (node == null)
                {
                    return;
                }
                DialogResult result;
                // A node with children gets a stronger warning, because the deletion takes its
                // subterms with it.
                if (node.Nodes.Count > 0)
                {
                    result = XMessageBox.Show("Soll der selektierte Begriff samt aller Unterbegriffe wirklich gelöscht werden?" +
                                              Environment.NewLine + "Begriff: " + node.Text,
                                              "Viele Begriffe löschen",
                                              MessageBoxButtons.YesNoCancel,
                                              MessageBoxIcon.Question,
                                              true,
                                              "hauptmas.htm#Meldungen");
                }
                else
                {
                    result = XMessageBox.Show("Soll der selektierte Begriff wirklich gelöscht werden?" +
                                              Environment.NewLine + node.Text,
                                              "Einen Begriff löschen",
                                              MessageBoxButtons.YesNoCancel,
                                              MessageBoxIcon.Question,
                                              true,
                                              "hauptmas.htm#Meldungen");
                }
                // Only Yes goes on; both No and Cancel abort without touching the database or the
                // tree.
                if (result != DialogResult.Yes)
                {
                    Logger.Info("Löschen vom Benutzer abgebrochen");
                    return;
                }

                // Only node.Text goes to the database, so the term is identified by its name
                // alone, not by its position in the tree.
                if (!DeleteNodeFromDb(node.Text))
                {
                    Logger.Warn("Löschen des Knotens " + node.Text + " fehlgeschlagen");
                    return;
                }
                Logger.Info("Lösche Knoten: " + node.Text);
                // A root node has no Parent and must be removed from the tree view's own Nodes
                // collection.
                if (node.Parent != null)
                {
                    node.Parent.Nodes.Remove(node);
                }
                else
                {
                    _currentTreeViewInContext.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// Renames a term in the table that matches the current context tree. Returns false, after
        /// logging, when the names are identical (case-sensitive) or when the database call fails;
        /// in the second case it also shows a message.
        /// </summary>
        bool RenameDb(string oldString, string newString)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (oldString.Equals(newString))
                {
                    Logger.Error("Umbenennung, neuer Begriff = bestehender: " + oldString + " -> " + newString);
                    return false;
                }

                // The default is Schlagworte. Any context tree other than _tvOrte and
                // _tvKategorien, including one not listed below, therefore renames in the keyword
                // table.
                Mivenia32.DbFunktion dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Umbenennung des Ortes " + oldString + " -> " + newString);
                    dbFunktion = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Umbenennung des Schlagwortes " + oldString + " -> " + newString);
                    dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Umbenennung der Kategorie " + oldString + " -> " + newString);
                    dbFunktion = Mivenia32.DbFunktion.Kategorien;
                }
                if (!Mivenia32.KnotenUmbenennen(dbFunktion, oldString, newString))
                {
                    Logger.Warn("Umbenennen fehlgeschlagen.");
                    XMessageBox.Show("Umbenennung fehlgeschlagen.");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Deletes a term by name from the table chosen by _currentTreeViewInContext. A null or
        /// empty name fails before any database call. The table choice follows the same rules as
        /// RenameDb.
        /// </summary>
        bool DeleteNodeFromDb(string node)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(node))
                {
                    Logger.Error("Löschen nicht möglich, kein Knoten ausgewählt.");
                    return false;
                }

                Mivenia32.DbFunktion dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Löschen des Ortes " + node);
                    dbFunktion = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Löschen des Schlagwortes " + node);
                    dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Löschen der Kategorie " + node);
                    dbFunktion = Mivenia32.DbFunktion.Kategorien;
                }
                if (!Mivenia32.KnotenLoeschen(dbFunktion, node))
                {
                    Logger.Warn("Löschen fehlgeschlagen.");
                    XMessageBox.Show("Löschen fehlgeschlagen.");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Moves the term name under newParent in the table chosen by the context tree. Moving a
        /// term under itself is refused locally. Other invalid moves, such as under one of its own
        /// descendants, are left to KnotenVerschieben, whose failure leads to the explanatory
        /// warning below.
        /// </summary>
        bool MoveNode(string name, string newParent)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (name.Equals(newParent))
                {
                    Logger.Error("Verschieben eines Begriffes nicht möglich, da gleicher Name: " + name + " -> " +
                                 newParent);
                    return false;
                }
                Mivenia32.DbFunktion dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                if (_currentTreeViewInContext == _tvOrte)
                {
                    Logger.Info("Verschieben des Ortes " + name + " -> " + newParent);
                    dbFunktion = Mivenia32.DbFunktion.Orte;
                }
                if (_currentTreeViewInContext == _tvWorte)
                {
                    Logger.Info("Verschieben des Schlagwortes " + name + " -> " + newParent);
                    dbFunktion = Mivenia32.DbFunktion.Schlagworte;
                }
                if (_currentTreeViewInContext == _tvKategorien)
                {
                    Logger.Info("Verschieben der Kategorie " + name + " -> " + newParent);
                    dbFunktion = Mivenia32.DbFunktion.Kategorien;
                }
                if (!Mivenia32.KnotenVerschieben(dbFunktion, name, newParent))
                {
                    Logger.Warn("Verschieben fehlgeschlagen.");
                    XMessageBox.Show("Das Verschieben des Knotens ist fehlgeschlagen." + Environment.NewLine +
                                     "Vermutlich wurde versucht, einen Oberbegriff unter einen seiner eigenen " +
                                     Environment.NewLine + "Unterbegriffe zu verschieben. Dies ist nicht möglich." +
                                     Environment.NewLine + Environment.NewLine +
                                     "Bitte entfernen Sie zunächst " + newParent +
                                     " aus den Unterbegriffen von " + name +
                                     Environment.NewLine + "und versuchen es anschließend erneut.",
                        "Verschieben nicht möglich",
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning,
                        false);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Switching the date mode only enables or disables the date inputs; it does not redraw.
        /// </summary>
        void RadioDatumJahrCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableDatumBereiche();
            }
        }

        void TxtDatumJahrValueChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Both range bounds get the same culture-independent year text, for example 2015
                // gives _datumVon = _datumBis = "2015". These fields are later passed to the image
                // search in MarkiereBilderZuSelektiertemKnoten.
                _datumVon = _datumBis = _txtDatumJahr.Value.ToString(CultureInfo.InvariantCulture);
                ShowTopBegriff(false);
            }
        }

        void RadioDatumOhneBegrenzungCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                EnableDatumBereiche();
            }
        }

        void ChkPersonenCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The checked state is copied into both the property and the backing field, and
                // then the graph is rebuilt with the new term-type filter. The same pattern is
                // used for keywords, categories and places below.
                ZeigePersonen = _showPersonen = _chkPersonen.Checked;
                ShowTopBegriff(false);
            }
        }

        void ChkSchlagworteCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ZeigeWorte = _showSchlagworte = _chkSchlagworte.Checked;
                ShowTopBegriff(false);
            }
        }

        void ChkKategorienCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ZeigeKategorien = _showKategorien = _chkKategorien.Checked;
                ShowTopBegriff(false);
            }
        }

        void ChkOrteCheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ZeigeOrte = _showOrte = _chkOrte.Checked;
                ShowTopBegriff(false);
            }
        }

        /// <summary>
        /// Expands the last selected graph node. The node count is captured before the expansion so
        /// that the full tree layout runs only when nodes were actually added; for example, 10
        /// nodes before and 14 after triggers a layout, while 10 and 10 does not.
        /// </summary>
        void ErweiternToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null)
                {
                    return;
                }
                int nodeCount = _canvas.Nodes.Count;
                ExpandNode(_lastNodeSelected);
                if (nodeCount < _canvas.Nodes.Count)
                {
                    TreeLayout(_drawingStyle, MapOrientierung);
                }
            }
        }

        /// <summary>
        /// Runs the search on every keystroke. A match is selected in the places tree and its path
        /// is shown; no match clears the path label and collapses the tree.
        /// </summary>
        void TxtFindOrtTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = FindNodeInTree(txtFindOrt.Text, _tvOrte, true);
                if (node != null)
                {
                    _tvOrte.SelectedNode = node;
                    _lblPathOrte.Text = GetNodePath(node);
                }
                else
                {
                    _lblPathOrte.Text = "";
                    _tvOrte.CollapseAll();
                }
            }
        }

        void TxtFindWortTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = FindNodeInTree(txtFindWort.Text, _tvWorte, true);
                if (node != null)
                {
                    _tvWorte.SelectedNode = node;
                    _lblPathWorte.Text = GetNodePath(node);
                }
                else
                {
                    _lblPathWorte.Text = "";
                    _tvWorte.CollapseAll();
                }
            }
        }

        void TxtFindKategorieTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeNode node = FindNodeInTree(txtFindKategorie.Text, _tvKategorien, true);
                if (node != null)
                {
                    _lblPathKategorien.Text = "";
                    _tvKategorien.SelectedNode = node;
                    _lblPathKategorien.Text = GetNodePath(node);
                }
                else
                {
                    _lblPathKategorien.Text = "";
                    _tvKategorien.CollapseAll();
                }
            }
        }

        void SuchenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                MarkiereBilderZuSelektiertemKnoten();
            }
        }

        /// <summary>
        /// Marks the images matching the last selected graph node and then shows the marked images.
        /// The marked count is read before and after the search; if it has not changed, the user is
        /// warned. This also happens when every matching image was already marked.
        /// </summary>
        void MarkiereBilderZuSelektiertemKnoten()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null)
                {
                    return;
                }
                long anzahlMakiert = Mivenia32.AnzahlMakiert;

                string strPersonen = "";
                string strOrte = "";
                string strWorte = "";
                string strKategorie = "";
                // GetSearchParams fills the four criteria strings from the selected node, and they
                // are passed on together with the current date range.
                GetSearchParams(_lastNodeSelected, ref strPersonen, ref strOrte, ref strWorte, ref strKategorie);

                Logger.Info("Suche zu Personen: " + strPersonen + " Orte: " + strOrte + " Schlagworte: " + strWorte + " Kategorien: " + strKategorie + " Datum von " + _datumVon + " bis " + _datumBis);
                Mivenia32.MarkiereBilderZuStandardKriterien(_datumVon, _datumBis, strPersonen, strWorte, strOrte, strKategorie);
                long anzahlMakiertNeu = Mivenia32.AnzahlMakiert;
                if (anzahlMakiert == anzahlMakiertNeu)
                {
                    XMessageBox.Show("Es wurden keine Bilder markiert." + Environment.NewLine +
                                     "Dies ist ein Zeichen dafür, dass die mivenia-Bäume reorganisiert werden müssen.",
                                     "Keine Bilder gefunden", 
                                     MessageBoxButtons.OK, 
                                     MessageBoxIcon.Asterisk);
                }
                // zeigt die makierten Bilder an 
                _dlgParent.ShowMarked();
            }
        }

        void PersonEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddPerson();
            }
        }

        void OrtEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddOrt();
            }
        }

        void SchlagwortEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddSchlagwort();
            }
        }

        void KategorieEingebenToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddKategorie();
            }
        }

        /// <summary>
        /// Node sizes are scaled relative to the previous slider value, not absolutely. For
        /// example, if the previous value was 4 and the new one is 6, the factor is 1.5, and 6
        /// becomes the base for the next move.
        /// </summary>
        void TrackKnotenScroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Values of zero or below are ignored. A zero factor would shrink the nodes to
                // nothing, and once stored in _nodeFaktor it would make the next ratio divide by
                // zero.
                if (_trackKnoten.Value <= 0)
                {
                    return;
                }
                float faktor = (float)_trackKnoten.Value / (float)_nodeFaktor;
                ResizeNodes(faktor);
                _nodeFaktor = _trackKnoten.Value;
                KnotenFaktor = _nodeFaktor;
            }
        }

        void TrackKantenScroll(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_trackKanten.Value <= 0)
                {
                    return;
                }
                // Unlike node size, the edge factor is absolute. The whole tree is laid out again,
                // and focus returns to the canvas.
                _radialFaktor = _trackKanten.Value;
                KantenFaktor = _radialFaktor;
                TreeLayout(_drawingStyle, MapOrientierung);
                _canvas.Focus();
            }
        }

         /// <summary>
        /// Erstellen einer neuen Kategorie
        /// </summary>
        void ToolStripButtonAddKategorieClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddKategorie();
            }
        }
        
        /// <summary>
        /// Erstellen eines neuen Ortes
        /// </summary>
        void ToolStripButtonAddOrtClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddOrt();
            }
        }
        
        /// <summary>
        /// Erstellen einer neuen Person
        /// </summary>
        void ToolStripButtonAddPersonClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddPerson();
            }
        }

        /// <summary>
        /// Erstellen eines neuen Schlagwortes
        /// </summary>
        void ToolStripButtonAddSchlagwortClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                AddSchlagwort();
            }
        }
        
        void ToolStripButtonClearClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ClearAfterQuestion();
            }
        }

        /// <summary>
        /// The canvas is cleared only on Yes. Resetting the combo box to the blank entry at index 0
        /// does not redraw, because the selection handler ignores empty text.
        /// </summary>
        void ClearAfterQuestion()
        {
            if (XMessageBox.Show(this, "Möchten Sie die aktuelle Grafik verwerfen?", "Grafik löschen", MessageBoxButtons.YesNoCancel, true, "hauptmas.htm#Meldungen") == DialogResult.Yes)
            {
                ClearCanvas();
                toolStripComboBoxFavoriten.SelectedIndex = 0;
            }
        }
        
        void ToolStripButtonEinstellungenClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Showing or hiding the settings panel changes the canvas area. In zoom-all mode
                // the drawing is fitted to the new size again.
                splitContainer9.Panel2Collapsed = !splitContainer9.Panel2Collapsed;
                if (_isZoomAll)
                {
                    ZoomAll();
                }
            }
        }

        /// <summary>
        /// Runs the page setup and takes the page size for the canvas page grid. It returns false,
        /// without opening the setup, when no valid printer is configured.
        /// </summary>
        bool PageSetup()
        {
            using (LogManager.GetTracer(Logger))
            {
                var        pd = new PrintDialog();
                if (!pd.PrinterSettings.IsValid)
                {
                    XMessageBox.Show("Es ist kein Drucker installiert." + Environment.NewLine + 
                        "Auf dem Computer wurde noch kein Drucker eingerichtet." + Environment.NewLine +
                        "Bitte installieren Sie zunächst einen Durcker und versuchen es anschließend erneut.",
                        "Kein Drucker", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                    return false;
                }
                _prnflow.PageSetup();
                _pagesize = _prnflow.GetPageSize(_canvas);
                _canvas.Invalidate();
                // The page grid needs integer sizes, so the fractions are cut off; for example,
                // 827.6 becomes 827.
                _canvas.PageGrid.Size = new Size( (int) _pagesize.Width, (int) _pagesize.Height);
                return true;
            }
        }

        void ToolStripButtonShowGridClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // One switch controls both the drawing grid and the page grid, so they are always
                // shown or hidden together.
                _showGrid = !_showGrid;
                _canvas.Grid.Draw = _showGrid;
                _canvas.PageGrid.Draw = _showGrid;
                _canvas.Refresh();
            }
        }

        void ToolStripButtonPageSetupClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                PageSetup();
            }
        }
        
        void ToolStripButtonPrintPreviewClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // SizeF.Empty means page setup has not run yet. It is done before the preview, and
                // nothing is shown if no printer exists.
                if (_pagesize == SizeF.Empty)
                {
                    if (!PageSetup())
                    {
                        return;
                    }
                }
                _prnflow.Preview(_canvas);
            }
        }
        
        void ToolStripButtonPrintClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The same rule applies to printing: page setup is forced first when the page size
                // is still unset, and printing is abandoned if PageSetup reports no printer.
                if (_pagesize == SizeF.Empty)
                {
                    if (!PageSetup())
                    {
                        return;
                    }
                }
                _prnflow.Print(_canvas);
            }
        }
    }
}
