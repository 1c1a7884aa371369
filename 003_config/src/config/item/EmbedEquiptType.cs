/*
 * Enumerates embeddable attachments; -1 means none, and EMBED_MAX_NUM, 3, equals the count of
 * kinds 0 to 2.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum EmbedEquiptType
	{
		EMBED_NONE = -1,
		EMBED_AIM = 0,
		EMBED_CHARGER = 1,
		EMBED_FAST_CHARGER = 2,
		EMBED_MAX_NUM = 3,
		// names the client uses
		EMB_Aim = EMBED_AIM,
		EMB_Charger = EMBED_CHARGER,
		EMB_FastCharger = EMBED_FAST_CHARGER,
	}
}
