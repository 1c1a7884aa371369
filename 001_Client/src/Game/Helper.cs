/*
 * Static shortcuts over the Main.Inst singleton. They query the game procedure's state machine and
 * expose the current scene, player fighters and client systems. They also forward updates to
 * battle UI windows, doing nothing when a window is not open. A lazily cached main camera and
 * GetInfo round it out; GetInfo turns a position-and-direction config into a world location and
 * direction for a fighter.
 */
using config.common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Cool
{
    public static class Helper
    {
        /// <summary>
        /// ?. yields null when there is no GameProcedure, and comparing with true turns that null
        /// into false.
        /// </summary>
        public static bool IsLogin => Main.Inst.ClientWorld.GameProcedure?.gameFSM.CurrIsState<GameState_Login>() == true;
        public static bool IsLobby => Main.Inst.ClientWorld.GameProcedure?.gameFSM.CurrIsState<GameState_Lobby>() == true;

        public static bool IsFightRunning
        {
            get
            {
                GameProcedure gameProcedure = Main.Inst.ClientWorld.GameProcedure;
                if (gameProcedure == null)
                {
                    return false;
                }

                // The && short-circuit reads the sub-machine only after the top state is confirmed
                // to be a fight, so CurrState is then the fight state.
                if (gameProcedure.gameFSM.CurrIsState<GameState_Fight>() && gameProcedure.gameFSM.CurrState.SubFSM.CurrIsState<GameState_FightRunning>())
                {
                    return true;
                }

                return false;
            }
        }

        public static bool IsFightReady
        {
            get
            {
                GameProcedure gameProcedure = Main.Inst.ClientWorld.GameProcedure;
                if (gameProcedure == null)
                {
                    return false;
                }

                if (gameProcedure.gameFSM.CurrIsState<GameState_Fight>() && gameProcedure.gameFSM.CurrState.SubFSM.CurrIsState<GameState_FightReady>())
                {
                    return true;
                }

                return false;
            }
        }

        public static bool IsFightEnd
        {
            get
            {
                GameProcedure gameProcedure = Main.Inst.ClientWorld.GameProcedure;
                if (gameProcedure == null)
                {
                    return false;
                }

                if (gameProcedure.gameFSM.CurrIsState<GameState_Fight>() && gameProcedure.gameFSM.CurrState.SubFSM.CurrIsState<GameState_FightEnd>())
                {
                    return true;
                }

                return false;
            }
        }

        //战局中包括战局准备中和战局进行中，战斗结束选人设置状态进行中不包括在内
        public static bool IsFight
        {
            get
            {
                GameProcedure gameProcedure = Main.Inst.ClientWorld.GameProcedure;
                if (gameProcedure == null)
                {
                    return false;
                }

                // True in any fight sub-state other than map selection.
                return gameProcedure.gameFSM.CurrIsState<GameState_Fight>() && !gameProcedure.gameFSM.CurrState.SubFSM.CurrIsState<GameState_FightMapSelection>();
            }
        }

        public static FightScene CurrFightScene
        {
            // The as cast returns null whenever the current scene is not a FightScene.
            get => Main.Inst.ClientWorld.SceneMgr.CurrScene as FightScene;
        }

        public static bool CanUnloadCurrFightScene
        {
            get
            {
                // With no fight scene, unloading counts as allowed; otherwise the scene's
                // bIsActive flag decides.
                FightScene scene = CurrFightScene;
                if (scene == null) return true;
                return scene.bIsActive;
            }
        }
        public static CSceneBase CurrScene
        {
            get => Main.Inst.ClientWorld.SceneMgr.CurrScene;
        }

        public static LoadingSystem LoadingSystem
        {
            get => Main.Inst.ClientWorld.LoadingSystem;
        }

        public static Fighter LocalFighter
        {
            get => Main.Inst.Player.Fighter;
        }

        public static Fighter CurrViewFighter
        {
            get => Main.Inst.Player.CurrViewFighter;
        }


        public static EffectComp EffectComp
        {
            get => Main.Inst.ClientWorld.EffectComp;
        }

        public static UIPrompt UIPrompt
        {
            get => Main.Inst.CommonUI.GetUI<UIPrompt>();
        }

        public static void UIMaskShow(UIMask.E_TextInfo e_TextInfo)
        {
            var uiMask = Main.Inst.CommonUI.GetUI<UIMask>();
            if (uiMask == null)
            {
                return;
            }

            uiMask.Show(e_TextInfo);
        }

        public static void UIMaskHide(UIMask.E_TextInfo e_TextInfo)
        {
            var uiMask = Main.Inst.CommonUI.GetUI<UIMask>();
            if (uiMask == null)
            {
                return;
            }

            uiMask.Hide(e_TextInfo);
        }

        public static void RefreshInventoryItem(int slot)
        {
            // This and the forwarders below look up the equipment window each call and silently
            // skip the update when it is not open.
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.RefreshInventoryItem(slot);
        }

        public static void RemoveInventoryItem(int slot)
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.RemoveInventoryItem(slot);
        }

        public static void AddInventoryItem(Item item)
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.AddInventoryItem(item);
        }

        public static void RefreshMapItem(int slot)
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.RefreshMapItem(slot);
        }

        public static void RemoveMapItem(int slot)
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.RemoveMapItem(slot);
        }

        public static void AddMapItem(Item item)
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();
            if (wnd == null)
            {
                return;
            }
            wnd.AddMapItem(item);
        }

        public static void RefreshMedical()
        {
            UIEquiptWnd wnd = Main.Inst.BattleUI.GetUI<UIEquiptWnd>();

            if (wnd == null)
            {
                return;
            }

            wnd.RefreshMedicalItem(1);//绷带
            wnd.RefreshMedicalItem(0);//酒精
            wnd.RefreshMedicalItem(2);//针剂

            // The frame UI refresh runs only when the equipment window exists, because the early
            // return above exits first.
            UIFrameUI frameUI = Main.Inst.BattleUI.GetUI<UIFrameUI>();
            if (frameUI == null)
            {
                return;
            }
            frameUI.RefreshMedicalItem();
        }

        private static Camera s_MainCamera;
        public static Camera MainCamera
        {
            get
            {
                // Unity's overloaded == treats a destroyed camera as null, so the cache fetches
                // Camera.main again after one is destroyed. It still stays null when no camera is
                // tagged MainCamera.
                if (s_MainCamera == null)
                {
                    s_MainCamera = Camera.main;
                }

                return s_MainCamera;
            }
        }

        /// <summary>
        /// Fills loc in place: valid starts true and is cleared for a null config or an unknown
        /// base or direction type. owner.ViewComp must exist whenever the config is present and the
        /// base type is known.
        /// </summary>
        public static void GetInfo(Fighter owner, LocationTrans loc, ConfirmPosDir confirmPosDir, Vector3 srcPos, Vector3 srcDir, Vector3 tgtPos)
        {
            loc.valid = true;

            if (confirmPosDir == null)
            {
                loc.valid = false;
                return;
            }

            //在实体位置的基础上 偏移 （相对实体确认位置）
            switch (confirmPosDir.basePositionType)
            {
                //1代表源实体
                case config.function.ActionTargetType.Source:
                {
                    loc.pos = srcPos.ToCoolMathVector3();
                    break;
                }
                //2代表目标实体
                case config.function.ActionTargetType.Target:
                {
                    loc.pos = tgtPos.ToCoolMathVector3();
                    break;
                }
                default:
                {
                    loc.valid = false;
                    return;
                }
            }

            //相对实体确认偏移位置
            Position relativePos = confirmPosDir.relativeEntityPos;
            Vector3 tmpPos = new Vector3(relativePos.x, relativePos.y, relativePos.z);
            // TransformVector applies the owner's rotation and scale but not its position, so the
            // offset follows the owner's local axes before being added to the base point.
            Vector3 rotatePos = owner.ViewComp.gameObject.transform.TransformVector(tmpPos);
            loc.pos += rotatePos.ToCoolMathVector3();

            //计算方向
            Vector3 dir = Vector3.zero;
            // An unknown dirType clears valid after loc.pos has already been written.
            switch (confirmPosDir.dirType)
            {
                //1代表相对实体自己
                case config.common.DirType.Source:
                {
                    // srcDir is read as Euler angles: yaw gains offsetAngles, and pitch loses
                    // elevationAngle because a negative x rotation tilts Unity's forward axis
                    // upward.
                    dir.z = srcDir.z;
                    dir.y = srcDir.y + confirmPosDir.offsetAngles;
                    dir.x = srcDir.x - confirmPosDir.elevationAngle;
                    loc.dir = GameUtil.EulerAnglesToDirVector(dir).ToCoolMathVector3();
                    break;
                }
                //2代表实体指向另外一个实体
                case config.common.DirType.Target:
                {
                    // The raw offset to the target is stored without normalizing, so its length
                    // equals the distance.
                    Vector3 newDir = tgtPos - srcPos;
                    loc.dir = newDir.ToCoolMathVector3();
                    dir = GameUtil.DirVectorToEulerAngles(newDir);
                    break;
                }
                default:
                {
                    loc.valid = false;
                    return;
                }
            }
        }
    }
}
