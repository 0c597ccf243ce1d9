/*
 * A derived class supplies every typed member, and Count, IsReadOnly, IsFixedSize, IsSynchronized
 * and SyncRoot also serve as the IList and ICollection members of those names; only the members
 * taking or giving object are written here, each casting to T and calling its typed counterpart.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Utility.Collections
{
    /// <summary>
    /// Base of a list of T that a derived class stores as it likes. The non-generic IList
    /// members forward to the typed ones, so the list can be handed on as an IList.
    /// </summary>
    public abstract class StronglyTypedList<T> : IList, IEnumerable<T>
    {
        public abstract int Add(T item);
        public abstract void Remove(T item);
        public abstract int IndexOf(T item);
        public abstract void Insert(int index, T item);
        public abstract void RemoveAt(int index);
        public abstract T this[int index] { get; set; }
        public abstract void Clear();
        public abstract bool Contains(T item);
        public abstract void CopyTo(T[] array, int arrayIndex);
        public abstract int Count { get; }
        public abstract bool IsReadOnly { get; }
        public abstract IEnumerator<T> GetEnumerator();
        public abstract bool IsFixedSize { get; }
        public abstract bool IsSynchronized { get; }
        public abstract object SyncRoot { get; }

        /// <summary>
        /// Unlike the lookups, a value that is not a T fails here with InvalidCastException from
        /// the cast, as it does in Insert and the indexer's setter.
        /// </summary>
        int IList.Add(object value)
        {
            return Add((T)value);
        }

        /// <summary>
        /// `is T` is false for null or another type, so Contains gives false, IndexOf gives -1 and
        /// Remove does nothing, without reaching the typed member.
        /// </summary>
        bool IList.Contains(object value)
        {
            return value is T && Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? IndexOf((T)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            if (value is T)
                Remove((T)value);
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        /// <summary>
        /// Copies in enumeration order, one SetValue per item from index on; Array.SetValue throws
        /// if the array runs out or cannot hold a T.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            foreach (T item in this)
                array.SetValue(item, index++);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
