/*
 * Keeps a fighter's equipment slots, indexed by equipment type, together with the active attack
 * type, and shows or hides weapon models at their bone locators while registering their renderers
 * with the fighter's material component. SwitchAttackType refuses to switch to a weapon type whose
 * slot is empty. When it does switch, it hides the old weapon model, shows the new one, clears
 * skill touch when leaving melee and then fires the callback with the old and new types. SetEquipt
 * replaces one slot, always hiding the previous model, showing the new one only if it fits the
 * current attack type, and reporting it to the HUD. AfterInit fills every slot, and the other
 * members read slots without null checks, so it must run first.
 */
using Cool.Share;
using UnityEngine;

using Cool.Share.Protocol;

namespace Cool
{
    public class EquiptComp : LogicGameObjComp
    {
        /// <summary>
        /// Signature of the callback fired at the end of a switch that went through, with the
        /// previous and the new attack type.
        /// </summary>
        public delegate void OnSwitchAttackType(Cool.Share.Protocol.AttackType oldType, Cool.Share.Protocol.AttackType newType);

        /// <summary>
        /// Starts at NONE, so activeWeaponType is Equipt_Invalid and activeItem is null until a
        /// switch happens.
        /// </summary>
        private AttackType mAtkType = AttackType.AttackType_NONE;

        // 装备列表
        private EquiptItem[] mEquipts = new EquiptItem[(int)config.item.EquiptType.E_MAX_NUM];

        /// <summary>
        /// Not invoked when the switch is refused or when the type is unchanged.
        /// </summary>
        public OnSwitchAttackType OnSwitchAttackTypeCallback;

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.COMPONENT_TYPE_GEARS;
        }

        public AttackType atkType { get { return mAtkType; } }

        public override void AfterInit()
        {
            base.AfterInit();

            // Each slot gets an empty EquiptItem rather than null, so later Empty checks on any
            // slot work.
            for (int i = 0; i < mEquipts.Length; i++)
            {
                mEquipts[i] = new EquiptItem(0, 0);
            }
        }

        // 自动切换装备武器要判断 （不包含 飞机刷新 可配制独立装备）
        private bool _isFitEquipt(EquiptItem item)
        {
            // Empty slots never fit. Primary, secondary and melee items fit only while the
            // matching attack type is active, so a melee item while PRIMARY is active returns
            // false.
            if (item.Empty)
                return false;
            if (item.item.Config.equiptType == config.item.EquiptType.Equipt_Primary)
            {
                return mAtkType == AttackType.AttackType_PRIMARY;
            }
            else if (item.item.Config.equiptType == config.item.EquiptType.Equipt_Secondary)
            {
                return mAtkType == AttackType.AttackType_SSECONDARY;
            }
            else if (item.item.Config.equiptType == config.item.EquiptType.Equipt_Melee)
            {
                return mAtkType == AttackType.AttackType_MELEE;
            }
            // Any other equipment type is treated as fitting whatever the attack type.
            return true;
        }

        // 当前激活的装备（武器）类型
        public config.item.EquiptType activeWeaponType
        {
            get
            {
                // Turns the attack type into the equipment type whose numeric value activeItem
                // uses as the slot index.
                switch (mAtkType)
                {
                    case AttackType.AttackType_PRIMARY:
                        return config.item.EquiptType.Equipt_Primary;
                    case AttackType.AttackType_SSECONDARY:
                        return config.item.EquiptType.Equipt_Secondary;
                    case AttackType.AttackType_MELEE:
                        return config.item.EquiptType.Equipt_Melee;
                    case AttackType.AttackType_NONE:
                    default:
                        return config.item.EquiptType.Equipt_Invalid;
                }
            }
        }

        // 当前激活的装备（武器）Item
        public Item activeItem
        {
            get
            {
                int index = (int)activeWeaponType;
                // Covers Equipt_Invalid or any other value that falls outside the slot array, and
                // yields null.
                if (index < 0 || index >= mEquipts.Length)
                {
                    return null;
                }
                EquiptItem eqItem = mEquipts[index];
                if (eqItem == null || eqItem.Empty)
                    return null;
                return eqItem.item;
            }
        }

