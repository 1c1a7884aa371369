/*
 * Client side of items dropped on the map. GfxMapItem shows one item: on entering the scene it
 * takes a pooled prefab, flies it in an arc from its container if it has one, and registers two
 * swap materials. Its Breath then rechecks on a timer whether the item can be seen and whether the
 * camera's view of it is blocked. MapItemMgr holds every item by unique id and creates and removes
 * them on server messages. It also keeps a nearby list of reachable items, whose indexes are
 * shared with the Helper map-item list and the UI, and it checks and sends pickup requests.
 */
using Cool;
using Cool.Share.Define;
using Cool.Share.Protocol;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// Ordered by the findSortPriority of its config, ascending, through CompareTo; MapItemMgr
    /// sorts its nearby list with this.
    /// </summary>
    public class GfxMapItem : LogicGameObj, IComparable
    {
        /// <summary>
        /// Holds config id and count; the Count property reads and writes this item's count
        /// directly.
        /// </summary>
        public Item item;
        public GameObject gameObject { get; set; }
        /// <summary>
        /// Gates the status check in Breath: Breath feeds it elapsed ms and runs SetStatus only
        /// once IsPassed, then Reset starts a new wait.
        /// </summary>
        RandomTimer m_Timer = new RandomTimer(400, 600, true);
        /// <summary>
        /// Only colliders on the BlockEnv layer count as blockers in both raycasts of SetStatus.
        /// </summary>
        int m_mask = LayerMask.GetMask(new string[1] { "BlockEnv" });
        private CMaterialComp mMatComp;

        public override void OnEnterScene(AbstractScene scene)
        {
            base.OnEnterScene(scene);
            // An empty item gets no scene object and leaves mEnterScened false, so Breath never
            // does anything for it.
            if (item.Empty)
            {
                return;
            }

            // Taken from the pool under the prefab name; OnLeaveScene hands it back under the same
            // key.
            gameObject = PoolManager.Instance().GetResObj("Item", item.Config.prefabName, PoolManager.eRES_TYPE.RES_ITEM) as GameObject;

            ItemContainer itemContainer = scene.GetGameObj<ItemContainer>(ContainerId);

            if (itemContainer != null)
            {
                Vector3 pos = itemContainer.Position.ToUVector3();
                gameObject.transform.position = itemContainer.Position.ToUVector3();

                // Arc from the container to the drop spot: 0.35 s to a point halfway along the
                // line and 3 units higher, then 0.4 s to the final position. Example: a container
                // at (0,0,0) and an item at (4,0,0) give the targets (2,3,0) and then (4,0,0). The
                // item's direction is not applied on this path.
                Sequence skillCreateMove = DOTween.Sequence();
                Vector3 dirV = this.position - pos;
                float dis = dirV.magnitude;
                dirV.Normalize();
                float moveDis = dis / 2;
                float wishDur = 0.35f;
                float wishDur2 = 0.4f;
                Vector3 heightV = pos + dirV * moveDis;
                heightV.y += 3;

                var m1 = gameObject.transform.DOMove(heightV, wishDur, false);
                skillCreateMove.Append(m1);
                var m2 = gameObject.transform.DOMove(position, wishDur2, false);

                skillCreateMove.Append(m2);

            }
            else
            {
                // Without a container the object appears at its spot at once, turned to face
                // direction.
                gameObject.transform.position = position;
                gameObject.transform.eulerAngles = GameUtil.DirVectorToEulerAngles(direction);
            }




            // The material component works through ChangeMaterials, so that component is reused or
            // added before any material is registered.
            ChangeMaterials changeMaterials = gameObject.GetComponent<ChangeMaterials>();
            if (changeMaterials == null)
                changeMaterials = gameObject.AddComponent<ChangeMaterials>();

            mMatComp.ChangeMaterials = changeMaterials;

            // SetStatus shows slot 0 when the camera's line to the item is blocked and slot 1 when
            // it is clear.
            mMatComp.AddNewMaterials(0, "Custom/OccTransVF");

            var tMat = PoolManager.Instance().GetResObj("Material", "Jdqs_M_WJ_01_D", PoolManager.eRES_TYPE.RES_MATERIAL) as Material;
            mMatComp.AddNewMaterials(1, tMat);

            // m_bInView starts false, so the object stays hidden until a SetStatus call finds it
            // in view.
            gameObject.SetActive(m_bInView);

            // Breath does nothing until this is set.
            mEnterScened = true;
        }


        /// <summary>
        /// Result of the last SetStatus; a change in it switches the scene object on or off.
        /// </summary>
        bool m_bInView = false;
        bool m_isOcclude = false;

        /// <summary>
        /// Two line-of-sight tests. Visibility: the item must pass Util.IsInView for the main
        /// camera, and a ray from one unit above the local fighter must reach it without hitting
        /// another BlockEnv collider. The object is toggled only when this result changes, and
        /// materials are reverted before it is hidden. Material: while the item is visible, a ray
        /// from the camera picks slot 0 if something else blocks it and slot 1 otherwise.
        /// </summary>
        private void SetStatus()
        {
            var pre = m_bInView;
            var preOcc = m_isOcclude;

            var worldPos = gameObject.transform.position;
            m_bInView = Cool.Unity.Util.IsInView(Helper.MainCamera, worldPos);

            if (m_bInView)
            {
                Fighter fighter = Helper.LocalFighter;
                // 判断碰撞
                Vector3 dir = worldPos - fighter.Position.ToUVector3();
                Ray ray = new Ray(fighter.Position.ToUVector3() + Vector3.up, dir);

                RaycastHit hit;
                // A hit on the item's own transform does not count as blocking.
                if (Physics.Raycast(ray, out hit, dir.magnitude, m_mask) && hit.transform != gameObject.transform)
                {
                    m_bInView = false;
                }
            }


            if (m_bInView != pre)
            {
                if (!m_bInView)
                    mMatComp.RevertMaterials();

                gameObject.SetActive(m_bInView);
            }

            if (m_bInView)
            {

                var camera = Helper.MainCamera;
                var dir = this.gameObject.transform.position - camera.transform.position;

                if (Physics.Raycast(camera.transform.position, dir, out var hitInfo, dir.magnitude, m_mask) && hitInfo.transform != gameObject.transform)
                {
                    mMatComp.SetNewMaterialByID(0);
                }
                else
                {
                    mMatComp.SetNewMaterialByID(1);
                }
            }
        }

        /// <summary>
        /// The material component is added here because OnEnterScene uses it. A containerId that
        /// finds no container in the scene leads to direct placement.
        /// </summary>
        public GfxMapItem(uint uniqueId, uint objID, int configId, int count, Vector3 pos, Vector3 dir, uint containerId)
            : base(OBJ_TYPE.MAPITEM)
        {
            item = new Item(configId, count);
            Count = count;
            UniqueId = uniqueId;
            position = pos;
            direction = dir;
            ObjID = objID;
            ContainerId = containerId;

            mMatComp = AddComp<CMaterialComp>(new CMaterialComp());
        }

        public config.item.ItemConfig Config { get { return item.Config; } }
        public int ConfigId { get { return item.ConfigId; } }
        public int Count { get { return item.Count; } set { item.Count = value; } }
        public uint UniqueId { get; private set; }
        public uint ContainerId { get; private set; }
        public Vector3 position { get; private set; }
        public Vector3 direction { get; private set; }
        private bool mEnterScened = false;
        private bool mCanPickItem = false;
        /// <summary>
        /// Set by MapItemMgr.RefreshNearByMapItem from its CanPickItem check; decides whether the
        /// item is moved to the front of the nearby list.
        /// </summary>
        public bool CanPickItem
        {
            get { return mCanPickItem; }
            set { mCanPickItem = value; }
        }

        /// <summary>
        /// Until ChangeMaterials reports Inited, SetStatus runs on every tick without the timer and
        /// base.Breath is skipped; afterwards both run only when the random timer has passed.
        /// </summary>
        public override void Breath(int nElapse)
        {
            if (!mEnterScened)
                return;

            if (!mMatComp.ChangeMaterials.Inited)
            {
                SetStatus();
                return;
            }

            m_Timer.Update(nElapse);

            if (!m_Timer.IsPassed)
                return;

            m_Timer.Reset();

            base.Breath(nElapse);

            SetStatus();
        }

        /// <summary>
        /// Returns the scene object to the pool, then removes the item from the manager. Remove
        /// deletes the entry from both its collections before it calls Scene.Leave, so a Remove
        /// from here that follows it finds nothing left to delete.
        /// </summary>
        public override void OnLeaveScene()
        {
            if (gameObject != null)
            {
                PoolManager.Instance().PushBack("Item", item.Config.prefabName, PoolManager.eRES_TYPE.RES_ITEM, gameObject);
                gameObject = null;
            }

            // 退出
            var world = Main.Inst.ClientWorld;
            world.MapItemMgr.Remove(UniqueId);
        }

        /// <summary>
        /// Ascending by findSortPriority, so lower values come first after Sort.
        /// </summary>
        public int CompareTo(object obj)
        {
            GfxMapItem gfxMapItem = obj as GfxMapItem;
            return this.item.Config.findSortPriority.CompareTo(gfxMapItem.item.Config.findSortPriority);
        }
    }

    public class MapItemMgr : CompBase
    {
        SceneMgr mSceneMgr = null;
        /// <summary>
        /// Milliseconds since the last nearby refresh; FindNearMapItem adds to it and
        /// RefreshNearByMapItem sets it back to zero.
        /// </summary>
        int mDurTime = 0;
        Dictionary<uint, GfxMapItem> mItems = new Dictionary<uint, GfxMapItem>();
        /// <summary>
        /// Order matters: Remove deletes from the Helper map-item list at the same index it removes
        /// here, and both UIFrameUI.MapItemIndex and Helper.RefreshMapItem take indexes into this
        /// list.
        /// </summary>
        List<GfxMapItem> mNearbyMapItems = new List<GfxMapItem>();
        /// <summary>
        /// Scratch list that RefreshNearByMapItem reuses to reorder the nearby items without a new
        /// allocation.
        /// </summary>
        List<GfxMapItem> mTmpItemList = new List<GfxMapItem>();
        public List<GfxMapItem> NearbyMapItems { get { return mNearbyMapItems; } }
        string mOpenContainerTxt = string.Empty;

        public override void AfterInit()
        {
            var world = base.Master as ClientWorld;
            mSceneMgr = world.GetComp<SceneMgr>();
            // The open-container label comes from tip config, with a built-in text used when the
            // tip is missing.
            var commonTip = config.TableConfigs.getConfById<config.tip.CommonTip>("TSX00045");
            if (commonTip == null)
            {
                mOpenContainerTxt = "打开";
            }
            else
            {
                mOpenContainerTxt = commonTip.tip;
            }

        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public GfxMapItem Get(uint uniqueId)
        {
            if (mItems.ContainsKey(uniqueId))
                return mItems[uniqueId];

            return null;
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // Every item gets every tick; each item throttles its own status check.
            foreach (KeyValuePair<uint, GfxMapItem> kv in mItems)
                kv.Value.Breath(nElapseMS);
        }

        /// <summary>
        /// Updates the label on each call, then returns true only on the call where 500 ms or more
        /// have built up and the nearby list was rebuilt. Example: with calls every 100 ms, the
        /// fifth call rebuilds the list and returns true, and counting starts again from zero.
        /// </summary>
        public bool FindNearMapItem(int nElapseMS)
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return false;

            var fighter = Main.Inst.Player.Fighter;

            UIMapObjectDesc mapObjectDescUI = Main.Inst.BattleUI.GetUI<UIMapObjectDesc>();
            // The label is hidden only when nothing is nearby and no container is open.
            if (mNearbyMapItems.Count == 0 && !fighter.OpenContainerComp.bIsValid)
            {
                if (mapObjectDescUI != null)
                    mapObjectDescUI.Hide();
            }
            else
            {
                // An open container takes the label over the items: the open text is shown at the
                // container's position.
                if (fighter.OpenContainerComp.bIsValid)
                {
                    var gameobj = Helper.CurrScene.GetGameObj<ItemContainer>((uint)fighter.OpenContainerComp.SuitID);
                    if (gameobj != null && mapObjectDescUI != null)
                        mapObjectDescUI.SetObjectName(gameobj.Position.ToUVector3(), mOpenContainerTxt, true);
                }
                else
                {
                    // Finds the nearest item by squared distance to the fighter's walk position;
                    // squaring keeps the order, so no root is needed. Example: distances 2 and 3
                    // compare as 4 against 9, and the first wins.
                    int index = -1;
                    float minDis = float.MaxValue;
                    for (int i = 0; i < mNearbyMapItems.Count; i++)
                    {
                        float dis = (mNearbyMapItems[i].position - fighter.WalkComp.Position).sqrMagnitude;
                        if (dis < minDis)
                        {
                            minDis = dis;
                            index = i;
                        }
                    }

                    // The list is not empty on this path, so index stays -1 only if no distance
                    // compared below the start value; 0 is then used.
                    if (index < 0 || index >= mNearbyMapItems.Count)
                        index = 0;

                    var nearMapItem = NearbyMapItems[index];

                    if (mapObjectDescUI != null)
                        mapObjectDescUI.SetObjectName(nearMapItem.position, nearMapItem.item.Config.name, false);

                    // The frame UI gets the index of the nearest item in the nearby list.
                    UIFrameUI frameUI = Main.Inst.BattleUI.GetUI<UIFrameUI>();
                    if (frameUI != null)
                        frameUI.MapItemIndex = index;
                }
            }

            mDurTime += nElapseMS;
            if (mDurTime < 500)
                return false;

            RefreshNearByMapItem();

            return true;
        }

        /// <summary>
        /// Rebuilds the nearby list from all items. An item is kept when it lies within
        /// ItemPickRange and the ray from the fighter hits no BlockEnv collider. Each kept item is
        /// marked pickable or not, the list is sorted by priority, and then the pickable items are
        /// moved to the front.
        /// </summary>
        public void RefreshNearByMapItem()
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return;

            Fighter fighter = Main.Inst.Player.Fighter;

            mDurTime = 0;
            mNearbyMapItems.Clear();
            Vector3 masterVector3 = fighter.WalkComp.Position;
            float searchRange = GlobalGameData.Inst.ItemPickRange;
            float searchSqrMagnitude = searchRange * searchRange;
            // The ray starts at a fixed height of 0.2, and the range test uses this raised point
            // too.
            masterVector3.y = 0.2f;
            int maskInt = LayerMask.GetMask(new string[1] { "BlockEnv" });
            int cantPickCount = 0;
            foreach (var d in mItems)
            {
                GfxMapItem item = d.Value;
                var dir = item.position - masterVector3;
                var dis = dir.magnitude;
                if (dis > searchRange)
                    continue;

                dir.Normalize();

                Ray ray = new Ray(masterVector3, dir);
                RaycastHit hit;
                // Any BlockEnv hit between the fighter and the item drops the item from the list.
                if (Physics.Raycast(ray, out hit, dis, maskInt))
                {
                    if (hit.collider != null)
                    {
                        continue;
                    }
                }

                if (CanPickItem(item.UniqueId))
                {
                    item.CanPickItem = true;
                }
                else
                {
                    item.CanPickItem = false;
                    ++cantPickCount;
                }

                mNearbyMapItems.Add(item);
            }

            //为了保证更新同步
            mNearbyMapItems.Sort();

            mTmpItemList.Clear();
            // Two passes copy the pickable items first and then the rest, each group in sorted
            // order. Example: sorted A(no), B(yes), C(no), D(yes) becomes B, D, A, C. If no item
            // is pickable, the sorted list is left as it is.
            if (cantPickCount < mNearbyMapItems.Count)
            {
                // 可以拾取的物品往前排
                for (int i = 0; i < mNearbyMapItems.Count; i++)
                {
                    if (mNearbyMapItems[i].CanPickItem)
                    {
                        mTmpItemList.Add(mNearbyMapItems[i]);
                    }
                }

                for (int i = 0; i < mNearbyMapItems.Count; i++)
                {
                    if (!mNearbyMapItems[i].CanPickItem)
                    {
                        mTmpItemList.Add(mNearbyMapItems[i]);
                    }
                }

                mNearbyMapItems.Clear();
                mNearbyMapItems.AddRange(mTmpItemList);
            }
        }

        /// <summary>
        /// Makes the item and enters it into the scene. If the local fighter stands within 3 units
        /// of it with no BlockEnv hit between them, the item is appended to the nearby list and
        /// added to the Helper list. When it came from a container that the local fighter opened
        /// and whose count is 2 or more, the item list UI is opened.
        /// </summary>
        public GfxMapItem Create(uint uniqueId, uint objID, int configId, int count, Cool.Share.Protocol.CoolVector3 pos, Cool.Share.Protocol.CoolVector3 dir, uint sceneId, uint containerId)
        {
            var position = pos.ToUVector3();
            var dirV = dir.ToUVector3();

            GfxMapItem mapItem = new GfxMapItem(uniqueId, objID, configId, count, position, dirV, containerId);
            mSceneMgr.EnterScene(mapItem, position, dirV);

            if (Main.Inst.Player != null && Main.Inst.Player.Fighter != null)
            {
                Vector3 v3 = Main.Inst.Player.Fighter.WalkComp.Position;
                v3.y = 0.2f;
                Vector3 otherPos = position;
                Vector3 dirV2 = otherPos - v3;
                float distance = dirV2.magnitude;
                float wishDis = 3;
                // This fixed 3 is separate from the ItemPickRange used by RefreshNearByMapItem;
                // the item stays appended, unsorted, until the next refresh.
                if (distance <= wishDis)
                {
                    dirV2.Normalize();
                    Ray ray = new Ray(v3, dirV2);
                    RaycastHit hit;
                    int maskInt = LayerMask.GetMask(new string[1] { "BlockEnv" });
                    if (!Physics.Raycast(ray, out hit, distance, maskInt) || hit.collider == null)
                    {
                        mNearbyMapItems.Add(mapItem);
                        Helper.AddMapItem(mapItem.item);
                        ItemContainer c = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<ItemContainer>(containerId, OBJ_TYPE.RockContainer);
                        if (c != null && c.Opener == Main.Inst.Player.Fighter.ObjID && c.count >= 2)
                        {
                            UIMapItem uiMapItem = Main.Inst.BattleUI.GetUI<UIMapItem>();
                            if (uiMapItem != null)
                                uiMapItem.Open();
                        }
                    }
                }
            }

            // Dictionary.Add throws on a duplicate unique id.
            mItems.Add(mapItem.UniqueId, mapItem);
            return mapItem;
        }

        public override void Shutdown()
        {
            // Loops over a copy, so the loop is unaffected if Leave changes mItems; items without
            // a scene are skipped.
            foreach (KeyValuePair<uint, GfxMapItem> kv in new Dictionary<uint, GfxMapItem>(mItems))
            {
                if (kv.Value.Scene == null)
                    continue;

                kv.Value.Scene.Leave(kv.Value);
            }

            mItems.Clear();
            mNearbyMapItems.Clear();
        }

        /// <summary>
        /// Removes the item from the nearby list and from the Helper list at the same index, so the
        /// two must stay in the same order. It then drops the item from mItems before asking its
        /// scene to remove it. Unknown ids do nothing.
        /// </summary>
        public void Remove(uint objId)
        {
            for (int i = 0; i < mNearbyMapItems.Count; ++i)
            {
                if (mNearbyMapItems[i].UniqueId == objId)
                {
                    mNearbyMapItems.RemoveAt(i);
                    Helper.RemoveMapItem(i);
                    break;
                }
            }

            if (mItems.ContainsKey(objId))
            {
                GfxMapItem item = mItems[objId];
                mItems.Remove(objId);

                if (item.Scene != null)
                    item.Scene.Leave(item);
            }
        }

        /// <summary>
        /// Priority order only; unlike RefreshNearByMapItem, it does not move pickable items to the
        /// front.
        /// </summary>
        public void SortNearMapItem()
        {
            mNearbyMapItems.Sort();
        }

        /// <summary>
        /// Same per-type rules as PickItem, without prompts or messages. Returns false when there
        /// is no live local fighter, no such item, or an item type outside the four handled.
        /// </summary>
        public bool CanPickItem(uint mapItemId)
        {
            if (Main.Inst == null || Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return false;

            Fighter fighter = Main.Inst.Player.Fighter;
            if (fighter.dead)
                return false;

            var mapItem = Get(mapItemId);
            if (mapItem == null)
                return false;

            var inventory = fighter.InventoryComp;
            var equip = fighter.EquiptComp;
            // Equipment: with a rune in the slot, the only test is burden. Otherwise the item is
            // pickable when the slot is empty, holds a lower level, or holds a BONUS item.
            // Example: level 2 equipped and level 3 on the map gives true; equal levels give false
            // unless the equipped item is BONUS.
            if (mapItem.Config.itemType == config.item.ItemType.EQUIPMENT)
            {
                var equipItem = equip.Get((int)mapItem.Config.equiptType);
                if (!equipItem.Empty && equipItem.item.Config.category == config.item.ItemCatagory.RUNE)
                {
                    if (!inventory.CanBurden(mapItem.item.Config.burden))
                        return false;
                }
                else
                {
                    if (equipItem == null || equipItem.Empty ||
                        (equipItem.item.Config.level < mapItem.Config.level || equipItem.item.Config.category == config.item.ItemCatagory.BONUS))
                        return true;
                        
                    return false;
                }
                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.EMBED_MATERIAL)
            {
                // Embed material: with nothing equipped in the part, it must fit the inventory and
                // the burden. Otherwise it is refused only if the same embed type already holds an
                // item of equal or higher level.
                EquiptItem part = equip.Get((int)mapItem.Config.equiptType);
                if (part == null || part.Empty)
                {
                    if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                        return false;

                    if (!inventory.CanBurden(mapItem.item.Config.burden))
                        return false;
                }
                else
                {
                    if (part.embedItems.ContainsKey(mapItem.Config.embedType) && !part.embedItems[mapItem.Config.embedType].Empty)
                    {
                        Item oldMat = part.embedItems[mapItem.Config.embedType];
                        if (oldMat.Config.level >= mapItem.Config.level)
                            return false;
                    }
                }
                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.MEDICINE)
            {
                int idx = (int)mapItem.Config.medicalType;
                // Medicine and fragments only need room for their category and their burden.
                if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                    return false;

                if (!inventory.CanBurden(mapItem.item.Config.burden))
                    return false;

                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.FRAGMENT)
            {
                if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                    return false;

                if (!inventory.CanBurden(mapItem.item.Config.burden))
                    return false;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Pickup cooldown: PickItem refuses while the timer is active and has not passed. It
        /// restarts the timer before the per-type checks, so a request refused by those checks
        /// still starts a new wait.
        /// </summary>
        GameTimer mPickItem = new GameTimer(0.8f);
        /// <summary>
        /// Sends one C2F_PickUpMapItem for the item, with a destination and slot chosen by item
        /// type, and returns true only when it is sent. Burden failures show tip TSX00010, and
        /// equipment that is not better than what is worn shows TSX00054.
        /// </summary>
        public bool PickItem(uint mapItemId, bool needAngle = false)
        {
            if (Main.Inst == null || Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return false;

            var fighter = Main.Inst.Player.Fighter;
            if (fighter.dead)
                return false;

            if (mPickItem.bIsActive && !mPickItem.bIsPassed)
                return false;

            if (!fighter.SkillComp.CanPickItem())
                return false;

            var mapItem = Get(mapItemId);
            if (mapItem == null)
                return false;
            // The facing test applies only at or beyond PickUpItemDist; closer items are picked
            // whatever the angle. Example: with PickUpItemAngle at 60, an item 75 degrees off the
            // facing direction is refused and one at 40 degrees is not.
            if (needAngle)
            {
                Vector3 forwardVector3 = fighter.FaceForward.ToUVector3();
                Vector3 playerVec = mapItem.position - fighter.Position.ToUVector3();
                float mag = playerVec.sqrMagnitude;
                float sqrWishDist = GlobalGameData.Inst.PickUpItemDist * GlobalGameData.Inst.PickUpItemDist;
                if (mag >= sqrWishDist)
                {
                    playerVec.Normalize();
                    int angle = Convert.ToInt32(Math.Round(Vector3.Angle(forwardVector3, playerVec)));
                    angle = Math.Abs(angle);

                    if (GlobalGameData.Inst.PickUpItemAngle < angle)
                    {
                        return false;
                    }
                }
            }

            mPickItem.ResetAsContinuousTimer();
            var net = Main.Inst.NetWork;

            var inventory = fighter.InventoryComp;
            var equip = fighter.EquiptComp;
            int inventoryIndex = -1;
            C2F_PickUpMapItem msg = new C2F_PickUpMapItem();
            msg.mapItemUniqueId = mapItemId;
            if (mapItem.Config.itemType == config.item.ItemType.EQUIPMENT)
            {
                var equipItem = equip.Get((int)mapItem.Config.equiptType);
                // A rune in the slot sends the item to the inventory, with slot set to the
                // inventory's SlotCount rather than to one slot index.
                if (!equipItem.Empty && equipItem.item.Config.category == config.item.ItemCatagory.RUNE)
                {
                    if (!inventory.CanBurden(mapItem.item.Config.burden))
                    {
                        Helper.UIPrompt.SetTip("TSX00010");
                        return false;
                    }

                    msg.destination = PutItemToWhere.INVENTORY;
                    msg.slot = inventory.SlotCount;
                    Debug.LogFormat("1 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.ConfigId, mapItem.Config.name, mapItemId, 0, inventoryIndex);
                }
                else
                {
                    if (equipItem == null || equipItem.Empty)
                    {
                        msg.slot = (int)mapItem.Config.equiptType;
                        msg.destination = PutItemToWhere.EQIIPMENT;

                        Debug.LogFormat("0 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.Config.getIntUid(), mapItem.Config.name, mapItemId, 1, (int)mapItem.Config.equiptType);
                    }
                    else if (equipItem.item.Config.level < mapItem.Config.level || equipItem.item.Config.category == config.item.ItemCatagory.BONUS)
                    {
                        msg.slot = (int)mapItem.Config.equiptType;
                        msg.destination = PutItemToWhere.EQIIPMENT;
                    }
                    else
                    {
                        Helper.UIPrompt.SetTip("TSX00054");
                        return false;
                    }


                    // Both accepted cases end with the equipment slot given by equiptType, set
                    // again here.
                    msg.slot = (int)mapItem.Config.equiptType;
                    msg.destination = PutItemToWhere.EQIIPMENT;
                    Debug.LogFormat("0 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.Config.getIntUid(), mapItem.Config.name, mapItemId, 1, (int)mapItem.Config.equiptType);
                }

                net.SendToFightServer(msg);

                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.EMBED_MATERIAL)
            {
                EquiptItem part = equip.Get((int)mapItem.Config.equiptType);
                if (part == null || part.Empty)
                {
                    if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                        return false;

                    if (!inventory.CanBurden(mapItem.item.Config.burden))
                    {
                        Helper.UIPrompt.SetTip("TSX00010");
                        return false;
                    }

                    msg.destination = PutItemToWhere.INVENTORY;
                    msg.slot = inventory.SlotCount;
                    Debug.LogFormat("2 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.ConfigId, mapItem.Config.name, mapItemId, 0, inventoryIndex);
                }
                else
                {
                    // If the embed slot is free or missing, or holds a lower level, the item goes
                    // to equipment; if it holds an equal or higher level, the item goes to the
                    // inventory. CanPickItem reports false for that last case, but PickItem still
                    // sends it. The slot is equiptType in every case.
                    if (part.embedItems.ContainsKey(mapItem.Config.embedType))
                    {
                        Item eItem = part.embedItems[mapItem.Config.embedType];
                        if (eItem != null && !eItem.Empty)
                        {
                            if (eItem.Config.level < mapItem.Config.level)
                            {
                                msg.destination = PutItemToWhere.EQIIPMENT;
                            }
                            else
                            {
                                msg.destination = PutItemToWhere.INVENTORY;
                            }
                        }
                        else
                        {
                            msg.destination = PutItemToWhere.EQIIPMENT;
                        }
                    }
                    else
                    {
                        msg.destination = PutItemToWhere.EQIIPMENT;
                    }
                    msg.slot = (int)mapItem.Config.equiptType;
                    Debug.LogFormat("4 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.ConfigId, mapItem.Config.name, mapItemId, 1, (int)mapItem.Config.equiptType);
                }

                net.SendToFightServer(msg);

                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.MEDICINE)
            {
                int idx = (int)mapItem.Config.medicalType;
                if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                    return false;

                if (!inventory.CanBurden(mapItem.item.Config.burden))
                {
                    Helper.UIPrompt.SetTip("TSX00010");
                    return false;
                }

                msg.destination = PutItemToWhere.INVENTORY;
                // For medicine, the slot is the medicalType value.
                msg.slot = idx;

                Debug.LogFormat("5 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.ConfigId, mapItem.Config.name, mapItemId, 2, idx);
                net.SendToFightServer(msg);
                return true;
            }
            else if (mapItem.Config.itemType == config.item.ItemType.FRAGMENT)
            {
                if (!inventory.CanPutToInventory(mapItem.item.Config.category))
                    return false;

                if (!inventory.CanBurden(mapItem.item.Config.burden))
                {
                    Helper.UIPrompt.SetTip("TSX00010");
                    return false;
                }

                int invSlotCount = inventory.SlotCount;

                // Looks for a slot with the same config that is not full; there is no break, so
                // the last match wins. Example: matches at slots 1 and 4 give 4, and no match
                // gives SlotCount.
                for (int i = 0; i < invSlotCount; i++)
                {
                    var inventoryItem = inventory.GetSlotItem(i);
                    if (inventoryItem.item.ConfigId == mapItem.ConfigId &&
                        !inventoryItem.item.IsFull())
                    {
                        inventoryIndex = i;
                    }
                }

                if (inventoryIndex == -1)
                    inventoryIndex = invSlotCount;

                msg.destination = PutItemToWhere.INVENTORY;
                msg.slot = inventoryIndex;
                Debug.LogFormat("6 --- PickItem {0} name {1} mapIndex {2} part{3} slot{4}", mapItem.ConfigId, mapItem.Config.name, mapItemId, 0, inventoryIndex);
                net.SendToFightServer(msg);
                return true;
            }
            return false;
        }
    }
}
