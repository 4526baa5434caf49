/*
 * A priority queue that can replace entries by key. A sorted set orders the entries by priority,
 * then by an insertion counter. A dictionary maps each key to its entry, so Enqueue and Remove can
 * find it. Both structures hold the same entries.
 */
using System;
using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>Values by key, taken out lowest priority first (equal priorities in the order they came in).</summary>
    public class KeyedPriorityQueue<K, V, P> where P : IComparable<P>
    {
        private class Entry
        {
            public K Key;
            public V Value;
            public P Priority;
            public long Order;
        }

        private readonly SortedSet<Entry> mEntries = new SortedSet<Entry>(Comparer<Entry>.Create((a, b) =>
        {
            int c = a.Priority.CompareTo(b.Priority);
            // The counter breaks ties, so two entries with equal priority never compare equal and
            // the set keeps both. For example, A then B enqueued at priority 5 dequeue A first.
            return c != 0 ? c : a.Order.CompareTo(b.Order);
        }));

        private readonly Dictionary<K, Entry> mByKey = new Dictionary<K, Entry>();

        private long mNextOrder;

        public int Count
        {
            get { return mEntries.Count; }
        }

        public void Enqueue(K key, V value, P priority)
        {
            // Enqueueing an existing key drops its old entry, and the new entry goes behind any
            // present entries of equal priority.
            Remove(key);
            Entry e = new Entry { Key = key, Value = value, Priority = priority, Order = mNextOrder++ };
            mEntries.Add(e);
            mByKey.Add(key, e);
        }

        public V Peek()
        {
            // This needs a non-empty queue: on an empty set Min is null, so Peek and Dequeue
            // throw.
            return mEntries.Min.Value;
        }

        public V Dequeue()
        {
            Entry e = mEntries.Min;
            mEntries.Remove(e);
            mByKey.Remove(e.Key);
            return e.Value;
        }

        public void Remove(K key)
        {
            Entry e;
            if (mByKey.TryGetValue(key, out e))
            {
                mEntries.Remove(e);
                mByKey.Remove(key);
            }
        }

        public void Clear()
        {
            mEntries.Clear();
            mByKey.Clear();
        }
    }
}
