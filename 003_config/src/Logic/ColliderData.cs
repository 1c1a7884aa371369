/*
 * Plain data holders for collider shapes. 2D colliders carry a planar position, a YRadian angle
 * and a height band, while 3D ones carry a full position and rotation. ColliderData and
 * Collider3DDatas wrap arrays of them, and only the 2D types are marked Serializable.
 */
using System;
using config;
using config.common;
using Cool.CoolMath;
namespace Cool
{
    [Serializable]
    public class Collider2DData
    {
        public string Name;
        public Vector2 Pos;
        public float YRadian = 0;
        public float HeightMin;
        public float HeightMax;
        public bool IsTrigger = false;
        public int Layer;
    }
    public class Collider3DData
    {
        public string Name;
        public Vector3 Pos;
        public Vector3 Rotation;
        public bool IsTrigger = false;
        public int Layer;
    }
    [Serializable]
    public class BoxCollider2DData : Collider2DData
    {
        public Vector2 Size;
    }
    public class BoxCollider3DData : Collider3DData
    {
        public Vector3 Size;
    }
    [Serializable]
    public class CircleCollider2DData : Collider2DData
    {
        public float Radius;
    }
    public class Collider3DDatas
    {
        public Collider3DData[] datas;
    }

    [Serializable]
    public class ColliderData
    {
        public Collider2DData[] datas;
    }
}
