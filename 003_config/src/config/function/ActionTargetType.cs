/*
 * Enumerates whom an action targets, caster or target; E_NUM follows them, and Source and Target
 * alias them.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.function
{
    public enum ActionTargetType 
    {
        E_NONE = 0,
        E_CASTER = 1,
        E_TARGET = 2,
        E_NUM = 3,
        // names the client uses
        Source = E_CASTER,
        Target = E_TARGET,
    }
}
