/*
 * Handles the fight server's death message. It finds the dead object in the current fight scene
 * and calls its life component's OnDead. The source info names a buff when the message carries
 * one. It then shows a tip chosen by the death reason. If the local player's name matches the
 * killer and the victim is not the local fighter, it shows a kill-count tip from the local
 * profiler.
 */
using Cool.Share;
using Cool.Share.Protocol;
using Cool.Share.Define;
using config;
using UnityEngine;
using Cool.CoolMath;
using static Define;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

namespace Cool.PlayerProtocolHandlers
{
    public static class CFighterNetWork
    {
        
        [ProtocolHandlerAttribute(ProtoID.F2C_FighterDead)]
        static void Handler_FighterDead(INetSession session, object _msg)
        {
            var msg = (F2C_FighterDead)_msg;

            // Dereferences Helper.LocalFighter, so the local fighter must exist when this message
            // arrives.
            bool isLocalFighter = Helper.LocalFighter.ObjID == msg.uObjID;

            if (Helper.CurrFightScene != null)
            {
                var goEntity = Helper.CurrFightScene.GetGameObj(msg.uObjID);
                if (goEntity != null)
                {
                    var psInfo = new ProtoSourceInfo();
                    // A buff ID above zero fills in the buff source. Otherwise OnDead receives a
                    // default ProtoSourceInfo.
                    if (msg.nBuffConfigID > 0)
                    {
                        psInfo.RoleUID = msg.uFighterUID;
                        psInfo.type = E_ProtoSourceType.buff;
                        psInfo.configUID = msg.nBuffConfigID;
                    }
                    goEntity.GetComp<CLifeComp>().OnDead(psInfo);
                }
            }


            // For kills, a skill ID takes priority over a collision ID, and -1 marks either as
            // absent. A missing config still shows the tip, with a placeholder name and a logged
            // warning. Reasons not listed here show no tip.
            switch (msg.eReason)
            {
                case DeadReason.kill:
                    if (msg.nSkillConfigID != -1)
                    {
                        var skillConfig = TableConfigs.getConfById<config.skill.SkillConfig>(msg.nSkillConfigID);
                        string skillName;
                        if (skillConfig == null)
                        {
                            skillName = "ErrorSkillID " + msg.nSkillConfigID;
                            Global.Log.Warning("Can not find skill config id {0}", msg.nSkillConfigID);
                        }
                        else
                            skillName = skillConfig.name;
                        Helper.UIPrompt.SetTip("TSX00009", msg.szKillerName, skillName, msg.szBeKlledName, msg.nLeftFighterCount);
                    }
                    else if (msg.nCollisionConfigID != -1)
                    {
                        var collisionConfig = TableConfigs.getConfById<config.collision.CollisionConfig>(msg.nCollisionConfigID);
                        string skillName;
                        if (collisionConfig == null)
                        {
                            skillName = "ErrorCollisionID " + msg.nCollisionConfigID;
                            Global.Log.Warning("Can not find collision config id {0}", msg.nCollisionConfigID);
                        }
                        else
                            skillName = collisionConfig.name;
                        Helper.UIPrompt.SetTip("TSX00009", msg.szKillerName, skillName, msg.szBeKlledName, msg.nLeftFighterCount);
                    }
                    else
                    {
                        Global.Log.Error("kill by other, but no valid config id gived");
                    }
                    break;
                case DeadReason.outBlue:
                    Helper.UIPrompt.SetTip("TSX00023", msg.szBeKlledName, msg.nLeftFighterCount);
                    break;
                case DeadReason.bite:
                    Helper.UIPrompt.SetTip("TSX00024", msg.szBeKlledName, msg.nLeftFighterCount);
                    break;
            }

            

            // Killer and player are matched by name. ClientDataProfiler is attached only when
            // IsSelf is true. A count of exactly 1 picks one tip, and any other count picks a tip
            // that includes the number.
            if (msg.szKillerName == Main.Inst.Player.Name && isLocalFighter == false)
            {
                ClientDataProfiler tmpClientDataProfiler = Helper.LocalFighter.GetComp<ClientDataProfiler>();
                if (tmpClientDataProfiler.kill == 1)
                {
                    Helper.UIPrompt.SetTip("TSX00018");
                }
                else
                {
                    Helper.UIPrompt.SetTip("TSX00019", tmpClientDataProfiler.kill);
                }
            }

        }
    }

    
}
