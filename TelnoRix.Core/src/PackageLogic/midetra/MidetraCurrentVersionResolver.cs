/*
 * Resolves the installed Midetra version of a local environment. It opens a connection to the
 * environment's local database and returns the version stored there for this workplace's POS
 * number. Failing that, it returns the launcher-recorded version if the environment has a license
 * number, and otherwise an empty VersionNumber.
 */
namespace TelnoRix.Core.PackageLogic.midetra;

using TelnoRix.Core.dto;
using TelnoRix.Core.model;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.PackageLogic.interfaces;
using System.Threading.Tasks;

public class MidetraCurrentVersionResolver : IMidetraCurrentVersionResolver, ICurrentVersionResolver
{
    private readonly IMidetraDatabaseConnectionFactory databaseConnectionFactory;

    public MidetraCurrentVersionResolver(
        IMidetraDatabaseConnectionFactory databaseConnectionFactory
    )
    {
        this.databaseConnectionFactory = databaseConnectionFactory;
    }
    /// <summary>
    /// The package argument is ignored; both interfaces resolve the version the same way.
    /// </summary>
    public Task<VersionNumber> ResolveAsync(LocalEnvironment environment, SoftwarePackage package)
    {
        return ResolveAsync(environment);
    }

    public async Task<VersionNumber> ResolveAsync(LocalEnvironment environment)
    {
        var launcherMaintainedVersion = new VersionNumber();
        if (!environment.LauncherMaintained.MidetraVersion.IsEmpty)
        {
            launcherMaintainedVersion = environment.LauncherMaintained.MidetraVersion;
        }

        var dbconn = await databaseConnectionFactory.CreateConnectionAsync(
                    environment.Administration.LocalDB
                );
        try
        {
            // any version in the database is the most reliable
            var lastConnectedVersion = await dbconn.GetSoftwareVersion(
                environment.LocalWorkplaceDetails.PosNumber
            );
            if (!lastConnectedVersion.IsEmpty)
            {
                return lastConnectedVersion;
            }

            // Example: the database holds no version, a license number is set and the launcher
            // recorded a version, so that recorded version is returned. Without a license number,
            // the recorded version is ignored.
            if (!string.IsNullOrEmpty(environment.LocalLicenseDetails.LicenseNumber) &&
                !launcherMaintainedVersion.IsEmpty)
            {
                return launcherMaintainedVersion;
            }

            return new VersionNumber();
        }
        finally
        {
            // Runs whatever the lookups return or throw. If CreateConnectionAsync itself throws,
            // the try block is never entered.
            dbconn?.Dispose();
        }

    }
}
