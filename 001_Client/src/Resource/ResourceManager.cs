/*
 * Loads Unity assets either from Resources or from AssetBundles, chosen by eType, and remembers
 * what it loaded so a repeat request returns the same object. Loaded objects are tracked by weak
 * references keyed 'type/bundle/name', with each bundle's names recorded in mAssetBundleMap, while
 * m_PreCacheObjects holds strong references that keep chosen assets alive. Bundles in
 * mSharedBundle stay open until ClearShareBundle or Clear unloads them; bundles opened by
 * LoadObjFromBundle are unloaded as soon as the asset is taken out. Batches are built between
 * BeginLoadAsync and EndLoadAsync for ResourceLoadHelper, and single async requests finish through
 * a callback.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;
using LitJson;
using System.Text;
using WeakReference = System.WeakReference;
/// <summary>
/// 1.Resources出来的不需要自动释放 弱引用
/// 2.Assetbundle 强引用 自动释放 （单个bundle生成的所有资源同时销毁）
/// </summary>
namespace Cool
{
    public class ResourceManager
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance.
        /// </summary>
        protected static ResourceManager inst = null;
        /// <summary>
        /// Used by every Resources-mode Load call; Length is reset to 0 before each path is built,
        /// and the text is read out with ToString before another call can reuse the builder.
        /// </summary>
        private static StringBuilder s_pathBuilder = new StringBuilder();
        /// <summary>
        /// Keys are 'type/bundle/name', or 'type/name' for flat Resources paths; values are weak,
        /// so an entry can outlive its asset and must be checked with IsAlive before use.
        /// </summary>
        public Dictionary<string, WeakReference> m_dicObjects = new Dictionary<string, WeakReference>();//所有加载过的资源
        /// <summary>
        /// Maps resType to bundleName to the names registered from that bundle;
        /// IsResourceExistInManager drops names whose objects died, and ClearShareBundle walks the
        /// list to forget every entry of a bundle.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<string>>> mAssetBundleMap = new Dictionary<string, Dictionary<string, List<string>>>();//加载过的bundle(>) 注意这里只记录加载过的资源,未加载过的资源上面的m_dicObjects不会有记录

        /// <summary>
        /// Keyed 'path:name' by LoadTexture and kept apart from m_dicObjects.
        /// </summary>
        public Dictionary<string, WeakReference> m_dicTextures = new Dictionary<string, WeakReference>();//加载过的texture

        public AssetBundle mTextures;// Texture通路

        public LOADTYPE eType;
        /// <summary>
        /// Open bundles by type and name, so more assets can be taken from them without reading the
        /// file again; scene bundles sit under the key 'scene'.
        /// </summary>
        public Dictionary<string, Dictionary<string, AssetBundle>> mSharedBundle = new Dictionary<string, Dictionary<string, AssetBundle>>();
        /// <summary>
        /// Batch built between BeginLoadAsync and EndLoadAsync, keyed 'type/bundle' so each bundle
        /// appears once with all its requested names.
        /// </summary>
        private Dictionary<string, AssetBundleInfo> m_dictAsynLoad = new Dictionary<string, AssetBundleInfo>();
        /// <summary>
        /// Null until LoadPreLoadConfig runs.
        /// </summary>
        private Dictionary<string, List<BundleNode>> m_preLoadBundleConfig;
        /// <summary>
        /// Strong references keyed like m_dicObjects; an asset held here cannot be collected, so
        /// its weak entry stays usable, and removing it lets the asset go.
        /// </summary>
        public Dictionary<string, Object> m_PreCacheObjects = new Dictionary<string, Object>();
        public ResourceManager() { }


        /// <summary>
        /// Types stored in a file named by one name instead of 'type/bundle.asset'. The type is
        /// lower-cased first, so 'Audio' and 'AUDIO' both return true.
        /// </summary>
        public static bool IsSingleAssets(string resType)
        {
            resType = resType.ToLower();

            if (resType.CompareTo("audio") == 0 ||
                resType.CompareTo("effect") == 0 ||
                resType.CompareTo("configdata") == 0||
                resType.CompareTo("item")==0||
                resType.CompareTo("material")==0||
                resType.CompareTo("texture")==0)
                return true;
            return false;
        }
        /// <summary>
        /// Types whose freshly loaded objects are also put into m_PreCacheObjects, so they survive
        /// after callers drop them.
        /// </summary>
        public static bool IsCacheAsset(string resType)
        {
            resType = resType.ToLower();
            if (resType.CompareTo("audio") == 0 ||
                resType.CompareTo("effect") == 0 ||
                resType.CompareTo("item") == 0 ||
                resType.CompareTo("texture") == 0 ||
                resType.CompareTo("actor") == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Types that Load sends through LoadObjFromShareBundle in AssetBundle mode, which keeps
        /// their bundle open in mSharedBundle.
        /// </summary>
        public static bool IsCommonAssets(string resType)
        {
            resType = resType.ToLower();
            if (resType.CompareTo("audio") == 0 ||
                resType.CompareTo("effect") == 0 ||
                resType.CompareTo("item") == 0||
                resType.CompareTo("material") == 0 ||
                resType.CompareTo("configdata") == 0)
            {
                return true;
            }
            return false;
        }
        public static ResourceManager Instance
        {
            get
            {
                if (null == inst)
                {
                    inst = new ResourceManager();
                }
                return inst;
            }
        }

        /// <summary>
        /// Must run before GetPreLoadBundles; the JSON maps a load-type name to its list of bundle
        /// nodes.
        /// </summary>
        public void LoadPreLoadConfig()
        {
            string json_content = FileUtility.ReadTextFromStreamingAssetPath("preload.json");
           m_preLoadBundleConfig = JsonMapper.ToObject<Dictionary<string, List<BundleNode>>>(json_content);
        }
        /// <summary>
        /// Returns null and logs when the config was never loaded or has no entry for loadType, so
        /// callers must check for null.
        /// </summary>
        public List<BundleNode> GetPreLoadBundles(string loadType)
        {
            if (null == m_preLoadBundleConfig || m_preLoadBundleConfig.ContainsKey(loadType) == false)
            {
                UnityEngine.Debug.LogErrorFormat("PreLoadBundle LoadType {0} is not exist!", loadType);
                return null;
            }
            return m_preLoadBundleConfig[loadType];
        }
        //使用此接口 外部不允许再进行Instantiate
        public Object Load(string resType, string bundleName, string resName)
        {
            //ugui中大量操作均使用临时资源加载和Instantiate,此处出来的资源将无法保证引用唯一性,需要修复
            if (eType == LOADTYPE.LT_RESOURCE)
            {
                // In Resources mode the type strings are matched case-sensitively, so 'actor'
                // falls to the error branch. Actor and UI keep the bundle as a folder:
                // ('Actor','Hero01','Body') gives 'Actor/Hero01/Body'.
                if (resType.CompareTo("Actor") == 0 || resType.CompareTo("UI") == 0 )
                {
                    s_pathBuilder.Length = 0;
                    s_pathBuilder.AppendFormat("{0}/{1}/{2}", resType,bundleName,resName);
                }
                else if(resType.CompareTo("Audio") == 0 ||
                        resType.CompareTo("Effect") == 0 ||
                        resType.CompareTo("ConfigData") == 0 ||
                        resType.CompareTo("Item") == 0 ||
                        resType.CompareTo("Shader") == 0 ||
                        resType.CompareTo("Material") == 0)
                {
                    // These types ignore bundleName: ('Audio','any','Hit') loads 'Audio/Hit'.
                    s_pathBuilder.Length = 0;
                    s_pathBuilder.AppendFormat("{0}/{1}", resType, resName);
                }
                else if(resType.CompareTo("Texture")==0)
                {
                    // Texture and Atlas skip the builder and use typed loads at
                    // 'type/bundle/name'.
                    return LoadObjFromResources<Texture2D>(resType, bundleName, resName);
                }
                else if (resType.CompareTo("Atlas") == 0)
                {
                    return LoadObjFromResources<Sprite>(resType, bundleName, resName);
                }
                else
                {
                    Global.Log.Error("Wrong resType :{0}", resType);
                    return null;
                }

                // A cached entry is reused only while its target is alive; a dead one is removed
                // first so the Add below does not meet an existing key.
                string pathKey = s_pathBuilder.ToString();
                if (m_dicObjects.ContainsKey(pathKey))
                {
                    WeakReference wr = m_dicObjects[pathKey];
                    Object obj = wr.Target as Object;
                    if (obj != null && wr.IsAlive)
                    {
                        return obj;
                    }
                    m_dicObjects.Remove(pathKey);
                }
                Object objRes = Resources.Load(pathKey);
                if (objRes != null)
                {
                    // The weak reference tracks resurrection; nothing here holds the asset
                    // strongly.
                    m_dicObjects.Add(pathKey, new WeakReference(objRes, true));
                }
                return objRes;
            }
            else
            {
                // In bundle mode every part is lower-cased, so ('Actor','Hero01','Body') becomes
                // key 'actor/hero01/body' and, if not yet loaded, file 'actor/hero01.asset'.
                bundleName = bundleName.ToLower();
                resType = resType.ToLower();
                resName = resName.ToLower();
                if (resType.CompareTo("texture") == 0)
                {
                    return LoadObjFromShareBundle<Texture2D>(resType, bundleName, resName, true);
                }
                if(resType.CompareTo("atlas")==0)
                {
                    return LoadObjFromShareBundle<Sprite>(resType, bundleName, resName, true);
                }
                // Common types keep their bundle open; only those that IsCacheAsset also lists get
                // a strong hold.
                if (IsCommonAssets(resType))
                {
                    return LoadObjFromShareBundle<Object>(resType, bundleName, resName, IsCacheAsset(resType));
                }
                
                // IsResourceExistInManager returns an Object, which Unity turns into false when
                // null or destroyed, and it already removes dead entries, so the branch below
                // mostly sees live objects.
                string pathKey = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
                //资源以及加载 
                if (IsResourceExistInManager(resType, bundleName, resName) && m_dicObjects.ContainsKey(pathKey))
                {
                    WeakReference wr = m_dicObjects[pathKey];
                    Object obj = wr.Target as Object;
                    if (obj != null && wr.IsAlive)
                    {
                        return obj;
                    }
                    Global.Log.Warning("Find res over time" + resName);
                    m_dicObjects.Remove(pathKey);
                }
                // Reached when no live object is registered under the key.
                return LoadObjFromBundle(resType, bundleName, resName);
            }
        }
        public bool IsShareBundleExist(string resType, string bundleName)
        {
            if (!mSharedBundle.ContainsKey(resType))
            {
                return false;
            }
            if (!mSharedBundle[resType].ContainsKey(bundleName))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns null instead of throwing when either level of the map is missing.
        /// </summary>
        public AssetBundle GetShareBundle(string resType, string bundleName)
        {
            if (!mSharedBundle.ContainsKey(resType))
            {
                return null;
            }
            if (!mSharedBundle[resType].ContainsKey(bundleName))
            {
                return null;
            }
            return mSharedBundle[resType][bundleName];
        }
        /// <summary>
        /// The first bundle registered for a type and name is kept; a later call for the same pair
        /// leaves the map unchanged.
        /// </summary>
        public void AddShareBundle(string resType, string bundleName, AssetBundle bundle)
        {
            if (!mSharedBundle.ContainsKey(resType))
            {
                mSharedBundle.Add(resType, new Dictionary<string, AssetBundle>());
            }
            if (!mSharedBundle[resType].ContainsKey(bundleName))
            {
                mSharedBundle[resType].Add(bundleName, bundle);
            }
        }

        /// <summary>
        /// Loads one asset only when its name is not yet listed for that bundle in mAssetBundleMap;
        /// if it is listed, nothing is loaded and null is returned.
        /// </summary>
        public Object LoadObjFromBundle(string resType, string bundleName, string resName)
        {
            string bundleFileName = string.Format("{0}/{1}.asset", resType, bundleName);
            if (mAssetBundleMap.ContainsKey(resType) == false ||
                mAssetBundleMap[resType].ContainsKey(bundleName) == false ||
                mAssetBundleMap[resType][bundleName].Contains(resName) == false)
            {
                // An already open shared bundle is used directly and stays open.
                if (mSharedBundle.ContainsKey(resType) && mSharedBundle[resType].ContainsKey(bundleName))
                {
                    Dictionary<string, AssetBundle> bundleObjDict = mSharedBundle[resType];
                    Object sharedObj = bundleObjDict[bundleName].LoadAsset<Object>(resName);
                    RegisterInManager(resType, bundleName, resName, sharedObj);
                    return sharedObj;
                }
                // Single-asset types keep the whole type in one file here, e.g. type 'audio' reads
                // 'audio.asset' whatever the bundle name.
                if (IsSingleAssets(resType))
                {
                    bundleFileName = string.Format("{0}.asset", resType);
                }
                AssetBundle bundle = FileUtility.ReadBundleFromAssetsPath(bundleFileName);
                if (bundle == null)
                {
                    LogManager.Instance.LogError("无法找到bundle :" + bundleName);
                    return null;
                }
                Object objRet = bundle.LoadAsset(resName);
                if (null == objRet)
                {
                    // Unload(true) frees the bundle and everything taken from it, since no usable
                    // asset came out.
                    bundle.Unload(true);
                    bundle = null;
                    LogManager.Instance.LogError("无法在" + bundleName + "中找到" + resName);
                    return null;
                }
                //记录下来可重用的资源
                RegisterInManager(resType, bundleName, resName, objRet);
                // Cache types get a strong hold so the object outlives its weak entry.
                if (IsCacheAsset(resType))
                {
                    CacheInManager(resType, bundleName, resName, objRet);
                }
                //销毁bundle
                bundle.Unload(false);
                // Unload(false) above closes the bundle but leaves objRet usable; since the bundle
                // is not kept, another asset from it reopens the file.
                bundle = null;

                return objRet;
            }
            return null;
        }
        /// <summary>
        /// Starts a new batch; call the LoadAsync overloads after it and EndLoadAsync last.
        /// </summary>
        public void BeginLoadAsync()
        {
            m_dictAsynLoad.Clear();
        }
        /// <summary>
        /// Turns the enum into its type string through PoolManager and queues like the string
        /// overload.
        /// </summary>
        public void LoadAsync(PoolManager.eRES_TYPE resType,string bundleName, string resName)
        {
            LoadAsync(PoolManager.Instance().GetResName(resType), bundleName, resName);
        }
        /// <summary>
        /// Keys here are lower-cased, while the string overload uses its arguments as given, so
        /// mixing the two with different casing gives separate entries. A repeated bundle key is
        /// logged and the later info skipped.
        /// </summary>
        public void LoadAsync(List<AssetBundleInfo> preLoadList)
        {
            for (int i = 0; i < preLoadList.Count;i++ )
            {
                AssetBundleInfo info = preLoadList[i];
                string key = string.Format("{0}/{1}", info.resType.ToLower(), info.bundleName.ToLower());
                if (m_dictAsynLoad.ContainsKey(key))
                {
                    UnityEngine.Debug.LogErrorFormat("bundlePath {0}", key);
                    continue;
                }
                else
                {
                    m_dictAsynLoad.Add(key, info);
                }
            }
        }
        /// <summary>
        /// Adds each bundle once and appends each name; an empty resName queues the bundle without
        /// a name. The name list is not checked, so one name can be appended twice.
        /// </summary>
        public void LoadAsync(string resType, string bundleName,string resName)
        {
            string key = string.Format("{0}/{1}", resType, bundleName);
            if (!m_dictAsynLoad.ContainsKey(key))
            {
                AssetBundleInfo apiInfo = new AssetBundleInfo();
                apiInfo.bundle = null;
                apiInfo.bundleName = bundleName;
                apiInfo.resType = resType;
                apiInfo.resNames = new List<string>();
                if (resName.Length>0)
                {
                    apiInfo.resNames.Add(resName);
                }
                m_dictAsynLoad.Add(key, apiInfo);
            }
            else
            {
                if (resName.Length > 0)
                {
                    m_dictAsynLoad[key].resNames.Add(resName);
                }
            }
        }
        /// <summary>
        /// Passes the batch dictionary to ResourceLoadHelper.StartLoad.
        /// </summary>
        public void EndLoadAsync()
        {
             ResourceLoadHelper.Instance.StartLoad(m_dictAsynLoad);
        }

        /// <summary>
        /// Looks up 'type/bundle/name' in the weak cache, then loads from Resources at that same
        /// path, e.g. ('Atlas','Common','Btn') reads 'Atlas/Common/Btn'.
        /// </summary>
        T LoadObjFromResources<T>(string resType, string bundleName, string resName)where T:Object
        {
            T objRet = IsResourceExistInManager(resType, bundleName, resName) as T;
            if (objRet != null)
            {
                return objRet;
            }
            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            objRet = Resources.Load<T>(key);
            if (objRet != null)
            {
                m_dicObjects.Add(key, new WeakReference(objRet, true));
            }
            return objRet;
        }
        /// <summary>
        /// Returns a registered live object; otherwise loads from an open shared bundle, or opens
        /// the bundle file and keeps it in mSharedBundle so later assets from it skip the file
        /// read. canCache adds a strong hold.
        /// </summary>
        T LoadObjFromShareBundle<T>(string resType,string bundleName,string resName,bool canCache)where T:Object
        {
            T objRet = IsResourceExistInManager(resType, bundleName, resName) as T;
            if (objRet != null)
            {
                return objRet;
            }
            if (mSharedBundle.ContainsKey(resType) && mSharedBundle[resType].ContainsKey(bundleName))
            {
                Dictionary<string, AssetBundle> bundleObjDict = mSharedBundle[resType];
                objRet = bundleObjDict[bundleName].LoadAsset<T>(resName);
                RegisterInManager(resType, bundleName, resName, objRet);
                if(canCache)
                {
                    CacheInManager(resType, bundleName, resName, objRet);
                }
              
                return objRet;
            }
            else
            {
                // A listed name whose object had died was already dropped from the list by
                // IsResourceExistInManager above, so it reaches the file load again.
                if (mAssetBundleMap.ContainsKey(resType) == false ||
                    mAssetBundleMap[resType].ContainsKey(bundleName) == false ||
                    mAssetBundleMap[resType][bundleName].Contains(resName) == false)
                {
                    //加载Bundle
                    string bundleFileName = string.Format("{0}/{1}.asset", resType, bundleName);
                    // Single-asset types here name the file after bundleName alone, e.g.
                    // ('audio','bgm') reads 'bgm.asset'.
                    if (IsSingleAssets(resType))
                    {
                        bundleFileName = string.Format("{0}.asset", bundleName);
                    }
                    AssetBundle bundle = FileUtility.ReadBundleFromAssetsPath(bundleFileName);
                    if (bundle == null)
                    {
                        LogManager.Instance.LogError("无法找到bundle :" + bundleName);
                        return null;
                    }
                    objRet = bundle.LoadAsset<T>(resName);

                    if (null == (Object)objRet)
                    {
                        // Unload(true) releases the bundle just opened, since no asset was found
                        // in it.
                        bundle.Unload(true);
                        bundle = null;

                        LogManager.Instance.LogError("无法在" + bundleName + "中找到" + resName);
                        return null;
                    }
                    //记录下来可重用的资源
                    RegisterInManager(resType, bundleName, resName, objRet);
                    //记录下来 为了异步加载 一定要 加
                    if (mSharedBundle.ContainsKey(resType))
                    {
                        if (mSharedBundle[resType].ContainsKey(bundleName))
                        {
                            mSharedBundle[resType][bundleName] = bundle;
                        }
                        else
                        {
                            mSharedBundle[resType].Add(bundleName, bundle);
                        }
                    }
                    else
                    {
                        mSharedBundle.Add(resType, new Dictionary<string, AssetBundle>());
                        mSharedBundle[resType].Add(bundleName, bundle);
                    }
                    if (canCache)
                    {
                        CacheInManager(resType, bundleName, resName, objRet);
                    }
                    return objRet;
                }
                else
                {
                    return null;
                }
            }
            
        }
        /// <summary>
        /// Decodes a raw image file through a weak cache keyed 'path:name'; rootName is the file
        /// path and resName only shapes the key and the log text.
        /// </summary>
        Texture2D LoadTexture(string rootName, string resName)
        {
            string key = string.Format("{0}:{1}",rootName, resName);
            WeakReference cacheWeakRef = null;
            Texture2D wrResult = null;
            if (m_dicTextures.TryGetValue(key, out cacheWeakRef))
            {
                Texture2D texCache = cacheWeakRef.Target as Texture2D;
                if (texCache != null && cacheWeakRef.IsAlive)
                {
                    wrResult = texCache;
                }
                if (wrResult != null)
                {
                    return wrResult;
                }
                cacheWeakRef = null;
                m_dicTextures.Remove(key);
            }
            
            Texture2D resource = null;
            byte[] buff = FileUtility.ReadBytesFromAssetsPath(rootName);
            if (buff == null)
            {
                LogManager.Instance.LogError(string.Format("res is not exist:{0}", rootName));

                return null;
            }
            // LoadImage replaces the 4x4 size with the image's own width and height.
            Texture2D tex = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            if (tex != null)
            {
                tex.LoadImage(buff);
                // Apply(false, true) uploads without mipmaps and drops the CPU-side copy, so the
                // pixels can no longer be read or changed from script.
                tex.Apply(false, true);
                resource = tex;
                resource.name = rootName;
                if (resource == null)
                    LogManager.Instance.LogError(string.Format("res load failed:{0}", resName));
            }
            else
            {
                LogManager.Instance.LogError(string.Format("res create from AssetBundle failed:{0}", rootName));
            }
           
            // cacheWeakRef is null whenever the key was absent or its dead entry was removed
            // above, so this Add does not collide.
            if (cacheWeakRef == null)
            {
                m_dicTextures.Add(key, new WeakReference(resource, true));
            }
            if (resource == null)
                LogManager.Instance.LogError(string.Format("res load failed:{0}", resName));
            return resource;
        }
        /// <summary>
        /// Opens the scene's bundle and keeps it under 'scene' in mSharedBundle; returns true at
        /// once if it is already open and false if the file cannot be read.
        /// </summary>
        public bool LoadScene(string sceneName)
        {
            if (mSharedBundle.ContainsKey("scene") && mSharedBundle["scene"].ContainsKey(sceneName))
            {
                return true;
            }
            string sceneAssetFile = "scene/"+sceneName+".asset";
            AssetBundle bundle = FileUtility.ReadBundleFromAssetsPath(sceneAssetFile);
            if (bundle == null)
            {
                LogManager.Instance.LogError("Scene file is damaged:" + sceneName);
                return false;
            }
            bundle.name = sceneName;
            if(!mSharedBundle.ContainsKey("scene"))
            {
                mSharedBundle.Add("scene", new Dictionary<string, AssetBundle>());
            }
            mSharedBundle["scene"].Add(sceneName, bundle);
            return true;
        }
        /// <summary>
        /// Removes the scene bundle from mSharedBundle and unloads it with Unload(false) through
        /// ClearShareBundle.
        /// </summary>
        public void UnLoadScene(string sceneName)
        {
            ClearShareBundle("scene", sceneName);
        }
        /// <summary>
        /// 'Texture', matched case-sensitively, loads at once through LoadTexture with bundleName
        /// as the file path, and the callback runs before return. Other types call back at once
        /// when a live object is registered; otherwise a one-bundle request goes to
        /// ResourceLoadHelper.LoadResourceAsync with the callback.
        /// </summary>
        public void LoadAsync(string resType, string bundleName, string resName, LoadCallback cb)
        {
            if (resType.CompareTo("Texture") == 0)
            {
                Object tex = LoadTexture(bundleName, resName);
                if (cb != null)
                {
                    cb(tex);
                }
                return;
            }
            Object obj = IsResourceExistInManager(resType, bundleName, resName);
            // Unity's bool conversion treats null and destroyed objects as false.
            if (obj)
            {
                if (cb != null)
                {
                    cb(obj);
                }
                return;
            }
            AssetBundleInfo apiInfo = new AssetBundleInfo();
            apiInfo.bundleName = bundleName;
            apiInfo.resNames = new List<string>();
            if (resName.Length > 0)
            {
                apiInfo.resNames.Add(resName);
            }
            apiInfo.resType = resType;
            apiInfo.bundle = null;
            
            ResourceLoadHelper.Instance.LoadResourceAsync(apiInfo, cb);
        }
        /// <summary>
        /// True once any name was registered for the bundle, even if its name list has since become
        /// empty.
        /// </summary>
        public bool IsAssetBundleExistInManager(string resType, string bundleName)
        {
            if (mAssetBundleMap.ContainsKey(resType) == false)
            {
                return false;
            }
            Dictionary<string, List<string>> mapBundle = mAssetBundleMap[resType];
            return mapBundle.ContainsKey(bundleName);
        }
        /// <summary>
        /// Besides the lookup, this prunes: a dead entry is removed from m_dicObjects and its name
        /// from mAssetBundleMap, so the next request loads it from the bundle again.
        /// </summary>
        public Object IsResourceExistInManager(string resType, string bundleName, string resName)
        {
            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            if (m_dicObjects.ContainsKey(key))
            {
                WeakReference wr = m_dicObjects[key];
                Object obj = wr.Target as Object;
                if (obj != null && wr.IsAlive)
                {
                    return obj;
                }
                Global.Log.WriteLine("Find res over time" + resName);
                m_dicObjects.Remove(key);
                if (mAssetBundleMap.ContainsKey(resType) && mAssetBundleMap[resType].ContainsKey(bundleName))
                {
                    mAssetBundleMap[resType][bundleName].Remove(resName);
                }
            }
            return null;
        }
        /// <summary>
        /// Returns false and keeps the old entry when a live object is already registered under the
        /// key; a dead entry is replaced. This weak reference does not track resurrection, unlike
        /// the Resources-mode entries.
        /// </summary>
        public bool RegisterInManager(string resType, string bundleName, string resName, Object objRes)
        {
            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            if (m_dicObjects.ContainsKey(key))
            {
                WeakReference wr = m_dicObjects[key];
                Object obj = wr.Target as Object;
                if (obj != null && wr.IsAlive)
                {
                    Global.Log.Error("Find res in dict:" + resName);
                    return false;
                }
                Global.Log.Error("Find res over time" + resName);
                m_dicObjects.Remove(key);
            }
            m_dicObjects.Add(key, new WeakReference(objRes));
            if (mAssetBundleMap.ContainsKey(resType) == false)
            {
                mAssetBundleMap.Add(resType, new Dictionary<string, List<string>>());
            }
            Dictionary<string, List<string>> bundleDic = mAssetBundleMap[resType];
            if(bundleDic.ContainsKey(bundleName)==false)
            {
                bundleDic.Add(bundleName, new List<string>());
            }
            if (bundleDic[bundleName].Contains(resName) == false)
            {
                bundleDic[bundleName].Add(resName);
            }
            return true;
        }
        /// <summary>
        /// The first object cached under a key wins; later calls leave it in place.
        /// </summary>
        public void CacheInManager(string resType, string bundleName, string resName,Object objRes)
        {
            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            if (m_PreCacheObjects.ContainsKey(key))
            {
                return;
            }
            m_PreCacheObjects.Add(key, objRes);
        }
        /// <summary>
        /// Preloads an asset through the callback LoadAsync and holds it strongly once it arrives.
        /// </summary>
        public void CacheRes(string resType,string bundleName,string resName)
        {
            string strResKey = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            if (m_PreCacheObjects.ContainsKey(strResKey))
            {
                return;
            }
            LoadCallback cb = (Object objRes) =>
                {
                    // Checked again because the callback can run later, after another path has
                    // cached the same key, and Add would throw on a duplicate.
                    if (m_PreCacheObjects.ContainsKey(strResKey))
                    {
                        return;
                    }
                    if (objRes != null)
                    {
                        m_PreCacheObjects.Add(strResKey, objRes);
                    }
                    return;
                };
            LoadAsync(resType, bundleName, resName, cb);
        }
        /// <summary>
        /// Drops only the strong hold; the weak entry and any open bundle stay.
        /// </summary>
        public void ReleaseCacheRes(string resType, string bundleName, string resName)
        {
            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resName);
            if (m_PreCacheObjects.ContainsKey(key))
            {
                m_PreCacheObjects.Remove(key);
            }
        }
        /// <summary>
        /// Forgets one asset: the first matching name in its bundle list, its strong hold and its
        /// weak entry. The bundle itself stays open.
        /// </summary>
        public void ReleaseRes(string resType, string bundleName, string resName)
        {
            if (mAssetBundleMap.ContainsKey(resType))
            {
                Dictionary<string, List<string>> bundleDic = mAssetBundleMap[resType];
                if(bundleDic.ContainsKey(bundleName))
                {
                    List<string> resList = bundleDic[bundleName];
                    for (int i = 0; i < resList.Count;i++)
                    {
                        if(resList[i].CompareTo(resName) == 0)
                        {
                            ReleaseCacheRes(resType, bundleName, resList[i]);
                            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resList[i]);
                            if (m_dicObjects.ContainsKey(key))
                            {
                                m_dicObjects.Remove(key);
                            }
                            // The break right after RemoveAt keeps the shifted list from skipping
                            // an element.
                            resList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 释放Assetbundle
        /// </summary>
        /// <param name="resType"></param>
        /// <param name="bundleName"></param>
        public void ClearShareBundle(string resType, string bundleName)
        {
            // Acts only on a bundle open in mSharedBundle; bundles that LoadObjFromBundle opened
            // and closed are never listed there.
            if (mSharedBundle.ContainsKey(resType) && mSharedBundle[resType].ContainsKey(bundleName))
            {
                if (mAssetBundleMap.ContainsKey(resType))
                {
                    Dictionary<string, List<string>> bundleDic = mAssetBundleMap[resType];
                    if (bundleDic.ContainsKey(bundleName))
                    {
                        List<string> resList = bundleDic[bundleName];
                        for (int i = 0; i < resList.Count; i++)
                        {
                            ReleaseCacheRes(resType, bundleName, resList[i]);
                            string key = string.Format("{0}/{1}/{2}", resType, bundleName, resList[i]);
                            if (m_dicObjects.ContainsKey(key))
                            {
                                m_dicObjects.Remove(key);
                            }
                        }
                        bundleDic.Remove(bundleName);
                    }
                }
                AssetBundle bundle = mSharedBundle[resType][bundleName];
                mSharedBundle[resType].Remove(bundleName);
                if (bundle == null)
                {
                    return;
                }
                // Unload(false) frees the bundle but leaves assets already taken from it in
                // memory.
                bundle.Unload(false);
                bundle = null;
            }
        }
        
        
        /// <summary>
        /// Forgets every tracked object and strong hold, unloads every open bundle with
        /// Unload(false), scene bundles first, and empties both bundle maps.
        /// </summary>
        public void Clear()
        {
            if (null != m_dicObjects)
            {
                m_dicObjects.Clear();
            }
            if (null != m_PreCacheObjects)
            {
                m_PreCacheObjects.Clear();
            }
           
            if (mSharedBundle.ContainsKey("scene"))
            {
                Dictionary<string, AssetBundle> bundleDic = mSharedBundle["scene"];
                foreach (KeyValuePair<string, AssetBundle> bundleValue in bundleDic)
                {
                    AssetBundle bundle = bundleValue.Value;
                    if (bundle != null)
                        bundle.Unload(false);
                    bundle = null;
                }
                // Removing 'scene' here keeps those bundles from being unloaded again in the loop
                // below.
                mSharedBundle.Remove("scene");
            }
            foreach (KeyValuePair<string, Dictionary<string, AssetBundle>> pair in mSharedBundle)
            {
                foreach (KeyValuePair<string, AssetBundle> bundleValue in pair.Value)
                {
                    if (bundleValue.Value == null)
                        continue;
                    bundleValue.Value.Unload(false);

                   
                }

            }
            // Cleared after the loops, since removing entries while enumerating would throw.
            mSharedBundle.Clear();
            mAssetBundleMap.Clear();
            //manage memory
            if (eType == LOADTYPE.LT_ASSETBUNDLE)
            {
                // Only AssetBundle mode asks LoadHelp to collect memory afterwards.
                LoadHelp.Instance.GC();
            }
        }
 
    }
}
