/*
 * Exposes another collection through ICollection<T> by forwarding every call to the collection
 * given at construction, so a parent class can hand out a view of its own storage. No data is
 * copied or kept here. Reads, writes and enumeration all act on that shared instance, so changes
 * made through either reference show in the other.
 */
using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// Wrapper class for implementing ICollection<T> methods to use inside a parent class (a reference is required)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ProxyCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Set only in the constructor, and none of the members check it for null.
        /// </summary>
        private ICollection<T> baseCollection;

        public ProxyCollection(ICollection<T> baseCollection)
        {
            this.baseCollection = baseCollection;
        }

        public void Add(T item)
        {
            baseCollection.Add(item);
        }

        public void Clear()
        {
            baseCollection.Clear();
        }

        public bool Contains(T item)
        {
            return baseCollection.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            baseCollection.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return baseCollection.Count; }
        }

        public bool IsReadOnly
        {
            get { return baseCollection.IsReadOnly; }
        }

        public bool Remove(T item)
        {
            return baseCollection.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return baseCollection.GetEnumerator();
        }

        System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)baseCollection).GetEnumerator();
        }
    }
}
