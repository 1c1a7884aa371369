/*
 * Final fight sub-state: it stops the local fighter's movement if there is one, hides all battle
 * UI, stops the heartbeat and closes the fight connection.
 */
using UnityEngine;

namespace Cool
{
    public class GameState_FightEnd : StateBase
    {
        public GameState_FightEnd() : base(GameStateID.FIGHT_END) { }

        public override void Enter()
        {
            base.Enter();

            if(Helper.LocalFighter != null)
                Helper.LocalFighter.WalkComp.StopMove();


            Main.Inst.BattleUI.HideAll();

            CPingPongSystem.Inst.StopHeartBeat();

            Main.Inst.NetWork.CloseFightConnection();
        }
        


    }
}
