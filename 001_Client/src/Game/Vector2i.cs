/*
 * Integer 2D grid coordinate with value equality; the hash is x * 10007 + y, so (2, 3) gives
 * 20017, and a large x wraps around in unchecked arithmetic.
 */
namespace Cool
{
    /// <summary>
    /// 整数二维坐标（迷雾格子坐标）
    /// </summary>
    public struct Vector2i
    {
        public int x;
        public int y;

        public Vector2i(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2i && ((Vector2i)obj).x == x && ((Vector2i)obj).y == y;
        }

        public override int GetHashCode()
        {
            return x * 10007 + y;
        }
    }
}
