/*
 * Declares the graph node types and a settings snapshot, and handles the dialog's toolbar buttons,
 * sliders and context menus for both the diagram and the tree views. Rename and move handlers
 * first change the database through RenameDb or MoveNode. They change the TreeView only when that
 * call returns true, then re-sort the affected branch and redraw the diagram with ShowTopBegriff.
 * Two fields tie the handlers together: _lastNodeSelected is the diagram node a graph menu acts
 * on, and _currentTreeViewInContext is the tree whose selected node a tree menu acts on. Tree
 * nodes are moved by adding a clone and removing the original.
 */
namespace com.mivenia.query.dialogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using com.mivenia.framework.common;
    using com.mivenia.framework.common.logging;
    using com.mivenia.framework.common.ui.XMessageBox;
    using com.mivenia.query.core;
    using Lassalle.Flow;
    using Lassalle.Flow.Layout.Hierarchic;
    using Lassalle.Flow.Layout.Tree;
    using Lassalle.Flow.SVG;

	public partial class DlgOverview : Form
	{
        /// <summary>
        /// Shared by every handler, each of which opens a tracer scope on it for the length of the
        /// call.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgOverview));

        /// <summary>
        /// Orders tree nodes by the ordinal value of their text, so case and umlauts are not
        /// folded.
        /// </summary>
        private class NodeSorter : System.Collections.IComparer 
        {
            /// <summary>
            /// A null argument, a non-TreeNode or an empty text counts as "", which sorts first.
            /// Ordinal order puts "Berlin" before "alpha" because 'B' is below 'a', and "Zug"
            /// before "Zürich" because 'u' is below 'ü'.
            /// </summary>
            public int Compare(object x, object y)
            {
                var tX = x as TreeNode;
                var tY = y as TreeNode;
                string tStrX = "";
                string tStrY = "";
                if (tX != null && !string.IsNullOrEmpty(tX.Text)) tStrX = tX.Text;
                if (tY != null && !string.IsNullOrEmpty(tY.Text)) tStrY = tY.Text;
                return String.CompareOrdinal(tStrX, tStrY);
            }
        }

        #region MiveniaNode-Classes
        /// <summary>
        /// Base of the diagram nodes. Text is the displayed caption, while InternalText keeps the
        /// caption as given so tree lookups can match it. Subclasses set BType, the shape and both
        /// MyColor and FillColor, because Error falls back to MyColor.
        /// </summary>
        private class MiveniaNode : Node {
            private string _internalText;
            private string _toolTipPrefix;
            private readonly int _count;
            private BegriffsTyp _type;
            private bool _error;
            protected Color MyColor;
            private static int _stdWidthNode;
            private static int _stdHeightNode;

            /// <summary>
            /// The size is the shared standard size times factorSize, so a standard width of 100
            /// with factor 1.5 gives 150. If the static sizes are never set they stay 0 and every
            /// node has zero size.
            /// </summary>
            protected MiveniaNode(string caption, int count, float factorSize) : base(0, 0, _stdWidthNode*factorSize, _stdHeightNode*factorSize) {
                // Commas become spaces only in the displayed text, so "Berlin, Mitte" shows as
                // "Berlin  Mitte" with two spaces. A null caption throws here.
                Text = caption.Replace(',', ' ');
                _count = count;
                InternalText = caption;
            }

            /// <summary>
            /// Write-only. Setting the same value again returns early, so the warning line is never
            /// appended twice. True paints the node red and adds the reorganisation hint. False
            /// rebuilds the tooltip from the stored prefix and restores MyColor.
            /// </summary>
            public bool Error {
                set {
                    if (_error == value)
                        return;
                    _error = value;
                    if (value) {
                        FillColor = Color.Red;
                        Tooltip = Tooltip + Environment.NewLine + "Dieser Knoten zeigt, dass der " + _type +
                                  " -Baum reorganisiert werden muss!";
                    }
                    else {
                        SetToolTip("");
                        FillColor = MyColor;
                    }
                }
            }

            /// <summary>
            /// Sealed so that no subclass can override the Text that the base constructor already
            /// assigns.
            /// </summary>
            public sealed override string Text {
                get { return base.Text; }
                set { base.Text = value; }
            }

            /// <summary>
            /// An empty prefix keeps the one stored earlier, which lets Error(false) rebuild the
            /// tooltip. With Count 12, prefix "Bilder zum Ort" and Text "Berlin" the tooltip reads
            /// "12 Bilder zum Ort Berlin".
            /// </summary>
            protected void SetToolTip(string prefix) {
                if (!string.IsNullOrEmpty(prefix))
                    _toolTipPrefix = prefix;
                Tooltip = Count + " " + _toolTipPrefix + " " + Text;
            }

            public string InternalText {
                get { return _internalText; }
                private set { _internalText = value; }
            }

            /// <summary>
            /// Write-only and shared by all nodes. It must be assigned before any node is built,
            /// since the constructor reads it.
            /// </summary>
            public static int StdWidthNode {
                set { _stdWidthNode = value; }
            }

            /// <summary>
            /// Same rule as StdWidthNode: it is read once per node in the base constructor.
            /// </summary>
            public static int StdHeightNode {
                set { _stdHeightNode = value; }
            }

            public BegriffsTyp BType {
                get { return _type; }
                protected set { _type = value; }
            }

            public int Count {
                get { return _count; }
            }

            /// <summary>
            /// For an Ort node labelled Berlin this yields "Berlin(Ort-Baum)".
            /// </summary>
            public override string ToString() {
                return Text + "(" + _type + "-Baum)";
            }
        }

        /// <summary>
        /// Person nodes keep the salmon colour, and it is also set as MyColor so that clearing
        /// Error restores it.
        /// </summary>
        private class PersonNode : MiveniaNode {
            public PersonNode(string caption, int count, float factorSize) : base(caption, count, factorSize) {
                SetToolTip("Bilder zur Person");
                BType = BegriffsTyp.Person;
                MyColor = Color.LightSalmon;
                FillColor = Color.LightSalmon;
                Shape.Style = ShapeStyle.ParallelogramStack;
            }
        }

        /// <summary>
        /// Keyword node: the tooltip prefix is set before BType, which is harmless because the
        /// tooltip text does not use the type.
        /// </summary>
        private class SchlagwortNode : MiveniaNode {
            public SchlagwortNode(string caption, int count, float factorSize) : base(caption, count, factorSize) {
                SetToolTip("Bilder zum Schlagwort");
                BType = BegriffsTyp.Schlagwort;
                MyColor = Color.Moccasin;
                FillColor = Color.Moccasin;
                Shape.Style = ShapeStyle.Page;
            }
        }

        /// <summary>
        /// Place node in light blue with a square-plate shape. The search and move handlers map it
        /// to the Orte tree.
        /// </summary>
        private class OrtNode : MiveniaNode {
            public OrtNode(string caption, int count, float factorSize) : base(caption, count, factorSize) {
                SetToolTip("Bilder zum Ort");
                BType = BegriffsTyp.Ort;
                MyColor = Color.LightBlue;
                FillColor = Color.LightBlue;
                Shape.Style = ShapeStyle.SquarePlate;
            }
        }

        /// <summary>
        /// Category node: FillColor and MyColor get the same colour, so the order of the two
        /// assignments does not matter.
        /// </summary>
        private class KategorieNode : MiveniaNode {
            public KategorieNode(string caption, int count, float factorSize) : base(caption, count, factorSize) {
                SetToolTip("Bilder zur Kategorie");
                BType = BegriffsTyp.Kategorie;
                FillColor = Color.GreenYellow;
                MyColor = Color.GreenYellow;
                Shape.Style = ShapeStyle.Cylinder;
            }
        }
        #endregion

        #region Anzeigeparameter-Class
        /// <summary>
        /// An immutable set of display settings, apart from a Begriff that is normalised once in
        /// the constructor. AreSame compares two of these field by field.
        /// </summary>
        private class AnzeigeParameter {
            private readonly BegriffsTyp _typ;
            private string _begriff;
            private readonly string _datumVon;
            private readonly string _datumBis;
            private readonly int _mindestAnzahlBilder;
            private readonly bool _showPersonen;
            private readonly bool _showSchlagworte;
            private readonly bool _showOrte;
            private readonly bool _showKategorien;

            public AnzeigeParameter(BegriffsTyp typ, string begriff, string datumVon, string datumBis, int mindestAnzahlBilder, bool showPersonen, bool showSchlagworte, 
                bool showOrte, bool showKategorien) {
                _typ = typ;
                Begriff = begriff;
                _datumVon = datumVon;
                _datumBis = datumBis;
                _mindestAnzahlBilder = mindestAnzahlBilder;
                _showPersonen = showPersonen;
                _showSchlagworte = showSchlagworte;
                _showOrte = showOrte;
                _showKategorien = showKategorien;
            }

	        private BegriffsTyp Typ {
                get { return _typ; }
            }

            public string Begriff {
                get { return _begriff; }
                private set {
                    // A value containing '|' keeps only its trimmed first part, so "Berlin |
                    // Hauptstadt" becomes "Berlin". A null value throws at Contains.
                    if (value.Contains("|" ))
                    {
                        // Errechne Standard-Begriff
                        var errechneterBegriff = value.Split('|');

                        _begriff = errechneterBegriff[0].Trim();
                    }
                    else
                        _begriff = value;
                }
            }

            private string DatumVon {
                get { return _datumVon; }
            }

            private string DatumBis {
                get { return _datumBis; }
            }

            private int MindestAnzahlBilder {
                get { return _mindestAnzahlBilder; }
            }

            private bool ShowPersonen {
                get { return _showPersonen; }
            }

            private bool ShowSchlagworte {
                get { return _showSchlagworte; }
            }

            private bool ShowOrte {
                get { return _showOrte; }
            }

            private bool ShowKategorien {
                get { return _showKategorien; }
            }

            /// <summary>
            /// Two references to the same object, including two nulls, count as the same, and
            /// exactly one null counts as different. After that, type, the four show flags, the
            /// term, both dates and the minimum count must all match. The string fields of a are
            /// called with Equals, so they must not be null.
            /// </summary>
            public static bool AreSame(AnzeigeParameter a, AnzeigeParameter b) {
                if (ReferenceEquals(a, b))
                    return true;
                if ((a == null && b != null) || (a != null && b == null))
                    return false;
                if (!(a.Typ == b.Typ))
                    return false;
                if (!(a.ShowKategorien == b.ShowKategorien))
                    return false;
                if (!(a.ShowPersonen == b.ShowPersonen))
                    return false;
                if (!(a.ShowOrte == b.ShowOrte))
                    return false;
                if (!(a.ShowSchlagworte == b.ShowSchlagworte))
                    return false;
                if (!(a.Begriff.Equals(b.Begriff)))
                    return false;
                if (!(a.DatumVon.Equals(b.DatumVon)))
                    return false;
                if (!(a.DatumBis.Equals(b.DatumBis)))
                    return false;
                if (!(a.MindestAnzahlBilder == b.MindestAnzahlBilder))
                    return false;
                return true;
            }
        }
        #endregion

        #region myEvents
        #region Button/Menu Events

        /// <summary>
        /// Renders the whole canvas to a metafile once and saves it in the format picked in the
        /// file dialog.
        /// </summary>
        private void ToolStripButtonExportImageClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                // The filter has nine entries. FilterIndex is 1-based and follows this order in
                // the switch below.
                var treeFileName = new SaveFileDialog { Title = @"Als Bild speichern", DefaultExt = ".jpg", AddExtension = true, Filter = @"Bitmap (*.bmp)|*.bmp|Enhanced Windows Metafile (*.emf)|.emf|*Exchangeable Image File (*exif)|*.exif|Graphics Interchange Format (*.gif)|*.gif|Windows Icon (*.ico)|*.ico|Joint Photographic Experts Group (*.jpeg)|*.jpeg|W3C Portable Network Graphics (*png)|*.png|Tag Image File Format (*tiff)|*.tiff|Windows Metafile (*.wmf)|*.wmf" };

                if (treeFileName.ShowDialog() != DialogResult.OK)
                    return;

                // The graph is rendered once as a metafile and then saved in the chosen format if an
                // encoder exists for it. Bmp stays the format for any index not covered by the switch.
                var treeurlmetafile = _canvas.ExportMetafile(false, true, true);
                // Bmp is the starting value, so an index outside 1 to 9 still yields a bitmap.
                var format = System.Drawing.Imaging.ImageFormat.Bmp;
            
                switch (treeFileName.FilterIndex)
                {
                    case 1:
                        format = System.Drawing.Imaging.ImageFormat.Bmp;break;
                    case 2:
                        format = System.Drawing.Imaging.ImageFormat.Emf;break;
                    case 3:
                        format = System.Drawing.Imaging.ImageFormat.Exif;break;
                    case 4:
                        format = System.Drawing.Imaging.ImageFormat.Gif; break;
                    case 5:
                        format = System.Drawing.Imaging.ImageFormat.Icon;break;
                    case 6:
                        format = System.Drawing.Imaging.ImageFormat.Jpeg;break;
                    case 7:
                        format = System.Drawing.Imaging.ImageFormat.Png;break;
                    case 8:
                        format = System.Drawing.Imaging.ImageFormat.Tiff;break;
                    case 9:
                        format = System.Drawing.Imaging.ImageFormat.Wmf; break;
                }

                // Saving needs an image encoder registered for the format's GUID. Without one the
                // user is warned and nothing is written.
                if (!System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().Any(c => c.FormatID == format.Guid)) {
                    XMessageBox.Show(this, "In diesem Format kann nicht gespeichert werden. Bitte wählen Sie ein anderes Format.",
                        "Als Bild speichern", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                treeurlmetafile.Save( treeFileName.FileName, format );
            }
		}

        /// <summary>
        /// Converts the canvas to an SVG XML document, saves it, and then opens the file with the
        /// program registered for .svg.
        /// </summary>
        private void ToolStripButtonExportVektorClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                var treeFileName = new SaveFileDialog { Title = @"Als Vektordatei speichern", DefaultExt = ".svg", AddExtension = true, Filter = @"SVG file(*.svg)|*.svg" };
                if (treeFileName.ShowDialog() != DialogResult.OK)
                    return;

                XmlDocument tree = SVGFlow.FlowToSVG(_canvas);
                tree.Save(treeFileName.FileName);
                // Starting the file path goes through the shell, so the default SVG viewer opens
                // it.
                Process.Start(treeFileName.FileName);
            }
		}

        /// <summary>
        /// The first-level minimum is applied only when the mouse leaves the slider, not while it
        /// is dragged. Scroll only updates the label, so the diagram is not redrawn on every step.
        /// </summary>
        private void TrackStufe1MouseLeave(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                int tValue;
                // Any value of 1 or more is stored, shown and passed on, and the diagram is
                // rebuilt with ShowTopBegriff(false). A value of 0 snaps the slider back to the
                // last accepted minimum, for example 3.
                if (int.TryParse(_trackStufe1.Value.ToString(CultureInfo.InvariantCulture), out tValue)) {
                    if (tValue >= 1) {
                        _mindestAnzahlBilder = tValue;
                        _lblStufe1.Text = tValue.ToString(CultureInfo.InvariantCulture);
                        AnzahlBilderStufe1 = _mindestAnzahlBilder;
                        ShowTopBegriff(false);
                    }
                    else {
                        _trackStufe1.Value = _mindestAnzahlBilder;
                    }
                }
                else {
                    _trackStufe1.Value = _mindestAnzahlBilder;
                }
            }
        }

        /// <summary>
        /// Unlike the first-level slider, the deeper-level count is applied on every scroll step
        /// and does not redraw the diagram here.
        /// </summary>
        private void TrackBarStufeNScroll(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                _lblStufeN.Text = _trackBarStufeN.Value.ToString(CultureInfo.InvariantCulture);
                AnzahlBilderStufeN = _trackBarStufeN.Value;
            }
	    }

        /// <summary>
        /// Only mirrors the slider into its label. TrackStufe1MouseLeave applies the value.
        /// </summary>
        private void TrackStufe1Scroll(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                _lblStufe1.Text = _trackStufe1.Value.ToString(CultureInfo.InvariantCulture);
            }
	    }

        private void GrafikLöschenToolStripMenuItemClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                ClearAfterQuestion();
            }
		}

        /// <summary>
        /// Mirrors the common search text into the place, keyword and category search boxes, so all
        /// three trees are searched for the same term.
        /// </summary>
        private void TxtBegriffSucheInBaumenTextChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                txtFindOrt.Text = _txtBegriffSucheInBaumen.Text;
                txtFindWort.Text = _txtBegriffSucheInBaumen.Text;
                txtFindKategorie.Text = _txtBegriffSucheInBaumen.Text;
            }
        }

        /// <summary>
        /// Uses InternalText rather than Text, so the search gets the caption with its commas. The
        /// text change then flows into the three find boxes through
        /// TxtBegriffSucheInBaumenTextChanged.
        /// </summary>
        private void ImBaumAnzeigenToolStripMenuItemClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null) return;
                _txtBegriffSucheInBaumen.Text = _lastNodeSelected.InternalText;
                tabControl1.SelectedIndex = 1;
            }
        }

        private void UmbenennenToolStripMenuItemClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                OpenDialogForRenameNode();
            }
		}
        #endregion

		#region TreeViewEvents

        /// <summary>
        /// öffnet ein Textfeld zum Umbenennen des markierten Begriffes
        /// </summary>
        private void OpenDialogForRenameNode() {
            // The dialog gets every name from GetList and the root text of the tree in context,
            // and is preset with the current name. Nothing changes when the user cancels or keeps
            // the same text.
            using (LogManager.GetTracer(Logger))
            {
		        var tSelectedNode = _currentTreeViewInContext.SelectedNode;
                var tList = new List<string>();

                GetList(_currentTreeViewInContext, ref tList);

                var tDlg = new DlgNew(tList, _currentTreeViewInContext.Nodes[0].Text, "Bitte geben Sie den neuen Text ein.", false) {
                    Suchbegriff = tSelectedNode.Text
                };

		        if (tDlg.ShowDialog() != DialogResult.OK) {
                    Logger.Info("Umbenennen durch Benutzer abgebrochen.");
		            return;
		        }

		        if (tSelectedNode.Text.Equals(tDlg.Suchbegriff)) {
		            Logger.Warn("Umbenennen nicht möglich, da Quell- und Zielknoten identisch");
		            return;
		        }

			    // The database is renamed first. The tree node keeps its old text if this fails,
			    // so tree and database stay in step.
			    var b = RenameDb(tSelectedNode.Text, tDlg.Suchbegriff);
			    if (!b)
			    {
				    Logger.Warn("Umbenennen fehlgeschlagen " + tSelectedNode.Text + " -> " + tDlg.Suchbegriff);
				    return;
			    }
			    // Nun auch umbenennen: 
                tSelectedNode.Text = tDlg.Suchbegriff;

                // Re-sorts the siblings so the renamed node moves to its ordered place.
                SortTreeElement(tSelectedNode.Parent);
            }
		}
        #endregion

        #region TreeViewContextMenuEvents
        ///<see cref="ContextMenuStripTreeView"/>

        private void EineEbeneHöherToolStripMenuItemClick(object sender, EventArgs e) {
            // Moves the selected tree node up to its grandparent, both in the database and in the
            // tree, and then rebuilds the diagram.
            using (LogManager.GetTracer(Logger))
            {
                var tSelectedNode = _currentTreeViewInContext.SelectedNode;
                // TreeNode muss geklont werden, da verschiebe-Operationen in der winform-component hässliche nebeffekte haben
                // selbst wenn .ExpandAll anschließend ausgeführt wird
                var tNode = (TreeNode)tSelectedNode.Clone();

                // A top-level node or a direct child of a top-level node has no grandparent to
                // move under, so nothing happens. For Root > Europa > Berlin, Berlin moves under
                // Root.
                if (tSelectedNode.Parent == null || tSelectedNode.Parent.Parent == null) {
                    return;
                }

                // MoveNode works with the node texts. Only on success is the clone attached under
                // the grandparent and the original removed. The clone was taken before this check,
                // so it carries the whole subtree.
                var b = MoveNode(tSelectedNode.Text, tSelectedNode.Parent.Parent.Text);
                if (b) {
                    tSelectedNode.Parent.Parent.Nodes.Add(tNode);
                    tSelectedNode.Remove();
                    SortTreeElement(tNode.Parent);
                    // The clone replaces the original, so it becomes the selection for any
                    // follow-up menu action.
                    _currentTreeViewInContext.SelectedNode = tNode;

                    // Update auch in der Grafik
                    ShowTopBegriff(true);
                }
            }
		}

        /// <summary>
        /// Lets the user pick any node of the same tree as the new parent. The target is looked up
        /// by name from the root.
        /// </summary>
        private void AnAndereStelleToolStripMenuItemClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                var tSelectedNode = _currentTreeViewInContext.SelectedNode;
                var tList = new List<string>();

                GetList(_currentTreeViewInContext, ref tList);

                var tDlg = new DlgNew(tList, _currentTreeViewInContext.Nodes[0].Text, "Bitte wählen Sie den übergeordneten Knoten.", true);

                if (tDlg.ShowDialog() != DialogResult.OK)
                    return;

                // A name from the dialog that does not match a tree node ends the action without a
                // database call.
                var tNewRootSelectedNode = FindNode(_currentTreeViewInContext.Nodes[0], tDlg.Suchbegriff, false);

                if (tNewRootSelectedNode == null) {
                    Logger.Warn("Verschieben nicht möglich, da Quellknoten nicht gefunen zu " + tDlg.Suchbegriff);
                    return;
                }

                // Moving a node under a node with the same text is refused, using an ordinal
                // comparison.
                if (tSelectedNode.Text.Equals(tNewRootSelectedNode.Text, StringComparison.Ordinal)) {
                    Logger.Warn("Verschieben nicht möglich, da Quell- und Zielknoten identisch: " + tNewRootSelectedNode.Text);
                    return;
                }

                // The database move comes first. The cloned subtree is attached and the target
                // re-sorted only if it succeeds, and a failure is only logged.
                var b = MoveNode(tSelectedNode.Text, tNewRootSelectedNode.Text);
                if (b)
                {
                    // TreeNode muss geklont werden, da verschiebe-Operationen in der winform-component hässliche nebeffekte haben
                    // selbst wenn .ExpandAll anschließend ausgeführt wird
                    var tNode = (TreeNode) tSelectedNode.Clone();
                    tNewRootSelectedNode.Nodes.Add(tNode);
                    tSelectedNode.Remove();
                    SortTreeElement(tNewRootSelectedNode);
                    _currentTreeViewInContext.SelectedNode = tNode;

                    // Update auch in der Grafik
                    ShowTopBegriff(true);
                }
                else
                {
                    Logger.Warn("Verschieben fehlgeschlagen von " + tSelectedNode.Text + " nach " + tDlg.Suchbegriff);
                }
            }
		}

        /// <summary>
        /// Deletion is handled entirely in DeleteSelectedNodeFromDb, for the node selected in the
        /// tree in context.
        /// </summary>
        private void LöschenToolStripMenuItemClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                DeleteSelectedNodeFromDb();
            }
		}
        #endregion

        #region GraphEvents
        /// <summary>
        /// öffnet ein Dialog zum Verschieben des ausgewählten Node
        /// </summary>
        private void VerschiebenToolStripMenuItem1Click(object sender, EventArgs e) {
            // Re-parents a diagram node. It relinks the node in the diagram first, then repeats
            // the move in the database and in the matching tree view. The node type picks the
            // tree, the dialog title and the text-to-node map.
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected == null) return;

                var tList = new List<string>();
                var tBegriff = "";
                Dictionary<string, Node> tMap = null;

                // hole gewünschten Datentyp und überprüfe, ob der Typ des Baumes zum Typ des Nodes passt
                if (_lastNodeSelected is OrtNode) {
                    Logger.Info("Verschiebe Ortsknoten");
                    _currentTreeViewInContext = _tvOrte;
                    tBegriff = "Orte";
                    tMap = _mapOrte;
                    // The node's own text is left out of the choices, so it cannot be offered as
                    // its own parent.
                    foreach (Node n in NodesOrt)
                        if (!n.Text.Equals(_lastNodeSelected.Text))
                            tList.Add(n.Text);
                }
                else if (_lastNodeSelected is KategorieNode) {
                    Logger.Info("Verschiebe Kategorieknoten");
                    _currentTreeViewInContext = _tvKategorien;
                    tBegriff = "Kategorien";
                    tMap = _mapKategorien;
                    foreach (Node n in NodesKategorie)
                        if (!n.Text.Equals(_lastNodeSelected.Text))
                            tList.Add(n.Text);
                }
                else if (_lastNodeSelected is SchlagwortNode) {
                    Logger.Info("Verschiebe Schlagwortknoten");
                    _currentTreeViewInContext = _tvWorte;
                    tBegriff = "Schlagworte";
                    tMap = _mapSchlagworte;
                    foreach (Node n in NodesSchlagwort)
                        if (!n.Text.Equals(_lastNodeSelected.Text))
                            tList.Add(n.Text);
                }

                var tDlg = new DlgNew(tList, tBegriff, "Bitte wählen Sie den neuen übergeordneten Knoten.", true);
                if (tDlg.ShowDialog() != DialogResult.OK) {
                    Logger.Info("Verschieben abgebrochen");
                    return;
                }

                // Every incoming link is removed before the new one is added, so the node ends up
                // with exactly one parent in the diagram. The layout is then recomputed with the
                // current style and orientation.
                if (tMap != null) {

                    // Lösche erst alle Vaterknoten
                    foreach (Link link in _lastNodeSelected.InLinks)
                        _lastNodeSelected.Links.Remove(link);

                    // Erzeuge danach Link zum neuen Node
                    var newParentNode = tMap[tDlg.Suchbegriff];
                    Logger.Info("Verschieben zu neuem Vaterknoten: " + newParentNode.Text);

                    LinkNodes(_lastNodeSelected, newParentNode, "");
                    TreeLayout(_drawingStyle, MapOrientierung);

                    // The tree holds the original captions, so the lookup uses InternalText rather
                    // than the display text with commas replaced.
                    var nodeToMove = FindNode(_currentTreeViewInContext.Nodes[0], _lastNodeSelected.InternalText, false);
                    if (nodeToMove == null) {
                        Logger.Error("Quellknoten nicht gefunden: " + _lastNodeSelected.InternalText);
                        return;
                    }

                    var newParentMivenia = newParentNode as MiveniaNode;
                    // The new parent's InternalText is used when it is a MiveniaNode. Otherwise
                    // the dialog text is searched as given.
                    var newParentText = newParentMivenia != null ? newParentMivenia.InternalText : tDlg.Suchbegriff;
                    var nodeNewParent = FindNode(_currentTreeViewInContext.Nodes[0], newParentText, false);
                    if (nodeNewParent == null) {
                        Logger.Error("Zielknoten nicht gefunden: " + tDlg.Suchbegriff);
                        return;
                    }

                    if (nodeToMove.Text.Equals(nodeNewParent.Text, StringComparison.Ordinal)) {
                        Logger.Warn("Verschieben nicht möglich, da Quell- und Zielknoten identisch: " + nodeNewParent.Text);
                        return;
                    }

                    // The diagram has already been relinked at this point. That change is not
                    // undone when a lookup fails or MoveNode returns false.
                    var b = MoveNode(nodeToMove.Text, nodeNewParent.Text);
                    if (b)
                    {
                        // TreeNode muss geklont werden, da verschiebe-Operationen in der winform-component hässliche nebeffekte haben
                        // selbst wenn .ExpandAll anschließend ausgeführt wird
                        var tNode = (TreeNode)nodeToMove.Clone();
                        nodeNewParent.Nodes.Add(tNode);
                        nodeToMove.Remove();
                        _currentTreeViewInContext.SelectedNode = tNode;
                    }
                    else
                    {
                        Logger.Error("Problem bei der Aktualisierung des Baumes von : " + nodeToMove.Text + " nach " + nodeNewParent.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the diagram with ShowTopBegriff(true), the same call the move handlers make
        /// after a successful move.
        /// </summary>
        private void ToolStripButtonRefreshClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                ShowTopBegriff(true);
            }
		}
        #endregion

        #region Recherche-Events

        /// <summary>
        /// zeigt den Knoten in der Graphik
        /// </summary>
        private void InDerGrafikZeigenToolStripMenuItemClick(object sender, EventArgs e) {
            // Adds the selected tree entry to the diagram through the method for its tree, chosen
            // by comparing the tree view instance. Afterwards it switches to the first tab.
            using (LogManager.GetTracer(Logger))
            {
                var tSelectedNode = _currentTreeViewInContext.SelectedNode;
                var tText = tSelectedNode.Text;

                if (_currentTreeViewInContext == _tvOrte)
                    AddSpecificOrt(tText);
                if (_currentTreeViewInContext == _tvWorte)
                    AddSpecificSchlagwort(tText);
                if (_currentTreeViewInContext == _tvKategorien)
                    AddSpecificKategorie(tText);

                tabControl1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the connection state from _networkConnectionAvailability on each access.
        /// </summary>
        public bool IsOnline {
            get {
                using (LogManager.GetTracer(Logger)) {
                    return _networkConnectionAvailability.IsOnline;
                }
            }
        }

        /// <summary>
        /// Logs and shows a modal warning. The two search handlers call it instead of opening the
        /// browser when IsOnline is false.
        /// </summary>
        public void NoNetWarning() {
            using (LogManager.GetTracer(Logger)) {
                Logger.Warn("Es besteht keine Internetverbindung");
                XMessageBox.Show(this,
                    "Es besteht keine Internetverbindung, darum kann auf diese Ressourcen nicht zugegriffen werden." +
                    Environment.NewLine +
                    "Bitte prüfen Sie die Netzwerkverbindung Ihres Computers und versuchen es anschließend erneut.",
                    "Keine Netzwerkverbindung", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

		/// <summary>
		/// Searches the web for the diagram node's displayed text, with commas already turned into
		/// spaces. It needs _lastNodeSelected to be set.
		/// </summary>
		private void RecherchierenToolStripMenuItemClick(object sender, EventArgs e)
		{
            using (LogManager.GetTracer(Logger))
            {
                if (IsOnline) {
                    var tText = _lastNodeSelected.Text;
                    // EscapeDataString encodes the term as UTF-8 percent escapes, so "Köln Dom" is
                    // sent as "K%C3%B6ln%20Dom". A null text becomes an empty query.
                    Process.Start("https://www.google.de/?gws_rd=ssl#q=" + Uri.EscapeDataString(tText ?? ""));
                }
                else {
                    NoNetWarning();
                }
            }
        }

        /// <summary>
        /// Same search as above, but for the node selected in the tree view in context.
        /// </summary>
        private void RecherchierenToolStripMenuItem1Click(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                if (IsOnline)
                {
                    var tText = _currentTreeViewInContext.SelectedNode.Text;
                    Process.Start("https://www.google.de/?gws_rd=ssl#q=" + Uri.EscapeDataString(tText ?? ""));
                }
                else
                {
                    NoNetWarning();
                }
            }
        }

        /// <summary>
        /// Copies MaximaleAnzahlTopBegriffe into MaxAnzahlTopBegriffe on every change of the number
        /// field.
        /// </summary>
        private void TxtAnzahlTopBegriffeValueChanged(object sender, EventArgs e) {
            using (LogManager.GetTracer(Logger))
            {
                MaxAnzahlTopBegriffe = MaximaleAnzahlTopBegriffe;
            }
		}
		#endregion

		#endregion
	}
}
