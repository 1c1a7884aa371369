// Stands in for the game's lobby server (not part of the project): login, matching N players into a fight, reconnection.
using System.Collections.Generic;
using System.Linq;
using Cool;
using Cool.ESNetProcess;
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace GameServer
{
    class LobbyPlayer
    {
        public long Id;
        public string Name, Account;
        public ServerSession Session;
    }

    static class Lobby
    {
        static readonly Dictionary<string, long> s_Ids = new Dictionary<string, long>();
        static readonly Dictionary<string, LobbyPlayer> s_Online = new Dictionary<string, LobbyPlayer>();
        static readonly List<KeyValuePair<LobbyPlayer, C2L_MatchRequest>> s_Queue = new List<KeyValuePair<LobbyPlayer, C2L_MatchRequest>>();

        public static void Register(Port port)
        {
            port.On(ProtoID.C2L_Login, OnLogin);
            port.On(ProtoID.C2L_MatchRequest, OnMatchRequest);
            port.On(ProtoID.C2L_CancelMatch, OnCancelMatch);
            port.On(ProtoID.C2L_ReconnectionInquiry, OnReconnectionInquiry);
            port.OnClosed = OnClosed;
        }

        static LobbyPlayer Player(INetSession session)
        {
            return session.UserData as LobbyPlayer;
        }

        /// <summary>
        /// A new id for a new name (the same name keeps its id, so its fight knows it again); a name whose
        /// connection is still up gets L_OTHER_LOGIN.
        /// </summary>
        static void OnLogin(INetSession session, object obj)
        {
            C2L_Login msg = (C2L_Login)obj;
            string name = string.IsNullOrEmpty(msg.name) ? msg.account : msg.name;
            LobbyPlayer online;
            if (s_Online.TryGetValue(name, out online) && online.Session != session && !online.Session.bIsClose)
            {
                Global.Log.WriteLine("login {0}: already logged in", name);
                session.Send(new L2C_LoginRep { code = Errno.L_OTHER_LOGIN, account = msg.account ?? "", name = name, id = 0 });
                return;
            }

            long id;
            if (!s_Ids.TryGetValue(name, out id))
                s_Ids[name] = id = 10000 + s_Ids.Count + 1;
            LobbyPlayer player = new LobbyPlayer { Id = id, Name = name, Account = msg.account ?? "", Session = (ServerSession)session };
            session.UserData = player;
            s_Online[name] = player;
            Global.Log.WriteLine("login {0}: id {1}", name, id);
            session.Send(new L2C_LoginRep { code = Errno.Success, account = player.Account, name = name, id = id });
            AskBack((ulong)id);
        }

        /// <summary>
        /// A player whose fight still runs is asked whether to go back: at login, and when its fight link drops while
        /// its lobby session is up.
        /// </summary>
        public static void AskBack(ulong uid)
        {
            LobbyPlayer player = s_Online.Values.FirstOrDefault(p => (ulong)p.Id == uid);
            if (player == null || Fight.FindRunning(uid) == null)
                return;
            // after the lobby's views have loaded: the inquiry goes to the hero selection view
            Program.Timers.After(2000, () =>
            {
                if (!player.Session.bIsClose && Fight.FindRunning(uid) != null)
                    player.Session.Send(new L2C_ReconnectionInquiry());
            });
        }

        /// <summary>
        /// Queues the player; when N have asked, a fight is made for them and each hears L2C_MatchSuccess.
        /// Asking for a new match while an old fight still waits for the player means "no" to going back.
        /// </summary>
        static void OnMatchRequest(INetSession session, object obj)
        {
            C2L_MatchRequest msg = (C2L_MatchRequest)obj;
            LobbyPlayer player = Player(session);
            if (player == null)
                return;

            var hero = config.TableConfigs.getConfById<config.player.PlayerConfig>((int)msg.nPlayerTblId);
            if (hero == null || !hero.isOpen)
            {
                session.Send(new L2C_ErrorMsg { errMsg = Errno.HERO_TYPE_INVLIAD });
                return;
            }

            Fight old = Fight.FindRunning((ulong)player.Id);
            if (old != null)
                old.LeaveForGood((ulong)player.Id);

            s_Queue.RemoveAll(kv => kv.Key == player);
            s_Queue.Add(new KeyValuePair<LobbyPlayer, C2L_MatchRequest>(player, msg));
            Global.Log.WriteLine("match request {0}: hero {1}, {2} of {3} waiting", player.Name, hero.getUid(), s_Queue.Count, Program.Players);
            if (s_Queue.Count < Program.Players)
                return;

            var matched = s_Queue.GetRange(0, Program.Players);
            s_Queue.RemoveRange(0, Program.Players);
            Fight fight = new Fight();
            foreach (var kv in matched)
                fight.AddFighter((ulong)kv.Key.Id, kv.Key.Name, (int)kv.Value.nPlayerTblId);
            foreach (var kv in matched)
                kv.Key.Session.Send(MatchSuccess(fight, fight.Find((ulong)kv.Key.Id), kv.Value.matchType));
        }

        static L2C_MatchSuccess MatchSuccess(Fight fight, Fighter fighter, MatchType matchType)
        {
            return new L2C_MatchSuccess
            {
                matchType = matchType,
                battleServerIP = "127.0.0.1",
                battleServerPort = (uint)Program.FightPort,
                player = new FighterDBData { nPlayerTblId = fighter.Hero.getIntUid(), uRoleUID = fighter.Uid, verifyCode = fighter.VerifyCode, name = fighter.Name },
                uWorldID = fight.Id,
                mapID = (uint)Rules.SceneId,
            };
        }

        static void OnCancelMatch(INetSession session, object obj)
        {
            LobbyPlayer player = Player(session);
            bool removed = player != null && s_Queue.RemoveAll(kv => kv.Key == player) > 0;
            session.Send(new L2C_CancelMatchResponse { success = removed });
        }

        /// <summary>
        /// "Yes, take me back": the same fight's address again.
        /// </summary>
        static void OnReconnectionInquiry(INetSession session, object obj)
        {
            LobbyPlayer player = Player(session);
            Fight fight = player == null ? null : Fight.FindRunning((ulong)player.Id);
            if (fight == null)
            {
                session.Send(new L2C_ErrorMsg { errMsg = Errno.CURR_ROOM_CLOSE });
                return;
            }
            Global.Log.WriteLine("{0} goes back to fight {1}", player.Name, fight.Id);
            session.Send(MatchSuccess(fight, fight.Find((ulong)player.Id), MatchType.standard));
        }

        static void OnClosed(ServerSession session)
        {
            LobbyPlayer player = Player(session);
            if (player == null)
                return;
            s_Queue.RemoveAll(kv => kv.Key == player);
            LobbyPlayer online;
            if (s_Online.TryGetValue(player.Name, out online) && online == player)
                s_Online.Remove(player.Name);
        }
    }
}
