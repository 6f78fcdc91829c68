/*
 * Wraps a Key and turns it, with a per-message 32-byte salt, into two 32-byte keys via
 * HKDF-SHA256, kept apart by distinct info strings; DerivedKeys only carries the pair.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DefuseSharp;

public class KeyOrPassword
{
    public static KeyOrPassword CreateFromKey(Key key)
    {
        return new KeyOrPassword(key);
    }

    private KeyOrPassword(Key key)
    {
        this.key = key;
    }

    public DerivedKeys DeriveKeys(byte[] salt)
    {
        if (salt.Length != Core.SaltByteSize)
            throw new ArgumentException("salt has incorrect length");
        // The same key and salt give the same pair every time, which is how decryption recovers
        // the keys from the salt stored in the ciphertext.
        var authKey = HKDF.DeriveKey(
            HashAlgorithmName.SHA256,
            this.key.GetRawBytes(),
            Core.SaltByteSize,
            salt,
            Encoding.ASCII.GetBytes(Core.AuthenticationInfoString)
        );
        var encryptionKey = HKDF.DeriveKey(
            HashAlgorithmName.SHA256,
            this.key.GetRawBytes(),
            Core.KeyByteSize,
            salt,
            Encoding.ASCII.GetBytes(Core.EncryptionInfoString));
        return new DerivedKeys(authKey, encryptionKey);
    }

    private readonly Key key;
}

public class DerivedKeys
{
    public byte[] AuthenticationKey { get; private init; }
    public byte[] EncryptionKey { get; private init; }

    public DerivedKeys(byte[] authenticationKey, byte[] encryptionKey)
    {
        AuthenticationKey = authenticationKey;
        EncryptionKey = encryptionKey;
    }
}
