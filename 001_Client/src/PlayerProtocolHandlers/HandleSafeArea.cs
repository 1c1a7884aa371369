/*
 * Routes fight-server safe-area messages: area data goes to the client world's safe-area
 * component, and the player's out-of-safe-area flag switches the smoke screen effect on or off.
 */
using Cool;
using Cool.Share;
using Cool.Share.Protocol;
using ProtoID = Cool.Share.Define.ProtoID;

namespace Cool.PlayerProtocolHandlers
{
    /// <summary>
    /// 安全区域处理
    /// </summary>
    public static class HandleSafeArea
    {
		[ProtocolHandler(ProtoID.F2C_SafeAreaData)]
        public static void HandleSafeAreaData(INetSession session, object obj)
        {
            F2C_SafeAreaData msg = obj as F2C_SafeAreaData;

            Main.Inst.ClientWorld.SafeArea.Receive(msg);
        }

		[ProtocolHandler(ProtoID.F2C_PlayerSafeArea)]
        public static void HandlePlayerSafeArea(INetSession session, object obj)
        {
            F2C_PlayerSafeArea msg = obj as F2C_PlayerSafeArea;

            Main.Inst.ClientWorld.SmokeScreenEffect.isOn = msg.outOfSafeArea;
        }
    }
}
