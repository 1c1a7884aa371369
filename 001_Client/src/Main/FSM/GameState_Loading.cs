/*
 * First working top-level state. It starts loading the initial resources behind the loading
 * screen. When the loading system reports everything finished, it loads the login UI, hides the
 * loading screen and moves to Login.
 */
using DG.Tweening;
using UnityEngine;

namespace Cool
{
    public class GameState_Loading : StateBase
    {
        GameTimer m_GameTimer = new GameTimer(1);
        public GameState_Loading() : base(GameStateID.LOADING) { }

        public override void Enter()
        {
            base.Enter();

            Main.Inst.ResLoadOpMgr.LoadInitResource();
            Main.Inst.CommonUI.GetUI<UILoading>().Show();
        }

        public override void Breath(int nElapseMS)
        {            
            base.Breath(nElapseMS);

            // The loading system is checked only when the timer has passed, and the timer then
            // restarts.
            if(m_GameTimer.bIsPassed)
            {
                m_GameTimer.Reset();

                if (Helper.LoadingSystem.IsLoadFinished)
                {
                    Main.Inst.LoginUI.LoadAllUI();
                    Main.Inst.CommonUI.GetUI<UILoading>().Hide();

                    FSM.ChangeState<GameState_Login>();
                }
            }
           
        }
    }
}
