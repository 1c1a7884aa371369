/*
 * Fight sub-state for live play. It shows the running, HUD and main fight panels plus the profiler
 * overlay, and hides the overlay on exit. Each tick it switches to the server's reported state
 * once that state differs from FIGHT_RUNNING.
 */
using UnityEngine;

namespace Cool
{
    public class GameState_FightRunning : StateBase
    {
        public GameState_FightRunning():base(GameStateID.FIGHT_RUNNING){ }

        public override void Enter()
        {
            base.Enter();

            Main.Inst.BattleUI.GetUI<UIFightRunning>().Show();
            Main.Inst.BattleUI.GetUI<UIHUD>().Show();
            Main.Inst.BattleUI.GetUI<UIFightSceneMain>().Show();

            Main.Inst.transform.Find("UI2DRoot_Common/Profiler").gameObject.SetActive(true);
        }

        public override void Exit()
        {
            base.Exit();
            GameObject.Find("Main/UI2DRoot_Common/Profiler").SetActive(false);
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

           
            ClientWorld world = Main.Inst.ClientWorld;
            if(world.GameProcedure.nServerGameState != nStateID)
            {
                FSM.ChangeState(world.GameProcedure.nServerGameState);
            }
        }
    }
}
