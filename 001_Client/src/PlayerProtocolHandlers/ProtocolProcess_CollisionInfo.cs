/*
 * Receives CollisionInfo messages from the network and hands them to the client world's collision
 * manager, which dispatches them by eStatus.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_CollisionInfo
    {
        /// <summary>
        /// Registered for ProtoID.CollisionInfo; the message is dropped when there is no manager.
        /// </summary>
        [ProtocolHandlerAttribute(ProtoID.CollisionInfo)]
        static private void Handler_CollisionInfo(INetSession session, System.Object _msg)
        {
            var msg = (CollisionInfo)_msg;
            Global.Log.Assert(msg != null);

            CCollisionObjMgr collisionObjMgr = Main.Inst.ClientWorld.CollisionObjMgr;
            Global.Log.Assert(collisionObjMgr!=null);
            if (collisionObjMgr != null)
            {
                collisionObjMgr.HandleCollisionInfo(msg);
            }
        }
    }
}
