/*
 * Specializes the base scene for fights. It owns map data, item containers and a grid, and it
 * loads the map level asynchronously. On activation it prepares UI and world components and then
 * sends the fighter login, and activation counts as finished only once the local fighter exists.
 * It also collects living fighters inside a circle, a rotated rectangle or a sector on the XZ
 * plane. Search picks the shape and anchor from a search config and can narrow the result to the
 * closest fighter.
 */
using System.Collections.Generic;
using config;
using UnityEngine;
using Cool;
using Cool.CoolMath;
using Vector2 = UnityEngine.Vector2;
using Cool.Share.Define;
using UnityEngine.SceneManagement;
using Cool.PlayerProtocolHandlers;

/// <summary>
/// 战斗场景
/// </summary>
namespace Cool
{
    public class FightScene : CSceneBase
    {
        public ItemContianerMgr ItemContianerMgr { get; private set; }
        public CMapDataComp MapDataComp { get; private set; }
        public GridMgr GridMgr { get; private set; }

        ClientWorld m_ClientWorld;

        public FightScene()
        {
            // Both are registered as scene components; GridMgr is a plain object and is only sized
            // later, in AfterInit.
            ItemContianerMgr = AddComp(new ItemContianerMgr(), true);
            MapDataComp = AddComp(new CMapDataComp());

            GridMgr = new GridMgr();
        }

        #region 附加方法

        public Fighter GetFighter(uint uObjID)
        {
            return LogicGameObjMgr.GetLogicGameObj<Fighter>(uObjID, OBJ_TYPE.FIGHTER);
        }

        #endregion

        #region 基础方法

        public override void Init()
        {
            base.Init();

            // SceneMgr assigns World before calling Init, so GetWorld can resolve the client world
            // here.
            m_ClientWorld = GetWorld<ClientWorld>();
        }

        public override void AfterInit()
        {
            base.AfterInit();
            World.GetComp<BlackFog>().Init(MapDataComp.Size.x, MapDataComp.Size.y, MapDataComp.Height, MapDataComp.Position.x, MapDataComp.Position.z);
            // Map size is scaled by 100 and truncated, so a 12.345 by 80 map gives a 1234 by 8000
            // grid.
            GridMgr.Init((int)(MapDataComp.Size.x * 100), (int)(MapDataComp.Size.y * 100), 1500);
        }

        public override void StartLoad()
        {
            base.StartLoad();

            Main.Inst.ResLoadOpMgr.LoadLevelAsync(SceneTblData.map.res, true);
        }

        public override void OnActive()
        {
            base.OnActive();

            //暂时-不然死亡鲁棒不渲染了
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(m_SceneTblData.map.res.name));

            //加载所有UI-进入战斗场景加载所有UI-战场气氛
            Main.Inst.BattleUI.LoadAllUI();

            //load
            World.GetComp<ClientSafeArea>().Load();
            World.GetComp<SmokeScreenEffect>().Load();

            ItemContianerMgr.OnSceneActive();

            //有些组件不能在Init中处理。必须在这里管理
            m_ClientWorld.BlackFog.OnSceneActive();
            m_ClientWorld.EffectComp.OnSceneActive();

            // Sent last, after UI, safe area, smoke, item containers, fog and effects have been
            // prepared for the scene.
            Main.Inst.Player.SendFighterLogin();
        }

        /**
         * 自己的角色对象是否已经加载完成
         */
        public override bool IsActiveFinished
        {
            // SceneMgr polls this on each Breath while waiting for activation, so the scene does
            // not reach the ready-run step until the local fighter has been created.
            get { return base.IsActiveFinished && Helper.LocalFighter != null; }
        }

        public override void OnSelfFighterEnterScene()
        {
            base.OnSelfFighterEnterScene();

            //小地图设置资源
            bl_MiniMap miniMap = bl_MiniMapUtils.GetMiniMap();
            // Relies on Helper.LocalFighter being set. The minimap gets the map's center and size,
            // then follows the local fighter's view object.
            miniMap.SetWorldInfo(MapDataComp.Center.ToUVector3(), MapDataComp.Size.ToUVector2());
            miniMap.SetTarget(Helper.LocalFighter.ViewComp.gameObject);
            miniMap.ConfigureWorlTarget();
            Main.Inst.BattleUI.GetUI<UIFightSceneMain>().Show();
        }

        public override void OnReadyRun()
        {
            base.OnReadyRun();

            GameState_Fight state = Main.Inst.ClientWorld.GameProcedure.gameFSM.CurrState as GameState_Fight;
            Global.Log.Assert(state != null);
            state.OnMsg_LoadedFinished();
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Unloads the Unity scene that StartLoad loaded, using the same map resource name,
            // after the base has shut down all objects.
            SceneManager.UnloadSceneAsync(SceneTblData.map.res.name);
        }

