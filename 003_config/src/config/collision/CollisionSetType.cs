using ProtoBuf;
using ProtoBuf.Meta;

namespace config.collision
{
	/// <summary>
	/// NULL is 0, the default. NORMAL is the same value as SHOTGUN.
	/// </summary>
	public enum CollisionSetType
	{
		NULL = 0,
		SHOTGUN = 1,
		// names the client uses
		NORMAL = SHOTGUN,
	}
}
