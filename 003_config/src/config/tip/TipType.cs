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
		// names the client uses
		TIP_TYPE_BAR_TOP = SYSTEMTIP,
		TIP_TYPE_BAR_MIDBOTTOM = TOPTIP,
		TIP_TYPE_DLG_BOTTOM = PERSONALTIP,
		TIP_TYPE_DLG_MIDTOP = NORMALTIP,
		// client names with no tip type here: new values
		AllUI = 5,
		Blood = 6,
		Lobby = 7,
		NetPacket = 8,
	}
}
