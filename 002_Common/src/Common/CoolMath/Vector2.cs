/*
 * Float 2D vector for logic code with add, subtract, divide by an int, zero and two-decimal text.
 * Vector3XZ lays it on the ground plane, where y becomes z and height is 0, so (3, 4) gives (3, 0,
 * 4).
 */
namespace Cool.CoolMath
{
    /// <summary>
    /// 逻辑层二维向量（不依赖Unity）
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public Vector3 Vector3XZ { get { return new Vector3(x, 0, y); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator /(Vector2 a, int d)
        {
            return new Vector2(a.x / d, a.y / d);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }
}
