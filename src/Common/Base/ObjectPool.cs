using System;
using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>Objects kept for reuse: GetObject gives back a returned one or makes a new one; Clear hands the kept ones to the cleaner.</summary>
    public class ObjectPool<T>
    {
        private readonly Stack<T> mFree = new Stack<T>();
        private readonly Func<T> mCreate;
        private readonly Action<T> mClean;

        public ObjectPool(Func<T> create, Action<T> clean)
        {
            mCreate = create;
            mClean = clean;
        }

        public T GetObject()
        {
            return mFree.Count > 0 ? mFree.Pop() : mCreate();
        }

        public void DisposeObject(T obj)
        {
            mFree.Push(obj);
        }

        public void Clear()
        {
            while (mFree.Count > 0)
            {
                mClean(mFree.Pop());
            }
        }
    }
}
