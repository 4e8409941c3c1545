using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Binding list that the grid can sort by clicking a column header (by the property's text).
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return _isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var items = (List<T>)Items;
            var sorted = items.OrderBy(i => System.Convert.ToString(prop.GetValue(i))).ToList();
            if (direction == ListSortDirection.Descending) sorted.Reverse();
            items.Clear();
            items.AddRange(sorted);
            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
        }
    }
}
