/*
 * Drives the battle HUD's three weapon slots (gun, projectile, and melee side slot) from the local
 * player's fighter. Equipment changes reach each slot through SetEquipt, attack-type changes give
 * one slot an attack state and the other two READY, and clicks on a slot send switch or reload
 * requests to the fight server. Clicks never change a slot's state themselves; states change only
 * when OnShow, OnAttackTypeChange or a projectile equipment change calls OnChangeStatus. Each slot
 * caches its original colors in Init so SetAmmo can undo the out-of-ammo red tint, after which
 * _RefreshStatus reapplies a per-state alpha. OnInit must run before the other entry points,
 * because they all use the components that Init resolves.
 */
using UnityEngine;
using UnityEngine.UI;
using Cool.Share.Protocol;
using Cool;
using Cool.Share;
using config.item;
using config.actor;
using config.skill;

namespace Cool
{
    public class UIWeapon : UIBase
    {
        
        #region weapon state

        /// <summary>
        /// Display state of a slot. NOHOLD means no usable item, READY means shown but not the
        /// active attack, and ATTACK means the active attack. ATTACK_1 is set only on the side
        /// slot, to mark its equipped item rather than its default skill as active. Base styling
        /// treats ATTACK_1 the same as ATTACK.
        /// </summary>
        public enum WeaponState
        {
            NOHOLD = 0,
            READY = 1,
            ATTACK = 2,
            ATTACK_1 = 3,
        }

        /// <summary>
        /// Base slot, also used as-is for the projectile slot. It holds the slot's images, the
        /// current EquiptItem and a state that drives visibility and alpha; the subclasses reuse
        /// its fields and _RefreshStatus.
        /// </summary>
        private class WeaponSlot
        {
            protected GameObject mRoot;
            protected Image mBg;
            protected Image mSelected;
            protected Image mUnSelected;
            protected Image mIcon;

            /// <summary>
            /// Last item passed to SetEquipt. It may be null or Empty, and CanChangeStatus treats
            /// both as holding no weapon.
            /// </summary>
            protected EquiptItem mEquipt;

            /// <summary>
            /// Original colors captured at Init so SetAmmo can restore them after tinting red. The
            /// name, ammo and bullet colors are filled in only by PrimaryWeapon.Init.
            /// </summary>
            protected Color mNormalNameColor;
            protected Color mNormalAmmoColor;
            protected Color mSelectNormalColor;
            protected Color mUnSelectNormalColor;
            protected Color mIconUINormalColor;
            protected Color mBgUINormalColor;
            protected Color mBulletUINormalColor;
            protected Color mBulletCountNormalColor;

            protected WeaponState mStatus;

            public WeaponState status
            {
                get { return mStatus; }
            }

            /// <summary>
            /// Resolves the child images by the fixed names Selected, UnSelected and Icon; a
            /// missing child makes the .gameObject access throw. Colors are captured here once,
            /// before any state styling changes their alpha.
            /// </summary>
            public virtual void Init(GameObject root)
            {
                mRoot = root;
                mBg = mRoot.GetComponent<Image>();
                mSelected = root.transform.Find("Selected").gameObject.GetComponent<Image>();
                mUnSelected = root.transform.Find("UnSelected").gameObject.GetComponent<Image>();
                mIcon = root.transform.Find("Icon").gameObject.GetComponent<Image>();

                mBgUINormalColor = mBg.color;
                mSelectNormalColor = mSelected.color;
                mUnSelectNormalColor = mUnSelected.color;
                mIconUINormalColor = mIcon.color;
            }

            /// <summary>
            /// True only when an item is held and is not Empty. The side slot's default skill does
            /// not count, so an empty melee slot reports false.
            /// </summary>
            public virtual bool CanChangeStatus
            {
                get
                {
                    if (mEquipt == null || mEquipt.Empty)
                        return false;
                    return true;
                }
            }

