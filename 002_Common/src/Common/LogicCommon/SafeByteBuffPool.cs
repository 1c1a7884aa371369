/*
 * Pools byte arrays by size rounded up to a multiple of 256, behind one lock shared by Pop and
 * Push. Pop reuses a queued array of the rounded size or allocates one. Push files an array back
 * under its length.
 */
using System.Collections.Generic;


namespace Cool
{
    // 线程安全的消息池
    public class SafeByteBuffPool
    {
        private Dictionary<int, Queue<byte[]>> m_Pool = new Dictionary<int, Queue<byte[]>>();

        // 线程安全的锁
        private readonly object m_Locker = new object();

        // 取 
        public byte[] Pop(int byteSize)
        {
            lock (m_Locker)
            {
                int nSuitableSize = GetSuitableSize(byteSize);

                Queue<byte[]> poolQueue = null;
                byte[] retBytes = null;
                if (!m_Pool.TryGetValue(nSuitableSize, out poolQueue))
                {
                    poolQueue = new Queue<byte[]>();
                    m_Pool.Add(nSuitableSize, poolQueue);
                }

                // A reused array still holds the bytes of its last user, and its length can exceed
                // byteSize.
                if (poolQueue.Count == 0)
                {
                    // change to Suitable size;
                    retBytes = new byte[nSuitableSize];
                }
                else
                {
                    retBytes = poolQueue.Dequeue();
                }

                return retBytes;
            }
        }

        // 还
        public void Push(byte[] bytes)
        {
            lock (m_Locker)
            {
                // The length must match a queue created by an earlier Pop, or the indexer throws
                // KeyNotFoundException; arrays from Pop always match.
                var poolQueue = m_Pool[bytes.Length];
                
                poolQueue.Enqueue(bytes);
            }
        }

        private int GetSuitableSize(int size)
        {
            int nSuitableSize = size;
            // Example: 300 % 256 is 44, so 300 becomes 512; 256 stays 256, and 0 stays 0.
            int yu = size % 256;
            if (yu != 0)
            {
                nSuitableSize = size + 256 - yu;
            }

            return nSuitableSize;
        }
    }
}
