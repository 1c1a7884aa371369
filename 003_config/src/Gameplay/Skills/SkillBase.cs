/*
 * Holds one skill's runtime state for its owner: the config it was built from, cooldown, usage
 * count, reload and in-use flags, and the status last applied. Init resets that state and groups
 * the config's function entries by the skill status they belong to. Init is reached either with a
 * config or with an ID looked up in TableConfigs. Breath then counts the cooldown down each tick.
 * Callers drive the skill through OnChangeStatus, which runs the matching protected hook; the
 * hooks update the flags and report the new status to OnChangeSkillCallBack, so a listener such as
 * SkillComponent hears of each transition. UsageCount changes go out separately through
 * OnUsageCountChangeCallBack.
 */
using System.Collections.Generic;
using Cool.Share.Protocol;

namespace Cool
{
    public class SkillBase
    {
        /// <summary>
        /// Signature shared by both notification channels: the status being reported and the
        /// SkillID of the skill raising it.
        /// </summary>
        public delegate void OnChangeSkill(config.skill.SkillStatus eventType, int skillID);

        /// <summary>
        /// Set by OnReload and cleared by OnBreak, OnReloadEnd and OnUnReload; OnReload returns
        /// early while it is true, so a repeated reload request fires no second callback.
        /// </summary>
        protected bool IsReloading;
        protected float reloadTime;

        /// <summary>
        /// Reset to 0 by Init, OnFire and DeInit.
        /// </summary>
        protected float durTime;
        public int _UsageCount;
        /// <summary>
        /// When true, SkillComponent.GetSkill and DelSkill pass over this skill as if it were
        /// absent; Init resets it to false.
        /// </summary>
        public bool Remove;
        private bool _IsUsing;

        public OnChangeSkill OnChangeSkillCallBack;
        /// <summary>
        /// Built by Init: for each status, the function configs in the order they appear in
        /// Config.skillFunctionParams. Statuses with no entry have no key, so lookups need
        /// TryGetValue or ContainsKey.
        /// </summary>
        protected Dictionary<config.skill.SkillStatus, List<config.function.FunctionConfig>> mFuncDict = new Dictionary<config.skill.SkillStatus, List<config.function.FunctionConfig>>(); // 功能列表
        protected CoolVector3 firePos = ProtoMsgHelper.NewCoolVector3(0, 0, 0);
        protected List<LogicGameObj> _hitTargets = new List<LogicGameObj>();

        /// <summary>
        /// Written only at the end of OnChangeStatus, after the hook has run, so a hook still sees
        /// the previous status; OnBreak relies on this to ignore a repeated break.
        /// </summary>
        public config.skill.SkillStatus CurSkillStatus { get; private set; }
        public int skillUseFaceDeg = -1;
        public int UsageCount
        {
            get
            {
                return _UsageCount;
            }
            set
            {
                // Assigning the current value is a no-op, so listeners hear only real changes.
                if (_UsageCount == value)
                {
                    return;
                }
                _UsageCount = value;
                // Raised with ST_RELOAD_END as the status argument through the separate wrapper,
                // not through OnChangeSkillCallBack.
                if (OnUsageCountChangeCallBack.Handlers != null)
                {
                    OnUsageCountChangeCallBack.Handlers(global::config.skill.SkillStatus.ST_RELOAD_END, this.SkillID);
                }
            }
        }

        /// <summary>
        /// -1 until Init has supplied a config.
        /// </summary>
        public int SkillID { get { return Config != null ? Config.getIntUid() : -1; } }
        public bool IsUsing
        {
            get
            {
                return _IsUsing;
            }
            protected set
            {
                _IsUsing = value;
            }
        }

        public float RemainCDTime { get; set; }               // 剩余CD
        public config.skill.SkillConfig Config { get; private set; }     // 配置
        /// <summary>
        /// Range, SkillCD, IsContinueSkill and IsCanInterrupted read Config without a null check,
        /// unlike SkillID and IsShootGunSkill, so they are valid only after Init.
        /// </summary>
        public float Range { get { return Config.range; } }             // 技能射程
        public bool IsCDComplete { get { return RemainCDTime <= 0; } }
        public float SkillCD { get { return Config.skillCD; } }         // 技能CD
        public bool IsContinueSkill { get { return Config.bContinue; } }            // 是否是持续技能
        public bool IsCanInterrupted { get { return Config.bInterrupted; } }        // 是否可被打断
        public LogicGameObj Owner { get; private set; }

        public int GetSupplyItemIntID()
        {
            // -1 when the config names no supply item.
            return Config.supplyItem == null ? -1 : Config.supplyItem.getIntUid();
        }

        public virtual void Init(string skillID, LogicGameObj owner)
        {
            // Looks the config up by its string ID and defers to the config overload, so both
            // entry points share one reset path.
            Init(global::config.TableConfigs.getConfById<global::config.skill.SkillConfig>(skillID), owner);
        }