            /// <summary>
            /// For a null or Empty item this hides the slot and sets NOHOLD. Otherwise it shows the
            /// slot, sets READY and loads the icon from the item's skill config. No alpha styling
            /// happens here; that comes later from _RefreshStatus.
            /// </summary>
            public virtual void SetEquipt(EquiptItem eqItem)
            {
                if (eqItem == null || eqItem.Empty)
                {
                    mRoot.SetActive(false);
                    mStatus = WeaponState.NOHOLD;
                }
                else
                {
                    mRoot.SetActive(true);
                    mStatus = WeaponState.READY;
                    mIcon.sprite = ResUtility.LoadSkillIcon(eqItem.item.Config.skillConfig.icon);
                }
                mEquipt = eqItem;
            }

            /// <summary>
            /// Changes only alpha and keeps RGB, so it layers over whatever tint SetAmmo set. READY
            /// uses 0.5 and shows UnSelected; ATTACK and ATTACK_1 use 0.7 and show Selected. NOHOLD
            /// changes nothing.
            /// </summary>
            protected void _RefreshStatus()
            {
                switch (mStatus)
                {
                    case WeaponState.NOHOLD:
                        break;
                    case WeaponState.READY:
                        {
                            Color color = mBg.color;
                            color.a = 0.5f;
                            mBg.color = color;
                            color = mSelected.color;
                            color.a = 0.5f;
                            mSelected.color = color;
                            mSelected.gameObject.SetActive(false);
                            color = mUnSelected.color;
                            color.a = 0.5f;
                            mUnSelected.color = color;
                            mUnSelected.gameObject.SetActive(true);
                            color = mIcon.color;
                            color.a = 0.5f;
                            mIcon.color = color;
                        }
                        break;
                    case WeaponState.ATTACK:
                    case WeaponState.ATTACK_1:
                        {
                            Color color = mBg.color;
                            color.a = 0.7f;
                            mBg.color = color;
                            color = mSelected.color;
                            color.a = 0.7f;
                            mSelected.color = color;
                            mSelected.gameObject.SetActive(true);
                            color = mUnSelected.color;
                            color.a = 0.7f;
                            mUnSelected.color = color;
                            mUnSelected.gameObject.SetActive(false);
                            color = mIcon.color;
                            color.a = 0.7f;
                            mIcon.color = color;
                        }
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Forces NOHOLD when no real item is held. Example: OnShow with no grenade calls
            /// OnChangeStatus(READY), which stores NOHOLD and leaves the images untouched.
            /// </summary>
            public virtual void OnChangeStatus(WeaponState eStat)
            {
                if (!CanChangeStatus)
                {
                    eStat = WeaponState.NOHOLD;
                }
                mStatus = eStat;
                _RefreshStatus();
            }

        }

        /// <summary>
        /// Gun slot. It adds name, magazine (Ammo) and reserve (bulletNum) texts plus a Reload
        /// button, and keeps them in step with the gun skill's usage-count callbacks.
        /// </summary>
        private class PrimaryWeapon : WeaponSlot
        {
            private GameObject mReload;
            private Text mName;
            private Image mBullet;
            private Text mAmmo; //弹药
            private Text mBulletNum; //备弹


            /// <summary>
            /// Captures the extra texts' colors alongside the base ones and routes the Reload
            /// child's click to OnClickReload.
            /// </summary>
            public override void Init(GameObject root)
            {
                base.Init(root);
                mReload = root.transform.Find("Reload").gameObject;
                mName = root.transform.Find("Name").gameObject.GetComponent<Text>();
                mAmmo = root.transform.Find("Ammo").gameObject.GetComponent<Text>();
                mBullet = root.transform.Find("bulletIcon").gameObject.GetComponent<Image>();
                mBulletNum = root.transform.Find("bulletNum").gameObject.GetComponent<Text>();
                mNormalAmmoColor = mAmmo.color;
                mBulletUINormalColor = mBullet.color;
                mBulletCountNormalColor = mBulletNum.color;
                mNormalNameColor = mName.color;
                EventTriggerListener.Get(mReload).onClick = OnClickReload;
            }

            /// <summary>
            /// Moves the usage listeners from the old gun skill to the new one and fills in the
            /// reserve and magazine texts. It keeps the ATTACK state across the swap when the slot
            /// was showing it.
            /// </summary>
            public override void SetEquipt(EquiptItem eqItem)
            {
                var player = Main.Inst.Player;
                var ftr = player.Fighter;

                // 清除旧装备监听
                if (mEquipt != null && !mEquipt.Empty)
                {
                    // Looks up the outgoing item's skill. If the fighter no longer has that skill,
                    // nothing is unsubscribed.
                    var oldSkill = ftr.SkillComp.GetSkill<CSkill>(mEquipt.item.Config.skillConfig.getIntUid());
                    if (oldSkill != null)
                    {
                        oldSkill.OnUsageCountChangeCallBack -= OnRefreshBullet;
                        oldSkill.OnMaxUsageCountChangeCallBack -= OnRefreshBullet;
                    }
                }

                // 记录之前是否是攻击状态
                var lastIsAttack = mStatus == WeaponState.ATTACK;

                // The base call resets mStatus to READY or NOHOLD, so the previous attack state
                // had to be read before it.
                base.SetEquipt(eqItem);

                // 空装备不做处理
                if (eqItem == null)
                    return;

                // 有效装备处理
                if (!eqItem.Empty)
                {
                    // If the new item's skill is not on the fighter, the texts keep their old
                    // values and no listener is added.
                    var skill = ftr.SkillComp.GetSkill<CSkill>(eqItem.item.Config.skillConfig.getIntUid());
                    if (skill == null)
                        return;

                    // 存在弹药并且有效，主武器需要特殊处理
                    int itemNum = ftr.InventoryComp.GetItemCount(skill.Config.supplyItem.getIntUid());
                    // Reserve shows supply items in the inventory plus rounds currently loaded; 30
                    // in the inventory and 12 loaded shows 42.
                    mBulletNum.text = (itemNum + skill.UsageCount).ToString();
                    // Both usage and max-usage changes go to OnRefreshBullet, which recomputes
                    // everything through RefreshNum.
                    skill.OnUsageCountChangeCallBack += OnRefreshBullet;
                    skill.OnMaxUsageCountChangeCallBack += OnRefreshBullet;
                    SetAmmo(skill);

                    // Only ATTACK is restored, not ATTACK_1. Styling is not reapplied here; the
                    // next OnChangeStatus or RefreshNum does that.
                    if (lastIsAttack)
                    {
                        mStatus = WeaponState.ATTACK;
                    }
                }
            }

            /// <summary>
            /// Shows loaded/max, for example 5/30. It shows -/- when usage is negative or max is
            /// zero or less. At exactly zero loaded, every image and text turns fully red.
            /// Otherwise the Init colors come back, which also resets alpha, so callers run
            /// _RefreshStatus after this.
            /// </summary>
            private void SetAmmo(CSkill skill)
            {
                var usageCount = skill.UsageCount;
                var maxUsageCount = skill.MaxUsageCount;
                if (usageCount < 0 || maxUsageCount <= 0)
                {
                    mAmmo.text = "-/-";
                }
                else
                {
                    mAmmo.text = usageCount + "/" + maxUsageCount;
                }

                if (usageCount == 0)
                {
                    mBullet.color = Color.red;
                    mAmmo.color = Color.red;
                    mBulletNum.color = Color.red;
                    mName.color = Color.red;
                    mBg.color = Color.red;
                    mSelected.color = Color.red;
                    mUnSelected.color = Color.red;
                    mIcon.color = Color.red;
                }
                else
                {
                    mBullet.color = mBulletUINormalColor;
                    mAmmo.color = mNormalAmmoColor;
                    mBulletNum.color = mBulletCountNormalColor;
                    mName.color = mNormalNameColor;
                    mBg.color = mBgUINormalColor;
                    mSelected.color = mSelectNormalColor;
                    mUnSelected.color = mUnSelectNormalColor;
                    mIcon.color = mIconUINormalColor;
                }
            }

            /// <summary>
            /// The callback arguments are ignored; any usage change triggers a full refresh.
            /// </summary>
            void OnRefreshBullet(SkillStatus eventType, int skillIndex)
            {
                RefreshNum();
            }


            /// <summary>
            /// Order matters. The base call sets mStatus (NOHOLD if empty), SetAmmo resets colors
            /// to normal or red, _RefreshStatus reapplies image alpha, and the switch below styles
            /// the texts last.
            /// </summary>
            public override void OnChangeStatus(WeaponState eStat)
            {
                base.OnChangeStatus(eStat);

                var ftr = Main.Inst.Player.Fighter;
                if (mEquipt != null && !mEquipt.Empty)
                {
                    var skill = ftr.SkillComp.GetSkill<CSkill>(mEquipt.item.Config.skillConfig.getIntUid());
                    if (skill != null)
                    {
                        SetAmmo(skill);
                        _RefreshStatus();
                    }
                }

                // READY hides the name and dims the texts to 0.5. ATTACK shows the name in the
                // fixed RGB 137,132,126 out of 255 at 0.7, which replaces even a red name.
                // ATTACK_1 and NOHOLD leave the texts as SetAmmo left them.
                switch (mStatus)
                {
                    case WeaponState.READY:
                        {
                            Color color = mName.color;
                            color.a = 0.5f;
                            mName.color = color;
                            mName.gameObject.SetActive(false);

                            color = mAmmo.color;
                            color.a = 0.5f;
                            mAmmo.color = color;

                            color = mBullet.color;
                            color.a = 0.5f;
                            mBullet.color = color;

                            color = mBulletNum.color;
                            color.a = 0.5f;
                            mBulletNum.color = color;
                        }
                        break;
                    case WeaponState.ATTACK:
                        {
                            Color color = mName.color;
                            color.r = 137.0f / 255.0f;
                            color.g = 132.0f / 255.0f;
                            color.b = 126.0f / 255.0f;
                            color.a = 0.7f;
                            mName.color = color;
                            mName.gameObject.SetActive(true);

                            color = mAmmo.color;
                            color.a = 0.7f;
                            mAmmo.color = color;

                            color = mBullet.color;
                            color.a = 0.7f;
                            mBullet.color = color;

                            color = mBulletNum.color;
                            color.a = 0.7f;
                            mBulletNum.color = color;
                        }
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Sends C2F_Reload for the gun's skill only when the fighter, an item and its skill
            /// all exist and the inventory holds at least one supply item. With no supply items it
            /// shows a prompt tip and sends nothing.
            /// </summary>
            void OnClickReload(GameObject go)
            {
                if(Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                {
                    return;
                }
                var ftr = Main.Inst.Player.Fighter;
                if (mEquipt == null || mEquipt.Empty)
                {
                    return;
                }
                var skill = ftr.SkillComp.GetSkill<CSkill>(mEquipt.item.Config.skillConfig.getIntUid());
                if (skill == null)
                    return;

                // 些处判断弹药够不够。
                int itemNum = ftr.InventoryComp.GetItemCount(mEquipt.item.Config.skillConfig.supplyItem.getIntUid());
                if(itemNum <= 0)
                {
                    UIPrompt uiPrompt = Main.Inst.BattleUI.GetUI<UIPrompt>();
                    if(uiPrompt != null)
                    {
                        uiPrompt.SetTip("TSX00013");
                    }
                    return;
                }

                C2F_Reload msg = new C2F_Reload();
                msg.skillId = skill.SkillID;
                Main.Inst.NetWork.SendToFightServer(msg);
            }

            /// <summary>
            /// Recomputes the reserve and magazine texts the same way SetEquipt does, then
            /// reapplies image alpha for the current state. It runs on skill usage callbacks and
            /// from OnItemChange when the inventory changes.
            /// </summary>
            public void RefreshNum()
            {
                if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                {
                    return;
                }

                var ftr = Main.Inst.Player.Fighter;
                if (mEquipt == null || mEquipt.Empty)
                {
                    return;
                }
                var skill = ftr.SkillComp.GetSkill<CSkill>(mEquipt.item.Config.skillConfig.getIntUid());
                if (skill == null)
                    return;

                int itemNum = ftr.InventoryComp.GetItemCount(skill.Config.supplyItem.getIntUid());
                // 读取备弹
                mBulletNum.text = (itemNum + skill.UsageCount).ToString();

                // 读取弹药
                SetAmmo(skill);
                _RefreshStatus();
            }
        }

        /// <summary>
        /// Melee slot that SetEquipt never hides. With no melee item it shows a default skill found
        /// by a fixed uid, and mIsFist records whether the default or the equipped item is the one
        /// a click selects.
        /// </summary>
        private class SideWeapon : WeaponSlot
        {
            /// <summary>
            /// True makes a READY click request AtkType_Melee, false requests AtkType_Melee1. It is
            /// set by SetEquipt and by ATTACK or ATTACK_1 in OnChangeStatus.
            /// </summary>
            public bool mIsFist = true;

            public override void Init(GameObject root)
            {
                base.Init(root);
                // Placeholder icon until SetEquipt or OnChangeStatus loads a skill icon.
                mIcon.sprite = ResUtility.LoadSkillIcon("Fist");
            }

            /// <summary>
            /// Stores the item first, so a null item still clears mEquipt. Null then returns
            /// without touching the root or icon, while Empty goes to the default-skill branch.
            /// Unlike the base, it leaves mStatus unchanged.
            /// </summary>
            public override void SetEquipt(EquiptItem eqItem)
            {
                mEquipt = eqItem;

                if (eqItem == null)
                    return;

                var ftr = Main.Inst.Player.Fighter;
                if (eqItem == null || eqItem.Empty)
                {
                    var uid = config.Decoder.getIntUid("JJN00009");
                    // If the fighter lacks the default skill, the slot keeps its previous
                    // visibility and icon.
                    var skill = ftr.SkillComp.GetSkill<CSkill>(uid);
                    if (skill == null)
                        return;

                    // JJN00009 战槌
                    mRoot.SetActive(true);

                    mIsFist = true;
                    mIcon.sprite = ResUtility.LoadSkillIcon(skill.Config.icon);
                }
                else
                {
                    mRoot.SetActive(true);

                    mIsFist = false;
                    mIcon.sprite = ResUtility.LoadSkillIcon(mEquipt.item.Config.skillConfig.icon);
                }
            }

            /// <summary>
            /// Skips the base CanChangeStatus check, so READY or ATTACK stick even without a melee
            /// item because the default skill still exists. ATTACK selects the default skill and
            /// its icon, and ATTACK_1 selects the equipped item's icon. With no item, ATTACK_1 sets
            /// mIsFist false and returns with the icon unchanged. READY keeps the last choice in
            /// mIsFist.
            /// </summary>
            public override void OnChangeStatus(WeaponState eStat)
            {
                mStatus = eStat;
                _RefreshStatus();
                if (mStatus == WeaponState.ATTACK)
                {
                    mIsFist = true;
                }
                else if (mStatus == WeaponState.ATTACK_1)
                {
                    mIsFist = false;
                }

                var ftr = Main.Inst.Player.Fighter;
                switch (mStatus)
                {
                    case WeaponState.ATTACK:
                        {
                            var uid = config.Decoder.getIntUid("JJN00009");
                            var skill = ftr.SkillComp.GetSkill<CSkill>(uid);
                            if (skill == null)
                                return;

                            // JJN00009 战槌
                            mRoot.SetActive(true);

                            mIcon.sprite = ResUtility.LoadSkillIcon(skill.Config.icon);
                        }
                        break;
                    case WeaponState.ATTACK_1:
                        {
                            if (mEquipt == null || mEquipt.Empty)
                                return;
                            mRoot.SetActive(true);
                            mIcon.sprite = ResUtility.LoadSkillIcon(mEquipt.item.Config.skillConfig.icon);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The slot objects exist from construction but have no UI until OnInit calls Init on each
        /// one.
        /// </summary>
        SideWeapon mCoolWeapon = new SideWeapon();
        WeaponSlot mGrenadeWeapon = new WeaponSlot();
        PrimaryWeapon mPrimaryWeapon = new PrimaryWeapon();

        /// <summary>
        /// Finds the slot roots by child name and routes all three clicks to one handler, which
        /// tells them apart by GameObject name. Renaming a child breaks both the lookup here and
        /// the click routing.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            GameObject coolWeapon = go.transform.Find("CoolWeapon").gameObject;
            GameObject primaryWeapon = go.transform.Find("PrimaryWeapon").gameObject;
            GameObject grenadeWeapon = go.transform.Find("Generade").gameObject;
            mCoolWeapon.Init(coolWeapon);
            mPrimaryWeapon.Init(primaryWeapon);
            mGrenadeWeapon.Init(grenadeWeapon);

            EventTriggerListener.Get(coolWeapon).onClick = OnClickAttackType;
            EventTriggerListener.Get(primaryWeapon).onClick = OnClickAttackType;
            EventTriggerListener.Get(grenadeWeapon).onClick = OnClickAttackType;
        }

        /// <summary>
        /// Replays the current gun, projectile and melee equipment with bInit true, so no switch
        /// requests are sent. It then styles the slots from atkType: the matching slot gets ATTACK
        /// (ATTACK_1 for Melee1) and the other two get READY. Any other atkType leaves the states
        /// that SetEquipt set.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();

            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            var fighter = Main.Inst.Player.Fighter;
            var comp = fighter.EquiptComp;
            var equip = comp.Get((int)EquiptType.EquiptType_Gun); // 主武器
            OnEquiptChange(EquiptType.EquiptType_Gun, equip, true);
            equip = comp.Get((int)EquiptType.EquiptType_Projectile); // 投爆道具
            OnEquiptChange(EquiptType.EquiptType_Projectile, equip, true);
            equip = comp.Get((int)EquiptType.EquiptType_Melee); // 近战道具
            OnEquiptChange(EquiptType.EquiptType_Melee, equip, true);

            AttackType attackType = fighter.EquiptComp.atkType;
            if (attackType == AttackType.AtkType_Melee)
            {
                mCoolWeapon.OnChangeStatus(WeaponState.ATTACK);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (attackType == AttackType.AtkType_Melee1)
            {
                mCoolWeapon.OnChangeStatus(WeaponState.ATTACK_1);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (attackType == AttackType.AtkType_Projectile)
            {
                mGrenadeWeapon.OnChangeStatus(WeaponState.ATTACK);
                mCoolWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (comp.atkType == AttackType.AtkType_Gun)
            {
                mPrimaryWeapon.OnChangeStatus(WeaponState.ATTACK);
                mCoolWeapon.OnChangeStatus(WeaponState.READY);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
            }
        }

        /// <summary>
        /// Only sends C2F_SwicthAttackType or C2F_Reload and shows a tip; the display changes later
        /// through OnAttackTypeChange.
        /// </summary>
        void OnClickAttackType(GameObject go)
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            var fighter = Main.Inst.Player.Fighter;
            var comp = fighter.EquiptComp;
            AttackType attackType = comp.atkType;

            if (go.name.CompareTo("CoolWeapon") == 0)
            {
                // A READY melee slot requests the default-skill attack or the equipped-item attack
                // according to mIsFist, and the tip names the choice.
                if (mCoolWeapon.status == WeaponState.READY)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    if(mCoolWeapon.mIsFist)
                    {
                        msg.atkType = AttackType.AtkType_Melee;
                        Helper.UIPrompt.SetTip("TSX00031",new object[]{"拳头"});
                    }
                    else
                    {
                        var eqItem = comp.Get((int)EquiptType.EquiptType_Melee);
                        if (eqItem == null || eqItem.Empty)
                        {
                            Helper.UIPrompt.SetTip("TSX00031", new object[] { "CoolWeapon unknown" });
                        }
                        else
                        {
                            Helper.UIPrompt.SetTip("TSX00031", new object[] { eqItem.item.Config.name });
                        }
                        msg.atkType = AttackType.AtkType_Melee1;
                    }
                    Main.Inst.NetWork.SendToFightServer(msg);
                }
                else if(mCoolWeapon.CanChangeStatus && mCoolWeapon.status == WeaponState.ATTACK && attackType == AttackType.AtkType_Melee)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    msg.atkType = AttackType.AtkType_Melee1;
                    Main.Inst.NetWork.SendToFightServer(msg);
                    var eqItem = comp.Get((int)EquiptType.EquiptType_Melee);
                    if (eqItem == null || eqItem.Empty)
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { "CoolWeapon unknown" });
                    }
                    else
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { eqItem.item.Config.name });
                    }
                }
            }
            else if (go.name.CompareTo("PrimaryWeapon") == 0)
            {
                var eqItem = comp.Get((int)EquiptType.EquiptType_Gun);
                // A READY gun slot with an item requests AtkType_Gun. Clicking the gun while guns
                // are already the attack type acts as a reload instead, and does nothing without
                // supply items and without showing a tip.
                if (mPrimaryWeapon.CanChangeStatus && mPrimaryWeapon.status == WeaponState.READY)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    msg.atkType = AttackType.AtkType_Gun;
                    Main.Inst.NetWork.SendToFightServer(msg);
                    if (eqItem == null || eqItem.Empty)
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { "Gun unknown" });
                    }
                    else
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { eqItem.item.Config.name });
                    }
                }
                else if (comp.atkType == AttackType.AtkType_Gun && eqItem != null && !eqItem.Empty)
                {
                    var skill = fighter.SkillComp.GetSkill<CSkill>(eqItem.item.Config.skillConfig.getIntUid());
                    if (skill == null)
                        return;

                    int itemNum = fighter.InventoryComp.GetItemCount(eqItem.item.Config.skillConfig.supplyItem.getIntUid());
                    if (itemNum <= 0)
                        return;

                    C2F_Reload msg = new C2F_Reload();
                    msg.skillId = skill.SkillID;
                    Main.Inst.NetWork.SendToFightServer(msg);
                }
            }
            else if (go.name.CompareTo("Generade") == 0)
            {
                // The projectile slot has no second action; clicking it while active does nothing.
                if (mGrenadeWeapon.CanChangeStatus && mGrenadeWeapon.status == WeaponState.READY)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    msg.atkType = AttackType.AtkType_Projectile;
                    Main.Inst.NetWork.SendToFightServer(msg);
                    var eqItem = comp.Get((int)EquiptType.EquiptType_Projectile);
                    if (eqItem == null || eqItem.Empty)
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { "Generade unknown" });
                    }
                    else
                    {
                        Helper.UIPrompt.SetTip("TSX00031", new object[] { eqItem.item.Config.name });
                    }
                }
            }
        }

        /// <summary>
        /// Updates the slot for the changed equipment type. Unless this is the OnShow replay, it
        /// may then request a new attack type. Gun and melee changes always reach that step. A
        /// projectile change reaches it only when the projectile slot is now empty; otherwise it
        /// just restyles that slot against the current atkType.
        /// </summary>
        public void OnEquiptChange(config.item.EquiptType eqType, EquiptItem eqItem, bool bInit = false)
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            AttackType attackType = Main.Inst.Player.Fighter.EquiptComp.atkType;
            bool bChangeAttackType = false; //是否需要改变攻击方式
            switch (eqType)
            {
                case EquiptType.EquiptType_Melee:
                    {
                        mCoolWeapon.SetEquipt(eqItem);
                        bChangeAttackType = true;
                    }
                    break;
                case EquiptType.EquiptType_Gun:
                    {
                        mPrimaryWeapon.SetEquipt(eqItem);
                        bChangeAttackType = true;
                    }
                    break;
                case EquiptType.EquiptType_Projectile:
                    {
                        mGrenadeWeapon.SetEquipt(eqItem);
                        if (mGrenadeWeapon.CanChangeStatus)
                        {
                            if (attackType == AttackType.AtkType_Projectile)
                            {
                                mGrenadeWeapon.OnChangeStatus(WeaponState.ATTACK);
                            }
                            else
                            {
                                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
                            }
                        }
                        else
                        {
                            bChangeAttackType = true;
                        }
                    }
                    break;
                default:
                    break;
            }

            if (!bChangeAttackType || bInit)
            {
                return;
            }
            // Preference order is the gun if held, then the melee item (Melee1), then the default
            // melee (Melee). The first two send only when the fighter is not already on that type.
            // Example: unequipping the gun while holding a melee item with atkType Gun sends
            // Melee1.
            if (mPrimaryWeapon.CanChangeStatus)
            {
                if (mPrimaryWeapon.status != WeaponState.ATTACK && attackType != AttackType.AtkType_Gun)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    msg.atkType = AttackType.AtkType_Gun;
                    Main.Inst.NetWork.SendToFightServer(msg);
                }
            }
            else if (mCoolWeapon.CanChangeStatus)
            {
                if (mCoolWeapon.status != WeaponState.ATTACK_1 && attackType != AttackType.AtkType_Melee1)
                {
                    C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                    msg.atkType = AttackType.AtkType_Melee1;
                    Main.Inst.NetWork.SendToFightServer(msg);
                }
            }
            else
            {
                // Keeps the projectile attack when it is active and a projectile is still held.
                // Otherwise it sends AtkType_Melee, even when that is already the attack type.
                if (attackType == AttackType.AtkType_Projectile && mGrenadeWeapon.CanChangeStatus)
                {
                    return;
                }
                C2F_SwicthAttackType msg = new C2F_SwicthAttackType();
                msg.atkType = AttackType.AtkType_Melee;
                Main.Inst.NetWork.SendToFightServer(msg);
            }
        }

        /// <summary>
        /// Applies the same atkType-to-state mapping as the end of OnShow. Call it after the
        /// equipment component's atkType changes so the highlight follows. An atkType outside the
        /// four handled values changes nothing.
        /// </summary>
        public void OnAttackTypeChange()
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
            {
                return;
            }

            var fighter = Main.Inst.Player.Fighter;
            var comp = fighter.EquiptComp;
            if (comp.atkType == AttackType.AtkType_Melee)
            {
                mCoolWeapon.OnChangeStatus(WeaponState.ATTACK);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (comp.atkType == AttackType.AtkType_Melee1)
            {
                mCoolWeapon.OnChangeStatus(WeaponState.ATTACK_1);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (comp.atkType == AttackType.AtkType_Projectile)
            {
                mGrenadeWeapon.OnChangeStatus(WeaponState.ATTACK);
                mCoolWeapon.OnChangeStatus(WeaponState.READY);
                mPrimaryWeapon.OnChangeStatus(WeaponState.READY);
            }
            else if (comp.atkType == AttackType.AtkType_Gun)
            {
                mPrimaryWeapon.OnChangeStatus(WeaponState.ATTACK);
                mCoolWeapon.OnChangeStatus(WeaponState.READY);
                mGrenadeWeapon.OnChangeStatus(WeaponState.READY);
            }
        }

        /// <summary>
        /// Only the gun slot shows inventory-based numbers, so an inventory change refreshes just
        /// that slot.
        /// </summary>
        public void OnItemChange()
        {
            mPrimaryWeapon.RefreshNum();
        }
    }
}
