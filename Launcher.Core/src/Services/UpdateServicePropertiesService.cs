/*
 * Builds and remembers the ProcessStartInfo used to launch LanmemexQ.exe. The constructor stores a
 * default pointing at PelteTra\bin under the 32-bit Program Files folder.
 * LanmemexQStartInfoLauncherVersion replaces it with a path resolved for a given edition and
 * version, and LanmemexQStartInfo returns whichever was built last.
 */
using System.Diagnostics;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.model;
using TelnoRix.Core.services;
using TelnoRix.Core.util;

namespace Launcher.Core.Services;

public class UpdateServicePropertiesService : Contracts.Services.IUpdateServiceProperties
{
    private readonly IMidetraInstallations _midetraInstallations;
    private readonly ISpecialFolderPath _specialFolderPath;
    private ProcessStartInfo lanmemexQStartInfo;

    public UpdateServicePropertiesService(
        IMidetraInstallations midetraInstallations,
        ISpecialFolderPath specialFolderPath)
    {
        _midetraInstallations = midetraInstallations;
        _specialFolderPath = specialFolderPath;
        this.lanmemexQStartInfo = GetDefaultLanmemexQProcessStartInfo();
    }

    public ProcessStartInfo GetDefaultLanmemexQProcessStartInfo()
    {
        var path = _specialFolderPath.ProgramFilesX86 + "\\PelteTra\\bin";

        return new()
        {
            FileName = path + "\\LanmemexQ.exe",
            WorkingDirectory = path,
            UseShellExecute = false
        };
    }

    public ProcessStartInfo LanmemexQStartInfo => this.lanmemexQStartInfo;

    public ProcessStartInfo LanmemexQStartInfoLauncherVersion(MidetraEdition edition, VersionNumber versionNumber)
    {
        var currentInstallation = _midetraInstallations.GetInstallation(edition, versionNumber);
        var path = _midetraInstallations.GetBinPath(edition, versionNumber);

        // A found installation's own InstallPath plus \bin wins; otherwise the bin path reported
        // by the installations service stays.
        if (currentInstallation is not null)
        {
            path = currentInstallation.InstallPath + "\\bin";
        }

        // Stored as well as returned, so later reads of LanmemexQStartInfo see this versioned path
        // instead of the default.
        this.lanmemexQStartInfo = new ProcessStartInfo
        {
            FileName = path + "\\LanmemexQ.exe",
            WorkingDirectory = path,
            UseShellExecute = false
        };

        return this.lanmemexQStartInfo;
    }

}
