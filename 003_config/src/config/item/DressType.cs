/*
 * Enumerates dress kinds: color, texture, static mesh or skinned mesh, valued 0 to 3.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;

namespace config.item
{
    public enum DressType 
    {
        EDT_COLOR = 0,
        EDT_TEX = 1,
        EDT_STATIC_MESH = 2,
        EDT_SKIN_MESH = 3,
    }
}