        public virtual void Init(config.skill.SkillConfig skillConfig, LogicGameObj owner)
        {
            Owner = owner;
            Config = skillConfig;
            // Starts with the cooldown finished, so IsCDComplete is true straight after Init.
            RemainCDTime = 0;
            CurSkillStatus = global::config.skill.SkillStatus.ST_CREATE;
            this.Remove = false;
            this.durTime = 0;

            // 功能构建
            mFuncDict.Clear();
            // The dictionary is cleared first because SkillComponent.AddSkill can re-initialise an
            // existing instance, and entries from the earlier config would otherwise remain.
            // Example: params with statuses FIRE, END, FIRE give two keys, with FIRE holding the
            // first and third function configs.
            for (int i = 0, iMax = Config.skillFunctionParams.Count; i < iMax; ++i)
            {
                config.skill.SkillStatus status = Config.skillFunctionParams[i].skillStatus;
                if (!mFuncDict.ContainsKey(status))
                {
                    mFuncDict.Add(status, new List<config.function.FunctionConfig>());
                }
                mFuncDict[status].Add(Config.skillFunctionParams[i].functionConfig);
            }
        }

        public virtual void AfterInit()
        {
        }
        public virtual void Breath(float fElapseTime)
        {
            // Counts down only while positive and clamps at 0, so RemainCDTime never ends
            // negative. Example: 0.3 left and an elapsed 0.5 gives -0.2, which is set to 0. The
            // value is subtracted as passed; SkillComponent.Breath passes its millisecond count.
            if (RemainCDTime > 0)
            {
                RemainCDTime -= fElapseTime;
                if (RemainCDTime < 0)
                {
                    RemainCDTime = 0;
                }
            }
        }
        /// <summary>
        /// 反初始化
        /// </summary>
        public virtual void DeInit()
        {
            // Goes through the property, so a non-zero count raises OnUsageCountChangeCallBack.
            UsageCount = 0;
            durTime = 0;
            // Drops every subscriber of the status delegate; OnUsageCountChangeCallBack is left as
            // it is.
            OnChangeSkillCallBack = null;
        }
        public bool IsShootGunSkill
        {
            get
            {
                return Config != null && Config.skillMainType == global::config.skill.SkillMainType.EMT_FIREARM;
            }
        }
        /// <summary>
        /// Runs the hook for the status. Statuses without a case here, such as ST_CREATE, ST_STOP
        /// and ST_RELOAD_END, only update CurSkillStatus. OnReloadEnd is therefore reached only
        /// when a subclass calls it.
        /// </summary>
        public virtual void OnChangeStatus(config.skill.SkillStatus status)
        {
            switch (status)
            {
                case global::config.skill.SkillStatus.ST_FAILED:
                    OnFailed();
                    break;
                case global::config.skill.SkillStatus.ST_FIRE:
                    OnFire();
                    break;
                case global::config.skill.SkillStatus.ST_USE:
                    OnUse();
                    break;
                case global::config.skill.SkillStatus.ST_END:
                    OnEnd();
                    break;
                case global::config.skill.SkillStatus.ST_BREAK:
                    OnBreak();
                    break;
                case global::config.skill.SkillStatus.ST_RELOAD:
                    OnReload();
                    break;
                case global::config.skill.SkillStatus.ST_UNRELOAD:
                    OnUnReload();
                    break;
                default:
                    break;
            }
            CurSkillStatus = status;
        }

#region callback
        protected virtual void OnFailed()
        {
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_FAILED, SkillID);
            }
        }
        protected virtual void OnFire()
        {
            durTime = 0;
            IsUsing = true;
            // Starts the cooldown at the full configured value; Breath counts it back to 0.
            RemainCDTime = Config.skillCD;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_FIRE, SkillID);
            }
        }
        protected virtual void OnUse()
        {
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_USE, SkillID);
            }
        }
        protected virtual void OnEnd()
        {
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_END, SkillID);
            }
        }
        protected virtual void OnBreak()
        {
            // Compares against the status from before this call, so a second consecutive ST_BREAK
            // skips the reset and the callback.
            if (CurSkillStatus == global::config.skill.SkillStatus.ST_BREAK)
            {
                return;
            }
            IsReloading = false;
            reloadTime = 0;
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_BREAK, SkillID);
            }
        }
        protected virtual void OnReload()
        {
            if (IsReloading)
            {
                return;
            }
            IsReloading = true;
            reloadTime = 0;
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_RELOAD, SkillID);
            }
        }
        protected virtual void OnReloadEnd()
        {
            IsReloading = false;
            reloadTime = 0;
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_RELOAD_END, SkillID);
            }
        }     
        protected virtual void OnUnReload()
        {
            IsReloading = false;
            reloadTime = 0;
            IsUsing = false;
            if (OnChangeSkillCallBack != null)
            {
                OnChangeSkillCallBack(global::config.skill.SkillStatus.ST_UNRELOAD, SkillID);
            }
        }
        #endregion callback

        public DelegateWrapper<OnChangeSkill> OnUsageCountChangeCallBack = new DelegateWrapper<OnChangeSkill>();
    }
}
