/*
 * Applies a server inventory update to the local player's backpack through SetItem and then tells
 * the weapon bar that items changed.
 */
using Cool.Share;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_Inventory
    {
        [ProtocolHandler(ProtoID.F2C_RefreshInventoryItem)]
        static void Handler_RefreshInventoryItem(INetSession session, object _msg)
        {
            F2C_RefreshInventoryItem msg = _msg as F2C_RefreshInventoryItem;
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            InventoryComp comp = Main.Inst.Player.Fighter.InventoryComp;
            // The count and unique id decide, inside SetItem, whether this adds, replaces or
            // removes a backpack item.
            comp.SetItem(new InventoryItem(msg.configId, msg.itemCount, msg.uniqueId));

            // 技能栏变化
            UIWeapon uiWeapon = Main.Inst.BattleUI.GetUI<UIWeapon>();
            if (uiWeapon == null)
            {
                return;
            }
            uiWeapon.OnItemChange();
        }
    }
}
