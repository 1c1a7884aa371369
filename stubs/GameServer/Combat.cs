// Stands in for the game's fight server (not part of the project): skills (ammo, cooldown, reload), hits and damage
// from the skill, collision and function tables, buffs, death and the winner.
using System;
using System.Collections.Generic;
using System.Linq;
using Cool;
using Cool.Share.Protocol;
using config.skill;
using config.buff;
using config.collision;
using config.function;
using static GameServer.Rules;
using PropertyType = config.property.PropertyType;

namespace GameServer
{
    /// <summary>
    /// A skill between fire and end; broken by damage when the skill can be interrupted.
    /// </summary>
    class Cast
    {
        public SkillConfig Skill;
        public bool Broken;
    }

    class Buff
    {
        public int Id;
        public BuffConfig Conf;
        public Fighter Src;
        public bool Over;
    }

    /// <summary>
    /// A thrown grenade or smoke grenade in flight, until its thrower's client reports where it landed.
    /// </summary>
    class Throw
    {
        public Fighter Src;
        public SkillConfig Skill;
        public CollisionConfig Col;
        public float X, Z;
    }

    partial class Fight
    {
        readonly Dictionary<uint, Throw> m_Throws = new Dictionary<uint, Throw>();

        ProtoSourceInfo Src(Fighter f, E_ProtoSourceType type, int configId)
        {
            return new ProtoSourceInfo { uWorldID = Id, RoleUID = f == null ? 0 : f.Uid, type = type, configUID = configId };
        }

        static int Usage(Fighter f, SkillConfig sk)
        {
            int n;
            return f.Ammo.TryGetValue(sk.getIntUid(), out n) ? n : 0;
        }

        /// <summary>
        /// Rounds in a magazine, as the client counts them (base usage count + the extended magazine's share).
        /// </summary>
        static int MaxUsage(Fighter f, SkillConfig sk)
        {
            int n = sk.baseUsageCount;
            return sk.skillMainType == SkillMainType.EMT_FIREARM ? n + (int)(n * f.ShootRate) : n;
        }

        F2C_ChangeSkill SkillMsg(Fighter f, SkillConfig sk, SkillStatus status, int distance = 0)
        {
            return new F2C_ChangeSkill { playerid = f.ObjID, uSkillIntID = (uint)sk.getIntUid(), uSkillStatus = (uint)status, usageCount = Usage(f, sk), distance = distance };
        }

        static CollisionConfig CollisionOf(SkillConfig sk)
        {
            var p = sk.skillFunctionParams == null ? null : sk.skillFunctionParams.FirstOrDefault(x => x.functionConfig != null && x.functionConfig.collisionSetConfig != null);
            return p == null ? null : p.functionConfig.collisionSetConfig.collisionConfig;
        }

        /// <summary>
        /// HP taken by a function's property actions (weaker with distance where the table says so).
        /// </summary>
        static float Damage(FunctionConfig fn, float dist, float maxDist)
        {
            float sum = 0;
            if (fn == null || fn.propertyActionParam == null)
                return 0;
            foreach (var pa in fn.propertyActionParam)
            {
                var arg = pa.args;
                if (arg == null || arg.propertyPair.propertyType != PropertyType.EPT_HP || arg.propertyUpdateValue.sign != config.common.OperatorType.SUB)
                    continue;
                float v = arg.propertyUpdateValue.propertyValue;
                if (pa.propertyChangeType == PropertyChangeType.PCT_DISTANCE_WEAKEN && maxDist > 0)
                    v *= Math.Max(0.5f, 1 - 0.5f * dist / maxDist);
                sum += v;
            }
            return sum;
        }

