using System.Text.Json;
using Microsoft.Extensions.Logging;
using TelnoRix.Core;
using TelnoRix.Core.dto;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.Policies;
using TelnoRix.Infra.Kms;
using TelnoRix.Infra.repositories.CloudEnvironmentRequests;

namespace TelnoRix.Infra.repositories;

/// <summary>
/// The cloud environment of one set of credentials, read from the KMS: the environment itself, its packages
/// (with their policies), their update channels and latest releases.
/// </summary>
class CloudEnvironmentRepository : ICloudEnvironmentRepository
{
    private static readonly JsonSerializerOptions PolicyJsonOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly ILogger<CloudEnvironmentRepository> logger;
    private readonly KmsClient kmsClient;

    public CloudEnvironmentRepository(ILogger<CloudEnvironmentRepository> logger, KmsClient kmsClient)
    {
        this.logger = logger;
        this.kmsClient = kmsClient;
    }

    public Task<CloudEnvironment?> GetEnvironmentAsync()
    {
        return EnvironmentsGetRequest.DoAsync(kmsClient);
    }

    public async Task<List<SoftwarePackage>> GetPackages()
    {
        var packages = await GetPackagesRequest.DoAsync(kmsClient);
        return packages.Select(ToSoftwarePackage).ToList();
    }

    public Task<LatestPackageVersion?> GetLatestPackageVersionAsync(int packageId, int channelId)
    {
        return LatestPackageVersionRequest.DoAsync(kmsClient, packageId, channelId);
    }

    public async Task<SoftwarePackage?> GetPackage(SoftwarePackageType packageType, SoftwareProductLine productline)
    {
        var packages = await GetPackages();
        return packages.FirstOrDefault(p => p.PackageType == packageType && p.ProductLine == productline);
    }

    /// <summary>The id of the package's update channel that bears the deployment environment's name.</summary>
    public async Task<int> GetUpdateChannel(SoftwarePackage package, CloudEnvironmentType environmentType)
    {
        var channels = await GetUpdateChannelsRequest.DoAsync(kmsClient, package.Id);
        var channel = channels.FirstOrDefault(c => string.Equals(c.Name, environmentType.ToString(), StringComparison.OrdinalIgnoreCase));
        if (channel == null)
        {
            logger.LogError("No update channel {environmentType} for package {package}", environmentType, package.Name);
            throw new NotFoundException($"No update channel {environmentType} for package {package.Id}");
        }
        return channel.Id;
    }

    /// <summary>
    /// The KMS package as the core sees it: its policies JSON read into PackagePolicies; the register
    /// software's package (SoftwarePackageIds.PelteTraPos) is PelteTra's, of the Midetra POS product line.
    /// </summary>
    private static SoftwarePackage ToSoftwarePackage(GetPackagesRequest.SoftwarePackage package)
    {
        var isPos = package.Id == SoftwarePackageIds.PelteTraPos;
        return new SoftwarePackage
        {
            Id = package.Id,
            Name = package.Name,
            Description = package.Description,
            Logo = package.Logo,
            Publisher = package.Publisher,
            Policies = string.IsNullOrWhiteSpace(package.Policies)
                ? new PackagePolicies()
                : JsonSerializer.Deserialize<PackagePolicies>(package.Policies, PolicyJsonOptions) ?? new PackagePolicies(),
            PackageType = isPos ? SoftwarePackageType.PelteTra : SoftwarePackageType.ThirdParty,
            ProductLine = isPos ? SoftwareProductLine.MidetraPos : SoftwareProductLine.NotSpecified
        };
    }
}
