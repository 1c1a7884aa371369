/*
 * Builds and drives one combatant on the client. The constructor attaches a fixed set of
 * components, with an indicator and a data profiler added only when IsSelf is true. OnLoad (from
 * init data) or OnLoadForAppear (from appear data) then fills identity, transform, posture and
 * config, and builds the Unity view object through InitGameObject. Derived properties read the
 * active equipment and active skill to pick an animation state and weapon flags. The target
 * searches collect living fighters in a sphere around the server position and keep the nearest
 * one, or the one at the smallest angle. Breath counts down temporary posture changes, and
 * ChangeActorState reports posture changes to the fight server only for the local fighter.
 */
using static Define;
using System;
using System.Collections.Generic;
using config;
using config.actor;
using config.item;
using System.Diagnostics;
using UnityEngine;

namespace Cool
{
    public class Fighter : CLogicGameObj
    {
        private config.player.PlayerConfig _Config;
        public FighterWalkComp WalkComp { get; private set; }
        public LogicGameObjViewComp ViewComp { get; private set; }
        public CBuffComponent BuffComp { get; private set; }
        public CSkillComponent SkillComp { get; private set; }
        public CSourceInfo SrcInfo;
        public CObjStateComponent StateComp { get; private set; }
        public EquiptComp EquiptComp { get; private set; }
        public InventoryComp InventoryComp { get; private set; }
        public OpenContainerComponent OpenContainerComp{ get; private set; }
        public GfxPropertyComp GfxPropertyComp{ get; private set; }
        public IndicatorComp IndicatorComp{ get; private set; }
        public CFighterLifeComp LifeComp{ get; private set; }
        public CFighterOcclusionComponent OcclusionComp{ get; private set; }
        public CFighterVisionComponent VisionComp{ get; private set; }
        public CMaterialComp MaterialComp{ get; private set; }
        public AnimPlayComponent AnimComp{ get; private set; }
        public HUDComp HUDComp { get; private set; }
        public uint TargetObjID;//自动寻路目标ObjID

        /// <summary>
        /// Zero means no face target. The FaceTargetObjID setter keeps FaceTarget in step with this
        /// ID.
        /// </summary>
        private uint _FaceTargetObjID = 0;
        private Cool.Share.Protocol.PostureState _fighterPostureState = Cool.Share.Protocol.PostureState.Stand;

        public Fighter(bool bIsSelf)
            : base(Cool.Share.Define.OBJ_TYPE.FIGHTER)
        {
            this.IsSelf = bIsSelf;

            WalkComp = AddComp<FighterWalkComp>(new FighterWalkComp(), true);
            ViewComp = AddComp<LogicGameObjViewComp>(new LogicGameObjViewComp(), false);
            BuffComp = AddComp<CBuffComponent>(new CBuffComponent());
            SkillComp = AddComp<CSkillComponent>(new CSkillComponent());
            StateComp = AddComp<CObjStateComponent>(new CObjStateComponent());
            InventoryComp = AddComp<InventoryComp>(new InventoryComp(), false);
            EquiptComp = AddComp<EquiptComp>(new EquiptComp(), false);
            OpenContainerComp = AddComp<OpenContainerComponent>(new OpenContainerComponent(), true);
            GfxPropertyComp = AddComp<GfxPropertyComp>(new GfxPropertyComp(), false);
            HUDComp = AddComp<HUDComp>(new HUDComp(), true);
            LifeComp = AddComp<CFighterLifeComp>(new CFighterLifeComp(), false);
            VisionComp = AddComp<CFighterVisionComponent>(new CFighterVisionComponent(), true);
            MaterialComp = AddComp<CFighterMaterialComp>(new CFighterMaterialComp(), false);
            OcclusionComp = AddComp<CFighterOcclusionComponent>(new CFighterOcclusionComponent());
            // IndicatorComp stays null on fighters that are not the local one, so callers must
            // check IsSelf or test it for null.
            if (IsSelf)
            {
                IndicatorComp = AddComp<IndicatorComp>(new IndicatorComp());
                AddComp<ClientDataProfiler>(new ClientDataProfiler(), false);
            }
            

        }

