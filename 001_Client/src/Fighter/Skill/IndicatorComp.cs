/*
 * Shows aiming aids for a fighter. Indicator takes a skill's collision config and, on each update,
 * feeds the owner's pose, the throw distance and the speed into a GravityIndicator. IndicatorComp
 * takes the arc and the firearm range sector from the pool in AfterInit and destroys them on death
 * or Shutdown. The SkillTouch setter switches the arc: turning it on in grenade mode loads the
 * bomb slot's skill into Indicator, and turning it off deinitialises it. Breath updates the arc
 * only while touch is on in grenade mode, and shows the sector only while an active firearm's
 * facing is changing.
 */
using UnityEngine;
using Cool.Share.Protocol;
using UVector3 = UnityEngine.Vector3;

namespace Cool
{
    public class Indicator
    {
        public config.skill.SkillConfig skillConfig;

        public Fighter owner;

        public float Distance
        {
            get
            {
                return mCurDist;
            }
        }

        public GravityIndicator indicator;

        public bool Inited
        {
            get
            {
                return mInited;
            }
        }

        config.collision.CollisionConfig mCollisionConfig;

        //角色主动技能的碰撞范围的位置和方向
        private LocationTrans mLocation;
        private float mCurDist;
        private bool mInited = false;
        private float mRange;

        /// <summary>
        /// Uses the collision config of the first function parameter that has one; with no skill or
        /// no collision config, mLocation stays null and Update does nothing.
        /// </summary>
        public void Init()
        {
            mCollisionConfig = null;
            mLocation = null;

            if (skillConfig == null)
                return;

            // The range is stored even when no collision config is found.
            mRange = skillConfig.range;

            for (int i = 0; i < skillConfig.skillFunctionParams.Count; i++)
            {
                if (skillConfig.skillFunctionParams[i].functionConfig == null)
                    continue;
                if (skillConfig.skillFunctionParams[i].functionConfig.collisionSetConfig == null)
                    continue;

                mCollisionConfig = skillConfig.skillFunctionParams[i].functionConfig.collisionSetConfig.collisionConfig;
                break;
            }

            if (mCollisionConfig == null)
                return;


            Vector3 pos = owner.WalkComp.Position;
            Vector3 euler = owner.WalkComp.FaceEulerAngles;
            LocationTrans location = new LocationTrans();
            location.valid = true;

            mLocation = new LocationTrans();
            mLocation.valid = true;
            // Update runs only with a non-null, valid mLocation, and reads its pos and dir after
            // the same call.
            Helper.GetInfo(owner, mLocation, mCollisionConfig.confirmPosDir, pos, euler, Vector3.zero);




            mInited = true;
        }

        public void Update()
        {
            if (indicator == null || mLocation == null || !mLocation.valid)
                return;

            Vector3 pos = owner.WalkComp.Position;
            Vector3 euler = owner.WalkComp.FaceEulerAngles;


            Helper.GetInfo(owner, mLocation, mCollisionConfig.confirmPosDir, pos, euler, Vector3.zero);


            // e.g. maxMoveDistance 10 with moveFactor 0.5 gives a throw distance of 5.
            mCurDist = mCollisionConfig.maxMoveDistance * moveFactor;

            indicator.maxDist = mCurDist;

            UVector3 du;
            du = new UVector3();

            du.x = mLocation.dir.x;
            du.y = mLocation.dir.y;
            du.z = mLocation.dir.z;

            // dir.y is copied as well, but GravityIndicator.Gen replaces it with its own launch
            // speed.
            indicator.dir = du;
            indicator.speed = mCollisionConfig.speed;
            mLastPosition = owner.WalkComp.Position;
            // The arc starts at mLocation.pos while the transform sits at the owner, which is why
            // GravityIndicator places its marker relative to the player's fighter position.
            indicator.sourcePos = mLocation.pos.ToUVector3();
            indicator.transform.position = owner.WalkComp.Position;

            // Without region info the arc keeps its current range, which defaults to 2.
            if (mCollisionConfig.collisionRegionInfo != null)
            {
                indicator.range = mRange;
            }

            // On the first Update after Init the indicator is not started yet, so Gen draws
            // nothing; drawing begins on the following Update.
            indicator.Gen();

            if (!indicator.Started)
                indicator.OnStart();

        }

