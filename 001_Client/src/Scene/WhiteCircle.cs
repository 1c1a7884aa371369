/*
 * Represents the white circle as a transform whose X and Y scale is the radius and whose position
 * is the centre, and keeps a minimap item in step: Reset updates the item's circle radius, and
 * disabling the object hides the item.
 */
using Cool;
using UnityEngine;

namespace Cool
{
    public class WhiteCircle : MonoBehaviour
    {
        bl_MiniMapItem m_MinimapItem;

        /// <summary>
        /// 半径
        /// </summary>
        public float Radius
        {
            get
            {
                // Radius is read back from the X scale; the setter writes both X and Y and leaves
                // Z unchanged.
                return transform.localScale.x;
            }
            set
            {
                Vector3 scale = transform.localScale;
                scale.x = value;
                scale.y = value;
                transform.localScale = scale;
            }
        }

        /// <summary>
        /// 中心
        /// </summary>
        public Vector3 Center
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        public void Reset(float radius, Vector3 center)
        {
            Radius = radius;
            Center = center;

            m_MinimapItem.UpdateCircleRadius(radius);
        }

        public void Awake()
        {
            m_MinimapItem = GetComponent<bl_MiniMapItem>();
        }

        void OnDisable()
        {
            m_MinimapItem.HideItem();
        }
    }
}