        public config.player.PlayerConfig Config { get { return _Config; } set { _Config = value; } }
        public uint FaceTargetObjID
        {
            get
            {
                return _FaceTargetObjID;
            }
            set
            {
                // The setter acts only when the ID really changes. A nonzero ID is resolved
                // through Scene.GetGameObj<Fighter>, so Scene must be set by then. Zero clears
                // FaceTarget.
                if (_FaceTargetObjID != value)
                {
                    _FaceTargetObjID = value;
                    if (value == 0)
                        FaceTarget = null;
                    else
                        FaceTarget = this.Scene.GetGameObj<Fighter>(value);
                }
            }
        }
        public Fighter FaceTarget { get; private set; }
        public bool dead { get { return _dead; } set { _dead = value; } }
        bool _dead = false;
        public ulong PlayerUID { get; private set; }
        /// <summary>
        /// Seconds since a temporary posture was applied. Breath advances it and compares it with
        /// GlobalGameData.Inst.ChangePostureStateTempTime.
        /// </summary>
        float _fSetPostureStateTempTime = 0;
        /// <summary>
        /// True while a temporary posture is active and waiting to be reverted.
        /// </summary>
        bool _bSetPostureStateTemp = false;
        /// <summary>
        /// The posture to restore when the temporary one ends.
        /// </summary>
        Cool.Share.Protocol.PostureState _PostureStateTemp = Cool.Share.Protocol.PostureState.Stand;
        /// <summary>
        /// Maps the active slot and weapon type to an animation state. In the Hand slot, Melee_Long
        /// gives State_CoolWeapon_Long and any other type gives State_CoolWeapon. In the Weapon
        /// slot, shotgun gives State_ShotGun and everything else gives State_Gun. No item, no
        /// config, or any other slot falls back to State_Fist.
        /// </summary>
        public FighterAnimStateType activeAnimState
        {
            get
            {
                Item activeEquiptItem = this.EquiptComp.activeItem;
                switch (this.EquiptComp.activeWeaponType)
                {
                    case EquiptType.Hand:
                        {
                            if (activeEquiptItem == null || activeEquiptItem.Config == null)
                                return FighterAnimStateType.State_Fist;
                            switch (activeEquiptItem.Config.weaponType)
                            {
                                case WeaponType.Melee_Long:
                                    return FighterAnimStateType.State_CoolWeapon_Long;
                                default:
                                    return FighterAnimStateType.State_CoolWeapon;
                            }
                        }
                    case EquiptType.Weapon:
                        {
                            if (activeEquiptItem == null || activeEquiptItem.Config == null)
                                return FighterAnimStateType.State_Fist;
                            switch (activeEquiptItem.Config.weaponType)
                            {
                                case WeaponType.shotgun:
                                    return FighterAnimStateType.State_ShotGun;
                                case WeaponType.AssaultRifle:
                                // AssaultRifle and MachineRifle share the default branch, so every
                                // non-shotgun firearm plays State_Gun.
                                case WeaponType.MachineRifle:
                                default:
                                    return FighterAnimStateType.State_Gun;
                            }
                        }
                    default:
                        return FighterAnimStateType.State_Fist;
                }
            }
        }
        public Share.Protocol.PostureState fighterPostureState { get { return _fighterPostureState; } set { _fighterPostureState = value; } }

