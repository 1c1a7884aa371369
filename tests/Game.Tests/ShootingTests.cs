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
            fighter.Forward = new Cool.CoolMath.Vector3(faceX, 0, faceZ);
            fighter.FaceForward = fighter.Forward;
            fighter.SrcInfo = new CSourceInfo(new ProtoSourceInfo { RoleUID = objID }, E_ProtoSourceType.role, 0);
            return fighter;
        }

        /// <summary>Sets a field of a loaded config table row for the length of a case, as a table that sets it so would.</summary>
        static void WithConfField(object conf, string field, object value, Action action)
        {
            FieldInfo info = conf.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            object old = info.GetValue(conf);
            info.SetValue(conf, value);
            try
            {
                action();
            }
            finally
            {
                info.SetValue(conf, old);
            }
        }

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
            var pellets = shotgun.skillFunctionParams[0].functionConfig.collisionSetConfig;
            foreach (int count in new[] { 5, 2 })
            {
                WithConfField(pellets, "_count", count, () =>
                {
                    var fighter = NewFighter(1, 10, 10, 1, 0);
                    var skill = fighter.SkillComp.AddSkill(shotgun, fighter.SrcInfo.next);
                    List<CollisionInfo> shots = skill.GetShootCollisionInfos(0);
                    Assert.Equal(count, shots.Count);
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
                target.GfxPropertyComp.SetProperty(config.property.PropertyType.CurHp, config.property.PropertyValueType.CurValueBase, 100, null);
                target.GfxPropertyComp.SetProperty(config.property.PropertyType.CurHp, config.property.PropertyValueType.CurValueBase, 90, hit);
            });
            Assert.Equal(90, target.GfxPropertyComp.GetPropertyCurValue(config.property.PropertyType.CurHp));
        }
    }
}
