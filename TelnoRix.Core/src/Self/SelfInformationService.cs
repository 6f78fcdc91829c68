/*
 * Supplies facts about the running program: its version from the entry assembly, its install root
 * derived from where the executing assembly lies, and a TelnoRix data folder under the
 * machine-wide application data directory. The constructor creates that data folder through the
 * injected file system, so code that later reads or writes files there can count on it existing.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Reflection;
using TelnoRix.Core.model;

namespace TelnoRix.Core.Self;
public class SelfInformationService : ISelfInformation
{

    private readonly IFileSystem _fileSystem;
    public VersionNumber Version
    {
        get
        {
            Assembly? asm = Assembly.GetEntryAssembly();
            var v = asm.GetName().Version;
            // An assembly without a version number is treated as an error rather than given a
            // default version.
            if (v == null) throw new ApplicationException("Unexpected, assembly has no version");
            return new VersionNumber(v);
        }
    }

    public string InstallPath
    {
        get
        {
            Assembly? asm = Assembly.GetExecutingAssembly();
            var location = asm.Location;
            return ExtractInstallRoot(location);
        }
    }

    public string CommonAppDataPath
    {
        get
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            return _fileSystem.Path.Combine(folder, "TelnoRix");
        }
    }

    public SelfInformationService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
        // Runs once per instance; like Directory.CreateDirectory, it does nothing if the folder
        // already exists.
        _fileSystem.Directory.CreateDirectory(CommonAppDataPath);
    }

    /// <summary>
    /// Extracts install root by walking back service directory
    /// </summary>
    internal string ExtractInstallRoot(string location)
    {
        // The assembly must sit in a folder named service (any letter case) directly below the
        // install root. For example, C:\App\service\x.dll gives C:\App\service, which passes, and
        // the root returned is C:\App. Any other layout throws.
        string? dirName = _fileSystem.Path.GetDirectoryName(location);

        if (dirName == null || !dirName.EndsWith(Path.DirectorySeparatorChar + "service", StringComparison.OrdinalIgnoreCase))
        {
            throw new ApplicationException("Not installed in normal location");
        }
        // take one directory up since we are in a subdirectory 'service'
        dirName = _fileSystem.Path.GetDirectoryName(dirName);

        if (dirName == null)
        {
            throw new ApplicationException("Unexpected null while determining install location");
        }

        return dirName;
    }
}
