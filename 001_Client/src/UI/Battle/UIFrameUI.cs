/*
 * Drives the in-battle HUD for the local fighter: a posture toggle, a carry-weight readout, a
 * three-slot medical quick bar, a pickup button, a timed guiding bar and a GM command console.
 * OnInit resolves the widgets by child path and wires the click handlers. Breath then refreshes
 * the weight text and decides on each tick whether the pickup button shows a container icon or a
 * map-item icon. Click handlers read Main.Inst.Player.Fighter and its components and mostly send
 * requests to the fight server. Other code pushes state in through SetPosture, RefreshMedicalItem
 * and the guiding-bar methods.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using Cool;
using Cool.Share;
using Cool.Share.Protocol;
using System;

namespace Cool
{
    public class UIFrameUI : UIBase
    {
        /// <summary>
        /// Index into MapItemMgr.NearbyMapItems that OnClickPickItem picks next. It is reset to
        /// zero there when it is out of range.
        /// </summary>
        public int MapItemIndex
        {
            get
            {
                return mCurMapItemIndex;
            }

            set
            {
                mCurMapItemIndex = value;
            }
        }

        /// <summary>
        /// Resolves widgets in a fixed order and returns at the first missing checked child, which
        /// leaves every later field unset. Paths come from the k-constants at the end of the class.
        /// </summary>
        public override void OnInit()
        {
            // The slot holders are created before any lookup can return early, so mMedicalContent
            // has no null entries even if setup stops partway.
            for (int i = 0; i < 3; i++)
            {
                mMedicalContent[i] = new MedicalItemConent();
            }

            mFrameUIRoot = go.transform;
            var hpInfoTrans = mFrameUIRoot.Find(kHpInfo);

            if (null == hpInfoTrans)
            {
                return;
            }

            var inventoryTrans = mFrameUIRoot.Find(kInventory);
            if (null == inventoryTrans)
            {
                return;
            }
            EventTriggerListener.Get(inventoryTrans.gameObject).onClick = OnClickInventory;

            // Burden is a child of Inventory, not of the root. Breath writes the carry weight into
            // it on each tick.
            var burdenTrans = inventoryTrans.Find(kBurden);
            mBurden = burdenTrans.gameObject.GetComponent<Text>();

            var pickItemTrans = mFrameUIRoot.Find(kPickItem);
            if (null == pickItemTrans)
            {
                return;
            }
            // mPickItemRoot is kept so that Breath can toggle it and swap its sprite.
            mPickItemRoot = pickItemTrans.gameObject;
            EventTriggerListener.Get(pickItemTrans.gameObject).onClick = OnClickPickItem;

            var containerTrans = mFrameUIRoot.Find(kContainer);
            if (null == containerTrans)
            {
                return;
            }
            // The Container and Item images act as sprite sources. Breath copies one of their
            // sprites onto the pickup button according to PickType.
            mContainerImage = containerTrans.gameObject.GetComponent<Image>();

            var itemTrans = mFrameUIRoot.Find(kItem);
            if (null == itemTrans)
            {
                return;
            }
            mItemImage = itemTrans.gameObject.GetComponent<Image>();


            var blood = hpInfoTrans.Find(kHpBar);
            if (null == blood)
            {
                return;
            }

            mBloodBar = blood.GetComponent<Image>();
            if (null == mBloodBar)
            {
                return;
            }
            // The HP bar starts full; nothing else in this class changes its fill.
            mBloodBar.fillAmount = 1;



            var posture = mFrameUIRoot.Find(kPosture);

            if (null == posture)
            {
                return;
            }

            // mPostureUI displays the current posture. The Crouch and Stand children under it only
            // supply the sprites that SetPosture copies in.
            mPostureUI = posture.GetComponent<Image>();
            if (null == mPostureUI)
            {
                return;
            }
            
            var crouch = posture.Find(kCrouch);
            
            if (crouch == null)
            {
                return;
                
            }
            mCrouchPosture=crouch.gameObject.GetComponent<Image>();
            
            var stand = posture.Find(kStand);
            
            if(stand == null)
            {
                return;
            }

            mStandPosture = stand.gameObject.GetComponent<Image>();

            EventTriggerListener.Get(posture.gameObject).onClick = OnPostureBtnPress;

            var medical = mFrameUIRoot.Find(kMedical);
            if (medical == null)
            {
                return;
            }
            EventTriggerListener.Get(medical.gameObject).onClick = OnClickMedical;

            // Slot objects must be named medicalItem_0 to medicalItem_2. OnClickMedicalItem later
            // parses the digit after the underscore back out of the clicked object's name to get
            // the slot index.
            for (int i = 0; i < 3; i++)
            {
                var item = mFrameUIRoot.Find(string.Format("medicalItem_{0}", i));
                var content = item.Find("content");
                var text = content.Find("Text");
                var bg = content.Find("icon");
                EventTriggerListener.Get(item.gameObject).onClick = OnClickMedicalItem;
                mMedicalContent[i].root = item.gameObject;
                mMedicalContent[i].content = content.gameObject;
                // bg is the slot root's own Image, while icon and num sit under content. Hiding
                // content in RefreshMedicalItem therefore leaves the background in place.
                mMedicalContent[i].bg = item.gameObject.GetComponent<Image>();
                mMedicalContent[i].icon = bg.GetComponent<Image>();
                mMedicalContent[i].num = text.GetComponent<Text>();
            }

            // The guiding bar starts hidden. SetGuidingBar updates it only after ShowGuidingBar
            // has activated it.
            mGuidingBarRoot = mFrameUIRoot.Find(kGuidingBarRoot).gameObject;
            mGuidingBarSector = mFrameUIRoot.Find(kGuidingBarSector).gameObject.GetComponent<RectTransform>();
            mGuidingBarTime = mFrameUIRoot.transform.Find(kGuidingBarTextTime).GetComponent<Text>();
            mGuidingBarName = mFrameUIRoot.transform.Find(kGuidingBarTextName).GetComponent<Text>();
            mGuidingBarRoot.SetActive(false);
            // The GM panel is hidden only after both its send button and its input field are
            // found; otherwise it stays as authored.
            mGMCmdUIRoot = mFrameUIRoot.Find(kGMCmdUILoc);
            if (null == mGMCmdUIRoot)
            {
                return;
            }

            Transform SendGMBtn = mGMCmdUIRoot.Find(kAttrSendBtLoc);
            if (null == SendGMBtn)
            {
                return;
            }

            EventTriggerListener.Get(SendGMBtn.gameObject).onClick = OnGMBtnPress;

            Transform AttrInputFieldTran = mGMCmdUIRoot.Find(kAttrInputFieldLoc);
            if (null == AttrInputFieldTran)
            {
                return;
            }

            mGMInputUI = AttrInputFieldTran.GetComponent<InputField>();
            if (null == mGMInputUI)
            {
                return;
            }
            mGMCmdUIRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggles between standing and crouching: from STATE_ERECT it requests STATE_CROUCH, and
        /// from any other posture it requests STATE_ERECT. Only the fighter is asked to change; the
        /// HUD icon is updated separately through SetPosture.
        /// </summary>
        private void OnPostureBtnPress(GameObject go)
        {
            if (Main.Inst.Player == null || Main.Inst.Player == null
                || Main.Inst.Player.Fighter == null)
                return;

            var fighter = Main.Inst.Player.Fighter;

            PostureState expectedState = PostureState.STATE_ERECT;
            if (fighter.fighterPostureState == PostureState.STATE_ERECT)
            {
                expectedState = PostureState.STATE_CROUCH;
            }

            fighter.ChangeActorState(expectedState, true);
        }

        /// <summary>
        /// Flips the quick bar between open and closed and animates all three slots. The flag flips
        /// first, so OnClickMedicalItem sees the new state even while the animation is still
        /// running.
        /// </summary>
        void OnClickMedical(GameObject go)
        {
            mOpenedMedical = !mOpenedMedical;
            if (mOpenedMedical)
            {
                // Counts and icons are refreshed before the slots slide out, so they appear with
                // current data.
                RefreshMedicalItem();
                for (int i = 0; i < 3; i++)
                {
                    var sequence = DOTween.Sequence();
                    var rectTransform = mMedicalContent[i].root.GetComponent<RectTransform>();
                    // Slot 0 travels farthest. With a slot width of 100 world units, slot 0 moves
                    // 3 × 110 = 330 left, slot 1 moves 220 and slot 2 moves 110, so the slots fan
                    // out with a 10% gap.
                    int index = 3 - i;
                    var mover = rectTransform.DOMoveX(rectTransform.position.x - index * (rectTransform.GetWorldRect().size.x * 1.1f), 0.2f);
                    // The move and the three fades are joined into one sequence, so they run in
                    // parallel over 0.2 seconds.
                    var fader1 = mMedicalContent[i].icon.DOFade(1, 0.2f);
                    var fader2 = mMedicalContent[i].num.DOFade(1, 0.2f);
                    var fader3 = mMedicalContent[i].bg.DOFade(1, 0.2f);
                    sequence.Append(mover);
                    sequence.Join(fader1);
                    sequence.Join(fader2);
                    sequence.Join(fader3);
                }
            }
            else
            {
                // Closing moves each slot right by the same distance it moved when opening,
                // measured from its current position, and fades icon, count and background to
                // transparent.
                for (int i = 0; i < 3; i++)
                {
                    var sequence = DOTween.Sequence();
                    var rectTransform = mMedicalContent[i].root.GetComponent<RectTransform>();
                    int index = 3 - i;
                    var mover = rectTransform.DOMoveX(rectTransform.position.x + index * (rectTransform.GetWorldRect().size.x * 1.1f), 0.2f);
                    sequence.Append(mover);
                    var fader1 = mMedicalContent[i].icon.DOFade(0, 0.2f);
                    var fader2 = mMedicalContent[i].num.DOFade(0, 0.2f);
                    var fader3 = mMedicalContent[i].bg.DOFade(0, 0.2f);
                    sequence.Join(fader1);
                    sequence.Join(fader2);
                    sequence.Join(fader3);
                }
            }
        }

        #region 姿态
        /// <summary>
        /// Copies the crouch or stand template sprite into the posture icon. Any other state leaves
        /// the icon unchanged.
        /// </summary>
        public void SetPosture(Cool.Share.Protocol.PostureState state)
        {
            switch (state)
            {
                case Cool.Share.Protocol.PostureState.STATE_CROUCH:
                    mPostureUI.sprite = mCrouchPosture.sprite;
                    break;
                case Cool.Share.Protocol.PostureState.STATE_ERECT:
                    mPostureUI.sprite = mStandPosture.sprite;
                    break;
            }
        }
        #endregion

        #region 可使用道具
        /// <summary>
        /// After the base release, the quick-bar slots are refreshed from the current inventory.
        /// </summary>
        public override void Release()
        {
            base.Release();
            RefreshMedicalItem();
        }

        /// <summary>
        /// The player is checked for each slot, so with no fighter all three slot contents are
        /// hidden. A slot shows its icon and count only when GetNewMedicalItem returns a non-empty
        /// item for that index; for example, Count 5 is shown as "5".
        /// </summary>
        public void RefreshMedicalItem()
        {
            for (int i = 0; i < 3; i++)
            {
                if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                {
                    mMedicalContent[i].content.SetActive(false);
                    continue;
                }

                var fighter = Main.Inst.Player.Fighter;
                var invComp = fighter.InventoryComp;
                var item = invComp.GetNewMedicalItem(i);

                if (item == null || item.Empty)
                {
                    mMedicalContent[i].content.SetActive(false);
                    continue;
                }

                mMedicalContent[i].content.SetActive(true);
                mMedicalContent[i].icon.sprite = ResUtility.LoadItemIcon(item.item.Config.iconName);
                mMedicalContent[i].num.text = string.Format("{0}", item.item.Count);
            }
        }

        /// <summary>
        /// Toggles the equipment window, and returns without action if the battle UI has no such
        /// window.
        /// </summary>
        void OnClickInventory(GameObject go)
        {
            var wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            if (wnd.IsVisible())
            {
                wnd.Hide();
            }
            else
            {
                wnd.Show();
            }

        }

        /// <summary>
        /// Handles a slot click only while the quick bar is open. The slot index comes from the
        /// object name: "medicalItem_2" splits on '_' into two parts, giving slot 2. Any name that
        /// does not split into exactly two parts is rejected.
        /// </summary>
        void OnClickMedicalItem(GameObject go)
        {
            Debug.Log("OnClickMedicalItem UIFrame");
            if (!mOpenedMedical)
            {
                Debug.Log("OnClickMedicalItem not open");
                return;
            }

            if (Main.Inst.Player == null)
            {
                Debug.Log("OnClickMedicalItem player not exist");
                return;
            }

            string[] goName = go.name.Split(new char[] { '_' });

            if (goName.Length != 2)
            {
                Debug.LogFormat("OnClickMedicalItem player not right go name:{0}", go.name);
                return;
            }

            var fighter = Main.Inst.Player.Fighter;
            int id = Convert.ToInt32(goName[1]);
            InventoryItem item = fighter.InventoryComp.GetNewMedicalItem(id);

            if (item == null || item.Empty)
            {
                Debug.LogFormat("OnClickMedicalItem medical slot not right:{0}", id);
                return;
            }


            // Use is refused at full health: the prompt appears when current HP is at or above
            // MaxHp, for example 100 of 100.
            float cur = fighter.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.Hp);
            float max = fighter.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.MaxHp);

            if (cur >= max)
            {
                Helper.UIPrompt.SetTip("TSX00012");
                return;
            }

            // Items that carry a skill are checked on the client first. The skill must exist on
            // the fighter and CanFireSkill must succeed; when it fails, failCode holds the reason
            // for the log.
            if (item.item.Config.skillConfig != null)
            {
                var skillConfig = item.item.Config.skillConfig;

                var skill = fighter.SkillComp.GetSkill<CSkill>(skillConfig.getIntUid());
                if (skill == null)
                {
                    Debug.LogFormat("OnClickMedicalItem skill not exist:{0}", skillConfig.getUid());
                    return;
                }

                CSkill.FailCode failCode = CSkill.FailCode.NONE;
                if (!skill.CanFireSkill(ref failCode))
                {
                    Debug.LogFormat("OnClickMedicalItem can not use skill:{0} code {1} ", skillConfig.getUid(),failCode);
                    return;
                }
            }

            // Only the slot number is sent; the message carries no item or amount.
            var AddHPMessageToFight = new C2F_UseMedicalItem();
            AddHPMessageToFight.medicalSlot = (uint)id;
            Main.Inst.NetWork.SendToFightServer(AddHPMessageToFight);

        }
        #endregion

        /// <summary>
        /// Runs on each tick once a fighter exists. It updates the carry-weight text, then decides
        /// whether the pickup button is visible and which icon it shows.
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            var fighter = Main.Inst.Player.Fighter;
            var invComp = Main.Inst.Player.Fighter.InventoryComp;
            // Shown as current over maximum: Burden 35 and MaxBurden 100 give "35/100".
            mBurden.text = string.Format("{0}/{1}", invComp.Burden, invComp.MaxBurden);

            var inventory = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            // While the equipment window is open, the pickup button is left exactly as it was and
            // nearby items are not rescanned.
            if (inventory.IsVisible())
            {
                return;
            }

            var mapItemWnd = Main.Inst.BattleUI.GetUI<UIMapItem>();
            // While the map-item list is open, the pickup button is hidden once and
            // mExistNearByItem is cleared. The first tick after the list closes then sees a change
            // and shows the button again if items are still nearby.
            if (mapItemWnd != null && mapItemWnd.IsVisible())
            {
                if (mExistNearByItem == true)
                {
                    mPickItemRoot.SetActive(false);
                    mExistNearByItem = false;
                }
                return;
            }

            var itemMgr = Main.Inst.ClientWorld.MapItemMgr;
            // Nearby items are rescanned here, before NearbyMapItems is read below.
            itemMgr.FindNearMapItem(nElapseMS);

            bool existContainer = fighter.OpenContainerComp.bIsValid;
            bool existMapItem = itemMgr.NearbyMapItems.Count > 0;
            bool curExist = existContainer || existMapItem;
            PickType curType = PickType.None;
            // An open container takes priority: when a container and loose items are both near,
            // the button uses the container icon.
            if (existContainer)
            {
                curType = PickType.Contain;
            }
            else if (existMapItem)
            {
                curType = PickType.Item;
            }

            // The sprite is swapped only when the type changes. For PickType.None the previous
            // sprite stays, but the button is hidden below.
            if (mPickType != curType)
            {
                switch (curType)
                {
                    case PickType.Contain:
                        mPickItemRoot.GetComponent<Image>().sprite = mContainerImage.sprite;
                        break;
                    case PickType.Item:
                        mPickItemRoot.GetComponent<Image>().sprite = mItemImage.sprite;
                        break;
                }
                mPickType = curType;
            }


            // SetActive runs only when the presence of something to pick changes.
            if (curExist == mExistNearByItem)
            {
                return;
            }

            mExistNearByItem = curExist;
            mPickItemRoot.SetActive(curExist);
        }


        /// <summary>
        /// Picks according to what is near: a valid open container first, then a single map item
        /// directly. With two or more items it opens the map-item list window instead.
        /// </summary>
        public void OnClickPickItem(GameObject go)
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return;

            var itemMgr = Main.Inst.ClientWorld.MapItemMgr;
            var fighter = Main.Inst.Player.Fighter;
            if (fighter.OpenContainerComp.bIsValid)
            {
                if (fighter.SkillComp.CanPickItem())
                {
                    fighter.OpenContainerComp.TryPick();
                    // A null config means DoPickUpEffect sends the pick skill but plays no item
                    // audio.
                    DoPickUpEffect(null);
                }
            }
            else if (itemMgr.NearbyMapItems.Count == 1)
            {
                // With exactly one nearby item, any stored index other than 0 is reset, so the
                // lone item at index 0 is always the one picked. The index is then incremented to
                // 1 and reset again on the next click.
                if (mCurMapItemIndex >= itemMgr.NearbyMapItems.Count)
                {
                    mCurMapItemIndex = 0;
                }

                var mapItem = itemMgr.NearbyMapItems[mCurMapItemIndex];

                bool isPickSuccessful = itemMgr.PickItem(mapItem.UniqueId, true);
                //If start picking successfully, do pick effect
                if(isPickSuccessful)
                {
                    DoPickUpEffect(mapItem.Config);
                }
                mCurMapItemIndex++;

            }
            else if (itemMgr.NearbyMapItems.Count > 1)
            {
                var mapItemWnd = Main.Inst.BattleUI.GetUI<UIMapItem>();
                if (mapItemWnd != null && !mapItemWnd.IsVisible())
                {
                    mapItemWnd.Open();
                }
            }
        }

        /// <summary>
        /// Only ShowGuidingBar and HideGuidingBar change the bar's visibility.
        /// </summary>
        public void ShowGuidingBar()
        {
            mGuidingBarRoot.SetActive(true);
        }

        public void HideGuidingBar()
        {
            mGuidingBarRoot.SetActive(false);
        }

        /// <summary>
        /// Draws the bar as a shrinking width from the elapsed durTime out of the total time. For
        /// example, durTime 1500 of time 3000 gives progress 0.5, a width of 90 out of 180, and the
        /// text "1.5" from (3000 - 1500) / 1000. Progress past 1 clamps the width to 0. Nothing
        /// changes while the bar is inactive.
        /// </summary>
        public void SetGuidingBar(int durTime, string name, int time)
        {
            if (mGuidingBarRoot != null && mGuidingBarRoot.activeInHierarchy)
            {
                float progress = durTime * 1.0f / time;
                Vector2 sizeDelta = mGuidingBarSector.sizeDelta;
                sizeDelta.x = (180f * Mathf.Clamp01(1f - progress));

                mGuidingBarSector.sizeDelta = sizeDelta;
                mGuidingBarName.text = name;
                mGuidingBarTime.text = string.Format("{0:0.0}", (time - durTime) / 1000f);
            }
        }
        #region Gm control

        /// <summary>
        /// Parses the console text, trimmed and lower-cased, into space-separated words. The
        /// -cnetstat family writes protocol statistics under the persistent data path and stops
        /// there. Every other input, known or not, is also sent to the fight server as the whole
        /// command string after any local action.
        /// </summary>
        private void OnGMBtnPress(GameObject go)
        {
            string cmd = mGMInputUI.text;
            if (string.IsNullOrEmpty(cmd))
            {
                return;
            }
            cmd = cmd.Trim();
            cmd = cmd.ToLower();
            string[] cmds = cmd.Split(' ');
            if (cmds.Length > 0)
            {
                if (cmds[0] == Protocol_Cmd)
                {
                    // -cnetstat with no sub-command does nothing. An unrecognised sub-command
                    // writes nothing but still returns without contacting the server.
                    if (cmds.Length < 2)
                    {
                        return;
                    }
                    // id, rn, ms and ss write the same statistics, sorted by different comparers,
                    // into separate files. in and out write the recorded incoming and outgoing
                    // message lists.
                    if (cmds[1] == "id")
                    {
                       ProtocolStatSystem.Inst.Write(FileUtility.GetPersistentDataPath(false) +  "/PotocolStat.protoid.txt", ProtocolStatSystem.CompareByProtoID);
                    }
                    if (cmds[1] == "rn")
                    {
                        ProtocolStatSystem.Inst.Write(FileUtility.GetPersistentDataPath(false) + "/PotocolStat.recvnum.txt", ProtocolStatSystem.CompareByRecvNum);
                    }
                    if (cmds[1] == "ms")
                    {
                        ProtocolStatSystem.Inst.Write(FileUtility.GetPersistentDataPath(false) + "/PotocolStat.maxsize.txt", ProtocolStatSystem.CompareByMaxSize);
                    }
                    if (cmds[1] == "ss")
                    {
                        ProtocolStatSystem.Inst.Write(FileUtility.GetPersistentDataPath(false) + "/PotocolStat.sumsize.txt", ProtocolStatSystem.CompareBySumSize);
                    }
                    if (cmds[1] == "in")
                    {
                        ProtocolStatSystem.Inst.WriteMsg(FileUtility.GetPersistentDataPath(false) + "/PotocolStat.incoming.txt", ProtocolStatSystem.Inst.m_aInComingMsgs);
                    }
                    if (cmds[1] == "out")
                    {
                        ProtocolStatSystem.Inst.WriteMsg(FileUtility.GetPersistentDataPath(false) + "/PotocolStat.out.txt", ProtocolStatSystem.Inst.m_aOutMsgs);
                    }
                    return;
                }
                else if (cmds[0] == "-blackfog")
                {
                    Main.Inst.ClientWorld.BlackFog.enableDebug = !Main.Inst.ClientWorld.BlackFog.enableDebug;
                }
                else if (cmds[0] == "-dbg")
                {
                    var debugWnd = Main.Inst.CommonUI.GetUI<UIDebug>();

                    debugWnd.Show();
                }
                else if (cmds[0] == "-log")
                {
                    var reportScript = Cool.Unity.Util.FindChildInGameObject<global::Reporter>(Main.Inst.gameObject, "Reporter");
                    reportScript.doShow();
                }
                else if (cmds[0] == "-cflushlog")
                {
                    Global.Log.Flush();
                }
                else if (cmds[0] == "-cpu")
                {
                    DebugParams.Inst.EnableProfilerSample = !DebugParams.Inst.EnableProfilerSample;
                }
                else if (cmds[0] == "-mv")
                {
                    // Only a second word of exactly "1" enables debug movement. Anything else
                    // disables it, including the empty word left by a double space. Enabling shows
                    // the server-position marker and stops the heartbeat; disabling hides the
                    // marker and restarts the heartbeat.
                    if (cmds.Length >= 2)
                    {
                        bool isEnable = cmds[1] == "1";
                        DebugParams.Inst.EnableDebugMove = isEnable;
                        Helper.LocalFighter.WalkComp.ServerCurrPos.gameObject.SetActive(isEnable);

                        if (cmds[1] == "1")
                        {
                            CPingPongSystem.Inst.StopHeartBeat();
                        }
                        else
                        {
                            CPingPongSystem.Inst.StartHeartBeat();
                        }
                    }
                }
                else if (cmds[0] == "-proto")
                {
                    if (cmds.Length >= 2)
                    {
                        // The same rule applies: only "1" enables protocol statistics, and any
                        // other second word disables them.
                        bool isEnable = cmds[1] == "1";
                        ProtocolStatSystem.Inst.Enabled = isEnable;
                    }
                }
                else if (cmds[0] == "-heart")
                {
                    if (cmds.Length >= 2)
                    {
                        var isEnable = cmds[1] == "1";
                        if (isEnable)
                        {
                            CPingPongSystem.Inst.StartHeartBeat();
                        }
                        else
                        {
                            CPingPongSystem.Inst.StopHeartBeat();
                        }
                    }
                }
            }

            // Reached by every command except the -cnetstat family, so the local debug commands
            // above are forwarded too.
            C2F_GMCommond gmCommand = new C2F_GMCommond();
            gmCommand.strCommond = cmd;
            Main.Inst.NetWork.SendToFightServer(gmCommand);

        }
        #endregion

        /// <summary>
        /// Static, so it can be called without a panel instance. It does nothing when there is no
        /// living local fighter. Otherwise it asks the fight server to switch the pick skill,
        /// resolved from a config uid, to the status noted below.
        /// </summary>
        public static void DoPickUpEffect(config.item.ItemConfig itemConfig)
        {
            if (Helper.LocalFighter == null || Helper.LocalFighter.dead)
                return;

            var pickID = config.Decoder.getIntUid("JJN00022");

            C2F_ChangeSkill change = new C2F_ChangeSkill();
            change.uSkillIntID = (uint)pickID;
            change.uSkillStatus = 2; //SKILL_STATUS_READY
            //发送给战斗服
            Main.Inst.NetWork.SendToFightServer(change);
            // Pickup audio needs both an item config and a view object, so container picks, which
            // pass null, are silent here.
            if(itemConfig != null && Helper.LocalFighter.ViewComp != null)
            AudioManager.Instance.Play(itemConfig.pickupAudioConfig, Helper.LocalFighter.ViewComp.gameObject, true);
        }

        /// <summary>
        /// References for one quick-bar slot: root is clicked and moved, content is shown or hidden
        /// by RefreshMedicalItem, and bg, icon and num are faded by OnClickMedical.
        /// </summary>
        public class MedicalItemConent
        {
            public GameObject root;
            public GameObject content;
            public Image bg;
            public Image icon;
            public Text num;
        }


        /// <summary>
        /// The source the pickup button currently represents; Contain outranks Item when both
        /// apply.
        /// </summary>
        public enum PickType
        {
            None,
            Contain,
            Item
        }


        /// <summary>
        /// Child paths under the HUD root, except Burden under Inventory, HPBar under HPBackground,
        /// Crouch and Stand under Posture, and Button and InputField under GMCmd.
        /// </summary>
        const string kHpInfo = "HPBackground";
        const string kInventory = "Inventory";
        const string kBurden = "Burden";
        const string kPickItem = "PickItem";
        const string kContainer = "Container";
        const string kItem = "Item";
        const string kHpBar = "HPBar";
        const string kPosture = "Posture";
        const string kCrouch = "Crouch";
        const string kStand = "Stand";
        const string kMedical = "Medical";
        const string kGuidingBarRoot = "GuidingBar";
        const string kGuidingBarSector = "GuidingBar/Bar";
        const string kGuidingBarTextTime = "GuidingBar/timeText";
        const string kGuidingBarTextName = "GuidingBar/nameText";
        const string kGMCmdUILoc = "GMCmd";
        const string kAttrSendBtLoc = "Button";
        const string kAttrInputFieldLoc = "InputField";
        /// <summary>
        /// First word that selects local protocol-statistics dumps instead of a server GM command.
        /// </summary>
        const string Protocol_Cmd = "-cnetstat";

        Transform mFrameUIRoot = null;
        Image mBloodBar = null;

        Image mPostureUI = null;
        Image mStandPosture = null;
        Image mCrouchPosture = null;

        Transform mGMCmdUIRoot = null;
        InputField mGMInputUI = null;

        /// <summary>
        /// True while the quick bar is fanned out; slot clicks are ignored while it is false.
        /// </summary>
        bool mOpenedMedical = false;
        MedicalItemConent[] mMedicalContent = new MedicalItemConent[3];

        Image mContainerImage = null;
        Image mItemImage = null;
        GameObject mPickItemRoot = null;
        int mCurMapItemIndex;
        /// <summary>
        /// Last PickType whose sprite was applied to the pickup button, so Breath swaps sprites
        /// only on a change.
        /// </summary>
        PickType mPickType = PickType.None;
        /// <summary>
        /// Mirrors whether the pickup button is active, so Breath calls SetActive only when that
        /// changes.
        /// </summary>
        bool mExistNearByItem = false;

        private GameObject mGuidingBarRoot = null;
        private RectTransform mGuidingBarSector = null;
        private Text mGuidingBarName = null;
        private Text mGuidingBarTime = null;


        private Text mBurden = null;
    }
}
