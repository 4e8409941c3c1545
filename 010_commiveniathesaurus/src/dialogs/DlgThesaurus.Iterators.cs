/*
 * Lazy sequences that the thesaurus dialog draws on. Three of them walk the dialog's trees and
 * turn nodes into text lines, through GetLineForCsv or GetLine. Four of them filter _lstFiles by
 * structure type and by the category, author and description filters, and one picks global
 * structures from a cached list. SpellInfo holds the result of a spelling check, and NodeSorter
 * orders tree nodes by their text. Each sequence does its work only when enumerated, and it starts
 * again on every new enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.thesaurus.com.mivenia.thesaurus;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui;

namespace com.mivenia.thesaurus.dialogs
{
    public partial class DlgThesaurus : Form
    {

        /// <summary>
        /// Shared by every dialog instance; the tracer scopes below are opened on it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgThesaurus));

        #region SpellInfo

        /// <summary>
        /// Holds one of three states, picked by constructor: a case-only mismatch with the correct
        /// word, a plain mismatch with an empty word, or correct spelling.
        /// </summary>
        private class SpellInfo
        {
            private readonly string _correctWord;
            private readonly bool _onlyCaseWrong;
            private readonly bool _correctSpell;

            public bool CorrectSpell
            {
                get { return _correctSpell; }
            }

            public String CorrectWord
            {
                get { return _correctWord; }
            }

            public bool OnlyCaseWrong
            {
                get { return _onlyCaseWrong; }
            }

            /// <summary>
            /// Case-only state: CorrectWord is s and OnlyCaseWrong is true, while CorrectSpell
            /// stays false.
            /// </summary>
            public SpellInfo(string s)
            {
                _correctWord = s;
                _onlyCaseWrong = true;
                _correctSpell = false;
            }

            public SpellInfo()
            {
                _correctWord = "";
                _onlyCaseWrong = false;
                _correctSpell = false;
            }

            /// <summary>
            /// The value of b is never read, so new SpellInfo(false) also gives CorrectSpell true.
            /// </summary>
            public SpellInfo(bool b)
            {
                _correctSpell = true;
                _correctWord = "";
                _onlyCaseWrong = false;
            }
        }
        #endregion

        #region NodeSorter
        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        private class NodeSorter : IComparer
        {
            /// <summary>
            /// This method is required by the IComparer interface.
            /// </summary>
            /// <param name="x">TreeNode Object</param>
            /// <param name="y">TreeNode Object</param>
            public int Compare(object x, object y)
            {
                // Objects that are not TreeNodes, nulls and nodes with empty text all compare as
                // the empty string, so they sort before any node with text.
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                string ret1 = "";
                string ret2 = "";

                if (tx != null && !string.IsNullOrEmpty(tx.Text))
                {
                    ret1 = tx.Text;
                }
                if (ty != null && !string.IsNullOrEmpty(ty.Text))
                {
                    ret2 = ty.Text;
                }
                // Ordinal comparison goes by character code, so it is case-sensitive: "Zug" sorts
                // before "apfel" because 'Z' is 90 and 'a' is 97.
                return string.CompareOrdinal(ret1, ret2);
            }
        }

        #endregion

        #region WriteCSVText
        IEnumerable<string> WriteCSVText
        {
            get
            {
                // In an iterator the tracer scope stays open across every yield and is disposed
                // only when enumeration finishes or the enumerator is disposed.
                using (LogManager.GetTracer(DlgThesaurus.Logger))
                {
                    // The whole list of nodes is gathered before the first line is yielded. Tree
                    // changes made while the caller is reading lines do not change which nodes are
                    // emitted.
                    List<TreeNode> nodeList = new List<TreeNode>();

                    foreach (TreeNode node in _tvMivenia.Nodes)
                    {
                        DlgThesaurus.GetLeaves(node, nodeList);
                    }

                    foreach (TreeNode leaveNode in nodeList)
                    {
                        // GetLineForCsv fills strLine by reference, starting from the empty
                        // string. A fresh string per node keeps text from one node out of the next
                        // line.
                        string strLine = "";
                        GetLineForCsv(leaveNode, ref strLine);
                        yield return strLine;
                    }
                }
            }
        }
        #endregion

        #region CheckedWriteCSVText
        IEnumerable<string> CheckedWriteCSVText
        {
            get
            {
                using (LogManager.GetTracer(DlgThesaurus.Logger))
                {
                    List<TreeNode> nodeList = new List<TreeNode>();

                    // Reads _treeData, not _tvMivenia, so the lines come only from the nodes
                    // GetCheckedTreeElements picks from that tree.
                    foreach (TreeNode node in _treeData.Nodes)
                    {
                        DlgThesaurus.GetCheckedTreeElements(node, nodeList);
                    }

                    foreach (TreeNode checkedNode in nodeList)
                    {
                        string strLine = "";
                        GetLineForCsv(checkedNode, ref strLine);
                        yield return strLine;
                    }
                }
            }
        }
        #endregion


        #region Checked Fields
        /// <summary>
        /// Same checked-node walk as CheckedWriteCSVText, but each line is built by the static
        /// GetLine instead of GetLineForCsv.
        /// </summary>
        IEnumerable<string> CheckedWriteExportText
        {
            get
            {
                using (LogManager.GetTracer(DlgThesaurus.Logger))
                {
                    List<TreeNode> nodeList = new List<TreeNode>();

                    foreach (TreeNode node in _treeData.Nodes)
                    {
                        DlgThesaurus.GetCheckedTreeElements(node, nodeList);
                    }

                    foreach (TreeNode checkedNode in nodeList)
                    {
                        string strLine = "";
                        DlgThesaurus.GetLine(checkedNode, ref strLine);
                        yield return strLine;
                    }
                }
            }
        }

        #endregion

        #region KtBaums

        private IEnumerable<StructureFileInfo> KtBaums
        {
            get
            {
                foreach (StructureFileInfo fileInfo in _lstFiles)
                {
                    // Unlike the type-specific sequences below, this one has no type check. A file
                    // of any StructureType is yielded if all three filters match.
                    if (!MatchesFilter(_filterKategorie, fileInfo.Kategorie) ||
                        !MatchesFilter(_filterAutor, fileInfo.Author) ||
                        !MatchesFilter(_filterBeschreibung, fileInfo.Description))
                        continue;
                    yield return fileInfo;
                }
            }
        }
        #endregion

        #region KtTypeBaums
        private IEnumerable<StructureFileInfo> KtTypeBaums
        {
            get
            {
                foreach (StructureFileInfo fileInfo in _lstFiles)
                {
                    // A file is skipped if its type differs or any one filter fails. All
                    // conditions must hold, and files are yielded in _lstFiles order.
                    if (fileInfo.Type != StructureType.KtBaum ||
                        !MatchesFilter(_filterKategorie, fileInfo.Kategorie) ||
                        !MatchesFilter(_filterAutor, fileInfo.Author) ||
                        !MatchesFilter(_filterBeschreibung, fileInfo.Description))
                        continue;
                    yield return fileInfo;
                }
            }
        }
        #endregion

        #region OrtBaums
        private IEnumerable<StructureFileInfo> OrtBaums
        {
            get
            {
                foreach (StructureFileInfo fileInfo in _lstFiles)
                {
                    // Same filter chain as KtTypeBaums, restricted to OrtBaum files.
                    if (fileInfo.Type != StructureType.OrtBaum ||
                        !MatchesFilter(_filterKategorie, fileInfo.Kategorie) ||
                        !MatchesFilter(_filterAutor, fileInfo.Author) ||
                        !MatchesFilter(_filterBeschreibung, fileInfo.Description))
                        continue;
                    yield return fileInfo;
                }
            }
        }
        #endregion

        #region KatBaums
        private IEnumerable<StructureFileInfo> KatBaums
        {
            get
            {
                foreach (StructureFileInfo fileInfo in _lstFiles)
                {
                    // Same filter chain, restricted to KategorieBaum files.
                    if (fileInfo.Type != StructureType.KategorieBaum ||
                        !MatchesFilter(_filterKategorie, fileInfo.Kategorie) ||
                        !MatchesFilter(_filterAutor, fileInfo.Author) ||
                        !MatchesFilter(_filterBeschreibung, fileInfo.Description))
                        continue;
                    yield return fileInfo;
                }
            }
        }
        #endregion

        #region CachedFiles
        /// <summary>
        /// Read only by CachedFileInfos; adding to or removing from it while that sequence is being
        /// enumerated makes the List enumerator throw InvalidOperationException.
        /// </summary>
        private readonly List<StructureFileInfo> _lstCachedFiles = new List<StructureFileInfo>();

        private IEnumerable<StructureFileInfo> CachedFileInfos
        {
            get
            {
                foreach (StructureFileInfo fileInfo in _lstCachedFiles)
                {
                    // Only GlobalStructure entries pass. The category, author and description
                    // filters are not applied to cached files.
                    if (fileInfo.Type != StructureType.GlobalStructure)
                        continue;
                    yield return fileInfo;
                }
            }
        }
        #endregion



    }
}
