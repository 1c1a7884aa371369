/*
 * Hands out increasing IDs starting at 1, in a uint and an int variant. Each read of NextFreeID
 * uses up one ID.
 */
using System;

namespace Cool
{
    /// <summary>
    /// 每次返回下一个可用的ID
    /// </summary>
    public class SimpIDGen
    {
        public const uint InvalidID = 0;
        private uint m_uNextFreeID = 1;
        public uint NextFreeID
        {
            get
            {
                // Wraps to 1 once the counter reaches the maximum, so neither the maximum nor 0 is
                // ever returned: after MaxValue - 1 comes 1.
                if (m_uNextFreeID >= UInt32.MaxValue)
                    m_uNextFreeID = 1;
                return m_uNextFreeID++;
            }
        }
    }

        /// <summary>
    /// 每次返回下一个可用的ID
    /// </summary>
    public class SimpIDGenInt
    {
        public const int InvalidID = -1;
        private int m_nNextFreeID = 1;
        public int NextFreeID
        {
            get
            {
                // Same wrap as the uint version: Int32.MaxValue is skipped, as is InvalidID, and
                // the next ID is 1.
                if (m_nNextFreeID >= Int32.MaxValue)
                    m_nNextFreeID = 1;
                return m_nNextFreeID++;
            }
        }
    }
}
