/*
 * Async queries for a cloud environment, its packages, a package's update channel and the latest
 * version on a channel. The nullable returns allow for no match.
 */
using TelnoRix.Core.dto;

namespace TelnoRix.Core.interfaces
{
    public interface ICloudEnvironmentRepository
    {
        public Task<CloudEnvironment?> GetEnvironmentAsync();

        public Task<List<SoftwarePackage>> GetPackages();
        public Task<LatestPackageVersion?> GetLatestPackageVersionAsync(int packageId, int channelId);
        public Task<SoftwarePackage?> GetPackage(SoftwarePackageType packageType, SoftwareProductLine productline);
        public Task<int> GetUpdateChannel(SoftwarePackage package, model.CloudEnvironmentType environmentType);
    }
}
