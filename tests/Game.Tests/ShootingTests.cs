using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Cool;
using Cool.Share.Protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shots, hits and the searches behind them, on the game's own fighters and skills with the config tables of
    /// Resources/ConfigData (in the test process).
    /// </summary>
    [Collection("Engine")]
    public class ShootingTests
    {
        static Fighter NewFighter(uint objID, float x, float z, float faceX, float faceZ)
        {
            var fighter = new Fighter(false);
            fighter.ObjID = objID;
            fighter.Init();
            fighter.Position = new Cool.CoolMath.Vector3(x, 0, z);
            // Callers pass unit facings, e.g. 0.7071 for each axis on the diagonal.
            fighter.Forward = new Cool.CoolMath.Vector3(faceX, 0, faceZ);
            fighter.FaceForward = fighter.Forward;
            // The source's RoleUID is the fighter's own ObjID.
            fighter.SrcInfo = new CSourceInfo(new ProtoSourceInfo { RoleUID = objID }, E_ProtoSourceType.role, 0);
            return fighter;
        }

        /// <summary>Sets a field of a loaded config table row for the length of a case, as a table that sets it so would.</summary>
        static void WithConfField(object conf, string field, object value, Action action)
        {
            // GetField returns null when no such private field exists, so a renamed field makes
            // the next line throw.
            FieldInfo info = conf.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            object old = info.GetValue(conf);
            info.SetValue(conf, value);
            try
            {
                action();
            }
            finally
            {
                // Restored even when the case fails, because the loaded tables are shared with the
                // other tests.
                info.SetValue(conf, old);
            }
        }

        /// <summary>
        /// Loaded has no setter, so a copy that shows the right value proves that private fields
        /// are copied.
        /// </summary>
        class Magazine
        {
            public List<int> rounds = new List<int>();
            int loaded;
            public int Loaded { get { return loaded; } }
            public void Load(int n) { loaded = n; }
        }

        [Fact]
        public void EachPelletOfAShotgunGetsItsOwnShot()
        {
            Engine.Start();
            // the copy of a fire point for each pellet keeps lists and private state
            var full = new Magazine();
            full.rounds.Add(7);
            full.Load(5);
            var copy = (Magazine)GameUtil.DeepCopy(full);
            Assert.Equal(new[] { 7 }, copy.rounds);
            Assert.NotSame(full.rounds, copy.rounds);
            Assert.Equal(5, copy.Loaded);

            // a shotgun of five pellets, and one of two
            var shotgun = config.TableConfigs.getConfById<config.skill.SkillConfig>("JJN00002");
            // The pellet count lives in this set's private _count field.
            var pellets = shotgun.skillFunctionParams[0].functionConfig.collisionSetConfig;
            foreach (int count in new[] { 5, 2 })
            {
                WithConfField(pellets, "_count", count, () =>
                {
                    var fighter = NewFighter(1, 10, 10, 1, 0);
                    var skill = fighter.SkillComp.AddSkill(shotgun, fighter.SrcInfo.next);
                    List<CollisionInfo> shots = skill.GetShootCollisionInfos(0);
                    Assert.Equal(count, shots.Count);
                    // Assuming unit directions, x > 0.9 keeps every pellet within about 26 degrees
                    // of the caster's +x facing.
                    Assert.All(shots, shot => Assert.True(shot.dir.X > 0.9f));
                });
            }
        }

        [Fact]
        public void AHitBySkillWithNoHitParticleStillLowersHp()
        {
            Engine.Start();
            var fist = config.TableConfigs.getConfById<config.skill.SkillConfig>("JJN00009");
            var target = NewFighter(2, 10, 10, 0, 1);
            // a punch whose table row names no hit particle takes 10 hp
            var hit = new ProtoSourceInfo { type = E_ProtoSourceType.Skill, RoleUID = 1, configUID = fist.getIntUid() };
            WithConfField(fist, "_hitParticle", null, () =>
            {
                // The first set has no source and only puts hp at 100. The second comes from the
                // hit and drops it by 10.
                target.GfxPropertyComp.SetProperty(config.property.PropertyType.CurHp, config.property.PropertyValueType.CurValueBase, 100, null);
                target.GfxPropertyComp.SetProperty(config.property.PropertyType.CurHp, config.property.PropertyValueType.CurValueBase, 90, hit);
            });
            Assert.Equal(90, target.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.CurHp));
        }

        [Fact]
        public void ARectangleSearchLiesAlongTheCastersFacing()
        {
            Engine.Start();
            // a rectangle 6 m long and 2 m wide whose centre is 3 m ahead of the caster
            var search = new config.search.SearchConfig();
            search.load(new config.DataLine(Encoding.UTF8.GetBytes("4 rect 0 @ 2 " + SharedCoreTests.F(0) + SharedCoreTests.F(6)
                + SharedCoreTests.F(2) + SharedCoreTests.F(0) + "0 @ 1 @ " + SharedCoreTests.F(0) + SharedCoreTests.F(0)
                + SharedCoreTests.F(3) + "1 0 0 - \n"), 0));
            var scene = new FightScene();
            // the caster faces +x (and then +x+z): one fighter stands 5.5 m ahead, one 2.5 m to its side
            foreach (float[] face in new[] { new[] { 1f, 0f }, new[] { 0.7071f, 0.7071f } })
            {
                var caster = NewFighter(1, 10, 10, face[0], face[1]);
                // Along the facing the rectangle covers 0 to 6 m, its centre 3 m plus half of 6.
                // At 5.5 m this fighter is inside.
                var ahead = NewFighter(2, 10 + 5.5f * face[0], 10 + 5.5f * face[1], 0, 1);
                // At 3 m ahead and 2.5 m sideways, this fighter is beyond the 1 m half width.
                // Facing +x it stands at (13, 12.5).
                var aside = NewFighter(3, 10 + 3 * face[0] - 2.5f * face[1], 10 + 3 * face[1] + 2.5f * face[0], 0, 1);
                foreach (var fighter in new[] { caster, ahead, aside })
                {
                    fighter.Scene = scene;
                    scene.LogicGameObjMgr.Add(fighter);
                }
                // The filter leaves the caster itself out of the result.
                Assert.Equal(new[] { ahead }, scene.Search(caster, search, fighter => fighter != caster));
                // Cleared so that the next facing's fighters, which reuse ids 1 to 3, start alone.
                scene.LogicGameObjMgr.Clear();
            }
        }

        [Fact]
        public void SegmentsIntersectOnlyWhereBothOfThemPass()
        {
            // a sloped segment and a vertical one, in either order, that cross at (1, 1)
            Vector2 a = new Vector2(0, 0), b = new Vector2(2, 2), up = new Vector2(1, -1), down = new Vector2(1, 3);
            // The lines y = x and x = 1 cross at (1, 1), within both segments. The order of the
            // arguments must not matter.
            Assert.True(GameUtil.SegmentIntersect(a, b, up, down));
            Assert.True(GameUtil.SegmentIntersect(up, down, a, b));
            // a vertical segment that ends below the sloped one
            Assert.False(GameUtil.SegmentIntersect(a, b, up, new Vector2(1, 0.5f)));
            // two sloped segments whose lines cross at (1, 1), past the end of the second one
            Assert.True(GameUtil.SegmentIntersect(a, b, new Vector2(0, 2), new Vector2(2, 0)));
            // This segment stops at (0.5, 1.5), short of the crossing.
            Assert.False(GameUtil.SegmentIntersect(a, b, new Vector2(0, 2), new Vector2(0.5f, 1.5f)));
        }
    }
}
