/*
 * Converts byte arrays to and from uppercase hexadecimal text, and decrypts AES ciphertext into a
 * string.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelnoRix.Core.util;

public static class OurConvert
{
    /// <summary>
    /// Indexed by an uppercased character's offset from '0'. Characters outside the table's range
    /// throw IndexOutOfRangeException.
    /// </summary>
    private static readonly int[] HexConversionTable = { 00, 01, 02, 03, 04, 05, 06, 07, 08, 09, 00, 00, 00, 00, 00, 00, 00, 10, 11, 12, 13, 14, 15 };

    public static string ToHexString(byte[] Bytes)
    {
        var Result = new StringBuilder(Bytes.Length * 2);

        foreach (byte B in Bytes)
        {
            // The high nibble comes first, so byte 0x3C gives "3" then "C".
            Result.Append("0123456789ABCDEF"[B >> 4]);
            Result.Append("0123456789ABCDEF"[B & 0xF]);
        }

        return Result.ToString();
    }

    public static byte[] FromHexString(string Hex)
    {
        // Two characters make one byte. An odd-length string throws when its last character has no
        // partner.
        var Bytes = new byte[Hex.Length / 2];

        for (int I = 0, J = 0; J < Hex.Length; J += 2, I++)
            Bytes[I] = (byte)((HexConversionTable[char.ToUpper(Hex[J]) - '0'] << 4) |
                               HexConversionTable[char.ToUpper(Hex[J + 1]) - '0']);

        return Bytes;
    }

    public static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
    {
        // Empty arrays are rejected with the same ArgumentNullException as null ones.
        if (cipherText == null || cipherText.Length == 0)
            throw new ArgumentNullException("cipherText");
        if (Key == null || Key.Length == 0)
            throw new ArgumentNullException("Key");
        if (IV == null || IV.Length == 0)
            throw new ArgumentNullException("IV");

        using var aesAlg = Aes.Create();
        aesAlg.Key = Key;
        aesAlg.IV = IV;

        // Aes.Create defaults to CBC with PKCS7 padding, so Key and IV must match those used to
        // encrypt. The plaintext is read with StreamReader's default UTF-8 decoding.
        var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

        using var msDecrypt = new MemoryStream(cipherText);
        using var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
        using var srDecrypt = new StreamReader(csDecrypt);
        return srDecrypt.ReadToEnd();
    }

}
