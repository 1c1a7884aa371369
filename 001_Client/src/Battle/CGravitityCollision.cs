/*
 * A thrown object that flies on a ballistic arc, timed to reach ground height when its lifetime
 * ends. Breath is a three-state machine. GRAVITY follows the arc and raycasts each step, and
 * switches to FALL when it hits anything other than the caster. FALL keeps the same vertical curve
 * but slides along the reflected direction. STILL plays a small hop and explodes once
 * Config.lastTime seconds have passed since creation. OnCreate sets its own collisionInfo and
 * Config instead of calling the base. OnRemove reports to the fight server only on the caster's
 * own client.
 */
using System;
using config;
using config.collision; 
using Cool.Share.Protocol;
using static Define;
using DG.Tweening;
using UnityEngine;

namespace Cool
{
    public class CGravitityCollision:CCollisionObj
    {
        public enum FLY_STATUS
        {
            GRAVITY,
            FALL,
            STILL,
        }

        /// <summary>
        /// Start height. The vertical position is always srcPosY plus an offset computed from the
        /// total elapsed time, not accumulated tick by tick.
        /// </summary>
        private float   srcPosY;
        /// <summary>
        /// Downward acceleration in the arc formula y = vy·t − g·t²/2, in units per second squared.
        /// </summary>
        private float   g = 60;

        /// <summary>
        /// Current flight phase, switched by Breath.
        /// </summary>
        private FLY_STATUS mStat = FLY_STATUS.GRAVITY;

        /// <summary>
        /// Horizontal heading used in FALL: the GRAVITY step reflected off the surface normal of
        /// whatever the raycast hit.
        /// </summary>
        Vector3 mReflectDir = Vector3.zero;
        float   mReflectUpSpd   = 0;
        float   mReflectTime    = 0;

        /// <summary>
        /// True when the local player's fighter cast this object; only then does OnRemove send the
        /// final CollisionInfo to the fight server.
        /// </summary>
        bool    mIsLocal = false;
        bool    mIsRotate = false;
        /// <summary>
        /// Makes sure the STILL hop starts only once.
        /// </summary>
        bool    mIsJump = false;
        

        public CGravitityCollision()
        {
        }
        
