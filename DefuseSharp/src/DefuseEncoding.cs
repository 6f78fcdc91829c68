/*
 * Hex conversion plus a checksummed container for saved keys. Saving writes a 4-byte header, the
 * payload and a SHA-256 digest of header plus payload, then hex-encodes the whole. Loading decodes
 * the hex, checks length, header and digest, and returns a view of the payload between them. Hex
 * output is lowercase; input accepts either case.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DefuseSharp;

internal static class DefuseEncoding
{
    public static ArraySegment<byte> LoadBytesFromChecksummedAsciiSafeString(
        byte[] expectedHeader,
        string src)
    {
        // The caller's header must be the fixed 4 bytes before any decoding is tried.
        if (expectedHeader.Length != SerializeHeaderBytes)
            throw new EncodingException($"Header must be {SerializeHeaderBytes} bytes");
        var data = FromHexString(src);

        // Header plus 32-byte checksum is the least that can be valid; an empty payload is
        // accepted.
        if (data.Length < SerializeHeaderBytes + ChecksumByteSize)
            throw new EncodingException("Encoded data is shorter then possible");

        var header = new ArraySegment<byte>(data, 0, SerializeHeaderBytes).ToArray();

        if (!BytesEqual(header, expectedHeader))
            throw new EncodingException("Invalid header");

        var checksum = new ArraySegment<byte>(
            data,
            data.Length - ChecksumByteSize,
            ChecksumByteSize
        ).ToArray();

        using (var hasher = SHA256.Create())
        {
            var correctChecksum = hasher.ComputeHash(data, 0, data.Length - ChecksumByteSize);
            if (!BytesEqual(correctChecksum, checksum))
                throw new EncodingException("Data corrup checksum incorrect");
        }


        // The returned segment shares the decoded array rather than copying it; callers that need
        // a separate array call ToArray.
        return new ArraySegment<byte>(
            data,
            SerializeHeaderBytes,
            data.Length - SerializeHeaderBytes - ChecksumByteSize
        );
    }

    public static string SaveBytesToChecksummedAsciiSafeString(byte[] header, byte[] bytes)
    {
        if (header.Length != SerializeHeaderBytes)
            throw new EncodingException($"Header must be {SerializeHeaderBytes} bytes");
        using var hasher = SHA256.Create();

        var hashSizeInBytes = hasher.HashSize / 8;

        var buffer = new byte[header.Length + bytes.Length + hashSizeInBytes];

        var bytesWritten = 0;
        Array.Copy(header, 0, buffer, bytesWritten, header.Length);
        bytesWritten += header.Length;

        Array.Copy(bytes, 0, buffer, bytesWritten, bytes.Length);
        bytesWritten += bytes.Length;

        // The digest covers header and payload and then fills the final 32 bytes reserved in the
        // buffer.
        var hash = hasher.ComputeHash(buffer, 0, bytesWritten);
        Array.Copy(hash, 0, buffer, bytesWritten, hash.Length);

        return ToHexString(buffer);
    }

    public static string ToHexString(byte[] Bytes)
    {
        StringBuilder Result = new(Bytes.Length * 2);

        foreach (var b in Bytes)
        {
            // High nibble first, so 0x3C becomes "3c".
            Result.Append("0123456789abcdef"[b >> 4]);
            Result.Append("0123456789abcdef"[b & 0xF]);
        }

        return Result.ToString();
    }

    public static byte[] FromHexString(string hex)
    {
        // while not a 100% accurate test this should be good enough
        if (hex.Length % 2 == 1)
        {
            throw new EncodingException("The binary key cannot have an odd number of digits");
        }

        // Each pair of characters gives one byte; an empty string yields an empty array.
        byte[] result = new byte[hex.Length >> 1];

        for (var i = 0; i < (hex.Length >> 1); i++)
        {
            // For example, "A5" gives (10 << 4) + 5 = 165.
            result[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + GetHexVal(hex[(i << 1) + 1]));
        }

        return result;
    }

    public static int GetHexVal(Char hex)
    {
        if (hex >= '0' && hex <= '9') return hex - '0';
        if (hex >= 'A' && hex <= 'F') return hex - 'A' + 10;
        if (hex >= 'a' && hex <= 'f') return hex - 'a' + 10;
        throw new EncodingException("Not a valid hex digit");
    }

    /// <summary>
    /// Returns false on differing lengths and otherwise stops at the first mismatch.
    /// </summary>
    internal static bool BytesEqual(byte[] l, byte[] r)
    {
        if (l.Length != r.Length)
            return false;

        for (int i = 0; i < l.Length; i++)
        {
            if (l[i] != r[i])
                return false;
        }

        return true;
    }

    private const int ChecksumByteSize = 32;
    private const int SerializeHeaderBytes = 4;
}
