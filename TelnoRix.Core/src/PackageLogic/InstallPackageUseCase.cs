/*
 * Installs one software package update into a local environment and reports progress to the UI.
 * InstallPackage finds the environment with the matching cloud id, checks it for updates, and
 * picks the update for the package id. When that package names an installation implementation, it
 * resolves an IPackageInstaller from the Autofac context, downloads the installer into a fresh
 * temp folder, runs it, saves the environment config and reports success. Any exception is
 * reported as a failed result and then rethrown.
 */
namespace TelnoRix.Core.PackageLogic;

using System;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Microsoft.Extensions.Logging;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.interfaces;
using TelnoRix.Core.services;
using TelnoRix.Core.util;

internal class InstallPackageUseCase : IInstallPackageUseCase
{
    private readonly IFileSystem filesystem;
    private readonly ILocalEnvironmentService environmentService;
    private readonly ICheckForEnvironmentUpdatesUseCase checkEnvUpdates;
    private readonly IDownloadService downloadService;
    private readonly ITempDirectoryManager tempDirectoryManager;
    private readonly IComponentContext context;
    private readonly ILogger<InstallPackageUseCase> logger;
    private readonly IUINotificationService notificationService;
    private readonly LocalizedMessagesService messageService;

    public InstallPackageUseCase(
        IFileSystem filesystem,
        ILocalEnvironmentService environmentService,
        ICheckForEnvironmentUpdatesUseCase checkEnvUpdates,
        IDownloadService downloadService,
        ITempDirectoryManager tempDirectoryManager,
        IComponentContext context,
        ILogger<InstallPackageUseCase> logger,
        IUINotificationService notificationService,
        LocalizedMessagesService localizedMessageService
    )
    {
        this.filesystem = filesystem;
        this.environmentService = environmentService;
        this.checkEnvUpdates = checkEnvUpdates;
        this.downloadService = downloadService;
        this.tempDirectoryManager = tempDirectoryManager;
        this.context = context;
        this.logger = logger;
        this.notificationService = notificationService;
        this.messageService = localizedMessageService;
    }

    /// <summary>
    /// Created once per instance and shared by every progress and result notification; only the
    /// begin notification uses its own id.
    /// </summary>
    private readonly string processId = Guid.NewGuid().ToString();

    public async Task InstallPackage(long environmentId, int softwarePackageId)
    {
        try
        {
            NotifyBeginInstallPackage(environmentId, softwarePackageId);
            logger.LogInformation("Installation start");
            var envs = await environmentService.GetEnvironmentsAsync();
            // An environment without a cloud environment compares as id 0. SingleOrDefault throws
            // InvalidOperationException if more than one environment matches.
            var env = envs.SingleOrDefault(e => (e.CloudEnvironment?.Id ?? 0) == environmentId) ??
                throw new NotFoundException($"Environment for id {environmentId} not found");

            await checkEnvUpdates.Check(env);
            // Single throws when no update, or more than one, has this package id. Like every
            // exception here, it is reported as a failed result and rethrown.
            var update = env.AvailableUpdates.Single(u => u.Package.Id == softwarePackageId);
            var installerConfig = update.Package.Policies.Installation;
            // When the package names no installation implementation, nothing is downloaded or
            // installed and no result notification is sent.
            if (installerConfig != null)
            {
                var installer = context.GetImplementationInstance<IPackageInstaller>(installerConfig);
                var downloadFile = await this.DownloadInstallerAsync(update.DownloadUrl);
                // Progress values in one run are 50 (begin), 10 and 25 (download) and 25 here.
                // MidetraInstaller, when it is the installer resolved, then sends 75 and 90, so
                // the values do not rise strictly.
                notificationService.SendInstallingSoftwarePackageNotification(
                processId,
                messageService.InstallingMessage,
                    25
                );
                // Install returns the version actually installed, which can differ from
                // update.AvailableVersion. That returned version is the one reported on success.
                // SaveConfig comes after it so that changes the installer makes to env are
                // written.
                var updatedToVersion = installer.Install(env, downloadFile.FullName, update.AvailableVersion);
                await environmentService.SaveConfig(env);
                notificationService.SendFinishedUpdateNotification(
                    processId,
                    messageService.InstallingCompletedMessage
                );
                NotifySuccessfulSoftwarePackageInstallationResult(updatedToVersion);
            }
        }
        catch (Exception ex)
        {
            NotifyFailedSoftwarePackageInstallationResult(ex);
            // throw; rethrows the same exception with its original stack trace.
            throw;
        }

    }

    private void NotifyBeginInstallPackage(
        long environmentId,
        int softwarePackageId
    )
    {
        // Example: environment 42 and package 7 give BeginUpdate + "-42-7", so this notice is
        // keyed per environment and package rather than by processId.
        string uniqueUpdateAction = UpdateProcessIds.BeginUpdate +
            "-" + environmentId +
            "-" + softwarePackageId;
        notificationService.SendBeginSoftwarePackageUpdateNotification(
            uniqueUpdateAction,
            messageService.StartUpdateMessage,
            50
        );
    }

    private void NotifySuccessfulSoftwarePackageInstallationResult(
        VersionNumber updatedToVersion
    )
    {
        notificationService.SendResultNotification(
            processId,
            true,
            "SUCCESS",
            messageService.InstallationSuccessMessage,
            "",
            updatedToVersion
        );
    }

    private void NotifyFailedSoftwarePackageInstallationResult(
        Exception ex
    )
    {
        // Errors while reporting are only logged, so the exception that InstallPackage rethrows is
        // still the original one.
        try
        {
            notificationService.SendInstallingSoftwarePackageNotification(
                    processId,
                    messageService.InstallationFailedMessage,
                    0
            );

            notificationService.SendResultNotification(
                processId,
                false,
                "FAIL",
                ex.Message + " StackTrace: " + ex.StackTrace,
                messageService.InstallationFailedInstructionMessage,
                null
            );
        }
        catch (Exception nex)
        {
            logger.LogInformation("Error sending failed result {error}", nex.ToString());
        }

    }

    private async Task<IFileInfo> DownloadInstallerAsync(Uri downloadUrl)
    {
        // The host check runs before any notification is sent or file is created; a rejected URL
        // leaves nothing on disk.
        Validation.VerifyDownloadHost(downloadUrl);
        notificationService.SendDownloadingSoftwarePackageNotification(
            processId,
            messageService.DownloadingMessage,
            10
        );

        var tempPath = tempDirectoryManager.GetTempPath();
        // Each download gets its own GUID-named folder under the temp path, so the fixed file name
        // does not clash with earlier downloads.
        var workPath = filesystem.Path.Combine(tempPath, Guid.NewGuid().ToString());
        filesystem.Directory.CreateDirectory(workPath);
        var downloadFile = filesystem.Path.Combine(workPath, "MidetraInstaller.exe");
        var fileinfo = filesystem.FileInfo.FromFileName(downloadFile);
        using Stream destStream = fileinfo.Create();
        await downloadService.Download(downloadUrl, destStream);
        notificationService.SendDownloadingSoftwarePackageNotification(
            processId,
            messageService.DownloadCompletedMessage,
            25
        );
        return fileinfo;
    }
}
