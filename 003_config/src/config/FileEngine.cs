/*
 * Wraps a byte array as EngineData, storing the same array reference and its length as the size;
 * FileEngine is an EngineInterface that Loader.OpenFile can use.
 */
namespace config
{
	public class FileData : EngineData
	{
        public int _iSize { get; set; }
        public byte[] _data;

        public FileData() { }

        public int Size()
        {
            return _iSize;
        }

        public byte[] GetData()
        {
            return _data;
        }

	}

	public class FileEngine : EngineInterface
	{
		public FileEngine() { }

        public EngineData OpenFile(byte[] bytes)
        {
            return new FileData(){ _iSize = bytes.Length, _data = bytes };
        }
	}
}
