/*
 * Floats a name label, plus an icon for containers, over a world position. SetObjectName stores
 * the position, name and container flag, updates the widgets and shows the panel. Each Breath then
 * projects the position through the main camera and divides by the canvas scale factor to get
 * canvas units.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIMapObjectDesc : UIBase
    {
        Text mMapObjectName;
        Image mContainerIcon;
        Vector3 mPos = Vector3.zero;
        String mName;
        bool mContainer;
        public override void OnInit()
        {
            base.OnInit();
            mMapObjectName = go.transform.Find("itemName").gameObject.GetComponent<Text>();
            mContainerIcon = go.transform.Find("containerIcon").gameObject.GetComponent<Image>();
        }

        public void SetObjectName(Vector3 pos, String name, bool isContainer)
        {
            mContainer = isContainer;
            mPos = pos;
            mName = name;
            mMapObjectName.text = name;
            mContainerIcon.gameObject.SetActive(isContainer);

            if (!IsVisible())
            {
                Show();
            }
        }

        public override void Breath(int nElapseMS)
        {
            // The icon sits 1.5 units above the object. The name uses the same raised point,
            // except for containers, where it sits at the object's own point beneath the icon.
            Vector3 exPos = Camera.main.WorldToScreenPoint(mPos + 1.5f * Vector3.up);
            Vector3 localPos = exPos / mMapObjectName.canvas.scaleFactor;
            mContainerIcon.GetComponent<RectTransform>().anchoredPosition = localPos;
            if (mContainer)
            {
                Vector3 scrPos = Camera.main.WorldToScreenPoint(mPos);
                mMapObjectName.GetComponent<RectTransform>().anchoredPosition = scrPos / mMapObjectName.canvas.scaleFactor;
            }
            else
            {
                mMapObjectName.GetComponent<RectTransform>().anchoredPosition = localPos;
            }
        }
    }
}
