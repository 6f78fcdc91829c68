/*
 * Shared sizes for the ciphertext layout: a 4-byte version header, 32-byte salt, 16-byte counter
 * block and 32-byte MAC, which sum to the 84-byte minimum.
 */
namespace DefuseSharp;

public static class Core
{
    public static readonly byte[] CurrentVersion = { 0xDE, 0xF5, 0x02, 0x00 };
    public const int HeaderVersionSize = 4;
    public const int BlockByteSize = 16;
    public const int SaltByteSize = 32;
    public const int KeyByteSize = 32;
    public const int MacByteSize = 32;
    public const int MinimumCiphertextSize = 84;
    public const string EncryptionInfoString = "DefusePHP|V2|KeyForEncryption";
    public const string AuthenticationInfoString = "DefusePHP|V2|KeyForAuthentication";
}
