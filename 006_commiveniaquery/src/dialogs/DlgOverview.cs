/*
 * Provides the settings, data access and mouse handling for an overview dialog that shows terms on
 * a graph canvas and in four term trees. Display options are kept as strings under a key in
 * HKEY_CURRENT_USER: GetFromRegistry and SetToRegistry read and write them, and the typed
 * properties convert them with defaults. DlgOverviewLoad copies those settings into the controls
 * and fields, and only then wires the change handlers. The tree and canvas mouse handlers enable
 * and show a shared context menu, track the last pressed node, and zoom. The lazy node properties
 * scan the canvas on each use, so every count reflects the canvas as it is at that moment.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;
using Lassalle.Flow;
using Microsoft.Win32;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using Orientation = Lassalle.Flow.Layout.Tree.Orientation;
using HOrientation = Lassalle.Flow.Layout.Hierarchic.Orientation;

namespace com.mivenia.query.dialogs
{
    public partial class DlgOverview : Form
    {
        #region Registry

        /// <summary>
        /// Returns the named value under MiveniaRegistryKey, or "" when the key is missing or
        /// reading fails. Callers treat null and "" alike as "not set" and fall back to their
        /// defaults.
        /// </summary>
        private string GetFromRegistry(string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // OpenSubKey returns null rather than creating the key when it does not exist.
                    // Dispose closes the handle on every path, including the early return.
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (rk != null)
                        {
                            // A missing value comes back as null and passes the cast. A value
                            // stored as a non-string type, such as a DWORD, fails the cast, and
                            // the catch below turns that into "".
                            return (string)rk.GetValue(key);
                        }
                        Logger.Error(@"Fehler beim Lesen von Software\VB and VBA Program Settings\PictureDB\picdb aus der Registry");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Fehler beim Lesen von " + key + " aus der Registry: " + ex.Message);
                }
                // Reached when the key is absent or an exception was caught. The empty string
                // makes every typed property return its default.
                return "";
            }
        }

        /// <summary>
        /// Writes content as a string value. Nothing is written when the key does not already
        /// exist, because OpenSubKey does not create it, and failures are only logged, so the
        /// caller never sees an exception.
        /// </summary>
        private void SetToRegistry(string key, string content)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    // The key is opened writable, which SetValue needs. Without write access the
                    // open throws, and the catch below logs it.
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (rk != null)
                        {
                            rk.SetValue(key, content);
                        }
                        else
                        {
                            Logger.Error("Fehler beim Schreiben von " + key + ": " + content + " in die Registry");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Fehler beim Schreiben von " + key + ": " + content + " in die Registry: " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Minimum picture count for level 1, stored as a decimal string. It defaults to 30 when
        /// unset, and a stored "45" yields 45.
        /// </summary>
        private int AnzahlBilderStufe1
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsStufe1);
                    if (String.IsNullOrEmpty(value))
                    {
                        return 30;
                    }

                    // int.Parse uses the current culture, while the setter writes invariant
                    // digits. A non-numeric stored value makes this throw FormatException, which
                    // propagates to the caller.
                    int result = int.Parse(value);
                    return result;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Invariant culture keeps the stored text to plain digits regardless of the
                    // user's locale.
                    SetToRegistry(MiveniaSettingsStufe1, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Level-N picture count. It defaults to 1 and is loaded into _trackBarStufeN, whose
        /// Maximum is 10.
        /// </summary>
        private int AnzahlBilderStufeN
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsStufeN);

                    if (String.IsNullOrEmpty(value))
                    {
                        return 1;
                    }

                    int result = int.Parse(value);
                    return result;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsStufeN, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Persisted upper limit for top terms, defaulting to 30. It is only read once on load to
        /// seed _txtAnzahlTopBegriffe, and MaximaleAnzahlTopBegriffe reads the spinner afterwards.
        /// </summary>
        private int MaxAnzahlTopBegriffe
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsMaxAnzahlTopBegriffe);
                    if (String.IsNullOrEmpty(value))
                    {
                        return 30;
                    }

                    int result = Int32.Parse(value);
                    return result;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsMaxAnzahlTopBegriffe, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Persisted node scaling factor, defaulting to 1. It seeds _nodeFaktor and _trackKnoten on
        /// load.
        /// </summary>
        private int KnotenFaktor
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string strKnotenFaktor = GetFromRegistry(MiveniaSettingsKnotenFaktor);

                    if (String.IsNullOrEmpty(strKnotenFaktor))
                    {
                        return 1;
                    }

                    int result = int.Parse(strKnotenFaktor);
                    return result;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsKnotenFaktor, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Persisted edge scaling factor, defaulting to 1. It seeds _radialFaktor and _trackKanten
        /// on load.
        /// </summary>
        private int KantenFaktor
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsKantenFaktor);
                    if (String.IsNullOrEmpty(value))
                    {
                        return 1;
                    }

                    int result = int.Parse(value);
                    return result;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsKantenFaktor, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }


        /// <summary>
        /// Boolean settings are stored as "ja"/"nein". An unset value means true, so places are
        /// shown by default.
        /// </summary>
        private bool ZeigeOrte
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsZeigeOrte);

                    if (String.IsNullOrEmpty(value))
                    {
                        // Default
                        return true;
                    }

                    // The comparison ignores case, so "JA" is true. Any other non-empty text, such
                    // as "nein" or "yes", is false.
                    if (value.Equals("ja", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    return false;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Only "ja" or "nein" is ever written, so the getter's default-true branch
                    // applies only while the value has never been saved.
                    SetToRegistry(MiveniaSettingsZeigeOrte, value ? "ja" : "nein");
                }
            }
        }

        private bool ZeigeWorte
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsZeigeWorte);

                    if (String.IsNullOrEmpty(value))
                    {
                        // Default
                        return true;
                    }

                    if (value.Equals("ja", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    return false;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigeWorte, value ? "ja" : "nein");
                }
            }
        }

        private bool ZeigePersonen
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsZeigePersonen);

                    if (String.IsNullOrEmpty(value))
                    {
                        // Default
                        return true;
                    }

                    if (value.Equals("ja", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    return false;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigePersonen, value ? "ja" : "nein");
                }
            }
        }

        private bool ZeigeKategorien
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string value = GetFromRegistry(MiveniaSettingsZeigeKategorien);

                    if (String.IsNullOrEmpty(value))
                    {
                        // Default
                        return true;
                    }

                    if (value.Equals("ja", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    return false;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    SetToRegistry(MiveniaSettingsZeigeKategorien, value ? "ja" : "nein");
                }
            }
        }
        #endregion

        /// <summary>
        /// Raises OnlineStateChangedEvent, which is subscribed in DlgOverviewLoad to enable or
        /// disable the research menu item.
        /// </summary>
        private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

        private bool _showReorgWarning = true;
        private System.Drawing.SizeF _pagesize = System.Drawing.SizeF.Empty;

        /// <summary>
        /// One dictionary per term type, each mapping a string key to a canvas node. Keeping them
        /// separate lets the same string appear once for each type without clashing.
        /// </summary>
        private readonly Dictionary<string, Node> _mapSchlagworte = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> _mapOrte = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> _mapPersonen = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> _mapKategorien = new Dictionary<string, Node>();
        /// <summary>
        /// Maps a string key to an integer count, independent of the four node maps.
        /// </summary>
        private readonly Dictionary<string, int> _mapBegriffAnzahl = new Dictionary<string, int>();

        /// <summary>
        /// The constructor only stores the parent, builds the designer controls and creates the
        /// print helper. All settings are read later, in DlgOverviewLoad.
        /// </summary>
        public DlgOverview(DlgQuery dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                _dlgParent = dlg;

                InitializeComponent();

                // Lets the form see key presses before the focused child control does.
                KeyPreview = true;
                Load += DlgOverviewLoad;
                _prnflow = new Lassalle.PrnFlow.PrnFlow();
            }
        }

        /// <summary>
        /// Fills the four term trees once per dialog instance. _treesLoaded is set only after all
        /// four fill calls return, so if one of them throws, the next call loads all four again.
        /// </summary>
        public void InitTrees()
        {
            if (!_treesLoaded)
            {
                // Disposing the returned scope ends the wait state, even when a fill call throws.
                using (com.mivenia.transfer.tools.Suspender.ShowSandTimerAndSuspend(this))
                {
                    Mivenia32.FillTree(ref _tvWorte, Mivenia32.DbFunktion.Schlagworte);
                    Mivenia32.FillTree(ref _tvOrte, Mivenia32.DbFunktion.Orte);
                    Mivenia32.FillPersonTree(ref _tvPersonen);
                    Mivenia32.FillTree(ref _tvKategorien, Mivenia32.DbFunktion.Kategorien);
                    _treesLoaded = true;
                }
            }
        }

        #region Events

        /// <summary>
        /// Order matters here: values are copied from the registry into controls and fields before
        /// their change handlers are attached, so this initial setup does not trigger those
        /// handlers. _anzeigeParameter is built last from the loaded values.
        /// </summary>
        private void DlgOverviewLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ApplyToolTips();
                toolStrip1.Visible = true;
                toolStrip2.Visible = true;
                toolStrip3.Visible = true;
                toolStrip4.Visible = true;
                toolStrip5.Visible = true;
                toolStrip1.Location = new System.Drawing.Point(0, 0);
                toolStrip2.Location = new System.Drawing.Point(0, 0);
                toolStrip4.Location = new System.Drawing.Point(0, 0);
                toolStrip5.Location = new System.Drawing.Point(0, 0);
                toolStrip3.Location = new System.Drawing.Point(0, 0);

                // Clicking a tree node shows that node's path in the label belonging to the same
                // tree.
                _tvWorte.NodeMouseClick += TvWorteNodeMouseClick;
                _tvOrte.NodeMouseClick += TvOrteNodeMouseClick;
                _tvKategorien.NodeMouseClick += TvKategorienNodeMouseClick;

                // The chained assignment sets both the checkbox and the matching _show field from
                // the registry. The CheckedChanged handler is attached afterwards, so it only sees
                // changes the user makes.
                _chkPersonen.Checked = _showPersonen = ZeigePersonen;
                _chkPersonen.CheckedChanged += ChkPersonenCheckedChanged;
                _chkOrte.Checked = _showOrte = ZeigeOrte;
                _chkOrte.CheckedChanged += ChkOrteCheckedChanged;
                _chkKategorien.Checked = _showKategorien = ZeigeKategorien;
                _chkKategorien.CheckedChanged += ChkKategorienCheckedChanged;
                _chkSchlagworte.Checked = _showSchlagworte = ZeigeWorte;
                _chkSchlagworte.CheckedChanged += ChkSchlagworteCheckedChanged;

                // These are set on the type, not on an instance, so the values are shared by every
                // user of MiveniaNode, not just this dialog.
                MiveniaNode.StdWidthNode = 15;
                MiveniaNode.StdHeightNode = 15;

                _networkConnectionAvailability.OnlineStateChangedEvent +=
                    _networkConnectionAvailability_OnlineStateChangedEvent;

                // The edge factor feeds _radialFaktor and the node factor feeds _nodeFaktor. Each
                // then positions its track bar, so a stored value must lie within that track bar's
                // range.
                _radialFaktor = KantenFaktor;
                _nodeFaktor = KnotenFaktor;
                _trackKnoten.Value = _nodeFaktor;
                _trackKanten.Value = _radialFaktor;
                // The date filter starts as a single year, with from and to both set to the
                // current year as an invariant string.
                _datumVon = DateTime.Now.Year.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _datumBis = _datumVon;
                _txtDatumJahr.Minimum = 1000;
                // The year spinner allows 1000 up to the current year. Minimum and Maximum are set
                // before Value, because NumericUpDown rejects a Value outside that range.
                _txtDatumJahr.Maximum = DateTime.Now.Year;
                _txtDatumJahr.Value = DateTime.Now.Year;
                // The stored top-term limit must lie within 10..500 for the Value assignment below
                // to succeed. The default of 30 does.
                _txtAnzahlTopBegriffe.Minimum = 10;
                _txtAnzahlTopBegriffe.Maximum = 500;
                _txtAnzahlTopBegriffe.Value = MaxAnzahlTopBegriffe;

                // Bounds are set before _mindestAnzahl.Value receives the level-1 count, which
                // must fall within 1..5000.
                _mindestAnzahl.Minimum = 1;
                _mindestAnzahl.Maximum = 5000;

                _mindestAnzahlBilder = AnzahlBilderStufe1;

                _mindestAnzahl.Value = _mindestAnzahlBilder;
                _trackStufe1.Value = _mindestAnzahlBilder;

                _lblStufe1.Text = _mindestAnzahlBilder.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _trackStufe1.Scroll += TrackStufe1Scroll;

                // Maximum is raised to 10 before the stored level-N value is assigned.
                _trackBarStufeN.Maximum = 10;
                _trackBarStufeN.Value = AnzahlBilderStufeN;
                _lblStufeN.Text = _trackBarStufeN.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _trackBarStufeN.Scroll += TrackBarStufeNScroll;

                _drawingStyle = Lassalle.Flow.Layout.Tree.DrawingStyle.BreadthFirst;

                toolStripComboBoxFavoriten.SelectedIndexChanged += ToolStripComboBoxFavoritenSelectedIndexChanged;
                _trackStufe1.MouseLeave += TrackStufe1MouseLeave;
                _tvOrte.MouseUp += TvOrteMouseUp;
                _tvWorte.MouseUp += TvWorteMouseUp;
                _tvKategorien.MouseUp += TvKategorienMouseUp;

                Resize += DlgOverviewResize;
                // The canvas is set up before the toolbar buttons are enabled.
                InitLassalleCanvas();
                EnableToolbarButtons();
                // The parameter snapshot captures the date range, the minimum picture count and
                // the four show flags loaded above. The second argument starts empty.
                _anzeigeParameter = new AnzeigeParameter(_begriffsTyp, "", _datumVon, _datumBis, _mindestAnzahlBilder, _showPersonen, _showSchlagworte, _showOrte, _showKategorien);
                // Attached after _txtDatumJahr.Value was set, so the initial year does not fire
                // TxtDatumJahrValueChanged.
                _txtDatumJahr.ValueChanged += TxtDatumJahrValueChanged;
            }
        }

        private void TvOrteNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lblPathOrte.Text = GetNodePath(e.Node);
            }
        }

        private void TvWorteNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lblPathWorte.Text = GetNodePath(e.Node);
            }
        }

        private void TvKategorienNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lblPathKategorien.Text = GetNodePath(e.Node);
            }
        }

        /// <summary>
        /// Research is available only while the network is reported online, and it is updated each
        /// time that state changes.
        /// </summary>
        private void _networkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
        {
            using (LogManager.GetTracer(Logger))
            {
                recherchierenToolStripMenuItem.Enabled = bIsOnline;
            }
        }

        /// <summary>
        /// Runs on every mouse button release, not only right clicks. Edit items follow the user's
        /// right to change the place tree, and "show in graphic" is enabled only while the canvas
        /// holds no nodes. TvMouseUp then shows the menu for right clicks only.
        /// </summary>
        private void TvOrteMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool changePossible = Mivenia32.CurrentUserMayChangeOrtbaum;
                if (!changePossible) { Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Ortbaum zu verändern."); }
                löschenToolStripMenuItem.Enabled = changePossible;
                umbenennenToolStripMenuItem.Enabled = changePossible;
                eineEbeneHöherToolStripMenuItem.Enabled = changePossible;
                anAndereStelleToolStripMenuItem.Enabled = changePossible;
                inDerGrafikZeigenToolStripMenuItem.Enabled = _canvas.Nodes.Count == 0;
                // Must run after the rights-based enabling above, because TvMouseUp narrows
                // eineEbeneHöherToolStripMenuItem with &= rather than overwriting it.
                this.TvMouseUp(e, _tvOrte);
            }
        }

        /// <summary>
        /// Shared right-click logic for the three trees. It hit-tests the click, selects the node
        /// under it and opens the common context menu at the click point.
        /// </summary>
        private void TvMouseUp(MouseEventArgs e, TreeView tv)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Left or middle clicks stop here, so the menu only opens on a right-button
                // release.
                if (e.Button != MouseButtons.Right) { return; }
                System.Drawing.Point clickPoint = new System.Drawing.Point(e.X, e.Y);
                // GetNodeAt takes client coordinates, which is what MouseEventArgs provides for
                // this control. A click on empty space finds no node and opens no menu.
                TreeNode clickedNode = tv.GetNodeAt(clickPoint);
                if (clickedNode == null) { return; }
                // Selecting the node makes the menu actions operate on the node that was clicked,
                // not on an earlier selection.
                tv.SelectedNode = clickedNode;
                // Records which of the three trees the shared contextMenuStripTree was opened on.
                // Example: with root → A → B, right-clicking B allows moving up, while
                // right-clicking A does not, because A.Parent.Parent is null.
                this._currentTreeViewInContext = tv;
                // Eine ':' Ebene Höher ist nur dann wenn der Knoten nicht bereits
                // sichtbar top-leve ist, d.h. direkterChild der Wurzel ist.
                bool isHigherPossible = ((clickedNode.Parent != null) && (clickedNode.Parent.Parent != null));
                // Combined with the rights-based value set by the caller: a top-level node never
                // allows moving up, and a deeper node only with the right to change the tree.
                eineEbeneHöherToolStripMenuItem.Enabled &= isHigherPossible;
                this.contextMenuStripTree.Show(tv, clickPoint);
            }
        }

        /// <summary>
        /// Same as TvOrteMouseUp, but the edit items follow the right to change the keyword tree.
        /// </summary>
        private void TvWorteMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool changePossible = Mivenia32.CurrentUserMayChangeSchlagwortbaum;
                if (!changePossible) { Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Schlagwortbaum zu verändern."); }
                löschenToolStripMenuItem.Enabled = changePossible;
                umbenennenToolStripMenuItem.Enabled = changePossible;
                eineEbeneHöherToolStripMenuItem.Enabled = changePossible;
                anAndereStelleToolStripMenuItem.Enabled = changePossible;
                inDerGrafikZeigenToolStripMenuItem.Enabled = _canvas.Nodes.Count == 0;
                this.TvMouseUp(e, _tvWorte);
            }
        }

        /// <summary>
        /// Same as TvOrteMouseUp, but the edit items follow the right to change the category tree.
        /// </summary>
        private void TvKategorienMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool changePossible = Mivenia32.CurrentUserMayChangeKategoriebaum;
                if (!changePossible) { Logger.Warn("Der aktuelle Benutzer verfügt nicht über das Recht, den Kategoriebaum zu verändern."); }
                löschenToolStripMenuItem.Enabled = changePossible;
                umbenennenToolStripMenuItem.Enabled = changePossible;
                eineEbeneHöherToolStripMenuItem.Enabled = changePossible;
                anAndereStelleToolStripMenuItem.Enabled = changePossible;
                inDerGrafikZeigenToolStripMenuItem.Enabled = _canvas.Nodes.Count == 0;
                this.TvMouseUp(e, _tvKategorien);
            }
        }

        /// <summary>
        /// Gives the canvas focus on hover, because Windows Forms delivers MouseWheel to the
        /// focused control; without this, wheel zooming would not reach CanvasMouseWheel.
        /// </summary>
        private void CanvasMouseHover(object sender, EventArgs e)
        {
            _canvas.Focus();
        }

        /// <summary>
        /// Only the sign of Delta counts. A delta of 240 zooms in one step, the same as 120, and a
        /// delta of zero zooms out.
        /// </summary>
        private void CanvasMouseWheel(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.Delta > 0)
                {
                    ZoomIn();
                }
                else
                {
                    ZoomOut();
                }
            }
        }

        /// <summary>
        /// Acts only on a node remembered by CanvasMouseDown. Double-clicking a link or empty space
        /// does nothing, because the preceding mouse down cleared _lastNodeSelected.
        /// </summary>
        private void CanvasDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_lastNodeSelected != null)
                {
                    MarkiereBilderZuSelektiertemKnoten();
                }
            }
        }

        /// <summary>
        /// Restores the normal mouse action unless a selection is in progress, then offers the
        /// context menu for the node from the last mouse down, which may be null.
        /// </summary>
        private void CanvasMouseUp(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_canvas.MouseAction != MouseAction.Selecting)
                {
                    _canvas.MouseAction = _canvas.CanDrawNode ? MouseAction.Drawing : MouseAction.Pointing;
                }
                ShowContextMenuOnItem(e, _lastNodeSelected);
            }
        }

        /// <summary>
        /// Records the pressed item so that the double click and the context menu on mouse up work
        /// with the same node.
        /// </summary>
        private void CanvasMouseDown(object sender, MouseEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_canvas.MouseAction != MouseAction.Selecting)
                {
                    _canvas.MouseAction = _canvas.CanDrawNode ? MouseAction.Drawing : MouseAction.Pointing;
                }

                // PointedItem is the canvas item under the cursor at the moment of the press.
                Item item = _canvas.PointedItem;

                // Anything that is not a MiveniaNode, including a link or empty space, clears the
                // selection used by the double click and the context menu.
                _lastNodeSelected = item is MiveniaNode ? item as MiveniaNode : null;
            }
        }

        /// <summary>
        /// Refits the whole graph on resize only while zoom-all mode is active. A manual zoom level
        /// is left unchanged.
        /// </summary>
        private void DlgOverviewResize(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_isZoomAll)
                {
                    ZoomAll();
                }
            }
        }

        #endregion

        /// <summary>
        /// Counts by walking the whole sequence and disposing the enumerator afterwards. Because
        /// the node properties are lazy iterators over _canvas.Nodes, each count re-scans the
        /// canvas and costs one full pass.
        /// </summary>
        private static Int32 CountEnumerable<T>(IEnumerable<T> enumerable)
        {
            Int32 count = 0;
            using (var enumerator = enumerable.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Lazily yields only the canvas nodes that are MiveniaNode. Other node types are skipped
        /// rather than causing an error.
        /// </summary>
        private IEnumerable<Node> Nodes
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if (node is MiveniaNode)
                    {
                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Nodes this casts every canvas node without a type check, so any node that is not
        /// a MiveniaNode makes the enumeration throw.
        /// </summary>
        private IEnumerable<MiveniaNode> MiveniaNodes
        {
            get
            {
                foreach (MiveniaNode node in _canvas.Nodes)
                {
                        yield return node;
                }
            }
        }

        /// <summary>
        /// Term types: keyword, place, category, person.
        /// </summary>
        private IEnumerable<Node> NodesSchlagwort
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if ((node is MiveniaNode) && ((node as MiveniaNode).BType == BegriffsTyp.Schlagwort))
                    {
                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// Same filter as NodesSchlagwort, but for place nodes.
        /// </summary>
        private IEnumerable<Node> NodesOrt
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if ((node is MiveniaNode) && ((node as MiveniaNode).BType == BegriffsTyp.Ort))
                    {
                        yield return node;
                    }
                }
            }
        }

        private IEnumerable<Node> NodesKategorie
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if ((node is MiveniaNode) && ((node as MiveniaNode).BType == BegriffsTyp.Kategorie))
                    {
                        yield return node;
                    }
                }
            }
        }


        private IEnumerable<Node> NodesPerson
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if ((node is MiveniaNode) && ((node as MiveniaNode).BType == BegriffsTyp.Person))
                    {
                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// A node counts only if it is a MiveniaNode and its Selected flag is set. Selected nodes
        /// of other types are ignored.
        /// </summary>
        private IEnumerable<Node> SelectedNodes
        {
            get
            {
                foreach (Node node in _canvas.Nodes)
                {
                    if (node is MiveniaNode && node.Selected)
                    {
                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluated on each access, so the value changes as nodes are added to or removed from
        /// the canvas.
        /// </summary>
        private Int32 CountNodes
        {
            get { return CountEnumerable(Nodes); }
        }

        private Int32 CountSelectedNodes
        {
            get { return CountEnumerable(SelectedNodes); }
        }

        private Int32 CountNodesSchlagworte
        {
            get { return CountEnumerable(NodesSchlagwort); }
        }

        private Int32 CountNodesOrte
        {
            get { return CountEnumerable(NodesOrt); }
        }

        private Int32 CountNodesKategorie
        {
            get { return CountEnumerable(NodesKategorie); }
        }

        private Int32 CountNodesPerson
        {
            get { return CountEnumerable(NodesPerson); }
        }

        /// <summary>
        /// Reads the spinner's current value, not the registry setting. The decimal-to-int cast is
        /// exact because both bounds are whole numbers.
        /// </summary>
        private Int32 MaximaleAnzahlTopBegriffe
        {
            get { return (Int32)_txtAnzahlTopBegriffe.Value; }
        }

        /// <summary>
        /// The getter returns only the stored direction. The setter also keeps the tree-layout and
        /// hierarchic-layout orientations in step, so Ost maps to EastToWest in both.
        /// </summary>
        private Orientierung MapOrientierung
        {
            get
            {
                return _orientation;
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _orientation = value;
                    // Each compass value maps to the matching direction in both layout enums.
                    // Nord, for example, lays the graph out from north to south.
                    switch (value)
                    {
                        case Orientierung.Nord:
                            _lastTreeOrientation = Orientation.NorthToSouth;
                            _lastHorizontalOrientation = HOrientation.NorthToSouth;
                            break;
                        case Orientierung.Ost:
                            _lastTreeOrientation = Orientation.EastToWest;
                            _lastHorizontalOrientation = HOrientation.EastToWest;
                            break;
                        case Orientierung.Sued:
                            _lastTreeOrientation = Orientation.SouthToNorth;
                            _lastHorizontalOrientation = HOrientation.SouthToNorth;
                            break;
                        case Orientierung.West:
                            _lastTreeOrientation = Orientation.WestToEast;
                            _lastHorizontalOrientation = HOrientation.WestToEast;
                            break;
                        // Any value that is not one of the four named directions throws
                        // ArgumentOutOfRangeException.
                        default:
                            throw new ArgumentOutOfRangeException("value");
                    }
                }
            }

        }

        /// <summary>
        /// Sorts only the direct children of targetNode by NodeSorter; grandchildren keep their
        /// order. A null node is ignored.
        /// </summary>
        private static void SortTreeElement(TreeNode targetNode)
        {
            if (targetNode != null)
            {
                // With zero or one child there is nothing to reorder.
                if (targetNode.Nodes.Count > 1)
                {
                    // The children are copied out first, because the node collection cannot be
                    // sorted in place.
                    ArrayList tns = new ArrayList(targetNode.Nodes.Count);
                    foreach (TreeNode tn in targetNode.Nodes)
                    {
                        tns.Add(tn);
                    }
                    tns.Sort(new NodeSorter());
                    // The children are removed before being re-added, because a TreeNode can
                    // belong to only one collection at a time, and re-adding a node that is still
                    // attached throws.
                    targetNode.Nodes.Clear();
                    foreach (TreeNode tn in tns)
                    {
                        targetNode.Nodes.Add(tn);
                    }
                }
            }
        }
    }
}
