/*
 * Synchronously installs a downloaded file at a given version into an environment and returns a
 * nullable VersionNumber.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.model;

namespace TelnoRix.Core.PackageLogic.interfaces
{
    public interface IPackageInstaller
    {
        VersionNumber? Install(LocalEnvironment environment, string downloadFile, VersionNumber version);
    }
}
