/*
 * Enumerates skill subtypes active, passive and normal attack; the client's MOVING aliases normal
 * attack.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.skill
{
    public enum SkillSubType 
    {
        EST_ACTIVE = 1,
        EST_PASSIVE = 2,
        EST_NORMAL_ATTACK = 3,
        // names the client uses
        MOVING = EST_NORMAL_ATTACK,
    }
}
