/*
 * Top-level fight state that owns the nested fight sub-machine and drives the world while a match
 * is on. Entering marks loading done at once and starts the sub-machine at FightReady. Every tick
 * the scene manager and ping system run; the other world systems run only while the sub-state is
 * countdown or running. Leaving tears down in a fixed order: hide the UI, park the sub-machine in
 * None, clear fight protocols, shut down the scene, reset shared match data, release the battle
 * UI, then close the fight connection.
 */
using UnityEngine.Profiling;

namespace Cool
{
    public class GameState_Fight : NeedLoadingStateBase
    {
       public GameState_Fight() : base(GameStateID.FIGHT) { }

       public override void Enter()
       {
            base.Enter();

            // Set after base.Enter, which clears it, so the after-loaded hook runs from the first
            // tick without waiting for a load.
            m_bIsLoadedFinished = true;


            SubFSM.ChangeState<GameState_FightReady>();
        }

        public override void Exit()
        {
            base.Exit();
            Main.Inst.BattleUI.HideAll();
            // Parks the sub-machine in None so the next Enter starts it again from FightReady.
            SubFSM.ChangeState<GameState_None>();


            var world = Main.Inst.ClientWorld;
            Main.Inst.NetWork.ClearFightServerProtocols();
            world.SceneMgr.ShutdownCurrScene();
            world.OnFightSceneShutdown();
            Main.Inst.BattleUI.OnRelease();
            Helper.UIMaskHide(UIMask.E_TextInfo.DisconnectFight);
            Main.Inst.NetWork.CloseFightConnection();


        }

       public override void Breath(int nElapseMS)
       {
            base.Breath(nElapseMS);

            // Read before the scene manager ticks, so the check below uses the sub-state as it
            // stood at the start of this tick.
            var subState = SubFSM.CurrState.nStateID;

            if(DebugParams.Inst.EnableProfilerSample)
                Profiler.BeginSample("UIBreath");

            Main.Inst.ClientWorld.SceneMgr.Breath(nElapseMS);

            if(DebugParams.Inst.EnableProfilerSample)
                Profiler.EndSample();
            


            // During FightReady only the scene manager and ping system tick; fighters, collision,
            // items, effects, fog and the camera wait until the countdown starts.
            if(subState == GameStateID.FIGHT_COUNTDOWN || subState == GameStateID.FIGHT_RUNNING)
            {
                OnBreath_FightStartRun(nElapseMS);
            }

            CPingPongSystem.Inst.Breath(nElapseMS);

        }

        public void OnBreath_FightStartRun(int nElapseMS)
        {
            var world = Main.Inst.ClientWorld;

            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.BeginSample("UIBreath");


           


            Main.Inst.BattleUI.Breath(nElapseMS);
            

            world.FighterMgr.Breath(nElapseMS);

            world.CollisionObjMgr.Breath(nElapseMS);

            world.MapItemMgr.Breath(nElapseMS);
            world.EffectComp.Breath(nElapseMS);

            world.SmokeScreenEffect.Breath(nElapseMS);
            world.SafeArea.Breath(nElapseMS);
            world.CameraControl.Breath(nElapseMS);


            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.EndSample();

            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.BeginSample("TriggerMgr");

            
            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.EndSample();

            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.BeginSample("BlackFog");
            world.BlackFog.Breath(nElapseMS);
            if (DebugParams.Inst.EnableProfilerSample)
                Profiler.EndSample();


        }

        /// <summary>
        /// Fired by the winner handler. It moves the sub-machine to FightEnd from whatever
        /// sub-state it is in.
        /// </summary>
        public void OnMsg_GameEnd()
        {
            SubFSM.ChangeState<GameState_FightEnd>();
        }

        public void OnMsg_LoadSceneStart(CSceneBase scene)
        {
            // The heartbeat is paused while a fight scene loads and restarted once that scene is
            // active.
            if (scene is FightScene)
            {
                CPingPongSystem.Inst.StopHeartBeat();
            }
        }
        public void OnMsg_SceneActive(CSceneBase scene)
        {
            if (scene is FightScene)
            {
                CPingPongSystem.Inst.StartHeartBeat();
            }
        }
    }
}
