namespace Cool
{
    /// <summary>
    /// Passes buffers through unchanged both ways and leaves len as given.
    /// </summary>
    public class EncryptProtocol : IBuffProcessor
    {
        public byte[] DecodeBuffer(byte[] buff)
        {
            return buff;
        }

        public byte[] EncodeBuffer(byte[] buff, ref uint len)
        {
            return buff;
        }
    }
}
