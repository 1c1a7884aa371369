// Stand-in for Unity's Time, Application, Debug, Screen, SystemInfo and the script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // deltaTime is not capped here, unlike Unity, which clamps it to
            // Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void StepFixed() { fixedTime += fixedDeltaTime; }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        static string s_DataPath = Directory.GetCurrentDirectory();
        static string s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".battlegame");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>The data folder and persistent folder the player program is given.</summary>
        public static void SetPaths(string dataPath, string persistentDataPath)
        {
            s_DataPath = Path.GetFullPath(dataPath);
            if (persistentDataPath != null)
                s_PersistentDataPath = Path.GetFullPath(persistentDataPath);
        }

        public static string dataPath { get { return s_DataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(s_DataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; } }
        /// <summary>
        /// Platform, editor, playing and reachability are fixed values, unlike Unity, which reports
        /// the real device and network state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isQuitting { get; private set; }

        public static void Quit() { isQuitting = true; }

        internal static void Log(LogType type, string message, string stackTrace)
        {
            Console.WriteLine("[" + type + "] " + message);
            if (logMessageReceived != null)
                logMessageReceived(message, stackTrace ?? "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(LogType.Log, message + "", null); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Application.Log(LogType.Warning, message + "", null); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Application.Log(LogType.Error, message + "", Environment.StackTrace); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Application.Log(LogType.Exception, exception.ToString(), exception.StackTrace); }
        /// <summary>
        /// Draws nothing, where Unity draws the line in the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 at 60 Hz, unlike Unity, which reports the real
        /// display or window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>Components that AddComponent adds first when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
