/*
 * Holds the client's view of a match and builds the top-level game state machine. Network handlers
 * write the server's game state, countdown target and match data into the properties here. The
 * fight sub-states poll these values each tick to follow the server. Init registers the top-level
 * states plus a Fight state with its own nested machine. OnFightSceneShutdown returns the shared
 * match fields to their defaults when the fight state exits.
 */
using Cool.Share.Protocol;

namespace Cool
{
    public class CWorldGameProcedure : GameProcedure
    {
        F2C_GameData m_GameData;

        /// <summary>
        /// Starts at FIGHT_READY, so a freshly entered ready sub-state sees no difference and stays
        /// put until the server reports something else.
        /// </summary>
        int m_nServerGameState = GameStateID.FIGHT_READY;

        public int nServerGameState
        {
            get { return m_nServerGameState; }
            set { m_nServerGameState = value; }
        }
        public int CountdownTargetUnixTime { get; set; }

        public int nSurvivalFighterNum
        {
            get
            {
                if(m_GameData != null)
                {
                    // The alive count is total minus dead: 10 fighters with 3 dead gives 7. It is
                    // 0 until match data arrives.
                    return m_GameData.nFightNum - m_GameData.nDeadNum;
                }
                return 0;
            }
        }
        public F2C_GameData GameData { get { return m_GameData; } set { m_GameData = value; } }


        public override void Init()
        {
            base.Init();

            gameFSM.AddState(new GameState_None());
            gameFSM.AddState(new GameState_Loading());
            gameFSM.AddState(new GameState_Login());
            gameFSM.AddState(new GameState_Lobby());

            {
                var state = new GameState_Fight();
                state.SubFSM = new FSM();
                state.SubFSM.AddState(new GameState_None());
                state.SubFSM.AddState(new GameState_FightReady());
                state.SubFSM.AddState(new GameState_FightCountdown());
                state.SubFSM.AddState(new GameState_FightRunning());
                state.SubFSM.AddState(new GameState_FightEnd());
                // The sub-machine is parked in None so that entering Fight can switch it to
                // FightReady.
                state.SubFSM.ChangeState<GameState_None>();
                gameFSM.AddState(state);
            }




            gameFSM.ChangeState<GameState_None>();
        }

        public void OnMsg_SceneReadyRun(CSceneBase scene)
        {
            gameFSM.FireMsg(this, "OnMsg_SceneReadyRun", scene);
        }


        public void OnFightSceneShutdown()
        {
            m_nServerGameState = GameStateID.FIGHT_READY;
            m_GameData = null;
            CountdownTargetUnixTime = 0;
        }
    }
}
