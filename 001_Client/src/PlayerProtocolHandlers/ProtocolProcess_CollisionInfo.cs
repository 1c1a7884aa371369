using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_CollisionInfo
    {
        [ProtocolHandlerAttribute(ProtoID.CollisionInfo)]
        static private void Handler_CollisionInfo(INetSession session, System.Object _msg)
        {
            var msg = (CollisionInfo)_msg;
            Global.Log.Assert(msg != null);

            CCollisionObjMgr ob = Main.Inst.ClientWorld.CollisionObjMgr;
            Global.Log.Assert(ob!=null);
            if (ob != null)
            {
                ob.HandleCollisionInfo(msg);
            }
        }
    }
}
