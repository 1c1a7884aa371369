/*
 * Switches scenes either asynchronously with a completion callback or synchronously. An async load
 * waits for the end of the frame. In asset-bundle mode it asks ResourceManager to load the scene
 * bundle, then starts LoadSceneAsync and uses real or fake progress depending on whether
 * ResourceLoadHelper is busy. UpdateProgress runs every 0.05 s after a 1 s delay and finishes once
 * progress reaches 100 and the scene operation is done, then runs the callback and unloads unused
 * assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Cool
{
    public class LoadHelp : MonoBehaviour
    {
        private static string strSceneName = string.Empty;

        private AsyncOperation mAsync = null;
        private static bool useFakeLoad = true;
        public AsyncOperation LoadAsync
        {
            get { return mAsync; }
        }

        public static LoadHelp Instance;

        void Awake()
        {
            Instance = this;
        }
	
        public void Load(string sceneName)
        {
            strSceneName = sceneName;
            StartCoroutine("LoadingAsync", sceneName);
        }

        protected CallBackLoading loadFinishedFunc;
        protected object[] innerArgs;

        /// <summary>
        /// The callback is stored after StartCoroutine returns. This still works because
        /// LoadingAsync first yields to the end of the frame, so mAsync is not set and nothing can
        /// finish before then.
        /// </summary>
        public void Load(string sceneName, CallBackLoading callback, params object[] args)
        {
            UnLoadLevel();

            strSceneName = sceneName;
            StartCoroutine("LoadingAsync", sceneName);
            loadFinishedFunc = callback;
            innerArgs = args;
        }

        public void LoadSync(string sceneName)
        {
            UnLoadLevel();

            strSceneName = sceneName;
            PoolManager.Instance().ClearPool();
            SceneManager.LoadScene(sceneName);
        }

        public void UnRegisterFinishCallback()
        {
            loadFinishedFunc = null;
        }

        public void GC()
        {
            StartCoroutine(UnLoadUnusedRes());
        }

        /// <summary>
        /// 离开场景时卸载场景中的资源；
        /// </summary>
        public void UnLoadLevel()
        {
            StartCoroutine(Unload());
        }

        IEnumerator Unload()
        {
            PoolManager.Instance().ClearPool();
            yield return new WaitForEndOfFrame();
        }

        IEnumerator LoadingAsync(string sceneName)
        {
            //等待到所有渲染操作都完成后，再进行下一步的操作；
            yield return new WaitForEndOfFrame();

            if (Main.Inst == null || Main.Inst.LoadType == LOADTYPE.LT_RESOURCE)
            {
            }
            else if (Main.Inst != null && Main.Inst.LoadType == LOADTYPE.LT_ASSETBUNDLE)
            {
                if (!ResourceManager.Instance.LoadScene(sceneName))
                {
                }
            }

            mAsync = SceneManager.LoadSceneAsync(sceneName);
            fakeProgress = 0.0f;
            // When the helper has nothing in flight, the fake counter is used so completion does
            // not depend on its counts.
            useFakeLoad = !ResourceLoadHelper.Instance.IsLoading;
            yield break;
        }

        void Start()
        {
            InvokeRepeating("UpdateProgress", 1f, 0.05f);
        }

        void UpdateProgress()
        {
            if (mAsync != null)
            {
                int progress = (int)CountLoadProgress(strSceneName);
                if (progress >= 100
                   && mAsync.isDone
                    )
                {
                    StartCoroutine(OnLoadFinished());
                    // Cleared right after starting the finish coroutine so later ticks do not
                    // start it again.
                    mAsync = null;
                }
            }
        }

        private float CountLoadProgress(string sceneName)
        {
            if (useFakeLoad == false)
            {
                // Weighted sum where the scene is worth 10 points and resources 90. Example: scene
                // progress 0.9 with 3 of 6 resources read gives 9 + 45 = 54.
                float sceneProgress = mAsync.progress * 10f;	//决定Unity场景加载进度 总进度为0.1
                float resourceProgress = ResourceLoadHelper.Instance.Progress * 90f;//异步加载进度 总进度为0.9
                return sceneProgress + resourceProgress;
            }
            else
            {
                // Each call adds 200 times the last frame's deltaTime. At 60 fps that is about 3.3
                // per call, so with calls every 0.05 s the counter reaches 100 after about 30
                // calls, roughly 1.5 s.
                fakeProgress += Time.deltaTime * 200f;
                if (fakeProgress >= 100)
                {
                    fakeProgress = 100;
                }
                return fakeProgress;
            }
        }

        IEnumerator OnLoadFinished()
        {
            yield return new WaitForEndOfFrame();

            if (loadFinishedFunc != null)
            {
                // Whatever the callback returns is yielded, so a coroutine or yield instruction it
                // returns is waited on before the unused-asset cleanup starts.
                yield return loadFinishedFunc.Invoke(innerArgs);
            }

		    Instance.GC ();
        }
 
        IEnumerator UnLoadUnusedRes()
        {
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        private static bool mbEmptyMutex = false;
        private static float fakeProgress = 0;

    }
}
