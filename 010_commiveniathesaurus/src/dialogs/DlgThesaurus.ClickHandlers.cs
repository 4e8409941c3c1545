/*
 * Handles the thesaurus dialog's toolbar, menu and status-bar clicks. The restructure button asks
 * for confirmation, then writes the current tree to a temporary CSV file and reads it back so the
 * tree can be edited and re-imported. It ends by enabling the continue button. Every diagnose and
 * status handler opens the same modal diagnose dialog through one shared helper. The sort command
 * reorders only the top-level nodes of the tree view currently in context.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;

#endregion

namespace com.mivenia.thesaurus.dialogs
{
    public partial class DlgThesaurus : Form
    {
        #region Buttons onClick

        #region Kategorie

        private void BtnBaumUmstrukturierenClick(object sender,
            EventArgs e)
        {
            // Clear runs before the question, so it happens even if the user then answers No or
            // Cancel.
            Clear();

            string message = "";
            string title = "";
            // The three radio checks run in order, so if more than one were checked the later one
            // wins; if none is checked, message and title keep their initial values.
            if (radio_Import_Kategoriebaum.Checked)
            {
                message = "Möchten Sie den Kategoriebaum umstrukturieren?";
                title = "Kategoriebaum umstrukturieren";
            }

            if (radio_Import_Ortbaum.Checked)
            {
                message = "Möchten Sie den Ortbaum umstrukturieren?";
                title = "Ortbaum umstrukturieren";
            }

            if (radio_Import_Schlagwortbaum.Checked)
            {
                message = "Möchten Sie den Schlagwortbaum umstrukturieren?";
                title = "Schlagwortbaum umstrukturieren";
            }

            DialogResult antwort = XMessageBox.Show(message + Environment.NewLine +
                                                    Environment.NewLine +
                                                    "Wählen Sie hier JA, dann wird der aktuelle mivenia Baum (mit den ggf. simulierten Begriffen)" +
                                                    Environment.NewLine +
                                                    "zur weiteren Bearbeitung (Umstrukturierung) angezeigt." +
                                                    Environment.NewLine + Environment.NewLine +
                                                    "Sie können die Baumstruktur durch Verschieben der Begriffe beliebig ändern, dazu " +
                                                    Environment.NewLine +
                                                    "kann auch die 2-Baum Ansicht hilfreich sein." +
                                                    Environment.NewLine + Environment.NewLine +
                                                    "Damit die Umstrukturierung in die mivenia Datenbank übernommen wird, müssen anschließend" +
                                                    Environment.NewLine + "ALLE Begriffe importiert werden.",
                title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true, "kategoriebaum.htm#DragDrop");
            // Only Yes acts; No and Cancel leave the dialog as it is apart from the earlier Clear.
            if (antwort == DialogResult.Yes)
            {
                // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
                // valid path; the fixed name means each run overwrites the previous file.
                string saveTempFile = Path.GetTempPath() + "miveniaTree.csv";
                // The tree must be written out before ReadSynchron reads the same file back and
                // reloads it as if imported; it is then expanded and fully selected for editing.
                SaveToFile(saveTempFile);
                ReadSynchron(saveTempFile);
                AfterFileRead();
                ExpandAllOfTreeData();
                TreeDataSelectAll();
                _btnWeiter.Enabled = true;
            }
        }

        #endregion

        #region Diagnose

        private static void ShowDiagnose()
        {
            var dlgDiagnose = new DlgDiagnose();
            dlgDiagnose.ShowDialog();
        }

        private void TsDiagnoseErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsDiagnoseClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        #endregion

        #region Ansicht

        private void AlleKnotenToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Only the root-level nodes are reordered, because SortTree does not descend into
            // child nodes.
            SortTree(_currentTreeViewInContext.Nodes);
        }

        private static void SortTree(TreeNodeCollection collection)
        {
            // With zero or one node there is nothing to sort, and a null collection is skipped.
            if ((collection != null) && (collection.Count > 1))
            {
                // The nodes are copied out because TreeNodeCollection has no sort of its own;
                // NodeSorter decides the order.
                var others = new ArrayList(collection.Count);

                IEnumerator lastCollectionEnumerator = collection.GetEnumerator();
                while (lastCollectionEnumerator.MoveNext())
                {
                    if (lastCollectionEnumerator.Current != null)
                    {
                        others.Add(lastCollectionEnumerator.Current);
                    }
                }
                others.Sort(new NodeSorter());

                // Clearing detaches the nodes, so re-adding the same instances in sorted order
                // does not fail on nodes that already belong to a tree.
                collection.Clear();
                foreach (TreeNode n in others)
                {
                    collection.Add(n);
                }
            }
        }

        #endregion

        #region Statusbar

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


        private void ToolbarButtonMessageboxClick(object sender, EventArgs e)
        {
            // The tracer is disposed only when the modal manager dialog closes, so the trace
            // covers the whole time it is open.
            using (LogManager.GetTracer(Logger))
            {
                var dlg = new XMessageBoxManager();
                dlg.ShowDialog();
            }
        }

        #endregion
    }
}
