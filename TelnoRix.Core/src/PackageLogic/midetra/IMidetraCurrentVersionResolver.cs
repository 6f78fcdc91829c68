/*
 * Extends ICurrentVersionResolver with a ResolveAsync overload that takes only the environment, so
 * implementers provide both overloads.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.interfaces;

namespace TelnoRix.Core.PackageLogic.midetra
{
    public interface IMidetraCurrentVersionResolver : ICurrentVersionResolver
    {
        Task<VersionNumber?> ResolveAsync(LocalEnvironment environment);
    }
}
