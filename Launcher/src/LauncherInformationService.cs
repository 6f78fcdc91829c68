/*
 * Reports the launcher's own version, install folder and shared data folder through
 * ISelfInformation. App registers it as a single instance. Each property is recomputed on every
 * read.
 */
using System.IO;

using System.Reflection;

using TelnoRix.Core.model;

using TelnoRix.Core.services;

namespace Launcher;

public class LauncherInformationService : TelnoRix.Core.Self.ISelfInformation
{

    public VersionNumber Version
    {
        get
        {
            // Uses the entry assembly's version and throws if that version is missing.
            Version vnum = Assembly.GetEntryAssembly().GetName().Version;
            if (vnum != null)
            {
                return new VersionNumber(vnum);
            }
            throw new ApplicationException("Unexpected, assembly has no version");
        }
    }

    public string InstallPath
    {
        get
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }

    public string CommonAppDataPath
    {
        get
        {
            var programdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Gives the same folder as LauncherConfigurationHandler.GetLauncherProgramDataFolder.
            return Path.Combine(programdata, "LanmemexLauncher");
        }
    }
}
