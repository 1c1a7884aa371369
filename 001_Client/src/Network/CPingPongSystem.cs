/*
 * Runs the heartbeat with the fight server and uses its replies to set the client's server time.
 * Breath, driven from outside, sends a ping each time the repeating m_Timer passes. A ping still
 * unanswered at the next pass counts as a disconnect: the heartbeat stops, a prompt and a mask
 * appear, and m_ChangeStateTimer later moves the game to the lobby. OnPong, reached through the
 * F2C_PONG handler on the shared Inst, marks the ping answered and adjusts the time.
 */
using Cool;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    class CPingPongSystem
    {
        bool m_bIsAdjustTimeOK = false;
        GameTimer m_Timer = new GameTimer(5, true);

        public bool bIsAdjustTimeOK { get { return m_bIsAdjustTimeOK; } set { m_bIsAdjustTimeOK = value; } }

        bool m_bIsPinging = false;
        GameTimer m_ChangeStateTimer = new GameTimer(2, false);

        public CPingPongSystem()
        {
        }

        /// <summary>
        /// Starts true so the first timer pass sends a ping rather than reporting a disconnect.
        /// </summary>
        bool m_bIsRecvPong = true;
        public bool bIsRecvPong { get { return m_bIsRecvPong; } set { m_bIsRecvPong = value; } }

        public void StartHeartBeat()
        {
            m_Timer.bIsActive = true;
            m_Timer.Reset();
            m_bIsPinging = false;
            m_bIsRecvPong = true;
        }

        public void StopHeartBeat()
        {
            m_Timer.bIsActive = false;
        }

        void OnDisconnectWithFightServer()
        {
            StopHeartBeat();
            Helper.UIPrompt.SetTip("TSX00069");
            m_ChangeStateTimer.bIsActive = true;
            m_ChangeStateTimer.Reset();
            Helper.UIMaskShow(UIMask.E_TextInfo.DisconnectFight);

            Global.Log.Debug("pingpong found disconnect with fight server");
        }

        public void Breath(int nElapseMS)
        {
            if (m_Timer.bIsActive && m_Timer.bIsPassed)
            {
                m_Timer.Reset();

                // A ping counts as lost only if it was sent and a full timer period passed without
                // OnPong; Ping resets the timer, so each ping gets one whole period.
                if (m_bIsPinging && !m_bIsRecvPong)
                {
                    OnDisconnectWithFightServer();
                }
                else
                {
                    Ping();
                }
            }

            if (m_ChangeStateTimer.bIsActive && m_ChangeStateTimer.bIsPassed)
            {
                // After the timer passes, every Breath checks again, and the lobby switch waits
                // until the fight scene can be unloaded.
                if (Helper.CanUnloadCurrFightScene)
                {
                    m_ChangeStateTimer.bIsActive = false;
                    Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Lobby>();
                    Helper.UIMaskHide(UIMask.E_TextInfo.DisconnectFight);
                }
            }
        }

        static public CPingPongSystem Inst = new CPingPongSystem();

        public void Ping()
        {
            m_bIsPinging = true;
            m_bIsRecvPong = false;
            m_Timer.Reset();
            C2F_PING pingPkg = new C2F_PING();
            pingPkg.ClientTimeUTC = ClientTimeMgr.GetANSITimeMS();
            Main.Inst.NetWork.SendToFightServer(pingPkg);
        }

        public void OnPong(F2C_PONG pong)
        {
            m_bIsRecvPong = true;
            m_bIsPinging = false;
            long now = ClientTimeMgr.GetANSITimeMS();

            // Round trip in milliseconds, measured from the client time the server echoes back.
            // Under 200 ms the server time becomes ServerTimeUTC plus half the round trip, so an
            // rtt of 120 gives ServerTimeUTC + 60; otherwise another ping is sent at once.
            long rtt = now - pong.lastReqClientTimeUTC;
            if (rtt < 200)
            {
                ClientTimeMgr.SetServerTime(pong.ServerTimeUTC + rtt / 2);
                m_bIsAdjustTimeOK = true;
            }
            else
            {
                m_Timer.Reset();
                Ping();
            }

            FPSCounter.Inst.RTT.text = rtt.ToString() + " ms";
        }
    }
}
