/*
 * Registry and loader for a group of UI panels keyed by class name. AddPanels registers panels by
 * layer and fixes their depth and index. LoadAllUI requests the panels not already under the UI
 * root and reports progress to the loading system. InitPanel runs as each panel's object arrives;
 * it moves the panel's PanelRoot under the UI root and creates the panel's logic object. First and
 * Second panels report visibility back, so at most one of each stays shown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Cool
{
    public class UISystemBase
    {
        /// <summary>
        /// Layers are numbered from 1; PNL is another name for Back.
        /// </summary>
        public enum PanelLayer
        {
            Back = 1,
            First,
            Second,
            MsgBox,
            Tips,
            Guide,
            Loading,
            Mask,

            End,
            PNL = Back
        }
        public enum PanelLoadState
        {
            NotLoad = 1,
            Loading,
            Finished
        }

        const int PanelLvDepthDiff = 200;
        const int MinDepth = -200;
        /// <summary>
        /// Panel roots by registration index. The array is sized on the first InitPanel and used to
        /// restore sibling order once all panels are loaded.
        /// </summary>
        Transform[] m_aPanelRootTransforms;
        string m_szAssetBundleName;
        GameObject m_goUIRoot;
        UIBase m_CurrFirst;
        UIBase m_CurrSecond;
        /// <summary>
        /// Counts InitPanel calls that passed the lookup and duplicate checks. It is compared with
        /// the panel count to decide when everything is loaded.
        /// </summary>
        int m_nLoadUIOkCount;

        Dictionary<string, PanelInfo> m_Panels = new Dictionary<string, PanelInfo>();


        public int TotalPanelCount { get { return m_Panels.Count; } }
        public int CurrLoadedPanelCount { get { return m_nLoadUIOkCount; } }
        public Dictionary<string, PanelInfo> AllPanelInfos { get { return m_Panels; } }
        public bool bAllUILoadFinished { get { return m_nLoadUIOkCount == m_Panels.Count; } }




        /// <summary>
        /// Must be called before AddPanels, which searches this root for preloaded panels.
        /// </summary>
        public void Init(GameObject goUIRoot, string szAssetBundleName)
        {
            GameObject.DontDestroyOnLoad(goUIRoot);
            this.m_goUIRoot = goUIRoot;
            this.m_szAssetBundleName = szAssetBundleName;
        }

        public void AddPanels(PanelLayer layer, params Type[] panels)
        {
            // Depth is MinDepth plus 200 per layer plus the position in this call. First (2) gives
            // -200 + 400 = 200, and its third panel gets 202.
            int nCurrDepth = MinDepth + PanelLvDepthDiff * (int)layer;
            for (int i = 0; i < panels.Length; ++i)
            {
                var PanelType = panels[i];
                var item = new PanelInfo();
                item.nDepth = nCurrDepth + i;

                // The index is the overall registration order across all calls and selects the
                // slot in m_aPanelRootTransforms.
                item.nIndex = m_Panels.Count;
                item.ePanelLayer = layer;
                item.PanelClass = PanelType;
                item.PanelObject = null;
                string name = GetPanelName(PanelType);
                GameObject obj = Cool.Unity.Util.FindChildInGameObjectSimp(
                    m_goUIRoot, name);
                // A panel whose object already sits under the UI root is marked preloaded and is
                // skipped by LoadAllUI.
                if (obj != null)
                {
                    item.isPreLoad = true;
                }
                else
                {
                    item.isPreLoad = false;
                }

                item.LoadState = PanelLoadState.NotLoad;
                // Keyed by class name; Dictionary.Add throws if two registered types share a name.
                m_Panels.Add(PanelType.Name, item);
            }
        }

        public void LoadAllUI()
        {
            foreach (KeyValuePair<string, PanelInfo> info in m_Panels)
            {
                var panelName = info.Key;
                var item = info.Value;

                // Panels already requested or loaded are skipped, so a repeat call mostly adds
                // another progress entry.
                if (item.LoadState == PanelLoadState.NotLoad && !item.isPreLoad )
                {
                    item.LoadState = PanelLoadState.Loading;
                    UnityEngine.Object obj = PoolManager.Instance().GetResObj(
                        m_szAssetBundleName, panelName,
                        PoolManager.eRES_TYPE.RES_UI);


                    // An error is logged only when neither the pool nor the scene has an object
                    // with the panel's name.
                    if (obj == null && GameObject.Find(panelName) == null)
                    {
                        Global.Log.Error("Can not load ui panel object "+panelName);
                    }
                    
                }

            }

            UISystemLoadingProgress progress = new UISystemLoadingProgress();
            progress.UISystem = this;
            progress.Name = "UI";
            Helper.LoadingSystem.AddLoadingProgress(progress);
        }

        
        public void GetPreLoad(List<AssetBundleInfo> preLoadList)
        {
        }

        string GetPanelName(Type panelType)
        {
            return panelType.Name;
        }

        UIBase GetPanelObject(Type panelType)
        {
            PanelInfo info;
            if (m_Panels.TryGetValue(GetPanelName(panelType), out info) )
            {
                return info.PanelObject;
            }

            return null;
        }

        PanelInfo GetPanelInfo(Type panelType)
        {
            PanelInfo info;
            m_Panels.TryGetValue(GetPanelName(panelType), out info);
            return info;
        }

        /// <summary>
        /// Returns null when the type was never registered or its panel has not been initialised
        /// yet.
        /// </summary>
        public T GetUI<T>() where T : UIBase
        {
            PanelInfo item;
            m_Panels.TryGetValue(GetPanelName(typeof(T)), out item);
            if (item != null)
            {
                return item.PanelObject as T;
            }

            return null;
        }
        
        public UIBase GetUI( Type type ) 
        {
            PanelInfo item;
            m_Panels.TryGetValue(GetPanelName(type), out item);
            return item == null ? null : item.PanelObject;
        }

        /// <summary>
        /// Runs once per panel object. Unknown names, and panels that already have a logic object,
        /// are rejected with an error.
        /// </summary>
        public virtual void InitPanel(string szPanelName, GameObject go)
        {
            PanelInfo item;
            if (!m_Panels.TryGetValue(szPanelName, out item))
            {
                Global.Log.Error("Can not find panel info {0}", szPanelName);
                return;
            }
            if (item.PanelObject != null)
            {
                Global.Log.Error("Duplicate init panel {0}", szPanelName);
                return;
            }
            // Counted and marked finished before the PanelRoot check, so a panel without PanelRoot
            // still counts toward completion but gets no logic object.
            m_nLoadUIOkCount++;
            item.LoadState = PanelLoadState.Finished;

            GameObject tempGo = GameObject.Find("UITemp");
            if (tempGo != null)
            {
                GameObject.DestroyImmediate(tempGo);
            }


            GameObject panelRoot = Cool.Unity.Util.FindChildInGameObjectSimp(go, "PanelRoot");
            if (panelRoot == null)
            {
                Global.Log.Error("Can not find PanelRoot in ui {0}", szPanelName);
                return;
            }


            // The PanelRoot child is renamed after the panel and moved under the UI root, and its
            // wrapper object is destroyed.
            if (m_goUIRoot != null)
            {
                panelRoot.name = go.name;
                panelRoot.transform.SetParent(m_goUIRoot.transform, false);

                if (m_aPanelRootTransforms == null)
                {
                    m_aPanelRootTransforms = new Transform[m_Panels.Count];
                }

                m_aPanelRootTransforms[item.nIndex] = panelRoot.transform;
             
                
                GameObject.Destroy(go);
            }

            // Once every panel is in, all roots are detached and reattached in index order.
            // SetParent adds each as the last child, so sibling order, and with it draw order,
            // follows registration rather than arrival.
            if (m_nLoadUIOkCount == m_Panels.Count)
            {
                foreach (var t in m_aPanelRootTransforms)
                {
                    t.SetParent(null, false);
                }

                foreach (var t in m_aPanelRootTransforms)
                {
                    t.SetParent(m_goUIRoot.transform, false);
                }


            }

            // The logic object is built with the panel class's parameterless constructor.
            item.PanelObject = Activator.CreateInstance(item.PanelClass) as UIBase;

            // Only First and Second panels take part in the one-shown-per-slot rule in
            // OnUIVisible.
            if (item.ePanelLayer == PanelLayer.First || item.ePanelLayer == PanelLayer.Second)
            {
                item.PanelObject.onVisibleChange += OnUIVisible;
            }

            item.PanelObject.Init(panelRoot);



        }

        /// <summary>
        /// Keeps at most one shown panel in each of the First and Second slots, and hiding clears
        /// the slot the panel held. Showing a First panel hides the previous First and any current
        /// Second. Showing a Second panel hides the previous Second and takes its slot.
        /// </summary>
        void OnUIVisible(UIBase ui, bool isVisible)
        {
            if (!isVisible)
            {
                if (m_CurrFirst == ui)
                {
                    m_CurrFirst = null;
                }
                if (m_CurrSecond == ui)
                {
                    m_CurrSecond = null;
                }

                return;
            }


            PanelInfo item = GetPanelInfo(ui.GetType());
            if (item == null)
            {
                Global.Log.Error("can not find panel info {0}", ui.GetType().Name);
                return;
            }
            if (item.ePanelLayer == PanelLayer.First)
            {
                if (m_CurrFirst != null)
                {
                    m_CurrFirst.Hide();
                    m_CurrFirst = null;
                }
                m_CurrFirst = ui;
            }

            if (m_CurrSecond != null)
            {
                m_CurrSecond.Hide();
                m_CurrSecond = null;
            }
            if (item.ePanelLayer == PanelLayer.Second)
            {
                m_CurrSecond = ui;
            }
        }
        /// <summary>
        /// Only panels that exist and are visible are ticked; HideAll uses the same filter.
        /// </summary>
        public void Breath(int nElapseMS)
        {
            foreach (KeyValuePair<string, PanelInfo> info in m_Panels)
            {
                if (info.Value.PanelObject != null && info.Value.PanelObject.IsVisible())
                    info.Value.PanelObject.Breath(nElapseMS);
            }
        }



        public void HideAll()
        {
            foreach (KeyValuePair<string, PanelInfo> info in m_Panels)
            {
                if (info.Value.PanelObject != null && info.Value.PanelObject.IsVisible())
                    info.Value.PanelObject.Hide();
            }
        }

        /// <summary>
        /// Releases every created panel, whether shown or not.
        /// </summary>
        public virtual void OnRelease()
        {
            foreach (KeyValuePair<string, PanelInfo> info in m_Panels)
            {
                if (info.Value.PanelObject != null  )
                    info.Value.PanelObject.Release();
            }
        }

        public virtual void Shutdown()
        {
            
        }
  
    }

    public class UISystemLoadingProgress : ILoadingProgress
    {
        public UISystemBase UISystem { get; set; }

        /// <summary>
        /// Weights are panel counts, so 3 of 8 panels initialised reads as 3/8.
        /// </summary>
        public int CurrWeight { get { return UISystem.CurrLoadedPanelCount; } }

        public int TotalWeight { get {  return UISystem.TotalPanelCount; } }

        public string Name { get; set; }
    }

    public class UISystem_UGUI2D : UISystemBase
    {
    }


}
