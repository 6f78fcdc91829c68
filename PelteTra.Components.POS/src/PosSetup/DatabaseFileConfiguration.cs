/*
 * Front for a product's database configuration. It detects whether the configuration is stored as
 * database.dat or as an ini file, then forwards reads and selection to the matching
 * IDatabaseFileConfiguration. It also builds the two per-product folder paths that both formats
 * rely on. The format is decided once in the constructor, so an existing instance does not notice
 * a file that appears or disappears later.
 */
using PelteTra.Components.POS.Contracts;
using PelteTra.Components.POS.Exceptions;
using PelteTra.Components.POS.PosSetup.Models;

namespace PelteTra.Components.POS.PosSetup
{
    public class DatabaseFileConfiguration
    {
        private readonly ConfigurationFileType configFileType;
        private readonly IDatabaseFileConfiguration dbConfigurationFile;

        /// <summary>
        /// Detection throws when neither file exists or the product folder is missing. Any type
        /// other than Ini, including Unknown, goes to the dat reader.
        /// </summary>
        public DatabaseFileConfiguration(string posProductIdentifier) 
        {
            configFileType = GetConfigurationFileType(posProductIdentifier);
            dbConfigurationFile = configFileType switch
            {
                ConfigurationFileType.Ini => new DatabaseIniFileConfiguration(posProductIdentifier),
                _ => new DatabaseDatFileConfiguration(posProductIdentifier),
            };
        }

        /// <summary>
        /// Zero environments throws PosProductDatabaseConfigurationsEmptyException. Exactly one
        /// environment is returned without reading the last-used choice, so a missing or outdated
        /// last-used file has no effect in that case. Two or more defer to the format-specific
        /// reader.
        /// </summary>
        public DatabaseEnvironment GetFirstOrLastUsedDatabaseEnvironment()    
        {
            DatabaseEnvironment result;
            var configurationsEnv = GetDatabaseEnvironments();

            if (configurationsEnv.DatabaseEnvironments.Count > 0)
            {
                if (configurationsEnv.DatabaseEnvironments.Count == 1)
                {
                    result = configurationsEnv.DatabaseEnvironments[0];
                }
                else
                {
                    result = dbConfigurationFile.ReadFirstOrLastUsedDatabaseConfiguration(configurationsEnv);
                }
            }
            else
            {
                throw new PosProductDatabaseConfigurationsEmptyException();
            }

            return result;
        }

        public DatabaseEnvironmentRoot GetDatabaseEnvironments()
        {
            return dbConfigurationFile.GetDatabaseEnvironments();
        }

        /// <summary>
        /// Returns the product folder under common application data, or throws
        /// PosProductDirectoryMissingException when it does not exist. Both readers locate their
        /// list file through this method.
        /// </summary>
        internal static string GetDatabaseConfigurationsFolder(string posProductIdentifier)
        {
            var directoryName = GetPosProductApplicationDataDirectoryName(posProductIdentifier);

            if (Directory.Exists(directoryName))
            {
                return directoryName;
            } 
            else
            {
                throw new PosProductDirectoryMissingException();
            }
        }

        /// <summary>
        /// Only builds the path and does not check that it exists. The backslash separator makes it
        /// Windows-style.
        /// </summary>
        public static string GetPosProductApplicationDataDirectoryName(string posProductIdentifier)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                "\\" +
                posProductIdentifier;
        }

        /// <summary>
        /// Per-user counterpart of GetDatabaseConfigurationsFolder, used for the last-used file.
        /// Throws PosProductLocalAppDataDirectoryMissingException when the folder is absent.
        /// </summary>
        internal static string GetLastUsedDatabaseConfigurationFileFolder(string posProductIdentifier)
        {
            var directoryName = GetPosProductLocalAppDataDirectoryName(posProductIdentifier);

            if (Directory.Exists(directoryName))
            {
                return directoryName;
            }
            else
            {
                throw new PosProductLocalAppDataDirectoryMissingException();
            }
        }

        public static string GetPosProductLocalAppDataDirectoryName(string posProductIdentifier)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                "\\" +
                posProductIdentifier;
        }


        public void SelectDatabaseConfigurationToUse(Guid id) 
        {
            dbConfigurationFile.SetDatabaseConfigurationToUse(id);
        }

        /// <summary>
        /// The dat file takes precedence, so Dat is chosen when both files exist. Only the dat
        /// file-missing exception is caught here, so a missing product folder raised by the dat
        /// constructor reaches the caller.
        /// </summary>
        public static ConfigurationFileType GetConfigurationFileType(string posProductIdentifier)
        {
            try
            {
                var dbFileCfg = new DatabaseDatFileConfiguration(posProductIdentifier);

                if (dbFileCfg.CheckConfigurationFileExists())
                {
                    return ConfigurationFileType.Dat;
                }
                else
                {
                    return ConfigurationFileType.Unknown;
                }
            }
            catch(PosProductDatabaseConfigurationsFileMissingException)
            {
                // The ini check uses the same product folder. When it also fails, a new
                // file-missing exception replaces the caught one.
                if (DatabaseIniFileConfiguration.GetDatabaseIniFile(posProductIdentifier).Exists()) 
                {
                    return ConfigurationFileType.Ini;
                }
                else
                {
                    throw new PosProductDatabaseConfigurationsFileMissingException();
                }
            }
        }
    }
}
