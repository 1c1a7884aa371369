/*
 * Exercises resource loading and pooled audio inside the engine. A private ResourceManager and the
 * shared Instance are asked for bundle assets after Clear, after a callback-loaded object is
 * dropped and collected, and through a preload of a bundle that is already shared. Pooled audio
 * objects are checked to go back to the pool just once. The "Engine" collection keeps these tests
 * from running in parallel with others of that collection, and the state they change on the
 * Instance and the pool is restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class ResourceAndSoundTests
    {
        /// <summary>
        /// Kept out of line so the only reference to the loaded material lives in this frame and is
        /// gone on return, letting GC.Collect in the test reclaim it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadByCallbackAndDrop(ResourceManager resources)
        {
            UnityEngine.Object given = null;
            resources.LoadAsync("material", "material", "insmoke", o => given = o);
            // The assertion needs the callback to have run within this 0.1 s of engine time.
            Engine.Run(0.1f);
            Assert.NotNull(given);
        }

        [Fact]
        public void BundleAssetsLoadAgainAfterTheyAreCollectedOrClearedAndBookkeepingStays()
        {
            Engine.Start();
            var resources = new ResourceManager { eType = LOADTYPE.LT_ASSETBUNDLE };

            // a view asked for again after Clear is read from its bundle again
            Assert.NotNull(resources.Load("UI", "CommonUI", "UIPrompt"));
            resources.Clear();
            Assert.NotNull(resources.Load("UI", "CommonUI", "UIPrompt"));

            // a loaded sound asked for by callback: its bundle still releases it
            UnityEngine.Object clip = resources.Load("Audio", "Audio", "sfx_hit");
            UnityEngine.Object given = null;
            // There is no Engine.Run before the assertion: an asset that is already loaded must be
            // handed to the callback at once, as the same object.
            resources.LoadAsync("audio", "audio", "sfx_hit", o => given = o);
            Assert.Same(clip, given);
            resources.ClearShareBundle("audio", "audio");
            Assert.Empty(resources.m_PreCacheObjects);

            ResourceManager shared = ResourceManager.Instance;
            // The Instance is shared with other tests, so its load type is saved here and put back
            // in finally.
            LOADTYPE loadType = shared.eType;
            try
            {
                // a material loaded by callback that nothing holds any more is read from its bundle again
                LoadByCallbackAndDrop(shared);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                shared.eType = LOADTYPE.LT_ASSETBUNDLE;
                Assert.NotNull(shared.Load("Material", "Material", "InSmoke"));
                shared.eType = loadType;

                // a preload of a bundle that is already shared takes its assets from it
                shared.AddShareBundle("ui", "commonui", FileUtility.ReadBundleFromAssetsPath("ui/commonui.asset"));
                var info = new AssetBundleInfo { resType = "ui", bundleName = "commonui", resNames = new List<string> { "UIMask" } };
                ResourceLoadHelper.Instance.StartLoad(new Dictionary<string, AssetBundleInfo> { { "ui/commonui", info } });
                Engine.Run(0.1f);
                Assert.False(ResourceLoadHelper.Instance.IsLoading);
                Assert.NotNull(shared.IsResourceExistInManager("ui", "commonui", "UIMask"));
            }
            finally
            {
                shared.eType = loadType;
                shared.ReleaseRes("material", "material", "insmoke");
                shared.ClearShareBundle("material", "material");
                shared.ClearShareBundle("ui", "commonui");
            }
        }

        [Fact]
        public void SoundObjectsGoBackToThePoolOnce()
        {
            Engine.Start();
            PoolManager pool = PoolManager.Instance();
            AudioManager audio = AudioManager.Instance;
            try
            {
                // a music object whose clip is missing goes back to the pool
                pool.Reserve("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO, 1);
                // With one object reserved, the later GetResObj can only return this same object
                // if Play put it back.
                var music = (GameObject)pool.GetResObj("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO);
                music.GetComponent<AudioSource>().clip = null;
                pool.PushBack("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO, music);
                Assert.Null(audio.Play("ADO00003", null, true));
                Assert.Same(music, pool.GetResObj("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO));
                pool.PushBack("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO, music);

                // a sound stopped before its end goes back once: the next sound plays to its own end
                pool.Reserve("Audio", "sfx_hit", PoolManager.eRES_TYPE.RES_AUDIO, 1);
                GameObject first = audio.Play("ADO00016", null, true);
                Engine.Run(0.5f);
                audio.Stop(first);
                Assert.False(first.activeSelf);
                GameObject second = audio.Play("ADO00016", null, true);
                // At 0.6 s the second sound must still be active, so stopping the first must not
                // end it early; after another 0.5 s both are off, and a destroyed second object
                // also passes.
                Engine.Run(0.6f);
                Assert.True(second.activeSelf);
                Engine.Run(0.5f);
                Assert.False(first.activeSelf);
                Assert.False(second != null && second.activeSelf);
            }
            finally
            {
                pool.CleanReserve("Audio", "bgm_lobby", PoolManager.eRES_TYPE.RES_AUDIO);
                pool.CleanReserve("Audio", "sfx_hit", PoolManager.eRES_TYPE.RES_AUDIO);
            }
        }
    }
}
