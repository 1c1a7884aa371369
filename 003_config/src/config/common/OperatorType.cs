/*
 * Enumerates operators add, subtract, equal, multiply and divide as 1 to 5.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.common
{
	public enum OperatorType
	{
		ADD = 1,
		SUB = 2,
		EQUAL = 3,
		MUL = 4,
		DIV = 5,
	}
}
