/*
 * Hands items from producer threads to one consuming thread that handles them in batches. Push
 * appends to a cache list under a lock. Breath moves everything from the cache to a processing
 * list under that lock, then runs the handler outside it on up to the per-frame limit. Items past
 * the limit are left for the next call.
 */
using System;
using System.Collections.Generic;


namespace Cool
{
    public class ThreadCommunicateQueue<T>
    {
        Action<T> m_Handler;
        int m_nMaxProcessCountPerFrame;

        public ThreadCommunicateQueue(Action<T> handler, int nMaxProcessCountPerFrame = 5)
        {
            // The asserts report a null handler or a limit that is not positive, but they do not
            // stop construction.
            Global.Log.Assert(handler != null);
            Global.Log.Assert(nMaxProcessCountPerFrame > 0);
            m_Handler = handler;
            m_nMaxProcessCountPerFrame = nMaxProcessCountPerFrame;

        }

        // 所有线程均会访问的数据，
        object m_Locker = new object();
        LinkedList<T> m_QCachePacks = new LinkedList<T>();

        // 主线程处理的数据
        LinkedList<T> m_QProcessingPacks = new LinkedList<T>();

        /// <summary>
        /// 压入要处理的数据
        /// </summary>
        public void Push(T msg)
        {
            lock (m_Locker)
            {
                m_QCachePacks.AddLast(msg);
            }
        }

        /// <summary>
        /// 统一处理数据
        /// </summary>
        /// <param name="bForceProcessAll">是否强制处理凑在队列中的数据</param>
        public void Breath(bool bForceProcessAll = false)
        {
            lock (m_Locker)
            {
                while (true)
                {
                    LinkedListNode<T> it = m_QCachePacks.First;
                    if (it != null)
                        m_QCachePacks.RemoveFirst();
                    else
                        break;
                    // The node removed from the cache is appended as it is, so no new node is
                    // allocated. The lock is held only for this move, not while handling.
                    m_QProcessingPacks.AddLast(it);
                }

            }

            int handleCount = 0;
            LinkedListNode<T> pack = null;
            while (true)
            {
                // Example: with the default limit of 5 and 12 items, three calls handle 5, 5 and
                // 2. Items that the handler pushes wait in the cache for the next Breath, even
                // when all are forced.
                if (handleCount >= m_nMaxProcessCountPerFrame && !bForceProcessAll)
                    break;
                
                pack = m_QProcessingPacks.First;
                if (pack == null)
                    break;
                m_QProcessingPacks.RemoveFirst();
                try
                {
                    m_Handler.Invoke(pack.Value); // 处理packet

                }
                catch (Exception e)
                {
                    // A failing item is logged and still counts toward the limit; handling goes on
                    // with the rest.
                    Global.Log.Exception(e);
                }

                handleCount++;
            }

        }

        /// <summary>
        /// 处理完对列中所有的PACKET
        /// </summary>
        public void ProcessAll()
        {
            Breath(true);
        }

        /// <summary>
        /// 剩余的PACKET数量
        /// </summary>
        public int LeftPackCount
        {
            // Counts only items already moved to the processing list, not items pushed since the
            // last Breath. The processing list is read without the lock, so this belongs on the
            // consuming thread.
            get { return m_QProcessingPacks.Count; }
        }
    }
}
