/*
 * Starts a preload of the bundles listed under "global" and reports its progress to the loading
 * screen. The constructor copies each entry into a new AssetBundleInfo and posts the list as a
 * "GetPreLoad" message. It then passes the list to ResourceManager between BeginLoadAsync and
 * EndLoadAsync, and reads the total from ResourceLoadHelper after that. Progress polls the helper
 * and Update keeps the operation alive until Progress has seen the helper go idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Cool
{
    public class AssetBundleGlobalLoadOperation : AssetBundleLoadOperation
    {
        public AssetBundleGlobalLoadOperation()
        {
            ResourceManager.Instance.BeginLoadAsync();
            var globaldata = ResourceManager.Instance.GetPreLoadBundles("global");
            List<AssetBundleInfo> tempBundles = new List<AssetBundleInfo>();
            for (int i = 0; i < globaldata.Count; ++i)
            {
                var node = new AssetBundleInfo();
                node.bundleName = globaldata[i].bundleName;
                node.resType = globaldata[i].resType;
                node.resNames = globaldata[i].resNames;
                node.shareBundle = globaldata[i].shareBundle;
                tempBundles.Add(node);
            }

            (Main.Inst.ClientWorld).FireMsg(this, "GetPreLoad", tempBundles);

            ResourceManager.Instance.LoadAsync(tempBundles);
            ResourceManager.Instance.EndLoadAsync();

            mTotalCount = ResourceLoadHelper.Instance.TotalCount;
            Helper.LoadingSystem.AddLoadingProgress("global", mTotalCount, Progress);
        }
        int mCurrentCount;
        int mTotalCount;
        bool mIsDone = false;

        /// <summary>
        /// This is the only place mIsDone is set. The first call that finds the helper idle stores
        /// its final count, and later calls return that count even if the helper starts another
        /// load. Update, and so Breath's removal of this operation, depends on this being polled.
        /// </summary>
        int Progress()
        {
           
            if(!mIsDone)
            {
                if (ResourceLoadHelper.Instance.IsLoading)
                {
                    return  ResourceLoadHelper.Instance.CurrentCount;
                }
                else
                {
                    mIsDone = true;
                    mCurrentCount = ResourceLoadHelper.Instance.CurrentCount;
                    return ResourceLoadHelper.Instance.CurrentCount;
                }
            }
            else
            {
                return mCurrentCount;
            }
        }

        public override bool Update()
        {
            if (IsDone())
            {
                return false;
            }
            return true;
        }

        public override bool IsDone()
        {
            return mIsDone; 
        }
    }
}
