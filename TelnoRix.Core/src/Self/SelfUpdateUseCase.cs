/*
 * Updates this service itself. HandleAsync asks the cloud repository for the latest version of
 * package 1 on channel 1. If it is newer than the running version, the archive is downloaded,
 * leftover folders under the install path are cleared, and the archive is unpacked into Unpack,
 * swapping in its Updater folder when one is present. An update state is then recorded and the
 * updater is started with "update". It returns true only when the updater process was started.
 */
namespace TelnoRix.Core.Self;

using System;
using System.Diagnostics;
using System.IO.Abstractions;
using System.IO.Compression;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TelnoRix.Core.dto;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.util;

internal class SelfUpdateUseCase : ISelfUpdateUseCase
{
    private const int UpdateServicePackageId = 1;
    private readonly ISelfInformation selfInformation;
    private readonly ICloudEnvironmentRepository envRepo;
    private readonly ITempDirectoryManager tempManager;
    private readonly IDownloadService downloadService;
    private readonly ILogger<SelfUpdateUseCase> logger;
    private readonly ISelfUpdateStateFile stateFile;
    private readonly IFileSystem fileSystem;
    private const string UpdaterExeName = "ServiceUpdater.exe";

    public SelfUpdateUseCase(
        IFileSystem fileSystem,
        ISelfInformation selfInformation,
        ICloudEnvironmentRepositoryFactory envRepoFactory,
        IDownloadService downloadService,
        ITempDirectoryManager tempManager,
        ILogger<SelfUpdateUseCase> logger,
        ISelfUpdateStateFile stateFile)
    {
        this.selfInformation = selfInformation;
        // The repository is created with empty CloudCredentials, for which IsEmpty is true.
        envRepo = envRepoFactory.Create(new LanmemexQ.CloudCredentials());
        this.downloadService = downloadService;
        this.tempManager = tempManager;
        this.logger = logger;
        this.stateFile = stateFile;
        this.fileSystem = fileSystem;
    }

    public async Task<bool> HandleAsync()
    {
        var channelId = 1;
        var latest = await envRepo.GetLatestPackageVersionAsync(
            UpdateServicePackageId,
            channelId);
        // Only a strictly greater version starts an update; an equal or older one returns false
        // without downloading.
        if(latest.Version > selfInformation.Version)
        {
            logger.LogInformation($"starting update from {selfInformation.Version} to {latest.Version}");
            return await StartUpdate(latest);
        }
        return false;
    }

    private async Task<bool> StartUpdate(LatestPackageVersion newVersion)
    {
        // With no download location nothing is downloaded and false is returned.
        if(newVersion.DownloadLocation == null)
        {
            return false;
        }
        var file = await DownloadAsync(newVersion.DownloadLocation);
        // ExtractToDirectory without overwrite throws IOException when a target file already
        // exists, so Unpack is deleted first. The Previous folders are deleted so that moving a
        // folder into them does not fail.
        SanitizeUnpackDestinations();
        UnpackArchive(file);
        SetInUpdateState(newVersion);
        // The state is saved before the updater process starts, so the record of an update in
        // progress exists while it runs.
        StartSwap();
        return true;
    }

    private void SetInUpdateState(LatestPackageVersion newVersion)
    {
        stateFile.Save(new SelfUpdateState()
        {
            IsUpdating = true,
            FromVersion = selfInformation.Version,
            ToVersion = newVersion.Version,
            Started = DateTime.Now,
        });
    }

    private void StartSwap()
    {
        // The updater is started and not waited for; disposing the Process object releases only
        // its handle and leaves the updater running.
        using var process = new System.Diagnostics.Process();
        process.StartInfo.FileName = fileSystem.Path.Combine(selfInformation.InstallPath, "Updater", UpdaterExeName);
        process.StartInfo.Arguments = "update";
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.UseShellExecute = false;
        // Path.Combine with one argument returns InstallPath unchanged.
        process.StartInfo.WorkingDirectory = fileSystem.Path.Combine(selfInformation.InstallPath);
        process.Start();
        logger.LogInformation("self updater process started");
    }

