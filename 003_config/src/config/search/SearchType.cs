/*
 * Enumerates search modes: none, or nearest enemy, which the client calls CLOSET.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;


namespace config.search
{
    public enum SearchType 
    {
        ST_NONE = 0,
        ST_NEAREST_ENEMY = 1,
        // names the client uses
        CLOSET = ST_NEAREST_ENEMY,
    }
}