        /// <summary>
        /// C2F_ChangeSkill / C2F_BurstSkill: fire (2) or reload (6).
        /// </summary>
        public void ChangeSkill(Fighter f, C2F_ChangeSkill msg)
        {
            SkillConfig sk = Get<SkillConfig>((int)msg.uSkillIntID);
            if (sk == null)
                return;
            if (msg.uSkillStatus == (uint)SkillStatus.ST_RELOAD)
                Reload(f, sk);
            else if (msg.uSkillStatus == (uint)SkillStatus.ST_FIRE)
                Fire(f, sk, msg.distance, msg.collisionInfos, null);
        }

        /// <summary>
        /// Fires a skill if its cooldown and ammo allow: F2C_ChangeSkill fire to all (with the rounds left), the
        /// gun's bullets and hits, then use at the skill's action point (its functions) and end at its action end.
        /// </summary>
        bool Fire(Fighter f, SkillConfig sk, int distance, List<CollisionInfo> infos, Action onUse)
        {
            int id = sk.getIntUid();
            long cd;
            bool ok = f.Alive && State == GameStateID.FightRunning && !(f.CdEnd.TryGetValue(id, out cd) && Program.Now < cd - 50);
            if (ok && sk.baseUsageCount > 0)
                ok = Usage(f, sk) > 0 && !f.Reloading;
            if (ok && sk.skillMainType == SkillMainType.EMT_THROWING)
            {
                var item = Get<config.item.ItemConfig>(f.Equip[(int)config.item.EquiptType.E_BOMB]);
                ok = item != null && item.skillConfig == sk;
            }
            if (!ok)
            {
                f.Send(SkillMsg(f, sk, SkillStatus.ST_FAILED));
                return false;
            }
            if (sk.baseUsageCount > 0)
                f.Ammo[id] = Usage(f, sk) - 1;
            f.CdEnd[id] = Program.Now + sk.skillCD;
            Send(SkillMsg(f, sk, SkillStatus.ST_FIRE, distance));
            Cast cast = new Cast { Skill = sk };
            if (sk.bInterrupted)
                f.Casting = cast;
            if (sk.skillMainType == SkillMainType.EMT_FIREARM)
                Shoot(f, sk, infos);

            After(sk.actionPoint, () =>
            {
                if (cast.Broken || !f.Alive)
                    return;
                Send(SkillMsg(f, sk, SkillStatus.ST_USE, distance));
                Use(f, sk, infos, distance);
                if (onUse != null)
                    onUse();
            });
            After(Math.Max(sk.actionPoint, sk.actionEnd), () =>
            {
                if (f.Casting == cast)
                    f.Casting = null;
                if (!cast.Broken && f.Alive)
                    Send(SkillMsg(f, sk, SkillStatus.ST_END, distance));
            });
            return true;
        }

        /// <summary>
        /// What the skill's functions do when it is used: buffs on the caster, a punch, a throw.
        /// </summary>
        void Use(Fighter f, SkillConfig sk, List<CollisionInfo> infos, int distance)
        {
            if (sk.skillFunctionParams == null)
                return;
            foreach (var param in sk.skillFunctionParams)
            {
                FunctionConfig fn = param.functionConfig;
                if (param.skillStatus != SkillStatus.ST_USE || fn == null)
                    continue;
                if (fn.actionBuffParam != null)
                    foreach (var ab in fn.actionBuffParam)
                        AddBuff(f, ab.buff, f);
                CollisionConfig col = fn.collisionSetConfig == null ? null : fn.collisionSetConfig.collisionConfig;
                if (col == null)
                    continue;
                if (sk.skillMainType == SkillMainType.EMT_THROWING)
                    ThrowOut(f, sk, col, infos, distance);
                else if (sk.skillMainType != SkillMainType.EMT_FIREARM)
                    Melee(f, sk, col);
            }
        }

