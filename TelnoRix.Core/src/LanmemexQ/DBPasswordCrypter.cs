/*
 * Turns a password into hex-encoded AES cypher text and back, using the class's fixed Key and IV.
 * Encrypt pads the text with spaces to a multiple of 16 characters, encrypts it through a
 * CryptoStream and hex-encodes the bytes. Decrypt hex-decodes the text, passes the bytes to the
 * OurConvert decryption helper, and trims trailing whitespace to remove that padding.
 */
namespace TelnoRix.Core.LanmemexQ;

using System;
using System.IO;
using System.Security.Cryptography;
using TelnoRix.Core.util;

public static class DBPasswordCrypter
{
    private static readonly byte[] Key = [
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
        0x00, 0x00
    ];
    private static readonly byte[] IV = [
        0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01
    ];
    private const int BlockSize = 16;

    /// <summary>
    /// Example: a 10-character password gets 6 spaces (16 - 10 % 16), and a 16-character one gets
    /// none. An empty password gets no padding, so EncryptStringToBytes_Aes throws
    /// ArgumentNullException.
    /// </summary>
    public static string Encrypt(string password)
    {
        var newPassword = password;
        var mod = newPassword.Length % BlockSize;
        if (mod > 0)
        {
            newPassword += new string(' ', BlockSize - mod);
        }

        var encrypted = EncryptStringToBytes_Aes(newPassword, Key, IV);
        return OurConvert.ToHexString(encrypted);
    }

    public static string Decrypt(string cypherHex)
    {
        var encrypted = OurConvert.FromHexString(cypherHex);
        var password = OurConvert.DecryptStringFromBytes_Aes(encrypted, Key, IV);
        // TrimEnd removes the padding spaces, and with them any whitespace the original password
        // ended with.
        return password.TrimEnd();
    }

    private static byte[] EncryptStringToBytes_Aes(
        string plainText,
        byte[] Key,
        byte[] IV
    )
    {
        if (plainText == null || plainText.Length <= 0)
            throw new ArgumentNullException(nameof(plainText));

        if (Key == null || Key.Length == 0)
            throw new ArgumentNullException(nameof(Key));

        if (IV == null || IV.Length == 0)
            throw new ArgumentNullException(nameof(IV));

        byte[] encryption;

        // Create an Aes object with the specified key and IV.
        using var aesAlg = Aes.Create();

        aesAlg.Key = Key;
        aesAlg.IV = IV;

        // Create an encryptor to perform the stream transform.
        var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

        // Create the streams used for encryption.
        using var msSrc = new MemoryStream();
        using var csSrc = new CryptoStream(msSrc, encryptor, CryptoStreamMode.Write);
        //Write all data to the stream.
        using (var swEncrypt = new StreamWriter(csSrc))
        {
            swEncrypt.Write(plainText);
        }
        // The StreamWriter's using block has to close before ToArray. Disposing it also disposes
        // the CryptoStream, which writes the final block into msSrc.
        encryption = msSrc.ToArray();

        // Return the encrypted bytes from the memory stream.
        return encryption;
    }
}
