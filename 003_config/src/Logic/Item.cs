/*
 * Item pairs an item config id and count with the ItemConfig row looked up for that id, and treats
 * id 0 as empty. InventoryItem adds a unique id and EquiptItem adds a map of embedded items, each
 * wrapping an Item. Each class keeps a static emptyItem built from zeros.
 */
using System.Collections.Generic;
using config.item;

namespace Cool
{
    /// <summary>
    /// 标记物品用的
    /// </summary>
    public class Item
    {
        int mConfigId = 0;
        int mCount = 0;
        ItemConfig mConfig;
        public List<float> mChangePropValue = new List<float>();
        /// <summary>
        /// Shared by every caller, so changing its Count or calling Init on it alters the one empty
        /// instance everywhere.
        /// </summary>
        public static Item emptyItem = new Item(0,0);
        public Item(int configId,int count)
        {
            Init(configId, count);
        }
        /// <summary>
        /// Emptiness depends only on the id; an item with id 0 and a nonzero count still counts as
        /// empty.
        /// </summary>
        public bool Empty { get { return mConfigId == 0; } }
        public void Init(int configId,int count)
        {
            mConfig = config.TableConfigs.getConfById<config.item.ItemConfig>(configId);
            mConfigId = configId;
            mCount = count;
        }
        public bool IsFull()
        {
            if (Empty)
                return false;
            // Full once the count reaches maxNum: with maxNum 20, a count of 20 gives true. The
            // Empty check above avoids reading maxNum from the row looked up for id 0.
            return mCount >= Config.maxNum;
        }
        public ItemConfig Config
        {
            get { return mConfig; }
        }
        public int ConfigId
        {
            get { return mConfigId; }
        }
        public int Count
        {
            get { return mCount; }
            set { mCount = value; }
        }

    }

    public class InventoryItem
    {
        public Item item;
        public uint mUniqueId = 0;
        /// <summary>
        /// Looks only at mUniqueId, not at the wrapped item's config id.
        /// </summary>
        public bool Empty { get { return mUniqueId == 0; } }
        
        public InventoryItem(int configId, int count,uint uniqueId)
        {
            item = new Item(configId,count);
            mUniqueId = uniqueId;
        }
        public static InventoryItem emptyItem = new InventoryItem(0, 0,0);
    }

    public class EquiptItem
    {
        public Item item;
        public Dictionary<EmbedEquiptType, Item> embedItems;   //key:装备镶嵌类型，value:镶嵌的装备物品
        public bool Empty { get { return item.Empty; } }
        public EquiptItem(int configId, int count)
        {
            item = new Item(configId, count);
            embedItems = new Dictionary<EmbedEquiptType, Item>();
        }
        public static EquiptItem emptyItem = new EquiptItem(0, 0);
    }
}
