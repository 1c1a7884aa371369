/*
 * Apply server skill state to the client copies of a fighter's skills. A live change drops unknown
 * status values, sets the usage count, then routes the status through the skill component. A
 * reconnect sync restores the usage count and remaining cooldown of each listed skill, logging and
 * skipping any it cannot find.
 */
using System;
using Cool.Share.Define;
using Cool.Share.Protocol;
using static Define;

namespace Cool.PlayerProtocolHandlers
{
    public static class ProtocolProcess_ChangeSkill
    {
        [ProtocolHandler(ProtoID.F2C_ChangeSkill)]
        static void Handler_ChangeSkill(INetSession session, object _msg)
        {
            F2C_ChangeSkill msg = (F2C_ChangeSkill)_msg;
            // Rejecting undefined values before the cast means OnChangeStatus only receives known
            // statuses.
            if (!Enum.IsDefined(typeof(config.skill.SkillStatus), (config.skill.SkillStatus)msg.uSkillStatus))
            {
                return;
            }
            config.skill.SkillStatus skillStatus = (config.skill.SkillStatus)msg.uSkillStatus;
            int skillIntID = (int)msg.uSkillIntID;
            Fighter targetPlayer = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            // A missing player or skill component is ignored without logging.
            if (targetPlayer != null && targetPlayer.SkillComp != null)
            {
                CSkill skill = targetPlayer.SkillComp.GetSkill<CSkill>(skillIntID);
                if (skill == null)
                {
                    Global.Log.Error("Handler_ChangeSkill failed, skill == null");
                    return;
                }
                // The count is set before the status change, so status handlers read the server's
                // count.
                skill.UsageCount = msg.usageCount;
                targetPlayer.SkillComp.OnChangeStatus(skillStatus, skill.SkillID);
            }
        }

        [ProtocolHandler(ProtoID.F2C_SyncReconnectChangeSkill)]
        static void Handler_SyncReconnectChangeSkill(INetSession session, object _msg)
        {
            F2C_SyncReconnectChangeSkill msg = (F2C_SyncReconnectChangeSkill)_msg;
            if (msg == null)
            {
                Global.Log.Error("Handler_SyncReconnectChangeSkill failed, msg == null");
                return;
            }

            var fighter = Helper.CurrScene.GetGameObj<Fighter>(msg.playerid);
            if (fighter == null || fighter.SkillComp == null)
            {
                Global.Log.Error("Handler_SyncReconnectChangeSkill failed, fighter == null && fighter.SkillComp == null");
                return;
            }

            // A missing skill is logged and skipped without stopping the rest of the list.
            foreach (var skill in msg.changSkillList)
            {
                int skillIntID = (int)skill.uSkillIntID;
                CSkill cSkill = fighter.SkillComp.GetSkill<CSkill>(skillIntID);
                if (cSkill == null)
                {
                    Global.Log.Error("Handle_SyncReconnectChangeBuff failed, skill == null");
                    continue;
                }
                cSkill.UsageCount = skill.usageCount;
                cSkill.RemainCDTime = (float)skill.RemainCDTime;
            }
        }
    }
}
