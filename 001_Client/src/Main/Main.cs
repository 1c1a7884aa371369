using System;
using System.IO;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 程序入口：Unity最先调用，创建并驱动各系统
    /// </summary>
    public class Main : MonoBehaviour
    {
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
            LoadType = GlobalConfig.Inst.LoadType;
            ResourceManager.Instance.eType = LoadType;
            LoadConfigTables();
            GlobalGameData.Inst.Init();

            Player = new Player();
            ClientWorld = new ClientWorld();
            ClientWorld.Init();
            ClientWorld.AfterInit();

            CommonUI = CreateUISystem("common");
            CommonUI.AddPanels(UISystemBase.PanelLayer.Loading, typeof(UILoading));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Tips, typeof(UIPrompt));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Mask, typeof(UIMask));
            CommonUI.AddPanels(UISystemBase.PanelLayer.Guide, typeof(UIDebug));
            LoginUI = CreateUISystem("login");
            LoginUI.AddPanels(UISystemBase.PanelLayer.First, typeof(UILogin));
            LobbyUI = CreateUISystem("lobby");
            LobbyUI.AddPanels(UISystemBase.PanelLayer.Back, typeof(UIMain));
            LobbyUI.AddPanels(UISystemBase.PanelLayer.First, typeof(UISelectHero));
            BattleUI = CreateUISystem("battle");
            BattleUI.AddPanels(UISystemBase.PanelLayer.Back, typeof(UIFightSceneMain), typeof(UIHUD), typeof(UIMinimap),
                typeof(UIJoyStickMove), typeof(UISkillPanel), typeof(UIFrameUI), typeof(UIWeapon), typeof(UISafeArea),
                typeof(UIDataTips), typeof(UIMapObjectDesc), typeof(UIFightReady), typeof(UIFightCountdown), typeof(UIFightRunning),
                typeof(UIFightEnd));
            BattleUI.AddPanels(UISystemBase.PanelLayer.Second, typeof(UIEquiptWnd), typeof(UIMapItem), typeof(UIDissembleItem));
            BattleUI.AddPanels(UISystemBase.PanelLayer.MsgBox, typeof(UIWin), typeof(UILose));

            ResLoadOpMgr = new ResourceLoadOperationManager();
            FixedUpdateProxyMgr = new UpdateProxyMgr();
            Pool = new GameObject("Pool");
            Pool.transform.SetParent(transform, false);
            new GameObject("Reporter", typeof(Reporter)).transform.SetParent(transform, false);
            gameObject.AddComponent<AudioManager>();
            GameObject cameraRig = new GameObject("CameraRig");
            DontDestroyOnLoad(cameraRig);
            GameObject mainCamera = new GameObject("MainCamera", typeof(Camera), typeof(AudioListener));
            mainCamera.tag = "MainCamera";
            mainCamera.transform.SetParent(cameraRig.transform, false);

            NetWork = new NetWork();
        }

        void Start()
        {
            CommonUI.LoadAllUI();
            ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Loading>();
        }

        void Update()
        {
            int nElapseMS = (int)(Time.deltaTime * 1000);
            ResLoadOpMgr.Breath();
            ClientWorld.Breath(nElapseMS);
            CommonUI.Breath(nElapseMS);
        }

        void FixedUpdate()
        {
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
            config.XConfDefinition.init(new config.FileEngine(), LoadConfigData("prefix"));
            foreach (string name in config.XConfDefinition.XCONF_FILE_NAMES)
            {
                config.XConfDefinition.load(name, LoadConfigData(name));
            }
            config.XConfDefinition.finishLoad();
        }

        static byte[] LoadConfigData(string name)
        {
            TextAsset asset = ResourceManager.Instance.Load("ConfigData", "config", name) as TextAsset;
            return asset.bytes;
        }

        UISystemBase CreateUISystem(string szBundleName)
        {
            GameObject goUIRoot = new GameObject("UIRoot_" + szBundleName, typeof(RectTransform), typeof(Canvas));
            UISystemBase system = new UISystem_UGUI2D();
            system.Init(goUIRoot, szBundleName);
            return system;
        }

        /// <summary>
        /// 界面预制体加载后，交给注册了它的UI系统
        /// </summary>
        public void InitPanel(string szPanelName, GameObject go, UIPanelMonoBehavior.UIType uiType)
        {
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
