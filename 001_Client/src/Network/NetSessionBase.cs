/*
 * Base session that tracks whether it is closed and calls one optional handler on disconnect;
 * subclasses supply how bytes and objects are sent. A session starts closed, and only OnConnect
 * marks it open.
 */
using System;

namespace Cool
{
    public abstract class NetSessionBase : INetSession
    {
        public abstract void Send(byte[] bytes);

        public abstract void Send(object msg);

        /// <summary>
        /// 关闭标志
        /// </summary>
        public bool bIsClose = true;
        /// <summary>
        /// 断线处理器
        /// </summary>
        Action<INetSession> m_DisconnectHandler;
        /// <summary>
        /// 自定义数据
        /// </summary>
        public Object UserData { get; set; }

        /// <summary>
        /// 会话ID
        /// </summary>
        public uint SessionID { get; set; }

        public virtual void Close()
        {
            // Only sets the flag; it does not call the disconnect handler.
            bIsClose = true;
        }

        public virtual void OnConnect()
        {
            bIsClose = false;
        }

        public virtual void OnDisconnect()
        {
            bIsClose = true;

            // The flag is set before the handler runs, so the handler already sees the session as
            // closed.
            if(null != m_DisconnectHandler)
            {
                m_DisconnectHandler(this);
            }
        }

        public void SetDisconnectHandler(Action<INetSession> action)
        {
            // Replaces any previous handler; passing null removes it.
            m_DisconnectHandler = action;
        }
    }

}
