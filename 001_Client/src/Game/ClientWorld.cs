/*
 * Builds the client-side world by registering each manager and effect component with the base
 * World and keeping typed references to them, then drives per-frame updates in a fixed order.
 * Breath advances loading, then the game procedure, then two separate event queues timed by the
 * client clock. OnFightSceneShutdown drops pending fight events and broadcasts the shutdown
 * message. Under asset-bundle loading it also releases the battle preload bundles and then runs a
 * collection pass.
 */
using System;
using UnityEngine;
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class ClientWorld : World
    {
        public CWorldGameProcedure GameProcedure { get; private set; }
        public SceneMgr SceneMgr { get; private set; }
        public MapItemMgr MapItemMgr { get; private set; }
        public FighterMgr FighterMgr { get; private set; }
        public CCollisionObjMgr CollisionObjMgr { get; private set; }

        public LoadingSystem LoadingSystem { get; private set; }
        public BlackFog BlackFog { get; private set; }
        public CameraControl CameraControl { get; private set; }
        public ClientSafeArea SafeArea { get; private set; }
        public EffectComp EffectComp { get; private set; }
        public SmokeScreenEffect SmokeScreenEffect { get; private set; }

        /// <summary>
        /// Kept apart from EventProcessor; OnFightSceneShutdown clears only this queue and leaves
        /// general events pending.
        /// </summary>
        public EventProcessor FightEventProcessor { get; private set; }
        public EventProcessor EventProcessor { get; private set; }

        public ClientWorld()
        {
            // Created first and passed to AddComp directly, unlike the other components, whose
            // reference is the value AddComp returns.
            GameProcedure = new CWorldGameProcedure();
            AddComp<CWorldGameProcedure>(GameProcedure,true);
            SceneMgr = AddComp<SceneMgr>(new SceneMgr());
            MapItemMgr = AddComp<MapItemMgr>(new MapItemMgr());
            FighterMgr = AddComp<FighterMgr>(new FighterMgr());
            LoadingSystem = AddComp<LoadingSystem>(new LoadingSystem());
            CollisionObjMgr = AddComp<CCollisionObjMgr>(new CCollisionObjMgr());
            BlackFog = AddComp<BlackFog>(new BlackFog(),true);
            CameraControl = AddComp<CameraControl>(new CameraControl());
            SafeArea = AddComp<ClientSafeArea>(new ClientSafeArea());
            EffectComp = AddComp<EffectComp>(new EffectComp());
            SmokeScreenEffect = AddComp<SmokeScreenEffect>(new SmokeScreenEffect());

            FightEventProcessor = new EventProcessor();
            EventProcessor = new EventProcessor();
        }

        public override void Init()
        {
            base.Init();

        }

        /// <summary>
        /// nElapse goes only to the loading system and the game procedure, while both event
        /// processors are stepped with the absolute ClientTimeMgr.Now rather than the elapsed
        /// interval.
        /// </summary>
        public override void Breath(int nElapse)
        {
            if (DebugParams.Inst.EnableProfilerSample)
            {
                
            }

            // Loading is advanced before the game procedure on every frame, and both run before
            // any queued events are processed.
            LoadingSystem.Breath(nElapse);
            GameProcedure.Breath(nElapse);
            FightEventProcessor.Breath(ClientTimeMgr.Now);
            EventProcessor.Breath(ClientTimeMgr.Now);

            if (DebugParams.Inst.EnableProfilerSample)
            {
                
            }
        }

        public void OnFightSceneShutdown()
        {
            // Pending fight events are discarded before the shutdown message fires, so none queued
            // by the ended scene are processed afterwards.
            FightEventProcessor.Clear();
            FireMsg(this, "OnFightSceneShutdown");
            if(Main.Inst.LoadType == LOADTYPE.LT_ASSETBUNDLE)
            {
                var bundleNodes = ResourceManager.Instance.GetPreLoadBundles("battle");
                for (int i = 0; i < bundleNodes.Count; i++)
                {
                    // A bundle with a null or empty name list is cleared as a whole shared bundle;
                    // otherwise each named resource is released separately, e.g. a node listing
                    // three names gets three ReleaseRes calls and no ClearShareBundle.
                    if (bundleNodes[i].resNames == null || bundleNodes[i].resNames.Count <= 0)
                    {
                        ResourceManager.Instance.ClearShareBundle(bundleNodes[i].resType, bundleNodes[i].bundleName);
                        continue;
                    }
                    for (int j = 0; j < bundleNodes[i].resNames.Count; j++)
                    {
                        ResourceManager.Instance.ReleaseRes(bundleNodes[i].resType, bundleNodes[i].bundleName, bundleNodes[i].resNames[j]);
                    }
                }
                // Runs once, after every battle bundle has been released or cleared, not once per
                // bundle.
                LoadHelp.Instance.GC();
            }
        }
    }
}