        /// <summary>
        /// Does not call the base Breath, so CCollisionObj's target tracking and lifetime removal
        /// do not apply here; all motion comes from the states below.
        /// </summary>
        public override void Breath(int nElapse)
        {
            if (collisionInfo == null)
            {
                Global.Log.Error("CGravitityCollision Breath _collisionInfo is null");
                this.OnRemove(collisionInfo);
                return;
            }
            if (collisionInfo.eStatus == E_CollisionInfo.REMOVE || Config == null)
            {
                return;
            }

            // 如果设置了生命周期
            if (mLifeTime > 0)
            {
                // preTime is kept so that the last GRAVITY step can be cut to end exactly at the
                // lifetime. Every later phase keeps counting mDurTime from creation.
                var preTime = mDurTime;
                mDurTime    += nElapse;
                switch (mStat)
                {
                    case FLY_STATUS.GRAVITY:
                    {
                        // On the step that passes the lifetime, the tick is shortened to the time
                        // left and the object lands. With a lifetime of 2000 ms, a previous time
                        // of 1980 and a 50 ms tick, only 20 ms are applied and mDurTime stops at
                        // 2000.
                        if (mDurTime > mLifeTime)
                        {
                            nElapse     = (int)(mLifeTime - preTime);
                            mDurTime    = mLifeTime;
                            mStat       = FLY_STATUS.STILL;
                        }
                        var deltaTime = nElapse/1000.0f;

                        // The vertical offset uses total time since creation, while the horizontal
                        // offset uses this tick's time. At the lifetime, the vertical offset
                        // equals minus the start height, which brings y to 0 (see OnCreate).
                        var sec = mDurTime / 1000.0f;
                        float   offsetY = speed.y*sec - 0.5f*g*sec*sec;
                        float   offsetX = speed.x*deltaTime;
                        float   offsetZ = speed.z*deltaTime;
                        Vector3 pos     = position;
                        position = new Vector3(position.x + offsetX, srcPosY + offsetY, position.z + offsetZ);

                            // 射线检测，挡住则反弹
                        Vector3 castDir = position - pos;
                        float   dist    = castDir.magnitude;
                        castDir.Normalize();
                        // Casts along this step from the previous position. The mask holds
                        // BlockEnv and ClientPlayer, so only those layers can stop the arc.
                        Ray         ray     = new Ray(pos, castDir);
                        RaycastHit  hitInfo;
                        var mask    = LayerMask.GetMask("BlockEnv","ClientPlayer");//射线旳接收组件
                        if (Physics.Raycast(ray, out hitInfo, dist, mask))
                        {
                            ObjInfo obj = hitInfo.collider.GetComponentInParent<ObjInfo>();
                            bool    doReflect = true;
                            // Stored even when the hit turns out to be the caster; it only matters
                            // once mStat becomes FALL.
                            mReflectDir = Vector3.Reflect(castDir, hitInfo.normal);
                            // 碰到的是玩家，且是施放者就不反弹
                            if (obj != null && obj.objType == ObjType.Player)
                            {
                                // Passes through the fighter whose ObjID matches the caster's. Any
                                // other player, or blocking geometry, sends the object into FALL.
                                Fighter f = obj.obj as Fighter;
                                if (f != null && SrcInfo.player != null && f.ObjID == SrcInfo.player.ObjID)
                                {
                                    doReflect = false;
                                }
                            }
                            if (doReflect)
                            {
                                mStat = FLY_STATUS.FALL;
                            }
                        }
                    }
                        break;
                    case FLY_STATUS.FALL:
                    {

                        // In FALL, lifetime is Config.lastTime seconds counted from creation, not
                        // from the bounce.
                        var sec = mDurTime / 1000.0f;
                        if (sec >= Config.lastTime)
                        {
                            this.OnRemove(collisionInfo);
                            return;
                        }
                        var deltaTime   = nElapse/1000.0f;
                        // Same parabola as GRAVITY, so the vertical motion carries on. The
                        // horizontal part now follows mReflectDir at Config.speed per second.
                        float   offsetY = speed.y*sec - 0.5f*g*sec*sec;
                        float   y       = srcPosY + offsetY;
                        float   x       = mReflectDir.x*Config.speed*deltaTime;
                        float   z       = mReflectDir.z*Config.speed*deltaTime;
                        Vector3 pos     = position;
                        
                        // Reaching ground height or below snaps y to 0, drops this step's
                        // horizontal move and switches to STILL.
                        if (y <= 0)
                        {
                            mStat = FLY_STATUS.STILL;
                            position = new Vector3(position.x, 0, position.z);
                        }
                        else
                        {
                            position = new Vector3(position.x + x, y, position.z + z);
                        }
                        
                        // 射线检测，挡住则爆炸
                        Vector3 castDir = position - pos;
                        // A second obstruction other than the caster marks a hit at the current
                        // position and removes the object, which explodes through OnRemove.
                        float   dist    = castDir.magnitude;
                        castDir.Normalize();
                        Ray         ray     = new Ray(pos, castDir);
                        RaycastHit  hitInfo;
                        var mask    = LayerMask.GetMask("BlockEnv","ClientPlayer");//射线旳接收组件
                        if (Physics.Raycast(ray, out hitInfo, dist, mask))
                        {
                            ObjInfo obj = hitInfo.collider.GetComponentInParent<ObjInfo>();
                            bool    doReflect = true;
                            // 碰到的是玩家，且是施放者就不反弹
                            if (obj != null && obj.objType == ObjType.Player)
                            {
                                Fighter f = obj.obj as Fighter;
                                if (f != null && SrcInfo.player != null && f.ObjID == SrcInfo.player.ObjID)
                                {
                                    doReflect = false;
                                }
                            }
                            if (doReflect)
                            {
                                //命中障碍则爆炸
                                collisionInfo.hitPos    = position.ToCoolVector3();
                                collisionInfo.isHit     = true;
                                OnRemove(collisionInfo);
                            }
                        }
                    }
                        break;
                    case FLY_STATUS.STILL:
                    {

                        var sec = mDurTime / 1000.0f;
                        // The hop starts once: it ends 1.2 units along the horizontal launch
                        // direction, with jump power 0.2 and 3 jumps over 1 second.
                        if (collisionEffect != null && !mIsJump)
                        {
                            mIsJump = true;
                            var dir = collisionInfo.dir.ToUVector3();
                            dir.y   = 0;
                            collisionEffect.go.transform.DOJump(position + dir*1.2f, 0.2f, 3, 1);
                        }
                        
                        //停留时间到，爆炸
                        if (sec >= Config.lastTime)
                        {
                            // A timeout in STILL counts as a hit at the resting position, so
                            // OnRemove explodes the object there.
                            collisionInfo.hitPos    = position.ToCoolVector3();
                            collisionInfo.isHit     = true;
                            OnRemove(collisionInfo);
                        }
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// 　　 functionality: 创建
        ///              input: _collisionInfo
        ///             output: void
        /// </summary>
        /// <param name="_collisionInfo">_collision info.</param>
        public override void OnCreate(CollisionInfo collisionInfo)
        {
            // Sets collisionInfo, and Config from the table by uConfigUID, instead of calling
            // base.OnCreate. As a result, CCollisionObj's start point, target binding and lifetime
            // rules are not used.
            this.collisionInfo = collisionInfo;

            var confid  = (int)collisionInfo.uConfigUID;
            Config      = TableConfigs.getConfById<CollisionConfig>(confid);
            if (collisionInfo == null)
            {
                Global.Log.Error("CGravitityCollision OnCreate _collisionInfo is null");
                this.OnRemove(collisionInfo);
                return;
            }

            //创建自旋效果
            if (Config.collisionEffect != null)
            {
                // The effect spawns at the message position, so position.y equals the start height
                // used below. It spins 720 degrees about x over 2 seconds.
                collisionEffect     = Helper.EffectComp.CreateEffect(Config.collisionEffect.effectName, collisionInfo.pos.ToUVector3(), collisionInfo.dir.ToUVector3(), null, false);
                mIsRotate           = true;
                collisionEffect.go.transform.DORotate(new Vector3(720,0,0), 2, RotateMode.FastBeyond360);
            }
            //寻找绑定目标
            var fmg         = Main.Inst.ClientWorld.FighterMgr;
            Global.Log.Assert(fmg != null);
            
            //计算生存时间
            Cool.CoolMath.Vector3 dir = collisionInfo.dir.ToVector3();
            float speed = Config.speed;
            float dist  = collisionInfo.dist;
            // Lifetime in seconds is dist divided by speed; for example, dist 10 at speed 5 gives
            // 2 s, stored as 2000 ms.
            float lt    = dist/speed;

            srcPosY     = collisionInfo.pos.Y;
            mLifeTime   = lt;
            mLifeTime   *= 1000;
            if (mLifeTime <= 0)
            {
                Global.Log.Error("CGravityCollision life time is 0");
            }

            // Initial vertical speed, chosen so that the arc ends at y = 0 at the lifetime. With
            // lt 2 s, g 60 and start height 1, vy = 60 − 0.5 = 59.5. At t = 2 the offset is 119 −
            // 120 = −1, which cancels the start height.
            var impulse   = lt*g/2 - position.y/lt;
            // Horizontal velocity is the message direction's x and z, taken without normalizing,
            // times Config.speed.
            this.speed.x = dir.x*Config.speed;
            this.speed.z = dir.z*Config.speed;
            this.speed.y = impulse;

            // Needs SrcInfo to be set before this call, as the manager does.
            if (Main.Inst.Player != null && 
                Main.Inst.Player.Fighter != null && 
                SrcInfo.player != null && 
                SrcInfo.player.ObjID == Main.Inst.Player.Fighter.ObjID)
            {
                mIsLocal = true;
            }
        }

        public override void OnHit(CollisionInfo _collisionInfo)
        {
            base.OnHit(_collisionInfo);
            if (collisionInfo == null)
            {
                Global.Log.Error("CGravitityCollision OnHit _collisionInfo is null");
                this.OnRemove(_collisionInfo);
                return;
            }
            // A server hit spawns the biological hit effect facing up when isHit is set, then
            // removes the object only if Config.destroyWhenHit.
            if (_collisionInfo.isHit && Config.hitBiologicalEffect != null)
            {
                Helper.EffectComp.CreateEffect(Config.hitBiologicalEffect.effectName, position, Vector3.up, null, false);
            }

            if (Config.destroyWhenHit)
                OnRemove(_collisionInfo);
        }

        /// <summary>
        ///   　　functionality: 移除
        ///              input: _collisionInfo
        ///             output: void
        /// </summary>
        /// <param name="collisionInfo">_collision info.</param>
        public override void OnRemove(CollisionInfo collisionInfo)
        {
            // Calls _OnRemove instead of CCollisionObj.OnRemove, so the parent's abiotic hit
            // effect is not used. The biological effect below is spawned on every removal when it
            // is configured.
            _OnRemove(collisionInfo);
            if (collisionInfo == null)
            {
                Global.Log.Error("CGravitityCollision OnRemove _collisionInfo is null");
                return;
            }

            if (mIsLocal)
            {
                // Only the caster's client reports the final CollisionInfo, including the hitPos
                // and isHit set in Breath, to the fight server.
                Main.Inst.NetWork.SendToFightServer(collisionInfo);
            }
                //销毁音效
            if (AudioManager.Instance != null && Config.destroyAudio != null)
            {
                AudioManager.Instance.Play(Config.destroyAudio.getUid(), collisionEffect != null ? collisionEffect.go : null, true);
            }

            //命中效果
            if (Config.hitBiologicalEffect != null)
            {
                Helper.EffectComp.CreateEffect(Config.hitBiologicalEffect.effectName, position, Vector3.forward, null, false);
            }

            //删除回调
            if (this.OnRemoveCallBack != null)
            {
                // The manager's callback queues the id; here the callback runs before the effect
                // is torn down.
                this.OnRemoveCallBack(collisionInfo);
            }

            // 销毁碰撞特效
            if (collisionEffect != null)
                collisionEffect.DeInit();
        }
    }
}
