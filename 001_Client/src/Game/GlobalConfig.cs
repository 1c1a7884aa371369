/*
 * Holds the client's lobby and fight server addresses and its load mode. JsonUtility fills them
 * from client.json under StreamingAssets or from JSON text passed in, and the result is exposed
 * through the static Inst.
 */
using System;
using System.IO;
using UnityEngine;

namespace Cool
{
    public class GlobalConfig
    {
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public const string configPath = "client.json";
        /// <summary>
        /// 配置文件读取实例
        /// </summary>
        private static GlobalConfig s_Instance;
        /// <summary>
        /// Null until an Init call parses successfully; a missing file or a parse error leaves the
        /// previous value in place.
        /// </summary>
        public static GlobalConfig Inst { get { return s_Instance; } }

        /// <summary>
        /// JsonUtility fills these public fields by matching their names against the JSON keys.
        /// </summary>
        public string LobbyServerIP;
        public int LobbyServerPort;

        public LOADTYPE LoadType;

        public string FightServerIP;
        public int FightServerPort;
        public static void Init()
        {
            string filePath = Path.Combine(FileUtility.GetStreamingAssetsPath(false), configPath);
            try
            {
                // With no file present, nothing is parsed and s_Instance keeps its previous value.
                if (File.Exists(filePath))
                {
                    string str = File.ReadAllText(filePath);
                    s_Instance = JsonUtility.FromJson<GlobalConfig>(str);
                }
            }
            catch (Exception e)
            {
                Global.Log.Exception(e);
            }
        }

        public static void Init(string data)
        {
            try
            {
                s_Instance = JsonUtility.FromJson<GlobalConfig>(data);
            }
            catch (Exception e)
            {
                Global.Log.Exception(e);
            }
        }
    }
}
