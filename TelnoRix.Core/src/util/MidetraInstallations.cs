/*
 * Finds and installs versions of the Standard and GKS editions under a per-edition folder in the
 * 32-bit Program Files location, with one subfolder per version. Detection rescans that folder on
 * each call, so GetInstallation, CheckInstalled and GetBinPath all reflect the disk as it is at
 * that moment. InstallVersion checks the installer's signature and version metadata, runs the
 * installer in extract mode, finds the extracted tree next to it and copies selected folders into
 * the new version folder. RunMigration then starts a task runner from that version's bin folder
 * and reports success by its exit code.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using System.IO.Compression;
using Microsoft.Extensions.Logging;
using GarraNor.Core.Util;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.services;

namespace TelnoRix.Core.util;

public class MidetraInstallations : IMidetraInstallations
{
    private readonly IFileSystem fileSystem;
    private readonly ISpecialFolderPath specialFolders;
    private readonly ILogger<MidetraInstallations> logger;

    public MidetraInstallations(IFileSystem fileSystem, ISpecialFolderPath specialFolders, ILogger<MidetraInstallations> logger)
    {
        this.fileSystem = fileSystem;
        this.specialFolders = specialFolders;
        this.logger = logger;
    }

    public IEnumerable<InstalledVersion> DetectInstallations(MidetraEdition edition)
    {
        // The root depends only on the edition: Standard resolves to ProgramFilesX86\Lanmemex
        // Software Launcher Managed\PelteTra. Each subfolder whose name parses as a version counts
        // as an installation.
        var installationRoot = InstallationRoot(edition);

        return VersionDetectionUtils.DetectVersionFolders(fileSystem, installationRoot);
    }

    public InstalledVersion? GetInstallation(MidetraEdition edition, VersionNumber versionNumber)
    {
        // Matches by version equality on a fresh scan. Returns null when no folder parses to that
        // version, and the first match if the scan yields more than one.
        return DetectInstallations(edition).FirstOrDefault(v => v.Version == versionNumber);
    }

    public bool CheckInstalled(MidetraEdition edition, VersionNumber versionNumber)
    {
        return GetInstallation(edition, versionNumber) != null;
    }

    public string GetBinPath(MidetraEdition edition, VersionNumber version)
    {
        var installation = GetInstallation(edition, version);

        // A version that is not installed gives an empty string rather than null, so callers must
        // test for empty before using the path.
        return installation == null ? "" : fileSystem.Path.Combine(installation.InstallPath, "bin");
    }

    public VersionNumber InstallVersion(MidetraEdition expectedEdition, string installerFilename)
    {
        // The signature is checked before any metadata is read or the file is run, and an unsigned
        // file stops here with ArgumentException.
        if (!AuthenticodeTools.IsFilePublishedByUs(installerFilename))
        {
            throw new ArgumentException("Not a valid installer, not signed by us");
        }

        var versionInfo = FileVersionInfo.GetVersionInfo(installerFilename);
        // DetectEdition throws a plain Exception for an unrecognised ProductName, before the
        // expected-edition comparison is reached.
        var edition = DetectEdition(versionInfo);

        if (edition != expectedEdition)
        {
            throw new RuntimeException("Invalid installer, wrong edition");
        }

        if (versionInfo.ProductVersion is null)
        {
            throw new RuntimeException("Invalid installer");
        }

        // ProductVersion later becomes the version folder name, so this parsed number decides
        // where the files land and what detection will find.
        var versionNumber = new VersionNumber(versionInfo.ProductVersion);

        // Refusing a version that is already detected keeps the copy from writing into an existing
        // version folder.
        if (CheckInstalled(edition, versionNumber))
        {
            throw new LogicException($"{versionNumber} is allready installed");

        }

        PerformInstallation(edition, versionNumber, installerFilename);

        return versionNumber;
    }

    private void PerformInstallation(MidetraEdition edition, VersionNumber version, string installerFilename)
    {
        // Order matters: the installer must finish extracting before DetectExtractFolder looks for
        // its output, and the target folder comes from the same edition and version that were just
        // validated.
        ExtractInstaller(installerFilename);

        var extractFolder = DetectExtractFolder(installerFilename);
        var programLocation = ProgramLocation(edition, version);

        CopyInstallationFiles(extractFolder, programLocation);
    }

    private void CopyInstallationFiles(string source,
        string destination, string parent = "")
    {
        // Only subdirectories are walked, so files lying directly in the extract root are not
        // copied. Each folder's treatment comes from GetFolderAction, using its path relative to
        // that root.
        var folders = fileSystem.Directory.GetDirectories(source);

        foreach (var folder in folders)
        {
            var folderName = fileSystem.Path.GetFileName(folder);
            var folderDestination = fileSystem.Path.Combine(destination, folderName);
            var action = GetFolderAction(folderName, parent);

            switch (action) {
                case FolderInstallationStrategy.None:
                    break;
                case FolderInstallationStrategy.Copy :
                    // bin is copied at its own level and then recursed into with parent "bin", so
                    // each of its subfolders gets its own strategy.
                    fileSystem.CopyDirectory(folder, folderDestination, recursive: false);
                    CopyInstallationFiles(folder, folderDestination, fileSystem.Path.Combine(parent, folderName));
                    break;
                case FolderInstallationStrategy.CopyRecursive:
                    fileSystem.CopyDirectory(folder, folderDestination, recursive: true);
                    break;
                case FolderInstallationStrategy.CopyToParentRecursive:
                    // The folder's contents are merged into destination itself, not into a
                    // subfolder with the same name.
                    fileSystem.CopyDirectory(folder, destination, recursive: true);
                    break;
            }
        }
    }

    /// <summary>
    /// Only two parent values ever reach here, empty or "bin", because Copy is chosen only for a
    /// top-level bin. For example, a top-level "systemfolder" is skipped and a top-level "Bin" gets
    /// Copy, since comparison ignores case. bin\pg_tools is flattened into bin, and any other
    /// folder at either level is copied whole.
    /// </summary>
    private FolderInstallationStrategy GetFolderAction(string folderName, string parent)
    {
        if (String.IsNullOrEmpty(parent))
        {
            if (FolderEqual(folderName, "systemfolder"))
            {
                return FolderInstallationStrategy.None;
            }
            if ( FolderEqual(folderName, "bin"))
            {
                return FolderInstallationStrategy.Copy;
            }
        }
        else if (FolderEqual(parent, "bin"))
        {
            if (FolderEqual(folderName, "cashless_1.6.4_bin")
                || FolderEqual(folderName, "pg_tools"))
            {
                return FolderInstallationStrategy.CopyToParentRecursive;
            }
        }

        return FolderInstallationStrategy.CopyRecursive;
    }

    private static bool FolderEqual(string? l, string? r)
    {
        return string.Equals(l, r, StringComparison.InvariantCultureIgnoreCase);
    }

    private enum FolderInstallationStrategy
    {
        None,
        Copy,
        CopyRecursive,
        CopyToParentRecursive
    }


    private string DetectExtractFolder(string installerFilename)
    {
        // Expects a full path, because the extracted tree is searched among the installer's
        // sibling folders; a path with no directory part throws.
        var folder = fileSystem.Path.GetDirectoryName(installerFilename);

        if (folder == null)
        {
            throw new ArgumentException("Should contain the full path", nameof(installerFilename));
        }

        var folders = fileSystem.Directory.GetDirectories(folder);

        foreach (var subdir in folders)
        {
            // The first sibling that holds bin\LanmemexQ.exe wins, so other folders next to the
            // installer are passed over unless they also contain that file.
            if (Validate(subdir))
            {
                return subdir;
            }
        }

        throw new RuntimeException("Cannot find the extracted data");
    }

    private bool Validate(string subdir)
    {
        var fullPath = fileSystem.Path.Combine(subdir, "bin", "LanmemexQ.exe");

        return fileSystem.File.Exists(fullPath);
    }


    private void ExtractInstaller(string installerFilename)
    {
        // Runs the installer itself with extract arguments and no visible window.
        var startInfo = new ProcessStartInfo()
        {
            Arguments = "/extract /exenoui",
            FileName = installerFilename,
            WindowStyle = ProcessWindowStyle.Hidden,
            CreateNoWindow = true
        };

        using var process = Process.Start(startInfo);
        if (process is null)
        {
            throw new RuntimeException("Process.Start return null");
        }

        // Blocks until the installer exits so the extracted files are in place. The exit code is
        // not inspected; an extraction that produced nothing surfaces later as "Cannot find the
        // extracted data".
        process.WaitForExit();

    }

    // This is the folder where the software is installed
    private string ProgramLocation(MidetraEdition edition, VersionNumber version)
    {
        var basePath = InstallationRoot(edition);

        // The folder name is version.ToString(), which DetectVersionFolders must be able to parse
        // back for this install to be detected.
        return fileSystem.Path.Combine(basePath, version.ToString());
    }

    private static MidetraEdition DetectEdition(FileVersionInfo versionInfo)
    {
        // Product names are matched exactly and with case. They are the same strings that
        // AppFolderNaam uses as folder names.
        return versionInfo.ProductName switch
        {
            "PelteTra" => MidetraEdition.Standard,
            "PelteTra GKS" => MidetraEdition.GKS,
            _ => throw new Exception("Unknown edition or invalid installer")
        };
    }

    private string InstallationRoot(MidetraEdition edition)
    {
        return fileSystem.Path.Combine(specialFolders.ProgramFilesX86, "Lanmemex Software Launcher Managed", AppFolderNaam(edition));
    }

    private string AppFolderNaam(MidetraEdition edition)
    {
        // Editions other than Standard and GKS throw NotImplementedException, so detection and
        // installation fail for them as well.
        return edition switch
        {
            MidetraEdition.Standard => "PelteTra",
            MidetraEdition.GKS => "PelteTra GKS",
            _ => throw new NotImplementedException()
        };
    }

    public bool RunMigration(MidetraEdition edition, VersionNumber version, Guid id)
    {
        // Assumes this version sits at its standard location; the path is not checked before the
        // process starts.
        var binPath = fileSystem.Path.Combine(ProgramLocation(edition, version), "bin", "QTaskRunnerCon.exe");
        
        using var migrationProcess = new Process();
        migrationProcess.StartInfo.FileName = binPath;
        // UseShellExecute must be false for standard output to be redirected.
        migrationProcess.StartInfo.UseShellExecute = false;
        migrationProcess.StartInfo.RedirectStandardOutput = true;
        migrationProcess.StartInfo.Arguments = $"-c \"{id}\" -t dbmigratie";
        // Each line of tool output is logged as it arrives. The final event, whose Data is null at
        // end of stream, is logged as an empty line.
        migrationProcess.OutputDataReceived += (sender, e) => logger.LogInformation("migration: {output}", e.Data ?? "");
        migrationProcess.Start();
        // Asynchronous reading can only begin after Start. The parameterless WaitForExit also
        // waits for these output events to drain.
        migrationProcess.BeginOutputReadLine();
        migrationProcess.WaitForExit();
        
        logger.LogInformation("migration exitcode {exitcode}", migrationProcess.ExitCode);

        return migrationProcess.ExitCode == 0;
    }
}
