using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game started in the test process as the player starts it (Main on a GameObject named Main), with nothing
    /// behind its lobby port: for the cases that drive the game's own objects. Tests that use it, or the shared
    /// tables and log, are in the collection "Engine", whose tests run one at a time.
    /// </summary>
    static class Engine
    {
        /// <summary>
        /// Null until the first Start. After that the game keeps running for the rest of the test
        /// process.
        /// </summary>
        static string s_Dir;

        /// <summary>The running game (started on the first call), with the config tables of Resources/ConfigData.</summary>
        public static Cool.Main Start()
        {
            if (s_Dir == null)
            {
                s_Dir = GameProcess.DataFolder(GameProcess.FreePort());
                // The data folder stays in use while any test runs, so it is deleted only when the
                // process exits.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => GameProcess.DeleteTree(s_Dir);
                // The paths are set before Main exists, so the game reads its data from this
                // folder.
                Application.SetPaths(Path.Combine(s_Dir, "data"), Path.Combine(s_Dir, "persistent"));
                new GameObject("Main").AddComponent<Cool.Main>();
                // One frame lets Main start before any test uses it.
                Run(1);
            }
            else if (config.TableConfigs.getTableConf<config.scene.Scene>().Count == 0)
            {
                // another test loaded tables of its own
                typeof(Cool.Main).GetMethod("LoadConfigTables", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Cool.Main.Inst, null);
            }
            return Cool.Main.Inst;
        }

        /// <summary>Runs the engine's frames for the given game time, as fast as they go.</summary>
        public static void Run(float seconds)
        {
            // The step is 1/30 s. For example, 0.1 s gives 3 frames and 1/30 gives 1, while 0
            // still runs one frame because of Math.Max.
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); ++i)
                EngineLoop.Frame(1f / 30f);
        }
    }

    /// <summary>
    /// The game's state is static and shared, so the tests of this collection never run side by
    /// side.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
