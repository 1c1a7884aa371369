/*
 * First fight sub-state, shown behind the loading screen. On entry it pings and starts the
 * heartbeat. It switches to the fight scene once time adjustment reports success. It leaves for
 * the server's reported state as soon as that state differs from FIGHT_READY.
 */
using System;
using UnityEngine;

namespace Cool
{
    public class GameState_FightReady : StateBase
    {
        bool m_bChangedScene = false;

        GameTimer m_Timer = new GameTimer(1);

        public GameState_FightReady() : base(GameStateID.FIGHT_READY) { }

        public override void Enter()
        {
            base.Enter();
            Main.Inst.CommonUI.GetUI<UILoading>().Show();

            m_Timer.Reset();
            m_bChangedScene = false;

            CPingPongSystem.Inst.Ping();
            CPingPongSystem.Inst.StartHeartBeat();

        }


        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);


            if (CPingPongSystem.Inst.bIsAdjustTimeOK && !m_bChangedScene)
            {
                // Set before the call, so the scene change is tried only once per entry, even when
                // it throws.
                m_bChangedScene = true;
                try
                {
                    Main.Inst.ClientWorld.SceneMgr.ChangeScene(config.Decoder.getIntUid("SCE00002"));
                }
                catch(Exception ex)
                {
                    Global.Log.Exception(ex);
                }
               
            }

            if(Main.Inst.ClientWorld.GameProcedure.nServerGameState != nStateID)
            {
                // When the server jumps straight to FIGHT_END, the battle UI is cleared and the
                // end panel is shown before switching.
                if(Main.Inst.ClientWorld.GameProcedure.nServerGameState == GameStateID.FIGHT_END)
                {
                    Main.Inst.BattleUI.HideAll();
                    Main.Inst.BattleUI.GetUI<UIFightEnd>().Show();
                }

                this.FSM.ChangeState(Main.Inst.ClientWorld.GameProcedure.nServerGameState);
            }

            
        }

        public override void Exit()
        {
            base.Exit();

            Main.Inst.CommonUI.GetUI<UILoading>().Hide();

        
        }

        /// <summary>
        /// Takes the scene-ready message without acting on it.
        /// </summary>
        public void OnMsg_SceneReadyRun(CSceneBase scene)
        {

        }
    }
}
