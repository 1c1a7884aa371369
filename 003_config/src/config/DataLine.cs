/*
 * A read cursor into a shared byte buffer; decoders advance _offset as they consume fields.
 */
namespace config
{
	public class DataLine
	{
        public DataLine(byte[] data, int offset)
        {
            _data = data;
            _offset = offset;
        }

        public byte[] _data { get; set; }

        public int _offset { get; set; }
	}
}