        #endregion

        #region 模型搜索
        public delegate bool FilterDelegate(Fighter entity);
        /// <summary>
        /// Appends to result without clearing it and skips dead fighters. Squared distances avoid a
        /// square root, and the edge is inclusive: with radius 3 (square 9), a fighter at (2,2)
        /// from pos has a square of 8 and is added.
        /// </summary>
        public void GetCollectBySphere(Vector2 pos, float fRadius, List<Fighter> result, FilterDelegate filter = null)
        {
            if (result == null) return;

            float radiusSquare = fRadius * fRadius;
            Dictionary<uint, LogicGameObj> aObjs = LogicGameObjMgr.GetObjs(OBJ_TYPE.FIGHTER);
            foreach (KeyValuePair<uint, LogicGameObj> kv in aObjs)
            {
                Fighter fighter = (Fighter)kv.Value;
                if (fighter == null || fighter.dead)
                    continue;
                float distSquare = GameUtil.DistanceSquare(pos, fighter.WalkComp.Position.xz());
                if (distSquare > radiusSquare) continue;
                if (filter != null && !filter(fighter)) continue;
                result.Add(fighter);
            }
        }

        /// <summary>
        /// Tests fighters against a rectangle centered on pos, with width across dir and height
        /// along dir, so it reaches height/2 both ahead and behind. Appends to result without
        /// clearing it and skips dead fighters.
        /// </summary>
        public void GetCollectByRect(Vector2 pos, Vector2 dir, float width, float height, List<Fighter> result, FilterDelegate filter = null)
        {
            if (result == null) return;

            float halfWidth = width / 2;
            float halfHeight = height / 2;
            // dir is a local copy, so normalizing it leaves the caller's vector alone. A zero dir
            // stays zero, which maps every fighter onto pos, so all of them pass the bounds.
            dir.Normalize();

            float dtMinX = pos.x - halfWidth;
            float dtMinY = pos.y - halfHeight;
            float dtMaxX = pos.x + halfWidth;
            float dtMaxY = pos.y + halfHeight;

            Dictionary<uint, LogicGameObj> aObjs = LogicGameObjMgr.GetObjs(OBJ_TYPE.FIGHTER);
            foreach (KeyValuePair<uint, LogicGameObj> kv in aObjs)
            {
                Fighter fighter = (Fighter)kv.Value;
                if (fighter == null || fighter.dead)
                    continue;

                //转到矩形的朝向：宽沿x，长沿y
                Vector2 offset = fighter.WalkComp.Position.xz() - pos;
                // Rotates the offset so that dir lines up with +y, then tests it against
                // axis-aligned bounds around pos. With pos (0,0), dir (1,0), width 2 and height
                // 10, a fighter at (4,0.5) maps to (-0.5,4), which lies inside x in [-1,1] and y
                // in [-5,5].
                Vector2 fighterXZVec = pos + new Vector2(dir.y * offset.x - dir.x * offset.y, dir.x * offset.x + dir.y * offset.y);
                if (fighterXZVec.x < dtMinX) continue;
                if (fighterXZVec.x > dtMaxX) continue;
                if (fighterXZVec.y < dtMinY) continue;
                if (fighterXZVec.y > dtMaxY) continue;

                if (filter != null && !filter(fighter)) continue;
                result.Add(fighter);
            }
        }

        /// <summary>
        /// Tests fighters against a sector of the given radius centered on pos, opening fAngle
        /// degrees in total around dir. Appends to result without clearing it and skips dead
        /// fighters.
        /// </summary>
        public void GetCollectBySector(Vector2 pos, Vector2 dir, float radius, float fAngle, List<Fighter> result, FilterDelegate filter = null)
        {
            if (result == null) return;
            
            float radiusSquare = radius * radius;
            Vector2 fighterXZVec = new Vector2();
            Vector2 dirNormalize = new Vector2();
            Dictionary<uint, LogicGameObj> aObjs = LogicGameObjMgr.GetObjs(OBJ_TYPE.FIGHTER);
            foreach (KeyValuePair<uint, LogicGameObj> kv in aObjs)
            {
                Fighter fighter = (Fighter)kv.Value;
                if (fighter == null || fighter.dead)
                    continue;

                fighterXZVec = fighter.WalkComp.Position.xz();

                //分段判断
                float distSquareCenterCheckObj = GameUtil.DistanceSquare(pos, fighterXZVec);
                if (distSquareCenterCheckObj < 0 || distSquareCenterCheckObj > radiusSquare) continue;

                //判定简化二维计算
                dirNormalize = fighterXZVec - pos;
                dirNormalize.Normalize();
                // Vector2.Angle gives the unsigned angle between the two directions, in degrees
                // from 0 to 180.
                float fAngleSelfMeAndAttackDir = Vector2.Angle(dirNormalize, dir);
                if (fAngleSelfMeAndAttackDir > 180) fAngleSelfMeAndAttackDir -= 360f;

                float halfAngle = fAngle / 2;
                // With fAngle 90 the half angle is 45, so a fighter 30 degrees off dir is kept and
                // one 60 degrees off is skipped.
                if (fAngleSelfMeAndAttackDir < -halfAngle || fAngleSelfMeAndAttackDir > halfAngle) continue;

                if (filter != null && !filter(fighter)) continue;

                result.Add(fighter);
            }
        }


