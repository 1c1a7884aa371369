/*
 * Network handlers that apply server buff changes to fighters in the current scene. A single
 * F2C_Changebuff message and each entry of a reconnect batch are dispatched the same way.
 * CB_CREATE calls AddBuff with the config id, buff id and source info, CB_DESTROY calls RemoveBuff
 * with the buff id, and any other change type is ignored.
 */
using Cool.Share;
using Cool.Share.Define;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_Buff
    {
        [ProtocolHandler(ProtoID.F2C_Changebuff)]
        static void Handle_Changebuff(INetSession session, object _msg)
        {
            var msg = (Cool.Share.Protocol.F2C_Changebuff)_msg;
            Fighter player = (Helper.CurrScene.GetGameObj(msg.playerid)) as Fighter;
            // Messages for an unknown object, a non-Fighter or a fighter without a buff component
            // are dropped here without a log.
            if (player != null && player.BuffComp != null)
            {
                switch (msg.eChangeBuffType)
                {
                    case Cool.Share.Protocol.E_ChangeBuff.CB_CREATE:
                        {
                            player.BuffComp.AddBuff(msg.buffConfigID, msg.buffID, msg.psInfo);
                            break;
                        }
                    case Cool.Share.Protocol.E_ChangeBuff.CB_DESTROY:
                        {
                            player.BuffComp.RemoveBuff(msg.buffID);
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        [ProtocolHandler(ProtoID.F2C_SyncReconnectChangeBuff)]
        static void Handle_SyncReconnectChangeBuff(INetSession session, object _msg)
        {
            var msg = (Cool.Share.Protocol.F2C_SyncReconnectChangeBuff)_msg;
            if (msg == null)
            {
                Global.Log.Error("Handle_SyncReconnectChangeBuff failed, msgs == null");
                return;
            }

            // Entries apply in list order, so a create followed by a destroy of the same buff id
            // leaves it removed. An entry whose fighter cannot be found is logged and skipped, and
            // the remaining entries still run.
            foreach (var item in msg.changeBuffList)
            {
                var player = (Helper.CurrScene.GetGameObj(item.playerid)) as Fighter;
                if (player != null && player.BuffComp != null)
                {
                    switch (item.eChangeBuffType)
                    {
                        case Cool.Share.Protocol.E_ChangeBuff.CB_CREATE:
                            {
                                player.BuffComp.AddBuff(item.buffConfigID, item.buffID, item.psInfo);
                                break;
                            }
                        case Cool.Share.Protocol.E_ChangeBuff.CB_DESTROY:
                            {
                                player.BuffComp.RemoveBuff(item.buffID);
                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    Global.Log.Error("Handle_SyncReconnectChangeBuff failed , fighter == null !! fighter.BuffComp == null");
                }
            }
        }
    }
}
