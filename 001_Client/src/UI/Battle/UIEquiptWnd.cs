/*
 * Runs the battle window where the fighter moves items between equipment slots, inventory, medical
 * slots and nearby ground items. OnInit caches widgets found by fixed scene paths and registers
 * pointer handlers, and all later members read those fields. A drag's source travels in the
 * dragged GameObject's name: fixed slots use a keyword such as "Weapon", list rows use
 * "inventory_<slot>" or "map_<position>", and each drop handler parses it. Item changes are sent
 * to the fight server, and the display changes only when the Refresh, Add and Remove methods are
 * called. mDragInfo marks an active drag and blocks clicks, and list rows are recycled through a
 * shared pool.
 */
using System;
using System.Collections.Generic;
using Cool.Share.Protocol;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using config;
using config.item;

namespace Cool
{
    /// <summary>
    /// Derives from UIBase and keeps no item data of its own beyond the sorted inventory view;
    /// every query goes to Main.Inst.Player.Fighter or Main.Inst.ClientWorld.MapItemMgr at the
    /// moment it is needed, so handlers tolerate the player or fighter being absent by returning
    /// early.
    /// </summary>
    public class UIEquiptWnd : UIBase
    {
        /// <summary>
        /// Records where the current drag started. None is the idle value: click handlers return at
        /// once unless the type is None, and _EndDrag puts it back. Equipt, Clothing, Embed,
        /// Medical, Inventory and Map are set by the matching begin-drag handler.
        /// </summary>
        public enum DrageItemType
        {
            None = 0,
            Equipt,
            Map,
            Embed,
            Medical,
            Inventory,
            Clothing,
        }
        
        /// <summary>
        /// Holds the one active drag. The meaning of index depends on type: an inventory slot for
        /// Inventory, a position in NearbyMapItems for Map, an EquiptType value for Equipt and
        /// Clothing, and a keyword position for Embed and Medical. It is -1 whenever no drag is
        /// active.
        /// </summary>
        public class DragItemInfo
        {
            public DrageItemType type = DrageItemType.None;
            public int index = -1;
            public string objectName = string.Empty;
        }
        
        /// <summary>
        /// Cached child widgets of one list row, so refreshing a row needs no Find calls. root is
        /// the prefab instance that moves between lists and the pool; itemBtn is its "btnItem"
        /// child, and that child's name carries the "&lt;keyword&gt;_&lt;index&gt;" key that drop
        /// and click handlers parse.
        /// </summary>
        public class ItemContent
        {
            public GameObject root;
            public GameObject itemBtn;
            public Text itemName;
            public Text itemDesc;
            public Text itemNum;
            public Text itemBurden;
            public Image itemIcon;
            public Image itemTag;
        }
        
        /// <summary>
        /// Replaced on every RefreshInventory with the fighter's inventory view sorted by
        /// findSortPriority; row i of the inventory list shows the inventory slot
        /// mInventoryView[i].itemSlot.
        /// </summary>
        private List<ViewGameItem> mInventoryView = new List<ViewGameItem>();

        /// <summary>
        /// Both sectors are drop targets for OnDropEquiptItem, so a drop anywhere on the equipment
        /// or clothing panels, not only on a slot, counts as an equip request.
        /// </summary>
        private RectTransform mEquiptSector;
        private RectTransform mClothingSector;
        
        /// <summary>
        /// The floating copy of the dragged item; it is shown by the begin-drag handlers, moved to
        /// the pointer by the drag handlers and hidden by _EndDrag.
        /// </summary>
        private GameObject mDragRoot;
        private Image mDragIcon;
        private Text mDragDesc;

        private Image mHPProgress;
        private Text mHPDesc;
        
        private Text mInventoryDesc;

        private RectTransform mInventory;
        private RectTransform mMapItem;

        /// <summary>
        /// A highlight that _SetDropImage reparents onto the slot where the dragged item fits;
        /// _EndDrag hides it but leaves it under the last slot it was attached to.
        /// </summary>
        private GameObject mDropImage;
        
        /// <summary>
        /// Indexed by EquiptType value. OnInit fills only the entries for the types listed in
        /// WeaponTypes and ClothingTypes, each with the icon and the first Text found under that
        /// slot.
        /// </summary>
        private Image[] mEquiptIcon = new Image[(int)EquiptType.E_MAX_NUM]; 
        private Text[] mEquiptDesc = new Text[(int)EquiptType.E_MAX_NUM];

        /// <summary>
        /// Indexed by position in EmbedItemNameKeyWords. Other code casts that same position to
        /// EmbedEquiptType and RefreshEmbedItem indexes these arrays by EmbedEquiptType value, so
        /// the keyword order has to match the enum order.
        /// </summary>
        private Image[] mEmbedItemIcon = new Image[(int)EmbedEquiptType.EMBED_MAX_NUM];
        private Text[] mEmbedItemDesc = new Text[(int)EmbedEquiptType.EMBED_MAX_NUM];

        /// <summary>
        /// Indexed by position in MedicalItemNameKeyWords, which is also passed as the medical slot
        /// to the fighter's inventory and to the server, so that order has to match MedicalType.
        /// </summary>
        private Image[] mMedicalIcon = new Image[(int)MedicalType.E_MAX_NUM];
        private Text[] mMedicalDesc = new Text[(int)MedicalType.E_MAX_NUM];
        private Text[] mMedicalNum = new Text[(int)MedicalType.E_MAX_NUM];
        
        /// <summary>
        /// These three arrays are parallel: position i gives a slot object's name, its path under
        /// "Equipt" and its equipment slot. For example i = 1 pairs "CoolWeapon" at
        /// "Equipt/SecondaryWeapon/CoolWeapon" with EQ_SecondaryWeapon. Drop and drag handlers
        /// match pointerDrag.name exactly against the first array, so scene object names must equal
        /// these strings.
        /// </summary>
        private readonly string[] EquiptItemNameKeyWords = new string[]{"Weapon", "CoolWeapon", "Bomb" };
        private readonly string[] EquiptItemNamePathKeyWords = new string[]{"PrimaryWeapon/Weapon", "SecondaryWeapon/CoolWeapon", "SecondaryWeapon/Bomb" };
        private readonly EquiptType[] WeaponTypes = new EquiptType[]{EquiptType.EQ_PrimaryWeapon, EquiptType.EQ_SecondaryWeapon, EquiptType.EQ_ThirdWeapon };
        /// <summary>
        /// Parallel arrays for clothing slots; each name doubles as the child path under
        /// "Clothing", so position i names the object at "Clothing/&lt;name&gt;" that holds slot
        /// ClothingTypes[i].
        /// </summary>
        private readonly string[] ClothingItemNameKeyWords = new string[]{"Shoes","Armor","Head","Glove","Waiste","Trouse"};
        private readonly EquiptType[] ClothingTypes = new EquiptType[]{EquiptType.EQ_Shoes , EquiptType.EQ_Armor , EquiptType.EQ_Head, EquiptType.EQ_Glove, EquiptType.EQ_Waiste, EquiptType.EQ_Trouse };
        /// <summary>
        /// Embed slots all sit under the primary weapon, which is why every embed handler uses
        /// EQ_PrimaryWeapon as the host slot and reads only the keyword's position as the embed
        /// type.
        /// </summary>
        private readonly string[] EmbedItemNameKeyWords = new string[]{"Aim", "Charger", "FastCharger" };
        private readonly string[] EmbedItemNamePathKeyWords = new string[]{"PrimaryWeapon/Aim", "PrimaryWeapon/Charger", "PrimaryWeapon/FastCharger" };
        /// <summary>
        /// Each name is also a path under "Equipt" whose children "icon", "Text" and "Num" OnInit
        /// caches for that medical slot.
        /// </summary>
        private readonly string[] MedicalItemNameKeyWords = new string[]{"Bandage","AidKit","Beverage"};

        /// <summary>
        /// Row buttons are named "&lt;keyword&gt;_&lt;index&gt;", for example "inventory_4" or
        /// "map_0". Handlers split on this character and act only when exactly two parts result;
        /// fixed slot names such as "Weapon" give one part and so are never read as list rows.
        /// </summary>
        private readonly char Splitter = '_';
        private readonly string InventoryItemKeyWord = "inventory";
        private readonly string MapItemKeyWord = "map";
        private readonly string ItemNameKeyWord = "itemName";
        private readonly string ItemDescKeyWord = "itemDesc";
        private readonly string ItemNumKeyWord = "itemNum";
        
        /// <summary>
        /// Rows move between these lists: visible inventory rows, visible map rows, and hidden rows
        /// parked under Main.Inst.Pool. _GetNewItemContent takes rows from the pool for either
        /// list, so a recycled row may have served the other list before.
        /// </summary>
        private List<ItemContent> mInventoryItemContent = new List<ItemContent>();
        private List<ItemContent> mMapItemContent = new List<ItemContent>();
        private List<ItemContent> mPoolItemContent = new List<ItemContent>();
        private DragItemInfo mDragInfo = new DragItemInfo();

        /// <summary>
        /// Overwritten with the transform of each freshly created row and reapplied to recycled
        /// rows, so a reused row starts with the prefab's local position, rotation and scale rather
        /// than whatever it had last.
        /// </summary>
        private Vector3 localPosition = Vector3.zero;
        private Quaternion localRotation = Quaternion.identity;
        private Vector3 localScale = Vector3.one;
        
        #region UIButtonEvent

