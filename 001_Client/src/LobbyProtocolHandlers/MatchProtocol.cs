/*
 * Static handlers for lobby-server matchmaking messages, each bound to a protocol ID by the
 * ProtocolHandler attribute. On match success, a client still in the lobby connects to the given
 * fight server, keeps the message on the player and plays a sound; in any other state the message
 * is only logged as an error. The other handlers show the reconnection prompt on the hero-select
 * UI, clear its matching flag when a cancel succeeds, and map lobby error codes to prompt tips.
 * The invalid-room error also clears the matching flag.
 */
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool.LobbyProtocolHandlers
{
    public static class MatchProtocol
    {
        [ProtocolHandler(Share.Define.ProtoID.L2C_MatchSuccess)]
        public static void Handle_MatchSuccess(INetSession session, object _msg)
        {
            L2C_MatchSuccess msg = _msg as L2C_MatchSuccess;

            Global.Log.Debug("匹配成功， 战服IP:{0},端口：{1},验证码:{2},玩家UID：{3},WorldID：{4}, Account：{5}", msg.battleServerIP, msg.battleServerPort, msg.player.verifyCode, msg.player.uRoleUID, msg.uWorldID, Main.Inst.Player.Account);

            if (Helper.IsLobby == true)
            {
                Main.Inst.NetWork.ConnectFightServer(msg.battleServerIP, (int)msg.battleServerPort);
                // The message is kept on the player after the connect call, carrying the verify
                // code and role UID logged above.
                Main.Inst.Player.MatchSuccessMsg = msg;

                AudioManager.Instance.PlaySoundMatchSuccess();
            }
            else
            {
                Global.Log.Error("L2C_MatchSuccess error, Received not in lobby state !");
            }
        }

        [ProtocolHandler(Share.Define.ProtoID.L2C_ReconnectionInquiry)]
        public static void Handle_ReconnectionInquiry(INetSession session, object _msg)
        {
            var ui = Main.Inst.LobbyUI.GetUI<UISelectHero>();
            // The inquiry is shown only when the hero-select UI exists; otherwise nothing happens.
            if (ui!=null)
            {
                Global.Log.Debug("Handle_ReconnectionInquiry");
                ui.ShowReconnectionInquiry();
            }
        }

        [ProtocolHandler(Share.Define.ProtoID.L2C_CancelMatchResponse)]
        public static void Handle_CancelMatchResponse(INetSession session, object _msg)
        {

            var msg = _msg as L2C_CancelMatchResponse;
            Global.Log.Debug("Handle_CancelMatchResponse, success :{0}", msg.success);

            if (msg != null)
            {
                // A failed cancel leaves the matching flag set and shows a tip instead.
                if (msg.success)
                {
                    UISelectHero ui = Main.Inst.LobbyUI.GetUI<UISelectHero>();
                    if (ui != null)
                    {
                        ui.bIsMatch = false;
                    }
                }
                else
                {
                    Helper.UIPrompt.SetTip("TSX00043");
                }
            }
        }

        [ProtocolHandler(Share.Define.ProtoID.L2C_ErrorMsg)]
        public static void Handle_ErrorMsg(INetSession session, object _msg)
        {
            var msg = _msg as L2C_ErrorMsg;

            if (msg != null)
            {
                Global.Log.Debug("Handle_ErrorMsg, errono :{0}", (int)msg.errMsg);

                // Stays null for codes not listed below, so no tip is shown for them.
                string strTip = null;

                switch (msg.errMsg)
                {
                    case Errno.CURR_ROOM_CLOSE:
                        strTip = "TSX00044";
                        break;
                    case Errno.HERO_TYPE_INVLIAD:
                        strTip = "TSX00043";
                        break;
                    // Shares its tip with the invalid-hero-type code, but is the only case that
                    // also resets the hero-select matching flag.
                    case Errno.MATCH_ROOM_INVLIAD:
                        strTip = "TSX00043";
                        {
                            UISelectHero ui = Main.Inst.LobbyUI.GetUI<UISelectHero>();
                            if (ui != null)
                            {
                                ui.bIsMatch = false;
                            }
                        }
                        break;
                    default:
                        break;
                }

                if (string.IsNullOrEmpty(strTip) == false)
                {
                    Helper.UIPrompt.SetTip(strTip);
                }
            }
        }
    }
}
