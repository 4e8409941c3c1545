/*
 * Builds the dialog's overview graph of related terms and lays it out on the canvas.
 * ShowTopBegriff clears the canvas, gets the start term's image count from Mivenia32, creates a
 * root node and calls ErweitereNode once for each enabled term type; ExpandNode does the same for
 * a node that is already shown. ErweitereNode fetches the related terms, asks before adding more
 * than 50, and creates nodes through CreateNode and AddNode, which keep one text-keyed dictionary
 * per type so a caption is added at most once per type. After building, a tree layout (or
 * hierarchic fallback) is applied, the view is fitted, and nodes whose same-type children
 * outnumber them are flagged for a reorganisation warning. The remaining handlers switch layout
 * and zoom and refill the favourites combo box with top terms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Tree;
using Lassalle.Flow.Layout.Hierarchic;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.core;
using com.mivenia.transfer.tools;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview : Form
    {

        /// <summary>
        /// Adds the terms of one type that relate to the given filter terms as children of root and
        /// returns how many terms the query delivered, or 0 if the user declines a large expansion.
        /// The returned value is the size of the query result, not the number of nodes created: a
        /// term whose caption already exists in that type's dictionary makes CreateNode return null
        /// and is skipped, yet still counts. Person terms are linked one by one; every other type
        /// is collected and handed to ConnectListOfNodes together.
        /// </summary>
        private int ErweitereNode(Node root, BegriffsTyp typ, int mindestanzahlBilder, string person, string schlagwort, string ort, string kategorie)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (typ == BegriffsTyp.Person)
                {
                    var begriffe = Mivenia32.GetZugehoerigeBegriffe(BegriffsTyp.Person, _datumVon, _datumBis, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                    // The count is taken before any node is created so the size question can be
                    // asked while nothing has yet changed on the canvas.
                    int n = CountEnumerable(begriffe);

                    // The limit is strict: exactly 50 persons are added without asking, 51 trigger
                    // the question.
                    if (n > 50)
                    {
                        if (XMessageBox.Show(this, "Mit der aktuellen Einstellung würden mehr als 50 Personen zur Ansicht hinzugefügt." + Environment.NewLine + "Mindest-Anzahl Bilder: " + mindestanzahlBilder + Environment.NewLine
                                             + "Bildern pro Begriff im Zeitraum von " + _datumVon + " bis " + _datumBis + " " + Environment.NewLine
                                             + "Derart große Grafiken sind unhandlich und haben eine lange Ladezeit." + Environment.NewLine
                                             + "Soll die Grafik um so viele Objekte (" + n + ") erweitert werden?" + Environment.NewLine
                                             + "Klicken Sie nein, um die Ergänzung um Personen abzubrechen", "Sehr große Grafik", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "lorneRa.htm#GrafischeAnalyse") == DialogResult.No)
                        {
                            // Declining returns 0, so callers that sum the results
                            // (ShowTopBegriff) treat this type as contributing nothing.
                            return 0;
                        }
                    }
                    foreach (BegriffMitVorkommen begriffmitVorkommen in begriffe)
                    {
                        // Node width grows with the image count, see CreateNode; a null result
                        // means this person caption is already on the canvas.
                        var kindPerson = CreateNode(BegriffsTyp.Person, begriffmitVorkommen.Begriff, begriffmitVorkommen.AnzahlBilder);
                        if (kindPerson != null)
                        {
                            // Each new person node is linked to root individually with an empty
                            // label, in contrast to the list-based connection used for the other
                            // types below.
                            LinkNodes(kindPerson, root, "");
                        }
                    }

                    return n;
                }

                // Same query as the person branch, but for the requested type; the filter terms
                // narrow the result to terms co-occurring with the current node.
                var andereBegriffe = Mivenia32.GetZugehoerigeBegriffe(typ, _datumVon, _datumBis, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                int number = CountEnumerable(andereBegriffe);

                if (number > 50)
                {
                    if (XMessageBox.Show(this, "Mit der aktuellen Einstellung würden mehr als 50 Objekte zur Ansicht hinzugefügt." + Environment.NewLine + "Mindestanzahl Bilder: " + mindestanzahlBilder + Environment.NewLine
                                         + "Bei so vielen Bilder pro Begriff im Zeitraum von " + _datumVon + " bis " + _datumBis + " würden mehr als 50 " + typ + " zur Ansicht hinzugefügt." + Environment.NewLine
                                         + "Derart große Grafiken sind unhandlich und haben eine lange Ladezeit." + Environment.NewLine
                                         + "Soll die Grafik um so viele Objekte (" + number + ") erweitert werden?" + Environment.NewLine
                                         + "Klicken Sie nein, um die Ergänzung um Personen abzubrechen", "Sehr große Grafik", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, "lorneRa.htm#GrafischeAnalyse") == DialogResult.No)
                    {
                        return 0;
                    }
                }

                // Only nodes that were actually created (not duplicates) go into the list, so
                // ConnectListOfNodes receives no nulls.
                List<Node> childNodes = new List<Node>();

                foreach (BegriffMitVorkommen begriffMitVorkommen in andereBegriffe)
                {
                    var node = CreateNode(typ, begriffMitVorkommen.Begriff, begriffMitVorkommen.AnzahlBilder);
                    if (node != null)
                    {
                        childNodes.Add(node);
                    }
                }

                ConnectListOfNodes(root, childNodes, typ);
                return number;
            }
        }


        /// <summary>
        /// Expands an existing graph node by every enabled term type, using the current track bar
        /// value as the minimum image count rather than the stored _mindestAnzahlBilder used by
        /// ShowTopBegriff. The counts returned by ErweitereNode are ignored here; only the node
        /// total is refreshed at the end.
        /// </summary>
        private void ExpandNode(MiveniaNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                string person, schlagwort, ort, kategorie;
                // All four filter terms start empty so that BelegeBegriffe only needs to fill the
                // ones that apply to node n.
                person = schlagwort = ort = kategorie = "";

                int mindestanzahlBilder = _trackBarStufeN.Value;

                // Note the argument order person, ort, schlagwort, kategorie for this overload;
                // the out overload used in ShowTopBegriff takes person, schlagwort, ort,
                // kategorie.
                BelegeBegriffe(n, ref person, ref ort, ref schlagwort, ref kategorie);

                if (_showSchlagworte)
                {
                    ErweitereNode(n, BegriffsTyp.Schlagwort, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                }

                if (_showOrte)
                {
                    ErweitereNode(n, BegriffsTyp.Ort, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                }

                if (_showKategorien)
                {
                    ErweitereNode(n, BegriffsTyp.Kategorie, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                }

                if (_showPersonen)
                {
                    ErweitereNode(n, BegriffsTyp.Person, mindestanzahlBilder, person, schlagwort, ort, kategorie);
                }

                // Called once after all expansions so the displayed count covers every type added
                // in this pass.
                ShowAnzahlNodes();
            }
        }

        /// <summary>
        /// Checks one node against its outgoing links: the node is inconsistent when a target of
        /// the same runtime type has a larger Count. Example: a node with Count 5 linking to a
        /// same-type node with Count 8 logs a warning and returns false; a target of a different
        /// node type is never compared. Returns at the first offending link, so later links are not
        /// examined.
        /// </summary>
        private bool IsKonsistent(MiveniaNode n)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Link padre in n.OutLinks)
                {
                    MiveniaNode kind = padre.Dst as MiveniaNode;
                    // The null check in the inner condition is what stops a link to a
                    // non-MiveniaNode from being treated as a comparison. Only same-type children
                    // reach the count test.
                    if (kind == null || kind.GetType() == n.GetType())
                    {
                        if (kind != null && n.Count < kind.Count)
                        {
                            Logger.Warn("Der Knoten " + n + " zeigt, dass der " + n.BType + "-Baum reorganisiert werden sollte.");
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Runs IsKonsistent over every MiveniaNode and sets Error on each failing one; Error is
        /// only ever set to true here, never cleared. Returns true when at least one node failed,
        /// which ShowReorgWarning uses to decide whether to warn.
        /// </summary>
        private bool ShowProblemNodes()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool ret = false;

                foreach (MiveniaNode n in MiveniaNodes)
                {
                    if (!IsKonsistent(n))
                    {
                        // The chained assignment sets both the node's Error flag and the result in
                        // one step.
                        ret = n.Error = true;
                    }
                }

                return ret;
            }
        }


        /// <summary>
        /// Rebuilds around the start term already held in _anzeigeParameter.
        /// </summary>
        private void ShowTopBegriff(bool force)
        {
            ShowTopBegriff("", force);
        }

        /// <summary>
        /// Rebuilds the whole graph around a start term of type _begriffsTyp. An empty topBegriff
        /// falls back to the current parameter's term; if both are empty nothing happens. The
        /// rebuild is skipped when the new parameter set equals the current one, force is false and
        /// the canvas already has nodes, so an unchanged view is not reloaded.
        /// </summary>
        private void ShowTopBegriff(string topBegriff, bool force)
        {
            using (LogManager.GetTracer(Logger))
            {
                // den Topbegriff holen, quasi Naturwissenschaften 
                string topBg = String.IsNullOrEmpty(topBegriff) ? _anzeigeParameter.Begriff : topBegriff;
                // nothing to do
                if (String.IsNullOrEmpty(topBg))
                {
                    return;
                }

                // create new ViewPara
                AnzeigeParameter alt = new AnzeigeParameter(_begriffsTyp, topBg, _datumVon, _datumBis, _mindestAnzahlBilder,
                                                            _showPersonen, _showSchlagworte, _showOrte, _showKategorien);
                // CountNodes > 0 lets an emptied canvas be rebuilt even when the parameters did
                // not change.
                if (AnzeigeParameter.AreSame(_anzeigeParameter, alt) && !force && CountNodes > 0)
                {
                    return;
                }

                // The new parameters are stored before the canvas is cleared, so a later call with
                // the same settings and no force is skipped even if this run ends in the no-images
                // branch with an empty canvas.
                _anzeigeParameter = alt;
                Logger.Info("Grafikaufbau zum Startobjekt " + _begriffsTyp + " : " + topBg + " Datum von " + _datumVon + " bis " + _datumBis + ". Es werden Objekte angezeigt, zu denen es mindestens " + _mindestAnzahlBilder + " Bilder in der Datenbank gibt.");
                Logger.Info("Anzeige von Personen: " + _showPersonen + ", Schlagworten: " + _showSchlagworte + ", Orten: " + _showOrte + ", Kategorien: " + _showKategorien);
                // The whole rebuild runs inside the suspender scope, which is disposed on every
                // exit path including the early return for zero images.
                using (Suspender.ShowSandTimerAndSuspend(this))
                {
                    // Clearing happens before the count query, so a start term without images
                    // leaves an empty canvas with only the message label.
                    ClearCanvas();

                    // This count is also the root node's size and the figure quoted in the
                    // no-expansion message below.
                    var anz = Mivenia32.GetAnzahlBilderZuBegriff(_begriffsTyp, _anzeigeParameter.Begriff, _datumVon, _datumBis);

                    Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + anz + " Bilder");

                    // The message text depends on the range: a single year when both bounds are
                    // equal, a message naming no period for the pair 1000 to 3000, and the
                    // explicit range otherwise.
                    if (anz == 0)
                    {
                        if (_datumVon == _datumBis)
                        {
                            _lblMessageNoItems.Text = "Im Jahr " + _datumVon + " gibt es keine Bilder zu " + _anzeigeParameter.Begriff.Replace(',', ' ');
                        }
                        else if (_datumVon == "1000" && _datumBis == "3000")
                        {
                            _lblMessageNoItems.Text = "Es gibt keine Bilder zu " + _anzeigeParameter.Begriff.Replace(',', ' ');
                        }
                        else
                        {
                            _lblMessageNoItems.Text = "Im Zeitraum von " + _datumVon + " bis " + _datumBis + " gibt es keine Bilder zu " + _anzeigeParameter.Begriff.Replace(',', ' ');
                        }
                        _lblMessageNoItems.Text += Environment.NewLine + "Verändern Sie das Datum oder wählen Sie die Option 'ohne Begrenzung'";
                        _lblMessageNoItems.Visible = true;

                        Logger.Info(_lblMessageNoItems.Text);
                        return;
                    }

                    // CReate Start/TOp-Node
                    var rootNode = CreateNode(_begriffsTyp, _anzeigeParameter.Begriff, anz);

                    string person, schlagwort, ort, kategorie;
                    // Derives the filter terms for the expansions from the start term's type: the
                    // term goes into the slot matching _begriffsTyp.
                    BelegeBegriffe(_begriffsTyp, _anzeigeParameter.Begriff, out person, out schlagwort, out ort, out kategorie);

                    // Sums the query results of all enabled types; 0 means none of them delivered
                    // terms (or each size question was declined), which triggers the hint below.
                    int anzahlKinder = 0;

                    // ,y wieviele Schlagworte gibt es?
                    if (_showSchlagworte)
                    {
                        int n = ErweitereNode(rootNode, BegriffsTyp.Schlagwort, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);

                        Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + n + " Schlagworte");

                        anzahlKinder += n;
                    }

                    // ,y wieviele Orte gibt es?
                    if (_showOrte)
                    {
                        int n = ErweitereNode(rootNode, BegriffsTyp.Ort, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);

                        Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + n + " Orte");
                        anzahlKinder += n;
                    }

                    // ,y wieviele Kategorien gibt es?
                    if (_showKategorien)
                    {
                        int n = ErweitereNode(rootNode, BegriffsTyp.Kategorie, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);

                        Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + n + " Kategorien");
                        anzahlKinder += n;
                    }

                    // ,y wieviele Personen gibt es?
                    if (_showPersonen)
                    {
                        int n = ErweitereNode(rootNode, BegriffsTyp.Person, _mindestAnzahlBilder, person, schlagwort, ort, kategorie);

                        Logger.Info("Zum Objekt " + _anzeigeParameter.Begriff + " gibt es " + n + " Personen");
                        anzahlKinder += n;
                    }

                    // The hint only informs; the root node stays on the canvas and layout still
                    // runs.
                    if (anzahlKinder == 0)
                    {
                        string message = "Zum aktuellen Ausgangspunkt (" + _anzeigeParameter.Begriff + ") gibt es " + anz + " Bilder in der Datenbank. " + Environment.NewLine
                            + "Dennoch konnten keine Schlagworte, Orte, Kategorien oder Personen ergänzt werden." + Environment.NewLine
                            + "Verringern Sie die Mindestanzahl Bilder in 1. Stufe und versuchen es erneut.";
                        XMessageBox.Show(message, "Keine Erweiterungen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, false, "lorneRa.htm#GrafischeAnalyse");
                    }

                    ShowAnzahlNodes();

                    // Uses the stored drawing style and orientation so a rebuild keeps the layout
                    // the user last chose with the toolbar buttons.
                    TreeLayout(_drawingStyle, MapOrientierung);

                    ZoomAll();

                    EnableToolbarButtons();

                    // Runs last, after layout, so the consistency check sees every node created in
                    // this pass.
                    ShowReorgWarning();
                }
            }
        }

        /// <summary>
        /// Flags inconsistent nodes and, if the setting allows, explains that a reorganisation is
        /// needed; the wording depends on whether the current user may reorganise the database.
        /// Answering No turns the warning off through _showReorgWarning, while the red marking from
        /// ShowProblemNodes still happens on later calls.
        /// </summary>
        private void ShowReorgWarning()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (ShowProblemNodes())
                {
                    // ShowProblemNodes is evaluated first, so nodes are marked even when the
                    // dialog is suppressed.
                    if (_showReorgWarning) // Settings
                    {
                        string reorg;
                        if (Mivenia32.CurrentUserMayReorgDB)
                        {
                            reorg = "Die Reorganisation der betreffenden Bäume kann automatisch direkt nach dem Beenden von mivenia Query durchgeführt werden. Alternativ kann diese Funktion auch in mivenia über das Menü 'Datenbank-Administration-Bäume aktualisieren' zu einem späteren Zeitpunkt erfolgen.";
                        }
                        else
                        {
                            reorg = "Zur Reorganisation der betreffenden Bäume fehlen Ihnen die nötigen Rechte. Wenden Sie sich bitte an Ihren Administrator, um die Funktion im mivenia Menü 'Datenbank-Administration-Bäume aktualisieren' ausführen zu lassen.";
                        }
                        string meldung = "Mindestens ein Begriffsbaum (Orte,Kategorien,Schlagworte) erfordert eine Reorganisation." + System.Environment.NewLine + System.Environment.NewLine + "Problematische Knoten erkennen Sie an der roten Färbung, der Tooltip der Knoten gibt weitere Informationen." + System.Environment.NewLine + System.Environment.NewLine + reorg + System.Environment.NewLine + System.Environment.NewLine + "Soll diese Warnung weiterhin angezeigt werden?";

                        if (XMessageBox.Show(meldung, "Reorganisation erforderlich", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false, "kategoriebaum.htm#DragDrop") == DialogResult.No)
                        {
                            _showReorgWarning = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds node to the canvas and registers it under its Text, or returns null without
        /// touching the canvas when that text is already in the dictionary. The dictionaries are
        /// per type, so the same caption can appear once as a place and once as a keyword.
        /// </summary>
        private Node AddNode(IDictionary<string, Node> dictionary, Node node)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (dictionary.ContainsKey(node.Text))
                {
                    return null;
                }

                _canvas.Nodes.Add(node);
                dictionary[node.Text] = node;
                return node;
            }
        }

        /// <summary>
        /// Creates a node of the matching subclass, sized by the base-10 logarithm of its image
        /// count: width = log10(count) * _nodeFaktor + 1. Example: count 100 gives log10 = 2, so
        /// width = 2 * _nodeFaktor + 1; count 1 gives log10 = 0 and width 1.0. Returns null for a
        /// duplicate caption (via AddNode) and for an unknown type, which is only logged.
        /// </summary>
        private Node CreateNode(BegriffsTyp type, string caption, int count)
        {
            using (LogManager.GetTracer(Logger))
            {
                double helpedCount = Math.Log10(count);
                float width = (float)helpedCount * _nodeFaktor + 1.0f;
                Node ret = null;

                switch (type)
                {
                    case BegriffsTyp.Schlagwort:
                        ret = AddNode(_mapSchlagworte, new SchlagwortNode(caption, count, width));
                        break;
                    
                    case BegriffsTyp.Kategorie:
                        ret = AddNode(_mapKategorien, new KategorieNode(caption, count, width));
                        break;
                    
                    case BegriffsTyp.Ort:
                        ret = AddNode(_mapOrte, new OrtNode(caption, count, width));
                        break;
                    
                    case BegriffsTyp.Person:
                        ret = AddNode(_mapPersonen, new PersonNode(caption, count, width));
                        break;
                    
                    default:
                        Logger.Error("Unbekannter Typ: " + type);
                        break;
                }
                
                return ret;
            }
        }

        /// <summary>
        /// Lays out all canvas nodes as a tree, spacing layers and siblings by the largest node
        /// size so no two nodes overlap. The passed orientation is stored in MapOrientierung, but
        /// the tree direction itself comes from _lastTreeOrientation. If the tree layout throws
        /// TFlowException, the hierarchic layout is applied instead.
        /// </summary>
        private void TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle ds, Orientierung orientierung)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Returns before BeginAction, so an empty canvas leaves no open action.
                if (_canvas.Nodes.Count == 0)
                    return;

                MapOrientierung = orientierung;
                _canvas.BeginAction(1005);
                float maxWidth = 0;
                float maxHeight = 0;

                // Largest width and height over all nodes drive the spacing below.
                foreach (Node nd in _canvas.Nodes)
                {
                    maxWidth = Math.Max(maxWidth, nd.Size.Width);
                    maxHeight = Math.Max(maxHeight, nd.Size.Height);
                }

                TFlow flow = new TFlow();

                flow.DrawingStyle = ds;

                // Radial layouts only need the ring distance, scaled by _radialFaktor from the
                // tallest node.
                if (flow.DrawingStyle == Lassalle.Flow.Layout.Tree.DrawingStyle.Radial)
                    flow.LayerDistance = _radialFaktor * maxHeight;
                else
                {

                    // For vertical trees layers are stacked by height and siblings spaced by half
                    // the widest node; horizontal trees swap the two. Example: largest node 120 by
                    // 40, TopToBottom gives LayerDistance 40 and VertexDistance 60.
                    if (_lastTreeOrientation == Lassalle.Flow.Layout.Tree.Orientation.TopToBottom || _lastTreeOrientation == Lassalle.Flow.Layout.Tree.Orientation.BottomToTop)
                    {
                        flow.LayerDistance = maxHeight;
                        flow.VertexDistance = maxWidth / 2;
                    }
                    else
                    {
                        flow.LayerDistance = maxWidth;
                        flow.VertexDistance = maxHeight / 2;
                    }

                    flow.Orientation = _lastTreeOrientation;
                }

                try
                {
                    flow.Layout(_canvas);
                }
                catch (TFlowException e)
                {
                    Logger.Info("Treelayout nicht möglich: " + e.Message);
                    // The fallback opens its own action (1004) while this one (1005) is still
                    // open; both are closed, the inner one inside HierarchicLayout and this one
                    // below.
                    HierarchicLayout(orientierung); // Always works -- but no different styles ...
                }

                _canvas.EndAction();
            }
        }

        /// <summary>
        /// Applies a hierarchic layout with fixed 50-unit spacing and a 48 by 48 margin, in the
        /// direction of _lastHorizontalOrientation. Serves as the fallback when the tree layout
        /// fails.
        /// </summary>
        private void HierarchicLayout(Orientierung orientierung)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_canvas.Nodes.Count == 0)
                    return;

                MapOrientierung = orientierung;

                // HierachicLayout geht immer (ist aber ohne Strichvariationen...
                HFlow flow = new HFlow();

                _canvas.BeginAction(1004);

                flow.MarginSize = new SizeF(48, 48);
                flow.Orientation = _lastHorizontalOrientation;

                flow.VertexDistance = 50;
                flow.LayerDistance = 50;
                flow.LayerWidth = 50;

                flow.Layout(_canvas);

                _canvas.EndAction();
            }
        }

        /// <summary>
        /// Zoom in and out use 1.3 and 0.7, which are not inverses: one step in followed by one
        /// step out leaves 1.3 * 0.7 = 0.91 of the previous zoom. Every manual zoom clears
        /// _isZoomAll.
        /// </summary>
        private void ZoomIn()
        {
            using (LogManager.GetTracer(Logger))
            {
                _isZoomAll = false;
                _canvas.Zoom = new Zoom(_canvas.Zoom.X * 1.3f, _canvas.Zoom.Y * 1.3f);
            }
        }

        private void ZoomOut()
        {
            using (LogManager.GetTracer(Logger))
            {
                _isZoomAll = false;
                _canvas.Zoom = new Zoom(_canvas.Zoom.X * 0.7f, _canvas.Zoom.Y * 0.7f);
            }
        }

        private void ZoomOrig()
        {
            using (LogManager.GetTracer(Logger))
            {
                _isZoomAll = false;
                _canvas.Zoom = new Zoom(1.0f, 1.0f);
            }
        }

        /// <summary>
        /// Fits the area from the origin to the canvas extent into the view and records that the
        /// view is in fit-all mode.
        /// </summary>
        private void ZoomAll()
        {
            using (LogManager.GetTracer(Logger))
            {
                _isZoomAll = true;
                RectangleF rect = new RectangleF(new PointF(0, 0), _canvas.Extent);
                _canvas.ZoomRectangle(rect, ZoomType.Whole);
            }
        }

        void ToolStripButtonZoomInClick(object sender, EventArgs e)
        {
            ZoomIn();
        }

        void ToolStripButtonZoomOutClick(object sender, EventArgs e)
        {
            ZoomOut();
        }

        void ToolStripButtonZoomAllClick(object sender, EventArgs e)
        {
            ZoomAll();
        }

        void ToolStripButtonZoomOrigClick(object sender, EventArgs e)
        {
            ZoomOrig();
        }

        /// <summary>
        /// Each direction button lays out a linear tree and stores the style and orientation that
        /// ShowTopBegriff reuses on the next rebuild. The edge track bar is disabled for linear
        /// trees; only the radial button enables it.
        /// </summary>
        void ToolStripButtonTreeNorthClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle.Linear, Orientierung.Nord);
                MapOrientierung = Orientierung.Nord;
                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.Linear;
                _trackKanten.Enabled = false;
            }
        }

        void ToolStripButtonTreeWestClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle.Linear, Orientierung.West);
                MapOrientierung = Orientierung.West;
                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.Linear;
                _trackKanten.Enabled = false;
            }
        }

        void ToolStripButtonTreeEastClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle.Linear, Orientierung.Ost);
                MapOrientierung = Orientierung.Ost;
                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.Linear;
                _trackKanten.Enabled = false;
            }
        }

        void ToolStripButtonTreeSouthClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle.Linear, Orientierung.Sued);
                MapOrientierung = Orientierung.Sued;
                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.Linear;
                _trackKanten.Enabled = false;
            }
        }

        void ToolStripButtonTreeRadialClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Radial keeps the current MapOrientierung instead of choosing a new one.
                TreeLayout(Lassalle.Flow.Layout.Tree.DrawingStyle.Radial, MapOrientierung);
                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.Radial;
                _trackKanten.Enabled = true;
            }
        }

        void PersonenToolStripMenuItemPersonenClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // With clear false the first real person entry is selected, so the empty term is
                // never matched.
                BelegeTopPersonen(false,"");
            }
        }

        /// <summary>
        /// Refills the favourites combo box with the top person terms and makes Person the current
        /// term type. Index 0 holds an empty entry, so the term at position n in the query result
        /// lands at index n; j records the position of the entry whose term equals begriff, the
        /// last match if several do. With clear true that entry is selected (or the empty one if
        /// none matched); the return value tells whether begriff was found.
        /// </summary>
        private bool BelegeTopPersonen(bool clear, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                int j = 0;
                int n = 0;
                toolStripComboBoxFavoriten.Items.Clear();

                _begriffsTyp = BegriffsTyp.Person;

                IEnumerable<BegriffMitVorkommen> liste = Mivenia32.GetTopBegriffe(BegriffsTyp.Person, MaximaleAnzahlTopBegriffe);

                // Add the "alle" text
                toolStripComboBoxFavoriten.Items.Add("");

                foreach (BegriffMitVorkommen begriffMitVorkommen in liste)
                {
                    n++;
                    if (begriff.Equals(begriffMitVorkommen.Begriff))
                    {
                        j = n;
                    }
                    // Entries are shown as term, a bar and the image count; the count is also
                    // cached in _mapBegriffAnzahl, overwriting any earlier value for the same
                    // term.
                    toolStripComboBoxFavoriten.Items.Add(begriffMitVorkommen.Begriff + " " + '|' + " " + begriffMitVorkommen.AnzahlBilder);
                    _mapBegriffAnzahl[begriffMitVorkommen.Begriff] = begriffMitVorkommen.AnzahlBilder;
                }

                toolStripDropDownButtonBegriffe.Image = personenToolStripMenuItemPersonen.Image;

                if (clear)
                {
                    // Example: begriff matches the third term, so j = 3 and index 3 is selected;
                    // no match leaves j = 0 and selects the empty entry.
                    toolStripComboBoxFavoriten.SelectedIndex = j > 0 ? j : 0;
                }
                else
                {
                    // Without clear, the first real term is selected whatever begriff is, or the
                    // blank entry when the list is empty.
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0; // 0 ist leer und wird als invisibel empfunden
                }

                return j > 0;
            }
        }

        void KategorienToolStripMenuItemKategorienClick1(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // As for persons, clear false with an empty term selects the first category entry.
                BelegeTopKategorien(false,"");
            }
        }

        /// <summary>
        /// Same procedure as BelegeTopPersonen for category terms: makes Kategorie the current
        /// type, lists the top categories after an empty entry at index 0, caches their counts and
        /// selects either the entry matching begriff (clear true) or the first real entry. Returns
        /// whether begriff was among the listed terms.
        /// </summary>
        private bool BelegeTopKategorien(bool clear, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                int j = 0;
                int n = 0;
                toolStripComboBoxFavoriten.Items.Clear();

                _begriffsTyp = BegriffsTyp.Kategorie;

                IEnumerable<BegriffMitVorkommen> liste = Mivenia32.GetTopBegriffe(BegriffsTyp.Kategorie, MaximaleAnzahlTopBegriffe);

                // Add the "alle" text
                toolStripComboBoxFavoriten.Items.Add("");

                foreach (BegriffMitVorkommen bild in liste)
                {
                    n++;
                    if (begriff.Equals(bild.Begriff))
                    {
                        j = n;
                    }
                    toolStripComboBoxFavoriten.Items.Add(bild.Begriff + " " + '|' + " " + bild.AnzahlBilder);
                    _mapBegriffAnzahl[bild.Begriff] = bild.AnzahlBilder;
                }

                toolStripDropDownButtonBegriffe.Image = kategorienToolStripMenuItemKategorien.Image;

                if (clear)
                {
                    // j equals the combo index because of the empty entry added before the loop; 0
                    // means no match and selects that empty entry.
                    toolStripComboBoxFavoriten.SelectedIndex = j > 0 ? j : 0;
                }
                else
                {
                    toolStripComboBoxFavoriten.SelectedIndex = toolStripComboBoxFavoriten.Items.Count > 1 ? 1 : 0; // 0 ist leer und wird als invisibel empfunden
                }

                return j > 0;
            }
        }
    }
}
