/*
 * Resolves a package's current version in a local environment asynchronously; null means no
 * version was resolved.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.model;

namespace TelnoRix.Core.PackageLogic.interfaces
{
    public interface ICurrentVersionResolver
    {
        Task<VersionNumber?> ResolveAsync(LocalEnvironment environment, SoftwarePackage package);
    }
}
