/*
 * Loads a scene by name with one async scene load started in the constructor, with no bundle
 * preloading. IsDone reports whether that request has finished, and Update returns the same value.
 */
using System;
using UnityEngine;

namespace Cool
{
    using UnityEngine.SceneManagement;

    // 加载一个未加载的场景.
    public class AssetBundleLoadLevelOperationEditor : AssetBundleLoadOperation
    {
        protected string m_LevelName;
        protected bool m_IsAdditive;
        protected string m_DownloadingError;
        protected AsyncOperation m_Request;

        public AssetBundleLoadLevelOperationEditor(string levelName, bool isAdditive)
        {
            m_LevelName = levelName;
            m_IsAdditive = isAdditive;
            m_Request = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_LevelName, m_IsAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public override bool IsDone()
        {
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }

            // Once the request finishes, IsDone returns true from then on.
            return m_Request != null && m_Request.isDone;
        }

        public override bool Update()
        {
            return IsDone();
        }
    }
}
