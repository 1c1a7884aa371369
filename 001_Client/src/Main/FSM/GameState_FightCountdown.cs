/*
 * Fight sub-state that shows the countdown to the server's start time and then follows the
 * server's reported state. Enter expects the countdown target to have arrived first. It shows one
 * tip at once and schedules a second tip after the configured number of seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Cool
{
    public class GameState_FightCountdown : StateBase
    {
        public GameState_FightCountdown() : base(GameStateID.FIGHT_COUNTDOWN) { }

        public override void Enter()
        {
            base.Enter();
            Global.Log.Assert(Main.Inst.ClientWorld.GameProcedure.CountdownTargetUnixTime > 0);
            Main.Inst.BattleUI.GetUI<UIFightCountdown>().Show(Main.Inst.ClientWorld.GameProcedure.CountdownTargetUnixTime);

            Helper.UIPrompt.SetTip("TSX00040");

            var evt = new IntervalEvent(GlobalGameData.Inst.ShowGameStartPromptSecond);
            evt.ExecuteEvent = () =>
            {
                Helper.UIPrompt.SetTip("TSX00041");
            };
            // Scheduled from the current client time, so the second tip is set
            // ShowGameStartPromptSecond seconds after entering.
            Main.Inst.ClientWorld.FightEventProcessor.Add(evt, ClientTimeMgr.Now);
        }

        public override void Exit()
        {
            base.Exit();

            Main.Inst.BattleUI.GetUI<UIFightCountdown>().Hide();
            
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // Leaves as soon as the server reports any state other than FIGHT_COUNTDOWN, moving to
            // that state's id.
            if(Main.Inst.ClientWorld.GameProcedure.nServerGameState != nStateID)
            {
                this.FSM.ChangeState(Main.Inst.ClientWorld.GameProcedure.nServerGameState);
            }
        }



    }
}
