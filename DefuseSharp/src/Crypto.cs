/*
 * Authenticated encryption of UTF-8 strings under a Key, exchanged as lowercase hex. Encryption
 * draws a random 32-byte salt and derives separate encryption and authentication keys from it
 * through KeyOrPassword.DeriveKeys. It then encrypts with AES in counter mode from a random
 * 16-byte starting counter and appends an HMAC-SHA256 of everything before it. The layout is
 * version header, salt, counter block, ciphertext, MAC. Decryption parses that layout, rederives
 * the keys from the stored salt, checks the MAC first, and reuses the encrypting transform because
 * counter mode only XORs a keystream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DefuseSharp;

public static class Crypto
{
    public static string Encrypt(string plainText, Key key)
    {
        return DefuseEncoding.ToHexString(
            EncryptInternal(plainText, KeyOrPassword.CreateFromKey(key))
        );
    }

    public static string Decrypt(string cipherText, Key key)
    {
        return DecryptInternal(
                DefuseEncoding.FromHexString(cipherText),
                KeyOrPassword.CreateFromKey(key)
            );
    }

    private static byte[] EncryptInternal(string plainText, KeyOrPassword keyOrPassword)
    {
        using var rng = RandomNumberGenerator.Create();
        var randomSalt = new byte[Core.SaltByteSize];
        rng.GetBytes(randomSalt);
        var keys = keyOrPassword.DeriveKeys(randomSalt);
        var aesSalt = new byte[Core.BlockByteSize];
        rng.GetBytes(aesSalt);

        var cipherText = AesCtrEncrypt(keys.EncryptionKey, aesSalt, Encoding.UTF8.GetBytes(plainText));

        // The buffer also reserves the MAC's 32 bytes, so the HMAC is taken over the first
        // bytesWritten bytes and then written into the tail; for example, 5 plaintext bytes give
        // 4+32+16+5+32 = 89 bytes.
        var rawCipher = new byte[
            Core.CurrentVersion.Length +
            randomSalt.Length +
            aesSalt.Length +
            cipherText.Length +
            Core.MacByteSize
        ];
        Array.Copy(Core.CurrentVersion, rawCipher, Core.CurrentVersion.Length);
        var bytesWritten = Core.CurrentVersion.Length;
        Array.Copy(randomSalt, 0, rawCipher, bytesWritten, randomSalt.Length);
        bytesWritten += randomSalt.Length;
        Array.Copy(aesSalt, 0, rawCipher, bytesWritten, aesSalt.Length);
        bytesWritten += aesSalt.Length;
        Array.Copy(cipherText, 0, rawCipher, bytesWritten, cipherText.Length);
        bytesWritten += cipherText.Length;

        using var hmacSha256 = new HMACSHA256(keys.AuthenticationKey);
        var hash = hmacSha256.ComputeHash(rawCipher, 0, bytesWritten);
        Array.Copy(hash, 0, rawCipher, bytesWritten, hash.Length);

        return rawCipher;
    }

    private static string DecryptInternal(byte[] cipher, KeyOrPassword secret)
    {
        // Anything shorter than header, salt, counter block and MAC cannot be split; exactly 84
        // bytes means an empty ciphertext and decrypts to an empty string.
        if (cipher.Length < Core.MinimumCiphertextSize)
            throw new ArgumentException("Cipher is too short");
        var versionRange = new ArraySegment<byte>(cipher, 0, Core.HeaderVersionSize);
        if (!Core.CurrentVersion.SequenceEqual(versionRange))
            throw new ArgumentException("Bad version header");

        var bytesRead = Core.HeaderVersionSize;

        var randomSalt = new ArraySegment<byte>(cipher, bytesRead, Core.SaltByteSize).ToArray();
        bytesRead += Core.SaltByteSize;

        var aesSalt = new ArraySegment<byte>(cipher, bytesRead, Core.BlockByteSize).ToArray();
        bytesRead += Core.BlockByteSize;

        // The ciphertext is whatever lies between the counter block and the trailing 32-byte MAC.
        var cipherText = new ArraySegment<byte>(cipher, bytesRead, cipher.Length - Core.MacByteSize - bytesRead).ToArray();

        var keys = secret.DeriveKeys(randomSalt);
        // The MAC is checked before decrypting, so a wrong key or a changed byte anywhere in
        // header, salts or ciphertext throws here and no plaintext is returned.
        VerifyHMAC(cipher, keys.AuthenticationKey);

        return Encoding.UTF8.GetString(AesCtrEncrypt(keys.EncryptionKey, aesSalt, cipherText));
    }

    private static void VerifyHMAC(byte[] cipher, byte[] authenticationKey)
    {
        var macRange = new ArraySegment<byte>(cipher, cipher.Length - Core.MacByteSize, Core.MacByteSize);
        var rawCipherRange = new ArraySegment<byte>(cipher, 0, cipher.Length - Core.MacByteSize);

        var hmacSha256 = new HMACSHA256(authenticationKey);
        try
        {
            var hmacOfData = hmacSha256.ComputeHash(rawCipherRange.ToArray());
            if (!CryptographicOperations.FixedTimeEquals(hmacOfData, macRange))
                throw new Exception("Wrong key or modified cipher");
        }
        finally
        {
            hmacSha256.Dispose();
        }
    }

    private static byte[] AesCtrEncrypt(byte[] key, byte[] salt, byte[] input)
    {
        using var aes = Aes.Create();
        // ECB with no padding and a zero IV turns the transform into the bare AES block function,
        // which AesCtrTransform applies to counter values to make the keystream.
        aes.Mode = CipherMode.ECB;
        aes.Padding = PaddingMode.None;
        var blockSize = aes.BlockSize / 8;
        var iv = new byte[blockSize];
        using var encryptor = aes.CreateEncryptor(key, iv);
        return AesCtrTransform(encryptor, blockSize, salt, input);
    }

    private static byte[] AesCtrDecrypt(byte[] key, byte[] salt, byte[] input)
    {
        using var aes = Aes.Create();
        aes.Mode = CipherMode.ECB;
        aes.Padding = PaddingMode.None;
        var blockSize = aes.BlockSize / 8;
        var iv = new byte[blockSize];
        using var decryptor = aes.CreateDecryptor(key, iv);
        return AesCtrTransform(decryptor, blockSize, salt, input);
    }

    // This function is actually symmetrical, so it's like calling the decryptor!
    private static byte[] AesCtrTransform(
        ICryptoTransform cryptoTransform,
        int blockSize,
        byte[] salt, byte[] input)
    {
        if (salt.Length != blockSize)
            throw new ArgumentException(
                "Salt size must be same as block size " +
                $"(actual: {salt.Length}, expected: {blockSize})");

        // Cloned so that incrementing the counter leaves the caller's salt array unchanged.
        byte[] counter = (byte[])salt.Clone();

        var xorMask = new Queue<byte>();
        var output = new byte[input.Length];

        for (var i = 0; i < input.Length; i++)
        {
            byte b = input[i];
            // A new 16-byte keystream block is made only when the previous one is used up, so
            // input of any length works and the last block may be only partly used.
            if (xorMask.Count == 0)
            {
                var counterModeBlock = new byte[blockSize];

                cryptoTransform.TransformBlock(counter, 0, counter.Length, counterModeBlock, 0);

                // Increments the counter as a big-endian number, carrying leftward only while a
                // byte wraps to zero; for example, ...00 FF becomes ...01 00.
                for (var j = counter.Length - 1; j >= 0; j--)
                {
                    if (++counter[j] != 0)
                    {
                        break;
                    }
                }


                foreach (var b1 in counterModeBlock)
                {
                    xorMask.Enqueue(b1);
                }
            }

            var mask = xorMask.Dequeue();
            output[i] = (byte)(b ^ mask);
        }

        return output;
    }
}
