/*
 * A 32-byte symmetric key that is generated at random, or saved and reloaded as a checksummed hex
 * string under its own 4-byte header. Equality and hashing go by the key bytes, not by reference.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace DefuseSharp;

public class Key
{
    public static Key CreateNewRandomKey()
    {
        return new Key(RandomNumberGenerator.GetBytes(KeyByteSize));
    }

    public static Key LoadFromAsciiSafeString(string savedKeyString)
    {
        // Trailing whitespace, such as a newline left in a saved file, is dropped before the hex
        // is decoded.
        savedKeyString = savedKeyString.TrimEnd();
        return new Key(
            DefuseEncoding.LoadBytesFromChecksummedAsciiSafeString(
                KeyCurrentVersion,
                savedKeyString
            ).ToArray());
    }

    private Key(byte[] bytes)
    {
        // Both ways of creating a key pass through here, so a loaded payload of any length other
        // than 32 bytes is refused.
        if (bytes.Length != KeyByteSize)
            throw new Exception("Bad key length");

        keyBytes = bytes;
    }

    public byte[] GetRawBytes()
    {
        // Returns the internal array itself, so changes made by the caller alter this key.
        return keyBytes;
    }

    public string SaveToAsciiSafeString()
    {
        return DefuseEncoding.SaveBytesToChecksummedAsciiSafeString(KeyCurrentVersion, keyBytes);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (GetType() != obj.GetType()) return false;
        return keyBytes.SequenceEqual(((Key)obj).keyBytes);
    }

    public override string ToString()
    {
        return BitConverter.ToString(keyBytes);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.AddBytes(keyBytes);
        return hash.ToHashCode();
    }

    // INPORTANT This constant should never be changed (for a given major version)!
    private static readonly byte[] KeyCurrentVersion = { 0xDE, 0xF0, 0x00, 0x00 };
    private const int KeyByteSize = 32;
    private byte[] keyBytes;
}
