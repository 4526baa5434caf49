using System;

namespace Common.Base
{
    /// <summary>An item being sorted by Util.AutoSort with its key values folded into one number (ordered by it).</summary>
    public class SortTempClass<T> : IComparable<SortTempClass<T>>
    {
        public T tempT;
        public long[] numbers;
        public long sumNumber;

        public int CompareTo(SortTempClass<T> other)
        {
            return sumNumber.CompareTo(other.sumNumber);
        }
    }
}
