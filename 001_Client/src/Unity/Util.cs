/*
 * Extension helpers that find a named child component or child GameObject through GameUtil, plus a
 * camera visibility test.
 */
using UnityEngine;

namespace Cool.Unity
{
    /// <summary>
    /// GameObject查找与视野判断
    /// </summary>
    public static class Util
    {
        public static T FindChildInGameObject<T>(this GameObject go, string szName) where T : Component
        {
            return GameUtil.FindCompInChildren<T>(go, szName);
        }

        public static GameObject FindChildInGameObjectSimp(this GameObject go, string szName)
        {
            Transform t = GameUtil.FindTranInChildren(go.transform, szName);
            return t == null ? null : t.gameObject;
        }

        public static bool IsInView(Camera camera, Vector3 worldPos)
        {
            if (camera == null)
                return false;
            Vector3 v = camera.WorldToViewportPoint(worldPos);
            // z > 0 keeps only points in front of the camera, and x and y must lie in 0..1
            // inclusive; viewport (0.5, 1, 3) passes, while (0.5, 1.2, 3) fails.
            return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }
    }
}