        public float moveFactor = 1.0f;

        UVector3 mLastPosition = UVector3.zero;

        public UVector3 dir = UVector3.zero;

        /// <summary>
        /// Hides the arc and clears the config so Update returns early until the next Init.
        /// </summary>
        public void DeInit()
        {
            if (indicator != null)
                indicator.OnEnd();

            mCollisionConfig = null;
            mLocation = null;
            mInited = false;
        }
    }


    public class IndicatorComp : CompBase
    {
        Fighter Owner;

        public RangeCreator rangeSectorSkill { get; private set; }

        public RangeCreator rangeSectorSearch { get; private set; }

        public GravityIndicator gravityIndicator { get; set; }

        public LineRenderer skillIndicator { get; private set; }

        //技能施法预警器
        public Indicator Indicator 
        {
            get;
            set;
        }

        /// <summary>
        /// 主动技能是否进在触控模式
        /// </summary>
        bool _bInSkillTouch = false;

        /// <summary>
        /// Acts only on a change. With an empty bomb slot it returns before storing the flag, so
        /// SkillTouch stays false; in a non-grenade mode the flag becomes true without any Init.
        /// </summary>
        public bool SkillTouch
        {
            get
            {
                return _bInSkillTouch;
            }
            set
            {
                if (_bInSkillTouch != value)
                {
                    if (value)
                    {
                        Fighter fighter = GetMaster<Fighter>();

                        if (fighter != null && fighter.EquiptComp.atkType == AttackType.GRENADE)
                        {

                            EquiptItem item = fighter.EquiptComp.Get((int)config.item.EquiptType.E_BOMB);
                            if (item.Empty)
                                return;
                            // Indicator exists only once InitGravityIndicator has found the pooled
                            // arc during AfterInit.
                            Indicator.skillConfig = item.item.Config.skillConfig;
                            Indicator.Init();
                        }
                    }
                    else
                    {
                        Indicator.DeInit();
                    }
                }
                _bInSkillTouch = value;
            }
        }

        public IndicatorComp()
        {
        }

        public override void Init()
        {
            base.Init();
            Owner = GetMaster<Fighter>();

            // Removed again in Shutdown.
            Owner.LifeComp.DeadEvent += OnDeadClean;
        }

        public override void AfterInit()
        {
            base.AfterInit();
            InitGravityIndicator();
            InitRangeSectorSkill();
            InitSkillIndicator();
        }

        public override void Shutdown()
        {
            base.Shutdown();
            Owner.LifeComp.DeadEvent -= OnDeadClean;
            // DoClean can run twice, on death and then on Shutdown; the null checks and the
            // nulling make the second run do nothing.
            DoClean();
        }

        void DoClean()
        {
            if (gravityIndicator != null)
            {
                // Destroyed rather than returned to the pool.
                GameObject.Destroy(gravityIndicator.gameObject);
                gravityIndicator = null;
            }

            if (skillIndicator != null)
            {
                if (skillIndicator.gameObject != null)
                {
                    GameObject.Destroy(skillIndicator.gameObject);
                }
                skillIndicator = null;
            }

            if (rangeSectorSkill != null)
            {
                if (rangeSectorSkill.gameObject != null)
                {
                    GameObject.Destroy(rangeSectorSkill.gameObject);
                }
                rangeSectorSkill = null;
            }

            if (rangeSectorSearch != null)
            {
                if (rangeSectorSearch.gameObject != null)
                {
                    GameObject.Destroy(rangeSectorSearch.gameObject);
                }
                rangeSectorSearch = null;
            }
        }

