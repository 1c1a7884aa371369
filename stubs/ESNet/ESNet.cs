// Stands in for the ESNet socket library (the game's TCP transport, not in the tree): a small replacement over
// System.Net.Sockets. A frame on the wire is a 4-byte little-endian payload length, then the payload; the payload
// begins with the game's own 4-byte little-endian protocol id. Callbacks come from background threads; a connection
// reports its break once, whichever side closes it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ESNet
{
    public enum ESNetConnectionState
    {
        OFF,
        CONNECTING,
        ON,
    }

    public class ESNetAddress
    {
        public string _cAddress;
        public int _iPort;
    }

    public interface IServerSocketHandler<TSocket>
    {
        void OnServerStart(ESNetServer server, int errorCode);

        void OnGetNewConnection(TSocket connection);

        void OnReceiveData(TSocket connection, int nProtocolID, byte[] data);

        void OnConnectionBroken(TSocket connection);
    }

    public interface IESNetClientHandler
    {
        void OnConnected(ESNetConnection connection, bool success);

        void OnReceiveData(ESNetConnection connection, int nProtocolID, byte[] data);

        void OnConnectionBroken(ESNetConnection connection);
    }

    public class ESNetConnection
    {
        private const int MAX_FRAME_LEN = 16 * 1024 * 1024;

        private readonly Socket m_Socket;
        private readonly ESNetAddress m_Address;
        private readonly Action<ESNetConnection, int, byte[]> m_OnReceiveData;
        private readonly Action<ESNetConnection> m_OnBroken;
        private readonly object m_Locker = new object();
        private readonly object m_SendLocker = new object();
        private volatile ESNetConnectionState m_State;
        private object m_UserData;

        private ESNetConnection(Socket socket, ESNetAddress address, ESNetConnectionState state,
                                Action<ESNetConnection, int, byte[]> onReceiveData, Action<ESNetConnection> onBroken)
        {
            m_Socket = socket;
            m_Address = address;
            m_State = state;
            m_OnReceiveData = onReceiveData;
            m_OnBroken = onBroken;
        }

        /// <summary>
        /// Connects in the background; the handler hears OnConnected, then the frames, then the break.
        /// </summary>
        public static ESNetConnection Connect(string ip, int port, IESNetClientHandler handler)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            ESNetAddress address = new ESNetAddress { _cAddress = ip, _iPort = port };
            ESNetConnection conn = new ESNetConnection(socket, address, ESNetConnectionState.CONNECTING,
                                                       handler.OnReceiveData, handler.OnConnectionBroken);
            new Thread(() =>
            {
                bool success = false;
                try
                {
                    socket.Connect(IPAddress.Parse(ip), port);
                    lock (conn.m_Locker)
                    {
                        success = conn.m_State == ESNetConnectionState.CONNECTING;
                        if (success) conn.m_State = ESNetConnectionState.ON;
                    }
                }
                catch (Exception)
                {
                }

                if (!success) conn.Close();
                handler.OnConnected(conn, success);
                if (success) conn.ReceiveLoop();
            }) { IsBackground = true, Name = "ESNet connect " + ip + ":" + port }.Start();

            return conn;
        }

        internal static ESNetConnection Accepted(Socket socket, IServerSocketHandler<ESNetConnection> handler,
                                                 Action<ESNetConnection> onBroken)
        {
            IPEndPoint remote = (IPEndPoint)socket.RemoteEndPoint;
            ESNetAddress address = new ESNetAddress { _cAddress = remote.Address.ToString(), _iPort = remote.Port };
            return new ESNetConnection(socket, address, ESNetConnectionState.ON, handler.OnReceiveData, onBroken);
        }

        public ESNetConnectionState GetConnectionState()
        {
            return m_State;
        }

        public ESNetAddress GetAddress()
        {
            return m_Address;
        }

        public object GetUserData()
        {
            return m_UserData;
        }

        public void SetUserData(object userData)
        {
            m_UserData = userData;
        }

        /// <summary>
        /// Sends buff[0..len) as one frame; does nothing once the connection is off.
        /// </summary>
        public void Send(byte[] buff, uint len)
        {
            byte[] frame = new byte[len + 4];
            BinaryPrimitives.WriteInt32LittleEndian(frame, (int)len);
            Buffer.BlockCopy(buff, 0, frame, 4, (int)len);

            lock (m_SendLocker)
            {
                if (m_State != ESNetConnectionState.ON) return;
                try
                {
                    for (int sent = 0; sent < frame.Length; )
                        sent += m_Socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                }
                catch (Exception)
                {
                    // the receiving thread sees the broken socket and reports it
                }
            }
        }

        /// <summary>
        /// Closes the connection; the break is reported from the receiving thread.
        /// </summary>
        public void Close()
        {
            lock (m_Locker)
            {
                if (m_State == ESNetConnectionState.OFF) return;
                m_State = ESNetConnectionState.OFF;
            }

            try
            {
                m_Socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            m_Socket.Close();
        }

        internal void StartReceiving()
        {
            new Thread(ReceiveLoop) { IsBackground = true, Name = "ESNet receive " + m_Address._cAddress + ":" + m_Address._iPort }.Start();
        }

        private void ReceiveLoop()
        {
            byte[] header = new byte[4];
            while (ReadExactly(header, 4))
            {
                int len = BinaryPrimitives.ReadInt32LittleEndian(header);
                if (len < 4 || len > MAX_FRAME_LEN) break;

                byte[] payload = new byte[len];
                if (!ReadExactly(payload, len)) break;

                m_OnReceiveData(this, BinaryPrimitives.ReadInt32LittleEndian(payload), payload);
            }

            Close();
            m_OnBroken(this);
        }

        private bool ReadExactly(byte[] buff, int len)
        {
            try
            {
                for (int read = 0; read < len; )
                {
                    int n = m_Socket.Receive(buff, read, len - read, SocketFlags.None);
                    if (n <= 0) return false;
                    read += n;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class ESNetServer
    {
        private readonly IServerSocketHandler<ESNetConnection> m_Handler;
        private readonly List<ESNetConnection> m_Connections = new List<ESNetConnection>();
        private Socket m_Listener;

        public ESNetServer(IServerSocketHandler<ESNetConnection> handler)
        {
            m_Handler = handler;
        }

        /// <summary>
        /// Listens on ip:port and reports OnServerStart with 0, or with the socket error on failure.
        /// </summary>
        public void Start(string ip, int port)
        {
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(new IPEndPoint(IPAddress.Parse(ip), port));
                listener.Listen(64);
            }
            catch (Exception e)
            {
                listener.Close();
                SocketException se = e as SocketException;
                m_Handler.OnServerStart(this, se != null ? (int)se.SocketErrorCode : -1);
                return;
            }

            m_Listener = listener;
            m_Handler.OnServerStart(this, 0);
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "ESNet accept " + ip + ":" + port }.Start();
        }

        /// <summary>
        /// Stops listening and closes every connection (each reports its break).
        /// </summary>
        public void Stop()
        {
            if (m_Listener != null)
            {
                m_Listener.Close();
                m_Listener = null;
            }

            List<ESNetConnection> connections;
            lock (m_Connections)
            {
                connections = new List<ESNetConnection>(m_Connections);
            }
            foreach (ESNetConnection conn in connections)
            {
                conn.Close();
            }
        }

        private void AcceptLoop(Socket listener)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = listener.Accept();
                }
                catch (Exception)
                {
                    return;
                }

                ESNetConnection conn = ESNetConnection.Accepted(socket, m_Handler, OnBroken);
                lock (m_Connections)
                {
                    m_Connections.Add(conn);
                }
                m_Handler.OnGetNewConnection(conn);
                conn.StartReceiving();
            }
        }

        private void OnBroken(ESNetConnection conn)
        {
            lock (m_Connections)
            {
                m_Connections.Remove(conn);
            }
            m_Handler.OnConnectionBroken(conn);
        }
    }
}