        /// <summary>
        /// The gun's bullets as the shooter's client aimed them: shown to all, and each hit takes the collision's damage.
        /// </summary>
        void Shoot(Fighter f, SkillConfig sk, List<CollisionInfo> infos)
        {
            CollisionConfig col = CollisionOf(sk);
            if (col == null || infos == null)
                return;
            foreach (CollisionInfo ci in infos)
            {
                Send(new CollisionInfo
                {
                    uConfigUID = (uint)col.getIntUid(), uObjID = NewId(), eStatus = E_CollisionInfo.E_Add, uTargetID = ci.uTargetID,
                    psInfo = ci.psInfo ?? Src(f, E_ProtoSourceType.Skill, sk.getIntUid()), pos = ci.pos ?? V3(f.X, 1.5f, f.Z), dir = ci.dir ?? f.Face,
                    hitPos = ci.hitPos, hitPosOffsetWithTarget = ci.hitPosOffsetWithTarget, dist = ci.dist, uWorldID = Id, isHit = ci.isHit,
                });
                Fighter target = ci.isHit && ci.uTargetID != 0 ? Find(ci.uTargetID) : null;
                if (target != null && target != f)
                    Hurt(target, Damage(col.enterFunction, ci.dist, col.maxMoveDistance), f, sk, col, null);
            }
        }

        /// <summary>
        /// A punch: everyone in the collision's sector in front of the caster.
        /// </summary>
        void Melee(Fighter f, SkillConfig sk, CollisionConfig col)
        {
            var region = col.collisionRegionInfo;
            float radius = region != null && region.sectorRadius > 0 ? region.sectorRadius : col.maxMoveDistance;
            float half = (region != null && region.sectorAngle > 0 ? region.sectorAngle : 90) / 2f;
            double face = Math.Atan2(f.Face.Z, f.Face.X);
            foreach (Fighter t in Alive.ToList())
            {
                float d = t.Dist(f.X, f.Z);
                if (t == f || d > radius + t.Hero.initColliderRadius)
                    continue;
                double diff = Math.Abs(Math.IEEERemainder(Math.Atan2(t.Z - f.Z, t.X - f.X) - face, 2 * Math.PI)) * 180 / Math.PI;
                if (d < 0.3f || diff <= half)
                    Hurt(t, Damage(col.enterFunction, d, col.maxMoveDistance), f, sk, col, null);
            }
        }

        /// <summary>
        /// A grenade leaves the hand: its flight shown to all; it lands when the thrower's client says so (or after its time).
        /// The thrown item is used up.
        /// </summary>
        void ThrowOut(Fighter f, SkillConfig sk, CollisionConfig col, List<CollisionInfo> infos, int distance)
        {
            CollisionInfo ci = infos == null ? null : infos.FirstOrDefault();
            CoolVector3 pos = ci != null && ci.pos != null ? ci.pos : V3(f.X, 1.5f, f.Z);
            CoolVector3 dir = ci != null && ci.dir != null ? ci.dir : f.Face;
            float dist = distance > 0 ? distance / 1000f : col.maxMoveDistance;
            dist = Math.Max(1, Math.Min(dist, col.maxMoveDistance));
            float len = Math.Max(0.001f, (float)Math.Sqrt(dir.X * dir.X + dir.Z * dir.Z));
            uint objId = NewId();
            m_Throws[objId] = new Throw { Src = f, Skill = sk, Col = col, X = ClampX(pos.X + dir.X / len * dist), Z = ClampZ(pos.Z + dir.Z / len * dist) };
            Send(new CollisionInfo
            {
                uConfigUID = (uint)col.getIntUid(), uObjID = objId, eStatus = E_CollisionInfo.E_Add,
                psInfo = Src(f, E_ProtoSourceType.Skill, sk.getIntUid()), pos = pos, dir = dir, dist = dist, uWorldID = Id,
            });
            SetEquip(f, (int)config.item.EquiptType.E_BOMB, 0);
            After((long)((col.lastTime + 2) * 1000), () => Land(objId, null));
        }

