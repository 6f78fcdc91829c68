/*
 * Thin wrapper over DefuseSharp's Crypto that encrypts and decrypts strings. By default it uses
 * the key built into the code and returned by GetLauncherKey.
 */
using DefuseSharp;

namespace PelteTra.Components.POS.Helpers
{
    public class LauncherCrypto
    {
        /// <summary>
        /// Rebuilds the Key from its ASCII-safe string on every call. Each overload without a key
        /// parameter calls this method.
        /// </summary>
        public static Key GetLauncherKey()
        {
            return Key.LoadFromAsciiSafeString("<launcher-key>");
        }

        public static string Encrypt(string unencryptedString)
        {
            return Encrypt(unencryptedString, GetLauncherKey());
        }

        public static string Encrypt(string unencryptedString, Key key)
        {
            return Crypto.Encrypt(unencryptedString, key);
        }

        /// <summary>
        /// ConfigurationSettingHelper uses this to read encrypted settings. The input must have
        /// been produced with the same key.
        /// </summary>
        public static string Decrypt(string encryptedString)
        {
            return Decrypt(encryptedString, GetLauncherKey());
        }

        public static string Decrypt(string encryptedString, Key secretKey)
        {
            return Crypto.Decrypt(encryptedString, secretKey);
        }
    }
}