        /// <summary>
        /// Gives 0 when there is no equipment component or no active item.
        /// </summary>
        public float shootAngleRange { get { return (this.EquiptComp != null && this.EquiptComp.activeItem != null ? this.EquiptComp.activeItem.Config.shootAngleRange : 0f); } }
        public bool IsActiveShotgun { get { return this.EquiptComp != null && this.EquiptComp.activeItem != null ? this.EquiptComp.activeItem.Config.weaponType == WeaponType.shotgun : false; } }
        public bool IsActiveAssaultRifle { get { return this.EquiptComp != null && this.EquiptComp.activeItem != null ? this.EquiptComp.activeItem.Config.weaponType == WeaponType.AssaultRifle : false; } }
        public bool IsActiveMachineRifle { get { return this.EquiptComp != null && this.EquiptComp.activeItem != null ? this.EquiptComp.activeItem.Config.weaponType == WeaponType.MachineRifle : false; } }
        /// <summary>
        /// The melee, firearm and grenade flags come from the active skill's main type. The shotgun
        /// and rifle flags above come from the equipped item instead.
        /// </summary>
        public bool IsActiveMelee { get { return this.SkillComp != null && SkillComp.activeSkill != null ? this.SkillComp.activeSkill.Config.skillMainType == config.skill.SkillMainType.acttive_melee : false; } }
        public bool IsActiveFirearm { get { return this.SkillComp != null && this.SkillComp.activeSkill != null ? this.SkillComp.activeSkill.Config.skillMainType == config.skill.SkillMainType.acttive_Fire : false; } }

        public bool IsActiveGrenade { get { return this.SkillComp != null && this.SkillComp.activeSkill != null ? this.SkillComp.activeSkill.Config.skillMainType == config.skill.SkillMainType.acttive_Generade : false; } }

        public bool IsSelf { get; set; }

        public FightScene FightScene
        {
            get
            {
                // This is a direct cast, so it throws InvalidCastException when Scene is not a
                // FightScene, rather than returning null.
                return (FightScene)this.Scene;
            }
        }

        /// <summary>
        /// Health is the current value of the strength property, and maxhp below is maxstrength.
        /// </summary>
        public float hp { get { return this.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.strength); } }

