/*
 * Exposes the located Windows package, its version, a lookup outcome text and an update
 * availability check.
 */
using TelnoRix.Core.model;

namespace TelnoRix.PackageInfoService
{
  public interface ITelnoRixPackageInformation
  {
    global::Windows.ApplicationModel.Package? Package { get; }
    VersionNumber Version { get; }
    string VersionResolveResult { get; }

    Task<TelnoRixAvailabilityResult> GetUpdateAvailabilityResult();
  }
}
