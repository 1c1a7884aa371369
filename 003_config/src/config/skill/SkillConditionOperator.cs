/*
 * Enumerates skill condition operators: empty, or less than the maximum value.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.skill
{
	public enum SkillConditionOperator
	{
		OE_EMPTY = 0,
		LESS_THAN_MAXVALUE = 1,
	}
}
