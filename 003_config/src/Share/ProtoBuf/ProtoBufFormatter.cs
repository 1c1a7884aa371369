/*
 * Converts protobuf-net messages to and from byte arrays whose first nProtocolIDByteLen bytes are
 * a header it skips on read and leaves untouched on write.
 */
using ProtoBuf;
using System;
using System.IO;

namespace Cool
{
    public class ProtoBufFormatter : IFormatter
    {
        int m_nProtocolIDByteLen = 0;

        public ProtoBufFormatter() { }

        public int nProtocolIDByteLen
        {
            get { return m_nProtocolIDByteLen; }
            set { m_nProtocolIDByteLen = value; }
        }

        public object Deserialize(byte[] bytes, Type msgType)
        {
            if (bytes == null)
            {
                // Null input yields a fresh instance from msgType's parameterless constructor
                // instead of a parse.
                return Activator.CreateInstance(msgType);
            }

            using (MemoryStream buff = new MemoryStream(bytes))
            {
                buff.Seek(nProtocolIDByteLen, SeekOrigin.Begin);

                try
                {
                    return ProtoBuf.Serializer.NonGeneric.Deserialize(msgType, buff);
                }
                catch (Exception)
                {

                }

                // Reached only when protobuf-net throws; the error is dropped and callers get
                // null.
                return null;
            }
        }

        /// <summary>
        /// message to bytes, do not fill header for protocol id
        /// </summary>
        public byte[] Serialize(object msg)
        {
            using (MemoryStream outBuff = new MemoryStream())
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(outBuff, msg);

                return outBuff.ToArray();
            }
        }

        /// <summary>
        /// message to bytes, leave room for the protocol id header
        /// return total size
        /// </summary>
        public uint Serialize(object msg, byte[] bytes)
        {
            // A MemoryStream over a given array can't grow, so a message longer than bytes.Length
            // minus the header throws.
            using (MemoryStream outBuff = new MemoryStream(bytes))
            {
                outBuff.Seek(nProtocolIDByteLen, SeekOrigin.Begin);
                ProtoBuf.Serializer.NonGeneric.Serialize(outBuff, msg);

                // Position counts the header too: a 4-byte header and 20-byte body return 24.
                return (uint)outBuff.Position;
            }
        }
    }
}