        /// <summary>
        /// Every path searched here must exist under the window root: Transform.Find returns null
        /// for a missing path and the following .gameObject or GetComponent access then throws,
        /// leaving the window half set up.
        /// </summary>
        public override void OnInit()
        {
            mDragRoot = go.transform.Find("DragItem").gameObject;
            GameObject equiptSector = go.transform.Find("Equipt").gameObject;
            GameObject clothingSector = go.transform.Find("Clothing").gameObject;
            mEquiptSector = equiptSector.GetComponent<RectTransform>();
            mClothingSector = clothingSector.GetComponent<RectTransform>();
            GameObject close = go.transform.Find("Inventory/Close").gameObject;
            
            GameObject hp = go.transform.Find("Equipt/hppercent").gameObject;
            GameObject hpInfo = go.transform.Find("Equipt/hppercent/hpInfo").gameObject;

            GameObject inventoryDesc = go.transform.Find("Inventory/inventoryNum").gameObject;

            GameObject inventory = go.transform.Find("Inventory/inventory").gameObject;
            GameObject mapItem = go.transform.Find("Map/mapItem").gameObject;

            GameObject dropImage = go.transform.Find("DropImage").gameObject;
            mDropImage = dropImage;
            
            // Drops on the scroll views themselves route to the list handlers, so dropping
            // anywhere over the map list means discard or dissemble and anywhere over the
            // inventory list means store.
            EventTriggerListener.Get(mapItem).onDrop = OnDropMapItem;
            EventTriggerListener.Get(inventory).onDrop = OnDropInventoryItem;
            
            EventTriggerListener.Get(mEquiptSector.gameObject).onDrop = OnDropEquiptItem;
            EventTriggerListener.Get(mClothingSector.gameObject).onDrop = OnDropEquiptItem;
            
            // Rows are parented to the ScrollRect content rather than the scroll view, so they lay
            // out and scroll inside it.
            mMapItem = mapItem.GetComponent<ScrollRect>().content;
            mInventory = inventory.GetComponent<ScrollRect>().content;
            
            mInventoryDesc = inventoryDesc.GetComponent<Text>();
            
            mHPProgress = hp.GetComponent<Image>();
            mHPDesc = hpInfo.GetComponent<Text>();

            // slotKey is the EquiptType value, so RefreshItem, which is given an EquiptType, finds
            // the widgets cached here. All five pointer events are bound on the same object whose
            // name the handlers match.
            for (int index = 0; index < EquiptItemNameKeyWords.Length; index++)
            {
                string itemName = string.Format("Equipt/{0}", EquiptItemNamePathKeyWords[index]);
                Transform trans = go.transform.Find(itemName);
                GameObject itemObj = trans.gameObject;
                int slotKey = (int)WeaponTypes[index];
                mEquiptDesc[slotKey] = itemObj.GetComponentInChildren<Text>();
                mEquiptIcon[slotKey] = trans.Find("icon").gameObject.GetComponent<Image>();
                
                EventTriggerListener.Get(itemObj).onBeginDrag = OnDragBeginEquipt;
                EventTriggerListener.Get(itemObj).onEndDrag = OnEndDragEquipt;
                EventTriggerListener.Get(itemObj).onDrag = OnDragEquipt;
                EventTriggerListener.Get(itemObj).onDrop = OnDropEquiptItem;
                EventTriggerListener.Get(itemObj).onClick = OnClickEquiptItem;
            }
            
            // Same wiring as the weapon slots; only the path root differs, and a clothing slot's
            // name equals its path.
            for (int index = 0; index < ClothingItemNameKeyWords.Length; index++)
            {
                string itemName = string.Format("Clothing/{0}", ClothingItemNameKeyWords[index]);
                Transform trans = go.transform.Find(itemName);
                GameObject itemObj = trans.gameObject;
                int slotKey = (int)ClothingTypes[index];
                mEquiptDesc[slotKey] = itemObj.GetComponentInChildren<Text>();
                mEquiptIcon[slotKey] = trans.Find("icon").gameObject.GetComponent<Image>();
                
                EventTriggerListener.Get(itemObj).onBeginDrag = OnDragBeginEquipt;
                EventTriggerListener.Get(itemObj).onEndDrag = OnEndDragEquipt;
                EventTriggerListener.Get(itemObj).onDrag = OnDragEquipt;
                EventTriggerListener.Get(itemObj).onDrop = OnDropEquiptItem;
                EventTriggerListener.Get(itemObj).onClick = OnClickEquiptItem;
            }

            // Medical slots have their own click and drag handlers but share OnDropEquiptItem,
            // which ignores names without an underscore, so a drop onto a medical slot has no
            // effect from a fixed slot.
            for (int index = 0; index < MedicalItemNameKeyWords.Length; index++)
            {
                string btnName = string.Format("Equipt/{0}", MedicalItemNameKeyWords[index]);
                string desc = string.Format("Equipt/{0}/Text", MedicalItemNameKeyWords[index]);
                string num = string.Format("Equipt/{0}/Num", MedicalItemNameKeyWords[index]);
                Transform trans = go.transform.Find(btnName);
                GameObject itemObj = trans.gameObject;
                GameObject descObj = go.transform.Find(desc).gameObject;
                GameObject numObj = go.transform.Find(num).gameObject;

                mMedicalIcon[index] = trans.Find("icon").gameObject.GetComponent<Image>();
                mMedicalDesc[index] = descObj.GetComponent<Text>();
                mMedicalNum[index] = numObj.GetComponent<Text>();

                EventTriggerListener.Get(itemObj).onClick = OnClickMedicalItem;
                
                EventTriggerListener.Get(itemObj).onBeginDrag = OnDragBeginMedical;
                EventTriggerListener.Get(itemObj).onEndDrag = OnEndDragMedical;
                EventTriggerListener.Get(itemObj).onDrag = OnDragMedical;
                EventTriggerListener.Get(itemObj).onDrop = OnDropEquiptItem;
            }
            
            // Embed slots reuse the equipment drag handlers; OnDragBeginEquipt tells them apart
            // from weapon and clothing slots by name and marks the drag as Embed.
            for (int index = 0; index < EmbedItemNameKeyWords.Length; index++)
            {
                string itemName = string.Format("Equipt/{0}", EmbedItemNamePathKeyWords[index]);
                Transform trans = go.transform.Find(itemName);
                GameObject itemObj = trans.gameObject;
                mEmbedItemIcon[index] = trans.Find("icon").gameObject.GetComponent<Image>();
                mEmbedItemDesc[index] = itemObj.GetComponentInChildren<Text>();
                
                EventTriggerListener.Get(itemObj).onBeginDrag = OnDragBeginEquipt;
                EventTriggerListener.Get(itemObj).onEndDrag = OnEndDragEquipt;
                EventTriggerListener.Get(itemObj).onDrag = OnDragEquipt;
                EventTriggerListener.Get(itemObj).onDrop = OnDropEquiptItem;
                EventTriggerListener.Get(itemObj).onClick = OnClickEmbedItem;
            }
            
            // GetComponentInChildren returns the first match in hierarchy order, so DragItem must
            // hold the icon Image and label Text as its first Image and Text.
            mDragIcon = mDragRoot.GetComponentInChildren<Image>();
            mDragDesc = mDragRoot.GetComponentInChildren<Text>();
            
            close.GetComponent<Button>().onClick.AddListener(OnClose);
        }
        
        /// <summary>
        /// Nearby map items are sorted before RefreshAll because RefreshMapItem pairs row i with
        /// NearbyMapItems[i]; the sort fixes the order in which the rows appear.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            
            Main.Inst.ClientWorld.MapItemMgr.SortNearMapItem();
            RefreshAll();
        }
        
        /// <summary>
        /// Hands every row, hidden or visible, back to PoolManager under the
        /// "BattleUI"/"SingleItem" key and empties all three lists. The scroll contents are
        /// detached first so returned rows no longer hang under this window's lists.
        /// </summary>
        public override void Release()
        {
            base.Release();
            
            for (int index = 0; index < mPoolItemContent.Count; index++)
            {
                PoolManager.Instance().PushBack("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI, mPoolItemContent[index].root);
            }
            mPoolItemContent.Clear();
            
            mMapItem.DetachChildren();
            for (int index = 0; index < mMapItemContent.Count; index++)
            {
                PoolManager.Instance().PushBack("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI, mMapItemContent[index].root);
            }
            mMapItemContent.Clear();
            
            mInventory.DetachChildren();
            for (int index = 0; index < mInventoryItemContent.Count; index++)
            {
                PoolManager.Instance().PushBack("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI, mInventoryItemContent[index].root);
            }
            mInventoryItemContent.Clear();
        }

        /// <summary>
        /// Nothing is reset on hide, so rows, the pool and mDragInfo keep their state until the
        /// next OnShow rebuilds the display.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
        }
        
        /// <summary>
        /// A drop on the map list means "put it on the ground". Fixed slots are tested in the order
        /// weapons, clothing, embeds, medical: equipped weapons, clothing and embeds are sent to
        /// the Pit, while medical items and inventory rows open the dissemble window instead. Map
        /// rows dropped back onto the map list parse to "map" and fall through without any action.
        /// </summary>
        public void OnDropMapItem(PointerEventData ev)
        {
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            for (int i = 0; i < EquiptItemNameKeyWords.Length; i++)
            {
                // CompareTo is an ordinal-culture string comparison; a result of zero means the
                // dragged object's name equals the keyword exactly.
                if (ev.pointerDrag.name.CompareTo(EquiptItemNameKeyWords[i]) == 0)
                {
                    _UnEquiptItem((int)WeaponTypes[i], PutItemToWhere.Pit);
                    return ;
                }
            }
            
            for (int i = 0; i < ClothingItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(ClothingItemNameKeyWords[i]) == 0)
                {
                    _UnEquiptItem((int)ClothingTypes[i], PutItemToWhere.Pit);
                    return ;
                }
            }
            
            for (int i = 0; i < EmbedItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(EmbedItemNameKeyWords[i]) == 0)
                {
                    // Embeds only exist on the primary weapon here, and the keyword position i
                    // doubles as the EmbedEquiptType value.
                    int equiptSlot = (int)EquiptType.EQ_PrimaryWeapon;
                    _UnEquiptEmbedItem(equiptSlot, (EmbedEquiptType)i, PutItemToWhere.Pit);
                    return ;
                }
            }

            for (int i = 0; i < MedicalItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(MedicalItemNameKeyWords[i]) == 0)
                {
                    _UnEquiptMedicalItem(i);
                    return ;
                }
            }
            
