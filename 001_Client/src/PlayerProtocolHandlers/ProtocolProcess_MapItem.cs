/*
 * Routes map-item messages to the world's MapItemMgr. Create and remove go straight to Create and
 * Remove, while refresh updates one item's count and then the matching entry in the nearby UI
 * list.
 */
using System.Collections.Generic;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_MapItem
    {
        [ProtocolHandler(ProtoID.F2C_CreateMapItem)]
        private static void Handler_CreateMapItem(INetSession session, object _msg)
        {
            F2C_CreateMapItem msg = (F2C_CreateMapItem)_msg;
            Main.Inst.ClientWorld.MapItemMgr.Create(msg.uniqueId, msg.objId,msg.configId, msg.itemCount, msg.pos, msg.dir, msg.sceneId, msg.containerId);
        }

        [ProtocolHandler(ProtoID.F2C_RemoveMapItem)]
        private static void Handler_RemoveMapItem(INetSession session, object _msg)
        {
            F2C_RemoveMapItem msg = (F2C_RemoveMapItem)_msg;
            Main.Inst.ClientWorld.MapItemMgr.Remove(msg.uniqueId);
        }

        [ProtocolHandler(ProtoID.F2C_RefreshMapItem)]
        private static void Handler_RefreshMapItem(INetSession session, object _msg)
        {
            F2C_RefreshMapItem msg = (F2C_RefreshMapItem)_msg;
            var item = Main.Inst.ClientWorld.MapItemMgr.Get(msg.uniqueId);
            // Unknown ids are ignored.
            if (item == null)
                return;

            item.Count = msg.itemCount;

            // 刷新界面
            int index = -1;
            for (int i = 0; i < Main.Inst.ClientWorld.MapItemMgr.NearbyMapItems.Count; i++)
            {
                if (item.UniqueId == Main.Inst.ClientWorld.MapItemMgr.NearbyMapItems[i].UniqueId)
                {
                    index = i;
                    break;
                }
            }

            if (index != -1)
                Helper.RefreshMapItem(index);
        }
    }
}
