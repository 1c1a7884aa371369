/*
 * Base for UI panels. Each wraps a GameObject whose active-in-hierarchy state is the panel's
 * visibility. Init stores the object, runs OnInit, hides it, then runs OnInitAfter, so every panel
 * starts hidden. Show and Hide return early when the panel is already in the requested state;
 * otherwise they change it and call OnShow or OnHide, which notify onVisibleChange. PanelInfo
 * carries the per-panel layer, depth, index, type, instance, preload flag and load state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Cool.Share.Define;
using Cool.Unity;
using config;

namespace Cool
{
    public abstract class UIBase
    {
        public delegate void HandleVisibleChange(UIBase ui, bool isVisible);
        protected GameObject gameObject;
        public GameObject go { get { return gameObject; } }
        public HandleVisibleChange onVisibleChange;

        protected UIBase()
        {

        }

        public virtual bool IsDontDestroy { get { return true; } }

        public void Init(GameObject goUI)
        {
            gameObject = goUI;
            OnInit();
            // Hiding through Hide_impl skips OnHide, so onVisibleChange does not fire during Init.
            Hide_impl();
            OnInitAfter();

        }

        public virtual void OnInit() { }

        public virtual void OnInitAfter() { }
        public virtual void OnGameStart()
        { }
        public virtual void Breath(int nElapseMS)
        { }


        public virtual void Shutdown()
        {

        }


        protected virtual void OnShow()
        {
            if (onVisibleChange != null)
                onVisibleChange(this, IsVisible());
        }

        protected virtual void OnHide()
        {
            if (onVisibleChange != null)
                onVisibleChange(this, IsVisible());
        }

        public void Show()
        {
            // Visibility is activeInHierarchy. Under an inactive parent the panel reports hidden,
            // so Show still activates it and calls OnShow, and onVisibleChange then receives
            // false.
            if (IsVisible())
                return;

            SetVisible(true);

            OnShow();
        }

        public void Hide()
        {
            if (!IsVisible())
                return;

            SetVisible(false);

            OnHide();
        }

        public virtual void Release()
        { }
        public void Hide_impl()
        {
            SetVisible_Impl(false);
        }

        /// <summary>
        /// The single point where visibility is applied. Derived panels override this to change how
        /// showing and hiding happens.
        /// </summary>
        public virtual void SetVisible_Impl(bool setting)
        {
            gameObject.SetActive(setting);

        }

        /// <summary>
        /// Calls SetVisible_Impl only when the request differs from IsVisible. Unlike Show and
        /// Hide, it fires no OnShow or OnHide.
        /// </summary>
        public void SetVisible(bool setting)
        {
            if (setting != IsVisible())
            {
                if (setting)
                {
                    SetVisible_Impl(setting);
                }
                else
                {
                    SetVisible_Impl(setting);
                }
            }
        }

        public virtual bool IsVisible()
        {
            return gameObject.activeInHierarchy;
        }

        public GameObject FindChild(string szName)
        {
            return gameObject.FindChildInGameObjectSimp(szName);
        }

        public T FindChild<T>(string szName)
        where T : Component
        {
            return FindChild<T>(gameObject, szName);
        }

        /// <summary>
        /// This static form searches any given object, not just this panel's.
        /// </summary>
        public static T FindChild<T>(GameObject obj, string szName)
        where T : Component
        {
            return obj.FindChildInGameObject<T>(szName);
        }

    }

    public class PanelInfo
    {
        public int nDepth = 0;
        public int nIndex = 0;
        /// <summary>
        /// New entries start on the PNL layer with depth and index 0, and are not yet loaded.
        /// </summary>
        public UISystemBase.PanelLayer ePanelLayer = UISystemBase.PanelLayer.PNL;

        //页面类型
        public System.Type PanelClass;

        //页面对象
        public UIBase PanelObject = null;

        //是否预加载
        public bool isPreLoad = false;

        public UISystemBase.PanelLoadState LoadState = UISystemBase.PanelLoadState.NotLoad;

    }
}
