/*
 * Runs engine-level checks inside the test process, in the shared "Engine" collection so they do
 * not run in parallel with other tests of that collection. One test changes the range sector's
 * radius and the grenade arc's aim and checks each old mesh is destroyed, one drives projectiles
 * with no hit effect, an unknown thrower or no flying effect through create, hit and remove, and
 * one checks that ChangeMaterials changes only the renderers it was told to.
 */
using System.IO;
using System.Linq;
using Cool;
using Cool.Share.Protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class IndicatorAndProjectileTests
    {
        /// <summary>
        /// Takes an effect prefab instance from the pool by name; the cast yields null if the pool
        /// returns something other than a GameObject.
        /// </summary>
        static GameObject Effect(string name)
        {
            return PoolManager.Instance().GetResObj("Effect", name, PoolManager.eRES_TYPE.RES_EFFECT) as GameObject;
        }

        [Fact]
        public void AimIndicatorsRedrawWithoutKeepingTheirOldMeshes()
        {
            Engine.Start();
            // the gun's range sector follows its radius
            RangeCreator sector = Effect("RangeSector").GetComponent<RangeCreator>();
            sector.radius = 5;
            sector.angleDegree = 60;
            Engine.Run(0.1f);
            // The mesh is kept to test it after the redraw below.
            Mesh first = sector.GetComponent<MeshFilter>().mesh;
            sector.radius = 8;
            Engine.Run(0.1f);
            // Unity's == reports a destroyed object as null, so this proves the old mesh was
            // destroyed rather than merely replaced.
            Assert.True(first == null);
            Assert.True(sector.GetComponent<MeshFilter>().mesh != null);

            // the grenade's arc and landing mark follow its aim
            GravityIndicator arc = Effect("LineIndicator").GetComponent<GravityIndicator>();
            Engine.Run(0.1f);
            arc.OnStart();
            arc.speed = 20;
            arc.maxDist = 10;
            arc.sourcePos = new UnityEngine.Vector3(0, 1.5f, 0);
            // Gen runs with a local fighter set; the finally clears it so later tests in the
            // collection start without one.
            Main.Inst.Player.Fighter = new Fighter(true);
            try
            {
                arc.dir = new UnityEngine.Vector3(0, 0, 1);
                arc.Gen();
                first = arc.GetComponent<MeshFilter>().mesh;
                arc.dir = new UnityEngine.Vector3(1, 0, 0);
                arc.Gen();
            }
            finally
            {
                Main.Inst.Player.Fighter = null;
            }
            Engine.Run(0.1f);
            // The mesh from the first aim is gone after the second Gen, and the one left has 4
            // vertices.
            Assert.True(first == null);
            Assert.Equal(4, arc.GetComponent<MeshFilter>().mesh.vertices.Length);
            Object.Destroy(sector.gameObject);
            Object.Destroy(arc.gameObject);
        }

        /// <summary>
        /// Derived types let the test set Config from inside the class hierarchy; each wraps one
        /// projectile kind.
        /// </summary>
        class Grenade : CGravitityCollision
        {
            public Grenade(config.collision.CollisionConfig conf) { Config = conf; }
        }

        class Bullet : CCollisionObj
        {
            public Bullet(config.collision.CollisionConfig conf) { Config = conf; }
        }

        /// <summary>
        /// Source info naming the thrower's role UID as a skill, wrapped as a collision source with
        /// the collision's numeric uid.
        /// </summary>
        static CSourceInfo From(ulong thrower, string collision)
        {
            return new CSourceInfo(new ProtoSourceInfo { RoleUID = thrower, type = E_ProtoSourceType.Skill }, E_ProtoSourceType.COLL, config.Decoder.getIntUid(collision));
        }

        [Fact]
        public void ProjectilesWithoutAnEffectOrAKnownThrowerAreCreatedHitAndRemoved()
        {
            Engine.Start();
            int removed = 0;
            // a collision with no hit effect (the smoke cloud's) thrown by a fighter this client does not know, while
            // its own fighter stands in the fight: created, then hit
            var thrown = new CGravitityCollision { SrcInfo = From(4242, "COL00006") };
            Main.Inst.Player.Fighter = new Fighter(true);
            try
            {
                thrown.OnCreate(new CollisionInfo { uConfigUID = (uint)config.Decoder.getIntUid("COL00006"), pos = new CoolVector3 { Y = 1.5f },
                    dir = new CoolVector3 { Z = 1 }, dist = 5 });
            }
            finally
            {
                Main.Inst.Player.Fighter = null;
            }
            // Hit comes after create, as in play.
            thrown.OnHit(new CollisionInfo { isHit = true });

            // a grenade with a sound at its end but no effect of its own flying: each kind of projectile is removed
            string row = File.ReadAllLines(Path.Combine(GameProcess.Root, "001_Client", "Resources", "ConfigData", "config_collision_CollisionConfig.bytes"))
                .First(line => line.StartsWith("8 COL00004 ")).Replace("8 PTC00005 ", "- ") + "\n";
            var grenade = new config.collision.CollisionConfig();
            var data = new config.DataLine(System.Text.Encoding.UTF8.GetBytes(row), 0);
            grenade.init(data);
            grenade.load(data);
            // The edit must leave the end sound in place.
            Assert.NotNull(grenade.destroyAudio);
            // Both kinds share one config; each removal fires OnRemoveCallBack once, so two
            // objects give removed == 2.
            foreach (CCollisionObj obj in new CCollisionObj[] { new Grenade(grenade), new Bullet(grenade) })
            {
                obj.OnRemoveCallBack += info => removed++;
                obj.OnRemove(new CollisionInfo());
            }
            Assert.Equal(2, removed);
        }

        [Fact]
        public void MaterialSetsAddedLaterFollowTheRenderersAddedAndRemoved()
        {
            Engine.Start();
            var body = new GameObject("body");
            Renderer shadow = new GameObject("shadow").AddComponent<MeshRenderer>();
            shadow.transform.SetParent(body.transform, false);
            Material shade = new Material(Shader.Find("Standard"));
            shadow.materials = new[] { shade };
            ChangeMaterials changer = body.AddComponent<ChangeMaterials>();

            // the shadow leaves the changed renderers and a weapon joins them; then a set of materials is added
            changer.DelOriginMaterial(shadow);
            Renderer weapon = new GameObject("weapon").AddComponent<MeshRenderer>();
            weapon.transform.SetParent(body.transform, false);
            weapon.materials = new[] { new Material(Shader.Find("Standard")) };
            changer.AddOriginMaterial(weapon);
            changer.AddNewMaterials(0, new Material(Shader.Find("Custom/StyleFade")) { name = "fade" });
            changer.SetNewMaterialByID(0);

            // The removed shadow keeps its very own material instance, while the added weapon gets
            // a copy of the fade material.
            Assert.Same(shade, shadow.materials.Single());
            Assert.Equal("fade(Clone)", weapon.materials.Single().name);
            Object.Destroy(body);
        }
    }
}
