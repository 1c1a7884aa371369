/*
 * Builds CoolVector2 and CoolVector3 protocol messages and converts them, and Position, to and
 * from CoolMath vectors. Conversions named XZ map a 2D value onto the x and z axes of 3D, zeroing
 * or dropping y.
 */
using Cool.Share.Protocol;
using config.common;

namespace Cool
{
    public static class ProtoMsgHelper
    {
        public static CoolVector3 NewCoolVector3(float x, float y, float z)
        {
            return new CoolVector3 { X = x, Y = y, Z = z };
        }

        public static CoolVector2 NewCoolVector2(float x, float y)
        {
            return new CoolVector2 { X = x, Y = y };
        }
    }

    public static class ShareTypeExtension
    {
        /// <summary>
        /// Y of the 2D message becomes z and y is 0: (3, 5) gives (3, 0, 5).
        /// </summary>
        public static Cool.CoolMath.Vector3 ToVector3XZ(this CoolVector2 cv2)
        {
            return new CoolMath.Vector3(cv2.X, 0, cv2.Y);
        }

        public static Cool.CoolMath.Vector2 ToVector2(this CoolVector2 cv2)
        {
            return new CoolMath.Vector2(cv2.X, cv2.Y);
        }

        public static Cool.CoolMath.Vector3 ToVector3(this CoolVector3 v3)
        {
            return new CoolMath.Vector3(v3.X, v3.Y, v3.Z);
        }

        public static CoolVector3 ToCoolVector3(this Cool.CoolMath.Vector3 v3)
        {
            return ProtoMsgHelper.NewCoolVector3(v3.x, v3.y, v3.z);
        }

        /// <summary>
        /// Drops y: (1, 2, 3) gives X=1, Y=3, the reverse of ToVector3XZ apart from the lost
        /// height.
        /// </summary>
        public static CoolVector2 ToCoolVector2XZ(this Cool.CoolMath.Vector3 v3)
        {
            return ProtoMsgHelper.NewCoolVector2(v3.x, v3.z);
        }

        public static CoolVector2 ToCoolVector2(this Cool.CoolMath.Vector2 v)
        {
            return ProtoMsgHelper.NewCoolVector2(v.x, v.y);
        }

        public static CoolMath.Vector3 ToVector3(this Position v)
        {
            return new CoolMath.Vector3(v.x, v.y, v.z);
        }

        /// <summary>
        /// Keeps x and z of a Position, dropping y: (1, 2, 3) gives (1, 3).
        /// </summary>
        public static CoolMath.Vector2 ToVector2XZ(this Position v)
        {
            return new CoolMath.Vector2(v.x, v.z);
        }
    }
}
