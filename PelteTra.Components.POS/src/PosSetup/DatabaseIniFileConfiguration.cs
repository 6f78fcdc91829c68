/*
 * Adapts a product's ini-style database file, read through TelnoRix.Core's DatabaseIniFile, to
 * IDatabaseFileConfiguration. ReadDbEnvironment turns each administration config in the file into
 * a DatabaseEnvironment. The ini file object itself reads and stores the last-used choice, with no
 * separate file. A new DatabaseIniFile on the real file system is created for every call.
 */
using PelteTra.Components.POS.Contracts;
using PelteTra.Components.POS.Exceptions;
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.Core;
using TelnoRix.Core.model;
using TelnoRix.Core.LanmemexQ;
using System.IO.Abstractions;

namespace PelteTra.Components.POS.PosSetup
{
    internal class DatabaseIniFileConfiguration : IDatabaseFileConfiguration
    {
        private readonly string posProductIdentifier;

        public DatabaseIniFileConfiguration(string posProductIdentifier)
        {
            this.posProductIdentifier = posProductIdentifier;
        }

        /// <summary>
        /// Ignores the list passed in and asks the ini file for its last used or first
        /// administration config, so the result comes from a fresh read of the file.
        /// </summary>
        public DatabaseEnvironment ReadFirstOrLastUsedDatabaseConfiguration(DatabaseEnvironmentRoot configurationsEnvs)
        {
            return ReadDbEnvironment(GetDatabaseIniFile(posProductIdentifier).ReadLastUsedOrFirstAdministrationConfig(), ConfigurationFileType.Ini);
        }

        /// <summary>
        /// Opens the file named "database" in the product folder under common application data.
        /// GetDatabaseConfigurationsFolder first throws PosProductDirectoryMissingException if that
        /// folder is absent.
        /// </summary>
        internal static DatabaseIniFile GetDatabaseIniFile(string posProductIdentifier)
        {
            IFileSystem fileSystem = new FileSystem();
            var DatabaseIniFileName = "database";
            
            return new DatabaseIniFile(
                fileSystem,
                DatabaseFileConfiguration.GetDatabaseConfigurationsFolder(posProductIdentifier),
                DatabaseIniFileName
            );
        }

        public DatabaseEnvironmentRoot GetDatabaseEnvironments()
        {
            var databaseIniFile = GetDatabaseIniFile(posProductIdentifier);
            var env = new DatabaseEnvironmentRoot();

            if (databaseIniFile.Exists())
            {
                foreach (var admin in databaseIniFile.ReadAdministrationConfigs())
                {
                    DatabaseEnvironment dbEnv = ReadDbEnvironment(admin, ConfigurationFileType.Ini);
                    env.DatabaseEnvironments.Add(dbEnv);
                }
            }
            else
            {
                // A missing file raises the same exception as a missing dat file, so callers
                // handle both formats the same way.
                throw new PosProductDatabaseConfigurationsFileMissingException();
            }

            return env;
        }

        /// <summary>
        /// Copies the fields into the dat model shape so both formats produce the same
        /// DatabaseEnvironment. The two enum values are stored as integers, and CloudEnvironmentId
        /// is -1, as in the dat reader.
        /// </summary>
        internal static DatabaseEnvironment ReadDbEnvironment(AdministrationConfig admin, ConfigurationFileType configurationFileType)
        {
            var dbConfig = new DatabaseConfiguration
            {
                Heeftmaster = admin.HasLeader,
                Id = admin.Id,
                Naam = admin.Name,
                Localdb = new Localdb
                {
                    Auth_method = (int)admin.LocalDB.AuthorizationMethod,
                    Dbnaam = admin.LocalDB.DBName,
                    Hostadres = admin.LocalDB.HostAddress,
                    Poort = admin.LocalDB.Port,
                    Pw = admin.LocalDB.Password,
                    Ssl = (int)admin.LocalDB.SslMode,
                    User = admin.LocalDB.Username,
                },
            };

            return new DatabaseEnvironment
            {
                ConfigurationFileType = configurationFileType,
                CloudEnvironmentId = -1,
                DatabaseConfiguration = dbConfig
            };
        }

        /// <summary>
        /// Stores the choice inside the ini file. The id is not checked against the configs here.
        /// </summary>
        public void SetDatabaseConfigurationToUse(Guid id)
        {
            GetDatabaseIniFile(posProductIdentifier).SetLastUsedConnection(id);
        }
    }
}