        public float maxhp { get { return this.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.maxstrength); } }

        /// <summary>
        /// Reads World, PlayerUID and Config, so one of the load methods must have run first. A
        /// null Config throws here, before base.OnEnterScene.
        /// </summary>
        public override void OnEnterScene(AbstractScene scene)
        {
            Cool.Share.Protocol.ProtoSourceInfo srcInfo = new Cool.Share.Protocol.ProtoSourceInfo();
            srcInfo.uWorldID = this.World.ObjID;
            srcInfo.RoleUID = this.PlayerUID;
            srcInfo.configUID = this.Config.getIntUid();
            SrcInfo = new CSourceInfo(srcInfo, Cool.Share.Protocol.E_ProtoSourceType.role, this.Config.getIntUid());
            base.OnEnterScene(scene);

        }
        /// <summary>
        /// Order matters. Identity and transform come first, then Config is looked up, then
        /// InitGameObject uses Config to spawn the view. LocalFaceForward copies FaceForward only
        /// after FaceForward has been assigned.
        /// </summary>
        public void OnLoad(Cool.Share.Protocol.F2C_InitFighterData dbData)
        {
            PlayerUID = dbData.baseData.uPlayerUID;
            ObjID = dbData.baseData.uPlayerObjID;
            //客戶端的位置,按傳過來的資料設置
            Position = dbData.baseData.pos.ToVector3();

            Forward = dbData.baseData.forward.ToVector3();
            FaceForward = dbData.baseData.faceForward.ToVector3();
            WalkComp.LocalFaceForward = this.FaceForward.ToUVector3();

            //动作状态
            fighterPostureState = dbData.baseData.postureState;

            Config = config.TableConfigs.getConfById<config.player.PlayerConfig>(dbData.baseData.nPlayerTblDataID);
            Global.Log.Debug("Fighter OnLoad , PlayerUID:{0}, nPlayerTblDataID:{1}", PlayerUID, dbData.baseData.nPlayerTblDataID);
            // The null case is only logged. InitGameObject reads Config.clientPlayerPrefabPath
            // right away, so loading cannot go on without a valid config.
            if (this.Config == null)
                Global.Log.Error("Fighter config is null :{0}", dbData.baseData.nPlayerTblDataID);
            InitGameObject();

            //毒雾
            this.GetWorld<ClientWorld>().SmokeScreenEffect.isOn = dbData.baseData.bIsOutOfBlue;

            // Listeners get the raw init message after the view object and its components exist.
            FireMsg(this, "OnLoad", dbData);
        }

        /// <summary>
        /// Mirrors OnLoad but reads the flat appear message. It leaves the world's smoke screen
        /// effect alone and fires "OnLoadForAppear" instead.
        /// </summary>
        public void OnLoadForAppear(Cool.Share.Protocol.F2C_FighterAppear dbData)
        {
            PlayerUID = dbData.uPlayerUID;
            ObjID = dbData.uPlayerObjID;
            //客戶端的位置,按傳過來的資料設置
            Position = dbData.pos.ToVector3();

            Forward = dbData.forward.ToVector3();
            FaceForward = dbData.faceForward.ToVector3();
            WalkComp.LocalFaceForward = this.FaceForward.ToUVector3();

            //动作状态
            fighterPostureState = dbData.postureState;
            Config = config.TableConfigs.getConfById<config.player.PlayerConfig>(dbData.nPlayerTblDataID);
            if (this.Config == null)
                Global.Log.Error("Fighter config is null :{0}", dbData.nPlayerTblDataID);
            InitGameObject();


            FireMsg(this, "OnLoadForAppear", dbData);
        }

        /// <summary>
        /// The prefab path serves as both pool keys. The pooled object is assigned to ViewComp
        /// before any AddMonoComponent call, because that helper asserts the view object exists. An
        /// ObjInfo pointing back at this fighter is added, then the animation component, a capsule
        /// collider and a kinematic Rigidbody.
        /// </summary>
        void InitGameObject()
        {
            GameObject playerObj = PoolManager.Instance().GetResObj(Config.clientPlayerPrefabPath, Config.clientPlayerPrefabPath, PoolManager.eRES_TYPE.RES_ACTOR) as GameObject;
            playerObj.name = "other player";
            if (IsSelf)
                playerObj.name = "local player";
            ViewComp.gameObject = playerObj;
            playerObj.ChangeTagsRecursively("Player");
            playerObj.ChangeLayersRecursively("ClientPlayer");


            //为actor加上ObjInfo信息

            ObjInfo objInfo = this.AddMonoComponent<ObjInfo>();
            objInfo.obj = this;
            objInfo.objType = ObjType.Player;


            AnimComp = AddMonoComponent<AnimPlayComponent>();
            AnimComp.InitConfig(this);

            var collider = AddMonoComponent<CapsuleCollider>();
            collider.radius = Config.initColliderRadius;
            collider.height = Config.initColliderHeight;
            // The center is placed at half height so the capsule's base sits at the object's
            // origin. For example, height 2 gives center (0,1,0) and a span from 0 to 2.
            collider.center = Vector3.up * (Config.initColliderHeight / 2);

            //Rigidbody
            var rd = AddMonoComponent<Rigidbody>();
            // A kinematic Rigidbody without gravity lets the collider take part in Unity physics
            // events while code keeps moving the transform.
            rd.isKinematic = true;
            rd.useGravity = false;

        }
        public void AfterLoad()
        {
            this.FireMsg(this, "AfterLoad");
        }

        /// <summary>
        /// The temporary posture timer advances only while WalkComp.bIsChangeFaceForward is false.
        /// It is checked before it is incremented. With a 1.5 s limit and 500 ms ticks, the time
        /// reads 0, 0.5, 1.0 and 1.5 at the check, so the revert happens on the fourth tick. The
        /// face target is then dropped once it is farther away than the active skill's Range. This
        /// clearing sends nothing to the server.
        /// </summary>
        public override void Breath(int nElapse)
        {
            base.Breath(nElapse);

            if (!WalkComp.bIsChangeFaceForward && _bSetPostureStateTemp)
            {
                if (_fSetPostureStateTempTime >= GlobalGameData.Inst.ChangePostureStateTempTime)
                {
                    ResumePostureStateTemp();
                }
                _fSetPostureStateTempTime += nElapse / 1000f;
            }

            if (FaceTarget != null)
            {
                var dis = FaceTarget.Position.Distance(this.Position);
                if (dis > this.SkillComp.activeSkill.Range)
                {
                    FaceTargetObjID = 0;
                }
            }
        }

        /// <summary>
        /// Only an active melee skill searches for a target; otherwise the face target is cleared.
        /// C2F_FighterFaceTarget is sent only when the ID differs from the one held before the
        /// call. Both clearing and switching are reported. The return value is the found fighter,
        /// or null.
        /// </summary>
        public Fighter UpdateFaceTarget()
        {
            Fighter fighter = null;
            if (this.IsActiveMelee)
                fighter = GetFaceTarget();

            uint oldFaceTarget = FaceTargetObjID;

            if (fighter != null)
                FaceTargetObjID = fighter.ObjID;
            else
                FaceTargetObjID = 0;


            if (_FaceTargetObjID != oldFaceTarget)
            {
                var protoSend = new Share.Protocol.C2F_FighterFaceTarget();
                protoSend.uFaceTargetID = _FaceTargetObjID;
                Main.Inst.NetWork.SendToFightServer(protoSend);
            }
            return fighter;
        }
        /// <summary>
        /// Adds a Unity component to the view object, so it is only usable once InitGameObject has
        /// set ViewComp.gameObject.
        /// </summary>
        T AddMonoComponent<T>() where T : Component
        {
            Global.Log.Assert(ViewComp != null && ViewComp.gameObject != null, "AddMonoComponent failed, ViewComp == null || go == null");
            return ViewComp.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Collects living fighters within skill.Config.range of WalkComp.ServerPosition. The
        /// filter excludes Helper.LocalFighter rather than this. The nearest candidate by squared
        /// distance wins, and maxDis holds the smallest value seen so far. Ties keep the earlier
        /// entry: squared distances 9, 4, 4 pick the second.
        /// </summary>
        public Fighter GetTargetInSkillRange()
        {
            var skill = SkillComp.activeSkill;
            if (SkillComp == null || skill == null)
                return null;
            var fightScene = this.Scene as FightScene;
            Global.Log.Assert(fightScene != null, "Fighter GetTargetInSkillRange() failed , fightScene == null");
            List<Fighter> attackLst = new List<Fighter>();
            var r = WalkComp.ServerPosition;
            fightScene.GetCollectBySphere(r,
                skill.Config.range, attackLst,
                entity => entity.eObjType == Share.Define.OBJ_TYPE.FIGHTER
                && !entity.dead
                 && !(entity.ObjID == Helper.LocalFighter.ObjID));
            Fighter targetInRange = null;
            float maxDis = -1;
            foreach (var atkd in attackLst)
            {
                if (atkd == null || atkd.dead)
                    continue;
                var dis = GameUtil.DistanceSquare(r, atkd.WalkComp.ServerPosition);
                if (targetInRange == null)
                    targetInRange = atkd;

                if (maxDis < 0)
                    maxDis = dis;
                if (dis < maxDis)
                {
                    maxDis = dis;
                    targetInRange = atkd;
                }
            }
            return targetInRange;
        }

        /// <summary>
        /// The search cone's full angle depends on distance. Up to BurstDistanceSearchMin it is
        /// BurstAngleSearchMax. Beyond that it follows a straight line that reaches
        /// shootAngleSearchAfterTouch at the skill range. If both angles are equal, that constant
        /// is returned. With no usable item, 10 is returned.
        /// </summary>
        public float GetSearchRealAngle(float distance)
        {
            Item activeItem = EquiptComp.activeItem;
            if (activeItem == null || activeItem.Empty || activeItem.Config == null)
            {
                UnityEngine.Debug.LogErrorFormat("GetSearchRealAngle falied, activeItem == null");
                return 10f;
            }
            if (activeItem.Config.BurstAngleSearchMax == activeItem.Config.shootAngleSearchAfterTouch)
            {
                return activeItem.Config.shootAngleSearchAfterTouch;
            }

            if (distance <= activeItem.Config.BurstDistanceSearchMin)
            {
                return activeItem.Config.BurstAngleSearchMax;
            }

            //注意浮点数类型转换
            float k = (activeItem.Config.shootAngleSearchAfterTouch - activeItem.Config.BurstAngleSearchMax) / (activeItem.Config.skillConfig.range - activeItem.Config.BurstDistanceSearchMin);
            // With AngleMax 30, AfterTouch 10, DistMin 5 and range 25, k = -20/20 = -1 and b = 35,
            // so distance 15 gives 20. Distance 30 would give 5, which is below AfterTouch, so it
            // is logged and replaced with 10.
            float b = activeItem.Config.BurstAngleSearchMax - k * activeItem.Config.BurstDistanceSearchMin;
            float value = k * distance + b;
            if (value > activeItem.Config.BurstAngleSearchMax || value < activeItem.Config.shootAngleSearchAfterTouch)
            {
                UnityEngine.Debug.LogErrorFormat("检查下配表，连射搜索最大值最小值配错了！");
                value = activeItem.Config.shootAngleSearchAfterTouch;
            }
            return value;
        }

        /// <summary>
        /// 枪械扇形搜索开，扇形角度范围内的目标调整方向后直线距离小于搜索范围也可以射击，考虑自瞄
        /// </summary>
        /// <returns></returns>
        public float GetAimAdjustAnglePercent()
        {
            // Any exception, such as no active item, is logged and answered with 0.6.
            try
            {
                return EquiptComp.activeItem.Config.ShootAimAdjustAnglePercent;
            }
            catch (System.Exception e)
            {
                Global.Log.Exception(e);
                return 0.6f;
            }
        }

        /// <summary>
        /// 搜索最小角度的目标
        /// </summary>
        /// <returns></returns>
        public Fighter GetAimFighter()
        {
            // Searches only when a firearm skill is active and WalkComp.bIsChangeFaceForward is
            // true. It gathers visible, living fighters other than this within
            // ShootAimSearchDistance. Each must lie inside a cone around FaceForward whose width
            // comes from GetSearchRealAngle at its distance. The one at the smallest angle is
            // returned. Any exception returns null.
            if (this.IsActiveFirearm)
            {
                if (this.WalkComp.bIsChangeFaceForward)
                {
                    try
                    {
                        var skill = SkillComp.activeSkill;
                        Item activeItem = EquiptComp.activeItem;
                        var fightScene = this.Scene as FightScene;
                        List<Fighter> attackLst = new List<Fighter>();
                        var r = WalkComp.ServerPosition;
                        //搜索距离
                        fightScene.GetCollectBySphere(r,
                            activeItem.Config.ShootAimSearchDistance, attackLst,
                            entity => entity.eObjType == Share.Define.OBJ_TYPE.FIGHTER
                            && !entity.dead
                             && entity.ObjID != this.ObjID
                             && entity.ViewComp.isVisible);
                        Fighter targetInRange = null;
                        float minAngle = -1;

                        foreach (var atkd in attackLst)
                        {
                            //计算向量
                            Cool.CoolMath.Vector3 dir = atkd.Position - this.Position;
                            float angle = UnityEngine.Vector3.Angle(dir.ToUVector3(), this.FaceForward.ToUVector3());
                            float searchAngle = GetSearchRealAngle(dir.magnitude);

                            // The cone test uses half the search angle on each side. A 20-degree
                            // search angle accepts targets under 10 degrees, so targets at 4 and 8
                            // degrees both pass, and 4 wins.
                            if (UnityEngine.Vector3.Angle(dir.ToUVector3(), this.FaceForward.ToUVector3()) < searchAngle / 2)
                            {
                                if (targetInRange == null)
                                    targetInRange = atkd;

                                if (minAngle < 0)
                                    minAngle = angle;

                                if (minAngle > angle)
                                {
                                    targetInRange = atkd;
                                    minAngle = angle;
                                }

                            }

                        }
                        return targetInRange;
                    }
                    catch (System.Exception e)
                    {
                        Global.Log.Exception(e);
                        return null;
                    }
                }
            }
            return null;
        }

        public Fighter GetFaceTarget()
        {
            // Only melee searches. Inside this branch angle is always 360, so the cone test
            // accepts every direction under 180 degrees, and only a target straight behind fails.
            // Ranking uses the squared distance between server positions, while the direction uses
            // Position. The nearest candidate wins, and ties keep the earlier one.
            if (this.IsActiveMelee)
            {
                try
                {
                    var skill = SkillComp.activeSkill;
                    var fightScene = this.Scene as FightScene;
                    List<Fighter> attackLst = new List<Fighter>();
                    var r = WalkComp.ServerPosition;
                    fightScene.GetCollectBySphere(r,
                        skill.Config.range, attackLst,
                        entity => entity.eObjType == Share.Define.OBJ_TYPE.FIGHTER
                        && !entity.dead
                         && entity.ObjID != this.ObjID
                         && entity.ViewComp.isVisible);
                    Fighter targetInRange = null;
                    float minDis = -1;
                    foreach (var atkd in attackLst)
                    {
                        float dis = GameUtil.DistanceSquare(r, atkd.WalkComp.ServerPosition);

                        //计算向量
                        Cool.CoolMath.Vector3 dir = atkd.Position - this.Position;
                        float distance = dir.magnitude;
                        float angle = this.IsActiveMelee ? 360 : GetSearchRealAngle(distance);

                        if (UnityEngine.Vector3.Angle(dir.ToUVector3(), this.FaceForward.ToUVector3()) < angle / 2)
                        {
                            if (targetInRange == null)
                                targetInRange = atkd;

                            if (minDis < 0)
                                minDis = dis;
                            if (minDis > dis)
                            {
                                targetInRange = atkd;
                                minDis = dis;
                            }
                        }
                    }
                    return targetInRange;
                }
                catch (System.Exception e)
                {
                    Global.Log.Exception(e);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// The original posture is saved only when no temporary posture is active. Changing to A
        /// and then B temporarily still restores the posture held before A. Each call restarts the
        /// timer. bManual false keeps the temporary flag set.
        /// </summary>
        public void ChangePostureStateTemp(Share.Protocol.PostureState postureState)
        {
            if (!_bSetPostureStateTemp)
                _PostureStateTemp = this.fighterPostureState;
            _fSetPostureStateTempTime = 0;
            _bSetPostureStateTemp = true;
            ChangeActorState(postureState, false);
        }

        public void ResumePostureStateTemp()
        {
            // Does nothing when no temporary posture is pending. The flag is cleared before the
            // restore.
            if (!_bSetPostureStateTemp)
                return;
            _bSetPostureStateTemp = false;
            ChangeActorState(_PostureStateTemp, false);
        }

        /// <summary>
        /// Only the local fighter changes posture; asking for the current posture does nothing. A
        /// manual change cancels any pending temporary revert, so Breath will not undo it. The
        /// local state is updated before C2F_ChangeActorState is sent.
        /// </summary>
        public void ChangeActorState(Share.Protocol.PostureState postureState, bool bManual = true)
        {
            if (!IsSelf)
                return;
            if (fighterPostureState == postureState)
                return;
            if (bManual)
                _bSetPostureStateTemp = false;
            fighterPostureState = postureState;
            var protoSend = new Share.Protocol.C2F_ChangeActorState();
            protoSend.state = postureState;
            Main.Inst.NetWork.SendToFightServer(protoSend);
        }

        public static void GetPreLoad(List<AssetBundleInfo> preLoadList)
        {
        }
    }
}
