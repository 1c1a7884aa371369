/*
 * Drives one client-side flying collision object. OnCreate spawns its visual effect, binds an
 * optional target fighter, and turns distance over speed into a lifetime in milliseconds. Breath
 * counts elapsed time, re-aims toward the target on each tick and moves the effect. OnRemove plays
 * the destroy sound, may spawn a hit effect, tears down the visual and fires OnRemoveCallBack.
 * Position and facing live on the effect's transform, so the effect holds all of the object's
 * spatial state. SrcInfo must be assigned before OnCreate, because the start point comes from the
 * caster's skill.
 */
using static Define;
using DG.Tweening;
using UnityEngine;
using config;
using config.effect;
using Cool.Share.Protocol;

namespace Cool
{
    public class CCollisionObj : CollisionObj
    {
        /// <summary>
        /// Skill source of this object. The manager fills it before OnCreate, which reads the
        /// caster's skill from it to pick the start point.
        /// </summary>
        public CSourceInfo  SrcInfo;
        /// <summary>
        /// Fighter found by collisionInfo.uTargetID in OnCreate. When it is set, Breath steers
        /// toward it and OnRemove skips the abiotic hit effect.
        /// </summary>
        private Fighter     Target;
        protected Effect    collisionEffect;
        /// <summary>
        /// Velocity in units per second; Breath scales it by elapsed milliseconds divided by 1000.
        /// </summary>
        protected Vector3   speed = Vector3.zero;

        public CCollisionObj()
        {
        }
        /// <summary>
        ///     位置变量
        /// </summary>
        protected Vector3 position
        {
            // Reads from the effect's transform. With no effect or no GameObject it reports zero,
            // and the setter below drops the write, so the object does not move.
            get
            {
                return collisionEffect != null && collisionEffect.go != null ? collisionEffect.go.transform.position : Vector3.zero;
            }
            set
            {
                if (collisionEffect != null && collisionEffect.go != null)
                {
                    collisionEffect.go.transform.position = value;
                }
            }
        }

        /// <summary>
        ///     方向变量
        /// </summary>
        protected Vector3 direction
        {
            // Same proxy for the effect's forward vector; OnRemove passes it as the facing of the
            // hit effect.
            get
            {
                return collisionEffect != null && collisionEffect.go != null ? collisionEffect.go.transform.forward : Vector3.zero;
            }
            set
            {
                if (collisionEffect != null && collisionEffect.go != null)
                {
                    collisionEffect.go.transform.forward = value;
                }
            }
        }

        /// <summary>
        /// 　　 functionality: 周期呼吸.以毫秒为单位
        ///              input: n
        ///             output: void
        /// </summary>
        /// <param name="nElapse">n elapse.</param>
        public override void Breath(int nElapse)
        {
            base.Breath(nElapse);

            if (collisionInfo == null)
            {
                Global.Log.Error("CCollisionObj Breath _collisionInfo is null");
                this.OnRemove(collisionInfo);
                return;
            }
            if (collisionInfo.eStatus == E_CollisionInfo.REMOVE || Config == null)
            {
                return;
            }
            if (collisionInfo == null)
            {
                return;
            }

            // 如果设置了生命周期
            if (mLifeTime > 0)
            {
                // Lifetime and elapsed time are both in milliseconds. Once elapsed time reaches
                // the lifetime the object removes itself, but the rest of this tick still runs.
                mDurTime += nElapse;
                if (mDurTime >= mLifeTime)
                {
                    this.OnRemove(collisionInfo);
                }
            }

            // 有目标就追踪
            if (Target != null)
            {
                // Tracking recomputes the horizontal velocity on every tick. The aim point is the
                // target's walk position plus the hit offset, y is zeroed so the object stays
                // level, and the magnitude is Config.speed.
                Vector3 v   = Target.WalkComp.Position + collisionInfo.hitPosOffsetWithTarget.ToUVector3();
                Vector3 dir = v - position;
                dir.y       = 0;
                speed       = Config.speed * dir.normalized;
            }
            // Per-second velocity times milliseconds divided by 1000. At speed 10 and a 50 ms
            // tick, the object moves 0.5 units.
            position += speed * nElapse / 1000.0f;
        }

