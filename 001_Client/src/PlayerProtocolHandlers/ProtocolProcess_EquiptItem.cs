/*
 * Registers handlers for three server messages. Each looks up the fighter by player id in the
 * current scene, returns if it is absent, and applies the change to that fighter's EquiptComp.
 * Only for the local player does each then refresh the weapon bar or the equipment window.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_EquiptItem
    {
        [ProtocolHandler(ProtoID.F2C_EquiptItem)]
        static void Handler_EquiptItem(INetSession session, object _msg)
        {
            F2C_EquiptItem msg = _msg as F2C_EquiptItem;

            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            if (fighter == null)
            {
                return;
            }
            // A config id of 0 means the slot was cleared, so the empty item is stored instead of
            // a new one.
            if (msg.itemConfigId == 0)
            {
                fighter.EquiptComp.SetEquipt(msg.equiptSlot, Item.emptyItem);
            }
            else
            {
                fighter.EquiptComp.SetEquipt(msg.equiptSlot, new Item(msg.itemConfigId, 1));
            }

            // SetEquipt already ignores bad slots. This check protects the cast to EquiptType and
            // the Get call that come next.
            if (msg.equiptSlot < 0 || msg.equiptSlot >= (int)config.item.EquiptType.E_MAX_NUM)
            {
                return;
            }

            if (!fighter.IsSelf)
            {
                return;
            }

            // 技能栏变化
            UIWeapon uiWeapon = Main.Inst.BattleUI.GetUI<UIWeapon>();
            if (uiWeapon == null)
            {
                return;
            }
            // The slot index doubles as the equipment type passed to the weapon bar.
            uiWeapon.OnEquiptChange((config.item.EquiptType)msg.equiptSlot, fighter.EquiptComp.Get(msg.equiptSlot)
                , false);

            UIEquiptWnd uiEquipt = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            // 装备装备界面
            if (uiEquipt == null || !uiEquipt.IsVisible())
            {
                return;
            }
            // The equipment window is refreshed only while it is visible.
            uiEquipt.RefreshItem(msg.equiptSlot);
        }

        [ProtocolHandler(ProtoID.F2C_EquiptEmbedItem)]
        static void Handler_EquiptEmbedItem(INetSession session, object _msg)
        {
            F2C_EquiptEmbedItem msg = _msg as F2C_EquiptEmbedItem;

            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            if (fighter == null)
            {
                return;
            }
            // Get returns null for an out-of-range slot, and Empty is read from it directly.
            EquiptItem equipt = fighter.EquiptComp.Get(msg.equiptSlot);
            if (equipt.Empty)
            {
                return;
            }
            // As with equipment, a config id of 0 stores the empty item in that attachment slot.
            if (msg.itemConfigId == 0)
            {
                fighter.EquiptComp.SetEmbedEquiptItem(msg.equiptSlot, msg.embedSlot, Item.emptyItem);
            }
            else
            {
                fighter.EquiptComp.SetEmbedEquiptItem(msg.equiptSlot, msg.embedSlot, new Item(msg.itemConfigId, 1));
            }

            if (!fighter.IsSelf)
            {
                return;
            }
            UIEquiptWnd uiEquipt = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            // 装备装备界面
            if (uiEquipt == null || !uiEquipt.IsVisible())
            {
                return;
            }
            uiEquipt.RefreshEmbedItem(msg.equiptSlot, msg.embedSlot);
        }

        [ProtocolHandler(ProtoID.F2C_SwicthAttackType)]
        static void Handler_SwitchAttackType(INetSession session, object _msg)
        {
            F2C_SwicthAttackType msg = _msg as F2C_SwicthAttackType;

            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            if (fighter == null)
            {
                return;
            }
            // A refused switch, such as one to an empty weapon slot, still reaches the UI refresh
            // below.
            fighter.EquiptComp.SwitchAttackType(msg.atkType);

            if (!fighter.IsSelf)
            {
                return;
            }

            // 技能栏变化
            UIWeapon uiWeapon = Main.Inst.BattleUI.GetUI<UIWeapon>();
            if (uiWeapon == null)
            {
                return;
            }
            uiWeapon.OnAttackTypeChange();
        }
    }
}
