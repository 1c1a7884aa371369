/*
 * Runs the client's two server connections, lobby and fight, each as a ServerLink that owns one
 * ServerSession, a protobuf formatter and a dispatcher with handlers from its own namespace.
 * Socket callbacks report NEW_CONNECT or DISCONNECT through SetClientOpCode. The dispatcher's
 * OnNewConnect and OnDisConnect check that the pack belongs to the current session before firing
 * that link's onConnected or onLost. Breath drives both dispatchers, and it is the only place
 * where a lost lobby link is reconnected, once its retry timer has passed.
 */
using System;
using ESNet;
using Cool.ESNetProcess;

namespace Cool
{
    /// <summary>
    /// 客户端网络：大厅连接与战斗服连接，各自的协议处理器
    /// </summary>
    public class NetWork
    {
        /// <summary>
        /// 一条到服务器的连接：收发、派发到协议处理函数
        /// </summary>
        class ServerLink : SocketHandlerBase<ServerSession>, IESNetClientHandler
        {
            /// <summary>
            /// A pack whose arg is not the current session's connection is ignored, so events for a
            /// replaced connection fire no callbacks.
            /// </summary>
            class Dispatcher : ProtocolDispatcherBase<ServerSession>
            {
                public ServerLink Link;

                public Dispatcher() : base(50) { }

                protected override ServerSession GetSession(ProtocolPack pack)
                {
                    return Link.m_Session.Connection == pack.arg ? Link.m_Session : null;
                }

                public override void OnNewConnect(ProtocolPack pack)
                {
                    if (GetSession(pack) == null)
                        return;
                    Link.m_Session.OnConnect();
                    if (Link.m_OnConnected != null)
                        Link.m_OnConnected();
                }

                public override void OnDisConnect(ProtocolPack pack)
                {
                    if (GetSession(pack) == null)
                        return;
                    Link.m_Session.OnDisconnect();
                    if (Link.m_OnLost != null)
                        Link.m_OnLost();
                }
            }

            readonly string m_szName;
            /// <summary>
            /// Starts with no connection, so Send and Close do nothing until Connect replaces this
            /// session.
            /// </summary>
            ServerSession m_Session = new ServerSession();
            Action m_OnConnected;
            Action m_OnLost;

            public ServerLink(string szName, IProtocolSettings settings, string szHandlerNameSpace)
            {
                m_szName = szName;
                MsgFormatter = new ProtoBufFormatter { nProtocolIDByteLen = 4 };
                ProtocolFormatter = new ProtocolFormatter();
                ProtocolSettings = settings;
                ProtocolDispatcher = new Dispatcher { Link = this };
                // Fills the handler table from the given namespace, which gives the lobby and
                // fight links different handlers over the same settings.
                Cool.ProtocolSettings.GetAllProtocolHandlers("Game", szHandlerNameSpace, ProtocolDispatcher.ProtocolHandlers);
            }

            public void Connect(string ip, int port, Action onConnected, Action onLost = null)
            {
                // Closes any previous connection first; if its DISCONNECT is dispatched after the
                // new session is set, GetSession no longer matches it and no onLost fires for it.
                Close();
                Global.Log.Debug("connect {0} server {1}:{2}", m_szName, ip, port);
                m_OnConnected = onConnected;
                m_OnLost = onLost;
                // Each attempt gets a fresh session with this link as its SocketHandler, so
                // ServerSession.Send and Close route back here.
                m_Session = new ServerSession { SocketHandler = this };
                m_Session.Connection = ESNetConnection.Connect(ip, port, this);
            }

            public void Send(object msg)
            {
                // Messages sent before any Connect are dropped.
                if (m_Session.Connection != null)
                    Send(m_Session.Connection, msg);
            }

            public void Close()
            {
                if (m_Session.Connection != null)
                    CloseSocket(m_Session.Connection);
            }

            public void Breath()
            {
                ProtocolDispatcher.Breath(false);
            }

            public void ClearPacks()
            {
                ProtocolDispatcher.ClearPacks();
            }

            public void OnConnected(ESNetConnection connection, bool success)
            {
                if (success)
                    ProtocolDispatcher.SetClientOpCode(connection, DispatcherOpCode.NEW_CONNECT);
                else
                {
                    Global.Log.Warning("can not connect {0} server", m_szName);
                    // A failed connect is reported with DISCONNECT, the same op code as a broken
                    // link, so for the lobby it leads to a retry just as a drop does.
                    ProtocolDispatcher.SetClientOpCode(connection, DispatcherOpCode.DISCONNECT);
                }
            }

