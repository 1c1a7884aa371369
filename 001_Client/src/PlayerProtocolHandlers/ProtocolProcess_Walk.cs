/*
 * Handles fight-server messages about fighter posture, facing and face target, each registered
 * through its ProtocolHandler attribute. Each handler looks the fighter up in the current scene
 * and returns quietly when it isn't found.
 */
using Cool.Share.Protocol;
using Cool.Share.Define;
using UnityEngine;
using Cool;

namespace Cool.PlayerProtocolHandlers
{
	public static class ProtocolProcess_Walk
	{
		[ProtocolHandler(ProtoID.F2C_ChangeActorState)]
		static void Handler_ChangeActorState(INetSession session, object _msg)
		{
			F2C_ChangeActorState msg = (F2C_ChangeActorState)_msg;
			Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
			if (fighter == null)
				return;

			// Stores the posture on every fighter; only the local fighter's frame UI shows it.
			fighter.fighterPostureState = msg.state;
			if (fighter.IsSelf)
			{
				UIFrameUI frameUI = Main.Inst.BattleUI.GetUI<UIFrameUI>();
				if (frameUI == null)
				{
					return;
				}
				
				frameUI.SetPosture(fighter.fighterPostureState);				
			}
		}

		[ProtocolHandler(ProtoID.FighterChangeFace)]
		static void Handler_FighterChangeFace(INetSession session, object _msg)
		{
			FighterChangeFace nMsg = (FighterChangeFace)_msg;

			Fighter fighter = Helper.CurrFightScene.GetFighter(nMsg.uObjID);
			if (fighter != null)
			{
				FighterWalkComp walkComp = fighter.WalkComp;
				if (walkComp != null)
				{
					// For fighters whose IsSelf is true, the overridden LerpFaceForward eases
					// toward LocalFaceForward, so this ServerFaceForward only turns other
					// fighters.
					walkComp.bIsChangeFaceForward = nMsg.bIsChangeFace;
					walkComp.ServerFaceForward = nMsg.FaceForward.ToUVector3();
				}
			}
		}

		[ProtocolHandler(ProtoID.F2C_FighterFaceTarget)]
		static void Handler_FighterFaceTarget(INetSession session, object _msg)
		{
			F2C_FighterFaceTarget nMsg = (F2C_FighterFaceTarget)_msg;

			Fighter fighter = Helper.CurrFightScene.GetFighter(nMsg.uObjID);
			if (fighter != null)
			{
				// Dead and local fighters keep their current face target.
				if (!fighter.dead && !fighter.IsSelf)
				{
					Debug.LogFormat("Handler_FighterFaceTarget:{0}", nMsg.uFaceTargetID);
					fighter.FaceTargetObjID = nMsg.uFaceTargetID;
				}
			}
		}
	}
}
