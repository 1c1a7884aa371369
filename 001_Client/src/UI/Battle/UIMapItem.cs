/*
 * Lists the map items near the local player in a scroll view and lets the player pick one up by
 * clicking its row. Open records where the player stands and shows the panel. OnShow and
 * qualifying Breath ticks rebuild rows from MapItemMgr.NearbyMapItems, and Breath hides the panel
 * once no items remain nearby or the player has moved farther than CloseMapItemWndDist from that
 * spot. Row i mirrors NearbyMapItems[i], and its button is named with that index so the click
 * handler can map back to the item. Surplus rows are parked in a local free list, and Release
 * returns both lists to PoolManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using config.item;
namespace Cool
{
    /// <summary>
    /// 取出装备
    /// </summary>
    public class UIMapItem : UIBase
    {
        /// <summary>
        /// Widget references for one row, bound once when the row is created and kept while it
        /// cycles through the free list; uniqueId holds the id of the item last shown in it.
        /// </summary>
        public class ItemContent
        {
            public GameObject root;
            public GameObject itemBtn;
            public UInt32 uniqueId;
            
            public Text itemName;
            public Text itemDesc;
            public Text itemNum;
            public Text itemBurden;
            public Image itemIcon;
            public Image itemTag;
        }

        RectTransform mMapItem;
        UnityEngine.UI.ScrollRect mScrollRt;
        /// <summary>
        /// Rows currently shown, in the same order as NearbyMapItems.
        /// </summary>
        private List<UIMapItem.ItemContent> mMapItemContent = new List<UIMapItem.ItemContent>();

        /// <summary>
        /// Row buttons are named keyword_index, such as map_3; OnClickMapItem splits on this
        /// character and parses the second part.
        /// </summary>
        readonly char Splitter = '_';
        readonly string MapItemKeyWord = "map";
        /// <summary>
        /// Player position at the last Open call; Breath measures the distance moved from here.
        /// </summary>
        private CoolMath.Vector3 mPos = CoolMath.Vector3.zero;

        public override void OnInit()
        {
            base.OnInit();

            GameObject close = go.transform.Find("bg/Close").gameObject;
            GameObject mapItem = go.transform.Find("bg/MapItem").gameObject;

            mScrollRt = mapItem.GetComponent<ScrollRect>();
            mMapItem = mScrollRt.content;

            EventTriggerListener.Get(close).onClick = OnClose;
        }

        public override void Release()
        {
            base.Release();

            // Detaches the row objects from the scroll content before they are pooled.
            mMapItem.DetachChildren();

            // Both shown and parked rows go back to PoolManager, so a later refresh starts from
            // empty lists and fetches new objects.
            for (int i = 0; i < mMapItemContent.Count; ++i)
            {
                PoolManager.Instance().PushBack("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI, mMapItemContent[i].root);
            }
            mMapItemContent.Clear();

            for (int i = 0; i < mPoolMapItem.Count; ++i)
            {
                PoolManager.Instance().PushBack("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI, mPoolMapItem[i].root);
            }
            mPoolMapItem.Clear();
        }

        protected override void OnShow()
        {
            base.OnShow();

            _RefreshMapItem();

            // Scrolls back to the top of the list, where a vertical scrollbar value of 1 sits.
            mScrollRt.verticalScrollbar.value = 1;
        }

        public void Open()
        {
            // Does nothing for a missing or dead fighter.
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null || Main.Inst.Player.Fighter.dead)
                return;

            // Recording the position here resets the distance check even when the panel is already
            // visible.
            mPos = Main.Inst.Player.Fighter.Position;
            if (!IsVisible())
            {
                Show();
            }
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // Without a fighter there is no position to measure, so the panel keeps its current
            // state for this tick.
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return;

            var mapItemMgr = Main.Inst.ClientWorld.MapItemMgr;
            var vec = Main.Inst.Player.Fighter.Position - mPos;
            // Hides when no items are nearby or the player has moved farther than the configured
            // distance from the Open spot; otherwise rows are rebuilt only when FindNearMapItem
            // returns true for this tick.
            if (mapItemMgr.NearbyMapItems.Count <= 0 || vec.magnitude > GlobalGameData.Inst.CloseMapItemWndDist)
            {
                Hide();
            }
            else if (mapItemMgr.FindNearMapItem(nElapseMS))
            {
                _RefreshMapItem();
            }
        }

        /// <summary>
        /// Free rows moved out of the list and parked under Main.Inst.Pool; _GetNewItemContent
        /// reuses these before fetching any new object.
        /// </summary>
        List < ItemContent > mPoolMapItem = new List<ItemContent>();
        void _RefreshMapItem()
        {
            var mapItemMgr = Main.Inst.ClientWorld.MapItemMgr;

            // Reuses existing rows for the overlapping indices, then either appends rows or parks
            // the surplus. Example: 2 rows and 5 items refresh rows 0 and 1 and add rows for items
            // 2 to 4; 5 rows and 2 items refresh rows 0 and 1 and park rows 4, 3 and 2.
            if (mMapItemContent.Count <= mapItemMgr.NearbyMapItems.Count)
            {
                for (int i = 0; i < mMapItemContent.Count; ++i)
                {
                    ItemContent info = mMapItemContent[i];
                    GfxMapItem item = mapItemMgr.NearbyMapItems[i];
                    _RefreshMapItem(info, item, MapItemKeyWord, i);
                }

                int start = mMapItemContent.Count;
                for (int i = start; i < mapItemMgr.NearbyMapItems.Count; ++i)
                {
                    _AddItem(mapItemMgr.NearbyMapItems[i], i, MapItemKeyWord, mMapItemContent, mMapItem, OnClickMapItem);
                }
            }
            else
            {
                for (int i = 0; i < mapItemMgr.NearbyMapItems.Count; ++i)
                {
                    ItemContent info = mMapItemContent[i];
                    GfxMapItem item = mapItemMgr.NearbyMapItems[i];
                    _RefreshMapItem(info, item, MapItemKeyWord, i);
                }

                int start = mMapItemContent.Count;
                // Walks backwards from the end, so RemoveAt never shifts an index that is still to
                // be visited.
                for (int i = start - 1; i >= mapItemMgr.NearbyMapItems.Count; --i)
                {
                    GameObject item = mMapItemContent[i].root;
                    item.SetActive(false);
                    // Moving the row out of the content takes it out of the scroll layout while
                    // parked; passing false keeps its local position, rotation and scale.
                    item.transform.SetParent(Main.Inst.Pool.transform, false);

                    mPoolMapItem.Add(mMapItemContent[i]);
                    mMapItemContent.RemoveAt(i);
                }
            }
        }

        ItemContent _GetNewItemContent(EventTriggerListener.VoidDelegate click)
        {
            // Takes the last parked row, reactivates it under the content and rebinds its button
            // to the given handler.
            if (mPoolMapItem.Count > 0)
            {
                var availableItem = mPoolMapItem[mPoolMapItem.Count - 1];
                availableItem.root.SetActive(true);
                availableItem.root.transform.SetParent(mMapItem.transform, false);
                
                // Clearing first stops listeners from piling up each time a row is reused; the
                // lambda passes the button's GameObject so the handler can read the index from its
                // name.
                availableItem.itemBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                availableItem.itemBtn.GetComponent<Button>().onClick.AddListener(()=> { click(availableItem.itemBtn.gameObject); });
                mPoolMapItem.RemoveAt(mPoolMapItem.Count - 1);

                return availableItem;
            }

            // With no parked row, a new SingleItem object comes from PoolManager, and its child
            // components are looked up by path once.
            GameObject member = PoolManager.Instance().GetResObj("BattleUI", "SingleItem", PoolManager.eRES_TYPE.RES_UI) as GameObject;
            member.transform.SetParent(mMapItem.transform, false);

            GameObject itemBtn = member.transform.Find("btnItem").gameObject;
            Button btn = itemBtn.GetComponent<Button>();
            itemBtn.GetComponent<Button>().onClick.AddListener(() => { click(itemBtn.gameObject); });

            ItemContent itemContent = new ItemContent()
            {
                itemIcon = member.transform.Find("btnItem/icon").GetComponent<Image>(),
                itemNum = member.transform.Find("btnItem/itemNum").GetComponent<Text>(),
                itemName = member.transform.Find("itemName").GetComponent<Text>(),
                itemDesc = member.transform.Find("itemDesc").GetComponent<Text>(),
                itemBurden = member.transform.Find("Burden").GetComponent<Text>(),
                itemTag = member.transform.Find("Tag").GetComponent<Image>(),
                root = member,
                itemBtn = itemBtn,
            };

            return itemContent;
        }

        void _RefreshMapItem(ItemContent itemInfo, GfxMapItem item, string itemName, int Index)
        {
            // The button is renamed to itemName_Index, which is how OnClickMapItem finds the item;
            // with a null Config, only the id, name and count change.
            itemInfo.uniqueId = item.UniqueId;

            itemInfo.itemBtn.gameObject.name = string.Format("{0}_{1}", itemName, Index);

            if (item.Config != null)
            {
                itemInfo.itemName.text = item.Config.name;
                itemInfo.itemDesc.text = item.Config.desc;
                itemInfo.itemBurden.text = string.Format("{0}", item.Config.burden);
                itemInfo.itemIcon.sprite = ResUtility.LoadItemIcon(item.Config.iconName);

                if (Main.Inst.Player != null && Main.Inst.Player.Fighter != null)
                {
                    InventoryComp inventoryComp = Main.Inst.Player.Fighter.InventoryComp;
                    EquiptComp equiptComp = Main.Inst.Player.Fighter.EquiptComp;

                    // The tag is shown only when EquiptComp treats the category as tagged and
                    // reports existing equipment for this equipment type and uid.
                    if (equiptComp.IsTagItem(item.Config.category) && equiptComp.IsExistEquipt(item.Config.equiptType, item.Config.getIntUid()))
                    {
                        itemInfo.itemTag.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemInfo.itemTag.gameObject.SetActive(false);
                    }
                }
                else
                {
                    itemInfo.itemTag.gameObject.SetActive(false);
                }
            }
            
            // The count is written even when there is no Config.
            itemInfo.itemNum.text = Convert.ToString(item.Count);
        }

        void _AddItem(GfxMapItem item, int Index, string itemName, List < ItemContent > containList, RectTransform sector, EventTriggerListener.VoidDelegate click)
        {
            ItemContent newItem = _GetNewItemContent(click);
            _RefreshMapItem(newItem, item, itemName, Index);
            containList.Add(newItem);
        }

        void OnClickMapItem(GameObject go)
        {
            string[] split = go.name.Split(Splitter);
            // Example: a button named map_3 gives index 3.
            int mapItemIndex = Convert.ToInt32(split[1]);

            MapItemMgr mapItemMgr = Main.Inst.ClientWorld.MapItemMgr;

            // The nearby list may have changed since the rows were built, so out-of-range indices
            // are ignored.
            if (mapItemIndex < 0 || mapItemIndex >= mapItemMgr.NearbyMapItems.Count)
                return;

            GfxMapItem mapItem = mapItemMgr.NearbyMapItems[mapItemIndex];

            // The item is picked by unique id rather than by index, and the effect plays only when
            // PickItem reports success.
            bool bPickSuccess = mapItemMgr.PickItem(mapItem.UniqueId, false);
            if (bPickSuccess)
            {
                UIFrameUI.DoPickUpEffect(mapItem.Config);
            }
        }

        void OnClose(GameObject go)
        {
            Hide();
        }
    }
}
