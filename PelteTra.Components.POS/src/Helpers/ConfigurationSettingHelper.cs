/*
 * Reads values from the "appSettings" section of an injected configuration, falling back to a
 * default when the key is absent. It can also decrypt a stored value with the launcher key.
 */
using Microsoft.Extensions.Configuration;

namespace PelteTra.Components.POS.Helpers
{
    internal class ConfigurationSettingHelper
    {
        private readonly IConfiguration _configuration;

        internal ConfigurationSettingHelper(IConfiguration configuration) 
        {
            _configuration = configuration;
        }

        public string GetSetting(string key, string defaultValue)
        {
            return _configuration.GetSection("appSettings")[key] ?? defaultValue;
        }

        /// <summary>
        /// The default value also passes through decryption, so it must be given in the same
        /// encrypted form as stored values.
        /// </summary>
        public string GetEncryptedSetting(string key, string defaultValue)
        {
            var value = GetSetting(key, defaultValue);

            value = LauncherCrypto.Decrypt(value);

            return value;
        }
    }
}
