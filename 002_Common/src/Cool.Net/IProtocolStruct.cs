/*
 * Declares a structure that encodes through a ProtocolWriter and decodes through a ProtocolReader.
 */
namespace Cool.Net
{
    public interface IProtocolStruct
    {
        void EnCode(ProtocolWriter writer);
        void DeCode(ProtocolReader reader);
    }
}
