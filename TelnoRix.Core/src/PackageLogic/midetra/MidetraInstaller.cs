/*
 * Installs a Midetra package for one edition and migrates its database. Install makes sure the
 * version is present, records it in the environment's LauncherMaintained.MidetraVersion, and runs
 * the migration for the administration id. Start and end migration notices are sent under an id
 * built from the installed version. The environment is changed only in memory;
 * InstallPackageUseCase saves it after Install returns.
 */
namespace TelnoRix.Core.PackageLogic.midetra;

using Microsoft.Extensions.Logging;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.interfaces;
using TelnoRix.Core.services;
using TelnoRix.Core.util;

internal class MidetraInstaller : IPackageInstaller
{
    private readonly MidetraEdition edition;
    private readonly IMidetraInstallations midetraInstallations;
    private readonly IUINotificationService notificationService;
    private readonly LocalizedMessagesService messageService;
    private readonly ILogger<LocalEnvironmentService> logger;

    public MidetraInstaller(
        MidetraEdition edition,
        IMidetraInstallations midetraInstallations,
        IUINotificationService notificationService,
        LocalizedMessagesService localizedMessagesService,
        ILogger<LocalEnvironmentService> logger
    )
    {
        this.edition = edition;
        this.midetraInstallations = midetraInstallations;
        this.notificationService = notificationService;
        this.messageService = localizedMessagesService;
        this.logger = logger;
    }

    public VersionNumber Install(
        LocalEnvironment environment,
        string downloadFile,
        VersionNumber version
    )
    {
        var installedVersion = InstallSoftwarePackageVersion(downloadFile, version);
        // Recorded before the migration runs, so it stays even when the migration fails. The
        // migration result only picks the end message, and the installed version is returned
        // either way.
        environment.LauncherMaintained.MidetraVersion = installedVersion;
        // Joins UpdateProcessIds.DatabaseMigration and the installed version with a hyphen, giving
        // an id separate from the use case's processId.
        var migrateProcessId = UpdateProcessIds.DatabaseMigration + "-" + installedVersion;
        SendStartMigratingDatabaseNotification(migrateProcessId);
        var migrationResultSuccess = midetraInstallations.RunMigration(
            edition,
            installedVersion,
            environment.Administration.Id
        );
        SendEndMigratingDatabaseNotification(migrateProcessId, migrationResultSuccess);
        return installedVersion;
    }

    private VersionNumber InstallSoftwarePackageVersion(
        string downloadFile,
        VersionNumber version
    )
    {
        var optimisticInstallVersion = version;
        VersionNumber identifiedInstallVersion;
        // If the expected version is already installed, the download file is not used and the
        // expected version is returned unchanged. Otherwise the version identified by the
        // installation wins, and a mismatch is only logged.
        if (!midetraInstallations.CheckInstalled(edition, optimisticInstallVersion))
        {
            identifiedInstallVersion = midetraInstallations.InstallVersion(
                    edition,
                    downloadFile
            );
            if (!identifiedInstallVersion.Equals(optimisticInstallVersion))
            {
                ReportSoftwarePackageVersionsMismatch(version, identifiedInstallVersion);
            }
        }
        else
        {
            identifiedInstallVersion = optimisticInstallVersion;
        }
        return identifiedInstallVersion;
    }


    private void ReportSoftwarePackageVersionsMismatch(
        VersionNumber version,
        VersionNumber installedFileVersion
    )
    {
        // Only a warning is written; installation continues with the version that was found.
        logger.LogWarning(
            $"Downloaded version {installedFileVersion} " +
            $"mismatch with kms configured version {version}. Continueing install with" +
            $" {installedFileVersion}"
        );
    }

    private void SendEndMigratingDatabaseNotification(
        string processId,
        bool migrationResultSuccess
    )
    {
        // Progress is 90 whether the migration succeeded or failed; only the message differs.
        notificationService.SendMigratingDatabaseNotification(
                processId,
                migrationResultSuccess
                    ? messageService.MigratingDatabaseSuccessMessage
                    : messageService.MigratingDatabaseFailedMessage,
                90
        );
    }

    private void SendStartMigratingDatabaseNotification(string processId)
    {
        notificationService.SendMigratingDatabaseNotification(
            processId,
            messageService.MigratingDatabaseMessage,
            75
        );
    }
}
