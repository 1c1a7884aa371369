/*
 * Enumerates direction sources, from caster facing to a fixed direction; Source and Target alias
 * the first two.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.common
{
	public enum DirType
	{
		CASTERDIR = 1,
		CASTERTOTARGETDIR = 2,
		CASTERTOTARGETPOINTDIR = 3,
		TOUCHDIR = 4,
		SPEEDDIR = 5,
		FIXDIR = 6,
		// names the client uses
		Source = CASTERDIR,
		Target = CASTERTOTARGETDIR,
	}
}
