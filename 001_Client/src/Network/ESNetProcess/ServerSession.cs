/*
 * Session that forwards every send and close to SocketHandler with the stored Connection, so both
 * properties must be set before use.
 */
using ESNet;

namespace Cool.ESNetProcess
{
    /// <summary>
    /// 服务器和一个客户端之间的会话，通过客户端的连接和消息处理器发送
    /// </summary>
    public class ServerSession : NetSessionBase
    {
        public ESNetConnection Connection { get; set; }

        public SocketHandlerBase<ServerSession> SocketHandler { get; set; }

        public override void Send(byte[] bytes)
        {
            // The whole array is sent, and its length becomes the byte count.
            SocketHandler.Send(Connection, bytes, (uint)bytes.Length);
        }

        public override void Send(object msg)
        {
            SocketHandler.Send(Connection, msg);
        }

        public override void Close()
        {
            base.Close();
            SocketHandler.CloseSocket(Connection);
        }
    }
}
