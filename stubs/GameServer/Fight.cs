// Stands in for the game's fight server (not part of the project): one fight's state (fighters, countdown, moves)
// and what it tells the clients. Everything runs on the main loop's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Cool;
using Cool.ESNetProcess;
using Cool.Share.Protocol;
using static GameServer.Rules;

namespace GameServer
{
    class Fighter
    {
        public Fight Fight;
        public uint ObjID, VerifyCode;
        public ulong Uid;
        public string Name;
        public config.player.PlayerConfig Hero;
        public ServerSession Session;
        public bool LoggedIn, Dead, Gone, OutOfBlue;
        public float X, Z, Hp, MaxHp, Speed;
        public CoolVector3 Forward, Face;
        public PostureState Posture = PostureState.Stand;
        public readonly List<CoolVector2> Path = new List<CoolVector2>();
        public float PathSpeed;
        public bool PathToEdge;
        public float ShownX = float.NaN, ShownZ;
        public int Kills;
        // combat
        public AttackType Atk = AttackType.Fist;
        public readonly Dictionary<int, int> Ammo = new Dictionary<int, int>();
        public readonly Dictionary<int, long> CdEnd = new Dictionary<int, long>();
        public bool Reloading;
        public Cast Casting;
        public readonly List<Buff> Buffs = new List<Buff>();
        // items: equipment by slot (EquiptType), its embedded items by embed slot, the bag
        public readonly int[] Equip = new int[9];
        public readonly int[,] Embed = new int[9, 3];
        public readonly List<BagItem> Bag = new List<BagItem>();
        public float Armor, ShootRate;

        public bool Alive { get { return !Dead && !Gone; } }

        public void Send(object msg)
        {
            if (Session != null)
                Session.Send(msg);
        }

        public float Dist(float x, float z)
        {
            return (float)Math.Sqrt((X - x) * (X - x) + (Z - z) * (Z - z));
        }
    }

    partial class Fight
    {
        static readonly Dictionary<uint, Fight> s_Fights = new Dictionary<uint, Fight>();
        static uint s_NextId = 1;
        static long s_LastBreath;

        public readonly uint Id;
        public int State = GameStateID.FightReady;
        public int CountdownTarget;
        public readonly List<Fighter> Fighters = new List<Fighter>();
        readonly Sched m_Timers = new Sched();
        readonly long m_Created = Program.Now;
        long m_EndedAt;
        uint m_NextObj = 1;
        int m_DeadNum;

        public Fight()
        {
            Id = s_NextId++;
            s_Fights[Id] = this;
        }

        public uint NewId() { return m_NextObj++; }

        public static Fight Get(uint id)
        {
            Fight fight;
            s_Fights.TryGetValue(id, out fight);
            return fight;
        }

        /// <summary>
        /// The fight not yet over that still counts the player in.
        /// </summary>
        public static Fight FindRunning(ulong uid)
        {
            return s_Fights.Values.FirstOrDefault(f => f.State != GameStateID.FightEnd && f.Find(uid) != null && !f.Find(uid).Gone);
        }

        public Fighter Find(ulong uid)
        {
            return Fighters.FirstOrDefault(f => f.Uid == uid);
        }

        public Fighter FindObj(uint objID)
        {
            return Fighters.FirstOrDefault(f => f.ObjID == objID);
        }

        public IEnumerable<Fighter> Alive { get { return Fighters.Where(f => f.Alive); } }

        /// <summary>
        /// To every fighter that is logged in, but one.
        /// </summary>
        public void Send(object msg, Fighter except = null)
        {
            foreach (Fighter f in Fighters)
                if (f != except && f.LoggedIn && !f.Gone)
                    f.Send(msg);
        }

        public void After(long ms, Action action)
        {
            m_Timers.After(ms, action);
        }

        /// <summary>
        /// A fighter of the match: its hero, hp and a spawn point on the ring around the map's centre, away from the others.
        /// </summary>
        public Fighter AddFighter(ulong uid, string name, int heroId)
        {
            var hero = Get<config.player.PlayerConfig>(heroId);
            Fighter f = new Fighter { Fight = this, ObjID = NewId(), Uid = uid, Name = name, Hero = hero, VerifyCode = (uint)Program.Rand.Next(1, int.MaxValue) };
            f.Hp = f.MaxHp = hero.hpInit;
            f.Speed = hero.baseMoveSpeedInfo.stand;
            Fighters.Add(f);
            int n = Program.Players;
            double angle = 2 * Math.PI * (Fighters.Count - 1) / Math.Max(n, 1) + Program.Rand.NextDouble() * Math.PI / (2 * n);
            f.X = ClampX(CenterX + SpawnRing * (float)Math.Cos(angle));
            f.Z = ClampZ(CenterZ + SpawnRing * (float)Math.Sin(angle));
            float dx = CenterX - f.X, dz = CenterZ - f.Z, len = Math.Max(0.001f, (float)Math.Sqrt(dx * dx + dz * dz));
            f.Forward = V3(dx / len, 0, dz / len);
            f.Face = V3(dx / len, 0, dz / len);
            return f;
        }