        void OnDeadClean(LogicGameObj obj, ProtoSourceInfo sourceInfo)
        {
            DoClean();
        }

        void InitGravityIndicator()
        {
            if (Owner == null)
                return;

            if (gravityIndicator == null)
            {
                GameObject obj = PoolManager.Instance().GetResObj("Effect", "LineIndicator", PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
                if (obj == null)
                {
                    UnityEngine.Debug.LogErrorFormat("Can not find RangeSectorSearch ! failed to create skill search range ! pls check !");
                    return;
                }
                gravityIndicator = obj.GetComponent<GravityIndicator>();
            }
            // A new Indicator each time, bound to this fighter and the pooled arc.
            Indicator = new Indicator();
            Indicator.owner = Owner;
            Indicator.indicator = gravityIndicator;
        }

        //创建技能施法范围
        void InitRangeSectorSkill()
        {
            if (Owner == null)
                return;

            if (rangeSectorSkill == null)
            {

                GameObject obj = PoolManager.Instance().GetResObj("Effect", "RangeSector", PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
                if (obj == null)
                {
                    UnityEngine.Debug.LogErrorFormat("Can not find RangeSector ! failed to create skill search range ! pls check !");
                    return;
                }
                rangeSectorSkill = obj.GetComponent<RangeCreator>();
            }
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            BreathIndicator(nElapseMS);
            BreathRangeSectorSkill(nElapseMS);
            BreathSkillIndicator(nElapseMS);
        }

        void BreathIndicator(int nElapseMS)
        {
            if (Owner == null)
                return;

            // Each tick re-checks grenade mode, so switching weapons stops updates without
            // clearing SkillTouch.
            if (SkillTouch && Owner.EquiptComp.atkType == AttackType.GRENADE)
            {
                Indicator.Update();
            }
        }

        void BreathRangeSectorSkill(int nElapseMS)
        {
            if (rangeSectorSkill == null || Owner == null || Owner.SkillComp == null || Owner.EquiptComp == null || !Owner.IsActiveFirearm)
                return;

            CSkill skill = Owner.SkillComp.activeSkill;
            Item activeItem = Owner.EquiptComp.activeItem;

            if (skill == null || activeItem == null)
                return;

            // The sector is visible only while the fighter is turning to a new facing.
            if (Owner.WalkComp.bIsChangeFaceForward)
            {
                rangeSectorSkill.bShow = true;
                rangeSectorSkill.radius = skill.Range;
                rangeSectorSkill.angleDegree = activeItem.Config.shootAngleRange;
                rangeSectorSkill.transform.forward = Owner.FaceForward.ToUVector3();
                rangeSectorSkill.transform.position = skill.GetShootPosition();
                // Centres the sector on 90°: angleDegree 60 gives a start of 60, so a 60° span
                // from there ends at 120.
                rangeSectorSkill.startAngleDegree = 90f - rangeSectorSkill.angleDegree / 2;
            }
            else
            {
                rangeSectorSkill.bShow = false;
            }
        }

        void InitSkillIndicator()
        {
        }

        void BreathSkillIndicator(int nElapseMS)
        {
            if (skillIndicator == null || Owner == null || Owner.SkillComp == null || !Owner.IsActiveFirearm)
                return;
            CSkill skill = Owner.SkillComp.activeSkill;
            if (skill == null)
                return;
            if (Owner.WalkComp.bIsChangeFaceForward)
            {
                skillIndicator.enabled = true;
                // Point index 1 is placed Range units along z.
                skillIndicator.SetPosition(1, new Vector3(0f, 0f, skill.Range));
                skillIndicator.transform.forward = Owner.FaceForward.ToUVector3();
                skillIndicator.transform.position = skill.GetUseEffectPosition();
            }
            else
            {
                skillIndicator.enabled = false;
            }
        }
    }
}
