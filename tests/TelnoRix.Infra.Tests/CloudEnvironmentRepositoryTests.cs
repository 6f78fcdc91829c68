using Autofac;
using Autofac.Extensions.DependencyInjection;
using FenlaTor;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using TelnoRix.Core.dto;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Infra.Kms;

namespace TelnoRix.Infra.Tests;

/// <summary>
/// The KMS client and the cloud environment repository, wired as the service wires them, against the cloud
/// stand-in (IAM and KMS) started on a loopback port.
/// </summary>
public class CloudEnvironmentRepositoryTests : IAsyncLifetime
{
    private WebApplication cloud = null!;
    private string cloudUrl = "";

    /// <summary>
    /// Port 0 lets the system choose a free port, which StartCloud reads back.
    /// </summary>
    public Task InitializeAsync() => StartCloud("http://127.0.0.1:0");

    public async Task DisposeAsync() => await cloud.DisposeAsync();

    [Fact]
    public async Task TheEnvironmentItsPackagesAndTheirLatestVersionsAreRead()
    {
        var repo = Repository("pos-100423", "welkom-kassa");
        var environment = await repo.GetEnvironmentAsync();
        Assert.Equal((1001, "OAC-7Q4K-2M9X"), (environment!.Id, environment.OnlineAccessCode));

        var packages = await repo.GetPackages();
        // Packages come back as ids 2 and 3, and the second, having no product line, reads as
        // NotSpecified.
        Assert.Equal([2, 3], packages.Select(p => p.Id));
        Assert.Equal(SoftwareProductLine.NotSpecified, packages[1].ProductLine);
        var pos = await repo.GetPackage(SoftwarePackageType.PelteTra, SoftwareProductLine.MidetraPos);
        Assert.Equal(2, pos!.Id);
        // Policies are read including the resolver's class name and typed installation parameters.
        Assert.Equal("TelnoRix.Core.PackageLogic.midetra.MidetraCurrentVersionResolver", pos.Policies.InstalledVersionResolver.ClassName);
        Assert.Equal("standard", pos.Policies.Installation.GetParam<string>("edition"));

        // The channel depends on the environment type: production leads to 41.10.0 and staging to
        // 42.0.0. Development has no channel and raises NotFoundException.
        var latest = await repo.GetLatestPackageVersionAsync(pos.Id, await repo.GetUpdateChannel(pos, CloudEnvironmentType.Production));
        Assert.Equal(new VersionNumber("41.10.0"), latest!.Version);
        Assert.Equal(new Uri("https://updates.packagehost.example/pos/41.10.0/MidetraInstaller.exe"), latest.DownloadLocation);
        var staging = await repo.GetUpdateChannel(pos, CloudEnvironmentType.Staging);
        Assert.Equal(new VersionNumber("42.0.0"), (await repo.GetLatestPackageVersionAsync(pos.Id, staging))!.Version);
        await Assert.ThrowsAsync<NotFoundException>(() => repo.GetUpdateChannel(pos, CloudEnvironmentType.Development));
    }

    [Fact]
    public async Task ATokenTheCloudNoLongerKnowsIsRenewed()
    {
        var repo = Repository("pos-100423", "welkom-kassa");
        await repo.GetEnvironmentAsync();

        // A restarted cloud has forgotten the token that the client still holds.
        var url = cloudUrl;
        await cloud.DisposeAsync();
        // Restarting on the same url keeps the repository's endpoints valid, since they were built
        // from cloudUrl when it was created.
        await StartCloud(url);

        Assert.Equal(1001, (await repo.GetEnvironmentAsync())!.Id);
    }

    [Fact]
    public async Task CloudFailuresRaiseWhatTheEnvironmentServiceCatches()
    {
        // A wrong password and a user without an environment each raise their own exception. Port
        // 1 on loopback, where nothing is expected to listen, makes HttpClient throw
        // HttpRequestException.
        await Assert.ThrowsAsync<NotAuthenticatedException>(() => Repository("pos-100423", "wrong").GetEnvironmentAsync());
        await Assert.ThrowsAsync<NotFoundException>(() => Repository("pos-unlinked", "welkom-kassa").GetEnvironmentAsync());
        await Assert.ThrowsAsync<HttpRequestException>(() =>
            Repository("pos-100423", "welkom-kassa", "http://127.0.0.1:1/graphql").GetEnvironmentAsync());
    }

    [Fact]
    public async Task WithoutCredentialsOnlyTheServicesOwnReleasesAreRead()
    {
        var repo = Repository("", "");
        // Package 1 on channel 1 can still be read without logging in. The environment needs a
        // user and fails with KmsException.
        Assert.Equal(new VersionNumber("1.1.0.0"), (await repo.GetLatestPackageVersionAsync(1, 1))!.Version);
        await Assert.ThrowsAsync<KmsException>(() => repo.GetEnvironmentAsync());
    }

    private async Task StartCloud(string url)
    {
        cloud = CloudStandIn.CloudApp.Create(["--urls", url]);
        await cloud.StartAsync();
        // With port 0 the actual port is known only from Urls after the start.
        cloudUrl = cloud.Urls.First();
    }

    /// <summary>The repository for a POS user, from a container built as the service builds it.</summary>
    private ICloudEnvironmentRepository Repository(string user, string password, string? kmsUrl = null)
    {
        // A new collection and container per call, so no singleton is shared between repositories.
        var services = new ServiceCollection().AddLogging().AddHttpClient();
        services.AddOptions<AuthenticationServiceConfig>().Configure(c =>
        {
            c.ClientId = "telnorix";
            c.Endpoint = cloudUrl + "/iam";
            c.UseDiscovery = true;
            c.RequireHttps = false;
        });
        var builder = new ContainerBuilder();
        builder.Populate(services);
        // kmsUrl replaces the GraphQL endpoint, which lets a test point at an unreachable port.
        builder.RegisterModule(new InfraModule(new Uri(kmsUrl ?? cloudUrl + "/graphql")));
        var credentials = new CloudCredentials
        {
            PosUserId = user,
            PasswordCypher = password == "" ? "" : DBPasswordCrypter.Encrypt(password)
        };
        return builder.Build().Resolve<ICloudEnvironmentRepositoryFactory>().Create(credentials);
    }
}
