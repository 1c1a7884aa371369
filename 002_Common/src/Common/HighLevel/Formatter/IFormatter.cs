using System;
namespace Cool
{
    /// <summary>
    /// Formatter interface, you can implement to format your data.
    /// </summary>
    public interface IFormatter
    {
        /// <summary>
        /// Serialize message to bytes.
        /// </summary>
        /// <param name="msg">message need serialize</param>
        /// <returns>serialized bytes</returns>
        byte[] Serialize(object msg);

        /// <summary>
        /// Serialize message to bytes.
        /// </summary>
        /// <param name="msg">message need serialize</param>
        /// <param name="bytes">a felixible bytes for hold the serialized bytes, it's len should be in second param</param>
        /// <returns>the serialized bytes' len</returns>
        uint Serialize(object msg, byte[] bytes);

        /// <summary>
        /// Deserialize bytes to message.
        /// </summary>
        /// <param name="bytes">bytes need deserilize</param>
        /// <param name="msgType">the type of message</param>
        /// <returns>deserialized message object.</returns>
        object Deserialize(byte[] bytes, Type msgType );
    }
}
