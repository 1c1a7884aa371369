/*
 * Copies the fight server's ranking, kill count and score into the local fighter's
 * ClientDataProfiler, then asks the data-tips UI to refresh.
 */
using Cool;
using Cool.LobbyProtocolHandlers;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class DataProfilerHandler
    {
        [ProtocolHandler(Share.Define.ProtoID.F2C_DataProfiler)]
        public static void Handler_DataProfiler(INetSession session, object obj)
        {
            F2C_DataProfiler protoData = obj as F2C_DataProfiler;

            ClientDataProfiler comp = Helper.LocalFighter.GetComp<ClientDataProfiler>();
            comp.ranking = protoData.ranking;
            comp.kill = protoData.kill;
            comp.score = protoData.score;

            // The refresh runs after all three fields are written, so the UI reads a complete
            // update.
            Main.Inst.BattleUI.GetUI<UIDataTips>().OnDataChanged();
        }
    }
}
