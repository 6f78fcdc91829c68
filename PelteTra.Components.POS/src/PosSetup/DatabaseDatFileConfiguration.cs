/*
 * Reads and selects a product's database configurations stored as JSON in files named
 * database.dat. The list of configurations lives in the product folder under common application
 * data. The id of the last used entry lives in a file of the same name under local application
 * data. GetDatabaseEnvironments turns the list into environments.
 * ReadFirstOrLastUsedDatabaseConfiguration picks the remembered entry or falls back to the first.
 * SetDatabaseConfigurationToUse writes the choice. Failures surface as
 * InstallationRequirementExceptions subclasses, which the selection step catches in order to fall
 * back.
 */
using PelteTra.Components.POS.Contracts;
using PelteTra.Components.POS.Exceptions;
using PelteTra.Components.POS.PosSetup.Models;
using System.Text.Json;

namespace PelteTra.Components.POS.PosSetup
{
    public class DatabaseDatFileConfiguration : IDatabaseFileConfiguration
    {
        /// <summary>
        /// The shared list file and the per-user last-used file both use this name and differ only
        /// in their folder.
        /// </summary>
        public const string DatabaseConfigurationsFileName = "database.dat";

        private readonly string posProductIdentifier;
        private readonly string databaseConfigurationsFileName;

        /// <summary>
        /// Throws PosProductDirectoryMissingException when the product folder is absent, so even
        /// constructing this object requires that folder.
        /// DatabaseFileConfiguration.GetConfigurationFileType does not catch that exception.
        /// </summary>
        public DatabaseDatFileConfiguration(string posProductIdentifier)
        {
            this.posProductIdentifier = posProductIdentifier;

            var databaseConfigurationsFolder = DatabaseFileConfiguration.GetDatabaseConfigurationsFolder(
                posProductIdentifier
            );

            // For the LanmemexQ product, this is the common application data folder plus
            // \LanmemexQ\database.dat. The separator is a literal backslash, so the path is
            // Windows-style.
            databaseConfigurationsFileName = databaseConfigurationsFolder + "\\" + DatabaseConfigurationsFileName;
        }

        /// <summary>
        /// Creates new options on every call. Reading is case-insensitive, and writing uses
        /// camelCase, which turns Laatstgebruikt into "laatstgebruikt".
        /// </summary>
        private JsonSerializerOptions SerializeOptions
        {
            get
            {
                return new JsonSerializerOptions 
                {
                    PropertyNameCaseInsensitive = true,
                    PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase,
                };
            }
        }

        public DatabaseEnvironmentRoot GetDatabaseEnvironments()
        {
            // Throws PosProductDatabaseConfigurationsFileMissingException when the file is absent.
            // Errors from reading the file itself are not wrapped; only the parse below is.
            CheckConfigurationFileExists();

            var stream = new StreamReader(databaseConfigurationsFileName);
            string jsonString = stream.ReadToEnd();
            stream.Close();

            DatabaseEnvironmentRoot result;

            try
            {
                // The file must hold a JSON array of configurations. A literal null gives an empty
                // list. Any parse error becomes PosProductDatabaseConfigurationsReadErrorException
                // carrying the file name.
                var jsonData = JsonSerializer.Deserialize(jsonString, typeof(List<DatabaseConfiguration>), SerializeOptions) as List<DatabaseConfiguration>;

                if (jsonData == null)
                {
                    jsonData = new List<DatabaseConfiguration>();
                }

                result = new DatabaseEnvironmentRoot();

                foreach (var config in jsonData)
                {
                    // Each entry is tagged as coming from a dat file and gets CloudEnvironmentId
                    // -1, the same value the ini reader assigns.
                    result.DatabaseEnvironments.Add(new DatabaseEnvironment
                    {
                        ConfigurationFileType = ConfigurationFileType.Dat,
                        CloudEnvironmentId = -1,
                        DatabaseConfiguration = config

                    });
                }
            }
            catch (Exception ex)
            {
                throw new PosProductDatabaseConfigurationsReadErrorException("error deserializing "+ databaseConfigurationsFileName, ex);
            }

            return result;
        }

        /// <summary>
        /// Returns true or throws PosProductDatabaseConfigurationsFileMissingException.
        /// GetConfigurationFileType catches that exception to try the ini format instead.
        /// </summary>
        public bool CheckConfigurationFileExists()
        {
            if (File.Exists(databaseConfigurationsFileName))
            {
                return true;
            }

            throw new PosProductDatabaseConfigurationsFileMissingException();
        }

