using UnityEngine;

namespace Common.Base
{
    /// <summary>Assets by path from the game's Resources (bundleName names the asset bundle the asset ships in on the phone).</summary>
    public static class ResourceLoader
    {
        public static T LoadResource<T>(string path, string bundleName = null) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
