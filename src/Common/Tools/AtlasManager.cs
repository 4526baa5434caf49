/*
 * Caches atlases by name, so each Atlas prefab is loaded only once while its cached instance is
 * alive.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

namespace Common.Tools
{
    /// <summary>The atlases by name, each loaded once from Resources "Atlas/&lt;name&gt;".</summary>
    public class AtlasManager : Singleton<AtlasManager>
    {
        private readonly Dictionary<string, Atlas> mAtlases = new Dictionary<string, Atlas>();

        public Atlas GetAtlas(string name)
        {
            Atlas atlas;
            // A cached entry that Unity reports as null because its object was destroyed is loaded
            // again, and the new instance overwrites the entry.
            if (!mAtlases.TryGetValue(name, out atlas) || atlas == null)
            {
                atlas = ResourceLoader.LoadResource<GameObject>("Atlas/" + name).GetComponent<Atlas>();
                mAtlases[name] = atlas;
            }
            return atlas;
        }
    }
}
