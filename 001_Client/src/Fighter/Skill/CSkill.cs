/*
 * Client-side skill for a fighter. It caps usage by the owner's count properties and plays cast
 * animation, effect and sound as the base skill steps through fire, use, end, break and reload. It
 * hides the active equipment for some skills while they fire. Init must run first with a Fighter
 * owner: it builds the source info and subscribes to property changes, and DeInit removes that
 * subscription. Shooting and throwing skills work out their bullets locally, one raycast per
 * bullet, spreading extra bullets in a sector. The results are returned as CollisionInfo entries
 * tagged with this skill's source info.
 */
using System;
using UnityEngine;
using static Define;
using Cool.Share.Protocol;
using System.Collections.Generic;
using Cool.CoolMath;

namespace Cool
{
    public class CSkill : SkillBase
    {
        /// <summary>
        /// Set in Init by casting the logic owner. It is null when the owner is not a Fighter, and
        /// most members then skip their owner-dependent work.
        /// </summary>
        public Fighter Owner { get; private set; }

        /// <summary>
        /// Index of the next cast clip for MOVING skills with several clips. It advances modulo the
        /// clip count in OnFire and carries over between casts, so successive casts rotate through
        /// the clips.
        /// </summary>
        private int normalSkillCount = 0;

        public enum FailCode
        {
            BULLET_OUT,
            CD_OUT,
            NONE
        }

        /// <summary>
        /// Raised with SkillStatus.NONE and this SkillID when the property that scales
        /// MaxUsageCount changes, so listeners can re-read the cap.
        /// </summary>
        public DelegateWrapper<SkillBase.OnChangeSkill> OnMaxUsageCountChangeCallBack = new DelegateWrapper<SkillBase.OnChangeSkill>();
        /// <summary>
        /// Built in Init from the owner's source chain. CSkillComponent.AddSkill replaces it right
        /// after creating the skill.
        /// </summary>
        public CSourceInfo SrcInfo;

        /// <summary>
        /// The base count plus base times the matching count property, truncated to int. For
        /// example, base 10 with SHOOT_COUNT 0.25 gives 10 + (int)2.5 = 12. A base of 0 returns 0,
        /// which CanFireSkill treats as uncapped. Other main types, or a null Owner, get the base
        /// unchanged.
        /// </summary>
        public int MaxUsageCount
        {
            get
            {
                var rt = Config.baseUsageCount;
                if (rt == 0)
                {
                    return 0;
                }
                
                if (Owner != null)
                {
                    switch (Config.skillMainType)
                    {
                        case config.skill.SkillMainType.MELEE:
                            rt += (int)(rt * Owner.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.MELEE_COUNT));
                            break;
                        case config.skill.SkillMainType.THROW:
                            rt += (int)(rt * Owner.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.THROW_COUNT));
                            break;
                        case config.skill.SkillMainType.GUN:
                            rt += (int)(rt * Owner.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.SHOOT_COUNT));
                            break;
                    }
                }
                
