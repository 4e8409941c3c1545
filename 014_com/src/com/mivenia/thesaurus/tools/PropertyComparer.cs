using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace com.mivenia.thesaurus.tools
{
    /// <summary>
    /// Sorts items by the named property. Columns registered through AddCustomSortedColumn are
    /// first offered to SortEvent. The event and the column list are static, so they are shared by
    /// every comparer over the same T.
    /// </summary>
    public class PropertyComparer<T> : IComparer<T>
    {
        public static event CustomSort SortEvent;

        /// <summary>
        /// Holds property names, not types. Duplicates are allowed, and Contains matches on exact
        /// case.
        /// </summary>
        private static readonly List<string> LstCustomSortedTypes = new List<string>();

        public virtual void OnSort(SortableBindingListSortCompareEventArgs args)
        {
            if (null != SortEvent)
                SortEvent(args);
        }

        public static void AddCustomSortedColumn(string columnName)
        {
            LstCustomSortedTypes.Add(columnName);
        }

        // Fields
        private readonly PropertyDescriptor _property;

        private readonly ListSortDirection _direction;

        // Constructor
        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        // IComparer<T> Members
        public int Compare(T xWord, T yWord)
        {
            // Get property values
            var xValue = GetPropertyValue(xWord, _property.Name);
            var yValue = GetPropertyValue(yWord, _property.Name);

            // Columns registered for custom sorting
            if (LstCustomSortedTypes.Contains(_property.Name))
            {
                // The handler receives the items themselves, not their property values.
                var args = new SortableBindingListSortCompareEventArgs(xWord, yWord, _property.Name, _direction);

                OnSort(args);

                if (args.Handled)
                {
                    // A handled result is returned as is and never negated, so the handler must
                    // apply the sort direction itself.
                    return (args.SortResult);
                }
            }


            // Determine sort order
            return _direction == ListSortDirection.Ascending ? CompareAscending(xValue, yValue) : CompareDescending(xValue, yValue);
        }

        public bool Equals(T xWord, T yWord)
        {
            return xWord.Equals(yWord);
        }

        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }

        // Compare two property values of any type
        private static int CompareAscending(object xValue, object yValue)
        {
            int result;

            // Null values sort before any non-null value
            if (xValue == null || yValue == null)
            {
                result = xValue == null ? (yValue == null ? 0 : -1) : 1;
            }
            // If values implement IComparable
            else if (xValue is IComparable)
            {
                result = ((IComparable)xValue).CompareTo(yValue);
            }
            // If values don't implement IComparable but are equivalent
            else if (xValue.Equals(yValue))
            {
                result = 0;
            }
            // Values don't implement IComparable and are not equivalent, so compare as string values
            else result = string.CompareOrdinal(xValue.ToString(), yValue.ToString());

            
            // Return result
            return result;
        }

        private static int CompareDescending(object xValue, object yValue)
        {
            // Return result adjusted for ascending or descending sort order ie
            // multiplied by 1 for ascending or -1 for descending
            return CompareAscending(xValue, yValue) * -1;
        }

        /// <summary>
        /// The property is looked up on the runtime type, so a property that exists only on a
        /// derived type is still found.
        /// </summary>
        private static object GetPropertyValue(T value, string property)
        {
            // Get property
            PropertyInfo propertyInfo = value.GetType().GetProperty(property);

            // Return value
            return propertyInfo.GetValue(value, null);
        }
    }
}
