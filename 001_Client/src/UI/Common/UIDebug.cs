/*
 * Debug window for inspecting and switching scene objects at runtime. One panel lists a fixed set
 * of labelled scene paths as toggles that activate or deactivate those objects. A second panel
 * shows the Main object and every loaded scene's root objects as a tree; clicking one fills
 * another tree with its descendants down to MAX_DEPTH. Tree nodes keep their Transform in UserData
 * for the click and toggle handlers, and all node IDs come from the shared m_IDGen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Cool
{
    public class UIDebug : UIBase
    {
        Toggle m_ToggleMenuTree;
        Toggle m_ToggleMenuShowHide;
        GameObject m_GOTree;
        TreeViewControl m_TreeViewAllGO;
        TreeViewControl m_TreeViewAllRootGO;
        GameObject m_GOShowHide;
        ScrollRect m_ScrollView;
        GameObject m_Template;
        /// <summary>
        /// Deepest level GenTreeViewDatas descends to, counting the clicked object as depth 0.
        /// </summary>
        const int MAX_DEPTH = 2;
        SimpIDGenInt m_IDGen;
        /// <summary>
        /// Maps each display label to the scene path of the object its show/hide toggle controls.
        /// </summary>
        Dictionary<string, string> m_AllGameObjectPath;
        List<GameObject> m_AllGameObjectsShowHide;
        /// <summary>
        /// Remembers each object found by path, because GameObject.Find cannot locate it again once
        /// it is inactive.
        /// </summary>
        Dictionary<string, GameObject> m_AllGameObjectsFound;

        public UIDebug()
        {
            m_IDGen = new SimpIDGenInt();
            m_AllGameObjectPath = new Dictionary<string, string>
            {
                {"场景根象", "/GameObject" },
                {"宝箱", "/GameObject/ItemSpawn" },
                {"Main Scene_New", "/GameObject/Main Scene_New" },
                {"地板","/GameObject/Main Scene_New/Diban"},
                {"地表","/GameObject/Main Scene_New/Terrain"}
            };
            m_AllGameObjectsShowHide = new List<GameObject>();
            m_AllGameObjectsFound = new Dictionary<string, GameObject>();
        }

        public override void OnInit()
        {
            base.OnInit();

            var closeUI = FindChild<Button>("Btn_Close");
            closeUI.onClick.AddListener(() => { Hide(); });
            
            var toggles = FindChild<Toggle>("Toggle_GameObjectsShowHide");
            // Each time the panel is switched on, the rows are destroyed and rebuilt, so their
            // toggles match the objects' current active states.
            toggles.onValueChanged.AddListener((bool bActived) => {
                m_GOShowHide.SetActive(bActived);
                if(bActived)
                {
                    //先全部删除
                    foreach (var go in m_AllGameObjectsShowHide)
                    {
                       GameObject.Destroy(go);
                    }
                    m_AllGameObjectsShowHide.Clear();
                    //再重建
                    foreach (var pairs in m_AllGameObjectPath)
                    {
                        string path = pairs.Value;                        
                        GameObject item = GameObject.Instantiate(m_Template);
                        m_AllGameObjectsShowHide.Add(item);
                        GameObject goSceneObject = GameObject.Find(path);
                        //隐藏了的对象Find不到，用之前找到的
                        if (goSceneObject == null)
                            m_AllGameObjectsFound.TryGetValue(path, out goSceneObject);
                        // Storing the result keeps the cache current for the next rebuild.
                        m_AllGameObjectsFound[path] = goSceneObject;
                        item.SetActive(true);
                        // goSceneObject is declared inside the loop, so each row's handler
                        // captures its own object.
                        item.GetComponent<Toggle>().onValueChanged.AddListener((bool bActived2) => 
                        {
                            goSceneObject.SetActive(bActived2);
                        });
                        // Set after the listener is attached, but to the object's current active
                        // state, so any callback it raises keeps that state.
                        item.GetComponent<Toggle>().isOn = goSceneObject.activeSelf;
                        var txts = item.GetComponentInChildren<Text>();
                        txts.text = pairs.Key;
                        item.transform.SetParent( m_ScrollView.content, false);
                        item.transform.localScale = Vector3.one;
                    }
                }
            } );
            
            var toggleTrees = FindChild<Toggle>("Toggle_GameObjectsTree");
            toggleTrees.onValueChanged.AddListener((bool bActived) => {
                //激活树
                m_GOTree.SetActive(bActived);
            });
            
            // These lookups run after the listeners are attached, which works because the handlers
            // read the fields only when a toggle changes.
            m_GOTree = FindChild("GO_Tree");
            m_TreeViewAllGO = FindChild<TreeViewControl>("TreeView_AllGO");
            m_TreeViewAllRootGO = FindChild<TreeViewControl>("TreeView_AllRootGO");
            m_GOShowHide = FindChild("GO_MainGameObjects");
            m_ScrollView = FindChild<ScrollRect>("Scroll View");
            m_Template = FindChild("EnabledTemplate");
        }

        protected override void OnShow()
        {
            base.OnShow();
            //1 获取顶层root对象
            GameObject mainRoot = GameObject.Find("Main");
            // Roots are the Main object plus all root objects of every loaded scene.
            List<GameObject> goRoots = new List<GameObject>();
            goRoots.Add(mainRoot);
            for (int i=0;i<SceneManager.sceneCount;i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                goRoots.AddRange(scene.GetRootGameObjects());
            }

            List<TreeViewData> datas = new List<TreeViewData>();
            // A synthetic top node with parent -1 and no UserData groups the roots, so clicking or
            // toggling it does nothing.
            TreeViewData data = new TreeViewData();
            data.Name = "AllRootGameObject";
            data.ParentID = -1;
            data.IsOn = true;
            data.UserData = null;
            int nAllChildRootID = m_IDGen.NextFreeID;
            data.SelfID = nAllChildRootID;
            datas.Add(data);
            foreach (GameObject go in goRoots)
            {
                data = new TreeViewData();
                data.Name = go.name;
                data.ParentID = nAllChildRootID;
                data.IsOn = go.activeSelf;
                data.UserData = go.transform;
                data.SelfID = m_IDGen.NextFreeID;
                datas.Add(data);
            }
            m_TreeViewAllRootGO.Data = datas;
            m_TreeViewAllRootGO.GenerateTreeView();
            m_TreeViewAllRootGO.RefreshTreeView();
            // Handlers are attached after the tree is built. Clicking a node fills the descendant
            // tree, and toggling one sets that object's active state.
            m_TreeViewAllRootGO.ClickItemEvent = onTreeItem;
            m_TreeViewAllRootGO.ToggleItemEvent = onToggleTreeItem;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The root tree is cleared unconditionally, the descendant tree only when it was
            // found.
            if(m_TreeViewAllGO != null)
            {
                m_TreeViewAllGO.Clear();
            }
            m_TreeViewAllRootGO.Clear();
        }

        void onToggleTreeItem(GameObject item, TreeViewData data, bool isOn)
        {
            Transform tran = data.UserData as Transform;
            if(tran != null)
            {
                tran.gameObject.SetActive(isOn);
            }
        }

        void onTreeItem(GameObject item, TreeViewData data)
        {
            Transform tran = data.UserData as Transform;
            if (tran != null)
            {
                List<TreeViewData> datas = new List<TreeViewData>();
                // The descendant tree is rebuilt from scratch on each click, with the clicked
                // object as its root at parent -1.
                GenTreeViewDatas(tran, -1, datas, 0);
                m_TreeViewAllGO.Data = datas;
                m_TreeViewAllGO.GenerateTreeView();
                m_TreeViewAllGO.RefreshTreeView();
                m_TreeViewAllGO.ToggleItemEvent = onToggleTreeItem;
            }
        }

        void GenTreeViewDatas(Transform transform, int parentID, List<TreeViewData> datas, int depth)
        {
            // Example: the clicked object is depth 0, its children depth 1 and grandchildren depth
            // 2. Great-grandchildren reach depth 3 and return, so three levels appear.
            if (depth > MAX_DEPTH) return;
            TreeViewData data = new TreeViewData();
            data.Name = transform.name;
            data.ParentID = parentID;
            data.IsOn = transform.gameObject.activeSelf;
            data.UserData = transform;
            // The ID is taken before recursing so the children can use it as their parent ID.
            data.SelfID = m_IDGen.NextFreeID;
            datas.Add(data);
            for (int i = 0; i < transform.childCount; i++)
            {
                //递归
                GenTreeViewDatas(transform.GetChild(i), data.SelfID, datas, depth + 1);
            }
        }
    }
}
