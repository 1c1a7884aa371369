/*
 * Keeps pools of resource instances keyed by type, bundle and name, so callers can take and return
 * objects instead of loading and destroying them. Reserve fills a key's list through AddPoolItem,
 * which loads through ResourceManager, caches the asset there, instantiates GameObjects,
 * deactivates them and parents them under Main.Inst.Pool. GetResObj hands out an unused item or
 * falls back to a fresh load; PushBack parks a pooled object or destroys one the pool does not
 * hold. ClearPool and CleanReserve destroy pooled GameObjects and release the ResourceManager side
 * too.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Cool
{
    public class PoolManager
    {
        /// <summary>
        /// The order must match resTypeName, which is indexed by the enum's integer value. RES_MAX
        /// has no entry there and is not a valid type for those lookups.
        /// </summary>
        public enum eRES_TYPE
        {
            RES_TABLE = 0,
            RES_ACTOR,
            RES_EFFECT,
            RES_SCENE,
            RES_ITEM,
            RES_UI,
            RES_TEXTURE,
            RES_AUDIO,
            RES_ATLAS,
            RES_SHADER,
            RES_MATERIAL,
            RES_MAX,
        };

        public class PoolItem
        {
            public Object resObj = null;
            public string resName;
            public eRES_TYPE resType;
            /// <summary>
            /// Set to true by GetResObj when the object is handed out; PushBack sets it back to
            /// false.
            /// </summary>
            public bool isUsed = false;
        }

        /// <summary>
        /// The key comes from GenerateKey. Each list holds every instance created for that
        /// resource, whether in use or not.
        /// </summary>
        protected Dictionary<string, List<PoolItem>> mPools = new Dictionary<string, List<PoolItem>>();

        protected string[] resTypeName = { "ConfigData", "Actor", "Effect", "Scene", "Item", "UI", "Texture", "Audio", "Atlas", "Shader", "Material" };

        public string GetResName(eRES_TYPE resType)
        {
            return resTypeName[(int)resType];
        }

        protected static PoolManager __innerPool = null;

        // 单实例模式
        protected PoolManager()
        {
        }
        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static PoolManager Instance()
        {
            if (__innerPool == null)
            {
                __innerPool = new PoolManager();
            }
            return __innerPool;
        }

        public void ClearPool()
        {
            foreach (var kv in mPools)
            {
                List<PoolItem> items = kv.Value;
                for (int i = 0; i < items.Count; ++i)
                {
                    // Only GameObject entries are destroyed here. Other assets are dropped from
                    // the pool without being destroyed.
                    if (items[i].resObj as GameObject)
                    {
                        Object.Destroy(items[i].resObj);
                        items[i].resObj = null;
                    }
                }
            }

            mPools.Clear();

            ResourceManager.Instance.Clear();
        }

        public void Reserve(string bundleName, string resName, eRES_TYPE resType, int count)
        {
            // 增量创建
            List<PoolItem> items = ContainsRes(bundleName, resName, resType);
            if (items != null)
            {
                // Only the shortfall is created. Example: count 5 with 3 already pooled creates 2.
                // With 7 pooled the loop does not run, and nothing is removed.
                count -= items.Count;
            }
            for (; count > 0; --count)
            {
                PoolItem item = AddPoolItem(bundleName, resName, resType);
                if (item == null)
                {
                    // Stops at the first failed load, so a missing resource leaves fewer items
                    // than requested.
                    return;
                }
            }
        }

        public void CleanReserve(string bundleName, string resName, eRES_TYPE resType)
        {
            string key = GenerateKey(bundleName, resName, resType);
            if (mPools.ContainsKey(key))
            {
                // Destroys every object pooled under this key, including ones currently handed
                // out, then releases the resource in ResourceManager.
                mPools[key].ForEach((obj) => { if (obj != null && obj.resObj) { Object.Destroy(obj.resObj); obj.resObj = null; } });
                mPools.Remove(key);
                ResourceManager.Instance.ReleaseRes(resTypeName[(int)resType], bundleName, resName);
            }
        }

        public Object GetResObj(string bundleName, string resName, eRES_TYPE resType)
        {
            // 先从池中拿，不到就拿默认路径的
            List<PoolItem> items = ContainsRes(bundleName, resName, resType);
            if (items != null)
            {
                for (int i = 0; i < items.Count; ++i)
                {
                    if (!items[i].isUsed)
                    {
                        items[i].isUsed = true;
                        SetObjectActive(items[i].resObj, true);
                        return items[i].resObj;
                    }
                }
            }

            // Fallback objects are loaded without caching and are not added to the pool, so
            // PushBack later destroys them instead of keeping them.
            Object objRes = LoadObjRes(bundleName, resName, resType);
            if (objRes == null)
            {
                return null;
            }
            return objRes;

        }

        // 返回到池子里
        public void PushBack(string bundleName, string resName, eRES_TYPE resType, Object resObj)
        {
            // Matched by reference among the key's items. An object that is not found, or whose
            // key has no list, is destroyed.
            List<PoolItem> items = ContainsRes(bundleName, resName, resType);
            if (items != null)
            {
                for (int i = 0; i < items.Count; ++i)
                {
                    if (items[i].resObj == resObj)
                    {
                        ResetPoolItem(resType, resObj);
                        // Reparents and deactivates the object so it is in the same state
                        // AddPoolItem leaves new items in.
                        SetPoolParent(resObj as GameObject);
                        SetObjectActive(items[i].resObj, false);
                        items[i].isUsed = false;
                        return;
                    }
                }
            }
            Object.Destroy(resObj);
        }

        /// <summary>
        /// Counts every pooled item, used or free.
        /// </summary>
        public int GetPoolObjectCount()
        {
            int count = 0;
            foreach (var kv in mPools)
            {
                List<PoolItem> items = kv.Value;
                for (int i = 0; i < items.Count; ++i)
                {
                    ++count;
                }
            }
            return count;
        }

        protected List<PoolItem> ContainsRes(string bundleName, string resName, eRES_TYPE resType)
        {
            string key = GenerateKey(bundleName, resName, resType);
            if (mPools.ContainsKey(key))
            {
                return mPools[key];
            }
            return null;
        }

        protected string GenerateKey(string bundleName, string resName, eRES_TYPE resType)
        {
            // Example: RES_EFFECT, "fx", "hit" gives "RES_EFFECT:fx/hit", because the enum is
            // formatted by its name.
            return string.Format("{0}:{1}/{2}", resType, bundleName, resName);
        }

        protected List<PoolItem> GenerateList(string bundleName, string resName, eRES_TYPE resType)
        {
            List<PoolItem> items = new List<PoolItem>();
            string key = GenerateKey(bundleName, resName, resType);
            // Replaces any list already stored under the key, so it is only called after
            // ContainsRes has found none.
            mPools[key] = items;
            return items;
        }

        protected PoolItem AddPoolItem(string bundleName, string resName, eRES_TYPE resType)
        {
            // Pooled loads pass bCache as true, so the source asset is also handed to
            // ResourceManager.CacheInManager.
            Object resObj = LoadObjRes(bundleName, resName, resType, true);
            if (resObj == null)
            {
                return null;
            }

            InitPoolItem(resType, resObj);
            SetObjectActive(resObj, false);
            SetPoolParent(resObj as GameObject);

            PoolItem item = new PoolItem();
            item.resObj = resObj;
            item.resName = resName;
            item.resType = resType;
            item.isUsed = false;

            List<PoolItem> items = ContainsRes(bundleName, resName, resType);
            if (items == null)
            {
                items = GenerateList(bundleName, resName, resType);
            }
            items.Add(item);
            return item;
        }

        protected void SetObjectActive(Object obj, bool isActive)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.SetActive(isActive);
            }
        }

        protected Object LoadObjRes(string bundleName, string resName, eRES_TYPE resType, bool bCache = false)
        {
            Object unityObj = null;

            // Only the empty string is rejected here; a null name still reaches
            // ResourceManager.Load.
            if (resName == string.Empty)
            {
                return null;
            }

            unityObj = ResourceManager.Instance.Load(resTypeName[(int)resType], bundleName, resName);

            if (bCache)
            {
                ResourceManager.Instance.CacheInManager(resTypeName[(int)resType],bundleName, resName, unityObj);
            }

            // GameObjects are instantiated so each caller gets its own copy. Other asset types are
            // returned as the shared loaded object.
            if (unityObj as GameObject)
            {
                return Object.Instantiate(unityObj);
            }
            if (unityObj != null)
            {
                return unityObj;
            }
            return null;
        }

        // 初始化对象池中对象的一些属性 
        private void InitPoolItem(eRES_TYPE resType, Object obj)
        {
            if (obj == null)
            {
                return;
            }

            // Pooled audio objects get playOnAwake turned off so they do not play when activated.
            // Only the root object's AudioSource is checked.
            if (resType == eRES_TYPE.RES_AUDIO)
            {
                GameObject dumpObj = obj as GameObject;
                if (dumpObj)
                {
                    AudioSource audio = dumpObj.GetComponent<AudioSource>();
                    if (audio)
                    {
                        audio.playOnAwake = false;
                    }
                }
            }
        }

        // 刷新对象池中已经被复用的对象的属性，还原为资源的初始状态
        private void ResetPoolItem(eRES_TYPE resType, Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (resType == eRES_TYPE.RES_EFFECT)
            {
                GameObject dumpObj = obj as GameObject;
                if (dumpObj)
                {
                    // 清除拖尾效果
                    TrailRenderer[] trails = dumpObj.GetComponentsInChildren<TrailRenderer>();
                    // Clearing trails stops a reused effect from drawing a trail from where it was
                    // last used.
                    for (int j = 0; j < trails.Length; j++)
                    {
                        if (trails[j] == null)
                        {
                            continue;
                        }
                        trails[j].Clear();
                    }

                    ParticleSystem[] particles = dumpObj.GetComponentsInChildren<ParticleSystem>();
                    for (int g = 0; g < particles.Length; g++)
                    {
                        if (particles[g] == null)
                        {
                            continue;
                        }
                    }
                }
            }

        }

        // 将origin置为 Main.Inst.pool
        private void SetPoolParent(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            // Local position and rotation are saved and restored because assigning
            // transform.parent keeps the world pose, which would otherwise change the local
            // values.
            Vector3 localPosition = go.transform.localPosition;
            Quaternion localRotation = go.transform.localRotation;

            go.transform.parent = Main.Inst.Pool.transform;

            go.transform.localPosition = localPosition;
            go.transform.localRotation = localRotation;
        }
    }
}