                return rt;
            }
        }

        /// <summary>
        /// Returns the crouch cast clip while the owner is crouching and the stand clip otherwise.
        /// Returns null when the config has no animation parameters, which makes the bullet check
        /// in OnFire fall through to the else branch.
        /// </summary>
        private config.effect.AnimationConfig SkillAnimConfig
        {
            get
            {
                if(Config.skillAnimParam == null)
                {
                    return null;
                }
                if (Owner == null)
                {
                    return Config.skillAnimParam.castAnimStand;
                }
                else
                {
                    switch (Owner.fighterPostureState)
                    {
                        case PostureState.CROUND:
                            return Config.skillAnimParam.castAnimCrouch;
                        default:
                            return Config.skillAnimParam.castAnimStand;
                    }
                }
            }
        }


        public override void Init(config.skill.SkillConfig skillConfig, LogicGameObj owner)
        {
            base.Init(skillConfig, owner);
            Owner = owner as Fighter;
            // Returning here leaves SrcInfo null and no property subscription in place.
            if (Owner == null)
            {
                Global.Log.Error("CSkill's owner is null ! pls check !");
                return;
            }
            SrcInfo = new CSourceInfo(Owner.SrcInfo.next, E_ProtoSourceType.SKILL, Config.getIntUid());
            // Lets OnPropertyValueChange report cap changes. DeInit removes the same handler, so
            // the two calls must stay paired.
            Owner.GfxPropertyComp.OnValChange += OnPropertyValueChange;
        }

        public override void DeInit()
        {
            base.DeInit();
            if (Owner == null)
            {
                Global.Log.Error("CSkill's owner is null ! pls check !");
                return;
            }
            Owner.GfxPropertyComp.OnValChange -= OnPropertyValueChange;
        }


        protected override void OnFire()
        {
            base.OnFire();

            if (Owner != null && Owner.EquiptComp != null)
            {
                // Hides the active equipment for SPECIAL skills and one specific skill ID.
                // OnChangeStatus shows it again at fire end, fire can-end or switch end, under the
                // same condition.
                if (Config.skillMainType == config.skill.SkillMainType.SPECIAL || Config.getUid().CompareTo("JJN00003") == 0)
                {
                    Owner.EquiptComp.RenderActiveEquipt(false);
                }
            }
            
            // A crouching owner using a MOVING skill is stood up first. Melee changes the actor
            // state, while gun uses a temporary posture change.
            if (Owner != null && Owner.fighterPostureState == PostureState.CROUND &&
                Config.skillSubType == config.skill.SkillSubType.MOVING)
            {
                if (Config.skillMainType == config.skill.SkillMainType.MELEE)
                {
                    Owner.ChangeActorState(PostureState.STAND);
                }
                else if (Config.skillMainType == config.skill.SkillMainType.GUN)
                {
                    Owner.ChangePostureStateTemp(PostureState.STAND);
                }
                
            }

            if (Owner != null && Owner.ViewComp != null && Owner.AnimComp != null)
            {
                // With more than one clip, the clip at normalSkillCount is played and the index is
                // then advanced. With 3 clips, casts play 0, 1, 2, 0 and so on. Otherwise clip 0
                // is played.
                if (Config.skillSubType == config.skill.SkillSubType.MOVING && SkillAnimConfig != null && SkillAnimConfig.animationParams.Count > 1)
                {
                    
                    Owner.AnimComp.Play(SkillAnimConfig, normalSkillCount, 1);
                    normalSkillCount++;
                    normalSkillCount = normalSkillCount % SkillAnimConfig.animationParams.Count;
                }
                else
                {
                    Owner.AnimComp.Play(SkillAnimConfig, 0, 1);
                }
            }
        }

        protected override void OnUse()
        {
            base.OnUse();

            if (Config != null && Config.skillUseParticleInfo != null && Owner != null)
            {
                // The effect is placed at GetUseEffectPosition, faces the owner's forward
                // direction and is passed the owner.
                var pos = GetUseEffectPosition();
                Main.Inst.ClientWorld.EffectComp.CreateEffect(Config.skillUseParticleInfo.effectName, pos, Owner.FaceForward.ToUVector3(), Owner, true);
            }

            if (Config != null && Config.skillUseAudioConfig != null && Owner != null)
            {
                AudioManager.Instance.Play(Config.skillUseAudioConfig, Owner.ViewComp.gameObject, true);
            }
        }

        protected override void OnEnd()
        {
            base.OnEnd();

            if (Owner != null && Owner.ViewComp != null && Owner.AnimComp != null)
            {
                // When no queued clip follows, only the looping parts of the cast clips are
                // stopped, so a one-shot clip can finish.
                if (!Owner.AnimComp.PlayNext())
                {
                    StopSkillAnimation(true);
                }
            }
        }

        protected override void OnBreak()
        {
            // Read before base.OnBreak, so the check sees IsUsing as it was when the break came
            // in. The prompt shows only for the local player.
            if (Owner != null && Owner.IsSelf && IsUsing)
            {
                Helper.UIPrompt.SetTip("TSX00017");
            }

            base.OnBreak();

            if (Config != null && Config.skillAnimParam != null && Owner != null)
            {
                // A break stops the cast clips fully, not only their loops as OnEnd does.
                StopSkillAnimation();
            }
        }

        /// <summary>
        /// Only gun skills play the reload animation. Other types just run the base reload.
        /// </summary>
        protected override void OnReload()
        {
            base.OnReload();

            if (Owner != null && Config.skillMainType == config.skill.SkillMainType.GUN)
            {
                Owner.AnimComp.PlayReloadAnim();
            }
        }

        public override void OnChangeStatus(config.skill.SkillStatus status)
        {
            base.OnChangeStatus(status);
            switch(status)
            {
                case config.skill.SkillStatus.FIRE_END:
                case config.skill.SkillStatus.FIRE_CAN_END:
                case config.skill.SkillStatus.SWITCH_SKILL_END:
                    if (Owner != null && Owner.EquiptComp != null)
                    {
                        if (Config.skillMainType == config.skill.SkillMainType.SPECIAL || Config.getUid().CompareTo("JJN00003") == 0)
                        {
                            Owner.EquiptComp.RenderActiveEquipt(true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Forwards only the property that scales this skill's main type: MELEE_COUNT for melee,
        /// THROW_COUNT for throw, SHOOT_COUNT for gun. Changes to any other property, or skills of
        /// other types, raise nothing.
        /// </summary>
        private void OnPropertyValueChange(config.property.PropertyType propertyType, config.property.PropertyValueType propertyValueType, float deltaVal)
        {
            switch (Config.skillMainType)
            {
                case config.skill.SkillMainType.MELEE:
                    if (propertyType == config.property.PropertyType.MELEE_COUNT)
                    {
                        if (OnMaxUsageCountChangeCallBack.Handlers != null)
                        {
                            OnMaxUsageCountChangeCallBack.Handlers(config.skill.SkillStatus.NONE, SkillID);
                        }
                    }
                    break;
                case config.skill.SkillMainType.THROW:
                    if (propertyType == config.property.PropertyType.THROW_COUNT)
                    {
                        if (OnMaxUsageCountChangeCallBack.Handlers != null)
                        {
                            OnMaxUsageCountChangeCallBack.Handlers(config.skill.SkillStatus.NONE, SkillID);
                        }
                    }
                    break;
                case config.skill.SkillMainType.GUN:
                    if (propertyType == config.property.PropertyType.SHOOT_COUNT)
                    {
                        if (OnMaxUsageCountChangeCallBack.Handlers != null)
                        {
                            OnMaxUsageCountChangeCallBack.Handlers(config.skill.SkillStatus.NONE, SkillID);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Stops both the crouch and the stand cast clips whatever the current posture is.
        /// bOnlyStopLoop is passed through unchanged to both calls.
        /// </summary>
        private void StopSkillAnimation(bool bOnlyStopLoop = false)
        {
            if (Owner == null || Owner.ViewComp == null || Owner.AnimComp == null || Config.skillAnimParam == null)
                return;

            Owner.AnimComp.Stop(Config.skillAnimParam.castAnimCrouch, bOnlyStopLoop);
            Owner.AnimComp.Stop(Config.skillAnimParam.castAnimStand, bOnlyStopLoop);
        }

        /// <summary>
        /// MOVING skills skip the in-use and cooldown checks. Other skills fail while in use (ret
        /// left unchanged) or while cooling down (CD_OUT). Any skill then fails with BULLET_OUT
        /// when its count is 0 and its cap is above 0. Because ret is written only on some
        /// failures, callers must start it with a value, as CanPickItem does with NONE.
        /// </summary>
        public bool CanFireSkill(ref FailCode ret)
        {
            if(Config.skillSubType == config.skill.SkillSubType.MOVING)
            {
             

            }
            else if (IsUsing)
            {
                return false;
            }
            else if (RemainCDTime > 0)
            {
                ret = FailCode.CD_OUT;
                return false;
            }

            if (UsageCount == 0 && MaxUsageCount > 0)
            {
                ret = FailCode.BULLET_OUT;
                return false;
            }

            return true;
        }
        /// <summary>
        /// True only when the count is below the cap, the skill has a supply item (ID not -1) and
        /// the owner holds at least one of that item.
        /// </summary>
        public bool CanReload()
        {
            if(UsageCount < MaxUsageCount)
            {
                int itemID = GetSupplyItemIntID();
                if (itemID != -1  && Owner != null)
                {
                    int c = Owner.InventoryComp.GetItemCount(itemID);
                    if (c > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the maximum move distance of the collision config on the first function parameter.
        /// The assert expects both the config and that parameter to exist.
        /// </summary>
        public float GetCollisionMaxDist()
        {
            Global.Log.Assert(Config != null && Config.skillFunctionParams[0] != null);
            var collisionSetConfig = Config.skillFunctionParams[0].functionConfig.collisionSetConfig;
            var collisionConfig = collisionSetConfig.collisionConfig;

            return collisionConfig.maxMoveDistance;
        }

        /// <summary>
        /// Returns an empty list for skills that are neither gun-shooting nor throw. A throw yields
        /// one entry from Helper.GetInfo with no raycast. For the rest, num copies of one muzzle
        /// location are spread, or the first is turned by adjustDeg, and each copy is raycast into
        /// its own entry.
        /// </summary>
        public List<CollisionInfo> GetShootCollisionInfos(float adjustDeg)
        {
            var collisionInfos = new List<CollisionInfo>();
            if (!IsShootGunSkill && Config.skillMainType != config.skill.SkillMainType.THROW)
                return collisionInfos;

            var collisionSetConfig = Config.skillFunctionParams[0].functionConfig.collisionSetConfig;

            var collisionConfig = collisionSetConfig.collisionConfig;

            var num = collisionSetConfig.count;


            CoolMath.Vector3 initPos = Owner.WalkComp.Position.ToCoolMathVector3();

            // Uses FaceForward once the local facing has arrived, otherwise LocalFaceForward.
            var initForwardCool = Owner.WalkComp.IsArriveLocalFaceForward ? Owner.WalkComp.FaceForward.ToCoolMathVector3() : Owner.WalkComp.LocalFaceForward.ToCoolMathVector3();

            var initUp = UnityEngine.Vector3.zero.ToCoolMathVector3();
            if (Config.skillMainType == config.skill.SkillMainType.THROW)
            {
                CollisionInfo info = new CollisionInfo();
                Cool.Share.Protocol.CoolVector3 position = new Cool.Share.Protocol.CoolVector3();
                LocationTrans messageInfo = new LocationTrans();
                Helper.GetInfo(Owner, messageInfo, collisionConfig.confirmPosDir, Owner.WalkComp.Position, Owner.WalkComp.FaceEulerAngles, UnityEngine.Vector3.zero);
                info.dir = ShareTypeExtension.ToCoolVector3(messageInfo.dir);
                info.pos = ShareTypeExtension.ToCoolVector3(messageInfo.pos);
                info.psInfo = SrcInfo.next;
                collisionInfos.Add(info);
                return collisionInfos;
            }

            //子弹初始位置和朝向
            LocationTrans[] allLocationsInfo = new LocationTrans[num];

            allLocationsInfo[0] = LocationTrans.GetLocationInfo(collisionConfig.confirmPosDir, initPos, initForwardCool, initUp);

            for (int i = 1; i < num; i++)
            {
                // Deep copies let each bullet be turned and offset on its own without changing the
                // shared first location.
                allLocationsInfo[i] = GameUtil.DeepCopy(allLocationsInfo[0]) as LocationTrans;
            }

            switch (collisionSetConfig.type)
            {
                case config.collision.CollisionSetType.NORMAL:
                    if (num > 1)
                    {
                        // typeParams[0] is passed as the height of the random vertical offset.
                        ChangeToSectorBarrage(allLocationsInfo, collisionSetConfig.typeParams[0]);
                    }
                    break;

                default:

                    UnityEngine.Vector3 initForwardEuler = GameUtil.DirVectorToEulerAngles(allLocationsInfo[0].dir.ToUVector3());

                    // Only element 0 is turned. For example, yaw 90 with adjustDeg 5 becomes 95.
                    // Any other copies keep the original direction.
                    initForwardEuler.y += adjustDeg;
                    allLocationsInfo[0].dir = GameUtil.EulerAnglesToDirVector(initForwardEuler).ToCoolMathVector3();
                    break;
            }

            foreach (LocationTrans locationInfo in allLocationsInfo)
            {
                var collisionInfo = GetOneBulletShootTarget(locationInfo.pos.ToUVector3(), locationInfo.dir.ToUVector3(), collisionConfig);
                collisionInfos.Add(collisionInfo);
            }

            return collisionInfos;
        }

        /// <summary>
        /// Casts a ray up to maxMoveDistance against the BlockEnv and ClientPlayer layers and takes
        /// the nearest acceptable hit. A collider with no ObjInfo always stops the bullet. A BLOCK
        /// stops it only while the shooter crouches. A player stops it when alive, not the shooter,
        /// and not crouching under a short wall.
        /// </summary>
        private CollisionInfo GetOneBulletShootTarget(UnityEngine.Vector3 initPos, UnityEngine.Vector3 initDir, config.collision.CollisionConfig collisionConfig)
        {
            CollisionInfo collisionInfo = new CollisionInfo();
            int layerMask = LayerMask.GetMask("BlockEnv", "ClientPlayer");
            bool isHit = false;
            RaycastHit hit = new RaycastHit();
            var allHit = Physics.RaycastAll(initPos, initDir, collisionConfig.maxMoveDistance, layerMask);
            if (allHit != null)
            {
                // RaycastAll does not order its hits, so they are sorted by ascending distance to
                // make the first accepted hit the nearest.
                Array.Sort(allHit, (a, b) =>
                {
                    if (a.distance < b.distance)
                    {
                        return -1;
                    }
                    else if (a.distance > b.distance)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });

                foreach (var oneHit in allHit)
                {
                    var objInfo = oneHit.collider.GetComponentInParent<ObjInfo>();
                    if (objInfo == null)
                    {
                        hit = oneHit;
                        isHit = true;
                        break;
                    } else
                    {
                        bool colliderGood = false;
                        if (objInfo.objType == Define.ObjType.BLOCK)
                        {
                            if(Owner.fighterPostureState == PostureState.CROUND)
                            {
                                colliderGood = true;
                            }
                        }

                        if (objInfo.objType == Define.ObjType.Player)
                        {
                            var fighter = objInfo.obj as Fighter;
                            if (!fighter.dead)
                            {
                                if(!(fighter.fighterPostureState == PostureState.CROUND &&
                                    Main.Inst.ClientWorld.BlackFog.IsPlayerUnderShortWall(fighter)))
                                {
                                    if(Owner.ObjID != fighter.ObjID)
                                    {
                                        colliderGood = true;
                                    }
                                }
                            }
                        }

                        if (colliderGood)
                        {
                            hit = oneHit;
                            isHit = true;
                            break;
                        }
                    }
                }
            }

            if (isHit)
            {
                var objInfo = hit.collider.GetComponentInParent<ObjInfo>();

                // Player hits also record the target's PlayerUID and the hit point's offset from
                // the target's position.
                if(objInfo != null && objInfo.objType == ObjType.Player)
                {
                    var fighter = objInfo.obj as Fighter;
                    collisionInfo.uTargetID = fighter.PlayerUID;
                    var offset = hit.point - fighter.WalkComp.Position;
                    collisionInfo.hitPosOffsetWithTarget = ProtoMsgHelper.NewCoolVector3(offset.x, offset.y, offset.z);
                }
                collisionInfo.hitPos = ProtoMsgHelper.NewCoolVector3(hit.point.x, hit.point.y, hit.point.z);
                collisionInfo.dist = hit.distance;
            }

            // Origin, normalized direction, status and source are filled for every bullet. A miss
            // leaves hitPos and dist unset, with isHit false.
            collisionInfo.pos = ProtoMsgHelper.NewCoolVector3(initPos.x, initPos.y, initPos.z);
            collisionInfo.dir = ProtoMsgHelper.NewCoolVector3(initDir.normalized.x, initDir.normalized.y, initDir.normalized.z);
            collisionInfo.eStatus = E_CollisionInfo.COMMON;
            collisionInfo.isHit = isHit;
            collisionInfo.psInfo = SrcInfo.next;

            return collisionInfo;
        }

        /// <summary>
        /// Element 0 keeps its direction. Element 1 is turned by minus half the shoot angle range
        /// and element 2 by plus half. The rest get a random yaw in between. For example, a range
        /// of 30 with 4 bullets gives 0, -15, +15 and a random value in [-15, 15]. Elements from 1
        /// on also get a random height shift within plus or minus height/2.
        /// </summary>
        private void ChangeToSectorBarrage(LocationTrans[] aLocationInfos, float height)
        {
            float hAngleRange = Owner.shootAngleRange;
            float oneDirection = hAngleRange / 2;
            float oneMove = height / 2;

            UnityEngine.Vector3 rawForward = GameUtil.DirVectorToEulerAngles(aLocationInfos[1].dir.ToUVector3());

            UnityEngine.Vector3 newForward = rawForward + new UnityEngine.Vector3(0, -oneDirection, 0);
            aLocationInfos[1].dir = GameUtil.EulerAnglesToDirVector(newForward).ToCoolMathVector3();
            aLocationInfos[1].pos.y += UnityEngine.Random.Range(-oneMove, oneMove);

            if (aLocationInfos.Length > 2)
            {
                UnityEngine.Vector3 newForward1 = rawForward + new UnityEngine.Vector3(0, oneDirection, 0);
                aLocationInfos[2].dir = GameUtil.EulerAnglesToDirVector(newForward1).ToCoolMathVector3();
                aLocationInfos[2].pos.y += UnityEngine.Random.Range(-oneMove, oneMove);
            }

            for (int i = 3; i < aLocationInfos.Length; i++)
            {
                float randDir = UnityEngine.Random.Range(-oneDirection, oneDirection);

                UnityEngine.Vector3 newForward2 = rawForward + new UnityEngine.Vector3(0, randDir, 0);

                aLocationInfos[i].dir = GameUtil.EulerAnglesToDirVector(newForward2).ToCoolMathVector3();
                aLocationInfos[i].pos.y += UnityEngine.Random.Range(-oneMove, oneMove);
            }
        }

        /// <summary>
        /// Falls back to a fixed local offset when the skill is not a gun shot, lacks a collision
        /// config, or the computed location is invalid. Otherwise it returns the muzzle position
        /// from confirmPosDir, using FaceForward only.
        /// </summary>
        public UnityEngine.Vector3 GetShootPosition()
        {
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(0.05f, 1.5f, 0.55f);
            if (Config != null && IsShootGunSkill &&
                Config.skillFunctionParams.Count > 0 && Config.skillFunctionParams[0].functionConfig != null)
            {
                var collisionSetConfig = Config.skillFunctionParams[0].functionConfig.collisionSetConfig;

                if (collisionSetConfig == null)
                {
                    return pos;
                }

                var collisionConfig = collisionSetConfig.collisionConfig;
                CoolMath.Vector3 initPos = Owner.WalkComp.Position.ToCoolMathVector3();
                CoolMath.Vector3 initForward = Owner.WalkComp.FaceForward.ToCoolMathVector3();
                CoolMath.Vector3 initUp = UnityEngine.Vector3.zero.ToCoolMathVector3();
                var locationInfo = LocationTrans.GetLocationInfo(collisionConfig.confirmPosDir, initPos, initForward, initUp);
                return locationInfo.valid ? locationInfo.pos.ToUVector3() : pos;
            }

            return pos;
        }

        /// <summary>
        /// Uses the particle's configured relative position, or the same fixed default as
        /// GetShootPosition.
        /// </summary>
        public UnityEngine.Vector3 GetUseEffectPosition()
        {
            UnityEngine.Vector3 relativePos = new UnityEngine.Vector3(0.05f, 1.5f, 0.55f);
            if (Config != null && Config.skillUseParticleInfo != null && Owner != null)
            {
                var configPos = Config.skillUseParticleInfo.relativeEntityPos;
                relativePos = new UnityEngine.Vector3(configPos.x, configPos.y, configPos.z);
                
            }
            var worldTrans = Owner.ViewComp.gameObject.transform;
            // TransformVector applies the view's rotation and scale. Dividing by the x scale
            // removes uniform scale, so at scale 2 the offset is doubled and then halved, leaving
            // only rotation. The result is added to the logic position.
            return Owner.Position.ToUVector3() + (worldTrans.TransformVector(relativePos) / worldTrans.localScale.x);
        }
        
    }
}
