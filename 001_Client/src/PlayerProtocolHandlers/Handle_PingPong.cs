/*
 * Passes each F2C_PONG message from the fight server to the shared CPingPongSystem instance, which
 * records the reply and adjusts the time.
 */
using Cool;
using Cool.Share;
using Cool.Share.Protocol;
using ProtoID = Cool.Share.Define.ProtoID;

namespace Cool.PlayerProtocolHandlers
{
    /// <summary>
    /// 心跳请求
    /// </summary>
    public static class Handle_PingPong
    {
        [ProtocolHandler(ProtoID.F2C_PONG)]
        private static void Handler_Pong(INetSession session, object _msg)
        {
            F2C_PONG pong = (F2C_PONG)_msg;
            Cool.CPingPongSystem.Inst.OnPong(pong);
        }
    }
}
