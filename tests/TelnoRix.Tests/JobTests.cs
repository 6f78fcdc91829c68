/*
 * Sets up POS administrations on disk and checks the update service's gRPC jobs against them.
 * PosAdministrations rebuilds the POS database and writes Database.dat listing five
 * administrations, plus a credentials file for each one that has a user; on dispose it restores or
 * removes Database.dat. Ids maps each administration name to its generated Guid so that tests can
 * match what the service reports. JobTests calls GetEnvironments, GetAvailableUpdates,
 * InstallUpdate and SetCulture through the RunningService client, reads install progress from the
 * GetNotifications stream, and runs UpdateCheckJob directly to inspect the captured log events.
 */
using System.Text.Json;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.Extensions.DependencyInjection;
using TelnoRix.Core;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.util;
using TelnoRix.Infra.Tests;
using TelnoRix.UpdateServiceFrontendProtocol;
using Issue = TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue;

namespace TelnoRix.Tests;

/// <summary>
/// The POS administrations as the service finds them: Database.dat and a credentials file for each in the
/// LanmemexQ folder under CommonApplicationData, over a POS database of their own. No licence key file is made.
/// </summary>
public sealed class PosAdministrations : IAsyncLifetime
{
    private const string Db = "pos_service_tests";
    public static readonly string DataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
    private static readonly string LanmemexQDir = Path.Combine(DataDir, "LanmemexQ");
    private static readonly string DatabaseDat = Path.Combine(LanmemexQDir, "Database.dat");
    /// <summary>
    /// Holds the Database.dat that existed before the fixture, restored on dispose; null means
    /// there was none, so the file is deleted instead.
    /// </summary>
    private string? earlierDatabaseDat;
    /// <summary>
    /// Administration fills this while the array in InitializeAsync is built, so all five names are
    /// present before any test runs.
    /// </summary>
    public Dictionary<string, Guid> Ids { get; } = [];

    public async Task InitializeAsync()
    {
        await PosDatabase.CreateAsync(Db);
        // Only Kassa is meant to succeed; each of the other four triggers one of the issues that
        // EachFailureBecomesItsIssue asserts: wrong password, no credentials file, no linked cloud
        // environment, and a refused database port.
        var administrations = new[]
        {
            Administration("Kassa", "pos-100423", "welkom-kassa"),
            Administration("Verkeerd wachtwoord", "pos-100423", "fout"),
            Administration("Zonder inlog", null, null),
            Administration("Niet gekoppeld", "pos-unlinked", "welkom-kassa"),
            Administration("Database weigert", null, null, port: 1),
        };
        // The folder must exist before the earlier file is read or the new one is written.
        Directory.CreateDirectory(LanmemexQDir);
        earlierDatabaseDat = File.Exists(DatabaseDat) ? File.ReadAllText(DatabaseDat) : null;
        File.WriteAllText(DatabaseDat, JsonSerializer.Serialize(administrations));
    }

    public Task DisposeAsync()
    {
        // Only administrations with a user got a credentials file, but File.Delete does not throw
        // for a missing file, so every id can be passed.
        foreach (var id in Ids.Values)
        {
            File.Delete(CredentialsFile(id));
        }
        if (earlierDatabaseDat is null) File.Delete(DatabaseDat);
        else File.WriteAllText(DatabaseDat, earlierDatabaseDat);
        // The folder is removed only when empty, so files that others put there stay.
        if (!Directory.EnumerateFileSystemEntries(LanmemexQDir).Any()) Directory.Delete(LanmemexQDir);
        return Task.CompletedTask;
    }

    /// <summary>The credentials file at the path that the service builds (with backslashes, as on Windows).</summary>
    private static string CredentialsFile(Guid id) => DataDir + $@"\LanmemexQ\Database.{id}.dat";

    private AdministrationConfig Administration(string name, string? user, string? password, int? port = null)
    {
        // The Guid is stored under the name first, so the credentials file and the config share
        // one id.
        var id = Ids[name] = Guid.NewGuid();
        if (user is not null)
        {
            // The password is stored encrypted with DBPasswordCrypter; the null-forgiving operator
            // relies on user and password being given together.
            File.WriteAllText(CredentialsFile(id), JsonSerializer.Serialize(new CloudCredentials
            {
                PosUserId = user, PasswordCypher = DBPasswordCrypter.Encrypt(password!)
            }));
        }
        var config = PosDatabase.Config(Db);
        // Only the refused-database administration overrides the port; the rest keep the port from
        // the environment.
        config.Port = port ?? config.Port;
        return new AdministrationConfig { Id = id, Name = name, LocalDB = config };
    }
}

