/*
 * Boots and drives the client from a MonoBehaviour that survives scene loads. Awake sets things up
 * in a fixed order: logging, config and load type, config tables, game data, scene objects under
 * Main, Player and ClientWorld, four UI systems with their panels per layer, the load and
 * fixed-update managers, and the lobby connection. Start loads the common UI and enters the
 * loading state, while Update and FixedUpdate pass elapsed milliseconds on each frame. InitPanel
 * hands a loaded panel prefab to the UI system that registered it, and UnityLogger writes log
 * lines to the Unity console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    /// <summary>
    /// 程序入口：Unity最先调用，创建并驱动各系统
    /// </summary>
    public class Main : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the latest Main; other code reaches the systems below through it.
        /// </summary>
        public static Main Inst;

        public LOADTYPE LoadType = LOADTYPE.LT_RESOURCE;
        public Player Player { get; private set; }
        public ClientWorld ClientWorld { get; private set; }
        public NetWork NetWork { get; private set; }
        public UISystemBase CommonUI { get; private set; }
        public UISystemBase LoginUI { get; private set; }
        public UISystemBase LobbyUI { get; private set; }
        public UISystemBase BattleUI { get; private set; }
        public ResourceLoadOperationManager ResLoadOpMgr { get; private set; }
        public UpdateProxyMgr FixedUpdateProxyMgr { get; private set; }
        public GameObject Pool { get; private set; }

        Log m_Log;

        void Awake()
        {
            Inst = this;
            DontDestroyOnLoad(gameObject);

            m_Log = new Log();
            m_Log.OutPutLevel = LogType.Debug;
            FileLog fileLog = new FileLog();
            fileLog.Init(Path.Combine(Application.persistentDataPath, "client.log"), 0);
            m_Log.AddLogger(fileLog);
            m_Log.AddLogger(new UnityLogger());
            Global.InitCommonLib(null, m_Log);

            GlobalConfig.Init();
            // The load type is handed to ResourceManager before LoadConfigTables, which reads
            // every table through ResourceManager.Load.
            LoadType = GlobalConfig.Inst.LoadType;
            ResourceManager.Instance.eType = LoadType;
            LoadConfigTables();
            GlobalGameData.Inst.Init();

            // BuildScene has to run before CreateUISystem, which looks up the UI roots by name; a
            // missing root makes transform.Find return null, so reading its gameObject throws.
            BuildScene();
            Player = new Player();
            ClientWorld = new ClientWorld();
            ClientWorld.Init();
            ClientWorld.AfterInit();

            // Each AddPanels call registers panel types on one layer; InitPanel later looks for
            // the panel name in each system's AllPanelInfos.
            CommonUI = CreateUISystem("CommonUI", "UI2DRoot_Common");
            CommonUI.AddPanels(UISystemBase.PanelLayer.Loading, typeof(UILoading));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Tips, typeof(UIPrompt));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Mask, typeof(UIMask));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Guide, typeof(UIDebug));
            LoginUI = CreateUISystem("LoginUI", "UI2DRoot_Login");
            LoginUI.AddPanels(UISystemBase.PanelLayer.First, typeof(UILogin));
            LobbyUI = CreateUISystem("LobbyUI", "UI2DRoot_Lobby");
            LobbyUI.AddPanels(UISystemBase.PanelLayer.Back, typeof(UIMain));
            LobbyUI.AddPanels(UISystemBase.PanelLayer.First, typeof(UISelectHero));
            BattleUI = CreateUISystem("BattleUI", "UI2DRoot_Battle");
            BattleUI.AddPanels(UISystemBase.PanelLayer.Back, typeof(UIFightSceneMain), typeof(UIHUD), typeof(UIMinimap),
                typeof(UIJoyStickMove), typeof(UISkillPanel), typeof(UIFrameUI), typeof(UIWeapon), typeof(UISafeArea),
                typeof(UIDataTips), typeof(UIMapObjectDesc), typeof(UIFightReady), typeof(UIFightCountdown), typeof(UIFightRunning),
                typeof(UIFightEnd));
            BattleUI.AddPanels(UISystemBase.PanelLayer.Second, typeof(UIEquiptWnd), typeof(UIMapItem));
            BattleUI.AddPanels(UISystemBase.PanelLayer.MsgBox, typeof(UIDissembleItem), typeof(UIWin), typeof(UILose));

            ResLoadOpMgr = new ResourceLoadOperationManager();
            FixedUpdateProxyMgr = new UpdateProxyMgr();

            NetWork = new NetWork();
            NetWork.ConnectLobby();
        }

        void Start()
        {
            // Start follows every Awake in the scene, so the common UI loads before the state
            // machine enters the loading state.
            CommonUI.LoadAllUI();
            ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Loading>();
        }

        void Update()
        {
            // Milliseconds are truncated, not rounded: a deltaTime of 0.0166 s gives 16, and the
            // 0.6 ms rest is not carried to the next frame.
            int nElapseMS = (int)(Time.deltaTime * 1000);
            // Network goes first, then pending resource loads, the world and the common UI;
            // CommonUI is the only UI system breathed here.
            NetWork.Breath();
            ResLoadOpMgr.Breath();
            ClientWorld.Breath(nElapseMS);
            CommonUI.Breath(nElapseMS);
        }

        void FixedUpdate()
        {
            // Fixed steps get their length in whole milliseconds, so a fixedDeltaTime of 0.02 s
            // gives 20.
            FixedUpdateProxyMgr.Breath((int)(Time.fixedDeltaTime * 1000));
        }

        void OnApplicationQuit()
        {
            m_Log.Flush();
        }

        /// <summary>
        /// 配置表：前缀表和各表数据都在ConfigData资源中
        /// </summary>
        void LoadConfigTables()
        {
            // The prefix table goes to init first, then each file named in XCONF_FILE_NAMES is
            // loaded, and finishLoad ends the load.
            config.XConfDefinition.init(new config.FileEngine(), LoadConfigData("prefix"));
            foreach (string name in config.XConfDefinition.XCONF_FILE_NAMES)
            {
                config.XConfDefinition.load(name, LoadConfigData(name));
            }
            config.XConfDefinition.finishLoad();
        }

        static byte[] LoadConfigData(string name)
        {
            // Every table is a TextAsset in the ConfigData bundle; if Load gives null or another
            // type, the as-cast yields null and reading bytes throws a NullReferenceException.
            TextAsset asset = ResourceManager.Instance.Load("ConfigData", "ConfigData", name) as TextAsset;
            return asset.bytes;
        }

        UISystemBase CreateUISystem(string szBundleName, string szRootName)
        {
            UISystemBase system = new UISystem_UGUI2D();
            system.Init(transform.Find(szRootName).gameObject, szBundleName);
            return system;
        }

        /// <summary>
        /// 启动场景里Main下的对象：各UI根、迷雾、日志窗、对象池、音频，以及主相机
        /// </summary>
        void BuildScene()
        {
            foreach (string root in new[] { "UI2DRoot_Common", "UI2DRoot_Login", "UI2DRoot_Lobby", "UI2DRoot_Battle" })
                AddChild(transform, root, typeof(RectTransform), typeof(Canvas));
            GameObject profiler = AddChild(transform.Find("UI2DRoot_Common"), "Profiler", typeof(RectTransform));
            FPSCounter fpsCounter = profiler.AddComponent<FPSCounter>();
            fpsCounter.m_Text = AddChild(profiler.transform, "FPS", typeof(Text)).GetComponent<Text>();
            fpsCounter.NetDelay = AddChild(profiler.transform, "NetDelay", typeof(Text)).GetComponent<Text>();
            fpsCounter.RTT = AddChild(profiler.transform, "RTT", typeof(Text)).GetComponent<Text>();
            fpsCounter.NetPackageCount = AddChild(profiler.transform, "NetPackageCount", typeof(Text)).GetComponent<Text>();
            AddChild(transform.Find("UI2DRoot_Battle"), "Canvas_SmokeScreenEffect", typeof(RectTransform), typeof(Canvas));
            Transform blackFog = AddChild(transform, "BlackFog").transform;
            AddChild(blackFog, "Mesh", typeof(MeshFilter), typeof(MeshRenderer));
            AddChild(blackFog, "BlackFogCamera", typeof(Camera));
            AddChild(blackFog, "Canvas", typeof(RectTransform), typeof(Canvas));
            AddChild(transform, "Reporter", typeof(Reporter));
            Pool = AddChild(transform, "Pool");
            gameObject.AddComponent<AudioManager>();
            gameObject.AddComponent<ResourceLoadHelper>();
            gameObject.AddComponent<LoadHelp>();

            // CameraRig is a scene root, not a child of Main, so it needs its own
            // DontDestroyOnLoad; the MainCamera tag lets Camera.main find the camera.
            GameObject cameraRig = new GameObject("CameraRig");
            DontDestroyOnLoad(cameraRig);
            GameObject mainCamera = AddChild(cameraRig.transform, "MainCamera", typeof(Camera), typeof(AudioListener));
            mainCamera.tag = "MainCamera";
        }

        static GameObject AddChild(Transform parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            // Passing false keeps the new object's local position, rotation and scale instead of
            // its world ones.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// 界面预制体加载后，交给注册了它的UI系统
        /// </summary>
        public void InitPanel(string szPanelName, GameObject go, UIPanelMonoBehavior.UIType uiType)
        {
            // Systems are checked in this order, and the first that registered the name gets the
            // prefab; if none did, only an error is logged.
            foreach (UISystemBase system in new[] { CommonUI, LoginUI, LobbyUI, BattleUI })
            {
                if (system.AllPanelInfos.ContainsKey(szPanelName))
                {
                    system.InitPanel(szPanelName, go);
                    return;
                }
            }
            Global.Log.Error("No UI system registered panel {0}", szPanelName);
        }
    }

    /// <summary>
    /// 日志输出到Unity控制台（OutputMode.Unity）
    /// </summary>
    public class UnityLogger : ILogger
    {
        public void OutPut(string s, LogType type)
        {
            // Every trailing newline is removed. Error, Exception and Assert go to LogError,
            // Warning goes to LogWarning, and the rest go to Log.
            s = s.TrimEnd('\n');
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                Debug.LogError(s);
            else if (type == LogType.Warning)
                Debug.LogWarning(s);
            else
                Debug.Log(s);
        }

        public void Flush() { }

        public void Close() { }
    }
}
