/*
 * Handles scene messages from the server. On a disappear message, the named object is removed from
 * the current fight scene and shut down, and a fighter is also dropped from the fighter manager by
 * player UID. An unknown object ID, or no current fight scene, does nothing.
 */
using ESNet;
using Cool.Share.Define;
using Cool.Share.Protocol;
using Cool.PlayerProtocolHandlers;

namespace Cool.PlayerProtocolHandlers
{
    public static class SceneNetWork
    {
        [ProtocolHandler(ProtoID.F2C_ChangeScene)]
        static void Handler_ChangeScene(INetSession session, object _msg)
        {
            F2C_ChangeScene msg = (F2C_ChangeScene)_msg;
        }

        [ProtocolHandler(ProtoID.F2C_Disappear)]
        static void Handler_Disappear(INetSession session, object _msg)
        {
            F2C_Disappear msg = (F2C_Disappear)_msg;
            if (Helper.CurrFightScene != null)
            {
                LogicGameObj obj = Helper.CurrFightScene.GetGameObj(msg.uObjID);
                if (obj != null)
                {
                    Helper.CurrFightScene.Leave(obj);
                    obj.Shutdown();
                    // Flushes the removal queue now, so the object leaves the manager at once
                    // rather than at the scene's next Breath.
                    Helper.CurrFightScene.ClearGameObjsRemoved();
                    if (obj.eObjType == OBJ_TYPE.FIGHTER)
                    {
                        Main.Inst.ClientWorld.FighterMgr.RemoveFighter(((Fighter)obj).PlayerUID);
                    }
                }
            }
        }
    }
}