        /// <summary>
        /// CollisionInfo from a client: where its grenade landed, or a hit it reports.
        /// </summary>
        public void CollisionFromClient(Fighter f, CollisionInfo ci)
        {
            Throw th;
            if (m_Throws.TryGetValue(ci.uObjID, out th))
            {
                if (th.Src == f)
                    Land(ci.uObjID, ci);
                return;
            }
            CollisionConfig col = Get<CollisionConfig>((int)ci.uConfigUID);
            Fighter target = ci.isHit && ci.uTargetID != 0 ? Find(ci.uTargetID) : null;
            SkillConfig sk = ci.psInfo != null ? Get<SkillConfig>(ci.psInfo.configUID) : null;
            if (col != null && target != null && target != f)
                Hurt(target, Damage(col.enterFunction, ci.dist, col.maxMoveDistance), f, sk, col, null);
        }

        /// <summary>
        /// The grenade lands: its end shown to the others, then its function: damage around it, or a smoke cloud.
        /// </summary>
        void Land(uint objId, CollisionInfo report)
        {
            Throw th;
            if (!m_Throws.TryGetValue(objId, out th))
                return;
            m_Throws.Remove(objId);
            CoolVector3 at = report != null && report.hitPos != null ? report.hitPos : V3(th.X, 0, th.Z);
            CollisionInfo end = new CollisionInfo
            {
                uConfigUID = (uint)th.Col.getIntUid(), uObjID = objId, eStatus = E_CollisionInfo.E_Remove,
                psInfo = Src(th.Src, E_ProtoSourceType.Skill, th.Skill.getIntUid()), pos = at, hitPos = at, uWorldID = Id, isHit = true,
            };
            Send(end, report != null ? th.Src : null);
            if (State != GameStateID.FightRunning)
                return;

            FunctionConfig fn = th.Col.maxDistanceFunction ?? th.Col.enterFunction;
            if (fn == null)
                return;
            if (fn.searchConfig != null && fn.searchConfig.regionInfo != null)
            {
                foreach (Fighter t in Alive.ToList())
                    if (t.Dist(at.X, at.Z) <= fn.searchConfig.regionInfo.sphereRadius)
                        Hurt(t, Damage(fn, 0, 0), th.Src, th.Skill, th.Col, null);
            }
            if (fn.collisionSetConfig != null && fn.collisionSetConfig.collisionConfig != null)
                Cloud(fn.collisionSetConfig.collisionConfig, th, at);
        }

        /// <summary>
        /// A standing cloud (smoke): shown to all; whoever is inside gets its function's buffs at each interval.
        /// </summary>
        void Cloud(CollisionConfig cloud, Throw th, CoolVector3 at)
        {
            Send(new CollisionInfo
            {
                uConfigUID = (uint)cloud.getIntUid(), uObjID = NewId(), eStatus = E_CollisionInfo.E_Add,
                psInfo = Src(null, E_ProtoSourceType.Collision, th.Col.getIntUid()), pos = V3(at.X, 0, at.Z), dir = V3(0, 0, 1), uWorldID = Id,
            });
            float radius = cloud.collisionRegionInfo != null ? cloud.collisionRegionInfo.sphereRadius : 1;
            int step = Math.Max(100, cloud.intervalTimeWhenCollide);
            for (int ms = 0; ms < cloud.lastTime * 1000; ms += step)
            {
                After(ms, () =>
                {
                    FunctionConfig fn = cloud.intervalFunction ?? cloud.enterFunction;
                    if (fn == null || fn.actionBuffParam == null || State != GameStateID.FightRunning)
                        return;
                    foreach (Fighter t in Alive.ToList())
                        if (t.Dist(at.X, at.Z) <= radius)
                            foreach (var ab in fn.actionBuffParam)
                                AddBuff(t, ab.buff, th.Src);
                });
            }
        }

