/*
 * Extends DataGrid to show one table with seven columns: an editable Import check box and six
 * read-only text columns. InitTable must run before any other member, because it creates the table
 * and the column style that the rest use. The table and the key lookup are static, so every
 * instance shares them, and each InitTable call replaces the table for all of them. "Selected"
 * means rows highlighted in the grid, as used by GetSelectedRows and RemoveSelectedRows.
 * CountSelected instead counts rows whose Import check box is set.
 */
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.powerpoint.dialogs {
    public class SelectionGrid : DataGrid {
        public const int Import = 0;
        public const int Verzeichnis = 1;
        public const int Datei = 2;
        public const int Autor = 3;
        public const int Datum = 4;
        public const int Titel = 5;
        public const int Thema = 6;

        public const int FirstVisible = 0;
        /// <summary>
        /// Maps caller keys to rows created by NewRow. A repeated key overwrites the earlier entry,
        /// but the earlier row stays in the table.
        /// </summary>
        private static readonly Hashtable TableItems = new Hashtable();
        /// <summary>
        /// Names are in the order of the constants above, so Spalten[Verzeichnis] is "Verzeichnis".
        /// InitTable builds the column styles and the table columns in this same order, so one
        /// constant indexes all three.
        /// </summary>
        private static readonly string[] Spalten = new string[7] {"Import", "Verzeichnis", "Datei", "Autor", "Datum", "Titel", "Thema"};
        private static DataTable _mTabelle;
        private DataGridTableStyle _mTs1;

        /// <summary>
        /// The row is added to the table before the caller fills it, so its Import cell stays
        /// DBNull until it is assigned. CountSelected casts that cell to bool, so callers must set
        /// it first.
        /// </summary>
        public static DataRow NewRow(string key) {
            DataRow row = _mTabelle.NewRow();
            _mTabelle.Rows.Add(row);
            TableItems[key] = row;
            return row;
        }

        /// <summary>
        /// The index is a position in the bound DataView, not in the table, so it follows the
        /// view's current order.
        /// </summary>
        public DataRow GetRow(int row) {
            var cm = (CurrencyManager) BindingContext[DataSource, DataMember];
            return ((DataView) cm.List)[row].Row;
        }

        /// <summary>
        /// Returns the Verzeichnis value, not the whole row, for each highlighted row, in view
        /// order. The Import check box plays no part here.
        /// </summary>
        public ArrayList GetSelectedRows() {
            var results = new ArrayList();
            var cm = (CurrencyManager) BindingContext[DataSource, DataMember];
            var dv = (DataView) cm.List;
            for (int i = 0; i < dv.Count; i++) {
                if (IsSelected(i)) {
                    DataRow row = GetRow(i);
                    results.Add(row[Spalten[Verzeichnis]]);
                }
            }

            return results;
        }

        public DataRowCollection Rows {
            get { return _mTabelle.Rows; }
        }

        /// <summary>
        /// Rows are collected first and removed afterwards. Removing them inside the loop would
        /// shift the view indices that IsSelected and GetRow depend on.
        /// </summary>
        public void RemoveSelectedRows() {
            var results = new ArrayList();
            var cm = (CurrencyManager) BindingContext[DataSource, DataMember];
            var dv = (DataView) cm.List;
            for (int i = 0; i < dv.Count; i++) {
                if (IsSelected(i)) {
                    DataRow row = GetRow(i);
                    results.Add(row);
                }
            }
            foreach (DataRow row in results) {
                _mTabelle.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Calls the grid's vertical scroll handler directly with a LargeIncrement event whose new
        /// value is the row index.
        /// </summary>
        public void ScrollToRow(int row) {
            GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, row));
        }

        public static DataTable Tabelle {
            get { return _mTabelle; }
        }

        public int Count {
            get { return _mTabelle.Rows.Count; }
        }

        /// <summary>
        /// Counts every row in the table whose Import cell is true, regardless of view order or
        /// highlighting.
        /// </summary>
        public int CountSelected {
            get {
                int sel = 0;

                foreach (DataRow row in Tabelle.Rows) {
                    bool ok = (bool) row[Import];
                    if (ok) {
                        sel++;
                    }
                }

                return sel;
            }
        }

        public void UnSelect() {
            var cm = (CurrencyManager) BindingContext[DataSource, DataMember];
            var dv = (DataView) cm.List;
            for (int i = 0; i < dv.Count; i++) {
                UnSelect(i);
            }
        }

        public void AutosizeTable() {
            // The column count is read once from the bound table; it is seven after InitTable.
            for (int j = ((DataTable) DataSource).Columns.Count, i = 0; i < j; i++) {
                AutoSizeCol(i);
            }
        }

        public void AllowNew(bool b) {
            var cm = (CurrencyManager) BindingContext[DataSource, DataMember];
            var dv = (DataView) cm.List;
            dv.AllowNew = b;
        }

        /// <summary>
        /// Sets the width to the widest measured text among the column's cells and all seven header
        /// names, plus 8 pixels, with each measurement limited to a 500-pixel layout width. For
        /// example, cells measuring 40.3 and 61.9 with no header wider than 55 give (int)61.9 + 8 =
        /// 69.
        /// </summary>
        public void AutoSizeCol(int col) {
            float maxsize = 0;
            int size = ((DataTable) DataSource).Rows.Count;
            Graphics graphics = Graphics.FromHwnd(Handle);
            var format = new StringFormat(StringFormat.GenericTypographic);
            SizeF s;
            for (int r = 0; r < size; r++) {
                s = graphics.MeasureString(this[r, col].ToString(), Font, 500, format);

                if (s.Width > maxsize) {
                    maxsize = s.Width;
                }
            }
            for (int r = 0; r < Spalten.Length; r++) {
                s = graphics.MeasureString(Spalten[r], Font, 500, format);
                if (s.Width > maxsize) {
                    maxsize = s.Width;
                }
            }
            graphics.Dispose();
            _mTs1.GridColumnStyles[col].Width = (int) maxsize + 8;
        }

        /// <summary>
        /// A zero width only hides the column on screen; it stays in the table and in the style.
        /// </summary>
        public void HideCol(int col) {
            _mTs1.GridColumnStyles[col].Width = 0;
        }

        public void ProtectCol(int col, bool bProtect) {
            _mTs1.GridColumnStyles[col].ReadOnly = bProtect;
        }

        public void InitTable() {
            CaptionText = "";

            _mTabelle = new DataTable();
            _mTs1 = new DataGridTableStyle();

            // Column 0 is a check box that cannot take null, bound to the bool Import column.
            DataGridColumnStyle boolCol = new DataGridBoolColumn();
            ((DataGridBoolColumn) boolCol).AllowNull = false;
            boolCol.MappingName = Spalten[Import];
            boolCol.HeaderText = Spalten[Import];
            _mTs1.GridColumnStyles.Add(boolCol);
            _mTabelle.Columns.Add(new DataColumn(Spalten[Import], typeof (bool)));

            // Columns 1 to 6 become text columns over string data, in Spalten order.
            for (int i = 1; i < Spalten.Length; i++) {
                DataGridColumnStyle textCol = new DataGridTextBoxColumn();
                textCol.MappingName = Spalten[i];
                textCol.HeaderText = Spalten[i];
                _mTs1.GridColumnStyles.Add(textCol);
                _mTabelle.Columns.Add(new DataColumn(Spalten[i], typeof (string)));
            }

            TableStyles.Add(_mTs1);
            SetDataBinding(_mTabelle, null);
            // Mono: the check box column starts as if row 0 were being edited, unchecked; end that edit while the new row is there.
            EndEdit(boolCol, 0, true);
            // Turns off the grid's new-row line, so rows come from code rather than from user
            // entry.
            AllowNew(false);
            // Every column except Import is made read-only, leaving the check box as the single
            // editable cell per row.
            for (int i = 1; i < _mTabelle.Columns.Count; i++) {
                ProtectCol(i, true);
            }

            VertScrollBar.Visible = true;
            HorizScrollBar.Visible = true;

            Refresh();
        }
    }
}
