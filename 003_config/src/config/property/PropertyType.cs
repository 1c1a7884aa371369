using ProtoBuf;
using ProtoBuf.Meta;

namespace config.property
{
	public enum PropertyType
	{
		EPT_NULL = 0,
		EPT_HP = 1,
		EPT_MAX_HP = 2,
		EPT_SPIRIT = 3,
		EPT_ARMOR = 4,
		EPT_MOVE_SPEED = 5,
		EPT_TURN_SPEED = 6,
		EPT_SHIELD = 7,
		EPT_REDUCE_DAMAGE = 8,
		EPT_FIREARM_EXTRA_USAGE_COUNT = 9,
		EPT_MELEE_EXTRA_USAGE_COUNT = 10,
		EPT_THROWING_EXTRA_USAGE_COUNT = 11,
		EPT_ATTACK_RANGE = 12,
		EPT_EXTRA_CHARGER_SPEED = 13,
		EPT_EXTRA_CARRY_NUM = 14,
		EPT_CHARGE_SPEED = 15,                                                                          //充能速度
		EPT_HIDE_VALUE = 16,
		EPT_LAST_STOP_MOVE_TIME = 17,
		EPT_LAST_START_SKILL_TIME = 18,
		EPT_LAST_END_SKILL_TIME = 19,
		EPT_BURDEN = 20,
		EPT_NUM = 21,
	}
}