        /// <summary>
        /// C2F_Reload (or C2F_ChangeSkill 6): reload (6) to all, after the skill's reload time the rounds come out of
        /// the bag into the magazine, reload end (8) with the new count.
        /// </summary>
        public void Reload(Fighter f, SkillConfig sk)
        {
            if (sk == null || !f.Alive || f.Reloading || sk.baseUsageCount <= 0 || sk.supplyItem == null)
                return;
            if (MaxUsage(f, sk) <= Usage(f, sk) || BagCount(f, sk.supplyItem.getIntUid()) <= 0)
                return;
            f.Reloading = true;
            Send(SkillMsg(f, sk, SkillStatus.ST_RELOAD));
            After(sk.reloadEndTime, () =>
            {
                f.Reloading = false;
                if (!f.Alive)
                    return;
                int n = Math.Min(MaxUsage(f, sk) - Usage(f, sk), BagCount(f, sk.supplyItem.getIntUid()));
                if (n > 0)
                {
                    TakeFromBag(f, sk.supplyItem.getIntUid(), n);
                    f.Ammo[sk.getIntUid()] = Usage(f, sk) + n;
                }
                Send(SkillMsg(f, sk, SkillStatus.ST_RELOAD_END));
            });
        }

        /// <summary>
        /// C2F_SwicthAttackType: fist, or a weapon the fighter has, to all.
        /// </summary>
        public void SwitchAttackType(Fighter f, AttackType type)
        {
            int slot = SlotOf(type);
            if (slot >= 0 && f.Equip[slot] == 0)
                return;
            f.Atk = type;
            Send(new F2C_SwicthAttackType { playerid = f.ObjID, atkType = type });
        }

        static int SlotOf(AttackType type)
        {
            switch (type)
            {
                case AttackType.PrimaryWeapon: return (int)config.item.EquiptType.E_GUN;
                case AttackType.SideWeapon: return (int)config.item.EquiptType.E_COOL_WEAPON;
                case AttackType.Generade: return (int)config.item.EquiptType.E_BOMB;
                default: return -1;
            }
        }

        /// <summary>
        /// Damage to a fighter (armour softens what is not a buff's): its hp to all; an interruptible skill breaks,
        /// buffs that end on damage end; at 0 it dies.
        /// </summary>
        void Hurt(Fighter t, float amount, Fighter src, SkillConfig sk, CollisionConfig col, BuffConfig buff)
        {
            if (!t.Alive || amount <= 0 || State != GameStateID.FightRunning)
                return;
            if (buff == null)
                amount = amount * 100 / (100 + t.Armor);
            t.Hp = Math.Max(0, t.Hp - amount);
            ProtoSourceInfo ps = buff != null ? Src(src, E_ProtoSourceType.Buff, buff.getIntUid()) : Src(src, E_ProtoSourceType.Skill, sk == null ? 0 : sk.getIntUid());
            Send(new F2C_UpdateProperty { playerid = t.ObjID, propType = (int)PropertyType.EPT_HP, curValue = t.Hp, psInfo = ps });
            if (t.Casting != null)
            {
                t.Casting.Broken = true;
                Send(SkillMsg(t, t.Casting.Skill, SkillStatus.ST_BREAK));
                t.Casting = null;
            }
            foreach (Buff b in t.Buffs.Where(b => b.Conf.buffCleanCondition != null && b.Conf.buffCleanCondition.bDamageClean).ToList())
                RemoveBuff(t, b);
            if (t.Hp <= 0)
                Kill(t, src, sk, col, buff);
        }

        void Heal(Fighter t, float amount, ProtoSourceInfo ps)
        {
            if (!t.Alive)
                return;
            t.Hp = Math.Min(t.MaxHp, t.Hp + amount);
            Send(new F2C_UpdateProperty { playerid = t.ObjID, propType = (int)PropertyType.EPT_HP, curValue = t.Hp, psInfo = ps });
        }

        F2C_DataProfiler Profiler(Fighter f, int ranking)
        {
            return new F2C_DataProfiler { ranking = ranking, kill = f.Kills, score = f.Kills * 100 };
        }