            public void OnConnectionBroken(ESNetConnection connection)
            {
                Global.Log.Debug("{0} server connection broken", m_szName);
                ProtocolDispatcher.SetClientOpCode(connection, DispatcherOpCode.DISCONNECT);
            }

            public override void OnReceiveData(ESNetConnection connection, int nProtocolID, byte[] data)
            {
                RecordStat(nProtocolID, data, data.Length, true);
                base.OnReceiveData(connection, nProtocolID, data);
            }

            public override void DoSend(ESNetConnection socket, int nProtocolID, byte[] buff, uint len)
            {
                RecordStat(nProtocolID, buff, (int)len, false);
                base.DoSend(socket, nProtocolID, buff, len);
            }

            /// <summary>
            /// Does nothing unless ProtocolStatSystem is enabled; otherwise it passes the message
            /// to InComingProto or OutProto and appends a MsgRecord to the matching list.
            /// </summary>
            static void RecordStat(int nProtocolID, byte[] buff, int len, bool bInComing)
            {
                ProtocolStatSystem stat = ProtocolStatSystem.Inst;
                if (!stat.Enabled)
                    return;
                if (bInComing)
                {
                    stat.InComingProto(nProtocolID, buff);
                    stat.m_aInComingMsgs.Add(new MsgRecord(nProtocolID, buff, len));
                }
                else
                {
                    stat.OutProto(nProtocolID, buff, len);
                    stat.m_aOutMsgs.Add(new MsgRecord(nProtocolID, buff, len));
                }
            }
        }

        ServerLink m_Lobby;
        ServerLink m_Fight;
        /// <summary>
        /// Active only after a lobby loss; Breath reconnects once the timer has passed.
        /// </summary>
        GameTimer m_LobbyRetryTimer = new GameTimer(1.0f, false);

        public NetWork()
        {
            ProtocolSettings settings = new ProtocolSettings();
            // Both links share one settings object that lists every message type in
            // Cool.Share.Protocol.
            settings.AddRange(ProtocolSettings.GetAllProtoTypes("Game", "Cool.Share.Protocol"));
            m_Lobby = new ServerLink("lobby", settings, "Cool.LobbyProtocolHandlers");
            m_Fight = new ServerLink("fight", settings, "Cool.PlayerProtocolHandlers");
        }

        public void ConnectLobby()
        {
            m_Lobby.Connect(GlobalConfig.Inst.LobbyServerIP, GlobalConfig.Inst.LobbyServerPort, OnLobbyConnected, OnLobbyLost);
        }

        /// <summary>
        /// 大厅连上：登录过的玩家用保存的名字重登
        /// </summary>
        void OnLobbyConnected()
        {
            Helper.UIMaskHide(UIMask.E_TextInfo.DisconnectLobby);
            // Only when CanLogin holds: the UnLogin mask is shown, then the login is sent again.
            if (Main.Inst.Player.CanLogin)
            {
                Helper.UIMaskShow(UIMask.E_TextInfo.UnLogin);
                Main.Inst.Player.SendPlayerLogin();
            }
        }

        /// <summary>
        /// 大厅断开或连不上：提示并稍后重连
        /// </summary>
        void OnLobbyLost()
        {
            Helper.UIMaskShow(UIMask.E_TextInfo.DisconnectLobby);
            // Reset before activating, so the wait starts from this loss.
            m_LobbyRetryTimer.Reset();
            m_LobbyRetryTimer.bIsActive = true;
        }

        /// <summary>
        /// 匹配成功后连接战斗服，连上即进入战斗状态
        /// </summary>
        public void ConnectFightServer(string ip, int port)
        {
            // No onLost is given, so losing the fight server fires no callback from this class.
            m_Fight.Connect(ip, port, () => Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Fight>());
        }

        public void SendToLobby(object msg)
        {
            m_Lobby.Send(msg);
        }

        public void SendToFightServer(object msg)
        {
            m_Fight.Send(msg);
        }

        public void CloseFightConnection()
        {
            m_Fight.Close();
        }

        public void ClearFightServerProtocols()
        {
            m_Fight.ClearPacks();
        }

        public void Breath()
        {
            if (m_LobbyRetryTimer.bIsActive && m_LobbyRetryTimer.bIsPassed)
            {
                // Deactivated before ConnectLobby, so one expiry makes one attempt; another
                // failure re-arms the timer through OnLobbyLost.
                m_LobbyRetryTimer.bIsActive = false;
                ConnectLobby();
            }
            // Both links are pumped on every call, after any reconnect started above.
            m_Lobby.Breath();
            m_Fight.Breath();
        }
    }
}
