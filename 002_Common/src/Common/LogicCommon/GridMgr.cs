/*
 * Divides a rectangular XZ world area into square cells and converts between world coordinates,
 * cell X/Z coordinates and one cell index. Init sets the cell size and the counts. The index is x
 * + z * nXCount, and CalcGridXZ reverses it. The clamp helpers keep cell coordinates in range.
 * IsAround and GetGridsAround work on the square of cells within dist of a center, cut off at the
 * area's edges.
 */
namespace Cool
{
    // 底层逻辑 使用世界坐标系均为整数形式的毫米
    public class GridMgr
    {
        private int m_nXSize;
        private int m_nZSize;
        private int m_nGridBorder;

        private int m_nXCount;
        private int m_nZCount;


        private int m_nTotalGridCount;


        public int nTotalGridCount  { get { return m_nTotalGridCount; } }
        public int nGridBorder { get { return m_nGridBorder; } }
        public int nXCount { get { return m_nXCount; } }
        public int nZCount { get { return m_nZCount; } }

        public GridMgr()
        {
        }


        public bool Init(int nXSize, int nZSize, int nGridBorder)
        {
            m_nXSize = nXSize;
            m_nZSize = nZSize;
            m_nGridBorder = nGridBorder;
            // Each count gets one extra cell so that a coordinate exactly equal to the size still
            // has a cell. Size 1000 with border 100 gives 11 cells along X, indexes 0 to 10. A
            // border of 0 throws DivideByZeroException.
            m_nXCount = nXSize / nGridBorder + 1;
            m_nZCount = nZSize / nGridBorder + 1;
            m_nTotalGridCount = m_nXCount * m_nZCount;

            return true;
        }

        /// <summary>
        /// Recomputes only when a parameter differs; otherwise the sizes stay and Clear is called.
        /// </summary>
        public bool Reset(int nXSize, int nZSize, int nGridBorder)
        {
            if (nXSize != m_nXSize || nZSize != m_nZSize || nGridBorder != m_nGridBorder)
            {
                return Init(nXSize, nZSize, nGridBorder);
            }
            else
            {
                Clear();
            }
            return true;
        }


        public void Clear()
        {
        }



        /// <summary>
        /// Integer division truncates toward zero, so with border 100 every world coordinate from
        /// -99 to 99 falls in cell 0.
        /// </summary>
        public int CalcGridIndex(WORLD_POS pos)
        {
            int x = pos.m_nX / m_nGridBorder;
            int z = pos.m_nZ / m_nGridBorder;
            return CalcGridIndex(x, z);
        }

        public int CalcGridIndexWorldSpace(int x, int z)
        {
            x = x / m_nGridBorder;
            z = z / m_nGridBorder;

            return CalcGridIndex(x, z);
        }


        /// <summary>
        /// The asserts check only the upper bounds and let the call continue. Example: nXCount 11,
        /// x 3 and z 2 give 3 + 22 = 25.
        /// </summary>
        public int CalcGridIndex(int x, int z)
        {
            // 输入应当 Clamp

            Global.Log.Assert(x < m_nXCount);
            Global.Log.Assert(z < m_nZCount);

            int nIndex = x + z * m_nXCount;
            return nIndex;
        }


        // 输出是 Grid索引
        public void CalcGridXZ(int nIndex, out int x, out int z)
        {
            // Example: index 25 with nXCount 11 gives x 3 and z 2.
            x = nIndex % m_nXCount;
            z = nIndex / m_nXCount;
        }

        public void GridToWorldSpace(int nGridX, int nGridZ, out int x, out int z)
        {
            // Returns the cell's center: cell 3 with border 100 gives 350.
            x = nGridX * m_nGridBorder + (m_nGridBorder / 2);
            z = nGridZ * m_nGridBorder + (m_nGridBorder / 2);
        }


        public int ClampX(int x)
        {
            if (x < 0) { return 0; }
            if (x >= m_nXCount) { return m_nXCount - 1; }
            return x;
        }

        public int ClampZ(int z)
        {
            if (z < 0) { return 0; }
            if (z >= m_nZCount) { return m_nZCount - 1; }
            return z;
        }

        public void ClampXZ(ref int x, ref int z)
        {
            if (x < 0) { x = 0; }
            else if (x >= m_nXCount) { x = m_nXCount - 1; }
            if (z < 0) { z = 0; }
            else if (z >= m_nZCount) { z = m_nZCount - 1; }
        }




        /// <summary>
        /// Checks against the same clamped square of side 2 * dist + 1 that GetGridsAround lists.
        /// </summary>
        public bool IsAround(int nCenterIndex, int dist, int nCheckIndex)
        {
            int nCenterX, nCenterZ;
            CalcGridXZ(nCenterIndex, out nCenterX, out nCenterZ);


            int nStartX = ClampX(nCenterX - dist);
            int nEndX = ClampX(nCenterX + dist);


            int nStartZ = ClampZ(nCenterZ - dist);
            int nEndZ = ClampZ(nCenterZ + dist);


            int x, z;
            CalcGridXZ(nCheckIndex, out x, out z);

            return x >= nStartX && x <= nEndX && z >= nStartZ && z <= nEndZ;
        }

        // nW 包括自己所住的那个格子[nCenterIndex]
        public int GetGridsAround(int nCenterIndex, int dist, int[] gridsRet)
        {
            int centerX, centerZ;
            CalcGridXZ(nCenterIndex, out centerX, out centerZ);


            int startX = ClampX(centerX - dist);
            int endX = ClampX(centerX + dist);


            int startZ = ClampZ(centerZ - dist);
            int endZ = ClampZ(centerZ + dist);



            // gridsRet must hold at least (2 * dist + 1)^2 entries. Cells are written with X outer
            // and Z inner, and the count written is returned. Example: center (0,0) with dist 1 is
            // clamped to x 0..1 and z 0..1, which gives 4 cells.
            int nRetCnt = 0;
            for (int i = startX; i <= endX; ++i)
            {
                for (int j = startZ; j <= endZ; ++j)
                {
                    gridsRet[nRetCnt] = CalcGridIndex(i, j);
                    nRetCnt++;
                }
            }

            return nRetCnt;
        }
    }

}
