/*
 * Static queries that report whether a product has a usable database configuration and which
 * environments it lists. Each query builds a new DatabaseFileConfiguration.
 */
using PelteTra.Components.POS.Exceptions;
using PelteTra.Components.POS.PosSetup.Models;

namespace PelteTra.Components.POS.PosSetup
{
    public static class PosConfigurationHandler
    {
        public static bool HasValidLanmemexQConfiguration() 
        {
            return HasValidPosConfiguration(PosProductIdentifiers.LanmemexQ);
        }

        /// <summary>
        /// Returns true when an environment can be chosen. An empty list, missing files or a
        /// missing product folder return false. Other failures, such as an unreadable database.dat,
        /// are not caught and reach the caller.
        /// </summary>
        public static bool HasValidPosConfiguration(string posProductIdentifier)
        {
            try
            {
                var dbFileCfg = new DatabaseFileConfiguration(posProductIdentifier);
                dbFileCfg.GetFirstOrLastUsedDatabaseEnvironment();

                return true;
            }
            catch (PosProductDatabaseConfigurationsEmptyException)
            {
                return false;
            }
            catch (PosProductDatabaseConfigurationsFileMissingException)
            {
                return false;
            }
            catch (PosProductDirectoryMissingException)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the check above, this method lets every exception reach the caller, including
        /// missing files.
        /// </summary>
        public static DatabaseEnvironmentRoot GetPosDatabaseEnvironments(string posProductIdentifier)
        {
            var dbFileCfg = new DatabaseFileConfiguration(posProductIdentifier);
            return dbFileCfg.GetDatabaseEnvironments();
        }
    }
}
