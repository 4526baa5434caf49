/*
 * Gives each deriving component type one scene-wide instance: the latest Awake claims the slot, a
 * lookup finds an existing object when none has awoken yet, and only the holder's OnDestroy clears
 * it, so a destroyed duplicate leaves the live one in place.
 */
using UnityEngine;

namespace Common.Base
{
    /// <summary>A component one scene holds once: the instance is the live one of the current scene, none outside it.</summary>
    public class MonoSceneSingleton<T> : MonoBehaviour where T : MonoSceneSingleton<T>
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
                // FindObjectOfType returns null when no such object is loaded, and GetInstance
                // then returns null too.
                mInstance = Object.FindObjectOfType<T>();
            }
            return mInstance;
        }

        protected virtual void Awake()
        {
            mInstance = (T)this;
            OnSingletonAwake();
        }

        protected virtual void OnDestroy()
        {
            if (mInstance == this)
            {
                OnSingletonDestroy();
                mInstance = null;
            }
        }

        protected virtual void OnSingletonAwake()
        {
        }

        protected virtual void OnSingletonDestroy()
        {
        }
    }
}
