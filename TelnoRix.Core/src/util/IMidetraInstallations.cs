using System.Collections.Immutable;
using Microsoft.Win32;
using TelnoRix.Core.model;
using TelnoRix.Core.services;
using TelnoRix.Core.PackageLogic.midetra;

namespace TelnoRix.Core.util;

public interface IMidetraInstallations {
    /**
     * Detects all installations
     * @return an iterator of the found installations 
     */
    IEnumerable<InstalledVersion> DetectInstallations(MidetraEdition edition);

    /**
     * Gets the installation of the specified edition and version <br />
     * in case of multiple, the first appearance is used
     * @throws ArgumentException in case of invalid combination 
     */
    InstalledVersion GetInstallation(MidetraEdition edition, VersionNumber versionNumber);

    /**
     * Checks if the specified edition is installed at all
     */
    bool CheckInstalled(MidetraEdition edition, VersionNumber versionNumber);

    /**
     * Installs an installation package with the given path to the installer file
     * @return version number of the installed version
     * @throws MidetraInstallationException 
     */
    VersionNumber InstallVersion(MidetraEdition expectedEdition, string installerFilename);

    /**
     * returns the bin path of a specific edition and version <br />
     * if there are multiple installations, the first is returned.
     */
    string GetBinPath(MidetraEdition edition, VersionNumber version);

    /**
     * runs the migration on the Midetra Database with the specified edition and version <br />
     * @throws Exception Migration did not succeed
     */
    bool RunMigration(MidetraEdition edition, VersionNumber version, Guid id);
}
