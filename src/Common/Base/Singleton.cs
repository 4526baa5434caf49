/*
 * Lazily creates one instance of a plain class on first access through either property or
 * GetInstance. It registers its Uninit with SingletonManager so DestroySingletons can drop the
 * instance; the next access then creates a fresh one.
 */
namespace Common.Base
{
    public class Singleton<T> where T : class, new()
    {
        private static T mInstance;

        public static T instance
        {
            get { return GetInstance(); }
        }

        public static T Instance
        {
            get { return GetInstance(); }
        }

        public static T GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new T();
                SingletonManager.sSingletons.Add(Uninit);
            }
            return mInstance;
        }

        private static void Uninit()
        {
            // Only a T deriving from Singleton<T> gets OnUninitSingleton; an instance of any other
            // type is just forgotten.
            Singleton<T> old = mInstance as Singleton<T>;
            mInstance = null;
            if (old != null)
            {
                old.OnUninitSingleton();
            }
        }

        public virtual void OnUninitSingleton()
        {
        }
    }
}
