/*
 * Loads a battle scene in two phases: first the preload bundles listed under "battle", then the
 * scene itself through an async scene load. Progress is registered with the loading system, and
 * each poll also drives the operation. It starts the scene load once bundle loading stops. When
 * the scene finishes, it unloads the scene's bundle, makes the scene active and runs a GC. IsDone
 * and Update read only m_isDone, which only Progress sets, so the operation completes only while
 * Progress keeps being polled.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

namespace Cool
{
    // 加载一个未加载的场景.
    // AsyncOperation会返回给正在加载的协同程序
    // 如果场景加载失败，m_Request会等于空 并且 DownloadingError 字段不能等于空
    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        protected string m_AssetBundleName;
        protected string m_LevelName;
        protected bool m_IsAdditive;
        protected string m_DownloadingError;
        protected AsyncOperation m_Request;
        int m_currentCount;
        int m_totalCount;
        public AssetBundleLoadLevelOperation(string levelName, bool isAdditive)
        {
            m_LevelName = levelName;
            m_IsAdditive = isAdditive;
            ResourceManager.Instance.BeginLoadAsync();
         
            List<AssetBundleInfo> newBundles = new List<AssetBundleInfo>();
            // Each preload entry is copied into a new AssetBundleInfo in the list that is loaded
            // below.
            List<BundleNode> bundleList = ResourceManager.Instance.GetPreLoadBundles("battle");
            for (int i = 0; i < bundleList.Count; i++)
            {
                AssetBundleInfo newNode = new AssetBundleInfo();
                newNode.bundleName = bundleList[i].bundleName;
                newNode.resType = bundleList[i].resType;
                newNode.resNames = bundleList[i].resNames;
                newNode.shareBundle = bundleList[i].shareBundle;
                newBundles.Add(newNode);
            }
            // Listeners get the same list object before LoadAsync reads it, so any bundles they
            // add to it are loaded too.
            Main.Inst.ClientWorld.FireMsg(this, "GetPreLoad", newBundles);
            ResourceManager.Instance.LoadAsync(newBundles);
            ResourceManager.Instance.EndLoadAsync();

            // One extra step is counted for the scene load; with a TotalCount of 20, the total is
            // 21.
            m_totalCount = ResourceLoadHelper.Instance.TotalCount + 1;
            Helper.LoadingSystem.AddLoadingProgress("battle", m_totalCount, Progress);
        }
        protected bool m_isDone = false;
        private int Progress()
        {
            if (m_isDone)
            {
                return m_totalCount;
            }
            // While bundles are still loading, progress is the number finished so far.
            if (ResourceLoadHelper.Instance.IsLoading)
            {
                return ResourceLoadHelper.Instance.CurrentCount;
            }
            m_currentCount = ResourceLoadHelper.Instance.CurrentCount;
            // The first poll after bundle loading ends starts the scene load; the flag stops later
            // polls from starting it again.
            if (!m_loadingScene)
            {
                OnLoadFinished();
                m_loadingScene = true;
            }
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return ResourceLoadHelper.Instance.CurrentCount;
            }
            if (!m_Request.isDone)
            {
                float childProgress = m_Request.progress * 1.0f;
                return ResourceLoadHelper.Instance.CurrentCount + (int)childProgress;
            }
            else
            {
                m_isDone = m_Request.isDone;
                if (m_isDone)
                {
                    // The scene's bundle is released under the lowercased level name, after the
                    // scene has finished loading.
                    ResourceManager.Instance.UnLoadScene(m_LevelName.ToLower());
                    Scene sc = UnityEngine.SceneManagement.SceneManager.GetSceneByName(m_LevelName);
                    UnityEngine.SceneManagement.SceneManager.SetActiveScene(sc);
                    LoadHelp.Instance.GC();
                }
                // With a CurrentCount of 20, this returns 21, matching m_totalCount when every
                // bundle has been counted.
                return m_currentCount + 1;
            }
        }

        protected bool m_loadingScene = false;
        private void OnLoadFinished()
        {   
            m_Request = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_LevelName, m_IsAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            if (m_Request == null)
            {
                m_DownloadingError = "Failed to load level " + m_LevelName;
            }
        }
      

        /// <summary>
        /// Returns true while loading continues and false once done.
        /// </summary>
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
            return m_isDone;
        }
    }
}
