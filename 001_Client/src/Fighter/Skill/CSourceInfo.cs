/*
 * Wraps a protocol source record describing a skill, buff, collision or item as the origin of an
 * effect, resolving at construction the fighter with the record's role id and the config row that
 * matches its type. A second record, next, is built from the same world and role ids with a
 * caller-given type and config id, so the effect can pass on a source for whatever it triggers.
 * The static GetFighter looks up a fighter from any source record through the client world's
 * fighter manager without building an instance.
 */
namespace Cool
{
    using System;
    using Cool.Share.Protocol;
    using config;
    using config.buff;
    using config.collision;
    using config.item;
    using config.player;
    using config.skill;
    using UnityEngine;

    public class CSourceInfo
    {
        private readonly ProtoSourceInfo current;

        public CSourceInfo( ProtoSourceInfo info, E_ProtoSourceType nextType, Int32 nextId )
        {
            Global.Log.Assert( null != info, "new CSourceInfo failed, info == null" );
            this.current = info;
            // next copies only the world and role ids from the current record; its other fields
            // keep their defaults.
            this.next = new ProtoSourceInfo();
            this.next.uWorldID = this.current.uWorldID;
            this.next.RoleUID = this.current.RoleUID;
            this.next.type = nextType;
            this.next.configUID = nextId;
            this.player = Main.Inst.ClientWorld.FighterMgr.Find( this.current.RoleUID );
            // Only the config matching the source type is loaded; the other config properties stay
            // null, and a type outside these four cases loads none.
            switch( info.type )
            {
                case E_ProtoSourceType.Buff:
                    this.buffConfig = TableConfigs.getConfById<BuffConfig>( info.configUID );
                    break;

                case E_ProtoSourceType.Collision:
                    this.collisionConfig = TableConfigs.getConfById<CollisionConfig>( info.configUID );
                    break;

                case E_ProtoSourceType.Item:
                    this.itemConfig = TableConfigs.getConfById<ItemConfig>( info.configUID );
                    break;

                case E_ProtoSourceType.Skill:
                    this.skillConfig = TableConfigs.getConfById<SkillConfig>( info.configUID );
                    break;
            }
        }

        public ProtoSourceInfo next
        {
            get;
            private set;
        }

        public Fighter player
        {
            get;
            private set;
        }

        public PlayerConfig playerConfig
        {
            get;
            private set;
        }

        public SkillConfig skillConfig
        {
            get;
            private set;
        }

        public BuffConfig buffConfig
        {
            get;
            private set;
        }

        public CollisionConfig collisionConfig
        {
            get;
            private set;
        }

        public ItemConfig itemConfig
        {
            get;
            private set;
        }

        public static Fighter GetFighter( ProtoSourceInfo psInfo )
        {
            if( null == psInfo )
            {
                return null;
            }
            ClientWorld world = Main.Inst.ClientWorld;
            Global.Log.Assert( null != world, "ProtoSourceInfo GetFighter failed, world == null, id:{0}", psInfo.uWorldID );
            // This check, not the assert before it, keeps a missing world from being dereferenced,
            // so the method returns null then.
            if( null != world )
            {
                return world.FighterMgr.Find( psInfo.RoleUID );
            }
            return null;
        }
    }
}
