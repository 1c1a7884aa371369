/*
 * Reads and writes a 4-byte protocol ID at offset 0 of a packet buffer; the message body goes
 * after it.
 */
using System;

namespace Cool
{
    /// <summary>
    /// 默认的协议包头部格式：4个字节的协议ID + 消息内容
    /// </summary>
    public class ProtocolFormatter : IProtocolFormatter
    {
        public ProtocolFormatter() { }

        public void Deserialize(byte[] bytes, ref int nProtocolID)
        {
            nProtocolID = BitConverter.ToInt32(bytes, 0);
        }

        public byte[] Serialize(int nProtocolID, byte[] bytes, ref uint len)
        {
            // BitConverter uses machine byte order, so both ends have to share it.
            Buffer.BlockCopy(BitConverter.GetBytes(nProtocolID), 0, bytes, 0, 4);
            
            return bytes;
        }
    }
}
