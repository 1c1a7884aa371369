/*
 * Enumerates entity kinds numbered from 1; E_NUM, 7, follows the last kind.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;


namespace config.actor
{
    public enum EntityType 
    {
        E_NULL = 1,
        E_PLAYER = 2,
        E_ITEM = 3,
        E_BULLET = 4,
        E_GRAVITITY = 5,
        E_TRAP = 6,
        E_NUM = 7,
    }
}
