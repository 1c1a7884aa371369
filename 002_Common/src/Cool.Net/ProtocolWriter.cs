namespace Cool.Net
{
    // 协议结构编码器（IProtocolStruct.EnCode的参数）
    public class ProtocolWriter
    {
    }

    // 协议结构解码器（IProtocolStruct.DeCode的参数）
    public class ProtocolReader
    {
    }
}
