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

        public void InitPanel(string szPanelName, GameObject go, UIPanelMonoBehavior.UIType uiType)
        {
        }
    }
}
