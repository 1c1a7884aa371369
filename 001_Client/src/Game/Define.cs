/*
 * Gathers shared client definitions: enums for animation states, dispatcher operations, load mode,
 * log levels and security and safety policies. It also holds the asset-bundle record, the loading
 * and load callbacks, and the network session, socket and dispatcher contracts. Explicit enum
 * values matter where code compares them, such as LOADTYPE against Main.Inst.LoadType.
 */
using System;
using System.Collections.Generic;
using Cool;

/// <summary>
/// 游戏全局定义
/// 定义全局枚举、结构体等
/// </summary>
// ==========  注意 ==========
// 项目定义不要依赖业务层，否则可能会产生循环引用

namespace Cool
{
    public enum AnimStateType
    {
        Idle,
        Walk,
        Roll,
        Pickup,
        Die,
        Reload,
        Run,
        /// <summary>
        /// Num equals the count of real states (7, Idle through Run), and Max aliases it, so either
        /// can size a table indexed by state.
        /// </summary>
        Num,
        Max = Num,
    }

    /// <summary>
    /// Describes one asset bundle: the loaded bundle handle, its name, the resource names inside
    /// it, a resource type string and whether it is shared.
    /// </summary>
    public struct AssetBundleInfo
    {
        public UnityEngine.AssetBundle bundle;
        public string bundleName;
        public List<string> resNames;
        public string resType;
        public bool shareBundle;
    }

    /// <summary>
    /// Loading界面的回调函数
    /// </summary>
    public delegate int CallBackLoading(params object[] args);

    public enum DispatcherOpCode
    {
        NONE = 0,
        PROTOCOL = 1,
        NEW_CONNECT = 2,
        DISCONNECT = 3
    }

    public enum FighterAnimStateType
    {
        State_Fist = 0,
        State_Gun = 1,
        State_CoolWeapon = 2,
        State_ShotGun = 3,
        State_CoolWeapon_Long = 4,
    }

    public interface IClientSocketHandler<TSocket>
    {
        /// <summary>
        /// len is passed apart from the buffer, so the byte count to send need not equal
        /// buff.Length.
        /// </summary>
        void Send(TSocket socket, byte[] buff, uint len);

        void Send(TSocket socket, object msg);

        void CloseSocket(TSocket socket);
    }

    /// <summary>
    /// 加载进度接口
    /// </summary>
    public interface ILoadingProgress
    {
        int TotalWeight { get; }

        int CurrWeight { get; }

        string Name { get; set; }
    }

    public interface INetSession
    {
        void Send(object msg);

        void Send(byte[] bytes);

        void Close();

        object UserData { get; set; }

        UInt32 SessionID { get; set; }

        void OnConnect();

        void OnDisconnect();

        /// <summary>
        /// The callback receives the session itself, so one handler can serve several sessions.
        /// </summary>
        void SetDisconnectHandler(Action<INetSession> action);
    }

    public interface IProtocolDispatcher
    {
        void Breath(bool bForceProcessAll);

        int GetLeftPackCount();
    }

    public enum LOADTYPE
    {
        /// <summary>
        /// ClientWorld tests for LT_ASSETBUNDLE to decide whether battle bundles are released when
        /// the fight scene shuts down.
        /// </summary>
        LT_RESOURCE = 0,
        LT_ASSETBUNDLE = 1,
    }

    public delegate void LoadCallback(UnityEngine.Object resLoaded);

    /// <summary>
    /// 日志级别
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// All and Disable sit below Info at -2 and -1, so the values do not form a plain severity
        /// ramp starting at zero.
        /// </summary>
        All = -2,
        Disable = -1,
        Info = 0,
        Warning = 1,
        Error = 2,
        Exception = 3
    }

    /// <summary>
    /// 安全规则等级
    /// </summary>
    public enum SecurityLevel
    {
        /// <summary>
        /// 无，不做任何校验
        /// </summary>
        None = 0,

        /// <summary>
        /// 低（校验下限）
        /// </summary>
        Low,

        /// <summary>
        /// 中（校验中限）
        /// </summary>
        Middle,

        /// <summary>
        /// 高（校验上限）
        /// </summary>
        High,
    }

    /// <summary>
    /// 日志输出方式
    /// </summary>
    public enum OutputMode
    {
        /// <summary>
        /// Implicit values: File is 0, Unity is 1 and LogWnd is 2.
        /// </summary>
        File = 0, Unity, LogWnd
    }

    /// <summary>
    /// 内存、文件越界等安全策略处理
    /// </summary>
    public enum SafetyMeasure
    {
        /// <summary>
        /// 中断
        /// </summary>
        Break,

        /// <summary>
        /// 退出
        /// </summary>
        Quit,

        /// <summary>
        /// Has no summary; by its position its value is 2, between Quit and AutoUpload.
        /// </summary>
        LogWnd,

        /// <summary>
        /// 上传日志
        /// </summary>
        AutoUpload,
    }
}
