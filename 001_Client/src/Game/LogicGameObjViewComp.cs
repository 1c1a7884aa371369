/*
 * View side of a logic object. It holds the Unity GameObject, which may arrive after the logic has
 * already set position, facing or visibility. Until the GameObject is assigned, Position and
 * Forward only store their values and mark them dirty. Assigning it sets the load-finished flag,
 * sends the load-finished message, then applies any pending transform and hides the renderers if
 * visibility was turned off. Shutdown returns the object to the pool when pool info is present and
 * destroys it otherwise, unless DontDestroy was called. GetLocator finds named child transforms
 * and caches them.
 */
using Cool;
using Cool.Share;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 承担着处理视图数据的接口
    /// </summary>
    public class LogicGameObjViewComp : LogicGameObjComp
    {
        #region Properties
        private GameObject m_GameObject;
        private bool m_bIsLoadFinished;

        private bool m_bPositionIsDirty;
        private bool m_bForwardIsDirty;

        private Vector3 m_Position;
        private Vector3 m_Forward;

        /// <summary>
        /// 表示当前的是否是可见的。 不是外面设置进去的, 是在 SetViewVisible里面设置
        /// </summary>
        private bool m_bIsVisible = true;
        public bool isVisible { get { return m_bIsVisible; } }

        /// <summary>
        /// Cleared only by DontDestroy. When it is false, Shutdown leaves the GameObject alive and
        /// still referenced.
        /// </summary>
        private bool m_NeedDestroy = true;
        public void DontDestroy()
        {
            m_NeedDestroy = false;
        }

        /// <summary>
        /// When this has a value, Shutdown pushes the object back to PoolManager under these
        /// bundle, resource and type values instead of destroying it.
        /// </summary>
        public Nullable<AssetbundleInfo> AssetbundleInfo { get; set; }

        public GameObject gameObject
        {
            get { return m_GameObject; }
            set
            {
                m_GameObject = value;
                if (value != null)
                {
                    m_bIsLoadFinished = true;

                    // The message goes out before pending position and facing are applied, so its
                    // handlers see the freshly loaded transform rather than the latest logic
                    // values.
                    FireMsg(this, "OnMsg_LoadViewFinished");

                    if (m_bPositionIsDirty == true)
                    {
                        m_bPositionIsDirty = false;
                        m_GameObject.transform.position = m_Position;
                    }

                    if (m_bForwardIsDirty == true)
                    {
                        m_bForwardIsDirty = false;
                        m_GameObject.transform.forward = m_Forward;
                    }

                    // Only the hidden case is replayed here. A newly assigned object keeps its
                    // renderers as they already are.
                    if (m_bIsVisible == false)
                    {
                        SetViewVisible(false);
                    }
                }
            }
        }

        public Vector3 Position
        {
            get { return m_Position; }
            set
            {
                // Before loading finishes, the value is held for the gameObject setter to apply.
                // m_Position is updated in both branches, so the getter always returns the latest
                // value set.
                if (bIsLoadFinished == true)
                {
                    m_GameObject.transform.position = value;
                }
                else
                {
                    m_bPositionIsDirty = true;
                }

                m_Position = value;
            }
        }

        public Vector3 Forward
        {
            get { return m_Forward; }
            set
            {
                if (bIsLoadFinished == true)
                {
                    m_GameObject.transform.forward = value;
                }
                else
                {
                    m_bForwardIsDirty = true;
                }

                m_Forward = value;
            }
        }

        public bool bIsLoadFinished
        {
            get { return m_bIsLoadFinished; }
        }
        #endregion

        public override Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.VIEW;
        }

        public override void AfterInit()
        {
            base.AfterInit();
        }

        public void AfterLoad()
        {
            if (gameObject == null)
            {
                Global.Log.Error("gameObject of LogicGameObjViewComp is null !");
                return;
            }
        }

        /// <summary>
        /// 释放视图数据
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            // After pooling or destroying, the setter is called with null, which only clears the
            // reference.
            if (m_NeedDestroy == true && gameObject != null)
            {
                if (AssetbundleInfo.HasValue == true)
                {
                    AssetbundleInfo ai = AssetbundleInfo.Value;
                    PoolManager.Instance().PushBack(ai.bundleName, ai.resName, ai.resType, gameObject);
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }

                gameObject = null;
            }

        }

        protected Dictionary<string, GameObject> mLocatorMaps = new Dictionary<string, GameObject>();

        public GameObject GetLocator(string locatorName)
        {
            if (gameObject == null)
            {
                return null;
            }

            // Only found locators are cached. A name that is not found is searched again on every
            // call.
            if (mLocatorMaps.ContainsKey(locatorName) == false)
            {
                // Passing true includes inactive children and the root itself. The first transform
                // whose name matches exactly is used.
                Transform[] children = gameObject.GetComponentsInChildren<Transform>(true);
                Transform bindTf = null;

                foreach (Transform tf in children)
                {
                    if (tf.name.CompareTo(locatorName) == 0)
                    {
                        bindTf = tf;
                        break;
                    }
                }

                if (bindTf != null)
                {
                    mLocatorMaps[locatorName] = bindTf.gameObject;
                }
                else
                {
                    // ------ begin : 用来兼容特效使用的是Bip001，模型中会有的使用Bip002的情况
                    if (locatorName.Contains("Bip001") == true)
                    {
                        // A missing Bip001 name is retried once with every Bip001 replaced by
                        // Bip002. The retried name no longer contains Bip001, so the recursion
                        // stops there, and a hit is cached under the Bip002 key.
                        string tempLocatorName = locatorName.Replace("Bip001", "Bip002");
                        return GetLocator(tempLocatorName);
                    }
                    // ------ end

                    Debug.LogWarningFormat("gameObject:{0} position:{1} can't find locator {2}", gameObject.name, gameObject.transform.position, locatorName);

                    return null;
                }
            }

            return mLocatorMaps[locatorName];
        }

        /// <summary>
        /// 参数一表示是否是可见的
        /// </summary>
        public virtual void SetViewVisible(bool bIsVisible)
        {
            // The flag is stored even when no GameObject exists yet, so the gameObject setter can
            // apply the hidden state once the view loads.
            m_bIsVisible = bIsVisible;

            if (gameObject == null)
            {
                return;
            }

            // Inactive children are included, so their renderers already carry the setting if they
            // are enabled later.
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in renderers)
            {
                renderer.enabled = bIsVisible;
            }

            // The effect component is notified on every call that reaches this point, even when
            // visibility did not actually change.
            EffectComp effectComp = Main.Inst.ClientWorld.EffectComp;
            if (effectComp != null)
            {
                effectComp.OnPlayerVisibleChanged(this.LogicGO);
            }
        }
    }
}
