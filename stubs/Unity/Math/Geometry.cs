// Stand-in for Unity's UnityEngine.Rect, Bounds, Ray and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
        /// <summary>
        /// With a negative width these return the smaller and larger edge, but Unity's xMin is x
        /// and its xMax is x + width: x 10 and width -4 give 6 and 10 here, and 10 and 6 in Unity.
        /// The y edges differ in the same way.
        /// </summary>
        public float xMin { get { return Mathf.Min(x, x + width); } set { float oldxmax = xMax; x = value; width = oldxmax - x; } }
        public float xMax { get { return Mathf.Max(x, x + width); } set { width = value - x; } }
        public float yMin { get { return Mathf.Min(y, y + height); } set { float oldymax = yMax; y = value; height = oldymax - y; } }
        public float yMax { get { return Mathf.Max(y, y + height); } set { height = value - y; } }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    [Serializable]
    public struct Bounds
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

        public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        public override string ToString() { return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents); }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    /// <summary>
    /// Layers by name; the built-in ones, then the project's own as the game names them.
    /// </summary>
    public struct LayerMask
    {
        static readonly List<string> s_Layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
        };

        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask mask; mask.m_Mask = intVal; return mask; }

        /// <summary>
        /// An unknown non-empty name is added at the next index while fewer than 32 names exist,
        /// whereas Unity returns -1 for a name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            lock (s_Layers)
            {
                int index = s_Layers.IndexOf(layerName);
                if (index < 0 && !string.IsNullOrEmpty(layerName) && s_Layers.Count < 32)
                {
                    s_Layers.Add(layerName);
                    index = s_Layers.Count - 1;
                }
                return index;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }
}
