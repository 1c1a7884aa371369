/*
 * Represents a loot container in the client scene, built from a server spawn message that carries
 * parallel lists of item types and counts. Area containers reuse an existing scene object found
 * under the container manager's spawn root, at child [area] then [areaIndex], and take their
 * position from it. Package containers load a pooled prefab and take their position from the
 * message. The view is attached when entering a scene that is already active or later through
 * OnSceneActive, and materials are reverted on leaving the scene. Breath is throttled by a random
 * timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cool.Share.Protocol;

namespace Cool
{
    public class ItemContainer : CLogicGameObj
    {
        /// <summary>
        /// Breath passes control to the base class only when this timer has passed, then resets it.
        /// </summary>
        private RandomTimer m_Timer = new RandomTimer(400, 600, true);
        private bool everCheckFogPos = false;
        /// <summary>
        /// Written by CheckFogPos with the position the fog reports as suitable for this container.
        /// </summary>
        private UnityEngine.Vector3 suitFogPos = new UnityEngine.Vector3(0f, 0f, 0f);

        //list of item ID
        private List<int> arrItemType = new List<int>();
        /// <summary>
        /// Index i in both lists describes one entry. The constructors fill them in one loop over
        /// itemType, reading itemCount at the same index.
        /// </summary>
        private List<int> arrItemCount = new List<int>();

        private uint mOpener;

        public int area; //物料生成区域
        public int areaIndex;

        public bool isPackage;  // 女武神背包， isPackage == true时，id对应的是packageId

        public ItemContainer() : base(Cool.Share.Define.OBJ_TYPE.OBJ_ITEM_BASE)
        {
            // Components are added here, so both message constructors, which chain to this one,
            // get the same view, material and occlusion components.
            AddComps();
        }

        public ItemContainer(F2C_SpawnItemContainer msg) : this()
        {
            this.ObjID = msg.id;
            this.area = msg.area;
            this.areaIndex = msg.index;
            this.isPackage = false;

            for (int i = 0; i < msg.itemType.Count; ++i)
            {
                arrItemType.Add(msg.itemType[i]);
                arrItemCount.Add(msg.itemCount[i]);
            }
        }

        public ItemContainer(F2C_SpawnItemContainerPackage msg) : this()
        {
            this.ObjID = msg.id;
            this.isPackage = true;
            // Package containers take their position from the message, while area containers get
            // theirs in SetView from the scene object.
            this.Position = msg.position.ToVector3();
            for (int i = 0; i < msg.itemType.Count; ++i)
            {
                arrItemType.Add(msg.itemType[i]);
                arrItemCount.Add(msg.itemCount[i]);
            }
        }

        /// <summary>
        /// Number of item entries, not the sum of their counts.
        /// </summary>
        public int count
        {
            get { return arrItemType.Count; }
        }

        public LogicGameObjViewComp ViewComp
        {
            get;
            private set;
        }
        
        public override Cool.CoolMath.Vector3 Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
            }
        }

        public uint Opener
        {
            get { return mOpener; }
            set { mOpener = value; }
        }

        private void AddComps()
        {
            ViewComp = AddComp<LogicGameObjViewComp>(new LogicGameObjViewComp());
            CMaterialComp materialComp = AddComp<CMaterialComp>(new CMaterialComp());
            AddComp<CObjOcclusionComp>(new CObjOcclusionComp(), true);
        }

        public override void OnEnterScene(AbstractScene scene)
        {
            base.OnEnterScene(scene);
            // 迷雾前，场景被激活才加载view（避免解码时相机加载）
            if (scene.bIsActive)
            {
                SetView();
            }
        }

        public override void OnLeaveScene()
        {
            // Materials added in SetView are reverted when the container leaves the scene.
            base.OnLeaveScene();
            // 迷雾切场景
            GetComp<CMaterialComp>().RevertMaterials();
        }

        // 迷雾变化： 当场景激活时才处理
        public void OnSceneActive()
        {
            // SetView runs first because it can update Position, which CheckFogPos reads.
            SetView();
            CheckFogPos();
        }

        //虽然是物品容器，但其生命周期很长，比如可以在一个游戏区域内一直存在，所以不能一直占用更新
        public override void Breath(int nElapse)
        {
            // Elapsed time feeds only the timer. The base Breath receives just the current call's
            // nElapse, not the time accumulated since it last ran.
            m_Timer.Update(nElapse);
            if (m_Timer.IsPassed)
            {
                m_Timer.Reset();
                base.Breath(nElapse);
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        private void SetView()
        {
            // Area containers bind to a pre-placed scene object instead of creating one.
            if (!this.isPackage)
            {
                // 物料
                ItemContianerMgr icm = Scene.GetComp<ItemContianerMgr>();
                try
                {
                    // Transform.GetChild throws for an out-of-range index, and the catch below
                    // logs it with the area and index.
                    GameObject game = icm.ItemSpawnRootNode.transform.GetChild(this.area).GetChild(this.areaIndex).gameObject;
                    if (game)
                    {
                        ViewComp.gameObject = game;
                        ViewComp.DontDestroy();
                        // Position is synced to the scene object's world position.
                        Position = game.transform.position.ToCoolMathVector3();
                    }
                    else
                    {
                        Global.Log.Error("Can not find item container game object: {0} {1}", area, areaIndex);
                    }
                }
                catch (Exception e)
                {
                    Global.Log.Exception(e);
                    Global.Log.Error("Can not find item container game object: {0} {1}", area, areaIndex);
                }
            }
            else
            {
                // 女武神
                ViewComp.gameObject = PoolManager.Instance().GetResObj("Item", "Jdqs_M_WJ_Bujixiang_01", PoolManager.eRES_TYPE.RES_ITEM) as GameObject;
                // Records the same bundle and asset names used to fetch the pooled object above.
                ViewComp.AssetbundleInfo = new AssetbundleInfo("Item", "Jdqs_M_WJ_Bujixiang_01", PoolManager.eRES_TYPE.RES_ITEM);
                if (ViewComp.gameObject == null)
                {
                    Global.Log.Error("Can not find package item container game object: {0} {1}", "Item", "Jdqs_M_WJ_Bujixiang_01");
                    return;
                }
            }

            // set color of the package
            if (ViewComp.gameObject != null)
            {
                // Material slots 0 and 1 are added whenever a view object exists, for both kinds
                // of container.
                CMaterialComp materialComp = GetComp<CMaterialComp>();
                materialComp.AddNewMaterials(0, "Custom/OccTransVF");
                var material = PoolManager.Instance().GetResObj("Material", "Jdts_Jianzhu_D_01_L"
                    , PoolManager.eRES_TYPE.RES_MATERIAL) as Material;
                materialComp.AddNewMaterials(1, material);
            }
        }

        //计算能适合的迷雾位置
        private void CheckFogPos()
        {
            // Reads the current Position, so it depends on SetView having run first for area
            // containers.
            Cool.CoolMath.Vector3 pivot = Position;

            BlackFog fog = Main.Inst.ClientWorld.BlackFog;
            suitFogPos = fog.GetSuitPos(pivot.ToUVector3());
        }
    }
}
