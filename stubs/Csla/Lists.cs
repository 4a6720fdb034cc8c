// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): BusinessListBase, ReadOnlyListBase, NameValueListBase.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    /// <summary>
    /// Unlike CSLA's BusinessListBase, this stub has no Save, no public IsChild and no edit levels;
    /// MarkAsChild only sets a field that nothing reads.
    /// </summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C>
        where T : BusinessListBase<T, C>
        where C : BusinessBase<C>
    {
        private bool _isChild;
        private List<C> _deletedList;

        // Children removed from the list, marked deleted; the parent deletes them on update.
        protected List<C> DeletedList
        {
            get
            {
                if (_deletedList == null)
                    _deletedList = new List<C>();
                return _deletedList;
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                if (DeletedList.Count > 0)
                    return true;
                foreach (C child in this)
                    if (child.IsDirty)
                        return true;
                return false;
            }
        }

        public virtual bool IsValid
        {
            get
            {
                foreach (C child in this)
                    if (!child.IsValid)
                        return false;
                return true;
            }
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        // BindingList does not serialize its hooks on the children's PropertyChanged (nor set them
        // again): hook them here so that a child change still raises ListChanged after Clone.
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserializedHandler(System.Runtime.Serialization.StreamingContext context)
        {
            foreach (C child in this)
                child.PropertyChanged += new PropertyChangedEventHandler(Child_PropertyChanged);
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!RaiseListChangedEvents)
                return;
            for (int index = 0; index < Count; index++)
            {
                if (ReferenceEquals(this[index], sender))
                {
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
                    return;
                }
            }
        }

        protected override void RemoveItem(int index)
        {
            C child = this[index];
            base.RemoveItem(index);
            child.DeleteChild();
            DeletedList.Add(child);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(0);
            base.ClearItems();
        }
    }

    // The read-only guard both read-only lists share (Csla.Core.ReadOnlyBindingList in CSLA): changes throw
    // while IsReadOnly is true; Items.Clear() goes round it.
    [Serializable]
    public abstract class ReadOnlyBindingList<C> : BindingList<C>
    {
        private bool _isReadOnly = true;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set { _isReadOnly = value; }
        }

        protected override void InsertItem(int index, C item)
        {
            if (_isReadOnly)
                throw new NotSupportedException("Insert is an invalid operation");
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, C item)
        {
            if (_isReadOnly)
                throw new NotSupportedException("Change is an invalid operation");
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (_isReadOnly)
                throw new NotSupportedException("Remove is an invalid operation");
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (_isReadOnly)
                throw new NotSupportedException("Clear is an invalid operation");
            base.ClearItems();
        }
    }

    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : ReadOnlyBindingList<C> where T : ReadOnlyListBase<T, C>
    {
    }

    [Serializable]
    public abstract class NameValueListBase<K, V> : ReadOnlyBindingList<NameValueListBase<K, V>.NameValuePair>
    {
        public V Value(K key)
        {
            NameValuePair item = GetItemByKey(key);
            return item == null ? default(V) : item.Value;
        }

        public K Key(V value)
        {
            NameValuePair item = GetItemByValue(value);
            return item == null ? default(K) : item.Key;
        }

        public bool ContainsKey(K key)
        {
            return GetItemByKey(key) != null;
        }

        public bool ContainsValue(V value)
        {
            return GetItemByValue(value) != null;
        }

        public NameValuePair GetItemByKey(K key)
        {
            foreach (NameValuePair item in this)
                if (EqualityComparer<K>.Default.Equals(item.Key, key))
                    return item;
            return null;
        }

        public NameValuePair GetItemByValue(V value)
        {
            foreach (NameValuePair item in this)
                if (EqualityComparer<V>.Default.Equals(item.Value, value))
                    return item;
            return null;
        }

        [Serializable]
        public class NameValuePair
        {
            private readonly K _key;
            private readonly V _value;

            public NameValuePair(K key, V value)
            {
                _key = key;
                _value = value;
            }

            public K Key { get { return _key; } }
            public V Value { get { return _value; } }
        }

        // Criteria for DataPortal.Fetch: the list type to fetch.
        [Serializable]
        protected class Criteria
        {
            private readonly Type _objectType;

            public Criteria(Type collectionType)
            {
                _objectType = collectionType;
            }
        }
    }
}