        /// <summary>
        /// Resolves the target in srcObject's own scene by its TargetObjID. With no config or no
        /// region, the result is just that target, or empty when the target is missing.
        /// </summary>
        public List<Fighter> Search(Fighter srcObject, config.search.SearchConfig searchConfig, FilterDelegate filter = null)
        {
            List<Fighter> aResult = new List<Fighter>();
            FightScene scene = srcObject.Scene as FightScene;
            Fighter targetObj = scene.GetGameObj<Fighter>(srcObject.TargetObjID);
            if (searchConfig == null || searchConfig.regionInfo == null)
            {
                if (targetObj != null)
                {
                    aResult.Add(targetObj);
                }
                return aResult;
            }

            CoolMath.Vector3 srcObjPos = srcObject.WalkComp.Position.ToCoolMathVector3();
            CoolMath.Vector3 srcObjForward = srcObject.WalkComp.Forward.ToCoolMathVector3();
            // Without a target, the target position passed on is the zero vector.
            CoolMath.Vector3 targetObjPos = targetObj != null ? targetObj.WalkComp.Position.ToCoolMathVector3() : CoolMath.Vector3.zero;
            // confirmPosDir chooses how the search anchor and direction are derived from the
            // source and the target; an invalid result yields an empty list.
            LocationTrans transInfo = LocationTrans.GetLocationInfo(searchConfig.confirmPosDir, srcObjPos, srcObjForward, targetObjPos);
            if (!transInfo.valid)
            {
                return aResult;
            }

            Vector2 searchPos = transInfo.pos.ToUVector3().xz();
            Vector2 searchMoveDir = transInfo.dir.ToUVector3().xz();

            switch (searchConfig.regionInfo.regionShapeType)
            {
                case config.collision.RegionShapeType.SPHERE:
                    {
                        GetCollectBySphere(searchPos, searchConfig.regionInfo.sphereRadius, aResult, filter);
                        break;
                    }
                case config.collision.RegionShapeType.RECTANGLE:
                    {
                        GetCollectByRect(searchPos, searchMoveDir, searchConfig.regionInfo.rectangleWidth, searchConfig.regionInfo.rectangleLength, aResult, filter);
                        break;
                    }
                case config.collision.RegionShapeType.SECTOR:
                    {
                        GetCollectBySector(searchPos, searchMoveDir, searchConfig.regionInfo.sectorRadius, searchConfig.regionInfo.sectorAngle, aResult, filter);
                        break;
                    }
                // An unknown shape leaves the list empty, so the CLOSET step below has nothing to
                // pick.
                default:
                    break;
            }

            switch (searchConfig.searchType)
            {
                case config.search.SearchType.CLOSET:
                    {
                        // Sentinel distance. The first fighter is taken as closest up front, so
                        // one is still picked even when every distance is beyond the sentinel.
                        float minDistSquare = 100000000000000f;
                        Fighter closestFighter = null;
                        for (int i = 0; i < aResult.Count; i++)
                        {
                            Fighter fighter = aResult[i];
                            if (closestFighter == null)
                            {
                                closestFighter = fighter;
                            }
                            // Measured from the search anchor, not from srcObject. On equal
                            // distances the earlier fighter in the list stays.
                            float distSquare = GameUtil.DistanceSquare(searchPos, fighter.WalkComp.Position.xz());
                            if (distSquare < minDistSquare)
                            {
                                minDistSquare = distSquare;
                                closestFighter = fighter;
                            }
                        }

                        if (closestFighter != null)
                        {
                            // The list is replaced by the single closest fighter; other search
                            // types return every collected fighter.
                            aResult.Clear();
                            aResult.Add(closestFighter);
                        }
                        break;
                    }
                default:
                    break;
            }

            return aResult;
        }
        #endregion
    }
}
