// Stand-in for Unity's physics queries: Physics.Raycast/RaycastAll against the sphere, capsule and box colliders
// that the game adds (layer masks honoured, disabled colliders and inactive objects skipped). A scene has no other
// geometry; nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's enum also has Ignore = 1, which this stub lacks, so triggers can't be excluded per
    /// call; casting 1 in would fall back to the global setting in RaycastAll.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal = 0, Collide = 2 }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>Distance along the (unit) ray to this collider's surface, or -1.</summary>
        internal virtual float Intersect(Ray ray, out Vector3 normal) { normal = Vector3.zero; return -1f; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 normal;
            float d = Intersect(ray, out normal);
            hitInfo = new RaycastHit { m_Collider = this, distance = d, point = ray.GetPoint(d), normal = normal };
            return d >= 0f && d <= maxDistance;
        }

        protected float MaxScale()
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal static float RaySphere(Ray ray, Vector3 center, float radius)
        {
            Vector3 oc = ray.origin - center;
            float b = Vector3.Dot(oc, ray.direction);
            float c = oc.sqrMagnitude - radius * radius;
            // A ray that starts inside the sphere gives a hit at distance 0 here, unlike Unity,
            // whose raycasts never detect a collider that the ray starts inside; capsule caps go
            // through this too.
            if (c <= 0f)
                return 0f;
            float h = b * b - c;
            if (h < 0f || b > 0f)
                return -1f;
            return -b - Mathf.Sqrt(h);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float d = RaySphere(ray, c, radius * MaxScale());
            normal = d >= 0f ? (ray.GetPoint(d) - c).normalized : Vector3.zero;
            return d;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        float Segment(out Vector3 a, out Vector3 b)
        {
            Vector3 axis = Vector3.zero;
            axis[direction] = 1f;
            float half = Mathf.Max(0f, height / 2f - radius);
            a = transform.TransformPoint(center - axis * half);
            b = transform.TransformPoint(center + axis * half);
            return radius * MaxScale();
        }

        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            Vector3 a, b;
            float r = Segment(out a, out b);
            Vector3 ba = b - a, oa = ray.origin - a, rd = ray.direction;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, rd), baoa = Vector3.Dot(ba, oa);
            float rdoa = Vector3.Dot(rd, oa), oaoa = Vector3.Dot(oa, oa);
            float best = -1f;
            float qa = baba - bard * bard;
            if (qa > 1E-8f)
            {
                float qb = baba * rdoa - baoa * bard;
                float qc = baba * oaoa - baoa * baoa - r * r * baba;
                float h = qb * qb - qa * qc;
                if (h >= 0f)
                {
                    float t = (-qb - Mathf.Sqrt(h)) / qa;
                    float y = baoa + t * bard;
                    if (y > 0f && y < baba && t >= 0f)
                        best = t;
                }
            }
            foreach (Vector3 cap in new[] { a, b })
            {
                float t = RaySphere(ray, cap, r);
                if (t >= 0f && (best < 0f || t < best))
                    best = t;
            }
            if (best >= 0f)
            {
                Vector3 p = ray.GetPoint(best);
                float k = baba > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ba) / baba) : 0f;
                normal = (p - (a + ba * k)).normalized;
            }
            else
            {
                normal = Vector3.zero;
            }
            return best;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Intersect(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformDirection(ray.direction);
            Vector3 s = transform.lossyScale;
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            // With tmin starting at 0, an origin inside the box returns distance 0 with a zero
            // normal, unlike Unity, which skips colliders the ray starts inside.
            float tmin = 0f, tmax = float.MaxValue;
            int hitAxis = -1;
            for (int i = 0; i < 3; ++i)
            {
                float h = size[i] / 2f;
                if (Mathf.Abs(d[i]) < 1E-8f)
                {
                    if (o[i] < -h || o[i] > h)
                        return -1f;
                    continue;
                }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; hitAxis = i; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax)
                    return -1f;
            }
            if (hitAxis >= 0)
            {
                Vector3 n = Vector3.zero;
                n[hitAxis] = -Mathf.Sign(d[hitAxis]);
                normal = transform.TransformDirection(n).normalized;
            }
            return tmin;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layermask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layermask);
        }

        /// <summary>Every enabled collider on a live object of the mask that the ray meets within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            bool triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide
                || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            List<RaycastHit> hits = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude < 1E-10f)
                return hits.ToArray();
            foreach (GameObject root in SceneManagement.SceneManager.AllRootObjects())
            {
                foreach (Collider c in root.GetComponentsInChildren<Collider>())
                {
                    if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !triggers))
                        continue;
                    RaycastHit hit;
                    if (c.Raycast(ray, out hit, maxDistance))
                        hits.Add(hit);
                }
            }
            // Results are sorted nearest first here, unlike Unity, where the order of RaycastAll
            // results is undefined.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
