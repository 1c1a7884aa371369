namespace Cool
{
    /// <summary>
    /// Buffer processor interface, you can implement it to do encode/decode on your buffer.
    /// </summary>
    public interface IBuffProcessor
    {

        /// <summary>
        /// Encode buffer.
        /// </summary>
        /// <param name="buff">original buffer</param>
        /// <param name="len">length of the original buffer</param>
        /// <returns>encoded buffer</returns>
        byte[] EncodeBuffer(byte[] buff, ref uint len);

        /// <summary>
        /// Decode buffer.
        /// </summary>
        /// <param name="buff">original buffer</param>
        /// <returns>decoded buffer</returns>
        byte[] DecodeBuffer(byte[] buff);
    }
}
