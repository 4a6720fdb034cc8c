// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): SortedBindingList<T>, a sorted view over a list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    public class SortedBindingList<T> : IEnumerable<T>
    {
        private readonly IList<T> _list;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _direction;
        private List<int> _order;

        public SortedBindingList(IList<T> list)
        {
            _list = list;
        }

        public void ApplySort(string propertyName, ListSortDirection direction)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(T))[propertyName];
            if (property == null)
                throw new ArgumentException("Property " + propertyName + " not found on " + typeof(T).Name);
            _sortProperty = property;
            _direction = direction;
            Sort();
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public T this[int index]
        {
            get { return _list[SourceIndex(index)]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _list.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int SourceIndex(int index)
        {
            if (_sortProperty == null)
                return index;
            // The order is rebuilt only when the source's count changes, so an edited value that
            // leaves the count alone keeps its old place; CSLA's SortedBindingList instead
            // re-sorts on the source's ListChanged events.
            if (_order.Count != _list.Count)
                Sort();
            return _order[index];
        }

        // Stable sort of the source positions by the property value (nulls first).
        private void Sort()
        {
            object[] keys = new object[_list.Count];
            List<int> order = new List<int>(_list.Count);
            for (int i = 0; i < _list.Count; i++)
            {
                keys[i] = _sortProperty.GetValue(_list[i]);
                order.Add(i);
            }
            order.Sort(delegate (int a, int b)
            {
                int result = Compare(keys[a], keys[b]);
                if (_direction == ListSortDirection.Descending)
                    result = -result;
                return result != 0 ? result : a.CompareTo(b);
            });
            _order = order;
        }

        private static int Compare(object x, object y)
        {
            if (x == null)
                return y == null ? 0 : -1;
            if (y == null)
                return 1;
            IComparable comparable = x as IComparable;
            if (comparable != null)
                return comparable.CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal);
        }
    }
}
