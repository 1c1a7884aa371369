/*
 * A value type that traces where an effect came from. It holds a source type with its skill and
 * item configs for the current step, plus a queued next step. Update fills only the queued part,
 * and next produces a copy in which the queued step becomes the current one. Because it is a
 * struct, each assignment copies it, so calling Update on a copy leaves the original untouched.
 */
using Cool;
using System;

using item = config.item;
using skill = config.skill;

namespace Cool
{
    /// <summary>
    /// 技能伤害溯源
    /// 上次技能溯源会在上次技能结算时使用CalcDamageResult继承
    /// </summary>
    public struct SourceInfo
    {
        /// 技能来源
        public enum SourceType
        {
            Null,                   // 无

            Entity,                 // 创建Entity
            Item,                   // 使用物品    

            Skill,                  // 释放技能
            Buff,                   // Buff 执行
            Collision,              // 碰撞            
        }

        /// <summary>
        /// Both steps are Null with no configs and id 0, so valid is false.
        /// </summary>
        public static readonly SourceInfo Empty = new SourceInfo(
            0,
            SourceType.Null, null, null,
            SourceType.Null, null, null);
        public SourceInfo(
            uint _logicGameObjID,
            SourceType _lastType, skill.SkillConfig _skillConfig, item.ItemConfig _itemConfig,
            SourceType _nextType, skill.SkillConfig _nextSkillConfig, item.ItemConfig _nextItemConfig)
        {
            logicGameObjID = _logicGameObjID;
            lastType = _lastType;
            skillConfig = _skillConfig;
            itemConfig = _itemConfig;
            nextType = _nextType;
            nextSkillConfig = _nextSkillConfig;
            nextItemConfig = _nextItemConfig;
        }
        
        /// 逻辑实体ID
        public uint logicGameObjID;

        // 本次技能溯源

        SourceType lastType;
        public SourceType Type { get { return lastType; } }

        public skill.SkillConfig skillConfig;
        public item.ItemConfig itemConfig;

        // 下次技能溯源

        SourceType nextType;
        skill.SkillConfig nextSkillConfig;
        item.ItemConfig nextItemConfig;



        /// <summary>
        /// True only when the current type is set and both skillConfig and itemConfig are non-null.
        /// </summary>
        public bool valid { get { return lastType != SourceType.Null && skillConfig != null && itemConfig != null; } }
        public SourceInfo next
        {
            get
            {
                // E.g. after Update(Skill, s, i), next has Type Skill with s and i, keeps
                // logicGameObjID, and its own queued step is Null.
                SourceInfo info = this;
                info.lastType = nextType;
                info.skillConfig = nextSkillConfig;
                info.itemConfig = nextItemConfig;
                info.nextType = SourceType.Null;
                info.nextSkillConfig = null;
                info.nextItemConfig = null;
                return info;
            }
        }
        
        public void Update(SourceType _nextType, skill.SkillConfig _nextSkillConfig, item.ItemConfig _nextItemConfig)
        {
            nextType = _nextType;
            nextSkillConfig = _nextSkillConfig;
            nextItemConfig = _nextItemConfig;
        }
    }
}
