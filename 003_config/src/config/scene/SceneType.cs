using ProtoBuf;
using ProtoBuf.Meta;


namespace config.scene
{
    public enum SceneType 
    {
        /// <summary>
        /// COMMON is 0, so an unset scene reads as COMMON.
        /// </summary>
        COMMON = 0,
        FIGHTSCENE = 1,
        // names the client uses
        FIGHT = FIGHTSCENE,
    }
}
