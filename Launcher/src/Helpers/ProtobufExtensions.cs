/*
 * Converts a 16-byte protobuf ByteString to a Guid; any other length throws.
 */
using Google.Protobuf;

namespace Launcher.Helpers;

public static class ProtobufExtensions
{
    public static Guid ToGuid(this ByteString input)
    {
        return new Guid(input.Span);
    }
}