        /// <summary>
        /// Resolves the last-used file, which can throw the missing-folder or missing-file
        /// exceptions, then deserializes it. A parse error becomes the read-error exception with
        /// the inner cause. A JSON null becomes the parameterless read-error exception.
        /// </summary>
        internal Guid GetLastUsedDatabaseConfigurationId()
        {
            LastUsedDatabaseData? result = null;
            var lastUsedDatabaseConfigurationFileName = GetLastUsedDatabaseConfigurationFileName();
            var stream = new StreamReader(lastUsedDatabaseConfigurationFileName);
            string jsonString = stream.ReadToEnd();
            stream.Close();

            try
            {
                result = JsonSerializer.Deserialize(jsonString, typeof(LastUsedDatabaseData), SerializeOptions) as LastUsedDatabaseData;
            }
            catch (Exception ex)
            {
                throw new PosProductLastUsedDatabaseConfigurationsReadErrorException("Error deserializing " + lastUsedDatabaseConfigurationFileName, ex);
            }

            if (result == null)
            {
                throw new PosProductLastUsedDatabaseConfigurationsReadErrorException();
            }

            return result.Laatstgebruikt;
        }

        /// <summary>
        /// Throws PosProductLocalAppDataDirectoryMissingException when the per-user product folder
        /// is absent, and PosProductLastUsedDatabaseConfigurationsFileMissingException when the
        /// file is. Unlike GetConfigurationToUseFileName, it never creates anything.
        /// </summary>
        private string GetLastUsedDatabaseConfigurationFileName()
        {
            var databaseConfigurationsFolder = DatabaseFileConfiguration.GetLastUsedDatabaseConfigurationFileFolder(posProductIdentifier);
            var lastUsedDatabaseConfigurationFileName =
                databaseConfigurationsFolder +
                "\\" +
                DatabaseConfigurationsFileName;

            if (File.Exists(lastUsedDatabaseConfigurationFileName))
            {
                return lastUsedDatabaseConfigurationFileName;
            }
            else
            {
                throw new PosProductLastUsedDatabaseConfigurationsFileMissingException();
            }
        }

        public DatabaseEnvironment ReadFirstOrLastUsedDatabaseConfiguration(DatabaseEnvironmentRoot configurationsEnvs)
        {
            DatabaseEnvironment result;

            try
            {
                // Any InstallationRequirementExceptions raised in this block ends in the fallback
                // below, whether from a missing folder or file, an unreadable file or an unmatched
                // id. Other exception types propagate to the caller.
                Guid lastUsedDatabaseConfigurationId = GetLastUsedDatabaseConfigurationId();

                // Id is a nullable Guid, so entries without an Id never match. For example, with
                // entries A, B and C and B stored as last used, B is returned.
                var config = configurationsEnvs.DatabaseEnvironments.Where(c => c.DatabaseConfiguration.Id == lastUsedDatabaseConfigurationId).FirstOrDefault();

                if (config != null)
                {
                    result = config;
                }
                else
                {
                    throw new PosProductLastDatabaseConfigurationIdMissingException();
                }
            }
            catch (InstallationRequirementExceptions)
            {
                // Falls back to the first entry. An empty list throws
                // PosProductDatabaseConfigurationsEmptyException instead.
                result = configurationsEnvs.DatabaseEnvironments.FirstOrDefault() ?? throw new PosProductDatabaseConfigurationsEmptyException();
            }

            return result;
        }

        /// <summary>
        /// Writes a JSON object with a single "laatstgebruikt" property holding the id, overwriting
        /// any earlier choice. The id is not checked against the list.
        /// </summary>
        public void SetDatabaseConfigurationToUse(Guid id)
        {
            var lastUsedFileName = GetConfigurationToUseFileName();
            var data = new LastUsedDatabaseData
            {
                Laatstgebruikt = id
            };
            var lastUsedData = JsonSerializer.Serialize<LastUsedDatabaseData>(data, SerializeOptions);
            File.WriteAllText(lastUsedFileName, lastUsedData);
        }

        /// <summary>
        /// Creates the per-user product folder when missing, so saving a choice works on first use.
        /// It resolves to the same path that GetLastUsedDatabaseConfigurationFileName reads, but
        /// that method requires the folder to already exist.
        /// </summary>
        internal string GetConfigurationToUseFileName()
        {
            var directoryName = DatabaseFileConfiguration.GetPosProductLocalAppDataDirectoryName(posProductIdentifier);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            return directoryName +
                "\\" +
                DatabaseConfigurationsFileName;
        }
    }
}