        // 切换装备类型就是Switch武器，基本上两者同步
        public void SwitchAttackType(AttackType atkType)
        {
            // Keeps the previous attack type for the callback, since mAtkType is overwritten
            // below.
            AttackType type = mAtkType;
            // Switching to the current type does nothing, fires no callback and leaves the models
            // untouched.
            if (mAtkType == atkType)
            {
                return;
            }

            // NONE is always accepted. A weapon attack type whose slot is empty returns silently,
            // without state change or callback.
            switch (atkType)
            {
                case AttackType.AttackType_NONE:
                    break;
                case AttackType.AttackType_MELEE:
                    if (mEquipts[(int)config.item.EquiptType.Equipt_Melee].Empty)
                    {
                        return;
                    }
                    break;
                case AttackType.AttackType_PRIMARY:
                    if (mEquipts[(int)config.item.EquiptType.Equipt_Primary].Empty)
                    {
                        return;
                    }
                    break;
                case AttackType.AttackType_SSECONDARY:
                    if (mEquipts[(int)config.item.EquiptType.Equipt_Secondary].Empty)
                    {
                        return;
                    }
                    break;
            }

            // Reading activeWeaponType before and after the assignment gives the old and new
            // equipment types for the model swap.
            config.item.EquiptType oldType = activeWeaponType;
            mAtkType = atkType;
            config.item.EquiptType newType = activeWeaponType;

            Fighter fighter = Master as Fighter;
            if (fighter != null && !fighter.IsActiveMelee)
            {
                // The facing target is refreshed on every switch unless the fighter is in active
                // melee.
                fighter.UpdateFaceTarget();
            }
            // restore
            if (oldType != newType)
            {
                int oldIndex = (int)oldType;
                int newIndex = (int)newType;
                // Hides the old weapon's model and removes its renderer from the original
                // materials, but only when the old type was a real slot holding an item with a
                // bone name.
                if (oldType != config.item.EquiptType.Equipt_Invalid
                    && !mEquipts[oldIndex].Empty && mEquipts[oldIndex].item.Config.boneName.Length > 0)
                {
                    GameObject oldObj = fighter.ViewComp.GetLocator(mEquipts[oldIndex].item.Config.boneName);
                    if (oldObj != null)
                    {
                        oldObj.SetActive(false);
                        Renderer render = oldObj.GetComponent<Renderer>();
                        fighter.MaterialComp.DelOriginMaterial(render);
                    }
                }
                // Shows the new weapon's model and adds its renderer back, under the same
                // bone-name and locator checks.
                if (newType != config.item.EquiptType.Equipt_Invalid)
                {
                    EquiptItem newEqItem = mEquipts[newIndex];
                    if (!newEqItem.Empty && newEqItem.item.Config.boneName.Length > 0)
                    {
                        GameObject newObj = fighter.ViewComp.GetLocator(newEqItem.item.Config.boneName);
                        if (newObj != null)
                        {
                            newObj.SetActive(true);
                            Renderer render = newObj.GetComponent<Renderer>();
                            fighter.MaterialComp.AddOriginMaterial(render);
                        }
                    }
                }
            }

            mAtkType = atkType;
            // Leaving or not entering melee turns off SkillTouch on the indicator, if one exists.
            if (mAtkType != AttackType.AttackType_MELEE)
            {
                if (fighter.IndicatorComp != null)
                {
                    if (fighter.IndicatorComp.SkillTouch)
                    {
                        fighter.IndicatorComp.SkillTouch = false;
                    }
                }
            }
            if (OnSwitchAttackTypeCallback != null)
                OnSwitchAttackTypeCallback(type, atkType);
        }

        // RenderActiveEquipt 主要是为了解决player是自动装备武器
        public bool RenderActiveEquipt(bool bShow)
        {
            // Shows or hides only the currently active weapon's model. It returns true only when
            // the active item has a bone name and its locator was found, so with attack type NONE
            // it returns false.
            Fighter fighter = base.GetMaster<Fighter>();
            if (fighter == null)
            {
                return false;
            }

            Item item = activeItem;
            if (item != null && !item.Empty && item.Config.boneName.Length > 0)
            {
                GameObject newObj = fighter.ViewComp.GetLocator(item.Config.boneName);
                if (newObj != null)
                {
                    if (bShow)
                    {
                        newObj.SetActive(true);
                        Renderer render = newObj.GetComponent<Renderer>();
                        fighter.MaterialComp.AddOriginMaterial(render);
                    }
                    else
                    {
                        newObj.SetActive(false);
                        Renderer render = newObj.GetComponent<Renderer>();
                        fighter.MaterialComp.DelOriginMaterial(render);
                    }
                    return true;
                }
            }
            return false;
        }

