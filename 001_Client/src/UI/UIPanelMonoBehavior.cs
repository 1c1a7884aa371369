using UnityEngine;


namespace Cool
{
    public class UIPanelMonoBehavior : MonoBehaviour
    {
        public enum UIType
        {
            UGUI2D,
        }
        private bool m_bIsInited = false;
        public UIType uiType = UIType.UGUI2D;
        public bool IsDontDestroy = true;


        private void Awake()
        {
#if ! UNITY_EDITOR
            Init();
#endif
        }

        public void Init()
        {
            if (m_bIsInited == false)
            {
                m_bIsInited = true;

                if (IsDontDestroy)
                {
                    DontDestroyOnLoad(gameObject);
                }

                gameObject.name = gameObject.name.Replace("(Clone)", "");
                Main.Inst.InitPanel(gameObject.name, gameObject, uiType);
            }
        }
    }
}
