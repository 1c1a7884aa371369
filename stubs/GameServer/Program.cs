// Stands in for the game's lobby and fight servers (not part of the project): a plain console server on 127.0.0.1,
// built on the project's own ServerSocketHandler, ServerSessionMgr, ServerSession and ProtocolDispatcherBase.
// dotnet run --project stubs/GameServer -- [--lobby-port 9000] [--fight-port 9001] [--players N] [--data 001_Client] [--verbose]
// (--verbose prints every message that comes in)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Cool;
using Cool.ESNetProcess;
using Cool.Share.Define;
using ESNet;

namespace GameServer
{
    /// <summary>
    /// One listening port: the project's socket handler and session manager, with this dispatcher pumped by the main loop.
    /// </summary>
    class Port : ProtocolDispatcherBase<ServerSession>
    {
        class Handler : ServerSocketHandler, IServerSocketHandler<ESNetConnection>
        {
            public new void OnServerStart(ESNetServer server, int errorCode)
            {
                base.OnServerStart(server, errorCode);
                if (errorCode != 0)
                {
                    Console.Error.WriteLine("can not listen: socket error " + errorCode);
                    Environment.Exit(1);
                }
            }
        }

        readonly Handler m_Handler = new Handler();
        public Action<ServerSession> OnClosed;

        public Port(IProtocolSettings settings, int port) : base(10000)
        {
            m_Handler.SessionMgr = new ServerSessionMgr<ServerSession>();
            m_Handler.MsgFormatter = new ProtoBufFormatter { nProtocolIDByteLen = 4 };
            m_Handler.ProtocolFormatter = new ProtocolFormatter();
            m_Handler.ProtocolSettings = settings;
            m_Handler.ProtocolDispatcher = this;
            new ESNetServer(m_Handler).Start("127.0.0.1", port);
        }

        public void On(ProtoID id, ProtocolHandler handler)
        {
            AddProtocolHandler((int)id, (session, msg) =>
            {
                if (Program.Verbose)
                    Global.Log.Debug("<- {0} {1} {2}", session.SessionID, id, System.Text.Json.JsonSerializer.Serialize(msg, msg.GetType()));
                handler(session, msg);
            });
        }

        static SocketHandlerBase<ServerSession>.ConnectionUserData UserData(ProtocolPack pack)
        {
            return ((ESNetConnection)pack.arg).GetUserData() as SocketHandlerBase<ServerSession>.ConnectionUserData;
        }

        protected override ServerSession GetSession(ProtocolPack pack)
        {
            var data = UserData(pack);
            return data == null ? null : m_Handler.SessionMgr.GetSession(data.uSessionID);
        }

        public override void OnNewConnect(ProtocolPack pack)
        {
            ServerSession session = m_Handler.SessionMgr.CreateSession();
            session.Connection = (ESNetConnection)pack.arg;
            session.SocketHandler = m_Handler;
            UserData(pack).uSessionID = session.SessionID;
            m_Handler.SessionMgr.AddSession(session);
            session.OnConnect();
        }

        public override void OnDisConnect(ProtocolPack pack)
        {
            ServerSession session = GetSession(pack);
            if (session == null)
                return;
            session.OnDisconnect();
            m_Handler.SessionMgr.RemoveSession(session.SessionID);
            if (OnClosed != null)
                OnClosed(session);
        }
    }

    /// <summary>
    /// Actions due at a time (ms of Program.Now), run by the main loop.
    /// </summary>
    class Sched
    {
        readonly List<KeyValuePair<long, Action>> m_List = new List<KeyValuePair<long, Action>>();

        public void After(long ms, Action action)
        {
            m_List.Add(new KeyValuePair<long, Action>(Program.Now + ms, action));
        }

        public void Run()
        {
            for (int i = 0; i < m_List.Count; )
            {
                if (m_List[i].Key > Program.Now) { i++; continue; }
                Action action = m_List[i].Value;
                m_List.RemoveAt(i);
                try { action(); }
                catch (Exception e) { Global.Log.Exception(e); }
            }
        }

        public void Clear()
        {
            m_List.Clear();
        }
    }

    class ConsoleLogger : ILogger
    {
        public void OutPut(string s, LogType type)
        {
            Console.WriteLine(s.TrimEnd('\n'));
        }

        public void Flush() { Console.Out.Flush(); }

        public void Close() { }
    }

    static class Program
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        public static long Now { get { return s_Clock.ElapsedMilliseconds; } }
        public static long UnixMS { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }
        public static readonly Random Rand = new Random();
        public static readonly Sched Timers = new Sched();
        public static int Players = 1;
        public static int FightPort = 9001;
        public static bool Verbose;

        static int Main(string[] args)
        {
            int lobbyPort = 9000;
            string data = "001_Client";
            for (int i = 0; i < args.Length; i += 2)
            {
                if (args[i] == "--verbose")
                {
                    Verbose = true;
                    i--;
                    continue;
                }
                if (i + 1 >= args.Length)
                {
                    Console.Error.WriteLine("option " + args[i] + " needs a value");
                    return 2;
                }
                switch (args[i])
                {
                    case "--lobby-port": lobbyPort = int.Parse(args[i + 1]); break;
                    case "--fight-port": FightPort = int.Parse(args[i + 1]); break;
                    case "--players": Players = Math.Max(1, int.Parse(args[i + 1])); break;
                    case "--data": data = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            Log log = new Log { OutPutLevel = LogType.Debug };
            log.AddLogger(new ConsoleLogger());
            Global.InitCommonLib(null, log);
            LoadConfigTables(Path.Combine(data, "Resources", "ConfigData"));
            Rules.Init();

            ProtocolSettings settings = new ProtocolSettings();
            settings.AddRange(ProtocolSettings.GetAllProtoTypes("Game", "Cool.Share.Protocol"));
            Port lobby = new Port(settings, lobbyPort);
            Lobby.Register(lobby);
            Port fight = new Port(settings, FightPort);
            FightHandlers.Register(fight);
            Global.Log.WriteLine("game server: lobby 127.0.0.1:{0}, fight 127.0.0.1:{1}, {2} player(s) a match", lobbyPort, FightPort, Players);

            while (true)
            {
                lobby.ProcessAll();
                fight.ProcessAll();
                Timers.Run();
                Fight.BreathAll();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The config tables, read as the client's Main reads them.
        /// </summary>
        static void LoadConfigTables(string dir)
        {
            config.XConfDefinition.init(new config.FileEngine(), File.ReadAllBytes(Path.Combine(dir, "prefix.bytes")));
            foreach (string name in config.XConfDefinition.XCONF_FILE_NAMES)
                config.XConfDefinition.load(name, File.ReadAllBytes(Path.Combine(dir, name + ".bytes")));
            config.XConfDefinition.finishLoad();
        }
    }
}
