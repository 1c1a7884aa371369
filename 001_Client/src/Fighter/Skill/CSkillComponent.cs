/*
 * Holds a fighter's skills. On entering the scene it adds the talent skill, the fist skill, then
 * one skill per entry in the skill config table, creating each skill ID only once. activeSkill
 * resolves to the skill of the equipped item and falls back to the fist skill when there is no
 * item config. Server status changes are routed by ID to the matching skill.
 */
using Cool.Share.Protocol;
using static Define;
using UnityEngine;
using System.Collections.Generic;

namespace Cool
{
    public class CSkillComponent : SkillComponent
    {
        #region Property
        public Fighter Owner { get; private set; }

        public CSkill activeSkill
        {
            get
            {
                if(Owner == null || Owner.EquiptComp == null || Owner.EquiptComp.activeItem == null || Owner.EquiptComp.activeItem.Config == null)
                {
                    return fistSkill;
                }

                var activeSkillID = Owner.EquiptComp.activeItem.Config.skillConfig.getIntUid();
                return GetSkill<CSkill>(activeSkillID);
            }
        }

        public CSkill talentSkill { get; private set; }

        public CSkill fistSkill { get; private set; }
        #endregion

        #region Private

        public override void Init()
        {
            base.Init();
            Owner = LogicGO as Fighter;
        }

        /// <summary>
        /// An existing skill for the ID is returned untouched, so psInfo takes effect only on first
        /// creation. There it replaces the SrcInfo that CSkill.Init built.
        /// </summary>
        public CSkill AddSkill(config.skill.SkillConfig skillConfig, Cool.Share.Protocol.ProtoSourceInfo psInfo)
        {
            var skillID = skillConfig.getIntUid();

            var skill = GetSkill<CSkill>(skillID);
            if (skill == null)
            {
                skill = AddSkill<CSkill>(skillConfig);
                skill.SrcInfo = new CSourceInfo(psInfo, E_ProtoSourceType.SKILL, skill.Config.getIntUid());
            }
            return skill;
        }
        #endregion

        #region ILifeCycle接口函数
        public override void OnEnterScene()
        {
            base.OnEnterScene();

            // Added before the table loop so these two keep the owner's source info. Table entries
            // with the same IDs then just return them.
            talentSkill = AddSkill(Owner.Config.talent, Owner.SrcInfo.next);
            fistSkill = AddSkill(Owner.Config.normalSkill, Owner.SrcInfo.next);

            var conf = config.TableConfigs.getTableConf<config.skill.SkillConfig>();
            foreach (var o in conf)
            {
                var skillConfig = o.Value as config.skill.SkillConfig;
                // Table skills are tagged as item-equipment sources with the player's UID and
                // config UID 0.
                var ps = new ProtoSourceInfo();
                ps.RoleUID = Owner.PlayerUID;
                ps.type = E_ProtoSourceType.ITEMEQUIPT;
                ps.configUID = 0;
                AddSkill(skillConfig, ps);
            }
        }
        #endregion

        #region Util Function

        /// <summary>
        /// 状态变化
        /// </summary>
        public bool OnChangeStatus(config.skill.SkillStatus status, int skillID)
        {
            // Returns true in every case, including unknown IDs, which are ignored.
            bool bRet = true;
            var skillBase = GetSkill<SkillBase>(skillID);
            if (skillBase == null)
            {
                return bRet;
            }

            skillBase.OnChangeStatus(status);
            return bRet;
        }

        public bool CanPickItem()
        {
            var id = config.Decoder.getIntUid("JJN00022"); //拾取
            var skill = GetSkill<CSkill>(id);
            CSkill.FailCode failCode = CSkill.FailCode.NONE;
            // Picking up requires that skill to exist and to pass CanFireSkill.
            if (skill == null || !skill.CanFireSkill(ref failCode))
            {
                return false;
            }
            return true;
        }

        #endregion

        public static void GetPreLoad(List<AssetBundleInfo> preLoadList)
        {

        }
    }
}
