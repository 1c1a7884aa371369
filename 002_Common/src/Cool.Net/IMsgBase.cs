/*
 * Declares a message that turns itself into bytes and fills itself from bytes.
 */
namespace Cool.Net
{
    public interface IMsgBase
    {
        byte[] ToBytes();
        void FromBytes(byte[] bytes);
    }
}
