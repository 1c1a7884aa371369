/*
 * Enumerates player gender; MALE is 0 and so the default value.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;


namespace config.player
{
    public enum Gender 
    {
        MALE = 0,
        FEMALE = 1,
    }
}
