/*
 * Reads database administration settings from an ini file. Each connection sits in a section
 * connectie/N, with N from 0 to 999. The laatstgebruikt key in section connectie holds the
 * last-used N. Each section becomes an AdministrationConfig whose Id DatabaseIniGuids derives from
 * N. SetLastUsedConnection maps such an Id back to N before writing it. All access goes through
 * IniFile, which returns empty strings or defaults when the file is missing.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using TelnoRix.Core.LanmemexQ;

namespace TelnoRix.Core.model
{
    public class DatabaseIniFile
    {
        /// <summary>
        /// ReadAdministrationConfigs probes every number from 0 to this bound inclusive, which is
        /// 1000 section lookups.
        /// </summary>
        private const int CheckedConnectionNumbersMax = 999; // 0-999
        /// <summary>
        /// Port used when poort is missing or is not an integer.
        /// </summary>
        private const int DefaultDbPortNumber = 5432;

        private const string LastUsedKey = "laatstgebruikt";

        private const string ConnectionSection = "connectie";
        private const string NameFieldKey = "naam";
        private const string HasLeaderFieldKey = "heeft-master";
        private const string HostaddressFieldKey = "hostadres";
        private const string PortFieldKey = "poort";
        private const string DbNameFieldKey = "dbnaam";
        private const string DbUserFieldKey = "user";
        private const string SslFieldKey = "ssl";
        private const string DbPasswordFieldKey = "pw";

        private const string DefaultIniFileName = "database";

        private readonly IniFile iniFile;

        public DatabaseIniFile(IFileSystem fileSystem, string iniPath, string iniFileName = DefaultIniFileName)
        {
            // A blank path falls back to a LanmemexQ folder under common application data. IniFile
            // appends .ini, so the default file is database.ini.
            if (string.IsNullOrWhiteSpace(iniPath))
            {
                iniPath = fileSystem.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "LanmemexQ");
            }

            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                iniFileName = DefaultIniFileName;
            }

            iniFile = new IniFile(iniPath, iniFileName, fileSystem);
        }

        public bool Exists() => iniFile.Exists();

        /// <summary>
        /// Returns Id Guid.Empty when the file is missing, or when laatstgebruikt is not an integer
        /// and no connectie/N section exists.
        /// </summary>
        public AdministrationConfig ReadLastUsedOrFirstAdministrationConfig()
        {
            var result = new AdministrationConfig
            {
                Id = Guid.Empty
            };

            if (iniFile.Exists())
            {
                var laatstgebruikt = iniFile.Read(LastUsedKey, ConnectionSection);
                if (int.TryParse(laatstgebruikt, out var connectionNumber)) // Can negative to signify slave
                {
                    // For example, laatstgebruikt=-3 is clamped to 0, so section connectie/0 is
                    // read and its Id is built from 0.
                    if (connectionNumber < 0)
                    {
                        connectionNumber = 0; // For config there is no negative value. The negative values are for slave detection.
                    }
                    // The section is read even if it is absent: the fields come back empty and
                    // LocalDB stays unset, but Id is still derived from the number.
                    result = ReadConfigFromIniSection($"{ConnectionSection}/{connectionNumber}", connectionNumber);
                }
                else
                {
                    // A missing or non-integer laatstgebruikt falls back to the lowest-numbered
                    // existing section, because the scan runs in ascending order.
                    result = ReadAdministrationConfigs().FirstOrDefault() ?? result;
                }
            }

            return result;
        }

        /// <summary>
        /// Id is offset by one, so number 3 gives ...000000000004 and 0 never yields Guid.Empty.
        /// HasLeader is true only for text that bool.TryParse reads as true.
        /// </summary>
        private AdministrationConfig ReadConfigFromIniSection(string sectionName, int connectionNumber)
        {
            var config = new AdministrationConfig
            {
                Id = DatabaseIniGuids.GetGuidFromConnectionNumber(connectionNumber),
                Name = iniFile.Read(NameFieldKey, sectionName),
                HasLeader = iniFile.ReadBool(HasLeaderFieldKey, sectionName, false)
            };

            var hostname = iniFile.Read(HostaddressFieldKey, sectionName);

            if (!String.IsNullOrWhiteSpace(hostname))
            {
                // Reached only when hostadres is non-blank. A missing ssl value gives None, and
                // any stored integer, even one out of range, is cast directly to PostgresSslMode.
                config.LocalDB = new DatabaseConnectionConfig
                {
                    HostAddress = hostname,
                    Port = iniFile.ReadInt(PortFieldKey, sectionName, DefaultDbPortNumber),
                    DBName = iniFile.Read(DbNameFieldKey, sectionName),
                    Password = iniFile.Read(DbPasswordFieldKey, sectionName),
                    SslMode = (PostgresSslMode)iniFile.ReadInt(SslFieldKey, sectionName, (int)PostgresSslMode.None),
                    Username = iniFile.Read(DbUserFieldKey, sectionName)
                };
            }

            return config;
        }

        /// <summary>
        /// Empty when the file is missing; otherwise one config per existing connectie/N section,
        /// in ascending N.
        /// </summary>
        public List<AdministrationConfig> ReadAdministrationConfigs()
        {
            var result = new List<AdministrationConfig>();

            if (iniFile.Exists())
            {
                for (int connectionNumber = 0; connectionNumber <= CheckedConnectionNumbersMax; connectionNumber++)
                {
                    var sectionName = $"{ConnectionSection}/{connectionNumber}";
                    if (iniFile.SectionExists(sectionName))
                    {
                        result.Add(ReadConfigFromIniSection(sectionName, connectionNumber));
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// For example, ...000000000004 maps to 3 and ...010000000003 maps to -2. Guid.Empty maps
        /// to -1, which is written as is.
        /// </summary>
        public bool SetLastUsedConnection(Guid id)
        {
            var connectionNumber = DatabaseIniGuids.GetConnectionNumberFromGuid(id);
            return SetLastUsedConnectionNumber(connectionNumber);
        }

        /// <summary>
        /// Writes only when the file already exists; true reports that the file existed, not that
        /// the write succeeded.
        /// </summary>
        public bool SetLastUsedConnectionNumber(int number)
        {
            // Only use this after the config is loaded from the ini file
            var result = false;
            if (iniFile.Exists())
            {
                iniFile.Write(LastUsedKey, number.ToString(), ConnectionSection);
                result = true;
            }

            return result;
        }
    }
}
