/*
 * Keeps live sessions in a dictionary keyed by session ID, creates new sessions with IDs from an
 * ID generator, and broadcasts a message to stored sessions. Creating a session does not store it:
 * the caller must pass it to AddSession before GetSession or Broadcast can see it.
 */
using System.Collections.Generic;

namespace Cool.ESNetProcess
{
    /// <summary>
    /// 服务器的会话管理器，管理服务器和各个客户端之间的会话
    /// </summary>
    public class ServerSessionMgr<TSession>
        where TSession : class, INetSession, new()
    {
        private Dictionary<uint, TSession> m_Sessions = new Dictionary<uint, TSession>();
        private SimpIDGen m_IDGen = new SimpIDGen();

        public ServerSessionMgr()
        {

        }

        /// <summary>
        /// The new session gets the generator's next free ID but is not registered.
        /// </summary>
        public TSession CreateSession()
        {
            TSession session = new TSession();
            session.SessionID = m_IDGen.NextFreeID;

            return session;
        }

        #region 基本的增删改查接口

        public TSession GetSession(uint uSessionID)
        {
            TSession session = null;
            // TryGetValue leaves the session null when the ID is unknown, so callers get null
            // rather than an exception.
            m_Sessions.TryGetValue(uSessionID, out session);

            return session;
        }

        public void AddSession(TSession session)
        {
            Global.Log.Assert(!m_Sessions.ContainsKey(session.SessionID));
            // Dictionary.Add throws on a duplicate ID, whatever the assert above does.
            m_Sessions.Add(session.SessionID, session);
        }

        public void RemoveSession(uint uSessionID)
        {
            m_Sessions.Remove(uSessionID);
        }
        #endregion

        public int CurrSessionCount
        {
            get { return m_Sessions.Count; }
        }

        /// <summary>
        /// Sends to every stored session except the given one, unless bIncludeSelf is set. If the
        /// session is null or unregistered, every stored session receives the message.
        /// </summary>
        public void Broadcast(TSession session, object msg, bool bIncludeSelf = false)
        {
            foreach (var item in m_Sessions.Values)
            {
                if (item!= session)
                {
                    item.Send(msg);
                }
                else
                {
                    if (bIncludeSelf)
                    {
                        item.Send(msg);
                    }
                }
            }
        }
    }
}
