// Stands in for the game's lobby and fight servers (not part of the project): the game rules they read from the
// config tables (the same tables as the client's), and small message helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using Cool.Share.Protocol;

namespace GameServer
{
    static class Rules
    {
        public static int SceneId;
        public static float MinX, MinZ, MaxX, MaxZ;
        public static List<config.safeArea.SafeAreaConfig> SafeAreas;
        public static List<config.itemSpawn.ItemSpawnPairConfig> Spawns;
        public static int ContainerCapacity;

        public static void Init()
        {
            SceneId = Decoder.getIntUid("SCE00002");
            config.scene.Map map = Get<config.scene.Scene>(SceneId).map;
            MinX = map.pos.x;
            MinZ = map.pos.z;
            MaxX = MinX + map.width;
            MaxZ = MinZ + map.length;
            SafeAreas = All<config.safeArea.SafeAreaConfig>();
            var spawn = All<config.itemSpawn.ItemSpawnConfig>().FirstOrDefault(s => s.map == map);
            ContainerCapacity = spawn == null ? 0 : spawn.containerCapacity;
            Spawns = All<config.itemSpawn.ItemSpawnPairConfig>().Where(p => p.mapConfig == spawn).ToList();
        }

        public static T Get<T>(int uid) where T : class
        {
            return TableConfigs.getConfById<T>(uid);
        }

        public static List<T> All<T>() where T : class
        {
            return TableConfigs.getTableConf<T>().OrderBy(kv => kv.Key).Select(kv => kv.Value as T).ToList();
        }

        public static int Common(string uid) { return TableConfigs.getConfById<config.common.CommonInfoConfig>(uid).value; }
        public static int Need(string uid) { return TableConfigs.getConfById<config.common.ServerNeedInfo>(uid).value; }

        public static int CountdownSeconds { get { return Common("CCI00035"); } }
        public static int ReadyWaitSeconds { get { return Common("CCI00036"); } }
        public static float BlueStartRadius { get { return Need("SNI00002") / 100f; } }
        public static float SpawnRing { get { return Need("SNI00003") / 100f; } }
        public static int DamageTickMS { get { return Need("SNI00004"); } }
        public static int TimeLimitSeconds { get { return Need("SNI00005"); } }
        public static float CenterX { get { return (MinX + MaxX) / 2; } }
        public static float CenterZ { get { return (MinZ + MaxZ) / 2; } }

        public static bool Inside(float x, float z)
        {
            return x >= MinX && x <= MaxX && z >= MinZ && z <= MaxZ;
        }

        public static float ClampX(float x) { return x < MinX ? MinX : x > MaxX ? MaxX : x; }
        public static float ClampZ(float z) { return z < MinZ ? MinZ : z > MaxZ ? MaxZ : z; }

        /// <summary>Where the way from a (on the map) to b (off it) crosses the map's edge.</summary>
        public static CoolVector2 Edge(CoolVector2 a, CoolVector2 b)
        {
            float t = 1;
            if (b.X < MinX || b.X > MaxX)
                t = Math.Min(t, ((b.X < MinX ? MinX : MaxX) - a.X) / (b.X - a.X));
            if (b.Y < MinZ || b.Y > MaxZ)
                t = Math.Min(t, ((b.Y < MinZ ? MinZ : MaxZ) - a.Y) / (b.Y - a.Y));
            return V2(ClampX(a.X + (b.X - a.X) * t), ClampZ(a.Y + (b.Y - a.Y) * t));
        }

        public static CoolVector3 V3(float x, float y, float z) { return new CoolVector3 { X = x, Y = y, Z = z }; }
        public static CoolVector2 V2(float x, float y) { return new CoolVector2 { X = x, Y = y }; }
    }
}
