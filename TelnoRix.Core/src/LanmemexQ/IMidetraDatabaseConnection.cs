/*
 * Disposable async contract that reads license, workplace, version and configuration facts from a
 * database; the workplace and software-version queries are keyed by PosNumber.
 */
using TelnoRix.Core.model;

namespace TelnoRix.Core.LanmemexQ
{
    public interface IMidetraDatabaseConnection : IDisposable
    {
        Task<String> GetLicenseNumberAsync();

        Task<LicenseDetails> GetLicenseDetailsAsync();

        Task<WorkplaceDetails> GetWorkplaceDetailsAsync(PosNumber posnumber);

        Task<VersionNumber> GetSoftwareVersion(PosNumber posnumber);

        Task<VersionNumber> GetSchemaVersion();
        Task<bool> IsGKS();
        Task<bool> IsConfiguredAsSlave();
    }
}