        /// <summary>
        /// Death: the killer's and the dead one's data, F2C_FighterDead and F2C_GameData to all, its things dropped.
        /// </summary>
        void Kill(Fighter t, Fighter src, SkillConfig sk, CollisionConfig col, BuffConfig buff)
        {
            t.Dead = true;
            t.Path.Clear();
            m_DeadNum++;
            int left = Alive.Count();
            bool byOther = src != null && src != t;
            if (byOther)
            {
                src.Kills++;
                src.Send(Profiler(src, 0));
            }
            t.Send(Profiler(t, left + 1));
            Global.Log.WriteLine("fight {0}: {1} died{2}, {3} left", Id, t.Name, byOther ? " (" + src.Name + ")" : "", left);
            Send(new F2C_FighterDead
            {
                uObjID = t.ObjID,
                eReason = buff != null && !byOther ? DeadReason.KillWithPoison : byOther ? DeadReason.KillByOtherFighter : DeadReason.KillBySelf,
                nLeftFighterCount = left, szKillerName = byOther ? src.Name : "", szBeKlledName = t.Name,
                nSkillConfigID = sk != null ? sk.getIntUid() : -1, nBuffConfigID = buff != null ? buff.getIntUid() : -1,
                nCollisionConfigID = sk == null && col != null ? col.getIntUid() : -1, uFighterUID = src != null ? src.Uid : 0,
            });
            Send(GameData());
            foreach (Buff b in t.Buffs.ToList())
                RemoveBuff(t, b);
            DropAll(t);
            CheckEnd();
        }

        /// <summary>
        /// The fight is over when one fighter is left (or none, in a fight of one).
        /// </summary>
        void CheckEnd()
        {
            if (State != GameStateID.FightRunning)
                return;
            var alive = Alive.ToList();
            if ((Fighters.Count >= 2 && alive.Count <= 1) || alive.Count == 0)
                End(alive.FirstOrDefault());
        }

        /// <summary>
        /// The end: the winner's data, F2C_Winner and F2C_GameState 13 to all.
        /// </summary>
        void End(Fighter winner)
        {
            if (State == GameStateID.FightEnd)
                return;
            State = GameStateID.FightEnd;
            m_EndedAt = Program.Now;
            Global.Log.WriteLine("fight {0}: over, winner {1}", Id, winner == null ? "none" : winner.Name);
            if (winner != null)
            {
                winner.Send(Profiler(winner, 1));
                Send(new F2C_Winner { uWinnerUID = winner.Uid });
            }
            Send(new F2C_GameState { nGameState = State });
        }

        // ---- buffs ----------------------------------------------------------------------------------

        F2C_Changebuff BuffMsg(Fighter t, Buff b, E_ChangeBuff change)
        {
            return new F2C_Changebuff { playerid = t.ObjID, buffID = b.Id, buffConfigID = b.Conf.getIntUid(), eChangeBuffType = change, psInfo = Src(b.Src, E_ProtoSourceType.Buff, b.Conf.getIntUid()) };
        }

        /// <summary>
        /// A buff (a new one replaces one of the same kind): to all, with its state; its hp changes tick at once and
        /// every affect step until its affect time, when it ends. Changes that are not permanent last while it does.
        /// </summary>
        void AddBuff(Fighter t, BuffConfig c, Fighter src)
        {
            if (c == null || !t.Alive)
                return;
            foreach (Buff old in t.Buffs.Where(x => x.Conf == c).ToList())
                RemoveBuff(t, old);
            Buff b = new Buff { Id = (int)NewId(), Conf = c, Src = src };
            t.Buffs.Add(b);
            Send(BuffMsg(t, b, E_ChangeBuff.E_Create));
            if (c.buffState != null)
                Send(new F2C_ChangeState { playerid = t.ObjID, stateID = b.Id, stateConfigID = c.buffState.getIntUid(), eChangeStateType = E_ChangeState.E_Craete, psInfo = Src(src, E_ProtoSourceType.Buff, c.getIntUid()) });
            UpdateSpeed(t);
            for (int ms = 0; ms < Math.Max(1, c.affectTime); ms += c.affectStep)
            {
                After(ms, () => Tick(t, b));
                if (c.affectStep <= 0)
                    break;
            }
            After(c.affectTime, () => RemoveBuff(t, b));
        }

