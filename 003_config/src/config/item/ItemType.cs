using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum ItemType
	{
		E_MEDICAL = 0,
		E_EQUIPT = 1,
		E_EMBED = 2,
		E_TACTIC = 3,
		E_CONSUME = 4,
		E_CARRIER = 5,
	}
}
