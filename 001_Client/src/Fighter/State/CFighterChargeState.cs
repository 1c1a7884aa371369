/*
 * On entering the charge state, turns the local fighter to its walk component's server forward and
 * simulates a move along that facing at its move speed; on leaving, makes the movement joystick
 * resend its last input. Both steps, and the base Start and End calls, run only for the self
 * fighter, and exceptions are logged rather than thrown.
 */
using System;
using UnityEngine;
using Cool.Share.Protocol;

namespace Cool
{
    public class CFighterChargeState : CObjState
    {

        public override void Start()
        {
            if (!Owner.IsSelf) return;
            base.Start();
            try
            {
                Owner.WalkComp.OnChangeFace2Local(false, GameUtil.AsVector3XZ(Owner.WalkComp.ServerForward), true);
                C2F_FighterMove move = new C2F_FighterMove
                {
                    uObjID = Owner.ObjID,
                    bIsMoving = true,
                    dir = Owner.WalkComp.FaceForward.ToCoolVector2XZ(),
                    fMoveSpeed = Owner.WalkComp.MoveSpeed
                };
                Owner.WalkComp.SimulateMove(move);
            }
            catch (Exception e)
            {
				Global.Log.Exception(e);
            }
        }

        public override void End()
        {
			if (!Owner.IsSelf) return;
            base.End();
            try
            {
                Main.Inst.BattleUI.GetUI<UIJoyStickMove>().JoyStickView.SendLastXY();
            }
            catch (Exception e)
            {
				Global.Log.Exception(e);
            }
        }

    }
}