            // For example "inventory_7" splits into "inventory" and "7" and selects inventory slot
            // 7; the part after the underscore has to be an integer for Convert.ToInt32.
            string[] splits = ev.pointerDrag.name.Split(Splitter);
            if (splits.Length != 2)
            {
                return;
            }
            
            if (splits[0].CompareTo(InventoryItemKeyWord) == 0)
            {
                int itemSlot = Convert.ToInt32(splits[1]);
                
                InventoryItem dragObj = fighter.InventoryComp.GetSlotItem(itemSlot);
                if (dragObj == null || dragObj.Empty)
                {
                    return ;
                }
                
                // No request is sent here; the dissemble window receives the inventory item and
                // handles it from there, and nothing happens if that window is not found.
                UIDissembleItem dissembleUI = Main.Inst.BattleUI.GetUI<UIDissembleItem>();
                if (dissembleUI != null)
                {
                    dissembleUI.SetItem(dragObj);
                }
            }
        }
        
        /// <summary>
        /// A drop on the inventory list means "store it". Equipped weapons, clothing and embeds are
        /// unequipped into the inventory, and map rows are picked up into it; medical slots and
        /// inventory rows dropped here are ignored.
        /// </summary>
        public void OnDropInventoryItem(PointerEventData ev)
        {
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            for (int i = 0; i < EquiptItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(EquiptItemNameKeyWords[i]) == 0)
                {
                    _UnEquiptItem((int)WeaponTypes[i], PutItemToWhere.Inventory);
                    return ;
                }
            }

            for (int i = 0; i < ClothingItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(ClothingItemNameKeyWords[i]) == 0)
                {
                    _UnEquiptItem((int)ClothingTypes[i], PutItemToWhere.Inventory);
                    return ;
                }
            }
            
            for (int i = 0; i < EmbedItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(EmbedItemNameKeyWords[i]) == 0)
                {
                    int equiptSlot = (int)EquiptType.EQ_PrimaryWeapon;
                    _UnEquiptEmbedItem(equiptSlot, (EmbedEquiptType)i, PutItemToWhere.Inventory);
                    return ;
                }
            }
            
            string[] splits = ev.pointerDrag.name.Split(Splitter);
            if (splits.Length != 2)
            {
                return;
            }
            // The trailing number of a map row is its position in NearbyMapItems, which
            // _PickUpItem indexes directly.
            if (splits[0].CompareTo(MapItemKeyWord) == 0)
            {
                int mapItemSlot = Convert.ToInt32(splits[1]);
                _PickUpItem(mapItemSlot, PutItemToWhere.Inventory);
                return;
            }
        }
        
        /// <summary>
        /// A drop on any equipment target means "equip it". Map rows are picked up straight into
        /// equipment; inventory rows are equipped according to their config item type. The slot
        /// under the pointer is not consulted: the item's own config decides where it goes, and
        /// other item types are ignored.
        /// </summary>
        public void OnDropEquiptItem(PointerEventData ev)
        {
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            // Fixed slot names contain no underscore and split into one part, so dragging one
            // equipment slot onto another returns here without a request.
            string[] splits = ev.pointerDrag.name.Split(Splitter);
            if (splits.Length != 2)
            {
                return;
            }
            
            if (splits[0].CompareTo(MapItemKeyWord) == 0)
            {
                int mapItemSlot = Convert.ToInt32(splits[1]);
                
                _PickUpItem(mapItemSlot, PutItemToWhere.Equipment);
            }
            else if (splits[0].CompareTo(InventoryItemKeyWord) == 0)
            {
                int itemSlot = Convert.ToInt32(splits[1]);
                
                InventoryItem dragObj = fighter.InventoryComp.GetSlotItem(itemSlot);
                if (dragObj == null || dragObj.Empty)
                {
                    return ;
                }
                
                // An embed needs its host slot, taken from the embed's equiptType, to hold an
                // item; otherwise no request is sent.
                if (dragObj.item.Config.itemType == ItemType.Type_Embed)
                {
                    int equiptSlot = (int)dragObj.item.Config.equiptType;
                    
                    EquiptItem equiptObj = fighter.EquiptComp.Get(equiptSlot);
                    if (equiptObj == null || equiptObj.Empty) 
                    {
                        return;
                    }
                    
                    C2F_EquiptEmbedItem req = new C2F_EquiptEmbedItem();
                    req.itemUniqueId = dragObj.mUniqueId;
                    req.equiptSlot = equiptSlot;
                    
                    Main.Inst.NetWork.SendToFightServer(req);
                }
                else if(dragObj.item.Config.itemType == ItemType.Type_Equipt)
                {
                    Debug.LogFormat("2 --- SendEquiptItem index {0} id {1} type {2} count {3}", 
                        itemSlot, dragObj.mUniqueId, dragObj.item.ConfigId, dragObj.item.Count);
                    
                    // Only the item's unique id is sent, so the server decides the target slot
                    // from the item itself.
                    C2F_EquiptItem req = new C2F_EquiptItem();
                    req.itemUniqueId = dragObj.mUniqueId;
                    
                    Main.Inst.NetWork.SendToFightServer(req);
                }
            }
        }
        
        /// <summary>
        /// Starts an inventory drag. The slot parsed from the row name must lie in 0 to SlotCount -
        /// 1 and hold a non-empty item; then the drag visual is filled, mDragInfo records Inventory
        /// and the slot, and the drop highlight is placed on the matching slot.
        /// </summary>
        public void OnDragBeginInventory(PointerEventData ev)
        {
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            string[] splits = ev.pointerDrag.name.Split(Splitter);
            if (splits.Length != 2)
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            int slotIndex = Convert.ToInt32(splits[1]);
            if (slotIndex < 0 || slotIndex >= fighter.InventoryComp.SlotCount)
            {
                return ;
            }

            InventoryItem dragObj = fighter.InventoryComp.GetSlotItem(slotIndex);
            
            if (dragObj == null || dragObj.Empty)
            {
                return ;
            }
            
            if (dragObj != null)
            {
                mDragRoot.SetActive(true);
                mDragDesc.text = dragObj.item.Config.name;
                mDragIcon.sprite = ResUtility.LoadItemIcon(dragObj.item.Config.iconName);
                mDragInfo.type = DrageItemType.Inventory;
                mDragInfo.index = slotIndex;
                
                _SetDropImage(dragObj.item);
            }
        }
        
        public void OnEndDragInventory(PointerEventData ev)
        {
            _EndDrag();
        }
        
        /// <summary>
        /// Moves the floating drag visual to the pointer on every drag event; the inventory, map,
        /// equipment and medical drag handlers all do the same.
        /// </summary>
        public void OnDragInventory(PointerEventData ev)
        {
            mDragRoot.GetComponent<RectTransform>().position = ev.position;
        }
        
        /// <summary>
        /// A click on an inventory row acts immediately by item type: equips an equipment item,
        /// embeds an attachment or uses a medical item. Clicks are ignored while a drag is active.
        /// </summary>
        public void OnClickInventory(GameObject go)
        {
            if (mDragInfo.type != DrageItemType.None)
            {
                return;
            }
            
            string[] splits = go.name.Split(Splitter);
            int index = Convert.ToInt32(splits[1]);
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            InventoryItem dragObj = fighter.InventoryComp.GetSlotItem(index);

            if (dragObj == null || dragObj.Empty)
            {
                return ;
            }
            
            if (dragObj.item.Config.itemType == ItemType.Type_Embed)
            {
                int equiptSlot = (int)dragObj.item.Config.equiptType;
                
                EquiptItem equiptObj = fighter.EquiptComp.Get(equiptSlot);
                if (equiptObj == null || equiptObj.Empty) 
                {
                    return;
                }

                // An embed is refused with a tip when the host already holds one of the same embed
                // type at equal or higher level. For example an installed level 2 blocks a level 2
                // or level 1 item, while a level 3 item is sent to the server.
                if (equiptObj.embedItems.ContainsKey(dragObj.item.Config.embedType))
                {
                    Item eItem = equiptObj.embedItems[dragObj.item.Config.embedType];
                    if (eItem!=null && !eItem.Empty && eItem.Config.level >= dragObj.item.Config.level)
                    {
                        Helper.UIPrompt.SetTip("TSX00054");          
                        return ;
                    }
                }
                
                C2F_EquiptEmbedItem req = new C2F_EquiptEmbedItem();
                req.itemUniqueId = dragObj.mUniqueId;
                req.equiptSlot = equiptSlot;
                
                Main.Inst.NetWork.SendToFightServer(req);
            }
            else if(dragObj.item.Config.itemType == ItemType.Type_Equipt)
            {
                C2F_EquiptItem req = new C2F_EquiptItem();
                req.itemUniqueId = dragObj.mUniqueId;
                
                Main.Inst.NetWork.SendToFightServer(req);
            }
            else if (dragObj.item.Config.itemType == ItemType.Type_Medical)
            {
                // The medical type's numeric value is the medical slot that _UseMedicalItem and
                // the server use.
                _UseMedicalItem((int)dragObj.item.Config.medicalType);
            }
        }
        
        /// <summary>
        /// Rebuilds the inventory list while reusing existing rows. Each row button is renamed
        /// "inventory_&lt;slot&gt;" with the real inventory slot, not the row position, so handlers
        /// always read an inventory slot. If there are at least as many items as rows, every row is
        /// updated and new rows are added for the rest; otherwise the surplus rows are pooled.
        /// </summary>
        public void RefreshInventory()
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }

            mInventoryView = fighter.InventoryComp.MapViewOfInventoryItem();
            // Ascending by findSortPriority; List.Sort is not stable, so items with equal priority
            // may change order between refreshes.
            mInventoryView.Sort((x, y) =>
            {
                return x.item.item.Config.findSortPriority.CompareTo(y.item.item.Config.findSortPriority);
            });
            
            if (mInventoryItemContent.Count <= mInventoryView.Count)
            {
                for (int i = 0; i < mInventoryItemContent.Count; i++)
                {
                    ItemContent itemContent = mInventoryItemContent[i];
                    int index = mInventoryView[i].itemSlot;
                    InventoryItem viewItem = fighter.InventoryComp.GetSlotItem(index);

                    itemContent.itemBtn.gameObject.name = string.Format("{0}_{1}", InventoryItemKeyWord, index);
                    // When Config is null the texts and icon keep whatever the row showed before,
                    // and only the count is rewritten.
                    if (viewItem.item.Config != null)
                    {
                        itemContent.itemName.text = viewItem.item.Config.name;
                        itemContent.itemDesc.text = viewItem.item.Config.desc;
                        itemContent.itemBurden.text = string.Format("{0}", viewItem.item.Config.burden);
                        itemContent.itemIcon.sprite = ResUtility.LoadItemIcon(viewItem.item.Config.iconName);
                    }
                    itemContent.itemNum.text = Convert.ToString(viewItem.item.Count);
                }

                int objStartIndex = mInventoryItemContent.Count;
                for (int i = objStartIndex; i < mInventoryView.Count; i++)
                {
                    int index = mInventoryView[i].itemSlot;
                    InventoryItem viewItem = fighter.InventoryComp.GetSlotItem(index);
                    _AddItem(viewItem.item, index, InventoryItemKeyWord, mInventoryItemContent, mInventory, OnDragBeginInventory, OnEndDragInventory, OnDragInventory, OnDropInventoryItem, OnClickInventory);
                }
            }
            else
            {
                for (int i = 0; i < mInventoryView.Count; i++)
                {
                    ItemContent itemContent = mInventoryItemContent[i];
                    int index = mInventoryView[i].itemSlot;
                    InventoryItem viewItem = fighter.InventoryComp.GetSlotItem(index);

                    itemContent.itemBtn.gameObject.name = string.Format("{0}_{1}", InventoryItemKeyWord, index);
                    if (viewItem.item.Config != null)
                    {
                        itemContent.itemName.text = viewItem.item.Config.name;
                        itemContent.itemDesc.text = viewItem.item.Config.desc;
                        itemContent.itemBurden.text = string.Format("{0}", viewItem.item.Config.burden);
                        itemContent.itemIcon.sprite = ResUtility.LoadItemIcon(viewItem.item.Config.iconName);
                    }
                    itemContent.itemNum.text = Convert.ToString(viewItem.item.Count);
                }
                
                // Surplus rows are removed from the end backwards so RemoveAt never shifts an
                // index still to be visited. For example with 5 rows and 3 items, rows 4 and then
                // 3 are hidden, moved under Main.Inst.Pool and added to the pool.
                int totalCount = mInventoryItemContent.Count;
                for (int i = totalCount - 1; i >= mInventoryView.Count; i--)
                {
                    GameObject itemGo = mInventoryItemContent[i].root;
                    
                    itemGo.SetActive(false);
                    itemGo.transform.SetParent(Main.Inst.Pool.transform, false);
                    mPoolItemContent.Add(mInventoryItemContent[i]);
                    mInventoryItemContent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Same reuse scheme as RefreshInventory, except that row i always shows NearbyMapItems[i]
        /// and is named "map_&lt;i&gt;", and _RefreshMapItem also sets the row's tag image. The
        /// list order is whatever NearbyMapItems holds, so callers sort it first when a fresh order
        /// is wanted.
        /// </summary>
        public void RefreshMapItem()
        {
            MapItemMgr mapMgr = Main.Inst.ClientWorld.MapItemMgr;
            
            if (mMapItemContent.Count <= mapMgr.NearbyMapItems.Count)
            {
                for (int i = 0; i < mMapItemContent.Count; i++)
                {
                    ItemContent itemContent = mMapItemContent[i];
                    
                    GfxMapItem curItem = mapMgr.NearbyMapItems[i];
                    _RefreshMapItem(curItem.item, itemContent, MapItemKeyWord, i);
                }
                
                int objStartIndex = mMapItemContent.Count;
                for (int i = objStartIndex; i < mapMgr.NearbyMapItems.Count; i++)
                {
                    // _AddItem appends the row and fills its texts, then _RefreshMapItem runs on
                    // the same row to set its tag, which _AddItem does not touch.
                    _AddItem(mapMgr.NearbyMapItems[i].item, i, MapItemKeyWord, mMapItemContent, mMapItem, OnDragBeginMapItem, OnEndDragMapItem, OnDragMapItem, OnDropMapItem, OnClickMapItem);
                    _RefreshMapItem(mapMgr.NearbyMapItems[i].item, mMapItemContent[i], MapItemKeyWord, i);
                }
            }
            else
            {
                for (int i = 0; i < mapMgr.NearbyMapItems.Count; i++)
                {
                    ItemContent itemContent = mMapItemContent[i];
                    GfxMapItem curItem = mapMgr.NearbyMapItems[i];
                    _RefreshMapItem(curItem.item, itemContent, MapItemKeyWord, i);
                }
                
                int totalCount = mMapItemContent.Count;
                for (int i = totalCount - 1; i >= mapMgr.NearbyMapItems.Count; i--)
                {
                    GameObject itemGo = mMapItemContent[i].root;
                    
                    itemGo.SetActive(false);
                    itemGo.transform.SetParent(Main.Inst.Pool.transform, false);
                    mPoolItemContent.Add(mMapItemContent[i]);
                    mMapItemContent.RemoveAt(i);
                }
            }
        }
        
        /// <summary>
        /// Starts a map drag. The position parsed from "map_&lt;n&gt;" must be inside
        /// NearbyMapItems and point to a non-empty item; mDragInfo then records Map and that
        /// position, which RemoveMapItem later compares against.
        /// </summary>
        public void OnDragBeginMapItem(PointerEventData ev)
        {
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            string[] splits = ev.pointerDrag.name.Split(Splitter);
            if (splits.Length != 2)
            {
                return;
            }
            
            int mapSlotIndex = Convert.ToInt32(splits[1]);

            MapItemMgr mapItemMgr = Main.Inst.ClientWorld.MapItemMgr;
            
            if (mapSlotIndex < 0 || mapSlotIndex >= mapItemMgr.NearbyMapItems.Count)
            {
                return ;
            }
            
            Item dragObj = mapItemMgr.NearbyMapItems[mapSlotIndex].item;
            
            if (dragObj == null || dragObj.Empty)
            {
                return ;
            }
            
            if (dragObj != null)
            {
                mDragRoot.SetActive(true);
                mDragDesc.text = dragObj.Config.name;
                mDragIcon.sprite = ResUtility.LoadItemIcon(dragObj.Config.iconName);
                mDragInfo.type = DrageItemType.Map;
                mDragInfo.index = mapSlotIndex;
                
                _SetDropImage(dragObj);
            }
        }
        
        /// <summary>
        /// Places the highlight on the slot where the dragged item would go. Equipment items are
        /// matched first against clothing types and then weapon types by their equiptType; embeds
        /// target their embed slot on the primary weapon, and only while a primary weapon is
        /// equipped. Any other case leaves the highlight hidden.
        /// </summary>
        private void _SetDropImage(Item dropItem)
        {
            if (dropItem.Config.itemType == config.item.ItemType.Type_Equipt)
            {
                for(int i=0; i<ClothingTypes.Length; i++)
                {
                    if (ClothingTypes[i] == dropItem.Config.equiptType)
                    {
                        string str = string.Format("Clothing/{0}", ClothingItemNameKeyWords[i]);
                        
                        Transform trans = go.transform.Find(str).gameObject.transform;
                        RectTransform rt = mDropImage.GetComponent<RectTransform>();
                        // After reparenting, zeroing anchoredPosition puts the highlight's pivot
                        // on the slot's anchor point.
                        rt.SetParent(trans);
                        rt.anchoredPosition = Vector2.zero;
                        mDropImage.SetActive(true);
                        return;
                    }
                }
                
                for(int i=0; i<WeaponTypes.Length; i++)
                {
                    if (WeaponTypes[i] == dropItem.Config.equiptType)
                    {
                        string str = string.Format("Equipt/{0}", EquiptItemNamePathKeyWords[i]);
                        
                        Transform trans = go.transform.Find(str).gameObject.transform;
                        RectTransform rt = mDropImage.GetComponent<RectTransform>();
                        rt.SetParent(trans);
                        rt.anchoredPosition = Vector2.zero;
                        mDropImage.SetActive(true);
                        return;
                    }
                }
            }
            
            if (dropItem.Config.itemType == ItemType.Type_Embed)
            {
                EquiptItem weapon = Helper.LocalFighter.EquiptComp.Get((int)EquiptType.EQ_PrimaryWeapon);
                if (weapon == null || weapon.Empty)
                {
                    return ;
                }
                
                // The embed type's numeric value indexes the path array, so for example a value of
                // 1 selects "PrimaryWeapon/Charger".
                string str = string.Format("Equipt/{0}", EmbedItemNamePathKeyWords[(int)dropItem.Config.embedType]);
                
                Transform trans = go.transform.Find(str).gameObject.transform;
                RectTransform rt = mDropImage.GetComponent<RectTransform>();
                rt.SetParent(trans);
                rt.anchoredPosition = Vector2.zero;
                mDropImage.SetActive(true);
            }
        }
        
        public void OnEndDragMapItem(PointerEventData ev)
        {
            _EndDrag();
        }
        
        public void OnDragMapItem(PointerEventData ev)
        {
            mDragRoot.GetComponent<RectTransform>().position = ev.position;
        }
        
        /// <summary>
        /// A click on a map row picks the item directly through MapItemMgr.PickItem instead of
        /// going through _PickUpItem's checks, and plays the pickup effect only when PickItem
        /// reports success.
        /// </summary>
        public void OnClickMapItem(GameObject go)
        {
            if (mDragInfo.type != DrageItemType.None)
            {
                return;
            }
            
            string[] splits = go.name.Split(Splitter);
            int index = Convert.ToInt32(splits[1]);

            MapItemMgr mapItemMgr = Main.Inst.ClientWorld.MapItemMgr;
            
            if (index < 0 || index >= mapItemMgr.NearbyMapItems.Count)
            {
                return ;
            }
            
            GfxMapItem mapItem = mapItemMgr.NearbyMapItems[index];

            bool bPicked = mapItemMgr.PickItem(mapItem.UniqueId, false);
            if (bPicked)
            {
                UIFrameUI.DoPickUpEffect(mapItem.Config);
            }
        }
        
        /// <summary>
        /// Starts a drag from a fixed equipment, clothing or embed slot, resolved by name in that
        /// order. index stores the EquiptType value for weapons and clothing and the keyword
        /// position for embeds. An empty slot, or an embed type that has no entry on the primary
        /// weapon, starts no drag. No drop highlight is shown for these drags.
        /// </summary>
        public void OnDragBeginEquipt(PointerEventData ev)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            Item dragObj = null;
            int index = -1;
            DrageItemType type = DrageItemType.None;
            
            for (int i = 0; i < EquiptItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(EquiptItemNameKeyWords[i]) == 0)
                {
                    int equiptSlot = (int)WeaponTypes[i];
                    EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                    if (item.Empty)
                    {
                        return;
                    }
                    dragObj = item.item;
                    index = equiptSlot;
                    type = DrageItemType.Equipt;
                    break;
                }
            }

            if (dragObj == null)
            {
                for (int i = 0; i < ClothingItemNameKeyWords.Length; i++)
                {
                    if (ev.pointerDrag.name.CompareTo(ClothingItemNameKeyWords[i]) == 0)
                    {
                        int equiptSlot = (int)ClothingTypes[i];
                        EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                        if (item.Empty)
                        {
                            return;
                        }
                        dragObj = item.item;
                        index = equiptSlot;
                        type = DrageItemType.Clothing;
                        break;
                    }
                }
            }
            
            if (dragObj == null)
            {
                for (int i = 0; i < EmbedItemNameKeyWords.Length; i++)
                {
                    if (ev.pointerDrag.name.CompareTo(EmbedItemNameKeyWords[i]) == 0)
                    {
                        int equiptSlot = (int)EquiptType.EQ_PrimaryWeapon;
                        EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                        EmbedEquiptType embedSlot = (EmbedEquiptType)i;
                        if (item.embedItems.ContainsKey(embedSlot))
                        {
                            Item embedItem = item.embedItems[embedSlot];
                            if (embedItem.Empty)
                            {
                                return;
                            }
                            
                            index = i;
                            dragObj = embedItem;
                            type = DrageItemType.Embed;
                        }
                        // Once the name matched an embed keyword the search stops even if the
                        // weapon has no entry for that embed type, leaving dragObj null so no drag
                        // starts.
                        break;
                    }
                }
            }

            if (dragObj != null)
            {
                mDragRoot.SetActive(true);
                mDragDesc.text = dragObj.Config.name;
                mDragIcon.sprite = ResUtility.LoadItemIcon(dragObj.Config.iconName);
                mDragInfo.type = type;
                mDragInfo.index = index;
            }
        }
        
        public void OnEndDragEquipt(PointerEventData ev)
        {
            _EndDrag();
        }
        
        public void OnDragEquipt(PointerEventData ev)
        {
            mDragRoot.GetComponent<RectTransform>().position = ev.position;
        }
        
        /// <summary>
        /// Starts a drag from a medical slot, taking the item that GetNewMedicalItem returns for
        /// the keyword position; an empty slot starts no drag.
        /// </summary>
        public void OnDragBeginMedical(PointerEventData ev)
        {
            Item dragObj = null;
            
            if (ev.pointerDrag == null)
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            int index = -1;
            for (int i = 0; i < MedicalItemNameKeyWords.Length; i++)
            {
                if (ev.pointerDrag.name.CompareTo(MedicalItemNameKeyWords[i]) == 0)
                {
                    var item = fighter.InventoryComp.GetNewMedicalItem(i);
                    if (item == null || item.Empty)
                    {
                        return;
                    }
                    dragObj = item.item;
                    index = i;
                    break;
                }
            }
            
            if (dragObj != null)
            {
                mDragRoot.SetActive(true);
                mDragDesc.text = dragObj.Config.name;
                mDragIcon.sprite = ResUtility.LoadItemIcon(dragObj.Config.iconName);
                mDragInfo.type = DrageItemType.Medical;
                mDragInfo.index = index;
            }
        }
        
        public void OnEndDragMedical(PointerEventData ev)
        {
            _EndDrag();
        }
        
        public void OnDragMedical(PointerEventData ev)
        {
            mDragRoot.GetComponent<RectTransform>().position = ev.position;
        }
        
        /// <summary>
        /// Sends an unequip request for one equipment slot. Putting the item into the inventory
        /// first checks the item's category and the fighter's carry burden on the client, showing a
        /// tip on refusal (no tip for categories other than Main and Other). Sending it to the Pit
        /// skips both checks. Nothing local changes; later refresh calls update the display.
        /// </summary>
        private void _UnEquiptItem(int equiptSlot, PutItemToWhere slotType)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
            if (item != null && !item.Empty)
            {
                if (slotType == PutItemToWhere.Inventory)
                {
                    InventoryComp inventory = fighter.InventoryComp;
                    if (!inventory.CanPutToInventory(item.item.Config.category))
                    {
                        if (item.item.Config.category == ItemCatagory.Main)
                        {
                            Helper.UIPrompt.SetTip("TSX00051");
                        }
                        else if (item.item.Config.category == ItemCatagory.Other)
                        {
                            Helper.UIPrompt.SetTip("TSX00050");
                        }
                        
                        return;
                    }
                
                    if (!inventory.CanBurden(item.item.Config.burden))
                    {
                        Helper.UIPrompt.SetTip("TSX00010");
                
                        return;
                    }
                }
                
                C2F_UnEquiptItem req = new C2F_UnEquiptItem();
                req.equiptSlot = equiptSlot;
                req.destination = slotType;
                Main.Inst.NetWork.SendToFightServer(req);
            }
        }
        
        /// <summary>
        /// Taking a medical item off its slot opens the dissemble window with that item instead of
        /// sending a request.
        /// </summary>
        private void _UnEquiptMedicalItem(int medicalSlot)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            var item = fighter.InventoryComp.GetNewMedicalItem(medicalSlot);
            if (item != null && !item.Empty)
            {
                UIDissembleItem dissembleUI = Main.Inst.BattleUI.GetUI<UIDissembleItem>();
                if (dissembleUI != null)
                {
                    dissembleUI.SetItem(item);
                }
            }
        }
        
        /// <summary>
        /// Detaches every child of the map content first, then hides each map row and parks it
        /// under Main.Inst.Pool in the shared pool, leaving the map list empty for a full rebuild.
        /// </summary>
        private void _RemoveAllMapItem()
        {
            mMapItem.DetachChildren();
            for (int index = 0; index < mMapItemContent.Count; index++)
            {
                mMapItemContent[index].root.SetActive(false);
                mMapItemContent[index].root.transform.SetParent(Main.Inst.Pool.transform, false);
                mPoolItemContent.Add(mMapItemContent[index]);
            }
            mMapItemContent.Clear();
        }

        /// <summary>
        /// Same as _RemoveAllMapItem for the inventory list; every inventory row ends up in the
        /// pool, ready for RefreshInventory to reuse.
        /// </summary>
        private void _RemoveAllInventoryItem()
        {
            mInventory.DetachChildren();
            for (int index = 0; index < mInventoryItemContent.Count; index++)
            {
                mInventoryItemContent[index].root.SetActive(false);
                mInventoryItemContent[index].root.transform.SetParent(Main.Inst.Pool.transform, false);
                mPoolItemContent.Add(mInventoryItemContent[index]);
            }
            mInventoryItemContent.Clear();
        }

        /// <summary>
        /// A click on an equipped clothing or weapon slot drops that item to the Pit. Clicks during
        /// a drag and clicks on empty slots do nothing; embed and medical slots have their own
        /// click handlers.
        /// </summary>
        public void OnClickEquiptItem(GameObject go)
        {
            if (mDragInfo.type != DrageItemType.None)
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            for (int i = 0; i < ClothingItemNameKeyWords.Length; i++)
            {
                if (go.name.CompareTo(ClothingItemNameKeyWords[i]) == 0)
                {
                    int equiptSlot = (int)ClothingTypes[i];
                    EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                    if (item.Empty)
                    {
                        return;
                    }
                    
                    _UnEquiptItem(equiptSlot, PutItemToWhere.Pit);
                    return ;
                }
            }
            
            for (int i = 0; i < EquiptItemNameKeyWords.Length; i++)
            {
                if (go.name.CompareTo(EquiptItemNameKeyWords[i]) == 0)
                {
                    int equiptSlot = (int)WeaponTypes[i];
                    EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                    if (item.Empty)
                    {
                        return;
                    }
                    
                    _UnEquiptItem(equiptSlot, PutItemToWhere.Pit);
                    return ;
                }
            }
        }
        
        /// <summary>
        /// The added item is not used: the whole inventory list is pooled and rebuilt from the
        /// fighter's current inventory. While the window is hidden this returns at once, and
        /// OnShow's RefreshAll catches up.
        /// </summary>
        public void AddInventoryItem(Item item)
        {
            if (!IsVisible())
            {
                return;
            }
            
            _RemoveAllInventoryItem();
            RefreshInventory();
        }
        
        /// <summary>
        /// The rebuild renames rows, so an ongoing inventory drag is ended first whatever slot it
        /// came from. Note that itemSlot is checked against the number of rows, not the number of
        /// inventory slots.
        /// </summary>
        public void RefreshInventoryItem(int itemSlot)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (itemSlot < 0 || itemSlot >= mInventoryItemContent.Count)
            {
                return ;
            }
            
            if (mDragInfo.type == DrageItemType.Inventory)
            {
                _EndDrag();
            }
            
            _RemoveAllInventoryItem();
            RefreshInventory();
        }
        
        /// <summary>
        /// Only a drag of the removed slot is ended here, unlike RefreshInventoryItem, which ends
        /// any inventory drag before the same full rebuild.
        /// </summary>
        public void RemoveInventoryItem(int itemSlot)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (itemSlot < 0 || itemSlot >= mInventoryItemContent.Count)
            {
                return ;
            }
            
            if (mDragInfo.type == DrageItemType.Inventory && mDragInfo.index == itemSlot)
            {
                _EndDrag();
            }
            
            _RemoveAllInventoryItem();
            RefreshInventory();
        }
        
        /// <summary>
        /// During a map drag the new item gets a row appended at the end instead of a re-sort and
        /// rebuild, so the dragged row keeps its name and position. The new item is taken to be the
        /// last entry of NearbyMapItems, giving it index Count - 1; that row's tag image is not set
        /// here.
        /// </summary>
        public void AddMapItem(Item curItem)
        {
            if (!IsVisible())
            {
                return;
            }
            
            int mapSlotIndex = Main.Inst.ClientWorld.MapItemMgr.NearbyMapItems.Count - 1;
            
            if (mDragInfo.type == DrageItemType.Map)
            {
                _AddItem(curItem, mapSlotIndex, MapItemKeyWord, mMapItemContent, mMapItem, OnDragBeginMapItem, OnEndDragMapItem, OnDragMapItem, OnDropMapItem, OnClickMapItem);
            }
            else
            {
                _RemoveAllMapItem();
                Main.Inst.ClientWorld.MapItemMgr.SortNearMapItem();
                RefreshMapItem();
            }
        }
        
        /// <summary>
        /// During a map drag only the one row is rewritten in place; otherwise the list is
        /// re-sorted and rebuilt, which can move items to other rows.
        /// </summary>
        public void RefreshMapItem(int mapItemSlot)
        {
            if (!IsVisible())
            {
                return;
            }
            
            var curItem = Main.Inst.ClientWorld.MapItemMgr.NearbyMapItems[mapItemSlot].item;
            if (mapItemSlot < 0 || mapItemSlot >= mMapItemContent.Count)
            {
                return ;
            }
            
            if (mDragInfo.type == DrageItemType.Map)
            {
                var itemContent = mMapItemContent[mapItemSlot];
                _RefreshMapItem(curItem, itemContent, MapItemKeyWord, mapItemSlot);
            }
            else
            {
                _RemoveAllMapItem();
                Main.Inst.ClientWorld.MapItemMgr.SortNearMapItem();
                RefreshMapItem();
            }
        }
        
        /// <summary>
        /// A removal that hits the dragged row ends the drag first, which resets the type to None,
        /// so the full rebuild below runs. During a drag of a different row only the removed row is
        /// pooled and later rows are renamed to their new positions: with rows map_0 to map_4,
        /// removing 2 renames rows 3 and 4 to map_2 and map_3.
        /// </summary>
        public void RemoveMapItem(int mapIndex)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (mapIndex < 0 || mapIndex >= mMapItemContent.Count)
            {
                return ;
            }
            
            if (mDragInfo.type == DrageItemType.Map && mDragInfo.index == mapIndex)
            {
                _EndDrag();
            }
            
            if (mDragInfo.type == DrageItemType.Map)
            {
                GameObject go = mMapItemContent[mapIndex].root;
                go.SetActive(false);
                go.transform.SetParent(Main.Inst.Pool.transform, false);
                mPoolItemContent.Add(mMapItemContent[mapIndex]);
                mMapItemContent.RemoveAt(mapIndex);
                
                for (int index = mapIndex; index < mMapItemContent.Count; index++)
                {
                    // The name is set on the first Button found under the row, which is expected
                    // to be the btnItem child that handlers read.
                    mMapItemContent[index].root.GetComponentInChildren<Button>().name = string.Format("{0}_{1}", MapItemKeyWord, index);
                }
            }
            else
            {
                _RemoveAllMapItem();
                Main.Inst.ClientWorld.MapItemMgr.SortNearMapItem();
                RefreshMapItem();
            }
        }
        
        /// <summary>
        /// Resets the shared drag state and hides the drag visual and highlight; the click handlers
        /// work again only after this has run.
        /// </summary>
        private void _EndDrag()
        {
            mDragRoot.SetActive(false);
            mDragInfo.type = DrageItemType.None;
            mDragInfo.index = -1;
            mDropImage.SetActive(false);
        }

        /// <summary>
        /// Returns a row ready for display under sector. A pooled row is taken from the end of the
        /// pool, given the captured prefab transform, shown and reparented with worldPositionStays
        /// false so its local values stand; all five handlers are rebound because it may have
        /// served the other list. Without pooled rows a new instance comes from PoolManager and its
        /// child widgets are looked up once and cached.
        /// </summary>
        private ItemContent _GetNewItemContent(string itemName, RectTransform sector, 
            EventTriggerListener.PointerDelegate beginDrag, EventTriggerListener.PointerDelegate endDrag,
            EventTriggerListener.PointerDelegate drag, EventTriggerListener.PointerDelegate drop, EventTriggerListener.VoidDelegate click)
        {
            if (mPoolItemContent.Count > 0)
            {
                ItemContent pooledContent = mPoolItemContent[mPoolItemContent.Count - 1]; 
                
                pooledContent.root.transform.localPosition = this.localPosition;
                pooledContent.root.transform.localRotation = this.localRotation;
                pooledContent.root.transform.localScale = this.localScale;
                
                pooledContent.root.SetActive(true);
                pooledContent.root.transform.SetParent(sector.transform, false);
                
                EventTriggerListener.Get(pooledContent.itemBtn).onBeginDrag = beginDrag;
                EventTriggerListener.Get(pooledContent.itemBtn).onEndDrag = endDrag;
                EventTriggerListener.Get(pooledContent.itemBtn).onDrag = drag;
                EventTriggerListener.Get(pooledContent.itemBtn).onClick = click;
                EventTriggerListener.Get(pooledContent.itemBtn).onDrop = drop;
                
                mPoolItemContent.RemoveAt(mPoolItemContent.Count - 1);
                return pooledContent;
            }
            
            GameObject itemObj = PoolManager.Instance().GetResObj("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI) as GameObject;
            // The fresh instance's transform is recorded here so later recycled rows can be reset
            // to these same values.
            localPosition = itemObj.transform.localPosition;
            localRotation = itemObj.transform.localRotation;
            localScale = itemObj.transform.localScale;
            itemObj.transform.SetParent(sector.transform, false);
            GameObject itemBtn = itemObj.transform.Find("btnItem").gameObject;
            EventTriggerListener.Get(itemBtn).onClick = click;
            
            ItemContent itemContent = new ItemContent();
            itemContent.itemIcon = itemObj.transform.Find("btnItem/icon").GetComponent<Image>();
            itemContent.itemNum = itemObj.transform.Find("btnItem/itemNum").GetComponent<Text>();
            itemContent.itemName = itemObj.transform.Find("itemName").GetComponent<Text>();
            itemContent.itemDesc = itemObj.transform.Find("itemDesc").GetComponent<Text>();
            itemContent.itemBurden = itemObj.transform.Find("Burden").GetComponent<Text>();
            itemContent.itemTag = itemObj.transform.Find("Tag").GetComponent<Image>();
            itemContent.root = itemObj;
            itemContent.itemBtn = itemBtn;
            
            EventTriggerListener.Get(itemBtn).onBeginDrag = beginDrag;
            EventTriggerListener.Get(itemBtn).onEndDrag = endDrag;
            EventTriggerListener.Get(itemBtn).onDrag = drag;
            EventTriggerListener.Get(itemBtn).onClick = click;
            EventTriggerListener.Get(itemBtn).onDrop = drop;
            return itemContent;
        }

        /// <summary>
        /// Writes one item into a map row and names its button "&lt;keyword&gt;_&lt;Index&gt;". The
        /// tag image is shown only when the item's category is one that EquiptComp tags and an
        /// equipment with the same equiptType and config uid already exists; it is hidden with no
        /// player or fighter. With a null Config neither texts nor tag change, only the count.
        /// </summary>
        private void _RefreshMapItem(Item item, ItemContent itemContent, string itemName, int Index)
        {
            itemContent.itemBtn.gameObject.name = string.Format("{0}_{1}", itemName, Index);
            if (item.Config != null)
            {

                itemContent.itemName.text = item.Config.name;
                itemContent.itemDesc.text = item.Config.desc;
                itemContent.itemBurden.text = string.Format("{0}", item.Config.burden);
                itemContent.itemIcon.sprite = ResUtility.LoadItemIcon(item.Config.iconName);
                
                if (Main.Inst.Player != null && Main.Inst.Player.Fighter != null)
                {
                    InventoryComp inventory = Main.Inst.Player.Fighter.InventoryComp;
                    EquiptComp equiptComp = Main.Inst.Player.Fighter.EquiptComp;

                    if (equiptComp.IsTagItem(item.Config.category))
                    {
                        if (equiptComp.IsExistEquipt(item.Config.equiptType, item.Config.getIntUid()))
                        {
                            itemContent.itemTag.gameObject.SetActive(true);
                        }
                        else
                        {
                            itemContent.itemTag.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        itemContent.itemTag.gameObject.SetActive(false);
                    }
                }
                else
                {
                    itemContent.itemTag.gameObject.SetActive(false);
                }
            }
            itemContent.itemNum.text = Convert.ToString(item.Count);
        }
        
        /// <summary>
        /// Gets a row, names and fills it, and appends it to containList, so the new row's list
        /// position equals the list's previous Count; callers rely on that matching Index for map
        /// rows.
        /// </summary>
        private void _AddItem(Item item, int Index, string itemName, List<ItemContent> containList, RectTransform sector, 
            EventTriggerListener.PointerDelegate beginDrag, EventTriggerListener.PointerDelegate endDrag, EventTriggerListener.PointerDelegate drag, EventTriggerListener.PointerDelegate drop, EventTriggerListener.VoidDelegate click)
        {
            ItemContent itemContent = this._GetNewItemContent(itemName, sector, beginDrag, endDrag, drag, drop, click);
            itemContent.itemBtn.name = string.Format("{0}_{1}", itemName, Index);
            
            if (item.Config != null)
            {

                itemContent.itemName.text = item.Config.name;
                itemContent.itemDesc.text = item.Config.desc;
                itemContent.itemBurden.text = string.Format("{0}", item.Config.burden);
                itemContent.itemIcon.sprite = ResUtility.LoadItemIcon(item.Config.iconName);
            }
            itemContent.itemNum.text = Convert.ToString(item.Count);
            
            containList.Add(itemContent);
        }
        
        /// <summary>
        /// Sends a request to remove an embed from its host equipment. The host must hold an item
        /// with a non-empty entry for embedType. For the inventory the category check refuses
        /// without a tip, while the burden check shows a tip; the Pit skips both checks.
        /// </summary>
        private void _UnEquiptEmbedItem(int equiptSlot, EmbedEquiptType embedType, PutItemToWhere slotType)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            EquiptItem equipt = fighter.EquiptComp.Get(equiptSlot);
            if (equipt == null || equipt.Empty)
            {
                return ;
            }
            
            if (!equipt.embedItems.ContainsKey(embedType))
            {
                return ;
            }
            
            Item embed = equipt.embedItems[embedType];
            if (embed.Empty)
            {
                return ;
            }

            if (slotType == PutItemToWhere.Inventory)
            {
                if (!fighter.InventoryComp.CanPutToInventory(embed.Config.category))
                {
                    return;
                }
                
                if (!fighter.InventoryComp.CanBurden(embed.Config.burden))
                {
                    Helper.UIPrompt.SetTip("TSX00010");
                
                    return;
                }
            }
            
            C2F_UnEquiptEmbedItem req = new C2F_UnEquiptEmbedItem();
            req.embedSlot = (int)embedType;
            req.equiptSlot = equiptSlot;
            req.destination = slotType;
            
            Main.Inst.NetWork.SendToFightServer(req);
        }
        
        /// <summary>
        /// Requests a ground item by its position in NearbyMapItems, after checking the fighter is
        /// alive and the skill component allows picking up. The rules and the slot sent depend on
        /// item type, and the pickup effect plays before the request is sent, whatever the server
        /// then decides. Types not handled here send nothing.
        /// </summary>
        private void _PickUpItem(int mapItemSlot, PutItemToWhere slotType)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null || fighter.dead)
            {
                return;
            }

            if (!fighter.SkillComp.CanPickItem())
            {
                return;
            }
            
            GfxMapItem mapItem = Main.Inst.ClientWorld.MapItemMgr.NearbyMapItems[mapItemSlot];
            uint mapItemUniqueId = mapItem.UniqueId;
            if (mapItem.Config.itemType == ItemType.Type_Equipt)
            {
                int equiptSlot = (int)mapItem.Config.equiptType;
                if (slotType == PutItemToWhere.Inventory)
                {
                    if (!fighter.InventoryComp.CanPutToInventory(mapItem.Config.category))
                    {
                        if (mapItem.item.Config.category == ItemCatagory.Main)
                        {
                            Helper.UIPrompt.SetTip("TSX00051");
                        }
                        else if (mapItem.item.Config.category == ItemCatagory.Other)
                        {
                            Helper.UIPrompt.SetTip("TSX00050");
                        }
                        return;
                    }
                    
                    if (!fighter.InventoryComp.CanBurden(mapItem.Config.burden))
                    {
                        Helper.UIPrompt.SetTip("TSX00010");
                    
                        return;
                    }
                    
                    // The slot sent is SlotCount, one past the last valid inventory slot, so for a
                    // bag of 6 slots the request names slot 6.
                    int slot = fighter.InventoryComp.SlotCount;
                    C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                    req.mapItemUniqueId = mapItemUniqueId;
                    req.slot = slot;
                    req.destination = PutItemToWhere.Inventory;
                    
                    UIFrameUI.DoPickUpEffect(mapItem.Config);
                    Main.Inst.NetWork.SendToFightServer(req);
                    
                    Debug.LogFormat("0 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                        mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, (int)PutItemToWhere.Inventory, slot);
                }
                else if (slotType == PutItemToWhere.Equipment)
                {
                    C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                    req.mapItemUniqueId = mapItemUniqueId;
                    // For equipment the slot sent is the item's own EquiptType value, not the slot
                    // the pointer was over.
                    req.slot = equiptSlot;
                    req.destination = PutItemToWhere.Equipment;
                    
                    UIFrameUI.DoPickUpEffect(mapItem.Config);
                    Main.Inst.NetWork.SendToFightServer(req);
                    
                    Debug.LogFormat("1 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                        mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, (int)PutItemToWhere.Equipment, equiptSlot);
                }
            }
            else if (mapItem.Config.itemType == ItemType.Type_Embed)
            {
                int equiptSlot = (int)mapItem.Config.equiptType;
                EquiptItem weapon = fighter.EquiptComp.Get(equiptSlot);
                
                if (slotType == PutItemToWhere.Inventory)
                {
                    if (!fighter.InventoryComp.CanPutToInventory(mapItem.Config.category))
                    {
                        return;
                    }
                    
                    // Embeds going to the inventory also fail when the burden is already full, not
                    // only when this item's burden would not fit.
                    if (fighter.InventoryComp.IsFullBurden() || !fighter.InventoryComp.CanBurden(mapItem.Config.burden))
                    {
                        Helper.UIPrompt.SetTip("TSX00010");
                        
                        return;
                    }
                    
                    int slot = fighter.InventoryComp.SlotCount;
                    C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                    req.mapItemUniqueId = mapItemUniqueId;
                    req.slot = slot;
                    req.destination = PutItemToWhere.Inventory;
                    
                    UIFrameUI.DoPickUpEffect(mapItem.Config);
                    Main.Inst.NetWork.SendToFightServer(req);
                    
                    Debug.LogFormat("2 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                        mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, (int)PutItemToWhere.Inventory, slot);
                }
                else if(slotType == PutItemToWhere.Equipment)
                {
                    // Putting an embed straight into equipment needs an item in its host slot,
                    // given by the embed's equiptType.
                    if (weapon == null || weapon.Empty) 
                    {
                        return;
                    }
                    
                    C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                    req.mapItemUniqueId = mapItemUniqueId;
                    req.slot = equiptSlot;
                    req.destination = PutItemToWhere.Equipment;
                    
                    UIFrameUI.DoPickUpEffect(mapItem.Config);
                    Main.Inst.NetWork.SendToFightServer(req);
                    
                    Debug.LogFormat("3 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                        mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, (int)PutItemToWhere.Equipment, equiptSlot);
                }
            }
            else if (mapItem.Config.itemType == ItemType.Type_Medical)
            {
                // Medical items can only go into the inventory, and the slot sent is the medical
                // type's numeric value rather than an inventory slot.
                if (slotType != PutItemToWhere.Inventory)
                {
                    return;
                }
                
                if (!fighter.InventoryComp.CanBurden(mapItem.Config.burden))
                {
                    Helper.UIPrompt.SetTip("TSX00010");
                    
                    return;
                }

                int medicalSlot = (int)mapItem.Config.medicalType;
                C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                req.mapItemUniqueId = mapItemUniqueId;
                req.slot = medicalSlot;
                req.destination = PutItemToWhere.Inventory;
                
                UIFrameUI.DoPickUpEffect(mapItem.Config);
                Main.Inst.NetWork.SendToFightServer(req);
                
                Debug.LogFormat("4 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                    mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, 2, medicalSlot);
            }
            else if (mapItem.Config.itemType == ItemType.Type_Dissemble)
            {
                if (slotType == PutItemToWhere.Equipment)
                {
                    return;
                }
                
                // Dissemble items are refused only for the Equipment destination; any other
                // destination is treated as the inventory, with the burden check.
                if (!fighter.InventoryComp.CanBurden(mapItem.Config.burden))
                {
                    Helper.UIPrompt.SetTip("TSX00010");
                    
                    return;
                }
                
                int slot = fighter.InventoryComp.SlotCount;
                
                int canPickSlot = -1;
                // Looks for a stack to join: the last slot holding the same config id that is not
                // full wins. For example if slots 1 and 4 both qualify the request names slot 4;
                // with none, SlotCount is sent as for a new item.
                for (int i = 0; i < slot; i++)
                {
                    InventoryItem bagItem = fighter.InventoryComp.GetSlotItem(i);
                    if (bagItem.item.ConfigId == mapItem.ConfigId && !bagItem.item.IsFull())
                    {
                        canPickSlot = i;
                    }
                }

                if (canPickSlot == -1)
                {
                    canPickSlot = slot;
                }
                
                C2F_PickUpMapItem req = new C2F_PickUpMapItem();
                req.mapItemUniqueId = mapItemUniqueId;
                req.slot = canPickSlot;
                req.destination = PutItemToWhere.Inventory;
                
                UIFrameUI.DoPickUpEffect(mapItem.Config);
                Main.Inst.NetWork.SendToFightServer(req);
                
                Debug.LogFormat("5 --- _PickUpItem {0} name {1} mapIndex {2} part{3} slot{4}", 
                    mapItem.ConfigId, mapItem.Config.name, mapItemUniqueId, (int)PutItemToWhere.Inventory, canPickSlot);
            }
        }
        
        /// <summary>
        /// Uses the medical item in one medical slot. It refuses silently for an empty slot, with a
        /// tip when hp is already at maxhp, and silently when the item's linked skill is missing
        /// from the fighter or cannot fire. The server request carries only the slot number.
        /// </summary>
        private void _UseMedicalItem(int medicalSlot)
        {
            Debug.LogFormat("_UseMedicalItem medical slot  Click {0}", medicalSlot);
            
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            var item = fighter.InventoryComp.GetNewMedicalItem(medicalSlot);
            if (item == null || item.Empty)
            {
                Debug.LogFormat("_UseMedicalItem medical slot not right {0}", medicalSlot);
                
                return ;
            }

            if (fighter.hp >= fighter.maxhp)
            {
                Helper.UIPrompt.SetTip("TSX00012");
                
                return ;
            }

            if (item.item.Config.skillConfig != null)
            {
                CSkill skill = fighter.SkillComp.GetSkill<CSkill>(item.item.Config.skillConfig.getIntUid());
                if (skill == null)
                {
                    Debug.LogFormat("_UseMedicalItem skill not exist:{0}", item.item.Config.skillConfig.getUid());
                    return ;
                }

                CSkill.FailCode failCode = CSkill.FailCode.NONE;
                if (!skill.CanFireSkill(ref failCode))
                {
                    Debug.LogFormat("OnClickMedicalItem can not use skill:{0} code {1} ", item.item.Config.skillConfig.getUid(), failCode);
                    return ;
                }
            }

            C2F_UseMedicalItem req = new C2F_UseMedicalItem();
            req.medicalSlot = (uint)medicalSlot;
            
            Main.Inst.NetWork.SendToFightServer(req);
        }

        /// <summary>
        /// A click on an embed slot sends that embed from the primary weapon to the Pit; an empty
        /// slot or an embed type with no entry does nothing.
        /// </summary>
        public void OnClickEmbedItem(GameObject go)
        {
            if (Main.Inst.Player == null)
            {
                return;
            }
            
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            for (int i = 0; i < EmbedItemNameKeyWords.Length; i++)
            {
                if (go.name.CompareTo(EmbedItemNameKeyWords[i]) == 0)
                {
                    int equiptSlot = (int)EquiptType.EQ_PrimaryWeapon;
                    EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
                    EmbedEquiptType embedSlot = (EmbedEquiptType)i;
                    if (item.embedItems.ContainsKey(embedSlot))
                    {
                        Item embedItem = item.embedItems[embedSlot];
                        if (embedItem.Empty)
                        {
                            return;
                        }
                        _UnEquiptEmbedItem(equiptSlot, embedSlot, PutItemToWhere.Pit);
                        
                        return ;
                    }
                }
            }
        }
        
        /// <summary>
        /// Uses the medical item of the clicked slot; the slot number is the matched keyword's
        /// position.
        /// </summary>
        public void OnClickMedicalItem(GameObject go)
        {
            if (go == null)
            {
                Debug.Log("OnClickMedicalItem go null");
                return;
            }
            
            Debug.LogFormat("OnClickMedicalItem Find go name {0}", go.name);
            
            for (int i = 0; i < MedicalItemNameKeyWords.Length; i++)
            {
                if (go.name.CompareTo(MedicalItemNameKeyWords[i]) == 0)
                {
                    _UseMedicalItem(i);
                    
                    return ;
                }
            }
        }
        
        public void OnClose()
        {
            Hide();
        }
        
        #endregion
        /// <summary>
        /// Redraws one fixed equipment slot from the fighter's current equipment, using the widgets
        /// cached for that EquiptType value.
        /// </summary>
        public void RefreshItem(int index)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
         
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            EquiptType key = (EquiptType)index;

            EquiptItem item = fighter.EquiptComp.Get(index);
            _SetEquipt(item, mEquiptIcon[index], mEquiptDesc[index]);
        }

        /// <summary>
        /// Redraws one medical slot: icon, name and count are shown when the slot holds an item and
        /// hidden when it does not.
        /// </summary>
        public void RefreshMedicalItem(int medicalSlot)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
         
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            var item = fighter.InventoryComp.GetNewMedicalItem(medicalSlot);
            MedicalType key = (MedicalType)medicalSlot;
            
            var icon = mMedicalIcon[medicalSlot];
            var desc = mMedicalDesc[medicalSlot];
            var num = mMedicalNum[medicalSlot];
            _SetMedicalItem(item, icon, desc, num);
        }
        
        /// <summary>
        /// Redraws one embed slot from the host equipment. The slot is hidden when the host is
        /// empty or has no entry for that embed type.
        /// </summary>
        public void RefreshEmbedItem(int equiptSlot, int embedSlot)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
         
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            EquiptItem item = fighter.EquiptComp.Get(equiptSlot);
            EmbedEquiptType key = (EmbedEquiptType)embedSlot;
            
            var icon = mEmbedItemIcon[embedSlot];
            var desc = mEmbedItemDesc[embedSlot];
            if (item == null || item.Empty)
            {
                _SetEmbedEquipt(null, icon, desc);
                return;
            }
            if (item.embedItems.ContainsKey(key))
            {
                Item embedItem = item.embedItems[key];
                _SetEmbedEquipt(embedItem, icon, desc);
            }
            else
            {
                _SetEmbedEquipt(null, icon, desc);
            }
        }
        
        /// <summary>
        /// Shows icon and name only for a non-empty item with a config; any other case hides both
        /// widgets instead of leaving stale content.
        /// </summary>
        private void _SetEmbedEquipt(Item embedItem, Image icon, Text desc)
        {
            if (embedItem == null || embedItem.Empty || embedItem.Config == null)
            {
                icon.gameObject.SetActive(false);
                desc.gameObject.SetActive(false);
                return;
            }
            
            icon.gameObject.SetActive(true);
            desc.gameObject.SetActive(true);
            icon.sprite = ResUtility.LoadItemIcon(embedItem.Config.iconName);
            desc.text = embedItem.Config.name;
        }
        
        /// <summary>
        /// Shows icon, name and stack count only for a non-empty medical item with a config, and
        /// hides all three otherwise.
        /// </summary>
        private void _SetMedicalItem(InventoryItem medicalItem, Image icon, Text desc, Text num)
        {
            if (medicalItem == null || medicalItem.Empty || medicalItem.item.Config == null)
            {
                icon.gameObject.SetActive(false);
                desc.gameObject.SetActive(false);
                num.gameObject.SetActive(false);
                return;
            }
            
            icon.gameObject.SetActive(true);
            desc.gameObject.SetActive(true);
            num.gameObject.SetActive(true);
            icon.sprite = ResUtility.LoadItemIcon(medicalItem.item.Config.iconName);
            desc.text = medicalItem.item.Config.name;
            num.text = medicalItem.item.Count.ToString();
        }
        
        /// <summary>
        /// Full redraw: every equipment slot, the three embed slots of the primary weapon, the
        /// three medical slots, then both lists. The map list uses NearbyMapItems in its current
        /// order, which OnShow sorts just before calling this.
        /// </summary>
        public void RefreshAll()
        {
            if (!IsVisible())
            {
                return;
            }
            
            for (int i = 0; i < (int)EquiptType.E_MAX_NUM; i++)
            {
                RefreshItem(i);
            }
            
            RefreshEmbedItem((int)EquiptType.EQ_PrimaryWeapon, (int)EmbedEquiptType.EMB_Aim);
            RefreshEmbedItem((int)EquiptType.EQ_PrimaryWeapon, (int)EmbedEquiptType.EMB_FastCharger);
            RefreshEmbedItem((int)EquiptType.EQ_PrimaryWeapon, (int)EmbedEquiptType.EMB_Charger);
            
            RefreshMedicalItem((int)MedicalType.MED_AidKit);
            RefreshMedicalItem((int)MedicalType.MED_Bandage);
            RefreshMedicalItem((int)MedicalType.MED_Beverage);
            
            RefreshInventory();
            RefreshMapItem();
        }
        
        /// <summary>
        /// Shows an equipped item's icon and name, or hides both when the slot is empty or lacks a
        /// config.
        /// </summary>
        private void _SetEquipt(EquiptItem item, Image icon, Text desc)
        {
            if (item == null || item.Empty || item.item.Config == null)
            {
                icon.gameObject.SetActive(false);
                desc.gameObject.SetActive(false);
                return;
            }
            
            icon.gameObject.SetActive(true);
            desc.gameObject.SetActive(true);
            desc.text = item.item.Config.name;
            icon.sprite = ResUtility.LoadItemIcon(item.item.Config.iconName);
        }

        /// <summary>
        /// Runs every tick while visible and updates the HP bar, HP text and burden text. The maxhp
        /// check avoids a division by zero and shows "0/0" instead. For example hp 37.2 with maxhp
        /// 100 gives a fill of 0.372 and text "38/100", because the shown hp is rounded up.
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            if (!IsVisible())
            {
                return;
            }
            
            if (Main.Inst.Player == null)
            {
                return;
            }
         
            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter == null)
            {
                return;
            }
            
            if (fighter.maxhp > 0.0f)
            {
                mHPProgress.fillAmount = fighter.hp / fighter.maxhp;
                float nHP = Mathf.Ceil(fighter.hp);
                mHPDesc.text = string.Format("{0}/{1}", (int)nHP, (int)fighter.maxhp);
            }
            else
            {
                mHPProgress.fillAmount = 0.0f;
                mHPDesc.text = "0/0";
            }
            
            // Burden is shown as current over maximum, for example "12/40", read straight from the
            // inventory component each tick.
            mInventoryDesc.text = string.Format("{0}/{1}", fighter.InventoryComp.Burden, fighter.InventoryComp.MaxBurden);
        }
    }
}
