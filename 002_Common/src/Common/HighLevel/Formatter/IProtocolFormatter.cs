namespace Cool
{
    /// <summary>
    /// Protocol Formatter interface, you can implement it to process netdata by protocol.
    /// </summary>
    public interface IProtocolFormatter
    {
        /// <summary>
        /// Serialize protocol, for netsend.
        /// </summary>
        /// <param name="nProtocolID">protocol id</param>
        /// <param name="bytes">protocol info bytes</param>
        /// <param name="len">the byte's len</param>
        /// <returns>final netdata</returns>
        byte[] Serialize(int nProtocolID, byte[] bytes, ref uint len);

        /// <summary>
        /// Deserialize protocol
        /// </summary>
        /// <param name="bytes">final netdata</param>
        /// <param name="nProtocolID">protocol id</param>
        void Deserialize(byte[] bytes, ref int nProtocolID);
    }

}
