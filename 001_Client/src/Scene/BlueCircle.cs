/*
 * Animates the blue circle shrinking onto a white circle. Each frame, it blends its center and
 * radius from the blue values set by Reset toward the white circle's position and x scale. The
 * blend ratio falls from 1 to 0 over the shrink time once shrinking has started. The resulting
 * radius goes to the minimap item and to the _BlueRadius property of the shared material.
 * StartShrink starts at once for a delay of zero or less, and otherwise after a coroutine wait.
 */
using System.Collections;
using UnityEngine;

namespace Cool
{
    public class BlueCircle : MonoBehaviour
    {
        public Transform whiteCircleTran;
        Material _mat;
        Material mat
        {
            get
            {
                if (_mat == null)
                {
                    _mat = GetComponent<Renderer>().sharedMaterial;
                }
                return _mat;
            }
        }

        void Start()
        {
            // Enlarging the mesh bounds to a 1000-unit cube keeps Unity from culling the mesh by
            // its original bounds.
            GetComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, 1000*Vector3.one);
            m_MiniMapItem = GetComponent<bl_MiniMapItem>();
        }

        float m_fShrinkTime = 5.0f;

        /// <summary>
        /// A value of -1 means shrinking has not started. Reset puts it back to -1.
        /// </summary>
        private float m_fStartShrinkTime = -1;

        float m_fRadius = 1.0f;
        public float Radius { get { return m_fRadius; }set { m_fRadius = value; } }

        Vector3 m_BlueCenter = Vector3.zero;
        public Vector3 Center
        {
            get { return this.transform.position; }
            set { this.transform.position = value; }
        }

        bl_MiniMapItem m_MiniMapItem;

        public void Reset(float radius, Vector3 center, float fShrinkTime)
        {
            Radius = radius;
            m_BlueCenter = center;
            m_fStartShrinkTime = -1;
            m_fShrinkTime = fShrinkTime;

        }

        public void StartShrink(float fDelaySeconds)
        {
            if(fDelaySeconds <= 0)
            {
                // With a non-positive delay, the start time moves into the past by that amount, so
                // a delay of -2 begins the shrink 2 seconds in.
                m_fStartShrinkTime = Time.realtimeSinceStartup + fDelaySeconds;
            }
            else
            {
                StartCoroutine(shrink(fDelaySeconds));
            }
        }

        IEnumerator shrink(float fDelaySeconds)
        {
            yield return new WaitForSeconds(fDelaySeconds);
            m_fStartShrinkTime = Time.realtimeSinceStartup;
        }

        void Update()
        {
            float fRatio = 1.0f;
            if(m_fStartShrinkTime != -1)
            {
                // For example, a shrink time of 5 with 2 seconds elapsed gives a ratio of 0.6, so
                // center and radius sit 60% of the way from white to blue.
                fRatio = 1.0f - (Time.realtimeSinceStartup - m_fStartShrinkTime) / m_fShrinkTime;
                if(fRatio <= 0)
                {
                    fRatio = 0;
                }
            }
            // Only x and z of the blue center are used. The result's y comes from the white
            // circle.
            Vector2 moveDir = (m_BlueCenter.xz() - whiteCircleTran.position.xz()) * fRatio;
            this.Center = whiteCircleTran.position + new Vector3(moveDir.x, 0, moveDir.y);
            float radius = (Radius- whiteCircleTran.localScale.x) * fRatio + whiteCircleTran.localScale.x;
            m_MiniMapItem.UpdateCircleRadius(radius);
            mat.SetFloat("_BlueRadius", radius);
        }

        [ContextMenu("TestReset radius 3 center (0,0)")]
        void TestReset()
        {
            Reset(100.0f, new Vector3(0, 0, 0), 5.0f);
        }

        [ContextMenu("TestStartShrink")]
        public void TestStartShrink()
        {
            StartCoroutine(shrink(3));
        }
    }
}
