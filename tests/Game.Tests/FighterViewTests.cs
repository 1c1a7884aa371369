using System.Linq;
using System.Text;
using Cool;
using Cool.Share.Protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>How a fighter is drawn: its view, the look its environment gives it and its animation events.</summary>
    [Collection("Engine")]
    public class FighterViewTests
    {
        /// <summary>
        /// y is left 0, so every position lies on the ground plane.
        /// </summary>
        static CoolVector3 V(float x, float z)
        {
            return new CoolVector3 { X = x, Z = z };
        }

        /// <summary>The fight scene, as the fight's start loads it, with the local fighter (F2C_InitFighterData) and
        /// other fighters as the fight server shows them (F2C_FighterAppear).</summary>
        static Fighter[] Fight(int count)
        {
            Engine.Start();
            SceneMgr scenes = Cool.Main.Inst.ClientWorld.SceneMgr;
            scenes.ChangeScene(config.Decoder.getIntUid("SCE00002"));
            // Up to 90 frames, 3 s of game time, for the fight scene to load, which shows as the
            // HUD existing. 33 is one 1/30 s frame in milliseconds.
            for (int i = 0; i < 90 && Cool.Main.Inst.BattleUI.GetUI<UIHUD>() == null; ++i)
            {
                scenes.Breath(33);
                Engine.Run(1f / 30);
            }
            int hero = config.Decoder.getIntUid("PLR00001");
            FighterMgr mgr = Cool.Main.Inst.ClientWorld.FighterMgr;
            var fighters = new Fighter[count];
            // The local fighter is 900 at (10, 10). The others are 901 and up at (10, 12), 2 ahead
            // along z, where the camera looks.
            fighters[0] = mgr.CreatePlayer(new F2C_InitFighterData { baseData = new InitFighterDataBase
            {
                uPlayerObjID = 900, uPlayerUID = 900, pos = V(10, 10), forward = V(0, 1), faceForward = V(0, 1),
                nFighterTblDataID = hero, nPlayerTblDataID = hero,
            } }, true);
            for (uint i = 1; i < count; ++i)
                fighters[i] = mgr.CreatePlayer(new F2C_FighterAppear
                {
                    uPlayerObjID = 900 + i, uPlayerUID = 900 + i, pos = V(10, 12), forward = V(0, 1), faceForward = V(0, 1),
                    nPlayerTblDataID = hero,
                });
            // Fails here if any fighter could not be created.
            Assert.DoesNotContain(null, fighters);
            foreach (Fighter fighter in fighters)
                Helper.CurrFightScene.Enter(fighter, fighter.Position, fighter.Forward);
            return fighters;
        }

        static void EndFight()
        {
            Cool.Main.Inst.ClientWorld.SceneMgr.ShutdownCurrScene();
            Cool.Main.Inst.ClientWorld.OnFightSceneShutdown();
            Cool.Main.Inst.BattleUI.HideAll();
            Engine.Run(0.1f);
        }

        [Fact]
        public void VisibilitySetBeforeTheViewLoadsHoldsWhenItLoads()
        {
            Engine.Start();
            var obj = new LogicGameObj(Cool.Share.Define.OBJ_TYPE.FIGHTER);
            var view = obj.AddComp(new LogicGameObjViewComp());
            // Set while no view object exists; assigning gameObject below must apply it.
            view.SetViewVisible(false);

            var go = new GameObject("view");
            var body = new GameObject("body").AddComponent<MeshRenderer>();
            body.transform.SetParent(go.transform, false);
            view.gameObject = go;
            Assert.False(body.enabled);
            view.SetViewVisible(true);
            Assert.True(body.enabled);
            Object.Destroy(go);
        }

        [Fact]
        public void GrassAndBushAndHigherStatesLeaveTheFighterInTheRightPlaceAndLook()
        {
            Fighter[] fighters = Fight(2);
            try
            {
                // the other fighter walks into a grass, then into a bush over it, and out of the bush: it is in the grass
                Fighter other = fighters[1];
                GameObject view = other.ViewComp.gameObject;
                view.AddComponent<FighterCheckEnv>().player = other;
                var grass = new GameObject("grass").AddComponent<Grass>();
                var grassTrigger = new GameObject("grass trigger").AddComponent<SphereCollider>();
                grassTrigger.transform.SetParent(grass.transform, false);
                grassTrigger.gameObject.layer = LayerMask.NameToLayer("Grass");
                var bushTrigger = new GameObject("bush trigger").AddComponent<SphereCollider>();
                bushTrigger.gameObject.layer = LayerMask.NameToLayer("Bush");
                // Lets the new components start before any trigger messages arrive.
                Engine.Run(0.1f);
                // RequireReceiver reports a message nothing handles, instead of letting it pass
                // silently.
                view.SendMessage("OnTriggerEnter", grassTrigger, SendMessageOptions.RequireReceiver);
                view.SendMessage("OnTriggerEnter", bushTrigger, SendMessageOptions.RequireReceiver);
                view.SendMessage("OnTriggerExit", bushTrigger, SendMessageOptions.RequireReceiver);
                Assert.Equal(Define.EnvType.Grass, other.VisionComp.eInEnvType);
                Assert.Equal(grass.nGrassID, other.VisionComp.nEnvInstanceID);
                // seen from outside the grass it is hidden and drawn with the grass material
                Assert.False(other.ViewComp.isVisible);
                // 1 is the grass material and int.MaxValue the fighter's own look, as the
                // assertions below show.
                Assert.Equal(1, other.MaterialComp.nCurrMaterialID);

                // a state of the same type and higher priority (occlusion) takes over, the fighter leaves the grass
                // and the occlusion ends: it is drawn as before
                other.StateComp.AddState(config.Decoder.getIntUid("BST00006"), other.SrcInfo.next);
                view.SendMessage("OnTriggerExit", grassTrigger, SendMessageOptions.RequireReceiver);
                other.StateComp.DelState("BST00006");
                Assert.True(other.ViewComp.isVisible);
                Assert.Equal(int.MaxValue, other.MaterialComp.nCurrMaterialID);

                // the same with the fog over the grass
                view.SendMessage("OnTriggerEnter", grassTrigger, SendMessageOptions.RequireReceiver);
                other.StateComp.AddState(GlobalGameData.Inst.FogStateConfig, other.SrcInfo.next);
                view.SendMessage("OnTriggerExit", grassTrigger, SendMessageOptions.RequireReceiver);
                other.StateComp.DelState(GlobalGameData.Inst.FogStateConfig);
                Assert.True(other.ViewComp.isVisible);
                Assert.Equal(int.MaxValue, other.MaterialComp.nCurrMaterialID);
                Object.Destroy(grass.gameObject);
                Object.Destroy(bushTrigger.gameObject);
            }
            finally
            {
                EndFight();
            }
        }

        [Fact]
        public void AnimationEventsSitAtTheirClipTimeOnceForAllFightersSharingTheClip()
        {
            Fighter[] fighters = Fight(3);
            // an animation played at twice its speed, whose event is half way through its clip
            byte[] line = Encoding.UTF8.GetBytes("8 ANI00099 4 Wave 1 @ 4 Wave o x 0 0 1041865114 x o x 1073741824 - 1 @ 1056964608 6 OnWave - - \n");
            var dl = new config.DataLine(line, 0);
            var wave = new config.effect.AnimationConfig();
            wave.init(dl);
            wave.loadData(dl);
            var animations = config.TableConfigs.getTableConf<config.effect.AnimationConfig>();
            // The animation is registered under its own uid and removed in finally, so other tests
            // see the table unchanged.
            animations[wave.getIntUid()] = wave;
            try
            {
                // two fighters whose models share the clip, as the instances of a model do; the first one's animation is
                // destroyed and set up anew
                var clip = new AnimationClip { name = "Wave" };
                // The local fighter is left out.
                foreach (Fighter fighter in fighters.Skip(1))
                {
                    AnimationState state = fighter.ViewComp.gameObject.GetComponent<Animation>()["Wave"];
                    state.clip = clip;
                    // A 1 s clip puts the half way event at 0.5 in clip time. Playing at twice
                    // speed must not halve that to 0.25.
                    state.length = 1;
                    fighter.ViewComp.gameObject.AddComponent<AnimPlayComponent>().InitConfig(fighter);
                }
                // Last() is the component just added. Destroy takes effect on the frames below.
                Object.Destroy(fighters[1].ViewComp.gameObject.GetComponents<AnimPlayComponent>().Last());
                Engine.Run(0.1f);
                fighters[1].ViewComp.gameObject.AddComponent<AnimPlayComponent>().InitConfig(fighters[1]);

                // Exactly one event must exist, so neither the second fighter nor the re-setup
                // added it again.
                AnimationEvent onWave = Assert.Single(clip.events, e => e.functionName == "OnWave");
                Assert.Equal(0.5f, onWave.time);
            }
            finally
            {
                // The table is left as other tests expect it.
                animations.Remove(wave.getIntUid());
                EndFight();
            }
        }
    }
}
