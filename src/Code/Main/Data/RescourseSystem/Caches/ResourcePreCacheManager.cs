/*
 * Keeps per-scene caches of loaded materials, audio clips, skill prefabs and effect prefabs, plus
 * pools of reusable GameObjects, and only fills them in fight scenes outside the detect map modes
 * listed in CanCacheResource. Start preloads a fixed set of materials, one audio clip and the
 * effect prefabs. Callers then add or read entries by name through the Add/Get pairs, and each Get
 * returns null on a miss. Objects handed to AddPendingRetrieveResource wait until their duration
 * has passed, after which Update moves CIRCLE_USE ones into the reusable pools so
 * GetCanCircleUseResource can hand them out again. ClearCacheResByKingDefsence destroys pooled and
 * pending objects and reloads the effects, while singleton destruction only empties every
 * collection.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;

public class ResourcePreCacheManager : MonoSceneSingleton<ResourcePreCacheManager>
    {
        //缓存资源
        private Dictionary<string, AudioClip> mAudioClipCache = new Dictionary<string, AudioClip>(512);
        private Dictionary<string, GameObject> mSkillGameObjectCache = new Dictionary<string, GameObject>(64);
        private Dictionary<string, Material> mMaterialCache = new Dictionary<string, Material>(32);
        /// <summary>
        /// One FIFO queue per resource name. CheckRetrieve enqueues objects and
        /// GetCanCircleUseResource removes them, so an object is never in a queue and in a caller's
        /// hands at the same time.
        /// </summary>
        private Dictionary<string, Queue<GameObject>> mCanCircleUseResource = new Dictionary<string, Queue<GameObject>>();        
        private Dictionary<string, GameObject> mEffects = new Dictionary<string, GameObject>();

        //回收队列
        private List<ResourceRetrievePending> mPendingRetrieveList = new List<ResourceRetrievePending>(32);

        /// <summary>
        /// Returns false outside fight scenes and in any of the listed detect map modes. Start and
        /// the Add methods for materials, skill objects, audio, effects and reusable objects all
        /// check it first, so in those cases the caches stay empty and their Get methods return
        /// null.
        /// </summary>
        private bool CanCacheResource()
        {
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Fight)
            {
                return false;
            }
            if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT
                ||  MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
                || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP
                )
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Entries are not checked here; CheckRetrieve later drops any whose GameObject has been
        /// destroyed.
        /// </summary>
        public void AddPendingRetrieveResource(ResourceRetrievePending res)
        {
            mPendingRetrieveList.Add(res);
        }

        //添加可重复利用资源
        public void AddCanCircleUseResource(string name, GameObject res)
        {
            // Outside caching scenes the object is neither pooled nor destroyed here.
            if (!CanCacheResource())
            {
                return;
            }
            if (res == null)
            {
                return;
            }
            if (mCanCircleUseResource.ContainsKey(name))
            {
                mCanCircleUseResource[name].Enqueue(res);
            }
            else
            {
                // The first object under a new name creates its queue; later objects with the same
                // name join it in arrival order.
                Queue<GameObject> q = new Queue<GameObject>(16);
                q.Enqueue(res);
                mCanCircleUseResource.Add(name, q);
            }
        }

        /// <summary>
        /// Dequeues, so each returned object leaves the pool and has to come back through
        /// AddPendingRetrieveResource or AddCanCircleUseResource to be reused. Returns null for an
        /// unknown name or an empty queue.
        /// </summary>
        public GameObject GetCanCircleUseResource(string name)
        {
            if (!mCanCircleUseResource.ContainsKey(name)
                || mCanCircleUseResource[name].Count == 0)
            {
                return null;
            }
            return mCanCircleUseResource[name].Dequeue();
        }

        public Material GetMaterialCache(string materialName)
        {
            if (!mMaterialCache.ContainsKey(materialName))
            {
                return null;
            }

            return mMaterialCache[materialName];
        }

        public void AddMaterialCache(string materialName)
        {
            if (!CanCacheResource())
            {
                return;
            }
            // Skipping an existing key keeps the first loaded material and avoids Dictionary.Add
            // throwing on a duplicate.
            if (mMaterialCache.ContainsKey(materialName))
            {
                return;
            }
            // Whatever the load returns is stored, and because the key then exists, later calls
            // never load that name again.
            var m = Util.LoadResource<Material>(materialName);
            mMaterialCache.Add(materialName, m);
        }

        public GameObject GetSkillGameObjectCache(string skillGameObjectName)
        {
            if (!mSkillGameObjectCache.ContainsKey(skillGameObjectName))
            {
                return null;
            }

            return mSkillGameObjectCache[skillGameObjectName];
        }

        public void AddSkillGameObjectCache(string skillGameObjectName)
        {
            if (!CanCacheResource())
            {
                return;
            }
            if (mSkillGameObjectCache.ContainsKey(skillGameObjectName))
            {
                return;
            }
            // Follows the same pattern as AddMaterialCache: each name is loaded once, and every
            // GetSkillGameObjectCache caller receives that same stored prefab.
            GameObject o = Util.LoadResource<GameObject>(skillGameObjectName);
            mSkillGameObjectCache.Add(skillGameObjectName, o);
        }

        public void AddAudioClipCache(string audioClipName)
        {
            if (!CanCacheResource())
            {
                return;
            }
            // An empty name or "-1" is skipped, and GetAudioClipCache returns null for the same
            // two values.
            if(audioClipName.Length == 0||audioClipName == "-1")
            {
                return;
            }
            if (mAudioClipCache.ContainsKey(audioClipName))
            {
                return;
            }

            // The "Sounds/" folder prefix is added only for the load and is left out of the key.
            AudioClip clip = ResourceLoader.LoadResource<AudioClip>("Sounds/" + audioClipName, null);

            mAudioClipCache.Add(audioClipName, clip);
        }

        public AudioClip GetAudioClipCache(string audioClipName)
        {
            if (audioClipName.Length == 0||audioClipName == "-1")
            {
                return null;
            }
            if (!mAudioClipCache.ContainsKey(audioClipName))
            {
                return null;
            }
            return mAudioClipCache[audioClipName];
        }

        /// <summary>
        /// Runs once when the component starts. Outside caching scenes it returns before loading
        /// anything, so the effects cache also stays empty.
        /// </summary>
        private void Start()
        {
            if (!CanCacheResource())
            {
                return;
            }
            //构建材质缓存

            AddMaterialCache("Materials/UIBright"); //部分美术资源太差，增加打击感
            AddMaterialCache("Materials/j_z_zhuoshao");
            AddMaterialCache("Materials/j_z_bingdong");
            AddMaterialCache("Materials/j_z_shihua");

            //资源缓存
            AddAudioClipCache("snd_button_click");

            // Must run against an empty mEffects, because AddEffects uses Dictionary.Add, which
            // throws on a key that already exists.
            AddEffects();
        }

        private void Update()
        {
            CheckRetrieve();
        }

        /// <summary>
        /// Removes at most one entry per frame, since the loop breaks after any removal; this also
        /// keeps the index valid after RemoveAt. With two expired entries, the first is handled
        /// this frame and the second, now at index 0, on the next frame.
        /// </summary>
        private void CheckRetrieve()
        {
            for (int i = 0; i < mPendingRetrieveList.Count; ++i)
            {
                ResourceRetrievePending pending = mPendingRetrieveList[i];
                // Unity's null check is also true for a destroyed GameObject, so entries whose
                // object was destroyed elsewhere are discarded without recycling.
                if (pending.ResourceGameObject == null)
                {
                    mPendingRetrieveList.RemoveAt(i);
                    break;
                }    
                // Compared against Time.time, so the values are in seconds. An entry begun at 10.0
                // with Duration 2.5 is handled on the first frame at or after 12.5.
                if (Time.time - mPendingRetrieveList[i].BeginPendingTime >= mPendingRetrieveList[i].Duration)
                {
                    switch (mPendingRetrieveList[i].ResourceType)
                    {
                        // NONE and ONE_TIME_USE entries are only removed from the list; their
                        // objects are left as they are.
                        case CacheResourceType.NONE:
                            break;
                        case CacheResourceType.ONE_TIME_USE:
                            break;
                        case CacheResourceType.CIRCLE_USE:
                            // Deactivated before pooling so a pooled object stays hidden until a
                            // caller takes it out. Outside caching scenes AddCanCircleUseResource
                            // refuses it, and the object is only deactivated.
                            pending.ResourceGameObject.SetActive(false);
                            AddCanCircleUseResource(mPendingRetrieveList[i].Name, mPendingRetrieveList[i].ResourceGameObject);
                            break;
                    }
                        
                    mPendingRetrieveList.RemoveAt(i);
                    break;
                }
            }
        }

        public GameObject GetEffectsCache(string effectName)
        {
            if (!mEffects.ContainsKey(effectName))
            {
                return null;
            }

            return mEffects[effectName];
        }

        public void AddEffectsCache(string effectName, GameObject effect)
        {
            if (!CanCacheResource())
            {
                return;
            }
            // The first effect stored under a name is kept; later ones with the same name are
            // ignored.
            if (mEffects.ContainsKey(effectName))
            {
                return;
            }
            mEffects.Add(effectName, effect);
        }

        /// <summary>
        /// Only empties the collections; unlike ClearCacheResByKingDefsence it destroys no pooled
        /// or pending objects.
        /// </summary>
        protected override void OnSingletonDestroy()
        {
            mAudioClipCache.Clear();
            mSkillGameObjectCache.Clear();
            mMaterialCache.Clear();
            mEffects.Clear();
            mCanCircleUseResource.Clear();
            mPendingRetrieveList.Clear();
        }

        /// <summary>
        /// 王城防守结束后调用
        /// </summary>
        public void ClearCacheResByKingDefsence()
        {
            // Pooled instances and pending objects are destroyed before their collections are
            // emptied, so no recycled instance outlives the clear. The material and audio caches
            // are kept.
            foreach (var item in mCanCircleUseResource)
            {
                if (item.Value != null)
                {
                    foreach (var temp in item.Value)
                    {
                        if (temp != null)
                        {
                            GameObject.Destroy(temp);
                        }
                    }
                }
            }
            mCanCircleUseResource.Clear();
            foreach (var temp in mPendingRetrieveList)
            {
                if (temp.ResourceGameObject != null)
                {
                    GameObject.Destroy(temp.ResourceGameObject);
                }
            }
            mPendingRetrieveList.Clear();            
            mSkillGameObjectCache.Clear();
            // mEffects is cleared right before AddEffects so its Dictionary.Add calls do not hit
            // existing keys. AddEffects does not check CanCacheResource, so the effects are
            // reloaded in any scene.
            mEffects.Clear();
            AddEffects();
        }

        protected override void OnSingletonAwake()
        {
        }

        /// <summary>
        /// Each effect prefab is stored under the same string used to load it, so GetEffectsCache
        /// takes the full load path as its key.
        /// </summary>
        private void AddEffects()
        {
            var go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/sk_speedup", null);
            mEffects.Add("Prefab/Effects/sk_speedup", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/sk_shield", null);
            mEffects.Add("Prefab/Effects/sk_shield", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/sk_cobweb", null);
            mEffects.Add("Prefab/Effects/sk_cobweb", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/sk_sleep", null);
            mEffects.Add("Prefab/Effects/sk_sleep", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/sk_roots", null);
            mEffects.Add("Prefab/Effects/sk_roots", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/effect_bingdong_", null);
            mEffects.Add("Prefab/Effects/effect_bingdong_", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/effect_bingdong_base", null);
            mEffects.Add("Prefab/Effects/effect_bingdong_base", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/effect_bingdong_building01", null);
            mEffects.Add("Prefab/Effects/effect_bingdong_building01", go);

            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/effect_bingdong_building02", null);
            mEffects.Add("Prefab/Effects/effect_bingdong_building02", go);
            go = ResourceLoader.LoadResource<GameObject>("Prefab/Effects/effect_bingdong_tower", null);
            mEffects.Add("Prefab/Effects/effect_bingdong_tower", go);
            go = ResourceLoader.LoadResource<GameObject>("effects_ui_click_2", null);
            mEffects.Add("effects_ui_click_2", go);
        }

    }
