/*
 * Declares two interfaces: OpenFile takes raw bytes and returns EngineData, which reports a size
 * and hands back a byte array.
 */
using config.actor;
using config.buff;
using config.collision;
using config.common;

using config.function;
using config.item;
using config.player;
using config.property;
using config.scene;
using config.search;
using config.skill;
using config.tip;

namespace config
{
    public interface EngineData
    {
        int Size();
        byte[] GetData();
    }
    public interface EngineInterface
    {
        EngineData OpenFile(byte[] bytes);
    }
}