        InitFighterDataBase InitData(Fighter f)
        {
            return new InitFighterDataBase
            {
                uPlayerObjID = f.ObjID, uPlayerUID = f.Uid, uSceneID = (uint)SceneId,
                pos = V3(f.X, 0, f.Z), forward = f.Forward, faceForward = f.Face,
                nFighterTblDataID = f.Hero.getIntUid(), nPlayerTblDataID = f.Hero.getIntUid(), fMoveSpeed = f.Speed,
                nGameState = State, bIsDead = f.Dead, bIsOutOfBlue = f.OutOfBlue,
                nCountdownTargetUnixTime = CountdownTarget, postureState = f.Posture,
            };
        }

        static F2C_FighterAppear Appear(Fighter f)
        {
            return new F2C_FighterAppear
            {
                uPlayerObjID = f.ObjID, uPlayerUID = f.Uid, uSceneID = (uint)SceneId,
                pos = V3(f.X, 0, f.Z), forward = f.Forward, faceForward = f.Face,
                nPlayerTblDataID = f.Hero.getIntUid(), fMoveSpeed = f.Speed, bIsDead = f.Dead, postureState = f.Posture,
            };
        }

        F2C_GameData GameData()
        {
            return new F2C_GameData { nFightNum = Fighters.Count, nDeadNum = m_DeadNum };
        }

        /// <summary>
        /// The fighter's properties that the client reads, as (type, value).
        /// </summary>
        IEnumerable<KeyValuePair<int, float>> Properties(Fighter f)
        {
            yield return new KeyValuePair<int, float>((int)config.property.PropertyType.EPT_MAX_HP, f.MaxHp);
            yield return new KeyValuePair<int, float>((int)config.property.PropertyType.EPT_HP, f.Hp);
            yield return new KeyValuePair<int, float>((int)config.property.PropertyType.EPT_MOVE_SPEED, f.Speed);
            yield return new KeyValuePair<int, float>((int)config.property.PropertyType.EPT_BURDEN, f.Hero.burden);
            yield return new KeyValuePair<int, float>((int)config.property.PropertyType.EPT_EXTRA_CARRY_NUM, 0);
        }

        void SendProperties(Fighter f, Fighter to)
        {
            foreach (var kv in Properties(f))
                to.Send(new F2C_UpdateProperty { playerid = f.ObjID, propType = kv.Key, curValue = kv.Value });
        }

        /// <summary>
        /// C2F_FighterLogin: the fighter's own data, the game data, the others to it and it to the others;
        /// a fighter that was in already gets its whole state back. When all are in, the countdown starts.
        /// </summary>
        public void Login(Fighter f, ServerSession session)
        {
            if (f.Session != null && f.Session != session)
            {
                f.Session.UserData = null;
                f.Session.Close();
            }
            bool reconnect = f.LoggedIn;
            f.Session = session;
            session.UserData = f;
            f.LoggedIn = true;
            Global.Log.WriteLine("fight {0}: {1} {2} (obj {3})", Id, f.Name, reconnect ? "is back" : "is in", f.ObjID);

            f.Send(new F2C_InitFighterData { baseData = InitData(f) });
            f.Send(GameData());
            foreach (Fighter o in Fighters)
            {
                if (o == f || !o.LoggedIn || o.Gone)
                    continue;
                f.Send(Appear(o));
                SendProperties(o, f);
                if (!reconnect)
                {
                    o.Send(Appear(f));
                    SendProperties(f, o);
                }
            }
            if (reconnect)
            {
                F2C_SyncReconnectUpdateProperty props = new F2C_SyncReconnectUpdateProperty { playerid = f.ObjID };
                foreach (var kv in Properties(f))
                    props.updatePropertyList.Add(new F2C_SyncProperty { propType = kv.Key, curValue = kv.Value });
                f.Send(props);
            }
            else
                SendProperties(f, f);
            SendState(f, reconnect);

            if (State == GameStateID.FightReady && Fighters.All(o => o.LoggedIn || o.Gone))
                StartCountdown();
        }

