/*
 * Passes each server tip message to the shared prompt UI, which shows its text content in the
 * panel chosen by the tip id.
 */
using Cool.Share;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_TopInfo
    {
        [ProtocolHandlerAttribute(ProtoID.F2C_TipContent)]
        static void Handler_TipInfo(INetSession session, object _msg)
        {
            F2C_TipContent msg = (F2C_TipContent)_msg;
            // 显示提示
            Helper.UIPrompt.HandleTip(msg.tipID, msg.content);
        }
    }
}
