/*
 * Float 3D vector for logic code with magnitude, in-place normalization, distance, a signed angle
 * about the vertical axis, and rotations about vertical or x-direction axes through a given point.
 * Equality compares components exactly, with no tolerance, and GetHashCode mixes the three
 * components with shifts.
 */
using System;

namespace Cool.CoolMath
{
    /// <summary>
    /// 逻辑层三维向量（不依赖Unity），左手坐标系，y轴向上
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public void Normalize()
        {
            float len = magnitude;
            // A length up to 1e-5 leaves the vector zero instead of dividing by a tiny number; (3,
            // 0, 4) becomes (0.6, 0, 0.8).
            if (len > 1E-05f)
            {
                x /= len;
                y /= len;
                z /= len;
            }
            else
            {
                this = zero;
            }
        }

        public float Distance(Vector3 other)
        {
            return (this - other).magnitude;
        }

        /// <summary>
        /// 绕y轴从自身转到to的有符号角度（度），顺时针为正
        /// </summary>
        public float AngleSigned(Vector3 to)
        {
            // Only x and z count and y is ignored: from forward (0, 0, 1) to (1, 0, 0), cross is 1
            // and dot is 0, so the result is 90.
            float cross = z * to.x - x * to.z;
            float dot = x * to.x + z * to.z;
            return (float)(Math.Atan2(cross, dot) * 180 / Math.PI);
        }

        /// <summary>
        /// 绕过(cx, cz)的竖直轴旋转angle度
        /// </summary>
        public Vector3 RotateY(float cx, float cz, float angle)
        {
            double rad = angle * Math.PI / 180;
            float c = (float)Math.Cos(rad), s = (float)Math.Sin(rad);
            float dx = x - cx, dz = z - cz;
            // A positive angle turns the way AngleSigned counts as positive: (1, 0, 0) about (0,
            // 0) by 90 gives about (0, 0, -1), and AngleSigned between the two is 90.
            return new Vector3(cx + dx * c + dz * s, y, cz - dx * s + dz * c);
        }

        /// <summary>
        /// 绕过(cy, cz)的x方向轴旋转angle度
        /// </summary>
        public Vector3 RotateX(float cy, float cz, float angle)
        {
            double rad = angle * Math.PI / 180;
            float c = (float)Math.Cos(rad), s = (float)Math.Sin(rad);
            float dy = y - cy, dz = z - cz;
            // (0, 1, 0) about (0, 0) by 90 gives about (0, 0, 1), and x stays unchanged.
            return new Vector3(x, cy + dy * c - dz * s, cz + dy * s + dz * c);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3 && this == (Vector3)obj;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }
}
