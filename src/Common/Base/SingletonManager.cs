using System;
using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>Every singleton made so far; DestroySingletons forgets them all (on logout) after their OnUninitSingleton.</summary>
    public static class SingletonManager
    {
        public static List<Action> sSingletons = new List<Action>();

        public static void DestroySingletons()
        {
            foreach (Action uninit in sSingletons.ToArray())
            {
                uninit();
            }
        }
    }
}
