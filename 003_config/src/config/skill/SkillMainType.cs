/*
 * Enumerates main skill categories 1 to 6, from talent through medical to common; client names
 * alias the first four.
 */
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
        // names the client uses
        SPECIAL = EMT_TALENT,
        /// <summary>
        /// Melee, firearm and throwing each carry three or four aliases, all equal to their base
        /// value.
        /// </summary>
        MELEE = EMT_MELEE,
        acttive_melee = EMT_MELEE,
        Normal = EMT_MELEE,
        GUN = EMT_FIREARM,
        acttive_Fire = EMT_FIREARM,
        Shot = EMT_FIREARM,
        THROW = EMT_THROWING,
        acttive_Generade = EMT_THROWING,
        Hit = EMT_THROWING,
        EXORCISM = EMT_THROWING,
    }
}