        /// <summary>
        /// Countdown (state 11) to CCI00035 seconds from now, then the fight runs (state 12).
        /// </summary>
        public void StartCountdown()
        {
            if (State != GameStateID.FightReady)
                return;
            State = GameStateID.FightCountdown;
            CountdownTarget = (int)(Program.UnixMS / 1000) + CountdownSeconds;
            Global.Log.WriteLine("fight {0}: countdown", Id);
            Send(new F2C_FightCountdownInfo { nCountdownTargetUnixTime = CountdownTarget });
            Send(new F2C_GameState { nGameState = State });
            OnCountdown();
            After(CountdownTarget * 1000L - Program.UnixMS, () =>
            {
                State = GameStateID.FightRunning;
                Global.Log.WriteLine("fight {0}: running", Id);
                Send(new F2C_GameState { nGameState = State });
                OnRunning();
            });
        }

        /// <summary>
        /// The player said no to going back (or asked for a new match): the others no longer see it.
        /// </summary>
        public void LeaveForGood(ulong uid)
        {
            Fighter f = Find(uid);
            if (f == null || f.Gone)
                return;
            Global.Log.WriteLine("fight {0}: {1} left for good", Id, f.Name);
            bool wasAlive = f.Alive;
            f.Gone = true;
            if (f.Session != null)
                f.Session.UserData = null;
            f.Session = null;
            Send(new F2C_Disappear { uObjID = f.ObjID, uSceneID = (uint)SceneId });
            if (wasAlive)
            {
                m_DeadNum++;
                Send(GameData());
            }
            if (State == GameStateID.FightReady && Fighters.Where(o => !o.Gone).All(o => o.LoggedIn) && Fighters.Any(o => !o.Gone))
                StartCountdown();
            CheckEnd();
        }

        public void OnDisconnect(Fighter f)
        {
            Global.Log.WriteLine("fight {0}: {1} disconnected (kept for reconnection)", Id, f.Name);
            f.Session = null;
            StopMove(f);
            if (!f.Dead)
                Lobby.AskBack(f.Uid);
        }

        public static void BreathAll()
        {
            long now = Program.Now;
            int elapsed = (int)(s_LastBreath == 0 ? 0 : now - s_LastBreath);
            s_LastBreath = now;
            foreach (Fight fight in s_Fights.Values.ToList())
                fight.Breath(elapsed);
        }

        void Breath(int elapsed)
        {
            m_Timers.Run();
            foreach (Fighter f in Fighters)
            {
                Walk(f, elapsed / 1000f);
                // a walk cut at the map's edge ends there: the fighter's own view stops there too
                if (f.PathToEdge && f.Path.Count == 0)
                {
                    f.PathToEdge = false;
                    Send(new F2C_ForceFighterPosition { uObjID = f.ObjID, CurrPos = V2(f.X, f.Z) });
                }
                // where the server has it now (the client's debug move cube, GM "-mv 1")
                if (f.X != f.ShownX || f.Z != f.ShownZ)
                {
                    f.ShownX = f.X;
                    f.ShownZ = f.Z;
                    Send(new F2C_LogicGameObjMove { uObjID = f.ObjID, position = V3(f.X, 0, f.Z), forward = f.Forward, speed = f.Path.Count > 0 ? f.PathSpeed : 0 });
                }
            }

            bool anyone = Fighters.Any(f => f.Session != null && !f.Gone);
            if (State == GameStateID.FightReady && Program.Now - m_Created > ReadyWaitSeconds * 1000L)
            {
                if (Fighters.Any(f => f.LoggedIn && !f.Gone))
                    StartCountdown();
                else
                    State = GameStateID.FightEnd;
            }
            if (State == GameStateID.FightEnd && (!anyone || Program.Now - m_EndedAt > 120000))
            {
                m_Timers.Clear();
                s_Fights.Remove(Id);
                Global.Log.WriteLine("fight {0}: closed", Id);
            }
        }

        // ---- moves ----------------------------------------------------------------------------------

