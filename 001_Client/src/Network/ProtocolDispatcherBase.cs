/*
 * Queues incoming network events and runs them later on whichever thread calls Breath. Producers
 * add packs to a cache list under a lock. Each Breath moves every cached pack into a processing
 * list, then dispatches packs in arrival order up to a per-frame limit. Each pack's handler is
 * found by protocol ID and its session through the subclass's GetSession. Leftover packs stay
 * queued for the next Breath, and ProcessAll drains everything at once. Connect and disconnect
 * events share the queue, so they keep their order relative to messages.
 */
using System;
using System.Collections.Generic;

namespace Cool
{
    /// <summary>
    /// One queued event; connect and disconnect packs set only opCode and arg, leaving nProtocolID
    /// at 0 and msg null.
    /// </summary>
    public class ProtocolPack
    {
       // Msg Client Define
        // Data Socket Define
        public DispatcherOpCode opCode;//op code

        public int nProtocolID;//info pid
        public object msg;//info msgID  protocol
        /// <summary>
        /// The connection the pack came from; GetSession receives the whole pack and can use this
        /// to find the session.
        /// </summary>
        public object arg;//client

    }


    /// <summary>
    /// 协议派发器基类
    /// </summary>
    public abstract class ProtocolDispatcherBase<TSession> :
        CompBase,
        IProtocolDispatcher
        where TSession : class, INetSession, new()
    {
        public delegate void ProtocolHandler(INetSession session, object msg);

        /// <summary>
        /// 每次处理协议的时候最大处理的协议数量
        /// 主要用于协议处理不过来的时候，返回一些无比处理的数据，防止数据误处理
        /// </summary>
        private int m_nMaxProcessCountPerFrame;

        /// <summary>
        /// 存储区
        /// </summary>
        private Object m_Locker = new Object();
        /// <summary>
        /// Producers write only to this list, and only while holding m_Locker; Breath empties it
        /// into the processing list.
        /// </summary>
        private LinkedList<ProtocolPack> m_QCachePacks = new LinkedList<ProtocolPack>();
        /// <summary>
        /// 正在等待被处理的包队列
        /// </summary>
        private LinkedList<ProtocolPack> m_QProcessingPacks = new LinkedList<ProtocolPack>();
        /// <summary>
        /// 协议处理器
        /// </summary>
        private Dictionary<int, ProtocolHandler> m_mapProtocolHandlers = new Dictionary<int, ProtocolHandler>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nMaxProcessCountPerFrame">最大每帧处理协议数目</param>
        public ProtocolDispatcherBase(int nMaxProcessCountPerFrame = 5)
        {
            // The limit must be positive. With the default of 5, a Breath that finds 8 packs
            // handles 5 and leaves 3.
            Global.Log.Assert(nMaxProcessCountPerFrame > 0);
            m_nMaxProcessCountPerFrame = nMaxProcessCountPerFrame;
        }

        /// <summary>
        /// 获得协议处理器
        /// </summary>
        public Dictionary<int, ProtocolHandler> ProtocolHandlers
        {
            get { return m_mapProtocolHandlers; }
            // The setter replaces the whole table, dropping handlers added before.
            set { m_mapProtocolHandlers = value; }
        }
       
        /// <summary>
        /// 从会话队列中解析数据包
        /// </summary>
        public void PushPack(object arg,  object msg, int nProtocolID)
        {
            // PushPack, SetClientOpCode and the transfer in Breath all take m_Locker, so packs can
            // be added from another thread while a Breath runs.
            lock (m_Locker)
            {
                ProtocolPack pack = new ProtocolPack();

                pack.opCode = DispatcherOpCode.PROTOCOL;
                pack.arg = arg;
                pack.nProtocolID = nProtocolID;
                pack.msg = msg;

                m_QCachePacks.AddLast(pack);
            }
        }

        /// <summary>
        /// Queues a connect or disconnect event in order with messages; Breath routes it to
        /// OnNewConnect or OnDisConnect.
        /// </summary>
        public void SetClientOpCode(Object arg, DispatcherOpCode opCode)
        {
            lock (m_Locker)
            {
                ProtocolPack pack = new ProtocolPack();
                pack.opCode = opCode;
                pack.arg = arg;
                m_QCachePacks.AddLast(pack);
            }
        }

        /// <summary>
        /// 处理新会话连接
        /// </summary>
        /// <param name="pack"></param>
        public virtual void OnNewConnect(ProtocolPack pack)
        {

        }

        /// <summary>
        /// 处理会话断开
        /// </summary>
        /// <param name="pack"></param>
        public virtual void OnDisConnect(ProtocolPack pack)
        {

        }

        /// <summary>
        /// 执行协议
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // Calls the bool overload with false, which keeps the per-frame limit.
            Breath(false);
        }

