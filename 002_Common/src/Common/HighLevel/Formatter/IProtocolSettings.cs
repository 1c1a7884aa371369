using System;

namespace Cool
{
    /// <summary>
    /// A class implement this interface to translate protocol !
    /// </summary>
    public interface IProtocolSettings
    {
        /// <summary>
        /// Get protocol type by id.
        /// </summary>
        /// <param name="nProtocolID">how protocol id</param>
        /// <returns>return a protocol type</returns>
        Type GetProtocolType(int nProtocolID);

        /// <summary>
        /// Get protocol id by type
        /// </summary>
        /// <param name="protocolType">protocol type</param>
        /// <returns>return a protocol id</returns>
        int GetProtocolID(Type protocolType);
    }    
}
