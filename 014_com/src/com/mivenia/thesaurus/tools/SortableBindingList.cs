/*
 * Sorts a data-bound list in place by one property. ApplySortCore orders the underlying List<T>
 * with a PropertyComparer<T> for the chosen property and direction, records both for the Core
 * getters and raises a Reset. Custom column comparison lives in static members of
 * PropertyComparer<T>, so a handler or column registered here applies to every SortableBindingList
 * of the same T.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.thesaurus.tools
{
    public delegate void CustomSort(SortableBindingListSortCompareEventArgs args);

    /// <summary>
    /// Handed to a custom sort handler for two items of a column registered with
    /// AddCustomSortedColumn; the handler sets SortResult and Handled.
    /// </summary>
    public class SortableBindingListSortCompareEventArgs
    {
        public SortableBindingListSortCompareEventArgs(object value1, object value2, string columnName, ListSortDirection direction)
        {
            Value1 = value1;
            Value2 = value2;
            ColumnName = columnName;
            Direction = direction;
        }

        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public string ColumnName { get; private set; }
        public ListSortDirection Direction { get; private set; }
        public int SortResult { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// A binding list that a grid can sort by clicking a column header, through PropertyComparer.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        /// <summary>
        /// A handler added through any list stays attached for all lists of this T until it is
        /// removed.
        /// </summary>
        public static event CustomSort SortEvent
        {
            add { PropertyComparer<T>.SortEvent += value; }
            remove { PropertyComparer<T>.SortEvent -= value; }
        }

        public static void AddCustomSortedColumn(string columnName)
        {
            PropertyComparer<T>.AddCustomSortedColumn(columnName);
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // For a list built over an IList<T> that is not a List<T>, this is null; then nothing
            // is sorted and the sort state stays as it was.
            var items = Items as List<T>;
            if (items == null)
                return;
            items.Sort(new PropertyComparer<T>(prop, direction));
            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // The items keep their sorted order, and SortPropertyCore and SortDirectionCore still
            // give the last sort.
            _isSorted = false;
        }
    }
}
