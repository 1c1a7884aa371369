using ProtoBuf;
using ProtoBuf.Meta;


namespace config.tip
{
	public enum TipType
	{
		SYSTEMTIP = 1,
		TOPTIP = 2,
		PERSONALTIP = 3,
		NORMALTIP = 4,
	}
}
