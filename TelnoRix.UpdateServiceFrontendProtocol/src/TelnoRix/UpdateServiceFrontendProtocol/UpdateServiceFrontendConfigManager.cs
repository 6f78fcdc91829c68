/*
 * Saves the update service's bound port as camel-cased JSON in a file inside a subfolder of the
 * machine-wide common application data folder, and reads it back. Writing reads the existing file
 * first, so other settings it holds are kept and only the port changes. Every path lookup first
 * creates the subfolder if it is absent, so reading, writing and deleting need no setup call. A
 * missing or unparsable file counts as no configuration, and the port then reads as 0.
 */
using System;
using System.IO;
using System.Text.Json;
using UpdateServiceFrontEndProtocol;

namespace TelnoRix.UpdateServiceFrontendProtocol
{
    public static class UpdateServiceFrontendConfigManager
    {
        private const string subFolderPath = "TelnoRix";
        private const string configFileName = "serviceport.config";

        public static void WritePortConfiguration(int port)
        {
            // Reading first keeps the other values of an existing configuration; a missing or
            // corrupt file gives null, and a fresh configuration holding only the port is created
            // instead.
            UpdateServiceFrontendConfiguration? configuration = ReadConfiguration();

            if (configuration == null)
            {
                configuration = new UpdateServiceFrontendConfiguration() { BoundPort = port };
            }
            else
            {
                configuration.BoundPort = port;
            }

            WriteConfiguration(configuration);
        }

        private static void WriteConfiguration(UpdateServiceFrontendConfiguration configuration)
        {
            string serializedConfiguration = JsonSerializer.Serialize<UpdateServiceFrontendConfiguration>(configuration, GetConfigFileSerializerOptions());
            File.WriteAllText(GetUpdateServiceConfigurationPath(), serializedConfiguration);
        }

        private static UpdateServiceFrontendConfiguration? ReadConfiguration()
        {
            string filename = GetUpdateServiceConfigurationPath();
            UpdateServiceFrontendConfiguration? configuration = null;

            if (File.Exists(filename))
            {
                try
                {
                    // The catch swallows any exception from reading or parsing, so a corrupt or
                    // unreadable file behaves exactly like a missing one.
                    configuration = JsonSerializer.Deserialize<UpdateServiceFrontendConfiguration>(File.ReadAllText(GetUpdateServiceConfigurationPath()), GetConfigFileSerializerOptions());
                }
                catch
                {
                    configuration = null;
                }
            }

            return configuration;
        }

        private static JsonSerializerOptions GetConfigFileSerializerOptions()
        {
            // Reading and writing must share these options: with camel case, BoundPort is stored
            // as "boundPort", and deserializing with other options would not match that name.
            return new JsonSerializerOptions() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
        }

        private static void CheckUpdateServiceConfigurationPath()
        {
            string lanmemexPath = System.IO.Path.Combine(GetCommonAppDataFolder(), subFolderPath);

            if (!System.IO.Directory.Exists(lanmemexPath))
            {
                System.IO.Directory.CreateDirectory(lanmemexPath);
            }
        }

        private static string GetUpdateServiceConfigurationPath()
        {
            // This creates the subfolder as a side effect even when the caller only reads or
            // deletes.
            CheckUpdateServiceConfigurationPath();
            return System.IO.Path.Combine(GetCommonAppDataFolder(), subFolderPath, configFileName);
        }

        private static string GetCommonAppDataFolder()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        }

        public static int GetBoundPort()
        {
            // 0 is what callers get when the file is missing or cannot be parsed.
            int boundPort = 0;
            UpdateServiceFrontendConfiguration? configuration = ReadConfiguration();
            if (configuration != null)
            {
                boundPort = configuration.BoundPort;
            }

            return boundPort;
        }

        public static void DeleteConfiguration()
        {
            if (File.Exists(GetUpdateServiceConfigurationPath()))
            {
                File.Delete(GetUpdateServiceConfigurationPath());
            }
        }
    }
}