        /// <summary>
        /// 执行协议（功能同上）
        /// </summary>
        public void Breath(bool bForceProcessAll = false)
        {
            lock (m_Locker)
            {
                // 将已经到达的数据添加到队列的最后
                while (true)
                {
                    // Nodes are moved, not copied, so arrival order is kept; the lock is held only
                    // for this move.
                    LinkedListNode<ProtocolPack> node = m_QCachePacks.First;
                    if (null == node) break;

                    m_QCachePacks.RemoveFirst();

                    // 增加到待处理的包队列中
                    m_QProcessingPacks.AddLast(node);
                }
            }

            int i = 0;
            LinkedListNode<ProtocolPack> lNPack = null;
            while (true)
            {
                // With bForceProcessAll set, the limit is ignored and the loop runs until the
                // processing list is empty.
                if (i >= m_nMaxProcessCountPerFrame)
                {
                    if (!bForceProcessAll) break;
                }

                lNPack = m_QProcessingPacks.First;
                if (null == lNPack) break;
                // The pack is removed before its handler runs, so a pack whose handler throws is
                // not retried.
                m_QProcessingPacks.RemoveFirst();//取出后从待处理队列中清除

                try
                {
                    ProtocolPack pack = lNPack.Value;

                    // 处理数据包
                    switch (pack.opCode)
                    {
                        case DispatcherOpCode.PROTOCOL:
                            {
                                ProtocolHandler protocolHandler;
                                bool bExist = m_mapProtocolHandlers.TryGetValue(pack.nProtocolID, out protocolHandler);
                                if (!bExist)
                                {
                                    Global.Log.Warning("Can not find protocol handler for this protocol id " + pack.nProtocolID);
                                    // continue skips the ++i below, so packs dropped for a missing
                                    // handler or session do not count toward the per-frame limit.
                                    continue;
                                }

                                TSession session = GetSession(pack);
                                if (null == session)
                                {
                                    Global.Log.Warning("Can not find client session for protocol id " + pack.nProtocolID);
                                    continue;
                                }

                                // An exception from a handler is caught and logged below, and the
                                // loop moves on to the next pack.
                                protocolHandler(session, pack.msg); // process client request
                            }
                            break;
                        case DispatcherOpCode.NEW_CONNECT:
                            OnNewConnect(pack);
                            break;

                        case DispatcherOpCode.DISCONNECT:
                            OnDisConnect(pack);
                            break;

                        default:
                            {
                                Global.Log.Error("Unknow Dispatcher Op Code " + pack.opCode);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Global.Log.Exception(ex);
                }

                // Counted after handling, including packs whose handler threw.
                ++i;
            }
        }

        public void ProcessAll()
        {
            Breath(true);
        }

        /// <summary>
        /// 增加协议处理器
        /// </summary>
        public void AddProtocolHandler(int nProtocolID, ProtocolHandler handler)
        {
            // 检查是否重复
            Global.Log.Assert(!m_mapProtocolHandlers.ContainsKey(nProtocolID));

            // 检查是否允许空处理器
            Global.Log.Assert(null != handler);

            // Dictionary.Add throws on a duplicate ID even if the asserts above do not stop
            // execution.
            m_mapProtocolHandlers.Add(nProtocolID, handler);
        }

        /// <summary>
        /// 批量增加协议处理器
        /// </summary>
        public void AddProtocolHandlers(Dictionary<int, ProtocolHandler> handlers)
        {
            // Unlike AddProtocolHandler, this runs no asserts. A duplicate ID throws from
            // Dictionary.Add, and entries already added from the batch stay in the table.
            foreach (var handler in handlers)
            {
                m_mapProtocolHandlers.Add(handler.Key, handler.Value);
            }
        }

        public int LeftPackCount
        {
            get
            {
                int nLeft = 0;
                lock (m_Locker)
                {
                    nLeft = m_QCachePacks.Count;
                }
                // Only the cache count is read under the lock; the processing count is added after
                // the lock is released.
                return nLeft + m_QProcessingPacks.Count;
            }
        }

        public int GetLeftPackCount()
        {
            return LeftPackCount;
        }

        /// <summary>
        /// 清除所有协议内容
        /// </summary>
        public void ClearPacks()
        {
            lock (m_Locker)
            {
                m_QCachePacks.Clear();
            }

            // Packs already moved to the processing list but not yet handled are dropped as well.
            m_QProcessingPacks.Clear();
        }

        /// <summary>
        /// Subclasses map a pack to its session; returning null makes Breath log a warning and skip
        /// the pack.
        /// </summary>
        protected abstract TSession GetSession(ProtocolPack pack);
    }
}
