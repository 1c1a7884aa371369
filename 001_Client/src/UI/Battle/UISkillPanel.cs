/*
 * Drives the battle attack touch pad and the talent skill button for the local fighter. A finger
 * down on the attack area fills the shared PressInfo, drags move the touch spot and let the pad
 * background trail the finger inside a limit rectangle, and Breath turns a held drag into facing
 * changes, grenade throw reach or throttled burst fire. Releasing fires the active skill depending
 * on weapon kind, and FireSkill checks the skill and sends fire, burst or reload messages to the
 * fight server, or shows a tip on failure. OnShow subscribes to attack type switches that swap the
 * pad's look, and OnHide unsubscribes and clears the press.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using Cool.Share.Protocol;
using config;
using System.Collections.Generic;
using Cool;
using config.player;
using config.skill;
using config.buff;
using config.item;

namespace Cool
{
    public class UISkillPanel : UIBase
    {
        /// <summary>
        /// Listener on the attack touch area; its down, up and drag callbacks are wired once in
        /// InitAttackUI.
        /// </summary>
        EventTriggerListener attackTouchBtnListener;

        RectTransform attackBg;             // Attack touch background
        /// <summary>
        /// Inner circle of the pad; half its world width is the drag length past which a firearm
        /// bursts in Valid2Burst.
        /// </summary>
        RectTransform attackBgIn;
        Image attackBgImage;
        Image attackBgFistImage;
        Image attackBgInImage;

        RectTransform attackTouchSpot;     // Attack touch center position
        Image attackTouchSpotImage;

        RectTransform attackTouchBtn;       // Attack touch area
        RectTransform attackTouchLimitArea; // Attack finger limit area

        /// <summary>
        /// Anchored position of the pad background taken at init; ResetUI puts both the background
        /// and the touch spot back there.
        /// </summary>
        Vector3 initAttackTouchBtnPos = Vector3.zero;//初始化操作按钮pos

        Vector3 _targetAttackBgPos = new Vector3();
        /// <summary>
        /// World position the pad background eases toward in Breath. The setter clamps x and y into
        /// the world rect of the limit area, whose position is its lower corner, so the maximum is
        /// position plus size. Example: with the rect at x 100 and width 200, an x of 350 is stored
        /// as 300 and an x of 50 as 100.
        /// </summary>
        Vector3 targetAttackBgPos
        {
            get
            {
                return _targetAttackBgPos;
            }
            set
            {
                var limitX = GameUtil.GetWorldRect(attackTouchLimitArea).size.x / 2.0f;
                var limitY = GameUtil.GetWorldRect(attackTouchLimitArea).size.y / 2.0f;

                var minX = GameUtil.GetWorldRect(attackTouchLimitArea).position.x;
                var maxX = GameUtil.GetWorldRect(attackTouchLimitArea).position.x + 2 * limitX;
                var minY = GameUtil.GetWorldRect(attackTouchLimitArea).position.y;
                var maxY = GameUtil.GetWorldRect(attackTouchLimitArea).position.y + 2 * limitY;

                var pos = GameUtil.xy(value);

                pos.x = pos.x < minX ? minX : pos.x;
                pos.x = pos.x > maxX ? maxX : pos.x;
                pos.y = pos.y < minY ? minY : pos.y;
                pos.y = pos.y > maxY ? maxY : pos.y;

                _targetAttackBgPos = GameUtil.AsVector3(pos);
            }
        }

        PressInfo _pressInfo = new PressInfo();
        /// <summary>
        /// Single shared press record: the down, drag and up handlers write it, and Breath reads it
        /// and moves initPressPos along with the pad background.
        /// </summary>
        public PressInfo pressInfo
        {
            get
            {
                return _pressInfo; //also updated in step..
            }
        }

        /// <summary>
        /// Radius of the pad background in world units; drags beyond it give a full indicator throw
        /// and count as a limited touch on release.
        /// </summary>
        float touchMaxDistance
        {
            get
            {
                return GameUtil.GetWorldRect(attackBg).size.x / 2.0f;
            }
        }

        /// <summary>
        /// Attack UI lookup must have succeeded before the panel is shown, since ResetAttackUI and
        /// ResetUI use the fields it fills.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            InitAttackUI();
            InitTalentUI();
        }

        /// <summary>
        /// Finds the pad parts by child name; if any is missing it logs and returns false before
        /// the listener is wired, so the pad never receives touches.
        /// </summary>
        bool InitAttackUI()
        {
            attackTouchBtn = this.FindChild<RectTransform>("AttackTouchBtn");
            attackBg = this.FindChild<RectTransform>("AttackBg");
            attackTouchLimitArea = this.FindChild<RectTransform>("AttackTouchLimitArea");
            attackTouchSpot = this.FindChild<RectTransform>("AttackTouchSpot");

            attackBgImage = this.FindChild<Image>("AttackBg");
            attackBgFistImage = this.FindChild<Image>("AttackBgFist");
            attackTouchSpotImage = this.FindChild<Image>("AttackTouchSpot");
            attackBgInImage = this.FindChild<Image>("AttackBgIn");

            attackBgIn = this.FindChild<RectTransform>("AttackBgIn");

            if (null == attackTouchBtn
               || null == attackBg
               || null == attackTouchSpot
               || null == attackTouchLimitArea
               || null == attackBgIn)
            {
                Global.Log.Error("Get attack UI failed !");
                return false;
            }
            else if (null == attackBgImage || null == attackBgFistImage || null == attackTouchSpotImage || null == attackBgInImage)
            {
                Global.Log.Error("Get attack UI failed !");
                return false;
            }

            // The anchored start is stored before anything moves, then the target is seeded from
            // the background's current world position through the clamping setter.
            initAttackTouchBtnPos = attackBg.anchoredPosition;
            targetAttackBgPos = attackBg.position;

            attackTouchBtnListener = EventTriggerListener.Get(attackTouchBtn.gameObject);
            attackTouchBtnListener.onDown = OnAttackBtnDown;
            attackTouchBtnListener.onUp = OnAttackBtnUp;
            attackTouchBtnListener.onDrag = OnAttackBtnDrag;

            ResetAttackUI();

            return true;
        }

        Image mTalentUI;
        Text mTalentCDValueUI;
        Image mTalentCDBarUI;
        Image mTalentCDBackground;
        /// <summary>
        /// Each missing node or component returns false at once, leaving the later talent fields
        /// unset. On success the CD bar starts empty, the value text blank and the button hidden
        /// until ResetTalentUI finds a talent skill.
        /// </summary>
        bool InitTalentUI()
        {
            Transform node_talent = FindChild<Transform>("Talent");
            if (null == node_talent)
            {
                return false;
            }
            mTalentUI = node_talent.GetComponent<Image>();
            if (null == mTalentUI)
            {
                return false;
            }
            Transform node_talent_cd = node_talent.Find("CDBar");
            if (null == node_talent_cd)
            {
                return false;
            }
            mTalentCDBarUI = node_talent_cd.GetComponent<Image>();
            if (null == mTalentCDBarUI)
            {
                return false;
            }
            mTalentCDBarUI.fillAmount = 0f;
            Transform node_talent_cd_bg = node_talent.Find("CDBackground");
            if (null == node_talent_cd_bg)
            {
                return false;
            }
            mTalentCDBackground = node_talent_cd_bg.GetComponent<Image>();
            Transform node_talent_cd_value = node_talent.Find("CDValue");
            if (null == node_talent_cd_value)
            {
                return false;
            }
            mTalentCDValueUI = node_talent_cd_value.GetComponent<Text>();
            if (null == mTalentCDValueUI)
            {
                return false;
            }
            mTalentCDValueUI.text = string.Empty;
            mTalentUI.gameObject.SetActive(false);

            // A click anywhere on the talent node fires the talent skill.
            EventTriggerListener.Get(node_talent.gameObject).onClick = OnTalentBtnPress;
            return true;
        }

        /// <summary>
        /// Refreshes the talent icon and puts the pad in its fist look before subscribing; since +=
        /// adds a handler each time, the matching -= in OnHide keeps a later show from registering
        /// it twice.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            ResetTalentUI();
            ResetAttackUI();
            Helper.LocalFighter.EquiptComp.OnSwitchAttackTypeCallback += OnSwitchAttackTypeUIChange;
        }

        /// <summary>
        /// Unsubscribes, then clears the press so a finger held while hiding does not carry into
        /// the next show.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Helper.LocalFighter.EquiptComp.OnSwitchAttackTypeCallback -= OnSwitchAttackTypeUIChange;
            ResetUI();
        }

        /// <summary>
        /// Skipped while the local fighter is missing or dead. While Valid2Touch holds, the drag
        /// from initPressPos to curPressPos steers facing and then either sets the indicator reach
        /// or fires the active firearm skill in bursts; afterwards the pad background eases toward
        /// its target with initPressPos following it, and the talent cooldown display is refreshed.
        /// </summary>
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            var fighter = Helper.LocalFighter;
            //处理本地的变向
            //此时变向
            if (fighter == null || fighter.dead)
                return;


            if (Valid2Touch())
            {
                // Drag vector in screen space from the pad center to the finger.
                Vector2 dir = pressInfo.curPressPos - pressInfo.initPressPos;

                float distance = dir.magnitude;

                EquiptComp equiptComp = fighter.EquiptComp;
                var indicatorcomp = fighter.IndicatorComp;
                indicatorcomp.SkillTouch = true;
                UpdateChangeFace(dir);

                // Indicator weapons: the grenade sound starts once per press (the flag is cleared
                // in ResetUI), and moveFactor is drag length over pad radius capped at 1. Example:
                // radius 100 and a drag of 40 give 0.4; a drag of 150 gives 1.
                if (equiptComp.atkType == AttackType.Indicator)
                {
                    if (!bPlayGrenadeAudio && AudioManager.Instance != null)
                    {
                        AudioManager.Instance.Play("ADO00026", fighter.ViewComp.gameObject, true);
                        bPlayGrenadeAudio = true;
                    }
                    if (distance <= touchMaxDistance)
                    {
                        indicatorcomp.Indicator.moveFactor = distance / touchMaxDistance;
                    }
                    else
                    {
                        indicatorcomp.Indicator.moveFactor = 1.0f;
                    }
                }
                else if (Valid2Burst())
                {
                    CSkill activeSkill = fighter.SkillComp.activeSkill;
                    SkillConfig activeConfig = activeSkill != null ? activeSkill.Config : null;
                    CSkill.FailCode burstFailCode = CSkill.FailCode.NONE;
                    bool canFire = activeSkill != null && activeSkill.CanFireSkill(ref burstFailCode);
                    if (activeConfig != null)
                    {
                        // Burst shots are throttled: one fires when none has fired yet or more
                        // than BurstShootTimeStep seconds have passed. Example: step 0.1 and last
                        // shot at 5.00; a tick at 5.05 skips, one at 5.12 fires and stores 5.12.
                        // FireSkill is called even when canFire is false, so its reload or tip
                        // handling still runs.
                        if (lastBurstFireTime < 0 || Time.time - lastBurstFireTime > GlobalGameData.Inst.BurstShootTimeStep)
                        {
                            lastBurstFireTime = Time.time;
                            if (AimTarget != null && canFire)
                            {
                                // Local facing is synced before the shot only when a target is
                                // aimed at and the skill can fire.
                                fighter.WalkComp.SyncLocalFaceForward();
                            }
                            FireSkill((UInt32)activeConfig.getIntUid());
                        }
                    }
                }
                else
                {
                    if (equiptComp.atkType == AttackType.Indicator)
                    {
                        var used_equipt = equiptComp.Get((int)EquiptType.EquiptType_Projectile);
                        if (null != used_equipt && used_equipt.Empty)
                        {
                            if (used_equipt.item.Config.getUid().CompareTo("AIC00007") == 0)
                            {
                                indicatorcomp.Indicator.moveFactor = 1.0f;
                            }
                            else if (used_equipt.item.Config.getUid().CompareTo("AIC00008") == 0)
                            {
                                indicatorcomp.Indicator.moveFactor = 0.01f;
                            }
                        }
                    }
                }
            }
            // Moves the background halfway to its target each tick and snaps once it is within 0.5
            // world units; initPressPos moves with it, so later drag vectors are measured from the
            // pad's new center. Example: 10 units away it moves 5, then 2.5, and so on until under
            // 0.5.
            if (pressInfo.isPress && attackBg.position != targetAttackBgPos)
            {
                if (Vector3.Distance(attackBg.position, targetAttackBgPos) < 0.5)
                {
                    attackBg.position = targetAttackBgPos;
                    pressInfo.initPressPos = attackBg.position;
                }
                else
                {
                    attackBg.position = Vector3.Lerp(attackBg.position, targetAttackBgPos, 0.5f);
                    pressInfo.initPressPos = attackBg.position;
                }
            }

            UpdateTalentCDValue();
        }

        /// <summary>
        /// Turns the drag into a facing sent to the server once sendStep seconds have passed since
        /// lastUpdateTime; only the branch without an aim target advances that time and
        /// lastUpdatePos. AimTarget is cleared on every call and set again only on ticks past the
        /// interval.
        /// </summary>
        void UpdateChangeFace(Vector2 dir)
        {
            Fighter fighter = Helper.LocalFighter;
            AimTarget = null;
            if (fighter == null)
                return;

            if (Time.time - pressInfo.lastUpdateTime > pressInfo.sendStep)
            {
                if (fighter.WalkComp.bIsChangeFaceForward == false)
                {
                    // The temporary crouch is undone on release through ResumePostureStateTemp,
                    // but only when the drag stayed within the pad radius.
                    fighter.ChangePostureStateTemp(PostureState.Crouch);
                }
                // The screen drag is lifted onto the XZ plane before being adjusted by the camera.
                Vector3 direction = GameUtil.AsVector3XZ(dir).ChangeForwardByCamera();


                AimTarget = fighter.GetAimFighter();
                //Aim
                if (AimTarget != null)
                {
                    Vector3 targetDir = (AimTarget.Position - fighter.Position).ToUVector3();
                    float angle = GameUtil.Angle(targetDir, direction);
                    Vector3 euler = GameUtil.DirVectorToEulerAngles(targetDir)
                                         + new Vector3(0, angle * fighter.GetAimAdjustAnglePercent(), 0);
                    direction = GameUtil.EulerAnglesToDirVector(euler);
                    direction.Normalize();
                    fighter.WalkComp.OnChangeFace2Server(true, direction);
                }
                else if (pressInfo.curPressPos != pressInfo.lastUpdatePos)
                {
                    pressInfo.lastUpdatePos = pressInfo.curPressPos;
                    pressInfo.lastUpdateTime = Time.time;
                    fighter.WalkComp.OnChangeFace2Server(true, direction);
                }
            }
        }

        /// <summary>
        /// A press counts as an aiming drag only when the active weapon is not melee, the finger
        /// has been down longer than ShootMinPressTime seconds and it sits more than
        /// ShootMinDistance from the pad center.
        /// </summary>
        bool Valid2Touch()
        {
            if (Helper.LocalFighter.IsActiveMelee)
            {
                return false;
            }
            if (pressInfo.isPress
             && pressInfo.curPressPos != pressInfo.initPressPos
             && Time.time - pressInfo.pressTime > GlobalGameData.Inst.ShootMinPressTime)
            {
                var distance = Vector2.Distance(pressInfo.curPressPos, pressInfo.initPressPos);
                if (distance > GlobalGameData.Inst.ShootMinDistance)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Target picked by the last facing update; Breath uses it to decide whether to sync facing
        /// before a burst shot, and ResetUI clears it.
        /// </summary>
        Fighter AimTarget;

        /// <summary>
        /// burst continuous
        /// </summary>
        float lastBurstFireTime = -1;

        /// <summary>
        /// Bursting needs an active firearm, a held press and a drag longer than the inner circle's
        /// radius; with an inner circle 80 wide, a drag of 41 bursts and one of 40 does not.
        /// </summary>
        bool Valid2Burst()
        {

            var distance = Vector2.Distance(pressInfo.curPressPos, pressInfo.initPressPos);
            if (Helper.LocalFighter.IsActiveFirearm && attackBgIn != null)
            {
                if (pressInfo.isPress
                    && distance > GameUtil.GetWorldRect(attackBgIn).size.x / 2.0f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first finger down starts a press, recording its pointer id; other fingers are
        /// ignored until release. Background and spot jump to the finger, while the target goes
        /// through the clamping setter, so Breath may pull the background back inside the limit
        /// area.
        /// </summary>
        void OnAttackBtnDown(PointerEventData ev)
        {
            if (pressInfo.isPress == false)
            {
                pressInfo.pointerId = ev.pointerId;
                pressInfo.isPress = true;
                pressInfo.pressTime = Time.time;
                pressInfo.initPressPos = ev.pressPosition;
                pressInfo.curPressPos = ev.pressPosition;
                attackTouchSpot.position = ev.position;
                targetAttackBgPos = ev.pressPosition;
                attackBg.position = ev.position;
			}
        }

        bool bPlayGrenadeAudio = false;
        /// <summary>
        /// Releases from a finger other than the pressing one are ignored. Firearms and melee fire
        /// only on a tap with zero drag, melee first turning to its face target, while any other
        /// weapon fires on every release; the press and pad are then reset.
        /// </summary>
        void OnAttackBtnUp(PointerEventData ev)
        {
            if (pressInfo.isPress && pressInfo.pointerId != ev.pointerId)
            {
                return;
            }
            Fighter fighter = Helper.LocalFighter;
            Vector2 done_dir = pressInfo.curPressPos - pressInfo.initPressPos;
            // When a facing change is in progress, the final drag direction is sent once more with
            // the flag cleared.
            if (fighter.WalkComp.bIsChangeFaceForward)
            {
                fighter.WalkComp.OnChangeFace2Server(false, GameUtil.AsVector3XZ(done_dir).ChangeForwardByCamera());
            }

            // Drags past the pad radius keep the temporary posture; shorter ones restore it.
            var touchLimited = done_dir.magnitude > touchMaxDistance;
            if (touchLimited == false)
            {
                fighter.ResumePostureStateTemp();
            }

            if (fighter.IsActiveFirearm)
            {
                if (Util.DoubleIsZero(done_dir.sqrMagnitude))
                {
                    FireSkill((UInt32)fighter.SkillComp.activeSkill.SkillID);
                }
            }
            else if (fighter.IsActiveMelee)
            {
                if (Util.DoubleIsZero(done_dir.sqrMagnitude))
                {
                    fighter.UpdateFaceTarget();
                    FireSkill((UInt32)fighter.SkillComp.activeSkill.SkillID);
                }
            }
            else
            {
                FireSkill((UInt32)fighter.SkillComp.activeSkill.SkillID);
            }

            ResetUI();
        }

        /// <summary>
        /// Returns the pad to rest: clears the aim target and grenade sound flag, moves background
        /// and spot to the stored anchored position, re-seeds the target from the background and
        /// ends the press, which sets leavePress. The indicator touch flag is cleared only when a
        /// local fighter exists.
        /// </summary>
        void ResetUI()
        {
            AimTarget = null;
            bPlayGrenadeAudio = false;
            attackBg.anchoredPosition = initAttackTouchBtnPos;
            attackTouchSpot.anchoredPosition = initAttackTouchBtnPos;
            targetAttackBgPos = attackBg.position;
            pressInfo.isPress = false;
            pressInfo.pointerId = 0;
            if (Helper.LocalFighter != null)
            {
                var indicatorcomp = Helper.LocalFighter.IndicatorComp;
                indicatorcomp.SkillTouch = false;
            }
        }

        /// <summary>
        /// Tracks the finger and lets the background trail it: once the finger is farther from the
        /// center than the radius plus touchFollowDistancePercent of the radius, the target is set
        /// that far back along the drag from the finger. Example: radius 100 and percent 0.5 give
        /// 150; a finger 200 right of the center puts the target 150 left of it, 50 right of the
        /// old center.
        /// </summary>
        void OnAttackBtnDrag(PointerEventData ev)
        {
            if (pressInfo.isPress && pressInfo.pointerId != ev.pointerId)
            {
                return;
            }

            if (Helper.LocalFighter == null)
                return;

            pressInfo.curPressPos = ev.position;
            var dir = ev.position - pressInfo.initPressPos;

            attackTouchSpot.position = ev.position;

            float tmp_dis = touchMaxDistance + GameUtil.GetWorldRect(attackBg).size.x / 2.0f * GlobalGameData.Inst.touchFollowDistancePercent;
            if (dir.magnitude > tmp_dis)
            {
                targetAttackBgPos = (-tmp_dis * (dir.normalized)) + ev.position;
            }
        }

        /// <summary>
        /// Fires a local fighter skill by id and returns true only when a fire message was sent.
        /// The reach in thousandths comes from an initialised indicator, or for hit skills from one
        /// of two projectile item ids scaling the collision reach; otherwise it stays -1.
        /// </summary>
        bool FireSkill(UInt32 skillID)
        {
            Fighter fighter = Helper.LocalFighter;
            if (fighter == null || fighter.SkillComp == null || fighter.dead)
                return false;
            var skill = fighter.SkillComp.GetSkill<CSkill>((Int32)skillID);
            Global.Log.Assert(null != skill, "FireSkill failed, can not get skill :{0}", skillID);
            if (null == skill)
            {
                return false;
            }
            CSkill.FailCode failCode = CSkill.FailCode.NONE;
            int indicator_distance = -1;
            var indicatorcomp = fighter.IndicatorComp;
            if (indicatorcomp.Indicator.Inited)
            {
                //distance
                indicator_distance = (int)(indicatorcomp.Indicator.Distance * 1000.0f);
            }
            else if (skill.Config.skillMainType == SkillMainType.Hit)
            {
                var used_equipt = fighter.EquiptComp.Get((int)EquiptType.EquiptType_Projectile);
                if (null != used_equipt && !used_equipt.Empty)
                {
                    if (used_equipt.item.Config.getUid().CompareTo("AIC00007") == 0)
                    {
                        indicator_distance = (int)(1.0f * skill.GetCollisionMaxDist() * 1000.0f);
                    }
                    else if (used_equipt.item.Config.getUid().CompareTo("AIC00008") == 0)
                    {
                        indicator_distance = (int)(0.01f * skill.GetCollisionMaxDist() * 1000.0f);
                    }
                }
            }
            if (skill.CanFireSkill(ref failCode))
            {
                fighter.WalkComp.SyncLocalFaceForward();
                // Spread is symmetric around the facing: with shootAngleRange 10, each random
                // offset falls between -5 and 5.
                float angle_range = fighter.shootAngleRange * 0.5f;
				// Machine rifles firing more than one shot per skill bundle one fire message per
				// shot, each with its own random offsets, into a single burst message.
				if (fighter.IsActiveMachineRifle && skill.Config.shootNum > 1)
				{
					//burst skill
					C2F_BurstSkill burst_skill = new C2F_BurstSkill();

					for (int i = 0; i < skill.Config.shootNum; i++)
					{
						// Each fire message carries two collision sets from two independently
						// drawn offsets, one in collisionInfos and one in cacheCollisionInfos.
						float r = UnityEngine.Random.Range(-angle_range, angle_range);
						float r2 = UnityEngine.Random.Range(-angle_range, angle_range);
						C2F_ChangeSkill msg_cs = new C2F_ChangeSkill();
						msg_cs.uSkillIntID = skillID;
						msg_cs.uSkillStatus = (uint)SkillStatus.ST_FIRE;
						//normal
						List<CollisionInfo> infos = skill.GetShootCollisionInfos(r);
						msg_cs.collisionInfos.AddRange(infos);
						//cache
						List<CollisionInfo> infos2 = skill.GetShootCollisionInfos(r2);
						msg_cs.cacheCollisionInfos.AddRange(infos2);
						//distance
						msg_cs.distance = indicator_distance;
						burst_skill.burstSkills.Add(msg_cs);
					}
					Main.Inst.NetWork.SendToFightServer(burst_skill);
				}
				else
				{
                    float r = UnityEngine.Random.Range(-angle_range, angle_range);
                    float r2 = UnityEngine.Random.Range(-angle_range, angle_range);
					            //change skill
					            C2F_ChangeSkill msg = new C2F_ChangeSkill();
					            msg.uSkillIntID = skillID;
					            msg.uSkillStatus = (uint)SkillStatus.ST_FIRE;
					            //normal
					            List<CollisionInfo> collisionInfos = skill.GetShootCollisionInfos(r);
					            msg.collisionInfos.AddRange(collisionInfos);
					            //cache
					            List<CollisionInfo> collisionInfos2 = skill.GetShootCollisionInfos(r2);
					            msg.cacheCollisionInfos.AddRange(collisionInfos2);
					            //distance
					            msg.distance = indicator_distance;
					            Main.Inst.NetWork.SendToFightServer(msg);
				}

                return true;
            }
            else
            {
                // Out of bullets: shot skills request a reload when CanReload allows and otherwise
                // show a tip, hit skills only show a tip. On cooldown only normal skills show a
                // tip; other codes do nothing.
                switch (failCode)
                {
                    case CSkill.FailCode.BULLET_OUT://子弹为0
                        if (skill.Config.skillMainType == SkillMainType.Shot)
                        {
                            if (skill.CanReload())
                            {
                                C2F_ChangeSkill skillmsg = new C2F_ChangeSkill();
                                skillmsg.uSkillIntID = skillID;
                                skillmsg.uSkillStatus = (uint)SkillStatus.ST_RELOAD;
                                Main.Inst.NetWork.SendToFightServer(skillmsg);
                            }
                            else
                            {
                                Helper.UIPrompt.SetTip("TSX00013");
                            }
                        }
                        else if (skill.Config.skillMainType == SkillMainType.Hit)
                        {
                            Helper.UIPrompt.SetTip("TSX00003");
                        }
                        break;
                    case CSkill.FailCode.CD_OUT://技能CD时
                        if (skill.Config.skillMainType == SkillMainType.Normal)
                        {
                            Helper.UIPrompt.SetTip("TSX00004");
                        }
                        break;
                    default:
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Fires the talent skill, except when it is the talent with the fixed uid and the
        /// fighter's hp is at or above max, in which case only a tip is shown.
        /// </summary>
        void OnTalentBtnPress(GameObject go)
        {
            var fighter = Helper.LocalFighter;
            var talentSkill = fighter.SkillComp.talentSkill;
            if (talentSkill == null)
                return;

            var uid = Decoder.getIntUid("JJN00003");
            var isSelfLifeRecovery = talentSkill.SkillID == uid;
            var isFullHp = (fighter.hp >= fighter.maxhp);
            if (isSelfLifeRecovery && isFullHp)
            {
                Helper.UIPrompt.SetTip("TSX00014");
                return;
            }

            FireSkill((UInt32)talentSkill.Config.getIntUid());
        }

        /// <summary>
        /// Fist look: the touch area and background are shown with only the fist image enabled and
        /// the touch spot hidden; OnSwitchAttackTypeUIChange moves to the ranged look.
        /// </summary>
        void ResetAttackUI()
        {
            attackTouchBtn.gameObject.SetActive(true);
            attackBg.gameObject.SetActive(true);
            attackTouchSpot.gameObject.SetActive(false);
            attackBgFistImage.enabled = true;
            attackBgImage.enabled = false;
            attackBgInImage.enabled = false;
        }
        /// <summary>
        /// Shows the talent button with the skill's icon when the local fighter has a talent skill,
        /// else hides it.
        /// </summary>
        void ResetTalentUI()
        {
            CSkill talentSkill = Helper.LocalFighter.SkillComp.talentSkill;
            if (talentSkill != null)
            {
                mTalentUI.sprite = ResUtility.LoadSkillIcon(talentSkill.Config.icon);
                if (!mTalentUI.gameObject.activeSelf)
                {
                    mTalentUI.gameObject.SetActive(true);
                }
            }
            else
            {
                if (mTalentUI.gameObject.activeSelf)
                {
                    mTalentUI.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// While the talent cannot fire, its remaining cooldown fills the bar as a share of skillCD
        /// and is shown as whole seconds above 3 and with one decimal up to 3; when it can fire,
        /// the bar empties, the text clears and the background hides. Example: 4500 of 10000 fills
        /// 0.45 and shows 4; 2340 shows 2.3.
        /// </summary>
        void UpdateTalentCDValue()
        {
            if (null == Helper.LocalFighter || null == Helper.LocalFighter.SkillComp)
            {
                return;
            }
            CSkill talentSkill = Helper.LocalFighter.SkillComp.talentSkill;
            if (null == talentSkill || null == talentSkill.Config)
            {
                return;
            }
            float remainCDTime = 0f;
            CSkill.FailCode code = CSkill.FailCode.NONE;
            if (!talentSkill.CanFireSkill(ref code))
            {
                remainCDTime = talentSkill.RemainCDTime;
            }
            mTalentCDBarUI.fillAmount = remainCDTime / talentSkill.Config.skillCD;
            remainCDTime /= 1000f;
            if (remainCDTime > 3f)
            {
                mTalentCDValueUI.text = ((int)remainCDTime).ToString();
            }
            else if (remainCDTime > 0f)
            {
                mTalentCDValueUI.text = remainCDTime.ToString("F1");
            }
            else
            {
                mTalentCDValueUI.text = string.Empty;
            }
            mTalentCDBackground.gameObject.SetActive(remainCDTime > 0f);
        }

        /// <summary>
        /// Only a real type change updates the pad: the three range weapon types switch to the ring
        /// look with inner circle and touch spot, while no item, an empty item, one without config,
        /// weapon type None and any other type fall back to the fist look.
        /// </summary>
        void OnSwitchAttackTypeUIChange(AttackType oldType, AttackType newType)
        {
            if (oldType == newType)
            {
                return;
            }
            try
            {
                Item active = Helper.LocalFighter.EquiptComp.activeItem;
                if (null == active || active.Empty || null == active.Config)
                {
                    attackBgFistImage.enabled = true;
                    attackBgImage.enabled = false;
                    attackBgInImage.enabled = false;
                    attackTouchSpot.gameObject.SetActive(false);
                    return;
                }
                WeaponType weapon = active.Config.weaponType;
                switch (weapon)
                {
                    case WeaponType.None:
                        attackBgFistImage.enabled = true;
                        attackBgImage.enabled = false;
                        attackBgInImage.enabled = false;
                        attackTouchSpot.gameObject.SetActive(false);
                        break;
                    case WeaponType.LongRange:
                    case WeaponType.MiddleRange:
                    case WeaponType.ShortRange:
                        attackBgFistImage.enabled = false;
                        attackBgImage.enabled = true;
                        attackBgInImage.enabled = true;
                        attackTouchSpot.gameObject.SetActive(true);
                        break;
                    default:
                        attackBgFistImage.enabled = true;
                        attackBgImage.enabled = false;
                        attackBgInImage.enabled = false;
                        attackTouchSpot.gameObject.SetActive(false);
                        break;
                }
            }
            catch (Exception e)
            {
                Global.Log.Exception(e);
            }
        }

        /// <summary>
        /// Mutable state of the one tracked attack press.
        /// </summary>
        public class PressInfo
        {
            bool _isPress;

            /// <summary>
            /// True only right after isPress goes from true to false; every assignment to isPress
            /// clears it first, so it lasts until the next assignment.
            /// </summary>
            public bool leavePress;

            public Vector2 initPressPos = Vector2.zero;
            public Vector2 curPressPos = Vector2.zero;
            public Vector2 lastUpdatePos = Vector2.zero;

            /// <summary>
            /// Minimum seconds between facing sends in UpdateChangeFace.
            /// </summary>
            public readonly float sendStep = 0.05f;//second
            public float pressTime;
            public float lastUpdateTime;
            /// <summary>
            /// Pointer id of the finger that owns the press; ResetUI sets it back to 0.
            /// </summary>
            public int pointerId;

            public bool isPress
            {
                get
                {
                    return _isPress;
                }
                set
                {
                    leavePress = false;
                    if (_isPress == value)
                    {
                        return;
                    }
                    _isPress = value;
                    leavePress = !value;
                }
            }
        }
    }
}
