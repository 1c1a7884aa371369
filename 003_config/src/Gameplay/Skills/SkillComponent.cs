/*
 * Owns an entity's skills in a list and tracks which one is currently in use. AddSkill creates or
 * reuses a skill for a config, initialises it, subscribes OnChangeSkill to its status callback and
 * replays ST_CREATE. From then on the skill's hooks report each status here: ST_FIRE records the
 * skill as current, and ending statuses clear it. Breath forwards the tick to every skill.
 * DelSkill, ClearAllSkill and Shutdown unsubscribe and de-initialise skills, which sends ST_STOP
 * through the same handler.
 */
using System.Collections.Generic;
using Cool.Share;

namespace Cool
{
    /// <summary>
    /// 技能组件
    /// </summary>
    public class SkillComponent : LogicGameObjComp
    {
        /// <summary>
        /// Incremented by each AddSkill call and decremented by each DelSkill removal;
        /// ClearAllSkill resets it to 0.
        /// </summary>
        private int mAvailableSkillCount = 0;
        protected List<SkillBase> mSkills = new List<SkillBase>();
        // 当前使用的技能
        protected int CurUsingSkillID = -1;

        /// <summary>
        /// Looks the ID up on each read, so it turns false as soon as the current skill is deleted
        /// or flagged Remove, even while CurUsingSkillID still holds its ID.
        /// </summary>
        public bool IsUsingSkill { get { return GetSkill<SkillBase>(CurUsingSkillID) != null; } }
        public SkillBase CurUsingSkill { get { return GetSkill<SkillBase>(CurUsingSkillID); } }

        public override COMPONENT_TYPE CompType()
        {
            return COMPONENT_TYPE.COM_SKILL;
        }
        public override void Init()
        {
            base.Init();
        }
        public override void Shutdown()
        {
            base.Shutdown();
            // De-initialises each skill, detaching this component's handler and calling DeInit,
            // then empties the list.
            ClearAllSkill();
        }
        public override void AfterInit()
        {
            base.AfterInit();

            for (int i = 0, iMax = mSkills.Count; i < iMax; ++i)
            {
                mSkills[i].AfterInit();
            }
        }
        public override void Breath(int nElapseMS)
        {
            for (int i = 0, iMax = mSkills.Count; i < iMax; ++i)
            {
                SkillBase skill = mSkills[i];
                if (skill != null)
                {
                    // The integer millisecond count is passed to SkillBase.Breath as is.
                    skill.Breath(nElapseMS);
                }
            }
        }
        /// <summary>
        /// 清除所有技能
        /// </summary>
        public void ClearAllSkill()
        {
            // Each skill gets DeInitSkill before the list is cleared, so the handler sees ST_STOP
            // for every skill.
            for (int i = 0, iMax = mSkills.Count; i < iMax; ++i)
            {
                var skill = mSkills[i];
                DeInitSkill(skill);
            }

            mAvailableSkillCount = 0;

            mSkills.Clear();
        }
        /// <summary>
        /// 添加技能
        /// </summary>
        public T AddSkill<T>(config.skill.SkillConfig skillConfig) where T : SkillBase, new()
        {
            // A null config yields null and changes nothing.
            if (skillConfig == null)
            {
                return null;
            }
            int skillID = skillConfig.getIntUid();
            // A live skill with the same ID and of type T is reused and re-initialised instead of
            // getting a second entry.
            T skill = GetSkill<T>(skillID);

            if (skill == null)
            {
                skill = new T();
                mSkills.Add(skill);
            }

            skill.Init(skillConfig, LogicGO);
            skill.AfterInit();

            // Subscribed after Init, so the ST_CREATE reported next comes from this direct call,
            // not from the skill.
            skill.OnChangeSkillCallBack += OnChangeSkill;
            //执行一遍普通逻辑
            OnChangeSkill(global::config.skill.SkillStatus.ST_CREATE, skillID);

            mAvailableSkillCount++;

            return skill;
        }
        /// <summary>
        /// 根据技能ID得到
        /// </summary>
        public T GetSkill<T>(int id) where T : SkillBase
        {
            for (int i = 0, iMax = mSkills.Count; i < iMax; ++i)
            {
                // Entries flagged Remove are skipped and the first match wins; a match of another
                // type comes back null through the as cast.
                if (mSkills[i].SkillID == id && !mSkills[i].Remove)
                {
                    return mSkills[i] as T;
                }
            }

            return null;
        }
        /// <summary>
        /// 根据技能ID拿掉具体的技能
        /// </summary>
        public void DelSkill(int SkillID)
        {
            for (int i = 0; i < mSkills.Count; i++)
            {
                // Only the first live entry with the ID is removed. Remove is set before
                // DeInitSkill, so lookups made during de-initialisation no longer find it.
                if (mSkills[i].SkillID == SkillID && !mSkills[i].Remove)
                {
                    mSkills[i].Remove = true;
                    DeInitSkill(mSkills[i]);
                    mSkills.RemoveAt(i);
                    mAvailableSkillCount--;
                    break;
                }
            }
        }
        #region CallBack
        /// <summary>
        /// ST_FIRE makes the reporting skill current. The listed ending statuses clear the current
        /// ID only when it belongs to the reporting skill, so another skill ending leaves it alone.
        /// ST_CREATE and the rest change nothing.
        /// </summary>
        protected virtual void OnChangeSkill(config.skill.SkillStatus eventType, int SkillID)
        {
            switch (eventType)
            {
                case global::config.skill.SkillStatus.ST_FIRE:
                    CurUsingSkillID = SkillID;
                    break;
                case global::config.skill.SkillStatus.ST_USE:
                    {
                    }
                    break;
                case global::config.skill.SkillStatus.ST_FAILED:
                case global::config.skill.SkillStatus.ST_END:
                case global::config.skill.SkillStatus.ST_STOP:
                case global::config.skill.SkillStatus.ST_BREAK:
                case global::config.skill.SkillStatus.ST_RELOAD_END:
                case global::config.skill.SkillStatus.ST_UNRELOAD:
                    {
                        if (CurUsingSkillID == SkillID)
                            CurUsingSkillID = -1;
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion
        private void DeInitSkill(SkillBase skill)
        {
            if (skill == null)
            {
                return;
            }
            // Unsubscribes before DeInit, then reports ST_STOP directly so the current ID is
            // cleared if this skill held it.
            skill.OnChangeSkillCallBack -= OnChangeSkill;
            skill.DeInit();
            OnChangeSkill(config.skill.SkillStatus.ST_STOP, skill.SkillID);
        }
    }
}