        /// <summary>
        /// Follows the fighter's path at its speed (the server's idea of where it is).
        /// </summary>
        static void Walk(Fighter f, float seconds)
        {
            float step = f.PathSpeed * seconds;
            while (step > 0 && f.Path.Count > 0)
            {
                float dx = f.Path[0].X - f.X, dz = f.Path[0].Y - f.Z, d = (float)Math.Sqrt(dx * dx + dz * dz);
                if (d <= step)
                {
                    f.X = f.Path[0].X;
                    f.Z = f.Path[0].Y;
                    f.Path.RemoveAt(0);
                    step -= d;
                }
                else
                {
                    f.X += dx / d * step;
                    f.Z += dz / d * step;
                    f.Forward = V3(dx / d, 0, dz / d);
                    step = 0;
                }
            }
        }

        static void StopMove(Fighter f)
        {
            f.Path.Clear();
            f.PathToEdge = false;
        }

        /// <summary>
        /// C2F_MovePosList: relayed to the others; a move from off the map puts the fighter back (F2C_ForceFighterPosition),
        /// a path that leaves the map ends at its edge.
        /// </summary>
        public void MovePosList(Fighter f, C2F_MovePosList msg)
        {
            if (!f.Alive || msg.CurrPos == null)
                return;
            bool inside = Inside(msg.CurrPos.X, msg.CurrPos.Y);
            f.X = ClampX(msg.CurrPos.X);
            f.Z = ClampZ(msg.CurrPos.Y);
            f.Path.Clear();
            if (!inside)
            {
                Send(new F2C_ForceFighterPosition { uObjID = f.ObjID, CurrPos = V2(f.X, f.Z) });
                return;
            }
            int off = msg.PosList.FindIndex(p => p == null || !Inside(p.X, p.Y));
            f.PathToEdge = off >= 0;
            if (off >= 0)
            {
                CoolVector2 to = msg.PosList[off];
                msg.PosList.RemoveRange(off, msg.PosList.Count - off);
                if (to != null)
                    msg.PosList.Add(Edge(off == 0 ? msg.CurrPos : msg.PosList[off - 1], to));
            }
            f.Path.AddRange(msg.PosList);
            f.PathSpeed = msg.fMoveSpeed > 0 ? msg.fMoveSpeed : f.Speed;
            if (msg.Dir != null)
                f.Forward = V3(msg.Dir.X, 0, msg.Dir.Y);
            msg.uObjID = f.ObjID;
            Send(msg, f);
        }

        /// <summary>
        /// C2F_StopMove: the fighter stands where it says; relayed to the others.
        /// </summary>
        public void StopMove(Fighter f, C2F_StopMove msg)
        {
            StopMove(f);
            if (msg.CurrPos != null)
            {
                if (!Inside(msg.CurrPos.X, msg.CurrPos.Y))
                {
                    f.X = ClampX(msg.CurrPos.X);
                    f.Z = ClampZ(msg.CurrPos.Y);
                    Send(new F2C_ForceFighterPosition { uObjID = f.ObjID, CurrPos = V2(f.X, f.Z) });
                    return;
                }
                f.X = msg.CurrPos.X;
                f.Z = msg.CurrPos.Y;
            }
            msg.uObjID = f.ObjID;
            msg.CurrPos = V2(f.X, f.Z);
            Send(msg, f);
        }

        /// <summary>
        /// FighterChangeFace: the new facing, relayed to the others.
        /// </summary>
        public void ChangeFace(Fighter f, FighterChangeFace msg)
        {
            if (msg.FaceForward != null)
                f.Face = msg.FaceForward;
            msg.uObjID = f.ObjID;
            Send(msg, f);
        }

        /// <summary>
        /// C2F_FighterFaceTarget: the fighter turns to its target (a punch goes where it faces), relayed to the others.
        /// </summary>
        public void FaceTarget(Fighter f, C2F_FighterFaceTarget msg)
        {
            Fighter t = FindObj(msg.uFaceTargetID);
            float dx = t == null ? 0 : t.X - f.X, dz = t == null ? 0 : t.Z - f.Z, len = (float)Math.Sqrt(dx * dx + dz * dz);
            if (len > 0.001f)
                f.Face = V3(dx / len, 0, dz / len);
            Send(new F2C_FighterFaceTarget { uObjID = f.ObjID, uFaceTargetID = msg.uFaceTargetID }, f);
        }

        /// <summary>
        /// C2F_ChangeActorState: stand or crouch, told to everyone (the fighter's own view shows it too), and its speed.
        /// </summary>
        public void ChangePosture(Fighter f, C2F_ChangeActorState msg)
        {
            f.Posture = msg.state;
            Send(new F2C_ChangeActorState { playerid = f.ObjID, state = msg.state });
            UpdateSpeed(f);
        }
    }
}
