/*
 * Holds an integer position of X, Z and an optional Y; constructors set any omitted coordinate to
 * zero, the two operators work on X and Z only, and Equal compares all three.
 */
namespace Cool
{
    public class WORLD_POS
    {
        public int m_nX;
        public int m_nZ;
        public int m_nY;

        public WORLD_POS()
        {
            m_nX = 0;
            m_nZ = 0;
            m_nY = 0;
        }

        public WORLD_POS(int x, int z)
        {
            m_nX = x;
            m_nZ = z;
            m_nY = 0;
        }

        /// <summary>
        /// Argument order here is x, y, z, unlike the two-argument form, which takes x then z.
        /// </summary>
        public WORLD_POS(int x, int y, int z)
        {
            m_nX = x;
            m_nZ = z;
            m_nY = y;
        }

        public WORLD_POS(WORLD_POS pos)
        {
            m_nX = pos.m_nX;
            m_nZ = pos.m_nZ;
            m_nY = pos.m_nY;
        }


        /// <summary>
        /// The result keeps no Y: a position (1, 5, 2) times 3 gives X 3, Z 6, Y 0.
        /// </summary>
        public static WORLD_POS operator *(WORLD_POS pos, int n)
        {
            return new WORLD_POS(pos.m_nX * n, pos.m_nZ * n);
        }

        public static WORLD_POS operator -(WORLD_POS pos, WORLD_POS offset)
        {
            return new WORLD_POS(pos.m_nX - offset.m_nX, pos.m_nZ - offset.m_nZ);
        }

        public bool Equal(WORLD_POS pos)
        {
            return m_nX == pos.m_nX && m_nZ == pos.m_nZ && m_nY == pos.m_nY;
        }

        /// <summary>
        /// Adds half a unit, so cell 4 has center 4.5.
        /// </summary>
        public float fCenterX
        {
            get { return m_nX + 0.5f; }
        }

        public float fCenterZ
        {
            get { return m_nZ + 0.5f; }
        }

        public override string ToString()
        {
            return "(" + m_nX + "," + m_nY + "," + m_nZ + ")";
        }
    }
}