        /// <summary>
        /// 　　 functionality: 创建
        ///              input: _collisionInfo
        ///             output: void
        /// </summary>
        /// <param name="collisionInfo">_collision info.</param>
        public override void OnCreate(CollisionInfo collisionInfo)
        {
            base.OnCreate(collisionInfo);
            if (collisionInfo == null)
            {
                Global.Log.Error("CCollisionObj OnCreate _collisionInfo is null");
                this.OnRemove(collisionInfo);
                return;
            }

            //获取技能初始位置
            var csk         = SrcInfo != null && SrcInfo.player != null && SrcInfo.player.SkillComp != null ? SrcInfo.player.SkillComp.GetSkill<CSkill>(SrcInfo.skillConfig.getIntUid()) : null;
            // Starts from the caster's skill shoot position when the caster and the skill can be
            // found, and otherwise from the position in the message.
            Vector3 pos     = csk != null ? csk.GetShootPosition() : collisionInfo.pos.ToUVector3();
            Vector3 dir     = collisionInfo.dir.ToUVector3();
            // Without a configured effect there is no transform, so position stays zero, including
            // in the lifetime sum below.
            if (Config.collisionEffect != null)
                collisionEffect = Helper.EffectComp.CreateEffect(Config.collisionEffect.effectName, pos, dir, null, false);

            //寻找绑定目标
            var fmg         = Main.Inst.ClientWorld.FighterMgr;
            Global.Log.Assert(fmg != null);
            if (fmg != null)
            {
                // An unknown uTargetID leaves Target null, which gives untracked flight.
                Target      = fmg.Find(collisionInfo.uTargetID);
            }

            //计算生存时间
            float speed     = Config.speed;

            // 如果是命中，则为目标命中点的距离/速度
            if (collisionInfo.isHit)
            {
                if (Target != null)
                {
                    Vector3 v   = Target.WalkComp.Position + collisionInfo.hitPosOffsetWithTarget.ToUVector3();
                    dir         = v - position;
                    dir.y       = 0;
                    mLifeTime   = dir.magnitude / speed;
                }
                else
                {
                    mLifeTime   = collisionInfo.dist / speed;
                }
            }
            else
            {
                mLifeTime = Config.maxMoveDistance / speed;
            }
            mLifeTime *= 1000;
            // A zero or negative lifetime is logged; Breath only counts lifetime when it is
            // positive, so such an object is not timed out.
            if (mLifeTime <= 0)
            {
                Global.Log.Error("CCollision life time is 0");
            }
            // dir is the direction to the target when the hit branch found one, and otherwise the
            // message's direction. The velocity keeps Config.speed as its magnitude.
            this.speed = dir.normalized * Config.speed;
        }

        /// <summary>
        ///   　　functionality: 移除
        ///              input: _collisionInfo
        ///             output: void
        /// </summary>
        /// <param name="collisionInfo">_collision info.</param>
        public override void OnRemove(CollisionInfo collisionInfo)
        {
            base.OnRemove(collisionInfo);
            if (collisionInfo == null)
            {
                Global.Log.Error("CCollisionObj OnRemove _collisionInfo is null");
                return;
            }

                //销毁音效
            if (AudioManager.Instance != null && Config.destroyAudio != null)
            {
                // The sound is attached to the effect's GameObject when there is one.
                AudioManager.Instance.Play(Config.destroyAudio.getUid(), collisionEffect != null ? collisionEffect.go : null, true);
            }

            //命中效果
            if (collisionInfo.isHit)
            {
                // The abiotic hit effect is spawned only when no target is bound, at
                // collisionInfo.hitPos and facing the current direction.
                ParticleConfig hitPar = Target != null ? null : Config.hitAbioticEffect;
                if (hitPar != null)
                {
                    Vector3 pos     = Target != null ? Target.ViewComp.Position + collisionInfo.hitPosOffsetWithTarget.ToUVector3() : collisionInfo.hitPos.ToUVector3();
                    Helper.EffectComp.CreateEffect(hitPar.effectName, pos, direction, Target, true);
                }
            }

                // 销毁碰撞特效
            if (collisionEffect != null)
                collisionEffect.DeInit();

            //删除回调
            if (this.OnRemoveCallBack != null)
            {
                // For server-tracked objects, the manager's callback queues the id for removal on
                // its next Breath.
                this.OnRemoveCallBack(collisionInfo);
            }
        }
    }
}
