/*
 * Enumerates how a property change applies: as a constant, or weakened with distance.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.function
{
	public enum PropertyChangeType
	{
		PCT_CONST = 0,
		PCT_DISTANCE_WEAKEN = 1,
	}
}