        // 设置装备
        public void SetEquipt(int eqIndex, Item eqItem)
        {
            // An out-of-range slot index is ignored.
            if (eqIndex < 0 || eqIndex >= mEquipts.Length)
            {
                return;
            }

            bool bRefresh = false;
            Fighter fighter = (Master as Fighter);
            if (!mEquipts[eqIndex].Empty)
            {
                bRefresh = _isFitEquipt(mEquipts[eqIndex]);
                // The two clauses together only require a non-empty bone name, so the old model is
                // hidden whether or not it fitted the current attack type.
                if ((bRefresh && mEquipts[eqIndex].item.Config.boneName.Length > 0)
                    || (!bRefresh && mEquipts[eqIndex].item.Config.boneName.Length > 0))
                {
                    GameObject eqOldObj = fighter.ViewComp.GetLocator(mEquipts[eqIndex].item.Config.boneName);
                    if (eqOldObj != null)
                    {
                        eqOldObj.SetActive(false);
                        Renderer render = eqOldObj.GetComponent<Renderer>();
                        fighter.MaterialComp.DelOriginMaterial(render);
                    }
                }
            }

            bRefresh = false;
            // The slot's item is replaced in place. The EquiptItem object itself stays, so
            // references from Get keep seeing the slot.
            mEquipts[eqIndex].item = eqItem;
            if (!mEquipts[eqIndex].Empty)
            {
                // For weapon types, bRefresh becomes true when the new item does not fit the
                // current attack type. For example, equipping a secondary while PRIMARY is active
                // leaves its model hidden; non-weapon items are always shown.
                if (eqItem.Config.equiptType == config.item.EquiptType.Equipt_Primary
                    || eqItem.Config.equiptType == config.item.EquiptType.Equipt_Secondary
                    || eqItem.Config.equiptType == config.item.EquiptType.Equipt_Melee)
                {
                    bRefresh = !_isFitEquipt(mEquipts[eqIndex]);
                }
                if (!bRefresh && mEquipts[eqIndex].item.Config.boneName.Length > 0)
                {
                    GameObject eqNewObj = fighter.ViewComp.GetLocator(mEquipts[eqIndex].item.Config.boneName);
                    if (eqNewObj != null)
                    {
                        eqNewObj.SetActive(true);
                        Renderer render = eqNewObj.GetComponent<Renderer>();
                        fighter.MaterialComp.AddOriginMaterial(render);
                    }
                }
                // The HUD is told about every non-empty item equipped, whether or not its model
                // was shown.
                fighter.HUDComp.AddEquiptInfo(mEquipts[eqIndex].item, true);
            }
        }

        // 装备拓展 （握把、枪托、瞄准镜）
        public void SetEmbedEquiptItem(int eqIndex, int embedIndex, Item embedItem)
        {
            if (eqIndex < 0 || eqIndex >= mEquipts.Length)
            {
                return;
            }
            // The embed index must be below EMBED_MAX_NUM and is then cast to the embed type used
            // as the dictionary key.
            if (embedIndex < 0 || embedIndex >= (int)config.item.EmbedEquiptType.EMBED_MAX_NUM)
            {
                return;
            }

            EquiptItem eqItem = mEquipts[eqIndex];
            // Attachments are only stored on a slot that holds an item.
            if (eqItem == null || eqItem.Empty)
            {
                return;
            }

            Fighter fighter = (Master as Fighter);
            config.item.EmbedEquiptType EmbedType = (config.item.EmbedEquiptType)embedIndex;
            // An existing key is overwritten and a new key is added. The HUD is notified in both
            // branches, with whatever item was passed, including an empty one.
            if (eqItem.embedItems.ContainsKey(EmbedType))
            {
                eqItem.embedItems[EmbedType] = embedItem;

                // HUD
                fighter.HUDComp.AddEquiptInfo(embedItem, true);
            }
            else
            {
                fighter.HUDComp.AddEquiptInfo(embedItem, true);
                eqItem.embedItems.Add(EmbedType, embedItem);
            }
        }

        /// <summary>
        /// Returns the slot object itself, or null for an out-of-range index.
        /// </summary>
        public EquiptItem Get(int eqIndex)
        {
            if (eqIndex < 0 || eqIndex >= mEquipts.Length)
            {
                return null;
            }
            return mEquipts[eqIndex];
        }

        /// <summary>
        /// True only when the slot for that equipment type holds an item whose config id equals
        /// configId.
        /// </summary>
        public bool IsExistEquipt(global::config.item.EquiptType eqType, int configId)
        {
            int eqIndex = (int)eqType;

            if (eqIndex < 0 || eqIndex >= mEquipts.Length)
            {
                return false;
            }

            EquiptItem eqItem = mEquipts[eqIndex];
            if (eqItem.Empty)
            {
                return false;
            }
            if (eqItem.item.ConfigId == configId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads no component state; it is true only for the gun and weapon categories.
        /// </summary>
        public bool IsTagItem(config.item.ItemCatagory catagory) 
        {
            if (catagory == config.item.ItemCatagory.ItemCatagory_Gun ||
                catagory == config.item.ItemCatagory.ItemCatagory_Weapon) 
            {
                return true;
            }
            return false;
        }
    }
}
