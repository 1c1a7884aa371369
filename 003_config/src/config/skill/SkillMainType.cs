using ProtoBuf;
using ProtoBuf.Meta;


namespace config.skill
{
    public enum SkillMainType 
    {
        EMT_TALENT = 1,/*天赋*/
        EMT_MELEE = 2,
        EMT_FIREARM = 3,
        EMT_THROWING = 4,
        EMT_MEDICAL = 5,
        /*所有技能common 用来表示 移动*/
        EMT_COMMON = 6,
    }
}
