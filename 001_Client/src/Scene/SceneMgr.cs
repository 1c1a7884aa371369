/*
 * Runs scene switching as a small state machine. ChangeScene shuts down the current scene, builds
 * a new one from its table row, initializes it and starts loading. Each Breath then moves through
 * waiting for resources, activation and waiting for activation to finish, firing a ClientWorld
 * message at each step. Only once the scene is running does Breath forward ticks into it.
 */
using System;
using config.scene;
using UnityEngine;
using Cool.CoolMath;

namespace Cool
{
    /**
     *  场景管理器 
     */
    public class SceneMgr : CompBase
    {
        public CSceneBase CurrScene { get; set; }
        /// <summary>
        /// Starts as NONE, in which Breath neither ticks the scene nor advances; ChangeScene sets
        /// the first real state.
        /// </summary>
        private CHANGE_SCENE_STATE m_CurrState;

        public enum CHANGE_SCENE_STATE
        {
            NONE,
            WAIT_LOAD_RES_FINISHED,         //等待资源加载完成
            LOAD_RES_FINISHED,              //加载资源完成，但是还未进行场景激活(等待场景异步处理激活)
            WAIT_SCENE_ACTIVE_FINISHED,     //场景激活完成
            SCENE_ACTIVE_FINISHED,          //场景激活，初始化完成，进入一个间隔处理状态
            WAIT_SCENE_RUNNING_FINISHED,    //场景运行完成
        }

        public SceneMgr()
        {
        }

        //切换到某个场景
        //nSceneTblID是Scene表id
        public void ChangeScene(int nSceneTblID)
        {
            // The old scene is shut down, and its shutdown message fired, before the new row is
            // looked up. An unknown ID therefore throws with no current scene left.
            ShutdownCurrScene();

            Scene tblData = config.TableConfigs.getConfById<Scene>(nSceneTblID);
            if (tblData == null)
            {
                throw new Exception("Can not find scene table id " + nSceneTblID);
            }
            CSceneBase scene = GetScene(tblData.sceneType);
            // World is assigned before Init because FightScene.Init reads it through GetWorld.
            // Init, AfterInit and StartLoad then run in that order.
            scene.World = Main.Inst.ClientWorld;
            scene.Init(tblData);
            scene.AfterInit();
            scene.StartLoad();
            CurrScene = scene;

            if (tblData.needWaitLoading)
            {
                IsWaitingLoadScene = true;
                Main.Inst.ClientWorld.FireMsg(this, "OnMsg_LoadSceneStart", scene);
                m_CurrState = CHANGE_SCENE_STATE.WAIT_LOAD_RES_FINISHED;
            }
            else
            {
                // Without a loading wait, the resource check is skipped and the next Breath
                // activates the scene at once.
                m_CurrState = CHANGE_SCENE_STATE.LOAD_RES_FINISHED;
            }
        }

        public override void Init()
        {
            base.Init();

            IsWaitingLoadScene = false;
        }

        CSceneBase GetScene(SceneType sceneType)
        {
            switch (sceneType)
            {
                case SceneType.FIGHT: return new FightScene();
            }
            // Only FIGHT maps to FightScene; every other type gets a plain CSceneBase.
            return new CSceneBase();
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            if (CurrScene == null)
            {
                return;
            }

            // Returns early, so a running scene is only ticked and no other state is tested.
            if (m_CurrState == CHANGE_SCENE_STATE.WAIT_SCENE_RUNNING_FINISHED)
            {
                CurrScene.Breath(nElapseMS);
                return;
            }

            // The checks below are not chained with else, so one Breath can pass through several
            // states: loading done, then activation, then ready-run if IsActiveFinished is already
            // true.
            if (m_CurrState == CHANGE_SCENE_STATE.WAIT_LOAD_RES_FINISHED)
            {
                if (Main.Inst.ClientWorld.LoadingSystem.IsLoadFinished)
                {
                    m_CurrState = CHANGE_SCENE_STATE.LOAD_RES_FINISHED;
                    Main.Inst.ClientWorld.FireMsg(this, "OnMsg_LoadSceneEnd", CurrScene);
                }
            }

            if (m_CurrState == CHANGE_SCENE_STATE.LOAD_RES_FINISHED)
            {
                m_CurrState = CHANGE_SCENE_STATE.WAIT_SCENE_ACTIVE_FINISHED;
                CurrScene.Active();
                Main.Inst.ClientWorld.FireMsg(this, "OnMsg_SceneActive", CurrScene);
            }

            if (m_CurrState == CHANGE_SCENE_STATE.WAIT_SCENE_ACTIVE_FINISHED)
            {
                if (CurrScene.IsActiveFinished == true)
                {
                    Main.Inst.ClientWorld.FireMsg(this, "OnMsg_SceneReadyRun", CurrScene);
                    m_CurrState = CHANGE_SCENE_STATE.WAIT_SCENE_RUNNING_FINISHED;
                }
            }
        }

        /**
         * 进入场景
         */
        public void EnterScene(LogicGameObj obj, UnityEngine.Vector3 pos, UnityEngine.Vector3 forward)
        {
            // Requires a current scene, which is null before the first ChangeScene and after
            // ShutdownCurrScene.
            CurrScene.Enter(obj, pos, forward);
        }

        /**
         * 关闭当前场景 
         */
        public void ShutdownCurrScene()
        {
            if (CurrScene != null)
            {
                Main.Inst.ClientWorld.FireMsg(this, "OnMsg_SceneShutdown", CurrScene);
                CurrScene.Shutdown();
                CurrScene = null;
            }
        }

        void OnMsg_SelfFighterEnterScene()
        {
            if (CurrScene != null)
            {
                CurrScene.OnSelfFighterEnterScene();
            }
        }

        public bool IsWaitingLoadScene { get; set; }
    }
}
