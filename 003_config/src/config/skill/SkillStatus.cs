using ProtoBuf;
using ProtoBuf.Meta;


namespace config.skill
{
    public enum SkillStatus 
    {
        /// <summary>
        /// An unset status is 0 and reads as ST_FAILED.
        /// </summary>
        ST_FAILED = 0,
        ST_CREATE = 1,
        ST_FIRE = 2,
        ST_USE = 3,
        ST_END = 4,
        ST_STOP = 5,
        ST_RELOAD = 6,
        ST_BREAK = 7,    //由于收到damage而中断
        ST_RELOAD_END = 8, //装弹动画结束的时间
        ST_UNRELOAD = 9,
        ST_NUM = 10,
        // names the client uses
        FIRE_END = ST_END,
        SWITCH_SKILL_END = ST_STOP,
        // client names with no status here: new values
        FIRE_CAN_END = 11,
        NONE = -1,
    }
}
