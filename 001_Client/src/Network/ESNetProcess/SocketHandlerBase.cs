/*
 * Converts between network bytes and message objects for a connection. Incoming data is decoded by
 * the buffer processor chain, mapped from protocol ID to a type by ProtocolSettings, deserialized
 * by MsgFormatter and queued on ProtocolDispatcher. Outgoing messages take the reverse path:
 * serialize, look up the ID, encode through the same chain, then let ProtocolFormatter frame the
 * ID with the bytes before the socket sends them. MsgFormatter, ProtocolFormatter,
 * ProtocolSettings and ProtocolDispatcher must all be assigned before data flows.
 */
using System;
using ESNet;

namespace Cool.ESNetProcess
{
    /// <summary>
    /// 消息处理器
    /// </summary>
    public class SocketHandlerBase<TSession> : IClientSocketHandler<ESNetConnection>
        where TSession : class, INetSession, new()
    {
        /// <summary>
        /// Holds the processors added through AddProtocolProcessor; both decoding and encoding run
        /// through it.
        /// </summary>
        private BuffProcessor m_BufferProcessor = new BuffProcessor();

        private const int MAX_BUFF_LEN = 65535;
        /// <summary>
        /// Every message sent through Send(socket, msg) is serialized into this same 65535-byte
        /// array.
        /// </summary>
        private Byte[] m_TempBuf = new Byte[MAX_BUFF_LEN];

        /// <summary>
        /// 协议格式化
        /// </summary>
        public IFormatter MsgFormatter{get;set;}
        public IProtocolFormatter ProtocolFormatter { get; set; }
        /// <summary>
        /// 协议配置器，逻辑层可根据具体情况实现
        /// </summary>
        public IProtocolSettings ProtocolSettings { get; set; }
        /// <summary>
        /// 协议派发器
        /// </summary>
        public ProtocolDispatcherBase<TSession> ProtocolDispatcher { get; set; }

        /// <summary>
        /// 收到数据包
        /// </summary>
        public delegate void NewProtocolNotfiy();
        /// <summary>
        /// 新协议到达
        /// </summary>
        public event NewProtocolNotfiy OnNewProtocolArrive;

        /// <summary>
        /// 添加协议处理过程
        /// </summary>
        /// <param name="processor">协议处理过程</param>
        public void AddProtocolProcessor(IBuffProcessor processor)
        {
            m_BufferProcessor.AddProcessor(processor);
        }

        #region IClientSocketHandler<ESNetConnection> 成员

        public virtual void CloseSocket(ESNetConnection socket)
        {
            if (socket.GetConnectionState() == ESNetConnectionState.ON)
            {
                socket.Close();
            }            
        }

        /// <summary>
        /// 收到数据
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="nProtocolID"></param>
        /// <param name="data"></param>
        public virtual void OnReceiveData(ESNetConnection connection,
                                                int nProtocolID,
                                                Byte[] data)
        {
            // Decoding runs first, so the processors see the bytes as they arrived, before
            // deserialization.
            Byte[] bufDecoded = m_BufferProcessor.DecodeBuffer(data);

            Type protocolType = ProtocolSettings.GetProtocolType(nProtocolID);
            Object msg = MsgFormatter.Deserialize(bufDecoded, protocolType);

            // 将消息添加到队列，等待被处理
            ProtocolDispatcher.PushPack(connection, msg, nProtocolID);
            // The message is only queued here; its handler runs later, when the dispatcher's
            // Breath drains the queue. The event only signals that something arrived.
            if (null != OnNewProtocolArrive)
            {
                // 触发收到新数据消息
                OnNewProtocolArrive();
            }
        }
        #endregion

        #region IClientSocketHandler 成员

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="msg"></param>
        public void Send(ESNetConnection socket, Object msg)
        {
            if (socket.GetConnectionState() == ESNetConnectionState.ON)
            {
                Byte[] buff = m_TempBuf;
                // Serialize returns the number of bytes written, and that count is passed on as
                // the length.
                UInt32 nBuffLen = MsgFormatter.Serialize(msg, buff);

                // The ID comes from the message's runtime type, so that type must be registered in
                // ProtocolSettings.
                int nProtocolID = ProtocolSettings.GetProtocolID(msg.GetType());
                Send(socket, nProtocolID, buff, nBuffLen);
            }
        }

        /// <summary>
        /// 发送数据到服务器
        /// </summary>
        /// <param name="nProtocolID">封包的协议号</param>
        /// <param name="buff">数据缓冲区</param>
        /// <param name="len">数据的长度</param>
        public void Send(ESNetConnection socket, int nProtocolID, Byte[] buff, UInt32 len)
        {
            if (socket.GetConnectionState() == ESNetConnectionState.ON)
            {
                // Processors may change both the bytes and the length, hence the ref len.
                buff = m_BufferProcessor.EncodeBuffer(buff, ref len);
                DoSend(socket, nProtocolID, buff, len);
            }
        }        

        /// <summary>
        /// Sends the bytes exactly as given, with no processor chain, no protocol ID framing and no
        /// connection state check.
        /// </summary>
        public void Send(ESNetConnection socket, Byte[] buff, UInt32 len)
        {
            socket.Send(buff, len);
        }

        public virtual void DoSend(ESNetConnection socket, int nProtocolID, Byte[] buff, UInt32 len)
        {
            // Framing with the protocol ID happens after encoding, so the ID header does not pass
            // through the processors.
            buff = ProtocolFormatter.Serialize(nProtocolID, buff, ref len);
            socket.Send(buff, len);
        }

        public virtual void Shutdown()
        {

        }

        #endregion

        /// <summary>
        /// Stored as a connection's user data, linking the socket back to its session ID and its
        /// handler.
        /// </summary>
        public class ConnectionUserData
        {
            public UInt32 uSessionID;
            public SocketHandlerBase<TSession> socketHandler;
        }
    }
}
