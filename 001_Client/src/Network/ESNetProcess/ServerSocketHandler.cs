/*
 * Server-side socket handler that links connections to the dispatcher and the session table. New
 * and broken connections are queued on the dispatcher as NEW_CONNECT or DISCONNECT packs, to be
 * handled on its next Breath. Closing a socket removes its session from SessionMgr first, so
 * SessionMgr must be assigned before CloseSocket runs.
 */
using System;
using ESNet;

namespace Cool.ESNetProcess
{
    public class ServerSocketHandler : SocketHandlerBase<ServerSession>, IServerSocketHandler<ESNetConnection>
    {
        private ServerSessionMgr<ServerSession> m_SessionMgr;

        public ServerSessionMgr<ServerSession> SessionMgr
        {
            get { return m_SessionMgr; }
            set { m_SessionMgr = value; }
        }
       
        #region IServerSocketHandler<ESNetConnection> 成员

        public override void CloseSocket(ESNetConnection socket)
        {
            // Reads the session ID from the ConnectionUserData that OnGetNewConnection attached to
            // the socket; this class never sets uSessionID itself.
            UInt32 sessionID = ((ConnectionUserData)socket.GetUserData()).uSessionID;
            m_SessionMgr.RemoveSession(sessionID);

            // The session is removed even when the socket is no longer ON; only an open socket is
            // closed.
            if (socket.GetConnectionState() == ESNetConnectionState.ON)
            {
                socket.Close();
            }
        }

        public void OnGetNewConnection(ESNetConnection connection)
        {
            // Attaches this handler to the connection, so code holding the socket can reach it.
            ConnectionUserData userData = new ConnectionUserData();
            userData.socketHandler = this;
            connection.SetUserData(userData);

            ProtocolDispatcher.SetClientOpCode(connection, DispatcherOpCode.NEW_CONNECT);
            var adr = connection.GetAddress();
            Global.Log.Debug("OnGetNewConnection: ({0} : {1})", adr._cAddress, adr._iPort); 
        }

        public void OnConnectionBroken(ESNetConnection connection)
        {
            ProtocolDispatcher.SetClientOpCode(connection, DispatcherOpCode.DISCONNECT);
            var adr = connection.GetAddress();
            Global.Log.Debug("OnConnectionBroken: ({0} : {1})", adr._cAddress, adr._iPort);
        }

        public void OnServerStart(ESNetServer server, int errorCode)
        {
            Global.Log.Debug("OnServerStart errorCode = " + errorCode);
        }
        #endregion
    }
}
