/*
 * Drives the game's own objects in the test process: safe area messages and the white circle, the
 * walk message handlers with and without a fight scene, and the debug panel's list of scene
 * objects. Each test puts back what it changed in a finally block, since the collection's tests
 * share one running game.
 */
using System.Collections.Generic;
using Cool;
using Cool.ESNetProcess;
using Cool.Share.Define;
using Cool.Share.Protocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the fight's screens show of the server's messages, and the debug panel, driven in the game's own objects.
    /// </summary>
    [Collection("Engine")]
    public class FightScreenTests
    {
        [Fact]
        public void ASafeAreaMessageAfterTheAreaFinishedStillPlacesTheHiddenWhiteCircle()
        {
            Engine.Start();
            ClientSafeArea safeArea = Main.Inst.ClientWorld.SafeArea;
            safeArea.Load();
            var white = Object.FindObjectOfType<WhiteCircle>();
            try
            {
                // the last area, its shrinking long begun, and finished: the white circle hides
                int last = config.Decoder.getIntUid("SAF00004");
                int start = ClientTimeMgr.GetANSITime() - 1000;
                safeArea.Receive(new F2C_SafeAreaData { whiteCenter = new CoolVector2 { X = 40, Y = 60 }, blueCenter = new CoolVector2 { X = 50, Y = 50 },
                    blueRadius = 10, currSafeAreaConfigID = last, isLastArea = true, startTime = start, isFinished = true });
                Assert.False(white.gameObject.activeSelf);

                // the server says it again (as to a fighter who comes back): the circle moves there and stays hidden
                safeArea.Receive(new F2C_SafeAreaData { whiteCenter = new CoolVector2 { X = 45, Y = 55 }, blueCenter = new CoolVector2 { X = 50, Y = 50 },
                    blueRadius = 10, currSafeAreaConfigID = last, isLastArea = true, startTime = start, isFinished = true });
                // The message's X and Y are the ground's x and z, so (45, 55) gives (45, 0, 55).
                Assert.Equal(new Vector3(45, 0, 55), white.Center);
                Assert.False(white.gameObject.activeSelf);
            }
            finally
            {
                // Runs even when an assert fails, so the next test on the shared game does not
                // start with this safe area still set up.
                safeArea.OnFightSceneShutdown();
            }
        }

        [Fact]
        public void WalkMessagesWithNoFightSceneOrForAnUnknownObjectAreLeft()
        {
            Engine.Start();
            var handlers = new Dictionary<int, ProtocolDispatcherBase<ServerSession>.ProtocolHandler>();
            // Fills handlers by protocol id with the game's own handlers, so the test calls each
            // as a received message would be handled, here with a null session.
            ProtocolSettings.GetAllProtocolHandlers("Game", "Cool.PlayerProtocolHandlers", handlers);
            var stop = new C2F_StopMove { uObjID = 77 };
            var moves = new C2F_MovePosList { uObjID = 77 };

            // at the login screen no scene is current
            Assert.Null(Helper.CurrScene);
            // No assert follows these calls: the test passes as long as neither handler throws.
            handlers[(int)ProtoID.C2F_StopMove](null, stop);
            handlers[(int)ProtoID.C2F_MovePosList](null, moves);

            // in a fight, an object that has left it or never came
            SceneMgr sceneMgr = Main.Inst.ClientWorld.SceneMgr;
            // Set as current only for these calls; the finally puts null back, the state of the
            // login screen that the first check relies on.
            sceneMgr.CurrScene = new FightScene();
            try
            {
                handlers[(int)ProtoID.C2F_StopMove](null, stop);
                handlers[(int)ProtoID.C2F_MovePosList](null, moves);
            }
            finally
            {
                sceneMgr.CurrScene = null;
            }
        }

        [Fact]
        public void TheDebugPanelListsASceneObjectThatItHidAndShowsItAgain()
        {
            Engine.Start();
            // The debug panel lists objects by these names; its 宝箱 row acts on ItemSpawn, as the
            // asserts below check.
            var root = new GameObject("GameObject");
            new GameObject("ItemSpawn").transform.SetParent(root.transform, false);
            var mainScene = new GameObject("Main Scene_New");
            mainScene.transform.SetParent(root.transform, false);
            new GameObject("Diban").transform.SetParent(mainScene.transform, false);
            new GameObject("Terrain").transform.SetParent(mainScene.transform, false);
            var debug = Main.Inst.CommonUI.GetUI<UIDebug>();
            try
            {
                debug.Show();
                var list = debug.FindChild<Toggle>("Toggle_GameObjectsShowHide");
                list.isOn = true;
                Row(debug, "宝箱").isOn = false;
                Assert.False(root.transform.Find("ItemSpawn").gameObject.activeSelf);

                // the list again: the hidden one is listed as hidden, and its row shows it
                list.isOn = false;
                // Run(0) still runs one frame, as Run takes at least one, between closing the list
                // and opening it again.
                Engine.Run(0);
                list.isOn = true;
                Toggle spawn = Row(debug, "宝箱");
                Assert.False(spawn.isOn);
                spawn.isOn = true;
                Assert.True(root.transform.Find("ItemSpawn").gameObject.activeSelf);
            }
            finally
            {
                debug.FindChild<Toggle>("Toggle_GameObjectsShowHide").isOn = false;
                debug.Hide();
                Object.Destroy(root);
                // Runs a frame after Destroy, which in Unity is carried out only after the current
                // update, so root is gone before another test.
                Engine.Run(0);
            }
        }

        /// <summary>
        /// Returns the Toggle around the first Text whose text is exactly name, or null when no row
        /// has it, which makes the caller's isOn throw and the test fail.
        /// </summary>
        static Toggle Row(UIDebug debug, string name)
        {
            foreach (Text text in debug.FindChild<ScrollRect>("Scroll View").content.GetComponentsInChildren<Text>())
                if (text.text == name)
                    return text.GetComponentInParent<Toggle>();
            return null;
        }
    }
}