/// <summary>
/// The service's jobs from the gRPC call (or the scheduled job) to their result, against PostgreSQL and the
/// cloud stand-in, for the administrations above.
/// </summary>
[Collection(nameof(PosAdministrations))]
public class JobTests(RunningService service, PosAdministrations administrations)
    : IClassFixture<RunningService>, IClassFixture<PosAdministrations>
{
    [Fact]
    public async Task GetEnvironmentsReadsTheLicenceAndTheCloudEnvironment()
    {
        var kassa = (await Environments())["Kassa"];

        Assert.Equal(("100423", "Bakkerij De Korenschoof", "Amersfoort"),
            (kassa.License.LicenseNumber, kassa.License.CompanyName, kassa.License.Residence));
        Assert.Equal((1001L, "OAC-7Q4K-2M9X"), (kassa.EnvironmentId, kassa.OnlineAccessCode));
        // DatabaseUuid carries the Guid's bytes in the layout that new Guid(span) reads, so it
        // gives back the id written to Database.dat.
        Assert.Equal(administrations.Ids["Kassa"], new Guid(kassa.DatabaseUuid.Span));
        // no licence key file is made: the environment stays behind the licence check
        Assert.Equal([Issue.NoLicenseKey], kassa.Issues);
    }

    [Fact]
    public async Task EachFailureBecomesItsIssue()
    {
        var environments = await Environments();

        Assert.Contains(Issue.CloudAuthenticationFailure, environments["Verkeerd wachtwoord"].Issues);
        Assert.Contains(Issue.NoCredentialFile, environments["Zonder inlog"].Issues);
        Assert.Contains(Issue.NoCloudEnvironmentFound, environments["Niet gekoppeld"].Issues);
        Assert.Contains(Issue.MidetraDatabaseConnectError, environments["Database weigert"].Issues);
    }

    [Fact]
    public async Task GetAvailableUpdatesChecksNoEnvironmentBehindTheLicenceCheckAndRejectsAnUnknownOne()
    {
        // Environment 1001 is Kassa, which the licence check holds back, so no updates are listed;
        // 999 matches no administration and fails with RpcException.
        var updates = await service.Client.GetAvailableUpdatesAsync(new AvailabeUpdatesRequest { EnvironmentId = 1001 });
        var unknown = await Assert.ThrowsAsync<RpcException>(() =>
            service.Client.GetAvailableUpdatesAsync(new AvailabeUpdatesRequest { EnvironmentId = 999 }).ResponseAsync);

        Assert.Empty(updates.Updates);
        Assert.Contains("Environment for id 999 not found", unknown.Status.Detail);
    }

    [Fact]
    public async Task InstallUpdateFindsTheNewerVersionAndEndsWithTheFailedDownload()
    {
        var notifications = await InstallUpdateNotifications();

        // begin, downloading the update that its check found, failed
        Assert.Equal([50, 10, 0], notifications.Where(n => n.Progress is not null).Select(n => n.Progress.Progress));
        // The last notification is always the result, because InstallUpdateNotifications stops
        // reading once one arrives.
        var result = notifications.Last().Result;
        Assert.Equal((false, "FAIL"), (result.Success, result.ResultCode));
        Assert.Contains("updates.packagehost.example", result.ResultMessage);
    }

    [Fact]
    public async Task InstallUpdateEndsAtTheDownloadHostCheck()
    {
        // the test channel's release lies on a host that is not approved
        var launcherConfig = Path.Combine(PosAdministrations.DataDir, "TelnoRix", $"env-{administrations.Ids["Kassa"]}.dat");
        // Kassa's launcher config selects the Test deployment environment; it is deleted in
        // finally so that other tests see the default channel.
        File.WriteAllText(launcherConfig, """{ "DeploymentEnv": "Test" }""");
        try
        {
            var notifications = await InstallUpdateNotifications();

            // Without the downloading step (10), progress goes straight from the start (50) to the
            // failure (0).
            Assert.Equal([50, 0], notifications.Where(n => n.Progress is not null).Select(n => n.Progress.Progress));
            Assert.Contains("Only downloads from approved domains", notifications.Last().Result.ResultMessage);
        }
        finally
        {
            File.Delete(launcherConfig);
        }
    }

    [Fact]
    public async Task InstallUpdateNotifiesInTheCultureThatWasSetAndAnInvalidNameIsRejected()
    {
        // The culture is service-wide and applies to later notifications, so nl-NL is set again
        // before the second install, which also leaves the service in Dutch.
        var german = await SetCulture("de-DE");
        var inGerman = await InstallUpdateNotifications();
        // An invalid culture name comes back as Success false with a description, not as an RPC
        // error.
        var rejected = await SetCulture("no culture!");
        await SetCulture("nl-NL");
        var inDutch = await InstallUpdateNotifications();

        Assert.Equal((true, "de-DE"), (german.Success, german.UpdateServiceCultureInfoName));
        Assert.Equal(["Update wird gestartet...", "Herunterladen...", "Installation fehlgeschlagen"],
            inGerman.Where(n => n.Progress is not null).Select(n => n.Progress.Message));
        Assert.Equal("Versuchen Sie es später erneut oder wenden Sie sich an Ihren Händler", inGerman.Last().Result.Instruction);
        Assert.False(rejected.Success);
        Assert.NotEmpty(rejected.ResultDescription);
        Assert.Equal(["Update starten...", "Downloaden...", "Installatie mislukt"],
            inDutch.Where(n => n.Progress is not null).Select(n => n.Progress.Message));
    }

    [Fact]
    public void UpdateCheckJobChecksItselfThenFindsNoActiveEnvironment()
    {
        // Runs the job on the test thread; its outcome is judged only by the log messages that
        // RunningService collected.
        service.Host.Services.GetRequiredService<UpdateCheckJob>().Execute();

        // LogEvents is static, so these checks see every event logged in this process so far, not
        // only this run's.
        var messages = RunningService.LogEvents.Select(e => e.MessageTemplate.Text).ToList();
        Assert.Contains("No active environments found while checking environments for updates", messages);
        Assert.DoesNotContain("SelfUpdate Failure", messages);
        Assert.DoesNotContain("CheckEnvironmentsForUpdates Failure", messages);
    }

    /// <summary>
    /// Keyed by name; ToDictionary throws if two environments share a name.
    /// </summary>
    private async Task<Dictionary<string, UpdateServiceFrontendProtocol.Environment>> Environments() =>
        (await service.Client.GetEnvironmentsAsync(new Empty())).Environments.ToDictionary(e => e.Name);

    private async Task<SetCultureResponse> SetCulture(string name) =>
        await service.Client.SetCultureAsync(new SetCultureRequest { CultureInfoName = name });

    /// <summary>InstallUpdate of the register software in environment 1001, and what GetNotifications streamed.</summary>
    private async Task<List<Notification>> InstallUpdateNotifications()
    {
        // One timeout covers both the wait for the subscription and the reading of the stream.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        using var call = service.Client.GetNotifications(new Empty(), cancellationToken: timeout.Token);
        // MoveNext is started before anything is sent; sending 'ready' every 100 ms until it
        // completes shows the server is subscribed, so no install notification goes out before the
        // stream listens.
        var next = call.ResponseStream.MoveNext(timeout.Token);
        while (!next.IsCompleted) // the server subscribes once the call reaches it
        {
            service.Host.Services.GetRequiredService<Core.interfaces.IUINotificationService>().SendNotification("ready");
            await Task.WhenAny(next, Task.Delay(100));
        }

        // The InstallUpdate call itself ends in RpcException; its progress and result arrive only
        // on the notification stream.
        await Assert.ThrowsAsync<RpcException>(() =>
            service.Client.InstallUpdateAsync(new InstallUpdateRequest { EnvironmentId = 1001, SoftwarePackageId = 2 }).ResponseAsync);

        var notifications = new List<Notification>();
        // Reads until a notification carrying a Result arrives or the stream ends.
        while (notifications.LastOrDefault()?.Result is null && await call.ResponseStream.MoveNext(timeout.Token))
        {
            // Plain message notifications, such as the 'ready' ones from the handshake, are left
            // out of the list.
            if (call.ResponseStream.Current.Message is null) notifications.Add(call.ResponseStream.Current);
        }
        return notifications;
    }
}
