/*
 * Protocol handlers that copy server fight messages into the shared game procedure. Game state,
 * match data and the countdown target are only stored here; the fight sub-states read them on
 * their next tick. The winner message is the one that drives the state machine directly, and only
 * on the winning client.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class CGameProcedureNetWork
    {
        [ProtocolHandler(ProtoID.F2C_GameState)]
        static void Handler_GameState(INetSession session, object _msg)
        {
            var msg = (F2C_GameState)_msg;
            Main.Inst.ClientWorld.GameProcedure.nServerGameState = msg.nGameState;
        }

        [ProtocolHandler(ProtoID.F2C_Winner)]
        static void Handler_Winner(INetSession session, object _msg)
        {
            var msg = (F2C_Winner)_msg;

            // Only the winning client reacts. The result panel appears after a configured delay
            // with the player's name, kills, ranking and the match's fighter count. The end
            // message moves the fight sub-machine to FightEnd.
            if(Helper.LocalFighter.PlayerUID == msg.uWinnerUID)
            {
                var dataProfiler = Helper.LocalFighter.GetComp<ClientDataProfiler>();
                var evt = new IntervalEvent(GlobalGameData.Inst.DelayShowFightResultSecond);
                evt.ExecuteEvent = () =>
                {
                    Main.Inst.BattleUI.GetUI<UIWin>().Show(Main.Inst.Player.Name, dataProfiler.kill, dataProfiler.ranking, Main.Inst.ClientWorld.GameProcedure.GameData.nFightNum);
                };
                Main.Inst.ClientWorld.FightEventProcessor.Add(evt, ClientTimeMgr.Now);
                Main.Inst.ClientWorld.GameProcedure.gameFSM.FireMsg("handler_winner", "OnMsg_GameEnd");
            }
            
        }

        [ProtocolHandler(ProtoID.F2C_GameData)]
        static void Handler_GameData(INetSession session, object _msg)
        {
            var msg = (F2C_GameData)_msg;
            var gameProcedure = Main.Inst.ClientWorld.GameProcedure;
            // The whole match data object is replaced, and the data tips panel is told to refresh.
            gameProcedure.GameData = msg;

            Main.Inst.BattleUI.GetUI<UIDataTips>().OnDataChanged();
        }

        [ProtocolHandler(ProtoID.F2C_FightCountdownInfo)]
        static void Handler_FightCountdownInfo(INetSession session, object _msg)
        {
            var msg = (F2C_FightCountdownInfo)_msg;

            Main.Inst.ClientWorld.GameProcedure.CountdownTargetUnixTime = msg.nCountdownTargetUnixTime;
        }
    }
}
