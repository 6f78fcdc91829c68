/*
 * Asks KMS for the latest release of one package on one channel and turns the answer into a
 * LatestPackageVersion. Both ids travel as the single PackageReleaseInput variable named request.
 * The private classes mirror the nested response so the version string and download location can
 * be read.
 */
using System;
using System.Threading.Tasks;
using GraphQL;
using TelnoRix.Core.dto;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.repositories.CloudEnvironmentRequests;

static class LatestPackageVersionRequest
{
    public static async Task<LatestPackageVersion?> DoAsync(KmsClient kmsClient, int packageId, int channelId)
    {
        var req = new GraphQLRequest
        {
            Query = @"
query ($request: PackageReleaseInput!) {
  packages {
    getLatestPackageRelease(request: $request) {
        version
        packageVersion {
            downloadLocation
        }
    }
  } 
}",
            Variables = new
            {
                request = new
                {
                    packageId = packageId,
                    channelId = channelId
                }
            }
        };
        var resp = await kmsClient.SendQueryAsync<LatestPackageReleaseResponse>(req);
        var version = resp.Packages?.GetLatestPackageRelease?.Version;
        // A missing release or version yields a default VersionNumber with no download location,
        // so an object is returned here instead of null.
        if (version == null) return new LatestPackageVersion(new VersionNumber(), null);
        var dl = resp.Packages?.GetLatestPackageRelease?.PackageVersion?.DownloadLocation;
        // Even with a version present, the download location stays null when the release has no
        // package version.
        return new LatestPackageVersion(new VersionNumber(version), dl);
    }

    private class LatestPackageReleaseResponse
    {
        public GetLatestPackageReleaseType? Packages {get;set;}
    }

    private class GetLatestPackageReleaseType
    {
        public PackageRelease? GetLatestPackageRelease {get;set;}
    }

    private class PackageRelease
    {
        public string? Version {get;set;}
        public PackageVersionType? PackageVersion {get;set;}
    }

    private class PackageVersionType
    {
        public Uri? DownloadLocation {get;set;}
    }
}
