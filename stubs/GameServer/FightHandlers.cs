// Stands in for the game's fight server (not part of the project): the fight port's message handlers. Each finds the
// session's fighter and hands the message to its fight.
using System;
using Cool;
using Cool.ESNetProcess;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace GameServer
{
    static class FightHandlers
    {
        public static void Register(Port port)
        {
            port.On(ProtoID.C2F_PING, (s, m) => s.Send(new F2C_PONG { lastReqClientTimeUTC = ((C2F_PING)m).ClientTimeUTC, ServerTimeUTC = Program.UnixMS }));
            port.On(ProtoID.C2F_FighterLogin, OnFighterLogin);
            port.On(ProtoID.C2F_StartFightForTest, (s, m) => With(s, f => f.Fight.StartCountdown()));
            // the stand-in runs no GM commands: it says so in a tip (F2C_TipContent)
            port.On(ProtoID.C2F_GMCommond, (s, m) => s.Send(new F2C_TipContent
            {
                tipID = config.Decoder.getIntUid("TSX00065"),
                content = "GM command not supported here: " + ((C2F_GMCommond)m).strCommond,
            }));
            port.On(ProtoID.C2F_MovePosList, (s, m) => With(s, f => f.Fight.MovePosList(f, (C2F_MovePosList)m)));
            port.On(ProtoID.C2F_StopMove, (s, m) => With(s, f => f.Fight.StopMove(f, (C2F_StopMove)m)));
            port.On(ProtoID.FighterChangeFace, (s, m) => With(s, f => f.Fight.ChangeFace(f, (FighterChangeFace)m)));
            port.On(ProtoID.C2F_FighterFaceTarget, (s, m) => With(s, f => f.Fight.FaceTarget(f, (C2F_FighterFaceTarget)m)));
            port.On(ProtoID.C2F_ChangeActorState, (s, m) => With(s, f => f.Fight.ChangePosture(f, (C2F_ChangeActorState)m)));
            port.On(ProtoID.C2F_ChangeSkill, (s, m) => With(s, f => f.Fight.ChangeSkill(f, (C2F_ChangeSkill)m)));
            port.On(ProtoID.C2F_BurstSkill, (s, m) => With(s, f => ((C2F_BurstSkill)m).burstSkills.ForEach(one => f.Fight.ChangeSkill(f, one))));
            port.On(ProtoID.C2F_Reload, (s, m) => With(s, f => f.Fight.Reload(f, config.TableConfigs.getConfById<config.skill.SkillConfig>(((C2F_Reload)m).skillId))));
            port.On(ProtoID.C2F_SwicthAttackType, (s, m) => With(s, f => f.Fight.SwitchAttackType(f, ((C2F_SwicthAttackType)m).atkType)));
            port.On(ProtoID.CollisionInfo, (s, m) => With(s, f => f.Fight.CollisionFromClient(f, (CollisionInfo)m)));
            port.On(ProtoID.C2F_PickUpMapItem, (s, m) => With(s, f => f.Fight.PickUp(f, (C2F_PickUpMapItem)m)));
            port.On(ProtoID.C2F_OpenItemContainer, (s, m) => With(s, f => f.Fight.OpenBox(f, (C2F_OpenItemContainer)m)));
            port.On(ProtoID.C2F_EquiptItem, (s, m) => With(s, f => f.Fight.EquipFromBag(f, (C2F_EquiptItem)m)));
            port.On(ProtoID.C2F_UnEquiptItem, (s, m) => With(s, f => f.Fight.UnEquip(f, (C2F_UnEquiptItem)m)));
            port.On(ProtoID.C2F_EquiptEmbedItem, (s, m) => With(s, f => f.Fight.EmbedFromBag(f, (C2F_EquiptEmbedItem)m)));
            port.On(ProtoID.C2F_UnEquiptEmbedItem, (s, m) => With(s, f => f.Fight.UnEmbed(f, (C2F_UnEquiptEmbedItem)m)));
            port.On(ProtoID.C2F_UseMedicalItem, (s, m) => With(s, f => f.Fight.UseMedical(f, (C2F_UseMedicalItem)m)));
            port.On(ProtoID.C2F_DropItem, (s, m) => With(s, f => f.Fight.Drop(f, (C2F_DropItem)m)));
            port.OnClosed = session => With(session, f => f.Fight.OnDisconnect(f));
        }

        static void With(INetSession session, Action<Fighter> action)
        {
            Fighter f = session.UserData as Fighter;
            if (f != null && !f.Gone)
                action(f);
        }

        /// <summary>
        /// C2F_FighterLogin: the fighter of that fight with that id and verify code.
        /// </summary>
        static void OnFighterLogin(INetSession session, object obj)
        {
            C2F_FighterLogin msg = (C2F_FighterLogin)obj;
            Fight fight = Fight.Get(msg.uWorldID);
            Fighter f = fight == null ? null : fight.Find(msg.uPlayerUID);
            if (f == null || f.Gone || f.VerifyCode != msg.uVerifyCode)
            {
                Global.Log.Warning("fighter login refused: world {0}, player {1}", msg.uWorldID, msg.uPlayerUID);
                session.Close();
                return;
            }
            fight.Login(f, (ServerSession)session);
        }
    }
}
