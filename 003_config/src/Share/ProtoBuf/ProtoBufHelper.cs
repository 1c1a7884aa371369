/*
 * Declares an internal class ProtoBufHelper with no members.
 */
namespace Cool.Share
{
    class ProtoBufHelper
    {
    }
}
