/*
 * Converts vectors between Unity types, the protocol's CoolVector types and CoolMath types, with
 * XZ variants that map Unity's horizontal plane onto a 2D vector's X and Y. It also turns a
 * direction by the main camera's yaw, and applies a layer or tag to a GameObject and all its
 * descendants by walking children through GetChildCollection.
 */
using System.Collections.Generic;
using UnityEngine;
using Cool.Share;
using Cool.Share.Protocol;
namespace Cool
{
    public static class ExtensionMethods
    {
        public static CoolVector3 ToCoolVector3(this Vector3 v)
        {
            return ProtoMsgHelper.NewCoolVector3(v.x, v.y, v.z);
        }

        /// <summary>
        /// Y is dropped and the 2D Y holds the 3D Z, so (1, 5, 2) becomes (1, 2).
        /// </summary>
        public static CoolVector2 ToCoolVector2XZ(this Vector3 v)
        {
            return ProtoMsgHelper.NewCoolVector2(v.x, v.z);
        }

        public static Vector3 ToUVector3(this CoolVector3 cv)
        {
            return new Vector3(cv.X, cv.Y, cv.Z);
        }

        /// <summary>
        /// Builds a Vector3 of (X, Z, 0), which the implicit conversion to Vector2 turns into (X,
        /// Z).
        /// </summary>
        public static Vector2 ToUVector2XZ(this CoolVector3 cv)
        {
            return new Vector3(cv.X, cv.Z);
        }

        /// <summary>
        /// Unity的Vector2转C#的Vector2
        /// </summary>
        /// <param name="v">Unity的Vector2</param>
        /// <returns></returns>
        public static CoolVector2 ToCoolVector2(this Vector2 v)
        {
            return ProtoMsgHelper.NewCoolVector2(v.x, v.y);
        }

        /// <summary>
        /// C#的Vector2转Unity的Vector2
        /// </summary>
        /// <param name="cv">C#版Vector2</param>
        /// <returns></returns>
        public static Vector2 ToUVector2(this CoolVector2 cv)
        {
            return new Vector2(cv.X, cv.Y);
        }

        /// <summary>
        /// Reverses the XZ packing: the 2D Y goes back to Z at height 0, so (1, 2) becomes (1, 0,
        /// 2).
        /// </summary>
        public static Vector3 ToUVector3XZ(this CoolVector2 cv)
        {
            return new Vector3(cv.X, 0, cv.Y);
        }
        /// <summary>
        /// Same as the overload above but places the point at the given height.
        /// </summary>
        public static Vector3 ToUVector3XZ(this CoolVector2 cv, float y)
        {
            return new Vector3(cv.X, y, cv.Y);
        }

        public static CoolMath.Vector3 ToCoolMathVector3(this Vector3 vec)
        {
            return new CoolMath.Vector3(vec.x, vec.y, vec.z);
        }

        public static Vector3 ToUVector3(this CoolMath.Vector3 vec)
        {
            return new UnityEngine.Vector3(vec.x, vec.y, vec.z);
        }

        public static Vector2 ToUVector2XZ(this CoolMath.Vector3 vec)
        {
            return new UnityEngine.Vector2(vec.x, vec.z);
        }

        public static CoolMath.Vector2 ToCoolMathVector2(this UnityEngine.Vector2 vec)
        {
            return new CoolMath.Vector2(vec.x, vec.y);
        }

        public static UnityEngine.Vector2 ToUVector2(this CoolMath.Vector2 vec)
        {
            return new UnityEngine.Vector2(vec.x, vec.y);
        }

        /// <summary>
        /// Only the camera's yaw is used, so its pitch and roll are ignored and a flat input stays
        /// flat; with a yaw of 90 degrees, (0, 0, 1) becomes (1, 0, 0).
        /// </summary>
        public static Vector3 ChangeForwardByCamera(this Vector3 v)
        {
            Quaternion rot = Quaternion.Euler(0, Helper.MainCamera.transform.eulerAngles.y, 0);
            return rot * v;
        }

        /// <summary>
        /// Returns a new list of direct children only, in sibling order; grandchildren are not
        /// included.
        /// </summary>
        public static List<Transform> GetChildCollection(this Transform obj)
        {
            List<Transform> re = new List<Transform>();
            for(int i = 0; i < obj.childCount; i++)
            {
                re.Add(obj.GetChild(i));
            }
            return re;
        }

        /// <summary>
        /// Sets the layer on this object first, then recurses depth-first into each child, so the
        /// whole hierarchy ends on the same layer.
        /// </summary>
        public static void ChangeLayersRecursively(this GameObject go, string name)
        {
            go.layer = LayerMask.NameToLayer(name);
            foreach(Transform tr in go.transform.GetChildCollection())
            {
                tr.gameObject.ChangeLayersRecursively(name);
            }
        }

        /// <summary>
        /// Same walk as ChangeLayersRecursively, but assigns the tag string directly.
        /// </summary>
        public static void ChangeTagsRecursively(this GameObject go, string name)
        {
            go.tag = name;
            foreach(Transform ts in go.transform.GetChildCollection())
            {
                ts.gameObject.ChangeTagsRecursively(name);
            }
        }
    }
}
