/*
 * Sorts a copy of a list by several named fields or properties, whose values are read by
 * reflection for each item. The first name sets the main order and each later name breaks ties,
 * ascending or descending according to the flag at the same index.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Base
{
    /// <summary>Sorts a list by named members (fields or properties) in turn, each ascending or not; equal items keep their order.</summary>
    public class ListSortUtil<T>
    {
        private readonly List<T> mList;
        private readonly string[] mMembers;
        private readonly bool[] mAscending;

        public ListSortUtil(List<T> list, string[] members, bool[] ascending)
        {
            mList = list;
            mMembers = members;
            mAscending = ascending;
        }

        /// <summary>
        /// A public property is tried first, then a field; a name matching neither leaves GetField
        /// null, so reading it throws.
        /// </summary>
        private static object ValueOf(T item, string member)
        {
            var property = typeof(T).GetProperty(member);
            return property != null ? property.GetValue(item, null) : typeof(T).GetField(member).GetValue(item);
        }

        public List<T> Sort()
        {
            IOrderedEnumerable<T> sorted = null;
            // mAscending needs at least as many flags as there are names. Values go through the
            // default comparer, so each member's values must be comparable with one another.
            for (int i = 0; i < mMembers.Length; i++)
            {
                string member = mMembers[i];
                if (sorted == null)
                {
                    sorted = mAscending[i] ? mList.OrderBy(x => ValueOf(x, member)) : mList.OrderByDescending(x => ValueOf(x, member));
                }
                else
                {
                    sorted = mAscending[i] ? sorted.ThenBy(x => ValueOf(x, member)) : sorted.ThenByDescending(x => ValueOf(x, member));
                }
            }
            // With no names the result is a plain copy; otherwise ToList runs the deferred sort
            // into a new list, and mList is left unchanged.
            return sorted == null ? new List<T>(mList) : sorted.ToList();
        }
    }
}
