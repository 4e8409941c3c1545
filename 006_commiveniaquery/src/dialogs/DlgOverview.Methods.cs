/*
 * Helper methods for the overview dialog. They configure the tooltips and the Lassalle Flow
 * canvas, and they keep the toolbar in step with whether the canvas holds any nodes. They also
 * build the graph of terms. ConnectListOfNodes places each queried node under its nearest listed
 * parent in the matching TreeView, or under the root, and adds every edge through LinkNodes.
 * LinkNodes stores each edge in the parent's OutLinks, which makes it the child's InLinks.
 * GetSearchParams and BelegeBegriffe later walk those InLinks back toward the start object to
 * collect search terms per type. The shared state is the canvas, the four term maps and the date
 * range fields.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lassalle.Flow;
using System.Globalization;
using System.Drawing;
using Lassalle.Flow.Layout;
using System.Drawing.Drawing2D;
using com.mivenia.query.core;
using System.Data.SqlClient;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common;

namespace com.mivenia.query.dialogs
{
	public partial class DlgOverview
	{
		/// <summary>
		/// Toolstrip items are not Controls, so they get their text through ToolTipText. All plain
		/// controls share the single ToolTip instance created below.
		/// </summary>
		private void ApplyToolTips()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				ToolTip tt = new ToolTip();

				// Delays are in milliseconds. ShowAlways lets tips appear even when the dialog is
				// not the active form.
				tt.AutoPopDelay = 5000;
				tt.InitialDelay = 1500;
				tt.ReshowDelay = 500;
				tt.ShowAlways = true;

				toolStripButtonZoomOut.ToolTipText = "Auszoomen";
				toolStripButtonZoomIn.ToolTipText = "Einzoomen";
				toolStripButtonZoomAll.ToolTipText = "Alle Elemente anzeigen";
				toolStripButtonZoomOrig.ToolTipText = "Originalzoom einstellen";
				toolStripButtonTreeEast.ToolTipText = "Layout Baum mit Wurzel rechts";
				toolStripButtonTreeNorth.ToolTipText = "Layout Baum mit Wurzel oben";
				toolStripButtonTreeSouth.ToolTipText = "Layout Baum mit Wurzel unten";
				toolStripButtonTreeWest.ToolTipText = "Layout Baum mit Wurzel links";
				toolStripButtonTreeRadial.ToolTipText = "Layout sternförmig";
				toolStripButtonRefresh.ToolTipText = "Grafik neu anzeigen" +
					Environment.NewLine + "Dabei werden die manuell vorgenommenen Erweiterungen verworfen.";
				// The same text is used twice, for the drop-down button and for the
				// _txtAnzahlTopBegriffe field that sets how many entries it lists.
				string tooltip = "Damit werden die x wichtigsten Schlagworte, Orte, Kategorien und Personen" +
					Environment.NewLine + "zur Auswahl sortiert nach Anztahl Vorkommen angezeigt." +
					Environment.NewLine + "Diese Objekte können als Ausgangspunkt der Grafik gewählt werden." +
					Environment.NewLine + "Die Anzahl der in der Klappliste angezeigten Top-Begriffe wird festgelegt durch die Einstellung Top-Begriffe.";
				toolStripDropDownButtonBegriffe.ToolTipText = tooltip;
				personenToolStripMenuItemPersonen.ToolTipText = "Beliebige Person als Ausgangspunkt der Grafik auswählen";
				kategorienToolStripMenuItemKategorien.ToolTipText = "Beliebige Kategorie als Ausgangspunkt der Grafik auswählen";
				schlagworteToolStripMenuItemSchlagworte.ToolTipText = "Beliebiges Schlagwort als Ausgangspunkt der Grafik auswählen";
				orteToolStripMenuItemOrte.ToolTipText = "Beliebigen Ort als Ausgangspunkt der Grafik auswählen";

				tt.SetToolTip(_trackKnoten, "Verändert die Größe der Darstellung der Knoten");
				tt.SetToolTip(_trackKanten, "Verändert die Länge Kanten");
				tt.SetToolTip(_trackStufe1, "Legt die Mindestanzahl Bilder fest, die zu einem Begriff existieren müssen" +
						Environment.NewLine + "damit der Begriff zum Startobjekt angezeigt wird (siehe Hilfe).");
				tt.SetToolTip(_trackBarStufeN, "Legt die Mindestanzahl Bilder fest, die zu einem erweiterten Begriff existieren müssen" +
						Environment.NewLine + "damit der Begriff zum gewählten Begriff angezeigt wird (siehe Hilfe).");
				tt.SetToolTip(_chkKategorien, "Sofern deaktiviert, werden in der Grafik keine Kategorien angezeigt.");
				tt.SetToolTip(_chkOrte, "Sofern deaktiviert, werden in der Grafik keine Orte angezeigt.");
				tt.SetToolTip(_chkSchlagworte, "Sofern deaktiviert, werden in der Grafik keine Schlagworte angezeigt.");
				tt.SetToolTip(_chkPersonen, "Sofern deaktiviert, werden in der Grafik keine Personen angezeigt.");
				tt.SetToolTip(_mindestAnzahl, "Erst wenn es mindestens so viele Bilder zu einem Knoten gibt, wird dieser angezeigt.");
				tt.SetToolTip(_txtDatumJahr, "Legt das Jahr fest, in dem es die Mindestanzahl von Bildern zu einem Konten geben muss.");
				tt.SetToolTip(_radioDatumJahr, "Legt das Jahr fest, in dem es die Mindestanzahl von Bildern zu einem Konten geben muss.");
				tt.SetToolTip(_radioDatumOhneBegrenzung, "Legt fest, dass die Mindestanzahl von Bildern auf kein Jahr beschränkt ist.");
				tt.SetToolTip(_txtAnzahlTopBegriffe, tooltip);

				tt.SetToolTip(txtFindOrt, "Sucht den hier angegebenen Ort im Ortbaum");
				tt.SetToolTip(txtFindWort, "Sucht das hier angegebene Schlagwort im Schlagwortbaum");
				tt.SetToolTip(txtFindKategorie, "Sucht die hier angegebene Kategorie im Kategorienbaum");

				// SetToolTip on a control that already has a tip replaces it. The texts set here
				// are the ones that finally show for the three find boxes.
				tt.SetToolTip(txtFindWort, "Geben Sie hier den Begriff ein, den Sie im Wortbaum finden möchten.");
				tt.SetToolTip(txtFindOrt, "Geben Sie hier den Begriff ein, den Sie im Ortbaum finden möchten.");
				tt.SetToolTip(txtFindKategorie, "Geben Sie hier den Begriff ein, den Sie im Kategoriebaum finden möchten.");

			}
		}

		/// <summary>
		/// Wires the mouse handlers and makes the canvas view-only for editing. Nodes and links
		/// cannot be drawn, labels cannot be edited, and only one item can be selected. Links stay
		/// stretchable.
		/// </summary>
		private void InitLassalleCanvas()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				_canvas.MouseDown += new System.Windows.Forms.MouseEventHandler(CanvasMouseDown);
				_canvas.MouseUp += new System.Windows.Forms.MouseEventHandler(CanvasMouseUp);
				_canvas.MouseHover += new System.EventHandler(CanvasMouseHover);
				_canvas.DoubleClick += new System.EventHandler(CanvasDoubleClick);
				_canvas.MouseWheel += new MouseEventHandler(CanvasMouseWheel);

				#region canvas settings
				_canvas.MouseAction = MouseAction.Tracker;
				_canvas.AllowDrop = false;
				_canvas.AutoScroll = true;
				_canvas.MultiSel = false;
				_canvas.CanDrawNode = false;
				_canvas.CanDrawLink = false;
				_canvas.CanLabelEdit = false;
				_canvas.CanStretchLink = true;
				_canvas.DisplayHandles = false;
				_canvas.CycleMode = CycleMode.FirstItem;
				_canvas.CursorSetting = CursorSetting.Standard;
				_canvas.SelectionHandleSize = HandleSize.Medium;
				_canvas.ScrollbarsDisplayMode = ScrollbarsDisplayMode.WhenNeeded;
				_canvas.LinkHandleSize = HandleSize.Small;

				// DefNodeProp and DefLinkProp only affect items created after this point.
				_canvas.DefNodeProp.AutoSize = Lassalle.Flow.AutoSize.Grow;
				// The shape is first created as a rectangle, but the Style assignment a few lines
				// below overrides it, so new nodes end up rounded.
				_canvas.DefNodeProp.Shape = new Shape(ShapeStyle.Rectangle, ShapeOrientation.Standard);
				_canvas.DefNodeProp.Alignment = Alignment.MiddleCenter;
				_canvas.DefNodeProp.Shape.Style = ShapeStyle.Rounded;
				// GraphicsUnit.Pixel makes the size 4 pixels, not 4 points.
				_canvas.DefNodeProp.Font = new Font(new FontFamily("Arial"), 4f, FontStyle.Regular, GraphicsUnit.Pixel);


				_canvas.DefLinkProp.ArrowOrg = new Arrow(ArrowStyle.None, ArrowSize.Medium, ArrowAngle.Degree15, true);
				_canvas.DefLinkProp.ArrowDst = new Arrow(ArrowStyle.None, ArrowSize.Medium, ArrowAngle.Degree15, true);
				_canvas.DefLinkProp.Rigid = false;
				_canvas.DefLinkProp.Selectable = true;
				_canvas.DefLinkProp.Stretchable = true;

				_canvas.Grid.Style = GridStyle.Lines;
				_canvas.Grid.Color = Color.Silver;
				_canvas.Grid.Size = new Size(20, 20);

				_canvas.PageGrid.Size = new Size(451, 696);
				_canvas.PageGrid.Style = GridStyle.Lines;
				_canvas.PageGrid.Color = Color.Chocolate;
				#endregion
			}
		}

		/// <summary>
		/// Nodes and all four term maps are cleared together so the maps never refer to nodes that
		/// are gone. EnableToolbarButtons then sees a count of 0: it disables layout, zoom, print
		/// and export, and re-enables the add buttons.
		/// </summary>
		private void ClearCanvas()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				_lblMessageNoItems.Visible = false;
				_canvas.Nodes.Clear();
				_mapSchlagworte.Clear();
				_mapOrte.Clear();
				_mapPersonen.Clear();
				_mapKategorien.Clear();
				this.EnableToolbarButtons();
			}
		}

		private void ShowAnzahlNodes()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Invariant culture keeps the counts free of culture-specific group separators.
				_lblCountPersonen.Text = CountNodesPerson.ToString(CultureInfo.InvariantCulture);
				_lblCountOrte.Text = CountNodesOrte.ToString(CultureInfo.InvariantCulture);
				_lblCountSchlagworte.Text = CountNodesSchlagworte.ToString(CultureInfo.InvariantCulture);
				_lblCountKategorien.Text = CountNodesKategorie.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// The scaled width is used for both dimensions, so every node becomes square. For example,
		/// a 40×30 node with factor 1.5 becomes 60×60. A factor below 1 shrinks nodes.
		/// </summary>
		private void ResizeNodes(float factor)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				foreach (Node n in _canvas.Nodes)
				{
					var newWidth = n.Size.Width * factor;
					n.Size = new SizeF(newWidth, newWidth);
				}
			}
		}

		private void EnableToolbarButtons()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Tools that act on an existing graph follow the node count. The add buttons get
				// the opposite value, so a start object can only be added while the canvas is
				// empty.
				bool enabled = _canvas.Nodes.Count > 0;
				toolStripButtonTreeNorth.Enabled = enabled;
				toolStripButtonTreeWest.Enabled = enabled;
				toolStripButtonTreeEast.Enabled = enabled;
				toolStripButtonTreeSouth.Enabled = enabled;
				toolStripButtonTreeRadial.Enabled = enabled;
				toolStripButtonPrintPreview.Enabled = enabled;
				toolStripButtonPrint.Enabled = enabled;
				toolStripButtonExportImage.Enabled = enabled;
				toolStripButtonExportVektor.Enabled = enabled;
				toolStripButtonZoomIn.Enabled = enabled;
				toolStripButtonZoomOut.Enabled = enabled;
				toolStripButtonZoomAll.Enabled = enabled;
				toolStripButtonZoomOrig.Enabled = enabled;
				toolStripButtonRefresh.Enabled = enabled;
				toolStripButtonClear.Enabled = enabled;
				toolStripButtonAddKategorie.Enabled = !enabled;
				toolStripButtonAddOrt.Enabled = !enabled;
				toolStripButtonAddPerson.Enabled = !enabled;
				toolStripButtonAddSchlagwort.Enabled = !enabled;
			}
		}

		private void EnableDatumBereiche()
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// With the year option, _datumVon and _datumBis both take the raw text, so the
				// range spans that one year. The text is not parsed here.
				if (_radioDatumJahr.Checked)
				{
					_txtDatumJahr.Enabled = true;
					_datumVon = _datumBis = _txtDatumJahr.Text;
				}
				else
				{
					_txtDatumJahr.Enabled = false;
					// Without a year limit, the span 1000 to 3000 is used as an open range.
					_datumVon = "1000";
					_datumBis = "3000";
				}

				// This runs only after both date fields hold their new values.
				ShowTopBegriff(false);
			}
		}

		/// <summary>
		/// Recurses to the tree root and joins texts top-down with " - ". For example, node C under
		/// B under A yields "A - B - C".
		/// </summary>
		private static string GetNodePath(TreeNode node)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				if (node.Parent != null)
					return GetNodePath(node.Parent) + " - " + node.Text;
				return node.Text;
			}
		}

		/// <summary>
		/// Appends this node's InternalText to the list for its type, then recurses into the origin
		/// of each incoming link, so the walk runs from the node back toward the start object.
		/// Schlagworte, Orte and Kategorien are joined with commas, Personen with semicolons. For
		/// example, worte "" becomes "x", then "x,y".
		/// </summary>
		private static void GetSearchParams(MiveniaNode node, ref string personen, ref string orte, ref string worte, ref string kategorien)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				switch (node.BType)
				{
					case BegriffsTyp.Schlagwort:
						if (string.IsNullOrEmpty(worte))
						{
							worte = node.InternalText;
							break;
						}
						worte = worte + "," + node.InternalText;
						break;
					case BegriffsTyp.Ort:
						if (string.IsNullOrEmpty(orte))
						{
							orte = node.InternalText;
							break;
						}
						orte = orte + "," + node.InternalText;
						break;
					case BegriffsTyp.Kategorie:
						if (string.IsNullOrEmpty(kategorien))
						{
							kategorien = node.InternalText;
							break;
						}
						kategorien = kategorien + "," + node.InternalText;
						break;
					case BegriffsTyp.Person:
						if (string.IsNullOrEmpty(personen))
						{
							personen = node.InternalText;
							break;
						}
						personen = personen + ";" + node.InternalText;
						break;
					// An unknown type is only logged; the walk still continues into the node's
					// incoming links.
					default:
						Logger.Error("Unbekannter Typ: " + node.BType.ToString());
						break;
				}

				if (node.InLinks.Count > 0)
				{
					foreach (Link l in node.InLinks)
					{
						GetSearchParams(l.Org as MiveniaNode, ref personen, ref orte, ref worte, ref kategorien);
					}
				}
			}
		}

		private void ShowContextMenuOnItem(MouseEventArgs e, Item item)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Any other button leaves without showing a menu.
				if (e.Button != System.Windows.Forms.MouseButtons.Right)
					return; //apply context menu only by right click
				Point pos = new Point(e.X, e.Y);
				if (item != null)
				{
					// A non-null item that is not a Node, such as a link, gets no menu at all.
					if (item is Node)
					{
						// The permission stays false for a PersonNode and for node types other
						// than the three tree types.
						Boolean mayChangeTreeOnItem = false;
						if (item is SchlagwortNode)
							mayChangeTreeOnItem = Mivenia32.CurrentUserMayChangeSchlagwortbaum;
						if (item is OrtNode)
							mayChangeTreeOnItem = Mivenia32.CurrentUserMayChangeOrtbaum;
						if (item is KategorieNode)
							mayChangeTreeOnItem = Mivenia32.CurrentUserMayChangeKategoriebaum;

						if (!mayChangeTreeOnItem)
							Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Baum zu verändern.");


						// Person nodes have no tree, so "show in tree" and "move" are always
						// disabled for them. For other nodes, moving also needs the user's right
						// for that tree.
						imBaumAnzeigenToolStripMenuItem.Enabled = !(item is PersonNode);
						verschiebenToolStripMenuItem1.Enabled = (item is PersonNode) ? false : mayChangeTreeOnItem;
						contextMenuNode.Show(_canvas, pos);
					}
				}
				else
				{
					// On empty canvas space, entering a start term is offered only while the
					// canvas is empty. Deleting the graphic is offered only when it is not empty.
					bool enabled = (_canvas.Nodes.Count == 0);
					personEingebenToolStripMenuItem.Enabled = enabled;
					ortEingebenToolStripMenuItem.Enabled = enabled;
					schlagwortEingebenToolStripMenuItem.Enabled = enabled;
					kategorieEingebenToolStripMenuItem.Enabled = enabled;
					grafikLöschenToolStripMenuItem.Enabled = !enabled;
					contextMenuCanvas.Show(_canvas, pos);
				}
			}
		}

		/// <summary>
		/// Get a concatenated list of all nodes in a treeview.
		/// </summary>
		/// <param name="tree"></param>
		/// <param name="lst"></param>
		private static void GetList(TreeView tree, ref List<string> lst)
		{
			foreach (TreeNode n in tree.Nodes)
			{
				DlgOverview.GetList(n, ref lst);
			}
		}
		/// <summary>
		/// Fill the string list (call as referene) with all names of the nodes in the treenode (including childnodes).
		/// </summary>
		/// <param name="node"></param>
		/// <param name="lst"></param>
		private static void GetList(TreeNode node, ref List<string> lst)
		{
			// Preorder: a node's text is added before its subtree. For example, A with children B
			// and C gives A, B, C.
			lst.Add(node.Text);

			foreach (TreeNode n in node.Nodes)
			{
				DlgOverview.GetList(n, ref lst);
			}
		}

		/// <summary>
		/// Find the node with text in the node and its children (depth-first).
		/// </summary>
		/// <param name="nStart"></param>
		/// <param name="text"></param>
		/// <param name="prefix">if true, checks if the node starts with the value of text, otherwise checks for match</param>
		/// <returns></returns>
		private static TreeNode FindNode(TreeNode nStart, string text, bool prefix)
		{
			// Both checks are case-sensitive. StartsWith(string) compares with the current
			// culture, while == compares ordinally. The first hit in preorder is returned.
			if (prefix)
			{
				if (nStart.Text.StartsWith(text)) return nStart;
			}
			else
			{
				if (nStart.Text == text) return nStart;
			}

			foreach (TreeNode n in nStart.Nodes)
			{
				TreeNode nFound = FindNode(n, text, prefix);
				if (nFound != null)
					return nFound;
			}
			return null;
		}

		/// <summary>
		/// Exact text match only. If the tree holds the same text more than once, the first one in
		/// preorder wins, and IsParent and ConnectListOfNodes build on that entry.
		/// </summary>
		private static TreeNode FindNodeInTree(String text, TreeView tree)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				return FindNodeInTree(text, tree, false);
			}
		}

		private static TreeNode FindNodeInTree(String text, TreeView tree, bool prefix)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				foreach (TreeNode n in tree.Nodes)
				{
					TreeNode nFound = FindNode(n, text, prefix);
					if (nFound != null)
						return nFound;
				}

				return null;
			}
		}

		/// <summary>
		/// Connect a list of nodes (e.g. items that were created from a database query) to a given root node.
		/// Sorting is done iteratively wrto. the context of the objects using information from the treeview.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="nodes"></param>
		/// <param name="typ"></param>
		private void ConnectListOfNodes(Node root, ICollection<Node> nodes, BegriffsTyp typ)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				TreeView tv;

				// Only these three types have a TreeView. For any other type the method returns
				// without linking anything.
				switch (typ)
				{
					case BegriffsTyp.Schlagwort:
						tv = _tvWorte;
						break;
					case BegriffsTyp.Ort:
						tv = _tvOrte;
						break;
					case BegriffsTyp.Kategorie:
						tv = _tvKategorien;
						break;
					default:
						return;
				}

				// queue holds nodes waiting to be linked upward. allParentsNotConnectedToRoot
				// holds candidates to act as parents. eliminatedNodes holds nodes to be removed
				// later.
				var queue = new List<Node>();
				var allParentsNotConnectedToRoot = new List<Node>();
				var eliminatedNodes = new List<Node>();

				//Abarbeiten:
				//1) finde alle, die keine Kinder haben (alle Belätter im Baum)
				//2) verbinde erstmal alle, die direkt Kind der Wurzel sind oder von denen mit strittigem Pfad
				//3) setze die strittig verlinkten in die Queue, so dass beim nächsten Durchlauf auf deren Vaterschaft geprüft wird
				foreach (Node n in nodes)
				{
					// Each node is looked up by its display Text. A node goes to queue if its tree
					// entry has no children, or none of its children are in the set. It goes to
					// allParentsNotConnectedToRoot if it is not an ancestor of root. Otherwise it
					// is an ancestor of root and goes to eliminatedNodes.
					var tn = FindNodeInTree(n.Text, tv);
					if (tn == null)
					{
						Logger.Error("Das Element " + n.Text + " wurde im mivenia Baum nicht gefunden.");
						// A node missing from the tree is not classified. It stays in nodes, and
						// the final loop links it to root.
						continue;
					}

					//find all nodes that have no child
					if (tn.Nodes.Count == 0 || NoNodeIsRegarded(tn, nodes))
						queue.Add(n);
					//find all nodes that are not a parent of the root
					else if (!IsParent(n.Text, root.Text, tv, false))
						allParentsNotConnectedToRoot.Add(n);
					//and add these nodes to one list
					else
						eliminatedNodes.Add(n);
				}

				// Each pass links every queued node to each of its direct tree parents in
				// allParentsNotConnectedToRoot, or to root if it has none. It then drops the
				// linked node from the queue and enqueues the parents found, so the chain climbs
				// one level per pass. Example: tree Europa > Deutschland > Berlin, with nodes
				// Deutschland and Berlin and an unrelated root. Pass 1 links Berlin under
				// Deutschland and enqueues Deutschland. Pass 2 finds no parent for Deutschland,
				// links it to root, and the queue is empty.
				var tempAllParentsNotConnectedToRoot = new List<Node>();
				var tempQueue = new List<Node>();
				do //process while the queue still contains unconnected nodes
				{
					//clear all temporary lists after each call of the do loop
					tempAllParentsNotConnectedToRoot.Clear();
					tempQueue.Clear();
					//iterate through all nodes that are left in queue
					foreach (Node l in queue)
					{
						//control variable. if true, the node did not have
						//any node that was not connected to the root.
						//If false, the node is the child of at least one of those nodes.
						bool directlyConnectedWithRoot = false;
						//now check all nodes in the temp list of unconnected parent nodes
						foreach (Node n in allParentsNotConnectedToRoot)
						{
							//if n is a direct parent of node l
							if (IsParent(n.Text, l.Text, tv, true))
							{
								//connect both nodes
								LinkNodes(l, n, "");
								//add node l to temp queue
								tempQueue.Add(l);
								//and remember the parent for the next pass
								tempAllParentsNotConnectedToRoot.Add(n);
								directlyConnectedWithRoot = true;
							}
						}
						//if node l did not have a parent in the node list 
						//that is children of the root,
						//then just connect the node l to the root
						if (!directlyConnectedWithRoot)
						{
							// The argument order makes root the origin and l the target of the
							// link.
							LinkNodes(l, root, "");
							tempQueue.Add(l);
						}
					}
					//clean up all lists
					foreach (Node n in tempQueue)
						queue.Remove(n);
					// A parent shared by several children is enqueued once per child. LinkNodes
					// ignores repeated pairs, and Remove drops one entry per tempQueue entry, so
					// the queue still drains.
					foreach (Node n in tempAllParentsNotConnectedToRoot)
						queue.Add(n);
				} while (queue.Count > 0);

				//clean up false connections
				foreach (Node n in eliminatedNodes)
				{
					// Ancestors of root are removed from the caller's collection as well as from
					// the canvas, so the collection passed in shrinks.
					if (nodes.Contains(n))
						nodes.Remove(n);
					_canvas.Nodes.Remove(n);
				}
				//link all nodes that have no incoming connection with root
				foreach (Node n in nodes)
					if (n.InLinks.Count == 0)
						LinkNodes(n, root, "");
			}
		}

		/// <summary>
		/// Returns false as soon as any child of treeNode has a text equal to the InternalText of a
		/// node in the collection. It returns true for a childless entry or a null collection.
		/// Every collection item must be a MiveniaNode, or the cast throws.
		/// </summary>
		private static bool NoNodeIsRegarded(TreeNode treeNode, IEnumerable<Node> collectionOfNodes)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				foreach (TreeNode childNode in treeNode.Nodes)
				{
					if (collectionOfNodes != null)
					{
						foreach (Node collectionNode in collectionOfNodes)
						{
							if (childNode.Text.Equals(((MiveniaNode)collectionNode).InternalText))
								return false;
						}
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Both texts are resolved with an exact match, and a missing one gives false. With
		/// directCheck, only the immediate parent counts. Otherwise every ancestor counts. For
		/// example, with A &gt; B &gt; C, IsParent("A","C",tv,false) is true, but with directCheck
		/// it is false. A node is never its own parent, since the walk starts at Parent.
		/// </summary>
		private static bool IsParent(String parent, String child, TreeView tv, bool directCheck)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				TreeNode snParent = FindNodeInTree(parent, tv);
				TreeNode snChild = FindNodeInTree(child, tv);

				if (snParent == null || snChild == null)
					return false;

				//true, wenn the direct parent of child exactly the node parent,
				//otherwise test if the parent node is any transitive parent
				if (directCheck)
				{
					return snChild.Parent == snParent;
				}
				for (TreeNode nRunner = snChild.Parent; nRunner != null; nRunner = nRunner.Parent)
				{
					if (nRunner == snParent) return true;
				}
				return false;
			}
		}

		private static void LinkNodes(Node source, Node destination, String beschreibung)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// The checks keep at most one link between two nodes in either direction, and no
				// self-link.
				if (source == destination)
					return;

				//sicherstellen, dass es nur einfache Links zwischen zwei Knoten gibt, 
				//es sollte aber genau ein einfacher Link sein

				//Prüfung auf Quell-Ziel
				foreach (Link l in source.OutLinks)
				{
					if (l.Dst == destination)
						return;
				}

				//Prüfung auf Ziel-Quelle (jeweils in der out-list des anderen Knotens)
				foreach (Link l in destination.OutLinks)
				{
					if (l.Dst == source)
						return;
				}


				// The link is added to destination's OutLinks with source as its target, so
				// destination is the origin. The link therefore appears in source.InLinks, which
				// GetSearchParams and BelegeBegriffe follow back.
				Link linkInstance = destination.OutLinks.Add(source);

				linkInstance.Line.Style = LineStyle.Single;
				linkInstance.Jump = Jump.Arc;
				linkInstance.DrawWidth = 1;
				linkInstance.Rigid = false;
				linkInstance.DashStyle = DashStyle.Dot;

				linkInstance.ArrowOrg.Style = ArrowStyle.None;

				linkInstance.ArrowDst.Filled = true;

				linkInstance.Selectable = true;
				linkInstance.Stretchable = true;
				linkInstance.OwnerDraw = true;
				// Every call in this file passes "", so these links get an empty tooltip.
				linkInstance.Tooltip = beschreibung;
			}
		}

		private void BelegeBegriffe(MiveniaNode n, ref string person, ref string ort, ref string schlagwort, ref string kategorie)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Recurses into the origins before handling its own node, so ancestors' terms come
				// first. Example: Person P, then Ort O1, then Ort O2. Called on O2, it gives
				// person "P" and ort "O1,O2", whereas GetSearchParams would give "O2,O1".
				foreach (Link l in n.InLinks)
				{
					var orgNode = l.Org as MiveniaNode;
					BelegeBegriffe(orgNode, ref person, ref ort, ref schlagwort, ref kategorie);
				}
				switch (n.BType)
				{
					case BegriffsTyp.Person:
						if (string.IsNullOrEmpty(person))
						{
							person = n.InternalText;
							break;
						}
						person = person + ";" + n.InternalText;
						break;
					case BegriffsTyp.Ort:
						if (string.IsNullOrEmpty(ort))
						{
							ort = n.InternalText;
							break;
						}
						ort = ort + "," + n.InternalText;
						break;
					case BegriffsTyp.Schlagwort:
						if (string.IsNullOrEmpty(schlagwort))
						{
							schlagwort = n.InternalText;
							break;
						}
						schlagwort = schlagwort + "," + n.InternalText;
						break;
					case BegriffsTyp.Kategorie:
						if (string.IsNullOrEmpty(kategorie))
						{
							kategorie = n.InternalText;
							break;
						}
						kategorie = kategorie + "," + n.InternalText;
						break;
					default:
						Logger.Error("Unbekannter Begriffstyp: " + n.BType);
						break;
				}
			}
		}
		private void BelegeBegriffe(BegriffsTyp typ, String begriff, out String person, out String wort, out String ort, out String kategorie)
		{
			using (LogManager.Tracer tracer = LogManager.GetTracer(Logger))
			{
				// All four outputs are set to "" first. The default branch can then return with
				// every output defined, and exactly one output receives begriff for a known type.
				person = "";
				wort = "";
				ort = "";
				kategorie = "";
				switch (typ)
				{
					case BegriffsTyp.Person:
						person = begriff;
						break;
					case BegriffsTyp.Schlagwort:
						wort = begriff;
						break;
					case BegriffsTyp.Ort:
						ort = begriff;
						break;
					case BegriffsTyp.Kategorie:
						kategorie = begriff;
						break;
					default:
						Logger.Error("Unbekannter Begriffstyp: " + typ.ToString());
						return;
				}
			}
		}
	}
}
