/*
 * Keeps the local player's backpack as an ordered list of items, where the list position is the
 * slot. Alongside it, it keeps a per-config-id count and a total burden. Capacity and maximum
 * burden follow property changes on the player fighter, which are subscribed in AfterInit and
 * unsubscribed in Shutdown. SetItem is the one way items change: an unknown unique id adds, a
 * known id carrying an empty item removes, and anything else replaces. Each path adjusts counts
 * and burden and then tells Helper to refresh the inventory and medical displays. Init caches
 * three medical item ids that GetNewMedicalItem looks up by slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Cool.Share;
namespace Cool
{
    public class InventoryComp : LogicGameObjComp
    {
        private int mMaxCapacity;                                       // 背包默认大小
        private int mExtraCapacity;                                     // 背包额外增加
        /// <summary>
        /// Total burden of all items. _AddBurden keeps it at or above 0 but lets it exceed
        /// mMaxBurden.
        /// </summary>
        private int mBurden;
        /// <summary>
        /// Stays 0 until a Common_Weight change arrives, so until then IsFullBurden is true and
        /// CanBurden accepts only non-positive amounts.
        /// </summary>
        private int mMaxBurden;

        /// <summary>
        /// Slot numbers are list positions, so removing an item shifts every later slot down by
        /// one.
        /// </summary>
        private List<InventoryItem> mItems = new List<InventoryItem>();
        /// <summary>
        /// Entries are only adjusted, never removed, so a config id whose items are all gone keeps
        /// a count of 0.
        /// </summary>
        private Dictionary<int, int> mItemCounts = new Dictionary<int, int>();  // 备忘录

        // 药品配置
        private int[] mMedicalIDs = new int[(int)config.item.MedicalType.E_MAX_NUM];
        private string[] mMedicalIcons = new string[(int)config.item.MedicalType.E_MAX_NUM];

        public InventoryComp()
        { }

        // 背包容量
        public int MaxCapacity
        {
            // The base comes from global data in Init, and the extra part is replaced, not
            // accumulated, on each backpack-size property change.
            get { return mMaxCapacity + mExtraCapacity; }
        }

        // 已占用格子
        public int SlotCount
        {
            get
            {
                return mItems.Count;
            }
        }

        // 背负重量
        public int Burden
        {
            get
            {
                return mBurden;
            }
        }

        public int MaxBurden
        {
            get
            {
                return mMaxBurden;
            }
        }

        // 满重量了？
        public bool IsFullBurden()
        {
            return mBurden >= mMaxBurden;
        }

        // 是否可以增加重量
        public bool CanBurden(int burden)
        {
            // With a burden of 80 and a maximum of 100, adding 20 is allowed and adding 21 is not.
            return (mBurden + burden) <= mMaxBurden;
        }

        // 是否可以拿到背包中
        public bool CanPutToInventory(config.item.ItemCatagory cata)
        {
            // Weapons and guns go to equipment slots and never into the backpack.
            if (cata == global::config.item.ItemCatagory.ItemCatagory_Weapon || cata == global::config.item.ItemCatagory.ItemCatagory_Gun)
            {
                return false;
            }
            return true;
        }

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.COMPONENT_TYPE_INVENTORY;
        }

        public override void Init()
        {
            base.Init();
            mMaxCapacity = GlobalGameData.Inst.inventoryCapacity;
            // 预先读取
            config.item.ItemConfig conf = config.TableConfigs.getConfById<config.item.ItemConfig>("AIC00009");
            // The three medical slots are filled in this fixed order, and GetNewMedicalItem uses
            // the slot number as an index into these ids.
            mMedicalIDs[0] = conf.getIntUid();
            mMedicalIcons[0] = conf.iconName;

            conf = config.TableConfigs.getConfById<config.item.ItemConfig>("AIC00010");
            mMedicalIDs[1] = conf.getIntUid();
            mMedicalIcons[1] = conf.iconName;

            conf = config.TableConfigs.getConfById<config.item.ItemConfig>("AIC00011");
            mMedicalIDs[2] = conf.getIntUid();
            mMedicalIcons[2] = conf.iconName;
        }

        /// <summary>
        /// Ignores the delta and value type and reads the current value from the player fighter, so
        /// the stored value always matches the property.
        /// </summary>
        private void OnPropertyValueChange(config.property.PropertyType propertyType, config.property.PropertyValueType valueType, float fDeltaValue)
        {
            // 背包容量(基础默认背包大小 + 游戏中背包大小)
            if (propertyType == config.property.PropertyType.Common_BackpackSize)
            {
                Fighter fighter = Main.Inst.Player.Fighter;
                mExtraCapacity = (int)fighter.GfxPropertyComp.GetPropertyCurValue(global::config.property.PropertyType.Common_BackpackSize);
            }

            // 负重量
            if (propertyType == config.property.PropertyType.Common_Weight)
            {
                Fighter fighter = Main.Inst.Player.Fighter;
                mMaxBurden = (int)fighter.GfxPropertyComp.GetPropertyCurValue(global::config.property.PropertyType.Common_Weight);
            }
        }

        /// <summary>
        /// Removing more than is held clamps to 0 (10 minus 15 gives 0). Going over the maximum
        /// only logs a warning and keeps the value.
        /// </summary>
        private void _AddBurden(int burden)
        {
            mBurden += burden;
            if (mBurden < 0)
            {
                mBurden = 0;
            }
            else if (mBurden > mMaxBurden)
            {
                UnityEngine.Debug.LogWarningFormat("Fighter {0} burnden {1} larger than maxBurden {2} ", Main.Inst.Player.Fighter.ObjID, mBurden, mMaxBurden);
            }
        }

        public override void AfterInit()
        {
            base.AfterInit();
            Fighter fighter = Main.Inst.Player.Fighter;
            // 背包扩展、负重发生改变
            fighter.GfxPropertyComp.OnValChange += new GfxPropertyComp.AttrChangeHandler(OnPropertyValueChange);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            Fighter fighter = Main.Inst.Player.Fighter;
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in AfterInit.
            fighter.GfxPropertyComp.OnValChange -= new GfxPropertyComp.AttrChangeHandler(OnPropertyValueChange);
        }

        public InventoryItem GetSlotItem(int slot)
        {
            if (slot < 0 || slot >= mItems.Count)
            {
                return null;
            }

            return mItems[slot];
        }

        // 根据uniqueId获得背包物品
        public int GetItemIndexById(uint uniqueId)
        {
            // Linear search by unique id; returns -1 when no item matches.
            for (int idx = 0; idx < mItems.Count; ++idx)
            {
                if (mItems[idx].mUniqueId == uniqueId)
                {
                    return idx;
                }
            }
            return -1;
        }

        // MedicalSlot: 0~2
        // 获取新增的药品类型物品 （用于血包自动切换）
        public InventoryItem GetNewMedicalItem(int medicalSlot)
        {
            if (medicalSlot < 0 || medicalSlot >= mMedicalIDs.Length)
            {
                return null;
            }

            // Returns the first item in slot order whose config id matches the slot's medical id.
            for (int idx = 0; idx < mItems.Count; ++idx)
            {
                if (mItems[idx].item.ConfigId == mMedicalIDs[medicalSlot])
                {
                    return mItems[idx];
                }
            }

            return null;
        }

        // 背包放置物品
        public void SetItem(InventoryItem item)
        {
            // An empty entry is ignored outright, before any lookup.
            if (item.Empty)
            {
                return;
            }

            int idx = GetItemIndexById(item.mUniqueId);
            if (idx == -1)
            {
                // An unknown unique id carrying an empty item has nothing to remove and is
                // ignored.
                if (item.item.Empty)
                {
                    return;
                } 
                if (mItemCounts.ContainsKey(item.item.ConfigId))
                {
                    mItemCounts[item.item.ConfigId] += item.item.Count;
                }
                else
                {
                    mItemCounts[item.item.ConfigId] = item.item.Count;
                }
                // Burden is per-unit burden times count; 3 units of burden 5 add 15.
                _AddBurden(item.item.Config.burden * item.item.Count);
                // Appended at the end, so the new slot number equals the previous item count.
                mItems.Add(item);
                if (item.item.Config.itemType == config.item.ItemType.ItemType_Med)
                {
                    // 药品变化： 自动切换血包
                    Helper.RefreshMedical();
                }

                // 新的收集物品
                Helper.AddInventoryItem(item.item);
            }
            else
            {
                if (item.item.Empty)
                {
                    if (mItems.Count <= 0)
                        return;
                    // Removal subtracts the stored item's count and burden, not the incoming
                    // item's, because the incoming item is empty.
                    if (mItemCounts.ContainsKey(mItems[idx].item.ConfigId))
                    {
                        mItemCounts[mItems[idx].item.ConfigId] -= mItems[idx].item.Count;
                    }
                    bool isMedic = false;
                    if(mItems[idx].item.Config.itemType == config.item.ItemType.ItemType_Med)
                    {
                        isMedic = true;
                    }
                    _AddBurden(-mItems[idx].item.Config.burden * mItems[idx].item.Count);
                    // Every later slot shifts down, so Helper is told the removed index to rebuild
                    // the view.
                    mItems.RemoveAt(idx);
                    // 扣除背包： 重新刷新背包
                    Helper.RemoveInventoryItem(idx);

                    if (isMedic)
                    {
                        // 药品变化： 自动切换血包
                        Helper.RefreshMedical();
                    }
                }
                else
                {
                    // Replacement removes the old item's burden and count before adding the new
                    // ones. For 2 units of burden 5 replaced by 3, burden changes by -10 then +15,
                    // a net +5.
                    _AddBurden(-mItems[idx].item.Config.burden * mItems[idx].item.Count);
                    if (mItemCounts.ContainsKey(mItems[idx].item.ConfigId))
                    {
                        mItemCounts[mItems[idx].item.ConfigId] -= mItems[idx].item.Count;
                    }
                    mItems[idx] = item;
                    _AddBurden(mItems[idx].item.Config.burden * mItems[idx].item.Count);
                    // mItems[idx] already holds the new item here, so the key checked and updated
                    // is the new config id. A replacement with a different config id moves the
                    // count from one key to another.
                    if (mItemCounts.ContainsKey(mItems[idx].item.ConfigId))
                    {
                        mItemCounts[item.item.ConfigId] += mItems[idx].item.Count;
                    }
                    else
                    {
                        mItemCounts[item.item.ConfigId] = mItems[idx].item.Count;
                    }

                    if (item.item.Config.itemType == config.item.ItemType.ItemType_Med)
                    {
                        // 药品变化： 自动切换血包
                        Helper.RefreshMedical();
                    }
                    // 更新背包物品
                    Helper.RefreshInventoryItem(idx);
                }
            }
        }

        // 获取某种物品数量
        public int GetItemCount(int itemConfigId)
        {
            // Unknown config ids return 0.
            if (mItemCounts.ContainsKey(itemConfigId))
            {
                return mItemCounts[itemConfigId];
            }
            return 0;
        }

        // 位置 物品
        public List<ViewGameItem> MapViewOfInventoryItem()
        {
            // Each view carries the item's current list position as its slot number, valid only
            // until the next removal.
            List<ViewGameItem> ret = new List<ViewGameItem>();
            for (int i = 0; i < mItems.Count; ++i)
            {
                ViewGameItem view = new ViewGameItem();
                view.itemSlot = i;
                view.item = mItems[i];
                ret.Add(view);
            }
            return ret;
        }
    }
}