        void Tick(Fighter t, Buff b)
        {
            if (b.Over || !t.Alive || b.Conf.propertyUpdateList == null)
                return;
            foreach (var pu in b.Conf.propertyUpdateList)
            {
                var arg = pu.propertyArg;
                if (!pu.isPermanent || arg == null || arg.propertyPair.propertyType != PropertyType.EPT_HP)
                    continue;
                if (arg.propertyUpdateValue.sign == config.common.OperatorType.ADD)
                    Heal(t, arg.propertyUpdateValue.propertyValue, Src(b.Src, E_ProtoSourceType.Buff, b.Conf.getIntUid()));
                else if (arg.propertyUpdateValue.sign == config.common.OperatorType.SUB)
                    Hurt(t, arg.propertyUpdateValue.propertyValue, b.Src, null, null, b.Conf);
            }
        }

        void RemoveBuff(Fighter t, Buff b)
        {
            if (b.Over)
                return;
            b.Over = true;
            t.Buffs.Remove(b);
            Send(BuffMsg(t, b, E_ChangeBuff.E_Remove));
            if (b.Conf.buffState != null)
                Send(new F2C_ChangeState { playerid = t.ObjID, stateID = b.Id, stateConfigID = b.Conf.buffState.getIntUid(), eChangeStateType = E_ChangeState.E_Remove, psInfo = Src(b.Src, E_ProtoSourceType.Buff, b.Conf.getIntUid()) });
            UpdateSpeed(t);
        }

        /// <summary>
        /// Move speed: the hero's for its posture, raised by the base rates of the buffs it has.
        /// </summary>
        void UpdateSpeed(Fighter t)
        {
            float rate = 0;
            foreach (Buff b in t.Buffs)
                if (b.Conf.propertyUpdateList != null)
                    foreach (var pu in b.Conf.propertyUpdateList)
                        if (!pu.isPermanent && pu.propertyArg != null && pu.propertyArg.propertyPair.propertyType == PropertyType.EPT_MOVE_SPEED)
                            rate += pu.propertyArg.propertyUpdateValue.sign == config.common.OperatorType.SUB ? -pu.propertyArg.propertyUpdateValue.propertyValue : pu.propertyArg.propertyUpdateValue.propertyValue;
            float speed = (t.Posture == PostureState.Crouch ? t.Hero.baseMoveSpeedInfo.crouch : t.Hero.baseMoveSpeedInfo.stand) * (1 + rate);
            if (speed == t.Speed)
                return;
            t.Speed = speed;
            Send(new F2C_UpdateProperty { playerid = t.ObjID, propType = (int)PropertyType.EPT_MOVE_SPEED, curValue = speed });
        }

        /// <summary>
        /// After a reconnection: the rounds and cooldowns of the fighter's skills and everyone's buffs.
        /// </summary>
        void SendCombatState(Fighter f)
        {
            var skills = new F2C_SyncReconnectChangeSkill { playerid = f.ObjID };
            foreach (int id in f.Ammo.Keys.Union(f.CdEnd.Keys).Distinct())
            {
                long cd;
                f.CdEnd.TryGetValue(id, out cd);
                int ammo;
                f.Ammo.TryGetValue(id, out ammo);
                skills.changSkillList.Add(new F2C_SyncSkill { uSkillIntID = (uint)id, RemainCDTime = (int)Math.Max(0, cd - Program.Now), usageCount = ammo });
            }
            f.Send(skills);
            var buffs = new F2C_SyncReconnectChangeBuff();
            foreach (Fighter o in Fighters)
                foreach (Buff b in o.Buffs)
                    buffs.changeBuffList.Add(BuffMsg(o, b, E_ChangeBuff.E_Create));
            f.Send(buffs);
        }
    }
}
