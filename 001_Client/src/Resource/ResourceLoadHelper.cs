/*
 * Loads batches of asset bundles in the background and counts how many named resources have been
 * read, for progress display. StartLoad deduplicates requests by type and bundle name. It opens a
 * WWW request for each bundle that is not already a share bundle and queues the rest until
 * ResourceManager has that share bundle. Update drains both queues a few bundles per frame, loads
 * listed resources into ResourceManager through ProcessAssetBundle, and clears all state once
 * nothing is pending. LoadResourceAsync is a separate coroutine path that reports resources
 * through a callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cool
{
    public class ResourceLoadHelper : MonoBehaviour
    {
        public static ResourceLoadHelper Instance = null;

        /// <summary>
        /// Keyed by "resType/bundleName". Holds the one info per key that StartLoad kept, which
        /// Update looks up when a download finishes.
        /// </summary>
        protected Dictionary<string, AssetBundleInfo> mBundleInfoDict = new Dictionary<string, AssetBundleInfo>();

        /// <summary>
        /// Bundle counters. The total is the number queued in StartLoad, and the current count
        /// covers bundles finished, failed or missing. Only the resource counters below feed
        /// Progress.
        /// </summary>
        protected int mTotalLoadCount;
        protected int mCurrentLoadCount;

        /// <summary>
        /// Resource counters. The total counts resource names per requested entry, or 1 for an
        /// entry with a null list. The current count is advanced by ProcessAssetBundle's read
        /// counts.
        /// </summary>
        protected int mTotalResourceLoadCount;
        protected int mCurrentResourceLoadCount;

        protected bool mIsLoading = false;
        // 优先从包中加载，没有才从默认目录上加载；

        protected struct DOWNLOAD_INFO
        {
            public WWW downloadWWW;
            public AssetBundleInfo info;
        }
        protected List<DOWNLOAD_INFO> mWaitingList = new List<DOWNLOAD_INFO>();
        /// <summary>
        /// Holds infos whose bundle ResourceManager already reports as a share bundle. Update takes
        /// the bundle from ResourceManager instead of downloading it.
        /// </summary>
        protected List<AssetBundleInfo> mWaitingShareList = new List<AssetBundleInfo>();

        void Awake()
        {
            Instance = this;
        }

        public bool IsLoading
        {
            get { return mIsLoading; }
        }

        public float Progress
        {
            get
            {
                if (mTotalResourceLoadCount <= 0)
                {
                    return 0;
                }
                // Example: 12 of 40 resources read gives 0.3. With nothing counted it returns 0
                // instead of dividing by zero.
                return ((float)mCurrentResourceLoadCount) / mTotalResourceLoadCount;
            }
        }

        public int TotalCount
        {
            get
            {
                return mTotalResourceLoadCount;
            }
        }

        public int CurrentCount
        {
            get
            {
                return mCurrentResourceLoadCount;
            }
        }

        //读取包数据时开始调用此方法；
        public void StartLoad(Dictionary<string, AssetBundleInfo> loadList)
        {
            // 初始化
            mBundleInfoDict.Clear();
            mWaitingList.Clear();
            mWaitingShareList.Clear();
            mTotalResourceLoadCount = 0;
            mCurrentResourceLoadCount = 0;

            // 一个资源会提供多个同名资源进行加载
            foreach (var kv in loadList)
            {
                AssetBundleInfo info = kv.Value;
                string key = string.Format("{0}/{1}", info.resType, info.bundleName);
                //遍历字典中的内存信息，将资源名称相同的资源信息使用字典进行存储；
                if (mBundleInfoDict.ContainsKey(key) == false)
                {
                    // Only the first info per key is kept and loaded, but the resource total below
                    // still adds every entry, duplicates included.
                    mBundleInfoDict.Add(key, info);

                    LoadResource(info);
                }
                //获取资源包中的资源数量；
                if (info.resNames != null)
                {
                    mTotalResourceLoadCount += info.resNames.Count;
                }
                else
                {
                    // An entry with a null list counts as one resource, matching the single
                    // increment ProcessAssetBundle gives when it registers a whole share bundle.
                    mTotalResourceLoadCount++;
                }
            }

            mTotalLoadCount = mWaitingList.Count + mWaitingShareList.Count;
            if (mTotalLoadCount > 0)
            {
                // mIsLoading is only set to true here when something was queued; if every bundle
                // was missing on disk it is not raised.
                mIsLoading = true;
            }

            mCurrentLoadCount = 0;

            // Clears the caller's dictionary, so it cannot be reused after this call.
            loadList.Clear();
        }

        protected void LoadResource(AssetBundleInfo tmpInfo)
        {
            string downloadURL = string.Empty;

            // Example: type "Actor" with bundle "hero" gives "Actor/hero.asset". When
            // IsSingleAssets is true for the type, the path is "Actor.asset" with no bundle part.
            string subpath = string.Format("{0}/{1}.asset", tmpInfo.resType, tmpInfo.bundleName);
            if (ResourceManager.IsSingleAssets(tmpInfo.resType))
            {
                subpath = string.Format("{0}.asset", tmpInfo.resType);
            }

            // The persistent data path is checked first, so a copy there wins over the one in
            // StreamingAssets.
            if (FileUtility.GetFileExistInPersistentDataPath(subpath))
            {
                downloadURL = string.Format("{0}/{1}", FileUtility.GetPersistentDataPath(true), subpath);
            }
            else if (FileUtility.GetFileExistInStreamingAssetsPath(subpath))
            {
                downloadURL = string.Format("{0}/{1}", FileUtility.GetStreamingAssetsPath(true), subpath);
            }
            else
            {
                LogManager.Instance.LogError("Load Async Resource Not Found:" + tmpInfo.bundleName);
                // A missing file still counts as a finished bundle, so the bundle count adds up.
                mCurrentLoadCount++;
                return;
            }

            if (ResourceManager.Instance.IsShareBundleExist(tmpInfo.resType, tmpInfo.bundleName))
            {
                mWaitingShareList.Add(tmpInfo);
            }
            else
            {
                // The WWW request starts on construction, and Update polls it each frame.
                WWW downloadWWW = new WWW(downloadURL);
                DOWNLOAD_INFO dInfo = new DOWNLOAD_INFO();
                dInfo.downloadWWW = downloadWWW;
                dInfo.info = tmpInfo;
                mWaitingList.Add(dInfo);
            }
        }

        /// <summary>
        /// Returns how many resources were read. That is 1 for a bundle registered whole as a share
        /// bundle, or one per found name otherwise. It is 0 for a null bundle, or, when
        /// checkbundleExist is set, for a bundle ResourceManager already holds.
        /// </summary>
        private int ProcessAssetBundle(AssetBundleInfo info, bool checkbundleExist = true)
        {
            //读取资源的AssetBundle；
            AssetBundle ab = info.bundle;

            int readCount = 0;
            if (null == ab)
            {
                LogManager.Instance.LogError("Failed to Load " + info.bundleName);
                return readCount;
            }

            if (checkbundleExist && ResourceManager.Instance.IsAssetBundleExistInManager(info.resType, info.bundleName))
            {
                return readCount;
            }

            ab.name = info.bundleName;
            if (info.resNames == null || info.resNames.Count <= 0)
            {
                ResourceManager.Instance.AddShareBundle(info.resType, info.bundleName, ab);
                ++readCount;
            }
            else
            {
                //初次读取立即缓存；
                for (int i = 0; i < info.resNames.Count; ++i)
                {
                    var objRes = ab.LoadAsset(info.resNames[i]);
                    if (null == objRes)
                    {
                        LogManager.Instance.LogError("无法在" + info.bundleName + "中找到" + info.resNames[i]);
                        continue;
                    }

                    ResourceManager.Instance.RegisterInManager(info.resType,info.bundleName, info.resNames[i], objRes);
                    // Each found asset is both registered and cached in ResourceManager. Names
                    // missing from the bundle are logged and skipped, so the count can fall short
                    // of resNames.Count.
                    ResourceManager.Instance.CacheInManager(info.resType,info.bundleName, info.resNames[i], objRes);

                    GameObject go = objRes as GameObject;
                
                    ++readCount;
                
                }
            }

            return readCount;
        }

        void Update()
        {
            if (mIsLoading)
            {
                bool isDone = true;

                int processedBundleCount = 0;

                int totalReadCount = 0;
                // Walks backwards so RemoveAt(i) does not skip the next entry.
                for (int i = mWaitingList.Count - 1; i >= 0; --i)
                {
                    // Each frame finishes at most 5 bundles, or stops once 5 resources have been
                    // read. Either way, the progress gained so far is added before returning.
                    if (processedBundleCount >= 5)
                    {
                        mCurrentResourceLoadCount += totalReadCount;
                        return;
                    }

                    if (totalReadCount >= 5)
                    {
                        mCurrentResourceLoadCount += totalReadCount;
                        return;
                    }

                    DOWNLOAD_INFO info = mWaitingList[i];
                    WWW downloadWWW = info.downloadWWW;

                    // A failed download is dropped and the frame ends at once, leaving the other
                    // requests for the next Update.
                    if (downloadWWW.error != null)
                    {
                        mCurrentLoadCount++;

                        mWaitingList.RemoveAt(i);
                        LogManager.Instance.LogError("Load Async Reource Failed:" + info.info.bundleName);

                        downloadWWW.Dispose();
                        downloadWWW = null;
                        return;
                    }

                    if (!downloadWWW.isDone)
                    {
                        isDone = false;
                    }
                    else
                    {
                        mCurrentLoadCount++;
                        mWaitingList.RemoveAt(i);

                        // Another path has already loaded this bundle, so the download is
                        // discarded and this frame ends.
                        if (ResourceManager.Instance.IsAssetBundleExistInManager(info.info.resType, info.info.bundleName))
                        {
                            downloadWWW.Dispose();
                            return;
                        }

                        string key = string.Format("{0}/{1}", info.info.resType, info.info.bundleName);
                        if (mBundleInfoDict.ContainsKey(key))
                        {
                            AssetBundleInfo bundleInfo = mBundleInfoDict[key];
                            bundleInfo.bundle = downloadWWW.assetBundle;
                            totalReadCount += ProcessAssetBundle(bundleInfo, true);

                            // After its assets are read, a bundle marked shareBundle is kept in
                            // ResourceManager. Other bundles with resource names are unloaded with
                            // Unload(false), which keeps the loaded assets alive.
                            if (bundleInfo.bundle != null && bundleInfo.resNames != null && bundleInfo.resNames.Count > 0)
                            {
                                if (bundleInfo.shareBundle)
                                {
                                    ResourceManager.Instance.AddShareBundle(bundleInfo.resType, bundleInfo.bundleName, bundleInfo.bundle);
                                }
                                else
                                {
                                    downloadWWW.assetBundle.Unload(false);
                                }
                            }
                            bundleInfo.bundle = null;
                        }
                        else
                        {
                            downloadWWW.assetBundle.Unload(false);
                            LogManager.Instance.LogError("xxxx");
                        }

                        downloadWWW.Dispose();
                        downloadWWW = null;

                        ++processedBundleCount;
                    }
                }

                mCurrentResourceLoadCount += totalReadCount;
                processedBundleCount = 0;
                totalReadCount = 0;
                // Share-bundle waiters use the same per-frame caps. A waiter whose bundle
                // ResourceManager does not hold yet keeps the load running.
                for (int i = mWaitingShareList.Count - 1; i >= 0; --i)
                {
                    if (processedBundleCount >= 5)
                    {
                        mCurrentResourceLoadCount += totalReadCount;
                        return;
                    }

                    if (totalReadCount >= 5)
                    {
                        mCurrentResourceLoadCount += totalReadCount;
                        return;
                    }

                    AssetBundleInfo info = mWaitingShareList[i];

                    AssetBundle bundle = ResourceManager.Instance.GetShareBundle(info.resType, info.bundleName);
                    if (bundle == null)
                    {
                        isDone = false;
                    }
                    else
                    {
                        mCurrentLoadCount++;

                        mWaitingShareList.RemoveAt(i);
                        info.bundle = bundle;

                        // Passes false so the existing-bundle check is skipped for a bundle taken
                        // from ResourceManager.
                        totalReadCount += ProcessAssetBundle(info, false);

                        ++processedBundleCount;
                    }
                }
                mCurrentResourceLoadCount += totalReadCount;

                // isDone stays true only if this pass reached the end without an early return and
                // found no pending download and no unanswered share waiter.
                if (isDone)
                {
                    mIsLoading = false;

                    mWaitingList.Clear();
                    mWaitingShareList.Clear();
                    mBundleInfoDict.Clear();
                }
            }
        }

        /// <summary>
        /// 获取资源
        /// </summary>
        /// <param name="info"></param>
        /// <param name="cb">load完资源之后通过本接口返回</param>
	    public void LoadResourceAsync(AssetBundleInfo info, LoadCallback cb)
	    {
		    StartCoroutine(__InnerLoadResourceAsync(info,cb));
	    }

        /// <summary>
        /// Unlike the batch path, this waits on the download inside the coroutine. It calls cb once
        /// per loaded resource, or once with null on a failure after the download; a missing file
        /// returns without calling cb.
        /// </summary>
        public IEnumerator __InnerLoadResourceAsync(AssetBundleInfo info, LoadCallback cb)
        {
            string subpath = string.Format("{0}/{1}.asset", info.resType, info.bundleName);
            if (ResourceManager.IsSingleAssets(info.resType))
            {
                subpath = string.Format("{0}.asset", info.resType);
            }

            //先检查下载路径
            string downloadURL = string.Empty;
            if (FileUtility.GetFileExistInPersistentDataPath(subpath))
            {
                downloadURL = FileUtility.GetPersistentDataPath(true) + "/" + subpath;
            }
            else if (FileUtility.GetFileExistInStreamingAssetsPath(subpath))
            {
                downloadURL = FileUtility.GetStreamingAssetsPath(true) + "/" + subpath;
            }
            else
            {
                LogManager.Instance.LogError("LoadResourceAsync Not Found:" + subpath);
                yield break;
            }

            //根据路径进行初始化
		    WWW downloadWWW = new WWW(downloadURL);
		    //等待下载完成
            yield return downloadWWW;

            if (!downloadWWW.isDone || downloadWWW.error != null)
            {
                LogManager.Instance.LogError("LoadResourceAsync failed:" + subpath);
                if (cb != null)
                {
                    cb(null);
                }

                downloadWWW.Dispose();
                downloadWWW = null;
                yield break;
            }

            //加载出assetbundle
            AssetBundle ab = downloadWWW.assetBundle;
            if (ab == null)
            {
                LogManager.Instance.LogError("LoadResourceAsync load assetbundle failed:" + subpath);
                if (cb != null)
                {
                    cb(null);
                }

                downloadWWW.Dispose();
                downloadWWW = null;
                yield break;
            }

            ab.name = info.bundleName;
            // info.resNames must not be null here, because this path has no whole-bundle case.
            for (int i = 0; i < info.resNames.Count; ++i)
            {
                //加载出gameobject
                UnityEngine.Object objRes = ab.LoadAsset(info.resNames[i]);
                if (objRes == null)
                {
                    LogManager.Instance.LogError("LoadResourceAsync load objRes failed:" + subpath);
                    if (cb != null)
                    {
                        cb(null);
                    }

                    // Unload(true) also destroys assets already loaded from this bundle, including
                    // ones already passed to cb.
                    ab.Unload(true);
                    ab = null;
                    downloadWWW.Dispose();
                    downloadWWW = null;
                    yield break;
                }

                //将加载出来的gameobject放入缓存
                ResourceManager.Instance.RegisterInManager(info.resType,info.bundleName, info.resNames[i], objRes);

                GameObject go = objRes as GameObject;      
                if (go != null)
                {


                }

                if (cb != null)
                {
                    cb(objRes);
                }
            }

            // Unload(false) frees the bundle but keeps the loaded assets registered in
            // ResourceManager usable.
            ab.Unload(false);
            ab = null;
            downloadWWW.Dispose();
            downloadWWW = null;
        }
   
    }
}
