/*
 * Keeps an ordered list of untyped rows and raises Changed after each add, insert, removal, clear
 * or indexed set, so a subscribed view can redraw. Reading through Count or the indexer raises
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>The rows of a list view; every change is announced (Changed) so the view showing it redraws.</summary>
    public class ListData
    {
        private readonly List<object> mItems = new List<object>();

        public event Action Changed;

        public ListData()
        {
        }

        /// <summary>
        /// Copies the given rows without raising Changed, since nothing can have subscribed before
        /// construction.
        /// </summary>
        public ListData(IEnumerable items)
        {
            foreach (object item in items)
            {
                mItems.Add(item);
            }
        }

        public int Count
        {
            get { return mItems.Count; }
        }

        public object this[int index]
        {
            get { return mItems[index]; }
            set { mItems[index] = value; OnChanged(); }
        }

        public void Add(object item)
        {
            mItems.Add(item);
            OnChanged();
        }

        public void Insert(int index, object item)
        {
            mItems.Insert(index, item);
            OnChanged();
        }

        public void RemoveAt(int index)
        {
            mItems.RemoveAt(index);
            OnChanged();
        }

        public void Clear()
        {
            mItems.Clear();
            OnChanged();
        }

        private void OnChanged()
        {
            // Changed is null while no handler is subscribed; a mutation then only changes the
            // list.
            if (Changed != null)
            {
                Changed();
            }
        }
    }
}
