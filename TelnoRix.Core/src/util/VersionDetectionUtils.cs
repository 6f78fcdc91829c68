/*
 * Lists the version folders directly under a root, pairing each folder whose name parses as a
 * VersionNumber with its full path.
 */
using System.IO.Abstractions;
using TelnoRix.Core.model;

namespace TelnoRix.Core.util;

public class InstalledVersion
{
    public VersionNumber Version { get; set; }
    public string InstallPath { get; set; }

    public InstalledVersion(VersionNumber version, string installPath)
    {
        Version = version;
        InstallPath = installPath;
    }
}

public static class VersionDetectionUtils
{
    public static IEnumerable<InstalledVersion> DetectVersionFolders(IFileSystem fileSystem, string rootPath)
    {
        var result = new List<InstalledVersion>();
        try
        {
            var directories = fileSystem.Directory.EnumerateDirectories(rootPath);

            foreach (var directory in directories)
            {
                // Folders whose names do not parse as versions are skipped without error.
                if (VersionNumber.TryParse(fileSystem.Path.GetFileName(directory), out var version))
                {
                    result.Add(new InstalledVersion(version, directory));
                }
                
            }
        }
        catch (DirectoryNotFoundException) { }

        // A missing root yields an empty list rather than an exception, so a root that does not
        // exist reads the same as a root with nothing installed.
        return result;
    }
}