    private void SanitizeUnpackDestinations()
    {
        if(fileSystem.Directory.Exists(ServiceOldLocation))
            fileSystem.Directory.Delete(ServiceOldLocation, true);
        if(fileSystem.Directory.Exists(UpdaterOldLocation))
            fileSystem.Directory.Delete(UpdaterOldLocation, true);
        if(fileSystem.Directory.Exists(UnpackLocation))
            fileSystem.Directory.Delete(UnpackLocation, true);
    }

    private void SanitizeDirectory(string directory)
    {
        if(fileSystem.Directory.Exists(directory))
        {
            EmptyDirectory(directory);
        }
        else
        {
            fileSystem.Directory.CreateDirectory(directory);
        }
    }

    private void EmptyDirectory(string directory)
    {
        var info = fileSystem.DirectoryInfo.FromDirectoryName(directory);
        foreach(var file in info.EnumerateFiles())
        {
            file.Delete();
        }
        foreach(var dir in info.EnumerateDirectories())
        {
            dir.Delete(true);
        }
    }

    /// <summary>
    /// Folders under the install path: the live Updater, the UpdaterPrevious and ServicePrevious
    /// copies, and Unpack with the archive's Service and Updater subfolders. This class deletes
    /// ServicePrevious but never fills it.
    /// </summary>
    private string UpdaterOldLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "UpdaterPrevious");
    }

    private string UpdaterLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "Updater");
    }

    private string ServiceOldLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "ServicePrevious");
    }

    private string UnpackLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "Unpack");
    }

    private string ServiceNewLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "Unpack", "Service");
    }

    private string UpdaterNewLocation
    {
        get => fileSystem.Path.Combine(selfInformation.InstallPath, "Unpack", "Updater");
    }

    private void UnpackArchive(IFileInfo file)
    {
        var unpackDir = UnpackLocation;
        fileSystem.Directory.CreateDirectory(unpackDir);
        ZipFile.ExtractToDirectory(file.FullName, unpackDir);
        logger.LogInformation("archive unpacked");
        var newUpdater = fileSystem.Path.Combine(UpdaterNewLocation, UpdaterExeName);
        // An archive without Updater/ServiceUpdater.exe leaves the current updater in place, and
        // StartSwap runs that one.
        if(fileSystem.File.Exists(newUpdater))
        {
            // A new updater that cannot start throws ApplicationException here, before any folder
            // is moved or the state is saved.
            ValidateUpdaterStarts(newUpdater);
            InstallNewUpdater();
            logger.LogInformation("new updater installed");
        }
    }

    private void InstallNewUpdater()
    {
        // The live Updater moves to UpdaterPrevious, which was cleared earlier, and the unpacked
        // one takes its place; neither move overwrites an existing folder.
        if(fileSystem.Directory.Exists(UpdaterLocation))
            fileSystem.Directory.Move(UpdaterLocation, UpdaterOldLocation);
        fileSystem.Directory.Move(UpdaterNewLocation, UpdaterLocation);
    }

    private void ValidateUpdaterStarts(string updaterExe)
    {
        try
        {
            using var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = updaterExe;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.WorkingDirectory = fileSystem.Path.Combine(selfInformation.InstallPath);
            process.Start();
            // Waits with no timeout. Only a failure to start counts; the exit code is not
            // examined.
            process.WaitForExit();
        }
        catch(Exception e)
        {
            throw new ApplicationException("The new updater failed to start", e);
        }
    }

    private async Task<IFileInfo> DownloadAsync(Uri downloadLocation)
    {
        Validation.VerifyDownloadHost(downloadLocation);
        // The archive always gets this fixed name in the temp path, and FileInfo.Create overwrites
        // a file left from an earlier run.
        var finalName = fileSystem.Path.Combine(tempManager.GetTempPath(), $"UpdateService.zip");
        var fileinfo = fileSystem.FileInfo.FromFileName(finalName);
        // The stream closes when the method returns, before UnpackArchive opens the file.
        using var destStream = fileinfo.Create();
        await downloadService.Download(downloadLocation, destStream);
        logger.LogInformation("download completed");
        return fileinfo;
    }
}
