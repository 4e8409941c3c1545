/*
 * Lazily filters the dialog's nodes by type, by enclosure in a rectangle, or by canvas selection.
 * Each method is an iterator, so nothing runs until the result is enumerated, and it then reads
 * the current Nodes or selection.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using com.mivenia.framework.common.ui;
using System.Collections;
using Lassalle.Flow;




namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview : Form
    {

        private enum Orientierung
        {
            Nord, Ost, Sued, West
        }

        IEnumerable<MiveniaNode> GetNodesWithin(float l, float t, float w, float h)
        {
            // A node counts only if its whole bounds lie inside: with area (0,0,100,100), a node
            // at (90,10) of size 20x20 reaches x=110 and is skipped.
            System.Drawing.RectangleF area = new System.Drawing.RectangleF(l, t, w, h);
            foreach (Node n in Nodes)
                if (n is MiveniaNode && area.Contains(new System.Drawing.RectangleF(n.Location, n.Size)))
                    yield return (MiveniaNode)n;
        }

        IEnumerable<Node> getSchlagwortNodes()
        {
            foreach (Node n in Nodes)
                if (n is SchlagwortNode)
                    yield return n;
        }
        IEnumerable<Node> getOrtNodes()
        {
            foreach (Node n in Nodes)
                if (n is OrtNode)
                    yield return n;
        }
        IEnumerable<Node> getPersonNodes()
        {
            foreach (Node n in Nodes)
                if (n is PersonNode)
                    yield return n;
        }
        IEnumerable<Node> getKategorieNodes()
        {
            foreach (Node n in Nodes)
                if (n is KategorieNode)
                    yield return n;
        }

        IEnumerable<Node> selected()
        {
            // Selected items that are not nodes are passed over.
            foreach (Item item in _canvas.SelectedItems)
                if (item is Node)
                    yield return item as Node;
        }

    }


}
