/*
 * Keeps one game-wide instance per component type. GetInstance finds it or creates it on a shared
 * "MonoSingleton" holder that survives scene loads. Awake registers Uninit with SingletonManager,
 * and calling that Uninit tears the instance down. A second copy's Awake leaves the first in
 * charge and registers nothing.
 */
using UnityEngine;

namespace Common.Base
{
    /// <summary>A manager living for the whole game: made on demand on the "MonoSingleton" object, kept across scenes until SingletonManager.DestroySingletons (logout).</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T mInstance;

        public static T instance
        {
            get { return GetInstance(); }
        }

        public static T GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = Object.FindObjectOfType<T>();
            }
            if (mInstance == null)
            {
                GameObject holder = GameObject.Find("MonoSingleton");
                if (holder == null)
                {
                    holder = new GameObject("MonoSingleton");
                    DontDestroyOnLoad(holder);
                }
                // AddComponent runs the new component's Awake on the active holder, which sets
                // mInstance before it is returned.
                holder.AddComponent<T>();
            }
            return mInstance;
        }

        protected virtual void Awake()
        {
            if (mInstance != null && mInstance != this)
            {
                return;
            }
            mInstance = (T)this;
            SingletonManager.sSingletons.Add(Uninit);
            // DontDestroyOnLoad only works on root objects; a child lives as long as its parent.
            if (transform.parent == null)
            {
                DontDestroyOnLoad(gameObject);
            }
            OnSingletonAwake();
        }

        private static void Uninit()
        {
            // mInstance is cleared before the hook runs, so the later OnDestroy check finds
            // nothing to clear. Destroy removes the whole game object, along with every other
            // component on it.
            T old = mInstance;
            mInstance = null;
            if (old != null)
            {
                old.OnUninitSingleton();
                Destroy(old.gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (mInstance == this)
            {
                mInstance = null;
            }
        }

        protected virtual void OnSingletonAwake()
        {
        }

        public virtual void OnUninitSingleton()
        {
        }
    }
}
